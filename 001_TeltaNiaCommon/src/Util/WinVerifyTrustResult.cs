using System.Linq;

namespace TeltaNia.Common.Util {
    /// <summary>
    /// These descriptions are from the CryptUI.h header file that's available with Visual
    /// Studio, or the MsSign32.h file that's part of the Platform SDK.
    /// </summary>
    public enum WinVerifyTrustResult : uint {
        /// <summary>
        /// The uint base type lets the HRESULT-style codes from 0x80000000 upward be stored without
        /// casts. Zero alone means success.
        /// </summary>
        Success = 0,

        ProviderUnknown = 0x800b0001,       // Trust provider is not recognized on this system
        ActionUnknown = 0x800b0002,         // Trust provider does not support the specified action
        SubjectFormUnknown = 0x800b0003,    // Trust provider does not support the form specified for the subject
        SubjectNotTrusted = 0x800b0004,     // Subject failed the specified verification action

        FileNotSigned = 0x800B0100,         // TRUST_E_NOSIGNATURE - File was not signed.
        SubjectExplicitlyDistrusted = 0x800b0111, // Signer's certificate is in the Untrusted list
        SignatureOrFileCorrupt = 0x80096010, // TRUST_E_BAD_DIGEST // Hash that represents the subject is not valid.

        SubjectCertExpired = 0x800B0101,    // CERT_E_EXPIRED // Certificate is expired.
        SubjectCertificateRevoked = 0x800B010C, // Subject's certificate was revoked       
        UntrustedRoot = 0x800B0109,         // UserEnrollment certificate does not chain to a trusted root
    }
}

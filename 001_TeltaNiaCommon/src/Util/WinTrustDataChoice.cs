/*
 * Unsigned WinTrust subject kinds numbered 1 to 5; no member has the value zero.
 */
namespace TeltaNia.Common.Util {
    internal enum WinTrustDataChoice : uint {
        File = 1,
        Catalog,
        Blob,
        Signer,
        Certificate
    }
}

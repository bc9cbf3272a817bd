/*
 * Unsigned WinTrust revocation choice: None as 0, WholeChain as 1.
 */
namespace TeltaNia.Common.Util {
    internal enum WinTrustDataRevocationChecks : uint {
        None = 0x00000000,
        WholeChain = 0x00000001
    }
}

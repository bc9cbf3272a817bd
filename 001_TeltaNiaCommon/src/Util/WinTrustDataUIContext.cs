/*
 * Unsigned WinTrust UI context: Execute as 0, Install as 1.
 */
namespace TeltaNia.Common.Util {
    internal enum WinTrustDataUIContext : uint {
        Execute = 0,
        Install = 1
    }
}

/*
 * Unsigned WinTrust state actions 0 to 4, from Ignore through AutoCacheFlush.
 */
namespace TeltaNia.Common.Util {
    internal enum WinTrustDataStateAction : uint {
        Ignore = 0x00000000,
        Verify = 0x00000001,
        Close = 0x00000002,
        AutoCache = 0x00000003,
        AutoCacheFlush = 0x00000004
    }
}

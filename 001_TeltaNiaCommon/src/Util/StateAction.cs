/*
 * Internal state actions 0 to 4, the same values as WinTrustDataStateAction.
 */
namespace TeltaNia.Common.Util {
    internal enum StateAction {
        Ignore = 0,
        Verify,
        Close,
        AutoCache,
        AutoCacheFlush
    }
}

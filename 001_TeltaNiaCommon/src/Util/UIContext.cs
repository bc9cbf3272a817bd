/*
 * Internal UI context, Execute as 0 or Install as 1, as in WinTrustDataUIContext.
 */
namespace TeltaNia.Common.Util {
    internal enum UIContext {
        Execute = 0,
        Install
    }
}

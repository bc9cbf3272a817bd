/*
 * Internal UI choices numbered 1 to 4, the same numbers as WinTrustDataUIChoice.
 */
namespace TeltaNia.Common.Util {
    internal enum UiChoice {
        All = 1,
        NoUI,
        NoBad,
        NoGood
    }
}

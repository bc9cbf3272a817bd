/*
 * Unsigned WinTrust UI choices 1 to 4; no member has the value zero.
 */
namespace TeltaNia.Common.Util {
    internal enum WinTrustDataUIChoice : uint {
        All = 1,
        None = 2,
        NoBad = 3,
        NoGood = 4
    }
}

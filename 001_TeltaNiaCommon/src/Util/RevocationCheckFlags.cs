/*
 * Internal revocation choice: None as 0, WholeChain as 1.
 */
namespace TeltaNia.Common.Util {
    internal enum RevocationCheckFlags {
        None = 0,
        WholeChain
    }
}

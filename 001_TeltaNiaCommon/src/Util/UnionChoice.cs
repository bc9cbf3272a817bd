/*
 * Internal subject kinds numbered 1 to 5, the same values as WinTrustDataChoice.
 */
namespace TeltaNia.Common.Util {
    internal enum UnionChoice {
        File = 1,
        Catalog,
        Blob,
        Signer,
        Cert
    }
}

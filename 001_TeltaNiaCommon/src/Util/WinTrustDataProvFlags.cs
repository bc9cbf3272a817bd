/*
 * Unsigned WinTrust provider option bits, combinable under the Flags attribute.
 */
using System;

namespace TeltaNia.Common.Util {
    [Flags]
    internal enum WinTrustDataProvFlags : uint {
        /// <summary>
        /// Each member is a single bit, so the values OR together; for example,
        /// RevocationCheckChainExcludeRoot with DisableMD2andMD4 gives 0x2080.
        /// </summary>
        UseIe4TrustFlag = 0x00000001,
        NoIe4ChainFlag = 0x00000002,
        NoPolicyUsageFlag = 0x00000004,
        RevocationCheckNone = 0x00000010,
        RevocationCheckEndCert = 0x00000020,
        RevocationCheckChain = 0x00000040,
        RevocationCheckChainExcludeRoot = 0x00000080,
        SaferFlag = 0x00000100,
        HashOnlyFlag = 0x00000200,
        UseDefaultOsverCheck = 0x00000400,
        LifetimeSigningFlag = 0x00000800,
        CacheOnlyUrlRetrieval = 0x00001000,
        DisableMD2andMD4 = 0x00002000
    }
}

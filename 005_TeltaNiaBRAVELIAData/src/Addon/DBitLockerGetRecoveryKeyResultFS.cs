/*
 * Carries a reply holding only an error code and an extra data string, and derives from
 * BasicDataOutFS over its own type. Both getters store string.Empty into a null field on first
 * read, so neither ever returns null.
 */
using TeltaNia.BRAVELIA.Data.FromServer;
using System.Diagnostics;
using System.Security.Cryptography;

namespace TeltaNia.BRAVELIA.Data.Addon
{
    public class DBitLockerGetRecoveryKeyResultFS : BasicDataOutFS<DBitLockerGetRecoveryKeyResultFS>, IBasicDataOutFS
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zErrorCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zAdditionalData;

        public string ErrorCode { get => zErrorCode ?? (zErrorCode = string.Empty); set => zErrorCode = value; }
        public string AdditionalData { get => zAdditionalData ?? (zAdditionalData = string.Empty); set => zAdditionalData = value; }
    }
}

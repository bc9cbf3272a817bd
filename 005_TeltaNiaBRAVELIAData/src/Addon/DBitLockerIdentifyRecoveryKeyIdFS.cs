/*
 * Carries a reply with only an error code and extra data, and derives from BasicDataOutFS over its
 * own type. Each getter swaps a null field for string.Empty and keeps it, so neither property
 * reads as null.
 */
using TeltaNia.BRAVELIA.Data.FromServer;
using System.Diagnostics;
using System.Security.Cryptography;

namespace TeltaNia.BRAVELIA.Data.Addon
{
    public class DBitLockerIdentifyRecoveryKeyIdFS : BasicDataOutFS <DBitLockerIdentifyRecoveryKeyIdFS>, IBasicDataOutFS
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zErrorCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zAdditionalData;

        public string ErrorCode { get => zErrorCode ?? (zErrorCode = string.Empty); set => zErrorCode = value; }
        public string AdditionalData { get => zAdditionalData ?? (zAdditionalData = string.Empty); set => zAdditionalData = value; }
    }
}

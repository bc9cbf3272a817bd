/*
 * Carries a reply with an error code, a recovery key, an instructions string and extra data, and
 * derives from BasicDataOutFS over its own type. ErrorCode and AdditionalData store string.Empty
 * into a null field on first read.
 */
using TeltaNia.BRAVELIA.Data.FromServer;
using System.Diagnostics;
using System.Security.Cryptography;

namespace TeltaNia.BRAVELIA.Data.Addon
{
    public class DBitLockerGetRecoveryKeyResultPreFS : BasicDataOutFS <DBitLockerGetRecoveryKeyResultPreFS>, IBasicDataOutFS
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zErrorCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zRecoveryKey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zInstructions;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zAdditionalData;

        public string ErrorCode { get => zErrorCode ?? (zErrorCode = string.Empty); set => zErrorCode = value; }
        /// <summary>
        /// RecoveryKey returns string.Empty for a null or empty field without writing to
        /// zRecoveryKey, so the field keeps whatever was last assigned.
        /// </summary>
        public string RecoveryKey { get => string.IsNullOrEmpty(zRecoveryKey) ? string.Empty : zRecoveryKey; set => zRecoveryKey = value; }
        public string Instructions { get => string.IsNullOrEmpty(zRecoveryKey) ? string.Empty : zInstructions; set => zInstructions = value; }
        public string AdditionalData { get => zAdditionalData ?? (zAdditionalData = string.Empty); set => zAdditionalData = value; }
    }
}

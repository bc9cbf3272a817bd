/*
 * Carries a reply with an error code, a recovery key string, a manual-procedure-info flag, two
 * flags for SMS and email sending, and extra data. It derives from BasicDataOutFS over its own
 * type. Every string getter replaces a null backing field with string.Empty on first read and
 * keeps it, so no string property reads as null. All three flags default to false.
 */
using TeltaNia.BRAVELIA.Data.FromServer;
using System.Diagnostics;
using System.Security.Cryptography;

namespace TeltaNia.BRAVELIA.Data.Addon
{
    public class DBitLockerGetRecoveryKeyFS : BasicDataOutFS <DBitLockerGetRecoveryKeyFS>, IBasicDataOutFS
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zErrorCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool zDisplayManualProcedureInfoEnabled;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zRecoveryKey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool zIsSentBySms;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool zIsSentByEmail;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zAdditionalData;

        public string ErrorCode { get => zErrorCode ?? (zErrorCode = string.Empty); set => zErrorCode = value; }
        public bool DisplayManualProcedureInfoEnabled { get => zDisplayManualProcedureInfoEnabled; set => zDisplayManualProcedureInfoEnabled = value; }
        /// <summary>
        /// An unset RecoveryKey reads as string.Empty, so to callers a key assigned as empty looks
        /// the same as one never assigned.
        /// </summary>
        public string RecoveryKey { get => zRecoveryKey ?? (zRecoveryKey = string.Empty); set => zRecoveryKey = value; }
        public bool IsSentBySms { get => zIsSentBySms; set => zIsSentBySms = value; }
        public bool IsSentByEmail { get => zIsSentByEmail; set => zIsSentByEmail = value; }
        public string AdditionalData { get => zAdditionalData ?? (zAdditionalData = string.Empty); set => zAdditionalData = value; }
    }
}

/*
 * Holds a request's user name, recovery key id, reason text, three delivery flags (screen, SMS,
 * email) and an extra data string, and derives from BaseSerializableData over its own type. None
 * of its string getters returns null. The boolean flags start as false, so they are all
 * independent and off until set.
 */
using TeltaNia.BRAVELIA.Data.FromClient;
using System.Diagnostics;
using System.Security.Cryptography;

namespace TeltaNia.BRAVELIA.Data.Addon
{
    public class DBitLockerGetRecoveryKeyFC : BaseSerializableData<DBitLockerGetRecoveryKeyFC>, IBaseSerializableData
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zUsername;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zRecoveryKeyId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zRecoveryReason;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool zDisplayOnScreen;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool zSendSms;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool zSendEmail;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zAdditionalData;

        /// <summary>
        /// Reading a null Username writes string.Empty into zUsername, so the getter has a side
        /// effect: after one read the field is no longer null. AdditionalData behaves the same way.
        /// </summary>
        public string Username { get => zUsername ?? (zUsername = string.Empty); set => zUsername = value; }
        /// <summary>
        /// A null or empty zRecoveryKeyId reads as string.Empty, but the field is not written, so a
        /// null stays null in the field. RecoveryReason follows the same pattern.
        /// </summary>
        public string RecoveryKeyId { get => string.IsNullOrEmpty(zRecoveryKeyId) ? string.Empty : zRecoveryKeyId; set => zRecoveryKeyId = value; }
        public string RecoveryReason { get => string.IsNullOrEmpty(zRecoveryReason) ? string.Empty : zRecoveryReason; set => zRecoveryReason = value; }
        public bool DisplayOnScreen { get => zDisplayOnScreen; set => zDisplayOnScreen = value; }
        public bool SendSms { get => zSendSms; set => zSendSms = value; }
        public bool SendEmail { get => zSendEmail; set => zSendEmail = value; }
        public string AdditionalData { get => zAdditionalData ?? (zAdditionalData = string.Empty); set => zAdditionalData = value; }
    }
}

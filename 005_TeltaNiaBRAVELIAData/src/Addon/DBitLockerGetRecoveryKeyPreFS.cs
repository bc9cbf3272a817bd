/*
 * Carries a reply with an info string, reason settings (allowed, mandatory, an option list) and,
 * for each of three channels (screen, SMS, email), flags named Allowed, Selected and ReadOnly,
 * plus SMS and email target strings, an error code and extra data. It derives from BasicDataOutFS
 * over its own type. Every flag starts false, so a fresh instance allows, selects and locks
 * nothing. ErrorCode, RecoveryKeyInfo and AdditionalData never read as null. The other strings
 * return their fields unchanged.
 */
using TeltaNia.BRAVELIA.Data.FromServer;
using System.Diagnostics;
using System.Security.Cryptography;

namespace TeltaNia.BRAVELIA.Data.Addon
{
    public class DBitLockerGetRecoveryKeyPreFS : BasicDataOutFS <DBitLockerGetRecoveryKeyPreFS>, IBasicDataOutFS
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zErrorCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zRecoveryKeyInfo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool zSpecifyReasonAllowed;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool zSpecifyReasonMandatory;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zSpecifyReasonOptionList;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool zDisplayOnScreenAllowed;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool zDisplayOnScreenSelected;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool zDisplayOnScreenReadOnly;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool zSendSmsAllowed;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool zSendSmsSelected;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool zSendSmsReadOnly;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zSendSmsTarget;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool zSendEmailAllowed;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool zSendEmailSelected;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool zSendEmailReadOnly;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zSendEmailTarget;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zAdditionalData;

        public string ErrorCode { get => zErrorCode ?? (zErrorCode = string.Empty); set => zErrorCode = value; }
        public string RecoveryKeyInfo { get => zRecoveryKeyInfo ?? (zRecoveryKeyInfo = string.Empty); set => zRecoveryKeyInfo = value; }
        public bool SpecifyReasonAllowed { get => zSpecifyReasonAllowed; set => zSpecifyReasonAllowed = value; }
        /// <summary>
        /// SpecifyReasonMandatory is stored apart from SpecifyReasonAllowed. Nothing here makes one
        /// imply the other, so any of the four combinations can be set.
        /// </summary>
        public bool SpecifyReasonMandatory { get => zSpecifyReasonMandatory; set => zSpecifyReasonMandatory = value; }
        /// <summary>
        /// This getter has no null guard, unlike ErrorCode, so an unset option list reads as null.
        /// </summary>
        public string SpecifyReasonOptionList { get => zSpecifyReasonOptionList; set => zSpecifyReasonOptionList = value; }
        /// <summary>
        /// No setter checks the other flags. For example, DisplayOnScreenAllowed false with
        /// DisplayOnScreenSelected true and DisplayOnScreenReadOnly true is stored exactly as
        /// given.
        /// </summary>
        public bool DisplayOnScreenAllowed { get => zDisplayOnScreenAllowed; set => zDisplayOnScreenAllowed = value; }
        public bool DisplayOnScreenSelected { get => zDisplayOnScreenSelected; set => zDisplayOnScreenSelected = value; }
        public bool DisplayOnScreenReadOnly { get => zDisplayOnScreenReadOnly; set => zDisplayOnScreenReadOnly = value; }
        public bool SendSmsAllowed { get => zSendSmsAllowed; set => zSendSmsAllowed = value; }
        public bool SendSmsSelected { get => zSendSmsSelected; set => zSendSmsSelected = value; }
        public bool SendSmsReadOnly { get => zSendSmsReadOnly; set => zSendSmsReadOnly = value; }
        /// <summary>
        /// SendSmsTarget and SendEmailTarget return their raw fields, so both read as null until
        /// assigned.
        /// </summary>
        public string SendSmsTarget { get => zSendSmsTarget; set => zSendSmsTarget = value; }
        public bool SendEmailAllowed { get => zSendEmailAllowed; set => zSendEmailAllowed = value; }
        public bool SendEmailSelected { get => zSendEmailSelected; set => zSendEmailSelected = value; }
        public bool SendEmailReadOnly { get => zSendEmailReadOnly; set => zSendEmailReadOnly = value; }
        public string SendEmailTarget { get => zSendEmailTarget; set => zSendEmailTarget = value; }
        public string AdditionalData { get => zAdditionalData ?? (zAdditionalData = string.Empty); set => zAdditionalData = value; }
    }
}

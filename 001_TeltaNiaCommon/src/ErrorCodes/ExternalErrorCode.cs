/*
 * Builds a fixed catalogue of user-facing result codes. Each entry pairs a code string with a
 * default English text and a flag saying whether the user should be sent to an administrator. The
 * entries are shared static instances, built once when the class is first used; each takes its
 * code from the ToString of a Messages member and its text from a literal. Callers pick an entry
 * by field and read its code, text and flag; texts with {0}-style placeholders need their values
 * filled in by the caller before display. Protected constructors limit construction to this class
 * and its subclasses, and no member changes an instance once built.
 */
using TeltaNia.Common.Constants.Localization;
using TeltaNia.Common.Util;

namespace TeltaNia.Common.ErrorCodes
{
    /// <summary>
    /// Equals and GetHashCode are not overridden here, so entries compare by reference. Two
    /// instances with the same code and text would still be unequal, and the one equality check in
    /// the class relies on this reference comparison. Both constructors are protected, so outside
    /// code gets entries through the static fields or through a subclass that calls a constructor.
    /// </summary>
    public class ExternalErrorCode
    {
        /// <summary>
        /// Builds a diagnostic string with the shared ToStringUtil helper from three labelled
        /// values: the code, the default text and the administrator flag. The flag is turned into
        /// text with bool.ToString, which gives "True" or "False". The default text goes in
        /// unformatted, so an entry whose text asks for a reference shows the raw {0} placeholder,
        /// not a filled value.
        /// </summary>
        public override string ToString()
        {
            // The helper receives this base class's Type, not the runtime type from GetType().
            // Whatever label it derives from that type is therefore the same for a subclass
            // instance unless the subclass overrides ToString.
            var add = new ToStringUtil(typeof(ExternalErrorCode));
            add.Add("External Code", ExternalCode);
            add.Add("External text", ExternalDefaultText);
            // Reads the ContactAdministrator property rather than the stored field, so the output
            // includes the getter's special case for the system-error entry that carries a
            // reference. For every other entry the property and the field agree.
            add.Add("ContactAdministrator", ContactAdministrator.ToString());

            return add.ToString();
        }
        /// <summary>
        /// Used by entries that do not ask the user to contact an administrator. Both arguments are
        /// stored exactly as given, with no null or empty check, so a null code or text stays null
        /// and any problem shows up only where a caller reads it.
        /// </summary>
        protected ExternalErrorCode(string _ExternalCode, string _ExternalText)
        {
            this.ExternalCode = _ExternalCode;
            this.ExternalDefaultText = _ExternalText;
            // Set explicitly even though false is already the default for a bool field. The result
            // is the same as calling the three-argument constructor with false.
            this.pContactAdministrator = false;
        }
        /// <summary>
        /// A compile-time constant, so the static field initialisers below can use it even though
        /// it is declared after the first constructor. A const value does not depend on the order
        /// in which static fields are initialised.
        /// </summary>
        private const bool CONTACT_ADMINISTRATOR = true;
        /// <summary>
        /// Used only by entries that set the flag. Every call to this constructor in the class
        /// passes CONTACT_ADMINISTRATOR, never a literal false, so each unflagged entry goes
        /// through the two-argument constructor instead.
        /// </summary>
        protected ExternalErrorCode(string _ExternalCode, string _ExternalText, bool _ContactAdministrator)
        {
            this.ExternalCode = _ExternalCode;
            this.ExternalDefaultText = _ExternalText;
            this.pContactAdministrator = _ContactAdministrator;
        }

        private const string PostText = " Please contact your System Administrator and provide the following code: '{0}' and reference: '{1}'";

        /// <summary>
        /// Code string handed to callers, taken at construction from the ToString of the Messages
        /// member named in the entry's initialiser. It is get-only, so it stays fixed for as long
        /// as the static field holds the instance.
        /// </summary>
        public string ExternalCode { get; }

        /// <summary>
        /// Default English text for the code. Some texts are finished sentences, some are composite
        /// format templates with {0}, {1} or {2} placeholders, and some embed HTML elements such as
        /// bold, line breaks or an anchor. Nothing in this class formats, escapes or localises the
        /// text; that is left to whoever reads it.
        /// </summary>
        public string ExternalDefaultText { get; }

        /// <summary>
        /// Returns true for the system-error entry that carries a reference, and otherwise the flag
        /// given at construction. Worked cases: eecSystem_Error_P gives true through the first
        /// branch. eecSystem_Error, a different instance, gives true through its own flag.
        /// eecSession_Timeout gives false because its flag was never set.
        /// </summary>
        public bool ContactAdministrator
        {
            get
            {
                // Because Equals is not overridden here, this is a reference comparison with the
                // shared static instance. The static field is read each time the getter runs. If
                // the getter ran before static initialisation had assigned that field, the field
                // would be null, Equals(null) would return false, and the stored flag would
                // decide.
                if (this.Equals(eecSystem_Error_P)) return true;
                else return this.pContactAdministrator;
            }
        }

        /// <summary>
        /// Backing value for ContactAdministrator. It is readonly and set by both constructors, so
        /// after construction only the getter's special case can make the property disagree with
        /// it.
        /// </summary>
        private readonly bool pContactAdministrator; 

        /// <summary>
        /// Static field initialisers run in textual order the first time the class is used, and
        /// each one calls a Messages member's ToString. An exception in any of them surfaces as a
        /// TypeInitializationException and leaves every entry in the class unreachable. This entry
        /// sets the flag, and its text asks for a reference in typographic double quotes; other
        /// flagged entries use straight single quotes around the same kind of placeholder.
        /// </summary>
        public static readonly ExternalErrorCode eecAccountUnlock_AccountDisabled = new ExternalErrorCode(Messages.AccountUnlock_AccountDisabled.ToString(), "You cannot unlock your account because your account disabled. Please contact your system administrator. Provide the reference: “{0}”.", CONTACT_ADMINISTRATOR);
        /// <summary>
        /// Has no placeholder and no flag. Its text sends the user to another operation rather than
        /// to an administrator, the same pattern used by the locked-account and
        /// must-change-password entries further down.
        /// </summary>
        public static readonly ExternalErrorCode eecAccountUnlock_MustChangePwd = new ExternalErrorCode(Messages.AccountUnlock_MustChangePwd.ToString(), "You cannot unlock your account because you must first change your password. In order to continue please select Change Password or Reset Password operation.");
        /// <summary>
        /// These two entries cover related situations with separate codes. The first text describes
        /// an operation that was not started properly, the second one that cannot continue. Callers
        /// tell them apart by ExternalCode, since both texts point the user back to the menu.
        /// </summary>
        public static readonly ExternalErrorCode eecError_IllegalOperation1 = new ExternalErrorCode(Messages.Error_IllegalOperation1.ToString(), "The operation was not properly started. Please use the menu buttons or introduce a valid URL to start the operation.");
        public static readonly ExternalErrorCode eecError_IllegalOperation2 = new ExternalErrorCode(Messages.Error_IllegalOperation2.ToString(), "The operation cannot continue properly. Please start the operation again by using the buttons in the menu or introducing a valid URL. It is not allowed to navigate using the buttons in the browser or using an invalid URL.");
        /// <summary>
        /// Sets the flag even though its text neither mentions an administrator nor asks for a
        /// reference. The flag is independent of the wording, so a consumer that needs to know
        /// whether to show contact guidance gets the answer from ContactAdministrator, not from the
        /// text.
        /// </summary>
        public static readonly ExternalErrorCode eecError_LicenseSystemProblem_P = new ExternalErrorCode(Messages.Error_LicenseSystemProblem_P.ToString(), "Communication with license module failed", CONTACT_ADMINISTRATOR);
        public static readonly ExternalErrorCode eecError_LicenseNotFound_P = new ExternalErrorCode(Messages.Error_LicenseNotFound_P.ToString(), "The license file was not found. Please contact your system administrator. Provide the reference: “{0}”.", CONTACT_ADMINISTRATOR);
        /// <summary>
        /// Leaves the flag unset while its text sends the user to a help desk, so
        /// ContactAdministrator is false for this entry. Its neighbours, which ask for a reference,
        /// are flagged.
        /// </summary>
        public static readonly ExternalErrorCode eecError_LicenseNotValid = new ExternalErrorCode(Messages.Error_LicenseNotValid.ToString(), "The implemented license is not valid. Please contact your Help Desk.");
        public static readonly ExternalErrorCode eecError_LicenseTampered_P = new ExternalErrorCode(Messages.Error_LicenseTampered_P.ToString(), "The license file was tampered. Please contact your system administrator. Provide the reference: “{0}”.", CONTACT_ADMINISTRATOR);
        /// <summary>
        /// Takes two values in order: the first fills {0} and the second fills {1}. Formatting with
        /// a single argument would leave {1} without a value, and string.Format throws
        /// FormatException in that case.
        /// </summary>
        public static readonly ExternalErrorCode eecFilter_Fail_P = new ExternalErrorCode(Messages.Filter_Fail_P.ToString(), "Password rejected by the security policy in User Repository '{0}' of type '{1}.");
        /// <summary>
        /// Wraps another message. The inner text is placed into {0} as one value, and string.Format
        /// does not reprocess argument values, so any braces left in that inner text appear
        /// literally rather than being filled.
        /// </summary>
        public static readonly ExternalErrorCode eecOriginal_Msg_P = new ExternalErrorCode(Messages.Original_Msg_P.ToString(), "Original message: '{0}'");

        /// <summary>
        /// From here on, entries are grouped by operation, with success and failure codes for the
        /// same operation side by side. Successes and failures share this one class, so the type
        /// says nothing about whether an entry reports an error; the field and its code do.
        /// </summary>
        public static readonly ExternalErrorCode eecAccountUnlock_Fail = new ExternalErrorCode(Messages.AccountUnlock_Fail.ToString(), "Your account could not be unlocked.");
        public static readonly ExternalErrorCode eecAccountUnlock_Success = new ExternalErrorCode(Messages.AccountUnlock_Success.ToString(), "Account successfully unlocked.");
        /// <summary>
        /// A second success code for unlocking, whose text says the request was registered and will
        /// be applied to targets later. It is a separate instance from the plain success entry, so
        /// a reference comparison against eecAccountUnlock_Success alone does not match it.
        /// </summary>
        public static readonly ExternalErrorCode eecAccountUnlock_Success_Sync = new ExternalErrorCode(Messages.AccountUnlock_Success_Sync.ToString(), "Your Unlock Account request is successfully registered to the DalneNor Sync Server and will soon be implemented on the selected targets.");
        /// <summary>
        /// The text reminds the user that letters in passwords are case-sensitive. It has no
        /// placeholder and no flag.
        /// </summary>
        public static readonly ExternalErrorCode eecChangePassword_Authenticate_Failed = new ExternalErrorCode(Messages.ChangePassword_Authenticate_Failed.ToString(), "The old password is incorrect. Letters in passwords must be typed using the correct case.");
        /// <summary>
        /// The plain and VAL01 entries share identical text, so the user sees the same sentence
        /// either way while ExternalCode still differs between them.
        /// </summary>
        public static readonly ExternalErrorCode eecChallengeResponse_Authenticate_Fail = new ExternalErrorCode(Messages.ChallengeResponse_Authenticate_Fail.ToString(), "Challenge-Response authentication failed.");
        public static readonly ExternalErrorCode eecChallengeResponse_Authenticate_Fail_VAL01 = new ExternalErrorCode(Messages.ChallengeResponse_Authenticate_Fail_VAL01.ToString(), "Challenge-Response authentication failed.");
        /// <summary>
        /// GetsLocked, IsLocked and NotRegistered are three separate codes. The last two share one
        /// text, so the user is not told whether the method is locked or was never registered; only
        /// the code records which applied.
        /// </summary>
        public static readonly ExternalErrorCode eecChallengeResponse_Authenticate_GetsLocked = new ExternalErrorCode(Messages.ChallengeResponse_Authenticate_GetsLocked.ToString(), "Too many failed attempts. Your Challenge-Responses are now locked. Please contact the HelpDesk.");
        public static readonly ExternalErrorCode eecChallengeResponse_Authenticate_IsLocked = new ExternalErrorCode(Messages.ChallengeResponse_Authenticate_IsLocked.ToString(), "You cannot authenticate using Challenge-Response.");
        public static readonly ExternalErrorCode eecChallengeResponse_Authenticate_NotRegistered = new ExternalErrorCode(Messages.ChallengeResponse_Authenticate_NotRegistered.ToString(), "You cannot authenticate using Challenge-Response.");
        /// <summary>
        /// The registration validation entries that follow name questions and answers by number
        /// through placeholders. Worked example for VAL01_P: formatting with 2 and 1 gives
        /// "Question 2 is the same as question 1."
        /// </summary>
        public static readonly ExternalErrorCode eecChallengeResponse_Register_Fail = new ExternalErrorCode(Messages.ChallengeResponse_Register_Fail.ToString(), "Challenges-Responses could not be registered.");
        public static readonly ExternalErrorCode eecChallengeResponse_Register_Fail_VAL01_P = new ExternalErrorCode(Messages.ChallengeResponse_Register_Fail_VAL01_P.ToString(), "Question {0} is the same as question {1}.");
        /// <summary>
        /// The blank-answer check comes in two forms: VAL02 has no placeholder and VAL02_P names
        /// the answer. If an argument is passed with the unsuffixed form, string.Format ignores it,
        /// because unused extra arguments do not raise an error.
        /// </summary>
        public static readonly ExternalErrorCode eecChallengeResponse_Register_Fail_VAL02 = new ExternalErrorCode(Messages.ChallengeResponse_Register_Fail_VAL02.ToString(), "Answers cannot be blank.");
        public static readonly ExternalErrorCode eecChallengeResponse_Register_Fail_VAL02_P = new ExternalErrorCode(Messages.ChallengeResponse_Register_Fail_VAL02_P.ToString(), "Answer {0} cannot be blank.");
        public static readonly ExternalErrorCode eecChallengeResponse_Register_Fail_VAL03_P = new ExternalErrorCode(Messages.ChallengeResponse_Register_Fail_VAL03_P.ToString(), "Answer {0} is the same as answer {1}.");
        /// <summary>
        /// The minimum of 3 is written into this literal. VAL05_P takes the minimum as {1}, and
        /// VAL07_P takes both bounds, so a minimum other than 3 reaches the user only through those
        /// parameterised entries.
        /// </summary>
        public static readonly ExternalErrorCode eecChallengeResponse_Register_Fail_VAL04 = new ExternalErrorCode(Messages.ChallengeResponse_Register_Fail_VAL04.ToString(), "Answer must contain at least 3 characters.");
        public static readonly ExternalErrorCode eecChallengeResponse_Register_Fail_VAL05_P = new ExternalErrorCode(Messages.ChallengeResponse_Register_Fail_VAL05_P.ToString(), "Answer {0} must contain at least {1} characters.");
        public static readonly ExternalErrorCode eecChallengeResponse_Register_Fail_VAL06_P = new ExternalErrorCode(Messages.ChallengeResponse_Register_Fail_VAL06_P.ToString(), "Question {0}. Please select a question.");
        /// <summary>
        /// Three placeholders filled in order. Formatting with 4, 3 and 50 gives "Answer 4 must
        /// contain between 3 and 50 characters." Supplying only two values makes string.Format
        /// throw FormatException, because {2} then has no argument.
        /// </summary>
        public static readonly ExternalErrorCode eecChallengeResponse_Register_Fail_VAL07_P = new ExternalErrorCode(Messages.ChallengeResponse_Register_Fail_VAL07_P.ToString(), "Answer {0} must contain between {1} and {2} characters.");
        public static readonly ExternalErrorCode eecChallengeResponse_Register_Success = new ExternalErrorCode(Messages.ChallengeResponse_Register_Success.ToString(), "Challenge-Responses successfully registered.");
        /// <summary>
        /// Registration results for the authentication methods that follow come in success and
        /// failure pairs. The TOTP group adds a third entry for a wrong code during registration,
        /// which is a different code from the wrong-code entry used during TOTP authentication
        /// further down.
        /// </summary>
        public static readonly ExternalErrorCode eecCodeCard_Register_Success = new ExternalErrorCode(Messages.CodeCard_Register_Success.ToString(), "Code Card successfully registered.");
        public static readonly ExternalErrorCode eecCodeCard_Register_Fail = new ExternalErrorCode(Messages.CodeCard_Register_Fail.ToString(), "Code Card registration failed.");
        public static readonly ExternalErrorCode eecMitID_Register_Success = new ExternalErrorCode(Messages.MitID_Register_Success.ToString(), "MITID successfully registered.");
        public static readonly ExternalErrorCode eecMitID_Register_Fail = new ExternalErrorCode(Messages.MitID_Register_Fail.ToString(), "MITID registration failed.");
        public static readonly ExternalErrorCode eecSAML_Register_Success = new ExternalErrorCode(Messages.SAML_Register_Success.ToString(), "SAML successfully registered.");
        public static readonly ExternalErrorCode eecSAML_Register_Fail = new ExternalErrorCode(Messages.SAML_Register_Fail.ToString(), "SAML registration failed.");
        public static readonly ExternalErrorCode eecTOTPAuthenticator_Register_Success = new ExternalErrorCode(Messages.TOTPAuthenticator_Register_Success.ToString(), "TOTP Authenticator successfully registered.");
        public static readonly ExternalErrorCode eecTOTPAuthenticator_Register_Fail = new ExternalErrorCode(Messages.TOTPAuthenticator_Register_Fail.ToString(), "TOTP Authenticator registration failed.");
        public static readonly ExternalErrorCode eecTOTPAuthenticator_Register_Fail_WrongCode = new ExternalErrorCode(Messages.TOTPAuthenticator_Register_Fail_WrongCode.ToString(), "TOTP Authenticator registration failed. The user provided an wrong code.");
        /// <summary>
        /// Help-desk PIN assignment entries. This failure text is identical to the two SMS
        /// preparation and sending failures and to the send failure below, four entries in all.
        /// Only ExternalCode separates these causes.
        /// </summary>
        public static readonly ExternalErrorCode eecHelpDeskPin_Assign_Fail = new ExternalErrorCode(Messages.HelpDeskPin_Assign_Fail.ToString(), "PIN could not be sent.");
        public static readonly ExternalErrorCode eecHelpDeskPin_Assign_Fail_VAL01 = new ExternalErrorCode(Messages.HelpDeskPin_Assign_Fail_VAL01.ToString(), "User ID cannot be blank.");
        public static readonly ExternalErrorCode eecHelpDeskPin_Assign_Success = new ExternalErrorCode(Messages.HelpDeskPin_Assign_Success.ToString(), "PIN successfully created.");
        /// <summary>
        /// Wraps the {0} value in a bold element, so the text is written for HTML display. Shown as
        /// plain text, the tags appear around the value literally.
        /// </summary>
        public static readonly ExternalErrorCode eecHelpDeskPin_Assign_Success_P = new ExternalErrorCode(Messages.HelpDeskPin_Assign_Success_P.ToString(), "PIN: <b>{0}</b>");
        public static readonly ExternalErrorCode eecHelpDeskPin_Authenticate_Fail = new ExternalErrorCode(Messages.HelpDeskPin_Authenticate_Fail.ToString(), "Help Desk PIN authentication failed.");
        public static readonly ExternalErrorCode eecHelpDeskPin_Authenticate_Fail_VAL01 = new ExternalErrorCode(Messages.HelpDeskPin_Authenticate_Fail_VAL01.ToString(), "Help Desk PIN authentication failed.");
        /// <summary>
        /// The lockout and state texts in this group contain line-break elements, so they are
        /// written for HTML display and show the tags verbatim anywhere else. HasNot, IsExpired and
        /// IsLocked each direct the user to the help desk for a new PIN, and none of them sets the
        /// flag.
        /// </summary>
        public static readonly ExternalErrorCode eecHelpDeskPin_Authenticate_GetsLocked = new ExternalErrorCode(Messages.HelpDeskPin_Authenticate_GetsLocked.ToString(), "Too many failed attempts. The PIN is no longer valid. Contact the HelpDesk to get a new one.");
        public static readonly ExternalErrorCode eecHelpDeskPin_Authenticate_HasNot = new ExternalErrorCode(Messages.HelpDeskPin_Authenticate_HasNot.ToString(), "You cannot authenticate because you have not been assigned a Help Desk PIN.<br /><br />In order to continue you must contact your Help Desk, who will provide you with a Help Desk PIN.");
        public static readonly ExternalErrorCode eecHelpDeskPin_Authenticate_IsExpired = new ExternalErrorCode(Messages.HelpDeskPin_Authenticate_IsExpired.ToString(), "You cannot authenticate because your Help Desk PIN is expired.<br /><br />In order to continue you must contact your Help Desk, who will provide you with a new Help Desk PIN.");
        public static readonly ExternalErrorCode eecHelpDeskPin_Authenticate_IsLocked = new ExternalErrorCode(Messages.HelpDeskPin_Authenticate_IsLocked.ToString(), "You cannot authenticate because your Help Desk PIN is locked.<br /><br />In order to continue you must contact your Help Desk, who will provide you with a new Help Desk PIN.");
        /// <summary>
        /// Preparation and sending of the message are reported by separate codes with the same user
        /// text as the PIN assignment and send failures. A consumer that needs to know which step
        /// failed reads the code.
        /// </summary>
        public static readonly ExternalErrorCode eecError_FailedToPrepareSms = new ExternalErrorCode(Messages.Error_FailedToPrepareSms.ToString(), "PIN could not be sent.");
        public static readonly ExternalErrorCode eecError_FailedToSendSms = new ExternalErrorCode(Messages.Error_FailedToSendSms.ToString(), "PIN could not be sent.");
        public static readonly ExternalErrorCode eecHelpDeskPin_Send_Success = new ExternalErrorCode(Messages.HelpDeskPin_Send_Success.ToString(), "PIN was successfully sent.");
        public static readonly ExternalErrorCode eecHelpDeskPin_Send_Fail = new ExternalErrorCode(Messages.HelpDeskPin_Send_Fail.ToString(), "PIN could not be sent.");
        /// <summary>
        /// The password-authentication entries that follow include HasNot, IsExpired and IsLocked,
        /// which share one text. The user is therefore not told which of the three applied, while
        /// the code still records it.
        /// </summary>
        public static readonly ExternalErrorCode eecPassword_Authenticate_Fail = new ExternalErrorCode(Messages.Password_Authenticate_Fail.ToString(), "Password authentication failed.");
        public static readonly ExternalErrorCode eecPassword_Authenticate_Fail_VAL01 = new ExternalErrorCode(Messages.Password_Authenticate_Fail_VAL01.ToString(), "Password authentication failed.");
        public static readonly ExternalErrorCode eecPassword_Authenticate_GetsLocked = new ExternalErrorCode(Messages.Password_Authenticate_GetsLocked.ToString(), "Too many failed attempts. Your account has been locked.");
        public static readonly ExternalErrorCode eecPassword_Authenticate_HasNot = new ExternalErrorCode(Messages.Password_Authenticate_HasNot.ToString(), "You cannot authenticate using password.");
        public static readonly ExternalErrorCode eecPassword_Authenticate_IsExpired = new ExternalErrorCode(Messages.Password_Authenticate_IsExpired.ToString(), "You cannot authenticate using password.");
        public static readonly ExternalErrorCode eecPassword_Authenticate_IsLocked = new ExternalErrorCode(Messages.Password_Authenticate_IsLocked.ToString(), "You cannot authenticate using password.");
        /// <summary>
        /// The plain failure and the eight numbered validation failures all carry the same text,
        /// nine entries in all. A caller that needs a specific reason reads the code; the
        /// change-password entries further down with named reasons give worded texts instead.
        /// </summary>
        public static readonly ExternalErrorCode eecChangePassword_Fail = new ExternalErrorCode(Messages.ChangePassword_Fail.ToString(), "Password could not be changed.");
        public static readonly ExternalErrorCode eecChangePassword_Fail_VAL01 = new ExternalErrorCode(Messages.ChangePassword_Fail_VAL01.ToString(), "Password could not be changed.");
        public static readonly ExternalErrorCode eecChangePassword_Fail_VAL02 = new ExternalErrorCode(Messages.ChangePassword_Fail_VAL02.ToString(), "Password could not be changed.");
        public static readonly ExternalErrorCode eecChangePassword_Fail_VAL03 = new ExternalErrorCode(Messages.ChangePassword_Fail_VAL03.ToString(), "Password could not be changed.");
        public static readonly ExternalErrorCode eecChangePassword_Fail_VAL04 = new ExternalErrorCode(Messages.ChangePassword_Fail_VAL04.ToString(), "Password could not be changed.");
        public static readonly ExternalErrorCode eecChangePassword_Fail_VAL05 = new ExternalErrorCode(Messages.ChangePassword_Fail_VAL05.ToString(), "Password could not be changed.");
        public static readonly ExternalErrorCode eecChangePassword_Fail_VAL06 = new ExternalErrorCode(Messages.ChangePassword_Fail_VAL06.ToString(), "Password could not be changed.");
        public static readonly ExternalErrorCode eecChangePassword_Fail_VAL07 = new ExternalErrorCode(Messages.ChangePassword_Fail_VAL07.ToString(), "Password could not be changed.");
        public static readonly ExternalErrorCode eecChangePassword_Fail_VAL08 = new ExternalErrorCode(Messages.ChangePassword_Fail_VAL08.ToString(), "Password could not be changed.");
        public static readonly ExternalErrorCode eecChangePassword_Success = new ExternalErrorCode(Messages.ChangePassword_Success.ToString(), "Password successfully changed.");
        /// <summary>
        /// The reset counterpart has nine numbered failures, one more than the change group, plus
        /// the plain failure: ten entries sharing one text.
        /// </summary>
        public static readonly ExternalErrorCode eecResetPassword_Fail = new ExternalErrorCode(Messages.ResetPassword_Fail.ToString(), "Password could not be reset.");
        public static readonly ExternalErrorCode eecResetPassword_Fail_VAL01 = new ExternalErrorCode(Messages.ResetPassword_Fail_VAL01.ToString(), "Password could not be reset.");
        public static readonly ExternalErrorCode eecResetPassword_Fail_VAL02 = new ExternalErrorCode(Messages.ResetPassword_Fail_VAL02.ToString(), "Password could not be reset.");
        public static readonly ExternalErrorCode eecResetPassword_Fail_VAL03 = new ExternalErrorCode(Messages.ResetPassword_Fail_VAL03.ToString(), "Password could not be reset.");
        public static readonly ExternalErrorCode eecResetPassword_Fail_VAL04 = new ExternalErrorCode(Messages.ResetPassword_Fail_VAL04.ToString(), "Password could not be reset.");
        public static readonly ExternalErrorCode eecResetPassword_Fail_VAL05 = new ExternalErrorCode(Messages.ResetPassword_Fail_VAL05.ToString(), "Password could not be reset.");
        public static readonly ExternalErrorCode eecResetPassword_Fail_VAL06 = new ExternalErrorCode(Messages.ResetPassword_Fail_VAL06.ToString(), "Password could not be reset.");
        public static readonly ExternalErrorCode eecResetPassword_Fail_VAL07 = new ExternalErrorCode(Messages.ResetPassword_Fail_VAL07.ToString(), "Password could not be reset.");
        public static readonly ExternalErrorCode eecResetPassword_Fail_VAL08 = new ExternalErrorCode(Messages.ResetPassword_Fail_VAL08.ToString(), "Password could not be reset.");
        public static readonly ExternalErrorCode eecResetPassword_Fail_VAL09 = new ExternalErrorCode(Messages.ResetPassword_Fail_VAL09.ToString(), "Password could not be reset.");
        public static readonly ExternalErrorCode eecResetPassword_Success = new ExternalErrorCode(Messages.ResetPassword_Success.ToString(), "Password successfully reset.");
        /// <summary>
        /// The only reset success entry with a placeholder. Its text puts the new password into {0}
        /// inside single quotes; the other reset success entries take no value.
        /// </summary>
        public static readonly ExternalErrorCode eecResetPassword_Generated_Success = new ExternalErrorCode(Messages.ResetPassword_Generated_Success.ToString(), "Password successfully reset to '{0}'.");
        /// <summary>
        /// Like the unlock sync entry, this is a separate success code for a request queued for
        /// later application. A comparison against the plain reset success entry does not match it.
        /// </summary>
        public static readonly ExternalErrorCode eecResetPassword_Success_Sync = new ExternalErrorCode(Messages.ResetPassword_Success_Sync.ToString(), "Your Password Reset request is successfully registered to the Password Sync Server and will soon be implemented on the selected targets.");
        /// <summary>
        /// Enrolment success and failure. Neither takes a placeholder or sets the flag, and the
        /// failure text asks the user to rerun the operation.
        /// </summary>
        public static readonly ExternalErrorCode eecEnrollUser_Success = new ExternalErrorCode(Messages.EnrollUser_Success.ToString(), "Your registrations has been stored and you are now successfully enrolled.");
        public static readonly ExternalErrorCode eecEnrollUser_Fail = new ExternalErrorCode(Messages.EnrollUser_Fail.ToString(), "Your registrations was not all successfully stored and you should therefore try to rerun the operation.");
        /// <summary>
        /// The SMS PIN group has nine entries: plain and VAL01 failures with equal text,
        /// GetsLocked, HasNot, IsExpired, IsLocked, a send failure, a cap on requests, and a
        /// success. The email and invitation groups that follow repeat this layout entry for entry.
        /// </summary>
        public static readonly ExternalErrorCode eecSmsPin_Authenticate_Fail = new ExternalErrorCode(Messages.SmsPin_Authenticate_Fail.ToString(), "SMS PIN authentication failed.");
        public static readonly ExternalErrorCode eecSmsPin_Authenticate_Fail_VAL01 = new ExternalErrorCode(Messages.SmsPin_Authenticate_Fail_VAL01.ToString(), "SMS PIN authentication failed.");
        public static readonly ExternalErrorCode eecSmsPin_Authenticate_GetsLocked = new ExternalErrorCode(Messages.SmsPin_Authenticate_GetsLocked.ToString(), "Too many failed attempts. The SMS PIN is no longer valid.");
        public static readonly ExternalErrorCode eecSmsPin_Authenticate_HasNot = new ExternalErrorCode(Messages.SmsPin_Authenticate_HasNot.ToString(), "You cannot authenticate using a SMS PIN. You do  not have a SMS PIN.");
        public static readonly ExternalErrorCode eecSmsPin_Authenticate_IsExpired = new ExternalErrorCode(Messages.SmsPin_Authenticate_IsExpired.ToString(), "You cannot authenticate using a SMS PIN. Your SMS PIN is expired.");
        public static readonly ExternalErrorCode eecSmsPin_Authenticate_IsLocked = new ExternalErrorCode(Messages.SmsPin_Authenticate_IsLocked.ToString(), "You cannot authenticate using a SMS PIN. Your SMS PIN is locked.");
        /// <summary>
        /// The send failure here is named after the channel rather than the PIN, as is the email
        /// one. The invitation group's send failure keeps the PIN prefix, so a search by one naming
        /// pattern misses the others.
        /// </summary>
        public static readonly ExternalErrorCode eecSms_Send_Fail = new ExternalErrorCode(Messages.Sms_Send_Fail.ToString(), "The SMS could not be sent.");
        /// <summary>
        /// Reports that the limit on PIN requests was reached. The text states no number and has no
        /// placeholder, so the limit itself never appears in this message.
        /// </summary>
        public static readonly ExternalErrorCode eecSmsPin_Send_MaxReached = new ExternalErrorCode(Messages.SmsPin_Send_MaxReached.ToString(), "Too many attempts requesting an SMS PIN.");
        public static readonly ExternalErrorCode eecSmsPin_Authenticate_Success = new ExternalErrorCode(Messages.SmsPin_Authenticate_Success.ToString(), "The SMS PIN is correct");
        /// <summary>
        /// Email PIN entries, laid out like the SMS group above. Their texts mention a locked or
        /// expired PIN but do not set the flag, so ContactAdministrator stays false throughout the
        /// group.
        /// </summary>
        public static readonly ExternalErrorCode eecEmailPin_Authenticate_Fail = new ExternalErrorCode(Messages.EmailPin_Authenticate_Fail.ToString(), "Email PIN authentication failed.");
        public static readonly ExternalErrorCode eecEmailPin_Authenticate_Fail_VAL01 = new ExternalErrorCode(Messages.EmailPin_Authenticate_Fail_VAL01.ToString(), "Email PIN authentication failed.");
        public static readonly ExternalErrorCode eecEmailPin_Authenticate_GetsLocked = new ExternalErrorCode(Messages.EmailPin_Authenticate_GetsLocked.ToString(), "Too many failed attempts. The Email PIN is no longer valid.");
        public static readonly ExternalErrorCode eecEmailPin_Authenticate_HasNot = new ExternalErrorCode(Messages.EmailPin_Authenticate_HasNot.ToString(), "You cannot authenticate using a Email PIN. You do  not have a Email PIN.");
        public static readonly ExternalErrorCode eecEmailPin_Authenticate_IsExpired = new ExternalErrorCode(Messages.EmailPin_Authenticate_IsExpired.ToString(), "You cannot authenticate using a Email PIN. Your Email PIN is expired.");
        public static readonly ExternalErrorCode eecEmailPin_Authenticate_IsLocked = new ExternalErrorCode(Messages.EmailPin_Authenticate_IsLocked.ToString(), "You cannot authenticate using a Email PIN. Your Email PIN is locked.");
        public static readonly ExternalErrorCode eecEmail_Send_Fail = new ExternalErrorCode(Messages.Email_Send_Fail.ToString(), "The Email could not be sent.");
        public static readonly ExternalErrorCode eecEmailPin_Send_MaxReached = new ExternalErrorCode(Messages.EmailPin_Send_MaxReached.ToString(), "Too many attempts requesting an Email PIN.");
        public static readonly ExternalErrorCode eecEmailPin_Authenticate_Success = new ExternalErrorCode(Messages.EmailPin_Authenticate_Success.ToString(), "The Email PIN is correct");
        /// <summary>
        /// Invitation PIN entries, again in the nine-entry layout. The GetsLocked text says the PIN
        /// is no longer valid, unlike the help-desk PIN variant, which also tells the user to
        /// contact the help desk.
        /// </summary>
        public static readonly ExternalErrorCode eecInvitationPin_Authenticate_Fail = new ExternalErrorCode(Messages.InvitationPin_Authenticate_Fail.ToString(), "Invitation PIN authentication failed.");
        public static readonly ExternalErrorCode eecInvitationPin_Authenticate_Fail_VAL01 = new ExternalErrorCode(Messages.InvitationPin_Authenticate_Fail_VAL01.ToString(), "Invitation PIN authentication failed.");
        public static readonly ExternalErrorCode eecInvitationPin_Authenticate_GetsLocked = new ExternalErrorCode(Messages.InvitationPin_Authenticate_GetsLocked.ToString(), "Too many failed attempts. The Invitation PIN is no longer valid.");
        public static readonly ExternalErrorCode eecInvitationPin_Authenticate_HasNot = new ExternalErrorCode(Messages.InvitationPin_Authenticate_HasNot.ToString(), "You cannot authenticate using a Invitation PIN. You do  not have a Invitation PIN.");
        public static readonly ExternalErrorCode eecInvitationPin_Authenticate_IsExpired = new ExternalErrorCode(Messages.InvitationPin_Authenticate_IsExpired.ToString(), "You cannot authenticate using a Invitation PIN. Your Invitation PIN is expired.");
        public static readonly ExternalErrorCode eecInvitationPin_Authenticate_IsLocked = new ExternalErrorCode(Messages.InvitationPin_Authenticate_IsLocked.ToString(), "You cannot authenticate using a Invitation PIN. Your Invitation PIN is locked.");
        public static readonly ExternalErrorCode eecInvitationPin_Send_Fail = new ExternalErrorCode(Messages.InvitationPin_Send_Fail.ToString(), "The Invitation PIN could not be sent.");
        public static readonly ExternalErrorCode eecInvitationPin_Send_MaxReached = new ExternalErrorCode(Messages.InvitationPin_Send_MaxReached.ToString(), "Too many attempts requesting an Invitation PIN.");
        public static readonly ExternalErrorCode eecInvitationPin_Authenticate_Success = new ExternalErrorCode(Messages.InvitationPin_Authenticate_Success.ToString(), "The Invitation PIN is correct");
        /// <summary>
        /// Identity-provider authentication entries. A generic failure is split from two specific
        /// ones, no identifier registered and a different identifier registered, so callers can
        /// report which check failed without parsing text.
        /// </summary>
        public static readonly ExternalErrorCode eecMitID_Authenticate_Fail = new ExternalErrorCode(Messages.MitID_Authenticate_Fail.ToString(), "MitID authentication failed.");
        public static readonly ExternalErrorCode eecMitID_Authenticate_Fail_AnotherIdentifierRegistered = new ExternalErrorCode(Messages.MitID_Authenticate_Fail_AnotherIdentifierRegistered.ToString(), "MitID authentication failed. The user enrolled with another MitID Identifier.");
        public static readonly ExternalErrorCode eecMitID_Authenticate_Fail_NoIdentifierRegistered = new ExternalErrorCode(Messages.MitID_Authenticate_Fail_NoIdentifierRegistered.ToString(), "MitID authentication failed. The user has not enrolled with a MitID Identifier.");
        public static readonly ExternalErrorCode eecMitID_Authenticate_Success = new ExternalErrorCode(Messages.MitID_Authenticate_Success.ToString(), "MitID authentication succeeded.");
        /// <summary>
        /// The SAML group has two different-identifier failures, numbered 1 and 2, with different
        /// wording: one says the user has another identifier registered, the other that the user
        /// enrolled with another identifier. Each is its own code.
        /// </summary>
        public static readonly ExternalErrorCode eecSAML_Authenticate_Fail = new ExternalErrorCode(Messages.SAML_Authenticate_Fail.ToString(), "SAML authentication failed.");
        public static readonly ExternalErrorCode eecSAML_Authenticate_Fail_AnotherIdentifierRegistered1 = new ExternalErrorCode(Messages.SAML_Authenticate_Fail_AnotherIdentifierRegistered1.ToString(), "SAML authentication failed. The user has another SAML Identifier registered.");
        public static readonly ExternalErrorCode eecSAML_Authenticate_Fail_AnotherIdentifierRegistered2 = new ExternalErrorCode(Messages.SAML_Authenticate_Fail_AnotherIdentifierRegistered2.ToString(), "SAML authentication failed. The user enrolled with another SAML Identifier.");
        public static readonly ExternalErrorCode eecSAML_Authenticate_Fail_NoIdentifierRegistered = new ExternalErrorCode(Messages.SAML_Authenticate_Fail_NoIdentifierRegistered.ToString(), "SAML authentication failed. The user has not enrolled with a SAML Identifier.");
        public static readonly ExternalErrorCode eecSAML_Authenticate_Success = new ExternalErrorCode(Messages.SAML_Authenticate_Success.ToString(), "SAML authentication succeeded.");
        public static readonly ExternalErrorCode eecTOTPAuthenticator_Authenticate_Fail = new ExternalErrorCode(Messages.TOTPAuthenticator_Authenticate_Fail.ToString(), "TOTP Authenticator authentication failed.");
        public static readonly ExternalErrorCode eecTOTPAuthenticator_Authenticate_Fail_WrongCode = new ExternalErrorCode(Messages.TOTPAuthenticator_Authenticate_Fail_WrongCode.ToString(), "TOTP Authenticator authentication failed. The user provided an wrong code.");
        /// <summary>
        /// The field name ends in Secret while the Messages member it reads ends in
        /// SecretRegistered. A search by one spelling will not find the other.
        /// </summary>
        public static readonly ExternalErrorCode eecTOTPAuthenticator_Authenticate_Fail_NoTOTPAuthenticatorSecret = new ExternalErrorCode(Messages.TOTPAuthenticator_Authenticate_Fail_NoTOTPAuthenticatorSecretRegistered.ToString(), "TOTP Authenticator authentication failed. The user has not enrolled a TOTP Authenticator.");
        public static readonly ExternalErrorCode eecTOTPAuthenticator_Authenticate_Success = new ExternalErrorCode(Messages.TOTPAuthenticator_Authenticate_Success.ToString(), "TOTP Authenticator authentication succeeded.");
        /// <summary>
        /// This group and the matching API group further down share one shape: progress failure and
        /// success, a generic failure, then waiting, rejected, wrong code and timeout, then
        /// success. The waiting entry is named among the failures, yet its text reports the step as
        /// still awaiting completion.
        /// </summary>
        public static readonly ExternalErrorCode eecOktaCloud_AuthenticateProgress_Fail = new ExternalErrorCode(Messages.OktaCloud_AuthenticateProgress_Fail.ToString(), "Okta Cloud authentication progress failed.");
        public static readonly ExternalErrorCode eecOktaCloud_AuthenticateProgress_Success = new ExternalErrorCode(Messages.OktaCloud_AuthenticateProgress_Success.ToString(), "Okta Cloud authentication progress succeeded.");
        public static readonly ExternalErrorCode eecOktaCloud_Authenticate_Fail = new ExternalErrorCode(Messages.OktaCloud_Authenticate_Fail.ToString(), "Okta authentication failed.");
        public static readonly ExternalErrorCode eecOktaCloud_Authenticate_Fail_Waiting = new ExternalErrorCode(Messages.OktaCloud_Authenticate_Fail_Waiting.ToString(), "Okta authentication waiting for completion.");
        public static readonly ExternalErrorCode eecOktaCloud_Authenticate_Fail_Rejected = new ExternalErrorCode(Messages.OktaCloud_Authenticate_Fail_Rejected.ToString(), "Okta authentication failed because of rejection.");
        public static readonly ExternalErrorCode eecOktaCloud_Authenticate_Fail_WrongCode = new ExternalErrorCode(Messages.OktaCloud_Authenticate_Fail_WrongCode.ToString(), "Okta authentication failed because of wrong verification code.");
        public static readonly ExternalErrorCode eecOktaCloud_Authenticate_Fail_Timeout = new ExternalErrorCode(Messages.OktaCloud_Authenticate_Fail_Timeout.ToString(), "Okta authentication failed because of timeout.");
        public static readonly ExternalErrorCode eecOktaCloud_Authenticate_Success = new ExternalErrorCode(Messages.OktaCloud_Authenticate_Success.ToString(), "Okta Cloud authentication succeeded.");
        /// <summary>
        /// Smart-card entries. The generic failure is separate from three certificate-specific
        /// failures (wrong, expired, invalid), each with its own code and text.
        /// </summary>
        public static readonly ExternalErrorCode eecSmartCard_AuthenticateProgress_Fail = new ExternalErrorCode(Messages.SmartCard_AuthenticateProgress_Fail.ToString(), "SmartCard authentication progress failed.");
        public static readonly ExternalErrorCode eecSmartCard_AuthenticateProgress_Success = new ExternalErrorCode(Messages.SmartCard_AuthenticateProgress_Success.ToString(), "SmartCard authentication progress succeeded.");
        public static readonly ExternalErrorCode eecSmartCard_Authenticate_Fail = new ExternalErrorCode(Messages.SmartCard_Authenticate_Fail.ToString(), "SmartCard authentication failed.");
        public static readonly ExternalErrorCode eecSmartCard_Authenticate_Fail_WrongCertificate = new ExternalErrorCode(Messages.SmartCard_Authenticate_Fail_WrongCertificate.ToString(), "SmartCard authentication failed - Wrong Certificate.");
        public static readonly ExternalErrorCode eecSmartCard_Authenticate_Fail_ExpiredCertificate = new ExternalErrorCode(Messages.SmartCard_Authenticate_Fail_ExpiredCertificate.ToString(), "SmartCard authentication failed - Certificate is expired.");
        public static readonly ExternalErrorCode eecSmartCard_Authenticate_Fail_InvalidCertificate = new ExternalErrorCode(Messages.SmartCard_Authenticate_Fail_InvalidCertificate.ToString(), "SmartCard authentication failed - invalid certificate.");
        public static readonly ExternalErrorCode eecSmartCard_Authenticate_Success = new ExternalErrorCode(Messages.SmartCard_Authenticate_Success.ToString(), "SmartCard authentication succeeded.");
        /// <summary>
        /// The progress failures of the appointed, colleague and manager verification groups all
        /// carry the same manager-worded sentence. These three codes cannot be told apart by text;
        /// only ExternalCode distinguishes them.
        /// </summary>
        public static readonly ExternalErrorCode eecIdentityVerificationByAppointed_AuthenticateProgress_Fail = new ExternalErrorCode(Messages.IdentityVerificationByAppointed_AuthenticateProgress_Fail.ToString(), "VerifyIdentityByManager authentication progress failed.");
        public static readonly ExternalErrorCode eecIdentityVerificationByAppointed_AuthenticateProgress_Success = new ExternalErrorCode(Messages.IdentityVerificationByAppointed_AuthenticateProgress_Success.ToString(), "IdentityVerificationByAppointed authentication progress succeeded.");
        public static readonly ExternalErrorCode eecIdentityVerificationByAppointed_Authenticate_Fail = new ExternalErrorCode(Messages.IdentityVerificationByAppointed_Authenticate_Fail.ToString(), "IdentityVerificationByAppointed authentication failed.");
        public static readonly ExternalErrorCode eecIdentityVerificationByAppointed_Authenticate_Success = new ExternalErrorCode(Messages.IdentityVerificationByAppointed_Authenticate_Success.ToString(), "IdentityVerificationByAppointed authentication succeeded.");
        public static readonly ExternalErrorCode eecIdentityVerificationByColleague_AuthenticateProgress_Fail = new ExternalErrorCode(Messages.IdentityVerificationByColleague_AuthenticateProgress_Fail.ToString(), "VerifyIdentityByManager authentication progress failed.");
        public static readonly ExternalErrorCode eecIdentityVerificationByColleague_AuthenticateProgress_Success = new ExternalErrorCode(Messages.IdentityVerificationByColleague_AuthenticateProgress_Success.ToString(), "IdentityVerificationByColleague authentication progress succeeded.");
        public static readonly ExternalErrorCode eecIdentityVerificationByColleague_Authenticate_Fail = new ExternalErrorCode(Messages.IdentityVerificationByColleague_Authenticate_Fail.ToString(), "IdentityVerificationByColleague authentication failed.");
        public static readonly ExternalErrorCode eecIdentityVerificationByColleague_Authenticate_Success = new ExternalErrorCode(Messages.IdentityVerificationByColleague_Authenticate_Success.ToString(), "IdentityVerificationByColleague authentication succeeded.");
        public static readonly ExternalErrorCode eecIdentityVerificationByManager_AuthenticateProgress_Fail = new ExternalErrorCode(Messages.IdentityVerificationByManager_AuthenticateProgress_Fail.ToString(), "VerifyIdentityByManager authentication progress failed.");
        /// <summary>
        /// Reject, Cancel, CancelComeBack and Disconnect exist both here as progress entries and
        /// below as final authenticate entries, with matching texts. Within each set, Cancel and
        /// CancelComeBack share one text.
        /// </summary>
        public static readonly ExternalErrorCode eecIdentityVerification_AuthenticateProgress_Reject = new ExternalErrorCode(Messages.IdentityVerification_AuthenticateProgress_Reject.ToString(), "IdentityVerification authentication rejected.");
        public static readonly ExternalErrorCode eecIdentityVerification_AuthenticateProgress_Cancel = new ExternalErrorCode(Messages.IdentityVerification_AuthenticateProgress_Cancel.ToString(), "IdentityVerification authentication canceled.");
        public static readonly ExternalErrorCode eecIdentityVerification_AuthenticateProgress_CancelComeBack = new ExternalErrorCode(Messages.IdentityVerification_AuthenticateProgress_CancelComeBack.ToString(), "IdentityVerification authentication canceled.");
        public static readonly ExternalErrorCode eecIdentityVerification_AuthenticateProgress_Disconnect = new ExternalErrorCode(Messages.IdentityVerification_AuthenticateProgress_Disconnect.ToString(), "IdentityVerification authentication disconnected.");
        public static readonly ExternalErrorCode eecIdentityVerificationByManager_AuthenticateProgress_Success = new ExternalErrorCode(Messages.IdentityVerificationByManager_AuthenticateProgress_Success.ToString(), "IdentityVerificationByManager authentication progress succeeded.");
        public static readonly ExternalErrorCode eecIdentityVerificationByManager_Authenticate_Fail = new ExternalErrorCode(Messages.IdentityVerificationByManager_Authenticate_Fail.ToString(), "IdentityVerificationByManager authentication failed.");
        public static readonly ExternalErrorCode eecIdentityVerificationByManager_Authenticate_Success = new ExternalErrorCode(Messages.IdentityVerificationByManager_Authenticate_Success.ToString(), "IdentityVerificationByManager authentication succeeded.");
        /// <summary>
        /// The generic verification group's progress failure uses its own wording. It does not
        /// repeat the manager-worded sentence of the three groups above.
        /// </summary>
        public static readonly ExternalErrorCode eecIdentityVerification_AuthenticateProgress_Fail = new ExternalErrorCode(Messages.IdentityVerification_AuthenticateProgress_Fail.ToString(), "VerifyIdentity authentication progress failed.");
        public static readonly ExternalErrorCode eecIdentityVerification_AuthenticateProgress_Success = new ExternalErrorCode(Messages.IdentityVerification_AuthenticateProgress_Success.ToString(), "IdentityVerification authentication progress succeeded.");
        public static readonly ExternalErrorCode eecIdentityVerification_Authenticate_Fail = new ExternalErrorCode(Messages.IdentityVerification_Authenticate_Fail.ToString(), "IdentityVerification authentication failed.");
        public static readonly ExternalErrorCode eecIdentityVerification_Authenticate_Reject = new ExternalErrorCode(Messages.IdentityVerification_Authenticate_Reject.ToString(), "IdentityVerification authentication rejected.");
        public static readonly ExternalErrorCode eecIdentityVerification_Authenticate_Cancel = new ExternalErrorCode(Messages.IdentityVerification_Authenticate_Cancel.ToString(), "IdentityVerification authentication canceled.");
        public static readonly ExternalErrorCode eecIdentityVerification_Authenticate_CancelComeBack = new ExternalErrorCode(Messages.IdentityVerification_Authenticate_CancelComeBack.ToString(), "IdentityVerification authentication canceled.");
        public static readonly ExternalErrorCode eecIdentityVerification_Authenticate_Disconnect = new ExternalErrorCode(Messages.IdentityVerification_Authenticate_Disconnect.ToString(), "IdentityVerification authentication disconnected.");
        /// <summary>
        /// Consumed appears only among the final authenticate entries; there is no progress
        /// counterpart for it.
        /// </summary>
        public static readonly ExternalErrorCode eecIdentityVerification_Authenticate_Consumed = new ExternalErrorCode(Messages.IdentityVerification_Authenticate_Consumed.ToString(), "IdentityVerification authentication consumed.");
        public static readonly ExternalErrorCode eecIdentityVerification_Authenticate_Success = new ExternalErrorCode(Messages.IdentityVerification_Authenticate_Success.ToString(), "IdentityVerification authentication succeeded.");
        /// <summary>
        /// Progress, confirm, reassign and decline each come as a failure and success pair. Every
        /// text names its operation, so unlike several groups above they differ by wording as well
        /// as by code.
        /// </summary>
        public static readonly ExternalErrorCode eecIdentityVerification_Progress_Fail = new ExternalErrorCode(Messages.IdentityVerification_Progress_Fail.ToString(), "IdentityVerification not successfully progressed.");
        public static readonly ExternalErrorCode eecIdentityVerification_Progress_Success = new ExternalErrorCode(Messages.IdentityVerification_Progress_Success.ToString(), "IdentityVerification successfully progressed.");
        public static readonly ExternalErrorCode eecIdentityVerification_Confirm_Fail = new ExternalErrorCode(Messages.IdentityVerification_Confirm_Fail.ToString(), "IdentityVerification not successfully confirmed.");
        public static readonly ExternalErrorCode eecIdentityVerification_Confirm_Success = new ExternalErrorCode(Messages.IdentityVerification_Confirm_Success.ToString(), "IdentityVerification successfully confirmed.");
        public static readonly ExternalErrorCode eecIdentityVerification_Reassign_Fail = new ExternalErrorCode(Messages.IdentityVerification_Reassign_Fail.ToString(), "IdentityVerification not successfully reassigned.");
        public static readonly ExternalErrorCode eecIdentityVerification_Reassign_Success = new ExternalErrorCode(Messages.IdentityVerification_Reassign_Success.ToString(), "IdentityVerification successfully reassigned.");
        public static readonly ExternalErrorCode eecIdentityVerification_Decline_Fail = new ExternalErrorCode(Messages.IdentityVerification_Decline_Fail.ToString(), "IdentityVerification not successfully declined.");
        public static readonly ExternalErrorCode eecIdentityVerification_Decline_Success = new ExternalErrorCode(Messages.IdentityVerification_Decline_Success.ToString(), "IdentityVerification successfully declined.");
        /// <summary>
        /// Service-call failures for this provider are split into connection and configuration
        /// problems. Both are separate from the authentication outcomes that follow, which include
        /// an entry for a user not enrolled with the service.
        /// </summary>
        public static readonly ExternalErrorCode eecDuoSecurity_APICall_Fail_ConnectionProblem = new ExternalErrorCode(Messages.DuoSecurity_APICall_Fail_ConnectionProblem.ToString(), "Failed to connect to the Duo Security Service.");
        public static readonly ExternalErrorCode eecDuoSecurity_APICall_Fail_InvalidConfig = new ExternalErrorCode(Messages.DuoSecurity_APICall_Fail_InvalidConfig.ToString(), "The configuration data for the Duo Security Service is invalid. ");
        public static readonly ExternalErrorCode eecDuoSecurity_Authenticate_Fail = new ExternalErrorCode(Messages.DuoSecurity_Authenticate_Fail.ToString(), "Duo Security authentication failed");
        public static readonly ExternalErrorCode eecDuoSecurity_Authenticate_Fail_AccountNotEnrolled = new ExternalErrorCode(Messages.DuoSecurity_Authenticate_Fail_AccountNotEnrolled.ToString(), "Duo Security authentication failed as the user wasn't enrolled into the Duo Security Service");
        public static readonly ExternalErrorCode eecDuoSecurity_Authenticate_Success = new ExternalErrorCode(Messages.DuoSecurity_Authenticate_Success.ToString(), "Duo Security authentication succeeded.");
        /// <summary>
        /// Mirrors the earlier push-style group entry for entry, including a waiting entry named as
        /// a failure while its text describes a pending step.
        /// </summary>
        public static readonly ExternalErrorCode eecDuoSecurityAPI_AuthenticateProgress_Fail = new ExternalErrorCode(Messages.DuoSecurityAPI_AuthenticateProgress_Fail.ToString(), "Duo Security API authentication progress failed.");
        public static readonly ExternalErrorCode eecDuoSecurityAPI_AuthenticateProgress_Success = new ExternalErrorCode(Messages.DuoSecurityAPI_AuthenticateProgress_Success.ToString(), "Duo Security API authentication progress succeeded.");
        public static readonly ExternalErrorCode eecDuoSecurityAPI_Authenticate_Fail = new ExternalErrorCode(Messages.DuoSecurityAPI_Authenticate_Fail.ToString(), "Duo Security API authentication failed.");
        public static readonly ExternalErrorCode eecDuoSecurityAPI_Authenticate_Fail_Waiting = new ExternalErrorCode(Messages.DuoSecurityAPI_Authenticate_Fail_Waiting.ToString(), "Duo Security API authentication waiting for completion.");
        public static readonly ExternalErrorCode eecDuoSecurityAPI_Authenticate_Fail_Rejected = new ExternalErrorCode(Messages.DuoSecurityAPI_Authenticate_Fail_Rejected.ToString(), "Duo Security API authentication failed because of rejection.");
        public static readonly ExternalErrorCode eecDuoSecurityAPI_Authenticate_Fail_WrongCode = new ExternalErrorCode(Messages.DuoSecurityAPI_Authenticate_Fail_WrongCode.ToString(), "Duo Security API authentication failed because of wrong verification code.");
        public static readonly ExternalErrorCode eecDuoSecurityAPI_Authenticate_Fail_Timeout = new ExternalErrorCode(Messages.DuoSecurityAPI_Authenticate_Fail_Timeout.ToString(), "Duo Security API authentication failed because of timeout.");
        public static readonly ExternalErrorCode eecDuoSecurityAPI_Authenticate_Success = new ExternalErrorCode(Messages.DuoSecurityAPI_Authenticate_Success.ToString(), "Duo Security API authentication succeeded.");
        /// <summary>
        /// Token authentication entries. Besides a generic failure there are two repeated-code
        /// failures, one of them during a next-token challenge. The success that still asks for the
        /// next token is a different instance from the plain success, so a comparison against the
        /// plain one does not match it.
        /// </summary>
        public static readonly ExternalErrorCode eecRSASecurID_Authenticate_Fail = new ExternalErrorCode(Messages.RSASecurID_Authenticate_Fail.ToString(), "RSASecurID authentication failed.");
        public static readonly ExternalErrorCode eecRSASecurID_Authenticate_Fail_RepeatedPasscode = new ExternalErrorCode(Messages.RSASecurID_Authenticate_Fail_RepeatedPasscode.ToString(), "RSASecurID authentication failed as the tokencode is repeated.");
        public static readonly ExternalErrorCode eecRSASecurID_Authenticate_Fail_RepeatedPasscode_During_Next_Token_Challenge = new ExternalErrorCode(Messages.RSASecurID_Authenticate_Fail_RepeatedPasscode_During_Next_Token_Challenge.ToString(), "RSASecurID authentication failed  as the tokencode is repeated during a next token challenge.");
        public static readonly ExternalErrorCode eecRSASecurID_Authenticate_Success_With_Next_Token_Challenge = new ExternalErrorCode(Messages.RSASecurID_Authenticate_Success_With_Next_Token_Challenge.ToString(), "RSASecurID authentication succeeded but a next token request is requested.");
        public static readonly ExternalErrorCode eecRSASecurID_Authenticate_Success = new ExternalErrorCode(Messages.RSASecurID_Authenticate_Success.ToString(), "RSASecurID authentication succeeded.");
        /// <summary>
        /// Two minimal provider groups with only a failure and a success each, and no more specific
        /// reasons.
        /// </summary>
        public static readonly ExternalErrorCode eecGemaltoSafeNet_Authenticate_Fail = new ExternalErrorCode(Messages.GemaltoSafeNet_Authenticate_Fail.ToString(), "GemaltoSafeNet authentication failed.");
        public static readonly ExternalErrorCode eecGemaltoSafeNet_Authenticate_Success = new ExternalErrorCode(Messages.GemaltoSafeNet_Authenticate_Success.ToString(), "GemaltoSafeNet authentication succeeded.");
        public static readonly ExternalErrorCode eecGenericRadius_Authenticate_Fail = new ExternalErrorCode(Messages.GenericRadius_Authenticate_Fail.ToString(), "GenericRadius authentication failed.");
        public static readonly ExternalErrorCode eecGenericRadius_Authenticate_Success = new ExternalErrorCode(Messages.GenericRadius_Authenticate_Success.ToString(), "GenericRadius authentication succeeded.");
        /// <summary>
        /// The plain and P1 entries share one text, and neither contains a placeholder. A value
        /// passed with the P1 entry therefore does not appear when its default text is formatted.
        /// </summary>
        public static readonly ExternalErrorCode eecPm_User_ClientNotInGroup = new ExternalErrorCode(Messages.Pm_User_ClientNotInGroup.ToString(), "The specified user is not allowed to use DalneNor.");
        public static readonly ExternalErrorCode eecPm_User_ClientNotInGroup_P1 = new ExternalErrorCode(Messages.Pm_User_ClientNotInGroup_P1.ToString(), "The specified user is not allowed to use DalneNor.");
        /// <summary>
        /// Account-lock entries: one generic and seven naming the method whose failures caused the
        /// lock. Every one of the eight texts points to an administrator or service desk, yet none
        /// sets the flag, so ContactAdministrator is false for all of them.
        /// </summary>
        public static readonly ExternalErrorCode eecPm_PmAccountStatus_IsLocked = new ExternalErrorCode(Messages.Pm_PmAccountStatus_IsLocked.ToString(), "Your DalneNor account is locked. Please contact your system administrator or IT Service Desk.");
        public static readonly ExternalErrorCode eecPm_PmAccountStatus_GotLockedByFailedAuthChallengeResponse = new ExternalErrorCode(Messages.Pm_PmAccountStatus_GotLockedByFailedAuthChallengeResponse.ToString(), "Your DalneNor account is locked due to too many failed Challenge/Response authentications. Please contact your system administrator or IT Service Desk.");
        public static readonly ExternalErrorCode eecPm_PmAccountStatus_GotLockedByFailedAuthHelpDeskPin = new ExternalErrorCode(Messages.Pm_PmAccountStatus_GotLockedByFailedAuthHelpDeskPin.ToString(), "Your DalneNor account is locked due to too many failed Help Desk PIN authentications. Please contact your system administrator or IT Service Desk.");
        public static readonly ExternalErrorCode eecPm_PmAccountStatus_GotLockedByFailedAuthSmsPin = new ExternalErrorCode(Messages.Pm_PmAccountStatus_GotLockedByFailedAuthSmsPin.ToString(), "Your DalneNor account is locked due to too many failed SMS PIN authentications. Please contact your system administrator or IT Service Desk.");
        public static readonly ExternalErrorCode eecPm_PmAccountStatus_GotLockedByFailedAuthEmailPin = new ExternalErrorCode(Messages.Pm_PmAccountStatus_GotLockedByFailedAuthEmailPin.ToString(), "Your DalneNor account is locked due to too many failed Email PIN authentications. Please contact your system administrator or IT Service Desk.");
        public static readonly ExternalErrorCode eecPm_PmAccountStatus_GotLockedByFailedAuthInvitationPin = new ExternalErrorCode(Messages.Pm_PmAccountStatus_GotLockedByFailedAuthInvitationPin.ToString(), "Your DalneNor account is locked due to too many failed Invitation PIN authentications. Please contact your system administrator or IT Service Desk.");
        public static readonly ExternalErrorCode eecPm_PmAccountStatus_GotLockedByFailedAuthCodeCard = new ExternalErrorCode(Messages.Pm_PmAccountStatus_GotLockedByFailedAuthCodeCard.ToString(), "Your DalneNor account is locked due to too many failed Code Card authentications. Please contact your system administrator or IT Service Desk.");
        public static readonly ExternalErrorCode eecPm_PmAccountStatus_GotLockedByFailedAuthTOTPAuthenticator = new ExternalErrorCode(Messages.Pm_PmAccountStatus_GotLockedByFailedAuthTOTPAuthenticator.ToString(), "Your DalneNor account is locked due to too many failed TOTP Authenticator authentications. Please contact your system administrator or IT Service Desk.");
        /// <summary>
        /// User-identity state entries: disabled, expired, blank ID, not found and profile not
        /// permitted. The blank-ID text matches the help-desk PIN one, with a different code.
        /// </summary>
        public static readonly ExternalErrorCode eecPm_UserIdentity_Disabled = new ExternalErrorCode(Messages.Pm_UserIdentity_Disabled.ToString(), "Your account has been disabled. Please see your system administrator.");
        public static readonly ExternalErrorCode eecPm_UserIdentity_Expired = new ExternalErrorCode(Messages.Pm_UserIdentity_Expired.ToString(), "Your account has been expired. Please see your system administrator.");
        public static readonly ExternalErrorCode eecPm_UserIdentity_Fail_VAL01 = new ExternalErrorCode(Messages.Pm_UserIdentity_Fail_VAL01.ToString(), "User ID cannot be blank.");
        public static readonly ExternalErrorCode eecPm_UserIdentity_NotFound = new ExternalErrorCode(Messages.Pm_UserIdentity_NotFound.ToString(), "Unknown user.");
        public static readonly ExternalErrorCode eecPm_UserIdentity_Profile = new ExternalErrorCode(Messages.Pm_UserIdentity_Profile.ToString(), "You are not allowed to run the selected functionality.");
        /// <summary>
        /// Permission entries for creating, sending and viewing PIN codes. Each has its own code
        /// and wording, so callers can tell which right was missing.
        /// </summary>
        public static readonly ExternalErrorCode eecPm_User_NotAllowedHelpDeskPinAssign = new ExternalErrorCode(Messages.Pm_User_NotAllowedHelpDeskPinAssign.ToString(), "You do not have the rights to create PIN codes.");
        public static readonly ExternalErrorCode eecPm_User_NotAllowedHelpDeskPinSend = new ExternalErrorCode(Messages.Pm_User_NotAllowedHelpDeskPinSend.ToString(), "You do not have the rights to send the generated PIN code.");
        public static readonly ExternalErrorCode eecPm_User_NotAllowedHelpDeskPinView = new ExternalErrorCode(Messages.Pm_User_NotAllowedHelpDeskPinView.ToString(), "You do not have the rights to view the generated PIN code.");
        /// <summary>
        /// NotAllowed_P and NotLoggedInAs_P each take one value in {0}. NotMemberOf_P shares its
        /// text with the two group-membership entries around it and has no placeholder, so a value
        /// passed with it is not shown.
        /// </summary>
        public static readonly ExternalErrorCode eecPm_User_NotAllowed_P = new ExternalErrorCode(Messages.Pm_User_NotAllowed_P.ToString(), "You are not allowed to use {0}.");
        public static readonly ExternalErrorCode eecPm_User_NotLoggedInAs_P = new ExternalErrorCode(Messages.Pm_User_NotLoggedInAs_P.ToString(), "You are not logged in as {0}.");
        public static readonly ExternalErrorCode eecPm_User_NotMemberOfHelpDeskGroup = new ExternalErrorCode(Messages.Pm_User_NotMemberOfHelpDeskGroup.ToString(), "You do not have access to this functionality.");
        public static readonly ExternalErrorCode eecPm_User_NotMemberOf_P = new ExternalErrorCode(Messages.Pm_User_NotMemberOf_P.ToString(), "You do not have access to this functionality.");
        public static readonly ExternalErrorCode eecPm_User_NotMemberOfPmUserGroup = new ExternalErrorCode(Messages.Pm_User_NotMemberOfPmUserGroup.ToString(), "You do not have access to this functionality.");
        /// <summary>
        /// The detailed password-authentication failures start here. Only the account-disabled one
        /// sets the flag and asks for a reference; the locked and must-change ones send the user to
        /// another operation.
        /// </summary>
        public static readonly ExternalErrorCode eecPassword_Authenticate_Fail_AccountDisabled = new ExternalErrorCode(Messages.Password_Authenticate_Fail_AccountDisabled.ToString(), "You cannot continue with the operation. Your password cannot be used for authentication because your account is disabled. Please contact your system administrator. Provide the reference: '{0}'.", CONTACT_ADMINISTRATOR);
        public static readonly ExternalErrorCode eecPassword_Authenticate_Fail_AccountLocked = new ExternalErrorCode(Messages.Password_Authenticate_Fail_AccountLocked.ToString(), "You cannot continue with the operation. Your password cannot be used for authentication because your account is locked. In order to continue please select Unlock Account operation.");
        /// <summary>
        /// The text embeds an anchor element with a relative link that opens in a new window. It
        /// only works as intended when rendered as HTML from a host where that path resolves.
        /// </summary>
        public static readonly ExternalErrorCode eecPassword_Authenticate_Fail_HelpDeskClient_AccountLocked = new ExternalErrorCode(Messages.Password_Authenticate_Fail_HelpDeskClient_AccountLocked.ToString(), "Your account is locked and you need to unlock this before you can login to the DalneNor Help Desk Client. If you have enrolled you can use the the <a href='/DalneNorClient/default.aspx' target='_new'>DalneNor Self-Service Client</a> to unlock or reset the password.");
        /// <summary>
        /// The logon-hours failure tells the user to try later and takes no value, so the allowed
        /// hours are not reported through this text.
        /// </summary>
        public static readonly ExternalErrorCode eecPassword_Authenticate_Fail_LogonHours = new ExternalErrorCode(Messages.Password_Authenticate_Fail_LogonHours.ToString(), "Your account has time restrictions that prevent you from logging on at this time. Please try again later.");
        public static readonly ExternalErrorCode eecPassword_Authenticate_Fail_MustChangePwd = new ExternalErrorCode(Messages.Password_Authenticate_Fail_MustChangePwd.ToString(), "You cannot continue with the operation. Your password cannot be used for authentication because you must change password. In order to continue please select Change Password or Reset Password operation.");
        /// <summary>
        /// Change-password failures with named reasons. Of these, only the account-disabled and
        /// cannot-change entries set the flag and ask for a reference; the policy failures send the
        /// user back to try another password.
        /// </summary>
        public static readonly ExternalErrorCode eecChangePassword_Fail_AccountDisabled = new ExternalErrorCode(Messages.ChangePassword_Fail_AccountDisabled.ToString(), "Your password cannot be changed because your account is disabled. Please contact your system administrator. Provide the reference: “{0}”.", CONTACT_ADMINISTRATOR);
        public static readonly ExternalErrorCode eecChangePassword_Fail_AccountLocked = new ExternalErrorCode(Messages.ChangePassword_Fail_AccountLocked.ToString(), "Your password cannot be changed because your account is locked. In order to continue please select Unlock Account operation.");
        public static readonly ExternalErrorCode eecChangePassword_Fail_CannotChangePwd = new ExternalErrorCode(Messages.ChangePassword_Fail_CannotChangePwd.ToString(), "You cannot change your password because your account is set to “cannot change password”. Please contact your system administrator. Provide the reference: “{0}”.", CONTACT_ADMINISTRATOR);
        public static readonly ExternalErrorCode eecChangePassword_Fail_PwdComplexity = new ExternalErrorCode(Messages.ChangePassword_Fail_PwdComplexity.ToString(), "Your password cannot be changed. The new password does not meet the complexity requirements set in your organization’s security policy. Please try again with another password.");
        public static readonly ExternalErrorCode eecChangePassword_Fail_PwdInvalidCharacters = new ExternalErrorCode(Messages.ChangePassword_Fail_PwdInvalidCharacters.ToString(), "Your password cannot be changed. The new password contains invalid characters. Please try again with another password.");
        public static readonly ExternalErrorCode eecChangePassword_Fail_PwdHistory = new ExternalErrorCode(Messages.ChangePassword_Fail_PwdHistory.ToString(), "Your password could not be changed. You already provided this password in the past. Please try again with another password.");
        public static readonly ExternalErrorCode eecChangePassword_Fail_PwdMinAge = new ExternalErrorCode(Messages.ChangePassword_Fail_PwdMinAge.ToString(), "Your password cannot be changed. Your current password has not yet exceeded the minimal age set in your organization’s security policy.");
        public static readonly ExternalErrorCode eecChangePassword_Fail_PwdMinLength = new ExternalErrorCode(Messages.ChangePassword_Fail_PwdMinLength.ToString(), "Your password cannot be changed. The new password does not have the minimum length set in your organization’s security policy. Please try again with another password.");
        public static readonly ExternalErrorCode eecChangePassword_Fail_PwdPolicy = new ExternalErrorCode(Messages.ChangePassword_Fail_PwdPolicy.ToString(), "Your password could not be changed. The new password does not meet your organization’s security policy. Please try again with another password.");
        /// <summary>
        /// Reset counterparts of the change-password reasons. This group adds a maximum-count
        /// entry, and again only the disabled and cannot-change entries are flagged.
        /// </summary>
        public static readonly ExternalErrorCode eecResetPassword_AccountDisabled = new ExternalErrorCode(Messages.ResetPassword_AccountDisabled.ToString(), "Your password cannot be reset because your account is disabled. Please contact your system administrator. Provide the reference: “{0}”.", CONTACT_ADMINISTRATOR);
        public static readonly ExternalErrorCode eecResetPassword_AccountLocked = new ExternalErrorCode(Messages.ResetPassword_AccountLocked.ToString(), "Your password cannot be reset because your account is locked. In order to continue please select Unlock Account operation.");
        public static readonly ExternalErrorCode eecResetPassword_CannotChangePwd = new ExternalErrorCode(Messages.ResetPassword_CannotChangePwd.ToString(), "You cannot reset your password because your account is set to “cannot change password”. Please contact your system administrator. Provide the reference: “{0}”.", CONTACT_ADMINISTRATOR);
        public static readonly ExternalErrorCode eecResetPassword_Fail_PwdHistory = new ExternalErrorCode(Messages.ResetPassword_Fail_PwdHistory.ToString(), "Your password could not be reset. You already provided this password in the past. Please try again with another password.");
        public static readonly ExternalErrorCode eecResetPassword_Fail_PwdPolicy = new ExternalErrorCode(Messages.ResetPassword_Fail_PwdPolicy.ToString(), "Your password could not be reset. The new password does not meet your organization’s security policy. Please try again with another password.");
        public static readonly ExternalErrorCode eecResetPassword_PwdComplexity = new ExternalErrorCode(Messages.ResetPassword_PwdComplexity.ToString(), "Your password cannot be reset. The new password does not meet the complexity requirements set in your organization’s security policy. Please try again with another password.");
        public static readonly ExternalErrorCode eecResetPassword_PwdInvalidCharacters = new ExternalErrorCode(Messages.ResetPassword_PwdInvalidCharacters.ToString(), "Your password cannot be reset. The new password contains invalid characters. Please try again with another password.");
        public static readonly ExternalErrorCode eecResetPassword_PwdMinAge = new ExternalErrorCode(Messages.ResetPassword_PwdMinAge.ToString(), "Your password cannot be reset. Your current password has not yet exceeded the minimal age set in your organization’s security policy.");
        public static readonly ExternalErrorCode eecResetPassword_MaximumCount = new ExternalErrorCode(Messages.ResetPassword_MaximumCount.ToString(), "Your password cannot be reset. The maximum number of password change or resets has been reached. Please try again later.");
        public static readonly ExternalErrorCode eecResetPassword_PwdMinLength = new ExternalErrorCode(Messages.ResetPassword_PwdMinLength.ToString(), "Your password cannot be reset. The new password does not have the minimum length set in your organization’s security policy. Please try again with another password.");
        /// <summary>
        /// Session timeout has no placeholder and no flag.
        /// </summary>
        public static readonly ExternalErrorCode eecSession_Timeout = new ExternalErrorCode(Messages.Session_Timeout.ToString(), "Server session has timed out.");
        /// <summary>
        /// Both system-error entries set the flag. The one with a reference is also special-cased
        /// in ContactAdministrator, so it reports true even apart from its flag.
        /// </summary>
        public static readonly ExternalErrorCode eecSystem_Error = new ExternalErrorCode(Messages.System_Error.ToString(), "A problem has occurred. Please contact your system administrator.", CONTACT_ADMINISTRATOR);
        public static readonly ExternalErrorCode eecSystem_Error_P = new ExternalErrorCode(Messages.System_Error_P.ToString(), "A problem has occurred. Please contact your system administrator. Provide the reference: '{0}'.", CONTACT_ADMINISTRATOR);
        public static readonly ExternalErrorCode eecTrackController_ChangeForbidden = new ExternalErrorCode(Messages.TrackController_ChangeForbidden.ToString(), "You do not have permission to change your password.");
        /// <summary>
        /// The longest text in the catalogue. It lists several possible causes, is flagged, and
        /// asks for a reference in typographic quotes in {0}.
        /// </summary>
        public static readonly ExternalErrorCode eecTrackController_NoValidVariant = new ExternalErrorCode(Messages.TrackController_NoValidVariant.ToString(), "You cannot perform the selected operation. The reason could be that you do not belong to the necessary group, you are not operating from the required network and/or you are not able to use the specified authentication methods because you do not have registered your Challenges-Responses, you do not have registered a mobile number… Please contact your system administrator. Provide the reference: “{0}”.", CONTACT_ADMINISTRATOR);
        /// <summary>
        /// Wraps the temporary password value in bold markup, so it is written for HTML display.
        /// </summary>
        public static readonly ExternalErrorCode eecHDX_Temp_Password_P1 = new ExternalErrorCode(Messages.HDX_Temp_Password_P1.ToString(), "Temporary password <b>'{0}'</b>");

        /// <summary>
        /// Custom-task outcomes. Undefined, Success, Retry and Restart are unflagged, although the
        /// Undefined text mentions an administrator. Abort_P and Fatal_P are flagged and each take
        /// a reference in {0}.
        /// </summary>
        public static readonly ExternalErrorCode eecCustomTask_Undefined = new ExternalErrorCode(Messages.CustomTask_Undefined.ToString(), "A problem has occurred. Please contact your system administrator.");
        public static readonly ExternalErrorCode eecCustomTask_Success = new ExternalErrorCode(Messages.CustomTask_Success.ToString(), "The operation completed successfully");
        public static readonly ExternalErrorCode eecCustomTask_Fail_Retry = new ExternalErrorCode(Messages.CustomTask_Fail_Retry.ToString(), "The operation could not be completed using the provided information. Please try again.");
        public static readonly ExternalErrorCode eecCustomTask_Fail_Restart = new ExternalErrorCode(Messages.CustomTask_Fail_Restart.ToString(), "A problem has occurred. Please try again by selecting the same menu entry.");
        public static readonly ExternalErrorCode eecCustomTask_Fail_Abort_P = new ExternalErrorCode(Messages.CustomTask_Fail_Abort_P.ToString(), "A problem has occurred. Please try again. Contact your system administrator if the problem persists. Provide the reference: '{0}'.", CONTACT_ADMINISTRATOR);
        public static readonly ExternalErrorCode eecCustomTask_Fail_Fatal_P = new ExternalErrorCode(Messages.CustomTask_Fail_Fatal_P.ToString(), "A problem has occurred. Please contact your system administrator. Provide the reference: '{0}'.", CONTACT_ADMINISTRATOR);

        /// <summary>
        /// Reports that no targets were found. It has no placeholder, so the user's identity is not
        /// included in the text.
        /// </summary>
        public static readonly ExternalErrorCode eecResetPasswordV2_NoTargets = new ExternalErrorCode(Messages.ResetPasswordV2_NoTargets.ToString(), "No targets found for this user.");

        /// <summary>
        /// The numbers in two of these field names play no part in this class; each ExternalCode
        /// still comes from its Messages member. The detail entry takes two values, filling {0}
        /// first and then {1}.
        /// </summary>
        public static readonly ExternalErrorCode eecAccessCard_ResetPassword_Success = new ExternalErrorCode(Messages.AccessCard_ResetPassword_Success.ToString(), "Access Card PIN successfully reset");
        public static readonly ExternalErrorCode eecAccessCard_ResetPassword_Failed_300 = new ExternalErrorCode(Messages.AccessCard_ResetPassword_Failed_300.ToString(), "Access Card PIN is not valid");
        public static readonly ExternalErrorCode eecAccessCard_ResetPassword_Failed_202 = new ExternalErrorCode(Messages.AccessCard_ResetPassword_Failed_202.ToString(), "Access Card unknown user");
        public static readonly ExternalErrorCode eecAccessCard_ResetPassword_DetailMsg = new ExternalErrorCode(Messages.AccessCard_ResetPassword_DetailMsg.ToString(), "Access Card, MessageCode: {0}, Message: {1}");

        /// <summary>
        /// Nineteen entries for one password target: success and failure for each operation, a
        /// wrong-old-password entry, and three numbered reset failures beside the generic reset
        /// failure. Only the third numbered failure is flagged.
        /// </summary>
        public static readonly ExternalErrorCode eecKmdCics_AuthenticationFailed = new ExternalErrorCode(Messages.KmdCics_AuthenticationFailed.ToString(), "KMDCICS Authentication failed");
        public static readonly ExternalErrorCode eecKmdCics_ChangePassword_Failed = new ExternalErrorCode(Messages.KmdCics_ChangePassword_Failed.ToString(), "KMDCICS Change Password failed");
        public static readonly ExternalErrorCode eecKmdCics_ChangePassword_Success = new ExternalErrorCode(Messages.KmdCics_ChangePassword_Success.ToString(), "KMDCICS Change Password success");
        public static readonly ExternalErrorCode eecKmdCics_CheckConnection_Failed = new ExternalErrorCode(Messages.KmdCics_CheckConnection_Failed.ToString(), "KMDCICS Check Connection failed");
        public static readonly ExternalErrorCode eecKmdCics_CheckConnection_Success = new ExternalErrorCode(Messages.KmdCics_CheckConnection_Success.ToString(), "KMDCICS Check Connection success");
        public static readonly ExternalErrorCode eecKmdCics_CheckPassword_Failed = new ExternalErrorCode(Messages.KmdCics_CheckPassword_Failed.ToString(), "KMDCICS Check Password failed");
        public static readonly ExternalErrorCode eecKmdCics_CheckPassword_Success = new ExternalErrorCode(Messages.KmdCics_CheckPassword_Success.ToString(), "KMDCICS Check Password success");
        public static readonly ExternalErrorCode eecKmdCics_DiscoverAccounts_Failed = new ExternalErrorCode(Messages.KmdCics_DiscoverAccounts_Failed.ToString(), "KMDCICS Discover Accounts failed");
        public static readonly ExternalErrorCode eecKmdCics_DiscoverAccounts_Success = new ExternalErrorCode(Messages.KmdCics_DiscoverAccounts_Success.ToString(), "KMDCICS Discover Accounts success");
        public static readonly ExternalErrorCode eecKmdCics_LookupAccount_Failed = new ExternalErrorCode(Messages.KmdCics_LookupAccount_Failed.ToString(), "KMDCICS Lookup Account failed");
        public static readonly ExternalErrorCode eecKmdCics_LookupAccount_Success = new ExternalErrorCode(Messages.KmdCics_LookupAccount_Success.ToString(), "KMDCICS Lookup Account success");
        public static readonly ExternalErrorCode eecKmdCics_ResetPassword_Fail1 = new ExternalErrorCode(Messages.KmdCics_ResetPassword_Fail1.ToString(), "The specified AD account is not mapped to an KMDCICS account.");
        public static readonly ExternalErrorCode eecKmdCics_ResetPassword_Fail2 = new ExternalErrorCode(Messages.KmdCics_ResetPassword_Fail2.ToString(), "The mapped account is unknown in the KMDCICS system.");
        public static readonly ExternalErrorCode eecKmdCics_ResetPassword_Fail3 = new ExternalErrorCode(Messages.KmdCics_ResetPassword_Fail3.ToString(), "KMDCICS General Failure", CONTACT_ADMINISTRATOR);
        public static readonly ExternalErrorCode eecKmdCics_ResetPassword_Failed = new ExternalErrorCode(Messages.KmdCics_ResetPassword_Failed.ToString(), "KMDCICS Reset Password failed");
        public static readonly ExternalErrorCode eecKmdCics_ResetPassword_Success = new ExternalErrorCode(Messages.KmdCics_ResetPassword_Success.ToString(), "KMDCICS Reset Password success");
        public static readonly ExternalErrorCode eecKmdCics_UnlockAccount_Failed = new ExternalErrorCode(Messages.KmdCics_UnlockAccount_Failed.ToString(), "KMDCICS Unlock Account failed");
        public static readonly ExternalErrorCode eecKmdCics_UnlockAccount_Success = new ExternalErrorCode(Messages.KmdCics_UnlockAccount_Success.ToString(), "KMDCICS Unlock Account success");
        public static readonly ExternalErrorCode eecKmdCics_WrongOldPassword = new ExternalErrorCode(Messages.KmdCics_WrongOldPassword.ToString(), "KMDCICS Wrong Old Password");

        /// <summary>
        /// Repeats the preceding group's nineteen-entry layout for another target, with the same
        /// texts apart from the target name. The third numbered reset failure is again the only
        /// flagged entry.
        /// </summary>
        public static readonly ExternalErrorCode eecKmdOpus_AuthenticationFailed = new ExternalErrorCode(Messages.KmdOpus_AuthenticationFailed.ToString(), "KMDOPUS Authentication failed");
        public static readonly ExternalErrorCode eecKmdOpus_ChangePassword_Failed = new ExternalErrorCode(Messages.KmdOpus_ChangePassword_Failed.ToString(), "KMDOPUS Change Password failed");
        public static readonly ExternalErrorCode eecKmdOpus_ChangePassword_Success = new ExternalErrorCode(Messages.KmdOpus_ChangePassword_Success.ToString(), "KMDOPUS Change Password success");
        public static readonly ExternalErrorCode eecKmdOpus_CheckConnection_Failed = new ExternalErrorCode(Messages.KmdOpus_CheckConnection_Failed.ToString(), "KMDOPUS Check Connection failed");
        public static readonly ExternalErrorCode eecKmdOpus_CheckConnection_Success = new ExternalErrorCode(Messages.KmdOpus_CheckConnection_Success.ToString(), "KMDOPUS Check Connection success");
        public static readonly ExternalErrorCode eecKmdOpus_CheckPassword_Failed = new ExternalErrorCode(Messages.KmdOpus_CheckPassword_Failed.ToString(), "KMDOPUS Check Password failed");
        public static readonly ExternalErrorCode eecKmdOpus_CheckPassword_Success = new ExternalErrorCode(Messages.KmdOpus_CheckPassword_Success.ToString(), "KMDOPUS Check Password success");
        public static readonly ExternalErrorCode eecKmdOpus_DiscoverAccounts_Failed = new ExternalErrorCode(Messages.KmdOpus_DiscoverAccounts_Failed.ToString(), "KMDOPUS Discover Accounts failed");
        public static readonly ExternalErrorCode eecKmdOpus_DiscoverAccounts_Success = new ExternalErrorCode(Messages.KmdOpus_DiscoverAccounts_Success.ToString(), "KMDOPUS Discover Accounts success");
        public static readonly ExternalErrorCode eecKmdOpus_LookupAccount_Failed = new ExternalErrorCode(Messages.KmdOpus_LookupAccount_Failed.ToString(), "KMDOPUS Lookup Account failed");
        public static readonly ExternalErrorCode eecKmdOpus_LookupAccount_Success = new ExternalErrorCode(Messages.KmdOpus_LookupAccount_Success.ToString(), "KMDOPUS Lookup Account success");
        public static readonly ExternalErrorCode eecKmdOpus_ResetPassword_Fail1 = new ExternalErrorCode(Messages.KmdOpus_ResetPassword_Fail1.ToString(), "The specified AD account is not mapped to an KMDOPUS account.");
        public static readonly ExternalErrorCode eecKmdOpus_ResetPassword_Fail2 = new ExternalErrorCode(Messages.KmdOpus_ResetPassword_Fail2.ToString(), "The mapped account is unknown in the KMDOPUS system.");
        public static readonly ExternalErrorCode eecKmdOpus_ResetPassword_Fail3 = new ExternalErrorCode(Messages.KmdOpus_ResetPassword_Fail3.ToString(), "KMDOPUS General Failure", CONTACT_ADMINISTRATOR);
        public static readonly ExternalErrorCode eecKmdOpus_ResetPassword_Failed = new ExternalErrorCode(Messages.KmdOpus_ResetPassword_Failed.ToString(), "KMDOPUS Reset Password failed");
        public static readonly ExternalErrorCode eecKmdOpus_ResetPassword_Success = new ExternalErrorCode(Messages.KmdOpus_ResetPassword_Success.ToString(), "KMDOPUS Reset Password success");
        public static readonly ExternalErrorCode eecKmdOpus_UnlockAccount_Failed = new ExternalErrorCode(Messages.KmdOpus_UnlockAccount_Failed.ToString(), "KMDOPUS Unlock Account failed");
        public static readonly ExternalErrorCode eecKmdOpus_UnlockAccount_Success = new ExternalErrorCode(Messages.KmdOpus_UnlockAccount_Success.ToString(), "KMDOPUS Unlock Account success");
        public static readonly ExternalErrorCode eecKmdOpus_WrongOldPassword = new ExternalErrorCode(Messages.KmdOpus_WrongOldPassword.ToString(), "KMDOPUS Wrong Old Password");

        /// <summary>
        /// Change-password results for another target: a success, a generic failure and thirty
        /// numbered specific failures. Every specific text begins with the generic failure sentence
        /// followed by "Failed with:" and a reason, so a prefix match on the text cannot separate
        /// them while the code can.
        /// </summary>
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Success = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Success.ToString(), "Check Point Change Password succeeded");
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Fail = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Fail.ToString(), "Check Point Change Password Failed");
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Fail_101_InvalidType = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Fail_101_InvalidType.ToString(), "Check Point Change Password Failed with: Invalid type of input");
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Fail_102_InvalidXML = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Fail_102_InvalidXML.ToString(), "Check Point Change Password Failed with: Invalid XML in input");
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Fail_103_InvalidXMLRoot = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Fail_103_InvalidXMLRoot.ToString(), "Check Point Change Password Failed with: Invalid root element in XML");
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Fail_104_FailedInternalID = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Fail_104_FailedInternalID.ToString(), "Check Point Change Password Failed with: Failed to get internal ID of supplied user account");
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Fail_105_FailedAuthLevel = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Fail_105_FailedAuthLevel.ToString(), "Check Point Change Password Failed with: Failed to get authentication level of user");
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Fail_106_WrongAccountType = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Fail_106_WrongAccountType.ToString(), "Check Point Change Password Failed with: Wrong account type of supplied user account, must be configured as self help user account type in Endpoint Security webRH");
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Fail_107_FailedAuthData = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Fail_107_FailedAuthData.ToString(), "Check Point Change Password Failed with: Failed to get authentication data from database");
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Fail_108_FailedAuth = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Fail_108_FailedAuth.ToString(), "Check Point Change Password Failed with: Failure during authentication");
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Fail_109_WrongPassword = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Fail_109_WrongPassword.ToString(), "Check Point Change Password Failed with: Invalid authentication data supplied – wrong password");
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Fail_110_MissingModuleTag = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Fail_110_MissingModuleTag.ToString(), "Check Point Change Password Failed with: No module tag in XML");
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Fail_111_InvalidModuleTag = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Fail_111_InvalidModuleTag.ToString(), "Check Point Change Password Failed with: Invalid module tag in XML");
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Fail_301_FailedInputData = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Fail_301_FailedInputData.ToString(), "Check Point Change Password Failed with: Failed to retrieve input form data");
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Fail_302_InvalidConfigData = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Fail_302_InvalidConfigData.ToString(), "Check Point Change Password Failed with: Invalid configuration data (Internal error)");
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Fail_303_InvalidXMLSyntax = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Fail_303_InvalidXMLSyntax.ToString(), "Check Point Change Password Failed with: Invalid syntax of XML input to the webRH module for Endpoint Security webRH SDK");
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Fail_304_FailedRootElement = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Fail_304_FailedRootElement.ToString(), "Check Point Change Password Failed with: Failed to get root element of Endpoint Security webRH SDK input");
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Fail_305_FailedProxyElement = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Fail_305_FailedProxyElement.ToString(), "Check Point Change Password Failed with: Failed to get proxy account element (Internal error)");
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Fail_306_FailedProxyAccountData = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Fail_306_FailedProxyAccountData.ToString(), "Check Point Change Password Failed with: Failed to get proxy account data (Internal error)");
        /// <summary>
        /// This entry and the one three lines below carry identical reason text, so they are
        /// distinguishable only by ExternalCode.
        /// </summary>
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Fail_307_FailedDecodeProxyData = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Fail_307_FailedDecodeProxyData.ToString(), "Check Point Change Password Failed with: Failed to decode of proxy account data (Internal error)");
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Fail_308_NoClientUsername = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Fail_308_NoClientUsername.ToString(), "Check Point Change Password Failed with: No client user name given");
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Fail_309_FailedProxyAccountName = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Fail_309_FailedProxyAccountName.ToString(), "Check Point Change Password Failed with: Failed to get proxy account name (Internal error)");
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Fail_310_FailedInitEndpoint = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Fail_310_FailedInitEndpoint.ToString(), "Check Point Change Password Failed with: Failed to initialize Endpoint Security webRH SDK interface component");
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Fail_311_InvalidRemoteHelpType = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Fail_311_InvalidRemoteHelpType.ToString(), "Check Point Change Password Failed with: Invalid Remote Help type");
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Fail_312_FailedToGetChallenge = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Fail_312_FailedToGetChallenge.ToString(), "Check Point Change Password Failed with: Failed to get challenge");
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Fail_313_FailedToGetHelperId = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Fail_313_FailedToGetHelperId.ToString(), "Check Point Change Password Failed with: Failed to get helper ID");
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Fail_314_FailedDecodeProxy = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Fail_314_FailedDecodeProxy.ToString(), "Check Point Change Password Failed with: Failed to decode of proxy account data (Internal error)");
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Fail_315_InvalidStep = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Fail_315_InvalidStep.ToString(), "Check Point Change Password Failed with: Invalid step");
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Fail_316_FailedToGenerateResponse = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Fail_316_FailedToGenerateResponse.ToString(), "Check Point Change Password Failed with: Failed to generate response (Internal error)");
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Fail_317_UnsupportedRemoteHelpVersion = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Fail_317_UnsupportedRemoteHelpVersion.ToString(), "Check Point Change Password Failed with: Unsupported Remote Help version");
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Fail_500_InternalError = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Fail_500_InternalError.ToString(), "Check Point Change Password Failed with: Internal error");
        public static readonly ExternalErrorCode eecCheckPoint_ChangePassword_Fail_501_ServiceNotAvailable = new ExternalErrorCode(Messages.CheckPoint_ChangePassword_Fail_501_ServiceNotAvailable.ToString(), "Check Point Change Password Failed with: Service not available");

        /// <summary>
        /// The success entry for this reset target sits apart from its failure entries, which come
        /// at the very end of the class.
        /// </summary>
        public static readonly ExternalErrorCode eecPgp_ResetPassword_Success = new ExternalErrorCode(Messages.Pgp_ResetPassword_Success.ToString(), "PGP Reset Password success");

        /// <summary>
        /// Recovery-key entries come as two success and failure pairs: one for identifying a key,
        /// one for retrieving it.
        /// </summary>
        public static readonly ExternalErrorCode eecBitLocker_IdentifyRecoveryKeyId_Success = new ExternalErrorCode(Messages.BitLocker_IdentifyRecoveryKeyId_Success.ToString(), "Successfully identified a BitLocker Recovery Key");
        public static readonly ExternalErrorCode eecBitLocker_IdentifyRecoveryKeyId_Fail = new ExternalErrorCode(Messages.BitLocker_IdentifyRecoveryKeyId_Fail.ToString(), "Failed to identify a BitLocker Recovery Key");

        public static readonly ExternalErrorCode eecBitLocker_GetRecoveryKey_Success = new ExternalErrorCode(Messages.BitLocker_GetRecoveryKey_Success.ToString(), "Successfully retrieved a BitLocker Recovery Key");
        public static readonly ExternalErrorCode eecBitLocker_GetRecoveryKey_Fail = new ExternalErrorCode(Messages.BitLocker_GetRecoveryKey_Fail.ToString(), "Failed to retrieve a BitLocker Recovery Key");

        /// <summary>
        /// Besides validation failures, this group stores texts for outgoing messages: an email
        /// subject and two bodies. The catalogue therefore holds more than error messages.
        /// </summary>
        public static readonly ExternalErrorCode eecVerifyUserData_IllegalValueParsedToPage = new ExternalErrorCode(Messages.VerifyUserData_IllegalValueParsedToPage.ToString(), "Illegal value parsed as field to verify.");
        public static readonly ExternalErrorCode eecVerifyUserData_IllegalEmail = new ExternalErrorCode(Messages.VerifyUserData_IllegalEmail.ToString(), "E-mail format is not valid");
        public static readonly ExternalErrorCode eecVerifyUserData_FailedToSendEmail = new ExternalErrorCode(Messages.VerifyUserData_FailedToSendEmail.ToString(), "Failed to send E-mail");
        public static readonly ExternalErrorCode eecVerifyUserData_IllegalMobile = new ExternalErrorCode(Messages.VerifyUserData_IllegalMobile.ToString(), "Mobile number format is not valid");
        public static readonly ExternalErrorCode eecVerifyUserData_FailedToSendPin = new ExternalErrorCode(Messages.VerifyUserData_FailedToSendPin.ToString(), "Failed to send PIN");
        public static readonly ExternalErrorCode eecVerifyUserData_WrongResponse = new ExternalErrorCode(Messages.VerifyUserData_WrongResponse.ToString(), "Wrong verification code");
        public static readonly ExternalErrorCode eecVerifyUserData_EmailSubject = new ExternalErrorCode(Messages.VerifyUserData_EmailSubject.ToString(), "E-mail verification.");
        /// <summary>
        /// Both body templates put a verification code into {0}. Formatting with 482915 gives
        /// "Verification Code: 482915" for email and SMS alike.
        /// </summary>
        public static readonly ExternalErrorCode eecVerifyUserData_EmailBody_P1 = new ExternalErrorCode(Messages.VerifyUserData_EmailBody_P1.ToString(), "Verification Code: {0}");
        public static readonly ExternalErrorCode eecVerifyUserData_SmsBody_P1 = new ExternalErrorCode(Messages.VerifyUserData_SmsBody_P1.ToString(), "Verification Code: {0}");

        /// <summary>
        /// Registration outcomes for user information and three authentication methods. The field
        /// names here differ in word order from the Messages members they read, for example
        /// eecMitIDRegistration_Failure reading RegisterMitID_Failure.
        /// </summary>
        public static readonly ExternalErrorCode eecRegisterUserInformation_Success = new ExternalErrorCode(Messages.RegisterUserInformation_Success.ToString(), "Successfully registered user information");

        public static readonly ExternalErrorCode eecMitIDRegistration_Failure = new ExternalErrorCode(Messages.RegisterMitID_Failure.ToString(), "Failed registering MitID information");
        public static readonly ExternalErrorCode eecMitIDRegistration_Success = new ExternalErrorCode(Messages.RegisterMitID_Success.ToString(), "Succeeded registering MitID information");

        public static readonly ExternalErrorCode eecSAMLRegistration_Failure = new ExternalErrorCode(Messages.RegisterSAML_Failure.ToString(), "Failed registering SAML information");
        public static readonly ExternalErrorCode eecSAMLRegistration_Success = new ExternalErrorCode(Messages.RegisterSAML_Success.ToString(), "Succeeded registering SAML information");

        public static readonly ExternalErrorCode eecRegisterTOTPAuthenticator_Failure = new ExternalErrorCode(Messages.RegisterTOTPAuthenticator_Failure.ToString(), "Failed registering TOTP Authenticator information");
        public static readonly ExternalErrorCode eecRegisterTOTPAuthenticator_Success = new ExternalErrorCode(Messages.RegisterTOTPAuthenticator_Success.ToString(), "Succeeded registering TOTP Authenticator information");

        /// <summary>
        /// The detail entries take a number of hours in {0}; formatting with 5 puts "5" before
        /// "hours". The count and age detail texts are identical for change and for reset, so those
        /// pairs differ only by code.
        /// </summary>
        public static readonly ExternalErrorCode eecPasswordPolicy_MaximumCountDetailChange = new ExternalErrorCode(Messages.PasswordPolicy_MaximumCountDetailChange.ToString(), "You can change your pasword in {0} hours.");
        public static readonly ExternalErrorCode eecPasswordPolicy_MaximumCountDetailReset = new ExternalErrorCode(Messages.PasswordPolicy_MaximumCountDetailReset.ToString(), "You can reset your pasword in {0} hours.");
        /// <summary>
        /// The message entries state the reason without a placeholder; the detail entries carry the
        /// number of hours. Each comes in change and reset forms.
        /// </summary>
        public static readonly ExternalErrorCode eecPasswordPolicy_MaximumCountMessageChange = new ExternalErrorCode(Messages.PasswordPolicy_MaximumCountMessageChange.ToString(), "Your password cannot be changed. The maximum number of password change or resets set in your organization's security policy has been reached.");
        public static readonly ExternalErrorCode eecPasswordPolicy_MaximumCountMessageReset = new ExternalErrorCode(Messages.PasswordPolicy_MaximumCountMessageReset.ToString(), "Your password cannot be reset. The maximum number of password change or resets set in your organization's security policy has been reached.");
        public static readonly ExternalErrorCode eecPasswordPolicy_MinimumAgeDetailChange = new ExternalErrorCode(Messages.PasswordPolicy_MinimumAgeDetailChange.ToString(), "You can change your pasword in {0} hours.");
        public static readonly ExternalErrorCode eecPasswordPolicy_MinimumAgeDetailReset = new ExternalErrorCode(Messages.PasswordPolicy_MinimumAgeDetailReset.ToString(), "You can reset your pasword in {0} hours.");
        public static readonly ExternalErrorCode eecPasswordPolicy_MinimumAgeMessageChange = new ExternalErrorCode(Messages.PasswordPolicy_MinimumAgeMessageChange.ToString(), "Your password cannot be changed. Your current password has not yet exceeded the minimal age set in your organization’s security policy.");
        public static readonly ExternalErrorCode eecPasswordPolicy_MinimumAgeMessageReset = new ExternalErrorCode(Messages.PasswordPolicy_MinimumAgeMessageReset.ToString(), "Your password cannot be reset. Your current password has not yet exceeded the minimal age set in your organization’s security policy.");
        /// <summary>
        /// Generic policy-violation entries. The two summary texts take no values. Detail takes the
        /// rule in {0}, and Detail2 takes the rule and the violated threshold in {0} and {1}, with
        /// its line breaks written as escaped entities rather than raw tags.
        /// </summary>
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Generic1 = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Generic1.ToString(), "The specified password could not be accepted!");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Generic2 = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Generic2.ToString(), "The specified password could not be accepted for one or more of the selected targets!");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Generic_Detail = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Generic_Detail.ToString(), "Violated Password Policy Rule: {0}");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Generic_Detail2 = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Generic_Detail2.ToString(), "Violated Password Policy Rule: {0}&lt;br/&gt;Violated Threshold: {1}&lt;br/&gt;");
        /// <summary>
        /// Basic character-count rules: each text takes one threshold in {0}. Formatting
        /// MinimumLength with 12 gives "The new password must contain at least 12 Characters".
        /// </summary>
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Basic_MaximumCountOfLettersMultiple = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Basic_MaximumCountOfLettersMultiple.ToString(), "The new password cannot contain more than {0} Alphabetic Characters");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Basic_MaximumCountOfLettersLowercaseMultiple = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Basic_MaximumCountOfLettersLowercaseMultiple.ToString(), "The new password cannot contain more than {0} Alphabetic Lowercase Characters");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Basic_MaximumCountOfLettersUppercaseMultiple = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Basic_MaximumCountOfLettersUppercaseMultiple.ToString(), "The new password cannot contain more than {0} Alphabetic Uppercase Characters");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Basic_MaximumCountOfNumbersMultiple = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Basic_MaximumCountOfNumbersMultiple.ToString(), "The new password cannot contain more than {0} Numeric Characters");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Basic_MaximumCountOfSpecialsMultiple = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Basic_MaximumCountOfSpecialsMultiple.ToString(), "The new password cannot contain more than {0} Special Characters");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Basic_MaximumLength = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Basic_MaximumLength.ToString(), "The new password cannot contain more than {0} Characters");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Basic_MinimumCountOfLettersMultiple = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Basic_MinimumCountOfLettersMultiple.ToString(), "The new password must contain at least {0} Alphabetic Characters");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Basic_MinimumCountOfLettersLowercaseMultiple = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Basic_MinimumCountOfLettersLowercaseMultiple.ToString(), "The new password must contain at least {0} Alphabetic Lowercase Characters");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Basic_MinimumCountOfLettersUppercaseMultiple = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Basic_MinimumCountOfLettersUppercaseMultiple.ToString(), "The new password must contain at least {0} Alphabetic Uppercase Characters");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Basic_MinimumCountOfNumbersMultiple = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Basic_MinimumCountOfNumbersMultiple.ToString(), "The new password must contain at least {0} Numeric Characters");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Basic_MinimumCountOfSpecialsMultiple = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Basic_MinimumCountOfSpecialsMultiple.ToString(), "The new password must contain at least {0} Special Characters");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Basic_MinimumLength = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Basic_MinimumLength.ToString(), "The new password must contain at least {0} Characters");
        /// <summary>
        /// The only basic rule without a threshold, so its text has no placeholder.
        /// </summary>
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Basic_MustStartWithALetter = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Basic_MustStartWithALetter.ToString(), "The new password must start with a Letter");
        /// <summary>
        /// Complex rules per character class, each with a threshold in {0}, in four kinds: repeated
        /// in succession, repeated in total, in succession, and in sequential order, with some in a
        /// two-way form. Formatting a numeric succession rule with 3 gives "...more than 3 Numeric
        /// Characters in succession".
        /// </summary>
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Complex_MaximumCountOfNumbersRepeatedUninterupted = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Complex_MaximumCountOfNumbersRepeatedUninterupted.ToString(), "The new password cannot contain more than {0} Numeric Characters repeated in succession");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Complex_MaximumCountOfNumbersRepeatedInTotal = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Complex_MaximumCountOfNumbersRepeatedInTotal.ToString(), "The new password cannot contain more than {0} Numeric Characters repeated in total");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Complex_MaximumCountOfNumbersUninterupted = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Complex_MaximumCountOfNumbersUninterupted.ToString(), "The new password cannot contain more than {0} Numeric Characters in succession");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Complex_MaximumCountOfNumbersInSequence = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Complex_MaximumCountOfNumbersInSequence.ToString(), "The new password cannot contain more than {0} Numeric Characters in Sequential Order");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Complex_MaximumCountOfNumbersInSequence2 = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Complex_MaximumCountOfNumbersInSequence2.ToString(), "The new password cannot contain more than {0} Numeric Characters in Sequential Order (two-way)");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Complex_MaximumCountOfLettersRepeatedUninterupted = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Complex_MaximumCountOfLettersRepeatedUninterupted.ToString(), "The new password cannot contain more than {0} Alphabetic Characters repeated in succession");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Complex_MaximumCountOfLettersRepeatedInTotal = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Complex_MaximumCountOfLettersRepeatedInTotal.ToString(), "The new password cannot contain more than {0} Alphabetic Characters repeated in total");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Complex_MaximumCountOfLettersUninterupted = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Complex_MaximumCountOfLettersUninterupted.ToString(), "The new password cannot contain more than {0} Alphabetic Characters in succession");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Complex_MaximumCountOfLettersInSequence = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Complex_MaximumCountOfLettersInSequence.ToString(), "The new password cannot contain more than {0} Alphabetic Characters in Sequential Order");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Complex_MaximumCountOfLettersInSequence2 = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Complex_MaximumCountOfLettersInSequence2.ToString(), "The new password cannot contain more than {0} Alphabetic Characters in Sequential Order (two-way)");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseRepeatedUninterupted = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseRepeatedUninterupted.ToString(), "The new password cannot contain more than {0} Alphabetic Lowercase Characters repeated in succession");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseRepeatedInTotal = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseRepeatedInTotal.ToString(), "The new password cannot contain more than {0} Alphabetic Lowercase Characters repeated");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseUninterupted = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseUninterupted.ToString(), "The new password cannot contain more than {0} Alphabetic Lowercase Characters in succession");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseInSequence = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseInSequence.ToString(), "The new password cannot contain more than {0} Alphabetic Lowercase Characters in Sequential Order");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseInSequence2 = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseInSequence2.ToString(), "The new password cannot contain more than {0} Alphabetic Lowercase Characters in Sequential Order (two-way)");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseRepeatedUninterupted = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseRepeatedUninterupted.ToString(), "The new password cannot contain more than {0} Alphabetic Uppercase Characters repeated in succession");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseRepeatedInTotal = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseRepeatedInTotal.ToString(), "The new password cannot contain more than {0} Alphabetic Uppercase Characters repeated");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseUninterupted = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseUninterupted.ToString(), "The new password cannot contain more than {0} Alphabetic Uppercase Characters in succession");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseInSequence = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseInSequence.ToString(), "The new password cannot contain more than {0} Alphabetic Uppercase Characters in Sequential Order");
        /// <summary>
        /// The uppercase two-way entry uses the same text as its one-way neighbour, without the
        /// "(two-way)" note the other two-way entries carry. Users see the same wording for both.
        /// </summary>
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseInSequence2 = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseInSequence2.ToString(), "The new password cannot contain more than {0} Alphabetic Uppercase Characters in Sequential Order");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Complex_MaximumCountOfSpecialRepeatedUninterupted = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Complex_MaximumCountOfSpecialRepeatedUninterupted.ToString(), "The new password cannot contain more than {0} Special Characters repeated in succession");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Complex_MaximumCountOfSpecialRepeatedInTotal = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Complex_MaximumCountOfSpecialRepeatedInTotal.ToString(), "The new password cannot contain more than {0} Special Characters repeated");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_Complex_MaximumCountOfSpecialUninterupted = new ExternalErrorCode(Messages.PasswordPolicy_Violation_Complex_MaximumCountOfSpecialUninterupted.ToString(), "The new password cannot contain more than {0} Special Characters in succession");
        /// <summary>
        /// Has no placeholder, so the prevalence threshold behind the rule is not shown to the
        /// user.
        /// </summary>
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_BreachedPasswords_MaximumPrevalence = new ExternalErrorCode(Messages.PasswordPolicy_Violation_BreachedPasswords_MaximumPrevalence.ToString(), "The new password cannot be a known breached password");
        /// <summary>
        /// History rules for age and change counts, each with its limit in {0}. Formatting the
        /// per-day entry with 2 gives "...per Day of 2 has already been used". The age rule's value
        /// is in minutes, while the policy detail entries above use hours.
        /// </summary>
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_HistoryBasic_MinimumPasswordAge = new ExternalErrorCode(Messages.PasswordPolicy_Violation_HistoryBasic_MinimumPasswordAge.ToString(), "The Minimum Password Age rule of {0} Minutes is preventing a reset/change operation");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_HistoryBasic_MaximumChangesPerHour = new ExternalErrorCode(Messages.PasswordPolicy_Violation_HistoryBasic_MaximumChangesPerHour.ToString(), "The maximum number of Password Reset/Change operations per Hour of {0} has already been used");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_HistoryBasic_MaximumChangesPerDay = new ExternalErrorCode(Messages.PasswordPolicy_Violation_HistoryBasic_MaximumChangesPerDay.ToString(), "The maximum number of Password Reset/Change operations per Day of {0} has already been used");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_HistoryBasic_MaximumChangesPerWeek = new ExternalErrorCode(Messages.PasswordPolicy_Violation_HistoryBasic_MaximumChangesPerWeek.ToString(), "The maximum number of Password Reset/Change operations per Week of {0} has already been used");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_HistoryBasic_MaximumChangesPerMonth = new ExternalErrorCode(Messages.PasswordPolicy_Violation_HistoryBasic_MaximumChangesPerMonth.ToString(), "The maximum number of Password Reset/Change operations per Month of {0} has already been used");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_HistoryBasic_MaximumChangesPerYear = new ExternalErrorCode(Messages.PasswordPolicy_Violation_HistoryBasic_MaximumChangesPerYear.ToString(), "The maximum number of Password Reset/Change operations per Year of {0} has already been used");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_HistoryBasic_MaximumChangesTotal = new ExternalErrorCode(Messages.PasswordPolicy_Violation_HistoryBasic_MaximumChangesTotal.ToString(), "The maximum number of Password Reset/Change operations in Total of {0} has already been used");
        /// <summary>
        /// Reuse rules: one counts password changes and the other days, each with its limit in {0}.
        /// </summary>
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_HistoryComplex1_MinimumPasswordsBeforeReuse = new ExternalErrorCode(Messages.PasswordPolicy_Violation_HistoryComplex1_MinimumPasswordsBeforeReuse.ToString(), "The new password has been used before and cannot be used again within {0} password changes");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_HistoryComplex1_MinimumDaysBeforeReuse = new ExternalErrorCode(Messages.PasswordPolicy_Violation_HistoryComplex1_MinimumDaysBeforeReuse.ToString(), "The new password has been used before and cannot be used again within {0} days");
        /// <summary>
        /// Eight variance entries share two texts: the case-sensitive, case-insensitive and
        /// drop-ending variants all map to "last used" or "previously used" wording. The user
        /// cannot see which variant failed; the code records it.
        /// </summary>
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseSensitiveFromPreviousPassword = new ExternalErrorCode(Messages.PasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseSensitiveFromPreviousPassword.ToString(), "The new password is not varying on enough positions compared to the last used password");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseSensitiveFromOlderPasswords = new ExternalErrorCode(Messages.PasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseSensitiveFromOlderPasswords.ToString(), "The new password is not varying on enough positions compared to previously used passwords");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseInsensitiveFromPreviousPassword = new ExternalErrorCode(Messages.PasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseInsensitiveFromPreviousPassword.ToString(), "The new password is not varying on enough positions compared to the last used password");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseInsensitiveFromOlderPasswords = new ExternalErrorCode(Messages.PasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseInsensitiveFromOlderPasswords.ToString(), "The new password is not varying on enough positions compared to previously used passwords");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseSensitiveDropEndingFromPreviousPassword = new ExternalErrorCode(Messages.PasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseSensitiveDropEndingFromPreviousPassword.ToString(), "The new password is not varying on enough positions compared to the last used password");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseSensitiveDropEndingFromOlderPasswords = new ExternalErrorCode(Messages.PasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseSensitiveDropEndingFromOlderPasswords.ToString(), "The new password is not varying on enough positions compared to previously used passwords");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseInsensitiveDropEndingFromPreviousPassword = new ExternalErrorCode(Messages.PasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseInsensitiveDropEndingFromPreviousPassword.ToString(), "The new password is not varying on enough positions compared to the last used password");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseInsensitiveDropEndingFromOlderPasswords = new ExternalErrorCode(Messages.PasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseInsensitiveDropEndingFromOlderPasswords.ToString(), "The new password is not varying on enough positions compared to previously used passwords");
        /// <summary>
        /// Four sequence-reuse entries share two texts in the same way, split by last or previous
        /// password. The length-variance entry after them has its own text.
        /// </summary>
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_HistoryComplex2_MaximumCharacterSequenceReuseCaseSensitiveFromPreviousPassword = new ExternalErrorCode(Messages.PasswordPolicy_Violation_HistoryComplex2_MaximumCharacterSequenceReuseCaseSensitiveFromPreviousPassword.ToString(), "The new password contains a too long character sequence also used in the last used password");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_HistoryComplex2_MaximumCharacterSequenceReuseCaseSensitiveFromOlderPasswords = new ExternalErrorCode(Messages.PasswordPolicy_Violation_HistoryComplex2_MaximumCharacterSequenceReuseCaseSensitiveFromOlderPasswords.ToString(), "The new password contains a too long character sequence also used in a previously used password");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_HistoryComplex2_MaximumCharacterSequenceReuseCaseInsensitiveFromPreviousPassword = new ExternalErrorCode(Messages.PasswordPolicy_Violation_HistoryComplex2_MaximumCharacterSequenceReuseCaseInsensitiveFromPreviousPassword.ToString(), "The new password contains a too long character sequence also used in the last used password");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_HistoryComplex2_MaximumCharacterSequenceReuseCaseInsensitiveFromOlderPasswords = new ExternalErrorCode(Messages.PasswordPolicy_Violation_HistoryComplex2_MaximumCharacterSequenceReuseCaseInsensitiveFromOlderPasswords.ToString(), "The new password contains a too long character sequence also used in a previously used password");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_HistoryComplex2_MinimumLengthVarianceFromPreviousPassword = new ExternalErrorCode(Messages.PasswordPolicy_Violation_HistoryComplex2_MinimumLengthVarianceFromPreviousPassword.ToString(), "The new password is not varying enough in length compared to the last used password");
        /// <summary>
        /// List-based and file-based forbidden-word entries share one text, with the matched
        /// substring in {0}. Formatting with "summer" shows that word inside single quotes.
        /// </summary>
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_DictionaryComplex_ForbiddenWordsSpecifiedInList = new ExternalErrorCode(Messages.PasswordPolicy_Violation_DictionaryComplex_ForbiddenWordsSpecifiedInList.ToString(), "The new password cannot contain the substring '{0}'");
        public static readonly ExternalErrorCode eecPasswordPolicy_Violation_DictionaryComplex_ForbiddenWordsSpecifiedInFile = new ExternalErrorCode(Messages.PasswordPolicy_Violation_DictionaryComplex_ForbiddenWordsSpecifiedInFile.ToString(), "The new password cannot contain the substring '{0}'");

        /// <summary>
        /// Failure entries for the reset target whose success entry appears earlier in the class.
        /// None of them takes a placeholder or sets the flag.
        /// </summary>
        public static readonly ExternalErrorCode eecPgp_ResetPassword_UserNotFound = new ExternalErrorCode(Messages.Pgp_ResetPassword_UserNotFound.ToString(), "PGP unknown user");
        public static readonly ExternalErrorCode eecPgp_ResetPassword_NoUserDevice = new ExternalErrorCode(Messages.Pgp_ResetPassword_NoUserDevice.ToString(), "PGP no user device");
        public static readonly ExternalErrorCode eecPgp_ResetPassword_NoToken = new ExternalErrorCode(Messages.Pgp_ResetPassword_NoToken.ToString(), "PGP not token");
        public static readonly ExternalErrorCode eecPgp_ResetPassword_PgpServerUnavailable = new ExternalErrorCode(Messages.Pgp_ResetPassword_PgpServerUnavailable.ToString(), "Message_Pgp_ResetPassword_PgpServerUnavailable");
    }
}

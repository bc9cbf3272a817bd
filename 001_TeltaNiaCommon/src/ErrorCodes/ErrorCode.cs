/*
 * Holds the program's catalogue of error, status and success results as shared ErrorCode objects.
 * Each entry pairs an internal Code string and a Description with an ExternalErrorCode and an
 * IdExceptions kind, and that kind later decides which exception FactoryExceptions builds. The
 * static constructor creates the public static readonly entries once, when the type is first used.
 * The string-code constructors register each entry in the shared ErrorList, keyed by Code, and the
 * first entry with a given key keeps it; entries built from an ExternalErrorCode alone are not
 * registered. Callers raise an entry through GetException or either Assert overload. To change an
 * entry's external code, they Clone it and call SetExternalCode on the copy, because only clones
 * accept that call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using TeltaNia.Common.Constants.Localization;
using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Util;

namespace TeltaNia.Common.ErrorCodes
{
    /// <summary>
    /// All constructors are protected, so code outside this class and its subclasses cannot create
    /// new entries; it uses the static fields or copies one with Clone. Clone returns object, as
    /// ICloneable requires, so the result must be cast back to ErrorCode before SetExternalCode can
    /// be called on it.
    /// </summary>
    public class ErrorCode : ICloneable
    {
        //-----------------------------------------------------------------------------------
        protected static readonly Dictionary<string, ErrorCode> ErrorList;

        /// <summary>
        /// The web-service-layer entries. The static constructor gives all four the
        /// eecSystem_Error_P external code and the DalneNorException kind, so outside this class
        /// they differ only by Code and Description.
        /// </summary>
        public static readonly ErrorCode ecWS_UnknownProblem;
        /// <summary>
        /// Built from Messages.WS_InputDataNotTrusted. Unlike its two neighbours below, it has no
        /// Obsolete attribute, so other code can reference it without a compiler warning.
        /// </summary>
        public static readonly ErrorCode ecWS_InputDataNotTrusted;
        /// <summary>
        /// Marked obsolete, yet the static constructor still builds and registers it, so its code
        /// keeps its key in ErrorList. The attribute sets no error flag, so other code that
        /// references the field compiles with a warning rather than an error.
        /// </summary>
        [Obsolete("not used")]
        public static readonly ErrorCode ecWS_InputDataNotDecoded;
        /// <summary>
        /// Gets the same obsolete treatment as the field above: it is still constructed and still
        /// registered under its Messages code.
        /// </summary>
        [Obsolete("not used")]
        public static readonly ErrorCode ecWS_OutputDataNotEncoded;
        /// <summary>
        /// Despite its name, it is built like any other entry, with eecSystem_Error rather than the
        /// _P variant and with the DalneNorException kind. GetException or a failing Assert on it
        /// therefore still hands the DalneNorException kind to FactoryExceptions.
        /// </summary>
        public static readonly ErrorCode ecNotAnError;
        /// <summary>
        /// Carries eecSession_Timeout and the DalneNorUserException kind, the same kind as the two
        /// illegal-operation entries below and unlike the web-service entries above.
        /// </summary>
        public static readonly ErrorCode ecSession_Timeout;
        /// <summary>
        /// Both illegal-operation entries use the DalneNorUserException kind, each with its own
        /// external code. The first description covers an operation that was not properly started,
        /// the second one that cannot continue; both tell the user to restart it from the menu.
        /// </summary>
        public static readonly ErrorCode ecError_IllegalOperation1;
        public static readonly ErrorCode ecError_IllegalOperation2;

        /// <summary>
        /// Both track-controller entries use the DalneNorException kind. ecPm_UserIdentity_Profile
        /// below borrows this first entry's description and external code but takes a different
        /// kind.
        /// </summary>
        public static readonly ErrorCode ecTrackController_NoValidVariant;
        /// <summary>
        /// Its description says that changing the password is forbidden on the account. It has its
        /// own eecTrackController_ChangeForbidden external code, distinct from the no-valid-variant
        /// entry.
        /// </summary>
        public static readonly ErrorCode ecTrackController_ChangeForbidden;

        // User errors defined here are from tracks etc.
        public static readonly ErrorCode ecPm_PmAccountStatus_IsLocked;
        /// <summary>
        /// Each GotLockedBy entry pairs the DalneNorUserLockedException kind with the external code
        /// of the same suffix, and the plain IsLocked entry above uses that kind too. The
        /// descriptions differ only in the factor whose repeated failures caused the lock:
        /// challenge/response, help-desk PIN, SMS PIN, email PIN, invitation PIN, code card or TOTP
        /// authenticator.
        /// </summary>
        public static readonly ErrorCode ecPm_PmAccountStatus_GotLockedByFailedAuthChallengeResponse;
        public static readonly ErrorCode ecPm_PmAccountStatus_GotLockedByFailedAuthHelpDeskPin;
        public static readonly ErrorCode ecPm_PmAccountStatus_GotLockedByFailedAuthSmsPin;
        public static readonly ErrorCode ecPm_PmAccountStatus_GotLockedByFailedAuthEmailPin;
        public static readonly ErrorCode ecPm_PmAccountStatus_GotLockedByFailedAuthInvitationPin;
        public static readonly ErrorCode ecPm_PmAccountStatus_GotLockedByFailedAuthCodeCard;
        public static readonly ErrorCode ecPm_PmAccountStatus_GotLockedByFailedAuthTOTPAuthenticator;
        /// <summary>
        /// Disabled and Expired take the DalneNorUserNotFoundException kind, not a locked kind.
        /// They therefore hand FactoryExceptions the same kind value as ecRepository_UserNotFound,
        /// while keeping their own external codes.
        /// </summary>
        public static readonly ErrorCode ecPm_UserIdentity_Disabled;
        public static readonly ErrorCode ecPm_UserIdentity_Expired;

        /// <summary>
        /// The field name says Repository, but its code comes from
        /// Messages.Pm_UserIdentity_NotFound and its external code is eecPm_UserIdentity_NotFound,
        /// so a search by one name will not find the other.
        /// </summary>
        public static readonly ErrorCode ecRepository_UserNotFound;
        /// <summary>
        /// Reuses both the description and the eecTrackController_NoValidVariant external code of
        /// ecTrackController_NoValidVariant, but with the DalneNorUserNotFoundException kind.
        /// Externally the two read the same; only the Code and the exception kind differ.
        /// </summary>
        public static readonly ErrorCode ecPm_UserIdentity_Profile;
        /// <summary>
        /// Also takes the DalneNorUserNotFoundException kind. Its description tells the user they
        /// have no access to the functionality, and its external code is
        /// eecPm_User_ClientNotInGroup.
        /// </summary>
        public static readonly ErrorCode ecPm_User_ClientNotInGroup;
        /// <summary>
        /// Shares the eecPm_UserIdentity_NotFound external code with ecRepository_UserNotFound but
        /// has its own DalneNorUserContextNotFoundException kind. The external result is identical,
        /// and only the Code and the kind tell the two apart.
        /// </summary>
        public static readonly ErrorCode ecRepository_UserContextNotFound;
        /// <summary>
        /// Reported externally as the generic eecSystem_Error_P, with the
        /// DalneNorOrganizationNotFound kind as the only specific marker.
        /// </summary>
        public static readonly ErrorCode ecRepository_OrganizationNotFound;

        //DalneNorWebUI.ResetPassword
        public static readonly ErrorCode ecResetPassword_Success;
        /// <summary>
        /// Its description holds a {0} placeholder for the generated value, and it is the only
        /// entry in the reset group with the DalneNorAssertException kind. For example,
        /// string.Format(Description, "abc") would read "Password successfully reset to 'abc'."
        /// </summary>
        public static readonly ErrorCode ecResetPassword_Generated_Success;
        /// <summary>
        /// Its description says the request was handed to a sync server and will be applied to the
        /// chosen targets later, not that the reset has already happened; DalneNorException kind.
        /// </summary>
        public static readonly ErrorCode ecResetPassword_Success_Sync;
        /// <summary>
        /// The generic reset failure, with the DalneNorException kind; the entries after it each
        /// name a specific cause.
        /// </summary>
        public static readonly ErrorCode ecResetPassword_Fail;
        /// <summary>
        /// This entry and the next five (history, minimum age, minimum length, complexity, invalid
        /// characters), plus the account-locked entry, all use DalneNorUserParameterException. They
        /// share one exception kind, and each keeps its own external code.
        /// </summary>
        public static readonly ErrorCode ecResetPassword_Fail_PwdPolicy;
        public static readonly ErrorCode ecResetPassword_Fail_PwdHistory;
        public static readonly ErrorCode ecResetPassword_PwdMinAge;
        public static readonly ErrorCode ecResetPassword_PwdMinLength;
        public static readonly ErrorCode ecResetPassword_PwdComplexity;
        public static readonly ErrorCode ecResetPassword_PwdInvalidCharacters;
        public static readonly ErrorCode ecResetPassword_AccountLocked;
        /// <summary>
        /// The account-disabled and cannot-change-password reset entries switch to the
        /// DalneNorSystemException kind, unlike the account-locked entry just above them.
        /// </summary>
        public static readonly ErrorCode ecResetPassword_AccountDisabled;
        public static readonly ErrorCode ecResetPassword_CannotChangePwd;
        /// <summary>
        /// Its description says the user is not allowed to reset the password. It uses the
        /// DalneNorException kind and its own eecResetPassword_Fail_VAL02 external code.
        /// </summary>
        public static readonly ErrorCode ecResetPassword_Fail_VAL02;

        //DalneNorWebUI.ChangePassword
        public static readonly ErrorCode ecChangePassword_Authenticate_Failed;
        /// <summary>
        /// The change-password group splits by kind. Policy, history, minimum-age and
        /// minimum-length failures use DalneNorUserParameterException. Complexity and invalid
        /// characters use FPPasswordPolicyException. Success, locked, disabled, cannot-change, the
        /// generic failure and the authentication failure above use DalneNorException.
        /// </summary>
        public static readonly ErrorCode ecChangePassword_Success;
        public static readonly ErrorCode ecChangePassword_Fail_PwdPolicy;
        public static readonly ErrorCode ecChangePassword_Fail_PwdHistory;
        public static readonly ErrorCode ecChangePassword_Fail_PwdMinAge;
        public static readonly ErrorCode ecChangePassword_Fail_PwdMinLength;
        /// <summary>
        /// These two share FPPasswordPolicyException with the detailed password policy entries
        /// further down. The matching reset entries above use DalneNorUserParameterException
        /// instead.
        /// </summary>
        public static readonly ErrorCode ecChangePassword_Fail_PwdComplexity;
        public static readonly ErrorCode ecChangePassword_Fail_PwdInvalidCharacters;
        public static readonly ErrorCode ecChangePassword_Fail_AccountLocked;
        public static readonly ErrorCode ecChangePassword_Fail_AccountDisabled;
        public static readonly ErrorCode ecChangePassword_Fail_CannotChangePwd;
        public static readonly ErrorCode ecChangePassword_Fail;

        //DalneNorWebUI.AccountUnlock
        public static readonly ErrorCode ecAccountUnlock_Success;
        /// <summary>
        /// In the unlock group, success, sync success and the generic failure use
        /// DalneNorException, while account-disabled and must-change-password use
        /// DalneNorSystemException.
        /// </summary>
        public static readonly ErrorCode ecAccountUnlock_Success_Sync;
        public static readonly ErrorCode ecAccountUnlock_AccountDisabled;
        /// <summary>
        /// This means the account could not be unlocked because its password must be changed first.
        /// It shares the DalneNorSystemException kind with the disabled case just above.
        /// </summary>
        public static readonly ErrorCode ecAccountUnlock_MustChangePwd;
        public static readonly ErrorCode ecAccountUnlock_Fail;

        //Password Authentication
        public static readonly ErrorCode ecPassword_Authenticate_Fail_AccountLocked;
        /// <summary>
        /// The locked, disabled, must-change and logon-hours failures use
        /// DalneNorNotAuthenticatedException. The plain wrong-password entry uses
        /// DalneNorException, and the gets-locked entry uses DalneNorUserLockedException, so each
        /// outcome of a password login reaches FactoryExceptions with a different kind.
        /// </summary>
        public static readonly ErrorCode ecPassword_Authenticate_Fail_AccountDisabled;
        public static readonly ErrorCode ecPassword_Authenticate_Fail_MustChangePwd;
        public static readonly ErrorCode ecPassword_Authenticate_Fail_LogonHours;
        public static readonly ErrorCode ecPassword_Authenticate_Fail;
        public static readonly ErrorCode ecPassword_Authenticate_GetsLocked;

        //Challenges-Responses Registration

        public static readonly ErrorCode ecChallengeResponse_Register_Success;
        /// <summary>
        /// Entries ending in _P carry numbered placeholders in their descriptions, while
        /// ecChallengeResponse_Register_Fail_VAL02 has none. Every registration failure uses
        /// DalneNorUserParameterException, and the success entry uses DalneNorException.
        /// </summary>
        public static readonly ErrorCode ecChallengeResponse_Register_Fail_VAL01_P;
        public static readonly ErrorCode ecChallengeResponse_Register_Fail_VAL02;
        /// <summary>
        /// The placeholder form of VAL02. For example, string.Format(Description, 2) would read
        /// "Answer 2 cannot be blank."
        /// </summary>
        public static readonly ErrorCode ecChallengeResponse_Register_Fail_VAL02_P;
        /// <summary>
        /// Takes two answer numbers. For example, string.Format(Description, 1, 3) would read
        /// "Answer 1 is the same as answer 3."
        /// </summary>
        public static readonly ErrorCode ecChallengeResponse_Register_Fail_VAL03_P;
        public static readonly ErrorCode ecChallengeResponse_Register_Fail_VAL05_P;
        public static readonly ErrorCode ecChallengeResponse_Register_Fail_VAL06_P;
        /// <summary>
        /// Takes three values: the answer number, then the lower and upper length bounds. For
        /// example, string.Format(Description, 2, 4, 32) would read "Answer 2 must contain between
        /// 4 and 32 characters."
        /// </summary>
        public static readonly ErrorCode ecChallengeResponse_Register_Fail_VAL07_P;

        //CCard Registration
        public static readonly ErrorCode ecCodeCard_Register_Success;
        /// <summary>
        /// The code-card registration failure, with the DalneNorException kind like the success
        /// entry before it.
        /// </summary>
        public static readonly ErrorCode ecCodeCard_Register_Fail;

        //Challenges-Responses Authentication
        public static readonly ErrorCode ecChallengeResponse_Authenticate_NotRegistered;
        /// <summary>
        /// NotRegistered, IsLocked and GetsLocked all use DalneNorUserLockedException. A plain
        /// wrong answer uses DalneNorUserParameterException, which makes it the only outcome in
        /// this group with a different kind.
        /// </summary>
        public static readonly ErrorCode ecChallengeResponse_Authenticate_IsLocked;
        public static readonly ErrorCode ecChallengeResponse_Authenticate_Fail;
        public static readonly ErrorCode ecChallengeResponse_Authenticate_GetsLocked;

        //Help Desk PIN Authentication
        public static readonly ErrorCode ecHelpDeskPin_Authenticate_HasNot;
        /// <summary>
        /// Every help-desk PIN outcome except a wrong PIN uses DalneNorUserLockedException,
        /// including the case where no PIN was ever assigned; the wrong-PIN entry uses
        /// DalneNorUserException.
        /// </summary>
        public static readonly ErrorCode ecHelpDeskPin_Authenticate_IsLocked;
        public static readonly ErrorCode ecHelpDeskPin_Authenticate_IsExpired;
        public static readonly ErrorCode ecHelpDeskPin_Authenticate_Fail;
        public static readonly ErrorCode ecHelpDeskPin_Authenticate_GetsLocked;

        //SMS PIN Authentication
        public static readonly ErrorCode ecSms_Send_Fail;
        /// <summary>
        /// In the SMS group, only the wrong-PIN entry uses DalneNorNotAuthenticatedException. The
        /// send failure, locked, expired, gets-locked and success entries all use
        /// DalneNorException.
        /// </summary>
        public static readonly ErrorCode ecSmsPin_Authenticate_IsLocked;
        public static readonly ErrorCode ecSmsPin_Authenticate_IsExpired;
        public static readonly ErrorCode ecSmsPin_Authenticate_Fail;
        public static readonly ErrorCode ecSmsPin_Authenticate_GetsLocked;
        /// <summary>
        /// A success result built exactly like the failures. Nothing prevents GetException from
        /// being called on it, and it would hand the DalneNorException kind to FactoryExceptions.
        /// </summary>
        public static readonly ErrorCode ecSmsPin_Authenticate_Success;

        //Email PIN Authentication
        public static readonly ErrorCode ecEmail_Send_Fail;
        /// <summary>
        /// The email group matches the SMS group kind for kind: only the wrong-PIN entry uses
        /// DalneNorNotAuthenticatedException, and the send failure, locked, expired, gets-locked
        /// and success entries use DalneNorException.
        /// </summary>
        public static readonly ErrorCode ecEmailPin_Authenticate_IsLocked;
        public static readonly ErrorCode ecEmailPin_Authenticate_IsExpired;
        public static readonly ErrorCode ecEmailPin_Authenticate_Fail;
        public static readonly ErrorCode ecEmailPin_Authenticate_GetsLocked;
        public static readonly ErrorCode ecEmailPin_Authenticate_Success;

        //Invitation PIN Authentication
        public static readonly ErrorCode ecInvitationPin_Send_Fail;
        /// <summary>
        /// Obsolete, but the static constructor still builds and registers it; none of its siblings
        /// below carries the attribute.
        /// </summary>
        [Obsolete("not used")]
        public static readonly ErrorCode ecInvitationPin_Authenticate_IsLocked;
        /// <summary>
        /// The invitation group differs from the SMS and email groups in one place: its gets-locked
        /// entry uses DalneNorUserLockedException. The wrong-PIN entry again uses
        /// DalneNorNotAuthenticatedException.
        /// </summary>
        public static readonly ErrorCode ecInvitationPin_Authenticate_IsExpired;
        public static readonly ErrorCode ecInvitationPin_Authenticate_Fail;
        public static readonly ErrorCode ecInvitationPin_Authenticate_GetsLocked;
        public static readonly ErrorCode ecInvitationPin_Authenticate_Success;

        //MitID Authentication
        public static readonly ErrorCode ecMitID_Register_Fail;
        /// <summary>
        /// Both registration outcomes in this group use DalneNorException. The authentication
        /// failures use DalneNorNotAuthenticatedException, and authentication success goes back to
        /// DalneNorException.
        /// </summary>
        public static readonly ErrorCode ecMitID_Register_Success;
        public static readonly ErrorCode ecMitID_Authenticate_Fail;
        /// <summary>
        /// The two identifier failures separate a user enrolled with a different identifier from a
        /// user with no identifier enrolled. Each has its own external code, so outside callers can
        /// tell them apart.
        /// </summary>
        public static readonly ErrorCode ecMitID_Authenticate_Fail_AnotherIdentifierRegistered;
        public static readonly ErrorCode ecMitID_Authenticate_Fail_NoIdentifierRegistered;
        public static readonly ErrorCode ecMitID_Authenticate_Success;

        //SAML Authentication
        public static readonly ErrorCode ecSAML_Register_Fail;
        /// <summary>
        /// Follows the same kind pattern as the group above. The registration outcomes share the
        /// descriptions "SAML not correct." and "SAML is correct." with authentication failure and
        /// success, so only the Code and the external code show which one occurred.
        /// </summary>
        public static readonly ErrorCode ecSAML_Register_Success;
        public static readonly ErrorCode ecSAML_Authenticate_Fail;
        /// <summary>
        /// The two another-identifier variants differ in wording: the first says the user has
        /// another identifier registered, the second that the user enrolled with another
        /// identifier. Both use DalneNorNotAuthenticatedException.
        /// </summary>
        public static readonly ErrorCode ecSAML_Authenticate_Fail_AnotherIdentifierRegistered1;
        public static readonly ErrorCode ecSAML_Authenticate_Fail_AnotherIdentifierRegistered2;
        public static readonly ErrorCode ecSAML_Authenticate_Fail_NoIdentifierRegistered;
        public static readonly ErrorCode ecSAML_Authenticate_Success;

        //TOTP Authentication
        public static readonly ErrorCode ecTOTPAuthenticator_Register_Success;
        /// <summary>
        /// TOTP registration success and the generic registration failure use DalneNorException.
        /// The wrong-code registration failure uses DalneNorNotAuthenticatedException, the same
        /// kind as the authentication failures below.
        /// </summary>
        public static readonly ErrorCode ecTOTPAuthenticator_Register_Fail;
        public static readonly ErrorCode ecTOTPAuthenticator_Register_Fail_WrongCode;

        /// <summary>
        /// All three authentication failures use DalneNorNotAuthenticatedException. The no-secret
        /// entry is paired with the external code named
        /// eecTOTPAuthenticator_Authenticate_Fail_NoTOTPAuthenticatorSecret, which differs from the
        /// field name.
        /// </summary>
        public static readonly ErrorCode ecTOTPAuthenticator_Authenticate_Fail;
        public static readonly ErrorCode ecTOTPAuthenticator_Authenticate_Fail_WrongCode;
        public static readonly ErrorCode ecTOTPAuthenticator_Authenticate_Fail_NoTOTPAuthenticatorSecretRegistered;
        public static readonly ErrorCode ecTOTPAuthenticator_Authenticate_Success;

        //OktaCloud Authentication
        public static readonly ErrorCode ecOktaCloud_AuthenticateProgress_Fail;
        /// <summary>
        /// Both progress entries use DalneNorException, per their descriptions about auditing the
        /// progress of an authentication. The authentication failures below, including waiting,
        /// rejected, wrong code and timeout, use DalneNorNotAuthenticatedException.
        /// </summary>
        public static readonly ErrorCode ecOktaCloud_AuthenticateProgress_Success;
        public static readonly ErrorCode ecOktaCloud_Authenticate_Fail;
        /// <summary>
        /// Waiting is built as a failure, so a pending authentication comes out as a
        /// not-authenticated result. Its own external code keeps it separate from a final rejection
        /// or a timeout.
        /// </summary>
        public static readonly ErrorCode ecOktaCloud_Authenticate_Fail_Waiting;
        public static readonly ErrorCode ecOktaCloud_Authenticate_Fail_Rejected;
        public static readonly ErrorCode ecOktaCloud_Authenticate_Fail_WrongCode;
        public static readonly ErrorCode ecOktaCloud_Authenticate_Fail_Timeout;
        public static readonly ErrorCode ecOktaCloud_Authenticate_Success;

        //SmartCard Authentication
        public static readonly ErrorCode ecSmartCard_AuthenticateProgress_Fail;
        /// <summary>
        /// Same split as the group above: both progress entries use DalneNorException, the
        /// authentication failures use DalneNorNotAuthenticatedException, and success uses
        /// DalneNorException.
        /// </summary>
        public static readonly ErrorCode ecSmartCard_AuthenticateProgress_Success;
        public static readonly ErrorCode ecSmartCard_Authenticate_Fail;
        /// <summary>
        /// Three certificate-specific failures follow the generic failure. Each has its own Code
        /// and description, and all use DalneNorNotAuthenticatedException.
        /// </summary>
        public static readonly ErrorCode ecSmartCard_Authenticate_Fail_WrongCertificate;
        public static readonly ErrorCode ecSmartCard_Authenticate_Fail_ExpiredCertificate;
        public static readonly ErrorCode ecSmartCard_Authenticate_Fail_InvalidCertificate;
        public static readonly ErrorCode ecSmartCard_Authenticate_Success;

        //IdentityVerification Authentication
        public static readonly ErrorCode ecIdentityVerification_AuthenticateProgress_Fail;
        /// <summary>
        /// Among the progress entries, fail and success use DalneNorException, while reject,
        /// cancel, cancel-come-back and disconnect use DalneNorNotAuthenticatedException. Among the
        /// Authenticate entries below, the plain failure also uses
        /// DalneNorNotAuthenticatedException.
        /// </summary>
        public static readonly ErrorCode ecIdentityVerification_AuthenticateProgress_Reject;
        public static readonly ErrorCode ecIdentityVerification_AuthenticateProgress_Cancel;
        /// <summary>
        /// Cancel and CancelComeBack share the description "IdentityVerification canceled." in both
        /// the progress and the authenticate sets, so only the Code and the external code separate
        /// them.
        /// </summary>
        public static readonly ErrorCode ecIdentityVerification_AuthenticateProgress_CancelComeBack;
        public static readonly ErrorCode ecIdentityVerification_AuthenticateProgress_Disconnect;
        public static readonly ErrorCode ecIdentityVerification_AuthenticateProgress_Success;
        public static readonly ErrorCode ecIdentityVerification_Authenticate_Fail;
        public static readonly ErrorCode ecIdentityVerification_Authenticate_Reject;
        public static readonly ErrorCode ecIdentityVerification_Authenticate_Cancel;
        public static readonly ErrorCode ecIdentityVerification_Authenticate_CancelComeBack;
        public static readonly ErrorCode ecIdentityVerification_Authenticate_Disconnect;
        /// <summary>
        /// Consumed exists only in the authenticate set and has no progress counterpart; it uses
        /// DalneNorNotAuthenticatedException.
        /// </summary>
        public static readonly ErrorCode ecIdentityVerification_Authenticate_Consumed;
        public static readonly ErrorCode ecIdentityVerification_Authenticate_Success;
        /// <summary>
        /// The Progress, Confirm, Reassign and Decline pairs all use DalneNorException for both
        /// outcomes, so none of them reaches FactoryExceptions with the not-authenticated kind.
        /// </summary>
        public static readonly ErrorCode ecIdentityVerification_Progress_Fail;
        public static readonly ErrorCode ecIdentityVerification_Progress_Success;
        public static readonly ErrorCode ecIdentityVerification_Confirm_Fail;
        public static readonly ErrorCode ecIdentityVerification_Confirm_Success;
        public static readonly ErrorCode ecIdentityVerification_Reassign_Fail;
        public static readonly ErrorCode ecIdentityVerification_Reassign_Success;
        public static readonly ErrorCode ecIdentityVerification_Decline_Fail;
        public static readonly ErrorCode ecIdentityVerification_Decline_Success;

        //DuoSecurity Authentication
        public static readonly ErrorCode ecDuoSecurity_APICall_Fail_ConnectionProblem;
        /// <summary>
        /// Both API-call failures, connection problem and invalid configuration, use
        /// DalneNorNotAuthenticatedException like the authentication failures, so a configuration
        /// problem reaches FactoryExceptions with the same kind as a failed login.
        /// </summary>
        public static readonly ErrorCode ecDuoSecurity_APICall_Fail_InvalidConfig;
        public static readonly ErrorCode ecDuoSecurity_Authenticate_Fail;
        /// <summary>
        /// A failure for a user not enrolled in the service, separate from the generic
        /// authentication failure above; both use DalneNorNotAuthenticatedException.
        /// </summary>
        public static readonly ErrorCode ecDuoSecurity_Authenticate_Fail_AccountNotEnrolled;
        public static readonly ErrorCode ecDuoSecurity_Authenticate_Success;

        //DuoSecurityAPI Authentication
        public static readonly ErrorCode ecDuoSecurityAPI_AuthenticateProgress_Fail;
        /// <summary>
        /// Follows the pattern of the earlier progress groups: both progress outcomes use
        /// DalneNorException, and the authentication failures, including waiting and timeout, use
        /// DalneNorNotAuthenticatedException.
        /// </summary>
        public static readonly ErrorCode ecDuoSecurityAPI_AuthenticateProgress_Success;
        public static readonly ErrorCode ecDuoSecurityAPI_Authenticate_Fail;
        public static readonly ErrorCode ecDuoSecurityAPI_Authenticate_Fail_Waiting;
        public static readonly ErrorCode ecDuoSecurityAPI_Authenticate_Fail_Rejected;
        public static readonly ErrorCode ecDuoSecurityAPI_Authenticate_Fail_WrongCode;
        public static readonly ErrorCode ecDuoSecurityAPI_Authenticate_Fail_Timeout;
        public static readonly ErrorCode ecDuoSecurityAPI_Authenticate_Success;

        //GemaltoSafeNet Authentication
        public static readonly ErrorCode ecGemaltoSafeNet_Authenticate_Fail;
        /// <summary>
        /// A two-entry group: the failure uses DalneNorNotAuthenticatedException and the success
        /// uses DalneNorException. The next group is built the same way.
        /// </summary>
        public static readonly ErrorCode ecGemaltoSafeNet_Authenticate_Success;

        //GenericRadius Authentication
        public static readonly ErrorCode ecGenericRadius_Authenticate_Fail;
        public static readonly ErrorCode ecGenericRadius_Authenticate_Success;

        //RSASecurID Authentication
        public static readonly ErrorCode ecRSASecurID_Authenticate_Fail;
        /// <summary>
        /// The repeated-passcode failure comes in two forms, plain and during a next-token
        /// challenge. The success-with-next-token entry below also uses
        /// DalneNorNotAuthenticatedException, so the plain success is the only entry in this group
        /// with DalneNorException.
        /// </summary>
        public static readonly ErrorCode ecRSASecurID_Authenticate_Fail_RepeatedPasscode;
        public static readonly ErrorCode ecRSASecurID_Authenticate_Fail_RepeatedPasscode_During_Next_Token_Challenge;
        /// <summary>
        /// Although named a success, it is built with the DalneNorNotAuthenticatedException kind,
        /// and its description says a further token is still requested.
        /// </summary>
        public static readonly ErrorCode ecRSASecurID_Authenticate_Success_With_Next_Token_Challenge;
        public static readonly ErrorCode ecRSASecurID_Authenticate_Success;

        /// <summary>
        /// Both SMS-error entries use DalneNorUserException. They are separate from
        /// ecSms_Send_Fail, which uses DalneNorException and its own external code.
        /// </summary>
        public static readonly ErrorCode ecError_FailedToSendSms;
        public static readonly ErrorCode ecError_FailedToPrepareSms;

        // Uniconnect
        public static readonly ErrorCode ecAccessCard_ResetPassword_Failed_300;
        /// <summary>
        /// The two reset-failure entries differ only by their numeric suffix. Both use
        /// DalneNorException, and each has its own external code.
        /// </summary>
        public static readonly ErrorCode ecAccessCard_ResetPassword_Failed_202;

        //'Kmd CS/CICS Password Synchronization
        public static readonly ErrorCode ecKmdCics_AuthenticationFailed;
        /// <summary>
        /// This group holds nineteen entries, and the next group holds nineteen matching ones with
        /// the same suffixes, from AuthenticationFailed to WrongOldPassword. Success results are
        /// built exactly like failures, through the constructor that takes only an external code.
        /// </summary>
        public static readonly ErrorCode ecKmdCics_ChangePassword_Failed;
        public static readonly ErrorCode ecKmdCics_ChangePassword_Success;
        public static readonly ErrorCode ecKmdCics_CheckConnection_Failed;
        public static readonly ErrorCode ecKmdCics_CheckConnection_Success;
        public static readonly ErrorCode ecKmdCics_CheckPassword_Failed;
        public static readonly ErrorCode ecKmdCics_CheckPassword_Success;
        public static readonly ErrorCode ecKmdCics_DiscoverAccounts_Failed;
        public static readonly ErrorCode ecKmdCics_DiscoverAccounts_Success;
        public static readonly ErrorCode ecKmdCics_LookupAccount_Failed;
        public static readonly ErrorCode ecKmdCics_LookupAccount_Success;
        /// <summary>
        /// Three numbered reset failures plus the generic ResetPassword_Failed, each with its own
        /// external code. Their Code strings come from those external codes, not from Messages
        /// members.
        /// </summary>
        public static readonly ErrorCode ecKmdCics_ResetPassword_Fail1;
        public static readonly ErrorCode ecKmdCics_ResetPassword_Fail2;
        public static readonly ErrorCode ecKmdCics_ResetPassword_Fail3;
        public static readonly ErrorCode ecKmdCics_ResetPassword_Failed;
        public static readonly ErrorCode ecKmdCics_ResetPassword_Success;
        public static readonly ErrorCode ecKmdCics_UnlockAccount_Failed;
        public static readonly ErrorCode ecKmdCics_UnlockAccount_Success;
        public static readonly ErrorCode ecKmdCics_WrongOldPassword;

        // Kmd OPUS
        public static readonly ErrorCode ecKmdOpus_AuthenticationFailed;
        /// <summary>
        /// Mirrors the group above with its own external codes. It uses the same constructor, so
        /// every entry gets the same kind that constructor sets.
        /// </summary>
        public static readonly ErrorCode ecKmdOpus_ChangePassword_Failed;
        public static readonly ErrorCode ecKmdOpus_ChangePassword_Success;
        public static readonly ErrorCode ecKmdOpus_CheckConnection_Failed;
        public static readonly ErrorCode ecKmdOpus_CheckConnection_Success;
        public static readonly ErrorCode ecKmdOpus_CheckPassword_Failed;
        public static readonly ErrorCode ecKmdOpus_CheckPassword_Success;
        public static readonly ErrorCode ecKmdOpus_DiscoverAccounts_Failed;
        public static readonly ErrorCode ecKmdOpus_DiscoverAccounts_Success;
        public static readonly ErrorCode ecKmdOpus_LookupAccount_Failed;
        public static readonly ErrorCode ecKmdOpus_LookupAccount_Success;
        public static readonly ErrorCode ecKmdOpus_ResetPassword_Fail1;
        public static readonly ErrorCode ecKmdOpus_ResetPassword_Fail2;
        public static readonly ErrorCode ecKmdOpus_ResetPassword_Fail3;
        public static readonly ErrorCode ecKmdOpus_ResetPassword_Failed;
        public static readonly ErrorCode ecKmdOpus_ResetPassword_Success;
        public static readonly ErrorCode ecKmdOpus_UnlockAccount_Failed;
        public static readonly ErrorCode ecKmdOpus_UnlockAccount_Success;
        public static readonly ErrorCode ecKmdOpus_WrongOldPassword;

        //BitLocker
        public static readonly ErrorCode ecBitLocker_IdentifyRecoveryKeyId_Success;
        /// <summary>
        /// BitLocker recovery-key lookup: identify and retrieve each have a success and a failure
        /// entry, and all four use DalneNorException.
        /// </summary>
        public static readonly ErrorCode ecBitLocker_IdentifyRecoveryKeyId_Fail;
        public static readonly ErrorCode ecBitLocker_GetRecoveryKey_Success;
        public static readonly ErrorCode ecBitLocker_GetRecoveryKey_Fail;

        // PGP Whole Disk Encryption
        public static readonly ErrorCode ecPgp_ResetPassword_Success;
        /// <summary>
        /// All five reset outcomes in this group, success included, use DalneNorException and
        /// differ only in Code, description and external code.
        /// </summary>
        public static readonly ErrorCode ecPgp_ResetPassword_UserNotFound;
        public static readonly ErrorCode ecPgp_ResetPassword_NoUserDevice;
        public static readonly ErrorCode ecPgp_ResetPassword_NoToken;
        public static readonly ErrorCode ecPgp_ResetPassword_PgpServerUnavailable;

        // New CheckPoint Password Synchronization
        public static readonly ErrorCode ecCheckPoint_ChangePassword_Success;
        /// <summary>
        /// Every entry in this group, success included, uses DalneNorException. The failures are
        /// told apart only by Code, description and external code, and the number in each field
        /// name also appears in its Messages member and external code names.
        /// </summary>
        public static readonly ErrorCode ecCheckPoint_ChangePassword_Fail;
        public static readonly ErrorCode CheckPoint_ChangePassword_Fail_101_InvalidType;
        public static readonly ErrorCode ecCheckPoint_ChangePassword_Fail_102_InvalidXML;
        public static readonly ErrorCode ecCheckPoint_ChangePassword_Fail_103_InvalidXMLRoot;
        public static readonly ErrorCode ecCheckPoint_ChangePassword_Fail_104_FailedInternalID;
        public static readonly ErrorCode ecCheckPoint_ChangePassword_Fail_105_FailedAuthLevel;
        public static readonly ErrorCode ecCheckPoint_ChangePassword_Fail_106_WrongAccountType;
        public static readonly ErrorCode ecCheckPoint_ChangePassword_Fail_107_FailedAuthData;
        public static readonly ErrorCode ecCheckPoint_ChangePassword_Fail_108_FailedAuth;
        public static readonly ErrorCode ecCheckPoint_ChangePassword_Fail_109_WrongPassword;
        public static readonly ErrorCode ecCheckPoint_ChangePassword_Fail_110_MissingModuleTag;
        public static readonly ErrorCode ecCheckPoint_ChangePassword_Fail_111_InvalidModuleTag;
        public static readonly ErrorCode ecCheckPoint_ChangePassword_Fail_301_FailedInputData;
        public static readonly ErrorCode ecCheckPoint_ChangePassword_Fail_302_InvalidConfigData;
        public static readonly ErrorCode ecCheckPoint_ChangePassword_Fail_303_InvalidXMLSyntax;
        public static readonly ErrorCode ecCheckPoint_ChangePassword_Fail_304_FailedRootElement;
        public static readonly ErrorCode ecCheckPoint_ChangePassword_Fail_305_FailedProxyElement;
        public static readonly ErrorCode ecCheckPoint_ChangePassword_Fail_306_FailedProxyAccountData;
        public static readonly ErrorCode ecCheckPoint_ChangePassword_Fail_307_FailedDecodeProxyData;
        public static readonly ErrorCode ecCheckPoint_ChangePassword_Fail_308_NoClientUsername;
        public static readonly ErrorCode ecCheckPoint_ChangePassword_Fail_309_FailedProxyAccountName;
        public static readonly ErrorCode ecCheckPoint_ChangePassword_Fail_310_FailedInitEndpoint;
        public static readonly ErrorCode ecCheckPoint_ChangePassword_Fail_311_InvalidRemoteHelpType;
        public static readonly ErrorCode ecCheckPoint_ChangePassword_Fail_312_FailedToGetChallenge;
        public static readonly ErrorCode ecCheckPoint_ChangePassword_Fail_313_FailedToGetHelperId;
        public static readonly ErrorCode ecCheckPoint_ChangePassword_Fail_314_FailedDecodeProxy;
        public static readonly ErrorCode ecCheckPoint_ChangePassword_Fail_315_InvalidStep;
        public static readonly ErrorCode ecCheckPoint_ChangePassword_Fail_316_FailedToGenerateResponse;
        public static readonly ErrorCode ecCheckPoint_ChangePassword_Fail_500_InternalError;
        public static readonly ErrorCode ecCheckPoint_ChangePassword_Fail_317_UnsupportedRemoteHelpVersion;
        public static readonly ErrorCode ecCheckPoint_ChangePassword_Fail_501_ServiceNotAvailable;

        /// <summary>Supplementary Exceptions defined for clarity</summary>
        public static readonly ErrorCode ecRepository_User; // (737)
        /// <summary>
        /// Built with the literal code "ERROR_409123" rather than a Messages member, with
        /// eecPm_User_NotMemberOfHelpDeskGroup and the DalneNorUserException kind.
        /// </summary>
        public static readonly ErrorCode ecUserGroupFPHelpDesk;
        /// <summary>
        /// Literal code "ERROR_409", the generic eecSystem_Error_P external code and the
        /// DalneNorUserParameterException kind.
        /// </summary>
        public static readonly ErrorCode ecIntUserInputFailure; // (409)
        /// <summary>
        /// Literal code "ERROR_726", paired with eecResetPassword_Fail_VAL08 and
        /// FPPasswordPolicyException, the kind shared by all the detailed policy entries that
        /// follow.
        /// </summary>
        public static readonly ErrorCode ecRepository_PasswordPolicy;// (726)

        //PasswordPolicy Exceptions   (witch are detected internally)

        public static readonly ErrorCode ecPasswordPolicy_Violation_Basic_MaximumCountOfLettersMultiple;
        /// <summary>
        /// Each basic policy description states a count limit through a {0} placeholder. For
        /// example, string.Format(Description, 3) on the letters-maximum entry just above would
        /// read "The new password cannot contain more than 3 Alphabetic Characters". All policy
        /// entries use FPPasswordPolicyException.
        /// </summary>
        public static readonly ErrorCode ecPasswordPolicy_Violation_Basic_MaximumCountOfLettersLowercaseMultiple;
        public static readonly ErrorCode ecPasswordPolicy_Violation_Basic_MaximumCountOfLettersUppercaseMultiple;
        public static readonly ErrorCode ecPasswordPolicy_Violation_Basic_MaximumCountOfNumbersMultiple;
        public static readonly ErrorCode ecPasswordPolicy_Violation_Basic_MaximumCountOfSpecialsMultiple;
        /// <summary>
        /// The only policy entry whose code is the literal string
        /// "EXT_USER_PASSWORD_POLICY_VIOLATION_BASIC_MAXIMUMLENGTH" rather than the string form of
        /// a Messages member.
        /// </summary>
        public static readonly ErrorCode ecPasswordPolicy_Violation_Basic_MaximumLength;
        public static readonly ErrorCode ecPasswordPolicy_Violation_Basic_MinimumCountOfLettersMultiple;
        public static readonly ErrorCode ecPasswordPolicy_Violation_Basic_MinimumCountOfLettersLowercaseMultiple;
        public static readonly ErrorCode ecPasswordPolicy_Violation_Basic_MinimumCountOfLettersUppercaseMultiple;
        public static readonly ErrorCode ecPasswordPolicy_Violation_Basic_MinimumCountOfNumbersMultiple;
        public static readonly ErrorCode ecPasswordPolicy_Violation_Basic_MinimumCountOfSpecialsMultiple;
        /// <summary>
        /// The minimum-length entry takes its limit through {0}. For example,
        /// string.Format(Description, 8) would read "The new password must contain at least 8
        /// Characters".
        /// </summary>
        public static readonly ErrorCode ecPasswordPolicy_Violation_Basic_MinimumLength;
        /// <summary>
        /// The must-start-with-a-letter entry has no placeholder, so its Description can be shown
        /// as it stands.
        /// </summary>
        public static readonly ErrorCode ecPasswordPolicy_Violation_Basic_MustStartWithALetter;
        /// <summary>
        /// For numbers, letters, lowercase and uppercase, the complex entries come in five forms:
        /// repeated in succession, repeated in total, in succession, in sequential order, and the
        /// InSequence2 variant. Each takes its limit as {0}.
        /// </summary>
        public static readonly ErrorCode ecPasswordPolicy_Violation_Complex_MaximumCountOfNumbersRepeatedUninterupted;
        public static readonly ErrorCode ecPasswordPolicy_Violation_Complex_MaximumCountOfNumbersRepeatedInTotal;
        public static readonly ErrorCode ecPasswordPolicy_Violation_Complex_MaximumCountOfNumbersUninterupted;
        public static readonly ErrorCode ecPasswordPolicy_Violation_Complex_MaximumCountOfNumbersInSequence;
        public static readonly ErrorCode ecPasswordPolicy_Violation_Complex_MaximumCountOfNumbersInSequence2;
        public static readonly ErrorCode ecPasswordPolicy_Violation_Complex_MaximumCountOfLettersRepeatedUninterupted;
        public static readonly ErrorCode ecPasswordPolicy_Violation_Complex_MaximumCountOfLettersRepeatedInTotal;
        public static readonly ErrorCode ecPasswordPolicy_Violation_Complex_MaximumCountOfLettersUninterupted;
        public static readonly ErrorCode ecPasswordPolicy_Violation_Complex_MaximumCountOfLettersInSequence;
        public static readonly ErrorCode ecPasswordPolicy_Violation_Complex_MaximumCountOfLettersInSequence2;
        public static readonly ErrorCode ecPasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseRepeatedUninterupted;
        public static readonly ErrorCode ecPasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseRepeatedInTotal;
        public static readonly ErrorCode ecPasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseUninterupted;
        public static readonly ErrorCode ecPasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseInSequence;
        public static readonly ErrorCode ecPasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseInSequence2;
        public static readonly ErrorCode ecPasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseRepeatedUninterupted;
        public static readonly ErrorCode ecPasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseRepeatedInTotal;
        public static readonly ErrorCode ecPasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseUninterupted;
        public static readonly ErrorCode ecPasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseInSequence;
        public static readonly ErrorCode ecPasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseInSequence2;
        /// <summary>
        /// Special characters have only the three repetition and succession limits here, with no
        /// sequential-order entries.
        /// </summary>
        public static readonly ErrorCode ecPasswordPolicy_Violation_Complex_MaximumCountOfSpecialRepeatedUninterupted;
        public static readonly ErrorCode ecPasswordPolicy_Violation_Complex_MaximumCountOfSpecialRepeatedInTotal;
        public static readonly ErrorCode ecPasswordPolicy_Violation_Complex_MaximumCountOfSpecialUninterupted;
        /// <summary>
        /// The breached-password entry has no placeholder; its description only says the new
        /// password must not be a known breached password.
        /// </summary>
        public static readonly ErrorCode ecPasswordPolicy_Violation_BreachedPasswords_MaximumPrevalence;
        /// <summary>
        /// The basic history entries cover minimum age, measured in minutes according to its
        /// description, and caps on changes per hour, day, week, month and year, plus a total cap.
        /// Each takes its limit as {0}.
        /// </summary>
        public static readonly ErrorCode ecPasswordPolicy_Violation_HistoryBasic_MinimumPasswordAge;
        public static readonly ErrorCode ecPasswordPolicy_Violation_HistoryBasic_MaximumChangesPerHour;
        public static readonly ErrorCode ecPasswordPolicy_Violation_HistoryBasic_MaximumChangesPerDay;
        public static readonly ErrorCode ecPasswordPolicy_Violation_HistoryBasic_MaximumChangesPerWeek;
        public static readonly ErrorCode ecPasswordPolicy_Violation_HistoryBasic_MaximumChangesPerMonth;
        public static readonly ErrorCode ecPasswordPolicy_Violation_HistoryBasic_MaximumChangesPerYear;
        public static readonly ErrorCode ecPasswordPolicy_Violation_HistoryBasic_MaximumChangesTotal;
        /// <summary>
        /// Reuse limits are counted in password changes here and in days in MinimumDaysBeforeReuse
        /// below. For example, string.Format(Description, 5) on this entry would read "...cannot be
        /// used again within 5 password changes".
        /// </summary>
        public static readonly ErrorCode ecPasswordPolicy_Violation_HistoryComplex1_MinimumPasswordsBeforeReuse;
        /// <summary>
        /// The variance entries split by case-sensitive or case-insensitive comparison, with or
        /// without DropEnding, and against the previous or the older passwords. Descriptions repeat
        /// across these variants, so only the Code and the external code show which check failed.
        /// </summary>
        public static readonly ErrorCode ecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseSensitiveFromPreviousPassword;
        public static readonly ErrorCode ecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseSensitiveFromOlderPasswords;
        public static readonly ErrorCode ecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseInsensitiveFromPreviousPassword;
        public static readonly ErrorCode ecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseInsensitiveFromOlderPasswords;
        public static readonly ErrorCode ecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseSensitiveDropEndingFromPreviousPassword;
        public static readonly ErrorCode ecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseSensitiveDropEndingFromOlderPasswords;
        public static readonly ErrorCode ecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseInsensitiveDropEndingFromPreviousPassword;
        public static readonly ErrorCode ecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseInsensitiveDropEndingFromOlderPasswords;
        /// <summary>
        /// The sequence-reuse entries use the same case and previous-or-older split, without a
        /// DropEnding form. Their descriptions also repeat in pairs.
        /// </summary>
        public static readonly ErrorCode ecPasswordPolicy_Violation_HistoryComplex2_MaximumCharacterSequenceReuseCaseSensitiveFromPreviousPassword;
        public static readonly ErrorCode ecPasswordPolicy_Violation_HistoryComplex2_MaximumCharacterSequenceReuseCaseSensitiveFromOlderPasswords;
        public static readonly ErrorCode ecPasswordPolicy_Violation_HistoryComplex2_MaximumCharacterSequenceReuseCaseInsensitiveFromPreviousPassword;
        public static readonly ErrorCode ecPasswordPolicy_Violation_HistoryComplex2_MaximumCharacterSequenceReuseCaseInsensitiveFromOlderPasswords;
        /// <summary>
        /// Length variance is checked only against the previous password; there is no
        /// older-passwords form.
        /// </summary>
        public static readonly ErrorCode ecPasswordPolicy_Violation_HistoryComplex2_MinimumLengthVarianceFromPreviousPassword;
        public static readonly ErrorCode ecPasswordPolicy_Violation_HistoryComplex1_MinimumDaysBeforeReuse;
        /// <summary>
        /// The list and file forbidden-word entries share one description with {0}. For example,
        /// string.Format(Description, "abc") would read "The new password cannot contain the
        /// substring 'abc'".
        /// </summary>
        public static readonly ErrorCode ecPasswordPolicy_Violation_DictionaryComplex_ForbiddenWordsSpecifiedInList;
        public static readonly ErrorCode ecPasswordPolicy_Violation_DictionaryComplex_ForbiddenWordsSpecifiedInFile;

        /// <summary>
        /// Built with the literal code "ERROR_405", eecSystem_Error_P and DalneNorException.
        /// ecUnspecified below uses "ERROR_402" with the same external code and kind.
        /// </summary>
        public static readonly ErrorCode ecIllegalStateException;
        public static readonly ErrorCode ecUnspecified;

        //DalneNorWebUI.ValidateUserParam
        public static readonly ErrorCode ecVerifyUserData_WrongResponse;

        //DalneNorWebUI.ValidateUserParam
        public static readonly ErrorCode ecVerifyUserData_IllegalEmail;
        /// <summary>
        /// Like the entry above, each of these has a literal code equal to its field name without
        /// the ec prefix, and all use DalneNorException.
        /// </summary>
        public static readonly ErrorCode ecVerifyUserData_FailedToSendEmail;
        public static readonly ErrorCode ecVerifyUserData_IllegalMobile;
        public static readonly ErrorCode ecVerifyUserData_FailedToSendPin;

        //DalneNorWebUI.RegisterUserInformationPage
        public static readonly ErrorCode ecRegisterUserInformation_Success;

        // 400-499 = System Errors

        public static readonly ErrorCode ecSystemException;
        /// <summary>
        /// Each system-level entry gets its own kind: ecSystemException uses
        /// DalneNorSystemException, this one DalneNorAssertException, the rethrown entry
        /// DalneNorRethrownException and the license entry DalneNorLicenseException. All four use
        /// eecSystem_Error_P and literal codes.
        /// </summary>
        public static readonly ErrorCode ecAssertException;
        public static readonly ErrorCode ecRethrownException;
        public static readonly ErrorCode ecLicense;

        /// <summary>
        /// Both license-file entries take their codes from Messages members and carry a {0}
        /// reference placeholder, with the DalneNorSystemException kind.
        /// </summary>
        public static readonly ErrorCode ecError_LicenseNotFound_P;
        public static readonly ErrorCode ecError_LicenseTampered_P;

        /// <summary>
        /// Bad parameter and unreachable remote device both use literal codes, eecSystem_Error_P
        /// and DalneNorSystemException.
        /// </summary>
        public static readonly ErrorCode ecBadParameter;
        public static readonly ErrorCode ecRemoteDeviceUnreachable;

        //'700-799 Repository errors
        [Obsolete("not used")]
        public static readonly ErrorCode ecRepository_Cleanup;
        /// <summary>
        /// Obsolete, yet still built with the literal code "ERROR_700" and registered.
        /// </summary>
        [Obsolete("not used")]
        public static readonly ErrorCode ecRepository_Generic; // (700)
        /// <summary>
        /// Literal code "ERROR_714", eecSystem_Error_P and its own
        /// DalneNorAuthorizationTicketException kind.
        /// </summary>
        public static readonly ErrorCode ecRepository_AuthorizationTicket;

        /// <summary>
        /// Its literal code is its field name without the prefix, and it is the only entry in this
        /// block built with plain eecSystem_Error rather than the _P variant.
        /// </summary>
        public static readonly ErrorCode ecConfigurationModuleNoPasswordSync;

        /// <summary>
        /// Literal code "ERROR_407", with the same DalneNorLicenseException kind as ecLicense, so
        /// both reach FactoryExceptions with one kind.
        /// </summary>
        public static readonly ErrorCode ecLicenseActionNotAllowed; // (407)
        /// <summary>
        /// Literal code "ERROR_451" with eecSystem_Error_P and DalneNorSystemException.
        /// </summary>
        public static readonly ErrorCode ecBadConfig; // (451)
        /// <summary>
        /// Obsolete, but the static constructor still builds and registers it with the literal code
        /// "ERROR_480".
        /// </summary>
        [Obsolete("not used")]
        public static readonly ErrorCode ecFPHelpDeskGroupFail; //480

        /// <summary>
        /// Literal code "ERROR_738". Externally it is reported as eecPassword_Authenticate_Fail,
        /// like the wrong-password entry, but it uses the DalneNorNotAuthenticatedException kind.
        /// </summary>
        public static readonly ErrorCode ecRepository_UserNotAuthenticated; //  = 738,
        /// <summary>
        /// Obsolete and still registered; it shares eecPassword_Authenticate_Fail with the entry
        /// above but uses DalneNorUserException.
        /// </summary>
        [Obsolete("not used")]
        public static readonly ErrorCode ecRepository_LoginFailed; //  = 732,

        /// <summary>
        /// Obsolete and still registered, with the literal code "ERROR_733" and the
        /// DalneNorUserException kind.
        /// </summary>
        [Obsolete("not used")]
        public static readonly ErrorCode ecRepository_AlreadyAuthenticated; //= 733,

        /// <summary>
        /// Obsolete and still registered, with the literal code "ERROR_821"; it shares its external
        /// code and kind with ecRepository_UserNotAuthorized below.
        /// </summary>
        [Obsolete("not used")]
        public static readonly ErrorCode ecUserGroupNotMember; // 821
        /// <summary>
        /// Literal code "ERROR_734". It reports eecPm_User_NotMemberOfPmUserGroup with the
        /// DalneNorUserNotAuthorizedException kind, the same pair as the obsolete
        /// ecUserGroupNotMember.
        /// </summary>
        public static readonly ErrorCode ecRepository_UserNotAuthorized;
        //--------------------------------------------------------------------------------------------------------
        private bool isClone;

        /// <summary>
        /// Builds a labelled summary through ToStringUtil: Code and Description go in under fixed
        /// labels, and the external code's own text is appended after them.
        /// </summary>
        public override string ToString()
        {
            // Passes typeof(ErrorCode) rather than GetType(), so ToStringUtil receives the base
            // type even when called on a subclass instance.
            ToStringUtil ts = new ToStringUtil(typeof(ErrorCode));
            ts.Add("Internal Code", Code);
            ts.Add("Internal description", Description);
            // ExternalCode is added only when it is not null, and it goes in as a single
            // unlabelled value produced by its own ToString.
            if (this.ExternalCode != null)
                ts.Add(this.ExternalCode.ToString());
            return ts.ToString();
        }


        /// <summary>
        /// The registering constructor. It sets the three values, defaults ExternalCode to
        /// eecSystem_Error, then adds the entry to ErrorList under its code. The four-argument
        /// constructor below calls this one and then replaces the default.
        /// </summary>
        protected ErrorCode(string _code, string _description, IdExceptions _IdException)
        {
            this.Code = _code;
            Description = _description;
            // This default lasts only while the four-argument constructor is chaining, and for any
            // direct use of the three-argument form. No call in the static constructor uses that
            // form.
            this.ExternalCode = ExternalErrorCode.eecSystem_Error;
            IdException = _IdException;
            // A duplicate code is skipped rather than added, so Add cannot throw on it. The first
            // entry built with a code keeps the key, and later ones still exist as fields but
            // cannot be reached through ErrorList.
            if (!ErrorList.ContainsKey(_code ?? string.Empty))
                ErrorList.Add(_code, this);
        }

        /// <summary>
        /// Every named entry in the static constructor goes through here. The chained call
        /// registers the entry first, and the body then swaps in the supplied external code.
        /// </summary>
        protected ErrorCode(string _code, string _description, ExternalErrorCode _externalCode,
            IdExceptions _IdException) : this(_code, _description, _IdException)
        {
            // Runs after registration, so the object stored in ErrorList is the same one that ends
            // up with this external code; the same reference is updated, not copied.
            this.ExternalCode = _externalCode;
        }

        /// <summary>
        /// Runs once, before the first use of any ErrorCode static member or instance, which the
        /// runtime guarantees for a type with an explicit static constructor. If any step here
        /// threw, the type would fail to initialize, and every later access would throw
        /// TypeInitializationException.
        /// </summary>
        static ErrorCode()
        {
            // Must stay the first statement. Each constructor call below calls
            // ErrorList.ContainsKey, so an entry built before this assignment would hit a null
            // dictionary.
            ErrorList = new Dictionary<string, ErrorCode>();

            // A single local reused for every named entry. Each block first sets m to a Messages
            // member, then passes m.ToString() as the code, so the registry key is that member's
            // string form.
            Messages m;
            // Each block has two linked lines. If a copied block updates only the m assignment or
            // only the field, one field ends up registered under another entry's code.
            m = Messages.WS_UnknownProblem;
            // From here on, every call uses the four-argument constructor with an explicit
            // external code, so no entry keeps the eecSystem_Error default set by the
            // three-argument form.
            ecWS_UnknownProblem = new ErrorCode(m.ToString(), "Unknown problem occurs in the Web Service Layer.",
                ExternalErrorCode.eecSystem_Error_P, IdExceptions.DalneNorException);

            m = Messages.WS_InputDataNotTrusted;
            ecWS_InputDataNotTrusted = new ErrorCode(m.ToString(),
                "Input data passed to the Web Service Layer is not trusted.", ExternalErrorCode.eecSystem_Error_P,
                IdExceptions.DalneNorException);

            // Obsolete entries are still built here. If this construction were removed, the field
            // would stay null, while any remaining reference to it would still compile with only a
            // warning.
            m = Messages.WS_InputDataNotDecoded;
            ecWS_InputDataNotDecoded = new ErrorCode(m.ToString(),
                "Input data passed to the Web Service Layer could not be decoded.", ExternalErrorCode.eecSystem_Error_P,
                IdExceptions.DalneNorException);

            m = Messages.WS_OutputDataNotEncoded;
            ecWS_OutputDataNotEncoded = new ErrorCode(m.ToString(),
                "Output data passed from the Web Service Layer could not be encoded.",
                ExternalErrorCode.eecSystem_Error_P, IdExceptions.DalneNorException);

            // This entry, and the module entry near the end, pass plain eecSystem_Error; the other
            // system-style entries pass eecSystem_Error_P.
            m = Messages.NotAnError;
            ecNotAnError = new ErrorCode(m.ToString(), "Not an error", ExternalErrorCode.eecSystem_Error,
                IdExceptions.DalneNorException);

            m = Messages.Session_Timeout;
            // The session-timeout entry gets its own external code instead of the generic system
            // one, so outside callers can recognize it.
            ecSession_Timeout = new ErrorCode(m.ToString(), "Server session has time out",
                ExternalErrorCode.eecSession_Timeout, IdExceptions.DalneNorUserException);

            m = Messages.Error_IllegalOperation1;
            ecError_IllegalOperation1 = new ErrorCode(m.ToString(),
                "The operation was not properly started. Please use the menu buttons or introduce a valid URL to start the operation",
                ExternalErrorCode.eecError_IllegalOperation1, IdExceptions.DalneNorUserException);

            m = Messages.Error_IllegalOperation2;
            ecError_IllegalOperation2 = new ErrorCode(m.ToString(),
                "The operation cannot continue properly. Please start the operation againg by using the buttons in the menu...",
                ExternalErrorCode.eecError_IllegalOperation2, IdExceptions.DalneNorUserException);

            m = Messages.TrackController_NoValidVariant;
            ecTrackController_NoValidVariant = new ErrorCode(m.ToString(),
                "You are not allowed to run the selected track", ExternalErrorCode.eecTrackController_NoValidVariant,
                IdExceptions.DalneNorException);

            m = Messages.TrackController_ChangeForbidden;
            ecTrackController_ChangeForbidden = new ErrorCode(m.ToString(),
                "Change of Password is forbidden on your accunt", ExternalErrorCode.eecTrackController_ChangeForbidden,
                IdExceptions.DalneNorException);

            m = Messages.Pm_PmAccountStatus_IsLocked;
            // The lock entries are built in the same order as their declarations. Order matters
            // only because a repeated code would keep the first registration.
            ecPm_PmAccountStatus_IsLocked = new ErrorCode(m.ToString(),
                "Your DalneNor account is locked. Please contact your system administrator or IT Service Desk.",
                ExternalErrorCode.eecPm_PmAccountStatus_IsLocked, IdExceptions.DalneNorUserLockedException);

            m = Messages.Pm_PmAccountStatus_GotLockedByFailedAuthChallengeResponse;
            ecPm_PmAccountStatus_GotLockedByFailedAuthChallengeResponse = new ErrorCode(m.ToString(),
                "Your DalneNor account is locked due to too many failed Challenge/Response authentications. Please contact your system administrator or IT Service Desk.",
                ExternalErrorCode.eecPm_PmAccountStatus_GotLockedByFailedAuthChallengeResponse,
                IdExceptions.DalneNorUserLockedException);

            m = Messages.Pm_PmAccountStatus_GotLockedByFailedAuthHelpDeskPin;
            ecPm_PmAccountStatus_GotLockedByFailedAuthHelpDeskPin = new ErrorCode(m.ToString(),
                "Your DalneNor account is locked due to too many failed Help Desk PIN authentications. Please contact your system administrator or IT Service Desk.",
                ExternalErrorCode.eecPm_PmAccountStatus_GotLockedByFailedAuthHelpDeskPin,
                IdExceptions.DalneNorUserLockedException);

            m = Messages.Pm_PmAccountStatus_GotLockedByFailedAuthSmsPin;
            ecPm_PmAccountStatus_GotLockedByFailedAuthSmsPin = new ErrorCode(m.ToString(),
                "Your DalneNor account is locked due to too many failed SMS PIN authentications. Please contact your system administrator or IT Service Desk.",
                ExternalErrorCode.eecPm_PmAccountStatus_GotLockedByFailedAuthSmsPin,
                IdExceptions.DalneNorUserLockedException);

            m = Messages.Pm_PmAccountStatus_GotLockedByFailedAuthEmailPin;
            ecPm_PmAccountStatus_GotLockedByFailedAuthEmailPin = new ErrorCode(m.ToString(),
                "Your DalneNor account is locked due to too many failed Email PIN authentications. Please contact your system administrator or IT Service Desk.",
                ExternalErrorCode.eecPm_PmAccountStatus_GotLockedByFailedAuthEmailPin,
                IdExceptions.DalneNorUserLockedException);

            m = Messages.Pm_PmAccountStatus_GotLockedByFailedAuthInvitationPin;
            ecPm_PmAccountStatus_GotLockedByFailedAuthInvitationPin = new ErrorCode(m.ToString(),
                "Your DalneNor account is locked due to too many failed Invitation PIN authentications. Please contact your system administrator or IT Service Desk.",
                ExternalErrorCode.eecPm_PmAccountStatus_GotLockedByFailedAuthInvitationPin,
                IdExceptions.DalneNorUserLockedException);

            m = Messages.Pm_PmAccountStatus_GotLockedByFailedAuthCodeCard;
            ecPm_PmAccountStatus_GotLockedByFailedAuthCodeCard = new ErrorCode(m.ToString(),
                "Your DalneNor account is locked due to too many failed Code Card authentications. Please contact your system administrator or IT Service Desk.",
                ExternalErrorCode.eecPm_PmAccountStatus_GotLockedByFailedAuthCodeCard,
                IdExceptions.DalneNorUserLockedException);

            m = Messages.Pm_PmAccountStatus_GotLockedByFailedAuthTOTPAuthenticator;
            ecPm_PmAccountStatus_GotLockedByFailedAuthTOTPAuthenticator = new ErrorCode(m.ToString(),
                "Your DalneNor account is locked due to too many failed TOTP Authenticator authentications. Please contact your system administrator or IT Service Desk.",
                ExternalErrorCode.eecPm_PmAccountStatus_GotLockedByFailedAuthTOTPAuthenticator,
                IdExceptions.DalneNorUserLockedException);

            m = Messages.Pm_UserIdentity_Disabled;
            ecPm_UserIdentity_Disabled = new ErrorCode(m.ToString(), "User account is disabled",
                ExternalErrorCode.eecPm_UserIdentity_Disabled, IdExceptions.DalneNorUserNotFoundException);

            m = Messages.Pm_UserIdentity_Expired;
            ecPm_UserIdentity_Expired = new ErrorCode(m.ToString(), "User account is expired",
                ExternalErrorCode.eecPm_UserIdentity_Expired, IdExceptions.DalneNorUserNotFoundException);

            m = Messages.Pm_UserIdentity_NotFound;
            // The Messages member read here is Pm_UserIdentity_NotFound, while the field assigned
            // is ecRepository_UserNotFound.
            ecRepository_UserNotFound = new ErrorCode(m.ToString(), "User not found",
                ExternalErrorCode.eecPm_UserIdentity_NotFound, IdExceptions.DalneNorUserNotFoundException);

            m = Messages.Pm_UserIdentity_Profile;
            // The description and external code are copied from ecTrackController_NoValidVariant,
            // so a change to that text has to be made in both places.
            ecPm_UserIdentity_Profile = new ErrorCode(m.ToString(),
                "You are not allowed to run the selected track", ExternalErrorCode.eecTrackController_NoValidVariant,
                IdExceptions.DalneNorUserNotFoundException);

            m = Messages.Pm_User_ClientNotInGroup;
            ecPm_User_ClientNotInGroup = new ErrorCode(m.ToString(),
                "You do not have access to this functionality.", ExternalErrorCode.eecPm_User_ClientNotInGroup,
                IdExceptions.DalneNorUserNotFoundException);

            m = Messages.Repository_UserContextNotFound;
            // The external code is the same as for ecRepository_UserNotFound; only the kind passed
            // last differs.
            ecRepository_UserContextNotFound = new ErrorCode(m.ToString(), "UserContext not found",
                ExternalErrorCode.eecPm_UserIdentity_NotFound, IdExceptions.DalneNorUserContextNotFoundException);

            m = Messages.Repository_OrganizationNotFound;
            ecRepository_OrganizationNotFound = new ErrorCode(m.ToString(), "Organization not found",
                ExternalErrorCode.eecSystem_Error_P, IdExceptions.DalneNorOrganizationNotFound);

            m = Messages.ResetPassword_Success;
            ecResetPassword_Success = new ErrorCode(m.ToString(), "Password successfully reset.",
                ExternalErrorCode.eecResetPassword_Success, IdExceptions.DalneNorException);

            m = Messages.ResetPassword_Generated_Success;
            // The {0} stays in Description as a literal; nothing in this class formats it, so
            // whatever shows the text must supply the value.
            ecResetPassword_Generated_Success = new ErrorCode(m.ToString(), "Password successfully reset to '{0}'.",
                ExternalErrorCode.eecResetPassword_Generated_Success, IdExceptions.DalneNorAssertException);

            m = Messages.ResetPassword_Success_Sync;
            ecResetPassword_Success_Sync = new ErrorCode(m.ToString(),
                "Your Password Reset request is successfully registered to the Password Sync Server and will soon be implemented on the selected targets.",
                ExternalErrorCode.eecResetPassword_Success_Sync, IdExceptions.DalneNorException);

            m = Messages.ResetPassword_Fail;
            ecResetPassword_Fail = new ErrorCode(m.ToString(), "Password could not be reset.",
                ExternalErrorCode.eecResetPassword_Fail, IdExceptions.DalneNorException);

            m = Messages.ResetPassword_Fail_PwdPolicy;
            ecResetPassword_Fail_PwdPolicy = new ErrorCode(m.ToString(),
                "Reset Password, Generic Password Policy violated", ExternalErrorCode.eecResetPassword_Fail_PwdPolicy,
                IdExceptions.DalneNorUserParameterException);

            m = Messages.ResetPassword_Fail_PwdHistory;
            ecResetPassword_Fail_PwdHistory = new ErrorCode(m.ToString(),
                "Reset Password, Password Policy History violated", ExternalErrorCode.eecResetPassword_Fail_PwdHistory,
                IdExceptions.DalneNorUserParameterException);

            m = Messages.ResetPassword_PwdMinAge;
            ecResetPassword_PwdMinAge = new ErrorCode(m.ToString(),
                "Reset Password, Password Policy Minimum Age violated", ExternalErrorCode.eecResetPassword_PwdMinAge,
                IdExceptions.DalneNorUserParameterException);

            m = Messages.ResetPassword_PwdMinLength;
            ecResetPassword_PwdMinLength = new ErrorCode(m.ToString(),
                "Reset Password, Password Minimum Length Policy violated",
                ExternalErrorCode.eecResetPassword_PwdMinLength, IdExceptions.DalneNorUserParameterException);

            m = Messages.ResetPassword_PwdComplexity;
            ecResetPassword_PwdComplexity = new ErrorCode(m.ToString(),
                "Reset Password, Password Policy Complexity violated",
                ExternalErrorCode.eecResetPassword_PwdComplexity, IdExceptions.DalneNorUserParameterException);

            m = Messages.ResetPassword_PwdInvalidCharacters;
            ecResetPassword_PwdInvalidCharacters = new ErrorCode(m.ToString(),
                "Reset Password, Password Policy Invalid Characters violated",
                ExternalErrorCode.eecResetPassword_PwdInvalidCharacters, IdExceptions.DalneNorUserParameterException);

            m = Messages.ResetPassword_AccountLocked;
            ecResetPassword_AccountLocked = new ErrorCode(m.ToString(), "Reset Password, Accont is locked",
                ExternalErrorCode.eecResetPassword_AccountLocked, IdExceptions.DalneNorUserParameterException);

            m = Messages.ResetPassword_AccountDisabled;
            ecResetPassword_AccountDisabled = new ErrorCode(m.ToString(), "Reset Password, Account is disabled",
                ExternalErrorCode.eecResetPassword_AccountDisabled, IdExceptions.DalneNorSystemException);

            m = Messages.ResetPassword_CannotChangePwd;
            ecResetPassword_CannotChangePwd = new ErrorCode(m.ToString(), "Reset Password, Can not change password",
                ExternalErrorCode.eecResetPassword_CannotChangePwd, IdExceptions.DalneNorSystemException);

            //Track RESETPASSWORD: Customer Specific Validation
            m = Messages.ResetPassword_Fail_VAL02;
            // Built with the DalneNorException kind and its own external code, after the other
            // reset entries.
            ecResetPassword_Fail_VAL02 = new ErrorCode(m.ToString(),
                "User is not allowed resetting the password. Password not reset.",
                ExternalErrorCode.eecResetPassword_Fail_VAL02, IdExceptions.DalneNorException);

            m = Messages.ChangePassword_Authenticate_Failed;
            ecChangePassword_Authenticate_Failed = new ErrorCode(m.ToString(), "Change Password, Authentication failed",
                ExternalErrorCode.eecChangePassword_Authenticate_Failed, IdExceptions.DalneNorException);

            m = Messages.ChangePassword_Success;
            ecChangePassword_Success = new ErrorCode(m.ToString(), "Password successfully changed.",
                ExternalErrorCode.eecChangePassword_Success, IdExceptions.DalneNorException);

            m = Messages.ChangePassword_Fail_PwdPolicy;
            ecChangePassword_Fail_PwdPolicy = new ErrorCode(m.ToString(), "Change Password, Generic Password Policy Violation",
                ExternalErrorCode.eecChangePassword_Fail_PwdPolicy, IdExceptions.DalneNorUserParameterException);

            m = Messages.ChangePassword_Fail_PwdHistory;
            ecChangePassword_Fail_PwdHistory = new ErrorCode(m.ToString(), "Change Password, Password forund in history list",
                ExternalErrorCode.eecChangePassword_Fail_PwdHistory, IdExceptions.DalneNorUserParameterException);

            m = Messages.ChangePassword_Fail_PwdMinAge;
            ecChangePassword_Fail_PwdMinAge = new ErrorCode(m.ToString(), "Change Password, Password minimum age violation",
                ExternalErrorCode.eecChangePassword_Fail_PwdMinAge, IdExceptions.DalneNorUserParameterException);

            m = Messages.ChangePassword_Fail_PwdMinLength;
            ecChangePassword_Fail_PwdMinLength = new ErrorCode(m.ToString(), "Change Password, Password minimum length violation",
                ExternalErrorCode.eecChangePassword_Fail_PwdMinLength, IdExceptions.DalneNorUserParameterException);

            m = Messages.ChangePassword_Fail_PwdComplexity;
            // This is the first change-password entry passed FPPasswordPolicyException; the
            // invalid-characters entry that follows gets the same kind.
            ecChangePassword_Fail_PwdComplexity = new ErrorCode(m.ToString(), "Change Password, Password Policy Complexity violated",
                ExternalErrorCode.eecChangePassword_Fail_PwdComplexity, IdExceptions.FPPasswordPolicyException);

            m = Messages.ChangePassword_Fail_PwdInvalidCharacters;
            ecChangePassword_Fail_PwdInvalidCharacters = new ErrorCode(m.ToString(), "Change Password, Password Policy Invalid Characters violated",
                ExternalErrorCode.eecChangePassword_Fail_PwdInvalidCharacters, IdExceptions.FPPasswordPolicyException);

            m = Messages.ChangePassword_Fail_AccountLocked;
            ecChangePassword_Fail_AccountLocked = new ErrorCode(m.ToString(), "Change Password, Account is locked",
                ExternalErrorCode.eecChangePassword_Fail_AccountLocked, IdExceptions.DalneNorException);

            m = Messages.ChangePassword_Fail_AccountDisabled;
            ecChangePassword_Fail_AccountDisabled = new ErrorCode(m.ToString(), "Change Password, Account is disabled",
                ExternalErrorCode.eecChangePassword_Fail_AccountDisabled, IdExceptions.DalneNorException);

            m = Messages.ChangePassword_Fail_CannotChangePwd;
            ecChangePassword_Fail_CannotChangePwd = new ErrorCode(m.ToString(), "Change Password, Can not change password",
                ExternalErrorCode.eecChangePassword_Fail_CannotChangePwd, IdExceptions.DalneNorException);

            m = Messages.ChangePassword_Fail;
            ecChangePassword_Fail = new ErrorCode(m.ToString(), "Password could not be changed.",
                ExternalErrorCode.eecChangePassword_Fail, IdExceptions.DalneNorException);

            //DalneNorWebUI.AccountUnlock
            m = Messages.AccountUnlock_Success;
            ecAccountUnlock_Success = new ErrorCode(m.ToString(), "Account successfully unlocked.",
                ExternalErrorCode.eecAccountUnlock_Success, IdExceptions.DalneNorException);

            m = Messages.AccountUnlock_Success_Sync;
            ecAccountUnlock_Success_Sync = new ErrorCode(m.ToString(),
                "Your Account Unlock request is successfully registered to the DalneNor Sync Server and will soon be implemented on the selected targets.",
                ExternalErrorCode.eecAccountUnlock_Success_Sync, IdExceptions.DalneNorException);

            m = Messages.AccountUnlock_AccountDisabled;
            ecAccountUnlock_AccountDisabled = new ErrorCode(m.ToString(), "Unlock Account, account is disabled",
                ExternalErrorCode.eecAccountUnlock_AccountDisabled, IdExceptions.DalneNorSystemException);

            m = Messages.AccountUnlock_MustChangePwd;
            ecAccountUnlock_MustChangePwd = new ErrorCode(m.ToString(), "Unlock Account, Must change password",
                ExternalErrorCode.eecAccountUnlock_MustChangePwd, IdExceptions.DalneNorSystemException);

            m = Messages.AccountUnlock_Fail;
            ecAccountUnlock_Fail = new ErrorCode(m.ToString(), "Your account could not be unlocked.",
                ExternalErrorCode.eecAccountUnlock_Fail, IdExceptions.DalneNorException);

            m = Messages.Password_Authenticate_Fail_AccountLocked;
            // The three-line layout here only wraps the long arguments; the constructor call is
            // the same as in the single-line blocks.
            ecPassword_Authenticate_Fail_AccountLocked = new ErrorCode(m.ToString(),
                "Unable to authenticate, account is locked out",
                ExternalErrorCode.eecPassword_Authenticate_Fail_AccountLocked,
                IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.Password_Authenticate_Fail_AccountDisabled;
            ecPassword_Authenticate_Fail_AccountDisabled = new ErrorCode(m.ToString(),
                "Unable to authenticate, account is disabled",
                ExternalErrorCode.eecPassword_Authenticate_Fail_AccountDisabled,
                IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.Password_Authenticate_Fail_MustChangePwd;
            ecPassword_Authenticate_Fail_MustChangePwd = new ErrorCode(m.ToString(),
                "Unable to authenticate, user must change password at next login",
                ExternalErrorCode.eecPassword_Authenticate_Fail_MustChangePwd,
                IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.Password_Authenticate_Fail_LogonHours;
            ecPassword_Authenticate_Fail_LogonHours = new ErrorCode(m.ToString(), "Logon window not open",
                ExternalErrorCode.eecPassword_Authenticate_Fail_LogonHours,
                IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.Password_Authenticate_Fail;
            ecPassword_Authenticate_Fail = new ErrorCode(m.ToString(), "Your password is not correct.",
                ExternalErrorCode.eecPassword_Authenticate_Fail, IdExceptions.DalneNorException);

            m = Messages.Password_Authenticate_GetsLocked;
            // The lock outcome of a password login is built with DalneNorUserLockedException, the
            // same kind as the account-lock entries near the top.
            ecPassword_Authenticate_GetsLocked = new ErrorCode(m.ToString(),
                "Too many failed attempts. Your account is locked.",
                ExternalErrorCode.eecPassword_Authenticate_GetsLocked, IdExceptions.DalneNorUserLockedException);

            m = Messages.ChallengeResponse_Register_Success;
            ecChallengeResponse_Register_Success = new ErrorCode(m.ToString(),
                "Challenges-Responses successfully registered.",
                ExternalErrorCode.eecChallengeResponse_Register_Success, IdExceptions.DalneNorException);
            m = Messages.ChallengeResponse_Register_Fail_VAL01_P;
            // Two placeholders, both question numbers. For example, string.Format(Description, 1,
            // 3) would read "Question 1 is the same as question 3."
            ecChallengeResponse_Register_Fail_VAL01_P = new ErrorCode(m.ToString(), "Question {0} is the same as question {1}.",
                ExternalErrorCode.eecChallengeResponse_Register_Fail_VAL01_P, IdExceptions.DalneNorUserParameterException);

            m = Messages.ChallengeResponse_Register_Fail_VAL02;
            ecChallengeResponse_Register_Fail_VAL02 = new ErrorCode(m.ToString(), "Answers cannot be blank",
                ExternalErrorCode.eecChallengeResponse_Register_Fail_VAL02, IdExceptions.DalneNorUserParameterException);

            m = Messages.ChallengeResponse_Register_Fail_VAL02_P;
            ecChallengeResponse_Register_Fail_VAL02_P = new ErrorCode(m.ToString(), "Answer {0} cannot be blank.",
                ExternalErrorCode.eecChallengeResponse_Register_Fail_VAL02_P, IdExceptions.DalneNorUserParameterException);

            m = Messages.ChallengeResponse_Register_Fail_VAL03_P;
            ecChallengeResponse_Register_Fail_VAL03_P = new ErrorCode(m.ToString(), "Answer {0} is the same as answer {1}.",
                ExternalErrorCode.eecChallengeResponse_Register_Fail_VAL03_P, IdExceptions.DalneNorUserParameterException);

            m = Messages.ChallengeResponse_Register_Fail_VAL05_P;
            ecChallengeResponse_Register_Fail_VAL05_P = new ErrorCode(m.ToString(), "Answer {0} must contain at least {1} characters.",
                ExternalErrorCode.eecChallengeResponse_Register_Fail_VAL05_P, IdExceptions.DalneNorUserParameterException);

            m = Messages.ChallengeResponse_Register_Fail_VAL06_P;
            // One placeholder for the question number. For example, string.Format(Description, 2)
            // would read "Question 2. Please Select a Question!"
            ecChallengeResponse_Register_Fail_VAL06_P = new ErrorCode(m.ToString(), "Question {0}. Please Select a Question!",
                ExternalErrorCode.eecChallengeResponse_Register_Fail_VAL06_P, IdExceptions.DalneNorUserParameterException);

            m = Messages.ChallengeResponse_Register_Fail_VAL07_P;
            ecChallengeResponse_Register_Fail_VAL07_P = new ErrorCode(m.ToString(), "Answer {0} must contain between {1} and {2} characters.",
                ExternalErrorCode.eecChallengeResponse_Register_Fail_VAL07_P, IdExceptions.DalneNorUserParameterException);

            //'Track CCARDREGISTER: MESSAGES ------------------------------------------------------------------
            m = Messages.CodeCard_Register_Success;
            // The code-card pair is built here, between the challenge-response registration and
            // authentication blocks, each with its own Messages member and external code.
            ecCodeCard_Register_Success = new ErrorCode(m.ToString(), "Challenges-Responses successfully registered.",
                ExternalErrorCode.eecCodeCard_Register_Success, IdExceptions.DalneNorException);

            m = Messages.CodeCard_Register_Fail;
            ecCodeCard_Register_Fail = new ErrorCode(m.ToString(), "Challenges-Responses could not be registered.",
                ExternalErrorCode.eecCodeCard_Register_Fail, IdExceptions.DalneNorException);

            m = Messages.ChallengeResponse_Authenticate_NotRegistered;
            // A user with nothing registered is raised with the locked kind, not the parameter
            // kind used for wrong answers.
            ecChallengeResponse_Authenticate_NotRegistered = new ErrorCode(m.ToString(),
                "User has not registered Challenges-Response.",
                ExternalErrorCode.eecChallengeResponse_Authenticate_NotRegistered,
                IdExceptions.DalneNorUserLockedException);

            m = Messages.ChallengeResponse_Authenticate_IsLocked;
            ecChallengeResponse_Authenticate_IsLocked = new ErrorCode(m.ToString(),
                "Your Challenges-Responses are not valid. Please contact the HelpDesk.",
                ExternalErrorCode.eecChallengeResponse_Authenticate_IsLocked, IdExceptions.DalneNorUserLockedException);

            m = Messages.ChallengeResponse_Authenticate_Fail;
            ecChallengeResponse_Authenticate_Fail = new ErrorCode(m.ToString(), "Answers not correct.",
                ExternalErrorCode.eecChallengeResponse_Authenticate_Fail,
                IdExceptions.DalneNorUserParameterException);

            m = Messages.ChallengeResponse_Authenticate_GetsLocked;
            ecChallengeResponse_Authenticate_GetsLocked = new ErrorCode(m.ToString(),
                "Too many failed attempts. Your Challenges-Responses are now locked. Please contact the HelpDesk.",
                ExternalErrorCode.eecChallengeResponse_Authenticate_GetsLocked, IdExceptions.DalneNorUserLockedException);

            m = Messages.HelpDeskPin_Authenticate_HasNot;
            ecHelpDeskPin_Authenticate_HasNot = new ErrorCode(m.ToString(),
                "User has not assigned a PIN code. Contact the HelpDesk to get one.",
                ExternalErrorCode.eecHelpDeskPin_Authenticate_HasNot, IdExceptions.DalneNorUserLockedException);

            m = Messages.HelpDeskPin_Authenticate_IsLocked;
            ecHelpDeskPin_Authenticate_IsLocked = new ErrorCode(m.ToString(),
                "Your PIN code is not valid. Contact the HelpDesk to get a new one.",
                ExternalErrorCode.eecHelpDeskPin_Authenticate_IsLocked, IdExceptions.DalneNorUserLockedException);

            m = Messages.HelpDeskPin_Authenticate_IsExpired;
            ecHelpDeskPin_Authenticate_IsExpired = new ErrorCode(m.ToString(),
                "Your PIN code is expired. Contact the HelpDesk to get a new one.",
                ExternalErrorCode.eecHelpDeskPin_Authenticate_IsExpired, IdExceptions.DalneNorUserLockedException);

            m = Messages.HelpDeskPin_Authenticate_Fail;
            // The only help-desk PIN entry passed DalneNorUserException; its siblings here get
            // DalneNorUserLockedException.
            ecHelpDeskPin_Authenticate_Fail = new ErrorCode(m.ToString(), "PIN code not correct",
                ExternalErrorCode.eecHelpDeskPin_Authenticate_Fail, IdExceptions.DalneNorUserException);

            m = Messages.HelpDeskPin_Authenticate_GetsLocked;
            ecHelpDeskPin_Authenticate_GetsLocked = new ErrorCode(m.ToString(),
                "Too many failed attempts. The PIN code is not longer valid. Contact the HelpDesk to get a new one.",
                ExternalErrorCode.eecHelpDeskPin_Authenticate_GetsLocked, IdExceptions.DalneNorUserLockedException);

            m = Messages.Sms_Send_Fail;
            ecSms_Send_Fail = new ErrorCode(m.ToString(),
                "The SMS could not be sent.", ExternalErrorCode.eecSms_Send_Fail, IdExceptions.DalneNorException);

            m = Messages.SmsPin_Authenticate_IsLocked;
            ecSmsPin_Authenticate_IsLocked = new ErrorCode(m.ToString(),
                "Your SMS PIN is not valid.", ExternalErrorCode.eecSmsPin_Authenticate_IsLocked, IdExceptions.DalneNorException);

            m = Messages.SmsPin_Authenticate_IsExpired;
            ecSmsPin_Authenticate_IsExpired = new ErrorCode(m.ToString(), "Your SMS PIN is expired.",
                ExternalErrorCode.eecSmsPin_Authenticate_IsExpired, IdExceptions.DalneNorException);

            m = Messages.SmsPin_Authenticate_Fail;
            // The only SMS entry passed DalneNorNotAuthenticatedException; it sits between blocks
            // that pass DalneNorException.
            ecSmsPin_Authenticate_Fail = new ErrorCode(m.ToString(),
                "SMS PIN not correct.", ExternalErrorCode.eecSmsPin_Authenticate_Fail, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.SmsPin_Authenticate_GetsLocked;
            ecSmsPin_Authenticate_GetsLocked = new ErrorCode(m.ToString(),
                "Too many failed attempts. The SMS PIN is not longer valid.",
                ExternalErrorCode.eecSmsPin_Authenticate_GetsLocked, IdExceptions.DalneNorException);

            m = Messages.SmsPin_Authenticate_Success;
            ecSmsPin_Authenticate_Success = new ErrorCode(m.ToString(),
                "SMS PIN is correct.", ExternalErrorCode.eecSmsPin_Authenticate_Success, IdExceptions.DalneNorException);

            m = Messages.Email_Send_Fail;
            ecEmail_Send_Fail = new ErrorCode(m.ToString(),
                "The Email could not be sent.", ExternalErrorCode.eecEmail_Send_Fail, IdExceptions.DalneNorException);

            m = Messages.EmailPin_Authenticate_IsLocked;
            ecEmailPin_Authenticate_IsLocked = new ErrorCode(m.ToString(),
                "Your Email PIN is not valid.",
                ExternalErrorCode.eecEmailPin_Authenticate_IsLocked, IdExceptions.DalneNorException);

            m = Messages.EmailPin_Authenticate_IsExpired;
            ecEmailPin_Authenticate_IsExpired = new ErrorCode(m.ToString(),
                "Your Email PIN is expired.", ExternalErrorCode.eecEmailPin_Authenticate_IsExpired, IdExceptions.DalneNorException);

            m = Messages.EmailPin_Authenticate_Fail;
            ecEmailPin_Authenticate_Fail = new ErrorCode(m.ToString(),
                "Email PIN not correct.", ExternalErrorCode.eecEmailPin_Authenticate_Fail, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.EmailPin_Authenticate_GetsLocked;
            ecEmailPin_Authenticate_GetsLocked = new ErrorCode(m.ToString(),
                "Too many failed attempts. The Email PIN is not longer valid.",
                ExternalErrorCode.eecEmailPin_Authenticate_GetsLocked, IdExceptions.DalneNorException);

            m = Messages.EmailPin_Authenticate_Success;
            ecEmailPin_Authenticate_Success = new ErrorCode(m.ToString(),
                "Email PIN is correct.", ExternalErrorCode.eecEmailPin_Authenticate_Success, IdExceptions.DalneNorException);

            m = Messages.InvitationPin_Send_Fail;
            ecInvitationPin_Send_Fail = new ErrorCode(m.ToString(),
                "The Invitation PIN could not be sent.", ExternalErrorCode.eecInvitationPin_Send_Fail,
                IdExceptions.DalneNorException);

            m = Messages.InvitationPin_Authenticate_IsLocked;
            ecInvitationPin_Authenticate_IsLocked = new ErrorCode(m.ToString(),
                "Your Invitation PIN is not valid.",
                ExternalErrorCode.eecInvitationPin_Authenticate_IsLocked, IdExceptions.DalneNorException);

            m = Messages.InvitationPin_Authenticate_IsExpired;
            ecInvitationPin_Authenticate_IsExpired = new ErrorCode(m.ToString(),
                "Your Invitation PIN is expired.",
                ExternalErrorCode.eecInvitationPin_Authenticate_IsExpired, IdExceptions.DalneNorException);

            m = Messages.InvitationPin_Authenticate_Fail;
            ecInvitationPin_Authenticate_Fail = new ErrorCode(m.ToString(),
                "Invitation PIN not correct.", ExternalErrorCode.eecInvitationPin_Authenticate_Fail,
                IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.InvitationPin_Authenticate_GetsLocked;
            ecInvitationPin_Authenticate_GetsLocked = new ErrorCode(m.ToString(),
                "Too many failed attempts. The Invitation PIN is not longer valid.",
                ExternalErrorCode.eecInvitationPin_Authenticate_GetsLocked, IdExceptions.DalneNorUserLockedException);

            m = Messages.InvitationPin_Authenticate_Success;
            ecInvitationPin_Authenticate_Success = new ErrorCode(m.ToString(),
                "Invitation PIN is correct.", ExternalErrorCode.eecInvitationPin_Authenticate_Success,
                IdExceptions.DalneNorException);

            m = Messages.MitID_Register_Fail;
            ecMitID_Register_Fail = new ErrorCode(m.ToString(),
                "MitID not correct.", ExternalErrorCode.eecMitID_Register_Fail, IdExceptions.DalneNorException);

            m = Messages.MitID_Register_Success;
            ecMitID_Register_Success = new ErrorCode(m.ToString(),
                "MitID is correct.", ExternalErrorCode.eecMitID_Register_Success, IdExceptions.DalneNorException);

            m = Messages.MitID_Authenticate_Fail;
            ecMitID_Authenticate_Fail = new ErrorCode(m.ToString(),
                "MitID not correct.", ExternalErrorCode.eecMitID_Authenticate_Fail, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.MitID_Authenticate_Fail_AnotherIdentifierRegistered;
            ecMitID_Authenticate_Fail_AnotherIdentifierRegistered = new ErrorCode(m.ToString(),
                "MitID not correct. The user enrolled with another MitID Pid.",
                ExternalErrorCode.eecMitID_Authenticate_Fail_AnotherIdentifierRegistered, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.MitID_Authenticate_Fail_NoIdentifierRegistered;
            ecMitID_Authenticate_Fail_NoIdentifierRegistered = new ErrorCode(m.ToString(),
                "MitID not correct. The user has not enrolled with a MitID Pid.",
                ExternalErrorCode.eecMitID_Authenticate_Fail_NoIdentifierRegistered, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.MitID_Authenticate_Success;
            ecMitID_Authenticate_Success = new ErrorCode(m.ToString(),
                "MitID is correct.", ExternalErrorCode.eecMitID_Authenticate_Success, IdExceptions.DalneNorException);

            m = Messages.SAML_Register_Fail;
            ecSAML_Register_Fail = new ErrorCode(m.ToString(),
                "SAML not correct.", ExternalErrorCode.eecSAML_Register_Fail, IdExceptions.DalneNorException);

            m = Messages.SAML_Register_Success;
            ecSAML_Register_Success = new ErrorCode(m.ToString(),
                "SAML is correct.", ExternalErrorCode.eecSAML_Register_Success, IdExceptions.DalneNorException);

            m = Messages.SAML_Authenticate_Fail;
            ecSAML_Authenticate_Fail = new ErrorCode(m.ToString(),
                "SAML not correct.", ExternalErrorCode.eecSAML_Authenticate_Fail, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.SAML_Authenticate_Fail_AnotherIdentifierRegistered1;
            ecSAML_Authenticate_Fail_AnotherIdentifierRegistered1 = new ErrorCode(m.ToString(),
                "SAML not correct. The user has another SAML Identifier registered.",
                ExternalErrorCode.eecSAML_Authenticate_Fail_AnotherIdentifierRegistered1, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.SAML_Authenticate_Fail_AnotherIdentifierRegistered2;
            ecSAML_Authenticate_Fail_AnotherIdentifierRegistered2 = new ErrorCode(m.ToString(),
                "SAML not correct. The user enrolled with another SAML Identifier.",
                ExternalErrorCode.eecSAML_Authenticate_Fail_AnotherIdentifierRegistered2, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.SAML_Authenticate_Fail_NoIdentifierRegistered;
            ecSAML_Authenticate_Fail_NoIdentifierRegistered = new ErrorCode(m.ToString(),
                "SAML not correct. The user has not enrolled with a SAML Pid.",
                ExternalErrorCode.eecSAML_Authenticate_Fail_NoIdentifierRegistered, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.SAML_Authenticate_Success;
            ecSAML_Authenticate_Success = new ErrorCode(m.ToString(),
                "SAML is correct.", ExternalErrorCode.eecSAML_Authenticate_Success, IdExceptions.DalneNorException);

            m = Messages.TOTPAuthenticator_Register_Success;
            ecTOTPAuthenticator_Register_Success = new ErrorCode(m.ToString(),
                "TOTP Authenticator successfully registered.",
                ExternalErrorCode.eecTOTPAuthenticator_Register_Success, IdExceptions.DalneNorException);

            m = Messages.TOTPAuthenticator_Register_Fail;
            ecTOTPAuthenticator_Register_Fail = new ErrorCode(m.ToString(),
                "TOTP Authenticator could not be registered.", ExternalErrorCode.eecTOTPAuthenticator_Register_Fail, IdExceptions.DalneNorException);

            m = Messages.TOTPAuthenticator_Register_Fail_WrongCode;
            ecTOTPAuthenticator_Register_Fail_WrongCode = new ErrorCode(m.ToString(),
                "TOTPAuthenticator not correct. The user provided a wrong code.",
                ExternalErrorCode.eecTOTPAuthenticator_Register_Fail_WrongCode, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.TOTPAuthenticator_Authenticate_Fail;
            ecTOTPAuthenticator_Authenticate_Fail = new ErrorCode(m.ToString(),
                "TOTPAuthenticator not correct.", ExternalErrorCode.eecTOTPAuthenticator_Authenticate_Fail, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.TOTPAuthenticator_Authenticate_Fail_WrongCode;
            ecTOTPAuthenticator_Authenticate_Fail_WrongCode = new ErrorCode(m.ToString(),
                "TOTPAuthenticator not correct. The user provided a wrong code.",
                ExternalErrorCode.eecTOTPAuthenticator_Authenticate_Fail_WrongCode, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.TOTPAuthenticator_Authenticate_Fail_NoTOTPAuthenticatorSecretRegistered;
            ecTOTPAuthenticator_Authenticate_Fail_NoTOTPAuthenticatorSecretRegistered = new ErrorCode(m.ToString(),
                "TOTPAuthenticator not correct. The user has not enrolled a TOTP Authenticator.",
                ExternalErrorCode.eecTOTPAuthenticator_Authenticate_Fail_NoTOTPAuthenticatorSecret, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.TOTPAuthenticator_Authenticate_Success;
            ecTOTPAuthenticator_Authenticate_Success = new ErrorCode(m.ToString(),
                "TOTPAuthenticator is correct.", ExternalErrorCode.eecTOTPAuthenticator_Authenticate_Success, IdExceptions.DalneNorException);

            m = Messages.OktaCloud_AuthenticateProgress_Fail;
            ecOktaCloud_AuthenticateProgress_Fail = new ErrorCode(m.ToString(),
                "Okta Cloud progress auditing failed.", ExternalErrorCode.eecOktaCloud_AuthenticateProgress_Fail, IdExceptions.DalneNorException);

            m = Messages.OktaCloud_AuthenticateProgress_Success;
            ecOktaCloud_AuthenticateProgress_Success = new ErrorCode(m.ToString(),
                "Okta Cloud progress auditing succeeded.",
                ExternalErrorCode.eecOktaCloud_AuthenticateProgress_Success, IdExceptions.DalneNorException);

            m = Messages.OktaCloud_Authenticate_Fail;
            ecOktaCloud_Authenticate_Fail = new ErrorCode(m.ToString(),
                "Okta Cloud not valid.", ExternalErrorCode.eecOktaCloud_Authenticate_Fail, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.OktaCloud_Authenticate_Fail_Waiting;
            // Built as a failure with its own external code, so a pending result stays separate
            // from rejection and timeout.
            ecOktaCloud_Authenticate_Fail_Waiting = new ErrorCode(m.ToString(),
                "Okta authentication is waiting for completion.",
                ExternalErrorCode.eecOktaCloud_Authenticate_Fail_Waiting, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.OktaCloud_Authenticate_Fail_Rejected;
            ecOktaCloud_Authenticate_Fail_Rejected = new ErrorCode(m.ToString(),
                "Okta authentication failed because of rejection.",
                ExternalErrorCode.eecOktaCloud_Authenticate_Fail_Rejected, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.OktaCloud_Authenticate_Fail_WrongCode;
            ecOktaCloud_Authenticate_Fail_WrongCode = new ErrorCode(m.ToString(),
                "Okta authentication failed because of wrong cerification code.",
                ExternalErrorCode.eecOktaCloud_Authenticate_Fail_WrongCode, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.OktaCloud_Authenticate_Fail_Timeout;
            ecOktaCloud_Authenticate_Fail_Timeout = new ErrorCode(m.ToString(),
                "Okta authentication failed because of timeout.",
                ExternalErrorCode.eecOktaCloud_Authenticate_Fail_Timeout, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.OktaCloud_Authenticate_Success;
            ecOktaCloud_Authenticate_Success = new ErrorCode(m.ToString(),
                "Okta Cloud is valid.", ExternalErrorCode.eecOktaCloud_Authenticate_Success, IdExceptions.DalneNorException);

            m = Messages.SmartCard_AuthenticateProgress_Fail;
            ecSmartCard_AuthenticateProgress_Fail = new ErrorCode(m.ToString(),
                "SmartCard progress auditing failed.", ExternalErrorCode.eecSmartCard_AuthenticateProgress_Fail, IdExceptions.DalneNorException);

            m = Messages.SmartCard_AuthenticateProgress_Success;
            ecSmartCard_AuthenticateProgress_Success = new ErrorCode(m.ToString(),
                "SmartCard progress auditing succeeded.",
                ExternalErrorCode.eecSmartCard_AuthenticateProgress_Success, IdExceptions.DalneNorException);

            m = Messages.SmartCard_Authenticate_Fail;
            ecSmartCard_Authenticate_Fail = new ErrorCode(m.ToString(),
                "SmartCard not valid.", ExternalErrorCode.eecSmartCard_Authenticate_Fail, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.SmartCard_Authenticate_Fail_WrongCertificate;
            ecSmartCard_Authenticate_Fail_WrongCertificate = new ErrorCode(m.ToString(),
                "SmartCard not valid - Wrong Certificate.",
                ExternalErrorCode.eecSmartCard_Authenticate_Fail_WrongCertificate, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.SmartCard_Authenticate_Fail_ExpiredCertificate;
            ecSmartCard_Authenticate_Fail_ExpiredCertificate = new ErrorCode(m.ToString(),
                "SmartCard not valid - Certificate is expired.",
                ExternalErrorCode.eecSmartCard_Authenticate_Fail_InvalidCertificate, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.SmartCard_Authenticate_Fail_InvalidCertificate;
            ecSmartCard_Authenticate_Fail_InvalidCertificate = new ErrorCode(m.ToString(),
                "SmartCard not valid - Certificate is invalid.",
                ExternalErrorCode.eecSmartCard_Authenticate_Fail_InvalidCertificate, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.SmartCard_Authenticate_Success;
            ecSmartCard_Authenticate_Success = new ErrorCode(m.ToString(),
                "SmartCard is valid.", ExternalErrorCode.eecSmartCard_Authenticate_Success, IdExceptions.DalneNorException);

            m = Messages.IdentityVerification_AuthenticateProgress_Fail;
            ecIdentityVerification_AuthenticateProgress_Fail = new ErrorCode(m.ToString(),
                "IdentityVerification progress retrieval failed.",
                ExternalErrorCode.eecIdentityVerification_AuthenticateProgress_Fail, IdExceptions.DalneNorException);

            m = Messages.IdentityVerification_AuthenticateProgress_Reject;
            ecIdentityVerification_AuthenticateProgress_Reject = new ErrorCode(m.ToString(),
                "IdentityVerification rejected.",
                ExternalErrorCode.eecIdentityVerification_AuthenticateProgress_Reject, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.IdentityVerification_AuthenticateProgress_Cancel;
            ecIdentityVerification_AuthenticateProgress_Cancel = new ErrorCode(m.ToString(),
                "IdentityVerification canceled.",
                ExternalErrorCode.eecIdentityVerification_AuthenticateProgress_Cancel, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.IdentityVerification_AuthenticateProgress_CancelComeBack;
            ecIdentityVerification_AuthenticateProgress_CancelComeBack = new ErrorCode(m.ToString(),
                "IdentityVerification canceled.",
                ExternalErrorCode.eecIdentityVerification_AuthenticateProgress_CancelComeBack, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.IdentityVerification_AuthenticateProgress_Disconnect;
            ecIdentityVerification_AuthenticateProgress_Disconnect = new ErrorCode(m.ToString(),
                "IdentityVerification disconnected.",
                ExternalErrorCode.eecIdentityVerification_AuthenticateProgress_Disconnect, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.IdentityVerification_AuthenticateProgress_Success;
            ecIdentityVerification_AuthenticateProgress_Success = new ErrorCode(m.ToString(),
                "IdentityVerification progress retrieval success.",
                ExternalErrorCode.eecIdentityVerification_AuthenticateProgress_Success, IdExceptions.DalneNorException);

            m = Messages.IdentityVerification_Authenticate_Fail;
            ecIdentityVerification_Authenticate_Fail = new ErrorCode(m.ToString(),
                "IdentityVerification not valid.", ExternalErrorCode.eecIdentityVerification_Authenticate_Fail, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.IdentityVerification_Authenticate_Reject;
            ecIdentityVerification_Authenticate_Reject = new ErrorCode(m.ToString(),
                "IdentityVerification rejected.", ExternalErrorCode.eecIdentityVerification_Authenticate_Reject, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.IdentityVerification_Authenticate_Cancel;
            ecIdentityVerification_Authenticate_Cancel = new ErrorCode(m.ToString(),
                "IdentityVerification canceled.", ExternalErrorCode.eecIdentityVerification_Authenticate_Cancel, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.IdentityVerification_Authenticate_CancelComeBack;
            ecIdentityVerification_Authenticate_CancelComeBack = new ErrorCode(m.ToString(),
                "IdentityVerification canceled.",
                ExternalErrorCode.eecIdentityVerification_Authenticate_CancelComeBack, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.IdentityVerification_Authenticate_Disconnect;
            ecIdentityVerification_Authenticate_Disconnect = new ErrorCode(m.ToString(),
                "IdentityVerification disconnected.", ExternalErrorCode.eecIdentityVerification_Authenticate_Disconnect, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.IdentityVerification_Authenticate_Consumed;
            ecIdentityVerification_Authenticate_Consumed = new ErrorCode(m.ToString(),
                "IdentityVerification consumed.",
                ExternalErrorCode.eecIdentityVerification_Authenticate_Consumed, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.IdentityVerification_Authenticate_Success;
            ecIdentityVerification_Authenticate_Success = new ErrorCode(m.ToString(),
                "IdentityVerification is valid.", ExternalErrorCode.eecIdentityVerification_Authenticate_Success, IdExceptions.DalneNorException);

            m = Messages.IdentityVerification_Progress_Fail;
            ecIdentityVerification_Progress_Fail = new ErrorCode(m.ToString(),
                "IdentityVerification not successfully progressed.",
                ExternalErrorCode.eecIdentityVerification_Progress_Fail, IdExceptions.DalneNorException);

            m = Messages.IdentityVerification_Progress_Success;
            ecIdentityVerification_Progress_Success = new ErrorCode(m.ToString(),
                "IdentityVerification successfully progressed.",
                ExternalErrorCode.eecIdentityVerification_Progress_Success, IdExceptions.DalneNorException);

            m = Messages.IdentityVerification_Confirm_Fail;
            ecIdentityVerification_Confirm_Fail = new ErrorCode(m.ToString(),
                "IdentityVerification not successfully confirmed.",
                ExternalErrorCode.eecIdentityVerification_Confirm_Fail, IdExceptions.DalneNorException);

            m = Messages.IdentityVerification_Confirm_Success;
            ecIdentityVerification_Confirm_Success = new ErrorCode(m.ToString(),
                "IdentityVerification successfully confirmed.",
                ExternalErrorCode.eecIdentityVerification_Confirm_Success, IdExceptions.DalneNorException);

            m = Messages.IdentityVerification_Reassign_Fail;
            ecIdentityVerification_Reassign_Fail = new ErrorCode(m.ToString(),
                "IdentityVerification not successfully reassigned.",
                ExternalErrorCode.eecIdentityVerification_Reassign_Fail, IdExceptions.DalneNorException);

            m = Messages.IdentityVerification_Reassign_Success;
            ecIdentityVerification_Reassign_Success = new ErrorCode(m.ToString(),
                "IdentityVerification successfully reassigned.",
                ExternalErrorCode.eecIdentityVerification_Reassign_Success, IdExceptions.DalneNorException);

            m = Messages.IdentityVerification_Decline_Fail;
            ecIdentityVerification_Decline_Fail = new ErrorCode(m.ToString(),
                "IdentityVerification not successfully declined.",
                ExternalErrorCode.eecIdentityVerification_Decline_Fail, IdExceptions.DalneNorException);

            m = Messages.IdentityVerification_Decline_Success;
            ecIdentityVerification_Decline_Success = new ErrorCode(m.ToString(),
                "IdentityVerification successfully declined.",
                ExternalErrorCode.eecIdentityVerification_Decline_Success, IdExceptions.DalneNorException);

            m = Messages.DuoSecurity_APICall_Fail_ConnectionProblem;
            ecDuoSecurity_APICall_Fail_ConnectionProblem = new ErrorCode(m.ToString(),
                "Failed to connect to the Duo Security Service.",
                ExternalErrorCode.eecDuoSecurity_APICall_Fail_ConnectionProblem, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.DuoSecurity_APICall_Fail_InvalidConfig;
            ecDuoSecurity_APICall_Fail_InvalidConfig = new ErrorCode(m.ToString(),
                "The configuration data for the Duo Security Service is invalid. ",
                ExternalErrorCode.eecDuoSecurity_APICall_Fail_InvalidConfig, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.DuoSecurity_Authenticate_Fail;
            ecDuoSecurity_Authenticate_Fail = new ErrorCode(m.ToString(),
                "Duo Security authentication failed",
                ExternalErrorCode.eecDuoSecurity_Authenticate_Fail, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.DuoSecurity_Authenticate_Fail_AccountNotEnrolled;
            ecDuoSecurity_Authenticate_Fail_AccountNotEnrolled = new ErrorCode(m.ToString(),
                "Duo Security authentication failed as the user wasn't enrolled into the Duo Security Service",
                ExternalErrorCode.eecDuoSecurity_Authenticate_Fail_AccountNotEnrolled, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.DuoSecurity_Authenticate_Success;
            ecDuoSecurity_Authenticate_Success = new ErrorCode(m.ToString(),
                "Duo Security authentication succeeded.", ExternalErrorCode.eecDuoSecurity_Authenticate_Success, IdExceptions.DalneNorException);

            m = Messages.DuoSecurityAPI_AuthenticateProgress_Fail;
            ecDuoSecurityAPI_AuthenticateProgress_Fail = new ErrorCode(m.ToString(),
                "Duo Security API progress auditing failed.",
                ExternalErrorCode.eecDuoSecurityAPI_AuthenticateProgress_Fail, IdExceptions.DalneNorException);

            m = Messages.DuoSecurityAPI_AuthenticateProgress_Success;
            ecDuoSecurityAPI_AuthenticateProgress_Success = new ErrorCode(m.ToString(),
                "Duo Security API progress auditing succeeded.",
                ExternalErrorCode.eecDuoSecurityAPI_AuthenticateProgress_Success, IdExceptions.DalneNorException);

            m = Messages.DuoSecurityAPI_Authenticate_Fail;
            ecDuoSecurityAPI_Authenticate_Fail = new ErrorCode(m.ToString(),
                "Duo Security API not valid.", ExternalErrorCode.eecDuoSecurityAPI_Authenticate_Fail, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.DuoSecurityAPI_Authenticate_Fail_Waiting;
            ecDuoSecurityAPI_Authenticate_Fail_Waiting = new ErrorCode(m.ToString(),
                "Duo Security API authentication is waiting for completion.",
                ExternalErrorCode.eecDuoSecurityAPI_Authenticate_Fail_Waiting, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.DuoSecurityAPI_Authenticate_Fail_Rejected;
            ecDuoSecurityAPI_Authenticate_Fail_Rejected = new ErrorCode(m.ToString(),
                "Duo Security API authentication failed because of rejection.",
                ExternalErrorCode.eecDuoSecurityAPI_Authenticate_Fail_Rejected, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.DuoSecurityAPI_Authenticate_Fail_WrongCode;
            ecDuoSecurityAPI_Authenticate_Fail_WrongCode = new ErrorCode(m.ToString(),
                "Duo Security API authentication failed because of wrong cerification code.",
                ExternalErrorCode.eecDuoSecurityAPI_Authenticate_Fail_WrongCode, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.DuoSecurityAPI_Authenticate_Fail_Timeout;
            ecDuoSecurityAPI_Authenticate_Fail_Timeout = new ErrorCode(m.ToString(),
                "Duo Security API authentication failed because of timeout.",
                ExternalErrorCode.eecDuoSecurityAPI_Authenticate_Fail_Timeout, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.DuoSecurityAPI_Authenticate_Success;
            ecDuoSecurityAPI_Authenticate_Success = new ErrorCode(m.ToString(),
                "Duo Security API is valid.", ExternalErrorCode.eecDuoSecurityAPI_Authenticate_Success, IdExceptions.DalneNorException);

            m = Messages.GemaltoSafeNet_Authenticate_Fail;
            ecGemaltoSafeNet_Authenticate_Fail = new ErrorCode(m.ToString(),
                "GemaltoSafeNet not valid.", ExternalErrorCode.eecGemaltoSafeNet_Authenticate_Fail, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.GemaltoSafeNet_Authenticate_Success;
            ecGemaltoSafeNet_Authenticate_Success = new ErrorCode(m.ToString(),
                "GemaltoSafeNet is valid.", ExternalErrorCode.eecGemaltoSafeNet_Authenticate_Success, IdExceptions.DalneNorException);

            m = Messages.GenericRadius_Authenticate_Fail;
            ecGenericRadius_Authenticate_Fail = new ErrorCode(m.ToString(),
                "GenericRadius not valid.", ExternalErrorCode.eecGenericRadius_Authenticate_Fail, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.GenericRadius_Authenticate_Success;
            ecGenericRadius_Authenticate_Success = new ErrorCode(m.ToString(),
                "GenericRadius is valid.", ExternalErrorCode.eecGenericRadius_Authenticate_Success, IdExceptions.DalneNorException);

            m = Messages.RSASecurID_Authenticate_Fail;
            ecRSASecurID_Authenticate_Fail = new ErrorCode(m.ToString(),
                "RSASecurID not valid.", ExternalErrorCode.eecRSASecurID_Authenticate_Fail, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.RSASecurID_Authenticate_Fail_RepeatedPasscode;
            ecRSASecurID_Authenticate_Fail_RepeatedPasscode = new ErrorCode(m.ToString(),
                "RSASecurID tokencode repeated.", ExternalErrorCode.eecRSASecurID_Authenticate_Fail_RepeatedPasscode, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.RSASecurID_Authenticate_Fail_RepeatedPasscode_During_Next_Token_Challenge;
            ecRSASecurID_Authenticate_Fail_RepeatedPasscode_During_Next_Token_Challenge = new ErrorCode(m.ToString(),
                "RSASecurID tokencode repeated during a next token challenge.",
                ExternalErrorCode.eecRSASecurID_Authenticate_Fail_RepeatedPasscode_During_Next_Token_Challenge, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.RSASecurID_Authenticate_Success_With_Next_Token_Challenge;
            // Passes the not-authenticated kind even though the name and description report a
            // valid token with a further challenge.
            ecRSASecurID_Authenticate_Success_With_Next_Token_Challenge = new ErrorCode(m.ToString(),
                "RSASecurID is valid but a next token challenge is requested.",
                ExternalErrorCode.eecRSASecurID_Authenticate_Success_With_Next_Token_Challenge, IdExceptions.DalneNorNotAuthenticatedException);

            m = Messages.RSASecurID_Authenticate_Success;
            ecRSASecurID_Authenticate_Success = new ErrorCode(m.ToString(),
                "RSASecurID is valid.", ExternalErrorCode.eecRSASecurID_Authenticate_Success, IdExceptions.DalneNorException);

            m = Messages.Error_FailedToSendSms;
            ecError_FailedToSendSms = new ErrorCode(m.ToString(),
                "Failed to send SMS", ExternalErrorCode.eecError_FailedToSendSms, IdExceptions.DalneNorUserException);

            m = Messages.Error_FailedToPrepareSms;
            ecError_FailedToPrepareSms = new ErrorCode(m.ToString(),
                "Failed to prepare SMS", ExternalErrorCode.eecError_FailedToPrepareSms, IdExceptions.DalneNorUserException);

            m = Messages.AccessCard_ResetPassword_Failed_300;
            // Both entries here pass DalneNorException with their own external codes; their codes
            // come from Messages members like the blocks above.
            ecAccessCard_ResetPassword_Failed_300 = new ErrorCode(m.ToString(),
                "Message_AccessCard_ResetPassword_Failed_300.",
                ExternalErrorCode.eecAccessCard_ResetPassword_Failed_300, IdExceptions.DalneNorException);

            m = Messages.AccessCard_ResetPassword_Failed_202;
            ecAccessCard_ResetPassword_Failed_202 = new ErrorCode(m.ToString(),
                "Message_AccessCard_ResetPassword_Failed_202.",
                ExternalErrorCode.eecAccessCard_ResetPassword_Failed_202, IdExceptions.DalneNorException);

            // These blocks have no m line because no Messages member is involved. The Code and
            // Description come from each external code, and the kind is fixed by the constructor.
            ecKmdCics_AuthenticationFailed = new ErrorCode(ExternalErrorCode.eecKmdCics_AuthenticationFailed);
            ecKmdCics_ChangePassword_Failed = new ErrorCode(ExternalErrorCode.eecKmdCics_ChangePassword_Failed);
            ecKmdCics_ChangePassword_Success = new ErrorCode(ExternalErrorCode.eecKmdCics_ChangePassword_Success);
            ecKmdCics_CheckConnection_Failed = new ErrorCode(ExternalErrorCode.eecKmdCics_CheckConnection_Failed);
            ecKmdCics_CheckConnection_Success = new ErrorCode(ExternalErrorCode.eecKmdCics_CheckConnection_Success);
            ecKmdCics_CheckPassword_Failed = new ErrorCode(ExternalErrorCode.eecKmdCics_CheckPassword_Failed);
            ecKmdCics_CheckPassword_Success = new ErrorCode(ExternalErrorCode.eecKmdCics_CheckPassword_Success);
            ecKmdCics_DiscoverAccounts_Failed = new ErrorCode(ExternalErrorCode.eecKmdCics_DiscoverAccounts_Failed);
            ecKmdCics_DiscoverAccounts_Success = new ErrorCode(ExternalErrorCode.eecKmdCics_DiscoverAccounts_Success);
            ecKmdCics_LookupAccount_Failed = new ErrorCode(ExternalErrorCode.eecKmdCics_LookupAccount_Failed);
            ecKmdCics_LookupAccount_Success = new ErrorCode(ExternalErrorCode.eecKmdCics_LookupAccount_Success);
            ecKmdCics_ResetPassword_Fail1 = new ErrorCode(ExternalErrorCode.eecKmdCics_ResetPassword_Fail1);
            ecKmdCics_ResetPassword_Fail2 = new ErrorCode(ExternalErrorCode.eecKmdCics_ResetPassword_Fail2);
            ecKmdCics_ResetPassword_Fail3 = new ErrorCode(ExternalErrorCode.eecKmdCics_ResetPassword_Fail3);
            ecKmdCics_ResetPassword_Failed = new ErrorCode(ExternalErrorCode.eecKmdCics_ResetPassword_Failed);
            ecKmdCics_ResetPassword_Success = new ErrorCode(ExternalErrorCode.eecKmdCics_ResetPassword_Success);
            ecKmdCics_UnlockAccount_Failed = new ErrorCode(ExternalErrorCode.eecKmdCics_UnlockAccount_Failed);
            ecKmdCics_UnlockAccount_Success = new ErrorCode(ExternalErrorCode.eecKmdCics_UnlockAccount_Success);
            ecKmdCics_WrongOldPassword = new ErrorCode(ExternalErrorCode.eecKmdCics_WrongOldPassword);

            // Built exactly like the block above, with the matching external codes, so the two
            // lists must be kept in step when an entry is added.
            ecKmdOpus_AuthenticationFailed = new ErrorCode(ExternalErrorCode.eecKmdOpus_AuthenticationFailed);
            ecKmdOpus_ChangePassword_Failed = new ErrorCode(ExternalErrorCode.eecKmdOpus_ChangePassword_Failed);
            ecKmdOpus_ChangePassword_Success = new ErrorCode(ExternalErrorCode.eecKmdOpus_ChangePassword_Success);
            ecKmdOpus_CheckConnection_Failed = new ErrorCode(ExternalErrorCode.eecKmdOpus_CheckConnection_Failed);
            ecKmdOpus_CheckConnection_Success = new ErrorCode(ExternalErrorCode.eecKmdOpus_CheckConnection_Success);
            ecKmdOpus_CheckPassword_Failed = new ErrorCode(ExternalErrorCode.eecKmdOpus_CheckPassword_Failed);
            ecKmdOpus_CheckPassword_Success = new ErrorCode(ExternalErrorCode.eecKmdOpus_CheckPassword_Success);
            ecKmdOpus_DiscoverAccounts_Failed = new ErrorCode(ExternalErrorCode.eecKmdOpus_DiscoverAccounts_Failed);
            ecKmdOpus_DiscoverAccounts_Success = new ErrorCode(ExternalErrorCode.eecKmdOpus_DiscoverAccounts_Success);
            ecKmdOpus_LookupAccount_Failed = new ErrorCode(ExternalErrorCode.eecKmdOpus_LookupAccount_Failed);
            ecKmdOpus_LookupAccount_Success = new ErrorCode(ExternalErrorCode.eecKmdOpus_LookupAccount_Success);
            ecKmdOpus_ResetPassword_Fail1 = new ErrorCode(ExternalErrorCode.eecKmdOpus_ResetPassword_Fail1);
            ecKmdOpus_ResetPassword_Fail2 = new ErrorCode(ExternalErrorCode.eecKmdOpus_ResetPassword_Fail2);
            ecKmdOpus_ResetPassword_Fail3 = new ErrorCode(ExternalErrorCode.eecKmdOpus_ResetPassword_Fail3);
            ecKmdOpus_ResetPassword_Failed = new ErrorCode(ExternalErrorCode.eecKmdOpus_ResetPassword_Failed);
            ecKmdOpus_ResetPassword_Success = new ErrorCode(ExternalErrorCode.eecKmdOpus_ResetPassword_Success);
            ecKmdOpus_UnlockAccount_Failed = new ErrorCode(ExternalErrorCode.eecKmdOpus_UnlockAccount_Failed);
            ecKmdOpus_UnlockAccount_Success = new ErrorCode(ExternalErrorCode.eecKmdOpus_UnlockAccount_Success);
            ecKmdOpus_WrongOldPassword = new ErrorCode(ExternalErrorCode.eecKmdOpus_WrongOldPassword);

            m = Messages.BitLocker_IdentifyRecoveryKeyId_Success;
            // Named-message construction resumes here, using the m pattern and the four-argument
            // constructor with DalneNorException.
            ecBitLocker_IdentifyRecoveryKeyId_Success = new ErrorCode(m.ToString(),
                "The BitLocker Recovery Key is identified",
                ExternalErrorCode.eecBitLocker_IdentifyRecoveryKeyId_Success, IdExceptions.DalneNorException);

            m = Messages.BitLocker_IdentifyRecoveryKeyId_Fail;
            ecBitLocker_IdentifyRecoveryKeyId_Fail = new ErrorCode(m.ToString(),
                "The BitLocker Recovery Key is not identified", ExternalErrorCode.eecBitLocker_IdentifyRecoveryKeyId_Fail, IdExceptions.DalneNorException);

            m = Messages.BitLocker_GetRecoveryKey_Success;
            ecBitLocker_GetRecoveryKey_Success = new ErrorCode(m.ToString(),
                "The BitLocker Recovery Key is retrieved",
                ExternalErrorCode.eecBitLocker_GetRecoveryKey_Success, IdExceptions.DalneNorException);

            m = Messages.BitLocker_GetRecoveryKey_Fail;
            ecBitLocker_GetRecoveryKey_Fail = new ErrorCode(m.ToString(),
                "The BitLocker Recovery Key is not retrieved", ExternalErrorCode.eecBitLocker_GetRecoveryKey_Fail, IdExceptions.DalneNorException);

            m = Messages.Pgp_ResetPassword_Success;
            // Every reset outcome in this block is passed DalneNorException, so the exception kind
            // never tells success from failure; only the external code does.
            ecPgp_ResetPassword_Success = new ErrorCode(m.ToString(),
                "Message_Pgp_ResetPassword_Success.", ExternalErrorCode.eecPgp_ResetPassword_Success, IdExceptions.DalneNorException);

            m = Messages.Pgp_ResetPassword_UserNotFound;
            ecPgp_ResetPassword_UserNotFound = new ErrorCode(m.ToString(),
                "Message_Pgp_ResetPassword_UserNotFound.", ExternalErrorCode.eecPgp_ResetPassword_UserNotFound, IdExceptions.DalneNorException);

            m = Messages.Pgp_ResetPassword_NoUserDevice;
            ecPgp_ResetPassword_NoUserDevice = new ErrorCode(m.ToString(),
                "Message_Pgp_ResetPassword_NoUserDevice.", ExternalErrorCode.eecPgp_ResetPassword_NoUserDevice, IdExceptions.DalneNorException);

            m = Messages.Pgp_ResetPassword_NoToken;
            ecPgp_ResetPassword_NoToken = new ErrorCode(m.ToString(),
                "Message_Pgp_ResetPassword_NoToken.", ExternalErrorCode.eecPgp_ResetPassword_NoToken, IdExceptions.DalneNorException);

            m = Messages.Pgp_ResetPassword_PgpServerUnavailable;
            ecPgp_ResetPassword_PgpServerUnavailable = new ErrorCode(m.ToString(),
                "Message_Pgp_ResetPassword_PgpServerUnavailable.",
                ExternalErrorCode.eecPgp_ResetPassword_PgpServerUnavailable, IdExceptions.DalneNorException);

            //CheckPoint START -----------------------------------------------------------------------

            m = Messages.CheckPoint_ChangePassword_Success;
            ecCheckPoint_ChangePassword_Success = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Success",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Success, IdExceptions.DalneNorException);

            m = Messages.CheckPoint_ChangePassword_Fail;
            // All blocks in this section pass DalneNorException. A new CheckPoint outcome needs a
            // Messages member, an external code and a field declaration added together.
            ecCheckPoint_ChangePassword_Fail = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Fail",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Fail, IdExceptions.DalneNorException);

            m = Messages.CheckPoint_ChangePassword_Fail_101_InvalidType;
            // Assigns the field declared without the ec prefix, so any reference must use that
            // exact name.
            CheckPoint_ChangePassword_Fail_101_InvalidType = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Fail_101_InvalidType",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Fail_101_InvalidType, IdExceptions.DalneNorException);

            m = Messages.CheckPoint_ChangePassword_Fail_102_InvalidXML;
            ecCheckPoint_ChangePassword_Fail_102_InvalidXML = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Fail_102_InvalidXML",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Fail_102_InvalidXML, IdExceptions.DalneNorException);

            m = Messages.CheckPoint_ChangePassword_Fail_103_InvalidXMLRoot;
            ecCheckPoint_ChangePassword_Fail_103_InvalidXMLRoot = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Fail_103_InvalidXMLRoot",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Fail_103_InvalidXMLRoot, IdExceptions.DalneNorException);

            m = Messages.CheckPoint_ChangePassword_Fail_104_FailedInternalID;
            ecCheckPoint_ChangePassword_Fail_104_FailedInternalID = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Fail_104_FailedInternalID",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Fail_104_FailedInternalID, IdExceptions.DalneNorException);

            m = Messages.CheckPoint_ChangePassword_Fail_105_FailedAuthLevel;
            ecCheckPoint_ChangePassword_Fail_105_FailedAuthLevel = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Fail_105_FailedAuthLevel",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Fail_105_FailedAuthLevel, IdExceptions.DalneNorException);

            m = Messages.CheckPoint_ChangePassword_Fail_106_WrongAccountType;
            ecCheckPoint_ChangePassword_Fail_106_WrongAccountType = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Fail_106_WrongAccountType",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Fail_106_WrongAccountType, IdExceptions.DalneNorException);

            m = Messages.CheckPoint_ChangePassword_Fail_107_FailedAuthData;
            ecCheckPoint_ChangePassword_Fail_107_FailedAuthData = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Fail_107_FailedAuthData",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Fail_107_FailedAuthData, IdExceptions.DalneNorException);

            m = Messages.CheckPoint_ChangePassword_Fail_108_FailedAuth;
            ecCheckPoint_ChangePassword_Fail_108_FailedAuth = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Fail_108_FailedAuth",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Fail_108_FailedAuth, IdExceptions.DalneNorException);

            m = Messages.CheckPoint_ChangePassword_Fail_109_WrongPassword;
            ecCheckPoint_ChangePassword_Fail_109_WrongPassword = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Fail_109_WrongPassword",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Fail_109_WrongPassword, IdExceptions.DalneNorException);

            m = Messages.CheckPoint_ChangePassword_Fail_110_MissingModuleTag;
            ecCheckPoint_ChangePassword_Fail_110_MissingModuleTag = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Fail_110_MissingModuleTag",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Fail_110_MissingModuleTag, IdExceptions.DalneNorException);

            m = Messages.CheckPoint_ChangePassword_Fail_111_InvalidModuleTag;
            ecCheckPoint_ChangePassword_Fail_111_InvalidModuleTag = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Fail_111_InvalidModuleTag",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Fail_111_InvalidModuleTag, IdExceptions.DalneNorException);

            m = Messages.CheckPoint_ChangePassword_Fail_301_FailedInputData;
            ecCheckPoint_ChangePassword_Fail_301_FailedInputData = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Fail_301_FailedInputData",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Fail_301_FailedInputData, IdExceptions.DalneNorException);

            m = Messages.CheckPoint_ChangePassword_Fail_302_InvalidConfigData;
            ecCheckPoint_ChangePassword_Fail_302_InvalidConfigData = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Fail_302_InvalidConfigData",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Fail_302_InvalidConfigData, IdExceptions.DalneNorException);

            m = Messages.CheckPoint_ChangePassword_Fail_303_InvalidXMLSyntax;
            ecCheckPoint_ChangePassword_Fail_303_InvalidXMLSyntax = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Fail_303_InvalidXMLSyntax",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Fail_303_InvalidXMLSyntax, IdExceptions.DalneNorException);

            m = Messages.CheckPoint_ChangePassword_Fail_304_FailedRootElement;
            ecCheckPoint_ChangePassword_Fail_304_FailedRootElement = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Fail_304_FailedRootElement",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Fail_304_FailedRootElement, IdExceptions.DalneNorException);

            m = Messages.CheckPoint_ChangePassword_Fail_305_FailedProxyElement;
            ecCheckPoint_ChangePassword_Fail_305_FailedProxyElement = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Fail_305_FailedProxyElement",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Fail_305_FailedProxyElement, IdExceptions.DalneNorException);

            m = Messages.CheckPoint_ChangePassword_Fail_306_FailedProxyAccountData;
            ecCheckPoint_ChangePassword_Fail_306_FailedProxyAccountData = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Fail_306_FailedProxyAccountData",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Fail_306_FailedProxyAccountData, IdExceptions.DalneNorException);

            m = Messages.CheckPoint_ChangePassword_Fail_307_FailedDecodeProxyData;
            ecCheckPoint_ChangePassword_Fail_307_FailedDecodeProxyData = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Fail_307_FailedDecodeProxyData",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Fail_307_FailedDecodeProxyData, IdExceptions.DalneNorException);

            m = Messages.CheckPoint_ChangePassword_Fail_308_NoClientUsername;
            ecCheckPoint_ChangePassword_Fail_308_NoClientUsername = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Fail_308_NoClientUsername",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Fail_308_NoClientUsername, IdExceptions.DalneNorException);

            m = Messages.CheckPoint_ChangePassword_Fail_309_FailedProxyAccountName;
            ecCheckPoint_ChangePassword_Fail_309_FailedProxyAccountName = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Fail_309_FailedProxyAccountName",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Fail_309_FailedProxyAccountName, IdExceptions.DalneNorException);

            m = Messages.CheckPoint_ChangePassword_Fail_310_FailedInitEndpoint;
            ecCheckPoint_ChangePassword_Fail_310_FailedInitEndpoint = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Fail_310_FailedInitEndpoint",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Fail_310_FailedInitEndpoint, IdExceptions.DalneNorException);

            m = Messages.CheckPoint_ChangePassword_Fail_311_InvalidRemoteHelpType;
            ecCheckPoint_ChangePassword_Fail_311_InvalidRemoteHelpType = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Fail_311_InvalidRemoteHelpType",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Fail_311_InvalidRemoteHelpType, IdExceptions.DalneNorException);

            m = Messages.CheckPoint_ChangePassword_Fail_312_FailedToGetChallenge;
            ecCheckPoint_ChangePassword_Fail_312_FailedToGetChallenge = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Fail_312_FailedToGetChallenge",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Fail_312_FailedToGetChallenge, IdExceptions.DalneNorException);

            m = Messages.CheckPoint_ChangePassword_Fail_313_FailedToGetHelperId;
            ecCheckPoint_ChangePassword_Fail_313_FailedToGetHelperId = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Fail_313_FailedToGetHelperId",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Fail_313_FailedToGetHelperId, IdExceptions.DalneNorException);

            m = Messages.CheckPoint_ChangePassword_Fail_314_FailedDecodeProxy;
            ecCheckPoint_ChangePassword_Fail_314_FailedDecodeProxy = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Fail_314_FailedDecodeProxy",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Fail_314_FailedDecodeProxy, IdExceptions.DalneNorException);

            m = Messages.CheckPoint_ChangePassword_Fail_315_InvalidStep;
            ecCheckPoint_ChangePassword_Fail_315_InvalidStep = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Fail_315_InvalidStep",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Fail_315_InvalidStep, IdExceptions.DalneNorException);

            m = Messages.CheckPoint_ChangePassword_Fail_316_FailedToGenerateResponse;
            ecCheckPoint_ChangePassword_Fail_316_FailedToGenerateResponse = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Fail_316_FailedToGenerateResponse",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Fail_316_FailedToGenerateResponse, IdExceptions.DalneNorException);

            m = Messages.CheckPoint_ChangePassword_Fail_500_InternalError;
            // Built before the 317 entry. Construction order affects only which entry keeps a
            // repeated code in ErrorList.
            ecCheckPoint_ChangePassword_Fail_500_InternalError = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Fail_500_InternalError",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Fail_500_InternalError, IdExceptions.DalneNorException);

            m = Messages.CheckPoint_ChangePassword_Fail_317_UnsupportedRemoteHelpVersion;
            ecCheckPoint_ChangePassword_Fail_317_UnsupportedRemoteHelpVersion = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Fail_317_UnsupportedRemoteHelpVersion",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Fail_317_UnsupportedRemoteHelpVersion, IdExceptions.DalneNorException);

            m = Messages.CheckPoint_ChangePassword_Fail_501_ServiceNotAvailable;
            ecCheckPoint_ChangePassword_Fail_501_ServiceNotAvailable = new ErrorCode(m.ToString(),
                "Message_CheckPoint_ChangePassword_Fail_501_ServiceNotAvailable",
                ExternalErrorCode.eecCheckPoint_ChangePassword_Fail_501_ServiceNotAvailable, IdExceptions.DalneNorException);

            //CheckPoint END -----------------------------------------------------------------------

            ecRepository_User = new ErrorCode("ERROR_737", "Generic user Exception",
                ExternalErrorCode.eecSystem_Error_P, IdExceptions.DalneNorUserException);

            // Uses the literal code "ERROR_409123" and the external code for help-desk group
            // membership, with the DalneNorUserException kind.
            ecUserGroupFPHelpDesk = new ErrorCode("ERROR_409123", "You are not a member of DalneNor HelpDesk group.",
                ExternalErrorCode.eecPm_User_NotMemberOfHelpDeskGroup, IdExceptions.DalneNorUserException);

            // Uses the literal code "ERROR_409", with the user-parameter kind rather than a system
            // kind.
            ecIntUserInputFailure = new ErrorCode("ERROR_409", "User input failure",
                ExternalErrorCode.eecSystem_Error_P, IdExceptions.DalneNorUserParameterException);

            // Uses the literal code "ERROR_726". Its external code eecResetPassword_Fail_VAL08
            // belongs to the reset family, while its kind is the one used by all detailed policy
            // entries.
            ecRepository_PasswordPolicy = new ErrorCode("ERROR_726", "Password Policy is violated",
                ExternalErrorCode.eecResetPassword_Fail_VAL08, IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Basic_MaximumCountOfLettersMultiple;
            // The detailed policy entries below are built in declaration order. Each passes
            // FPPasswordPolicyException, and each description keeps its {0} for the caller to
            // fill.
            ecPasswordPolicy_Violation_Basic_MaximumCountOfLettersMultiple = new ErrorCode(m.ToString(),
                "The new password cannot contain more than {0} Alphabetic Characters",
                ExternalErrorCode.eecPasswordPolicy_Violation_Basic_MaximumCountOfLettersMultiple,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Basic_MaximumCountOfLettersLowercaseMultiple;
            ecPasswordPolicy_Violation_Basic_MaximumCountOfLettersLowercaseMultiple = new ErrorCode(m.ToString(),
                "The new password cannot contain more than {0} Alphabetic Lowercase Characters",
                ExternalErrorCode.eecPasswordPolicy_Violation_Basic_MaximumCountOfLettersLowercaseMultiple,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Basic_MaximumCountOfLettersUppercaseMultiple;
            ecPasswordPolicy_Violation_Basic_MaximumCountOfLettersUppercaseMultiple = new ErrorCode(m.ToString(),
                "The new password cannot contain more than {0} Alphabetic Uppercase Characters",
                ExternalErrorCode.eecPasswordPolicy_Violation_Basic_MaximumCountOfLettersUppercaseMultiple,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Basic_MaximumCountOfNumbersMultiple;
            ecPasswordPolicy_Violation_Basic_MaximumCountOfNumbersMultiple = new ErrorCode(m.ToString(),
                "The new password cannot contain more than {0} Numeric Characters",
                ExternalErrorCode.eecPasswordPolicy_Violation_Basic_MaximumCountOfNumbersMultiple,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Basic_MaximumCountOfSpecialsMultiple;
            ecPasswordPolicy_Violation_Basic_MaximumCountOfSpecialsMultiple = new ErrorCode(m.ToString(),
                "The new password cannot contain more than {0} Special Characters",
                ExternalErrorCode.eecPasswordPolicy_Violation_Basic_MaximumCountOfSpecialsMultiple,
                IdExceptions.FPPasswordPolicyException);

            // Skips the m pattern and passes a literal code, so the registry key for this entry is
            // that literal rather than a Messages member's string form.
            ecPasswordPolicy_Violation_Basic_MaximumLength = new ErrorCode("EXT_USER_PASSWORD_POLICY_VIOLATION_BASIC_MAXIMUMLENGTH",
                "The new password cannot contain more than {0} Characters",
                ExternalErrorCode.eecPasswordPolicy_Violation_Basic_MaximumLength, IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Basic_MinimumCountOfLettersMultiple;
            ecPasswordPolicy_Violation_Basic_MinimumCountOfLettersMultiple = new ErrorCode(m.ToString(),
                "The new password must contain at least {0} Alphabetic Characters",
                ExternalErrorCode.eecPasswordPolicy_Violation_Basic_MinimumCountOfLettersMultiple,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Basic_MinimumCountOfLettersLowercaseMultiple;
            ecPasswordPolicy_Violation_Basic_MinimumCountOfLettersLowercaseMultiple = new ErrorCode(m.ToString(),
                "The new password must contain at least {0} Alphabetic Lowercase Characters",
                ExternalErrorCode.eecPasswordPolicy_Violation_Basic_MinimumCountOfLettersLowercaseMultiple,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Basic_MinimumCountOfLettersUppercaseMultiple;
            ecPasswordPolicy_Violation_Basic_MinimumCountOfLettersUppercaseMultiple = new ErrorCode(m.ToString(),
                "The new password must contain at least {0} Alphabetic Uppercase Characters",
                ExternalErrorCode.eecPasswordPolicy_Violation_Basic_MinimumCountOfLettersUppercaseMultiple,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Basic_MinimumCountOfNumbersMultiple;
            ecPasswordPolicy_Violation_Basic_MinimumCountOfNumbersMultiple = new ErrorCode(m.ToString(),
                "The new password must contain at least {0} Numeric Characters",
                ExternalErrorCode.eecPasswordPolicy_Violation_Basic_MinimumCountOfNumbersMultiple,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Basic_MinimumCountOfSpecialsMultiple;
            ecPasswordPolicy_Violation_Basic_MinimumCountOfSpecialsMultiple = new ErrorCode(m.ToString(),
                "The new password must contain at least {0} Special Characters",
                ExternalErrorCode.eecPasswordPolicy_Violation_Basic_MinimumCountOfSpecialsMultiple,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Basic_MinimumLength;
            // The minimum-length entry does use the m pattern, unlike the maximum-length entry
            // above.
            ecPasswordPolicy_Violation_Basic_MinimumLength = new ErrorCode(m.ToString(),
                "The new password must contain at least {0} Characters",
                ExternalErrorCode.eecPasswordPolicy_Violation_Basic_MinimumLength, IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Basic_MustStartWithALetter;
            // Has no placeholder, so the text needs no formatting before it is shown.
            ecPasswordPolicy_Violation_Basic_MustStartWithALetter = new ErrorCode(m.ToString(),
                "The new password must start with a Letter",
                ExternalErrorCode.eecPasswordPolicy_Violation_Basic_MustStartWithALetter, IdExceptions.FPPasswordPolicyException);

            //Complex 
            m = Messages.PasswordPolicy_Violation_Complex_MaximumCountOfNumbersRepeatedUninterupted;
            // The complex rules for numbers come first, then letters, lowercase, uppercase and
            // special characters, each block giving its limit in {0}.
            ecPasswordPolicy_Violation_Complex_MaximumCountOfNumbersRepeatedUninterupted = new ErrorCode(m.ToString(),
                "The new password cannot contain more than {0} Numeric Characters repeated in succession",
                ExternalErrorCode.eecPasswordPolicy_Violation_Complex_MaximumCountOfNumbersRepeatedUninterupted,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Complex_MaximumCountOfNumbersRepeatedInTotal;
            ecPasswordPolicy_Violation_Complex_MaximumCountOfNumbersRepeatedInTotal = new ErrorCode(m.ToString(),
                "The new password cannot contain more than {0} Numeric Characters repeated in total",
                ExternalErrorCode.eecPasswordPolicy_Violation_Complex_MaximumCountOfNumbersRepeatedInTotal,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Complex_MaximumCountOfNumbersUninterupted;
            ecPasswordPolicy_Violation_Complex_MaximumCountOfNumbersUninterupted = new ErrorCode(m.ToString(),
                "The new password cannot contain more than {0} Numeric Characters in succession",
                ExternalErrorCode.eecPasswordPolicy_Violation_Complex_MaximumCountOfNumbersUninterupted,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Complex_MaximumCountOfNumbersInSequence;
            ecPasswordPolicy_Violation_Complex_MaximumCountOfNumbersInSequence = new ErrorCode(m.ToString(),
                "The new password cannot contain more than {0} Numeric Characters in Sequential Order",
                ExternalErrorCode.eecPasswordPolicy_Violation_Complex_MaximumCountOfNumbersInSequence,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Complex_MaximumCountOfNumbersInSequence2;
            // The InSequence2 descriptions add "(two-way)" to the sequential-order wording of the
            // matching InSequence entries.
            ecPasswordPolicy_Violation_Complex_MaximumCountOfNumbersInSequence2 = new ErrorCode(m.ToString(),
                "The new password cannot contain more than {0} Numeric Characters in Sequential Order (two-way)",
                ExternalErrorCode.eecPasswordPolicy_Violation_Complex_MaximumCountOfNumbersInSequence2,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Complex_MaximumCountOfLettersRepeatedUninterupted;
            ecPasswordPolicy_Violation_Complex_MaximumCountOfLettersRepeatedUninterupted = new ErrorCode(m.ToString(),
                "The new password cannot contain more than {0} Alphabetic Characters repeated in succession",
                ExternalErrorCode.eecPasswordPolicy_Violation_Complex_MaximumCountOfLettersRepeatedUninterupted,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Complex_MaximumCountOfLettersRepeatedInTotal;
            ecPasswordPolicy_Violation_Complex_MaximumCountOfLettersRepeatedInTotal = new ErrorCode(m.ToString(),
                "The new password cannot contain more than {0} Alphabetic Characters repeated in total",
                ExternalErrorCode.eecPasswordPolicy_Violation_Complex_MaximumCountOfLettersRepeatedInTotal,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Complex_MaximumCountOfLettersUninterupted;
            ecPasswordPolicy_Violation_Complex_MaximumCountOfLettersUninterupted = new ErrorCode(m.ToString(),
                "The new password cannot contain more than {0} Alphabetic Characters in succession",
                ExternalErrorCode.eecPasswordPolicy_Violation_Complex_MaximumCountOfLettersUninterupted,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Complex_MaximumCountOfLettersInSequence;
            ecPasswordPolicy_Violation_Complex_MaximumCountOfLettersInSequence = new ErrorCode(m.ToString(),
                "The new password cannot contain more than {0} Alphabetic Characters in Sequential Order",
                ExternalErrorCode.eecPasswordPolicy_Violation_Complex_MaximumCountOfLettersInSequence,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Complex_MaximumCountOfLettersInSequence2;
            ecPasswordPolicy_Violation_Complex_MaximumCountOfLettersInSequence2 = new ErrorCode(m.ToString(),
                "The new password cannot contain more than {0} Alphabetic Characters in Sequential Order (two-way)",
                ExternalErrorCode.eecPasswordPolicy_Violation_Complex_MaximumCountOfLettersInSequence2,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseRepeatedUninterupted;
            ecPasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseRepeatedUninterupted = new ErrorCode(
                m.ToString(),
                "The new password cannot contain more than {0} Alphabetic Lowercase Characters repeated in succession",
                ExternalErrorCode.eecPasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseRepeatedUninterupted,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseRepeatedInTotal;
            ecPasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseRepeatedInTotal = new ErrorCode(m.ToString(),
                "The new password cannot contain more than {0} Alphabetic Lowercase Characters repeated",
                ExternalErrorCode.eecPasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseRepeatedInTotal,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseUninterupted;
            ecPasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseUninterupted = new ErrorCode(m.ToString(),
                "The new password cannot contain more than {0} Alphabetic Lowercase Characters in succession",
                ExternalErrorCode.eecPasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseUninterupted,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseInSequence;
            ecPasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseInSequence = new ErrorCode(m.ToString(),
                "The new password cannot contain more than {0} Alphabetic Lowercase Characters in Sequential Order",
                ExternalErrorCode.eecPasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseInSequence,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseInSequence2;
            ecPasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseInSequence2 = new ErrorCode(m.ToString(),
                "The new password cannot contain more than {0} Alphabetic Lowercase Characters in Sequential Order (two-way)",
                ExternalErrorCode.eecPasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseInSequence2,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseRepeatedUninterupted;
            ecPasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseRepeatedUninterupted = new ErrorCode(m.ToString(),
                "The new password cannot contain more than {0} Alphabetic Uppercase Characters repeated in succession",
                ExternalErrorCode.eecPasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseRepeatedUninterupted,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseRepeatedInTotal;
            ecPasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseRepeatedInTotal = new ErrorCode(m.ToString(),
                "The new password cannot contain more than {0} Alphabetic Uppercase Characters repeated",
                ExternalErrorCode.eecPasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseRepeatedInTotal,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseUninterupted;
            ecPasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseUninterupted = new ErrorCode(m.ToString(),
                "The new password cannot contain more than {0} Alphabetic Uppercase Characters in succession",
                ExternalErrorCode.eecPasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseUninterupted,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseInSequence;
            ecPasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseInSequence = new ErrorCode(m.ToString(),
                "The new password cannot contain more than {0} Alphabetic Uppercase Characters in Sequential Order",
                ExternalErrorCode.eecPasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseInSequence,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseInSequence2;
            ecPasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseInSequence2 = new ErrorCode(m.ToString(),
                "The new password cannot contain more than {0} Alphabetic Uppercase Characters in Sequential Order",
                ExternalErrorCode.eecPasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseInSequence2,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Complex_MaximumCountOfSpecialRepeatedUninterupted;
            // The special-character blocks stop after the three repetition and succession rules.
            ecPasswordPolicy_Violation_Complex_MaximumCountOfSpecialRepeatedUninterupted = new ErrorCode(m.ToString(),
                "The new password cannot contain more than {0} Special Characters repeated in succession",
                ExternalErrorCode.eecPasswordPolicy_Violation_Complex_MaximumCountOfSpecialRepeatedUninterupted,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Complex_MaximumCountOfSpecialRepeatedInTotal;
            ecPasswordPolicy_Violation_Complex_MaximumCountOfSpecialRepeatedInTotal = new ErrorCode(m.ToString(),
                "The new password cannot contain more than {0} Special Characters repeated",
                ExternalErrorCode.eecPasswordPolicy_Violation_Complex_MaximumCountOfSpecialRepeatedInTotal,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_Complex_MaximumCountOfSpecialUninterupted;
            ecPasswordPolicy_Violation_Complex_MaximumCountOfSpecialUninterupted = new ErrorCode(m.ToString(),
                "The new password cannot contain more than {0} Special Characters in succession",
                ExternalErrorCode.eecPasswordPolicy_Violation_Complex_MaximumCountOfSpecialUninterupted,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_BreachedPasswords_MaximumPrevalence;
            // The breached-password entry passes no value in its description, so callers do not
            // need to format it.
            ecPasswordPolicy_Violation_BreachedPasswords_MaximumPrevalence = new ErrorCode(m.ToString(),
                "The new password cannot be a known breached password",
                ExternalErrorCode.eecPasswordPolicy_Violation_BreachedPasswords_MaximumPrevalence,
                IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_HistoryBasic_MinimumPasswordAge;
            // Per the description, the limit is in minutes. For example,
            // string.Format(Description, 60) would read "The Minimum Password Age of 60 Minutes
            // has not yet elapsed".
            ecPasswordPolicy_Violation_HistoryBasic_MinimumPasswordAge = new ErrorCode(m.ToString(),
                "The Minimum Password Age of {0} Minutes has not yet elapsed",
                ExternalErrorCode.eecPasswordPolicy_Violation_HistoryBasic_MinimumPasswordAge, IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_HistoryBasic_MaximumChangesPerHour;
            // The change-cap blocks share one wording pattern; only the period word and the
            // external code change from hour to total.
            ecPasswordPolicy_Violation_HistoryBasic_MaximumChangesPerHour = new ErrorCode(m.ToString(),
                "The maximum number of Password Reset/Change operations per Hour of {0} has already been used",
                ExternalErrorCode.eecPasswordPolicy_Violation_HistoryBasic_MaximumChangesPerHour, IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_HistoryBasic_MaximumChangesPerDay;
            ecPasswordPolicy_Violation_HistoryBasic_MaximumChangesPerDay = new ErrorCode(m.ToString(),
                "The maximum number of Password Reset/Change operations per Day of {0} has already been used",
                ExternalErrorCode.eecPasswordPolicy_Violation_HistoryBasic_MaximumChangesPerDay, IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_HistoryBasic_MaximumChangesPerWeek;
            ecPasswordPolicy_Violation_HistoryBasic_MaximumChangesPerWeek = new ErrorCode(m.ToString(),
                "The maximum number of Password Reset/Change operations per Week of {0} has already been used",
                ExternalErrorCode.eecPasswordPolicy_Violation_HistoryBasic_MaximumChangesPerWeek, IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_HistoryBasic_MaximumChangesPerMonth;
            ecPasswordPolicy_Violation_HistoryBasic_MaximumChangesPerMonth = new ErrorCode(m.ToString(),
                "The maximum number of Password Reset/Change operations per Month of {0} has already been used",
                ExternalErrorCode.eecPasswordPolicy_Violation_HistoryBasic_MaximumChangesPerMonth, IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_HistoryBasic_MaximumChangesPerYear;
            ecPasswordPolicy_Violation_HistoryBasic_MaximumChangesPerYear = new ErrorCode(m.ToString(),
                "The maximum number of Password Reset/Change operations per Year of {0} has already been used",
                ExternalErrorCode.eecPasswordPolicy_Violation_HistoryBasic_MaximumChangesPerYear, IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_HistoryBasic_MaximumChangesTotal;
            ecPasswordPolicy_Violation_HistoryBasic_MaximumChangesTotal = new ErrorCode(m.ToString(),
                "The maximum number of Password Reset/Change operations in Total of {0} has already been used",
                ExternalErrorCode.eecPasswordPolicy_Violation_HistoryBasic_MaximumChangesTotal, IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_HistoryComplex1_MinimumPasswordsBeforeReuse;
            // For example, string.Format(Description, 5) would read "The new password has been
            // used before and cannot be used again within 5 password changes".
            ecPasswordPolicy_Violation_HistoryComplex1_MinimumPasswordsBeforeReuse = new ErrorCode(m.ToString(),
                "The new password has been used before and cannot be used again within {0} password changes",
                ExternalErrorCode.eecPasswordPolicy_Violation_HistoryComplex1_MinimumPasswordsBeforeReuse, IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseSensitiveFromPreviousPassword;
            // The variance blocks pass descriptions without placeholders. The previous-password
            // blocks share one text, and the older-passwords blocks share another.
            ecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseSensitiveFromPreviousPassword = new ErrorCode(m.ToString(),
                "The new password is not varying on enough positions compared to the last used password",
                ExternalErrorCode.eecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseSensitiveFromPreviousPassword, IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseSensitiveFromOlderPasswords;
            ecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseSensitiveFromOlderPasswords = new ErrorCode(m.ToString(),
                "The new password is not varying on enough positions compared to previously used passwords",
                ExternalErrorCode.eecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseSensitiveFromOlderPasswords, IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseInsensitiveFromPreviousPassword;
            ecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseInsensitiveFromPreviousPassword = new ErrorCode(m.ToString(),
                "The new password is not varying on enough positions compared to the last used password",
                ExternalErrorCode.eecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseInsensitiveFromPreviousPassword, IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseInsensitiveFromOlderPasswords;
            ecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseInsensitiveFromOlderPasswords = new ErrorCode(m.ToString(),
                "The new password is not varying on enough positions compared to previously used passwords",
                ExternalErrorCode.eecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseInsensitiveFromOlderPasswords, IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseSensitiveDropEndingFromPreviousPassword;
            ecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseSensitiveDropEndingFromPreviousPassword = new ErrorCode(m.ToString(),
                "The new password is not varying on enough positions compared to the last used password",
                ExternalErrorCode.eecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseSensitiveDropEndingFromPreviousPassword, IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseSensitiveDropEndingFromOlderPasswords;
            ecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseSensitiveDropEndingFromOlderPasswords = new ErrorCode(m.ToString(),
                "The new password is not varying on enough positions compared to previously used passwords",
                ExternalErrorCode.eecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseSensitiveDropEndingFromOlderPasswords, IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseInsensitiveDropEndingFromPreviousPassword;
            ecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseInsensitiveDropEndingFromPreviousPassword = new ErrorCode(m.ToString(),
                "The new password is not varying on enough positions compared to the last used password",
                ExternalErrorCode.eecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseInsensitiveDropEndingFromPreviousPassword, IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseInsensitiveDropEndingFromOlderPasswords;
            ecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseInsensitiveDropEndingFromOlderPasswords = new ErrorCode(m.ToString(),
                "The new password is not varying on enough positions compared to previously used passwords",
                ExternalErrorCode.eecPasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseInsensitiveDropEndingFromOlderPasswords, IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_HistoryComplex2_MaximumCharacterSequenceReuseCaseSensitiveFromPreviousPassword;
            // The sequence-reuse blocks use the same shared-text scheme as the variance blocks
            // above.
            ecPasswordPolicy_Violation_HistoryComplex2_MaximumCharacterSequenceReuseCaseSensitiveFromPreviousPassword = new ErrorCode(m.ToString(),
                "The new password contains a too long character sequence also used in the last used password",
                ExternalErrorCode.eecPasswordPolicy_Violation_HistoryComplex2_MaximumCharacterSequenceReuseCaseSensitiveFromPreviousPassword, IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_HistoryComplex2_MaximumCharacterSequenceReuseCaseSensitiveFromOlderPasswords;
            ecPasswordPolicy_Violation_HistoryComplex2_MaximumCharacterSequenceReuseCaseSensitiveFromOlderPasswords = new ErrorCode(m.ToString(),
                "The new password contains a too long character sequence also used in a previously used password",
                ExternalErrorCode.eecPasswordPolicy_Violation_HistoryComplex2_MaximumCharacterSequenceReuseCaseSensitiveFromOlderPasswords, IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_HistoryComplex2_MaximumCharacterSequenceReuseCaseInsensitiveFromPreviousPassword;
            ecPasswordPolicy_Violation_HistoryComplex2_MaximumCharacterSequenceReuseCaseInsensitiveFromPreviousPassword = new ErrorCode(m.ToString(),
                "The new password contains a too long character sequence also used in the last used password",
                ExternalErrorCode.eecPasswordPolicy_Violation_HistoryComplex2_MaximumCharacterSequenceReuseCaseInsensitiveFromPreviousPassword, IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_HistoryComplex2_MaximumCharacterSequenceReuseCaseInsensitiveFromOlderPasswords;
            ecPasswordPolicy_Violation_HistoryComplex2_MaximumCharacterSequenceReuseCaseInsensitiveFromOlderPasswords = new ErrorCode(m.ToString(),
                "The new password contains a too long character sequence also used in a previously used password",
                ExternalErrorCode.eecPasswordPolicy_Violation_HistoryComplex2_MaximumCharacterSequenceReuseCaseInsensitiveFromOlderPasswords, IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_HistoryComplex2_MinimumLengthVarianceFromPreviousPassword;
            // A single length-variance block, checked against the previous password only.
            ecPasswordPolicy_Violation_HistoryComplex2_MinimumLengthVarianceFromPreviousPassword = new ErrorCode(m.ToString(),
                "The new password is not varying enough in length compared to the last used password",
                ExternalErrorCode.eecPasswordPolicy_Violation_HistoryComplex2_MinimumLengthVarianceFromPreviousPassword, IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_HistoryComplex1_MinimumDaysBeforeReuse;
            // Days-based reuse. For example, string.Format(Description, 30) would read "The new
            // password has been used before and cannot be used again within 30 days".
            ecPasswordPolicy_Violation_HistoryComplex1_MinimumDaysBeforeReuse = new ErrorCode(m.ToString(),
                "The new password has been used before and cannot be used again within {0} days",
                ExternalErrorCode.eecPasswordPolicy_Violation_HistoryComplex1_MinimumDaysBeforeReuse, IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_DictionaryComplex_ForbiddenWordsSpecifiedInList;
            // The list and file blocks pass the same description text, so only the Code and the
            // external code show which word source matched.
            ecPasswordPolicy_Violation_DictionaryComplex_ForbiddenWordsSpecifiedInList = new ErrorCode(m.ToString(),
                "The new password cannot contain the substring '{0}'",
                ExternalErrorCode.eecPasswordPolicy_Violation_DictionaryComplex_ForbiddenWordsSpecifiedInList, IdExceptions.FPPasswordPolicyException);

            m = Messages.PasswordPolicy_Violation_DictionaryComplex_ForbiddenWordsSpecifiedInFile;
            ecPasswordPolicy_Violation_DictionaryComplex_ForbiddenWordsSpecifiedInFile = new ErrorCode(m.ToString(),
                "The new password cannot contain the substring '{0}'",
                ExternalErrorCode.eecPasswordPolicy_Violation_DictionaryComplex_ForbiddenWordsSpecifiedInFile, IdExceptions.FPPasswordPolicyException);

            // From here to the end, most entries use literal codes instead of Messages members,
            // and several share the eecSystem_Error_P external code.
            ecIllegalStateException = new ErrorCode("ERROR_405", "Illegal State Exception",
                ExternalErrorCode.eecSystem_Error_P, IdExceptions.DalneNorException);

            // Literal code "ERROR_402" with the generic external code and the DalneNorException
            // kind.
            ecUnspecified = new ErrorCode("ERROR_402", "Unspecified", ExternalErrorCode.eecSystem_Error_P, IdExceptions.DalneNorException);

            // The VerifyUserData codes are literal strings equal to the field names without the ec
            // prefix, each with its own external code.
            ecVerifyUserData_WrongResponse = new ErrorCode("VerifyUserData_WrongResponse",
                "The response (Werification code) is not identical to the challenge",
                ExternalErrorCode.eecVerifyUserData_WrongResponse, IdExceptions.DalneNorException);

            // The description names the pattern the address is checked against; no checking
            // happens in this class.
            ecVerifyUserData_IllegalEmail = new ErrorCode("VerifyUserData_IllegalEmail",
                "The email address does not conform to regular expression Org.EmailFWDRegExp",
                ExternalErrorCode.eecVerifyUserData_IllegalEmail, IdExceptions.DalneNorException);

            ecVerifyUserData_FailedToSendEmail = new ErrorCode("VerifyUserData_FailedToSendEmail",
                "Failed to send E-mail", ExternalErrorCode.eecVerifyUserData_FailedToSendEmail, IdExceptions.DalneNorException);

            ecVerifyUserData_IllegalMobile = new ErrorCode("VerifyUserData_IllegalMobile",
                "The mobile number does not conform to regular expression Org.SMSFWDRegExp",
                ExternalErrorCode.eecVerifyUserData_IllegalMobile, IdExceptions.DalneNorException);

            ecVerifyUserData_FailedToSendPin = new ErrorCode("VerifyUserData_FailedToSendPin",
                "Failed to send PIN", ExternalErrorCode.eecVerifyUserData_FailedToSendPin, IdExceptions.DalneNorException);

            // A success result built in the same way, with a literal code and its own external
            // code.
            ecRegisterUserInformation_Success = new ErrorCode("RegisterUserInformation_Success",
                "Successfully registered user information", ExternalErrorCode.eecRegisterUserInformation_Success,
                IdExceptions.DalneNorException);

            // The four system-level entries from here share eecSystem_Error_P and pass four
            // different kinds, so the kind alone decides which exception type FactoryExceptions
            // builds.
            ecSystemException = new ErrorCode("ERROR_400", "System Exception", ExternalErrorCode.eecSystem_Error_P,
                IdExceptions.DalneNorSystemException);

            ecAssertException = new ErrorCode("ERROR_401", "Assert Exception", ExternalErrorCode.eecSystem_Error_P,
                IdExceptions.DalneNorAssertException);

            ecRethrownException = new ErrorCode("ERROR_403", "Rethrown Exception", ExternalErrorCode.eecSystem_Error_P,
                IdExceptions.DalneNorRethrownException);

            ecLicense = new ErrorCode("ERROR_404", "Communication with license module fails.",
                ExternalErrorCode.eecSystem_Error_P, IdExceptions.DalneNorLicenseException);

            // Calls ToString on the Messages member directly instead of going through m; the code
            // is formed the same way.
            ecError_LicenseNotFound_P = new ErrorCode(Messages.Error_LicenseNotFound_P.ToString(),
                "The licese file was not found. Please contact your system administrator. Provide the reference: '{0}'",
                ExternalErrorCode.eecError_LicenseNotFound_P, IdExceptions.DalneNorSystemException);

            ecError_LicenseTampered_P = new ErrorCode(Messages.Error_LicenseTampered_P.ToString(),
                "The licese file was tampered. Please contact your system administrator. Provide the reference: '{0}'",
                ExternalErrorCode.eecError_LicenseTampered_P, IdExceptions.DalneNorSystemException);

            // Bad Parameter uses the literal code "ERROR_452" with the system kind.
            ecBadParameter = new ErrorCode("ERROR_452", "Bad Parameter", ExternalErrorCode.eecSystem_Error_P, IdExceptions.DalneNorSystemException);

            ecRemoteDeviceUnreachable = new ErrorCode("ERROR_471", "Remote device unreachable",
                ExternalErrorCode.eecSystem_Error_P, IdExceptions.DalneNorSystemException);

            // This obsolete entry is still constructed, and its literal code "ERROR_735" still
            // takes its key in ErrorList.
            ecRepository_Cleanup = new ErrorCode("ERROR_735", "Unable to cleanup repository settings",
                ExternalErrorCode.eecSystem_Error_P, IdExceptions.DalneNorSystemException);
            ecRepository_Generic = new ErrorCode("ERROR_700", "Repository Interface Error", ExternalErrorCode.eecSystem_Error_P,
                IdExceptions.DalneNorSystemException);

            // The only entry passed DalneNorAuthorizationTicketException.
            ecRepository_AuthorizationTicket = new ErrorCode("ERROR_714", "Authorization Ticket not valid",
                ExternalErrorCode.eecSystem_Error_P, IdExceptions.DalneNorAuthorizationTicketException);

            // Module
            ecConfigurationModuleNoPasswordSync = new ErrorCode("ConfigurationModuleNoPasswordSync",
                "The Password Sync Module is not installed", ExternalErrorCode.eecSystem_Error, IdExceptions.DalneNorSystemException);

            // Shares the license kind with ecLicense, while its literal code and description
            // differ.
            ecLicenseActionNotAllowed = new ErrorCode("ERROR_407",
                "License Problem. Detailed information can be found in the Application Event Log.",
                ExternalErrorCode.eecSystem_Error_P, IdExceptions.DalneNorLicenseException);

            ecBadConfig = new ErrorCode("ERROR_451", "Configuration Exception", ExternalErrorCode.eecSystem_Error_P,
                IdExceptions.DalneNorSystemException);

            // Still built although the field is obsolete; its description names a registry value.
            ecFPHelpDeskGroupFail = new ErrorCode("ERROR_480",
                "RegistryPasswordManager value name 'FPHelpDeskGroup' not defined",
                ExternalErrorCode.eecSystem_Error_P, IdExceptions.DalneNorSystemException);

            // Reported externally as a password authentication failure, with the not-authenticated
            // kind.
            ecRepository_UserNotAuthenticated = new ErrorCode("ERROR_738", "User not Authenticated",
                ExternalErrorCode.eecPassword_Authenticate_Fail, IdExceptions.DalneNorNotAuthenticatedException);

            // Still built and registered although obsolete, with the same external code as the
            // entry above but a different kind.
            ecRepository_LoginFailed = new ErrorCode("ERROR_732", "Login failed",
                ExternalErrorCode.eecPassword_Authenticate_Fail, IdExceptions.DalneNorUserException);

            ecRepository_AlreadyAuthenticated = new ErrorCode("ERROR_733", "Already Authenticated",
                ExternalErrorCode.eecPm_UserIdentity_NotFound, IdExceptions.DalneNorUserException);

            // Obsolete; shares its external code and kind with the last entry below, while keeping
            // the literal code "ERROR_821".
            ecUserGroupNotMember = new ErrorCode("ERROR_821", "User is not member of group required to use DalneNor",
                ExternalErrorCode.eecPm_User_NotMemberOfPmUserGroup, IdExceptions.DalneNorUserNotAuthorizedException);

            // The last construction; once it returns, type initialization is complete and every
            // field assigned here holds its entry.
            ecRepository_UserNotAuthorized = new ErrorCode("ERROR_734", "User not Authorized",
                ExternalErrorCode.eecPm_User_NotMemberOfPmUserGroup, IdExceptions.DalneNorUserNotAuthorizedException);
        }

        /// <summary>
        /// Builds an entry straight from an external code. Its Code and Description both take the
        /// external default text, and the exception kind is always DalneNorUserException. Unlike
        /// the other constructors, this one does not add the entry to ErrorList, so lookups by code
        /// never find these entries.
        /// </summary>
        protected ErrorCode(ExternalErrorCode _ExternalCode)
        {
            this.Code = _ExternalCode.ExternalDefaultText;
            this.Description = _ExternalCode.ExternalDefaultText;
            this.ExternalCode = _ExternalCode;
            IdException = IdExceptions.DalneNorUserException;
        }

        /// <summary>
        /// Leaves every property at its default and does not touch ErrorList. Clone relies on this,
        /// so copies never enter the registry or displace an original.
        /// </summary>
        protected ErrorCode()
        {
        }

        /// <summary>
        /// Makes a separate, unregistered ErrorCode carrying the same four values, flagged as a
        /// clone so that SetExternalCode accepts it. The shared static entry itself is left
        /// untouched.
        /// </summary>
        public object Clone()
        {
            // Always creates a plain ErrorCode, even when called on a subclass instance. The
            // initializer runs after the parameterless constructor, and the protected IsClone
            // setter is reachable here because this is the declaring class.
            var ec = new ErrorCode
            {
                Code = this.Code,
                Description = this.Description,
                ExternalCode = this.ExternalCode,
                IdException = this.IdException,
                IsClone = true
            };

            // The caller receives object and must cast it back to ErrorCode to reach
            // SetExternalCode.
            return ec;
        }

        /// <summary>
        /// Returns the exception without throwing it; the caller decides whether to throw.
        /// FactoryExceptions gets this entry's IdException together with the entry itself, so a
        /// clone passes on its changed external code.
        /// </summary>
        public Exceptions.DalneNorException GetException()
        {
            // Passes the instance it is called on, so a clone reaches FactoryExceptions with its
            // own external code rather than the original's.
            return FactoryExceptions.GetException(IdException, this);
        }

        /// <summary>
        /// This method allows the assertion of the first parameter (which is supposed to be TRUE) and if the first parameter is not true an Exception with the corresponding errorCode and a custom (at run time) error message will be thrown.
        /// </summary>
        /// <param name="_ExpectedTrue"></param>
        /// <param name="_ErrorMessage"></param>
        public void Assert(bool _ExpectedTrue, string _ErrorMessage)
        {
            if (!_ExpectedTrue)
            {
                // The custom message is passed as the third argument, alongside the same kind and
                // entry as in the other overload.
                throw FactoryExceptions.GetException(IdException, this, _ErrorMessage);
            }
        }

        /// <summary>
        /// This method allows the assertion of the first parameter (which is supposed to be TRUE) and if the first parameter is not true an Exception with the corresponding errorCode will be thrown.
        /// </summary>
        /// <param name="_ExpectedTrue"></param>
        public void Assert(bool _ExpectedTrue)
        {
            if (!_ExpectedTrue)
            {
                throw FactoryExceptions.GetException(IdException, this);
            }
        }

        /// <summary>
        /// Sets an external error code. Is only allowed for clones.
        /// </summary>
        /// <param name="_ExternalErrorCode"></param>
        public void SetExternalCode(ExternalErrorCode _ExternalErrorCode)
        {
            // Runs before the write, so this guard is what keeps shared static entries from
            // receiving a new external code.
            DalneNorAssertException.Assert(this.IsClone, "Operation only allowed on cloned instance");
            this.ExternalCode = _ExternalErrorCode;
        }

        /// <summary>
        /// Hidden from debugger variable windows by DebuggerBrowsable(Never). To inspect an entry
        /// while debugging, use ToString or a watch expression.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string Code
        {
            get;
            // Set only by the constructors and by Clone's initializer. For entries built from an
            // external code alone, it holds that code's ExternalDefaultText.
            protected set;
        }

        /// <summary>
        /// May hold {0}-style placeholders, which are left unformatted here.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string Description
        {
            get;
            protected set;
        }

        /// <summary>
        /// Fixed at construction for the static entries. The public way to change it is
        /// SetExternalCode on a clone.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ExternalErrorCode ExternalCode { get; protected set; }

        /// <summary>
        /// Decides which exception FactoryExceptions builds in GetException and in both Assert
        /// overloads. It is copied unchanged by Clone and has no public setter.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IdExceptions IdException { get; protected set; }

        /// <summary>
        /// False for every entry built by a constructor, including the static ones; only the object
        /// initializer in Clone sets it to true.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsClone
        {
            // DebuggerStepThrough makes the debugger step over this accessor instead of stopping
            // inside it.
            [DebuggerStepThrough]
            get => isClone;
            [DebuggerStepThrough]
            protected set => isClone = value;
        }
    }
}

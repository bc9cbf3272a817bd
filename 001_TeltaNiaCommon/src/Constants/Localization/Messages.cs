/*
 * Attaches an English display text to every user-facing outcome, held in one enum whose members
 * each carry a DescriptionAttribute from System.ComponentModel that code can read back by
 * reflection. The members are grouped by name prefix: account unlock, BitLocker recovery, CAPTCHA,
 * challenge response, authenticator registration and authentication, password change and reset,
 * password policy violations, PIN codes, external systems and identity verification. Texts that
 * contain {0}, {1} and so on are composite format strings, so whoever shows one must supply a
 * value for every placeholder it names. No member sets a value, so each member's number comes from
 * its place in the list.
 */
using System.ComponentModel;

namespace TeltaNia.Common.Constants.Localization
{
    /// <summary>
    /// No underlying type is given, so it is int, and no member sets a value. The first member is
    /// therefore 0, and each later member is one more than the member before it, counted in
    /// declaration order. Inserting, removing or reordering members renumbers every member after
    /// that point. Any stored or transmitted integer form of a Messages value would then name a
    /// different text, while each name stays paired with its own Description. default(Messages) is
    /// 0, the first member.
    /// </summary>
    public enum Messages
    {
        /// <summary>
        /// Being first, AccessCard has value 0, which is also what an unassigned Messages field or
        /// default(Messages) holds. An uninitialized field of this type therefore reads as this
        /// member and shows the text Access Card. Members that follow share prefixes per feature.
        /// The suffix after the prefix, such as _Success or _Failed_300, tells one case from
        /// another, and a number in a name is part of the name only.
        /// </summary>
        [Description("Access Card")]
        AccessCard,
        /// <summary>
        /// The single placeholder {0} ends the sentence after the word to. Formatting with one
        /// argument X yields the sentence ending in "to X". With no argument, String.Format throws
        /// a FormatException, because {0} has nothing to bind to.
        /// </summary>
        [Description("An email has been sent with the local admin access key to {0}")]
        AccessCard_ResetPassword_DetailMsg,
        /// <summary>
        /// The 202 here and the 300 on the next member are not the enum values. By position this
        /// member is 2 and the next is 3. Casting an external result code such as 202 to Messages
        /// yields whatever member sits at position 202, not this one. Mapping such codes onto these
        /// members has to go by name or through an explicit table.
        /// </summary>
        [Description("The local admin access key was not found.")]
        AccessCard_ResetPassword_Failed_202,
        [Description("Cannot connect to the Manager API.")]
        AccessCard_ResetPassword_Failed_300,
        [Description("Local admin access key reset successfully.")]
        AccessCard_ResetPassword_Success,
        /// <summary>
        /// The AccountUnlock members cover a disabled account, a general failure, an account that
        /// must change its password, and two success outcomes. The two success texts are the same
        /// sentence, except that _Success_Sync appends a second sentence saying the unlock will
        /// reach other systems shortly. None of the five texts has a placeholder.
        /// </summary>
        [Description("Account is disabled, cannot be unlocked.")]
        AccountUnlock_AccountDisabled,
        [Description("An error occurred and the account could not be unlocked.")]
        AccountUnlock_Fail,
        [Description("Account must change password on next logon.")]
        AccountUnlock_MustChangePwd,
        [Description("User account has been unlocked successfully.")]
        AccountUnlock_Success,
        [Description("User account has been unlocked successfully. The unlock will be synchronized to other systems shortly.")]
        AccountUnlock_Success_Sync,
        /// <summary>
        /// The help texts Help1 to Help6 below carry no placeholders and each describe one accepted
        /// input shape. The numbers in them are consistent with each other: 8 groups of 4 hex
        /// digits make 32 digits, and 11 groups of 5 digits make 55 digits, plus 10 dashes for 65
        /// characters in all. Nothing in this enum checks those shapes. If a validator changes what
        /// it accepts, its matching text must be edited by hand.
        /// </summary>
        [Description("The 8 character recovery key identification that identifies the BitLocker key is required.")]
        BitLockerIdentifyRecoveryKeyId_RequiredFieldValidatorRecoveryKeyId,
        [Description("A 32 digit hex value comprising of 8 groups of 4 hex digits")]
        BitLockerIdentifyRecoveryKeyId_RegularExpressionValidatorRecoveryKeyIdHelp1,
        [Description("A 55 digit value comprising of 11 groups of 5 digits separated by dashes")]
        BitLockerIdentifyRecoveryKeyId_RegularExpressionValidatorRecoveryKeyIdHelp2,
        [Description("A 4 digit PIN")]
        BitLockerIdentifyRecoveryKeyId_RegularExpressionValidatorRecoveryKeyIdHelp3,
        [Description("A 6 digit PIN")]
        BitLockerIdentifyRecoveryKeyId_RegularExpressionValidatorRecoveryKeyIdHelp4,
        [Description("An 8 digit PIN")]
        BitLockerIdentifyRecoveryKeyId_RegularExpressionValidatorRecoveryKeyIdHelp5,
        [Description("A 12 digit PIN")]
        BitLockerIdentifyRecoveryKeyId_RegularExpressionValidatorRecoveryKeyIdHelp6,
        /// <summary>
        /// This member is named for the get-key step, but it sits between the
        /// BitLockerIdentifyRecoveryKeyId members and the CAPTCHA members, and its value comes from
        /// that position. Moving it down to join the later BitLocker_GetRecoveryKey members would
        /// change its own value and the value of every member in between.
        /// </summary>
        [Description("You must provide a valid reason for the recovery request")]
        BitLockerGetRecoveryKey_RequiredFieldValidatorRecoveryReason,
        /// <summary>
        /// CAPTCHA_MaxTimeout and CAPTCHA_MinTimeout below carry the same text, so a user sees no
        /// difference between them. Only code that compares the members can tell which limit was
        /// hit. A lookup from text back to member would match both and cannot separate them.
        /// </summary>
        [Description("You must enter an answer.")]
        CAPTCHA_EmptyAnswer,
        [Description("Failed to display the CAPTCHA image within the allocated time. Please try again.")]
        CAPTCHA_MaxTimeout,
        [Description("Failed to display the CAPTCHA image within the allocated time. Please try again.")]
        CAPTCHA_MinTimeout,
        [Description("Wrong answer! Please try again.")]
        CAPTCHA_WrongAnswer,
        /// <summary>
        /// All six placeholders {0} to {5} must be supplied. With String.Format, fewer than six
        /// arguments throws a FormatException, and any extra arguments are ignored. Because the
        /// slots are separated by single spaces, empty arguments leave runs of spaces. For example,
        /// A, B and four empty strings give "by using A B", then five spaces, then "authentications
        /// first!".
        /// </summary>
        [Description("Please identify yourself by using {0} {1} {2} {3} {4} {5} authentications first!")]
        ChallengeResponse_Authenticate_Fail,
        /// <summary>
        /// This text has the same six-slot layout as ChallengeResponse_Authenticate_Fail and
        /// differs only in its verb, challenge instead of identify. The same argument rules apply:
        /// six values in, spaces between them kept as written.
        /// </summary>
        [Description("Please challenge yourself by using {0} {1} {2} {3} {4} {5} authentications first!")]
        ChallengeResponse_Authenticate_Fail_VAL01,
        /// <summary>
        /// {0} is the number of failures allowed and {1} the number still left, in that order.
        /// Arguments 5 and 2 give "allowed is 5, you have 2 remaining." Swapping them would print
        /// "allowed is 2, you have 5 remaining", so the order of arguments carries the meaning.
        /// </summary>
        [Description("The number of failed challenge response authentications allowed is {0}, you have {1} remaining.")]
        ChallengeResponse_Authenticate_GetsLocked,
        /// <summary>
        /// {0} is followed by the literal word seconds, so the argument is read as a count of
        /// seconds. Passing 30 gives "timelocked for 30 seconds." A TimeSpan passed instead would
        /// be written in its own hh:mm:ss form, giving "for 00:00:30 seconds."
        /// </summary>
        [Description("You are temporary timelocked for {0} seconds.")]
        ChallengeResponse_Authenticate_IsLocked,
        [Description("You are not registered yet!")]
        ChallengeResponse_Authenticate_NotRegistered,
        /// <summary>
        /// This registration text uses the same six placeholders {0} to {5} as the authenticate
        /// texts above. Formatting it also needs six arguments, or String.Format throws a
        /// FormatException.
        /// </summary>
        [Description("Please register yourself by using {0} {1} {2} {3} {4} {5}  registrations first!")]
        ChallengeResponse_Register_Fail,
        /// <summary>
        /// The field numbers in these RequiredFieldValidator names do not match the enum values.
        /// Question01 to Question03, then Answer01 and Answer02, follow one another in declaration
        /// order, so their values are consecutive in that order and nothing more.
        /// </summary>
        [Description("The 1st Question is required.")]
        ChallengeResponse_Register_Fail_RequiredFieldValidatorQuestion01,
        [Description("The 2nd Question is required.")]
        ChallengeResponse_Register_Fail_RequiredFieldValidatorQuestion02,
        [Description("The 3rd Question is required.")]
        ChallengeResponse_Register_Fail_RequiredFieldValidatorQuestion03,
        [Description("The Answer is required.")]
        ChallengeResponse_Register_Fail_RequiredFieldValidatorAnswer01,
        [Description("Confirm Answer is required.")]
        ChallengeResponse_Register_Fail_RequiredFieldValidatorAnswer02,
        /// <summary>
        /// Answer01 to Answer10 cover, in turn: invalid characters, minimum and maximum length,
        /// minimum counts of alphabetical, numeric, upper case, lower case and special characters,
        /// and the longest allowed runs of alphabetical and numerical characters. Every member
        /// except Answer01 takes the limit in {0}. For example, Answer02 formatted with 4 reads
        /// "Answer must consist of minimum 4 characters."
        /// </summary>
        [Description("Answer contains invalid characters.")]
        ChallengeResponse_Register_Fail_RegularExpressionValidatorAnswer01,
        [Description("Answer must consist of minimum {0} characters.")]
        ChallengeResponse_Register_Fail_RegularExpressionValidatorAnswer02,
        [Description("Answer must consist of maximum {0} characters.")]
        ChallengeResponse_Register_Fail_RegularExpressionValidatorAnswer03,
        [Description("Answer must consist of minimum {0} alphabetical characters.")]
        ChallengeResponse_Register_Fail_RegularExpressionValidatorAnswer04,
        [Description("Answer must contain minimum {0} numeric characters.")]
        ChallengeResponse_Register_Fail_RegularExpressionValidatorAnswer05,
        [Description("Answer must contain minimum {0} uppercase characters.")]
        ChallengeResponse_Register_Fail_RegularExpressionValidatorAnswer06,
        [Description("Answer must contain minimum {0} lowercase characters.")]
        ChallengeResponse_Register_Fail_RegularExpressionValidatorAnswer07,
        [Description("Answer must contain minimum {0} special characters.")]
        ChallengeResponse_Register_Fail_RegularExpressionValidatorAnswer08,
        [Description("Answer cannot contain more than {0} sequential alphabetical characters.")]
        ChallengeResponse_Register_Fail_RegularExpressionValidatorAnswer09,
        [Description("Answer cannot contain more than {0} sequential numerical characters.")]
        ChallengeResponse_Register_Fail_RegularExpressionValidatorAnswer10,
        /// <summary>
        /// Within Question01 to Question09, the suffix for question i (1 to 3) is i for invalid
        /// characters, 3+i for minimum length and 6+i for maximum length. The 2nd question's
        /// maximum-length text is therefore Question08. Question10 breaks this pattern and holds
        /// the text for Answer and Confirm Answer not matching.
        /// </summary>
        [Description("1st Question contains invalid characters.")]
        ChallengeResponse_Register_Fail_RegularExpressionValidatorQuestion01,
        [Description("2nd Question contains invalid characters.")]
        ChallengeResponse_Register_Fail_RegularExpressionValidatorQuestion02,
        [Description("3rd Question contains invalid characters.")]
        ChallengeResponse_Register_Fail_RegularExpressionValidatorQuestion03,
        [Description("1st Question must consist of minimum {0} characters.")]
        ChallengeResponse_Register_Fail_RegularExpressionValidatorQuestion04,
        [Description("2nd Question must consist of minimum {0} characters.")]
        ChallengeResponse_Register_Fail_RegularExpressionValidatorQuestion05,
        [Description("3rd Question must consist of minimum {0} characters.")]
        ChallengeResponse_Register_Fail_RegularExpressionValidatorQuestion06,
        [Description("1st Question must consist of maximum {0} characters.")]
        ChallengeResponse_Register_Fail_RegularExpressionValidatorQuestion07,
        [Description("2nd Question must consist of maximum {0} characters.")]
        ChallengeResponse_Register_Fail_RegularExpressionValidatorQuestion08,
        [Description("3rd Question must consist of maximum {0} characters.")]
        ChallengeResponse_Register_Fail_RegularExpressionValidatorQuestion09,
        [Description("Answer and Confirm Answer are not identical!")]
        ChallengeResponse_Register_Fail_RegularExpressionValidatorQuestion10,
        /// <summary>
        /// Among the VAL members, VAL02_P puts the question in quotes through {0}. VAL04 takes two
        /// expected answer parts in {0} and {1}. VAL05_P to VAL08_P take the limit in {0} and the
        /// question in {1}, so 8 and Q give "Answer must consist of minimum 8 characters in
        /// question "Q"!". VAL01_P, VAL03_P and VAL09 take no arguments.
        /// </summary>
        [Description("You must enter a Question!")]
        ChallengeResponse_Register_Fail_VAL01_P,
        [Description("You must enter an Answer to all questions!")]
        ChallengeResponse_Register_Fail_VAL02,
        [Description("You must enter an Answer to question \"{0}\"!")]
        ChallengeResponse_Register_Fail_VAL02_P,
        [Description("You can choose each Question only once!")]
        ChallengeResponse_Register_Fail_VAL03_P,
        [Description("You have to enter one \"{0}\" and \"{1}\" as Answer!")]
        ChallengeResponse_Register_Fail_VAL04,
        [Description("Answer must consist of minimum {0} characters in question \"{1}\"!")]
        ChallengeResponse_Register_Fail_VAL05_P,
        [Description("Answer must consist of maximum {0} characters in question \"{1}\"!")]
        ChallengeResponse_Register_Fail_VAL06_P,
        [Description("Answer can only contain {0} alphabetical characters in question \"{1}\"!")]
        ChallengeResponse_Register_Fail_VAL07_P,
        [Description("Answer must contain maximum {0} sequential numerical characters in question \"{1}\"!")]
        ChallengeResponse_Register_Fail_VAL08_P,
        [Description("Privileged Question (MustHave) has not been set!")]
        ChallengeResponse_Register_Fail_VAL09,
        [Description("Congratulations! You have completed your challenge response registration!")]
        ChallengeResponse_Register_Success,
        /// <summary>
        /// Each authenticator that can be registered has a _Register_Success and a _Register_Fail
        /// member, and several add a _Register_Fail_WrongCode case. The wrong-code text "The code
        /// was not valid, please try again." is repeated word for word across TOTPAuthenticator,
        /// GemaltoSafeNet, GenericRadius and RSASecurID. Only the member, not the text, tells which
        /// authenticator failed.
        /// </summary>
        [Description("CodeCard Authenticator secret has been successfully registered.")]
        CodeCard_Register_Success,
        [Description("An error occurred while registering the CodeCard Authenticator secret.")]
        CodeCard_Register_Fail,
        /// <summary>
        /// The MitID registration members use the suffixes _Fail,
        /// _Fail_AnotherIdentifierRegistered, _Fail_RetryWithVariousReason,
        /// _Fail_NoIdentifierRegistered and _Success. The SAML registration members directly after
        /// them repeat the same five suffixes in the same order. An outcome shared by both can
        /// therefore be mapped onto either prefix by name.
        /// </summary>
        [Description("MitID identifier registration failed!")]
        MitID_Register_Fail,
        [Description("MitID identifier registration failed as the provided MitID OIDC identifier is already registered for another user!")]
        MitID_Register_Fail_AnotherIdentifierRegistered,
        [Description("MitID identifier registration failed, please retry or contact support!")]
        MitID_Register_Fail_RetryWithVariousReason,
        [Description("MitID identifier registration failed as a MitID OIDC identifier was not authenticated!")]
        MitID_Register_Fail_NoIdentifierRegistered,
        [Description("MitID identifier registration successful, you will be able to authenticate using MitID the next time you use our password reset portal!")]
        MitID_Register_Success,
        [Description("Registration of SAML Authenticator attribute failed!")]
        SAML_Register_Fail,
        [Description("Registration of SAML Authenticator attribute failed as the provided SAML Authenticator attribute is already registered for another user!")]
        SAML_Register_Fail_AnotherIdentifierRegistered,
        [Description("Registration of SAML Authenticator attribute failed, please retry or contact support!")]
        SAML_Register_Fail_RetryWithVariousReason,
        [Description("Registration failed as no SAML Authenticator attribute value was returned!")]
        SAML_Register_Fail_NoIdentifierRegistered,
        [Description("SAML Authenticator attribute registration successful, you will be able to authenticate using SAML Authenticator the next time you use our service!")]
        SAML_Register_Success,
        [Description("TOTP Authenticator secret has been successfully registered.")]
        TOTPAuthenticator_Register_Success,
        [Description("An error occurred while registering the TOTP Authenticator secret.")]
        TOTPAuthenticator_Register_Fail,
        [Description("The code was not valid, please try again.")]
        TOTPAuthenticator_Register_Fail_WrongCode,
        /// <summary>
        /// OktaCloud's wrong-code text is about a PIN Code and offers another logon method. It
        /// differs from the shared "The code was not valid" sentence used by the other
        /// authenticators that have a wrong-code member.
        /// </summary>
        [Description("Okta Cloud Push secret has been successfully registered.")]
        OktaCloud_Register_Success,
        [Description("An error occurred while registering the Okta Cloud Push secret.")]
        OktaCloud_Register_Fail,
        [Description("The PIN Code was not correct, please try again or use another method to log on.")]
        OktaCloud_Register_Fail_WrongCode,
        [Description("Gemalto SafeNet OTP secret has been successfully registered.")]
        GemaltoSafeNet_Register_Success,
        [Description("An error occurred while registering the Gemalto SafeNet OTP secret.")]
        GemaltoSafeNet_Register_Fail,
        [Description("The code was not valid, please try again.")]
        GemaltoSafeNet_Register_Fail_WrongCode,
        [Description("Generic RADIUS OTP secret has been successfully registered.")]
        GenericRadius_Register_Success,
        [Description("An error occurred while registering the Generic RADIUS OTP secret.")]
        GenericRadius_Register_Fail,
        [Description("The code was not valid, please try again.")]
        GenericRadius_Register_Fail_WrongCode,
        [Description("RSA SecurID OTP secret has been successfully registered.")]
        RSASecurID_Register_Success,
        [Description("An error occurred while registering the RSA SecurID OTP secret.")]
        RSASecurID_Register_Fail,
        [Description("The code was not valid, please try again.")]
        RSASecurID_Register_Fail_WrongCode,
        /// <summary>
        /// EnrollUser_Success and EnrollUser_Fail are a plain pair with no placeholders, each a
        /// single fixed sentence about whether the user account was enrolled.
        /// </summary>
        [Description("The user account has been enrolled.")]
        EnrollUser_Success,
        [Description("The user account was not enrolled.")]
        EnrollUser_Fail,
        /// <summary>
        /// This text matches ChallengeResponse_Authenticate_Fail word for word and needs the same
        /// six arguments. Its name ends in _Failed rather than _Fail, so code that builds member
        /// names from parts has to use this spelling.
        /// </summary>
        [Description("Please identify yourself by using {0} {1} {2} {3} {4} {5} authentications first!")]
        ChangePassword_Authenticate_Failed,
        [Description("Password change failed!")]
        ChangePassword_Fail,
        [Description("The user account is disabled. Please contact your administrator.")]
        ChangePassword_Fail_AccountDisabled,
        [Description("The user account is temporarily locked. Please contact your administrator.")]
        ChangePassword_Fail_AccountLocked,
        [Description("The user account is not allowed to change the password. Please contact your administrator.")]
        ChangePassword_Fail_CannotChangePwd,
        /// <summary>
        /// {0} is how many requirements must be met, {1} how many there are, and {2} the list of
        /// them. For example, 3, 4 and "upper case, lower case, digits, symbols" gives "Password
        /// must contain 3 of the following 4 complexity requirements: upper case, lower case,
        /// digits, symbols". ResetPassword_PwdComplexity uses the same three-slot layout.
        /// </summary>
        [Description("The password does not comply with the password policies. Password must contain {0} of the following {1} complexity requirements: {2}")]
        ChangePassword_Fail_PwdComplexity,
        [Description("The password does not comply with the password policies. Password cannot contain invalid characters like {0}.")]
        ChangePassword_Fail_PwdInvalidCharacters,
        [Description("The password does not comply with the password policies. Password cannot remember the last {0} passwords.")]
        ChangePassword_Fail_PwdHistory,
        /// <summary>
        /// {0} follows the word wait, so it is meant to be a duration phrase. Passing "1 day" reads
        /// "You must wait 1 day before trying again." A bare number would print with no unit.
        /// </summary>
        [Description("Password cannot be changed yet as the minimum time between changes not yet passed. You must wait {0} before trying again.")]
        ChangePassword_Fail_PwdMinAge,
        [Description("The password does not meet the minimum length requirement.")]
        ChangePassword_Fail_PwdMinLength,
        [Description("The password does not comply with the password policies.")]
        ChangePassword_Fail_PwdPolicy,
        /// <summary>
        /// VAL01 to VAL03 have no placeholders. VAL04 takes a field name, and VAL05 to VAL08 take
        /// one number each. ResetPassword_Fail_VAL01 to VAL08 repeat these texts one for one,
        /// except VAL01, which there asks for the User Logon Name instead of the New and Confirm
        /// Password.
        /// </summary>
        [Description("You must enter a value for New and Confirm Password.")]
        ChangePassword_Fail_VAL01,
        [Description("New password cannot be identical to the old one.")]
        ChangePassword_Fail_VAL02,
        [Description("Confirm password is not identical to new password!")]
        ChangePassword_Fail_VAL03,
        [Description("You must enter a value for {0}.")]
        ChangePassword_Fail_VAL04,
        [Description("The password does not meet the minimum length of {0} characters.")]
        ChangePassword_Fail_VAL05,
        [Description("The password does not meet the maximum length of {0} characters.")]
        ChangePassword_Fail_VAL06,
        [Description("The password does not meet the requirement of minimum {0} alphabetical characters.")]
        ChangePassword_Fail_VAL07,
        [Description("The password cannot contain more than {0} sequential numerical characters.")]
        ChangePassword_Fail_VAL08,
        /// <summary>
        /// ChangePassword_Success and CheckPoint_ChangePassword_Success carry the same sentence. A
        /// user cannot tell from the text which path changed the password.
        /// </summary>
        [Description("Password successfully changed!")]
        ChangePassword_Success,
        [Description("Password successfully changed!")]
        CheckPoint_ChangePassword_Success,

        /// <summary>
        /// {0} sits between two exclamation marks. If it is filled with one of the CheckPoint
        /// detail texts below, which end in "!", the result ends in "!!". For example, the text of
        /// CheckPoint_ChangePassword_Fail_108_FailedAuth gives "Check Point RemoteHelp was not able
        /// to change password! Authentication failed!!".
        /// </summary>
        [Description("Check Point RemoteHelp was not able to change password! {0}!")]
        CheckPoint_ChangePassword_Fail,
        /// <summary>
        /// The three-digit numbers in the CheckPoint names (101 to 111, 301 to 317, 500 and 501)
        /// are part of the names only. This member gets its value from its position. Casting 101 to
        /// Messages gives ChangePassword_Fail_PwdMinAge, which sits at position 101. Turning such a
        /// code into a member has to go through its name or a table.
        /// </summary>
        [Description("RemoteHelp data structure cannot be parsed!")]
        CheckPoint_ChangePassword_Fail_101_InvalidType,
        [Description("RemoteHelp data not found!")]
        CheckPoint_ChangePassword_Fail_102_InvalidXML,
        [Description("RemoteHelp data root is invalid or not found!")]
        CheckPoint_ChangePassword_Fail_103_InvalidXMLRoot,
        [Description("RemoteHelp information structure is not permitted!")]
        CheckPoint_ChangePassword_Fail_104_FailedInternalID,
        [Description("Authentication level does not contain required setting!")]
        CheckPoint_ChangePassword_Fail_105_FailedAuthLevel,
        [Description("Authentication account must be LDAP type!")]
        CheckPoint_ChangePassword_Fail_106_WrongAccountType,
        [Description("Authentication data is not provided!")]
        CheckPoint_ChangePassword_Fail_107_FailedAuthData,
        [Description("Authentication failed!")]
        CheckPoint_ChangePassword_Fail_108_FailedAuth,
        [Description("Passwords do not match!")]
        CheckPoint_ChangePassword_Fail_109_WrongPassword,
        [Description("Authentication module is required!")]
        CheckPoint_ChangePassword_Fail_110_MissingModuleTag,
        [Description("Authentication module is invalid!")]
        CheckPoint_ChangePassword_Fail_111_InvalidModuleTag,
        /// <summary>
        /// The 3xx members begin here, continuing the same naming scheme.
        /// CheckPoint_ChangePassword_Fail_307_FailedDecodeProxyData and
        /// CheckPoint_ChangePassword_Fail_314_FailedDecodeProxy share the text "Invalid Proxy
        /// account encoding!", so the text alone cannot say which of the two occurred.
        /// </summary>
        [Description("Input data is not provided!")]
        CheckPoint_ChangePassword_Fail_301_FailedInputData,
        [Description("Configuration information not provided!")]
        CheckPoint_ChangePassword_Fail_302_InvalidConfigData,
        [Description("XML input data syntax error!")]
        CheckPoint_ChangePassword_Fail_303_InvalidXMLSyntax,
        [Description("RemoteHelp data element root not found!")]
        CheckPoint_ChangePassword_Fail_304_FailedRootElement,
        [Description("Proxy account element not found!")]
        CheckPoint_ChangePassword_Fail_305_FailedProxyElement,
        [Description("Proxy account information not found!")]
        CheckPoint_ChangePassword_Fail_306_FailedProxyAccountData,
        [Description("Invalid Proxy account encoding!")]
        CheckPoint_ChangePassword_Fail_307_FailedDecodeProxyData,
        [Description("User account not found!")]
        CheckPoint_ChangePassword_Fail_308_NoClientUsername,
        [Description("Fail to update the password!")]
        CheckPoint_ChangePassword_Fail_309_FailedProxyAccountName,
        [Description("Failed to initialize the endpoint!")]
        CheckPoint_ChangePassword_Fail_310_FailedInitEndpoint,
        [Description("Remote Help type is invalid!")]
        CheckPoint_ChangePassword_Fail_311_InvalidRemoteHelpType,
        [Description("Failed to generate challenge!")]
        CheckPoint_ChangePassword_Fail_312_FailedToGetChallenge,
        [Description("Failed to generate helper id!")]
        CheckPoint_ChangePassword_Fail_313_FailedToGetHelperId,
        [Description("Invalid Proxy account encoding!")]
        CheckPoint_ChangePassword_Fail_314_FailedDecodeProxy,
        [Description("Authentication step is not supported!")]
        CheckPoint_ChangePassword_Fail_315_InvalidStep,
        [Description("Failed to generate response!")]
        CheckPoint_ChangePassword_Fail_316_FailedToGenerateResponse,
        [Description("Remote Help version is invalid!")]
        CheckPoint_ChangePassword_Fail_317_UnsupportedRemoteHelpVersion,
        /// <summary>
        /// The 500 and 501 members close the CheckPoint run. Adding another CheckPoint code must
        /// happen either inside this run, which shifts every later member, or after the last
        /// member, which keeps all existing values.
        /// </summary>
        [Description("Failed to initialize io stream input!")]
        CheckPoint_ChangePassword_Fail_500_InternalError,
        [Description("Input service is not available!")]
        CheckPoint_ChangePassword_Fail_501_ServiceNotAvailable,
        
        /// <summary>
        /// The BitLocker outcome members have a success and a general failure for identifying a
        /// recovery key, and two narrower identify failures: not specific enough, and not linked to
        /// the logged-in user. Then come a success and a failure for reading the key from Active
        /// Directory. None takes arguments.
        /// </summary>
        [Description("Recovery key identified!")]
        BitLocker_IdentifyRecoveryKeyId_Success,
        [Description("Failed to perform the BitLocker recovery key identification!")]
        BitLocker_IdentifyRecoveryKeyId_Fail,
        [Description("More specific information is required to identify the BitLocker key!")]
        BitLocker_IdentifyRecoveryKeyId_FailNotSpecificEnough,
        [Description("There is nos match between the specified BitLocker recovery key identification and the current logged in user!")]
        BitLocker_IdentifyRecoveryKeyId_FailNotAssociated,
        [Description("Recovery key retrieved from Active Directory")]
        BitLocker_GetRecoveryKey_Success,
        [Description("Failed to retrieve the recovery key from Active Directory!")]
        BitLocker_GetRecoveryKey_Fail,
        /// <summary>
        /// The CustomTask failure texts differ in what they tell the user to do: contact an
        /// administrator (Abort_P, and Fatal_P, which appends an underlying message through {0}),
        /// restart, or retry. CustomTask_Undefined is for a completion that has no message defined.
        /// </summary>
        [Description("Task failed! Contact administrator.")]
        CustomTask_Fail_Abort_P,
        [Description("Fatal error! Contact administrator. Original message: {0}")]
        CustomTask_Fail_Fatal_P,
        [Description("Task failed! Please restart.")]
        CustomTask_Fail_Restart,
        [Description("Internal error has occurred! Please retry.")]
        CustomTask_Fail_Retry,
        [Description("Task completed successfully!")]
        CustomTask_Success,
        [Description("Task completion message undefined!")]
        CustomTask_Undefined,
        /// <summary>
        /// EmailPin, HelpDeskPin and SmsPin share the suffixes _Fail, _Fail_VAL01, _GetsLocked,
        /// _HasNot, _IsExpired and _IsLocked. In all three, GetsLocked takes the failures allowed
        /// in {0} and the failures remaining in {1}, and IsLocked takes a number of seconds in {0}.
        /// </summary>
        [Description("PIN Code authentication failed.")]
        EmailPin_Authenticate_Fail,
        [Description("Please authenticate yourself by PIN Code.")]
        EmailPin_Authenticate_Fail_VAL01,
        [Description("The number of failed PIN Code authentications allowed is {0}, you have {1} remaining.")]
        EmailPin_Authenticate_GetsLocked,
        [Description("No PIN Code was send to you earlier.")]
        EmailPin_Authenticate_HasNot,
        [Description("The PIN Code is expired, please request a new one.")]
        EmailPin_Authenticate_IsExpired,
        [Description("You are temporary timelocked for {0} seconds, please wait to request your next PIN Code.")]
        EmailPin_Authenticate_IsLocked,
        [Description("You are authenticated using PIN Code.")]
        EmailPin_Authenticate_Success,
        /// <summary>
        /// The send failure here is named Email_Send_Fail, without the EmailPin prefix. A lookup
        /// built from the EmailPin prefix alone would not find it.
        /// </summary>
        [Description("Sending of the PIN Code failed, please try again later.")]
        Email_Send_Fail,
        /// <summary>
        /// {0} is followed directly by reached, so the argument needs to carry its own noun. "3
        /// attempts" gives "Maximum 3 attempts reached.", while a bare 3 reads "Maximum 3 reached."
        /// InvitationPin_Send_MaxReached and SmsPin_Send_MaxReached use the same sentence.
        /// </summary>
        [Description("Maximum {0} reached. Please try another authentication method or contact administrator.")]
        EmailPin_Send_MaxReached,
        /// <summary>
        /// The Error members hold the SMS send failures, two illegal-operation texts and the
        /// license problems. Error_FailedToSendSms has the same text as Email_Send_Fail and
        /// Sms_Send_Fail.
        /// </summary>
        [Description("Could not prepare the SMS message body for the PIN Code.")]
        Error_FailedToPrepareSms,
        [Description("Sending of the PIN Code failed, please try again later.")]
        Error_FailedToSendSms,
        [Description("Attempt of illegal operation.")]
        Error_IllegalOperation1,
        [Description("Attempt of illegal operation, action undefined or not performed.")]
        Error_IllegalOperation2,
        /// <summary>
        /// LicenseNotFound_P, LicenseSystemProblem_P and LicenseTampered_P end in {0} after a full
        /// sentence and a space. An empty argument leaves that trailing space in the output.
        /// Error_LicenseNotValid takes no argument.
        /// </summary>
        [Description("License does not exist. Please update license file in management console. {0}")]
        Error_LicenseNotFound_P,
        [Description("License is not valid. Please update license file in management console.")]
        Error_LicenseNotValid,
        [Description("System problem. {0}")]
        Error_LicenseSystemProblem_P,
        [Description("License is tampered. Please update license file in management console. {0}")]
        Error_LicenseTampered_P,
        [Description("Filter failed. Filter pattern returned empty. Filter details: {0}")]
        Filter_Fail_P,
        /// <summary>
        /// {0} is the user and {1} the password, so the formatted text itself contains a password.
        /// The same holds for HelpDeskPin_Assign_Success_P, ResetPassword_Generated_Success and
        /// Pgp_New_Temporary_Password. Wherever the formatted result is written, it carries that
        /// value with it.
        /// </summary>
        [Description("Password temporary for user {0} is: {1}")]
        HDX_Temp_Password_P1,
        /// <summary>
        /// In the HelpDeskPin group, _Assign_Fail asks the user to assign a new PIN.
        /// _Assign_Success has no placeholder, while _Assign_Success_P shows the assigned PIN
        /// through {0}. The _Send_ pair reports whether the email to the current HelpDesk operator
        /// went out.
        /// </summary>
        [Description("Please assign yourself a new PIN Code.")]
        HelpDeskPin_Assign_Fail,
        [Description("You must to enter a PIN Code.")]
        HelpDeskPin_Assign_Fail_VAL01,
        [Description("HelpDesk PIN Code has been assigned to you.")]
        HelpDeskPin_Assign_Success,
        [Description("Convenient PIN Code assigned to you is: {0}")]
        HelpDeskPin_Assign_Success_P,
        [Description("PIN Code authentication failed.")]
        HelpDeskPin_Authenticate_Fail,
        [Description("Please authenticate yourself by PIN Code.")]
        HelpDeskPin_Authenticate_Fail_VAL01,
        [Description("The number of failed PIN Code authentications allowed is {0}, you have {1} remaining.")]
        HelpDeskPin_Authenticate_GetsLocked,
        [Description("No PIN Code has been assinged to existing challenge response.")]
        HelpDeskPin_Authenticate_HasNot,
        [Description("The PIN Code is expired, you must assign yourself a new PIN Code.")]
        HelpDeskPin_Authenticate_IsExpired,
        [Description("You are temporary timelocked for {0} seconds, please wait to supply the next PIN Code.")]
        HelpDeskPin_Authenticate_IsLocked,
        [Description("Sending of the email to current HelpDesk operator has failed.")]
        HelpDeskPin_Send_Fail,
        [Description("An email has been sent to current HelpDesk operator.")]
        HelpDeskPin_Send_Success,
        [Description("At least one identification must be supplied. Please try again.")]
        IdentifyUser_Fail_RequiredFieldValidator01,
        /// <summary>
        /// Unlike the other PIN groups, both InvitationPin_Authenticate_GetsLocked and
        /// InvitationPin_Authenticate_IsLocked take a number of seconds in {0}. Passing the two
        /// counts used by EmailPin_Authenticate_GetsLocked here would show only the first count,
        /// followed by the word seconds.
        /// </summary>
        [Description("Authentication by Invitation PIN failed!")]
        InvitationPin_Authenticate_Fail,
        [Description("You must to enter a PIN Code.")]
        InvitationPin_Authenticate_Fail_VAL01,
        [Description("Maximum allowed authentication attempts reached, please try again in {0} seconds.")]
        InvitationPin_Authenticate_GetsLocked,
        [Description("Please request an Invitation PIN.")]
        InvitationPin_Authenticate_HasNot,
        [Description("The Invitation PIN Code has expired, please request a new one.")]
        InvitationPin_Authenticate_IsExpired,
        [Description("Too many failed authentication attempts recently, please try again in {0} seconds.")]
        InvitationPin_Authenticate_IsLocked,
        [Description("Authentication by Invitation PIN succeeded.")]
        InvitationPin_Authenticate_Success,
        [Description("Sending of the Invitation PIN email failed!")]
        InvitationPin_Send_Fail,
        [Description("Maximum {0} reached. Please try another authentication method or contact administrator.")]
        InvitationPin_Send_MaxReached,
        /// <summary>
        /// The KmdCics and KmdOpus runs hold the same 19 suffixes in the same order. Their texts
        /// are identical except for the system name in the CheckConnection texts. Adding a case to
        /// one run and not the other leaves the two out of step.
        /// </summary>
        [Description("Authentication failed.")]
        KmdCics_AuthenticationFailed,
        [Description("Password was not changed!")]
        KmdCics_ChangePassword_Failed,
        [Description("Password changed successfully!")]
        KmdCics_ChangePassword_Success,
        [Description("Connection to KMD CICS failed.")]
        KmdCics_CheckConnection_Failed,
        [Description("Connection to KMD CICS was successful.")]
        KmdCics_CheckConnection_Success,
        [Description("Connection failed, please check configuration settings.")]
        KmdCics_CheckPassword_Failed,
        [Description("Connection to endpoints was successful.")]
        KmdCics_CheckPassword_Success,
        [Description("Account cannot be found by the identification information provided, please try again!")]
        KmdCics_DiscoverAccounts_Failed,
        [Description("Account found by the identification information provided.")]
        KmdCics_DiscoverAccounts_Success,
        [Description("Account cannot be found by the account name provided, please try again!")]
        KmdCics_LookupAccount_Failed,
        [Description("The existance of the discovered account was confirmed.")]
        KmdCics_LookupAccount_Success,
        /// <summary>
        /// Fail1 to Fail3 give three distinct reasons for a rejected password change: the password
        /// was refused, it is locked against change, or the error is unknown. _Failed is the
        /// general reset failure. The digits in these names are not values.
        /// </summary>
        [Description("Password change failed. The new password supplied is rejected.")]
        KmdCics_ResetPassword_Fail1,
        [Description("Password change failed. The new password is locked for change by other front home services or the administrator.")]
        KmdCics_ResetPassword_Fail2,
        [Description("Password change failed. Unknown error occurred.")]
        KmdCics_ResetPassword_Fail3,
        [Description("Failed to reset password!")]
        KmdCics_ResetPassword_Failed,
        [Description("Password reset successfully!")]
        KmdCics_ResetPassword_Success,
        [Description("Failed to unlock locked account!")]
        KmdCics_UnlockAccount_Failed,
        [Description("Account unlocked successfully!")]
        KmdCics_UnlockAccount_Success,
        [Description("Old password incorrect!")]
        KmdCics_WrongOldPassword,
        [Description("Authentication failed.")]
        KmdOpus_AuthenticationFailed,
        [Description("Password was not changed!")]
        KmdOpus_ChangePassword_Failed,
        [Description("Password changed successfully!")]
        KmdOpus_ChangePassword_Success,
        [Description("Connection to KMD Opus failed.")]
        KmdOpus_CheckConnection_Failed,
        [Description("Connection to KMD Opus was successful.")]
        KmdOpus_CheckConnection_Success,
        [Description("Connection failed, please check configuration settings.")]
        KmdOpus_CheckPassword_Failed,
        [Description("Connection to endpoints was successful.")]
        KmdOpus_CheckPassword_Success,
        [Description("Account cannot be found by the identification information provided, please try again!")]
        KmdOpus_DiscoverAccounts_Failed,
        [Description("Account found by the identification information provided.")]
        KmdOpus_DiscoverAccounts_Success,
        [Description("Account cannot be found by the account name provided, please try again!")]
        KmdOpus_LookupAccount_Failed,
        [Description("The existance of the discovered account was confirmed.")]
        KmdOpus_LookupAccount_Success,
        [Description("Password change failed. The new password supplied is rejected.")]
        KmdOpus_ResetPassword_Fail1,
        [Description("Password change failed. The new password is locked for change by other front home services or the administrator.")]
        KmdOpus_ResetPassword_Fail2,
        [Description("Password change failed. Unknown error occurred.")]
        KmdOpus_ResetPassword_Fail3,
        [Description("Failed to reset password!")]
        KmdOpus_ResetPassword_Failed,
        [Description("Password reset successfully!")]
        KmdOpus_ResetPassword_Success,
        [Description("Failed to unlock locked account!")]
        KmdOpus_UnlockAccount_Failed,
        [Description("Account unlocked successfully!")]
        KmdOpus_UnlockAccount_Success,
        [Description("Old password incorrect!")]
        KmdOpus_WrongOldPassword,
        /// <summary>
        /// Message_Notavailable, NotAnError and Original_Msg_P are generic fillers. Only
        /// Original_Msg_P takes an argument, and it prints {0} after "Original message: ".
        /// </summary>
        [Description("N/A")]
        Message_Notavailable,
        [Description("SSL Required: To ensure secure transmission of information over the World Wide Web, this service now requires that all access be over HTTPS.")]
        MustUseHttp,
        [Description("SSL Required: To ensure secure transmission of information over the World Wide Web, this service now requires that all access be over HTTP.")]
        MustUseHttps,
        [Description("Not an error")]
        NotAnError,
        [Description("Original message: {0}")]
        Original_Msg_P,
        /// <summary>
        /// Password_Authenticate_GetsLocked takes the failures allowed and the failures remaining
        /// in {0} and {1}, like the PIN groups. Password_Authenticate_IsLocked has no placeholder,
        /// unlike their IsLocked texts, which take seconds.
        /// </summary>
        [Description("Authentication failed.")]
        Password_Authenticate_Fail,
        [Description("The user account is disabled. This means that the user account cannot be used to access restricted applications and services. Please unlock the user account then continue.")]
        Password_Authenticate_Fail_AccountDisabled,
        [Description("The modification to the user account failed because the Computer name is not recognized as a valid host in the local domain. Please specify a valid computer name then continue.")]
        Password_Authenticate_Fail_AccountLocked,
        [Description("As this user is blocked in HelpDesk, they cannot proceed further until unblocked!")]
        Password_Authenticate_Fail_HelpDeskClient_AccountLocked,
        [Description("User is not allowed to logon at this day and hour!")]
        Password_Authenticate_Fail_LogonHours,
        [Description("You must change your password at next logon!")]
        Password_Authenticate_Fail_MustChangePwd,
        [Description("You must enter a password!")]
        Password_Authenticate_Fail_VAL01,
        [Description("The number of failed authentications allowed is {0}, you have {1} remaining.")]
        Password_Authenticate_GetsLocked,
        [Description("Password cannot be empty.")]
        Password_Authenticate_HasNot,
        [Description("Your password is expired and must be changed.")]
        Password_Authenticate_IsExpired,
        [Description("You're account is locked, please contact your administrator.")]
        Password_Authenticate_IsLocked,
        /// <summary>
        /// Each of the two policy limits, maximum count and minimum age, comes in four forms: a
        /// Detail and a Message text, for both change and reset. The Detail texts take the wait in
        /// {0} and the Message texts take nothing. When no wait value is known, the Message form
        /// can be shown without a format argument.
        /// </summary>
        [Description("Maximum count of password changes in current time period has been reached, please wait {0} to try to change password again.")]
        PasswordPolicy_MaximumCountDetailChange,
        [Description("Maximum count of password resets in current time period has been reached, please wait {0} to try to reset password again.")]
        PasswordPolicy_MaximumCountDetailReset,
        [Description("Maximum count of password changes in current time period has been reached, please try to change password again later.")]
        PasswordPolicy_MaximumCountMessageChange,
        [Description("Maximum count of password resets in current time period has been reached, please try to reset password again later.")]
        PasswordPolicy_MaximumCountMessageReset,
        [Description("Last password was changed too recently, please wait {0} to try to change password again.")]
        PasswordPolicy_MinimumAgeDetailChange,
        [Description("Last password was changed too recently, please wait {0} to try to reset password again.")]
        PasswordPolicy_MinimumAgeDetailReset,
        [Description("Last password was changed too recently, please try to change password again later.")]
        PasswordPolicy_MinimumAgeMessageChange,
        [Description("Last password was changed too recently, please try to reset password again later.")]
        PasswordPolicy_MinimumAgeMessageReset,
        /// <summary>
        /// The Basic violation texts spell out their character classes in the sentence itself.
        /// Changing which characters a rule accepts leaves these lists out of date unless they are
        /// edited too.
        /// </summary>
        [Description("New password cannot be identical to current password!")]
        PasswordPolicy_Violation_Basic_CannotBeIdenticalToPrevious,
        [Description("New password cannot contain part of username or part of full name longer than 2 characters!")]
        PasswordPolicy_Violation_Basic_CannotContainDictionaryWords,
        [Description("New password does not comply with password policies!")]
        PasswordPolicy_Violation_Basic_MustComplyWithPasswordPolicy,
        [Description("Password must contain lower case letters (lower case letters: abcdefghijklmnopqrstuvwxyz)!")]
        PasswordPolicy_Violation_Basic_MustComplyWithPasswordPolicyLowerCaseLetters,
        [Description("Password must contain lower case letters (lower case European letters: àáâäæãåāăąabcćĉċčçďđèéêëēėęěĝġğģĥħìíîïĩīĭįıijĵķļĺľŀłńňņñòóôöõōŏőœŕŗřśŝšşťţŧùúûüũūŭůűųẃẁŵýÿỳŷźżž)!")]
        PasswordPolicy_Violation_Basic_MustComplyWithPasswordPolicyLowerCaseLettersEuropeanLanguages,
        [Description("Password must contain upper case letters (upper case letters: ABCDEFGHIJKLMNOPQRSTUVWXYZ)!")]
        PasswordPolicy_Violation_Basic_MustComplyWithPasswordPolicyUpperCaseLetters,
        [Description("Password must contain upper case letters (upper case European letters: ÀÁÂÄÆÃÅĀĂĄABCĆĈĊČÇĎĐÈÉÊËĒĖĘĚĜĠĞĢĤĦÌÍÎÏĨĪĬĮİIJĴĶĻĹĽĿŁŃŇŅÑÒÓÔÖÕŌŎŐŒŔŖŘŚŜŠŞŤŢŦÙÚÛÜŨŪŬŮŰŲẂẀŴÝŸỲŶŹŻŽ)!")]
        PasswordPolicy_Violation_Basic_MustComplyWithPasswordPolicyUpperCaseLettersEuropeanLanguages,
        [Description("Password must contain numeric characters (numeric characters: 0123456789)!")]
        PasswordPolicy_Violation_Basic_MustComplyWithPasswordPolicyNumericCharacters,
        /// <summary>
        /// This text, and the MicrosoftAD, MicrosoftAzureAD and CannotContainSpecialCharacters
        /// texts, contain literal { and } in their character lists and have no placeholder. Passed
        /// through String.Format they throw a FormatException. They can only be shown as plain text
        /// unless the braces are doubled. In the literals, \\ is one backslash and \" a quote.
        /// </summary>
        [Description("Password must contain special characters (special characters: !@#$%^&*-_+=[]{}|\\:,?/`~”’()<>;.)!")]
        PasswordPolicy_Violation_Basic_MustComplyWithPasswordPolicySpecialCharacters,
        [Description("Password must contain special characters (special characters: !\"#$%&’()*+,-./:;<=]@[\\^_`{|}~)!")]
        PasswordPolicy_Violation_Basic_MustComplyWithPasswordPolicySpecialCharactersMicrosoftAD,
        [Description("Password must contain special characters (special characters:	!\"#$%&\'()*,./:;?@[]^_`{|})!")]
        PasswordPolicy_Violation_Basic_MustComplyWithPasswordPolicySpecialCharactersMicrosoftAzureAD,
        [Description("Password must contain various characters (character types: upper case letters, lower case letters, numerics, special characters)!")]
        PasswordPolicy_Violation_Basic_MustComplyWithPasswordPolicyVariousCharacters,
        [Description("Password is found on a database of breach password lists! New password must be a unique password!")]
        PasswordPolicy_Violation_Basic_CannotBeBreachedPassword,
        [Description("New password cannot contain lower case letters (lower case letters: abcdefghijklmnopqrstuvwxyz)!")]
        PasswordPolicy_Violation_Basic_CannotContainLowerCaseLetters,
        [Description("New password cannot contain upper case letters (upper case letters: ABCDEFGHIJKLMNOPQRSTUVWXYZ)!")]
        PasswordPolicy_Violation_Basic_CannotContainUpperCaseLetters,
        [Description("New password cannot contain numeric characters (numeric characters: 0123456789)!")]
        PasswordPolicy_Violation_Basic_CannotContainNumericCharacters,
        [Description("New password cannot contain special characters (special characters: !@#$%^&*-_+=[]{}|\\:,?/`~”’()<>;.)!")]
        PasswordPolicy_Violation_Basic_CannotContainSpecialCharacters,
        /// <summary>
        /// Unicode and uncategorized characters are both defined in their texts as characters
        /// outside the classes shown by the sample Aa0/!. The two members differ only in the word
        /// used for those characters.
        /// </summary>
        [Description("New password cannot contain Unicode characters (unicode characters are characters not covered by character combinations: Aa0/!)!")]
        PasswordPolicy_Violation_Basic_CannotContainUnicodeCharacters,
        [Description("New password cannot contain uncategorized characters (uncategorized characters are characters not covered by character combinations: Aa0/!)!")]
        PasswordPolicy_Violation_Basic_CannotContainUncategorizedCharacters,
        [Description("New password cannot contain forbidden characters!")]
        PasswordPolicy_Violation_Basic_ExistenceOfForbidden,
        /// <summary>
        /// Maximum counts come in Zero, One and Multiple forms, and only Multiple takes {0}. A
        /// limit of 0 takes the Zero text, 1 the One text, and 3 the Multiple text, which reads
        /// "New password must contain maximum 3 lower case letters!". Passing 0 or 1 to Multiple
        /// would read awkwardly next to the dedicated forms.
        /// </summary>
        [Description("New password must contain no lower case letters!")]
        PasswordPolicy_Violation_Basic_MaximumCountOfLettersLowercaseZero,
        [Description("New password must contain maximum one lower case letters!")]
        PasswordPolicy_Violation_Basic_MaximumCountOfLettersLowercaseOne,
        [Description("New password must contain maximum {0} lower case letters!")]
        PasswordPolicy_Violation_Basic_MaximumCountOfLettersLowercaseMultiple,
        [Description("New password must contain no letters!")]
        PasswordPolicy_Violation_Basic_MaximumCountOfLettersZero,
        [Description("New password must contain maximum one letter!")]
        PasswordPolicy_Violation_Basic_MaximumCountOfLettersOne,
        [Description("New password must contain maximum {0} letters!")]
        PasswordPolicy_Violation_Basic_MaximumCountOfLettersMultiple,
        [Description("New password must contain no upper case letters!")]
        PasswordPolicy_Violation_Basic_MaximumCountOfLettersUppercaseZero,
        [Description("New password must contain maximum one upper case letter!")]
        PasswordPolicy_Violation_Basic_MaximumCountOfLettersUppercaseOne,
        [Description("New password must contain maximum {0} upper case letters!")]
        PasswordPolicy_Violation_Basic_MaximumCountOfLettersUppercaseMultiple,
        [Description("New password must contain no numeric digits!")]
        PasswordPolicy_Violation_Basic_MaximumCountOfNumbersZero,
        [Description("New password must contain maximum one numeric digit!")]
        PasswordPolicy_Violation_Basic_MaximumCountOfNumbersOne,
        [Description("New password must contain maximum {0} numeric digits!")]
        PasswordPolicy_Violation_Basic_MaximumCountOfNumbersMultiple,
        [Description("New password must contain no special characters!")]
        PasswordPolicy_Violation_Basic_MaximumCountOfSpecialZero,
        [Description("New password must contain no more than one special character!")]
        PasswordPolicy_Violation_Basic_MaximumCountOfSpecialOne,
        [Description("New password must contain maximum {0} special characters!")]
        PasswordPolicy_Violation_Basic_MaximumCountOfSpecialsMultiple,
        [Description("New password must contain no uncategorized characters!")]
        PasswordPolicy_Violation_Basic_MaximumCountOfUncategorizedZero,
        [Description("New password must contain maximum one uncategorized character!")]
        PasswordPolicy_Violation_Basic_MaximumCountOfUncategorizedOne,
        [Description("New password must contain maximum {0} uncategorized characters!")]
        PasswordPolicy_Violation_Basic_MaximumCountOfUncategorizedMultiple,
        /// <summary>
        /// MaximumLength and, further down, MinimumLength each take the length in {0}. For example,
        /// 8 in MinimumLength gives "The password must be 8 characters long!".
        /// </summary>
        [Description("The password must be maximum {0} character in length!")]
        PasswordPolicy_Violation_Basic_MaximumLength,
        /// <summary>
        /// Minimum counts have only One and Multiple forms and no Zero form, so a minimum of zero
        /// has no text here. Multiple takes the count in {0}, so 2 gives "New password must contain
        /// minimum 2 letters!".
        /// </summary>
        [Description("New password must contain minimum one letter!")]
        PasswordPolicy_Violation_Basic_MinimumCountOfLettersOne,
        [Description("New password must contain minimum {0} letters!")]
        PasswordPolicy_Violation_Basic_MinimumCountOfLettersMultiple,
        [Description("New password must contain minimum one upper case letter!")]
        PasswordPolicy_Violation_Basic_MinimumCountOfLettersUppercaseOne,
        [Description("New password must contain minimum {0} upper case letters!")]
        PasswordPolicy_Violation_Basic_MinimumCountOfLettersUppercaseMultiple,
        [Description("New password must contain minimum one lower case letter!")]
        PasswordPolicy_Violation_Basic_MinimumCountOfLettersLowercaseOne,
        [Description("New password must contain minimum {0} lower case letters!")]
        PasswordPolicy_Violation_Basic_MinimumCountOfLettersLowercaseMultiple,
        [Description("New password must contain minimum one numeric digit!")]
        PasswordPolicy_Violation_Basic_MinimumCountOfNumbersOne,
        [Description("New password must contain minimum {0} numeric digits!")]
        PasswordPolicy_Violation_Basic_MinimumCountOfNumbersMultiple,
        [Description("New password must contain minimum one special character!")]
        PasswordPolicy_Violation_Basic_MinimumCountOfSpecialOne,
        [Description("New password must contain minimum {0} special characters!")]
        PasswordPolicy_Violation_Basic_MinimumCountOfSpecialsMultiple,
        [Description("New password must contain minimum one uncategorized character!")]
        PasswordPolicy_Violation_Basic_MinimumCountOfUncategorizedOne,
        [Description("New password must contain minimum {0} uncategorized characters!")]
        PasswordPolicy_Violation_Basic_MinimumCountOfUncategorizedMultiple,
        [Description("The password must be {0} characters long!")]
        PasswordPolicy_Violation_Basic_MinimumLength,
        [Description("New password must start with a letter!")]
        PasswordPolicy_Violation_Basic_MustStartWithALetter,
        /// <summary>
        /// In the Complex group, the InSequence, RepeatedInTotal and RepeatedUninterupted texts
        /// have no placeholder. The InSequence2 and Uninterupted texts take the limit in {0}. The
        /// InSequence2 and Uninterupted texts for letters, lower case, upper case and numbers are
        /// identical, so these pairs show the same sentence.
        /// </summary>
        [Description("New password cannot contain more than one consecutive letter!")]
        PasswordPolicy_Violation_Complex_MaximumCountOfLettersInSequence,
        [Description("New password cannot contain more than {0} consecutive letters!")]
        PasswordPolicy_Violation_Complex_MaximumCountOfLettersInSequence2,
        [Description("New password cannot contain more than one consecutive lower case letter!")]
        PasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseInSequence,
        [Description("New password cannot contain more than {0} consecutive lower case letters!")]
        PasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseInSequence2,
        [Description("New password cannot contain more than one lower case letter!")]
        PasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseRepeatedInTotal,
        [Description("New password cannot contain a lower case letter more than once!")]
        PasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseRepeatedUninterupted,
        [Description("New password cannot contain more than {0} consecutive lower case letters!")]
        PasswordPolicy_Violation_Complex_MaximumCountOfLettersLowercaseUninterupted,
        [Description("New password cannot contain a letter more than once!")]
        PasswordPolicy_Violation_Complex_MaximumCountOfLettersRepeatedInTotal,
        [Description("New password cannot contain a letter more than once consecutively!")]
        PasswordPolicy_Violation_Complex_MaximumCountOfLettersRepeatedUninterupted,
        [Description("New password cannot contain more than {0} consecutive letters!")]
        PasswordPolicy_Violation_Complex_MaximumCountOfLettersUninterupted,
        [Description("New password cannot contain more than one consecutive upper case letter!")]
        PasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseInSequence,
        [Description("New password cannot contain more than {0} consecutive upper case letters!")]
        PasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseInSequence2,
        [Description("New password cannot contain more than one upper case letter!")]
        PasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseRepeatedInTotal,
        [Description("New password cannot contain an upper case letter more than once!")]
        PasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseRepeatedUninterupted,
        [Description("New password cannot contain more than {0} consecutive upper case letters!")]
        PasswordPolicy_Violation_Complex_MaximumCountOfLettersUppercaseUninterupted,
        [Description("New password cannot contain more than one consecutive numeric digit!")]
        PasswordPolicy_Violation_Complex_MaximumCountOfNumbersInSequence,
        [Description("New password cannot contain more than {0} consecutive numeric digits!")]
        PasswordPolicy_Violation_Complex_MaximumCountOfNumbersInSequence2,
        [Description("New password cannot contain more than one numeric digit!")]
        PasswordPolicy_Violation_Complex_MaximumCountOfNumbersRepeatedInTotal,
        [Description("New password cannot contain a numeric digit more than once!")]
        PasswordPolicy_Violation_Complex_MaximumCountOfNumbersRepeatedUninterupted,
        [Description("New password cannot contain more than {0} consecutive numeric digits!")]
        PasswordPolicy_Violation_Complex_MaximumCountOfNumbersUninterupted,
        /// <summary>
        /// The special-character Complex members have no InSequence forms, only RepeatedInTotal,
        /// RepeatedUninterupted and Uninterupted. Of these, only Uninterupted takes {0}.
        /// </summary>
        [Description("New password cannot contain more than one special character!")]
        PasswordPolicy_Violation_Complex_MaximumCountOfSpecialRepeatedInTotal,
        [Description("New password cannot contain a special character more than once!")]
        PasswordPolicy_Violation_Complex_MaximumCountOfSpecialRepeatedUninterupted,
        [Description("New password cannot contain more than {0} consecutive special characters!")]
        PasswordPolicy_Violation_Complex_MaximumCountOfSpecialUninterupted,
        /// <summary>
        /// {0} is the highest allowed prevalence of the password in breach lists. The two
        /// dictionary texts that follow take no argument and differ only in whether the forbidden
        /// words come from a file or a list.
        /// </summary>
        [Description("New password must be prevalent maximum {0} times!")]
        PasswordPolicy_Violation_BreachedPasswords_MaximumPrevalence,
        [Description("New password cannot contain forbidden words! Forbidden words otherwise specified in a file!")]
        PasswordPolicy_Violation_DictionaryComplex_ForbiddenWordsSpecifiedInFile,
        [Description("New password cannot contain forbidden words! Forbidden words otherwise specified in a list!")]
        PasswordPolicy_Violation_DictionaryComplex_ForbiddenWordsSpecifiedInList,
        /// <summary>
        /// Generic_Detail takes the reason in {0} and the detail in {1}. Generic_Detail2 contains
        /// \r\n, a carriage return and line feed. With X and Y it prints "Attribute validation
        /// error(s): X (Detail:", then a new line starting " [Y])".
        /// </summary>
        [Description("Password change failed: {0} (Detail: {1})")]
        PasswordPolicy_Violation_Generic_Detail,
        [Description("Attribute validation error(s): {0} (Detail:\r\n [{1}])")]
        PasswordPolicy_Violation_Generic_Detail2,
        [Description("Password change failed: {0}")]
        PasswordPolicy_Violation_Generic1,
        [Description("Attribute validation error(s): {0}")]
        PasswordPolicy_Violation_Generic2,
        /// <summary>
        /// Each HistoryBasic change limit, per day, hour, month, week and year and in total, takes
        /// the count in {0}. 2 in MaximumChangesPerDay gives "because maximum 2 changes per day has
        /// already been performed!".
        /// </summary>
        [Description("Chosen password cannot be used yet, because maximum {0} changes per day has already been performed!")]
        PasswordPolicy_Violation_HistoryBasic_MaximumChangesPerDay,
        [Description("Chosen password cannot be used, because maximum {0} changes per hour has already been performed!")]
        PasswordPolicy_Violation_HistoryBasic_MaximumChangesPerHour,
        [Description("Chosen password cannot be used, because maximum {0} changes per month has already been performed!")]
        PasswordPolicy_Violation_HistoryBasic_MaximumChangesPerMonth,
        [Description("Chosen password cannot be used, because maximum {0} changes per week has already been performed!")]
        PasswordPolicy_Violation_HistoryBasic_MaximumChangesPerWeek,
        [Description("Chosen password cannot be used, because maximum {0} changes per year has already been performed!")]
        PasswordPolicy_Violation_HistoryBasic_MaximumChangesPerYear,
        [Description("Chosen password cannot be used, because maximum {0} changes has already been performed!")]
        PasswordPolicy_Violation_HistoryBasic_MaximumChangesTotal,
        /// <summary>
        /// {0} comes before the words "password age", so a duration phrase fits it. "2 days" reads
        /// "minimum 2 days password age is mandatory".
        /// </summary>
        [Description("Password change is disallowed, minimum {0} password age is mandatory in order to change password!")]
        PasswordPolicy_Violation_HistoryBasic_MinimumPasswordAge,
        /// <summary>
        /// {0} is a time phrase and {1} a count of changes. "3 days" and 2 give "it has been used 3
        /// days ago and 2 changes ago!". MinimumPasswordsBeforeReuse takes only the count.
        /// </summary>
        [Description("Chosen password cannot be used, it has been used {0} ago and {1} changes ago!")]
        PasswordPolicy_Violation_HistoryComplex1_MinimumDaysBeforeReuse,
        [Description("Chosen password cannot be used, it has been used {0} changes ago!")]
        PasswordPolicy_Violation_HistoryComplex1_MinimumPasswordsBeforeReuse,
        /// <summary>
        /// HistoryComplex2 names spell out each option: case-sensitive or case-insensitive,
        /// previous or older passwords, and for variance whether the ending is dropped. This gives
        /// 4 sequence-reuse members, 8 character-variance members and 1 length-variance member,
        /// which covers the previous password only. Each takes one number in {0}.
        /// </summary>
        [Description("Chosen password cannot be used, {0} consecutive characters similarity to older password has been encountered (case-insensitive)!")]
        PasswordPolicy_Violation_HistoryComplex2_MaximumCharacterSequenceReuseCaseInsensitiveFromOlderPasswords,
        [Description("Chosen password cannot be used, {0} consecutive characters similarity to previous password has been encountered (case-insensitive)!")]
        PasswordPolicy_Violation_HistoryComplex2_MaximumCharacterSequenceReuseCaseInsensitiveFromPreviousPassword,
        [Description("Chosen password cannot be used, {0} consecutive characters similarity to older password has been encountered (case-sensitive)!")]
        PasswordPolicy_Violation_HistoryComplex2_MaximumCharacterSequenceReuseCaseSensitiveFromOlderPasswords,
        [Description("Chosen password cannot be used, {0} consecutive characters similarity to previous password has been encountered (case-sensitive)!")]
        PasswordPolicy_Violation_HistoryComplex2_MaximumCharacterSequenceReuseCaseSensitiveFromPreviousPassword,
        [Description("Chosen password cannot be used, less then {0} caracter variance to older password has been encountered (case-insensitive, drop ending)!")]
        PasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseInsensitiveDropEndingFromOlderPasswords,
        [Description("Chosen password cannot be used, less then {0} caracter variance to previous password has been encountered (case-insensitive, drop ending)!")]
        PasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseInsensitiveDropEndingFromPreviousPassword,
        [Description("Chosen password cannot be used, less then {0} caracter variance to older password has been encountered (case-insensitive)!")]
        PasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseInsensitiveFromOlderPasswords,
        [Description("Chosen password cannot be used, less then {0} caracter variance to previous password has been encountered (case-insensitive)!")]
        PasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseInsensitiveFromPreviousPassword,
        [Description("Chosen password cannot be used, less then {0} caracter variance to older password has been encountered (case-sensitive, drop ending)!")]
        PasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseSensitiveDropEndingFromOlderPasswords,
        [Description("Chosen password cannot be used, less then {0} caracter variance to previous password has been encountered (case-sensitive, drop ending)!")]
        PasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseSensitiveDropEndingFromPreviousPassword,
        [Description("Chosen password cannot be used, less then {0} caracter variance to older password has been encountered (case-sensitive)!")]
        PasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseSensitiveFromOlderPasswords,
        [Description("Chosen password cannot be used, less then {0} caracter variance to previous password has been encountered (case-sensitive)!")]
        PasswordPolicy_Violation_HistoryComplex2_MinimumCharacterVarianceCaseSensitiveFromPreviousPassword,
        [Description("Chosen password cannot be used, less then {0} length variance to previous password has been encountered!")]
        PasswordPolicy_Violation_HistoryComplex2_MinimumLengthVarianceFromPreviousPassword,
        /// <summary>
        /// The Pgp reset members run from the temporary-password text, which shows the password in
        /// {0}, through the token and device requirements and an unreachable server, to success and
        /// an unknown email. Only Pgp_New_Temporary_Password takes an argument.
        /// </summary>
        [Description("Pgp password reset: new temporary password is {0} .")]
        Pgp_New_Temporary_Password,
        [Description("PGP User account requires at least one out of Activation email, recovery token or GPG token!")]
        Pgp_ResetPassword_NoToken,
        [Description("PGP User account requires at least one out of Activation email recipient, recovery token holder or GPG USB device owner!")]
        Pgp_ResetPassword_NoUserDevice,
        [Description("Cannot connect to Manager API!")]
        Pgp_ResetPassword_PgpServerUnavailable,
        [Description("Your password has been reset, please check your email for new password.")]
        Pgp_ResetPassword_Success,
        [Description("User not found with specified email!")]
        Pgp_ResetPassword_UserNotFound,
        
        /// <summary>
        /// Pm_User_ClientNotInGroup has no argument. Its _P1 twin names the group in {0}. The
        /// Pm_User and Pm_UserIdentity members that follow take no arguments, including those whose
        /// names end in _P.
        /// </summary>
        [Description("Client not member of user sub group!")]
        Pm_User_ClientNotInGroup,
        [Description("Client is not member of user sub group {0}!")]
        Pm_User_ClientNotInGroup_P1,
        /// <summary>
        /// There is one GotLockedByFailedAuth member for each of exactly these seven methods:
        /// ChallengeResponse, HelpDeskPin, SmsPin, EmailPin, InvitationPin, CodeCard and
        /// TOTPAuthenticator. Their texts are phrases built from the member names rather than
        /// sentences.
        /// </summary>
        [Description("PmAccountStatus Is Locked")]
        Pm_PmAccountStatus_IsLocked,
        [Description("PmAccountStatus GotLocked By Failed Authentication ChallengeResponse")]
        Pm_PmAccountStatus_GotLockedByFailedAuthChallengeResponse,
        [Description("PmAccountStatus GotLocked By Failed Authentication HelpDeskPin")]
        Pm_PmAccountStatus_GotLockedByFailedAuthHelpDeskPin,
        [Description("PmAccountStatus GotLocked By Failed Authentication SmsPin")]
        Pm_PmAccountStatus_GotLockedByFailedAuthSmsPin,
        [Description("PmAccountStatus GotLocked By Failed Authentication EmailPin")]
        Pm_PmAccountStatus_GotLockedByFailedAuthEmailPin,
        [Description("PmAccountStatus GotLocked By Failed Authentication InvitationPin")]
        Pm_PmAccountStatus_GotLockedByFailedAuthInvitationPin,
        [Description("PmAccountStatus GotLocked By Failed Authentication CodeCard")]
        Pm_PmAccountStatus_GotLockedByFailedAuthCodeCard,
        [Description("PmAccountStatus GotLocked By Failed Authentication TOTPAuthenticator")]
        Pm_PmAccountStatus_GotLockedByFailedAuthTOTPAuthenticator,
        [Description("User not allowed!")]
        Pm_User_NotAllowed_P,
        [Description("User not allowed to assign themself a HelpDesk PIN Code!")]
        Pm_User_NotAllowedHelpDeskPinAssign,
        [Description("User not allowed to send a HelpDesk PIN Code!")]
        Pm_User_NotAllowedHelpDeskPinSend,
        [Description("User not allowed to view the HelpDesk PIN Code!")]
        Pm_User_NotAllowedHelpDeskPinView,
        [Description("User not allowed logged in as a Client!")]
        Pm_User_NotLoggedInAs_P,
        [Description("User not member of user sub group but is member of other Authentication User groups!")]
        Pm_User_NotMemberOf_P,
        [Description("User not member of configured Authentication HelpDesk group!")]
        Pm_User_NotMemberOfHelpDeskGroup,
        [Description("User is not member of configured Authentication User group!")]
        Pm_User_NotMemberOfPmUserGroup,
        [Description("User account Disabled!")]
        Pm_UserIdentity_Disabled,
        [Description("User account Expired!")]
        Pm_UserIdentity_Expired,
        [Description("Unknown information!")]
        Pm_UserIdentity_Fail_VAL01,
        [Description("No User account found or matching information supplied!")]
        Pm_UserIdentity_NotFound,
        [Description("User Profile")]
        Pm_UserIdentity_Profile,
        [Description("Please do not refresh the current page!")]
        RefreshPageNotAllowed,
        /// <summary>
        /// RegisterMitID_, RegisterSAML_ and RegisterTOTPAuthenticator_ form a second set of
        /// registration texts beside MitID_Register_, SAML_Register_ and
        /// TOTPAuthenticator_Register_. Their wording differs, so the member chosen decides which
        /// sentence the user reads.
        /// </summary>
        [Description("User information saved successfully!")]
        RegisterUserInformation_Success,
        [Description("MitID identifier could not be registered successfully!")]
        RegisterMitID_Failure,
        [Description("Attribute with MitID identifier has been successfully registered!")]
        RegisterMitID_Success,
        [Description("Attribute with SAML Authenticator value could not be registered successfully!")]
        RegisterSAML_Failure,
        [Description("Attribute with SAML Authenticator value has been successfully registered!")]
        RegisterSAML_Success,
        [Description("Attribute with TOTP Authenticator secret could not be registered successfully!")]
        RegisterTOTPAuthenticator_Failure,
        [Description("Attribute with TOTP Authenticator secret has been successfully registered!")]
        RegisterTOTPAuthenticator_Success,
        [Description("Organization information not found!")]
        Repository_OrganizationNotFound,
        [Description("User context not found!")]
        Repository_UserContextNotFound,
        /// <summary>
        /// ResetPassword_AccountDisabled, ResetPassword_AccountLocked and
        /// ResetPassword_CannotChangePwd have the same texts as their ChangePassword_Fail_
        /// counterparts, but without _Fail_ in the name. Code that builds the reset name from the
        /// change name must drop that part.
        /// </summary>
        [Description("The user account is disabled. Please contact your administrator.")]
        ResetPassword_AccountDisabled,
        [Description("The user account is temporarily locked. Please contact your administrator.")]
        ResetPassword_AccountLocked,
        [Description("The user account is not allowed to change the password. Please contact your administrator.")]
        ResetPassword_CannotChangePwd,
        [Description("Password reset failed!")]
        ResetPassword_Fail,
        /// <summary>
        /// Unlike ChangePassword_Fail_PwdHistory, this text names the history policy. It takes the
        /// count in {0} the same way.
        /// </summary>
        [Description("The password does not comply with the history policy. Password cannot remember the last {0} passwords.")]
        ResetPassword_Fail_PwdHistory,
        [Description("The password does not comply with the password policies.")]
        ResetPassword_Fail_PwdPolicy,
        [Description("You must enter a value for the User Logon Name.")]
        ResetPassword_Fail_VAL01,
        [Description("New password cannot be identical to the old one.")]
        ResetPassword_Fail_VAL02,
        [Description("Confirm password is not identical to new password!")]
        ResetPassword_Fail_VAL03,
        [Description("You must enter a value for {0}.")]
        ResetPassword_Fail_VAL04,
        [Description("The password does not meet the minimum length of {0} characters.")]
        ResetPassword_Fail_VAL05,
        [Description("The password does not meet the maximum length of {0} characters.")]
        ResetPassword_Fail_VAL06,
        [Description("The password does not meet the requirement of minimum {0} alphabetical characters.")]
        ResetPassword_Fail_VAL07,
        [Description("The password cannot contain more than {0} sequential numerical characters.")]
        ResetPassword_Fail_VAL08,
        /// <summary>
        /// VAL09 repeats VAL04's "You must enter a value for {0}" but ends with "!" instead of ".".
        /// The two members stay distinct only by name and that mark.
        /// </summary>
        [Description("You must enter a value for {0}!")]
        ResetPassword_Fail_VAL09,
        [Description("Maximum count of password resets in current time period has been reached, please try to reset password again later.")]
        ResetPassword_MaximumCount,
        /// <summary>
        /// MultiTarget_Fail reports partial success, where the reset went through on some systems
        /// and failed on others. ResetPasswordV2_NoTargets reports that no target was chosen at
        /// all. Neither takes an argument.
        /// </summary>
        [Description("Password reset failed! Reset succeeded on some systems but failed on one or more systems! Please try again or contact administrator.")]
        ResetPassword_MultiTarget_Fail,
        [Description("The new password does not comply with the password policies. Password must contain {0} of the following {1} complexity requirements: {2}")]
        ResetPassword_PwdComplexity,
        [Description("The new password does not comply with the password policies. Password cannot contain invalid characters like {0}.")]
        ResetPassword_PwdInvalidCharacters,
        [Description("Password cannot be changed yet as the minimum time between changes not yet passed. You must wait {0} before trying again.")]
        ResetPassword_PwdMinAge,
        [Description("The new password does not meet the minimum length requirement.")]
        ResetPassword_PwdMinLength,
        /// <summary>
        /// ResetPassword_Success, ResetPassword_Generated_Success and ResetPassword_Success_Sync
        /// differ in what follows the success sentence. Generated_Success shows the new password in
        /// {0}, and Success_Sync adds the sentence about synchronization.
        /// </summary>
        [Description("Password successfully reset!")]
        ResetPassword_Success,
        [Description("Password has been reset! New password is: {0}")]
        ResetPassword_Generated_Success,
        [Description("Password successfully reset! The reset will be synchronized to other systems shortly.")]
        ResetPassword_Success_Sync,
        [Description("Password reset failed, no targets are selected!")]
        ResetPasswordV2_NoTargets,
        /// <summary>
        /// The ServiceProvider texts are short status phrases. ServiceProvider_User_Not_Found ends
        /// in a space, so comparing its text exactly needs that space. Only
        /// ServiceProvider_User_Not_Memberof_Speusers_P1 takes an argument, the groups, in {0}.
        /// </summary>
        [Description("Service Provider Local Login Fail!")]
        ServiceProvider_Locallogin_Fail,
        [Description("Service Provider Configuration has error")]
        ServiceProvider_Org_Config_Error_P2,
        [Description("User gets loggedin")]
        ServiceProvider_User_Gets_Loggedin,
        [Description("User gets loggedout")]
        ServiceProvider_User_Gets_Loggedout,
        [Description("User is loggedin")]
        ServiceProvider_User_Is_Loggedin,
        [Description("User Not Found ")]
        ServiceProvider_User_Not_Found,
        [Description("User is not member of configured Authentication User groups {0}")]
        ServiceProvider_User_Not_Memberof_Speusers_P1,
        [Description("User is not loggedin")]
        ServiceProvider_User_Wasnot_Loggedin,
        /// <summary>
        /// Session_Timeout puts {0} after until, so it reads as a point in time. Session_Timeout_V2
        /// puts {0} after within, so it reads as a span. The same value in both would read
        /// differently.
        /// </summary>
        [Description("System is locked until: {0}")]
        Session_Timeout,
        [Description("You must evulate the challenge within: {0}")]
        Session_Timeout_V2,
        [Description("PIN Code authentication failed.")]
        SmsPin_Authenticate_Fail,
        [Description("Please authenticate yourself by PIN Code.")]
        SmsPin_Authenticate_Fail_VAL01,
        [Description("The number of failed PIN Code authentications allowed is {0}, you have {1} remaining.")]
        SmsPin_Authenticate_GetsLocked,
        /// <summary>
        /// Unlike the EmailPin and HelpDeskPin HasNot texts, this one says the PIN Code must be
        /// used in the same session and on the same client as requested.
        /// </summary>
        [Description("No PIN Code was found. The PIN Code must be used in the same session and on the same client as requested.")]
        SmsPin_Authenticate_HasNot,
        [Description("The PIN Code is expired, please request a new.")]
        SmsPin_Authenticate_IsExpired,
        [Description("You are temporary timelocked for {0} seconds, please wait to request your next PIN Code.")]
        SmsPin_Authenticate_IsLocked,
        [Description("You are authenticated using PIN Code.")]
        SmsPin_Authenticate_Success,
        [Description("Sending of the PIN Code failed, please try again later.")]
        Sms_Send_Fail,
        [Description("Maximum {0} reached. Please try another authentication method or contact administrator.")]
        SmsPin_Send_MaxReached,
        /// <summary>
        /// MitID_Authenticate_Fail_RetryWithVariousReason has the same text as
        /// MitID_Register_Fail_RetryWithVariousReason. The two can only be told apart by member.
        /// </summary>
        [Description("MitID was unable to authenticate you!")]
        MitID_Authenticate_Fail,
        [Description("MitID authentication failed as the provided MitID OIDC identifier is already registered for another user!")]
        MitID_Authenticate_Fail_AnotherIdentifierRegistered,
        [Description("MitID identifier registration failed, please retry or contact support!")]
        MitID_Authenticate_Fail_RetryWithVariousReason,
        [Description("MitID authentication failed as a MitID OIDC identifier is not registered for the user!")]
        MitID_Authenticate_Fail_NoIdentifierRegistered,
        [Description("You are authenticated using MitID!")]
        MitID_Authenticate_Success,
        /// <summary>
        /// SAML_Authenticate has two AnotherIdentifierRegistered and two RetryWithVariousReason
        /// members, numbered 1 and 2 in their names, each with its own wording. Choosing between
        /// them picks the sentence, not a different code path in this enum.
        /// </summary>
        [Description("Failed to authenticate you by SAML Authenticator!")]
        SAML_Authenticate_Fail,
        [Description("Authentication by SAML Identity Provider option failed, because the issued authentication cannot be associated with a local user account!")]
        SAML_Authenticate_Fail_AnotherIdentifierRegistered1,
        [Description("Authentication failed as the provided SAML Authenticator attribute is already registered for another user!")]
        SAML_Authenticate_Fail_AnotherIdentifierRegistered2,
        [Description("Authentication by SAML Identity Provider option failed, because the data provided by the issuer is not sufficient to create a local user account!")]
        SAML_Authenticate_Fail_RetryWithVariousReason1,
        [Description("Authentication failed as an SAML Authenticator Provider token attribute was not provided!")]
        SAML_Authenticate_Fail_RetryWithVariousReason2,
        [Description("Authentication by SAML Identity Provider option failed, because the issuer has failed to authenticate the user!")]
        SAML_Authenticate_Fail_NoIdentifierRegistered,
        [Description("You are authenticated using SAML Authenticator!")]
        SAML_Authenticate_Success,
        /// <summary>
        /// System_Error_P takes a message. _P1 takes an exception type, and _P2 takes the type and
        /// then the message. The V2 members carry the same texts as their plain counterparts. For
        /// example, "IOException" and "Disk full" in System_Error_P2 end the sentence with
        /// "Exception type: IOException, Message: Disk full".
        /// </summary>
        [Description("System error! Please contact Password Manager Pro.")]
        System_Error,
        [Description("System error! Please contact Password Manager Pro. Original message: {0}")]
        System_Error_P,
        [Description("System error! Please contact Password Manager Pro. Exception type: {0}")]
        System_Error_P1,
        [Description("System error! Please contact Password Manager Pro. Exception type: {0}, Message: {1}")]
        System_Error_P2,
        [Description("System error! Please contact Password Manager Pro.")]
        System_Error_V2,
        [Description("System error! Please contact Password Manager Pro. Exception type: {0}")]
        System_Error_V2_P1,
        [Description("System error! Please contact Password Manager Pro. Exception type: {0}, Message: {1}")]
        System_Error_V2_P2,
        [Description("The remote certificate is invalid according to the validation procedure!")]
        SystemError_InvalidServerCertificate,
        [Description("Get real error code")]
        TODO_GetRealCode,
        /// <summary>
        /// Both TrackController texts end with a space inside the literal. Exact text comparisons
        /// or length checks must count it.
        /// </summary>
        [Description("Changes are forbidden, please cancel the change and start over by selecting a variant! ")]
        TrackController_ChangeForbidden,
        [Description("Enter username and password first to select a variant! ")]
        TrackController_NoValidVariant,
        [Description("Please specify the new password!")]
        Validate_03,
        [Description("Password cannot contain more than 1 consecutive letter!")]
        Validate_04,
        [Description("Password cannot contain more than 1 lower case letter!")]
        Validate_05,
        [Description("Password cannot contain more than {1} consecutive letters!")]
        Validate_Password_01_P1,
        /// <summary>
        /// {0} is the maximum number of lower case letters, so 2 gives "Password cannot contain
        /// more than 2 lower case letters!".
        /// </summary>
        [Description("Password cannot contain more than {0} lower case letters!")]
        Validate_Password_02_P2,
        [Description("Password cannot contain more than {1} consecutive letters!")]
        Validate_Password_03_P1,
        [Description("Password cannot contain more than {1} consecutive letters!")]
        Validate_Password_04_P1,
        /// <summary>
        /// {0} is the addressee and {1} the link, in that order. The email and SMS bodies are
        /// identical, and so are the two subjects. Only the member shows which channel was meant.
        /// </summary>
        [Description("Dear {0}, please click here {1} to verify the missing attributes.")]
        VerifyUserData_EmailBody_P1,
        [Description("Request to verify user account data.")]
        VerifyUserData_EmailSubject,
        [Description("Verification request sending has failed, please try again later.")]
        VerifyUserData_FailedToSendEmail,
        [Description("Failed to send SMS pin, please try again later.")]
        VerifyUserData_FailedToSendPin,
        [Description("Illegal email address!")]
        VerifyUserData_IllegalEmail,
        [Description("Illegal mobile phone number!")]
        VerifyUserData_IllegalMobile,
        [Description("Illegal value parsed to page.")]
        VerifyUserData_IllegalValueParsedToPage,
        [Description("Dear {0}, please click here {1} to verify the missing attributes.")]
        VerifyUserData_SmsBody_P1,
        [Description("Request to verify user account data.")]
        VerifyUserData_SmsSubject,
        [Description("Failed to verify data, please try again later.")]
        VerifyUserData_WrongResponse,
        /// <summary>
        /// Each WS text starts with the literal prefix "WS: " and takes no argument. The five
        /// members cover an unauthenticated client application, input that could not be decoded,
        /// untrusted input, output that could not be encoded, and an unknown problem.
        /// </summary>
        [Description("WS: Client application not authenticated.")]
        WS_ClientApplNotAuthenticated,
        [Description("WS: Suppled input data could not be decoded.")]
        WS_InputDataNotDecoded,
        [Description("WS: Suppled input data is not trusted and will not be processed!")]
        WS_InputDataNotTrusted,
        [Description("WS: Output data could not be encoded.")]
        WS_OutputDataNotEncoded,
        [Description("WS: Unknown problem.")]
        WS_UnknownProblem,
        [Description("TOTP Authenticator authentication failed.")]
        TOTPAuthenticator_Authenticate_Fail,
        [Description("The code was not valid, please try again.")]
        TOTPAuthenticator_Authenticate_Fail_WrongCode,
        [Description("No secret was send to your earlier.")]
        TOTPAuthenticator_Authenticate_Fail_NoTOTPAuthenticatorSecretRegistered,
        [Description("You are authenticated using TOTP Authenticator.")]
        TOTPAuthenticator_Authenticate_Success,
        /// <summary>
        /// The connection-problem text names port 443 as literal text. Nothing here reads a
        /// configured port, so a change of port leaves this message as written.
        /// </summary>
        [Description("API call failed, because a connection could not be established. Please verify that System error - configuration, Network connectivity and that Duo Security host is accepting connections on Port 443.")]
        DuoSecurity_APICall_Fail_ConnectionProblem,
        [Description("System error - configuration. Authentication failed.")]
        DuoSecurity_APICall_Fail_InvalidConfig,
        [Description("Authentication failed.")]
        DuoSecurity_Authenticate_Fail,
        [Description("The username provided has not been enrolled with Duo Security. Please verify that the username provided is correct and that it is setup to authenticate with Duo Mobile in the Admin Panel.")]
        DuoSecurity_Authenticate_Fail_AccountNotEnrolled,
        [Description("You are authenticated using Duo Security.")]
        DuoSecurity_Authenticate_Success,
        /// <summary>
        /// DuoSecurityAPI, OktaCloud, GemaltoSafeNet, GenericRadius, RSASecurID, SmartCard and the
        /// three IdentityVerificationBy groups each have _AuthenticateProgress_ and _Authenticate_
        /// members. Within each group the Fail texts match each other and the Success texts match
        /// each other.
        /// </summary>
        [Description("Authentication failed.")]
        DuoSecurityAPI_AuthenticateProgress_Fail,
        [Description("You are authenticated using Duo Security API.")]
        DuoSecurityAPI_AuthenticateProgress_Success,
        [Description("Authentication failed.")]
        DuoSecurityAPI_Authenticate_Fail,
        /// <summary>
        /// Waiting, Rejected, WrongCode and Timeout give separate texts for the outcomes of a
        /// second-factor request that is still pending. OktaCloud repeats the same four suffixes
        /// with its own wording about approving on a phone.
        /// </summary>
        [Description("To finish authentication, you still need to confirm your request with an additional authentication factor (such as your phone or token device). If this message persists after you have entered your second factor, please contact your system administrator.")]
        DuoSecurityAPI_Authenticate_Fail_Waiting,
        [Description("Login request was denied. This usually means the PIN code you requested was not entered into Duo Security after a successful login.")]
        DuoSecurityAPI_Authenticate_Fail_Rejected,
        [Description("The code was not valid, please try again.")]
        DuoSecurityAPI_Authenticate_Fail_WrongCode,
        [Description("You didn't authenticate in time, please try again.")]
        DuoSecurityAPI_Authenticate_Fail_Timeout,
        [Description("You are authenticated using Duo Security API.")]
        DuoSecurityAPI_Authenticate_Success,
        [Description("Authentication failed.")]
        OktaCloud_AuthenticateProgress_Fail,
        [Description("You are authenticated using Okta Cloud.")]        
        OktaCloud_AuthenticateProgress_Success,
        [Description("Authentication failed.")]
        OktaCloud_Authenticate_Fail,
        [Description("To finish authentication, you still need to approve Password Manager Pro application on your smart phone. If this message persists after you have approved the login, please contact your system administrator.")]
        OktaCloud_Authenticate_Fail_Waiting,
        [Description("Login request was denied. Maybe you didn't approve the authentication request on your smart phone within the timeout period, however if this persists for more then couple of tries please contact your system administrator.")]
        OktaCloud_Authenticate_Fail_Rejected,
        [Description("The PIN Code was not correct, please try again or use another method to log on.")]        
        OktaCloud_Authenticate_Fail_WrongCode,
        [Description("No Login request was sent. This login method requires selecting your unique number from the Okta Verify app in a specific amount of time. Please try again or use another login method.")]
        OktaCloud_Authenticate_Fail_Timeout,        
        [Description("You are authenticated using Okta Cloud.")]
        OktaCloud_Authenticate_Success,
        [Description("Authentication failed.")]
        GemaltoSafeNet_Authenticate_Fail,
        [Description("You are authenticated using Gemalto SafeNet OTP.")]
        GemaltoSafeNet_Authenticate_Success,
        [Description("Authentication failed.")]
        GemaltoSafeNet_AuthenticateProgress_Fail,
        [Description("You are authenticated using Gemalto SafeNet OTP.")]
        GemaltoSafeNet_AuthenticateProgress_Success,
        [Description("Authentication failed.")]
        GenericRadius_Authenticate_Fail,
        [Description("You are authenticated using Generic RADIUS OTP.")]
        GenericRadius_Authenticate_Success,
        [Description("Authentication failed.")]
        GenericRadius_AuthenticateProgress_Fail,
        [Description("You are authenticated using Generic RADIUS OTP.")]
        GenericRadius_AuthenticateProgress_Success,
        [Description("Authentication failed.")]
        RSASecurID_Authenticate_Fail,
        [Description("Authentication failed, you entered a repeated PASSCODE. Please wait until the Tokencode on RSA SecurID token has changed and try again.")]
        RSASecurID_Authenticate_Fail_RepeatedPasscode,
        [Description("Authentication failed, the new PIN you entered is unacceptable. Please wait until the Tokencode on RSA SecurID token has changed and try again.")]
        RSASecurID_Authenticate_Fail_RepeatedPasscode_During_Next_Token_Challenge,
        /// <summary>
        /// This member's name contains Success, yet its text says a new PIN still has to be
        /// processed before login completes. Code that treats any name containing Success as
        /// finished would skip that step.
        /// </summary>
        [Description("Authentication succeeded, but new PIN is required. The new PIN must be processed to complete the login.")]
        RSASecurID_Authenticate_Success_With_Next_Token_Challenge,
        [Description("You are authenticated using RSA SecurID OTP.")]
        RSASecurID_Authenticate_Success,
        [Description("Authentication failed.")]
        RSASecurID_AuthenticateProgress_Fail,
        [Description("You are authenticated using RSA SecurID OTP.")]
        RSASecurID_AuthenticateProgress_Success,
        [Description("Authentication failed.")]
        SmartCard_AuthenticateProgress_Fail,
        [Description("You have authenticated using Smart Card.")]
        SmartCard_AuthenticateProgress_Success,
        [Description("Authentication failed.")]
        SmartCard_Authenticate_Fail,
        /// <summary>
        /// Three certificate failures are kept apart: the wrong certificate, an expired one and an
        /// invalid one. Each is a fixed sentence, next to the generic SmartCard_Authenticate_Fail.
        /// </summary>
        [Description("Smart Card certificate does not match the expected certificate.")]
        SmartCard_Authenticate_Fail_WrongCertificate,
        [Description("Smart Card certificate has expired.")]
        SmartCard_Authenticate_Fail_ExpiredCertificate,
        [Description("Smart Card certificate is not valid.")]
        SmartCard_Authenticate_Fail_InvalidCertificate,
        [Description("You have authenticated using Smart Card.")]
        SmartCard_Authenticate_Success,
        [Description("Authentication failed.")]
        IdentityVerificationByAppointed_AuthenticateProgress_Fail,
        [Description("You are authenticated by Appointed person.")]
        IdentityVerificationByAppointed_AuthenticateProgress_Success,
        [Description("Authentication failed.")]
        IdentityVerificationByAppointed_Authenticate_Fail,
        [Description("You are authenticated by Appointed person.")]
        IdentityVerificationByAppointed_Authenticate_Success,
        [Description("Authentication failed.")]
        IdentityVerificationByColleague_AuthenticateProgress_Fail,
        [Description("You are authenticated by Colleague.")]
        IdentityVerificationByColleague_AuthenticateProgress_Success,
        [Description("Authentication failed.")]
        IdentityVerificationByColleague_Authenticate_Fail,
        [Description("You are authenticated by Colleague.")]
        IdentityVerificationByColleague_Authenticate_Success,
        [Description("Authentication failed.")]
        IdentityVerificationByManager_AuthenticateProgress_Fail,
        [Description("You are authenticated by Manager.")]
        IdentityVerificationByManager_AuthenticateProgress_Success,
        [Description("Authentication failed.")]
        IdentityVerificationByManager_Authenticate_Fail,
        [Description("You are authenticated by Manager.")]
        IdentityVerificationByManager_Authenticate_Success,
        /// <summary>
        /// Reject, Cancel and CancelComeBack take the acting party in {0}. "Manager" gives
        /// "Identity verification was rejected by Manager. Please retry.". Disconnect takes no
        /// argument and names the client in its text.
        /// </summary>
        [Description("Identity verification failed!")]
        IdentityVerification_AuthenticateProgress_Fail,
        [Description("Identity verification was rejected by {0}. Please retry.")]
        IdentityVerification_AuthenticateProgress_Reject,
        [Description("Identity verification was cancelled by {0}. Please retry.")]
        IdentityVerification_AuthenticateProgress_Cancel,
        [Description("Identity verification was cancelled by {0} and Appoint was successful. Please wait for Appointee verify.")]
        IdentityVerification_AuthenticateProgress_CancelComeBack,
        [Description("Identity verification was cancelled by client! Please retry.")]
        IdentityVerification_AuthenticateProgress_Disconnect,
        [Description("Identity verification was successful.")]
        IdentityVerification_AuthenticateProgress_Success,
        [Description("Identity verification failed based on data provided!")]
        IdentityVerification_Authenticate_Fail,
        [Description("Identity verification failed! Original request was rejected")]
        IdentityVerification_Authenticate_Reject,
        [Description("Identity verification failed! Original request was cancelled by client")]
        IdentityVerification_Authenticate_Cancel,
        /// <summary>
        /// This text takes {0} and ends by naming the ComeBackProcessing status.
        /// </summary>
        [Description("In case of {0} appoint success after cancel, status of authentication is ComeBackProcessing.")]
        IdentityVerification_Authenticate_CancelComeBack,
        [Description("Authentication by current authenticator could not be performed due to client disconnect. Please restart the identity verification")]
        IdentityVerification_Authenticate_Disconnect,
        [Description("Identity verification consumed!")]
        IdentityVerification_Authenticate_Consumed,
        [Description("Identity verification was successful.")]
        IdentityVerification_Authenticate_Success,
        /// <summary>
        /// Progress, Confirm, Reassign and Decline each have a _Fail and a _Success member. Within
        /// each pair, the closing words "Task failed!" or "Task success!" are what set the two
        /// texts apart.
        /// </summary>
        [Description("Failed to progress identity verification! Task failed!")]
        IdentityVerification_Progress_Fail,
        [Description("Failed to progress identity verification! Task success!")]
        IdentityVerification_Progress_Success,
        [Description("Confirmation of identity verification failed! Task failed!")]
        IdentityVerification_Confirm_Fail,
        [Description("Confirmation of identity verification failed! Task success!")]
        IdentityVerification_Confirm_Success,
        [Description("Appoint of identity verification failed! Task failed!")]
        IdentityVerification_Reassign_Fail,
        [Description("Appoint of identity verification failed! Task success!")]
        IdentityVerification_Reassign_Success,
        [Description("Decline of identity verification failed! Task failed!")]
        IdentityVerification_Decline_Fail,
        /// <summary>
        /// Decline_Success is the last member. Appending new members after it is the only way to
        /// add texts without shifting the value of any existing member. C# allows the trailing
        /// comma after it.
        /// </summary>
        [Description("Decline of identity verification failed! Task success!")]
        IdentityVerification_Decline_Success,
    }

}

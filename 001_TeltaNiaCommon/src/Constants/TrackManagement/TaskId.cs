/*
 * Two enums name the tasks of this flow. TaskId lists every task in one flat sequence: session
 * control, identification, an authentication task per method, registration per method, account
 * actions, identity verification by role, hidden cleanup tasks, then add-ons. TaskName gives
 * shorter names for a subset of the user-facing actions. Neither enum sets explicit values, so
 * each member's number is its position counted from Undefined at zero.
 */
namespace TeltaNia.Common.Constants.TrackManagement
{
    /// <summary>
    /// Values follow declaration order, e.g. Undefined = 0, TASK_LOGOUT = 1, TASK_END = 2,
    /// TASK_INIT_TRACK = 3, TASK_AUTHENTICATE_PASSWORD = 6; inserting a member anywhere but the end
    /// renumbers every later one, which matters wherever the number rather than the name is stored
    /// or compared.
    /// </summary>
    public enum TaskId
    {
        /// <summary>
        /// Zero value, so an unassigned TaskId or default(TaskId) reads as Undefined rather than as
        /// a real task.
        /// </summary>
        Undefined,

        TASK_LOGOUT,
        TASK_END,

        TASK_INIT_TRACK,

        TASK_IDENTIFY_USER,

        TASK_IDENTIFY_OPERATION,

        TASK_AUTHENTICATE_PASSWORD,

        /// <summary>
        /// Methods with variants keep their variants together under the base member, as here and in
        /// the Duo Security and Okta groups below, so each method's members have consecutive
        /// numbers.
        /// </summary>
        TASK_AUTHENTICATE_CHALLENGERESPONSE,
        TASK_AUTHENTICATE_CHALLENGERESPONSE_PRIVATE,
        TASK_AUTHENTICATE_CHALLENGERESPONSE_SEMIPRIVATE,
        TASK_AUTHENTICATE_CHALLENGERESPONSE_IMPORTED,
        TASK_AUTHENTICATE_CHALLENGERESPONSE_USERSPECIFIC,
        TASK_AUTHENTICATE_CHALLENGERESPONSE_CUSTOMDATA,

        TASK_AUTHENTICATE_CODECARD,

        TASK_AUTHENTICATE_HELPDESKPIN,

        TASK_AUTHENTICATE_SMSPIN,

        TASK_AUTHENTICATE_EMAILPIN,

        TASK_AUTHENTICATE_INVITATIONPIN,

        TASK_AUTHENTICATE_MITID,

        TASK_AUTHENTICATE_SAML,

        TASK_AUTHENTICATE_TOTPAUTHENTICATOR,

        TASK_AUTHENTICATE_SMARTCARD,

        TASK_AUTHENTICATE_DUOSECURITY,
        TASK_AUTHENTICATE_DUOSECURITYPASSCODE,
        TASK_AUTHENTICATE_DUOSECURITYPHONE,
        TASK_AUTHENTICATE_DUOSECURITYPUSH,
        TASK_AUTHENTICATE_DUOSECURITYSMS,
        TASK_AUTHENTICATE_DUOSECURITYAPI,
        TASK_AUTHENTICATE_DUOSECURITYAPIPASSCODE,
        TASK_AUTHENTICATE_DUOSECURITYAPIPHONE,
        TASK_AUTHENTICATE_DUOSECURITYAPIPUSH,
        TASK_AUTHENTICATE_DUOSECURITYAPISMS,

        TASK_AUTHENTICATE_OKTACLOUD,
        TASK_AUTHENTICATE_OKTACLOUDCALL,
        TASK_AUTHENTICATE_OKTACLOUDEMAIL,
        TASK_AUTHENTICATE_OKTACLOUDPUSH,
        TASK_AUTHENTICATE_OKTACLOUDQUESTION,
        TASK_AUTHENTICATE_OKTACLOUDSMS,
        TASK_AUTHENTICATE_OKTACLOUDTOTPGOOGLE,
        TASK_AUTHENTICATE_OKTACLOUDTOTPOKTA,

        /// <summary>
        /// Although it carries the TASK_ACTION prefix, this member sits among the authentication
        /// tasks, so its position, not its prefix, sets its number.
        /// </summary>
        TASK_ACTION_CONNECT_IDENTITYVERIFICATION,

        TASK_AUTHENTICATE_IDENTITYVERIFICATION_HELPDESK,
        TASK_AUTHENTICATE_IDENTITYVERIFICATION_APPOINTED,
        TASK_AUTHENTICATE_IDENTITYVERIFICATION_COLLEAGUE,
        TASK_AUTHENTICATE_IDENTITYVERIFICATION_MANAGER,
        TASK_AUTHENTICATE_IDENTITYVERIFICATION,

        TASK_AUTHENTICATE_RSASECURID,

        TASK_AUTHENTICATE_GEMALTOSAFENET,

        TASK_AUTHENTICATE_GENERICRADIUS,

        TASK_AUTHENTICATE_IISWINDOWSAUTHENTICATION,

        /// <summary>
        /// Action tasks start here: assigning a help-desk PIN, registering credentials for each
        /// method, then password reset, change and unlock, then identity verification by role.
        /// </summary>
        TASK_ACTION_ASSIGN_HELPDESKPIN,

        TASK_ACTION_REGISTER_CHALLENGERESPONSE,
        TASK_ACTION_REGISTER_CHALLENGERESPONSE_PRIVATE,
        TASK_ACTION_REGISTER_CHALLENGERESPONSE_SEMIPRIVATE,
        TASK_ACTION_REGISTER_CHALLENGERESPONSE_IMPORTED,
        TASK_ACTION_REGISTER_CHALLENGERESPONSE_USERSPECIFIC,

        TASK_ACTION_REGISTER_CODECARD,

        TASK_ACTION_REGISTER_MITID,

        TASK_ACTION_REGISTER_USERINFORMATION,

        TASK_ACTION_REGISTER_SAML,

        TASK_ACTION_REGISTER_TOTPAUTHENTICATOR,

        TASK_ACTION_REGISTER_DUOSECURITY,

        TASK_ACTION_REGISTER_OKTA,

        TASK_ACTION_REGISTER_GENERICRADIUS,

        TASK_ACTION_REGISTER_GEMALTOSAFENET,

        TASK_ACTION_REGISTER_RSASECURID,

        TASK_ACTION_RESET_PASSWORD,
        TASK_ACTION_RESET_PASSWORD_V2,

        TASK_ACTION_CHANGE_PASSWORD,
        TASK_ACTION_UNLOCK_ACCOUNT,

        TASK_ACTION_VERIFY_IDENTITY_HELPDESK,
        TASK_ACTION_VERIFY_IDENTITY_APPOINTED,
        TASK_ACTION_VERIFY_IDENTITY_COLLEAGUE,
        TASK_ACTION_VERIFY_IDENTITY_MANAGER,
        TASK_ACTION_VERIFY_IDENTITY,

        TASK_ACTION_HELPDESKCLIENT,
        TASK_ACTION_IDENTITYVERIFICATIONCLIENT,

        /// <summary>
        /// The HIDDEN_ prefix is the only thing marking these cleanup tasks, which clear stored
        /// authentication results or delete issued PINs; the enum itself holds no flag for them.
        /// </summary>
        HIDDEN_TASK_CLEAR_TEMP_AUTHENTICATIONS,
        HIDDEN_TASK_CLEAR_AUTH_PASSWORD,
        HIDDEN_TASK_CLEAR_AUTH_CHALLENGERESPONSE,
        HIDDEN_TASK_CLEAR_AUTH_CHALLENGERESPONSE_PRIVATE,
        HIDDEN_TASK_CLEAR_AUTH_CHALLENGERESPONSE_SEMIPRIVATE,
        HIDDEN_TASK_CLEAR_AUTH_CHALLENGERESPONSE_IMPORTED,
        HIDDEN_TASK_CLEAR_AUTH_CHALLENGERESPONSE_USERSPECIFIC,
        HIDDEN_TASK_CLEAR_AUTH_CODECARD,
        HIDDEN_TASK_CLEAR_AUTH_HELPDESKPIN,
        HIDDEN_TASK_CLEAR_AUTH_INVITATIONPIN,
        HIDDEN_TASK_CLEAR_AUTH_SMSPIN,
        HIDDEN_TASK_CLEAR_AUTH_EMAILPIN,
        HIDDEN_TASK_DELETE_HELPDESKPIN,
        HIDDEN_TASK_DELETE_INVITATIONPIN,

        /// <summary>
        /// Add-on tasks come last; appending new members after TASK_ADDON_PGP_PASSWORD_RESET leaves
        /// every existing number unchanged.
        /// </summary>
        TASK_ADDON_ACCESSCARD_PASSWORD_RESET,
        TASK_ADDON_KMDCICS_PASSWORD_RESET,
        TASK_ADDON_KMDOPUS_PASSWORD_RESET,
        TASK_ADDON_CHECKPOINT_PASSWORD_RESET,
        TASK_ADDON_BITLOCKER_RECOVERY,
        TASK_ADDON_PGP_PASSWORD_RESET,
    }

    /// <summary>
    /// Numbered on its own, so RegisterChallengeResponse is 1 here while TaskId value 1 is
    /// TASK_LOGOUT; casting between the two enums maps by number, not meaning, so it picks the
    /// wrong member.
    /// </summary>
    public enum TaskName
    {
        /// <summary>
        /// Zero value, so default(TaskName) is Undefined.
        /// </summary>
        Undefined,

        RegisterChallengeResponse,
        RegisterChallengeResponsePrivate,
        RegisterChallengeResponseSemiPrivate,
        RegisterChallengeResponseImported,
        RegisterChallengeResponseUserSpecific,

        RegisterCodeCard,

        RegisterUserInformation,

        RegisterMitID,

        RegisterSAML,

        RegisterTOTPAuthenticator,

        ResetPassword,
        ResetPasswordSelective,

        ChangePassword,
        UnlockAccount,

        RecoveryForCheckPoint,
        ResetPasswordForPGP,
        RecoveryForBitLocker,
        
        ResetPasswordForAccessCard,
        ResetPasswordForKMDCICS,
        ResetPasswordForKMDOPUS,

        ConnectIdentityVerification,

        HelpDeskClient,
        IdentityVerificationClient,

        VerifyIdentityAsAppointed,
        VerifyIdentityAsColleague,
        VerifyIdentityAsManager,
    }
}

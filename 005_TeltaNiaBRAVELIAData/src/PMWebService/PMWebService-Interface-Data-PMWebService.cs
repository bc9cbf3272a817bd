/*
 * Declares the value sets used by the PM web service data types. They cover a tag for the kind of
 * additional data carried, challenge answer states, client kinds, a bit set of contact fields, and
 * two password-reset choices. The last set is an obsolete operation list that is superseded by
 * AdditionalDataType. All members except those of FieldReference take implicit values from
 * declaration order, starting at 0. Inserting or reordering a member therefore renumbers every
 * member after it, so any value kept or exchanged as an integer would then name a different
 * member.
 */
namespace TeltaNia.BRAVELIA.Data.PMWebService {

    /// <summary>
    /// Members run from Default = 0 up to PmwsIdentityVerificationClient = 95, each one above its
    /// predecessor. Many flows come as Pre, optional Progress, and final members placed next to
    /// each other, so new members belong at the end if existing numbers must stay stable.
    /// </summary>
    public enum AdditionalDataType {
        
        Default,
        
        WindowsClientSessionInfo_Up,
        
        WindowsClientSessionInfo_Down,
        
        WindowsClientGetResetInfo_Up,
        
        WindowsClientGetResetInfo_Down,
        
        /// <summary>
        /// Holds value 5 here but 1 in PmwsOperation. The two enums share member names, not
        /// numbers, so casting the integer of one to the other picks an unrelated member; for
        /// example, PmwsOperation.PmwsOpString (1) cast gives WindowsClientSessionInfo_Up.
        /// </summary>
        PmwsOpString,
        
        PmwsOpCaConfig,
        
        PmwsOpAccessCardPre,
        
        PmwsOpAccessCard,
        
        PmwsRegisterPmUserInfoPre,
        
        PmwsRegisterPmUserInfo,
        
        PmwsMitIDRegistrationPre,
        
        PmwsMitIDRegistrationProgress,
        
        PmwsMitIDRegistration,
        
        PmwsMitIDAuthenticationPre,
        
        PmwsMitIDAuthenticationProgress,
        
        PmwsMitIDAuthentication,
        
        PmwsSAMLRegistrationPre,
        
        PmwsSAMLRegistrationProgress,
        
        PmwsSAMLRegistration,
        
        PmwsSAMLAuthenticationPre,
        
        PmwsSAMLAuthenticationProgress,
        
        PmwsSAMLAuthentication,
        
        PmwsEmailPinAuthenticationPre,
        
        PmwsEmailPinAuthentication,
        
        PmwsInvitationPinAuthenticationPre,
        
        PmwsInvitationPinAuthentication,
        
        PmwsVerifyUserDataSimpleCheck,
        
        PmwsVerifyUserDataSendChallenge,
        
        PmwsVerifyUserDataCheckChallenge,
        
        /// <summary>
        /// Holds value 30 here, against 15 for the same name in PmwsOperation.
        /// </summary>
        IdentifyUserExtra,
        
        PmwsInitTrackExtra,
        
        /// <summary>
        /// Reset password is split into a Cics pair and an Opus pair here (values 33 to 36), while
        /// PmwsOperation has a single PmwsKmdResetPassword pair.
        /// </summary>
        PmwsKmdCicsResetPasswordPre,
        
        PmwsKmdCicsResetPasswordPost,
        
        PmwsKmdOpusResetPasswordPre,
        
        PmwsKmdOpusResetPasswordPost,
        
        PmwsSpeIdentifyUser,
        
        PmwsTOTPAuthenticatorRegistrationPre,
        
        PmwsTOTPAuthenticatorRegistration,
        
        PmwsTOTPAuthenticatorAuthenticationPre,
        
        PmwsTOTPAuthenticatorAuthentication,
        
        PmwsOktaCloudAuthenticationPre,
        
        PmwsOktaCloudAuthenticationProgress,
        
        PmwsOktaCloudAuthentication,
        
        PmwsSmartCardAuthenticationPre,
        
        PmwsSmartCardAuthenticationProgress,
        
        PmwsSmartCardAuthentication,
        
        PmwsDuoSecurityAuthenticationPre,
        
        PmwsDuoSecurityAuthenticationProgress,
        
        PmwsDuoSecurityAuthentication,
        
        PmwsDuoSecurityAPIAuthenticationPre,
        
        PmwsDuoSecurityAPIAuthenticationProgress,
        
        PmwsDuoSecurityAPIAuthentication,
        
        PmwsGemaltoSafeNetAuthenticationPre,
        
        PmwsGemaltoSafeNetAuthenticationProgress,
        
        PmwsGemaltoSafeNetAuthentication,
        
        PmwsGenericRadiusAuthenticationPre,
        
        PmwsGenericRadiusAuthenticationProgress,
        
        PmwsGenericRadiusAuthentication,
        
        PmwsRSASecurIDAuthenticationPre,
        
        PmwsRSASecurIDAuthenticationProgress,
        
        PmwsRSASecurIDAuthentication,
        
        PmwsIdentityVerificationByAppointedAuthenticationPre,
        
        PmwsIdentityVerificationByAppointedAuthenticationProgress,
        
        PmwsIdentityVerificationByAppointedAuthentication,
        
        PmwsIdentityVerificationByColleagueAuthenticationPre,
        
        PmwsIdentityVerificationByColleagueAuthenticationProgress,
        
        PmwsIdentityVerificationByColleagueAuthentication,
        
        PmwsIdentityVerificationByManagerAuthenticationPre,
        
        PmwsIdentityVerificationByManagerAuthenticationProgress,
        
        PmwsIdentityVerificationByManagerAuthentication,
        
        PmwsIdentityVerificationAuthenticationPre,
        
        PmwsIdentityVerificationAuthenticationProgress,
        
        PmwsIdentityVerificationAuthentication,
        
        PmwsConnectIdentityVerificationPre,
        
        PmwsConnectIdentityVerification,
        
        PmwsIdentityVerificationPre,
        
        PmwsIdentityVerificationProgress,
        
        PmwsIdentityVerification,
        
        PmwsIdentityVerificationClientInitializeSession,
        
        PmwsIdentityVerificationClientGetConfigurationData,
        
        PmwsIdentityVerificationClientGetCategoryData,
        
        PmwsIdentityVerificationClientGetOrganizationData,
        
        PmwsIdentityVerificationClientGetUserContextData,
        
        PmwsIdentityVerificationClientGetUserDetailData,
        
        PmwsIdentityVerificationClientGetClientUserUserDetailData,
        
        PmwsIdentityVerificationClientGetClientUserUserHighlightsData,
        
        PmwsIdentityVerificationClientGetOperatorUserUserDetailData,
        
        PmwsIdentityVerificationClientTransferCallGetUserDetailData,
        
        PmwsIdentityVerificationClientGetUserHighlightsData,
        
        PmwsIdentityVerificationClientGetIdentityProofingData,
        
        PmwsIdentityVerificationClientInteractiveIdentityProofing,
        
        PmwsIdentityVerificationClientGetActionData,
        
        PmwsIdentityVerificationClientExecuteAction,
        
        PmwsIdentityVerificationClientOperateData,
        
        PmwsIdentityVerificationClient,
    }

    /// <summary>
    /// Values run Default 0, Unanswered 1, Answered 2, PassedValidation 3 and FailedValidation 4.
    /// </summary>
    [System.SerializableAttribute()]
    public enum ChallengeStatus {
        
        Default,
        
        Unanswered,
        
        Answered,
        
        PassedValidation,
        
        FailedValidation,
    }
    
    /// <summary>
    /// Values run Default 0 through WindowsClient 6, in declaration order.
    /// </summary>
    public enum ClientType {
        
        Default,
        
        WebAdministrationClient,
        
        WebStandard,
        
        WebHelpdesk,
        
        WebServiceProvider,
        
        WebIdentityVerification,
        
        WindowsClient,
    }

    /// <summary>
    /// Each named field owns one bit, so a value can name several fields at once; for example,
    /// PrimaryEmailAddress | PrimaryMobileNumber is 5. Undefined, at 0, means no field, and
    /// HasFlag(Undefined) is true for every value. A further field needs the next free power of
    /// two, which is 16.
    /// </summary>
    [System.FlagsAttribute()]
    public enum FieldReference {
        
        Undefined = 0,
        
        PrimaryEmailAddress = 1,
        
        AlternateEmailAddress = 2,
        
        PrimaryMobileNumber = 4,
        
        AlternateMobileNumber = 8,
    }

    /// <summary>
    /// Default 0, ServerGeneratedPassword 1 and UserPermanentPassword 2, the same names and numbers
    /// as KmdOpusResetControl. The two remain separate types, so one cannot be assigned to the
    /// other without a cast.
    /// </summary>
    public enum KmdCicsResetControl {
        
        Default,
        
        ServerGeneratedPassword,
        
        UserPermanentPassword,
    }

    /// <summary>
    /// Mirrors KmdCicsResetControl member for member; see the note there on casting between them.
    /// </summary>
    public enum KmdOpusResetControl {
        
        Default,
        
        ServerGeneratedPassword,
        
        UserPermanentPassword,
    }

    /// <summary>
    /// Marked obsolete with a pointer to AdditionalDataType, so each use compiles with a warning.
    /// Its numbering is its own, with values 0 to 17.
    /// </summary>
    [System.Obsolete("Use AdditionalDataType")]
    public enum PmwsOperation {
        
        Undefined,
        
        PmwsOpString,
        
        PmwsOpCaConfig,
        
        PmwsOpAccessCardPre,
        
        PmwsOpAccessCard,
        
        /// <summary>
        /// Value 5, placed between the access card and register members rather than beside its Pre
        /// counterpart.
        /// </summary>
        PmwsKmdResetPasswordPost,
        
        PmwsRegisterPmUserInfoPre,
        
        PmwsRegisterPmUserInfo,
        
        PmwsEmailPinAuthenticationPre,
        
        PmwsEmailPinAuthentication,
        
        PmwsInvitationPinAuthenticationPre,
        
        PmwsInvitationPinAuthentication,
        
        PmwsVerifyUserDataSimpleCheck,
        
        PmwsVerifyUserDataSendChallenge,
        
        PmwsVerifyUserDataCheckChallenge,
        
        IdentifyUserExtra,
        
        /// <summary>
        /// Value 16, eleven places away from the Post member at 5, so the Pre and Post members of
        /// this reset flow are not adjacent as the other pairs are.
        /// </summary>
        PmwsKmdResetPasswordPre,
        
        PmwsSpeIdentifyUser,
    }
}

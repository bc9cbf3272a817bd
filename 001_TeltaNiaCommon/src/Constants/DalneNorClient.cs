/*
 * Groups identifier enums in one static class: images, intro text boxes, labels, menu header
 * texts, menu headers, menu rows, menu tables, menu buttons and the steps of a multipage selective
 * password reset. Only Images assigns explicit values. The others number their members from 0 in
 * declaration order, so inserting or reordering members changes every later integer. Each enum has
 * an Undefined member, but only in Labels is it 0; elsewhere default(T) is a named member, not
 * Undefined.
 */
namespace TeltaNia.Common.Constants
{
    public static class DalneNorClient
    {
        /// <summary>
        /// Values are explicit and not in declaration order. Sorting by value, as Enum.GetValues
        /// does, gives masterPageLogo 0, masterPageDalneNorHeaderLogo 1,
        /// mobileClientDefaultPageOrganizationLogo 2, Undefined 3, masterPageBackgroundImage 4.
        /// default(Images) is masterPageLogo.
        /// </summary>
        public enum Images
        {
            masterPageLogo = 0,
            masterPageDalneNorHeaderLogo = 1,
            mobileClientDefaultPageOrganizationLogo = 2,
            /// <summary>
            /// Holds 4 while Undefined holds 3. C# accepts duplicate enum values without error, so
            /// a new member given any value from 0 to 4 would silently alias an existing one.
            /// </summary>
            masterPageBackgroundImage = 4,
            Undefined = 3
        }

        /// <summary>
        /// Numbered implicitly: SelfServiceClient_RegisterChallengeResponsePrivate is 0 and
        /// HelpDeskClient is 26. Undefined comes after 35 members, so it is 35, and any member
        /// added before it moves Undefined's value.
        /// </summary>
        public enum IntroTextBox 
        {
            SelfServiceClient_RegisterChallengeResponsePrivate,
            SelfServiceClient_RegisterChallengeResponseSemiPrivate,
            SelfServiceClient_RegisterChallengeResponseUserSpecific,
            SelfServiceClient_RegisterUserInformation,
            SelfServiceClient_RegisterMitID,
            SelfServiceClient_RegisterSAML,
            SelfServiceClient_RegisterTOTPAuthenticator,
            SelfServiceClient_ResetPassword,
            SelfServiceClient_ResetPasswordV2,
            SelfServiceClient_ResetPasswordForAccessCard1,
            SelfServiceClient_ResetPasswordForKmdCics1,
            SelfServiceClient_ResetPasswordForKmdOpus1,
            SelfServiceClient_RecoveryForCheckPoint1,
            SelfServiceClient_RecoveryForCheckPoint2,
            SelfServiceClient_RecoveryForCheckPoint3,
            SelfServiceClient_BitLockerIdentifyRecoveryKeyId_Manual,
            SelfServiceClient_BitLockerIdentifyRecoveryKeyId_Select,
            SelfServiceClient_BitLockerIdentifyRecoveryKeyId_SelectAndManual,
            SelfServiceClient_BitLockerIdentifyRecoveryKeyId,
            SelfServiceClient_BitLockerGetRecoveryKey,
            SelfServiceClient_BitLockerGetRecoveryKeyResult,
            SelfServiceClient_ResetPasswordForPGP1,
            SelfServiceClient_ResetPasswordForPGP2,
            SelfServiceClient_ChangePassword,
            SelfServiceClient_UnlockAccount,
            SelfServiceClient_AssignHelpDeskPin,
            HelpDeskClient,
            HelpDeskClient_ViewUserDetails,
            HelpDeskClient_ViewEnrollmentData,
            HelpDeskClient_ViewAuditEvents,
            HelpDeskClient_ViewSyncTransactions,
            HelpDeskClient_AssignHelpDeskPin,
            HelpDeskClient_ResetPassword,
            HelpDeskClient_UnlockAdAccount,
            HelpDeskClient_UnlockPMAccount,
            Undefined
        }

        /// <summary>
        /// Undefined is listed first, so it equals 0 and is the value of default(Labels);
        /// labelFooterText, the last member, is 15.
        /// </summary>
        public enum Labels 
        {
            Undefined,
            labelTrackNameCaption,
            labelTrackName,
            labelOrganizationNameCaption,
            labelOrganizationName,
            labelUserId,
            labelUserName,
            labelDomainName,
            labelApplicationTitle,
            labelSolutionTitle,
            labelCopyright,
            labelLanguage,
            labelExtendedSupportOfAT,
            labelBlockingLayerCancelButton,
            labelFooterTextCaption,
            labelFooterText
        }

        /// <summary>
        /// Members are numbered 0 to 3 with Undefined at 4; default(MenuHeaderTexts) is
        /// LtrGeneralMenu.
        /// </summary>
        public enum MenuHeaderTexts 
        {
            LtrGeneralMenu,
            LtrActionMenu,
            LtrSPEGeneralMenu,
            LtrSPEActionMenu,
            Undefined
        }

        /// <summary>
        /// Has the same numbering as MenuHeaderTexts, from HelpDeskClientGeneral at 0 to Undefined
        /// at 4, though the code declares no link between the two types.
        /// </summary>
        public enum MenuHeaders 
        {
            HelpDeskClientGeneral,
            HelpDeskClientAction,
            ServiceProviderClientGeneral,
            ServiceProviderClientAction,
            Undefined
        }

        /// <summary>
        /// The R numbers in the names are not the enum values.
        /// SelfServiceClientMenuTableR02C01TableR01 is 0, R14 is 13, R99 is 14, and
        /// HelpDeskClientMenu1TableR02 follows at 15. The HelpDesk and ServiceProvider groups list
        /// their Menu1 rows before their Menu2 rows, and both Menu2 groups start at R03. Undefined
        /// ends the list at 38.
        /// </summary>
        public enum MenuRows 
        {
            SelfServiceClientMenuTableR02C01TableR01,
            SelfServiceClientMenuTableR02C01TableR02,
            SelfServiceClientMenuTableR02C01TableR03,
            SelfServiceClientMenuTableR02C01TableR04,
            SelfServiceClientMenuTableR02C01TableR05,
            SelfServiceClientMenuTableR02C01TableR06,
            SelfServiceClientMenuTableR02C01TableR07,
            SelfServiceClientMenuTableR02C01TableR08,
            SelfServiceClientMenuTableR02C01TableR09,
            SelfServiceClientMenuTableR02C01TableR10,
            SelfServiceClientMenuTableR02C01TableR11,
            SelfServiceClientMenuTableR02C01TableR12,
            SelfServiceClientMenuTableR02C01TableR13,
            SelfServiceClientMenuTableR02C01TableR14,
            SelfServiceClientMenuTableR02C01TableR99,
            HelpDeskClientMenu1TableR02,
            HelpDeskClientMenu1TableR03,
            HelpDeskClientMenu1TableR04,
            HelpDeskClientMenu2TableR03,
            HelpDeskClientMenu2TableR04,
            HelpDeskClientMenu2TableR05,
            HelpDeskClientMenu2TableR06,
            HelpDeskClientMenu2TableR07,
            HelpDeskClientMenu2TableR08,
            HelpDeskClientMenu2TableR09,
            HelpDeskClientMenu2TableR10,
            ServiceProviderClientMenu1TableR01,
            ServiceProviderClientMenu1TableR02,
            ServiceProviderClientMenu1TableR03,
            ServiceProviderClientMenu1TableR04,
            ServiceProviderClientMenu2TableR03,
            ServiceProviderClientMenu2TableR04,
            ServiceProviderClientMenu2TableR05,
            ServiceProviderClientMenu2TableR06,
            ServiceProviderClientMenu2TableR07,
            ServiceProviderClientMenu2TableR08,
            ServiceProviderClientMenu2TableR09,
            ServiceProviderClientMenu2TableR10,
            Undefined
        }

        /// <summary>
        /// Numbered 0 to 3 with Undefined at 4, so HelpDeskClientMenu1Table is the default value.
        /// </summary>
        public enum MenuTables 
        {
            HelpDeskClientMenu1Table,
            HelpDeskClientMenu2Table,
            ServiceProviderClientMenu1Table,
            ServiceProviderClientMenu2Table,
            Undefined
        }

        /// <summary>
        /// HelpDesk buttons take 0 to 10 and ServiceProvider buttons take 11 to 21, in the same
        /// order of actions. Matching buttons therefore differ by exactly 11:
        /// ButHelpDeskClientMenuResetPassword is 8 and ButServiceProviderClientMenuResetPassword is
        /// 19. Undefined is 22.
        /// </summary>
        public enum Menus 
        {
            ButHelpDeskClientMenuHome,
            ButHelpDeskClientMenuLogin,
            ButHelpDeskClientMenuLogout,
            ButHelpDeskClientMenuViewUserDetails,
            ButHelpDeskClientMenuViewEnrollmentData,
            ButHelpDeskClientMenuViewAuditEvents,
            ButHelpDeskClientMenuViewSyncTransactions,
            ButHelpDeskClientMenuAssignHelpDeskPin,
            ButHelpDeskClientMenuResetPassword,
            ButHelpDeskClientMenuUnlockADAccount,
            ButHelpDeskClientMenuUnlockPMAccount,
            ButServiceProviderClientMenuHome,
            ButServiceProviderClientMenuLogin,
            ButServiceProviderClientMenuLogout,
            ButServiceProviderClientMenuViewUserDetails,
            ButServiceProviderClientMenuViewEnrollmentData,
            ButServiceProviderClientMenuViewAuditEvents,
            ButServiceProviderClientMenuViewSyncTransactions,
            ButServiceProviderClientMenuAssignHelpDeskPin,
            ButServiceProviderClientMenuResetPassword,
            ButServiceProviderClientMenuUnlockADAccount,
            ButServiceProviderClientMenuUnlockPMAccount,
            Undefined
        }

        /// <summary>
        /// TargetSelection is 0, EnterPassword 1 and SubmitPassword 2, with Undefined at 3.
        /// default(MultipageSelectivePasswordResetStep) is TargetSelection, not Undefined.
        /// </summary>
        public enum MultipageSelectivePasswordResetStep 
        {
            TargetSelection,
            EnterPassword,
            SubmitPassword,
            Undefined
        }
    }
}

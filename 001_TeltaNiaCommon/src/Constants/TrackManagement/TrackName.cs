/*
 * Names eighteen tracks, a smaller set than TrackIdX, with no welcome, logout, local or helpdesk
 * sub-page members. Its order also differs: ResetPassword, ChangePassword and UnlockAccount are 4,
 * 5 and 6 here, but 5, 7 and 6 in TrackIdX. Mapping between the two must therefore go by name.
 */
namespace TeltaNia.Common.Constants.TrackManagement {
    public enum TrackName {
        /// <summary>
        /// Zero means Undefined in both track enums, so a default value stays undefined whichever
        /// enum reads it.
        /// </summary>
        Undefined = 0,

        //identifyoperation.aspx.cs
        IdentifyOperation = 1,

        //enrolluser.aspx.cs
        EnrollUser = 2,

        //enrolluserhelpdeskpin.aspx.cs
        EnrollUserHelpDeskPin = 3,

        //resetpassword.aspx.cs
        ResetPassword = 4,

        //changepassword.aspx.cs
        ChangePassword = 5,

        //unlockaccount.aspx.cs
        UnlockAccount = 6,

        //recoveryforbitlocker.aspx.cs
        RecoveryForBitLocker = 7,

        //recoveryforcheckpoint.aspx.cs
        RecoveryForCheckPoint = 8,

        //resetpasswordforpgp.aspx.cs
        ResetPasswordForPGP = 9,

        //resetpasswordforaccesscard.aspx.cs
        ResetPasswordForAccessCard = 10,

        //resetpasswordforkmdcics.aspx.cs
        ResetPasswordForKMDCICS = 11,

        //resetpasswordforkmdopus.aspx.cs
        ResetPasswordForKMDOPUS = 12,

        //connectidentityverification.aspx.cs
        ConnectIdentityVerification = 13,

        //verifyidentityappointed.aspx.cs
        VerifyIdentityAppointed = 14,

        //verifyidentitycolleague.aspx.cs
        VerifyIdentityColleague = 15,

        //verifyidentitymanager.aspx.cs
        VerifyIdentityManager = 16,

        //helpdeskclient.aspx
        HelpDeskClient = 17,
        //fediwebsso.aspx
        IdentityVerificationClient = 18
    }
}

/*
 * Gives each track a fixed integer, and the comment above each member names the web page it
 * belongs to. Values run from 1 to 35 with no gaps, so anything outside 0 to 35 matches no member.
 * The numbering does not match TrackName: for example, TRACK_IDENTIFY_OPERATION is 2 here but
 * IdentifyOperation is 1 there. So converting between the two enums has to go by member name, not
 * by casting the number.
 */
namespace TeltaNia.Common.Constants.TrackManagement {
    public enum TrackIdX {
        /// <summary>
        /// Zero is the default of any enum field, so a value that was never assigned reads as
        /// Undefined rather than as a real track.
        /// </summary>
        Undefined = 0,

        //identifyoperation.aspx.cs
        TRACK_WELCOME = 1,
        /// <summary>
        /// Listed under the same page comment as TRACK_WELCOME, so one page owns two track values.
        /// </summary>
        TRACK_IDENTIFY_OPERATION = 2,

        //enrolluser.aspx.cs
        TRACK_ENROLL_USER = 3,

        //enrolluserhelpdeskpin.aspx.cs
        TRACK_ENROLL_USER_HELPDESKPIN = 4,

        //resetpassword.aspx.cs
        TRACK_RESET_PASSWORD = 5,

        //unlockaccount.aspx.cs
        TRACK_UNLOCK_ACCOUNT = 6,

        //changepassword.aspx.cs
        TRACK_CHANGE_PASSWORD = 7,

        //recoveryforbitlocker.aspx.cs
        TRACK_RECOVERY_FOR_BITLOCKER = 8,

        //recoveryforcheckpoint.aspx.cs
        TRACK_RECOVERY_FOR_CHECKPOINT = 9,

        //resetpasswordforpgp.aspx.cs
        TRACK_RESET_PASSWORD_FOR_PGP = 10,

        //resetpasswordforaccesscard.aspx.cs
        TRACK_RESET_PASSWORD_FOR_ACCESSCARD = 11,

        //resetpasswordforkmdcics.aspx.cs
        TRACK_RESET_PASSWORD_FOR_KMDCICS = 12,

        //resetpasswordforkmdopus.aspx.cs
        TRACK_RESET_PASSWORD_FOR_KMDOPUS = 13,

        //connectidentityverification.aspx.cs
        TRACK_CONNECT_IDENTITYVERIFICATION = 14,

        //verifyidentityappointed.aspx.cs
        TRACK_VERIFY_IDENTITY_APPOINTED = 15,

        //verifyidentitycolleague.aspx.cs
        TRACK_VERIFY_IDENTITY_COLLEAGUE = 16,

        //verifyidentitymanager.aspx.cs
        TRACK_VERIFY_IDENTITY_MANAGER = 17,

        //helpdeskclient.aspx
        TRACK_HELPDESKCLIENT = 18,
        //fediwebsso.aspx
        TRACK_IDENTITYVERIFICATIONCLIENT = 19,

        //logout.aspx.cs
        TRACK_LOGOUT = 20,

        //helpdeskclienthome.aspx
        LOCALTRACK_LOGOUT = 21,
        /// <summary>
        /// Shares the helpdeskclienthome comment with LOCALTRACK_LOGOUT, and that page name appears
        /// again at TRACK_HELPDESKCLIENT_HOME, so three members point to one page.
        /// </summary>
        LOCALTRACK_LOGIN = 22,

        //welcome.aspx.cs
        LOCAL_WELCOME = 23,

        //helpdeskclienthome.aspx
        TRACK_HELPDESKCLIENT_HOME = 24,
        //helpdeskclientviewuserdetails.aspx
        TRACK_HELPDESKCLIENT_VIEWUSERDETAILS = 25,
        //helpdeskclientviewenrollmentdata.aspx
        TRACK_HELPDESKCLIENT_VIEWENROLLMENTDATA = 26,
        //helpdeskclientviewauditevents.aspx
        TRACK_HELPDESKCLIENT_VIEWAUDITEVENTS = 27,
        //helpdeskclientviewsynctransactions.aspx
        TRACK_HELPDESKCLIENT_VIEWSYNCTRANSACTIONS = 28,
        //helpdeskclientassignhelpdeskpin.aspx
        TRACK_HELPDESKCLIENT_ASSIGNHELPDESKPIN = 29,
        //helpdeskclientresetpassword.aspx
        TRACK_HELPDESKCLIENT_RESETPASSWORD = 30,
        //helpdeskclientunlockadaccount.aspx
        TRACK_HELPDESKCLIENT_UNLOCKADACCOUNT = 31,
        //helpdeskclientunlockpmaccount.aspx
        TRACK_HELPDESKCLIENT_UNLOCKPMACCOUNT = 32,

        //identityverificationclient.aspx
        TRACK_IDENTITYVERIFICATIONCLIENT_DASHBOARD = 33,
        //identityverificationclientivoperation.aspx
        TRACK_IDENTITYVERIFICATIONCLIENT_IVOPERATION = 34,
        //identityverificationclientreport.aspx
        TRACK_IDENTITYVERIFICATIONCLIENT_REPORT = 35
    }
}

/*
 * Names license-debit operations in one enum. Undefined is listed first, so it is 0 and is also
 * the default value.
 */
namespace TeltaNia.Common.Constants.LicenseDebit
{
    public enum DebitLicenseOperation
    {
        Undefined,
        ChangePasswordHD,
        ChangePasswordSmsHD,
        ChangePasswordSS,
        CreateHelpDeskPinHD,
        CreateHelpDeskPinSmsHD,
        CreateHelpDeskPinSS,
        CreateHelpDeskPinSmsSS,
        /// <summary>
        /// Ten custom members run from Custom1_01 at 8 to Custom1_10 at 17. Values are implicit, so
        /// inserting a member before them shifts these values and every later one, up to
        /// AddonKmdOpusPasswordReset at 47.
        /// </summary>
        Custom1_01,
        Custom1_02,
        Custom1_03,
        Custom1_04,
        Custom1_05,
        Custom1_06,
        Custom1_07,
        Custom1_08,
        Custom1_09,
        Custom1_10,
        EnrollFpSS,
        InitTrack,
        InitTrackStoptest,
        ResetPasswordSS,
        UnlockAccountSS,
        UnlockAdAccountHD,
        UnlockAdAccountSS,
        UnlockPmAccountHD,
        Sync_Stoptest,
        SyncRequest,
        SyncTransaction_AD,
        SyncTransaction_IBMSystemI,
        SyncTransaction_SAP,
        SyncTransaction_SSH,
        SyncTransaction_CLI,
        SyncTransaction_MSSQL,
        SyncTransaction_Oracle,
        SyncTransaction_GoogleApps,
        SyncTransaction_KMDCICS,
        SyncTransaction_KMDOPUS,
        SyncTransaction_RACF,
        AddonCheckPointRecovery,
        AddonBitLockerPasswordReset,
        AddonPGPPasswordReset,
        AddonPgpRemotePasswordReset,
        AddonPgpAdPasswordReset,
        AddonPgpSmsToken,
        AddonAccessCardPasswordReset,
        AddonKmdCicsPasswordReset,
        /// <summary>
        /// The trailing comma is legal C#. Appending members after this one leaves all existing
        /// values unchanged.
        /// </summary>
        AddonKmdOpusPasswordReset,
    }
}

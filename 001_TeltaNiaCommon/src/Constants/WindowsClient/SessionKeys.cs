/*
 * Keys for values kept in a Windows client session; members without a number count on from zero,
 * so any reordering renumbers them.
 */
namespace TeltaNia.Common.Constants.WindowsClient {
    public enum SessionKeys {
        WindowsClientSessionID = 0,
        EncryptedPassword,
        OrganizationID,
        UserContextID,
        UserID,
        SessionCreation_ClientTime,
        SessionCreation_ServerTime,
        InitialTrackName,
        PasswordSource
    }
}

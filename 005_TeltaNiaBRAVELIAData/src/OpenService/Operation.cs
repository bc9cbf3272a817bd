/*
 * Names the open-service operations, numbered 0 to 12 with Undefined at zero. New members must be
 * added at the end to keep the existing numbers.
 */
namespace TeltaNia.BRAVELIA.Data.OpenService
{
    using System;

    [Serializable]
    public enum Operation
    {
        Undefined,
        GetUserInformation,
        GetConfiguration,
        WindowsClientGetResetPasswordData,
        WindowsClientUpdateOperationStatus,
        WindowsClientInteractServerSession,
        WindowsClientInteractFrontendServerSession,
        WindowsClientInteractBackendServerSession,
        AccessCardLookupAccount,
        AccessCardResetPassword,
        RegionalSetting,
        ClientConfiguration,
        UploadClientData
    }
}

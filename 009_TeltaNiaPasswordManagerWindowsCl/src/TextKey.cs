/*
 * Gives a symbolic key to each piece of user-facing text, so callers name a key rather than a
 * literal string. As the names show, these cover errors, message-box titles, progress statuses,
 * and form labels and buttons. The enum holds no text itself. Blank lines only group related keys
 * for reading and change nothing.
 */
namespace TeltaNia.PasswordManager.WindowsClient.Common
{
    /// <summary>
    /// No values are assigned, so each member's underlying int is its position counted from zero.
    /// Inserting, removing or reordering members shifts every later value, which matters to any
    /// code that stores, compares or casts the numbers.
    /// </summary>
    public enum TextKey
    {
        /// <summary>
        /// Error is 0, so it is also default(TextKey), the value of an unset field or array element
        /// of this type.
        /// </summary>
        Error,
        ReadKioskInitRegkeyFailed,
        FailureInitProgram,
        XPKioskCaption,
        XPKioskButtonCaption,
        VistaKioskButtonCaption,
        ButtonExit_Click_Error,
        ErrorException,
        ErrorFailedToLocateTempDirectory,
        ErrorFailedToSetLanguageAndProxy,
        ErrorLicenseDoesNotEntitleForUsageInDalneNorEnvironments,
        ErrorLicenseDoesNotEntitleForUsageInNonDalneNorEnvironments,
        ErrorLicenseDoesNotEntitleForUsageWithTheAccessedServer,
        ErrorLicenseDoesNotEntitleForUsageWithTheDomainOfThisComputer,
        ErrorLicenseFileNotFoundOrInvalid,
        ErrorLicenseIsInvalidUnknownProductKey,
        ErrorLicenseIsOnlyValidForDomainComputers,
        ErrorMessageBoxTitleError,
        ErrorMessageBoxTitleWarning,
        ErrorMissingPassword,
        ErrorMissingResetPasswordData,
        ErrorMissingUserId,
        ErrorPasswordOperationFailed,
        ErrorPasswordOperationFailed2,
        ErrorPasswordOperationFailed3,
        ErrorServerConnectionFailed,
        ErrorUnexpectedError,
        ErrorUnsupportedProductkey,
        ErrorXmlException,
        ErrorXmlFailedToLocateConfigurationFile,
        Exit,
        /// <summary>
        /// The digits in the Msg names are not their values: Exit is 30, so Msg01 is 31 and Msg04
        /// is 34.
        /// </summary>
        Msg01,
        Msg02,
        Msg03,
        Msg04,
        Msg06,
        Msg07,
        Msg08,
        Msg09,
        Msg10,
        Msg11,
        Msg12,
        NavigationAllowingAccessTo,
        NavigationNotAllowingAccessTo,
        ProgressStatusCheckingConnectivity,
        ProgressStatusClosingVpnConnection,
        ProgressStatusClosingVpnfsConnection,
        ProgressStatusConnectingToServer,
        ProgressStatusConnectingToServer2,
        ProgressStatusForwardingOperationStatus,
        ProgressStatusIdentifyingHowToConnect,
        ProgressStatusInfrastructurReachable,
        ProgressStatusOpeningVpnConnection,
        ProgressStatusOperationStatusReturned,
        ProgressStatusUpdateFailedRetrying,
        ProgressStatusUpdateSucceded,
        ProgressStatusUpdatingWindowsPassword,
        /// <summary>
        /// The underscores in these two names are part of the identifiers, and ToString returns
        /// them exactly as written.
        /// </summary>
        TargetAndGui_All_specified_servers_in_config_file_failed_to_respond_Message,
        TargetAndGui_Could_not_connect_to_any_server_Title,
        UxExitText,
        UxFormTitle,
        FpWinCl_Msg_IllegalUrl,

        /// <summary>
        /// The later groups follow the same rule: a key's value depends on every member above it.
        /// Appending new keys after the last member leaves existing values unchanged.
        /// </summary>
        ExitMessageOnSuccessHeader,
        ExitMessageOnSuccessDetails,

        FormNetworkConnectionTitle,
        FormNetworkConnectionlabelDetails,

        /// <summary>
        /// The HelpText keys run from 1 to 5 by name only. The wired and wireless sets are separate
        /// members, so a sixth line for either one needs its own new key.
        /// </summary>
        FormNetworkConnectionLabelHelpForWiredNetworking,
        FormNetworkConnectionLabelHelpForWiredNetworkingDetailText,
        FormNetworkConnectionLabelHelpForWiredNetworkingHelpText1,
        FormNetworkConnectionLabelHelpForWiredNetworkingHelpText2,
        FormNetworkConnectionLabelHelpForWiredNetworkingHelpText3,
        FormNetworkConnectionLabelHelpForWiredNetworkingHelpText4,
        FormNetworkConnectionLabelHelpForWiredNetworkingHelpText5,

        FormNetworkConnectionLabelHelpForWirelessNetworking,
        FormNetworkConnectionLabelHelpForWirelessNetworkingDetailText,
        FormNetworkConnectionLabelHelpForWirelessNetworkingHelpText1,
        FormNetworkConnectionLabelHelpForWirelessNetworkingHelpText2,
        FormNetworkConnectionLabelHelpForWirelessNetworkingHelpText3,
        FormNetworkConnectionLabelHelpForWirelessNetworkingHelpText4,
        FormNetworkConnectionLabelHelpForWirelessNetworkingHelpText5,

        /// <summary>
        /// FormNetworkConnection and FormNetworkConnectionDetails each have header keys for the
        /// same six properties: Interface, Ssid, Type, Protected, Status and Quality. They are
        /// distinct members with distinct values, so the two forms' labels can differ.
        /// </summary>
        FormNetworkConnectionLabelHeaderForPropertyInterface,
        FormNetworkConnectionLabelHeaderForPropertySsid,
        FormNetworkConnectionLabelHeaderForPropertyType,
        FormNetworkConnectionLabelHeaderForPropertyProtected,
        FormNetworkConnectionLabelHeaderForPropertyStatus,
        FormNetworkConnectionLabelHeaderForPropertyQuality,

        /// <summary>
        /// The status-value keys cover three states, New, Connected and Disconnected, and each of
        /// the two forms has its own set.
        /// </summary>
        FormNetworkConnectionLabelValueForPropertyStatusWhenNew,
        FormNetworkConnectionLabelValueForPropertyStatusWhenConnected,
        FormNetworkConnectionLabelValueForPropertyStatusWhenDisconnected,

        FormNetworkConnectionButtonTextExpand,
        FormNetworkConnectionButtonTextCollapse,

        FormNetworkConnectionMessageBoxTitleForErrors,
        FormNetworkConnectionMessageBoxTitleForInformation,
        FormNetworkConnectionMessageBoxTitleForPromptConnectToWirelessNetworkWithSsid,

        FormNetworkConnectionMessageBoxTextForPromptConnectToWirelessNetworkWithSsid,
        FormNetworkConnectionMessageBoxTextForErrorFailedToConnectToWirelessNetwork,

        FormNetworkConnectionDetailsTitle,
        FormNetworkConnectionDetailsLabelHeader,

        FormNetworkConnectionDetailsLabelHeaderForPropertyInterface,
        FormNetworkConnectionDetailsLabelHeaderForPropertySsid,
        FormNetworkConnectionDetailsLabelHeaderForPropertyType,
        FormNetworkConnectionDetailsLabelHeaderForPropertyProtected,
        FormNetworkConnectionDetailsLabelHeaderForPropertyStatus,
        FormNetworkConnectionDetailsLabelHeaderForPropertyQuality,

        FormNetworkConnectionDetailsLabelValueForPropertyStatusWhenNew,
        FormNetworkConnectionDetailsLabelValueForPropertyStatusWhenConnected,
        FormNetworkConnectionDetailsLabelValueForPropertyStatusWhenDisconnected,

        FormNetworkConnectionDetailsLabelButtonClose,
        FormNetworkConnectionDetailsLabelButtonConnect,
        FormNetworkConnectionDetailsLabelButtonDisconnect,

        FormNetworkConnectionDetailsMessageBoxTitleForErrors,
        FormNetworkConnectionDetailsMessageBoxTitleForInformation,
        FormNetworkConnectionDetailsMessageBoxTextForErrorFailedToConnectToWirelessNetwork,

        /// <summary>
        /// The last group holds titles, labels and a button for an input prompt, with separate keys
        /// for a username and password and for a single security key.
        /// </summary>
        FormNetworkConnectionInputTitleForUsernameAndPassword,
        FormNetworkConnectionInputTitleForSecurityKey,
        FormNetworkConnectionInputLabelHeaderForPropertyUsername,
        FormNetworkConnectionInputLabelHeaderForPropertyPassword,
        FormNetworkConnectionInputLabelHeaderForPropertySecurityKey,
        /// <summary>
        /// No trailing comma follows the last member. The semicolon after the enum's closing brace
        /// is allowed by C# and has no effect.
        /// </summary>
        FormNetworkConnectionInputLabelButtonNext
    };
}

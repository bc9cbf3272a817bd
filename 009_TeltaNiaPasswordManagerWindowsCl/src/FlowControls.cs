using System;

namespace TeltaNia.PasswordManager.WindowsClient.Common
{
    /// <summary>
    /// Flags of the client's flow, held in Config.FlowControl (an EnumWrapper, so the enum must be
    /// [Flags]). The programs check that the configuration and the text library have loaded under
    /// the names they read; those names stand for the flag that Config and TextLibrary set and
    /// carry its value.
    /// </summary>
    [Flags]
    internal enum FlowControls
    {
        Undefined = 0,

        // Set by Config.ReadConfiguration once every option is filled, removed when it fails.
        ConfigurationLoaded = 1 << 0,
        WindowsClientConfig = ConfigurationLoaded,
        BrowserRenderer = ConfigurationLoaded,
        EnableCredentialProvider = ConfigurationLoaded,
        ContinueOnConfigurationFailure = ConfigurationLoaded,
        EnableEnrollmentEnforcementClientWindowsClient = ConfigurationLoaded,

        // Set by TextLibrary once the texts are read, removed when it fails.
        TextLoaded = 1 << 1,
        TextLibrary = TextLoaded,
        EnableTextLibrary = TextLoaded,

        LocaleIdentified = 1 << 2,
        OnLocalNetwork = 1 << 3,
        DomainNotReachable = 1 << 4,
        NoPasswordInformationFromServer = 1 << 5,
        PasswordNotReset = 1 << 6,
        VpnPartialUse = 1 << 7,
        VpnFullUse = 1 << 8,
        VpnIsOpening = 1 << 9,
        VpnIsOpen = 1 << 10,
        VpnIsClosing = 1 << 11,
        VpnFailed = 1 << 12,
        SplashWindowIsShownFlow = 1 << 13,
        SplashWindowEnableRequestFlowMode = 1 << 14,
        ExecutionOfPreCloseActionsInProgress = 1 << 15,
        ExecutionOfPreCloseActionsCompleted = 1 << 16,
        ExecutionOfFinalizationCloseActionsInProgress = 1 << 17,
        ExecutionOfFinalizationCloseActionsCompleted = 1 << 18,
        FinalizeSessionCompleted = 1 << 19,
        UserSessionIsEnding = 1 << 20,
        ServerAndProxySelectionThreadIsCompletedFailedTryAgain_SendKeepAlive = 1 << 21,
    }
}

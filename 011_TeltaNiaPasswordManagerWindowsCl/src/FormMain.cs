/*
 * Runs the enrollment enforcement client's main window. The constructor exits unless the client
 * and the text library are enabled in config, and unless the computer and the logged-on user
 * belong to an Active Directory or Azure AD domain. It then loads check intervals and random
 * timing ranges from config with fixed defaults, restores the saved user information and postpone
 * values, and builds the GUI. Enroll Now launches the Windows client. Postpone turns the chosen
 * combo box text into minutes, saves it with the current UTC time and hides the window behind a
 * tray icon. Clicking the tray icon or its balloon tip rebuilds the GUI objects and shows the
 * window again.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TeltaNia.Common.Config;
using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;
using TeltaNia.Crypto.Application.Service;
using TeltaNia.Crypto.Contract;
using TeltaNia.Crypto.Contract.Constants;
using TeltaNia.Crypto.Contract.Interface;
using TeltaNia.BRAVELIA.Data;
using TeltaNia.BRAVELIA.Data.OpenService;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using log4net;

namespace TeltaNia.PasswordManager.WindowsClient.EnrollmentEnforcementClient
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Win32 values: 161 is the non-client left-button-down message and 2 is the hit-test code
        /// for the caption bar. Passing them to SendMessage after ReleaseCapture makes the system
        /// act as if the title bar was pressed.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 161;
        public const int HT_CAPTION = 2;

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// These three imports return Windows language identifiers from the thread, system and user
        /// settings. The native calls ignore the CharSet setting because they take no string
        /// arguments.
        /// </summary>
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        private static extern ushort GetThreadLocale();

        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        private static extern ushort GetSystemDefaultUILanguage();

        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        private static extern ushort GetUserDefaultUILanguage();

        /// <summary>
        /// The debugger never shows this backing field. The engine is reached through the
        /// CryptoEngine property below.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICryptoEngine _cryptoEngine;

        /// <summary>
        /// Created on first access from the CryptoService instance for VersionCode.Latest and
        /// cached in the field, so every later access returns the same engine.
        /// </summary>
        private ICryptoEngine CryptoEngine => _cryptoEngine ?? (_cryptoEngine = CryptoService
            .GetInstance(VersionCode.Latest)
            .GetCryptoEngine(VersionCode.Latest));

        /// <summary>
        /// The constructor fills this object: each value starts at a fixed default and is replaced
        /// only by a valid numeric config option.
        /// </summary>
        private readonly Configuration.Settings EECSettings = new Configuration.Settings();

        private Random UsernameRandomizer = new Random();

        private int CountEnrollmentStatusChecks = 0;

        private int CountEnforcementActions = 0;

        private int UserEnrollmentStatusCheckInterval = 180000;

        private UserEnrollmentStatus UserEnrollmentStatus;

        private DUserInformation UserInformationFromServer = new DUserInformation();

        /// <summary>
        /// Postpone length in minutes, as set by FooterPostponeButton_Click (1, 60, 1440 or 10080),
        /// or 0 when the selection matched no option. It is restored from saved values at startup.
        /// </summary>
        private int PostponeDuration;

        /// <summary>
        /// UTC time at which the user last pressed Postpone, restored from saved values at startup.
        /// </summary>
        private DateTime PostponeTime;

        /// <summary>
        /// Enrollment status copied from the saved user information at startup, so it reflects the
        /// status known when the values were saved.
        /// </summary>
        private UserEnrollmentStatus PostponeEnrollmentStatus;

        private DateTime FailureTime;

        private bool FormLoaded;

        private bool FullscreenActive;

        /// <summary>
        /// Set to true at startup and again after each postpone.
        /// </summary>
        private bool ApplyRandomWaitTimeBeforeFetch;

        private bool BrowserWindowOpening;

        private bool BrowserWindowOpened;

        private Process BrowserWindowProcess;

        private bool FormSizingIsCompleted;

        private IContainer components;

        public NotifyIcon NotifyIconTraybar;

        private Timer TimerTraybarIcon;

        private Button ButtonClose;

        private TableLayoutPanel WindowSplitPanel;

        private Panel HeaderPanel;

        private Panel ContentPanel;

        private Panel FooterPanel;

        private Label ContentDetailTextLabel;

        private Label ContentHeaderTextLabel;

        private Label ContentPostponeTextLabel;

        private Label ContentSplitLine;

        private TableLayoutPanel HeaderSplitPanel;

        private Panel HeaderLeftPanel;

        private PictureBox HeaderLeftIconBox;

        private TableLayoutPanel HeaderCenterPanel;

        private Panel HeaderCenterSolutionTitlePanel;

        private Label HeaderCenterSolutionTitleLabel;

        private Panel HeaderCenterApplicationTitlePanel;

        private Label HeaderCenterApplicationTitleLabel;

        private Button FooterPostponeButton;

        private Button FooterEnrollNowButton;

        private Panel ContentPostponePanel;

        private ComboBox ContentPostponeComboBox;

        private Panel HeaderRightPanel;

        public FormMain()
        {
            // The tracer wraps the whole constructor. Only the "feature disabled" exit, the
            // success path and the catch call tracer.Success; the domain-check exits do not.
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // Controls are created first, so the form object is complete even when one of
                    // the exits below runs.
                    InitializeComponent();
                    // Environment.Exit ends the process at once with code -1 when the Windows
                    // client config is missing or the enrollment enforcement flag is not set in
                    // FlowControl. Nothing after this line runs in that case.
                    if (Config.WindowsClientConfig == null || !Config.FlowControl.HasFlag(FlowControls.EnableEnrollmentEnforcementClientWindowsClient))
                    {
                        Environment.Exit(-1);
                    }

                    // The window's texts come from TextLibrary, so a missing dictionary or a
                    // cleared EnableTextLibrary flag also ends the process at once.
                    if (TextLibrary.TextDictionary == null || !Config.FlowControl.HasFlag(FlowControls.EnableTextLibrary))
                    {
                        Environment.Exit(-1);
                    }

                    ApplyRandomWaitTimeBeforeFetch = true;
                    // Hides the title bar's control box, so the window has no system close,
                    // minimize or maximize buttons; closing goes through ButtonClose, which only
                    // hides the form.
                    base.ControlBox = false;
                    bool isInAdDomain = DomainInfo.IsInMicrosoftAdDomain();
                    bool isInAzureAdDomain = DomainInfo.IsInMicrosoftAzureAdDomain();
                    // This test reads the Config values, while isInAdDomain and isInAzureAdDomain below come from
                    // fresh DomainInfo calls. The two can disagree, so a computer can pass this
                    // test and still match neither branch; it then continues with both domain info
                    // objects left null.
                    if (!Config.ComputerIsInMicrosoftAdDomain && !Config.ComputerIsInMicrosoftAzureAdDomain)
                    {
                        Logger.Error("Failed to identify domain information of the computer!");
                        Logger.Error("-> Exiting");
                        // Application.Exit, unlike Environment.Exit above, does not stop the
                        // process here: the constructor returns and the caller gets a form whose
                        // settings and saved values were not loaded. Each later "-> Exiting"
                        // branch behaves the same way.
                        Application.Exit();
                        return;
                    }

                    DomainInfo.MicrosoftAdDomainInfo microsoftAdDomainInfo = null;
                    DomainInfo.MicrosoftAzureAdDomainInfo microsoftAzureAdDomainInfo = null;
                    // The Active Directory branch wins when both domain tests are true, so the
                    // Azure AD checks run only when the computer is not in an AD domain.
                    if (isInAdDomain)
                    {
                        // Passing true asks for the information in the same way as the Azure AD
                        // call below; a null result ends startup.
                        microsoftAdDomainInfo = DomainInfo.GetMicrosoftAdDomainInformation(true);
                        if (microsoftAdDomainInfo == null)
                        {
                            Logger.Error("Failed to identify domain information of the computer!");
                            Logger.Error("-> Exiting");
                            Application.Exit();
                            return;
                        }

                        // The checks on IsDebugEnabled keep the debug strings from being built
                        // when debug logging is off.
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug("ComputerDomainName: " + microsoftAdDomainInfo.ComputerDomainName);
                            Logger.Debug("ComputerDomainNetbiosName: " + microsoftAdDomainInfo.ComputerDomainNetbiosName);
                            Logger.Debug("ComputerDomainRole: " + microsoftAdDomainInfo.ComputerDomainRole);
                            Logger.Debug("ComputerName: " + microsoftAdDomainInfo.ComputerName);
                            Logger.Debug("ComputerOsVersion: " + microsoftAdDomainInfo.ComputerOsVersion);
                            Logger.Debug("UserDomainName: " + microsoftAdDomainInfo.UserDomainName);
                            Logger.Debug("UserDomainNetbiosName: " + microsoftAdDomainInfo.UserDomainNetbiosName);
                            Logger.Debug("UserName: " + microsoftAdDomainInfo.UserName);
                            Logger.Debug("UserPrincipalName: " + microsoftAdDomainInfo.UserPrincipalName);
                        }

                        // The computer's domain name, NetBIOS name, role and name must all be
                        // non-empty before the role can be compared below.
                        if (string.IsNullOrEmpty(microsoftAdDomainInfo.ComputerDomainName) || string.IsNullOrEmpty(microsoftAdDomainInfo.ComputerDomainNetbiosName) ||
                            string.IsNullOrEmpty(microsoftAdDomainInfo.ComputerDomainRole) || string.IsNullOrEmpty(microsoftAdDomainInfo.ComputerName))
                        {
                            Logger.Error("Failed to identify domain information of the computer!");
                            Logger.Error("-> Exiting");
                            Application.Exit();
                            return;
                        }

                        // The role string is compared with the enum names of MemberWorkstation and
                        // MemberServer. Any other role, such as a standalone machine or a domain
                        // controller role, ends startup.
                        if (!microsoftAdDomainInfo.ComputerDomainRole.Equals(DomainInfo.MicrosoftAdDomainRole.MemberWorkstation.ToString()) &&
                            !microsoftAdDomainInfo.ComputerDomainRole.Equals(DomainInfo.MicrosoftAdDomainRole.MemberServer.ToString()))
                        {
                            Logger.Error("The computer is not joined to a domain!");
                            Logger.Error("It seems like the computer isn't joined to a domain so there is really nothing we can do for this user.");
                            Logger.Error("-> Exiting");
                            Application.Exit();
                            return;
                        }

                        // The computer can be joined while the user signed in locally. Empty user
                        // domain, NetBIOS or user name values end startup for that user.
                        if (string.IsNullOrEmpty(microsoftAdDomainInfo.UserDomainName) || string.IsNullOrEmpty(microsoftAdDomainInfo.UserDomainNetbiosName) ||
                            string.IsNullOrEmpty(microsoftAdDomainInfo.UserName))
                        {
                            Logger.Error("Failed to detect the Fully Qualified Domain of the logged on user!");
                            Logger.Error("It seems like the logged on user is not logged on to a domain so there is really nothing we can do for this user.");
                            Logger.Error("-> Exiting");
                            Application.Exit();
                            return;
                        }
                    }
                    else if (isInAzureAdDomain)
                    {
                        microsoftAzureAdDomainInfo = DomainInfo.GetMicrosoftAzureAdDomainInformation(true);
                        if (microsoftAzureAdDomainInfo == null)
                        {
                            Logger.Error("Failed to identify domain information of the computer!");
                            Logger.Error("-> Exiting");
                            Application.Exit();
                            return;
                        }

                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug("TenantId: " + microsoftAzureAdDomainInfo.TenantId);
                            Logger.Debug("TenantDisplayName: " + microsoftAzureAdDomainInfo.TenantDisplayName);
                            Logger.Debug("JoinType: " + microsoftAzureAdDomainInfo.JoinType);
                            Logger.Debug("JoinUserEmail: " + microsoftAzureAdDomainInfo.JoinUserEmail);
                            Logger.Debug("LastSyncTime: " + microsoftAzureAdDomainInfo.LastSyncTime);
                            Logger.Debug("DeviceCertificateThumbprint: " + microsoftAzureAdDomainInfo.DeviceCertificateThumbprint);
                            Logger.Debug("DeviceCertificateValidFrom: " + microsoftAzureAdDomainInfo.DeviceCertificateValidFrom);
                            Logger.Debug("DeviceCertificateValidUntil: " + microsoftAzureAdDomainInfo.DeviceCertificateValidUntil);
                            Logger.Debug("DeviceId: " + microsoftAzureAdDomainInfo.DeviceId);
                            Logger.Debug("DeviceDisplayName: " + microsoftAzureAdDomainInfo.DeviceDisplayName);
                            Logger.Debug("DeviceOsVersion: " + microsoftAzureAdDomainInfo.DeviceOsVersion);
                            Logger.Debug("UserDomainName: " + microsoftAzureAdDomainInfo.UserDomainName);
                            Logger.Debug("UserPrincipalName: " + microsoftAzureAdDomainInfo.UserPrincipalName);
                            Logger.Debug("UserName: " + microsoftAzureAdDomainInfo.UserName);
                            Logger.Debug("UserEmail: " + microsoftAzureAdDomainInfo.UserEmail);
                            Logger.Debug("UserKeyId: " + microsoftAzureAdDomainInfo.UserKeyId);
                        }

                        // The tenant id is required, and at least one of the tenant display name
                        // and the device display name must be present. A tenant id with both
                        // display names empty fails.
                        if (string.IsNullOrEmpty(microsoftAzureAdDomainInfo.TenantId) ||
                            (string.IsNullOrEmpty(microsoftAzureAdDomainInfo.TenantDisplayName) && string.IsNullOrEmpty(microsoftAzureAdDomainInfo.DeviceDisplayName)))
                        {
                            Logger.Error("Failed to identify domain information of the computer!");
                            Logger.Error("-> Exiting");
                            Application.Exit();
                            return;
                        }

                        // A JoinType equal to the NotSet enum name means the device reports no
                        // Azure AD join.
                        if (microsoftAzureAdDomainInfo.JoinType.Equals(DomainInfo.MicrosoftAzureAdJoinType.NotSet.ToString()))
                        {
                            Logger.Error("The computer is not joined to a domain!");
                            Logger.Error("It seems like the computer isn't joined to a domain so there is really nothing we can do for this user.");
                            Logger.Error("-> Exiting");
                            Application.Exit();
                            return;
                        }

                        // Unlike the AD branch, only the user domain name and user name are
                        // required here; no NetBIOS name is checked.
                        if (string.IsNullOrEmpty(microsoftAzureAdDomainInfo.UserDomainName) || string.IsNullOrEmpty(microsoftAzureAdDomainInfo.UserName))
                        {
                            Logger.Error("Failed to detect the Fully Qualified Domain of the logged on user!");
                            Logger.Error("It seems like the logged on user is not logged on to a domain so there is really nothing we can do for this user.");
                            Logger.Error("-> Exiting");
                            Application.Exit();
                            return;
                        }
                    }

                    // The option must exist and equal "True" in any letter case; values such as
                    // "1" or "yes" count as disabled. This is a normal configuration state, so
                    // tracer.Success is called before exiting.
                    if (!Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-Enabled") || !Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-Enabled"]
                        .Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        Logger.Error("The Enrollment Enforcement feature is disabled.");
                        Logger.Error("-> Exiting");
                        tracer.Success();
                        Application.Exit();
                        return;
                    }

                    Logger.Info("The Enrollment Enforcement feature is enabled.");
                    // Every numeric option below follows one pattern: set the default, then
                    // replace it only if the option exists, holds only digits and parses as an
                    // int. For example, "120" gives 120, while "9999999999" passes the digit test,
                    // overflows int.TryParse and leaves the default of 90.
                    EECSettings.ConfigurationVersion = "2";
                    EECSettings.DefaultCheckInterval = 90;
                    int defaultCheckInterval;
                    if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DefaultCheckInterval") && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DefaultCheckInterval"]) &&
                        int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DefaultCheckInterval"], out defaultCheckInterval))
                    {
                        EECSettings.DefaultCheckInterval = defaultCheckInterval;
                    }

                    EECSettings.FailureCheckInterval = 90;
                    int failureCheckInterval;
                    if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-FailureCheckInterval") && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-FailureCheckInterval"]) &&
                        int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-FailureCheckInterval"], out failureCheckInterval))
                    {
                        EECSettings.FailureCheckInterval = failureCheckInterval;
                    }

                    EECSettings.PostponedCheckInterval = 5;
                    int postponedCheckInterval;
                    if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-PostponedCheckInterval") && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-PostponedCheckInterval"]) &&
                        int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-PostponedCheckInterval"], out postponedCheckInterval))
                    {
                        EECSettings.PostponedCheckInterval = postponedCheckInterval;
                    }

                    EECSettings.StartupDelay = 30;
                    int startupDelay;
                    // StartupDelay alone also requires a value above zero, so "0" keeps the
                    // default of 30. The other options accept 0.
                    if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-StartupDelay") && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-StartupDelay"]) &&
                        int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-StartupDelay"], out startupDelay) && startupDelay > 0)
                    {
                        EECSettings.StartupDelay = startupDelay;
                    }

                    // All six random-variance bounds default to 0. Nothing here checks that a
                    // minimum is at most its matching maximum.
                    EECSettings.MinimumRandomTimingVariance = 0;
                    int minimumRandomTimingVariance;
                    if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-MinimumRandomTimingVariance") && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-MinimumRandomTimingVariance"]) &&
                        int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-MinimumRandomTimingVariance"], out minimumRandomTimingVariance))
                    {
                        EECSettings.MinimumRandomTimingVariance = minimumRandomTimingVariance;
                    }

                    EECSettings.MaximumRandomTimingVariance = 0;
                    int maximumRandomTimingVariance;
                    if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-MaximumRandomTimingVariance") && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-MaximumRandomTimingVariance"]) &&
                        int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-MaximumRandomTimingVariance"], out maximumRandomTimingVariance))
                    {
                        EECSettings.MaximumRandomTimingVariance = maximumRandomTimingVariance;
                    }

                    EECSettings.MinimumRandomTimingVarianceAfterPostpone = 0;
                    int minimumRandomTimingVarianceAfterPostpone;
                    if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-MinimumRandomTimingVarianceAfterPostpone") &&
                        StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-MinimumRandomTimingVarianceAfterPostpone"]) && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-MinimumRandomTimingVarianceAfterPostpone"],
                            out minimumRandomTimingVarianceAfterPostpone))
                    {
                        EECSettings.MinimumRandomTimingVarianceAfterPostpone = minimumRandomTimingVarianceAfterPostpone;
                    }

                    EECSettings.MaximumRandomTimingVarianceAfterPostpone = 0;
                    int maximumRandomTimingVarianceAfterPostpone;
                    if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-MaximumRandomTimingVarianceAfterPostpone") &&
                        StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-MaximumRandomTimingVarianceAfterPostpone"]) && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-MaximumRandomTimingVarianceAfterPostpone"],
                            out maximumRandomTimingVarianceAfterPostpone))
                    {
                        EECSettings.MaximumRandomTimingVarianceAfterPostpone = maximumRandomTimingVarianceAfterPostpone;
                    }

                    EECSettings.MinimumRandomTimingVarianceAfterFailure = 0;
                    int minimumRandomTimingVarianceAfterFailure;
                    if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-MinimumRandomTimingVarianceAfterFailure") &&
                        StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-MinimumRandomTimingVarianceAfterFailure"]) && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-MinimumRandomTimingVarianceAfterFailure"],
                            out minimumRandomTimingVarianceAfterFailure))
                    {
                        EECSettings.MinimumRandomTimingVarianceAfterFailure = minimumRandomTimingVarianceAfterFailure;
                    }

                    EECSettings.MaximumRandomTimingVarianceAfterFailure = 0;
                    int maximumRandomTimingVarianceAfterFailure;
                    if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-MaximumRandomTimingVarianceAfterFailure") &&
                        StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-MaximumRandomTimingVarianceAfterFailure"]) && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-MaximumRandomTimingVarianceAfterFailure"],
                            out maximumRandomTimingVarianceAfterFailure))
                    {
                        EECSettings.MaximumRandomTimingVarianceAfterFailure = maximumRandomTimingVarianceAfterFailure;
                    }

                    // Saved user information must be loaded before PostponeEnrollmentStatus is
                    // copied from it, and all saved state is restored before SetupGUI runs.
                    UserInformationFromServer = GetSavedUserInformation();
                    PostponeTime = GetSavedPostponeTime();
                    PostponeDuration = GetSavedPostponeDuration();
                    PostponeEnrollmentStatus = UserInformationFromServer.UserEnrollmentStatus;
                    SetupGUI();
                    tracer.Success();
                }
                catch (Exception value)
                {
                    Logger.Error("An Exception occurred in method 'FormMain()'!", value);
                    Logger.Error("-> Exiting");
                    tracer.Success();
                    Application.Exit();
                }
            }
        }

        private void ButtonClose_Click(object sender, EventArgs e)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // Closing only hides the window. No postpone values are saved, unlike
                    // FooterPostponeButton_Click.
                    Visible = false;
                    tracer.Success();
                }
                catch (Exception value)
                {
                    Logger.Error("An Exception occurred in method 'ButtonClose_Click(..)'!", value);
                    Logger.Error("-> Continue");
                }
            }
        }

        private void FooterEnrollNowButton_Click(object sender, EventArgs e)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // Starts the Windows client with the argument "UserEnrollmentEnforcement" in a
                    // normal window. Errors are logged under the name 'ButEnrollNow_Click', and
                    // the window stays as it was.
                    StartWindowsClient("UserEnrollmentEnforcement", ProcessWindowStyle.Normal);
                    tracer.Success();
                }
                catch (Exception value)
                {
                    Logger.Error("An Exception occurred in method 'ButEnrollNow_Click(..)'!", value);
                    Logger.Error("-> Continue");
                }
            }
        }

        private void FooterPostponeButton_Click(object sender, EventArgs e)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // SelectedItem is cast to string. With nothing selected the text is null, no
                    // comparison matches, and the duration becomes 0.
                    string text = (string)ContentPostponeComboBox.SelectedItem;
                    // The one-minute option counts only when AllowOneMinutePostpone is true in the
                    // registry, config file or command line (default false). If the flag is off,
                    // selecting the one-minute text matches none of the other options and gives 0.
                    if (new ConfigBoolean("AllowOneMinutePostpone", false, ConfigBase.ConfigSource.SourceFlag_001_Registry | ConfigBase.ConfigSource.SourceFlag_002_ConfigFile | ConfigBase.ConfigSource.SourceFlag_016_CommandLine, null).Value() && text == TextLibrary.GetText("EnrollmentEnforcementClient-Window-PostponeOptionOneMinute", ""))
                    {
                        PostponeDuration = 1;
                    }
                    else if (text == TextLibrary.GetText("EnrollmentEnforcementClient-Window-PostponeOptionOneHour", ""))
                    {
                        PostponeDuration = 60;
                    }
                    else if (text == TextLibrary.GetText("EnrollmentEnforcementClient-Window-PostponeOptionOneDay", ""))
                    {
                        // Durations are minutes: one day is 24 × 60 = 1440 and one week is 7 ×
                        // 1440 = 10080.
                        PostponeDuration = 1440;
                    }
                    else if (text == TextLibrary.GetText("EnrollmentEnforcementClient-Window-PostponeOptionOneWeek", ""))
                    {
                        PostponeDuration = 10080;
                    }
                    else
                    {
                        PostponeDuration = 0;
                    }

                    // The time and duration are saved together before the window is hidden, so the
                    // stored values reflect this click even if the program is restarted.
                    PostponeTime = DateTime.UtcNow;
                    SavePostponeValues(PostponeTime, PostponeDuration);
                    SetupTrayIcon();
                    Visible = false;
                    ApplyRandomWaitTimeBeforeFetch = true;
                    tracer.Success();
                }
                catch (Exception value)
                {
                    Logger.Error("An Exception occurred in method 'FooterPostponeButton_Click(..)'!", value);
                    Logger.Error("-> Continue");
                }
            }
        }

        private void ButtonClose_MouseHover(object sender, EventArgs e)
        {
            // Hover changes only the background colour; nothing in these handlers restores the
            // original colour.
            ButtonClose.BackColor = ColorTranslator.FromHtml("#F9F9F9");
        }

        private void FooterPostponeButton_MouseHover(object sender, EventArgs e)
        {
            FooterPostponeButton.BackColor = ColorTranslator.FromHtml("#F9F9F9");
        }

        private void ButEnrollNow_MouseHover(object sender, EventArgs e)
        {
            FooterEnrollNowButton.BackColor = ColorTranslator.FromHtml("#F9F9F9");
        }

        private void TraybarIcon_BalloonTipClicked(object sender, EventArgs e)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // GUI objects are rebuilt before the window becomes visible, so it opens with
                    // current content rather than what it showed when it was hidden.
                    SetupGUIObjects();
                    Visible = true;
                    tracer.Success();
                }
                catch (Exception value)
                {
                    Logger.Error("An Exception occurred in method 'TraybarIcon_BalloonTipClicked(..)'!", value);
                    Logger.Error("-> Continue");
                }
            }
        }

        private void TraybarIcon_Click(object sender, EventArgs e)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // Same path as a balloon tip click: clicking the tray icon rebuilds the GUI
                    // objects and shows the window; errors are logged and ignored.
                    SetupGUIObjects();
                    Visible = true;
                    tracer.Success();
                }
                catch (Exception value)
                {
                    Logger.Error("An Exception occurred in method 'TraybarIcon_Click(..)'!", value);
                    Logger.Error("-> Continue");
                }
            }
        }
    }
}

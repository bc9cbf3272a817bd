/*
 * Runs the Enrollment Enforcement Client's timer pass, enrollment check, postpone, enroll-now,
 * grace period and timing variance by calling FormMain's private members through reflection. Each
 * test builds a fresh FormMain after rereading the shipped configuration, setting the domain
 * information and rewriting every service and condition URL to a local prefix. A BackendServer
 * there answers with a chosen enrollment status and method. Results are read from FormMain's
 * fields and from the values it saves under the current user's registry key, which is deleted
 * before each test. The static constructor moves Mono's registry stores into a temp folder. It
 * also hands the server probe the engine FormMain and the backend use.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using TeltaNia.Backend.Stub;
using TeltaNia.BRAVELIA.Data;
using TeltaNia.BRAVELIA.Data.OpenService;
using TeltaNia.Common.Util;
using TeltaNia.Crypto.Contract.Interface;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using TeltaNia.PasswordManager.WindowsClient.EnrollmentEnforcementClient;
using Xunit;

namespace TeltaNia.Tests.P011
{
    /// <summary>
    /// FormMain's constructor calls Application.Exit under Mono (the domain detection needs netapi32), which in Mono
    /// closes every open form of the process: these tests run alone.
    /// </summary>
    [CollectionDefinition("P011", DisableParallelization = true)]
    public class P011Collection { }

    /// <summary>
    /// The Enrollment Enforcement Client's jobs through FormMain's own code. The program stops at its integrity checks
    /// and FormMain's constructor at the domain detection, so the tests begin behind them: the domain info that Main
    /// detects on Windows is set in Config, and the parts of the constructor after the detection are called. The crypto
    /// engine refuses every caller that is not production signed (a gate that stays in force), so FormMain and the
    /// backend stand-in get a reversible stand-in engine.
    /// </summary>
    [Collection("P011")]
    public class EnrollmentEnforcementClientTests : IDisposable
    {
        /// <summary>
        /// The backend listens here; the failure tests point the client at port 18112, where
        /// nothing is started.
        /// </summary>
        private const string Prefix = "http://127.0.0.1:18111/";
        /// <summary>
        /// FormMain saves its values under this key, each name prefixed
        /// "EnrollmentEnforcementClient_".
        /// </summary>
        private const string Key = @"SOFTWARE\TeltaNia\Windows Client";
        private static readonly string Temp = ToolRunner.NewTempFolder();
        /// <summary>
        /// One engine instance serves FormMain, the backend and the probe, so both ends of every
        /// call use the same engine.
        /// </summary>
        private static readonly ICryptoEngine Engine = (ICryptoEngine)new Base64Engine().GetTransparentProxy();
        private readonly FormMain Window;

        static EnrollmentEnforcementClientTests()
        {
            // HOME is read once at Mono's start, so Mono's registry (HKCU under HOME, the other hives under
            // MONO_REGISTRY_PATH) is pointed at the temp folder where it keeps them.
            Type handler = typeof(RegistryKey).Assembly.GetType("Microsoft.Win32.KeyHandler");
            // While the KeyHandler type is locked, its static store paths are swapped. Its cached
            // handlers for HKCU and HKLM are removed, so the next use of either hive opens it
            // under the new paths.
            lock (handler)
            {
                handler.GetField("user_store", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Path.Combine(Temp, ".mono", "registry"));
                handler.GetField("machine_store", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Path.Combine(Temp, "registry"));
                var handlers = (Hashtable)handler.GetField("key_to_handler", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                handlers.Remove(Registry.CurrentUser);
                handlers.Remove(Registry.LocalMachine);
            }
            Base64Engine.HandToServerProbe(Engine);
        }

        public EnrollmentEnforcementClientTests()
        {
            // The false argument lets the call pass when the key does not exist yet.
            Registry.CurrentUser.DeleteSubKeyTree(Key, false);
            Config.ReadConfiguration(true); // the shipped config, whatever other tests made of it
            // FormMain's constructor ends the process unless the config and the text library have loaded.
            Assert.True(Config.WindowsClientConfig != null && Config.FlowControl.HasFlag(FlowControls.ConfigurationLoaded));
            Assert.True(TextLibrary.TextDictionary != null && Config.FlowControl.HasFlag(FlowControls.TextLoaded));
            // Set before the form is built and SetupGUI runs.
            Config.ComputerIsInMicrosoftAdDomain = true;
            Config.MicrosoftAdDomainInfo = new DomainInfo.MicrosoftAdDomainInfo { ComputerName = "PC1", ComputerDomainName = "lab.local", ComputerDomainNetbiosName = "LAB", ComputerDomainRole = "MemberWorkstation", UserName = "jdoe", UserDomainName = "lab.local", UserDomainNetbiosName = "LAB", UserPrincipalName = "jdoe@lab.local" };
            // Rewritten before NewForm so the form sees only local URLs.
            PointServersAt(Prefix);
            Window = NewForm();
            Call("SetupGUI");
            Window.Show(); // Application.Run's first show: FormMain creates its handle and stays in the tray
        }

        public void Dispose()
        {
            // The reread undoes URL rewrites and option changes made by the test.
            Window.Dispose();
            Config.ReadConfiguration(true);
        }

        private static FormMain NewForm()
        {
            // Cancelling a close caused by Application.Exit stops that exit. With this shown
            // guard, the exit in FormMain's constructor leaves the forms open. The handler is
            // removed afterwards so disposing the guard closes it normally.
            using (var guard = new Form { ShowInTaskbar = false })
            {
                FormClosingEventHandler refuse = (s, e) => e.Cancel = e.CloseReason == CloseReason.ApplicationExitCall;
                guard.FormClosing += refuse;
                guard.Show();
                var form = new FormMain();
                guard.FormClosing -= refuse;
                // The engine field is replaced right after construction, before any call encrypts
                // or decrypts.
                typeof(FormMain).GetField("_cryptoEngine", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, Engine);
                return form;
            }
        }

        private static void PointServersAt(string prefix)
        {
            foreach (var service in Config.WindowsClientConfig.Services)
            {
                foreach (var server in service.Servers) server.Url = prefix + new Uri(server.Url).PathAndQuery.TrimStart('/');
                // Conditions with no URL are left as they are.
                foreach (var condition in service.Conditions.Where(c => !string.IsNullOrEmpty(c.Url))) condition.Url = prefix + new Uri(condition.Url).PathAndQuery.TrimStart('/');
            }
        }

        private static BackendServer StartBackend(UserEnrollmentStatus status, string method, int gracePeriod = 0)
        {
            var backend = new BackendServer(Prefix, null, Engine);
            // gracePeriod defaults to 0; the grace period test passes 14.
            backend.SetUser("jdoe", status, method, 90, gracePeriod);
            backend.Start();
            return backend;
        }

        private object Call(string method, params object[] args) => typeof(FormMain).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Window, args);

        private T Get<T>(string field) => (T)typeof(FormMain).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Window);

        private void Set(string field, object value) => typeof(FormMain).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Window, value);

        /// <summary>
        /// Raises the tray timer's Tick handler directly, with a null sender, for one pass.
        /// </summary>
        private void Tick() => Call("TimerTraybarIcon_Tick", null, EventArgs.Empty);

        /// <summary>
        /// Returns null when the key or the value is missing.
        /// </summary>
        private static string Saved(string name) => (string)Registry.CurrentUser.OpenSubKey(Key)?.GetValue("EnrollmentEnforcementClient_" + name);

        /// <summary>
        /// The tray timer's interval, which the client resets after each pass.
        /// </summary>
        private int Interval => Get<Timer>("TimerTraybarIcon").Interval;

        [Fact]
        public void Start_RunsUpToTheIntegrityChecks_AndLogsWhyItStops()
        {
            string log = Path.Combine(ToolRunner.NewTempFolder(), "eec.log");
            // Runs the real program under Mono with HOME and the registry in the temp folder,
            // MONO_IOMAP set to all, and its log file named by PMLogFileName.
            var info = new ProcessStartInfo("mono", "TeltaNia.PasswordManager.WindowsClient.EnrollmentEnforcementClient.exe") { UseShellExecute = false, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory };
            info.EnvironmentVariables["HOME"] = Temp;
            info.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(Temp, "registry");
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            info.EnvironmentVariables["PMLogFileName"] = log;
            using (var process = Process.Start(info))
            {
                Assert.True(process.WaitForExit(60000));
                // The program must end within 60 seconds with exit code 255 and log a FATAL entry
                // with the failure message.
                Assert.Equal(255, process.ExitCode);
            }
            Assert.Contains("FATAL", File.ReadAllText(log));
            Assert.Contains("Execution of the DalneNor Windows Client failed as there was a problem", File.ReadAllText(log));
        }

        [Fact]
        public void EnrollmentCheck_TheBackendsAnswerDecidesTheEnforcement()
        {
            using (StartBackend(UserEnrollmentStatus.UserMustEnroll, "Window"))
            {
                // The pass runs while the backend is up; the backend is stopped before the
                // assertions.
                Tick();
            }

            Assert.True(Window.Visible);
            Assert.Equal(UserEnrollmentStatus.UserMustEnroll, Get<DUserInformation>("UserInformationFromServer").UserEnrollmentStatus);
            Assert.Equal("UserMustEnroll", Saved("UserInformation_UserEnrollmentStatus"));
            // With UserMustEnroll the window is shown, the status is saved, and the postpone
            // button is disabled.
            Assert.False(Get<Button>("FooterPostponeButton").Enabled);
        }

        [Fact]
        public void PostponeAndAnswer_AreKeptInTheUsersRegistry_AndAPostponeHoldsOffTheWindow()
        {
            using (StartBackend(UserEnrollmentStatus.UserCanEnroll, "Window"))
            {
                Tick();
            }
            var choices = Get<ComboBox>("ContentPostponeComboBox");
            // Index 1 is the one-day choice, so a newly built form reads 1440 minutes back from
            // the registry.
            choices.SelectedIndex = 1;
            Call("FooterPostponeButton_Click", null, EventArgs.Empty);
            Assert.False(Window.Visible);

            using (FormMain restarted = NewForm())
            {
                MethodInfo Restore(string name) => typeof(FormMain).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance);
                Assert.Equal(1440, Restore("GetSavedPostponeDuration").Invoke(restarted, null));
                Assert.Equal(UserEnrollmentStatus.UserCanEnroll, ((DUserInformation)Restore("GetSavedUserInformation").Invoke(restarted, null)).UserEnrollmentStatus);
            }
            // A short interval and a tick while the postpone holds leave the window hidden and
            // reset the interval to 5 minutes (300000 ms).
            Get<Timer>("TimerTraybarIcon").Interval = 1000;
            Tick();
            Assert.False(Window.Visible);
            Assert.Equal(5 * 60 * 1000, Interval);
        }

        private string InstallBrowserMain()
        {
            string folder = Path.Combine(Temp, "install", "TeltaNia", "PMWindowsClient");
            Directory.CreateDirectory(folder);
            string browserMain = Path.Combine(folder, "TeltaNia.PasswordManager.WindowsClient.BrowserMain.exe");
            // Stands in the BrowserMain executable's place as a shell script that writes its
            // arguments next to itself.
            File.WriteAllText(browserMain, "#!/bin/sh\necho \"$@\" > \"$(dirname \"$0\")/arguments.txt\"\n");
            Process.Start("chmod", "+x \"" + browserMain + "\"").WaitForExit();
            using (RegistryKey installation = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\TeltaNia\Installation"))
            {
                // InstallLocation in HKLM points at the folder that holds the script.
                installation.SetValue("InstallLocation", Path.Combine(Temp, "install"));
            }
            string arguments = Path.Combine(folder, "arguments.txt");
            // Deleted so that a missing file means BrowserMain was not started.
            File.Delete(arguments);
            return arguments;
        }

        [Fact]
        public void EnrollNow_StartsBrowserMainFromTheInstallLocation_WithTheVariant()
        {
            string arguments = InstallBrowserMain();
            Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-UrlModificationVariant"] = "InitiateTrackWithEnrollUser";
            try
            {
                Call("FooterEnrollNowButton_Click", null, EventArgs.Empty);
            }
            finally
            {
                // The option is removed even if the click throws, so later tests do not see it.
                Config.WindowsClientConfigOptions.Remove("EnrollmentEnforcementClient-UrlModificationVariant");
            }

            // BrowserMain receives "EnforcementClient" followed by the variant, and the timer
            // interval becomes 1000.
            Assert.Equal("EnforcementClient InitiateTrackWithEnrollUser", File.ReadAllText(arguments).Trim());
            Assert.Equal(1000, Interval);
        }

        [Fact]
        public void EnrollNow_IsSkipped_OnceTheSessionsMaximumOfActionsIsReached()
        {
            string arguments = InstallBrowserMain();
            // With CountEnforcementActions at 25 the click starts nothing and leaves the count at
            // 25.
            Set("CountEnforcementActions", 25);

            Call("FooterEnrollNowButton_Click", null, EventArgs.Empty);

            Assert.False(File.Exists(arguments));
            Assert.Equal(25, Get<int>("CountEnforcementActions"));
        }

        [Fact]
        public void BackendFailure_LeadsToTheFailureInterval()
        {
            // Nothing listens on port 18112, so the fetch fails.
            PointServersAt("http://127.0.0.1:18112/");

            Tick();

            Assert.Equal(OperationStatus.ExpectedSystemError, Get<DUserInformation>("UserInformationFromServer").OperationStatus);
            // The failure interval is 90 minutes: 90 × 60 × 1000 = 5400000 ms.
            Assert.Equal(90 * 60 * 1000, Interval);
            Assert.False(Window.Visible);
        }

        [Theory]
        [InlineData(0, UserEnrollmentStatus.AwaitingEnrollmentViaWindowsStrong, "Window")]
        [InlineData(15, UserEnrollmentStatus.AwaitingEnrollmentViaWindowsGrace, "Baloon")]
        public void GracePeriod_ForcesTheWindowMethod_UntilItEnds(int daysSinceFirstSeen, UserEnrollmentStatus status, string method)
        {
            // The 15-day case first saves a start time 15 days back. A 14-day grace period then
            // gives Grace status with "Baloon"; with no saved start the answer is Strong with
            // "Window".
            if (daysSinceFirstSeen > 0) Call("SaveGracePeriodStartTime", DateTime.UtcNow.AddDays(-daysSinceFirstSeen));
            using (StartBackend(UserEnrollmentStatus.AwaitingEnrollmentViaWindowsGrace, "Baloon", 14))
            {
                // FetchUserInformation is called on its own, without the rest of the timer pass.
                Call("FetchUserInformation");
            }

            var answer = Get<DUserInformation>("UserInformationFromServer");
            Assert.Equal(status, answer.UserEnrollmentStatus);
            Assert.Equal(method, answer.UserEnrollmentEnforcementMethod);
            // In both cases a grace period start time ends up saved.
            Assert.NotNull(Saved("GracePeriodStartTime"));
        }

        [Theory]
        [InlineData(0, 60)]
        [InlineData(1, 1440)]
        [InlineData(2, 10080)]
        public void PostponeChoices_ComeFromTheTextLibrary(int choice, int minutes)
        {
            var choices = Get<ComboBox>("ContentPostponeComboBox");
            // The choices are the library texts for one hour, one day and one week, in that order,
            // and the first is selected by default.
            Assert.Equal(new[] { "OneHour", "OneDay", "OneWeek" }.Select(o => TextLibrary.GetText("EnrollmentEnforcementClient-Window-PostponeOption" + o)), choices.Items.Cast<string>());
            Assert.Equal(choices.Items[0], choices.SelectedItem);

            choices.SelectedIndex = choice;
            Call("FooterPostponeButton_Click", null, EventArgs.Empty);

            // The saved value is in minutes: choice 0 gives 60, 1 gives 1440 and 2 gives 10080 (7
            // × 1440).
            Assert.Equal(minutes.ToString(), Saved("PostponeDuration"));
        }

        [Theory]
        [InlineData(1, 2, 1)]
        [InlineData(3, 1, 0)]
        public void RandomVariance_WaitsWithinItsBounds_AndAnInvertedRangeSkipsThePass(int minimum, int maximum, int fetches)
        {
            // The fetch goes to a port with no listener, so each check fails quickly and the
            // timing mostly shows the variance wait.
            PointServersAt("http://127.0.0.1:18112/");
            var settings = Get<PasswordManager.WindowsClient.EnrollmentEnforcementClient.Configuration.Settings>("EECSettings");
            settings.MinimumRandomTimingVariance = minimum;
            settings.MaximumRandomTimingVariance = maximum;
            var watch = Stopwatch.StartNew();

            Tick();

            Assert.Equal(fetches, Get<int>("CountEnrollmentStatusChecks"));
            // With bounds 1 and 2, one check runs and takes between 1 and 7 seconds (maximum plus
            // 5). With the inverted 3 and 1, no check runs and the pass takes under a second.
            Assert.InRange(watch.Elapsed.TotalSeconds, fetches * minimum, fetches == 0 ? 1 : maximum + 5);
        }
    }
}

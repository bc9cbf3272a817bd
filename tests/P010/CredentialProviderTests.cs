/*
 * Drives the credential provider through the calls the logon UI makes: SetUsageScenario, the field
 * and credential queries, and UnAdvise. It also checks the launch window that the provider opens
 * on its own UI thread. Tests that open a window finish by waiting until no FormLaunchWindow is
 * open, so the next test starts with none. The static constructor points HOME and
 * MONO_REGISTRY_PATH at a fresh temp folder before any provider code runs. Each test instance
 * rereads the configuration before the test sets the options it needs.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using TeltaNia.PasswordManager.WindowsClient.CredentialProvider;
using TeltaNia.PasswordManager.WindowsClient.CredentialProvider.Interop2;
using Xunit;

namespace TeltaNia.Tests.P010
{
    /// <summary>
    /// The launch windows run on their own UI threads; Mono's WinForms serves all UI threads of
    /// the process together, so these tests run alone, not beside other classes' windows.
    /// </summary>
    [CollectionDefinition("P010", DisableParallelization = true)]
    public class P010Collection
    {
    }

    /// <summary>
    /// The credential provider as the logon UI (here its stand-in's calls) drives it. The provider's
    /// integrity checks refuse this unsigned build; what they guard is tested from behind them.
    /// </summary>
    [Collection("P010")]
    public class CredentialProviderTests
    {
        static CredentialProviderTests()
        {
            string registry = ToolRunner.NewTempFolder();
            Environment.SetEnvironmentVariable("HOME", registry);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
        }

        public CredentialProviderTests()
        {
            Config.ReadConfiguration(true); // the shipped config, whatever other tests made of it
        }

        /// <summary>
        /// Waits until a launch window is shown (its thread runs it), or until none is open.
        /// </summary>
        private static bool WaitForLaunchWindow(bool shown, int milliseconds = 15000)
        {
            // Visible matters: a form can be listed in OpenForms before it is shown.
            Func<bool> isShown = () => Application.OpenForms.OfType<FormLaunchWindow>().Any(f => f.Visible);
            Func<bool> isGone = () => !Application.OpenForms.OfType<FormLaunchWindow>().Any();
            // The wait's own result is ignored and isShown is checked afresh. The method returns
            // true exactly when a visible launch window exists at the end, so waiting for the
            // window to go returns false on success.
            WaitUntil(shown ? isShown : isGone, milliseconds);
            return isShown();
        }

        private static bool WaitUntil(Func<bool> condition, int milliseconds = 15000)
        {
            var watch = Stopwatch.StartNew();
            // Polls every 100 ms until the condition holds or the time runs out; the final check
            // lets a condition met at the deadline still count.
            while (!condition() && watch.ElapsedMilliseconds < milliseconds)
            {
                Thread.Sleep(100);
            }

            return condition();
        }

        [Theory]
        [InlineData(_CREDENTIAL_PROVIDER_USAGE_SCENARIO.CPUS_LOGON, "True", true)]
        [InlineData(_CREDENTIAL_PROVIDER_USAGE_SCENARIO.CPUS_LOGON, "False", false)]
        [InlineData(_CREDENTIAL_PROVIDER_USAGE_SCENARIO.CPUS_CREDUI, "True", false)]
        public void SetUsageScenarioOpensTheLaunchWindowForEnabledScenarios(_CREDENTIAL_PROVIDER_USAGE_SCENARIO scenario, string featureEnabledForLogon, bool opens)
        {
            // Set before SetUsageScenario so the provider sees the option for this case: only
            // logon with "True" is expected to open the window.
            Config.WindowsClientConfigOptions["LaunchWindow-FeatureEnabledForLogon"] = featureEnabledForLogon;
            ICredentialProvider provider = new CredentialProvider();
            try
            {
                // SetUsageScenario returns 0 in every case; whether a window opens is the only
                // difference.
                Assert.Equal(0, provider.SetUsageScenario(scenario, 0));

                // When no window is expected the wait is cut to 2 seconds, and the result stays
                // false unless one appears in that time.
                Assert.Equal(opens, WaitForLaunchWindow(true, opens ? 15000 : 2000));
            }
            finally
            {
                // UnAdvise runs even after a failed assertion, and the wait leaves no window open
                // for the next test.
                provider.UnAdvise();
                WaitForLaunchWindow(false);
            }
        }

        [Fact]
        public void TheViewAnswersTheFieldAndCredentialCalls()
        {
            ICredentialProvider provider = new CredentialProvider();
            // A pointer-sized block that receives the descriptor pointer GetFieldDescriptorAt
            // writes into it.
            var address = Marshal.AllocCoTaskMem(IntPtr.Size);
            try
            {
                provider.SetUsageScenario(_CREDENTIAL_PROVIDER_USAGE_SCENARIO.CPUS_LOGON, 0);

                Assert.Equal(0, provider.GetFieldDescriptorCount(out var count));
                Assert.Equal(2u, count);
                // Reads field 1 of the 2. The provider allocates the descriptor and the caller
                // frees it. PtrToStructure copies it first, DestroyStructure then releases the
                // strings it points to, and FreeCoTaskMem frees the block.
                Assert.Equal(0, provider.GetFieldDescriptorAt(1, address));
                var pointer = Marshal.ReadIntPtr(address);
                var field = Marshal.PtrToStructure<_CREDENTIAL_PROVIDER_FIELD_DESCRIPTOR>(pointer);
                Marshal.DestroyStructure<_CREDENTIAL_PROVIDER_FIELD_DESCRIPTOR>(pointer);
                Marshal.FreeCoTaskMem(pointer);
                Assert.Equal(_CREDENTIAL_PROVIDER_FIELD_TYPE.CPFT_LARGE_TEXT, field.cpft);
                // An index equal to the count is one past the last field and must return
                // 0x80070057, not 0.
                Assert.Equal(unchecked((int)0x80070057), provider.GetFieldDescriptorAt(count, address));

                // One credential is expected; its flags for default and auto-logon are not
                // checked.
                Assert.Equal(0, provider.GetCredentialCount(out var credentials, out var defaultCredential, out var autoLogon));
                Assert.Equal(1u, credentials);
                Assert.Equal(0, provider.GetCredentialAt(0, out var credential));

                // The large-text field's string value is its label. Field 0 returns a bitmap but
                // no string, giving the same error code as the bad field index.
                Assert.Equal(0, credential.GetStringValue(field.dwFieldID, out var text));
                Assert.Equal(field.pszLabel, text);
                Assert.Equal(0, credential.GetBitmapValue(0, out var bitmap));
                Assert.NotEqual(IntPtr.Zero, bitmap);
                Assert.Equal(unchecked((int)0x80070057), credential.GetStringValue(0, out _));
                // The answer is no credential and not finished, so the logon UI keeps waiting.
                Assert.Equal(0, credential.GetSerialization(out var response, out _, out _, out _));
                Assert.Equal(_CREDENTIAL_PROVIDER_GET_SERIALIZATION_RESPONSE.CPGSR_NO_CREDENTIAL_NOT_FINISHED, response);
            }
            finally
            {
                Marshal.FreeCoTaskMem(address);
                // The window opened by SetUsageScenario is awaited first, so UnAdvise closes a
                // window that exists and the test leaves none behind.
                WaitForLaunchWindow(true);
                provider.UnAdvise();
                WaitForLaunchWindow(false);
            }
        }

        [Theory]
        [InlineData(null)]
        [InlineData("Hide")]
        [InlineData("Disable")]
        public void TheLaunchStartsBrowserMainWithLogonUIAndTheMonitorShowsTheWindowWhenItEnds(string hidingAction)
        {
            // Null leaves the shipped hiding action in place; the other cases set Hide or Disable.
            if (hidingAction != null) Config.WindowsClientConfigOptions["LaunchWindow-OnActivateHidingAction"] = hidingAction;
            string folder = ToolRunner.NewTempFolder();
            string arguments = Path.Combine(folder, "arguments.txt");
            string browserMain = Path.Combine(folder, "BrowserMain.sh");
            // The script records its arguments and then sleeps 2 seconds, which keeps it running
            // long enough to see the window away before it comes back.
            File.WriteAllText(browserMain, "#!/bin/sh\necho \"$@\" > \"" + arguments + "\"\nsleep 2\n");
            // The script must be executable for StartBrowserMain to start it.
            Process.Start("chmod", "+x \"" + browserMain + "\"").WaitForExit();

            FormLaunchWindow window = null;
            var shown = new ManualResetEventSlim();
            // The window gets its own STA thread and message loop, as the provider gives it.
            var thread = new Thread(() =>
            {
                window = new FormLaunchWindow();
                window.Shown += (s, e) => shown.Set();
                Application.Run(window);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            try
            {
                Assert.True(shown.Wait(15000));
                // The screen check's first tick lays the window out (and places it) once.
                Thread.Sleep(1000);
                // Location, Visible and Enabled are read through Invoke on the window's own
                // thread.
                Func<Point> location = () => (Point)window.Invoke(new Func<Point>(() => window.Location));
                var start = location();
                Func<bool> back = () => (bool)window.Invoke(new Func<bool>(() => window.Location == start && window.Visible && window.Enabled));

                window.Invoke(new Action(() => window.StartBrowserMain(folder, browserMain)));

                // With no hiding action set, the window is moved 10000 pixels to the left of its
                // start; with Hide or Disable only the checks below apply.
                if (hidingAction == null) Assert.Equal(start.X - 10000, location().X);
                // Right after the start, position, visibility or enabled state differs from the
                // start.
                Assert.False(back());
                // BrowserMain must have been given exactly "LogonUI".
                Assert.True(WaitUntil(() => File.Exists(arguments) && File.ReadAllText(arguments).Trim() == "LogonUI"));
                // Once the script ends, the window must be back at its start, visible and enabled.
                Assert.True(WaitUntil(back));
            }
            finally
            {
                // Closing on the window's thread ends Application.Run, so the thread can be
                // joined.
                window?.Invoke(new Action(window.Close));
                thread.Join(10000);
                WaitForLaunchWindow(false);
            }
        }

        [Fact]
        public void UnAdviseClosesTheLaunchWindow()
        {
            ICredentialProvider provider = new CredentialProvider();
            provider.SetUsageScenario(_CREDENTIAL_PROVIDER_USAGE_SCENARIO.CPUS_LOGON, 0);
            Assert.True(WaitForLaunchWindow(true));

            // UnAdvise reports 0.
            Assert.Equal(0, provider.UnAdvise());

            // False here means no visible launch window remains.
            Assert.False(WaitForLaunchWindow(false));
            Assert.Empty(Application.OpenForms.OfType<FormLaunchWindow>());
        }
    }
}

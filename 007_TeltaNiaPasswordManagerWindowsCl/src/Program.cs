/*
 * Starts the client process and returns its exit code. The code is -1 when the configuration did
 * not load, the argument is unknown or the splash does not end with OK, and 0 after the browser
 * window closes. Handlers for UI thread and app domain exceptions both log the exception and exit
 * the application. Config carries the settings from here to the windows, so the argument mapping
 * and the execution phase are set before the splash is shown.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using TeltaNia.Common.Constants.TrackManagement;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserMain
{
    /// <summary>
    /// Entry point. Installs the crash handlers, checks that the configuration has loaded, maps the
    /// caller's argument ("LogonUI" from the credential provider, "EnforcementClient [variant]" from
    /// the enrollment enforcement client), runs the splash in the InitializeSession phase and then
    /// the browser window when the splash ends with OK.
    /// </summary>
    internal static class Program
    {
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(Program));

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // UI thread exceptions take the same path as app domain ones, wrapped with
            // IsTerminating false.
            CurrentDomain_UnhandledException(sender, new UnhandledExceptionEventArgs(e.Exception, false));
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject may be any object, so a non-Exception value is not logged but the
            // application still exits.
            Exception ex = e.ExceptionObject as Exception;
            // Any failure while logging or exiting is swallowed so the handler itself does not
            // throw.
            try
            {
                if (ex != null)
                {
                    Logger.Error("AppDomain_UnhandledException", ex);
                }
                Application.Exit();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Maps the command line to the Config values the windows read. "LogonUI" runs in kiosk mode
        /// (finalizes the session on close); "EnforcementClient" runs in login mode and its variant
        /// names the track to open. Any other argument is refused.
        /// </summary>
        internal static bool ApplyCommandLineArguments(string[] args)
        {
            // Missing arguments give null; a null caller matches neither name and is refused,
            // logged with an empty name.
            string caller = (args != null && args.Length > 0) ? args[0] : null;
            string variant = (args != null && args.Length > 1) ? args[1] : null;

            // The track is reset first, so a LogonUI run or an unknown variant leaves it Undefined
            // even if a value was set before.
            Config.RequestedTrack = TrackIdX.Undefined;
            Config.RequestedTrackArgs = null;

            if ("LogonUI".Equals(caller, StringComparison.OrdinalIgnoreCase))
            {
                Config.ExecutionMode = "KioskMode";
            }
            else if ("EnforcementClient".Equals(caller, StringComparison.OrdinalIgnoreCase))
            {
                Config.ExecutionMode = "LoginMode";
                // An unknown or missing variant still returns true, with the track left Undefined.
                if ("InitiateTrackWithEnrollUser".Equals(variant, StringComparison.OrdinalIgnoreCase))
                {
                    Config.RequestedTrack = TrackIdX.TRACK_ENROLL_USER;
                }
                else if ("InitiateTrackWithIdentifyOperationForEnrollment".Equals(variant, StringComparison.OrdinalIgnoreCase))
                {
                    Config.RequestedTrack = TrackIdX.TRACK_IDENTIFY_OPERATION;
                    Config.RequestedTrackArgs = "Operation=Enrollment";
                }
            }
            else
            {
                Logger.Error("BrowserMain was started with an unknown argument: '" + (caller ?? "") + "'");
                return false;
            }

            // Set only when the argument is accepted, keeping the argument's own letter case.
            Config.CallerProgram = caller;
            return true;
        }

        [STAThread]
        public static int Main(string[] args)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                // Comes first because Windows Forms throws when this mode is set after a window
                // has been created.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
                Application.ThreadException += Application_ThreadException;

                // Both the config object and its WindowsClientConfig flow flag are required.
                if (Config.WindowsClientConfig == null || !Config.FlowControl.HasFlag(FlowControls.WindowsClientConfig))
                {
                    MessageBox.Show("Display of the DalneNor Self-Service Client failed as there was a problem loading the configuration.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return -1;
                }

                if (!ApplyCommandLineArguments(args))
                {
                    return -1;
                }

                // Set before the splash is built, since its DoWork picks the job from this phase.
                Config.ExecutionPhase = "InitializeSession";
                DialogResult splashResult;
                using (FormSplashWindow formSplashWindow = new FormSplashWindow())
                {
                    // ShowDialog blocks until the splash closes; any result other than OK ends the
                    // process with -1.
                    splashResult = formSplashWindow.ShowDialog();
                    if (splashResult != DialogResult.OK)
                    {
                        // The splash's own error message wins; without one the text library's
                        // connection failure text is shown.
                        string message = !string.IsNullOrEmpty(formSplashWindow.ErrorMessage) ? formSplashWindow.ErrorMessage
                            : TextLibrary.GetText("SplashWindow-InitializeSession-Alert-CheckConnectionToServerFailedAll", "Failed to establish connection to a server.");
                        MessageBox.Show(message, TextLibrary.GetText("MessageBox-Title-Error", "ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return -1;
                    }
                }

                // Application.Run blocks until the browser window closes; the splash has already
                // been disposed by then.
                Application.Run(new FormBrowserWindow());
                tracer.Success();
                return 0;
            }
        }
    }
}

/*
 * Entry point of a browser renderer subprocess. It stops with an error box and exit code -1 unless
 * the configuration loaded and the flow-control flags include the browser renderer. It then sends
 * unhandled exceptions from the app domain and from Windows Forms threads to one handler that logs
 * them and exits. Next it passes the command-line arguments and a custom render-process handler to
 * the CefSharp subprocess runner, whose return value becomes the exit code. When audit logging is
 * both enabled and activated, entrance, command-line and exit entries go to an audit cache that is
 * flushed in the finally block.
 */
using System;
using System.Threading;
using CefSharp.BrowserSubprocess;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserRenderer
{
    public class Program
    {
        #region Attributes

        private static readonly IALog Logger = ALogManager.GetLogger(typeof(Program));
        /// <summary>
        /// Used as both the module and the source field of each audit entry written in Main.
        /// </summary>
        private static string ModuleName = "BrowserRenderer";

        #endregion Attributes

        #region Constructors

        public Program() { }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Wraps the thread exception with IsTerminating false and forwards it, so both exception
        /// sources are logged and end the application the same way.
        /// </summary>
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            CurrentDomain_UnhandledException(sender, new UnhandledExceptionEventArgs(e.Exception, false));
        }

        /// <summary>
        /// ExceptionObject need not be an Exception; then the cast yields null and nothing is
        /// logged, but the application still exits. Any exception from logging or exiting is
        /// swallowed so the handler itself never throws.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = null;

            if (e.ExceptionObject != null)
            {
                ex = e.ExceptionObject as Exception;
            }

            try
            {
                if (ex != null)
                {
                    Logger.Error("AppDomain_UnhandledException", ex);
                }
                System.Windows.Forms.Application.Exit();
            }
            catch (Exception) { }
        }

        public static int Main(string[] args)
        {
            using (var tracer = Tracer.GetTracer(Logger))
            {
                string MethodName = "Main";

                // A null configuration, or a flow-control mask without the BrowserRenderer bit,
                // ends the process here, before handlers or the audit cache exist.
                if (Config.WindowsClientConfig == null || !Config.FlowControl.HasFlag(FlowControls.BrowserRenderer))
                {
                    System.Windows.Forms.MessageBox.Show("Display of the DalneNor Self-Service Client failed as there was a problem loading the configuration.", "ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    Environment.Exit(-1);
                }

                AuditEntryCache AuditCache = null;
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated)
                {
                    if (AuditCache == null)
                        AuditCache = new AuditEntryCache();
                    AuditCache.LogAuditEntry(new DAuditEntry("Flow", "-", ModuleName, MethodName, ModuleName, "Entrance", null));
                }

                try
                {
                    // Must run before any window is created; it routes Windows Forms thread
                    // exceptions to ThreadException instead of the default dialog.
                    System.Windows.Forms.Application.SetUnhandledExceptionMode(System.Windows.Forms.UnhandledExceptionMode.CatchException);
                    AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
                    System.Windows.Forms.Application.ThreadException += Application_ThreadException;

                    //BrowserSubProcess start up
                    Logger.Debug("BrowserSubprocess starting up with command line: " + string.Join("\n", args));

                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated)
                    {
                        if (AuditCache != null)
                            AuditCache.LogAuditEntry(new DAuditEntry("Debug", "-", ModuleName, MethodName, ModuleName, string.Format("CommandLineArgs: {0}", string.Join("\n", args)), null));
                    }

                    var renderProcessHandler = new CustomRenderProcessHandler();
                    var subprocess = new WcfBrowserSubprocessExecutable();
                    // Blocks until the subprocess ends.
                    var exitCode = subprocess.Main(args, renderProcessHandler);
                    Logger.Debug("BrowserSubprocess shutting down.");
                    // Reached only on the normal path, so a trace is marked successful only when
                    // the subprocess returned.
                    tracer.Success();
                    return exitCode;
                }
                catch (Exception ex)
                {
                    Logger.Error("An Exception occurred!", ex);
                    return 0;
                }
                finally
                {
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated)
                    {
                        if(AuditCache != null)
                        {
                            AuditCache.LogAuditEntry(new DAuditEntry("Flow", "-", ModuleName, MethodName, ModuleName, "Exit", null));
                            // Sits in finally, so the Exit entry and earlier entries are written
                            // whether the subprocess returned or threw.
                            AuditCache.Flush();
                        }
                    }
                }
            }
        }

        #endregion Methods
    }
}

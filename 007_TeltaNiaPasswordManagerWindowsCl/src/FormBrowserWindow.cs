/*
 * Declares the state and constructor of the main browser form that hosts a Chromium browser. The
 * state covers a logger, a crypto engine and four timed jobs: keep-alive, delayed load of a start
 * URL, queued navigation and message sync. Each job has three kinds of timer: a WinForms Timer, a
 * System.Threading.Timer with an AutoResetEvent, and a System.Timers.Timer with a volatile stop
 * flag. The constructor builds the designer controls first, then asserts that the client
 * configuration and audit data table exist, logging and rethrowing any exception.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using CefSharp.WinForms;
using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Logging;
using TeltaNia.Crypto.Application.Service;
using TeltaNia.Crypto.Contract.Constants;
using TeltaNia.Crypto.Contract.Interface;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using Timer = System.Windows.Forms.Timer;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserMain
{
    internal partial class FormBrowserWindow : Form
    {
        #region IALog 

        /// <summary>
        /// Static, so every form instance shares one logger.
        /// </summary>
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(FormBrowserWindow));

        #endregion IALog

        #region CryptoEngine

        /// <summary>
        /// Each form gets its own engine, requested with VersionCode.None for both the service and
        /// the engine.
        /// </summary>
        private ICryptoEngine CryptoEngine = CryptoService.GetInstance( VersionCode.None ).GetCryptoEngine( VersionCode.None );

        #endregion CryptoEngine

        #region TimerKeepAlive

        /// <summary>
        /// Because of the using alias, Timer here means System.Windows.Forms.Timer, whose Tick runs
        /// on the UI thread.
        /// </summary>
        private Type TimerKeepAlive1Type = typeof( Timer );
        private Timer TimerKeepAlive1 = new Timer();

        internal ChromiumWebBrowser WebBrowser;

        private System.Threading.Timer TimerKeepAlive2;
        /// <summary>
        /// Paired with the threading timer above, whose callbacks run on thread-pool threads.
        /// </summary>
        private AutoResetEvent TimerKeepAlive2AutoResetEvent;

        private System.Timers.Timer TimerKeepAlive3;
        /// <summary>
        /// Volatile so a stop request written on one thread is seen by the System.Timers.Timer
        /// callback on another.
        /// </summary>
        private volatile bool TimerKeepAlive3StopRequested;

        #endregion TimerKeepAlive

        #region TimerDelayedLoadOnStart

        private Type TimerDelayedLoadOnStartType = typeof( Timer );
        private Timer TimerDelayedLoadOnStart1 = new Timer();
        /// <summary>
        /// Holds the URL the delayed-load timers hand to the browser.
        /// </summary>
        private string WebBrowserStartUrl;
        /// <summary>
        /// Starts false; it records whether the start URL has already been given to the browser.
        /// </summary>
        private bool WebBrowserStartUrlPassedToBrowser;

        private System.Threading.Timer TimerDelayedLoadOnStart2;
        private AutoResetEvent TimerDelayedLoadOnStart2AutoResetEvent;

        private System.Timers.Timer TimerDelayedLoadOnStart3;
        private volatile bool TimerDelayedLoadOnStart3StopRequested;

        #endregion TimerDelayedLoadOnStart

        #region TimerQueuedBrowserNavigation

        private Type TimerQueuedBrowserNavigationType = typeof( Timer );
        private Timer TimerQueuedBrowserNavigation1 = new Timer();

        private System.Threading.Timer TimerQueuedBrowserNavigation2;
        private AutoResetEvent TimerQueuedBrowserNavigation2AutoResetEvent;

        private System.Timers.Timer TimerQueuedBrowserNavigation3;
        private volatile bool TimerQueuedBrowserNavigation3StopRequested;

        #endregion TimerQueuedBrowserNavigation 

        #region TimerMessageSync

        private Type TimerMessageSyncType = typeof( Timer );
        private Timer TimerMessageSync1 = new Timer();

        private System.Threading.Timer TimerMessageSync2 = null;
        private AutoResetEvent TimerMessageSync2AutoResetEvent;

        private System.Timers.Timer TimerMessageSync3 = null;
        /// <summary>
        /// With no access modifier this field is private by default.
        /// </summary>
        volatile bool TimerMessageSync3StopRequested;

        #endregion TimerMessageSync

        #region StatusStrip --> Contents

        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        private string FormStatus = "";

        #endregion StatusStrip --> Contents

        #region Audit Viewer

        private FormAuditViewerWindow AuditViewerWindow;

        #endregion Audit Viewer

        #region Designer Controls

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.StatusStrip StatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel StatusStripStatusText;
        private System.Windows.Forms.ToolStripProgressBar StatusStripProgressBar;
        private System.Windows.Forms.ToolStripStatusLabel StatusStripServerInformation;
        private System.Windows.Forms.Button ButtonBack;
        private System.Windows.Forms.Button ButtonReload;
        private System.Windows.Forms.Button ButtonForward;
        private System.Windows.Forms.Button ButtonAuditViewer;
        private System.Windows.Forms.Button ButtonReloadConfiguration;
        private System.Windows.Forms.Button ButtonHome;

        #endregion Designer Controls

        #region public FormBrowserWindow---Constructor()
        internal FormBrowserWindow()
        {
            // The using block disposes the tracer whether the constructor succeeds or throws.
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // The controls are created before the asserts run.
                    InitializeComponent();

                    // Runs after InitializeComponent, so this check happens once the controls
                    // exist.
                    DalneNorAssertException.Assert(Config.WindowsClientConfig != null, "Windows Client configuration is not available!");
                    DalneNorAssertException.Assert(AuditSystem.AuditDataTable != null, "Windows Client Audit System is not available!");

                    // Reached only when InitializeComponent and both asserts complete without an
                    // exception.
                    tracer.Success();
                }
                catch (Exception ex)
                {
                    Logger.Error("An Exception occurred!", ex);
                    // A bare throw keeps the original stack trace after logging.
                    throw;
                }
            }
        }
        #endregion Constructor

        #region private WinformMain_OnShown
        /// <summary>
        /// A bool field, so it starts false.
        /// </summary>
        private bool FormSizingIsCompleted;
        #endregion private WinformMain_OnShown
    }
}

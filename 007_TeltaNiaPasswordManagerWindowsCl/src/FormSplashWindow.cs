/*
 * Runs the splash window shown while the client starts up, and keeps its status line current. The
 * constructor shows or hides the debug buttons according to configuration switches and then calls
 * CustomizeDisplaySettings. Load sets the splash request-flow flag in Config.FlowControl and
 * clears the status text. It also starts the keep-alive and screen-size timers when they are
 * enabled. Shown brings the window to the front and positions it, then starts DoWork either
 * directly or through a one-shot delay timer, and restarts the keep-alive timer. FormClosing may
 * refuse a user close and disposes the keep-alive timer, and both status-text methods marshal to
 * the UI thread before touching the label.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using Microsoft.Win32;
using Telerik.WinControls.UI;
using Timer = System.Windows.Forms.Timer;
using FormAdjustPositionAndSize = TeltaNia.PasswordManager.WindowsClient.Common.UIHelper.Form;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserMain
{
    public partial class FormSplashWindow : RadForm
    {
        // Hf80 - For dropping off delegate for control updating
        private delegate void UpdateProgressTextDelegate(string _Text);

        // For moving form by dragging
        public const int WM_NCLBUTTONDOWN = 0xA1;
        /// <summary>
        /// HT_CAPTION is the Win32 hit-test code for the title bar. Sending WM_NCLBUTTONDOWN with
        /// it after ReleaseCapture makes Windows handle a mouse press on the client area as a drag
        /// of the caption.
        /// </summary>
        public const int HT_CAPTION = 0x2;
        
        /// <summary>
        /// Plain user32 imports, with no SetLastError and no marshalling attributes. SendMessage is
        /// synchronous and returns only after the target window has processed the message.
        /// </summary>
        [DllImportAttribute("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImportAttribute("user32.dll")]
        public static extern bool ReleaseCapture();

        private Thread CallerMainThread;
        private Thread FormMainThread;
        /// <summary>
        /// Holds the progress of the window through the handlers below: "Loading" and "Loaded" in
        /// Load, then "Showing" and "Shown" in Shown. If a handler throws, the value stays at its
        /// in-progress state.
        /// </summary>
        private string FormStatus = "";
        private bool FirstDisplay;
        private bool FormSizingIsCompleted;
        internal string ErrorMessage = "";
        internal string WarningMessage = "";
        internal string InformationMessage = "";

        private AbortableBackgroundWorker BackgroundWorker = new AbortableBackgroundWorker();
        /// <summary>
        /// Set up in Load only when SplashWindow-CheckScreenSizeAndScalingEnabled parses as true.
        /// Its interval defaults to 200 ms.
        /// </summary>
        private Timer CheckScreenSizeAndScalingTimer = new Timer();
        private ConcurrentDictionary<string, int> CheckScreenSizeAndScalingObjectDictionary = new ConcurrentDictionary<string, int>();
        private bool BackgroundWorkerAborted;
        /// <summary>
        /// Delays the first DoWork call in Shown when SplashWindow-StartWorkWithDelayEnabled is
        /// true. StartWorkWithDelayEventProcessor handles its ticks.
        /// </summary>
        private Timer TimerStartWork = new Timer();
        private int CheckScreenSizeAndScalingNoChangesCounter;
        internal static DateTime ResolutionSwitchActionTimestamp;
        /// <summary>
        /// Created here, may be replaced with a fresh instance in Shown and is set to null in
        /// FormClosing. Any code that touches it must allow for null.
        /// </summary>
        private Timer TimerKeepAlive = new Timer();
        /// <summary>
        /// Holds the last status text written to the debug log, so a repeated identical text is not
        /// logged twice. It starts empty, so an initial "" is not logged.
        /// </summary>
        private string zLastText = string.Empty;

        /// <summary>
        /// Alternate colors, one for each themed part of the form. The constructor shows
        /// ButtonChangeColorSet only when the alternate-color switch is on.
        /// </summary>
        internal Color FormAlternateColor = Color.Aquamarine;
        internal Color TableLayoutPanelOuterFrameAlternateColor = Color.DarkMagenta;
        internal Color TableLayoutPanelMiddleFrameAlternateColor = Color.Chocolate;
        internal Color TableLayoutPanelInnerFrameAlternateColor = Color.Thistle;
        internal Color TableLayoutPanelOuterSplitPanelAlternateColor = Color.DimGray;
        internal Color TableLayoutPanelContentSplitPanelAlternateColor = Color.Maroon;
        internal Color TableLayoutPanelLabelSplitPanelAlternateColor = Color.DarkGreen;
        internal Color HeaderTextAlternateColor = Color.Orange;
        internal Color DetailTextAlternateColor = Color.Yellow;

        /// <summary>
        /// Designer container for components that need disposal.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel TableLayoutPanelOuterFrame;
        private TableLayoutPanel TableLayoutPanelMiddleFrame;
        private TableLayoutPanel TableLayoutPanelInnerFrame;
        private TableLayoutPanel TableLayoutPanelOuterSplitPanel;
        private TableLayoutPanel TableLayoutPanelContentSplitPanel;
        private TableLayoutPanel TableLayoutPanelIconBoxPanel;
        private TableLayoutPanel TableLayoutPanelLabelSplitPanel;
        private TableLayoutPanel TableLayoutPanelLabelHeaderTextPanel;
        private TableLayoutPanel TableLayoutPanelLabelDetailTextPanel;
        private RadPictureBox IconBox;
        private Label HeaderText;
        private Label DetailText;
        private Label StatusText;
        /// <summary>
        /// Debug buttons. Their Visible state is set in the constructor from configuration, not in
        /// the designer.
        /// </summary>
        private Button ButtonAdjustResolutionUp;
        private Button ButtonAdjustResolutionDown;
        private Button ButtonAdjustFontSizeUp;
        private Button ButtonAdjustFontSizeDown;
        private Button ButtonAddToDetailText;
        private Button ButtonChangeColorSet;
        private Button ButtonHideButtons;

        /// <summary>
        /// InitializeComponent must run before the Visible assignments below, because those
        /// assignments touch controls it creates. Any exception is logged and swallowed, so the
        /// form can still be constructed with only part of this setup applied.
        /// </summary>
        public FormSplashWindow()
        {
            using (Tracer.GetTracer(Logger))
            {
                try
                {
                    InitializeComponent();
                    
                    // Allow tailoring of interface
                    SystemEvents.DisplaySettingsChanged += new EventHandler(OnDisplaySettingsChanged);
                    // Becomes true when at least one group of debug buttons is made visible.
                    // ButtonHideButtons is shown only in that case.
                    bool AnyAdditionalDebugOptions = false;
                    // A switch is on only when the key exists and its value equals "True" in any
                    // letter case. A value such as "1" or "yes" hides the buttons, just as a
                    // missing key does.
                    if (Config.WindowsClientConfigOptions.ContainsKey("SplashWindow-FeatureSwitchToAlternateColorEnabled")
                        && (Config.WindowsClientConfigOptions["SplashWindow-FeatureSwitchToAlternateColorEnabled"].Equals("True", StringComparison.InvariantCultureIgnoreCase)))
                    {
                        ButtonChangeColorSet.Visible = true;
                        AnyAdditionalDebugOptions = true;
                    }
                    else
                    {
                        ButtonChangeColorSet.Visible = false;
                    }

                    // The up and down resolution buttons are shown or hidden together.
                    if (Config.WindowsClientConfigOptions.ContainsKey("SplashWindow-FeatureAdjustResolutionEnabled")
                        && (Config.WindowsClientConfigOptions["SplashWindow-FeatureAdjustResolutionEnabled"].Equals("True", StringComparison.InvariantCultureIgnoreCase)))
                    {
                        ButtonAdjustResolutionUp.Visible = true;
                        ButtonAdjustResolutionDown.Visible = true;
                        AnyAdditionalDebugOptions = true;
                    }
                    else
                    {
                        ButtonAdjustResolutionUp.Visible = false;
                        ButtonAdjustResolutionDown.Visible = false;
                    }

                    // Shows the button for adding text to DetailText, used to test how long text
                    // lays out.
                    if (Config.WindowsClientConfigOptions.ContainsKey("SplashWindow-FeatureCheckLongTextEnabled")
                        && (Config.WindowsClientConfigOptions["SplashWindow-FeatureCheckLongTextEnabled"].Equals("True", StringComparison.InvariantCultureIgnoreCase)))
                    {
                        ButtonAddToDetailText.Visible = true;
                        AnyAdditionalDebugOptions = true;
                    }
                    else
                    {
                        ButtonAddToDetailText.Visible = false;
                    }

                    // The font size up and down buttons are shown or hidden together.
                    if (Config.WindowsClientConfigOptions.ContainsKey("SplashWindow-FeatureAdjustFontSizeEnabled")
                        && (Config.WindowsClientConfigOptions["SplashWindow-FeatureAdjustFontSizeEnabled"].Equals("True", StringComparison.InvariantCultureIgnoreCase)))
                    {
                        ButtonAdjustFontSizeUp.Visible = true;
                        ButtonAdjustFontSizeDown.Visible = true;
                        AnyAdditionalDebugOptions = true;
                    }
                    else
                    {
                        ButtonAdjustFontSizeUp.Visible = false;
                        ButtonAdjustFontSizeDown.Visible = false;
                    }

                    // Only ButtonHideButtons depends on the other switches; every other button
                    // follows its own key.
                    if (AnyAdditionalDebugOptions)
                    {
                        ButtonHideButtons.Visible = true;
                    }
                    else
                    {
                        ButtonHideButtons.Visible = false;
                    }

                    // Adjust size and position of form and its parts onStartup, if instructed to do so
                    CustomizeDisplaySettings(true, true, true);
                }
                catch (Exception ex)
                {
                    // Errors are only logged, and construction continues to the caller.
                    Logger.Error("An Exception occurred!", ex);
                }
            }
        }

        private void FormSplashWindow_Load(object sender, EventArgs e)
        {
            using (Tracer.GetTracer(Logger))
            {
                try
                {
                    // The flow-control flag added on the next line is the one FormClosing tests
                    // before refusing a user close.
                    FormStatus = "Loading";
                    
                    // Enable request flow mode for the splash window
                    Config.FlowControl += (long)FlowControls.SplashWindowEnableRequestFlowMode;
                    WindowsApi.DPI_AWARENESS awareness;
                    int iret = WindowsApi.GetProcessDpiAwareness(Process.GetCurrentProcess().Handle, out awareness);


                    // Clears the status label at load. Because zLastText is already empty, this ""
                    // produces no debug log entry.
                    UpdateProgressText("");

                    // Keep alive
                    if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-KeepAliveEnabled")
                        && bool.TryParse(Config.WindowsClientConfigOptions["SplashWindow-KeepAliveEnabled"], out var KeepAliveEnabled)
                        && KeepAliveEnabled)
                    {
                        // Defaults to 5000 ms. If the key is missing, TryParse is never reached
                        // and 5000 stays. If the key holds text such as "abc", TryParse sets the
                        // value to 0 and it is restored to 5000. A parsed value below 1 makes the
                        // Interval setter throw. The catch below then logs it, and the rest of
                        // Load, including the screen-size timer and the "Loaded" status, is
                        // skipped.
                        int KeepAliveInterval = 5000;
                        if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-KeepAliveTiming")
                            && !int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-KeepAliveTiming"], out KeepAliveInterval))
                        {
                            KeepAliveInterval = 5000; // overwrite
                        }
                        TimerKeepAlive.Tick += new EventHandler(TimerKeepAliveEventProcessor);
                        TimerKeepAlive.Interval = KeepAliveInterval;
                        // Tag is set to 1 as a marker for the tick handler.
                        TimerKeepAlive.Tag = 1;
                        TimerKeepAlive.Start();
                    }
                    
                    // Screen Size Monitoring (alternative method to determine screen change)
                    if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-CheckScreenSizeAndScalingEnabled")
                        && bool.TryParse(Config.WindowsClientConfigOptions["SplashWindow-CheckScreenSizeAndScalingEnabled"], out var ScreenSizeAndScalingMonitoringEnabled)
                        && ScreenSizeAndScalingMonitoringEnabled)
                    {
                        // Same default-and-restore pattern as the keep-alive interval, with 200 ms
                        // as the fallback.
                        int ScreenSizeAndScalingMonitoringInterval = 200;
                        if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-CheckScreenSizeAndScalingInterval")
                            && !int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-CheckScreenSizeAndScalingInterval"], out ScreenSizeAndScalingMonitoringInterval))
                        {
                            ScreenSizeAndScalingMonitoringInterval = 200; // overwrite
                        }
                        CheckScreenSizeAndScalingTimer.Tick += new EventHandler(CheckScreenSizeAndScalingTimerEventProcessor);
                        CheckScreenSizeAndScalingTimer.Interval = ScreenSizeAndScalingMonitoringInterval;
                        CheckScreenSizeAndScalingTimer.Tag = 1;
                        CheckScreenSizeAndScalingTimer.Start();
                    }

                    // Reached only if both optional timer setups completed without throwing.
                    FormStatus = "Loaded";
                }
                catch (Exception ex)
                {
                    Logger.Error("An Exception occurred!", ex);
                }
            }
        }

        /// <summary>
        /// Order matters here. The window is made top-most and painted, then positioned, then the
        /// work is started, then the keep-alive timer is rebuilt.
        /// </summary>
        private void FormSplashWindow_Shown(object sender, EventArgs e)
        {
            using (var zTracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    FormStatus = "Showing";
                    
                    // Refresh paints synchronously, and DoEvents pumps pending messages, so the
                    // window is drawn before positioning and the possibly long DoWork call.
                    // DoEvents can also run other queued handlers of this form at this point.
                    TopMost = true;
                    Refresh();
                    Application.DoEvents();
                    
                    // Adjust size and position of form and its parts onStartup, if instructed to do so
                    FormAdjustPositionAndSize.AdjustPosition("SplashWindow", this);

                    // A missing or null TopMost option leaves the window top-most, as set above.
                    if (!Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-Window-DisplayTopMost")
                        || Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-Window-DisplayTopMost"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        TopMost = true;
                    }
                    else
                    {
                        TopMost = false;
                    }

                    // Start working with delay (allow window to get fully visible)
                    DoWorkStarted = false;
                    // When the option exists but is not "true", or does not parse as a boolean,
                    // DoWork runs directly, as it does when the option is absent or null.
                    if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-StartWorkWithDelayEnabled"))
                    {
                        if (bool.TryParse(Config.WindowsClientConfigOptions["SplashWindow-StartWorkWithDelayEnabled"], out var SplashWindowStartWorkWithDelay)
                            && SplashWindowStartWorkWithDelay)
                        {
                            // Defaults to 500 ms. A missing or unparsable timing value leaves 500.
                            int SplashWindowStartWorkWithDelayTiming = 500;
                            if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-StartWorkWithDelayTiming")
                                && !int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-StartWorkWithDelayTiming"], out SplashWindowStartWorkWithDelayTiming))
                            {
                                SplashWindowStartWorkWithDelayTiming = 500; // overwrite
                            }

                            // The Tick handler is attached each time this code runs. Shown
                            // normally fires once for a form.
                            TimerStartWork.Tick += new EventHandler(StartWorkWithDelayEventProcessor);
                            TimerStartWork.Interval = SplashWindowStartWorkWithDelayTiming;
                            TimerStartWork.Tag = 1; // one run timer, next run: false
                            TimerStartWork.Start();
                        }
                        else
                        {
                            // Main processing (login or connect to main page)
                            DoWork();
                        }
                    }
                    else
                    {
                        // Main processing (login or connect to main page)
                        DoWork();
                    }

                    // Keep alive
                    if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-KeepAliveEnabled")
                        && bool.TryParse(Config.WindowsClientConfigOptions["SplashWindow-KeepAliveEnabled"], out var KeepAliveEnabled)
                        && KeepAliveEnabled)
                    {
                        // Shown reads the interval from SplashWindow-KeepAliveInterval, with the
                        // same 5000 ms fallback pattern as Load.
                        int KeepAliveInterval = 5000;
                        if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-KeepAliveInterval")
                            && !int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-KeepAliveInterval"], out KeepAliveInterval))
                        {
                            KeepAliveInterval = 5000; // overwrite
                        }
                        // This stops and disposes the previous timer, then replaces the field with
                        // a new instance that has its own handler. FormClosing stops and disposes
                        // only the instance the field holds when it runs.
                        TimerKeepAlive?.Stop();
                        TimerKeepAlive?.Dispose();
                        TimerKeepAlive = new System.Windows.Forms.Timer();
                        TimerKeepAlive.Tick += new EventHandler(TimerKeepAliveEventProcessor);
                        TimerKeepAlive.Interval = KeepAliveInterval;
                        TimerKeepAlive.Tag = 1;
                        TimerKeepAlive.Start();
                    }

                    // Success is reported to the tracer only when every step above completed. On
                    // an exception, the catch logs it instead.
                    FormStatus = "Shown";
                    zTracer.Success();
                }
                catch (Exception ex)
                {
                    Logger.Error("An Exception occurred!", ex);
                }
            }
        }
        
        /// <summary>
        /// Runs for every close. It can cancel a user close, always tries to release the keep-alive
        /// timer, and then optionally sleeps according to DialogResult.
        /// </summary>
        private void FormSplashWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            using (var zTracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // Check usage of close button due HF97 for additional protection in exceptional cases
                    if (e.CloseReason == CloseReason.UserClosing)
                    {
                        // All three conditions must hold to cancel the close: the request-flow
                        // flag set in Load, the option being present as a valid boolean, and its
                        // value being "True". Otherwise the close goes ahead.
                        if (Config.FlowControl.HasFlag(FlowControls.SplashWindowEnableRequestFlowMode)                           
                            && Config.ConfigOptionExistAndIsValidType("SplashWindow-PreventCloseDuringProbing", TypeCode.Boolean) 
                            && (Config.WindowsClientConfigOptions["SplashWindow-PreventCloseDuringProbing"].Equals("True", StringComparison.InvariantCultureIgnoreCase)))
                        {
                            e.Cancel = true; // ignore usage of close button on SplashWindow during probing phase
                            return;
                        }
                    }

                    // Stop keep alive timer
                    if (TimerKeepAlive != null)
                    {
                        // After a successful Stop and Dispose the field is null, so the finally
                        // block does nothing. If Stop throws, the finally block still disposes the
                        // timer and clears the field.
                        try
                        {
                            TimerKeepAlive.Stop();
                            TimerKeepAlive.Dispose();
                            TimerKeepAlive = null;
                        }
                        catch (Exception ex)
                        {
                            Logger.Error("Failed to stop the keep alive timer!", ex);
                        }
                        finally
                        {
                            if (TimerKeepAlive != null)
                            {
                                TimerKeepAlive.Dispose();
                                TimerKeepAlive = null;
                            }
                        }
                    }

                    // Delay close before processing continues to aid to prevent window flicker
                    if (DialogResult == DialogResult.OK)
                    {
                        // ContainsOnlyNumbers rejects signs, so negative values never reach
                        // TryParse, and a digit string too long for int fails TryParse and gives
                        // no delay. Worked values: "50" becomes 100 ms, "3000" stays 3000 ms, and
                        // "20000" becomes 1000 ms, not 15000.
                        if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-DelayAtSuccessfulClose")
                            && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DelayAtSuccessfulClose"])
                            && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DelayAtSuccessfulClose"], out var SplashWindowDelayAtSuccessfulClose))
                        {
                            if (SplashWindowDelayAtSuccessfulClose < 100)
                            {
                                SplashWindowDelayAtSuccessfulClose = 100;
                            }
                            else if (SplashWindowDelayAtSuccessfulClose > 15000)
                            {
                                SplashWindowDelayAtSuccessfulClose = 1000;
                            }
                            Thread.Sleep(SplashWindowDelayAtSuccessfulClose); // at least .1 sec minimum wait
                        }
                    }
                    else if (DialogResult == DialogResult.Cancel)
                    {
                        // Same parsing and clamping as for a successful close, read from the
                        // cancel-specific key.
                        if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-DelayAtCancelClose")
                            && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DelayAtCancelClose"])
                            && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DelayAtCancelClose"], out var SplashWindowDelayAtCancelClose))
                        {
                            if (SplashWindowDelayAtCancelClose < 100)
                            {
                                SplashWindowDelayAtCancelClose = 100;
                            }
                            else if (SplashWindowDelayAtCancelClose > 15000)
                            {
                                SplashWindowDelayAtCancelClose = 1000;
                            }
                            Thread.Sleep(SplashWindowDelayAtCancelClose); // at least .1 sec minimum wait
                        }
                    }
                    else
                    {
                        // Any DialogResult other than OK or Cancel, including None, falls into
                        // this branch.
                        if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-DelayAtUnsuccessfulClose")
                            && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DelayAtUnsuccessfulClose"])
                            && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DelayAtUnsuccessfulClose"], out var SplashWindowDelayAtUnsuccessfulClose))
                        {
                            if (SplashWindowDelayAtUnsuccessfulClose < 100)
                            {
                                SplashWindowDelayAtUnsuccessfulClose = 100;
                            }
                            else if (SplashWindowDelayAtUnsuccessfulClose > 15000)
                            {
                                SplashWindowDelayAtUnsuccessfulClose = 1000;
                            }
                            Thread.Sleep(SplashWindowDelayAtUnsuccessfulClose); // at least .1 sec minimum wait
                        }
                    }
                    
                    // Reached after a delay, or directly when no delay key applied. A cancelled
                    // close returns earlier and never reports success.
                    zTracer.Success();
                }
                catch (Exception ex)
                {
                    Logger.Error("An Exception occurred!", ex);
                }
            }
        }
        
        /// <summary>
        /// Only logs the window size and the process DPI awareness, and only when debug logging is
        /// enabled. Nothing is laid out here.
        /// </summary>
        private void FormSplashWindow_Resize(object sender, EventArgs e)
        {
            using (Tracer.GetTracer(Logger))
            {
                try
                {
                    WindowsApi.DPI_AWARENESS awareness;
                    int iret = WindowsApi.GetProcessDpiAwareness(Process.GetCurrentProcess().Handle, out awareness);
                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug(string.Format("RESIZE // Window Size Details: [Window.Width: {0}], [Window.Height: {1}], [DPIAwareness: {2}]"
                            , Width, Height
                            , awareness.ToString()));
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("An Exception occurred!", ex);
                }
            }
        }
        
        /// <summary>
        /// Only opens and closes a tracer scope; no layout work is done for the header label.
        /// </summary>
        private void HeaderText_Resize(object sender, EventArgs e)
        {
            using (Tracer.GetTracer(Logger))
            {
            }
        }
        
        /// <summary>
        /// Only opens and closes a tracer scope, as HeaderText_Resize does.
        /// </summary>
        private void DetailText_Resize(object sender, EventArgs e)
        {
            using (Tracer.GetTracer(Logger))
            {
            }
        }

        /// <summary>
        /// On a worker thread, Invoke blocks the caller until the UI thread has run this method
        /// again with the same text. The verbose log entry is written on the calling thread before
        /// that hand-off.
        /// </summary>
        private void UpdateProgressText(string _Text)
        {
            using (Tracer.GetTracer(Logger))
            {
                try
                {
                    if (InvokeRequired)
                    {
                        Logger.Verbose(string.Format("StatusText: [{0}]", _Text));
                        var d = new UpdateProgressTextDelegate(UpdateProgressText);
                        object[] args = { _Text };
                        Invoke(d, args);
                    }
                    else
                    {
                        // Replace line breaks sent as escaped text into those functional in text (e.g. label)
                        if (_Text != null && _Text.Contains(@"\n"))
                        {
                            // A text holding a backslash followed by n, such as Line1\nLine2 typed
                            // literally, becomes two lines in the label.
                            _Text = _Text.Replace(@"\n", Environment.NewLine);
                        }
                        // A null text is not logged and leaves zLastText unchanged, and the label
                        // is cleared. Sending "Busy" twice logs it once but still assigns it
                        // twice.
                        if (_Text != null && (!_Text.Equals(zLastText)  ) )
                        {
                            Logger.DebugFormat("StatusText: [{0}]", _Text);
                            zLastText = _Text;
                        }
                        StatusText.Text = _Text ?? "";
                    }
                }
                catch (Exception ex)
                {
                    // Failures here are logged only as warnings, so a status update never stops
                    // the caller.
                    Logger.Warn("An Exception occurred!", ex);
                }
            }
        }
        
        private void UpdateProgressText(TextKey _Key)
        {
        }

        /// <summary>
        /// Has an event-handler shape. Args must be an object[] holding exactly one string,
        /// otherwise the label is left unchanged. A non-array args or a null first element throws
        /// inside the try, and the empty catch discards the error. Unlike UpdateProgressText, it
        /// neither converts \n nor logs.
        /// </summary>
        private void SetProgressText(object sender, object args)
        {
            try
            {
                if (InvokeRequired)
                {
                    // Re-enters this method on the UI thread with the same sender and args,
                    // blocking the caller until it finishes.
                    Invoke(new MethodInvoker(delegate { SetProgressText(sender, args); }));
                }
                else
                {
                    if (args != null)
                    {
                        string zLabelText = null;
                        object[] zArgs = (object[])args;
                        if (zArgs?.Length == 1 && zArgs[0].GetType() == typeof(string))
                        {
                            zLabelText = (string)zArgs[0] ?? "";
                        }
                        if (zLabelText != null)
                        {
                            // Check for text key
                            if (TextLibrary.TextDictionary.ContainsKey(zLabelText))
                            {
                                // A string that is a key in TextLibrary.TextDictionary is replaced
                                // by its dictionary text. Any other string is shown as it is.
                                zLabelText = TextLibrary.TextDictionary[zLabelText];
                            }
                            // Update forces an immediate repaint of the label, so the text shows
                            // even if the UI thread stays busy afterwards.
                            StatusText.Text = zLabelText;
                            StatusText.Update();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only opens and closes a tracer scope; the panel resize itself is not handled here.
        /// </summary>
        private void MainPanel_Resize(object sender, EventArgs e)
        {
            using (Tracer.GetTracer(Logger))
            {
            }
        }
    }
}

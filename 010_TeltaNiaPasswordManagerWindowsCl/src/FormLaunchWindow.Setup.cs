/*
 * Prepares the launch window in three steps: the constructor creates the keep-alive and screen
 * check timers, unstarted, in a new component container; Load starts those whose options are on
 * and ties a display-change subscription to the form's lifetime; and Shown acts only while
 * FirstDisplay is set. Every option check goes through OptionIsTrue, so a missing option counts as
 * off.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Telerik.WinControls.UI;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;

namespace TeltaNia.PasswordManager.WindowsClient.CredentialProvider
{
    /// <summary>
    /// The main part of the launch window: its fields, constructor, Load and Shown.
    /// </summary>
    public partial class FormLaunchWindow : RadForm
    {
        /// <summary>
        /// 161 is 0xA1, the value of WM_NCLBUTTONDOWN.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 161;

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// When the resolution test buttons were pressed; MinValue when no press is pending.
        /// </summary>
        internal static DateTime ResolutionSwitchActionTimestamp = DateTime.MinValue;

        /// <summary>
        /// Replaced in the constructor, after InitializeComponent, by a new container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// True until the window has been shown; set again when the logon UI asks for a new scenario.
        /// </summary>
        private bool FirstDisplay = true;

        private bool BrowserWindowOpening = false;

        private bool BrowserWindowOpened = false;

        private Process BrowserWindowProcess;

        private int BrowserWindowProcessId;

        /// <summary>
        /// Which of the three browser process monitor timers is used.
        /// </summary>
        private readonly Type TimerBrowserProcessMonitorType = typeof(System.Windows.Forms.Timer);

        private System.Windows.Forms.Timer TimerBrowserProcessMonitor1;

        /// <summary>
        /// Fires on a thread-pool thread, unlike the WinForms timer, which ticks on the UI thread.
        /// </summary>
        private System.Threading.Timer TimerBrowserProcessMonitor2;

        private AutoResetEvent TimerBrowserProcessMonitor2AutoResetEvent;

        private System.Timers.Timer TimerBrowserProcessMonitor3;

        /// <summary>
        /// System.Timers.Timer may raise Elapsed on a pool thread even after Stop, so a stop
        /// request is also kept as a flag.
        /// </summary>
        private bool TimerBrowserProcessMonitor3StopRequested = false;

        private System.Windows.Forms.Timer CheckScreenSizeAndScalingTimer;

        private readonly ConcurrentDictionary<string, int> CheckScreenSizeAndScalingObjectDictionary = new ConcurrentDictionary<string, int>();

        private int CheckScreenSizeAndScalingNoChangesCounter = 0;

        private System.Windows.Forms.Timer TimerKeepAlive;

        // The colours the configuration gave the window at Load; the colour test button's fourth set.
        private Color FormAlternateColor;
        private Color TableLayoutPanelOuterFrameAlternateColor;
        private Color TableLayoutPanelMiddleFrameAlternateColor;
        private Color TableLayoutPanelInnerFrameAlternateColor;
        private Color TableLayoutPanelOuterSplitPanelAlternateColor;
        private Color TableLayoutPanelContentSplitPanelAlternateColor;
        private Color TableLayoutPanelLabelSplitPanelAlternateColor;
        private Color HeaderTextAlternateColor;
        private Color DetailTextAlternateColor;

        public FormLaunchWindow()
        {
            using (Tracer.GetTracer(Logger))
            {
                InitializeComponent();

                // The timers below are created in this container, so disposing it disposes them.
                this.components = new System.ComponentModel.Container();

                this.TimerKeepAlive = new System.Windows.Forms.Timer(this.components);
                this.TimerKeepAlive.Tag = 0;
                this.TimerKeepAlive.Tick += new EventHandler(this.TimerKeepAliveEventProcessor);

                this.CheckScreenSizeAndScalingTimer = new System.Windows.Forms.Timer(this.components);
                this.CheckScreenSizeAndScalingTimer.Tick += new EventHandler(this.CheckScreenSizeAndScalingTimerEventProcessor);
            }
        }

        /// <summary>
        /// Applies the display options, keeps the configured colours as the alternate set, shows
        /// the test buttons whose options are on and starts the keep-alive and screen check timers
        /// when their options are on.
        /// </summary>
        private void FormLaunchWindow_Load(object sender, EventArgs e)
        {
            using (Tracer.GetTracer(Logger))
            {
                try
                {
                    // The colours below are read after this call, so the alternate set holds
                    // whatever colours it leaves on the controls.
                    CustomizeDisplaySettings(true, true, true);

                    this.FormAlternateColor = this.BackColor;
                    this.TableLayoutPanelOuterFrameAlternateColor = this.TableLayoutPanelOuterFrame.BackColor;
                    this.TableLayoutPanelMiddleFrameAlternateColor = this.TableLayoutPanelMiddleFrame.BackColor;
                    this.TableLayoutPanelInnerFrameAlternateColor = this.TableLayoutPanelInnerFrame.BackColor;
                    this.TableLayoutPanelOuterSplitPanelAlternateColor = this.TableLayoutPanelOuterSplitPanel.BackColor;
                    this.TableLayoutPanelContentSplitPanelAlternateColor = this.TableLayoutPanelContentSplitPanel.BackColor;
                    this.TableLayoutPanelLabelSplitPanelAlternateColor = this.TableLayoutPanelLabelSplitPanel.BackColor;
                    this.HeaderTextAlternateColor = this.HeaderText.BackColor;
                    this.DetailTextAlternateColor = this.DetailText.BackColor;

                    // One option lookup sets both buttons of a pair through the chained
                    // assignment.
                    this.ButtonAdjustResolutionUp.Visible = this.ButtonAdjustResolutionDown.Visible = OptionIsTrue("LaunchWindow-FeatureAdjustResolutionEnabled");
                    this.ButtonAddToDetailText.Visible = OptionIsTrue("LaunchWindow-FeatureCheckLongTextEnabled");
                    this.ButtonAdjustFontSizeUp.Visible = this.ButtonAdjustFontSizeDown.Visible = OptionIsTrue("LaunchWindow-FeatureAdjustFontSizeEnabled");
                    this.ButtonChangeColorSet.Visible = OptionIsTrue("LaunchWindow-FeatureSwitchToAlternateColorEnabled");
                    // Checking only the Up buttons is enough because each Down button got the same
                    // value; the hide button shows when any test button shows.
                    this.ButtonHideButtons.Visible = this.ButtonAdjustResolutionUp.Visible || this.ButtonAddToDetailText.Visible || this.ButtonAdjustFontSizeUp.Visible || this.ButtonChangeColorSet.Visible;

                    // The interval is parsed only when the option is on; text that is not an int
                    // leaves the timer stopped. A value of 0 or less makes the Interval setter
                    // throw, which the catch logs and which skips the rest of Load, so the screen
                    // check timer is not started either.
                    if (OptionIsTrue("LaunchWindow-KeepAliveEnabled") && int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-KeepAliveInterval"], out var keepAliveInterval))
                    {
                        this.TimerKeepAlive.Interval = keepAliveInterval;
                        this.TimerKeepAlive.Start();
                    }

                    if (OptionIsTrue("LaunchWindow-CheckScreenSizeAndScalingEnabled") && int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-CheckScreenSizeAndScalingInterval"], out var checkScreenSizeAndScalingInterval))
                    {
                        this.CheckScreenSizeAndScalingTimer.Interval = checkScreenSizeAndScalingInterval;
                        this.CheckScreenSizeAndScalingTimer.Start();

                        // SystemEvents is static and holds a reference to the handler, so the
                        // FormClosed handler removes it; otherwise the closed form would stay
                        // reachable and keep receiving display changes.
                        SystemEvents.DisplaySettingsChanged += this.OnDisplaySettingsChanged;
                        this.FormClosed += (s, a) => SystemEvents.DisplaySettingsChanged -= this.OnDisplaySettingsChanged;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and not rethrown, so the window still loads with
                    // whatever steps finished.
                    Logger.Error("An Exception occurred!", ex);
                }
            }
        }

        /// <summary>
        /// On its first display the window hands the focus back to the logon UI when the option
        /// says so.
        /// </summary>
        private void FormLaunchWindow_Shown(object sender, EventArgs e)
        {
            using (Tracer.GetTracer(Logger))
            {
                try
                {
                    if (this.FirstDisplay)
                    {
                        // Cleared before the focus call, so a failure there does not repeat the
                        // call on a later Shown.
                        this.FirstDisplay = false;

                        if (OptionIsTrue("LaunchWindow-OnShownSetFocusToLogonUI"))
                        {
                            SetFocusToWindowsLogonWindow();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("An Exception occurred!", ex);
                }
            }
        }

        private static bool OptionIsTrue(string option)
        {
            // The option must exist and be non-null before the indexer is read; the comparison
            // ignores case, so "TRUE" and "true" pass but "1" or "yes" do not.
            return Config.ConfigOptionExistAndIsNotNull(option) && Config.WindowsClientConfigOptions[option].Equals("True", StringComparison.InvariantCultureIgnoreCase);
        }
    }
}

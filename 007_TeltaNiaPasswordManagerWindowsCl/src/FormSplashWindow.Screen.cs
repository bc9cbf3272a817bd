/*
 * Hides and restores the splash form according to configuration, reacts to display and scaling
 * changes, fits label text into a given area by shrinking its font, and wraps a few Windows calls
 * for the logon window and desktop name. ShowForm and HideForm both move onto the UI thread first
 * and branch on the same "SplashWindow-OnActivateHidingAction" option, so each change ShowForm
 * makes has a matching branch in HideForm. Display-setting events and the DPI-change message share
 * one rule: reset CheckScreenSizeAndScalingNoChangesCounter and start
 * CheckScreenSizeAndScalingTimer only if it is not already running, so a burst of changes leads to
 * a single check cycle. The two resolution helpers build width and height lists, one through a WMI
 * query and one by enumerating display modes through the native API.
 */
using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using TeltaNia.PasswordManager.WindowsClient.Common.Util;
using log4net;
using Microsoft.Security.Extensions;
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Telerik.WinControls.UI;
using System.Security.Cryptography.X509Certificates;
using System.IO;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserMain
{
    public partial class FormSplashWindow : RadForm
    {
        /// <summary>
        /// Returns the Authenticode signature details of a file, or null when the file does not
        /// exist or reading it throws; exceptions are logged as warnings and not rethrown, so
        /// callers must test for null instead of catching.
        /// </summary>
        private static Microsoft.Security.Extensions.FileSignatureInfo GetAuthenticodeFileSignatureInfo(string file)
        {
            using (Logger.GetTracer())
            {
                try
                {
                    // Checking existence first lets a missing file return null directly, without
                    // going through the exception path and its warning log entry.
                    if (!File.Exists(file))
                    {
                        return null;
                    }
                    using (var fileStream = File.OpenRead(file))
                    {
                        // The signature details are read from an open stream, not from the path,
                        // so the file must stay readable for the length of this block.
                        var authenticodeFileSignatureInfo = FileSignatureInfo.GetFromFileStream(fileStream);
                        fileStream.Close();

                        return authenticodeFileSignatureInfo;
                    }
                }
                catch (Exception e)
                {
                    Logger.Warn("An Exception occurred!", e);
                    return null;
                }
            }
        }

        /// <summary>
        /// Applies the configured hiding action to the splash form; the (object, object) signature
        /// lets it be attached directly as an event handler. HideForm undoes whichever action this
        /// method picks, so the two must keep their branches in step.
        /// </summary>
        private void ShowForm(object sender, object args)
        {
            using (Logger.GetTracer())
            {
                try
                {
                    // When called from a worker thread, the method calls itself again through
                    // Invoke, which blocks the caller until the UI thread has run it, so the body
                    // below only ever touches the form on the UI thread.
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new MethodInvoker(delegate
                        {
                            ShowForm(sender, args);
                        }));
                    }
                    else
                    {
                        // Option values are compared without regard to case. "MoveOffScreen"
                        // chooses a shift whose size depends on the ArgMethod option, "Hide",
                        // "SetVisibility" and "Disable" choose their own actions, and a missing or
                        // unknown value falls through to the fixed 10000-pixel shift at the end.
                        if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-OnActivateHidingAction") && Config.WindowsClientConfigOptions["SplashWindow-OnActivateHidingAction"].Equals("MoveOffScreen", StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-OnActivateHidingActionArgMethod") && Config.WindowsClientConfigOptions["SplashWindow-OnActivateHidingActionArgMethod"].Equals("Multiplication", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // The default factor -10000 applies when the value option is
                                // missing or not accepted as numeric. For example, a location of
                                // (100, 50) becomes (-1000000, -500000), while an axis that is at
                                // 0 stays at 0 under multiplication.
                                var offsetToUse = -10000;
                                // The configured value replaces the default only when
                                // StringUtil.ContainsOnlyNumbers accepts it; if int.Parse still
                                // throws, for example on a number too large for int, the catch
                                // below logs it and the location is left unchanged.
                                if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-OnActivateHidingActionArgMethodValue") && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-OnActivateHidingActionArgMethodValue"]))
                                {
                                    offsetToUse = int.Parse(Config.WindowsClientConfigOptions["SplashWindow-OnActivateHidingActionArgMethodValue"]);
                                }
                                this.Location = new System.Drawing.Point(this.Location.X * offsetToUse, this.Location.Y * offsetToUse);
                            }
                            else if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-OnActivateHidingActionArgMethod") && Config.WindowsClientConfigOptions["SplashWindow-OnActivateHidingActionArgMethod"].Equals("Addition", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // Same default and parsing as the multiplication branch above, but
                                // here the offset is subtracted.
                                var offsetToUse = -10000;
                                if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-OnActivateHidingActionArgMethodValue") && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-OnActivateHidingActionArgMethodValue"]))
                                {
                                    offsetToUse = int.Parse(Config.WindowsClientConfigOptions["SplashWindow-OnActivateHidingActionArgMethodValue"]);
                                }
                                // Subtracting the offset here pairs with HideForm adding it back.
                                // With the default -10000 and X = 100, this gives 100 - (-10000) =
                                // 10100, and HideForm later computes 10100 + (-10000) = 100.
                                this.Location = new System.Drawing.Point(this.Location.X - offsetToUse, this.Location.Y - offsetToUse);
                            }
                            else
                            {
                                // "MoveOffScreen" with no method or an unknown one shifts the form
                                // 10000 pixels right and down; HideForm subtracts the same amount
                                // to bring it back.
                                this.Location = new System.Drawing.Point(this.Location.X + 10000, this.Location.Y + 10000);
                            }
                        }
                        else if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-OnActivateHidingAction") && Config.WindowsClientConfigOptions["SplashWindow-OnActivateHidingAction"].Equals("Hide", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Hide is reversed by Show in HideForm; the form stays at its location
                            // but is not displayed.
                            this.Hide();
                        }
                        else if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-OnActivateHidingAction") && Config.WindowsClientConfigOptions["SplashWindow-OnActivateHidingAction"].Equals("SetVisibility", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Setting Visible directly has the same effect as Hide here; HideForm
                            // sets it back to true.
                            this.Visible = false;
                        }
                        else if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-OnActivateHidingAction") && Config.WindowsClientConfigOptions["SplashWindow-OnActivateHidingAction"].Equals("Disable", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Disabling leaves the form on screen and visible but stops it from
                            // taking input; HideForm enables it again.
                            this.Enabled = false;
                        }
                        else
                        {
                            // Fallback when the option is missing or has any other value;
                            // HideForm's final else subtracts the same 10000 pixels.
                            this.Location = new System.Drawing.Point(this.Location.X + 10000, this.Location.Y + 10000);
                        }

                        this.Update(); // NOTE: This can be important to avoid screen lag.
                        // DoEvents processes the queued window messages so the move or hide takes
                        // effect right away, and any other pending handlers can run at this point,
                        // before this method continues.
                        System.Windows.Forms.Application.DoEvents();

                        // Focus is handed to the logon window only after the form has been moved
                        // or hidden, and only when the option equals "True" in an ordinal,
                        // case-insensitive comparison.
                        if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-OnActivateSetFocusToLogonUI") && Config.WindowsClientConfigOptions["SplashWindow-OnActivateSetFocusToLogonUI"].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            SetFocusToWindowsLogonWindow();
                        }

                    }
                }
                catch (Exception e)
                {
                    // Exceptions are logged and swallowed, so a failure part way through can leave
                    // the form moved or hidden without the focus step having run.
                    Logger.Warn("An Exception occured!", e);
                    return;
                }
            }
        }

        /// <summary>
        /// Reverses the action ShowForm applied, using the same option checks and the same
        /// UI-thread marshalling. Unlike ShowForm it opens no tracer, and its catch discards
        /// exceptions without logging them.
        /// </summary>
        private void HideForm(object sender, object args)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        HideForm(sender, args);
                    }));
                }
                else
                {
                    if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-OnActivateHidingAction") && Config.WindowsClientConfigOptions["SplashWindow-OnActivateHidingAction"].Equals("MoveOffScreen", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-OnActivateHidingActionArgMethod") && Config.WindowsClientConfigOptions["SplashWindow-OnActivateHidingActionArgMethod"].Equals("Multiplication", StringComparison.InvariantCultureIgnoreCase))
                        {
                            var offsetToUse = -10000;
                            if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-OnActivateHidingActionArgMethodValue") && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-OnActivateHidingActionArgMethodValue"]))
                            {
                                offsetToUse = int.Parse(Config.WindowsClientConfigOptions["SplashWindow-OnActivateHidingActionArgMethodValue"]);
                            }
                            this.Location = new System.Drawing.Point(this.Location.X * offsetToUse, this.Location.Y * offsetToUse);
                        }
                        else if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-OnActivateHidingActionArgMethod") && Config.WindowsClientConfigOptions["SplashWindow-OnActivateHidingActionArgMethod"].Equals("Addition", StringComparison.InvariantCultureIgnoreCase))
                        {
                            var offsetToUse = -10000;
                            if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-OnActivateHidingActionArgMethodValue") && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-OnActivateHidingActionArgMethodValue"]))
                            {
                                offsetToUse = int.Parse(Config.WindowsClientConfigOptions["SplashWindow-OnActivateHidingActionArgMethodValue"]);
                            }
                            // Adds the offset that ShowForm's addition branch subtracted,
                            // returning the form to its earlier position when both methods read
                            // the same configured value.
                            this.Location = new System.Drawing.Point(this.Location.X + offsetToUse, this.Location.Y + offsetToUse);
                        }
                        else
                        {
                            // Reverses ShowForm's fixed +10000 shift for "MoveOffScreen" with no
                            // or an unknown method.
                            this.Location = new System.Drawing.Point(this.Location.X - 10000, this.Location.Y - 10000);
                        }
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-OnActivateHidingAction") && Config.WindowsClientConfigOptions["SplashWindow-OnActivateHidingAction"].Equals("Hide", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Counterpart of ShowForm's Hide branch.
                        this.Show();
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-OnActivateHidingAction") && Config.WindowsClientConfigOptions["SplashWindow-OnActivateHidingAction"].Equals("SetVisibility", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Counterpart of ShowForm's SetVisibility branch.
                        this.Visible = true;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-OnActivateHidingAction") && Config.WindowsClientConfigOptions["SplashWindow-OnActivateHidingAction"].Equals("Disable", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Counterpart of ShowForm's Disable branch; the form takes input again.
                        this.Enabled = true;
                    }
                    else
                    {
                        // Reverses ShowForm's fallback shift when the hiding-action option is
                        // missing or has any other value.
                        this.Location = new System.Drawing.Point(this.Location.X - 10000, this.Location.Y - 10000);
                    }

                    this.Update(); // NOTE: This can be important to avoid screen lag.
                    // Pumps pending messages so the restored state is painted at once; there is no
                    // logon focus step on this path.
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            catch
            {

            }
        }

        // Returns the resulting screen resolution is tuple [x, y].
        private static List<(int, int)> GetSupportedScreenResolutionsUsingWmi()
        {
            // Collects each distinct width and height found in the VideoModeDescription of every
            // video controller on the local machine, in the order the controllers are returned.
            // The list is empty when no controller has a description matching the pattern.
            var retVal = new List<(int, int)>();

            var scope = new ManagementScope();
            // The "\\.\" prefix addresses the local machine's root\cimv2 WMI namespace.
            scope.Path = new ManagementPath(@"\\.\root\cimv2");

            var query = new SelectQuery("SELECT * FROM Win32_VideoController");
            using (var searcher = new ManagementObjectSearcher(scope, query))
            {
                using (ManagementObjectCollection collection = searcher.Get())
                {
                    foreach (ManagementObject obj in collection)
                    {
                        if (obj["VideoModeDescription"] != null)
                        {
                            // Only the first "digits x digits" match in the description is used; a
                            // description containing "1920 x 1080" yields (1920, 1080).
                            var match = Regex.Match(obj["VideoModeDescription"].ToString(), @"(\d+) x (\d+)");
                            if (match.Success && match.Groups.Count == 3)
                            {
                                var newResolution = new ValueTuple<int, int>(int.Parse(match.Groups[1].Value), int.Parse(match.Groups[2].Value));
                                // Value tuples compare by value, so two controllers that report
                                // the same resolution add it only once.
                                if (!retVal.Contains(newResolution))
                                {
                                    retVal.Add(newResolution);
                                }
                            }
                        }
                    }
                    return retVal;
                }
            }
        }

        // Returns the resulting screen resolution is tuple [x, y].
        private static List<(int, int)> GetSupportedScreenResolutions()
        {
            // Enumerates display modes by calling EnumDisplaySettings with a null device name and
            // mode indexes 0, 1, 2 and so on until the call returns false. Nothing is
            // deduplicated, so the same width and height can appear several times when modes
            // differ in other settings such as colour depth or refresh rate.
            var retVal = new List<(int, int)>();

            // The same structure is passed by reference on each call and overwritten by the API,
            // so each entry is copied out as a tuple straight away.
            var deviceMode = new WindowsApi.DEVICEMODE();
            for (int i = 0; WindowsApi.EnumDisplaySettings(null, i, ref deviceMode); i++)
            {
                retVal.Add(new ValueTuple<int, int>(deviceMode.dmPelsWidth, deviceMode.dmPelsHeight));
            }

            return retVal;
        }

        /// <summary>
        /// Reacts to a display-settings change by logging the primary screen bounds and starting
        /// the screen size and scaling check, unless a check cycle is already running.
        /// </summary>
        private void OnDisplaySettingsChanged(object sender, EventArgs e)
        {
            using (Logger.GetTracer())
            {
                try
                {
                    // The bounds are only used for the debug log entry below; the actual checking
                    // is left to the timer.
                    var screenBounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds;

                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug(string.Format("Screen Details: [Screen.X: {0}], [Screen.Y: {1}], [Screen.Width: {2}], [Screen.Height: {3}], [Screen.Left: {4}], [Screen.Top: {5}], [Screen.Right: {6}], [Screen.Bottom: {7}]", screenBounds.X, screenBounds.Y, screenBounds.Width, screenBounds.Height, screenBounds.Left, screenBounds.Top, screenBounds.Right, screenBounds.Bottom));
                    }

                    // The no-changes counter is reset only when the timer is started, so a change
                    // arriving while a cycle is already running neither restarts nor resets it.
                    if (CheckScreenSizeAndScalingTimer.Enabled == false)
                    {
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug("Starting the 'CheckScreenSizeAndScaling' timer...");
                        }

                        CheckScreenSizeAndScalingNoChangesCounter = 0;
                        CheckScreenSizeAndScalingTimer.Start();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Warn("An Exception occurred!", ex);
                    return;
                }
            }
        }

        /// <summary>
        /// Reads the form's current DPI from a Graphics object created for it, truncating the float
        /// values to int (144.0 becomes 144). Returns null when this fails, so callers must check
        /// before use.
        /// </summary>
        private TeltaNia.PasswordManager.WindowsClient.Common.Util.Dpi GetCurrentDpi()
        {
            try
            {
                using (System.Drawing.Graphics g = CreateGraphics())
                {
                    return new TeltaNia.PasswordManager.WindowsClient.Common.Util.Dpi((int)g.DpiX, (int)g.DpiY);
                }
            }
            catch (Exception e)
            {
                Logger.Error("An Exception occurred!", e);
                return null;
            }
        }

        /// <summary>
        /// Scaling changes (WM_DPICHANGED) start the same check as display changes. The base handler
        /// runs first so the framework's own rescaling has been applied. Taken from WndProc rather
        /// than an OnDpiChanged override, which keeps the form from loading under Mono.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg != 0x02E0)
            {
                return;
            }

            using (Logger.GetTracer())
            {
                try
                {

                    // Same start-once rule as OnDisplaySettingsChanged: the counter is reset and
                    // the timer started only if no check is already running.
                    if (CheckScreenSizeAndScalingTimer.Enabled == false)
                    {
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug("Starting the 'CheckScreenSizeAndScaling' timer...");
                        }

                        CheckScreenSizeAndScalingNoChangesCounter = 0;
                        CheckScreenSizeAndScalingTimer.Start();
                    }
                }
                catch (Exception e1)
                {
                    Logger.Error("An Exception occurred!", e1);
                    return;
                }
            }
        }

        /// <summary>
        /// Picks the largest font size, from maximumFontSize down to minimumFontSize in
        /// quarter-point steps, at which the label text is estimated to fit, then assigns that font
        /// to the label. resizeFactor is the chosen size divided by the maximum; for example, a
        /// maximum of 12 and a fit at 10.5 give 0.875. When no size fits, the minimum size is
        /// applied and resizeFactor stays at 1.0.
        /// </summary>
        private void AdjustLabelFontSize(Label label, float minimumFontSize, float maximumFontSize, int maximumWidth, int maximumHeight, int maximumLineCount, out float resizeFactor)
        {
            using (Logger.GetTracer())
            {
                // resizeFactor is set before the try so that the out parameter has a value on
                // every exit, including the catch path.
                resizeFactor = 1.0f;

                try
                {
                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug(string.Format("Now going to identify the most fitting font for label '{0}'. Details: [minimumFontSize: {1}], [maximumFontSize: {2}], [maximumWidth: {3}], [maximumHeight: {4}], [maximumLineCount: {5}]", label.Name, minimumFontSize, maximumFontSize, maximumWidth, maximumHeight, maximumLineCount));
                    }

                    using (System.Drawing.Graphics graphics = label.CreateGraphics())
                    {
                        if (Logger.IsVerboseEnabled)
                        {
                            // 96 DPI is the Windows baseline for 100% scaling, so these factors
                            // read 1.5 at 144 DPI; they are computed only for verbose logging and
                            // do not affect sizing.
                            float dpiFactor = (graphics.DpiX / 96);
                            float dpiFactorX = (graphics.DpiX / 96);
                            float dpiFactorY = (graphics.DpiY / 96);
                            Logger.Verbose(string.Format("DPI Details: [dpiFactor: {0}], [dpiFactorX: {1}], [dpiFactorY: {2}]", dpiFactor, dpiFactorX, dpiFactorY));
                            Logger.Verbose(string.Format("Screen Details: [Screen.DeviceName: {0}], [Screen.Bounds.X: {1}], [Screen.Bounds.Y: {2}], [Screen.Bounds.Width: {3}], [Screen.Bounds.Height: {4}], [Screen.WorkingArea.X: {5}], [Screen.WorkingArea.Y: {6}], [Screen.WorkingArea.Width: {7}], [Screen.WorkingArea.Height: {8}], [Screen.Primary: {9}]", Screen.PrimaryScreen.DeviceName, Screen.PrimaryScreen.Bounds.X, Screen.PrimaryScreen.Bounds.Y, Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height, Screen.PrimaryScreen.WorkingArea.X, Screen.PrimaryScreen.WorkingArea.Y, Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height, Screen.PrimaryScreen.Primary));
                            Logger.Verbose(string.Format("Window Object Sizing Details: [Window.Width: {0}], [TableLayoutPanelContentSplitPanel.Width: {1}], [IconBox.Width: {2}], [TableLayoutPanelLabelSplitPanel.Width: {3}], [TableLayoutPanelLabelHeaderTextPanel.Width: {4}], [TableLayoutPanelLabelDetailTextPanel.Width: {5}]", Width, TableLayoutPanelContentSplitPanel.Width, IconBox.Width, TableLayoutPanelLabelSplitPanel.Width, TableLayoutPanelLabelHeaderTextPanel.Width, TableLayoutPanelLabelDetailTextPanel.Width));
                            Logger.Verbose(string.Format("Window Object Sizing Details: [Window.Height: {0}], [TableLayoutPanelContentSplitPanel.Height: {1}], [IconBox.Height: {2}], [TableLayoutPanelLabelSplitPanel.Height: {3}], [TableLayoutPanelLabelHeaderTextPanel.Height: {4}], [TableLayoutPanelLabelDetailTextPanel.Height: {5}]", Height, TableLayoutPanelContentSplitPanel.Height, IconBox.Height, TableLayoutPanelLabelSplitPanel.Height, TableLayoutPanelLabelHeaderTextPanel.Height, TableLayoutPanelLabelDetailTextPanel.Height));
                        }

                        // The loop has no increment clause; the step at the bottom of the body
                        // first snaps the size to a quarter-point value and then moves in 0.25
                        // steps. If maximumFontSize is below minimumFontSize the body never runs
                        // and the minimum-size fallback is used.
                        for (float currentFontSize = maximumFontSize; currentFontSize >= minimumFontSize; )
                        {
                            if (Logger.IsVerboseEnabled)
                            {
                                Logger.Verbose(string.Format("Testing font with size '{0}'...", currentFontSize));
                            }

                            var fontToUse = new System.Drawing.Font(label.Font.Name, currentFontSize, label.Font.Style, GraphicsUnit.Point);
                            // MeasureString is called without a width limit, so it returns the
                            // width of the text laid out as a single line; the line estimates
                            // below are derived from that width.
                            System.Drawing.SizeF sizeNew = graphics.MeasureString(label.Text, fontToUse);

                            // The 5% width and 1% height padding make the fit test slightly
                            // stricter than the raw measurement.
                            sizeNew.Width = (float)(sizeNew.Width * 1.05); // NOTE: Give some extra space, and a little room for error, we need the right size upfront or we don't want to have to repeat our sizing efforts.
                            sizeNew.Height = (float)(sizeNew.Height * 1.01);

                            if (Logger.IsVerboseEnabled)
                            {
                                Logger.Verbose(string.Format("Done measuring width and height for the text using font size '{0}'. Details: [SizeNew.Width: {1}], [SizeNew.Height: {2}]", currentFontSize, sizeNew.Width, sizeNew.Height));
                            }

                            // Line count is estimated as the padded single-line width divided by
                            // the available width, with an extra 10% for wrapping when more than
                            // one line is allowed. For example, a padded width of 472.5 and a
                            // maximumWidth of 200 give 472.5 * 1.1 / 200 ≈ 2.60 lines.
                            double estimatedLineCount = sizeNew.Width / maximumWidth;
                            if (maximumLineCount > 1)
                            {
                                estimatedLineCount = (sizeNew.Width * (double)1.1) / maximumWidth;
                            }
                            if (Logger.IsVerboseEnabled)
                            {
                                Logger.Verbose(string.Format("Done estimating line count for the text using font size '{0}'. Details: [EstimatedLineCount: {1}], [MaximumLineCount: {2}]", currentFontSize, estimatedLineCount, maximumLineCount));
                            }

                            // Continuing the example, a padded line height of 20.2 gives an
                            // estimated height of about 2.60 * 20.2 ≈ 52.5, which is compared with
                            // maximumHeight below.
                            double estimatedLabelHeight = estimatedLineCount * sizeNew.Height;
                            if (Logger.IsVerboseEnabled)
                            {
                                Logger.Verbose(string.Format("Done estimating label height for the text using font size '{0}'. Details: [EstimatedLabelHeight: {1}]", currentFontSize, estimatedLabelHeight));
                            }

                            // In single-line mode only the width is tested, and it must be
                            // strictly smaller than maximumWidth; the height limit is not used.
                            if (maximumLineCount == 1 && maximumWidth > (int)sizeNew.Width)
                            {
                                label.Font = fontToUse;
                                resizeFactor = (currentFontSize / maximumFontSize);
                                if (Logger.IsDebugEnabled)
                                {
                                    Logger.Debug(string.Format("Font Size '{0}' is a perfect fit (#1). Resize factor is: {1}.", currentFontSize, resizeFactor));
                                }
                                return;
                            }

                            // In multi-line mode the size is accepted if the text fits on one
                            // line, or if it is wider than one line but its estimated height is
                            // under maximumHeight. In the example, 2.60 < 3 lines and 52.5 < 60
                            // accepts the size. A truncated width exactly equal to maximumWidth
                            // passes neither width test.
                            if (maximumLineCount > 1 && estimatedLineCount < maximumLineCount)
                            {
                                if (maximumWidth > (int)sizeNew.Width || (maximumWidth < (int)sizeNew.Width && maximumHeight > estimatedLabelHeight))
                                {
                                    label.Font = fontToUse;
                                    resizeFactor = (currentFontSize / maximumFontSize);
                                    if (Logger.IsDebugEnabled)
                                    {
                                        Logger.Debug(string.Format("Font Size '{0}' is a perfect fit (#2). Resize factor is: {1}.", currentFontSize, resizeFactor));
                                    }
                                    return;
                                }
                            }

                            if (Logger.IsVerboseEnabled)
                            {
                                Logger.Verbose(string.Format("Size '{0}' is not a perfect fit.", currentFontSize));
                            }

                            // Snaps a size that is not a quarter-point value down to the grid
                            // before stepping. For example, a maximum of 11.1 goes to about 11.0
                            // and then 10.75, 10.5 and so on.
                            if (currentFontSize % 0.25 != 0)
                            {
                                currentFontSize -= (currentFontSize % (float)0.25);
                            }
                            else
                            {
                                currentFontSize -= (float)0.25;
                            }
                        }

                        // Reached when every size down to the minimum fails the tests; the minimum
                        // font is applied anyway and resizeFactor keeps its initial 1.0.
                        Logger.Warn(string.Format("Failed to identify a perfect font fit, so setting the minimum size '{0}.", minimumFontSize));
                        // This Font constructor takes no unit and so uses points, the same unit as
                        // the sizes tested in the loop.
                        label.Font = new System.Drawing.Font(label.Font.Name, minimumFontSize, label.Font.Style);
                    }
                }
                catch (Exception e)
                {
                    Logger.Error("An Exception occurred!", e);
                    return;
                }
            }
        }

        /// <summary>
        /// Sets FirstDisplay inside the same tracer and error-logging wrapper used by the other
        /// members of the form.
        /// </summary>
        public void SetFirstDisplayFlag(bool firstDisplayValue)
        {
            using (Logger.GetTracer())
            {
                try
                {
                    FirstDisplay = firstDisplayValue;
                }
                catch (Exception e)
                {
                    Logger.Error("An Exception occurred!", e);
                    return;
                }
            }
        }

        /// <summary>
        /// Brings the main window of the first process named "LogonUI" to the foreground, then
        /// looks up the name of the desktop attached to the calling thread. Exceptions are logged
        /// as warnings and the method returns false.
        /// </summary>
        public bool SetFocusToWindowsLogonWindow()
        {
            using (Logger.GetTracer())
            {
                try
                {
                    var retVal = false;

                    // GetProcessesByName takes the name without ".exe" and returns an empty array
                    // when no process matches; if several match, only the first is used.
                    var logonUIProcesses = System.Diagnostics.Process.GetProcessesByName("LogonUI");
                    if (logonUIProcesses != null && logonUIProcesses.Length > 0)
                    {
                        var logonProcess = logonUIProcesses[0];
                        if (logonProcess != null)
                        {
                            // MainWindowHandle is IntPtr.Zero for a process without a main window,
                            // and in that case the call is made with a zero handle.
                            WindowsApi.SetForegroundWindow(logonProcess.MainWindowHandle);
                        }
                    }

                    var currentThread = Thread.CurrentThread;
                    // GetThreadDesktop expects the native thread ID, which is why
                    // GetCurrentThreadId is used here instead of the managed thread object read
                    // above.
                    var currentThreadDesktopHandle = WindowsApi.GetThreadDesktop(WindowsApi.GetCurrentThreadId());
                    var currentThreadDesktopName = GetDesktopName(currentThreadDesktopHandle);

                    return retVal;
                }
                catch (Exception e)
                {
                    Logger.Warn("An Exception occured!", e);
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns the name of a desktop handle using the two-call size-then-fill pattern of
        /// GetUserObjectInformation. Returns null for a zero handle, when the second call fails, or
        /// when an exception is thrown.
        /// </summary>
        protected static string GetDesktopName(IntPtr desktopHandle)
        {
            using (Logger.GetTracer())
            {
                try
                {
                    if (desktopHandle == IntPtr.Zero)
                    {
                        return null;
                    }

                    string name = null;

                    int nameLength = 0;
                    // This first call passes no buffer and a size of zero; its purpose is to write
                    // the required buffer size in bytes into nameLength.
                    WindowsApi.GetUserObjectInformation(desktopHandle, WindowsApi.UOI_NAME, IntPtr.Zero, 0, ref nameLength);

                    IntPtr nameBuffer = Marshal.AllocHGlobal(nameLength);
                    // The buffer is allocated with exactly the size reported by the first call and
                    // passed with that size, so the second call can fill it.
                    if (WindowsApi.GetUserObjectInformation(desktopHandle, WindowsApi.UOI_NAME, nameBuffer, nameLength, ref nameLength))
                    {
                        // PtrToStringAnsi reads up to the first null byte and copies the text into
                        // a managed string, which is why the unmanaged buffer can be freed right
                        // after.
                        name = Marshal.PtrToStringAnsi(nameBuffer);
                    }
                    Marshal.FreeHGlobal(nameBuffer);

                    return name;
                }
                catch (Exception e)
                {
                    Logger.Warn("An Exception occured!", e);
                    return null;
                }
            }
        }

        /// <summary>
        /// Hides all of the adjustment buttons and the hide button itself for five seconds, then
        /// shows each adjustment pair again only if its feature option is "True". The hide button
        /// is always shown again at the end.
        /// </summary>
        private void ButtonHideButtons_Click(object sender, EventArgs e)
        {
            try
            {
                ButtonChangeColorSet.Visible = false;
                ButtonAdjustResolutionUp.Visible = false;
                ButtonAdjustResolutionDown.Visible = false;
                ButtonAddToDetailText.Visible = false;
                ButtonAdjustFontSizeUp.Visible = false;
                ButtonAdjustFontSizeDown.Visible = false;
                ButtonHideButtons.Visible = false;
                // Update repaints the form immediately so the buttons disappear before the sleep
                // begins; without it the hidden state might never be painted.
                this.Update();

                // Thread.Sleep blocks the thread running this handler for five seconds, so no
                // other messages are processed on it until the sleep ends.
                Thread.Sleep(5000);

                // Unlike the other checks in this file, these use ContainsKey on the options, and
                // each flag is compared with "True" without regard to case.
                if (Config.WindowsClientConfigOptions.ContainsKey("SplashWindow-FeatureAdjustResolutionEnabled") && Config.WindowsClientConfigOptions["SplashWindow-FeatureAdjustResolutionEnabled"].Equals("True", StringComparison.InvariantCultureIgnoreCase))
                {
                    ButtonAdjustResolutionUp.Visible = true;
                    ButtonAdjustResolutionDown.Visible = true;
                }
                else
                {
                    ButtonAdjustResolutionUp.Visible = false;
                    ButtonAdjustResolutionDown.Visible = false;
                }

                if (Config.WindowsClientConfigOptions.ContainsKey("SplashWindow-FeatureCheckLongTextEnabled") && Config.WindowsClientConfigOptions["SplashWindow-FeatureCheckLongTextEnabled"].Equals("True", StringComparison.InvariantCultureIgnoreCase))
                {
                    ButtonAddToDetailText.Visible = true;
                }
                else
                {
                    ButtonAddToDetailText.Visible = false;
                }

                if (Config.WindowsClientConfigOptions.ContainsKey("SplashWindow-FeatureAdjustFontSizeEnabled") && Config.WindowsClientConfigOptions["SplashWindow-FeatureAdjustFontSizeEnabled"].Equals("True", StringComparison.InvariantCultureIgnoreCase))
                {
                    ButtonAdjustFontSizeUp.Visible = true;
                    ButtonAdjustFontSizeDown.Visible = true;
                }
                else
                {
                    ButtonAdjustFontSizeUp.Visible = false;
                    ButtonAdjustFontSizeDown.Visible = false;
                }

                if (Config.WindowsClientConfigOptions.ContainsKey("SplashWindow-FeatureSwitchToAlternateColorEnabled") && Config.WindowsClientConfigOptions["SplashWindow-FeatureSwitchToAlternateColorEnabled"].Equals("True", StringComparison.InvariantCultureIgnoreCase))
                {
                    ButtonChangeColorSet.Visible = true;
                }
                else
                {
                    ButtonChangeColorSet.Visible = false;
                }

                // The hide button is shown again unconditionally, and the final Update paints the
                // restored button state.
                ButtonHideButtons.Visible = true;
                this.Update();
            }
            catch (Exception e1)
            {
                Logger.Error("An Exception occurred!", e1);
            }
        }
    }
}

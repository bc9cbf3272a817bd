/*
 * Covers four jobs of the launch form: display scaling, fitting label fonts, handing focus to the
 * logon screen, and the test buttons that change the screen resolution. A WM_DPICHANGED message
 * and a resolution change by the up button both start CheckScreenSizeAndScalingTimer with
 * CheckScreenSizeAndScalingNoChangesCounter reset to zero, and only when the timer is idle.
 * AdjustLabelFontSize tries font sizes from a maximum down to a minimum in quarter-point steps
 * until the measured text fits the given box. The resolution handlers share
 * ResolutionSwitchActionTimestamp: MouseDown records it, and the following Click reads and clears
 * it. Every handler catches and logs its own exceptions, so none of them propagates to the message
 * loop.
 */
#pragma warning disable 0105
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using log4net;
using Telerik.WinControls.UI;

using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.PasswordManager.WindowsClient.Common.Util;
using Timer = System.Windows.Forms.Timer;
using Label = System.Windows.Forms.Label;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
#pragma warning restore 0105

namespace TeltaNia.PasswordManager.WindowsClient.CredentialProvider
{
    public partial class FormLaunchWindow : RadForm
    {
        /// <summary>
        /// Reads the form's current horizontal and vertical DPI from a Graphics created for it.
        /// Returns null if that fails, so callers must handle a null Dpi.
        /// </summary>
        private Dpi GetCurrentDpi()
        {
            try
            {
                using (Graphics currentGraphics = CreateGraphics())
                {
                    // The casts truncate the float DPI values, so 144.0 becomes 144 and 120.5
                    // would become 120.
                    return new Dpi((int) currentGraphics.DpiX, (int) currentGraphics.DpiY);
                }
            }
            catch (Exception e)
            {
                Logger.Error("An Exception occurred!", e);
                return null;
            }
        }

        /// <summary>
        /// After the base handling, a DPI change starts the screen check timer, but only if it is
        /// not already running. The no-changes counter is reset so that the timer runs its full
        /// course from this change. The change is taken from WndProc (WM_DPICHANGED, whose base
        /// handling raises OnDpiChanged on Windows) rather than from an OnDpiChanged override,
        /// which Mono's WinForms lacks and which keeps the form from loading there.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Every message other than WM_DPICHANGED goes straight to the base handler, with no
            // tracer or try block, so the common path stays cheap.
            if (m.Msg != 0x02E0)
            {
                base.WndProc(ref m);
                return;
            }

            using (Tracer.GetTracer(Logger))
            {
                try
                {
                    // The base handler runs before the timer is touched, so the form's own DPI
                    // handling has already run when the timer is started.
                    base.WndProc(ref m);

                    if (CheckScreenSizeAndScalingTimer.Enabled == false)
                    {
                        if (Logger.IsDebugEnabled == true)
                        {
                            Logger.Debug("Starting the 'CheckScreenSizeAndScaling' timer...");
                        }

                        CheckScreenSizeAndScalingNoChangesCounter = 0;
                        
                        CheckScreenSizeAndScalingTimer.Start();
                    }

                }
                catch (Exception e2)
                {
                    // The exception is logged and swallowed. If it came after the base call, the
                    // message has already been handled and only the timer start is lost.
                    Logger.Error("An Exception occurred!", e2);
                }
            }
        }

        /// <summary>
        /// Finds the largest font size from maximumFontSize down to minimumFontSize at which
        /// label.Text fits, then assigns that font to the label. With maximumLineCount 1, only the
        /// padded width is checked. With more lines, an estimated line count and height are
        /// checked. resizeFactor returns the chosen size divided by maximumFontSize, for example 9
        /// / 12 = 0.75. It stays 1 when no size fits and the minimum is forced, or when an
        /// exception occurs. A maximumLineCount below 1 never matches either branch, so the minimum
        /// size is always applied.
        /// </summary>
        private void AdjustLabelFontSize(Label label, float minimumFontSize, float maximumFontSize, int maximumWidth, int maximumHeight, int maximumLineCount, out float resizeFactor)
        {
            using (Tracer.GetTracer(Logger))
            {
                // An out parameter must be assigned before any return. Setting it first also gives
                // the fallback and exception paths the neutral value 1.
                resizeFactor = 1f;

                try
                {
                    if (Logger.IsDebugEnabled == true)
                    {
                        Logger.Debug(String.Format("Now going to identify the most fitting font for label '{0}'. Details: [minimumFontSize: {1}], [maximumFontSize: {2}], [maximumWidth: {3}], [maximumHeight: {4}], [maximumLineCount: {5}]", label.Name, minimumFontSize, maximumFontSize, maximumWidth, maximumHeight, maximumLineCount));
                    }

                    using (Graphics myGraphics = label.CreateGraphics())
                    {
                        // These factors are only written to the debug log. The fitting itself
                        // measures with the label's own Graphics, whose DPI is already part of the
                        // pixel sizes that MeasureString returns.
                        float dpiFactor = myGraphics.DpiX / 96f;
                        float dpiFactorX = myGraphics.DpiX / 96f;
                        float dpiFactorY = myGraphics.DpiY / 96f;

                        if (Logger.IsDebugEnabled == true)
                        {
                            Logger.Debug(String.Format("DPI Details: [dpiFactor: {0}], [dpiFactorX: {1}], [dpiFactorY: {2}]", dpiFactor, dpiFactorX, dpiFactorY));

                            Logger.Debug(String.Format("Screen Details: [Screen.DeviceName: {0}], [Screen.Bounds.X: {1}], [Screen.Bounds.Y: {2}], [Screen.Bounds.Width: {3}], [Screen.Bounds.Height: {4}], [Screen.WorkingArea.X: {5}], [Screen.WorkingArea.Y: {6}], [Screen.WorkingArea.Width: {7}], [Screen.WorkingArea.Height: {8}], [Screen.Primary: {9}]", Screen.PrimaryScreen.DeviceName, Screen.PrimaryScreen.Bounds.X, Screen.PrimaryScreen.Bounds.Y, Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height, Screen.PrimaryScreen.WorkingArea.X, Screen.PrimaryScreen.WorkingArea.Y, Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height, Screen.PrimaryScreen.Primary));

                            Logger.Debug(String.Format("Window Object Sizing Details: [Window.Width: {0}], [TableLayoutPanelContentSplitPanel.Width: {1}], [IconBox.Width: {2}], [TableLayoutPanelLabelSplitPanel.Width: {3}], [TableLayoutPanelLabelHeaderTextPanel.Width: {4}], [TableLayoutPanelLabelDetailTextPanel.Width: {5}]", Width, TableLayoutPanelContentSplitPanel.Width, IconBox.Width, TableLayoutPanelLabelSplitPanel.Width, TableLayoutPanelLabelHeaderTextPanel.Width, TableLayoutPanelLabelDetailTextPanel.Width));

                            Logger.Debug(String.Format("Window Object Sizing Details: [Window.Height: {0}], [TableLayoutPanelContentSplitPanel.Height: {1}], [IconBox.Height: {2}], [TableLayoutPanelLabelSplitPanel.Height: {3}], [TableLayoutPanelLabelHeaderTextPanel.Height: {4}], [TableLayoutPanelLabelDetailTextPanel.Height: {5}]", Height, TableLayoutPanelContentSplitPanel.Height, IconBox.Height, TableLayoutPanelLabelSplitPanel.Height, TableLayoutPanelLabelHeaderTextPanel.Height, TableLayoutPanelLabelDetailTextPanel.Height));
                        }

                        // The size is lowered at the end of each pass, not in the for header. The
                        // first step snaps an off-grid maximum onto the quarter-point grid. For
                        // example, with maximum 12.1 and minimum 11, the sizes tried are 12.1,
                        // 12.0, 11.75, 11.5, 11.25 and 11.0. The next value, 10.75, ends the loop.
                        for (float size = maximumFontSize; size >= minimumFontSize; )
                        {
                            if (Logger.IsDebugEnabled == true)
                            {
                                Logger.Debug(String.Format("Testing font with size '{0}'...", size));
                            }

                            // Each candidate keeps the label's font name and style, and only the
                            // point size varies.
                            Font fontCandidate = new Font(label.Font.Name, size, label.Font.Style, GraphicsUnit.Point);

                            SizeF sizeNew = myGraphics.MeasureString(label.Text, fontCandidate);

                            // The measured size is padded by 5 percent in width and 1 percent in
                            // height as a margin, so a text that only just fits is treated as not
                            // fitting.
                            sizeNew.Width = (float) (sizeNew.Width * 1.05);
                            sizeNew.Height = (float) (sizeNew.Height * 1.01);

                            // The estimated line count is the padded single-line width divided by
                            // the available width. For example, a padded width of 300 in a
                            // 200-pixel box gives 1.5 lines. A maximumWidth of zero makes this
                            // value infinite, which never passes the checks below.
                            double estimatedLineCount = sizeNew.Width / maximumWidth;

                            if (maximumLineCount > 1)
                            {
                                // For multi-line labels, a further 10 percent is added to account
                                // for wrapping. A padded width of 330 becomes 363 / 200 = 1.815
                                // lines.
                                estimatedLineCount = (sizeNew.Width * 1.1) / maximumWidth;
                            }

                            // The height is estimated from the fractional line count, for example
                            // 1.65 lines × 20 pixels = 33 pixels. Only the multi-line check uses
                            // it.
                            double estimatedLabelHeight = estimatedLineCount * sizeNew.Height;

                            if (Logger.IsDebugEnabled == true)
                            {
                                Logger.Debug(String.Format("Done measuring width and height for the text using font size '{0}'. Details: [SizeNew.Width: {1}], [SizeNew.Height: {2}]", size, sizeNew.Width, sizeNew.Height));

                                Logger.Debug(String.Format("Done estimating line count for the text using font size '{0}'. Details: [EstimatedLineCount: {1}], [MaximumLineCount: {2}]", size, estimatedLineCount, maximumLineCount));

                                Logger.Debug(String.Format("Done estimating label height for the text using font size '{0}'. Details: [EstimatedLabelHeight: {1}]", size, estimatedLabelHeight));
                            }

                            // In single-line mode, the truncated padded width must be strictly
                            // below maximumWidth. A width of 199.6 truncates to 199 and fits a
                            // width of 200, while 200.3 truncates to 200 and does not. Height is
                            // ignored here.
                            if ((maximumLineCount == 1) && (maximumWidth > (int) sizeNew.Width))
                            {
                                label.Font = fontCandidate;
                                resizeFactor = size / maximumFontSize;

                                if (Logger.IsDebugEnabled == true)
                                {
                                    Logger.Debug(String.Format("Font Size '{0}' is a perfect fit (#1). Resize factor is: {1}.", size, resizeFactor));
                                }

                                return;
                            }

                            // Example: two lines allowed, width 200, height 40. A padded width of
                            // 330 at a line height of 20 gives an estimate of 1.65 lines and 33
                            // pixels. The width check fails, but 33 < 40, so the size is accepted.
                            // When the truncated width equals maximumWidth exactly, neither inner
                            // condition holds and the size is rejected.
                            if ((maximumLineCount > 1) && (estimatedLineCount < maximumLineCount))
                            {
                                if ((maximumWidth > (int) sizeNew.Width) || ((maximumWidth < (int) sizeNew.Width) && (maximumHeight > estimatedLabelHeight)))
                                {
                                    label.Font = fontCandidate;
                                    resizeFactor = size / maximumFontSize;

                                    if (Logger.IsDebugEnabled == true)
                                    {
                                        Logger.Debug(String.Format("Font Size '{0}' is a perfect fit (#2). Resize factor is: {1}.", size, resizeFactor));
                                    }

                                    return;
                                }
                            }

                            if (Logger.IsDebugEnabled == true)
                            {
                                Logger.Debug(String.Format("Size '{0}' is not a perfect fit.", size));
                            }

                            // Off-grid sizes are rounded down to the next multiple of 0.25.
                            // On-grid sizes drop by 0.25. Because the loop runs on floats, the
                            // remainder is approximate, for example about 0.1 for 12.1.
                            if (size % 0.25 != 0)
                            {
                                size = (float) (size - (size % 0.25));
                            }
                            else
                            {
                                size -= 0.25f;
                            }
                        }

                        Logger.Warn(String.Format("Failed to identify a perfect font fit, so setting the minimum size '{0}.", minimumFontSize));

                        // The fallback uses the Font constructor without a unit, which defaults to
                        // points, so it matches the candidates above. resizeFactor keeps its value
                        // of 1 here.
                        label.Font = new Font(label.Font.Name, minimumFontSize, label.Font.Style);
                    }
                }
                catch (Exception e2)
                {
                    // On an exception, the label may keep its previous font, or a candidate that
                    // was already assigned, and resizeFactor is still 1.
                    Logger.Error("An Exception occurred!", e2);
                }
            }
        }

        /// <summary>
        /// Sets FirstDisplay and logs, rather than throws, any exception raised while doing so.
        /// </summary>
        public void SetFirstDisplayFlag(bool firstDisplayValue)
        {
            using (Tracer.GetTracer(Logger))
            {
                try
                {
                    FirstDisplay = firstDisplayValue;
                }
                catch (Exception e)
                {
                    Logger.Error("An Exception occurred!", e);
                }
            }
        }

        /// <summary>
        /// Tries to move the foreground to the main window of a LogonUI process and returns the
        /// result of SetForegroundWindow. It returns false when this form is not the active form,
        /// when no LogonUI process is found, or on any exception. If the current process is LogonUI
        /// itself, its own main window is used and no search is made.
        /// </summary>
        public bool SetFocusToWindowsLogonWindow()
        {
            using (Tracer.GetTracer(Logger))
            {
                try
                {
                    bool result = false;

                    // Focus is handed over only while this form holds activation. The first check
                    // separates "no active form" from "another form is active" in the log.
                    if (Form.ActiveForm == null)
                    {
                        Logger.Debug("ActiveForm is not set! -> Return");
                        return false;
                    }

                    if (Form.ActiveForm != this)
                    {
                        Logger.Debug("ActiveForm is not me! -> Return");
                        return false;
                    }

                    Process currentProcess = Process.GetCurrentProcess();

                    if (currentProcess != null)
                    {
                        if (Logger.IsDebugEnabled == true)
                        {
                            Logger.Debug(String.Format("Identified current process. Details: [ProcessId: {0}], [ProcessName: {1}], [SessionId: {2}], [StartTime: {3}]", currentProcess.Id, currentProcess.ProcessName, currentProcess.SessionId, currentProcess.StartTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture)));
                        }

                        // The process name is compared ignoring case. A match takes the direct
                        // route, and the process list below is not queried.
                        if (currentProcess.ProcessName.Equals("LogonUI", StringComparison.InvariantCultureIgnoreCase) == true)
                        {
                            if (Logger.IsDebugEnabled == true)
                            {
                                Logger.Debug(String.Format("Calling SetForegroundWindow() for process {0}", currentProcess.Id));
                            }

                            bool setForegroundWindowResult = WindowsApi.SetForegroundWindow(currentProcess.MainWindowHandle);

                            if (Logger.IsDebugEnabled == true)
                            {
                                Logger.Debug(String.Format("SetForegroundWindow() returned '{0}'", setForegroundWindowResult));
                            }

                            return setForegroundWindowResult;
                        }
                    }

                    // This point is reached when the current process is not LogonUI, so the
                    // candidate window is searched for among all processes of that name.
                    Process[] processesByName = Process.GetProcessesByName("LogonUI");

                    if (processesByName != null && processesByName.Length > 0)
                    {
                        if (Logger.IsVerboseEnabled == true)
                        {
                            Logger.Verbose(String.Format("Identified one or more processes named 'LogonUI'. Details: [Count: {0}]", processesByName.Length));

                            foreach (Process process in processesByName)
                            {
                                Logger.Verbose(String.Format("Process details: [ProcessId: {0}], [ProcessName: {1}], [SessionId: {2}], [StartTime: {3}]", process.Id, process.ProcessName, process.SessionId, process.StartTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture)));
                            }
                        }

                        Process windowsLogonUIProcess = null;

                        // The loop does not break. If several LogonUI processes share this
                        // session, the last one in the returned array is used.
                        foreach (Process process in processesByName)
                        {
                            if (currentProcess.SessionId.Equals(process.SessionId) == true)
                            {
                                if (Logger.IsDebugEnabled == true)
                                {
                                    Logger.Debug(String.Format("Identified the 'LogonUI' process related to my session. Details: [ProcessId: {0}], [ProcessName: {1}], [SessionId: {2}], [StartTime: {3}]", process.Id, process.ProcessName, process.SessionId, process.StartTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture)));
                                }

                                windowsLogonUIProcess = process;
                            }
                        }

                        // If no candidate is in this session, the first LogonUI process in the
                        // array is used, even though it belongs to another session.
                        if (windowsLogonUIProcess == null)
                        {
                            windowsLogonUIProcess = processesByName[0];
                        }

                        if (windowsLogonUIProcess != null)
                        {
                            if (Logger.IsDebugEnabled == true)
                            {
                                Logger.Debug(String.Format("Calling SetForegroundWindow() for process {0}", windowsLogonUIProcess.Id));
                            }

                            bool setForegroundWindowResult = WindowsApi.SetForegroundWindow(windowsLogonUIProcess.MainWindowHandle);

                            if (Logger.IsDebugEnabled == true)
                            {
                                Logger.Debug(String.Format("SetForegroundWindow() returned '{0}'", setForegroundWindowResult));
                            }

                            return setForegroundWindowResult;
                        }
                    }
                    else
                    {
                        Logger.Debug("Identified 0 processes named 'LogonUI'.");
                    }

                    // result is never changed after it is set to false. This return is reached
                    // when no LogonUI process was found, and it yields false.
                    return result;
                }
                catch (Exception e)
                {
                    // Unlike most handlers in this form, this failure is logged as a warning. The
                    // caller gets false.
                    Logger.Warn("An Exception occured!", e);
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns the name of the desktop behind the handle, or null for a zero handle, for a
        /// failed lookup, or on an exception. It uses the usual Win32 two-call pattern: first ask
        /// for the required size, then fetch the name into a buffer of that size.
        /// </summary>
        protected static string GetDesktopName(IntPtr desktopHandle)
        {
            using (Tracer.GetTracer(Logger))
            {
                try
                {
                    if (desktopHandle == IntPtr.Zero)
                    {
                        return null;
                    }

                    int bufferSize = 0;
                    string value = null;

                    // The result of this first call is ignored. With no buffer and a length of 0,
                    // the call is only used to write the needed byte count into bufferSize.
                    WindowsApi.GetUserObjectInformation(desktopHandle, WindowsApi.UOI_NAME, IntPtr.Zero, 0, ref bufferSize);

                    var buffer = Marshal.AllocHGlobal(bufferSize);

                    // bufferSize is passed by ref again, so it also receives the length reported
                    // by the second call.
                    if (WindowsApi.GetUserObjectInformation(desktopHandle, WindowsApi.UOI_NAME, buffer, bufferSize, ref bufferSize))
                    {
                        value = Marshal.PtrToStringAnsi(buffer);
                    }

                    // The unmanaged buffer is freed whether or not the second call succeeded.
                    Marshal.FreeHGlobal(buffer);

                    return value;
                }
                catch (Exception e)
                {
                    Logger.Warn("An Exception occured!", e);
                    return null;
                }
            }
        }

        // --------------------------------------------------------------------------------

        private void ButtonHideButtons_Click(object sender, EventArgs e)
        {
            // Hides all seven test buttons for five seconds, for example to get a clean view of
            // the window, and then shows them again. Each feature button comes back only if its
            // config flag allows it, and the hide button itself always comes back.
            try
            {
                ButtonChangeColorSet.Visible = false;
                ButtonAdjustResolutionUp.Visible = false;
                ButtonAdjustResolutionDown.Visible = false;
                ButtonAddToDetailText.Visible = false;
                ButtonAdjustFontSizeUp.Visible = false;
                ButtonAdjustFontSizeDown.Visible = false;
                ButtonHideButtons.Visible = false;

                // Update forces a repaint now. Without it, the hidden state would not be drawn
                // before the thread goes to sleep.
                Update();

                // Sleep blocks the UI thread for 5000 ms. During that time the form handles no
                // input or messages, and WinForms timers do not tick.
                Thread.Sleep(5000);

                // A feature counts as enabled only when its key exists in
                // WindowsClientConfigOptions and its value equals "True", ignoring case. A missing
                // key or any other value, such as "1", leaves the buttons hidden.
                if (Config.WindowsClientConfigOptions.ContainsKey("LaunchWindow-FeatureAdjustResolutionEnabled") == true &&
                    Config.WindowsClientConfigOptions["LaunchWindow-FeatureAdjustResolutionEnabled"].Equals("True", StringComparison.InvariantCultureIgnoreCase) == true)
                {
                    ButtonAdjustResolutionUp.Visible = true;
                    ButtonAdjustResolutionDown.Visible = true;
                }
                else
                {
                    ButtonAdjustResolutionUp.Visible = false;
                    ButtonAdjustResolutionDown.Visible = false;
                }

                if (Config.WindowsClientConfigOptions.ContainsKey("LaunchWindow-FeatureCheckLongTextEnabled") == true &&
                    Config.WindowsClientConfigOptions["LaunchWindow-FeatureCheckLongTextEnabled"].Equals("True", StringComparison.InvariantCultureIgnoreCase) == true)
                {
                    ButtonAddToDetailText.Visible = true;
                }
                else
                {
                    ButtonAddToDetailText.Visible = false;
                }

                if (Config.WindowsClientConfigOptions.ContainsKey("LaunchWindow-FeatureAdjustFontSizeEnabled") == true &&
                    Config.WindowsClientConfigOptions["LaunchWindow-FeatureAdjustFontSizeEnabled"].Equals("True", StringComparison.InvariantCultureIgnoreCase) == true)
                {
                    ButtonAdjustFontSizeUp.Visible = true;
                    ButtonAdjustFontSizeDown.Visible = true;
                }
                else
                {
                    ButtonAdjustFontSizeUp.Visible = false;
                    ButtonAdjustFontSizeDown.Visible = false;
                }

                if (Config.WindowsClientConfigOptions.ContainsKey("LaunchWindow-FeatureSwitchToAlternateColorEnabled") == true &&
                    Config.WindowsClientConfigOptions["LaunchWindow-FeatureSwitchToAlternateColorEnabled"].Equals("True", StringComparison.InvariantCultureIgnoreCase) == true)
                {
                    ButtonChangeColorSet.Visible = true;
                }
                else
                {
                    ButtonChangeColorSet.Visible = false;
                }

                // The hide button is restored without a config check, so the user can always hide
                // the buttons again.
                ButtonHideButtons.Visible = true;

                // A second Update repaints the restored buttons at once, at the end of the
                // handler.
                Update();
            }
            catch (Exception e2)
            {
                Logger.Error("An Exception occurred!", e2);
            }
        }

        private void ButtonAdjustResolutionUp_Click(object sender, EventArgs e)
        {
            // Does nothing unless LaunchWindow-FeatureAdjustResolutionEnabled is "True". Otherwise
            // it moves ResoulutionIndex to a higher supported resolution, skips entries equal to
            // the primary screen's current size, and applies the result through
            // WindowsApi.SetResolution. Nothing happens when the resolution list is null or empty.
            try
            {
                if (Config.WindowsClientConfigOptions.ContainsKey("LaunchWindow-FeatureAdjustResolutionEnabled") == true &&
                    Config.WindowsClientConfigOptions["LaunchWindow-FeatureAdjustResolutionEnabled"].Equals("True", StringComparison.InvariantCultureIgnoreCase) == true)
                {
                    if (Logger.IsDebugEnabled == true)
                    {
                        Logger.Debug(String.Format("Current ResoulutionIndex: {0}", ResoulutionIndex));

                        foreach (Screen screen in Screen.AllScreens)
                        {
                            Logger.Debug(String.Format("Screen Details: [Screen.DeviceName: {0}], [Screen.Bounds.X: {1}], [Screen.Bounds.Y: {2}], [Screen.Bounds.Width: {3}], [Screen.Bounds.Height: {4}], [Screen.WorkingArea.X: {5}], [Screen.WorkingArea.Y: {6}], [Screen.WorkingArea.Width: {7}], [Screen.WorkingArea.Height: {8}], [Screen.Primary: {9}]", screen.DeviceName, screen.Bounds.X, screen.Bounds.Y, screen.Bounds.Width, screen.Bounds.Height, screen.WorkingArea.X, screen.WorkingArea.Y, screen.WorkingArea.Width, screen.WorkingArea.Height, screen.Primary));
                        }
                    }

                    List<(int width, int height)> supportedResolutions = GetSupportedScreenResolutions();

                    if (supportedResolutions != null && supportedResolutions.Count > 0)
                    {
                        // The list is sorted ascending by width, then by height, so a higher index
                        // means a larger mode. For example, 1280x1024, 1024x768 and 1280x720
                        // become 1024x768, 1280x720 and 1280x1024.
                        supportedResolutions.Sort((a, b) => a.width != b.width ? a.width.CompareTo(b.width) : a.height.CompareTo(b.height));

                        if (Logger.IsDebugEnabled == true)
                        {
                            Logger.Debug(String.Format("Identified {0} resolutions. Details: ", supportedResolutions.Count) + String.Join(", ", supportedResolutions.Select((r, index) => String.Format("[{0}: {1} x {2}]", index + 1, r.width, r.height))));
                        }

                        // ResolutionSwitchActionTimestamp is set in MouseDown. If more than 2
                        // seconds pass between press and click, the press counts as a long press
                        // and the index jumps to the largest resolution. The timestamp is cleared
                        // so that the next click is judged on its own press.
                        if (ResolutionSwitchActionTimestamp != DateTime.MinValue)
                        {
                            TimeSpan timeSpan = DateTime.UtcNow - ResolutionSwitchActionTimestamp;

                            if (timeSpan.TotalSeconds > 2)
                            {
                                ResoulutionIndex = -2;
                            }

                            ResolutionSwitchActionTimestamp = DateTime.MinValue;
                        }

                        // Index rules, with five entries: -1 and -2 both jump to the last entry
                        // (4). An index past the end, such as 7, is clamped to 4. An index of 2
                        // becomes 3. An index of 4 stays at 4, so the index never wraps back to
                        // the smallest mode.
                        if (ResoulutionIndex == -1)
                        {
                            ResoulutionIndex = supportedResolutions.Count - 1;
                        }
                        else if (ResoulutionIndex == -2)
                        {
                            ResoulutionIndex = supportedResolutions.Count - 1;
                        }
                        else if (ResoulutionIndex > supportedResolutions.Count - 1)
                        {
                            ResoulutionIndex = supportedResolutions.Count - 1;
                        }
                        else if (ResoulutionIndex < supportedResolutions.Count - 1)
                        {
                            ResoulutionIndex += 1;
                        }

                        // Entries equal to the primary screen's current bounds are skipped, up to
                        // the last entry. Example: the current mode is 1920x1080 at index 3, so
                        // index 3 moves on to 2560x1440 at index 4. If the last entry is the
                        // current mode, the loop stops there, and the else branch below keeps the
                        // resolution.
                        while (supportedResolutions[ResoulutionIndex].width == Screen.PrimaryScreen.Bounds.Width && supportedResolutions[ResoulutionIndex].height == Screen.PrimaryScreen.Bounds.Height && ResoulutionIndex < supportedResolutions.Count - 1)
                        {
                            if (Logger.IsDebugEnabled == true)
                            {
                                Logger.Debug(String.Format("Skipping one ResoulutionIndex as this is as our current resolution."));
                            }

                            ResoulutionIndex += 1;
                        }

                        // A change is made only when the chosen entry differs from the primary
                        // screen's current width or height.
                        if (supportedResolutions[ResoulutionIndex].width != Screen.PrimaryScreen.Bounds.Width || supportedResolutions[ResoulutionIndex].height != Screen.PrimaryScreen.Bounds.Height)
                        {
                            if (Logger.IsDebugEnabled == true)
                            {
                                Logger.Debug(String.Format("Changing resolution: {0}/{1} // {2} x {3}", ResoulutionIndex + 1, supportedResolutions.Count, supportedResolutions[ResoulutionIndex].width, supportedResolutions[ResoulutionIndex].height));

                                Rectangle currentRectangle = Bounds;

                                Logger.Debug(String.Format("Window Details: [Window.X: {0}], [Window.Y: {1}], [Window.Width: {2}], [Window.Height: {3}], [Window.Left: {4}], [Window.Top: {5}], [Window.Right: {6}], [Window.Bottom: {7}]", currentRectangle.X, currentRectangle.Y, currentRectangle.Width, currentRectangle.Height, currentRectangle.Left, currentRectangle.Top, currentRectangle.Right, currentRectangle.Bottom));
                            }

                            // The screen check timer is started, with its counter reset, before
                            // the resolution is switched. This way the timer is already running
                            // when the display reacts to the new mode.
                            if (CheckScreenSizeAndScalingTimer.Enabled == false)
                            {
                                if (Logger.IsDebugEnabled == true)
                                {
                                    Logger.Debug("Starting the 'CheckScreenSizeAndScaling' timer...");
                                }

                                CheckScreenSizeAndScalingNoChangesCounter = 0;

                                CheckScreenSizeAndScalingTimer.Start();
                            }

                            // Only the primary screen's bounds are compared before this call.
                            WindowsApi.SetResolution(supportedResolutions[ResoulutionIndex].width, supportedResolutions[ResoulutionIndex].height);

                            if (Logger.IsDebugEnabled == true)
                            {
                                Rectangle currentRectangle = Bounds;

                                Logger.Debug(String.Format("Window Details: [Window.X: {0}], [Window.Y: {1}], [Window.Width: {2}], [Window.Height: {3}], [Window.Left: {4}], [Window.Top: {5}], [Window.Right: {6}], [Window.Bottom: {7}]", currentRectangle.X, currentRectangle.Y, currentRectangle.Width, currentRectangle.Height, currentRectangle.Left, currentRectangle.Top, currentRectangle.Right, currentRectangle.Bottom));
                            }
                        }
                        else
                        {
                            if (Logger.IsDebugEnabled == true)
                            {
                                Logger.Debug(String.Format("Keeping resolution: {0}/{1} // {2} x {3}", ResoulutionIndex + 1, supportedResolutions.Count, supportedResolutions[ResoulutionIndex].width, supportedResolutions[ResoulutionIndex].height));

                                Rectangle currentRectangle = Bounds;

                                Logger.Debug(String.Format("Window Details: [Window.X: {0}], [Window.Y: {1}], [Window.Width: {2}], [Window.Height: {3}], [Window.Left: {4}], [Window.Top: {5}], [Window.Right: {6}], [Window.Bottom: {7}]", currentRectangle.X, currentRectangle.Y, currentRectangle.Width, currentRectangle.Height, currentRectangle.Left, currentRectangle.Top, currentRectangle.Right, currentRectangle.Bottom));
                            }
                        }
                    }
                }
            }
            catch (Exception e2)
            {
                Logger.Error("An Exception occurred!", e2);
            }
        }

        private void ButtonAdjustResolutionUp_MouseDown(object sender, MouseEventArgs e)
        {
            // Records the press time, but only when the resolution feature is enabled. The Click
            // handler compares it with the current time to tell a long press from a normal one.
            try
            {
                if (Config.WindowsClientConfigOptions.ContainsKey("LaunchWindow-FeatureAdjustResolutionEnabled") == true &&
                    Config.WindowsClientConfigOptions["LaunchWindow-FeatureAdjustResolutionEnabled"].Equals("True", StringComparison.InvariantCultureIgnoreCase) == true)
                {
                    // The field is accessed through the class name, so it is static and is shared
                    // by every FormLaunchWindow instance. It is stored in UTC, as the Click
                    // handler expects.
                    FormLaunchWindow.ResolutionSwitchActionTimestamp = DateTime.UtcNow;
                }
            }
            catch (Exception e2)
            {
                Logger.Error("An Exception occurred!", e2);
            }
        }
    }
}

/*
 * Runs the splash window's background work and its test buttons. DoWork picks the job from
 * Config.ExecutionPhase and sets the matching Config running flags. It then attaches one handler
 * to the form's BackgroundWorker and starts it. That handler's finally block clears the running
 * flag, sets the completed flag and removes the SplashWindowEnableRequestFlowMode flow flag, also
 * after an exception. The resolution and long-text buttons act only when their option reads "True"
 * through FeatureEnabled. The resolution buttons share ResoulutionIndex and
 * ResolutionSwitchActionTimestamp between their MouseDown and Click handlers, so a long press
 * counts only when MouseDown has set the timestamp first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using TeltaNia.PasswordManager.WindowsClient.Common.ServerSelection;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserMain
{
    public partial class FormSplashWindow : RadForm
    {
        /// <summary>
        /// Set when the background work has been handed to the worker, so a second start request
        /// (timer and direct call) does not run it twice.
        /// </summary>
        private bool DoWorkStarted;

        /// <summary>
        /// Runs the work of the current execution phase on the background worker: server and proxy
        /// selection in "InitializeSession", session finalization in "FinalizeSession". The Config
        /// flags set here are what the keep-alive timer reads to close the window.
        /// </summary>
        private void DoWork()
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // IsBusy is checked as well because RunWorkerAsync throws
                    // InvalidOperationException on a worker that is still running.
                    if (DoWorkStarted || BackgroundWorker.IsBusy)
                    {
                        return;
                    }
                    // Set before the phase is checked, so an unknown phase below also leaves it
                    // true and later calls stop at the guard.
                    DoWorkStarted = true;

                    if (Config.ExecutionPhase.Equals("InitializeSession", StringComparison.InvariantCultureIgnoreCase))
                    {
                        string executionId;
                        // A configured execution id is reused when it parses as a GUID; otherwise
                        // a new one is made and written back, so later readers of the option get
                        // the same id.
                        if (Config.ConfigOptionExistAndIsNotNull("WindowsClient-ExecutionId") && Guid.TryParse(Config.WindowsClientConfigOptions["WindowsClient-ExecutionId"], out Guid guidExecutionId))
                        {
                            // Only this local copy is normalized to the hyphenated upper-case
                            // form; the option keeps its original text, e.g. a lower-case or
                            // braced GUID stays as written.
                            executionId = guidExecutionId.ToString().ToUpper();
                        }
                        else
                        {
                            executionId = Guid.NewGuid().ToString().ToUpper();
                            Config.WindowsClientConfigOptions["WindowsClient-ExecutionId"] = executionId;
                        }

                        // Set here on the calling thread, before the worker starts, so a poller
                        // already sees the selection as running while the worker is still being
                        // scheduled.
                        Config.ServerAndProxySelectionThreadHasCompleted = false;
                        Config.ServerAndProxySelectionThreadIsRunning = true;
                        // The handler runs on a background thread, not the UI thread; progress
                        // text leaves it through the SetProgressText callback.
                        BackgroundWorker.DoWork += delegate (object sender, DoWorkEventArgs e)
                        {
                            try
                            {
                                var serverAndProxySelection = new ServerAndProxySelection();
                                serverAndProxySelection.SetProgressTextCallback += SetProgressText;
                                serverAndProxySelection.Process("SplashWindow", executionId, null);
                                // The domain controller probe runs only after Process returned
                                // without throwing and only when its option reads True.
                                if (FeatureEnabled("SplashWindow-ServiceAndServerSelection-CheckDomainControllerConnection"))
                                {
                                    new WindowsClientHelper().ProbeDomainController();
                                }
                            }
                            catch (Exception ex)
                            {
                                // The exception is logged and swallowed; the finally block below
                                // still reports the outcome through Config.
                                Logger.Error("Server and proxy selection failed!", ex);
                            }
                            finally
                            {
                                // Failure is judged by what selection left in Config, not by
                                // whether it threw: a missing service or server adds the try-again
                                // flow flag in either case.
                                if (Config.SelectedService == null || Config.SelectedServer == null)
                                {
                                    Config.FlowControl += FlowControls.ServerAndProxySelectionThreadIsCompletedFailedTryAgain_SendKeepAlive;
                                }
                                // Probing is over: the window may close again (SplashWindow-PreventCloseDuringProbing).
                                Config.FlowControl -= FlowControls.SplashWindowEnableRequestFlowMode;
                                // The running and completed flags change only after both
                                // FlowControl changes above.
                                Config.ServerAndProxySelectionThreadIsRunning = false;
                                Config.ServerAndProxySelectionThreadHasCompleted = true;
                            }
                        };
                    }
                    else if (Config.ExecutionPhase.Equals("FinalizeSession", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // UserSessionIsEnding is added on the calling thread before the worker
                        // starts, so it is in place whatever FinalizeSession later returns.
                        Config.FinalizeSessionThreadHasCompleted = false;
                        Config.FinalizeSessionThreadIsRunning = true;
                        Config.FlowControl += FlowControls.UserSessionIsEnding;
                        BackgroundWorker.DoWork += delegate (object sender, DoWorkEventArgs e)
                        {
                            try
                            {
                                // FinalizeSessionCompleted is added only on a true result; a false
                                // result or an exception leaves it out while the completed flag
                                // below is still set, so completion alone does not mean success.
                                if (new WindowsClientHelper().FinalizeSession(UpdateProgressText))
                                {
                                    Config.FlowControl += FlowControls.FinalizeSessionCompleted;
                                }
                            }
                            catch (Exception ex)
                            {
                                Logger.Error("Finalizing the session failed!", ex);
                            }
                            finally
                            {
                                Config.FlowControl -= FlowControls.SplashWindowEnableRequestFlowMode;
                                Config.FinalizeSessionThreadIsRunning = false;
                                Config.FinalizeSessionThreadHasCompleted = true;
                            }
                        };
                    }
                    else
                    {
                        // Returns before RunWorkerAsync, so no handler is attached and the worker
                        // is never started.
                        Logger.Warn("No work is defined for execution phase '" + Config.ExecutionPhase + "'.");
                        return;
                    }

                    // Starts the one handler attached above and returns at once, so tracer.Success
                    // marks the work as started, not finished.
                    BackgroundWorker.RunWorkerAsync();
                    tracer.Success();
                }
                catch (Exception ex)
                {
                    // Errors raised here, such as from RunWorkerAsync, are logged and not passed
                    // to the caller.
                    Logger.Error("An Exception occurred!", ex);
                }
            }
        }

        #region Test Button Events

        /// <summary>
        /// True only when the option exists and its value is "True" in any letter case: "true"
        /// enables, while "1" or a missing key does not.
        /// </summary>
        private static bool FeatureEnabled(string option)
        {
            return Config.WindowsClientConfigOptions.ContainsKey(option) && Config.WindowsClientConfigOptions[option].Equals("True", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Steps the primary screen to the next larger (up) or smaller (down) supported resolution;
        /// a press held longer than 2 seconds jumps to the largest or smallest.
        /// </summary>
        private void AdjustResolution(bool up)
        {
            try
            {
                if (!FeatureEnabled("SplashWindow-FeatureAdjustResolutionEnabled"))
                {
                    return;
                }

                List<(int width, int height)> supportedResolutions = GetSupportedScreenResolutions();
                // A null or empty list leaves the screen unchanged.
                if (supportedResolutions == null || supportedResolutions.Count == 0)
                {
                    return;
                }
                // Sorted by width, then height, e.g. 1024x768, then 1280x720, then 1280x1024, so
                // up and down step through sizes in that order.
                supportedResolutions.Sort((a, b) => a.width != b.width ? a.width.CompareTo(b.width) : a.height.CompareTo(b.height));
                int last = supportedResolutions.Count - 1;

                // A set timestamp means MouseDown came before this click; it is cleared every
                // time, so each press is timed only once.
                if (ResolutionSwitchActionTimestamp != DateTime.MinValue)
                {
                    if ((DateTime.UtcNow - ResolutionSwitchActionTimestamp).TotalSeconds > 2)
                    {
                        // Any negative index makes the next step jump to an end of the list.
                        ResoulutionIndex = -2;
                    }
                    ResolutionSwitchActionTimestamp = DateTime.MinValue;
                }

                if (ResoulutionIndex < 0)
                {
                    // Up jumps to the largest entry, down to the smallest.
                    ResoulutionIndex = up ? last : 0;
                }
                else
                {
                    // Clamped to the list: with three entries (last is 2) and index 2, up stays at
                    // 2; with index 0, down stays at 0.
                    ResoulutionIndex = Math.Max(0, Math.Min(last, ResoulutionIndex + (up ? 1 : -1)));
                }

                // Skip the entry equal to the current screen size, so a click changes something.
                while (supportedResolutions[ResoulutionIndex].width == Screen.PrimaryScreen.Bounds.Width && supportedResolutions[ResoulutionIndex].height == Screen.PrimaryScreen.Bounds.Height
                       && (up ? ResoulutionIndex < last : ResoulutionIndex > 0))
                {
                    // Example: sorted 800x600, 1024x768, 1920x1080 with the screen at 1024x768 and
                    // index 0; up gives 1, which equals the screen, so the index moves on to 2.
                    ResoulutionIndex += up ? 1 : -1;
                }

                // When the loop stopped at an end that still equals the screen size, nothing
                // changes and no timer starts.
                if (supportedResolutions[ResoulutionIndex].width != Screen.PrimaryScreen.Bounds.Width || supportedResolutions[ResoulutionIndex].height != Screen.PrimaryScreen.Bounds.Height)
                {
                    Logger.DebugFormat("Changing resolution: {0}/{1} // {2} x {3}", ResoulutionIndex + 1, supportedResolutions.Count, supportedResolutions[ResoulutionIndex].width, supportedResolutions[ResoulutionIndex].height);
                    // The check timer is started before SetResolution, and its no-change counter
                    // reset only when it was not already running, so a click during a running
                    // check does not restart its count.
                    if (CheckScreenSizeAndScalingTimer.Enabled == false)
                    {
                        CheckScreenSizeAndScalingNoChangesCounter = 0;
                        CheckScreenSizeAndScalingTimer.Start();
                    }
                    WindowsApi.SetResolution(supportedResolutions[ResoulutionIndex].width, supportedResolutions[ResoulutionIndex].height);
                }
            }
            catch (Exception e)
            {
                Logger.Error("An Exception occurred!", e);
            }
        }

        private void ButtonAdjustResolutionUp_Click(object sender, EventArgs e)
        {
            AdjustResolution(true);
        }

        private void ButtonAdjustResolutionDown_Click(object sender, EventArgs e)
        {
            AdjustResolution(false);
        }

        /// <summary>
        /// Only records when the press began; AdjustResolution, on the following Click, measures
        /// the hold from it.
        /// </summary>
        private void ButtonAdjustResolutionUp_MouseDown(object sender, MouseEventArgs e)
        {
            if (FeatureEnabled("SplashWindow-FeatureAdjustResolutionEnabled"))
            {
                ResolutionSwitchActionTimestamp = DateTime.UtcNow;
            }
        }

        private void ButtonAdjustResolutionDown_MouseDown(object sender, MouseEventArgs e)
        {
            // Both buttons share the one timestamp, so a long press on either one jumps to an end.
            ButtonAdjustResolutionUp_MouseDown(sender, e);
        }

        private void ButtonAddToDetailText_Click(object sender, EventArgs e)
        {
            if (FeatureEnabled("SplashWindow-FeatureCheckLongTextEnabled"))
            {
                // Each click appends the same phrase; nothing here shortens the text again.
                DetailText.Text += " bla bla";
            }
        }

        /// <summary>
        /// Cycles through five colour sets: the default blue, two red ones, the alternate colours
        /// held on the form, then back to the default.
        /// </summary>
        private void ButtonChangeColorSet_Click(object sender, EventArgs e)
        {
            // Traced by the index after this increment: 1 gives blue with a blue middle frame, 2
            // red with a white middle frame, 3 all red, 4 the alternate colours, 5 blue with a
            // white middle frame, after which the index resets to 0 and the next click gives 1.
            ColorSetSelectionIndex++;
            Color blue = Color.FromArgb(255, 0, 76, 138);
            // Returns before the wrap-around check, so index 4 is reset only after the next click
            // takes it to 5.
            if (ColorSetSelectionIndex == 4)
            {
                BackColor = FormAlternateColor;
                TableLayoutPanelOuterFrame.BackColor = TableLayoutPanelOuterFrameAlternateColor;
                TableLayoutPanelMiddleFrame.BackColor = TableLayoutPanelMiddleFrameAlternateColor;
                TableLayoutPanelInnerFrame.BackColor = TableLayoutPanelInnerFrameAlternateColor;
                TableLayoutPanelOuterSplitPanel.BackColor = TableLayoutPanelOuterSplitPanelAlternateColor;
                TableLayoutPanelContentSplitPanel.BackColor = TableLayoutPanelContentSplitPanelAlternateColor;
                TableLayoutPanelLabelSplitPanel.BackColor = TableLayoutPanelLabelSplitPanelAlternateColor;
                HeaderText.BackColor = HeaderTextAlternateColor;
                DetailText.BackColor = DetailTextAlternateColor;
                return;
            }

            Color main = (ColorSetSelectionIndex == 2 || ColorSetSelectionIndex == 3) ? Color.Red : blue;
            BackColor = main;
            TableLayoutPanelOuterFrame.BackColor = main;
            TableLayoutPanelMiddleFrame.BackColor = (ColorSetSelectionIndex == 1 || ColorSetSelectionIndex == 3) ? main : Color.White;
            TableLayoutPanelInnerFrame.BackColor = main;
            TableLayoutPanelOuterSplitPanel.BackColor = main;
            TableLayoutPanelContentSplitPanel.BackColor = main;
            TableLayoutPanelLabelSplitPanel.BackColor = main;
            HeaderText.BackColor = Color.Transparent;
            DetailText.BackColor = Color.Transparent;
            if (ColorSetSelectionIndex > 4)
            {
                ColorSetSelectionIndex = 0;
            }
        }

        private void AdjustHeaderFontSize(float step)
        {
            try
            {
                // Font.Size is read-only, so a new Font is built; a size at or below zero throws and
                // leaves the font unchanged.
                HeaderText.Font = new Font(HeaderText.Font.FontFamily, HeaderText.Font.Size + step, HeaderText.Font.Style);
                Logger.DebugFormat("Changed HeaderText font size to '{0}'", HeaderText.Font.Size);
                // Update repaints the form's invalid parts right away, so the new size shows
                // without waiting for the next paint message.
                Update();
            }
            catch (Exception e)
            {
                Logger.Error("An Exception occurred!", e);
            }
        }

        private void ButtonAdjustFontSizeUp_Click(object sender, EventArgs e)
        {
            // Each click changes the header font by a quarter point in either direction.
            AdjustHeaderFontSize(0.25F);
        }

        private void ButtonAdjustFontSizeDown_Click(object sender, EventArgs e)
        {
            AdjustHeaderFontSize(-0.25F);
        }

        #endregion Test Button Events
    }

    /// <summary>
    /// <c>using (Logger.GetTracer())</c>: a tracer named after the calling method, as
    /// <see cref="Tracer.GetTracer(IALog)"/> gives it.
    /// </summary>
    internal static class ALogTracerExtensions
    {
        internal static Tracer GetTracer(this IALog logger)
        {
            // Frame 1 is the method that called GetTracer; its name becomes both the logger's
            // aggregate header and the tracer's name.
            string methodName = new StackFrame(1).GetMethod().Name;
            logger.SetAggregateLogHeader(methodName);
            return Tracer.GetTracer(methodName, logger);
        }
    }
}

/*
 * Runs the browser window's shutdown sequence from its FormClosing event, in one of two stages
 * picked by the close reason. A user-initiated close runs the pre-close stage, which can finalize
 * the session behind a modal splash window, hide the form, and stop and dispose the four timer
 * roles. The same stage can also drain the audit system, dispose the embedded Chromium browser,
 * and set DialogResult or call Application.Exit. Any other close reason runs the finalization
 * stage, which asks and then forces matching child processes to end, waits for Chromium browsers
 * to close and shuts Chromium down. Both stages share Config.FlowControl, where an in-progress
 * flag and a completed flag per stage keep that stage from running twice. Most steps run only when
 * a configuration option equals "True" ignoring case, and each step catches and logs its own
 * exceptions so a failing step does not stop the later ones.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.BrowserCommon;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using log4net;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserMain
{
    internal partial class FormBrowserWindow : Form
    {
        /// <summary>
        /// Called immediately after a closing request has been made to form.
        /// This method tries to make a stop and dispose timer actions.
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">FormClosingEventArgs that contains the event data.</param>
        private void FormBrowserWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The object from Tracer.GetTracer is disposed when the handler leaves this block,
            // which includes the early returns taken by the flow-control checks below.
            using (Tracer.GetTracer(Logger))
            {
                // The outer catch is a backstop for exceptions thrown outside the per-step try
                // blocks, such as in the flow-control checks, the option lookups inside the if
                // conditions, or the finalize-session block, which has no catch of its own; these
                // are logged rather than passed on.
                try
                {
                    // Only CloseReason.UserClosing takes the pre-close stage; every other reason,
                    // such as ApplicationExitCall, WindowsShutDown or FormOwnerClosing, goes to
                    // the finalization stage in the else branch. Nothing in this handler sets
                    // e.Cancel, so the form keeps closing even when a stage returns early.
                    if (e.CloseReason == CloseReason.UserClosing)
                    {
                        Logger.Info("The Browser Form is about to be closed. -> Executing pre close actions...");

                        // Check the flow control.
                        if (Config.FlowControl.HasFlag(FlowControls.ExecutionOfPreCloseActionsInProgress) && !Config.FlowControl.HasFlag(FlowControls.ExecutionOfPreCloseActionsCompleted)) // Execution of pre close actions are already running. Action interrupted...
                        {
                            // An in-progress flag without the completed flag means a pre-close run
                            // is still underway. This can happen when DoEvents or ShowDialog below
                            // pumps messages and a second user close reaches this handler, and
                            // returning here keeps the steps from running a second time.
                            Logger.Warn("Execution of pre close actions are already running!");
                            return;
                        }
                        // The completed flag without the in-progress flag means this stage already
                        // ran to its end, so any later user close skips it. If both flags or
                        // neither flag are set, neither check matches and the stage runs.
                        if (!Config.FlowControl.HasFlag(FlowControls.ExecutionOfPreCloseActionsInProgress) && Config.FlowControl.HasFlag(FlowControls.ExecutionOfPreCloseActionsCompleted)) // Execution of pre close actions has already completed. Action interrupted...
                        {
                            Logger.Warn("Execution of pre close actions has already completed!");
                            return;
                        }
                        // Marking the stage in progress before any step runs is what lets the
                        // first check reject a re-entrant call. The flag is cleared only at the
                        // end of this branch. If an exception escapes to the outer catch, it stays
                        // set and every later user close returns at the first check.
                        Config.FlowControl += FlowControls.ExecutionOfPreCloseActionsInProgress;

                        // Finalize the session if enabled for the current execution mode.
                        if ((Config.ConfigOptionExistAndIsNotNullOrEmpty("BrowserWindow-WindowsClientSessionInfo")
                                && Config.ExecutionMode.Equals("KioskMode")
                                && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CloseActions-FinalizeSessionFromKioskMode-Enabled")
                                && Config.WindowsClientConfigOptions["BrowserWindow-CloseActions-FinalizeSessionFromKioskMode-Enabled"].Equals("True", StringComparison.OrdinalIgnoreCase))
                                ||
                                (Config.ExecutionMode.Equals("LoginMode")
                                && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CloseActions-FinalizeSessionFromLoginMode-Enabled")
                                && Config.WindowsClientConfigOptions["BrowserWindow-CloseActions-FinalizeSessionFromLoginMode-Enabled"].Equals("True", StringComparison.OrdinalIgnoreCase)))
                        {
                            // Reached when the kiosk rule or the login rule holds. The kiosk rule
                            // needs a non-empty session info option, ExecutionMode exactly
                            // "KioskMode" and the kiosk finalize option "True". The login rule
                            // needs ExecutionMode exactly "LoginMode" and the login finalize
                            // option "True", and does not look at the session info option.
                            // ExecutionMode is compared case-sensitively while the enable options
                            // ignore case, so "true" enables a rule but "kioskmode" does not
                            // match.
                            BackColor = Color.DimGray;
                            StatusStrip.BackColor = SystemColors.Control;
                            // Hiding the browser control leaves only the grey form background
                            // visible behind the splash.
                            WebBrowser.Hide();
                            // DoEvents processes the pending paint messages, so the colour change
                            // and the hidden browser appear on screen before the modal splash
                            // takes over.
                            Application.DoEvents();

                            // Execute close session (with waiting splash).
                            Config.ExecutionPhase = "FinalizeSession";
                            // The splash is constructed with no arguments, after the shared
                            // ExecutionPhase value has been set to "FinalizeSession" just above.
                            FormSplashWindow formSplashWindow = new FormSplashWindow();
                            // ShowDialog does not return until the splash closes, and it keeps
                            // pumping messages for the application in the meantime.
                            formSplashWindow.ShowDialog();
                            // Any result other than OK counts as a failure. At most one message
                            // box is shown, using the first non-empty text in the order error,
                            // warning, information. If all three are empty, the failure passes
                            // silently and closing continues.
                            if (formSplashWindow.DialogResult != DialogResult.OK)
                            {
                                if (!String.IsNullOrEmpty(formSplashWindow.ErrorMessage))
                                {
                                    MessageBox.Show(formSplashWindow.ErrorMessage, TextLibrary.GetText("MessageBox-Title-Error", "ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else if (!String.IsNullOrEmpty(formSplashWindow.WarningMessage))
                                {
                                    MessageBox.Show(formSplashWindow.WarningMessage, TextLibrary.GetText("MessageBox-Title-Warning", "WARNING"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                else if (!String.IsNullOrEmpty(formSplashWindow.InformationMessage))
                                {
                                    MessageBox.Show(formSplashWindow.InformationMessage, TextLibrary.GetText("MessageBox-Title-Information", "INFORMATION"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                            // A form shown with ShowDialog is not disposed by closing, so the
                            // splash is disposed here whatever its result, and the local is
                            // cleared.
                            formSplashWindow.Dispose();
                            formSplashWindow = null;
                        }

                        // Hide form.
                        if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CloseActions-HideBrowserWindow-Enabled")
                        && Config.WindowsClientConfigOptions["BrowserWindow-CloseActions-HideBrowserWindow-Enabled"].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            // This step is separate from the grey-out above: it runs whenever its
                            // own option is "True", whether or not the session was finalized.
                            try
                            {
                                Logger.Debug("Hiding browser window...");
                                Hide();
                                // DoEvents lets the hide take effect on screen before the slower
                                // timer and audit steps that follow.
                                Application.DoEvents();
                                Logger.Debug("Hiding browser window completed");
                            }
                            catch (Exception ex)
                            {
                                Logger.Error("Failed to hide browser window!", ex);
                            }
                        }

                        // Stop and Dispose Timers.
                        if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CloseActions-StopAndDisposeTimers-Enabled")
                        && Config.WindowsClientConfigOptions["BrowserWindow-CloseActions-StopAndDisposeTimers-Enabled"].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            // Stop and Dispose Timer: 'DelayedLoadOnStart'
                            if (TimerDelayedLoadOnStartType.Equals(typeof(System.Windows.Forms.Timer)))
                            {
                                // Each timer role has three fields: suffix 1 holds a
                                // System.Windows.Forms.Timer, 2 a System.Threading.Timer and 3 a
                                // System.Timers.Timer. The role's Type field chooses which one is
                                // torn down. The three checks are separate ifs, but a Type can
                                // equal only one of the three classes, so at most one branch runs
                                // per role.
                                try
                                {
                                    Logger.Debug("Stopping and disposing the LoadStartup timer...");
                                    if (TimerDelayedLoadOnStart1 != null)
                                    {
                                        // The interval is raised to 60000 ms, one minute, ahead of
                                        // Stop; the Threading and Timers variants below are given
                                        // the same one-minute value before they are disposed.
                                        TimerDelayedLoadOnStart1.Interval = 60000;
                                        TimerDelayedLoadOnStart1.Stop();
                                        // DoEvents runs between Stop and Dispose, so pending UI
                                        // messages are handled while the timer object still
                                        // exists.
                                        Application.DoEvents();
                                        TimerDelayedLoadOnStart1.Dispose();
                                    }
                                    Logger.Debug("Stopping and disposing the LoadStartup timer completed");
                                }
                                catch (Exception ex)
                                {
                                    Logger.Error("Failed to stop and dispose the LoadStartup timer!", ex);
                                }
                                finally
                                {
                                    // The field is cleared in finally, so it is null after this
                                    // step even when Stop or Dispose threw, and later code finds
                                    // no timer for this role.
                                    if (TimerDelayedLoadOnStart1 != null)
                                    {
                                        TimerDelayedLoadOnStart1 = null;
                                    }
                                }
                            }
                            if (TimerDelayedLoadOnStartType.Equals(typeof(System.Threading.Timer)))
                            {
                                try
                                {
                                    Logger.Debug("Stopping and disposing the LoadStartup timer...");
                                    if (TimerDelayedLoadOnStart2 != null)
                                    {
                                        // System.Threading.Timer has no Stop; Change(60000, 60000)
                                        // moves the next callback one minute out and sets a
                                        // one-minute period, so no new callback falls due before
                                        // Dispose.
                                        TimerDelayedLoadOnStart2.Change(60000, 60000);
                                        Application.DoEvents();
                                        TimerDelayedLoadOnStart2.Dispose();
                                    }
                                    // The role's AutoResetEvent is disposed after its timer, and
                                    // both fields are set to null in the finally block, even if
                                    // one of the disposals threw.
                                    if (TimerDelayedLoadOnStart2AutoResetEvent != null)
                                    {
                                        TimerDelayedLoadOnStart2AutoResetEvent.Dispose();
                                    }
                                    Logger.Debug("Stopping and disposing the LoadStartup timer completed");
                                }
                                catch (Exception ex)
                                {
                                    Logger.Error("Failed to stop and dispose the LoadStartup timer!", ex);
                                }
                                finally
                                {
                                    if (TimerDelayedLoadOnStart2 != null)
                                    {
                                        TimerDelayedLoadOnStart2 = null;
                                    }
                                    if (TimerDelayedLoadOnStart2AutoResetEvent != null)
                                    {
                                        TimerDelayedLoadOnStart2AutoResetEvent = null;
                                    }
                                }
                            }
                            if (TimerDelayedLoadOnStartType.Equals(typeof(System.Timers.Timer)))
                            {
                                try
                                {
                                    Logger.Debug("Stopping and disposing the LoadStartup timer...");
                                    if (TimerDelayedLoadOnStart3 != null)
                                    {
                                        TimerDelayedLoadOnStart3.Interval = 60000;
                                        // The Elapsed handler is detached before Stop, so an
                                        // Elapsed event raised from this point on no longer calls
                                        // TimerDelayedLoadOnStart3EventProcessor.
                                        TimerDelayedLoadOnStart3.Elapsed -= TimerDelayedLoadOnStart3EventProcessor;
                                        TimerDelayedLoadOnStart3.Stop();
                                        Application.DoEvents();
                                        TimerDelayedLoadOnStart3.Dispose();
                                    }
                                    Logger.Debug("Stopping and disposing the LoadStartup timer completed");
                                }
                                catch (Exception ex)
                                {
                                    Logger.Error("Failed to stop and dispose the LoadStartup timer!", ex);
                                }
                                finally
                                {
                                    if (TimerDelayedLoadOnStart3 != null)
                                    {
                                        TimerDelayedLoadOnStart3 = null;
                                    }
                                }
                            }

                            // Stop and Dispose Timer: 'QueuedBrowserNavigation'
                            if (TimerQueuedBrowserNavigationType.Equals(typeof(System.Windows.Forms.Timer)))
                            {
                                // The queued-navigation role goes through the same teardown as
                                // DelayedLoadOnStart: interval to one minute, Stop, DoEvents,
                                // Dispose, then the field is set to null in finally.
                                try
                                {
                                    Logger.Debug("Stopping and disposing the WebBrowserNavigation timer...");
                                    if (TimerQueuedBrowserNavigation1 != null)
                                    {
                                        TimerQueuedBrowserNavigation1.Interval = 60000;
                                        TimerQueuedBrowserNavigation1.Stop();
                                        Application.DoEvents();
                                        TimerQueuedBrowserNavigation1.Dispose();
                                    }
                                    Logger.Debug("Stopping and disposing the WebBrowserNavigation timer completed");
                                }
                                catch (Exception ex)
                                {
                                    Logger.Error("Failed to stop and dispose the WebBrowserNavigation timer!", ex);
                                }
                                finally
                                {
                                    if (TimerQueuedBrowserNavigation1 != null)
                                    {
                                        TimerQueuedBrowserNavigation1 = null;
                                    }
                                }
                            }
                            // Threading variant for queued navigation: the callback is pushed one
                            // minute out, then the timer and its AutoResetEvent are disposed and
                            // both fields cleared.
                            if (TimerQueuedBrowserNavigationType.Equals(typeof(System.Threading.Timer)))
                            {
                                try
                                {
                                    Logger.Debug("Stopping and disposing the WebBrowserNavigation timer...");
                                    if (TimerQueuedBrowserNavigation2 != null)
                                    {
                                        TimerQueuedBrowserNavigation2.Change(60000, 60000);
                                        Application.DoEvents();
                                        TimerQueuedBrowserNavigation2.Dispose();
                                    }
                                    if (TimerQueuedBrowserNavigation2AutoResetEvent != null)
                                    {
                                        TimerQueuedBrowserNavigation2AutoResetEvent.Dispose();
                                    }
                                    Logger.Debug("Stopping and disposing the WebBrowserNavigation timer completed");
                                }
                                catch (Exception ex)
                                {
                                    Logger.Error("Failed to stop and dispose the WebBrowserNavigation timer!", ex);
                                }
                                finally
                                {
                                    if (TimerQueuedBrowserNavigation2 != null)
                                    {
                                        TimerQueuedBrowserNavigation2 = null;
                                    }
                                    if (TimerQueuedBrowserNavigation2AutoResetEvent != null)
                                    {
                                        TimerQueuedBrowserNavigation2AutoResetEvent = null;
                                    }
                                }
                            }
                            // Timers variant for queued navigation:
                            // TimerQueuedBrowserNavigation3EventProcessor is detached from Elapsed
                            // before Stop and Dispose.
                            if (TimerQueuedBrowserNavigationType.Equals(typeof(System.Timers.Timer)))
                            {
                                try
                                {
                                    Logger.Debug("Stopping and disposing the WebBrowserNavigation timer...");
                                    if (TimerQueuedBrowserNavigation3 != null)
                                    {
                                        TimerQueuedBrowserNavigation3.Interval = 60000;
                                        TimerQueuedBrowserNavigation3.Elapsed -= TimerQueuedBrowserNavigation3EventProcessor;
                                        TimerQueuedBrowserNavigation3.Stop();
                                        Application.DoEvents();
                                        TimerQueuedBrowserNavigation3.Dispose();
                                    }
                                    Logger.Debug("Stopping and disposing the WebBrowserNavigation timer completed");
                                }
                                catch (Exception ex)
                                {
                                    Logger.Error("Failed to stop and dispose the WebBrowserNavigation timer!", ex);
                                }
                                finally
                                {
                                    if (TimerQueuedBrowserNavigation3 != null)
                                    {
                                        TimerQueuedBrowserNavigation3 = null;
                                    }
                                }
                            }

                            // Stop and Dispose Timer: 'MessageSync'
                            if (TimerMessageSyncType.Equals(typeof(System.Windows.Forms.Timer)))
                            {
                                // The MessageSync role is torn down the same way; a failure here
                                // is logged and does not stop the KeepAlive role below.
                                try
                                {
                                    Logger.Debug("Stopping and disposing the MessageSync timer...");
                                    if (TimerMessageSync1 != null)
                                    {
                                        TimerMessageSync1.Interval = 60000;
                                        TimerMessageSync1.Stop();
                                        Application.DoEvents();
                                        TimerMessageSync1.Dispose();
                                    }
                                    Logger.Debug("Stopping and disposing the MessageSync timer completed");
                                }
                                catch (Exception ex)
                                {
                                    Logger.Error("Failed to stop and dispose the MessageSync timer!", ex);
                                }
                                finally
                                {
                                    if (TimerMessageSync1 != null)
                                    {
                                        TimerMessageSync1 = null;
                                    }
                                }
                            }
                            // Threading variant for MessageSync, disposing TimerMessageSync2 and
                            // then TimerMessageSync2AutoResetEvent.
                            if (TimerMessageSyncType.Equals(typeof(System.Threading.Timer)))
                            {
                                try
                                {
                                    Logger.Debug("Stopping and disposing the MessageSync timer...");
                                    if (TimerMessageSync2 != null)
                                    {
                                        TimerMessageSync2.Change(60000, 60000);
                                        Application.DoEvents();
                                        TimerMessageSync2.Dispose();
                                    }
                                    if (TimerMessageSync2AutoResetEvent != null)
                                    {
                                        TimerMessageSync2AutoResetEvent.Dispose();
                                    }
                                    Logger.Debug("Stopping and disposing the MessageSync timer completed");
                                }
                                catch (Exception ex)
                                {
                                    Logger.Error("Failed to stop and dispose the MessageSync timer!", ex);
                                }
                                finally
                                {
                                    if (TimerMessageSync2 != null)
                                    {
                                        TimerMessageSync2 = null;
                                    }
                                    if (TimerMessageSync2AutoResetEvent != null)
                                    {
                                        TimerMessageSync2AutoResetEvent = null;
                                    }
                                }
                            }
                            // Timers variant for MessageSync, detaching
                            // TimerMessageSync3EventProcessor before Stop.
                            if (TimerMessageSyncType.Equals(typeof(System.Timers.Timer)))
                            {
                                try
                                {
                                    Logger.Debug("Stopping and disposing the MessageSync timer...");
                                    if (TimerMessageSync3 != null)
                                    {
                                        TimerMessageSync3.Interval = 60000;
                                        TimerMessageSync3.Elapsed -= TimerMessageSync3EventProcessor;
                                        TimerMessageSync3.Stop();
                                        Application.DoEvents();
                                        TimerMessageSync3.Dispose();
                                    }
                                    Logger.Debug("Stopping and disposing the MessageSync timer completed");
                                }
                                catch (Exception ex)
                                {
                                    Logger.Error("Failed to stop and dispose the MessageSync timer!", ex);
                                }
                                finally
                                {
                                    if (TimerMessageSync3 != null)
                                    {
                                        TimerMessageSync3 = null;
                                    }
                                }
                            }

                            // Stop and Dispose Timer: 'KeepAlive'
                            if (TimerKeepAlive1Type.Equals(typeof(System.Windows.Forms.Timer)))
                            {
                                // All three KeepAlive variants are chosen by TimerKeepAlive1Type,
                                // while the other roles use a Type field without a numeric suffix.
                                try
                                {
                                    Logger.Debug("Stopping and disposing the KeepAlive timer...");
                                    if (TimerKeepAlive1 != null)
                                    {
                                        TimerKeepAlive1.Interval = 60000;
                                        TimerKeepAlive1.Stop();
                                        Application.DoEvents();
                                        TimerKeepAlive1.Dispose();
                                    }
                                    Logger.Debug("Stopping and disposing the KeepAlive timer completed");
                                }
                                catch (Exception ex)
                                {
                                    Logger.Error("Failed to stop and dispose the KeepAlive timer!", ex);
                                }
                                finally
                                {
                                    if (TimerKeepAlive1 != null)
                                    {
                                        TimerKeepAlive1 = null;
                                    }
                                }
                            }
                            // Threading variant for KeepAlive, disposing TimerKeepAlive2 and
                            // TimerKeepAlive2AutoResetEvent and clearing both fields.
                            if (TimerKeepAlive1Type.Equals(typeof(System.Threading.Timer)))
                            {
                                try
                                {
                                    Logger.Debug("Stopping and disposing the KeepAlive timer...");
                                    if (TimerKeepAlive2 != null)
                                    {
                                        TimerKeepAlive2.Change(60000, 60000);
                                        Application.DoEvents();
                                        TimerKeepAlive2.Dispose();
                                    }
                                    if (TimerKeepAlive2AutoResetEvent != null)
                                    {
                                        TimerKeepAlive2AutoResetEvent.Dispose();
                                    }
                                    Logger.Debug("Stopping and disposing the KeepAlive timer completed");
                                }
                                catch (Exception ex)
                                {
                                    Logger.Error("Failed to stop and dispose the KeepAlive timer!", ex);
                                }
                                finally
                                {
                                    if (TimerKeepAlive2 != null)
                                    {
                                        TimerKeepAlive2 = null;
                                    }
                                    if (TimerKeepAlive2AutoResetEvent != null)
                                    {
                                        TimerKeepAlive2AutoResetEvent = null;
                                    }
                                }
                            }
                            // Timers variant for KeepAlive, detaching
                            // TimerKeepAlive3EventProcessor before Stop.
                            if (TimerKeepAlive1Type.Equals(typeof(System.Timers.Timer)))
                            {
                                try
                                {
                                    Logger.Debug("Stopping and disposing the KeepAlive timer...");
                                    if (TimerKeepAlive3 != null)
                                    {
                                        TimerKeepAlive3.Interval = 60000;
                                        TimerKeepAlive3.Elapsed -= TimerKeepAlive3EventProcessor;
                                        TimerKeepAlive3.Stop();
                                        Application.DoEvents();
                                        TimerKeepAlive3.Dispose();
                                    }
                                    Logger.Debug("Stopping and disposing the KeepAlive timer completed");
                                }
                                catch (Exception ex)
                                {
                                    Logger.Error("Failed to stop and dispose the KeepAlive timer!", ex);
                                }
                                finally
                                {
                                    if (TimerKeepAlive3 != null)
                                    {
                                        TimerKeepAlive3 = null;
                                    }
                                }
                            }

                            // One more DoEvents after all four timer roles, so messages raised
                            // during the teardown are handled before the audit step.
                            Application.DoEvents();
                        }

                        // Stop and Dispose Audit System.
                        if (Config.LogToAuditSystemActivated)
                        {
                            // This step is gated only by LogToAuditSystemActivated, not by a
                            // close-action option. When that flag is already false, the audit
                            // viewer window is not closed here either.
                            try
                            {
                                Logger.Debug("Stopping and disposing the AuditSystem...");

                                // auditSystemStoppedCleanly becomes true only when the wait loop
                                // sees the audit system go quiet. lastAuditSystemActivityTimeRead
                                // starts at DateTime.MinValue, so on the first pass any recent
                                // activity time counts as a change.
                                bool auditSystemStoppedCleanly = false;
                                DateTime lastAuditSystemActivityTimeRead = DateTime.MinValue;

                                // Stop the AuditSystem.
                                Config.LogToAuditSystemActivated = false;

                                // Wait for the AuditSystem to come to a complete stop (maximum 50 seconds).
                                for (int i = 0; i < 100; i++) // Maximum 50 seconds.
                                {
                                    // Each pass pumps messages, then treats the audit system as
                                    // still busy only if its last activity is under 15 s old and
                                    // the timestamp moved since the previous pass. For example,
                                    // activity 2 s ago on pass 1 differs from MinValue, so it is
                                    // stored and the loop sleeps 500 ms; if pass 2 reads the same
                                    // timestamp, the loop ends as a clean stop. An activity time
                                    // 20 s old ends the loop on pass 1.
                                    Application.DoEvents();

                                    // Check on if the Audit System is still active.
                                    if (((DateTime.UtcNow - AuditSystem.AuditSystemActivityTime).TotalSeconds < 15) &&
                                        lastAuditSystemActivityTimeRead != AuditSystem.AuditSystemActivityTime)
                                    {
                                        lastAuditSystemActivityTimeRead = AuditSystem.AuditSystemActivityTime;
                                        // With 100 passes of 500 ms the wait is bounded near 50 s,
                                        // and it only runs that long if the timestamp changes on
                                        // every pass.
                                        Thread.Sleep(500);
                                    }
                                    else
                                    {
                                        auditSystemStoppedCleanly = true;
                                        break;
                                    }
                                }

                                // Check the result of the last wait iteration.
                                if (!auditSystemStoppedCleanly)
                                {
                                    // Reached only when all 100 passes saw fresh, changing
                                    // activity; closing continues anyway, with just this error
                                    // logged.
                                    Logger.Error("Failed to perform a clean stop of the AuditSystem! This might cause a crash.");
                                }

                                // Close Audit Viewer Window (if it exist)
                                if (AuditViewerWindow != null)
                                {
                                    // The viewer is marked with FormOwnerClosing before Close. If
                                    // Close left it undisposed, DoEvents runs and then the viewer
                                    // is disposed here.
                                    AuditViewerWindow.FormCloseReason = CloseReason.FormOwnerClosing;
                                    AuditViewerWindow.Close();
                                    if (!AuditViewerWindow.IsDisposed)
                                    {
                                        Application.DoEvents();
                                        AuditViewerWindow.Dispose();
                                    }
                                }

                                Logger.Debug("Stopping and disposing the AuditSystem completed");
                            }
                            catch (Exception ex)
                            {
                                Logger.Error("Failed to stop and dispose the AuditSystem!", ex);
                            }
                            finally
                            {
                                // The viewer reference is dropped in finally, even when the wait
                                // or the close threw.
                                if (AuditViewerWindow != null)
                                {
                                    AuditViewerWindow = null;
                                }
                            }
                        }

                        // Stop and Dispose WebBrowser Object.
                        if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CloseActions-StopAndDisposeWebBrowserObject-Enabled")
                        && Config.WindowsClientConfigOptions["BrowserWindow-CloseActions-StopAndDisposeWebBrowserObject-Enabled"].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            try
                            {
                                Logger.Debug("Stopping and disposing the WebBrowser object...");

                                // Both null and IsDisposed are checked, so a browser control that
                                // was already cleared or disposed is skipped.
                                if ((WebBrowser != null) && !WebBrowser.IsDisposed)
                                {
                                    // Stop() is called only when IsLoading reports false; a
                                    // control that is still loading goes straight on to DoEvents
                                    // and Dispose.
                                    if (!WebBrowser.IsLoading)
                                    {
                                        WebBrowser.Stop();
                                    }
                                    // DoEvents before Dispose lets pending messages for the
                                    // control be handled while it still exists.
                                    Application.DoEvents();
                                    WebBrowser.Dispose();
                                }

                                Logger.Debug("Stopping and disposing the WebBrowser object completed");
                            }
                            catch (Exception ex)
                            {
                                Logger.Error("Failed to stop and dispose the WebBrowser object!", ex);
                            }
                            finally
                            {
                                // WebBrowser is set to null in finally, so after this step the
                                // form holds no browser reference even if Dispose threw; any later
                                // code on this form must allow for a null WebBrowser.
                                if (WebBrowser != null)
                                {
                                    WebBrowser = null;
                                }
                            }
                        }

                        // Set DialogResult=OK.
                        if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CloseActions-SetDialogResultOK-Enabled")
                        && Config.WindowsClientConfigOptions["BrowserWindow-CloseActions-SetDialogResultOK-Enabled"].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            // The end of this branch sets DialogResult to OK unconditionally, so
                            // this option only makes OK appear earlier, before Application.Exit is
                            // called.
                            try
                            {
                                Logger.Debug("Setting DialogResult=OK...");
                                DialogResult = DialogResult.OK;
                                Logger.Debug("Setting DialogResult=OK completed");
                            }
                            catch (Exception ex)
                            {
                                Logger.Error("Failed to set DialogResult=OK!", ex);
                            }
                        }

                        // Execute Application Exit.
                        if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CloseActions-ExecuteApplicationExit-Enabled")
                        && Config.WindowsClientConfigOptions["BrowserWindow-CloseActions-ExecuteApplicationExit-Enabled"].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            try
                            {
                                Logger.Debug("Executing Application Exit...");
                                // Application.Exit is called while this form is still inside its
                                // own FormClosing handler. Once it returns, the flag update and
                                // the final DialogResult assignment below still run.
                                Application.Exit();
                                Logger.Debug("Executing Application Exit completed");
                            }
                            catch (Exception ex)
                            {
                                Logger.Error("Failed to execute Application Exit!", ex);
                            }
                        }

                        // Change the flow control.
                        Config.FlowControl += FlowControls.ExecutionOfPreCloseActionsCompleted;
                        // Completed is added before InProgress is removed, so there is no moment
                        // where neither flag is set. Afterwards only Completed remains, which the
                        // second check above turns into an early return on any later user close.
                        Config.FlowControl -= FlowControls.ExecutionOfPreCloseActionsInProgress;
                        // DialogResult is set to OK here regardless of the SetDialogResultOK
                        // option, so a caller of ShowDialog sees OK whenever the pre-close stage
                        // reaches its end.
                        DialogResult = DialogResult.OK;
                    }

                    // Execute finalization close actions.
                    else
                    {
                        // This branch handles every close reason other than UserClosing and uses
                        // its own pair of flow-control flags, independent of the pre-close pair.
                        Logger.Info("The Browser Form is about to be closed. -> Executing finalization close actions...");

                        // Check the flow control.
                        if (Config.FlowControl.HasFlag(FlowControls.ExecutionOfFinalizationCloseActionsInProgress) && !Config.FlowControl.HasFlag(FlowControls.ExecutionOfFinalizationCloseActionsCompleted)) // Execution of finalization close actions are already running. Action interrupted...
                        {
                            // A finalization run is already underway, for example when a DoEvents
                            // below lets another close request reach this handler, so this call
                            // stops here.
                            Logger.Warn("Execution of finalization close actions are already running!");
                            return;
                        }
                        if (!Config.FlowControl.HasFlag(FlowControls.ExecutionOfFinalizationCloseActionsInProgress) && Config.FlowControl.HasFlag(FlowControls.ExecutionOfFinalizationCloseActionsCompleted)) // Execution of finalization close actions has already completed. Action interrupted...
                        {
                            // Finalization already ran to its end; a second run would repeat the
                            // kill and Chromium shutdown steps, so it is skipped.
                            Logger.Warn("Execution of finalization close actions has already completed!");
                            return;
                        }
                        // As in the pre-close stage, the in-progress flag is set before any step.
                        // It stays set if an exception escapes to the outer catch.
                        Config.FlowControl += FlowControls.ExecutionOfFinalizationCloseActionsInProgress;

                        // Close child processes.
                        if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CloseActions-CloseChildProcesses-Enabled")
                        && Config.WindowsClientConfigOptions["BrowserWindow-CloseActions-CloseChildProcesses-Enabled"].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            try
                            {
                                Logger.Debug("Executing CloseChildProcesses...");
                                // iterationCompleted counts the close passes actually started. It
                                // stays 0 when the loop never runs, either because there are no
                                // children at first or because the iteration count is 0, and that
                                // 0 later skips the forced kill entirely.
                                int iterationCompleted = 0;

                                // The default is 2 passes. A configured value is used only if it
                                // parses as an integer from 0 to 10. For example, "15" or "abc"
                                // leave 2, and "0" skips both the close passes and the kill.
                                int iterationCount = 2;
                                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CloseActions-CloseChildProcesses-IterationCount")
                                && !string.IsNullOrEmpty(Config.WindowsClientConfigOptions["BrowserWindow-CloseActions-CloseChildProcesses-IterationCount"]))
                                {
                                    int tempInt;
                                    if (int.TryParse(Config.WindowsClientConfigOptions["BrowserWindow-CloseActions-CloseChildProcesses-IterationCount"], out tempInt) && (tempInt >= 0) && (tempInt <= 10))
                                    {
                                        iterationCount = tempInt;
                                    }
                                }

                                // The default is 500 ms between passes; non-numeric text or a
                                // value outside 100 to 5000 ms leaves the default in place.
                                int retryInterval = 500;
                                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CloseActions-CloseChildProcesses-RetryInterval")
                                && !string.IsNullOrEmpty(Config.WindowsClientConfigOptions["BrowserWindow-CloseActions-CloseChildProcesses-RetryInterval"]))
                                {
                                    int tempInt;
                                    if (int.TryParse(Config.WindowsClientConfigOptions["BrowserWindow-CloseActions-CloseChildProcesses-RetryInterval"], out tempInt) && (tempInt >= 100) && (tempInt <= 5000))
                                    {
                                        retryInterval = tempInt;
                                    }
                                }

                                // Only children whose process name contains this text, ignoring
                                // case, are asked to close or killed. A configured empty value
                                // makes every child match, and a missing option keeps the CefSharp
                                // subprocess name.
                                string expectedChildProcessName = "CefSharp.BrowserSubprocess";
                                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CloseActions-CloseChildProcesses-ExpectedChildProcessName")
                                && Config.WindowsClientConfigOptions["BrowserWindow-CloseActions-CloseChildProcesses-ExpectedChildProcessName"] != null)
                                {
                                    expectedChildProcessName = Config.WindowsClientConfigOptions["BrowserWindow-CloseActions-CloseChildProcesses-ExpectedChildProcessName"];
                                }

                                int childProcessesCount = 0;
                                // The child list of the current process is read once before the
                                // loop, and a null result is treated the same as an empty one.
                                var currentChildProcesses = GetChildProcesses(Process.GetCurrentProcess());
                                if ((currentChildProcesses != null) && (currentChildProcesses.Count > 0))
                                {
                                    childProcessesCount = currentChildProcesses.Count;
                                    // Try to kill the child processes using Close() and CloseMainWindow()
                                    for (int i = 0; i < iterationCount; i++)
                                    {
                                        // The first pass works on the list read before the loop;
                                        // each later pass pumps messages, sleeps retryInterval and
                                        // reads the child list again. With 2 passes and 500 ms,
                                        // pass 1 asks the initial children to close, and pass 2
                                        // waits 500 ms, re-reads and asks any survivors again.
                                        iterationCompleted++;

                                        if (i > 0)
                                        {
                                            Application.DoEvents();
                                            Thread.Sleep(retryInterval);
                                            currentChildProcesses = GetChildProcesses(Process.GetCurrentProcess());
                                        }

                                        if ((currentChildProcesses != null) && (currentChildProcesses.Count > 0))
                                        {
                                            childProcessesCount = currentChildProcesses.Count;
                                            Logger.DebugFormat("Found {0} child processes in iteration {1} of {2}", childProcessesCount, iterationCompleted, iterationCount);
                                            foreach (Process childProcess in currentChildProcesses)
                                            {
                                                // The match uses IndexOf, so the expected text may
                                                // appear anywhere in ProcessName, not only as the
                                                // whole name.
                                                if (String.IsNullOrEmpty(expectedChildProcessName) || (childProcess.ProcessName.IndexOf(expectedChildProcessName, StringComparison.InvariantCultureIgnoreCase) >= 0))
                                                {
                                                    Logger.DebugFormat("Asking child process #{0} named '{1}' to close (using 'CloseMainWindow()' in iteration {2} of {3})", childProcess.Id, childProcess.ProcessName, iterationCompleted, iterationCount);
                                                    // A CloseMethod of "Close" (any case) calls
                                                    // Process.Close, which releases this Process
                                                    // object's resources. Any other value, or no option,
                                                    // calls CloseMainWindow, which sends a close message
                                                    // to the child's main window.
                                                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CloseActions-CloseChildProcesses-CloseMethod")
                                                    && Config.WindowsClientConfigOptions["BrowserWindow-CloseActions-CloseChildProcesses-CloseMethod"].Equals("Close", StringComparison.InvariantCultureIgnoreCase))
                                                    {
                                                        childProcess.Close();
                                                    }
                                                    else // Default: No setting or '...-CloseMethod' is something different from 'Close'.
                                                    {
                                                        childProcess.CloseMainWindow();
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // An empty or null list ends the passes early because
                                            // no children are left to ask.
                                            childProcessesCount = 0;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // With no children at the start, iterationCompleted stays 0,
                                    // which also skips the forced kill below.
                                    childProcessesCount = 0;
                                }

                                // Check if there is still child processes left...
                                currentChildProcesses = GetChildProcesses(Process.GetCurrentProcess());
                                // Survivors are handled only if at least one close pass ran and
                                // the fresh list is non-empty. In that case the code waits a fixed
                                // 5000 ms, not retryInterval, then re-reads the list and kills
                                // matching processes from that newer list, so children that exited
                                // during the wait are not touched.
                                if ((iterationCompleted > 0) && (currentChildProcesses.Count > 0))
                                {
                                    Application.DoEvents();
                                    Thread.Sleep(5000);
                                    currentChildProcesses = GetChildProcesses(Process.GetCurrentProcess());
                                    childProcessesCount = currentChildProcesses.Count;
                                    // The warning counts every child, matching or not, while only
                                    // matching children are killed next.
                                    Logger.WarnFormat("Still found {0} child processes after asking them to close nicely.", childProcessesCount);

                                    // ... if so try killing the child processes.
                                    foreach (Process childProcess in currentChildProcesses)
                                    {
                                        if (String.IsNullOrEmpty(expectedChildProcessName) || (childProcess.ProcessName.IndexOf(expectedChildProcessName, StringComparison.InvariantCultureIgnoreCase) >= 0))
                                        {
                                            Logger.WarnFormat("Killing child process #{0} named '{1}'", childProcess.Id, childProcess.ProcessName);
                                            // Kill ends the process without a close request. If it
                                            // throws, control jumps to the step's catch, and the
                                            // remaining children in the list are not killed.
                                            childProcess.Kill();
                                        }
                                    }
                                }
                                Logger.Debug("Executing CloseChildProcesses completed");
                            }
                            catch (Exception ex)
                            {
                                // Any failure in the child-process step is logged here, and the
                                // Chromium steps below still run.
                                Logger.Error("Failed to execute KillChildProcesses!", ex);
                            }
                        }

                        // Wait for all browsers to close.
                        if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CefSettings-EnableWaitForBrowsersToClose") && Config.WindowsClientConfigOptions["BrowserWindow-CefSettings-EnableWaitForBrowsersToClose"].Equals("True", StringComparison.OrdinalIgnoreCase)
                        && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CloseActions-ExecuteWaitForBrowsersToClose-Enabled")
                        && Config.WindowsClientConfigOptions["BrowserWindow-CloseActions-ExecuteWaitForBrowsersToClose-Enabled"].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            // This step needs two options set to "True": the CefSettings flag and
                            // this close-action flag.
                            try
                            {
                                Logger.Debug("Executing WaitForBrowsersToClose...");

                                // The default wait is 5000 ms. A configured value is used only if
                                // it parses and lies within 100 to 30000 ms, so "60000" falls back
                                // to 5000.
                                int maximumWaitingTime = 5000;
                                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CloseActions-ExecuteWaitForBrowsersToClose-MaximumWaitingTime")
                                && int.TryParse(Config.WindowsClientConfigOptions["BrowserWindow-CloseActions-ExecuteWaitForBrowsersToClose-MaximumWaitingTime"], out int tempInt) && (tempInt >= 100) && (tempInt <= 30000))
                                {
                                        maximumWaitingTime = tempInt;
                                }

                                // The wait is skipped once Chromium reports it is already shut
                                // down.
                                if (!Cef.IsShutdown)
                                {
                                    // The timeout is passed in milliseconds, and this thread
                                    // blocks for at most that long.
                                    Cef.WaitForBrowsersToClose(maximumWaitingTime);
                                }

                                Logger.Debug("Executing CefShutdown completed");
                            }
                            catch (Exception ex)
                            {
                                Logger.Error("Failed to execute CefShutdown!", ex);
                            }
                        }

                        // Shutdown Chromium Embedded Framework C# Wrapper.
                        if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CloseActions-ExecuteCefShutdown-Enabled")
                        && Config.WindowsClientConfigOptions["BrowserWindow-CloseActions-ExecuteCefShutdown-Enabled"].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            try
                            {
                                Logger.Debug("Executing CefShutdown...");

                                // Shutdown runs last, after the child processes were handled and
                                // the browsers had their chance to close. It is skipped if
                                // Chromium is already shut down.
                                if (!Cef.IsShutdown)
                                {
                                    Cef.Shutdown();
                                }

                                Logger.Debug("Executing CefShutdown completed");
                            }
                            catch (Exception ex)
                            {
                                Logger.Error("Failed to execute CefShutdown!", ex);
                            }
                        }

                        // Change the flow control.
                        Config.FlowControl += FlowControls.ExecutionOfFinalizationCloseActionsCompleted;
                        // Completed is added before InProgress is removed, leaving only Completed
                        // set, so any later non-user close returns at the second check of this
                        // branch.
                        Config.FlowControl -= FlowControls.ExecutionOfFinalizationCloseActionsInProgress;
                    }
                }
                catch (Exception ex)
                {
                    // Reached only by exceptions that no step's own catch handled. When that
                    // happens, the running stage's in-progress flag stays set.
                    Logger.Error("An Exception occurred!", ex);
                }
                finally
                {
                    // This line is logged on every exit path, including the early returns from the
                    // flow-control checks.
                    Logger.Info("Completed Browser Form closing actions.");
                }
            }
        }
    }
}

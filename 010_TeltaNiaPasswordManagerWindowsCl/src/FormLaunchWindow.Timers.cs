/*
 * Partial class of the launch form that reacts to timer ticks and display changes. It watches a
 * launched browser process and brings the form back once that process has exited. It re-applies
 * display customization while screen size, DPI or key panel sizes keep changing, and it nudges the
 * mouse on a keep-alive timer. Three browser-monitor handlers exist, one per timer type, and each
 * asserts that TimerBrowserProcessMonitorType names its own type before acting. ShowForm and
 * HideForm read the same LaunchWindow-OnActivateHidingAction settings, so each step ShowForm takes
 * must be the exact inverse of what HideForm did.
 */
using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using Microsoft.Security.Extensions;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using static TeltaNia.PasswordManager.WindowsClient.Common.WindowsApi;
using Timer = System.Windows.Forms.Timer;

namespace TeltaNia.PasswordManager.WindowsClient.CredentialProvider
{
    public partial class FormLaunchWindow : Telerik.WinControls.UI.RadForm
    {
        /// <summary>
        /// Tick handler for the System.Windows.Forms.Timer variant, so it runs on the UI thread and
        /// ShowForm takes its direct branch without Invoke.
        /// </summary>
        private void TimerBrowserProcessMonitor1EventProcessor(
            object _object,
            EventArgs _eventArgs)
        {
            using var tracer = Tracer.GetTracer(Logger);

            try
            {
                // Should the assertion throw, the catch below logs it and the tick ends without
                // touching the browser state.
                DalneNorAssertException.Assert(TimerBrowserProcessMonitorType.Equals(typeof(System.Windows.Forms.Timer)), "TimerEventProcessor method called using wrong timer type!");

                // The browser process is polled through HasExited on each tick. Nothing happens
                // until a browser has been flagged as open and that process has ended.
                if (BrowserWindowOpened && BrowserWindowProcess != null && BrowserWindowProcess.HasExited)
                {
                    // Both fields are cleared before ShowForm, so a tick that arrives before the
                    // timer stops finds BrowserWindowOpened false and does nothing.
                    BrowserWindowProcess = null;
                    BrowserWindowOpened = false;

                    ShowForm(null, null);

                    // Polling ends once the browser has closed, so the timer must be started again
                    // before it can watch another launch.
                    TimerBrowserProcessMonitor1.Stop();
                }

            }
            catch (Exception exception)
            {
                Logger.Error("An Exception occurred!", exception);
            }
            finally
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Callback for the System.Threading.Timer variant. It runs on a thread-pool thread, so
        /// ShowForm marshals itself onto the UI thread through Invoke.
        /// </summary>
        private void TimerBrowserProcessMonitor2EventProcessor(object stateInfo)
        {
            using var tracer = Tracer.GetTracer(Logger);

            try
            {
                DalneNorAssertException.Assert(TimerBrowserProcessMonitorType.Equals(typeof(System.Threading.Timer)), "TimerEventProcessor method called using wrong timer type!");

                if (BrowserWindowOpened && BrowserWindowProcess != null && BrowserWindowProcess.HasExited)
                {
                    BrowserWindowProcess = null;
                    BrowserWindowOpened = false;

                    ShowForm(null, null);

                    // Change(-1, -1) sets both the due time and the period to Timeout.Infinite,
                    // which suspends the threading timer without disposing it.
                    TimerBrowserProcessMonitor2.Change(-1, -1);

                }
            }
            catch (Exception exception)
            {
                Logger.Error("An Exception occurred!", exception);
            }
            finally
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Elapsed handler for the System.Timers.Timer variant. The finally block restarts the
        /// timer after each tick unless a stop was requested, so polling continues even when the
        /// tick body throws.
        /// </summary>
        private void TimerBrowserProcessMonitor3EventProcessor(object sender, ElapsedEventArgs e)
        {
            using var tracer = Tracer.GetTracer(Logger);

            try
            {
                DalneNorAssertException.Assert(TimerBrowserProcessMonitorType.Equals(typeof(System.Timers.Timer)), "TimerEventProcessor method called using wrong timer type!");

                if (BrowserWindowOpened && BrowserWindowProcess != null && BrowserWindowProcess.HasExited)
                {
                    BrowserWindowProcess = null;
                    BrowserWindowOpened = false;
                    // The stop flag is raised before Stop and Dispose so that the finally block
                    // below sees it and does not call Start on the disposed timer.
                    TimerBrowserProcessMonitor3StopRequested = true;
                    TimerBrowserProcessMonitor3.Stop();
                    TimerBrowserProcessMonitor3.Dispose();
                    // ShowForm runs after the timer is disposed, and it marshals itself to the UI
                    // thread if this handler is on another thread.
                    ShowForm(null, null);
                }
            }
            catch (Exception exception)
            {
                Logger.Error("An Exception occurred!", exception);
            }
            finally
            {
                if (!TimerBrowserProcessMonitor3StopRequested)
                {
                    TimerBrowserProcessMonitor3.Start();
                }
            }
        }

        /// <summary>
        /// Each tick compares ten stored values with their current ones: screen width and height,
        /// DPI X and Y, form size, and the sizes of the header and detail text panels. The else-if
        /// chain stops at the first difference. A missing key counts as a difference, so with an
        /// empty dictionary the first tick reports a change.
        /// </summary>
        private void CheckScreenSizeAndScalingTimerEventProcessor(
            object _object,
            EventArgs _eventArgs)
        {
            try
            {
                bool anAttributeHasChanged = false;

                Rectangle currentScreenSize = System.Windows.Forms.Screen.FromControl(this).Bounds;
                Common.Util.Dpi currentScreenDpi = GetCurrentDpi();
                // Check if screen resolution/dpi or form is different

                if (!CheckScreenSizeAndScalingObjectDictionary.ContainsKey("Screen-Width") || (CheckScreenSizeAndScalingObjectDictionary.ContainsKey("Screen-Width") && CheckScreenSizeAndScalingObjectDictionary["Screen-Width"] != currentScreenSize.Width))
                {
                    anAttributeHasChanged = true;
                }
                else if (!CheckScreenSizeAndScalingObjectDictionary.ContainsKey("Screen-Height") || (CheckScreenSizeAndScalingObjectDictionary.ContainsKey("Screen-Height") && CheckScreenSizeAndScalingObjectDictionary["Screen-Height"] != currentScreenSize.Height))
                {
                    anAttributeHasChanged = true;
                }
                else if (!CheckScreenSizeAndScalingObjectDictionary.ContainsKey("Screen-DpiX") || (CheckScreenSizeAndScalingObjectDictionary.ContainsKey("Screen-DpiX") && CheckScreenSizeAndScalingObjectDictionary["Screen-DpiX"] != currentScreenDpi.X))
                {
                    anAttributeHasChanged = true;
                }
                else if (!CheckScreenSizeAndScalingObjectDictionary.ContainsKey("Screen-DpiY") || (CheckScreenSizeAndScalingObjectDictionary.ContainsKey("Screen-DpiY") && CheckScreenSizeAndScalingObjectDictionary["Screen-DpiY"] != currentScreenDpi.Y))
                {
                    anAttributeHasChanged = true;
                }
                else if (!CheckScreenSizeAndScalingObjectDictionary.ContainsKey("Form-Width") || (CheckScreenSizeAndScalingObjectDictionary.ContainsKey("Form-Width") && CheckScreenSizeAndScalingObjectDictionary["Form-Width"] != this.Width))
                {
                    anAttributeHasChanged = true;
                }
                else if (!CheckScreenSizeAndScalingObjectDictionary.ContainsKey("Form-Height") || (CheckScreenSizeAndScalingObjectDictionary.ContainsKey("Form-Height") && CheckScreenSizeAndScalingObjectDictionary["Form-Height"] != this.Height))
                {
                    anAttributeHasChanged = true;
                }
                else if (!CheckScreenSizeAndScalingObjectDictionary.ContainsKey("TableLayoutPanelLabelHeaderTextPanel-Width") || (CheckScreenSizeAndScalingObjectDictionary.ContainsKey("TableLayoutPanelLabelHeaderTextPanel-Width") && CheckScreenSizeAndScalingObjectDictionary["TableLayoutPanelLabelHeaderTextPanel-Width"] != TableLayoutPanelLabelHeaderTextPanel.Width))
                {
                    anAttributeHasChanged = true;
                }
                else if (!CheckScreenSizeAndScalingObjectDictionary.ContainsKey("TableLayoutPanelLabelHeaderTextPanel-Height") || (CheckScreenSizeAndScalingObjectDictionary.ContainsKey("TableLayoutPanelLabelHeaderTextPanel-Height") && CheckScreenSizeAndScalingObjectDictionary["TableLayoutPanelLabelHeaderTextPanel-Height"] != TableLayoutPanelLabelHeaderTextPanel.Height))
                {
                    anAttributeHasChanged = true;
                }
                else if (!CheckScreenSizeAndScalingObjectDictionary.ContainsKey("TableLayoutPanelLabelDetailTextPanel-Width") || (CheckScreenSizeAndScalingObjectDictionary.ContainsKey("TableLayoutPanelLabelDetailTextPanel-Width") && CheckScreenSizeAndScalingObjectDictionary["TableLayoutPanelLabelDetailTextPanel-Width"] != TableLayoutPanelLabelDetailTextPanel.Width))
                {
                    anAttributeHasChanged = true;
                }
                else if (!CheckScreenSizeAndScalingObjectDictionary.ContainsKey("TableLayoutPanelLabelDetailTextPanel-Height") || (CheckScreenSizeAndScalingObjectDictionary.ContainsKey("TableLayoutPanelLabelDetailTextPanel-Height") && CheckScreenSizeAndScalingObjectDictionary["TableLayoutPanelLabelDetailTextPanel-Height"] != TableLayoutPanelLabelDetailTextPanel.Height))
                {
                    anAttributeHasChanged = true;
                }

                // Check if an attributes has changed
                if (anAttributeHasChanged)
                {
                    // Something has changed

                    if (Logger.IsDebugEnabled) Logger.Debug("Display Resolution, Scaling or size of essential UI objects has changed!");

                    // Customization is applied before the values are stored, so the form and panel
                    // sizes in the snapshot are the sizes after CustomizeDisplaySettings has run,
                    // and the next tick compares against those.
                    CustomizeDisplaySettings(false, true, false);

                    // Store current screensize and dpi
                    CheckScreenSizeAndScalingObjectDictionary.AddOrUpdate("Screen-Width", currentScreenSize.Width, (k, v) => currentScreenSize.Width);
                    CheckScreenSizeAndScalingObjectDictionary.AddOrUpdate("Screen-Height", currentScreenSize.Height, (k, v) => currentScreenSize.Height);
                    CheckScreenSizeAndScalingObjectDictionary.AddOrUpdate("Screen-DpiX", currentScreenDpi.X, (k, v) => currentScreenDpi.X);
                    CheckScreenSizeAndScalingObjectDictionary.AddOrUpdate("Screen-DpiY", currentScreenDpi.Y, (k, v) => currentScreenDpi.Y);

                    // The form size and/or position might have been changed, that is why we store the form size as well.
                    CheckScreenSizeAndScalingObjectDictionary.AddOrUpdate("Form-Width", this.Width, (k, v) => this.Width);
                    CheckScreenSizeAndScalingObjectDictionary.AddOrUpdate("Form-Height", this.Height, (k, v) => this.Height);

                    // Store the size of essential UI objects
                    CheckScreenSizeAndScalingObjectDictionary.AddOrUpdate("TableLayoutPanelLabelHeaderTextPanel-Width", TableLayoutPanelLabelHeaderTextPanel.Width, (k, v) => TableLayoutPanelLabelHeaderTextPanel.Width);
                    CheckScreenSizeAndScalingObjectDictionary.AddOrUpdate("TableLayoutPanelLabelHeaderTextPanel-Height", TableLayoutPanelLabelHeaderTextPanel.Height, (k, v) => TableLayoutPanelLabelHeaderTextPanel.Height);

                    CheckScreenSizeAndScalingObjectDictionary.AddOrUpdate("TableLayoutPanelLabelDetailTextPanel-Width", TableLayoutPanelLabelDetailTextPanel.Width, (k, v) => TableLayoutPanelLabelDetailTextPanel.Width);
                    CheckScreenSizeAndScalingObjectDictionary.AddOrUpdate("TableLayoutPanelLabelDetailTextPanel-Height", TableLayoutPanelLabelDetailTextPanel.Height, (k, v) => TableLayoutPanelLabelDetailTextPanel.Height);
                }
                else
                {
                    // Only unchanged ticks are counted, and a change does not reset the count.
                    // OnDisplaySettingsChanged is where it goes back to zero, when it starts the
                    // timer.
                    CheckScreenSizeAndScalingNoChangesCounter++;
                }

                // Once the counter is above 25, that is from the 26th unchanged tick since the
                // timer was started, the timer stops itself until the next display-settings
                // change.
                if (CheckScreenSizeAndScalingNoChangesCounter > 25 && CheckScreenSizeAndScalingTimer.Enabled)
                {
                    // Screen size and dpi hasn't changed for a while
                    if (Logger.IsDebugEnabled) Logger.Debug("Stopping the 'CheckScreenSizeAndScaling' timer...");
                    CheckScreenSizeAndScalingTimer.Stop();
                }

            }
            catch (Exception exception)
            {
                Logger.Error("An Exception occurred!", exception);
            }
        }

        /// <summary>
        /// Keep-alive tick. TimerKeepAlive.Tag holds the last direction flag and flips between 0
        /// and 1, so consecutive ticks move the mouse in opposite directions and the cursor returns
        /// to its previous spot.
        /// </summary>
        private void TimerKeepAliveEventProcessor(
            object _object,
            EventArgs _eventArgs)
        {
            using var tracer = Tracer.GetTracer(Logger);

            try
            {
                // The cast needs Tag to already hold an int. A null or non-int Tag throws here,
                // and the catch logs it.
                if ((int)TimerKeepAlive.Tag == 0)
                {
                    TimerKeepAlive.Tag = 1;
                }
                else
                {
                    TimerKeepAlive.Tag = 0;
                }

                DoMouseMove((int)TimerKeepAlive.Tag);
            }
            catch (Exception exception)
            {
                Logger.Error("An Exception occurred!", exception);
            }
        }

        /// <summary>
        /// Sends one mouse move through SendInput. Flag 1 gives -1 and any other value gives +1,
        /// applied to both dx and dy. Example: a tick with flag 1 moves by (-1, -1), then the next
        /// tick with flag 0 moves by (+1, +1).
        /// </summary>
        private void DoMouseMove(int iDirectionFlag)
        {
            try
            {
                int iMoveDirection = 1;
                if (iDirectionFlag == 1)
                {
                    iMoveDirection = iMoveDirection * -1;
                }

                INPUT mouseinput = new INPUT();
                {
                    mouseinput.type = InputType.MOUSE;
                    mouseinput.U.mi.mouseData = 0;
                    mouseinput.U.mi.time = 0;
                    mouseinput.U.mi.dx = iMoveDirection;
                    mouseinput.U.mi.dy = iMoveDirection;
                    // Only MOVE is set, without the absolute flag, so dx and dy are relative
                    // offsets from the current position rather than screen coordinates.
                    mouseinput.U.mi.dwFlags = MOUSEEVENTF.MOVE;
                }

                // The size of INPUT is passed as cbSize, as SendInput requires, with a count of
                // one event.
                var result = WindowsApi.SendInput(1, ref mouseinput, Marshal.SizeOf(typeof(INPUT)));
            }
            catch (Exception exception)
            {
                Logger.Error("An Exception occurred!", exception);
            }
        }

        /// <summary>
        /// Reads the cursor through GetCursorPos and converts the native POINT to a
        /// System.Drawing.Point. On an exception it logs a warning and returns (1, 1), so callers
        /// get a point either way.
        /// </summary>
        private static Point GetMousePosition()
        {
            using var tracer = Tracer.GetTracer(Logger);

            try
            {
                POINT point = default(POINT);
                WindowsApi.GetCursorPos(out point);
                Point p = new Point(point.X, point.Y);

                tracer.Success();

                return p;

            } catch(Exception exception)
            {
                Logger.Warn("An Exception occurred!", exception);
                return new Point(1, 1);
            }
        }

        /// <summary>
        /// Moves the cursor through SetCursorPos and returns its success flag. An exception is
        /// logged and reported as false.
        /// </summary>
        private static bool SetMousePosition(int x, int y)
        {
            using var tracer = Tracer.GetTracer(Logger);

            try
            {
                return WindowsApi.SetCursorPos(x, y);

            } catch(Exception exception)
            {
                Logger.Warn("An Exception occurred!", exception);
                return false;
            }
        }

        /// <summary>
        /// Returns true outright only for an existing file with a SignedAndTrusted state, a signing
        /// certificate that passes Verify(), and a thumbprint equal to the expected constant. For
        /// any other signature the matching configuration switch decides. A missing file, no
        /// signature info or an exception gives false.
        /// </summary>
        private static bool CheckAuthenticode(string file)
        {
            using var tracer = Tracer.GetTracer(Logger);

            try
            {
                if (!File.Exists(file))
                {
                    return false;
                }

                // A null here, from the file vanishing between the two existence checks or from a
                // read failure, skips both branches and ends in the final return false.
                FileSignatureInfo fileSignatureInfo = GetAuthenticodeFileSignatureInfo(file);

                if (fileSignatureInfo != null)
                {
                    // Both checks must pass. If either fails, the AcceptNoAuthenticode switch
                    // decides, even when a signature is present but Verify() rejects its
                    // certificate.
                    if (fileSignatureInfo.State == SignatureState.SignedAndTrusted && fileSignatureInfo.SigningCertificate.Verify())
                    {
                        // string.Equals compares ordinally and case-sensitively, so the
                        // thumbprint's letter case must match the constant exactly.
                        if (fileSignatureInfo.SigningCertificate.Thumbprint.Equals("DALNENORTHUMB"))
                        {
                            return true;
                        }
                        else
                        {
                            // The source argument limits where this switch may be
                            // read from; defaultValue false rejects a different thumbprint.
                            return
                                new TeltaNia.Common.Config.ConfigBoolean(
                                    key: "LaunchWindow_CheckAuthenticodeOfBrowserMain_AcceptWrongThumbprint",
                                    defaultValue: false,
                                    source: TeltaNia.Common.Config.ConfigBase.ConfigSource.DEFAULT_VALUE
                                )
                                .Value();
                        }
                    }
                    else
                    {
                        return
                            new TeltaNia.Common.Config.ConfigBoolean(
                                key: "LaunchWindow_CheckAuthenticodeOfBrowserMain_AcceptNoAuthenticode",
                                defaultValue: false,
                                source: TeltaNia.Common.Config.ConfigBase.ConfigSource.DEFAULT_VALUE
                            )
                            .Value();
                    }
                }

                return false;
            }
            catch (Exception exception)
            {
                Logger.Warn("An Exception occurred!", exception);
                return false;
            }
        }

        /// <summary>
        /// Opens the file read-only and passes the stream to FileSignatureInfo.GetFromFileStream.
        /// The using block disposes the stream on every path, and Close only releases it before the
        /// return. Returns null when the file does not exist or reading throws.
        /// </summary>
        private static FileSignatureInfo GetAuthenticodeFileSignatureInfo(string file)
        {
            using var tracer = Tracer.GetTracer(Logger);

            try
            {
                if (!File.Exists(file))
                {
                    return null;
                }

                using (var stream = File.OpenRead(file))
                {
                    FileSignatureInfo fileSignatureInfo = FileSignatureInfo.GetFromFileStream(stream);
                    stream.Close();

                    return fileSignatureInfo;
                }
            }
            catch (Exception exception)
            {
                Logger.Warn("An Exception occurred!", exception);
                return null;
            }
        }

        /// <summary>
        /// Brings the form back after HideForm. From a non-UI thread it calls itself again through
        /// Invoke, which blocks the caller until the form is shown. The case-insensitive
        /// LaunchWindow-OnActivateHidingAction value picks the branch. MoveOffScreen undoes the
        /// position offset, Hide calls Show, SetVisibility sets Visible and Disable re-enables the
        /// form. Anything else, or no setting, shifts the form by +10000 on both axes.
        /// </summary>
        private void ShowForm(object sender, object args)
        {
            using var tracer = Tracer.GetTracer(Logger);

            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke((MethodInvoker)delegate ()
                    {
                        ShowForm(sender, args);
                    });
                }
                else
                {
                    if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-OnActivateHidingAction") && Config.WindowsClientConfigOptions["LaunchWindow-OnActivateHidingAction"].Equals("MoveOffScreen", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-OnActivateHidingActionArgMethod") && Config.WindowsClientConfigOptions["LaunchWindow-OnActivateHidingActionArgMethod"].Equals("Multiplication", StringComparison.InvariantCultureIgnoreCase))
                        {
                            int iOffsetValue = -10000;
                            // A configured value replaces the default -10000 only when it is
                            // present and StringUtil.ContainsOnlyNumbers accepts it. It has to be
                            // the same value HideForm read, or the form ends up somewhere else.
                            if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-OnActivateHidingActionArgMethodValue") && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["LaunchWindow-OnActivateHidingActionArgMethodValue"]))
                            {
                                iOffsetValue = int.Parse(Config.WindowsClientConfigOptions["LaunchWindow-OnActivateHidingActionArgMethodValue"]);
                            }

                            // Example with the default -10000: HideForm made X=200 into -2000000,
                            // and division brings it back to 200. A coordinate of 0 stays 0; a factor
                            // of 0 cannot be undone, so the position is left as it is.
                            if (iOffsetValue != 0) Location = new Point(Location.X / iOffsetValue, Location.Y / iOffsetValue);
                        }
                        else if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-OnActivateHidingActionArgMethod") && Config.WindowsClientConfigOptions["LaunchWindow-OnActivateHidingActionArgMethod"].Equals("Addition", StringComparison.InvariantCultureIgnoreCase))
                        {
                            int iOffsetValue = -10000;
                            if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-OnActivateHidingActionArgMethodValue") && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["LaunchWindow-OnActivateHidingActionArgMethodValue"]))
                            {
                                iOffsetValue = int.Parse(Config.WindowsClientConfigOptions["LaunchWindow-OnActivateHidingActionArgMethodValue"]);
                            }

                            // Addition is undone by subtraction. With the default -10000, HideForm
                            // turned X=200 into -9800, and this gives back 200.
                            Location = new Point(Location.X - iOffsetValue, Location.Y - iOffsetValue);
                        }
                        else
                        {
                            // An unrecognised arg method falls back to the fixed +10000, which
                            // undoes the -10000 from HideForm's matching branch.
                            Location = new Point(Location.X + 10000, Location.Y + 10000);
                        }
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-OnActivateHidingAction") && Config.WindowsClientConfigOptions["LaunchWindow-OnActivateHidingAction"].Equals("Hide", StringComparison.InvariantCultureIgnoreCase))
                    {
                        Show();
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-OnActivateHidingAction") && Config.WindowsClientConfigOptions["LaunchWindow-OnActivateHidingAction"].Equals("SetVisibility", StringComparison.InvariantCultureIgnoreCase))
                    {
                        Visible = true;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-OnActivateHidingAction") && Config.WindowsClientConfigOptions["LaunchWindow-OnActivateHidingAction"].Equals("Disable", StringComparison.InvariantCultureIgnoreCase))
                    {
                        Enabled = true;
                    }
                    else
                    {
                        // Unknown or missing hiding action: undoes HideForm's default shift, so
                        // X=-9800 becomes 200.
                        Location = new Point(Location.X + 10000, Location.Y + 10000);
                    }

                    // Update repaints at once and DoEvents pumps pending messages, so the form is
                    // drawn in its restored state before focus is handed off below.
                    Update();

                    Application.DoEvents();

                    // The compare is ordinal and ignores case, so only the text True, in any
                    // letter case, turns this on.
                    if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-OnActivateSetFocusToLogonUI") && Config.WindowsClientConfigOptions["LaunchWindow-OnActivateSetFocusToLogonUI"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        SetFocusToWindowsLogonWindow();
                    }
                }
            }
            catch(Exception exception)
            {
                Logger.Warn("An Exception occured!", exception);
            }
        }

        /// <summary>
        /// Counterpart of ShowForm, with the same settings and the same -10000 default, each step
        /// inverted. It multiplies instead of dividing and adds the offset instead of subtracting
        /// it. It calls Hide, sets Visible or Enabled to false, and otherwise shifts by -10000.
        /// Errors are swallowed without logging, so a failure here leaves no trace.
        /// </summary>
        private void HideForm(object sender, object args)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke((MethodInvoker)delegate ()
                    {
                        HideForm(sender, args);
                    });
                }
                else
                {
                    if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-OnActivateHidingAction") && Config.WindowsClientConfigOptions["LaunchWindow-OnActivateHidingAction"].Equals("MoveOffScreen", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-OnActivateHidingActionArgMethod") && Config.WindowsClientConfigOptions["LaunchWindow-OnActivateHidingActionArgMethod"].Equals("Multiplication", StringComparison.InvariantCultureIgnoreCase))
                        {
                            int iOffsetValue = -10000;
                            if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-OnActivateHidingActionArgMethodValue") && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["LaunchWindow-OnActivateHidingActionArgMethodValue"]))
                            {
                                iOffsetValue = int.Parse(Config.WindowsClientConfigOptions["LaunchWindow-OnActivateHidingActionArgMethodValue"]);
                            }

                            // Example with the default: X=200, Y=150 become -2000000 and -1500000,
                            // and ShowForm divides by the same factor to restore them. A
                            // coordinate of 0 stays 0, so that axis is not moved by this branch.
                            Location = new Point(Location.X * iOffsetValue, Location.Y * iOffsetValue);
                        }
                        else if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-OnActivateHidingActionArgMethod") && Config.WindowsClientConfigOptions["LaunchWindow-OnActivateHidingActionArgMethod"].Equals("Addition", StringComparison.InvariantCultureIgnoreCase))
                        {
                            int iOffsetValue = -10000;
                            if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-OnActivateHidingActionArgMethodValue") && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["LaunchWindow-OnActivateHidingActionArgMethodValue"]))
                            {
                                iOffsetValue = int.Parse(Config.WindowsClientConfigOptions["LaunchWindow-OnActivateHidingActionArgMethodValue"]);
                            }

                            // With the default -10000, X=200 becomes -9800, and ShowForm subtracts
                            // the same value to restore it.
                            Location = new Point(Location.X + iOffsetValue, Location.Y + iOffsetValue);
                        }
                        else
                        {
                            Location = new Point(Location.X - 10000, Location.Y - 10000);
                        }
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-OnActivateHidingAction") && Config.WindowsClientConfigOptions["LaunchWindow-OnActivateHidingAction"].Equals("Hide", StringComparison.InvariantCultureIgnoreCase))
                    {
                        Hide();
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-OnActivateHidingAction") && Config.WindowsClientConfigOptions["LaunchWindow-OnActivateHidingAction"].Equals("SetVisibility", StringComparison.InvariantCultureIgnoreCase))
                    {
                        Visible = false;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-OnActivateHidingAction") && Config.WindowsClientConfigOptions["LaunchWindow-OnActivateHidingAction"].Equals("Disable", StringComparison.InvariantCultureIgnoreCase))
                    {
                        Enabled = false;
                    }
                    else
                    {
                        Location = new Point(Location.X - 10000, Location.Y - 10000);
                    }

                    Update();

                    Application.DoEvents();
                }
            }
            catch (Exception)
            {
                // We do nothing in case of an error!
            }
        }

        /// <returns>The common name (CN) value of a distinguished name string (i.e. "CN=Example Name, O=example.org, C=US"), or null if there is none</returns>
        private static string GetCommonName(string distinguishedName)
        {
            // Use regular expression to extract the CN value
            Match match = Regex.Match(distinguishedName, @"CN=([^,]+)");

            // The pattern takes the first CN= it finds and captures up to the next comma, so
            // "OU=Dept, CN=Host, O=Org" yields "Host". A null input makes Regex.Match throw
            // instead of returning null.
            if (!match.Success)
            {
                // CN value not found
                return null;
            }

            return match.Groups[1].Value;
        }

        /// <summary>
        /// Queries Win32_VideoController in the local root\cimv2 namespace and parses each
        /// controller's VideoModeDescription. The list therefore holds each controller's current
        /// mode, not every mode it supports. There is no try block, so WMI errors reach the caller.
        /// </summary>
        private static List<(int, int)> GetSupportedScreenResolutionsUsingWmi()
        {
            List<(int, int)> supportedResolutions = new List<(int, int)>();

            ManagementScope scope = new ManagementScope();
            scope.Path = new ManagementPath(@"\\.\root\cimv2");
            SelectQuery query = new SelectQuery("SELECT * FROM Win32_VideoController");

            using ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
            using ManagementObjectCollection resultSet = searcher.Get();

            foreach (ManagementObject result in resultSet)
            {
                if (result["VideoModeDescription"] != null)
                {
                    string description = result["VideoModeDescription"].ToString();
                    // Example: "1920 x 1080 x ..." gives the groups 1920 and 1080, stored as
                    // (1920, 1080). A pair is added only if it is not already present, so two
                    // controllers at the same size give one entry.
                    Match match = Regex.Match(description, @"(\d+) x (\d+)");
                    if (match.Success && match.Groups.Count == 3)
                    {
                        int width = int.Parse(match.Groups[1].Value);
                        int height = int.Parse(match.Groups[2].Value);

                        if (!supportedResolutions.Contains((width, height)))
                        {
                            supportedResolutions.Add((width, height));
                        }
                    }
                }
            }

            return supportedResolutions;
        }

        /// <summary>
        /// Enumerates the modes of the current display device, named by null, raising the mode
        /// index until EnumDisplaySettings returns false. Modes that differ only in color depth or
        /// refresh rate share a width and height, so pairs can repeat, and no duplicates are
        /// removed here.
        /// </summary>
        private static List<(int Width, int Height)> GetSupportedScreenResolutions()
        {
            List<(int Width, int Height)> supportedResolutions = new List<(int Width, int Height)>();
            DEVICEMODE displaySettings = new DEVICEMODE();
            for (int i = 0; WindowsApi.EnumDisplaySettings(null, i, ref displaySettings); i++)
            {
                supportedResolutions.Add((displaySettings.dmPelsWidth, displaySettings.dmPelsHeight));
            }

            return supportedResolutions;
        }

        /// <summary>
        /// Handles a display-settings change. It logs the primary screen bounds at debug level and
        /// starts the screen-check timer if it is not running. Starting it resets the no-change
        /// counter, so the timer gets a fresh run of 26 unchanged ticks. A change that arrives
        /// while the timer runs leaves the counter as it is.
        /// </summary>
        private void OnDisplaySettingsChanged(object sender, EventArgs e)
        {
            using var tracer = Tracer.GetTracer(Logger);

            try
            {
                // Action
                Rectangle primaryScreenBounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds;

                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug($"Screen Details: [Screen.X: {primaryScreenBounds.X}], [Screen.Y: {primaryScreenBounds.Y}], [Screen.Width: {primaryScreenBounds.Width}], [Screen.Height: {primaryScreenBounds.Height}], [Screen.Left: {primaryScreenBounds.Left}], [Screen.Top: {primaryScreenBounds.Top}], [Screen.Right: {primaryScreenBounds.Right}], [Screen.Bottom: {primaryScreenBounds.Bottom}]");
                }

                if (!CheckScreenSizeAndScalingTimer.Enabled)
                {
                    if (Logger.IsDebugEnabled) Logger.Debug("Starting the 'CheckScreenSizeAndScaling' timer...");

                    CheckScreenSizeAndScalingNoChangesCounter = 0;
                    CheckScreenSizeAndScalingTimer.Start();
                }
            }
            catch (Exception exception)
            {
                Logger.Warn("An Exception occurred!", exception);
            }
        }
    }

}

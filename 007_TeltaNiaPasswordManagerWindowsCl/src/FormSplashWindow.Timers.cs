/*
 * Timer callbacks and Win32 helpers for the splash form. One tick handler compares the current
 * screen bounds, DPI, form size and two label panels with a snapshot kept in
 * CheckScreenSizeAndScalingObjectDictionary. When anything differs it reapplies the display
 * settings, and it stops its timer after enough unchanged ticks. A one-shot handler stops
 * TimerStartWork and calls DoWork, while the keep-alive handler nudges the mouse through
 * DoMouseMove and watches Config.ExecutionPhase, Config.FlowControl and thread flags to close the
 * form with OK, Cancel or Abort, using FormStatus to close only once. The remaining static helpers
 * read or set the cursor through WindowsApi and decide from an Authenticode signature, a
 * thumbprint and two configuration settings whether a file is accepted.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Forms;
using Microsoft.Security.Extensions;
using Telerik.WinControls.UI;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using WindowsApi=TeltaNia.PasswordManager.WindowsClient.Common.WindowsApi;

#pragma warning disable 1591

namespace TeltaNia.PasswordManager.WindowsClient.BrowserMain
{
  public partial class FormSplashWindow : RadForm
  {
    /// <summary>
    /// Detects changes in screen size, DPI or layout sizes by comparing live values with the stored
    /// snapshot; any exception is logged and swallowed, so a failing tick does not propagate out of
    /// the timer event.
    /// </summary>
    private void CheckScreenSizeAndScalingTimerEventProcessor(Object _object, EventArgs _eventArgs)
    {
      try
      {
        bool ReLayout = false;
        // Screen bounds and DPI are read before any relayout, so the snapshot stores the values
        // that triggered it.
        Rectangle LocalScreenSize = Screen.FromControl(this).Bounds;
        Common.Util.Dpi LocalScreenDpi = GetCurrentDpi();

        // Each branch fires when its key is missing or its stored value differs, and the else-if
        // chain stops at the first difference; when no snapshot has been stored yet, the missing
        // Screen-Width key alone sets ReLayout without the other keys being read.
        if (!CheckScreenSizeAndScalingObjectDictionary.ContainsKey("Screen-Width")
            || (CheckScreenSizeAndScalingObjectDictionary.ContainsKey("Screen-Width")
            && CheckScreenSizeAndScalingObjectDictionary["Screen-Width"] != LocalScreenSize.Width))
        {
          ReLayout = true;
        }
        else if (!CheckScreenSizeAndScalingObjectDictionary.ContainsKey("Screen-Height")
            || (CheckScreenSizeAndScalingObjectDictionary.ContainsKey("Screen-Height")
            && CheckScreenSizeAndScalingObjectDictionary["Screen-Height"] != LocalScreenSize.Height))
        {
          ReLayout = true;
        }
        else if (!CheckScreenSizeAndScalingObjectDictionary.ContainsKey("Screen-DpiX")
            || (CheckScreenSizeAndScalingObjectDictionary.ContainsKey("Screen-DpiX")
            && CheckScreenSizeAndScalingObjectDictionary["Screen-DpiX"] != LocalScreenDpi.X))
        {
          ReLayout = true;
        }
        else if (!CheckScreenSizeAndScalingObjectDictionary.ContainsKey("Screen-DpiY")
            || (CheckScreenSizeAndScalingObjectDictionary.ContainsKey("Screen-DpiY")
            && CheckScreenSizeAndScalingObjectDictionary["Screen-DpiY"] != LocalScreenDpi.Y))
        {
          ReLayout = true;
        }
        else if (!CheckScreenSizeAndScalingObjectDictionary.ContainsKey("Form-Width")
            || (CheckScreenSizeAndScalingObjectDictionary.ContainsKey("Form-Width")
            && CheckScreenSizeAndScalingObjectDictionary["Form-Width"] != Width))
        {
          ReLayout = true;
        }
        else if (!CheckScreenSizeAndScalingObjectDictionary.ContainsKey("Form-Height")
            || (CheckScreenSizeAndScalingObjectDictionary.ContainsKey("Form-Height")
            && CheckScreenSizeAndScalingObjectDictionary["Form-Height"] != Height))
        {
          ReLayout = true;
        }
        else if (!CheckScreenSizeAndScalingObjectDictionary.ContainsKey("TableLayoutPanelLabelHeaderTextPanel-Width")
            || (CheckScreenSizeAndScalingObjectDictionary.ContainsKey("TableLayoutPanelLabelHeaderTextPanel-Width")
            && CheckScreenSizeAndScalingObjectDictionary["TableLayoutPanelLabelHeaderTextPanel-Width"] != TableLayoutPanelLabelHeaderTextPanel.Width))
        {
          ReLayout = true;
        }
        else if (!CheckScreenSizeAndScalingObjectDictionary.ContainsKey("TableLayoutPanelLabelHeaderTextPanel-Height")
            || (CheckScreenSizeAndScalingObjectDictionary.ContainsKey("TableLayoutPanelLabelHeaderTextPanel-Height")
            && CheckScreenSizeAndScalingObjectDictionary["TableLayoutPanelLabelHeaderTextPanel-Height"] != TableLayoutPanelLabelHeaderTextPanel.Height))
        {
          ReLayout = true;
        }
        else if (!CheckScreenSizeAndScalingObjectDictionary.ContainsKey("TableLayoutPanelLabelDetailTextPanel-Width")
            || (CheckScreenSizeAndScalingObjectDictionary.ContainsKey("TableLayoutPanelLabelDetailTextPanel-Width")
            && CheckScreenSizeAndScalingObjectDictionary["TableLayoutPanelLabelDetailTextPanel-Width"] != TableLayoutPanelLabelDetailTextPanel.Width))
        {
          ReLayout = true;
        }
        else if (!CheckScreenSizeAndScalingObjectDictionary.ContainsKey("TableLayoutPanelLabelDetailTextPanel-Height")
            || (CheckScreenSizeAndScalingObjectDictionary.ContainsKey("TableLayoutPanelLabelDetailTextPanel-Height")
            && CheckScreenSizeAndScalingObjectDictionary["TableLayoutPanelLabelDetailTextPanel-Height"] != TableLayoutPanelLabelDetailTextPanel.Height))
        {
          ReLayout = true;
        }

        if (ReLayout)
        {
          if (Logger.IsDebugEnabled) Logger.Debug("Display Resolution, Scaling or size of essential UI objects has changed!");
          // Relayout runs before the snapshot is written, so any size change it makes to the form
          // or panels is recorded below and not reported again as a change on the next tick.
          CustomizeDisplaySettings(false, true, false);

          // AddOrUpdate writes each value whether or not the key exists; all ten keys are
          // refreshed together so every branch above compares against the same moment.
          CheckScreenSizeAndScalingObjectDictionary.AddOrUpdate("Screen-Width", LocalScreenSize.Width, (k, v) => LocalScreenSize.Width);
          CheckScreenSizeAndScalingObjectDictionary.AddOrUpdate("Screen-Height", LocalScreenSize.Height, (k, v) => LocalScreenSize.Height);
          CheckScreenSizeAndScalingObjectDictionary.AddOrUpdate("Screen-DpiX", LocalScreenDpi.X, (k, v) => LocalScreenDpi.X);
          CheckScreenSizeAndScalingObjectDictionary.AddOrUpdate("Screen-DpiY", LocalScreenDpi.Y, (k, v) => LocalScreenDpi.Y);
          CheckScreenSizeAndScalingObjectDictionary.AddOrUpdate("Form-Width", Width, (k, v) => Width);
          CheckScreenSizeAndScalingObjectDictionary.AddOrUpdate("Form-Height", Height, (k, v) => Height);
          CheckScreenSizeAndScalingObjectDictionary.AddOrUpdate("TableLayoutPanelLabelHeaderTextPanel-Width", TableLayoutPanelLabelHeaderTextPanel.Width, (k, v) => TableLayoutPanelLabelHeaderTextPanel.Width);
          CheckScreenSizeAndScalingObjectDictionary.AddOrUpdate("TableLayoutPanelLabelHeaderTextPanel-Height", TableLayoutPanelLabelHeaderTextPanel.Height, (k, v) => TableLayoutPanelLabelHeaderTextPanel.Height);
          CheckScreenSizeAndScalingObjectDictionary.AddOrUpdate("TableLayoutPanelLabelDetailTextPanel-Width", TableLayoutPanelLabelDetailTextPanel.Width, (k, v) => TableLayoutPanelLabelDetailTextPanel.Width);
          CheckScreenSizeAndScalingObjectDictionary.AddOrUpdate("TableLayoutPanelLabelDetailTextPanel-Height", TableLayoutPanelLabelDetailTextPanel.Height, (k, v) => TableLayoutPanelLabelDetailTextPanel.Height);
        }
        else
        {
          // Counts ticks that found no difference; a relayout does not reset it, so the total over
          // the timer's life decides when it stops.
          CheckScreenSizeAndScalingNoChangesCounter++;
        }

        // Stops on the 26th unchanged tick, since the test is greater than 25; the Enabled check
        // keeps the stop and its log line from repeating once the timer is off.
        if (CheckScreenSizeAndScalingNoChangesCounter > 25 && CheckScreenSizeAndScalingTimer.Enabled)
        {
          if (Logger.IsDebugEnabled) Logger.Debug("Stopping the 'CheckScreenSizeAndScaling' timer...");
          CheckScreenSizeAndScalingTimer.Stop();
        }
      }
      catch (Exception Exception)
      {
        Logger.Error("An Exception occurred!", Exception);
      }
    }

    /// <summary>
    /// Stopping TimerStartWork before DoWork means the work is started by this one tick only, even
    /// when DoWork throws.
    /// </summary>
    private void StartWorkWithDelayEventProcessor(Object _object, EventArgs _eventArgs)
    {
      using (Tracer Tracer = Tracer.GetTracer(Logger))
      {
        try
        {
          TimerStartWork.Stop();
          DoWork();
        }
        catch (Exception Exception)
        {
          Logger.Error("An Exception occurred!", Exception);
        }
      }
    }

    /// <summary>
    /// Runs the keep-alive nudge, then decides whether the splash form should close; each close
    /// branch sets FormStatus, adjusts Config.FlowControl for SplashWindowIsShownFlow, sets
    /// DialogResult and calls Close, in that order.
    /// </summary>
    private void TimerKeepAliveEventProcessor(Object _object, EventArgs _eventArgs)
    {
      using (Tracer Tracer = Tracer.GetTracer(Logger))
      {
        try
        {
          if (TimerKeepAlive != null) // Actively keep user session alive
          {
            // Let's move the mouse one pixel and back
            if ((int)TimerKeepAlive.Tag == 0)
            {
              TimerKeepAlive.Tag = 1;
            }
            else
            {
              TimerKeepAlive.Tag = 0;
            }
            // Tag flips between 0 and 1 each tick, so moves alternate and the cursor returns: Tag
            // 0 becomes 1 and moves by -1, the next tick sets 0 and moves by +1. Tag must already
            // hold a boxed int, or the cast throws and the rest of the tick is skipped.
            DoMouseMove((int)TimerKeepAlive.Tag);
          }

          // Background worker has been aborted or closed down, shutdown process as well...
          if (BackgroundWorkerAborted && BackgroundWorker.IsBusy && BackgroundWorker.IsAborted && !FormStatus.Equals("IsClosing"))
          {
            // Setting FormStatus first makes the IsClosing guard in every later test, in this tick
            // and the next, skip another close; Cancel reports the aborted background worker.
            FormStatus = "IsClosing";
            Config.FlowControl -= FlowControls.SplashWindowIsShownFlow;
            DialogResult = DialogResult.Cancel;
            Close();
          }

          // The phase is compared ignoring case; in any other phase the form stays open and only
          // the mouse nudge and the abort test run.
          if (Config.ExecutionPhase.Equals("InitializeSession", StringComparison.InvariantCultureIgnoreCase))
          {
            // OK only when both a service and a server are chosen and the selection thread is no
            // longer running; the Abort branch below is reached only when this one is not taken.
            if (Config.SelectedService != null && Config.SelectedServer != null && !Config.ServerAndProxySelectionThreadIsRunning && !FormStatus.Equals("IsClosing"))
            {
              FormStatus = "IsClosing";
              Config.FlowControl -= FlowControls.SplashWindowIsShownFlow;
              DialogResult = DialogResult.OK;
              Close();
            }
            else if (Config.ServerAndProxySelectionThreadHasCompleted && !FormStatus.Equals("IsClosing"))
            {
              FormStatus = "IsClosing";
              // The connection error text is set only when the try-again flag is on; Abort is
              // returned either way and ErrorMessage is otherwise left untouched.
              if (Config.FlowControl.HasFlag(FlowControls.ServerAndProxySelectionThreadIsCompletedFailedTryAgain_SendKeepAlive))
              {
                ErrorMessage = TextLibrary.GetText("SplashWindow-InitializeSession-Alert-CheckConnectionToServerFailedAll", "Failed to establish connection to a server. Please check that the computer is connected to a network and retry the operation. Please contact your IT support organization if the problem persist.");
              }
              Config.FlowControl -= FlowControls.SplashWindowIsShownFlow;
              DialogResult = DialogResult.Abort;
              Close();
            }
          }
          else if (Config.ExecutionPhase.Equals("FinalizeSession", StringComparison.InvariantCultureIgnoreCase))
          {
            // Both outcomes here return OK; a missing FinalizeSessionCompleted flag is reported
            // only through ErrorMessage.
            if (Config.FlowControl.HasFlag(FlowControls.UserSessionIsEnding) && !Config.FinalizeSessionThreadIsRunning && !FormStatus.Equals("IsClosing"))
            {
              FormStatus = "IsClosing";
              Config.FlowControl -= FlowControls.SplashWindowIsShownFlow;
              if (Config.FlowControl.HasFlag(FlowControls.FinalizeSessionCompleted))
              {
                DialogResult = DialogResult.OK;
              }
              else
              {
                ErrorMessage = TextLibrary.GetText("SplashWindow-FinalizeSession-Alert-FinalizeSessionFailed", "Failed to finalize the session!");
                DialogResult = DialogResult.OK;
              }
              Close();
            }
            else if (Config.FinalizeSessionThreadHasCompleted && !FormStatus.Equals("IsClosing"))
            {
              // Reached when the finalize thread has completed but UserSessionIsEnding is not set
              // or the finalize thread is still marked running.
              FormStatus = "IsClosing";
              Config.FlowControl -= FlowControls.SplashWindowIsShownFlow;
              DialogResult = DialogResult.Abort;
              Close();
            }
          }
        }
        catch (Exception Exception)
        {
          Logger.Error("An Exception occurred!", Exception);
        }
      }
    }

    /// <summary>
    /// Sends one relative mouse move of one pixel on both axes: flag 1 moves by (-1,-1), any other
    /// value by (+1,+1).
    /// </summary>
    private void DoMouseMove(int iDirectionFlag)
    {
      try
      {
        int Offset = 1;
        if (iDirectionFlag == 1) Offset = Offset * -1;

        WindowsApi.INPUT Keyboard;
        Keyboard = new WindowsApi.INPUT();
        Keyboard.type = WindowsApi.InputType.MOUSE;
        Keyboard.U.mi.mouseData = 0;
        Keyboard.U.mi.time = 0;
        Keyboard.U.mi.dx = Offset;
        Keyboard.U.mi.dy = Offset;
        // MOVE without the absolute flag makes dx and dy offsets from the current cursor position
        // rather than screen coordinates.
        Keyboard.U.mi.dwFlags = WindowsApi.MOUSEEVENTF.MOVE;
        // SendInput takes the element count and the byte size of one INPUT structure, which the
        // API uses to check the structure layout.
        WindowsApi.SendInput((uint)1, ref Keyboard, Marshal.SizeOf(typeof(WindowsApi.INPUT)));
      }
      catch (Exception Exception)
      {
        Logger.Error("An Exception occurred!", Exception);
      }
    }

    /// <summary>
    /// Converts the WindowsApi.POINT filled by GetCursorPos into a System.Drawing.Point; on an
    /// exception it logs a warning and returns (1, 1) instead of throwing.
    /// </summary>
    private static Point GetMousePosition()
    {
      using (Tracer Tracer = Tracer.GetTracer(Logger))
      {
        try
        {
          WindowsApi.POINT Point;
          Point = new WindowsApi.POINT();
          WindowsApi.GetCursorPos(out Point);
          Point LocalPoint = new Point(Point.X, Point.Y);
          Tracer.Success();
          return LocalPoint;
        }
        catch (Exception Exception)
        {
          Logger.Warn("An Exception occurred!", Exception);
          return new Point(1, 1);
        }
      }
    }

    /// <summary>
    /// Returns the Boolean from SetCursorPos, or false after logging a warning if the call throws.
    /// </summary>
    private static Boolean SetMousePosition(int x, int y)
    {
      using (Tracer Tracer = Tracer.GetTracer(Logger))
      {
        try
        {
          return WindowsApi.SetCursorPos(x, y);
        }
        catch (Exception Exception)
        {
          Logger.Warn("An Exception occurred!", Exception);
          return false;
        }
      }
    }

    /// <summary>
    /// Returns true only for an existing file whose signature passes; a missing file, no signature
    /// info or an exception give false, and two configuration settings can accept files that fail
    /// the thumbprint or trust test.
    /// </summary>
    private static Boolean CheckAuthenticode(String file)
    {
      using (Tracer Tracer = Tracer.GetTracer(Logger))
      {
        try
        {
          if (!File.Exists(file)) return false; // Honestly, this file was MISSING!

          FileSignatureInfo FileSignatureInfo;
          FileSignatureInfo = GetAuthenticodeFileSignatureInfo(file);

          if (FileSignatureInfo != null)
          {
            // The signature must be trusted and the signing certificate must chain to a valid root;
            // a file failing either falls to the AcceptNoAuthenticode setting rather than being
            // rejected outright.
            if (FileSignatureInfo.State == SignatureState.SignedAndTrusted && FileSignatureInfo.SigningCertificate.Verify()) // Check that the certificate is valid...
            {
              // An exact thumbprint match is accepted without consulting any setting.
              if (FileSignatureInfo.SigningCertificate.Thumbprint.Equals("DALNENORTHUMB")) // If DEBUG code signing is used, this is sufficient to grant access...
              {
                return true; // Using DalneNor in Debug mode...
              }
              else
              {
                // Trusted signature with another thumbprint: the result is the
                // AcceptWrongThumbprint setting, false unless configured in one of the sources
                // named by the flags.
                return new TeltaNia.Common.Config.ConfigBoolean("SplashWindow_CheckAuthenticodeOfBrowserMain_AcceptWrongThumbprint", false, TeltaNia.Common.Config.ConfigBase.ConfigSource.RegistryAccepted | TeltaNia.Common.Config.ConfigBase.ConfigSource.ApplicationConfigurationAccepted | TeltaNia.Common.Config.ConfigBase.ConfigSource.ApplicationConfigurationOverridedByRegistry, null).Value();
              }
            }
            else
            {
              return new TeltaNia.Common.Config.ConfigBoolean("SplashWindow_CheckAuthenticodeOfBrowserMain_AcceptNoAuthenticode", false, TeltaNia.Common.Config.ConfigBase.ConfigSource.RegistryAccepted | TeltaNia.Common.Config.ConfigBase.ConfigSource.ApplicationConfigurationAccepted | TeltaNia.Common.Config.ConfigBase.ConfigSource.ApplicationConfigurationOverridedByRegistry, null).Value();
            }
          }
          else
          {
            return false; // Authenticode check failed, this is an indication that the file might not be trusted...
          }
        }
        catch (Exception Exception)
        {
          Logger.Warn("An Exception occurred!", Exception);
          return false;
        }
      }
    }
  }
}

/*
 * Applies window settings from configuration to a WinForms form: icon, title, topmost flag, scale
 * mode, border, caption buttons, taskbar visibility, colours, margins, padding, width, height,
 * anchor, dock and on-screen position. Every option key is built from the caller's prefix, then
 * "-DisplayOptions-Window", then an option name. AdjustDisplaySettings works in a fixed order:
 * styling, then sizing, then anchor and dock, then placement, so placement sees the final width,
 * height, margins and anchor. It runs under one process-wide non-blocking lock, and a caller that
 * finds the lock held retries the whole call 50 ms later through a one-shot timer. AdjustPosition
 * repeats only the placement step, without the lock, and reads the anchor flags as alignment rules
 * on the form's current screen.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using TeltaNia.PasswordManager.WindowsClient.Common.Properties;

using Telerik.WinControls.UI;

namespace TeltaNia.PasswordManager.WindowsClient.Common.UIHelper
{
    /// <summary>
    /// Static helper holding no per-form state. The two methods share only the logger and, for
    /// AdjustDisplaySettings, the lock object, so any number of forms can be passed through it.
    /// </summary>
    internal class Form
    {
        /// <summary>
        /// Shared logger for both methods. It receives debug traces of screen and window bounds,
        /// warnings for failed placement, and errors for any other failure.
        /// </summary>
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(Form));

        /// <summary>
        /// Process-wide gate for AdjustDisplaySettings. Because it is static, at most one thread at
        /// a time runs the adjustment body for any form. Monitor is re-entrant, so the thread that
        /// already holds the gate can enter again.
        /// </summary>
        private static readonly object AdjustDisplaySettingsLock = new object();

        /// <summary>
        /// Reads the configuration for one window and writes it onto the form. The three flags
        /// choose which groups run: styling covers icon, topmost, scale mode, border, buttons,
        /// taskbar, colours, anchor and dock; sizing covers margin, padding, width and height;
        /// positioning covers Location. The title is set on every pass that gets the lock. If the
        /// lock is busy, nothing is applied now and the same call is repeated later. Failures are
        /// logged rather than thrown, apart from what the tracer or the final bounds logging might
        /// raise.
        /// </summary>
        internal static void AdjustDisplaySettings
            (
                string configPrefix,
                System.Windows.Forms.Form form,
                bool bAdjustSizing,
                bool bAdjustPositioning,
                bool bAdjustStyling
            )
        {
            // The tracer is disposed when the method leaves, so it spans the whole call, including
            // the deferred path that only schedules a retry.
            using (Tracer.GetTracer(Logger))
            {
                // Set only by Monitor.TryEnter below. The finally block reads it to decide whether
                // there is a lock to release, so it must start false.
                bool bMonitorLockTaken = false;

                try
                {
                    // Logs the requested flags before the lock attempt, so deferred calls and
                    // their later retries both appear in the log.
                    Logger.Debug($"AdjustDisplaySettings called with AdjustSizing={bAdjustSizing}, AdjustPositioning={bAdjustPositioning}, AdjustStyling={bAdjustStyling}.");

                    // A timeout of 0 makes this a non-blocking attempt: the call returns at once
                    // and the flag says whether the lock was taken. The ref overload sets the flag
                    // as part of acquiring, which keeps the flag and the real lock state in step.
                    // A re-entrant call on the same thread succeeds here instead of being
                    // deferred.
                    Monitor.TryEnter(AdjustDisplaySettingsLock, 0, ref bMonitorLockTaken);

                    // Only the holder of the lock applies settings. Any other caller goes to the
                    // else branch and schedules a retry rather than waiting, so a UI thread is
                    // never blocked here.
                    if (bMonitorLockTaken)
                    {
                        Logger.Debug($"Succeeded to enter section for adjusting display settings with AdjustSizing={bAdjustSizing}, AdjustPositioning={bAdjustPositioning}, AdjustStyling={bAdjustStyling}.");
                        
                        // Primary screen bounds are used only for this log line. Sizing and
                        // placement below use Screen.FromControl(form), which on a multi-monitor
                        // setup can be a different screen with different bounds.
                        System.Drawing.Rectangle screenbounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                        Logger.Debug($"Screen Details: [Screen.X: {screenbounds.X}], [Screen.Y: {screenbounds.Y}], [Screen.Width: {screenbounds.Width}], [Screen.Height: {screenbounds.Height}], [Screen.Left: {screenbounds.Left}], [Screen.Top: {screenbounds.Top}], [Screen.Right: {screenbounds.Right}], [Screen.Bottom: {screenbounds.Bottom}]");

                        // Snapshot of the bounds before any change, for comparison with the
                        // "AFTER" log written in the finally block.
                        System.Drawing.Rectangle windowbounds = form.Bounds;
                        Logger.Debug($"Window Details: [Window.X: {windowbounds.X}], [Window.Y: {windowbounds.Y}], [Window.Width: {windowbounds.Width}], [Window.Height: {windowbounds.Height}], [Window.Left: {windowbounds.Left}], [Window.Top: {windowbounds.Top}], [Window.Right: {windowbounds.Right}], [Window.Bottom: {windowbounds.Bottom}]");

                        // Callers may pass either a bare prefix or one that already ends with the
                        // window suffix. For example, "Main-DisplayOptions-Window" becomes "Main"
                        // here. Substring cuts at the first occurrence of the suffix.
                        if(configPrefix.EndsWith("-DisplayOptions-Window"))
                        {
                            configPrefix = configPrefix.Substring(0, configPrefix.IndexOf("-DisplayOptions-Window"));
                        }

                        // configPrefix, without the suffix, is used for the title text key.
                        // configId, with the suffix, is the base of every display option key
                        // below.
                        string configId = configPrefix;
                        configId = configPrefix + "-DisplayOptions-Window";

                        // Set Icon for the Form
                        if
                        (
                            bAdjustStyling
                            && Config.ConfigOptionExistAndIsNotNull(configId + "-Icon")
                            && Resources.ResourceManager.GetObject(Config.WindowsClientConfigOptions[configId + "-Icon"]) != null
                        )
                        {
                            // The resource name comes from configuration. Only an exact Icon or
                            // Bitmap type is applied; any other resource type leaves the form's
                            // icon as it was.
                            object iconElement = Resources.ResourceManager.GetObject(Config.WindowsClientConfigOptions[configId + "-Icon"]);

                            // GetType().Equals tests the exact runtime type, not assignability, so
                            // the two branches below are the only accepted cases.
                            if (iconElement.GetType().Equals(typeof(System.Drawing.Icon)))
                            {
                                form.Icon = (System.Drawing.Icon)iconElement;
                            }
                            else if
                            (
                                iconElement.GetType().Equals(typeof(System.Drawing.Bitmap))
                            )
                            {
                                // A Bitmap is turned into a native icon handle, and an Icon is
                                // wrapped around that handle, because Form.Icon accepts only an
                                // Icon.
                                var handle = ((System.Drawing.Bitmap)iconElement).GetHicon();
                                form.Icon = System.Drawing.Icon.FromHandle(handle);
                            }
                        }

                        // Set Title for the Form
                        form.Text = TextLibrary.GetText(configPrefix + "-Title", "");

                        // Set TopMost attribute for the Form
                        if (bAdjustStyling)
                        {
                            // Only the exact text "True", in any letter case, turns TopMost on.
                            // Every other value turns it off, so this setting is always
                            // overwritten when styling runs.
                            if (Config.WindowsClientConfigOptions[configId + "-DisplayTopMost"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            {
                                form.TopMost = true;
                            }
                            else
                            {
                                form.TopMost = false;
                            }
                        }

                        // Set AutoScaleMode attribute for the Form
                        if (bAdjustStyling)
                        {
                            // Three outcomes: option present and parsed, so that mode is used;
                            // option present but not parsed, so the current mode is kept; option
                            // absent, so scaling is switched off (None).
                            if (Config.ConfigOptionExistAndIsNotNull(configId + "-AutoScaleMode"))
                            {
                                // This overload of Enum.TryParse is case-sensitive. "Dpi" parses
                                // but "dpi" does not, and falls through to leave the mode
                                // unchanged.
                                if
                                (
                                    Enum.TryParse<System.Windows.Forms.AutoScaleMode>(Config.WindowsClientConfigOptions[configId + "-AutoScaleMode"], out System.Windows.Forms.AutoScaleMode xAutoScaleMode)
                                )
                                {
                                    form.AutoScaleMode = xAutoScaleMode;
                                }
                            }
                            else
                            {
                                // An absent option means no automatic scaling, so the sizes set
                                // below are applied as raw pixels.
                                form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
                            }
                        }

                        // Set BorderStyle attribute for the Form
                        if (bAdjustStyling)
                        {
                            // Compared case-insensitively against the seven FormBorderStyle names.
                            // Each branch looks the option up again.
                            if (Config.WindowsClientConfigOptions[configId + "-BorderStyle"].Equals("None", StringComparison.InvariantCultureIgnoreCase))
                            {
                                form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                            }
                            else if (Config.WindowsClientConfigOptions[configId + "-BorderStyle"].Equals("FixedSingle", StringComparison.InvariantCultureIgnoreCase))
                            {
                                form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
                            }
                            else if (Config.WindowsClientConfigOptions[configId + "-BorderStyle"].Equals("Fixed3D", StringComparison.InvariantCultureIgnoreCase))
                            {
                                form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
                            }
                            else if (Config.WindowsClientConfigOptions[configId + "-BorderStyle"].Equals("FixedDialog", StringComparison.InvariantCultureIgnoreCase))
                            {
                                form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
                            }
                            else if (Config.WindowsClientConfigOptions[configId + "-BorderStyle"].Equals("Sizable", StringComparison.InvariantCultureIgnoreCase))
                            {
                                form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
                            }
                            else if (Config.WindowsClientConfigOptions[configId + "-BorderStyle"].Equals("FixedToolWindow", StringComparison.InvariantCultureIgnoreCase))
                            {
                                form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
                            }
                            else if (Config.WindowsClientConfigOptions[configId + "-BorderStyle"].Equals("SizableToolWindow", StringComparison.InvariantCultureIgnoreCase))
                            {
                                form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
                            }
                            else
                            {
                                // Any unrecognised value, including a misspelt name, ends up as a
                                // borderless window instead of keeping the current style.
                                form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                            }
                        }

                        // Read DisplayCaptionBar option for the Form
                        if (bAdjustStyling)
                        {
                            Config.WindowsClientConfigOptions[configId + "-DisplayCaptionBar"].Equals("True", StringComparison.OrdinalIgnoreCase);
                        }

                        // Set DisplayMinimizeButton attribute for the Form
                        if (bAdjustStyling)
                        {
                            // As with TopMost, only "True" in any letter case enables the button.
                            // Any other value disables it.
                            if (Config.WindowsClientConfigOptions[configId + "-DisplayMinimizeButton"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            {
                                form.MinimizeBox = true;
                            }
                            else
                            {
                                form.MinimizeBox = false;
                            }
                        }

                        // Set DisplayMaximizeButton attribute for the Form
                        if (bAdjustStyling)
                        {
                            // Same rule as the minimize button: only "True" in any letter case
                            // shows the maximize button.
                            if (Config.WindowsClientConfigOptions[configId + "-DisplayMaximizeButton"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            {
                                form.MaximizeBox = true;
                            }
                            else
                            {
                                form.MaximizeBox = false;
                            }
                        }

                        // Set DisplayControlBox attribute for the Form
                        if (bAdjustStyling)
                        {
                            // ControlBox controls the whole caption button group, so false here
                            // hides the minimize and maximize buttons set above, whatever their
                            // own flags say.
                            if (Config.WindowsClientConfigOptions[configId + "-DisplayControlBox"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            {
                                form.ControlBox = true;
                            }
                            else
                            {
                                form.ControlBox = false;
                            }
                        }

                        // Set DisplayInTaskbar attribute for the Form
                        if (bAdjustStyling)
                        {
                            // Only "True" in any letter case keeps the window in the taskbar. Any
                            // other value removes it.
                            if (Config.WindowsClientConfigOptions[configId + "-ShowInTaskbar"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            {
                                form.ShowInTaskbar = true;
                            }
                            else
                            {
                                form.ShowInTaskbar = false;
                            }
                        }

                        // Set BackColor attribute for the Form
                        if(bAdjustStyling && Config.ConfigOptionExistAndIsNotNull(configId + "-BackColor"))
                        {
                            // "Custom" means the colour is built from four separate A, R, G and B
                            // options. Any other value is treated as a colour name.
                            if(Config.WindowsClientConfigOptions[configId + "-BackColor"].Equals("Custom", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // All twelve checks must pass, otherwise the background stays as
                                // it was. For example, A=255, R=0, G=128, B=255 passes, but R=300
                                // fails the range check and "-5" fails the digits-only check. The
                                // && operators short-circuit, so the out variables are read only
                                // after their TryParse has succeeded.
                                if
                                (
                                    Config.ConfigOptionExistAndIsNotNull(configId + "-BackColorA")
                                    && Config.ConfigOptionExistAndIsNotNull(configId + "-BackColorR")
                                    && Config.ConfigOptionExistAndIsNotNull(configId + "-BackColorG")
                                    && Config.ConfigOptionExistAndIsNotNull(configId + "-BackColorB")
                                    && TeltaNia.Common.Util.StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[configId + "-BackColorA"])
                                    && TeltaNia.Common.Util.StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[configId + "-BackColorR"])
                                    && TeltaNia.Common.Util.StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[configId + "-BackColorG"])
                                    && TeltaNia.Common.Util.StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[configId + "-BackColorB"])
                                    && int.TryParse(Config.WindowsClientConfigOptions[configId + "-BackColorA"], out int xBackColorA)
                                    && int.TryParse(Config.WindowsClientConfigOptions[configId + "-BackColorR"], out int xBackColorR)
                                    && int.TryParse(Config.WindowsClientConfigOptions[configId + "-BackColorG"], out int xBackColorG)
                                    && int.TryParse(Config.WindowsClientConfigOptions[configId + "-BackColorB"], out int xBackColorB)
                                    && xBackColorA >= 0 && xBackColorA <= 255
                                    && xBackColorR >= 0 && xBackColorR <= 255
                                    && xBackColorG >= 0 && xBackColorG <= 255
                                    && xBackColorB >= 0 && xBackColorB <= 255
                                )
                                {
                                    // Every component was checked to lie within 0..255 before this
                                    // point, so FromArgb receives only in-range values.
                                    form.BackColor = System.Drawing.Color.FromArgb(xBackColorA, xBackColorR, xBackColorG, xBackColorB);
                                }
                            }
                            else
                            {
                                // The name is checked against KnownColor, ignoring case, before
                                // use. Names that do not parse leave the colour unchanged.
                                if
                                (
                                    Enum.TryParse<System.Drawing.KnownColor>(Config.WindowsClientConfigOptions[configId + "-BackColor"], true, out System.Drawing.KnownColor xBackColor)
                                )
                                {
                                    // The raw configured string is passed to FromName. The parsed
                                    // enum value is used only as the gate for this assignment.
                                    form.BackColor = System.Drawing.Color.FromName(Config.WindowsClientConfigOptions[configId + "-BackColor"]);
                                }
                            }
                        }

                        // Set ForeColor attribute for the Form
                        if (bAdjustStyling && Config.ConfigOptionExistAndIsNotNull(configId + "-ForeColor"))
                        {
                            // Same "Custom" or colour-name split as the background colour, applied
                            // to the foreground colour.
                            if (Config.WindowsClientConfigOptions[configId + "-ForeColor"].Equals("Custom", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // All four components must be present, digits only, parse as int
                                // and lie within 0..255. If any check fails, ForeColor is not
                                // changed.
                                if
                                (
                                    Config.ConfigOptionExistAndIsNotNull(configId + "-ForeColorA")
                                    && Config.ConfigOptionExistAndIsNotNull(configId + "-ForeColorR")
                                    && Config.ConfigOptionExistAndIsNotNull(configId + "-ForeColorG")
                                    && Config.ConfigOptionExistAndIsNotNull(configId + "-ForeColorB")
                                    && TeltaNia.Common.Util.StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[configId + "-ForeColorA"])
                                    && TeltaNia.Common.Util.StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[configId + "-ForeColorR"])
                                    && TeltaNia.Common.Util.StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[configId + "-ForeColorG"])
                                    && TeltaNia.Common.Util.StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[configId + "-ForeColorB"])
                                    && int.TryParse(Config.WindowsClientConfigOptions[configId + "-ForeColorA"], out int xForeColorA)
                                    && int.TryParse(Config.WindowsClientConfigOptions[configId + "-ForeColorR"], out int xForeColorR)
                                    && int.TryParse(Config.WindowsClientConfigOptions[configId + "-ForeColorG"], out int xForeColorG)
                                    && int.TryParse(Config.WindowsClientConfigOptions[configId + "-ForeColorB"], out int xForeColorB)
                                    && xForeColorA >= 0 && xForeColorA <= 255
                                    && xForeColorR >= 0 && xForeColorR <= 255
                                    && xForeColorG >= 0 && xForeColorG <= 255
                                    && xForeColorB >= 0 && xForeColorB <= 255
                                )
                                {
                                    // Reached only when all four components have passed their
                                    // checks.
                                    form.ForeColor = System.Drawing.Color.FromArgb(xForeColorA, xForeColorR, xForeColorG, xForeColorB);
                                }
                            }
                            else
                            {
                                if
                                (
                                    Enum.TryParse<System.Drawing.KnownColor>(Config.WindowsClientConfigOptions[configId + "-ForeColor"], true, out System.Drawing.KnownColor xForeColor)
                                )
                                {
                                    // Same gate as the background: a name that parses as
                                    // KnownColor, ignoring case, is handed to FromName as written.
                                    form.ForeColor = System.Drawing.Color.FromName(Config.WindowsClientConfigOptions[configId + "-ForeColor"]);
                                }
                            }
                        }

                        // Padding is a struct, so form.Margin returns a copy. Each side is changed
                        // on a local copy, and the copy is written back. Assigning
                        // form.Margin.Left directly would not compile. Each side is optional: an
                        // absent or unparsable value keeps that side as it was. These margins feed
                        // the placement formulas later on.
                        if (bAdjustSizing)
                        {
                            // Set MarginLeft, MarginRight, MarginTop and MarginBottom attribute for the Form
                            if (Config.ConfigOptionExistAndIsNotNull(configId + "-MarginLeft") && int.TryParse(Config.WindowsClientConfigOptions[configId + "-MarginLeft"], out int xMarginLeft)) { System.Windows.Forms.Padding xUpdatedMargin = form.Margin; xUpdatedMargin.Left = xMarginLeft; form.Margin = xUpdatedMargin; }
                            if (Config.ConfigOptionExistAndIsNotNull(configId + "-MarginRight") && int.TryParse(Config.WindowsClientConfigOptions[configId + "-MarginRight"], out int xMarginRight)) { System.Windows.Forms.Padding xUpdatedMargin = form.Margin; xUpdatedMargin.Right = xMarginRight; form.Margin = xUpdatedMargin; }
                            if (Config.ConfigOptionExistAndIsNotNull(configId + "-MarginTop") && int.TryParse(Config.WindowsClientConfigOptions[configId + "-MarginTop"], out int xMarginTop)) { System.Windows.Forms.Padding xUpdatedMargin = form.Margin; xUpdatedMargin.Top = xMarginTop; form.Margin = xUpdatedMargin; }
                            if (Config.ConfigOptionExistAndIsNotNull(configId + "-MarginBottom") && int.TryParse(Config.WindowsClientConfigOptions[configId + "-MarginBottom"], out int xMarginBottom)) { System.Windows.Forms.Padding xUpdatedMargin = form.Margin; xUpdatedMargin.Bottom = xMarginBottom; form.Margin = xUpdatedMargin; }
                        }

                        // Same copy, modify and write-back pattern as the margins, for the form's
                        // inner padding. Sides not configured, or not parsable, keep their current
                        // values.
                        if (bAdjustSizing)
                        {
                            // Set PaddingLeft, PaddingRight, PaddingTop and PaddingBottom attribute for the Form
                            if (Config.ConfigOptionExistAndIsNotNull(configId + "-PaddingLeft") && int.TryParse(Config.WindowsClientConfigOptions[configId + "-PaddingLeft"], out int xPaddingLeft)) { System.Windows.Forms.Padding xUpdatedPadding = form.Padding; xUpdatedPadding.Left = xPaddingLeft; form.Padding = xUpdatedPadding; }
                            if (Config.ConfigOptionExistAndIsNotNull(configId + "-PaddingRight") && int.TryParse(Config.WindowsClientConfigOptions[configId + "-PaddingRight"], out int xPaddingRight)) { System.Windows.Forms.Padding xUpdatedPadding = form.Padding; xUpdatedPadding.Right = xPaddingRight; form.Padding = xUpdatedPadding; }
                            if (Config.ConfigOptionExistAndIsNotNull(configId + "-PaddingTop") && int.TryParse(Config.WindowsClientConfigOptions[configId + "-PaddingTop"], out int xPaddingTop)) { System.Windows.Forms.Padding xUpdatedPadding = form.Padding; xUpdatedPadding.Top = xPaddingTop; form.Padding = xUpdatedPadding; }
                            if (Config.ConfigOptionExistAndIsNotNull(configId + "-PaddingBottom") && int.TryParse(Config.WindowsClientConfigOptions[configId + "-PaddingBottom"], out int xPaddingBottom)) { System.Windows.Forms.Padding xUpdatedPadding = form.Padding; xUpdatedPadding.Bottom = xPaddingBottom; form.Padding = xUpdatedPadding; }
                        }

                        // "None" leaves the width untouched. Any other method recalculates it, and
                        // int.Parse is used without a fallback, so a bad number throws, which
                        // skips the rest of the method through the outer catch.
                        if (bAdjustSizing && !Config.WindowsClientConfigOptions[configId + "-SizingWidthMethod"].Equals("None", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Dynamic sets the width to a percentage of the width of the screen
                            // the form is on.
                            if (Config.WindowsClientConfigOptions[configId + "-SizingWidthMethod"].Equals("Dynamic", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // int.Parse throws on non-numeric or empty text. The outer catch
                                // then logs an error, and no later step, including height and
                                // placement, is applied.
                                int widthDynamicPercent = int.Parse(Config.WindowsClientConfigOptions[configId + "-SizingWidthMethodDynamicValue"]);
                                System.Drawing.Rectangle screenBounds = System.Windows.Forms.Screen.FromControl(form).Bounds;
                                // The multiplication comes before the division, so integer
                                // truncation happens only once. For example, 1920 * 50 / 100 =
                                // 960, and 1366 * 33 / 100 = 450 (450.78 truncated).
                                form.Width = screenBounds.Width * widthDynamicPercent / 100;
                            }
                            else if (Config.WindowsClientConfigOptions[configId + "-SizingWidthMethod"].Equals("Fixed", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // Fixed is an absolute pixel width taken straight from
                                // configuration.
                                form.Width = int.Parse(Config.WindowsClientConfigOptions[configId + "-SizingWidthMethodFixedValue"]);
                            }
                            else
                            {
                                // Every method other than None, Dynamic and Fixed is treated as
                                // Combined: a screen percentage bounded by a minimum and a
                                // maximum. All three values must parse.
                                int widthCombinedPercent = int.Parse(Config.WindowsClientConfigOptions[configId + "-SizingWidthMethodCombinedValue"]);
                                int widthCombinedMinimumValue = int.Parse(Config.WindowsClientConfigOptions[configId + "-SizingWidthMethodCombinedMinimumValue"]);
                                int widthCombinedMaximumValue = int.Parse(Config.WindowsClientConfigOptions[configId + "-SizingWidthMethodCombinedMaximumValue"]);

                                System.Drawing.Rectangle screenBounds = System.Windows.Forms.Screen.FromControl(form).Bounds;
                                // For example, on a 1920-pixel screen at 30 percent this gives
                                // 576. With a minimum of 800 the next check raises it to 800, and
                                // with a maximum of 1600 it would be left alone.
                                int widthCombined = screenBounds.Width * widthCombinedPercent / 100;

                                // The minimum is tested first. If the configured minimum is larger
                                // than the maximum, a value below the minimum gets the minimum.
                                if (widthCombined < widthCombinedMinimumValue)
                                {
                                    widthCombined = widthCombinedMinimumValue;
                                }
                                else if (widthCombined > widthCombinedMaximumValue)
                                {
                                    widthCombined = widthCombinedMaximumValue;
                                }

                                // Assigned before placement runs, so the centring and edge
                                // formulas below use this width.
                                form.Width = widthCombined;
                            }
                        }

                        // Height follows the same None, Dynamic, Fixed and Combined rules as
                        // width, using the screen's height.
                        if (bAdjustSizing && !Config.WindowsClientConfigOptions[configId + "-SizingHeightMethod"].Equals("None", StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (Config.WindowsClientConfigOptions[configId + "-SizingHeightMethod"].Equals("Dynamic", StringComparison.InvariantCultureIgnoreCase))
                            {
                                int heightDynamicPercent = int.Parse(Config.WindowsClientConfigOptions[configId + "-SizingHeightMethodDynamicValue"]);
                                System.Drawing.Rectangle screenBounds = System.Windows.Forms.Screen.FromControl(form).Bounds;
                                // For example, a 1080-pixel screen at 80 percent gives 1080 * 80 /
                                // 100 = 864.
                                form.Height = screenBounds.Height * heightDynamicPercent / 100;
                            }
                            else if (Config.WindowsClientConfigOptions[configId + "-SizingHeightMethod"].Equals("Fixed", StringComparison.InvariantCultureIgnoreCase))
                            {
                                form.Height = int.Parse(Config.WindowsClientConfigOptions[configId + "-SizingHeightMethodFixedValue"]);
                            }
                            else
                            {
                                // As with width, all three Combined values are parsed without a
                                // fallback, so a bad entry aborts the rest of the method.
                                int heightCombinedPercent = int.Parse(Config.WindowsClientConfigOptions[configId + "-SizingHeightMethodCombinedValue"]);
                                int heightCombinedMinimumValue = int.Parse(Config.WindowsClientConfigOptions[configId + "-SizingHeightMethodCombinedMinimumValue"]);
                                int heightCombinedMaximumValue = int.Parse(Config.WindowsClientConfigOptions[configId + "-SizingHeightMethodCombinedMaximumValue"]);

                                System.Drawing.Rectangle screenBounds = System.Windows.Forms.Screen.FromControl(form).Bounds;
                                // For example, 1080 * 50 / 100 = 540. With minimum 600 and maximum
                                // 900, the check below raises it to 600.
                                int heightCombined = screenBounds.Height * heightCombinedPercent / 100;

                                if(heightCombined < heightCombinedMinimumValue)
                                {
                                    heightCombined = heightCombinedMinimumValue;
                                }
                                else if(heightCombined > heightCombinedMaximumValue)
                                {
                                    heightCombined = heightCombinedMaximumValue;
                                }

                                // Set before placement so that the vertical formulas use the final
                                // height.
                                form.Height = heightCombined;
                            }
                        }

                        // Set Anchor attribute for the Form:
                        if(bAdjustStyling && Config.ConfigOptionExistAndIsNotNull(configId + "-Anchor"))
                        {
                            // Starts from None so that the configured list replaces the current
                            // anchor instead of adding to it.
                            AnchorStyles xAnchor = AnchorStyles.None;
                            // The option is a "|"-separated list of AnchorStyles names, for
                            // example "Top|Left". An empty option gives one empty token, which
                            // does not parse, so the result stays None.
                            string[] cAnchorStyles = Config.WindowsClientConfigOptions[configId + "-Anchor"].Split('|');
                            foreach (string cAnchorStyle in cAnchorStyles)
                            {
                                // Each token is parsed ignoring case. Tokens that do not parse are
                                // skipped without error. Flags already present are not added
                                // again.
                                if(
                                    Enum.TryParse<AnchorStyles>(cAnchorStyle, true, out AnchorStyles xAnchorStyle)
                                    && !xAnchor.HasFlag(xAnchorStyle)
                                )
                                {
                                    xAnchor |= xAnchorStyle;
                                }
                            }

                            // For "Top|Left" this is Top | Left. The placement code below reads
                            // these flags as alignment rules.
                            form.Anchor = xAnchor;
                        }

                        {
                            // Set Dock attribute for the Form:
                            if (bAdjustStyling && Config.ConfigOptionExistAndIsNotNull(configId + "-Dock") && Enum.TryParse<DockStyle>(Config.WindowsClientConfigOptions[configId + "-Dock"], true, out DockStyle xDock))
                            {
                                // Dock is applied only when the option parses, ignoring case. An
                                // unparsable value keeps the current Dock.
                                form.Dock = xDock;
                            }


                            // Set LocationX attribute for the Form:
                            if (bAdjustPositioning)
                            {
                                // The X rule is picked from the form's anchor as it is now, after
                                // any change above. Left and Right together centre the form
                                // between the margins; Left alone aligns it to the left edge;
                                // Right alone aligns it to the right edge; neither also centres
                                // it. When styling is skipped, the anchor the form already had
                                // decides the rule.
                                if(form.Anchor.HasFlag(AnchorStyles.Left) && form.Anchor.HasFlag(AnchorStyles.Right))
                                {
                                    try
                                    {
                                        // Bounds of the screen that holds most of the form, not
                                        // the primary screen, so centring happens on the monitor
                                        // the window is on.
                                        System.Drawing.Rectangle screenBounds = System.Windows.Forms.Screen.FromControl(form).Bounds;

                                        // The offset defaults to 0. It comes from configuration
                                        // only when the config check for a value of type Int16
                                        // passes, so an invalid entry simply means no offset.
                                        int locationX = 0;
                                        if (Config.ConfigOptionExistAndIsValidType(configId + "-LocationX", TypeCode.Int16))
                                        {
                                            locationX = int.Parse(Config.WindowsClientConfigOptions[configId + "-LocationX"]);
                                        }

                                        // The centre is measured from the screen's left edge,
                                        // screenBounds.X. For example, screen at 0, 1920 wide,
                                        // margins 10/10, width 800: 10 + (1920 − 10 − 800 − 10) / 2
                                        // = 560, plus the offset. Odd remainders are truncated.
                                        int newX = screenBounds.X + form.Margin.Left + (screenBounds.Width - form.Margin.Left - form.Width - form.Margin.Right) / 2 + locationX;

                                        form.Location = new System.Drawing.Point(newX, form.Location.Y);
                                    }
                                    catch (Exception exc)
                                    {
                                        // A failure here only leaves X unchanged. Y placement
                                        // below is still attempted.
                                        Logger.Warn(($"An Exception occurred when trying to set Form LocationX!"), exc);
                                    }
                                }
                                else if(form.Anchor.HasFlag(AnchorStyles.Left) && !form.Anchor.HasFlag(AnchorStyles.Right))
                                {
                                    try
                                    {
                                        // Left alignment needs no screen width, so only the offset
                                        // is read before the formula.
                                        int locationX = 0;
                                        if (Config.ConfigOptionExistAndIsValidType(configId + "-LocationX", TypeCode.Int16))
                                        {
                                            locationX = int.Parse(Config.WindowsClientConfigOptions[configId + "-LocationX"]);
                                        }

                                        // Left-aligned: the screen's left edge plus the left
                                        // margin plus the offset. For example, 0 + 10 + 0 = 10.
                                        int newX = System.Windows.Forms.Screen.FromControl(form).Bounds.X + form.Margin.Left + locationX;

                                        // Y is taken from the current location, so only the
                                        // horizontal coordinate changes.
                                        form.Location = new System.Drawing.Point(newX, form.Location.Y);
                                    }
                                    catch (Exception exc)
                                    {
                                        Logger.Warn(($"An Exception occurred when trying to set Form LocationX!"), exc);
                                    }
                                }
                                else if(!form.Anchor.HasFlag(AnchorStyles.Left) && form.Anchor.HasFlag(AnchorStyles.Right))
                                {
                                    try
                                    {
                                        // Right alignment needs the full width of the screen the
                                        // form is on.
                                        System.Drawing.Rectangle screenBounds = System.Windows.Forms.Screen.FromControl(form).Bounds;

                                        int locationX = 0;
                                        if (Config.ConfigOptionExistAndIsValidType(configId + "-LocationX", TypeCode.Int16))
                                        {
                                            locationX = int.Parse(Config.WindowsClientConfigOptions[configId + "-LocationX"]);
                                        }

                                        // The right edge minus the right margin minus the form
                                        // width, plus the offset. For example, 0 + (1920 − 10 −
                                        // 800) + 0 = 1110, so the form ends 10 pixels short of the
                                        // right edge. A negative offset moves it further left.
                                        int newX = screenBounds.X + (screenBounds.Width - form.Margin.Right - form.Width) + locationX;

                                        form.Location = new System.Drawing.Point(newX, form.Location.Y);
                                    }
                                    catch (Exception exc)
                                    {
                                        Logger.Warn(($"An Exception occurred when trying to set Form LocationX!"), exc);
                                    }
                                }
                                else if(!form.Anchor.HasFlag(AnchorStyles.Left) && !form.Anchor.HasFlag(AnchorStyles.Right))
                                {
                                    try
                                    {
                                        // With neither horizontal flag set, the form is centred,
                                        // using the same formula as the Left-and-Right case.
                                        System.Drawing.Rectangle screenBounds = System.Windows.Forms.Screen.FromControl(form).Bounds;

                                        int locationX = 0;
                                        if (Config.ConfigOptionExistAndIsValidType(configId + "-LocationX", TypeCode.Int16))
                                        {
                                            locationX = int.Parse(Config.WindowsClientConfigOptions[configId + "-LocationX"]);
                                        }

                                        // Same centring as the Left-and-Right case. For example, 0
                                        // + 10 + (1920 − 10 − 800 − 10) / 2 = 560, plus any
                                        // offset.
                                        int newX = screenBounds.X + form.Margin.Left + (screenBounds.Width - form.Margin.Left - form.Width - form.Margin.Right) / 2 + locationX;

                                        form.Location = new System.Drawing.Point(newX, form.Location.Y);
                                    }
                                    catch (Exception exc)
                                    {
                                        Logger.Warn(($"An Exception occurred when trying to set Form LocationX!"), exc);
                                    }
                                }
                            }


                            // Set LocationY attribute for the Form:
                            if (bAdjustPositioning)
                            {
                                // The vertical rules mirror the horizontal ones: Top and Bottom
                                // together, or neither, centre the form; Top alone aligns it to
                                // the top; Bottom alone aligns it to the bottom. X was set just
                                // before, so the two coordinates are set independently.
                                if (form.Anchor.HasFlag(AnchorStyles.Top) && form.Anchor.HasFlag(AnchorStyles.Bottom))
                                {
                                    try
                                    {
                                        // The form may have moved to another screen through the X
                                        // step, so the screen is resolved again here.
                                        System.Drawing.Rectangle screenBounds = System.Windows.Forms.Screen.FromControl(form).Bounds;

                                        int locationY = 0;
                                        if (Config.ConfigOptionExistAndIsValidType(configId + "-LocationY", TypeCode.Int16))
                                        {
                                            locationY = int.Parse(Config.WindowsClientConfigOptions[configId + "-LocationY"]);
                                        }

                                        // For example, screen at 0, 1080 high, margins 10/10,
                                        // height 600: 0 + 10 + (1080 − 10 − 600 − 10) / 2 = 240,
                                        // plus the offset. Odd remainders are truncated.
                                        int newY = screenBounds.Y + form.Margin.Top + (screenBounds.Height - form.Margin.Top - form.Height - form.Margin.Bottom) / 2 + locationY;

                                        form.Location = new System.Drawing.Point(form.Location.X, newY);
                                    }
                                    catch (Exception exc)
                                    {
                                        Logger.Warn(($"An Exception occurred when trying to set Form LocationY!"), exc);
                                    }
                                }
                                else if (form.Anchor.HasFlag(AnchorStyles.Top) && !form.Anchor.HasFlag(AnchorStyles.Bottom))
                                {
                                    try
                                    {
                                        // The offset follows the same Int16 validity check as X,
                                        // and falls back to 0.
                                        int locationY = 0;
                                        if (Config.ConfigOptionExistAndIsValidType(configId + "-LocationY", TypeCode.Int16))
                                        {
                                            locationY = int.Parse(Config.WindowsClientConfigOptions[configId + "-LocationY"]);
                                        }

                                        // Top-aligned: the screen's top edge plus the top margin
                                        // plus the offset.
                                        int newY = System.Windows.Forms.Screen.FromControl(form).Bounds.Y + form.Margin.Top + locationY;

                                        form.Location = new System.Drawing.Point(form.Location.X, newY);
                                    }
                                    catch (Exception exc)
                                    {
                                        Logger.Warn(($"An Exception occurred when trying to set Form LocationY!"), exc);
                                    }
                                }
                                else if (!form.Anchor.HasFlag(AnchorStyles.Top) && form.Anchor.HasFlag(AnchorStyles.Bottom))
                                {
                                    try
                                    {
                                        // Bottom alignment needs the full screen height.
                                        System.Drawing.Rectangle screenBounds = System.Windows.Forms.Screen.FromControl(form).Bounds;

                                        int locationY = 0;
                                        if (Config.ConfigOptionExistAndIsValidType(configId + "-LocationY", TypeCode.Int16))
                                        {
                                            locationY = int.Parse(Config.WindowsClientConfigOptions[configId + "-LocationY"]);
                                        }

                                        // The bottom edge minus the bottom margin minus the
                                        // height. For example, 0 + (1080 − 10 − 600) = 470, so the
                                        // form ends 10 pixels above the bottom of the screen.
                                        int newY = screenBounds.Y + (screenBounds.Height - form.Margin.Bottom - form.Height) + locationY;

                                        form.Location = new System.Drawing.Point(form.Location.X, newY);
                                    }
                                    catch (Exception exc)
                                    {
                                        Logger.Warn(($"An Exception occurred when trying to set Form LocationY!"), exc);
                                    }
                                }
                                else if (!form.Anchor.HasFlag(AnchorStyles.Top) && !form.Anchor.HasFlag(AnchorStyles.Bottom))
                                {
                                    try
                                    {
                                        // With neither vertical flag set, the form is centred
                                        // vertically, the same as Top-and-Bottom.
                                        System.Drawing.Rectangle screenBounds = System.Windows.Forms.Screen.FromControl(form).Bounds;

                                        int locationY = 0;
                                        if (Config.ConfigOptionExistAndIsValidType(configId + "-LocationY", TypeCode.Int16))
                                        {
                                            locationY = int.Parse(Config.WindowsClientConfigOptions[configId + "-LocationY"]);
                                        }

                                        // Same vertical centring formula. For example, 240 on a
                                        // 1080-pixel screen for a 600-pixel form with 10-pixel
                                        // margins.
                                        int newY = screenBounds.Y + form.Margin.Top + (screenBounds.Height - form.Margin.Top - form.Height - form.Margin.Bottom) / 2 + locationY;

                                        form.Location = new System.Drawing.Point(form.Location.X, newY);
                                    }
                                    catch (Exception exc)
                                    {
                                        Logger.Warn(($"An Exception occurred when trying to set Form LocationY!"), exc);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Reached when another thread holds the lock. Nothing is applied now; the
                        // full call, with the same arguments, is repeated later.
                        Logger.Debug($"Failed to enter section for adjusting display settings. -> Retry in 50 ms...");

                        // The timer variable must be declared and assigned null before the timer
                        // is built. The callback captures it to dispose the timer, and C# rejects
                        // a lambda that reads a local not yet definitely assigned.
                        var oTimerForRetry = (System.Threading.Timer)null;
                        // A due time of 50 ms and a period of -1 (infinite) make this a one-shot
                        // timer. Its callback runs on a thread-pool thread, not the form's thread.
                        oTimerForRetry = new System.Threading.Timer((object state) =>
                        {
                            // Form properties must be set on the thread that owns the form's
                            // handle. When the callback runs elsewhere, the retry is posted to
                            // that thread.
                            if (form.InvokeRequired)
                            {
                                // BeginInvoke queues the retry without waiting, so the timer
                                // callback ends at once. If the lock is still held when the retry
                                // runs, that call defers itself again, so retries continue every
                                // 50 ms until the lock is free.
                                form.BeginInvoke((Action)(() => AdjustDisplaySettings(configPrefix, form, bAdjustSizing, bAdjustPositioning, bAdjustStyling)));
                            }
                            else
                            {
                                AdjustDisplaySettings(configPrefix, form, bAdjustSizing, bAdjustPositioning, bAdjustStyling);
                            }
                            // Disposed after the retry has been queued or run. Since the timer
                            // fires once, this only frees its resources.
                            oTimerForRetry.Dispose();
                        }, null, 50, -1);
                    }
                }
                catch( Exception exc )
                {
                    // Any exception in the locked section ends up here, for example an int.Parse
                    // of a bad sizing value. It is logged as an error, settings applied before the
                    // failure stay in place, and later steps are skipped. Placement errors are
                    // caught earlier and only logged as warnings.
                    Logger.Error(($"An Exception occurred!"), exc);
                }
                finally
                {
                    // Runs on every path, including the deferred one, where the bounds are
                    // unchanged because nothing was applied.
                    System.Drawing.Rectangle windowbounds = form.Bounds;
                    Logger.Debug($"Window Details (AFTER): [Window.X: {windowbounds.X}], [Window.Y: {windowbounds.Y}], [Window.Width: {windowbounds.Width}], [Window.Height: {windowbounds.Height}], [Window.Left: {windowbounds.Left}], [Window.Top: {windowbounds.Top}], [Window.Right: {windowbounds.Right}], [Window.Bottom: {windowbounds.Bottom}]");

                    // The lock is released only when this call took it. Calling Monitor.Exit
                    // without owning the lock throws SynchronizationLockException and would hide
                    // the original result.
                    if (bMonitorLockTaken)
                    {
                        Monitor.Exit(AdjustDisplaySettingsLock);
                    }
                }
            }
        }

        // Must not use Tracer ... EVER :)
        internal static void AdjustPosition
            (
                string configPrefix,
                System.Windows.Forms.Form form
            )
        {
            // Re-applies only the X and Y placement rules of AdjustDisplaySettings, using the
            // form's current anchor, size and margins and the LocationX and LocationY offsets. It
            // takes no lock and does no tracing, so it can run while another thread holds the
            // adjustment lock. The prefix is normalised outside any try block: a null configPrefix
            // throws to the caller, whereas placement failures are only logged. Each axis has its
            // own try/catch, so a failure on X still lets Y be set.
            if (configPrefix.EndsWith("-DisplayOptions-Window"))
            {
                configPrefix = configPrefix.Substring(0, configPrefix.IndexOf("-DisplayOptions-Window"));
            }

            // configId ends with "-DisplayOptions-Window", matching the keys read by
            // AdjustDisplaySettings, so both methods use the same LocationX and LocationY options.
            string configId = configPrefix;
            configId = configPrefix + "-DisplayOptions-Window";

            // Set LocationX attribute for the Form:
            if (form.Anchor.HasFlag(AnchorStyles.Left) && form.Anchor.HasFlag(AnchorStyles.Right))
            {
                // Same rule order as in AdjustDisplaySettings: Left and Right together centre,
                // Left alone aligns to the left, Right alone aligns to the right, and neither
                // centres.
                try
                {
                    // Resolved from the form each time, so a form dragged to another monitor is
                    // placed relative to that monitor.
                    System.Drawing.Rectangle screenBounds = System.Windows.Forms.Screen.FromControl(form).Bounds;

                    int locationX = 0;
                    if (Config.ConfigOptionExistAndIsValidType(configId + "-LocationX", TypeCode.Int16))
                    {
                        locationX = int.Parse(Config.WindowsClientConfigOptions[configId + "-LocationX"]);
                    }

                    // Centred between the margins, from the screen's left edge. For example, on a
                    // screen at 0: (1920 − 10 − 800 − 10) / 2 + 10 = 560.
                    int newX = screenBounds.X + form.Margin.Left + (screenBounds.Width - form.Margin.Left - form.Width - form.Margin.Right) / 2 + locationX;

                    form.Location = new System.Drawing.Point(newX, form.Location.Y);
                }
                catch (Exception exc)
                {
                    Logger.Warn(($"An Exception occurred when trying to set Form LocationX!"), exc);
                }
            }
            else if (form.Anchor.HasFlag(AnchorStyles.Left) && !form.Anchor.HasFlag(AnchorStyles.Right))
            {
                try
                {
                    int locationX = 0;
                    if (Config.ConfigOptionExistAndIsValidType(configId + "-LocationX", TypeCode.Int16))
                    {
                        locationX = int.Parse(Config.WindowsClientConfigOptions[configId + "-LocationX"]);
                    }

                    // Left-aligned at the left margin plus the offset, from the screen's left edge.
                    int newX = System.Windows.Forms.Screen.FromControl(form).Bounds.X + form.Margin.Left + locationX;

                    form.Location = new System.Drawing.Point(newX, form.Location.Y);
                }
                catch (Exception exc)
                {
                    Logger.Warn(($"An Exception occurred when trying to set Form LocationX!"), exc);
                }
            }
            else if (!form.Anchor.HasFlag(AnchorStyles.Left) && form.Anchor.HasFlag(AnchorStyles.Right))
            {
                try
                {
                    System.Drawing.Rectangle screenBounds = System.Windows.Forms.Screen.FromControl(form).Bounds;

                    int locationX = 0;
                    if (Config.ConfigOptionExistAndIsValidType(configId + "-LocationX", TypeCode.Int16))
                    {
                        locationX = int.Parse(Config.WindowsClientConfigOptions[configId + "-LocationX"]);
                    }

                    // For example, on a 1920-pixel screen at 0 with a right margin of 10 and a
                    // width of 800, this gives 1110 before the offset.
                    int newX = screenBounds.X + (screenBounds.Width - form.Margin.Right - form.Width) + locationX;

                    form.Location = new System.Drawing.Point(newX, form.Location.Y);
                }
                catch (Exception exc)
                {
                    Logger.Warn(($"An Exception occurred when trying to set Form LocationX!"), exc);
                }
            }
            else if (!form.Anchor.HasFlag(AnchorStyles.Left) && !form.Anchor.HasFlag(AnchorStyles.Right))
            {
                try
                {
                    System.Drawing.Rectangle screenBounds = System.Windows.Forms.Screen.FromControl(form).Bounds;

                    int locationX = 0;
                    if (Config.ConfigOptionExistAndIsValidType(configId + "-LocationX", TypeCode.Int16))
                    {
                        locationX = int.Parse(Config.WindowsClientConfigOptions[configId + "-LocationX"]);
                    }

                    // Centring when neither side flag is set, the same as the Left-and-Right case:
                    // 560 for the 1920, 10/10 and 800 example.
                    int newX = screenBounds.X + form.Margin.Left + (screenBounds.Width - form.Margin.Left - form.Width - form.Margin.Right) / 2 + locationX;

                    form.Location = new System.Drawing.Point(newX, form.Location.Y);
                }
                catch (Exception exc)
                {
                    Logger.Warn(($"An Exception occurred when trying to set Form LocationX!"), exc);
                }
            }


            // Set LocationY attribute for the Form:
            if (form.Anchor.HasFlag(AnchorStyles.Top) && form.Anchor.HasFlag(AnchorStyles.Bottom))
            {
                try
                {
                    System.Drawing.Rectangle screenBounds = System.Windows.Forms.Screen.FromControl(form).Bounds;

                    int locationY = 0;
                    if (Config.ConfigOptionExistAndIsValidType(configId + "-LocationY", TypeCode.Int16))
                    {
                        locationY = int.Parse(Config.WindowsClientConfigOptions[configId + "-LocationY"]);
                    }

                    // Vertical centring between the top and bottom margins. For example, 0 + 10 +
                    // (1080 − 10 − 600 − 10) / 2 = 240, plus the LocationY offset.
                    int newY = screenBounds.Y + form.Margin.Top + (screenBounds.Height - form.Margin.Top - form.Height - form.Margin.Bottom) / 2 + locationY;

                    form.Location = new System.Drawing.Point(form.Location.X, newY);
                }
                catch (Exception exc)
                {
                    Logger.Warn(($"An Exception occurred when trying to set Form LocationY!"), exc);
                }
            }
            else if (form.Anchor.HasFlag(AnchorStyles.Top) && !form.Anchor.HasFlag(AnchorStyles.Bottom))
            {
                try
                {
                    int locationY = 0;
                    if (Config.ConfigOptionExistAndIsValidType(configId + "-LocationY", TypeCode.Int16))
                    {
                        locationY = int.Parse(Config.WindowsClientConfigOptions[configId + "-LocationY"]);
                    }

                    // Top-aligned at the top margin plus the offset, from the screen's top edge.
                    int newY = System.Windows.Forms.Screen.FromControl(form).Bounds.Y + form.Margin.Top + locationY;

                    form.Location = new System.Drawing.Point(form.Location.X, newY);
                }
                catch (Exception exc)
                {
                    Logger.Warn(($"An Exception occurred when trying to set Form LocationY!"), exc);
                }
            }
            else if (!form.Anchor.HasFlag(AnchorStyles.Top) && form.Anchor.HasFlag(AnchorStyles.Bottom))
            {
                try
                {
                    System.Drawing.Rectangle screenBounds = System.Windows.Forms.Screen.FromControl(form).Bounds;

                    int locationY = 0;
                    if (Config.ConfigOptionExistAndIsValidType(configId + "-LocationY", TypeCode.Int16))
                    {
                        locationY = int.Parse(Config.WindowsClientConfigOptions[configId + "-LocationY"]);
                    }

                    // Bottom alignment: the screen's bottom edge minus the bottom margin minus the
                    // height. For example, 470 for a 600-pixel form on a 1080-pixel screen with a
                    // 10-pixel margin.
                    int newY = screenBounds.Y + (screenBounds.Height - form.Margin.Bottom - form.Height) + locationY;

                    form.Location = new System.Drawing.Point(form.Location.X, newY);
                }
                catch (Exception exc)
                {
                    Logger.Warn(($"An Exception occurred when trying to set Form LocationY!"), exc);
                }
            }
            else if (!form.Anchor.HasFlag(AnchorStyles.Top) && !form.Anchor.HasFlag(AnchorStyles.Bottom))
            {
                try
                {
                    System.Drawing.Rectangle screenBounds = System.Windows.Forms.Screen.FromControl(form).Bounds;

                    int locationY = 0;
                    if (Config.ConfigOptionExistAndIsValidType(configId + "-LocationY", TypeCode.Int16))
                    {
                        locationY = int.Parse(Config.WindowsClientConfigOptions[configId + "-LocationY"]);
                    }

                    // With neither vertical flag set, the form is centred vertically, the same as
                    // Top-and-Bottom. X is kept from the horizontal step above.
                    int newY = screenBounds.Y + form.Margin.Top + (screenBounds.Height - form.Margin.Top - form.Height - form.Margin.Bottom) / 2 + locationY;

                    form.Location = new System.Drawing.Point(form.Location.X, newY);
                }
                catch (Exception exc)
                {
                    Logger.Warn(($"An Exception occurred when trying to set Form LocationY!"), exc);
                }
            }
        }
    }
}

using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem
{
    public partial class FormAuditViewerWindow
        : Form
    {
        #region Form Event Processors

        /// <summary>
        /// Handles the form's Load event. Bad numbers in the sizing options, or a grid with fewer
        /// than nine columns, throw out of the outer try. Such an exception is logged and rethrown,
        /// so the load fails and trace.Success is never reached. The location and timer steps catch
        /// their own exceptions and only log them.
        /// </summary>
        private void FormAuditViewerWindow_Load(object sender, EventArgs e)
        {
            using (Tracer trace = Tracer.GetTracer(Logger))
            {
                try
                {
                    #region "Size Form"

                    // Width sizing takes one of four paths, matched case-insensitively. "None"
                    // keeps the designer width. "Dynamic" uses a percentage of the screen, and
                    // "Fixed" uses a pixel value. Any other value, including a misspelled one,
                    // falls through to the combined percentage-with-bounds rule. Each path reads
                    // its own set of option keys with int.Parse, so a missing or non-numeric value
                    // aborts the whole load.
                    if (Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-SizingWidthMethod"].Equals("None", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Nothing
                    }
                    else if (Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-SizingWidthMethod"].Equals("Dynamic", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The percentage is applied to the full bounds of the screen that
                        // currently shows the form, not its working area. On a 1920-pixel-wide
                        // screen, a value of 75 gives a width of 1440.
                        int width_percent = int.Parse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-SizingWidthMethodDynamicValue"]);

                        Rectangle screen = Screen.FromControl(this).Bounds;

                        // The multiplication happens before the integer division, so fractions are
                        // truncated rather than lost early. For example, 1366 * 75 / 100 = 102450
                        // / 100 = 1024. This path leaves MinimumSize untouched.
                        Width = screen.Width * width_percent / 100;
                    }
                    else if (Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-SizingWidthMethod"].Equals("Fixed", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Fixed mode sets the width directly and then sets a separate minimum. The
                        // minimum is applied after the width, so WinForms enlarges the form if the
                        // fixed value is below it.
                        Width = int.Parse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-SizingWidthMethodFixedValue"]);

                        int min_width = int.Parse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-SizingWidthMethodFixedMinimumValue"]);

                        // Size is a struct, so a new one is built that keeps the current minimum
                        // height. Only the width floor changes.
                        MinimumSize = new Size(min_width, MinimumSize.Height);
                    }
                    else
                    {
                        // The combined mode scales by percentage and then clamps the result. For
                        // example, a 1920-wide screen at 80 gives 1536; with a minimum of 800 and
                        // a maximum of 1400, the width becomes 1400. A 1024-wide screen at 80
                        // gives 819, which is within bounds and kept.
                        int width_percent = int.Parse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-SizingWidthMethodCombinedValue"]);

                        int min_width = int.Parse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-SizingWidthMethodCombinedMinimumValue"]);
                        int max_width = int.Parse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-SizingWidthMethodCombinedMaximumValue"]);

                        Rectangle screen = Screen.FromControl(this).Bounds;

                        int target_width = (screen.Width * width_percent / 100);

                        // The lower bound is tested first, and the upper bound only when the lower
                        // one did not apply. So a target below the minimum always becomes the
                        // minimum, whatever the maximum is.
                        if (target_width < min_width)
                        {
                            target_width = min_width;
                        }
                        else if (target_width > max_width)
                        {
                            target_width = max_width;
                        }

                        Width = target_width;

                        // Recording the minimum on MinimumSize stops the user from dragging the
                        // window narrower than the configured floor. It does not cap the maximum.
                        MinimumSize = new Size(min_width, MinimumSize.Height);
                    }

                    // Height follows the same four modes as width: None, Dynamic, Fixed, and
                    // everything else treated as combined. Each mode reads its own Height keys.
                    if (Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-SizingHeightMethod"].Equals("None", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Nothing
                    }
                    else if (Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-SizingHeightMethod"].Equals("Dynamic", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // This uses the screen's full height. For example, 1080 at 50 gives 540.
                        int height_percent = int.Parse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-SizingHeightMethodDynamicValue"]);

                        Rectangle screen = Screen.FromControl(this).Bounds;

                        Height = screen.Height * height_percent / 100;
                    }
                    else if (Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-SizingHeightMethod"].Equals("Fixed", StringComparison.InvariantCultureIgnoreCase))
                    {
                        Rectangle screen = Screen.FromControl(this).Bounds;

                        // The fixed height is set before its minimum, so a larger minimum then
                        // grows the form to that minimum.
                        Height = int.Parse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-SizingHeightMethodFixedValue"]);

                        int min_height = int.Parse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-SizingHeightMethodFixedMinimumValue"]);

                        MinimumSize = new Size(MinimumSize.Width, min_height);
                    }
                    else
                    {
                        // For example, a 1080-high screen at 90 gives 972; with a minimum of 600
                        // and a maximum of 900, the clamp yields 900.
                        int height_percent = int.Parse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-SizingHeightMethodCombinedValue"]);

                        int min_height = int.Parse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-SizingHeightMethodCombinedMinimumValue"]);
                        int max_height = int.Parse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-SizingHeightMethodCombinedMaximumValue"]);

                        Rectangle screen = Screen.FromControl(this).Bounds;

                        int target_height = (screen.Height * height_percent / 100);

                        if (target_height < min_height)
                        {
                            target_height = min_height;
                        }
                        else if (target_height > max_height)
                        {
                            target_height = max_height;
                        }

                        // Unlike the width path, the minimum is set before the height is assigned.
                        // Because the clamp has already produced a value at or above the minimum,
                        // the final height is unaffected by this ordering.
                        MinimumSize = new Size(MinimumSize.Width, min_height);

                        Height = target_height;
                    }

                    #endregion

                    #region "Display Options"

                    // The option value is used as a resource name in the project resources. The
                    // window icon changes only when the option is present and names an existing
                    // resource. Otherwise the designer icon stays.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindowAuditViewer-DisplayOptions-Window-Icon") && Properties.Resources.ResourceManager.GetObject(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-Icon"]) != null)
                    {
                        object windows_icon = Properties.Resources.ResourceManager.GetObject(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-Icon"]);

                        // The type test is an exact match. A resource that is an Icon is used
                        // as-is, a Bitmap is converted, and any other resource type is ignored.
                        if (windows_icon.GetType().Equals(typeof(Icon)))
                        {
                            Icon = (Icon)windows_icon;
                        }
                        else if (windows_icon.GetType().Equals(typeof(Bitmap)))
                        {
                            #region "Windows Client Window Icon Handling"

                            // A Bitmap is turned into a native icon handle, and an Icon is built
                            // from that handle so that image resources can also serve as the
                            // window icon.
                            IntPtr icon_handle = ((Bitmap)windows_icon).GetHicon();

                            Icon = Icon.FromHandle(icon_handle);

                            #endregion
                        }
                    }

                    #region "Remote Client Window - TopMost"

                    // Boolean options are compared to bool.TrueString ordinal-ignoring-case. Only
                    // "True" in any letter case enables TopMost; any other text, such as "1" or
                    // "yes", disables it.
                    if (Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-DisplayTopMost"].Equals(bool.TrueString, StringComparison.OrdinalIgnoreCase))
                    {
                        TopMost = true;
                    }
                    else
                    {
                        TopMost = false;
                    }

                    #endregion

                    #region "Remote Client Window - AutoScaleMode"

                    // If the AutoScaleMode option is absent, scaling is turned off. If the option
                    // is present but does not parse, the designer's scaling mode is kept.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindowAuditViewer-DisplayOptions-Window-AutoScaleMode"))
                    {
                        AutoScaleMode autoScaleMode;

                        // Enum.TryParse is called here without the ignore-case flag, so the name
                        // must match the enum member's casing. A numeric string also parses as the
                        // underlying value.
                        if (Enum.TryParse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-AutoScaleMode"], out autoScaleMode))
                        {
                            AutoScaleMode = autoScaleMode;
                        }
                    }
                    else
                    {
                        AutoScaleMode = AutoScaleMode.None;
                    }

                    #endregion

                    #region "Windows Client Window - Visibility/Style Settings"

                    #region "Remote Client Window - Form Border Style"

                    // Recognised names are matched case-insensitively onto the FormBorderStyle
                    // values of the same name. An unrecognised value gives a borderless window,
                    // the same result as "None".
                    if (Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-BorderStyle"].Equals("None", StringComparison.InvariantCultureIgnoreCase))
                    {
                        FormBorderStyle = FormBorderStyle.None;
                    }
                    else if (Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-BorderStyle"].Equals("FixedSingle", StringComparison.InvariantCultureIgnoreCase))
                    {
                        FormBorderStyle = FormBorderStyle.FixedSingle;
                    }
                    else if (Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-BorderStyle"].Equals("Fixed3D", StringComparison.InvariantCultureIgnoreCase))
                    {
                        FormBorderStyle = FormBorderStyle.Fixed3D;
                    }
                    else if (Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-BorderStyle"].Equals("FixedDialog", StringComparison.InvariantCultureIgnoreCase))
                    {
                        FormBorderStyle = FormBorderStyle.FixedDialog;
                    }
                    else if (Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-BorderStyle"].Equals("Sizable", StringComparison.InvariantCultureIgnoreCase))
                    {
                        FormBorderStyle = FormBorderStyle.Sizable;
                    }
                    else if (Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-BorderStyle"].Equals("FixedToolWindow", StringComparison.InvariantCultureIgnoreCase))
                    {
                        FormBorderStyle = FormBorderStyle.FixedToolWindow;
                    }
                    else if (Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-BorderStyle"].Equals("SizableToolWindow", StringComparison.InvariantCultureIgnoreCase))
                    {
                        FormBorderStyle = FormBorderStyle.SizableToolWindow;
                    }
                    else
                    {
                        FormBorderStyle = FormBorderStyle.None;
                    }

                    #endregion

                    #region "Remote Client Window - Caption Bar Title"

                    // The title text is cleared unless the caption bar is enabled. Together with
                    // ControlBox turned off further down, an empty Text is what lets WinForms omit
                    // the title bar entirely.
                    if (!Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-DisplayCaptionBar"].Equals(bool.TrueString, StringComparison.OrdinalIgnoreCase))
                    {
                        Text = "";
                    }

                    #endregion

                    #region "Remote Client Window - Caption Bar Buttons"

                    // The minimize and maximize buttons are each shown only when their option is
                    // "True" in any case.
                    if (Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-DisplayMinimizeButton"].Equals(bool.TrueString, StringComparison.OrdinalIgnoreCase))
                    {
                        MinimizeBox = true;
                    }
                    else
                    {
                        MinimizeBox = false;
                    }

                    if (Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-DisplayMaximizeButton"].Equals(bool.TrueString, StringComparison.OrdinalIgnoreCase))
                    {
                        MaximizeBox = true;
                    }
                    else
                    {
                        MaximizeBox = false;
                    }

                    // Turning the control box off also removes the system menu and close button
                    // from the caption bar.
                    if (Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-DisplayControlBox"].Equals(bool.TrueString, StringComparison.OrdinalIgnoreCase))
                    {
                        ControlBox = true;
                    }
                    else
                    {
                        ControlBox = false;
                    }

                    #endregion

                    #region "Remote Client Window - Taskbar"

                    // A "True" value gives the window its own taskbar entry; anything else hides
                    // it from the taskbar.
                    if (Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-ShowInTaskbar"].Equals(bool.TrueString, StringComparison.OrdinalIgnoreCase))
                    {
                        ShowInTaskbar = true;
                    }
                    else
                    {
                        ShowInTaskbar = false;
                    }

                    #endregion

                    #region "Remote Client Window - BackColor"

                    // BackColor is left at its designer value unless the option exists. The value
                    // "Custom" selects explicit ARGB components; any other value is tried as a
                    // KnownColor name.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindowAuditViewer-DisplayOptions-Window-BackColor"))
                    {
                        if (Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-BackColor"].Equals("Custom", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // All four component options must exist, pass
                            // StringUtil.ContainsOnlyNumbers, parse as int and lie within 0 to
                            // 255. If any one fails, the whole custom colour is skipped and the
                            // designer value remains.
                            if (Config.ConfigOptionExistAndIsNotNull("BrowserWindowAuditViewer-DisplayOptions-Window-BackColorA") &&
                                Config.ConfigOptionExistAndIsNotNull("BrowserWindowAuditViewer-DisplayOptions-Window-BackColorR") &&
                                Config.ConfigOptionExistAndIsNotNull("BrowserWindowAuditViewer-DisplayOptions-Window-BackColorG") &&
                                Config.ConfigOptionExistAndIsNotNull("BrowserWindowAuditViewer-DisplayOptions-Window-BackColorB") &&
                                StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-BackColorA"]) &&
                                StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-BackColorR"]) &&
                                StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-BackColorG"]) &&
                                StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-BackColorB"]) &&
                                int.TryParse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-BackColorA"], out int A) &&
                                int.TryParse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-BackColorR"], out int R) &&
                                int.TryParse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-BackColorG"], out int G) &&
                                int.TryParse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-BackColorB"], out int B) &&
                                A >= 0 && A <= 255 &&
                                R >= 0 && R <= 255 &&
                                G >= 0 && G <= 255 &&
                                B >= 0 && B <= 255)
                            {
                                // For example, A=255, R=30, G=30, B=30 gives an opaque dark grey.
                                BackColor = Color.FromArgb(A, R, G, B);
                            }
                        }
                        else if (Enum.TryParse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-BackColor"], true, out KnownColor knownColor))
                        {
                            // The enum parse only acts as a gate. It ignores case, and the
                            // original option text is what is passed to Color.FromName.
                            BackColor = Color.FromName(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-BackColor"]);
                        }
                    }

                    #endregion

                    #region "Remote Client Window - ForeColor"

                    // ForeColor follows exactly the same rules as BackColor, but reads the
                    // ForeColor-prefixed keys.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindowAuditViewer-DisplayOptions-Window-ForeColor"))
                    {
                        if (Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-ForeColor"].Equals("Custom", StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (Config.ConfigOptionExistAndIsNotNull("BrowserWindowAuditViewer-DisplayOptions-Window-ForeColorA") &&
                                Config.ConfigOptionExistAndIsNotNull("BrowserWindowAuditViewer-DisplayOptions-Window-ForeColorR") &&
                                Config.ConfigOptionExistAndIsNotNull("BrowserWindowAuditViewer-DisplayOptions-Window-ForeColorG") &&
                                Config.ConfigOptionExistAndIsNotNull("BrowserWindowAuditViewer-DisplayOptions-Window-ForeColorB") &&
                                StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-ForeColorA"]) &&
                                StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-ForeColorR"]) &&
                                StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-ForeColorG"]) &&
                                StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-ForeColorB"]) &&
                                int.TryParse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-ForeColorA"], out int A) &&
                                int.TryParse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-ForeColorR"], out int R) &&
                                int.TryParse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-ForeColorG"], out int G) &&
                                int.TryParse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-ForeColorB"], out int B) &&
                                A >= 0 && A <= 255 &&
                                R >= 0 && R <= 255 &&
                                G >= 0 && G <= 255 &&
                                B >= 0 && B <= 255)
                            {
                                ForeColor = Color.FromArgb(A, R, G, B);
                            }
                        }
                        else if (Enum.TryParse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-ForeColor"], true, out KnownColor knownColor))
                        {
                            ForeColor = Color.FromName(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-ForeColor"]);
                        }
                    }

                    #endregion

                    #endregion

                    #region "Remote Client Window - Position"

                    #region "Remote Client Window - Margins"

                    // Each margin side is applied independently. A missing or non-integer value
                    // leaves that side as it was, and the results feed the positioning formulas
                    // below.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindowAuditViewer-DisplayOptions-Window-MarginLeft") &&
                        int.TryParse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-MarginLeft"], out int marginLeft))
                    {
                        // Margin returns a Padding struct copy. The copy must be modified and then
                        // assigned back, because setting Margin.Left directly would not compile.
                        Padding m = Margin;
                        m.Left = marginLeft;
                        Margin = m;
                    }

                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindowAuditViewer-DisplayOptions-Window-MarginRight") &&
                        int.TryParse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-MarginRight"], out int marginRight))
                    {
                        Padding m = Margin;
                        m.Right = marginRight;
                        Margin = m;
                    }

                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindowAuditViewer-DisplayOptions-Window-MarginTop") &&
                        int.TryParse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-MarginTop"], out int marginTop))
                    {
                        Padding m = Margin;
                        m.Top = marginTop;
                        Margin = m;
                    }

                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindowAuditViewer-DisplayOptions-Window-MarginBottom") &&
                        int.TryParse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-MarginBottom"], out int marginBottom))
                    {
                        Padding m = Margin;
                        m.Bottom = marginBottom;
                        Margin = m;
                    }

                    #endregion

                    #region "Remote Client Window - Padding"

                    // Padding sides use the same per-side, copy-and-assign pattern as the margins.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindowAuditViewer-DisplayOptions-Window-PaddingLeft") &&
                        int.TryParse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-PaddingLeft"], out int paddingLeft))
                    {
                        Padding p = Padding;
                        p.Left = paddingLeft;
                        Padding = p;
                    }

                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindowAuditViewer-DisplayOptions-Window-PaddingRight") &&
                        int.TryParse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-PaddingRight"], out int paddingRight))
                    {
                        Padding p = Padding;
                        p.Right = paddingRight;
                        Padding = p;
                    }

                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindowAuditViewer-DisplayOptions-Window-PaddingTop") &&
                        int.TryParse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-PaddingTop"], out int paddingTop))
                    {
                        Padding p = Padding;
                        p.Top = paddingTop;
                        Padding = p;
                    }

                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindowAuditViewer-DisplayOptions-Window-PaddingBottom") &&
                        int.TryParse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-PaddingBottom"], out int paddingBottom))
                    {
                        Padding p = Padding;
                        p.Bottom = paddingBottom;
                        Padding = p;
                    }

                    #endregion

                    #region "Remote Client Window - Anchor"

                    // The Anchor option is a list of AnchorStyles names. Unless the option exists,
                    // the default Top|Left anchor is kept, which steers positioning to the left
                    // and top branches below.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindowAuditViewer-DisplayOptions-Window-Anchor"))
                    {
                        AnchorStyles anchorStyles = AnchorStyles.None;

                        // Tokens are split on '|' and parsed ignoring case. For example,
                        // "top|Left|Bogus" yields Top | Left, and the unknown token is skipped.
                        foreach (string anchorStyle in Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-Anchor"].Split('|'))
                        {
                            // The HasFlag test skips tokens already included. "None" always passes
                            // HasFlag, so it adds nothing.
                            if (Enum.TryParse(anchorStyle, true, out AnchorStyles a) && !anchorStyles.HasFlag(a))
                            {
                                anchorStyles |= a;
                            }
                        }

                        // This is assigned even when no token parsed. In that case Anchor becomes
                        // None, which selects the centring branches for both axes.
                        Anchor = anchorStyles;
                    }

                    #endregion

                    #region "Remote Client Window - Dock"

                    // The Dock value is parsed ignoring case. A missing or unknown value keeps the
                    // designer value.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindowAuditViewer-DisplayOptions-Window-Dock") &&
                        Enum.TryParse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-Dock"], true, out DockStyle dockStyle))
                    {
                        Dock = dockStyle;
                    }

                    #endregion

                    #region "Dial-in Options Dialog Window - Location X"

                    // The horizontal position depends on the left and right anchor flags. With
                    // both flags, or neither, the window is centred between the margins. With only
                    // left, it sits LocationX pixels right of the left margin. With only right, it
                    // is flush against the right margin, shifted by LocationX. The vertical
                    // position is left unchanged.
                    if (Anchor.HasFlag(AnchorStyles.Left) && Anchor.HasFlag(AnchorStyles.Right))
                    {
                        try
                        {
                            Rectangle screen = Screen.FromControl(this).Bounds;

                            Point g = Location;

                            // Here the space left after the margins and the width is halved. For
                            // example, a screen of 1920, margins of 10 each side and a width of
                            // 1400 give (1920 - 10 - 1400 - 10) / 2 = 250, so x = 10 + 250 +
                            // LocationX. This branch reads LocationX without a presence check.
                            int x = Margin.Left + ((screen.Width - Margin.Left - Width - Margin.Right) / 2) + int.Parse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-LocationX"]);

                            Location = new Point(x, g.Y);
                        }
                        catch (Exception ex)
                        {
                            // Any failure here, such as a missing or non-numeric LocationX, is
                            // only logged. Location keeps its previous X and the load continues.
                            Logger.Warn("An Exception occurred when trying to set Form LocationX!", ex);
                        }
                    }
                    else if (Anchor.HasFlag(AnchorStyles.Left) && !Anchor.HasFlag(AnchorStyles.Right))
                    {
                        // Unlike the other branches, the left-anchored case validates LocationX
                        // with StringUtil.ContainsOnlyNumbersAndSeparators. When validation fails,
                        // nothing moves.
                        if (Config.ConfigOptionExistAndIsNotNull("BrowserWindowAuditViewer-DisplayOptions-Window-LocationX") &&
                            StringUtil.ContainsOnlyNumbersAndSeparators(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-LocationX"]))
                        {
                            try
                            {
                                Point g = Location;

                                // For example, a left margin of 10 and a LocationX of 40 put the
                                // window at x = 50.
                                int x = Margin.Left + int.Parse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-LocationX"]);

                                Location = new Point(x, g.Y);
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn("An Exception occurred when trying to set Form LocationX!", ex);
                            }
                        }
                    }
                    else if (!Anchor.HasFlag(AnchorStyles.Left) && Anchor.HasFlag(AnchorStyles.Right))
                    {
                        // When anchored only right, the window moves only if LocationX exists and
                        // passes ContainsOnlyNumbers.
                        if (Config.ConfigOptionExistAndIsNotNull("BrowserWindowAuditViewer-DisplayOptions-Window-LocationX") &&
                            StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-LocationX"]))
                        {
                            try
                            {
                                Rectangle screen = Screen.FromControl(this).Bounds;

                                Point g = Location;

                                // For example, 1920 - 10 - 1400 + 0 gives x = 510, so the right
                                // edge sits 10 pixels from the screen edge. A positive LocationX
                                // pushes the window further right.
                                int x = screen.Width - Margin.Right - Width + int.Parse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-LocationX"]);

                                Location = new Point(x, g.Y);
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn("An Exception occurred when trying to set Form LocationX!", ex);
                            }
                        }
                    }
                    else if (!Anchor.HasFlag(AnchorStyles.Left) && !Anchor.HasFlag(AnchorStyles.Right))
                    {
                        // With no horizontal anchor, the window is centred the same way as with
                        // both anchors. Here, however, LocationX must exist and pass
                        // ContainsOnlyNumbers first.
                        if (Config.ConfigOptionExistAndIsNotNull("BrowserWindowAuditViewer-DisplayOptions-Window-LocationX") &&
                            StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-LocationX"]))
                        {
                            try
                            {
                                Rectangle screen = Screen.FromControl(this).Bounds;

                                Point g = Location;

                                int x = Margin.Left + ((screen.Width - Margin.Left - Width - Margin.Right) / 2) + int.Parse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-LocationX"]);

                                Location = new Point(x, g.Y);
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn("An Exception occurred when trying to set Form LocationX!", ex);
                            }
                        }
                    }

                    #endregion

                    #region "Dial-in Options Dialog Window - Location Y"

                    // The vertical position mirrors the horizontal rules, using the Top and Bottom
                    // flags, the top and bottom margins, Height and LocationY. It keeps the X
                    // value just computed.
                    if (Anchor.HasFlag(AnchorStyles.Top) && Anchor.HasFlag(AnchorStyles.Bottom))
                    {
                        try
                        {
                            Rectangle screen = Screen.FromControl(this).Bounds;

                            Point g = Location;

                            // For example, a screen of 1080, margins of 20 each and a height of
                            // 900 give (1080 - 20 - 900 - 20) / 2 = 70, so y = 20 + 70 +
                            // LocationY. LocationY is read without a presence check, and any
                            // failure is logged.
                            int y = Margin.Top + ((screen.Height - Margin.Top - Height - Margin.Bottom) / 2) + int.Parse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-LocationY"]);

                            Location = new Point(g.X, y);
                        }
                        catch (Exception ex)
                        {
                            Logger.Warn("An Exception occurred when trying to set Form LocationY!", ex);
                        }
                    }
                    else if (Anchor.HasFlag(AnchorStyles.Top) && !Anchor.HasFlag(AnchorStyles.Bottom))
                    {
                        if (Config.ConfigOptionExistAndIsNotNull("BrowserWindowAuditViewer-DisplayOptions-Window-LocationY") &&
                            StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-LocationY"]))
                        {
                            try
                            {
                                Point g = Location;

                                // When anchored only top, the window sits LocationY pixels below
                                // the top margin. For example, a margin of 20 and LocationY 0 give
                                // y = 20.
                                int y = Margin.Top + int.Parse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-LocationY"]);

                                Location = new Point(g.X, y);
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn("An Exception occurred when trying to set Form LocationY!", ex);
                            }
                        }
                    }
                    else if (!Anchor.HasFlag(AnchorStyles.Top) && Anchor.HasFlag(AnchorStyles.Bottom))
                    {
                        if (Config.ConfigOptionExistAndIsNotNull("BrowserWindowAuditViewer-DisplayOptions-Window-LocationY") &&
                            StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-LocationY"]))
                        {
                            try
                            {
                                Rectangle screen = Screen.FromControl(this).Bounds;

                                Point g = Location;

                                // When anchored only bottom, the bottom edge is placed
                                // Margin.Bottom above the screen bottom. For example, 1080 - 20 -
                                // 900 gives y = 160.
                                int y = screen.Height - Margin.Bottom - Height + int.Parse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-LocationY"]);

                                Location = new Point(g.X, y);
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn("An Exception occurred when trying to set Form LocationY!", ex);
                            }
                        }
                    }
                    else if (!Anchor.HasFlag(AnchorStyles.Top) && !Anchor.HasFlag(AnchorStyles.Bottom))
                    {
                        if (Config.ConfigOptionExistAndIsNotNull("BrowserWindowAuditViewer-DisplayOptions-Window-LocationY") &&
                            StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-LocationY"]))
                        {
                            try
                            {
                                Rectangle screen = Screen.FromControl(this).Bounds;

                                Point g = Location;

                                // With no vertical anchor, the window is centred vertically using
                                // the same formula as the Top|Bottom case.
                                int y = Margin.Top + ((screen.Height - Margin.Top - Height - Margin.Bottom) / 2) + int.Parse(Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-LocationY"]);

                                Location = new Point(g.X, y);
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn("An Exception occurred when trying to set Form LocationY!", ex);
                            }
                        }
                    }

                    #endregion

                    #endregion

                    #endregion

                    // This runs before the grid is bound, after all window layout has been
                    // applied.
                    UpdateStatusControls();

                    // AuditDataTableDumm is bound only when audit logging is enabled, activated
                    // and paused by code, all three together. In every other combination the grid
                    // shows AuditSystem.AuditDataTable.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && Config.LogToAuditSystemPausedByCode)
                    {
                        DataGridAuditLog.DataSource = AuditSystem.AuditDataTableDumm;
                    }
                    else
                    {
                        DataGridAuditLog.DataSource = AuditSystem.AuditDataTable;
                    }

                    // Hiding row headers and selecting whole rows makes a click highlight the full
                    // audit entry.
                    DataGridAuditLog.RowHeadersVisible = false;
                    DataGridAuditLog.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                    DataGridAuditLog.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.EnableResizing;

                    // Grid-wide auto-sizing is switched off so that the per-column AutoSizeMode
                    // values set at the end of this method take effect.
                    DataGridAuditLog.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;

                    // Load is subscribed here, so the row pre-paint handler is attached once per
                    // form instance.
                    DataGridAuditLog.RowPrePaint += new DataGridViewRowPrePaintEventHandler(DataGridAuditLog_RowPrePaint);

                    // DoubleBuffered is a protected property, so reflection with NonPublic flags
                    // is the only way to set it from the form. Buffering reduces flicker when the
                    // grid repaints on every timer tick.
                    DataGridAuditLog.GetType().GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.SetProperty).SetValue(DataGridAuditLog, true, null);

                    #region "Start TimerKeepAlive1"

                    try
                    {
                        Logger.DebugFormat("{0} // Defining and starting timer 'TimerKeepAlive1'", Thread.CurrentThread.ManagedThreadId);

                        // This is a WinForms timer, so its ticks run on the UI thread and the
                        // handler can touch the grid directly. It fires every 1000 ms and carries
                        // a Tag of 1.
                        TimerUpdateGridAndCounterValues = new System.Windows.Forms.Timer
                        {
                            Interval = 1000,
                            Tag = 1
                        };

                        TimerUpdateGridAndCounterValues.Tick += new EventHandler(TimerUpdateGridAndCounterValuesEventProcessor);

                        // The timer starts before the column widths below are set, but its first
                        // tick cannot run until this handler returns to the message loop.
                        TimerUpdateGridAndCounterValues.Start();
                    }
                    catch (Exception ex)
                    {
                        // A timer failure is logged but not rethrown, so the window still opens,
                        // though without periodic updates.
                        Logger.Error("Failed to define and/or start timer 'TimerKeepAlive1'!", ex);
                    }

                    #endregion



                    #region "Change Personalization"

                    // Matching the selection colour to the normal colour keeps a header from
                    // changing colour when its column is selected.
                    DataGridAuditLog.ColumnHeadersDefaultCellStyle.SelectionBackColor = DataGridAuditLog.ColumnHeadersDefaultCellStyle.BackColor;

                    // The columns are addressed by position, so the bound table must produce at
                    // least nine columns. With fewer, the index throws, and the outer catch logs
                    // and rethrows the exception. Columns 0 and 1 are fixed at 100 pixels, and
                    // column 2 at 200.
                    DataGridAuditLog.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    DataGridAuditLog.Columns[0].MinimumWidth = 100;
                    DataGridAuditLog.Columns[0].Width = 100;
                    DataGridAuditLog.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

                    DataGridAuditLog.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    DataGridAuditLog.Columns[1].MinimumWidth = 100;
                    DataGridAuditLog.Columns[1].Width = 100;
                    DataGridAuditLog.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

                    DataGridAuditLog.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    DataGridAuditLog.Columns[2].MinimumWidth = 200;
                    DataGridAuditLog.Columns[2].Width = 200;
                    DataGridAuditLog.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

                    // Columns 3 to 7 fit their width to all cell contents. Width is only a
                    // starting value, and MinimumWidth (100 or 150) is the floor beneath the
                    // fitted width.
                    DataGridAuditLog.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                    DataGridAuditLog.Columns[3].MinimumWidth = 100;
                    DataGridAuditLog.Columns[3].Width = 100;
                    DataGridAuditLog.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

                    DataGridAuditLog.Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                    DataGridAuditLog.Columns[4].MinimumWidth = 100;
                    DataGridAuditLog.Columns[4].Width = 100;
                    DataGridAuditLog.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

                    DataGridAuditLog.Columns[5].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                    DataGridAuditLog.Columns[5].MinimumWidth = 150;
                    DataGridAuditLog.Columns[5].Width = 150;
                    DataGridAuditLog.Columns[5].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

                    DataGridAuditLog.Columns[6].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                    DataGridAuditLog.Columns[6].MinimumWidth = 150;
                    DataGridAuditLog.Columns[6].Width = 150;
                    DataGridAuditLog.Columns[6].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

                    DataGridAuditLog.Columns[7].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                    DataGridAuditLog.Columns[7].MinimumWidth = 100;
                    DataGridAuditLog.Columns[7].Width = 100;
                    DataGridAuditLog.Columns[7].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

                    // The last column takes whatever width remains after the other columns, but
                    // never less than 500 pixels.
                    DataGridAuditLog.Columns[8].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    DataGridAuditLog.Columns[8].MinimumWidth = 500;
                    DataGridAuditLog.Columns[8].Width = 500;
                    DataGridAuditLog.Columns[8].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                    // Wrapping lets long text in the last column break onto several lines instead
                    // of being clipped.
                    DataGridAuditLog.Columns[8].DefaultCellStyle.WrapMode = DataGridViewTriState.True;

                    #endregion

                    // Success is recorded on the tracer only when every step above has finished
                    // without throwing out of the outer try.
                    trace.Success();
                }
                catch (Exception Ex)
                {
                    Logger.Error("An Exception occurred!", Ex);

                    // A bare throw rethrows the exception with its original stack trace once it
                    // has been logged.
                    throw;
                }
            }
        }

        #endregion
    }
}

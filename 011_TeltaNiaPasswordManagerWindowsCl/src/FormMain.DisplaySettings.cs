/*
 * Reads the display options held in Config.WindowsClientConfigOptions and applies them, in a fixed
 * order, to the main form, its header panel, the icon box on the left of the header, and finally
 * the title label and panel through a shared helper. Each section is gated by one of three flags:
 * sizing covers width, height, margins and padding; positioning covers Location; styling covers
 * colors, border, visibility, images, anchor and dock. The order matters because later steps read
 * what earlier steps wrote. Anchor flags set by styling decide which position formula runs, form
 * Width and Height feed the header and icon sizing, and every element is sized before it is
 * placed. One outer try ends the whole pass on the first unhandled exception. Position steps catch
 * and log their own failures, so a failed position step does not stop the pass.
 */
using System;
using System.IO;
using System.Windows.Forms;
using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using TeltaNia.PasswordManager.WindowsClient.EnrollmentEnforcementClient.Properties;
using System.Drawing;
using CommonResources = TeltaNia.PasswordManager.WindowsClient.Common.Properties.Resources;
using LabelHelper = TeltaNia.PasswordManager.WindowsClient.Common.UIHelper.Label;

namespace TeltaNia.PasswordManager.WindowsClient.EnrollmentEnforcementClient
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// This method should be called after constructor to adjust the form values based on the configuration file.
        /// Any time the user changes Display Settings in Config file we need to change GUI by calling this method.
        /// </summary>
        protected virtual void CustomizeDisplaySettings(bool bAdjustSizing, bool bAdjustPositioning, bool bAdjustStyling)
        {
            // The tracer is created before any option is read. The using block disposes it on
            // every exit, including the early return in the outer catch, so the trace covers the
            // whole pass whichever flags the caller set.
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                // A single try wraps every section, so the first exception that escapes stops all
                // later sections. Examples are int.Parse on a non-numeric size or a failed option
                // lookup. Anything applied before that point stays on the form. Only the Location
                // steps have their own inner try blocks and therefore continue past their
                // failures.
                try
                {
                    // window/form
                    if (bAdjustStyling)
                    {
                        // Three things must hold for the icon to change: the option exists, it is
                        // non-null, and the shared resource manager returns an object for that
                        // name. If any of them fails, the window keeps its current icon. The
                        // lookup is repeated on the next line to fetch the object itself.
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-Window-Icon")
                            && CommonResources.ResourceManager.GetObject(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-Icon"]) != null)
                        {
                            object o = CommonResources.ResourceManager.GetObject(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-Icon"]);
                            // The type test uses exact GetType equality rather than a cast check,
                            // so only an Icon or a Bitmap resource is accepted. A resource of any
                            // other type, such as a string, is passed over and the icon is left
                            // unchanged.
                            if (o.GetType().Equals(typeof(System.Drawing.Icon)))
                            {
                                this.Icon = (System.Drawing.Icon)o;
                            }
                            else if (o.GetType().Equals(typeof(System.Drawing.Bitmap)))
                            {
                                // A Bitmap resource is turned into an icon by asking GDI+ for an
                                // icon handle and wrapping that handle with Icon.FromHandle. This
                                // lets an ordinary image resource serve as the window icon.
                                IntPtr handle = ((System.Drawing.Bitmap)o).GetHicon();
                                this.Icon = Icon.FromHandle(handle);
                            }
                        }
                    }
                    if (bAdjustStyling)
                    {
                        // This option is read straight from the options indexer, without the
                        // existence check used by other sections. If that lookup throws, the outer
                        // catch ends the pass. Only the text "True" in any letter case turns
                        // TopMost on. Every other value, including "yes" or "true " with a
                        // trailing space, turns it off.
                        if (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-DisplayTopMost"].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            this.TopMost = true;
                        }
                        else
                        {
                            this.TopMost = false;
                        }
                    }
                    if (bAdjustStyling)
                    {
                        // The two failure cases behave differently. If the option is missing or
                        // null, scaling is reset to AutoScaleMode.None. If a value is present but
                        // does not parse, the current mode is left unchanged.
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-Window-AutoScaleMode"))
                        {
                            // Enum.TryParse is called here without the ignoreCase argument, so the
                            // match is case-sensitive: "Dpi" and "Font" are accepted but "dpi" is
                            // not. Numeric strings also parse, to the enum member with that
                            // underlying value.
                            if (Enum.TryParse<AutoScaleMode>(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-AutoScaleMode"], out AutoScaleMode autoScaleMode))
                            {
                                this.AutoScaleMode = autoScaleMode;
                            }
                        }
                        else
                        {
                            this.AutoScaleMode = AutoScaleMode.None;
                        }
                    }
                    if (bAdjustStyling)
                    {
                        // The border option is compared with seven FormBorderStyle names one after
                        // another, case-insensitively under the invariant culture. The first match
                        // wins, and the option is fetched again for each comparison. For example,
                        // "fixeddialog" reaches the fourth test and gives
                        // FormBorderStyle.FixedDialog.
                        if (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-BorderStyle"].Equals("None", StringComparison.InvariantCultureIgnoreCase))
                        {
                            FormBorderStyle = FormBorderStyle.None;
                        }
                        else if (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-BorderStyle"].Equals("FixedSingle", StringComparison.InvariantCultureIgnoreCase))
                        {
                            FormBorderStyle = FormBorderStyle.FixedSingle;
                        }
                        else if (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-BorderStyle"].Equals("Fixed3D", StringComparison.InvariantCultureIgnoreCase))
                        {
                            FormBorderStyle = FormBorderStyle.Fixed3D;
                        }
                        else if (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-BorderStyle"].Equals("FixedDialog", StringComparison.InvariantCultureIgnoreCase))
                        {
                            FormBorderStyle = FormBorderStyle.FixedDialog;
                        }
                        else if (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-BorderStyle"].Equals("Sizable", StringComparison.InvariantCultureIgnoreCase))
                        {
                            FormBorderStyle = FormBorderStyle.Sizable;
                        }
                        else if (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-BorderStyle"].Equals("FixedToolWindow", StringComparison.InvariantCultureIgnoreCase))
                        {
                            FormBorderStyle = FormBorderStyle.FixedToolWindow;
                        }
                        else if (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-BorderStyle"].Equals("SizableToolWindow", StringComparison.InvariantCultureIgnoreCase))
                        {
                            FormBorderStyle = FormBorderStyle.SizableToolWindow;
                        }
                        else
                        {
                            // Any value that matches none of the seven names ends here, including
                            // an empty string or a misspelling such as "Sizeable". The result is a
                            // window with no border and no caption bar, because None is the
                            // fallback rather than the border the form already had.
                            FormBorderStyle = FormBorderStyle.None;
                        }
                    }
                    if (bAdjustStyling)
                    {
                        bool bControlBox = Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-DisplayCaptionBar"].Equals("True", StringComparison.OrdinalIgnoreCase);
                    }
                    if (bAdjustStyling)
                    {
                        // This follows the same pattern as TopMost: "True" in any letter case
                        // shows the minimize button, and every other value hides it. WinForms only
                        // draws the button when the border style has a caption and ControlBox is
                        // true, and ControlBox is set two steps below.
                        if (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-DisplayMinimizeButton"].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            this.MinimizeBox = true;
                        }
                        else
                        {
                            this.MinimizeBox = false;
                        }
                    }
                    if (bAdjustStyling)
                    {
                        // The maximize button uses the same "True"-only test. As with minimize,
                        // its visibility also depends on the ControlBox value applied next and on
                        // a border style that keeps a caption bar.
                        if (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-DisplayMaximizeButton"].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            this.MaximizeBox = true;
                        }
                        else
                        {
                            this.MaximizeBox = false;
                        }
                    }
                    if (bAdjustStyling)
                    {
                        // ControlBox switches the system menu and the caption buttons as a group.
                        // When it is set to false, WinForms hides the minimize and maximize
                        // buttons whatever the two settings above say. The setting therefore acts
                        // as a master switch for the caption controls.
                        if (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-DisplayControlBox"].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            this.ControlBox = true;
                        }
                        else
                        {
                            this.ControlBox = false;
                        }
                    }
                    if (bAdjustStyling)
                    {
                        // Only "True" in any case keeps the window in the taskbar. On a form whose
                        // window handle already exists, WinForms recreates the handle when this
                        // property changes. That can happen when the pass is run again after the
                        // form is shown.
                        if (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-ShowInTaskbar"].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            this.ShowInTaskbar = true;
                        }
                        else
                        {
                            this.ShowInTaskbar = false;
                        }
                    }
                    if (bAdjustStyling)
                    {
                        // Every color section in this method uses one scheme. The value "Custom"
                        // in any case means build the color from four channel options, A, R, G and
                        // B. Any other value is taken as a color name. When the main option is
                        // missing or null, the color is left alone.
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-Window-BackColor"))
                        {
                            if (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-BackColor"].Equals("Custom", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // All four channel options must exist, pass
                                // StringUtil.ContainsOnlyNumbers, parse as int and lie between 0
                                // and 255. The && chain stops at the first failed test, and the
                                // back color then stays as it was. For example, A=255, R=0, G=120,
                                // B=215 passes every test and gives an opaque blue, while R=300
                                // fails the range test and nothing changes.
                                if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-Window-BackColorA")
                                    && Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-Window-BackColorR")
                                    && Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-Window-BackColorG")
                                    && Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-Window-BackColorB")
                                    && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-BackColorA"])
                                    && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-BackColorR"])
                                    && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-BackColorG"])
                                    && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-BackColorB"])
                                    && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-BackColorA"], out int A)
                                    && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-BackColorR"], out int R)
                                    && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-BackColorG"], out int G)
                                    && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-BackColorB"], out int B)
                                    && A >= 0 && A <= 255
                                    && R >= 0 && R <= 255
                                    && G >= 0 && G <= 255
                                    && B >= 0 && B <= 255
                                )
                                {
                                    // Color.FromArgb takes alpha first. An alpha below 255 asks
                                    // for a translucent color, which WinForms rejects with an
                                    // exception on controls not styled for transparent
                                    // backgrounds. Such an exception ends the whole pass through
                                    // the outer catch.
                                    this.BackColor = System.Drawing.Color.FromArgb(A, R, G, B);
                                }
                            }
                            else
                            {
                                // The name is first checked against the KnownColor enumeration,
                                // ignoring case, and only then passed to Color.FromName. A name
                                // that is not a known color, such as "Blu", therefore leaves the
                                // back color unchanged and never reaches FromName.
                                if (Enum.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-BackColor"], true, out KnownColor color))
                                {
                                    this.BackColor = System.Drawing.Color.FromName(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-BackColor"]);
                                }
                            }
                        }
                    }
                    if (bAdjustStyling)
                    {
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-Window-ForeColor"))
                        {
                            // The fore color follows exactly the same Custom-or-name rules as the
                            // back color above, using the ForeColor, ForeColorA, ForeColorR,
                            // ForeColorG and ForeColorB options.
                            if (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-ForeColor"].Equals("Custom", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // The same all-or-nothing chain applies: if any one of the four
                                // channels is missing, non-numeric or outside 0 to 255, the fore
                                // color is not touched. For example, A=255, R=255, G=255, B=255
                                // yields opaque white text.
                                if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-Window-ForeColorA")
                                    && Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-Window-ForeColorR")
                                    && Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-Window-ForeColorG")
                                    && Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-Window-ForeColorB")
                                    && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-ForeColorA"])
                                    && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-ForeColorR"])
                                    && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-ForeColorG"])
                                    && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-ForeColorB"])
                                    && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-ForeColorA"], out int A)
                                    && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-ForeColorR"], out int R)
                                    && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-ForeColorG"], out int G)
                                    && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-ForeColorB"], out int B)
                                    && A >= 0 && A <= 255
                                    && R >= 0 && R <= 255
                                    && G >= 0 && G <= 255
                                    && B >= 0 && B <= 255
                                )
                                {
                                    // ForeColor is an ambient property in WinForms. Child controls
                                    // that have not set their own fore color inherit this value,
                                    // so this one setting can recolor text across the form.
                                    this.ForeColor = System.Drawing.Color.FromArgb(A, R, G, B);
                                }
                            }
                            else
                            {
                                // A named fore color such as "ControlText" or "white" passes the
                                // case-insensitive KnownColor check and is then resolved by
                                // Color.FromName. Unknown names leave the color unchanged.
                                if (Enum.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-ForeColor"], true, out KnownColor color))
                                {
                                    this.ForeColor = System.Drawing.Color.FromName(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-ForeColor"]);
                                }
                            }
                        }
                    }
                    // The form's margins are not used by WinForms layout for a top-level window.
                    // Here they act as distances from the screen edges in the Location formulas of
                    // the positioning sections further down, which is why they are set before
                    // positioning runs.
                    if (bAdjustSizing)
                    {
                        // margins
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-Window-MarginLeft")
                            && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-MarginLeft"], out int marginLeft))
                        {
                            // Padding is a struct, so the Margin getter returns a copy. The copy
                            // is changed and assigned back, because writing this.Margin.Left
                            // directly would not compile. Each side is handled on its own: a
                            // missing or non-numeric side keeps its current value while the other
                            // sides still update.
                            Padding tempMargin = new Padding();
                            tempMargin = this.Margin;
                            tempMargin.Left = marginLeft;
                            this.Margin = tempMargin;
                        }
                        // The right margin is subtracted in both the centered and the
                        // right-aligned X formulas. For example, a right margin of 20 moves a
                        // right-aligned window 20 pixels in from the screen edge.
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-Window-MarginRight")
                            && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-MarginRight"], out int marginRight))
                        {
                            Padding tempMargin = new Padding();
                            tempMargin = this.Margin;
                            tempMargin.Right = marginRight;
                            this.Margin = tempMargin;
                        }
                        // The top margin is the offset used for a top-aligned window and is also
                        // part of the centered Y formula. A value of 30 places a top-aligned form
                        // 30 pixels below the top of the screen, before any configured offset is
                        // added.
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-Window-MarginTop")
                            && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-MarginTop"], out int marginTop))
                        {
                            Padding tempMargin = new Padding();
                            tempMargin = this.Margin;
                            tempMargin.Top = marginTop;
                            this.Margin = tempMargin;
                        }
                        // The bottom margin is subtracted from the available height in the
                        // centered and bottom-aligned Y formulas. Like the other sides, it is
                        // applied only when the option exists and parses as an int.
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-Window-MarginBottom")
                            && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-MarginBottom"], out int marginBottom))
                        {
                            // This side edits the copy returned by the getter directly, without
                            // creating a Padding first, and writes it back with the same effect as
                            // the three sides above.
                            Padding tempMargin = this.Margin;
                            tempMargin.Bottom = marginBottom;
                            this.Margin = tempMargin;
                        }
                    }
                    // paddings
                    if (bAdjustSizing)
                    {
                        // Form padding shrinks the area WinForms gives to docked child controls.
                        // It is also added by the header's top-aligned Y formula and by all the
                        // icon box formulas below, so changing it moves those elements too.
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-Window-PaddingLeft")
                            && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-PaddingLeft"], out int paddingLeft))
                        {
                            // This is the same copy-modify-assign step as for the margins, needed
                            // because Padding is a value type. If the left side is missing or does
                            // not parse, it keeps whatever padding the designer set.
                            Padding tempPadding = new Padding();
                            tempPadding = this.Padding;
                            tempPadding.Left = paddingLeft;
                            this.Padding = tempPadding;
                        }
                        // The right padding is subtracted by the icon box's centered and
                        // right-aligned X formulas. A value of 10 pulls a right-aligned icon 10
                        // pixels further in from the form's right edge.
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-Window-PaddingRight")
                            && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-PaddingRight"], out int paddingRight))
                        {
                            Padding tempPadding = new Padding();
                            tempPadding = this.Padding;
                            tempPadding.Right = paddingRight;
                            this.Padding = tempPadding;
                        }
                        // The top padding is added to the header panel's top-aligned Y and to the
                        // icon box's top and centered Y. It is also subtracted from the height
                        // used for the icon box's Dynamic height.
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-Window-PaddingTop")
                            && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-PaddingTop"], out int paddingTop))
                        {
                            Padding tempPadding = new Padding();
                            tempPadding = this.Padding;
                            tempPadding.Top = paddingTop;
                            this.Padding = tempPadding;
                        }
                        // The bottom padding is subtracted in the icon box's Dynamic height and in
                        // its bottom-aligned and centered Y formulas. It is applied on the same
                        // rules as the other sides.
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-Window-PaddingBottom")
                            && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-PaddingBottom"], out int paddingBottom))
                        {
                            Padding tempPadding = this.Padding;
                            tempPadding.Bottom = paddingBottom;
                            this.Padding = tempPadding;
                        }
                    }
                    if (bAdjustStyling)
                    {
                        // For the form, Anchor does more than WinForms layout. The positioning
                        // section below reads its Left, Right, Top and Bottom flags to choose how
                        // the window is aligned on the screen. Because of that, this styling step
                        // must run before positioning when both flags are set.
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-Window-Anchor"))
                        {
                            AnchorStyles anchorStyle = AnchorStyles.None;
                            string anchor = Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-Anchor"];
                            // The option is a list of AnchorStyles names separated by '|'. Each
                            // token is parsed on its own, ignoring case, and tokens that do not
                            // parse are skipped. For example, "top|Left|Bogus" gives Top | Left.
                            // An empty value splits into one empty token, which fails to parse, so
                            // the result is None.
                            string[] anchorTypes = anchor.Split('|');
                            foreach (string anchorType in anchorTypes)
                            {
                                if (Enum.TryParse(anchorType, true, out AnchorStyles result))
                                {
                                    // The HasFlag test skips tokens that are already part of the
                                    // result, so "Left|left" adds Left once. Because None is zero,
                                    // HasFlag(None) is always true, which means a "None" token
                                    // never adds anything.
                                    if (!anchorStyle.HasFlag(result))
                                    {
                                        anchorStyle = anchorStyle | result;
                                    }
                                }
                            }
                            // The combined value replaces the old anchor even when no token
                            // parsed. A result of None sends both axes of the positioning section
                            // into the centering branches.
                            this.Anchor = anchorStyle;
                        }
                    }
                    if (bAdjustStyling)
                    {
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-Window-Dock"))
                        {
                            // Dock names are parsed ignoring case, so "fill" and "Fill" are both
                            // accepted. A value that does not parse leaves the current Dock
                            // unchanged.
                            if (Enum.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-Dock"], true, out DockStyle dockStyle))
                            {
                                this.Dock = dockStyle;
                            }
                        }
                    }
                    // height/width
                    if (bAdjustSizing)
                    {
                        // Each axis has a sizing method. "None" leaves the size alone, "Dynamic"
                        // uses a percentage, and "Fixed" uses a pixel count. Every other value,
                        // including misspellings, takes the final branch, which needs three
                        // further numeric options. Values are read with int.Parse, so a missing or
                        // non-numeric number throws and ends the pass.
                        if (!Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-SizingWidthMethod"].Equals("None", StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-SizingWidthMethod"].Equals("Dynamic", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // The Dynamic width is a percentage of the working area of the
                                // screen that holds the form, meaning the screen without taskbars.
                                int percent = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-SizingWidthMethodDynamicValue"]);
                                System.Drawing.Rectangle screenWidth = Screen.FromControl(this).WorkingArea;
                                // Multiplying before dividing keeps precision, and integer
                                // division then drops the fraction. For example, a 1920-pixel
                                // working area at 50 percent gives 960, and 1366 at 33 percent
                                // gives 45078 / 100 = 450.
                                this.Width = (screenWidth.Width * percent) / 100;
                            }
                            else if (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-SizingWidthMethod"].Equals("Fixed", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // Fixed sets the width in pixels exactly as configured. WinForms
                                // still applies the form's MinimumSize and MaximumSize when the
                                // value is assigned.
                                this.Width = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-SizingWidthMethodFixedValue"]);
                            }
                            else
                            {
                                // The final branch combines a percentage with a lower and an upper
                                // limit. All three values must parse, or int.Parse throws and the
                                // outer catch ends the pass.
                                int percent = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-SizingWidthMethodCombinedValue"]);
                                int minimumWidth = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-SizingWidthMethodCombinedMinimumValue"]);
                                int maximumWidth = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-SizingWidthMethodCombinedMaximumValue"]);
                                System.Drawing.Rectangle screenWidth = Screen.FromControl(this).WorkingArea;
                                // The starting width is a percentage of the working area. For
                                // example, 1920 at 40 percent gives 768.
                                int possibleFormWidth = (screenWidth.Width * percent) / 100;

                                // The result is clamped with an else-if. With a minimum of 800 and
                                // a maximum of 1200, 768 is raised to 800 and 1280 is lowered to
                                // 1200. If the minimum were larger than the maximum, a value below
                                // the minimum would still end at the minimum.
                                if (possibleFormWidth < minimumWidth)
                                {
                                    possibleFormWidth = minimumWidth;
                                }
                                else if (possibleFormWidth > maximumWidth)
                                {
                                    possibleFormWidth = maximumWidth;
                                }

                                this.Width = possibleFormWidth;
                            }
                        }
                        // The height uses the same four cases as the width, with "None" to skip,
                        // "Dynamic", "Fixed", and any other value taking the combined branch with
                        // limits. It is read from the SizingHeightMethod option.
                        if (!Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-SizingHeightMethod"].Equals("None", StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-SizingHeightMethod"].Equals("Dynamic", StringComparison.InvariantCultureIgnoreCase))
                            {
                                int percent = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-SizingHeightMethodDynamicValue"]);
                                System.Drawing.Rectangle screenHeight = Screen.FromControl(this).WorkingArea;
                                // The Dynamic height is a percentage of the working-area height.
                                // For example, a 1040-pixel working area at 80 percent gives 83200
                                // / 100 = 832.
                                this.Height = (screenHeight.Height * percent) / 100;
                            }
                            else if (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-SizingHeightMethod"].Equals("Fixed", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // A Fixed height is assigned as configured, subject to the form's
                                // own minimum and maximum size.
                                this.Height = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-SizingHeightMethodFixedValue"]);
                            }
                            else
                            {
                                int percent = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-SizingHeightMethodCombinedValue"]);
                                int minimumHeight = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-SizingHeightMethodCombinedMinimumValue"]);
                                int maximumHeight = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-SizingHeightMethodCombinedMaximumValue"]);
                                // Unlike the Dynamic case, the combined height is measured against
                                // the screen's full Bounds, which include the taskbar. On a
                                // 1920x1080 monitor at 80 percent this gives 864 rather than a
                                // value taken from the smaller working area.
                                System.Drawing.Rectangle screenHeight = Screen.FromControl(this).Bounds;
                                int possibleFormHeight = (screenHeight.Height * percent) / 100;

                                // The clamp works as it does for the width. For example, 864 with
                                // a minimum of 600 and a maximum of 900 stays 864, while 40
                                // percent, giving 432, is raised to 600.
                                if (possibleFormHeight < minimumHeight)
                                {
                                    possibleFormHeight = minimumHeight;
                                }
                                else if (possibleFormHeight > maximumHeight)
                                {
                                    possibleFormHeight = maximumHeight;
                                }
                                this.Height = possibleFormHeight;
                            }
                        }
                    }
                    // Positioning runs after sizing, so the formulas use the new Width and Height.
                    // It takes the alignment from the Anchor set during styling, or from the
                    // designer's Anchor if styling was skipped. The X and Y axes are handled in
                    // separate blocks, and this block changes only X.
                    if (bAdjustPositioning)
                    {
                        // position
                        if (this.Anchor.HasFlag(AnchorStyles.Left) && this.Anchor.HasFlag(AnchorStyles.Right))
                        {
                            try
                            {
                                // When both Left and Right are set, the window is centered
                                // horizontally inside the working area, with its Left and Right
                                // margins kept clear.
                                System.Drawing.Rectangle screen = Screen.FromControl(this).WorkingArea;
                                System.Drawing.Point location = this.Location;
                                int extraX = 0;
                                // The extra offset is read only when the option passes the Int16
                                // validity check. Otherwise it stays 0. A value of -40 shifts the
                                // result 40 pixels left of the computed spot.
                                if (Config.ConfigOptionExistAndIsValidType("EnrollmentEnforcementClient-DisplayOptions-Window-LocationX", System.TypeCode.Int16))
                                {
                                    extraX = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-LocationX"]);
                                }
                                // For example, a 1920-pixel working area with margins of 10 and 10
                                // and a width of 800 gives X = 10 + (1920 - 10 - 800 - 10) / 2 =
                                // 560. X is counted from zero, and the working area's own Left is
                                // not added.
                                int X = this.Margin.Left + ((screen.Width - this.Margin.Left - this.Width - this.Margin.Right) / 2) + extraX;
                                this.Location = new System.Drawing.Point(X, location.Y);
                            }
                            catch (Exception ex)
                            {
                                // A failure here is logged as a warning and the form keeps its
                                // previous X. The Y step and all later sections still run.
                                Logger.Warn("An Exception occurred when trying to set Form LocationX!", ex);
                            }
                        }
                        else if (this.Anchor.HasFlag(AnchorStyles.Left) && !this.Anchor.HasFlag(AnchorStyles.Right))
                        {
                            try
                            {
                                // When only Left is set, the window sits at its left margin plus
                                // the configured offset, and the screen size is not used.
                                System.Drawing.Point location = this.Location;
                                int extraX = 0;
                                if (Config.ConfigOptionExistAndIsValidType("EnrollmentEnforcementClient-DisplayOptions-Window-LocationX", System.TypeCode.Int16))
                                {
                                    extraX = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-LocationX"]);
                                }
                                // For example, a left margin of 20 and a LocationX of 5 give X =
                                // 25. The current Y is kept.
                                int X = this.Margin.Left + extraX;
                                this.Location = new System.Drawing.Point(X, location.Y);
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn("An Exception occurred when trying to set Form LocationX!", ex);
                            }
                        }
                        else if (!this.Anchor.HasFlag(AnchorStyles.Left) && this.Anchor.HasFlag(AnchorStyles.Right))
                        {
                            try
                            {
                                // When only Right is set, the full screen Bounds are used rather
                                // than the working area, so a taskbar on the right edge is not
                                // taken into account.
                                System.Drawing.Rectangle screen = Screen.FromControl(this).Bounds;
                                System.Drawing.Point location = this.Location;
                                int extraX = 0;
                                if (Config.ConfigOptionExistAndIsValidType("EnrollmentEnforcementClient-DisplayOptions-Window-LocationX", System.TypeCode.Int16))
                                {
                                    extraX = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-LocationX"]);
                                }
                                // For example, Bounds width 1920, right margin 20 and width 800
                                // give X = 1920 - 20 - 800 = 1100, before the offset is added.
                                int X = screen.Width - this.Margin.Right - this.Width + extraX;
                                this.Location = new System.Drawing.Point(X, location.Y);
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn("An Exception occurred when trying to set Form LocationX!", ex);
                            }
                        }
                        else if (!this.Anchor.HasFlag(AnchorStyles.Left) && !this.Anchor.HasFlag(AnchorStyles.Right))
                        {
                            try
                            {
                                // When neither Left nor Right is set, which includes the None
                                // produced by an empty or unparsable anchor, the window is
                                // centered horizontally just as in the first branch.
                                System.Drawing.Rectangle screen = Screen.FromControl(this).WorkingArea;
                                System.Drawing.Point location = this.Location;
                                int extraX = 0;
                                if (Config.ConfigOptionExistAndIsValidType("EnrollmentEnforcementClient-DisplayOptions-Window-LocationX", System.TypeCode.Int16))
                                {
                                    extraX = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-LocationX"]);
                                }
                                // The formula is identical to the Left-and-Right case. For
                                // example, a working area of 1366, margins of 0 and a width of
                                // 1000 give X = 183.
                                int X = this.Margin.Left + ((screen.Width - this.Margin.Left - this.Width - this.Margin.Right) / 2) + extraX;
                                this.Location = new System.Drawing.Point(X, location.Y);
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn("An Exception occurred when trying to set Form LocationX!", ex);
                            }
                        }
                    }
                    // The vertical block mirrors the horizontal one, using the Top and Bottom
                    // flags. It keeps the X just written and changes only Y.
                    if (bAdjustPositioning)
                    {
                        if (this.Anchor.HasFlag(AnchorStyles.Top) && this.Anchor.HasFlag(AnchorStyles.Bottom))
                        {
                            try
                            {
                                // When both Top and Bottom are set, the window is centered
                                // vertically in the working area, with the Top and Bottom margins
                                // kept clear.
                                System.Drawing.Rectangle screen = Screen.FromControl(this).WorkingArea;
                                System.Drawing.Point location = this.Location;
                                int extraY = 0;
                                // As on the X axis, LocationY is added only when it passes the
                                // Int16 check. Otherwise the offset is 0.
                                if (Config.ConfigOptionExistAndIsValidType("EnrollmentEnforcementClient-DisplayOptions-Window-LocationY", System.TypeCode.Int16))
                                {
                                    extraY = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-LocationY"]);
                                }
                                // For example, a working-area height of 1040 with no margins and a
                                // height of 600 gives Y = (1040 - 600) / 2 = 220.
                                int Y = this.Margin.Top + ((screen.Height - this.Margin.Top - this.Height - this.Margin.Bottom) / 2) + extraY;
                                this.Location = new System.Drawing.Point(location.X, Y);
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn("An Exception occurred when trying to set Form LocationY!", ex);
                            }
                        }
                        else if (this.Anchor.HasFlag(AnchorStyles.Top) && !this.Anchor.HasFlag(AnchorStyles.Bottom))
                        {
                            try
                            {
                                System.Drawing.Point location = this.Location;
                                int extraY = 0;
                                if (Config.ConfigOptionExistAndIsValidType("EnrollmentEnforcementClient-DisplayOptions-Window-LocationY", System.TypeCode.Int16))
                                {
                                    extraY = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-LocationY"]);
                                }
                                // When only Top is set, the window sits at its top margin plus the
                                // offset. A top margin of 30 with no offset gives Y = 30.
                                int Y = this.Margin.Top + extraY;
                                this.Location = new System.Drawing.Point(location.X, Y);
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn("An Exception occurred when trying to set Form LocationY!", ex);
                            }
                        }
                        else if (!this.Anchor.HasFlag(AnchorStyles.Top) && this.Anchor.HasFlag(AnchorStyles.Bottom))
                        {
                            try
                            {
                                // Both rectangles are taken, but the bottom-aligned formula below
                                // uses the working-area height, so the window lands above a bottom
                                // taskbar.
                                System.Drawing.Rectangle screenAllMonitor = Screen.FromControl(this).Bounds;
                                System.Drawing.Rectangle screen = Screen.FromControl(this).WorkingArea;
                                System.Drawing.Point location = this.Location;
                                int extraY = 0;
                                if (Config.ConfigOptionExistAndIsValidType("EnrollmentEnforcementClient-DisplayOptions-Window-LocationY", System.TypeCode.Int16))
                                {
                                    extraY = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-LocationY"]);
                                }
                                // For example, a working-area height of 1040, a bottom margin of
                                // 10 and a height of 600 give Y = 1040 - 10 - 600 = 430.
                                int Y = screen.Height - this.Margin.Bottom - this.Height + extraY;
                                this.Location = new System.Drawing.Point(location.X, Y);
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn("An Exception occurred when trying to set Form LocationY!", ex);
                            }
                        }
                        else if (!this.Anchor.HasFlag(AnchorStyles.Top) && !this.Anchor.HasFlag(AnchorStyles.Bottom))
                        {
                            try
                            {
                                System.Drawing.Rectangle screen = Screen.FromControl(this).WorkingArea;
                                System.Drawing.Point location = this.Location;
                                int extraY = 0;
                                if (Config.ConfigOptionExistAndIsValidType("EnrollmentEnforcementClient-DisplayOptions-Window-LocationY", System.TypeCode.Int16))
                                {
                                    extraY = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-LocationY"]);
                                }
                                // With neither Top nor Bottom set, the form is centered vertically
                                // by the same formula as the Top-and-Bottom case.
                                int Y = this.Margin.Top + ((screen.Height - this.Margin.Top - this.Height - this.Margin.Bottom) / 2) + extraY;
                                this.Location = new System.Drawing.Point(location.X, Y);
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn("An Exception occurred when trying to set Form LocationY!", ex);
                            }
                        }

                    }

                    // start panelTop

                    if (bAdjustStyling)
                    {
                        // Visibility is parsed with bool.TryParse, which accepts "true" and
                        // "false" in any case. Any other text leaves the header panel's Visible
                        // unchanged.
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-PanelHeader-Visible"))
                        {
                            if (bool.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-Visible"], out bool visible))
                            {
                                this.HeaderPanel.Visible = visible;
                            }
                        }
                    }
                    // height/width
                    if (bAdjustSizing)
                    {
                        // The header panel uses the same sizing methods as the form, but it
                        // measures against different bases. Dynamic uses the form's own Bounds,
                        // while the combined branch uses the screen's working area.
                        if (!Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-SizingWidthMethod"].Equals("None", StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-SizingWidthMethod"].Equals("Dynamic", StringComparison.InvariantCultureIgnoreCase))
                            {
                                int percent = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-SizingWidthMethodDynamicValue"]);
                                // The Dynamic width is taken from the form's current Bounds, which
                                // the form sizing above has already set. For example, a form 800
                                // wide at 100 percent gives a header 800 wide.
                                System.Drawing.Rectangle screenWidth = this.Bounds;
                                this.HeaderPanel.Width = (screenWidth.Width * percent) / 100;
                            }
                            else if (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-SizingWidthMethod"].Equals("Fixed", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // A Fixed header width is set in pixels. If the header is docked,
                                // WinForms layout can later override it.
                                this.HeaderPanel.Width = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-SizingWidthMethodFixedValue"]);
                            }
                            else
                            {
                                int percent = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-SizingWidthMethodCombinedValue"]);
                                int minimumWidth = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-SizingWidthMethodCombinedMinimumValue"]);
                                int maximumWidth = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-SizingWidthMethodCombinedMaximumValue"]);
                                // The combined header width measures against the screen's working
                                // area rather than the form. For example, 1920 at 25 percent gives
                                // 480 before clamping, which can make the header wider than a
                                // small form.
                                System.Drawing.Rectangle screenWidth = Screen.FromControl(this).WorkingArea;
                                int possibleFormWidth = (screenWidth.Width * percent) / 100;

                                // The header width is clamped with the same else-if as the form.
                                // For example, 480 with a minimum of 600 becomes 600.
                                if (possibleFormWidth < minimumWidth)
                                {
                                    possibleFormWidth = minimumWidth;
                                }
                                else if (possibleFormWidth > maximumWidth)
                                {
                                    possibleFormWidth = maximumWidth;
                                }

                                this.HeaderPanel.Width = possibleFormWidth;
                            }
                        }
                        if (!Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-SizingHeightMethod"].Equals("None", StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-SizingHeightMethod"].Equals("Dynamic", StringComparison.InvariantCultureIgnoreCase))
                            {
                                int percent = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-SizingHeightMethodDynamicValue"]);
                                // The Dynamic header height is a percentage of the form's height.
                                // For example, a form 600 high at 15 percent gives 9000 / 100 =
                                // 90.
                                System.Drawing.Rectangle screenHeight = this.Bounds;
                                this.HeaderPanel.Height = (screenHeight.Height * percent) / 100;
                            }
                            else if (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-SizingHeightMethod"].Equals("Fixed", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // The Fixed header height is parsed separately and then assigned.
                                // A non-numeric value throws and ends the pass.
                                int height = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-SizingHeightMethodFixedValue"]);
                                this.HeaderPanel.Height = height;
                            }
                            else
                            {
                                int percent = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-SizingHeightMethodCombinedValue"]);
                                int minimumHeight = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-SizingHeightMethodCombinedMinimumValue"]);
                                int maximumHeight = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-SizingHeightMethodCombinedMaximumValue"]);
                                // Like the combined width, the combined header height uses the
                                // screen's working area. For example, 1040 at 10 percent gives 104
                                // before it is clamped to the configured limits.
                                System.Drawing.Rectangle screenHeight = Screen.FromControl(this).WorkingArea;
                                int possibleFormHeight = (screenHeight.Height * percent) / 100;

                                if (possibleFormHeight < minimumHeight)
                                {
                                    possibleFormHeight = minimumHeight;
                                }
                                else if (possibleFormHeight > maximumHeight)
                                {
                                    possibleFormHeight = maximumHeight;
                                }
                                this.HeaderPanel.Height = possibleFormHeight;
                            }
                        }
                    }
                    // color
                    if (bAdjustStyling)
                    {
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-PanelHeader-BackColor"))
                        {
                            // The header panel's back color follows the same Custom-or-name scheme
                            // as the form, using the PanelHeader options.
                            if (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-BackColor"].Equals("Custom", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // All four header channels must exist, pass the digits check,
                                // parse and lie in 0 to 255. Otherwise the header keeps its back
                                // color. For example, A=255, R=32, G=32, B=32 gives an opaque dark
                                // gray.
                                if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-PanelHeader-BackColorA")
                                    && Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-PanelHeader-BackColorR")
                                    && Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-PanelHeader-BackColorG")
                                    && Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-PanelHeader-BackColorB")
                                    && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-BackColorA"])
                                    && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-BackColorR"])
                                    && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-BackColorG"])
                                    && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-BackColorB"])
                                    && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-BackColorA"], out int A)
                                    && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-BackColorR"], out int R)
                                    && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-BackColorG"], out int G)
                                    && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-BackColorB"], out int B)
                                    && A >= 0 && A <= 255
                                    && R >= 0 && R <= 255
                                    && G >= 0 && G <= 255
                                    && B >= 0 && B <= 255
                                )
                                {
                                    this.HeaderPanel.BackColor = System.Drawing.Color.FromArgb(A, R, G, B);
                                }
                            }
                            else
                            {
                                // A named header color must be a KnownColor name, matched ignoring
                                // case, before Color.FromName is called. An unknown name leaves
                                // the color unchanged.
                                if (Enum.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-BackColor"], true, out KnownColor color))
                                {
                                    this.HeaderPanel.BackColor = System.Drawing.Color.FromName(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-BackColor"]);
                                }
                            }
                        }
                    }
                    if (bAdjustStyling)
                    {
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-PanelHeader-ForeColor"))
                        {
                            // The header's fore color uses the same rules. Child controls of the
                            // header that have not set their own fore color inherit it.
                            if (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-ForeColor"].Equals("Custom", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // If any of the four header fore-color channels fails a test, the
                                // whole color is ignored. Channels are never applied one at a
                                // time.
                                if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-PanelHeader-ForeColorA")
                                    && Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-PanelHeader-ForeColorR")
                                    && Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-PanelHeader-ForeColorG")
                                    && Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-PanelHeader-ForeColorB")
                                    && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-ForeColorA"])
                                    && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-ForeColorR"])
                                    && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-ForeColorG"])
                                    && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-ForeColorB"])
                                    && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-ForeColorA"], out int A)
                                    && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-ForeColorR"], out int R)
                                    && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-ForeColorG"], out int G)
                                    && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-ForeColorB"], out int B)
                                    && A >= 0 && A <= 255
                                    && R >= 0 && R <= 255
                                    && G >= 0 && G <= 255
                                    && B >= 0 && B <= 255
                                )
                                {
                                    this.HeaderPanel.ForeColor = System.Drawing.Color.FromArgb(A, R, G, B);
                                }
                            }
                            else
                            {
                                // For example, "White" or "white" both pass the KnownColor check
                                // and set the header's text color through Color.FromName.
                                if (Enum.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-ForeColor"], true, out KnownColor color))
                                {
                                    this.HeaderPanel.ForeColor = System.Drawing.Color.FromName(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-ForeColor"]);
                                }
                            }
                        }
                    }
                    if (bAdjustSizing)
                    {
                        // Margin
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-PanelHeader-MarginLeft")
                            && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-MarginLeft"], out int Left))
                        {
                            // Because Margin returns a copy of a struct, the left side is changed
                            // on the copy and the copy is assigned back. The other three sides
                            // keep their values.
                            Padding tempMargin = new Padding();
                            tempMargin = this.HeaderPanel.Margin;
                            tempMargin.Left = Left;
                            this.HeaderPanel.Margin = tempMargin;
                        }
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-PanelHeader-MarginRight")
                            && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-MarginRight"], out int Right))
                        {
                            Padding tempMargin = new Padding();
                            tempMargin = this.HeaderPanel.Margin;
                            tempMargin.Right = Right;
                            this.HeaderPanel.Margin = tempMargin;
                        }
                        // The header's top margin is the offset used for a top-aligned header,
                        // added to the form's top padding. It is also part of the centered Y
                        // formula.
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-PanelHeader-MarginTop")
                            && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-MarginTop"], out int Top))
                        {
                            Padding tempMargin = new Padding();
                            tempMargin = this.HeaderPanel.Margin;
                            tempMargin.Top = Top;
                            this.HeaderPanel.Margin = tempMargin;
                        }
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-PanelHeader-MarginBottom")
                            && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-MarginBottom"], out int Bottom))
                        {
                            // The bottom side edits the returned copy directly, with the same
                            // effect as the other sides.
                            Padding tempMargin = this.HeaderPanel.Margin;
                            tempMargin.Bottom = Bottom;
                            this.HeaderPanel.Margin = tempMargin;
                        }
                    }
                    if (bAdjustSizing)
                    {
                        // The header padding does not appear in any formula here. It changes the
                        // area WinForms gives to the panel's own docked children.
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-PanelHeader-PaddingLeft")
                            && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-PaddingLeft"], out int Left))
                        {
                            Padding tempPadding = new Padding();
                            tempPadding = this.HeaderPanel.Padding;
                            tempPadding.Left = Left;
                            this.HeaderPanel.Padding = tempPadding;
                        }
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-PanelHeader-PaddingRight")
                            && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-PaddingRight"], out int Right))
                        {
                            Padding tempPadding = new Padding();
                            tempPadding = this.HeaderPanel.Padding;
                            tempPadding.Right = Right;
                            this.HeaderPanel.Padding = tempPadding;
                        }
                        // A top padding on the header pushes docked children of the header down by
                        // that amount. Missing or non-numeric values leave it unchanged.
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-PanelHeader-PaddingTop")
                            && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-PaddingTop"], out int Top))
                        {
                            Padding tempPadding = new Padding();
                            tempPadding = this.HeaderPanel.Padding;
                            tempPadding.Top = Top;
                            this.HeaderPanel.Padding = tempPadding;
                        }
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-PanelHeader-PaddingBottom")
                            && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-PaddingBottom"], out int Bottom))
                        {
                            Padding tempPadding = this.HeaderPanel.Padding;
                            tempPadding.Bottom = Bottom;
                            this.HeaderPanel.Padding = tempPadding;
                        }
                    }
                    if (bAdjustStyling)
                    {
                        // The header's anchor is built the same way as the form's: names separated
                        // by '|', matched ignoring case, with unknown tokens dropped. It drives
                        // both WinForms resize behavior inside the form and the choice of formula
                        // in the header positioning below.
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-PanelHeader-Anchor"))
                        {
                            AnchorStyles anchorStyle = AnchorStyles.None;
                            string anchor = Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-Anchor"];
                            string[] anchorTypes = anchor.Split('|');
                            // For example, "Top|Left|Right" gives a header that the positioning
                            // section centers horizontally and places at the top.
                            foreach (string anchorType in anchorTypes)
                            {
                                if (Enum.TryParse(anchorType, true, out AnchorStyles result))
                                {
                                    if (!anchorStyle.HasFlag(result))
                                    {
                                        anchorStyle = anchorStyle | result;
                                    }
                                }
                            }
                            // If every token fails to parse, the header's anchor becomes None, and
                            // both header axes are then centered inside the form.
                            this.HeaderPanel.Anchor = anchorStyle;
                        }
                    }
                    if (bAdjustStyling)
                    {
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-PanelHeader-Dock"))
                        {
                            // A Dock value other than None hands the header's size and location to
                            // WinForms docking. Layout can therefore override the Location values
                            // computed below.
                            if (Enum.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-Dock"], true, out DockStyle dockStyle))
                            {
                                this.HeaderPanel.Dock = dockStyle;
                            }
                        }
                    }
                    // The header is positioned against the form's Width and Height instead of the
                    // screen. It uses the anchor from the styling step and the LocationX and
                    // LocationY offsets checked as Int16.
                    if (bAdjustPositioning)
                    {
                        if (this.HeaderPanel.Anchor.HasFlag(AnchorStyles.Left) && this.HeaderPanel.Anchor.HasFlag(AnchorStyles.Right))
                        {
                            try
                            {
                                System.Drawing.Point location = this.HeaderPanel.Location;
                                int extraX = 0;
                                if (Config.ConfigOptionExistAndIsValidType("EnrollmentEnforcementClient-DisplayOptions-PanelHeader-LocationX", System.TypeCode.Int16))
                                {
                                    extraX = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-LocationX"]);
                                }
                                // For example, a form width of 800, a header width of 760 and zero
                                // margins give X = (800 - 760) / 2 = 20.
                                int X = this.HeaderPanel.Margin.Left + ((this.Width - this.HeaderPanel.Margin.Left - this.HeaderPanel.Width - this.HeaderPanel.Margin.Right) / 2) + extraX;
                                this.HeaderPanel.Location = new System.Drawing.Point(X, location.Y);
                            }
                            catch (Exception ex)
                            {
                                // A failed header X step is logged as a warning, and the vertical
                                // step and the sections after it still run.
                                Logger.Warn("An Exception occurred when trying to set PanelTop LocationX!", ex);
                            }
                        }
                        else if (this.HeaderPanel.Anchor.HasFlag(AnchorStyles.Left) && !this.HeaderPanel.Anchor.HasFlag(AnchorStyles.Right))
                        {
                            try
                            {
                                System.Drawing.Point location = this.HeaderPanel.Location;
                                int extraX = 0;
                                if (Config.ConfigOptionExistAndIsValidType("EnrollmentEnforcementClient-DisplayOptions-PanelHeader-LocationX", System.TypeCode.Int16))
                                {
                                    extraX = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-LocationX"]);
                                }
                                // When only Left is set, the header sits at its left margin plus
                                // the offset. The form's padding is not added on this axis.
                                int X = this.HeaderPanel.Margin.Left + extraX;
                                this.HeaderPanel.Location = new System.Drawing.Point(X, location.Y);
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn("An Exception occurred when trying to set PanelTop LocationX!", ex);
                            }
                        }
                        else if (!this.HeaderPanel.Anchor.HasFlag(AnchorStyles.Left) && this.HeaderPanel.Anchor.HasFlag(AnchorStyles.Right))
                        {
                            try
                            {
                                System.Drawing.Point location = this.HeaderPanel.Location;
                                int extraX = 0;
                                if (Config.ConfigOptionExistAndIsValidType("EnrollmentEnforcementClient-DisplayOptions-PanelHeader-LocationX", System.TypeCode.Int16))
                                {
                                    extraX = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-LocationX"]);
                                }
                                // For example, a form width of 800, a right margin of 10 and a
                                // header width of 300 give X = 800 - 10 - 300 = 490.
                                int X = this.Width - this.HeaderPanel.Margin.Right - this.HeaderPanel.Width + extraX;
                                this.HeaderPanel.Location = new System.Drawing.Point(X, location.Y);
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn("An Exception occurred when trying to set PanelTop LocationX!", ex);
                            }
                        }
                        else if (!this.HeaderPanel.Anchor.HasFlag(AnchorStyles.Left) && !this.HeaderPanel.Anchor.HasFlag(AnchorStyles.Right))
                        {
                            try
                            {
                                System.Drawing.Point location = this.HeaderPanel.Location;
                                int extraX = 0;
                                if (Config.ConfigOptionExistAndIsValidType("EnrollmentEnforcementClient-DisplayOptions-PanelHeader-LocationX", System.TypeCode.Int16))
                                {
                                    extraX = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-LocationX"]);
                                }
                                // With no horizontal anchor flag, the header is centered by the
                                // same formula as the Left-and-Right case.
                                int X = this.HeaderPanel.Margin.Left + ((this.Width - this.HeaderPanel.Margin.Left - this.HeaderPanel.Width - this.HeaderPanel.Margin.Right) / 2) + extraX;
                                this.HeaderPanel.Location = new System.Drawing.Point(X, location.Y);
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn("An Exception occurred when trying to set PanelTop LocationX!", ex);
                            }
                        }
                    }
                    if (bAdjustPositioning)
                    {
                        if (this.HeaderPanel.Anchor.HasFlag(AnchorStyles.Top) && this.HeaderPanel.Anchor.HasFlag(AnchorStyles.Bottom))
                        {
                            try
                            {
                                System.Drawing.Point location = this.HeaderPanel.Location;
                                int extraY = 0;
                                if (Config.ConfigOptionExistAndIsValidType("EnrollmentEnforcementClient-DisplayOptions-PanelHeader-LocationY", System.TypeCode.Int16))
                                {
                                    extraY = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-LocationY"]);
                                }
                                // For example, a form height of 600, a header height of 90 and
                                // zero margins give Y = (600 - 90) / 2 = 255.
                                int Y = this.HeaderPanel.Margin.Top + ((this.Height - this.HeaderPanel.Margin.Top - this.HeaderPanel.Height - this.HeaderPanel.Margin.Bottom) / 2) + extraY;
                                this.HeaderPanel.Location = new System.Drawing.Point(location.X, Y);
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn("An Exception occurred when trying to set PanelTop LocationY!", ex);
                            }
                        }
                        else if (this.HeaderPanel.Anchor.HasFlag(AnchorStyles.Top) && !this.HeaderPanel.Anchor.HasFlag(AnchorStyles.Bottom))
                        {
                            try
                            {
                                System.Drawing.Point location = this.HeaderPanel.Location;
                                int extraY = 0;
                                if (Config.ConfigOptionExistAndIsValidType("EnrollmentEnforcementClient-DisplayOptions-PanelHeader-LocationY", System.TypeCode.Int16))
                                {
                                    extraY = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-LocationY"]);
                                }
                                // The top-aligned Y adds the form's top padding to the header's
                                // top margin. For example, padding 10, margin 5 and no offset give
                                // Y = 15. The X formulas do not include the form's padding.
                                int Y = this.Padding.Top + this.HeaderPanel.Margin.Top + extraY;
                                this.HeaderPanel.Location = new System.Drawing.Point(location.X, Y);
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn("An Exception occurred when trying to set PanelTop LocationY!", ex);
                            }
                        }
                        else if (!this.HeaderPanel.Anchor.HasFlag(AnchorStyles.Top) && this.HeaderPanel.Anchor.HasFlag(AnchorStyles.Bottom))
                        {
                            try
                            {
                                System.Drawing.Point location = this.HeaderPanel.Location;
                                int extraY = 0;
                                if (Config.ConfigOptionExistAndIsValidType("EnrollmentEnforcementClient-DisplayOptions-PanelHeader-LocationY", System.TypeCode.Int16))
                                {
                                    extraY = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-LocationY"]);
                                }
                                // For example, a form height of 600, a bottom margin of 0 and a
                                // header height of 90 give Y = 510.
                                int Y = this.Height - this.HeaderPanel.Margin.Bottom - this.HeaderPanel.Height + extraY;
                                this.HeaderPanel.Location = new System.Drawing.Point(location.X, Y);
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn("An Exception occurred when trying to set PanelTop LocationY!", ex);
                            }
                        }
                        else if (!this.HeaderPanel.Anchor.HasFlag(AnchorStyles.Top) && !this.HeaderPanel.Anchor.HasFlag(AnchorStyles.Bottom))
                        {
                            try
                            {
                                System.Drawing.Point location = this.HeaderPanel.Location;
                                int extraY = 0;
                                if (Config.ConfigOptionExistAndIsValidType("EnrollmentEnforcementClient-DisplayOptions-PanelHeader-LocationY", System.TypeCode.Int16))
                                {
                                    extraY = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-LocationY"]);
                                }
                                // With no vertical anchor flag, the header is centered vertically
                                // inside the form's height.
                                int Y = this.HeaderPanel.Margin.Top + ((this.Height - this.HeaderPanel.Margin.Top - this.HeaderPanel.Height - this.HeaderPanel.Margin.Bottom) / 2) + extraY;
                                this.HeaderPanel.Location = new System.Drawing.Point(location.X, Y);
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn("An Exception occurred when trying to set PanelTop LocationY!", ex);
                            }
                        }
                    }

                    if (bAdjustStyling)
                    {
                        // The background image option must be present and non-empty to be looked
                        // up. An absent option skips straight to the null check further down.
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-PanelHeader-BackgroundImage")
                            && !string.IsNullOrEmpty(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-BackgroundImage"]))
                        {
                            try
                            {
                                // The name is looked up in the shared resources, and only an exact
                                // Bitmap is used. A missing resource or one of another type falls
                                // back to the built-in header image.
                                object iconObj = CommonResources.ResourceManager.GetObject(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-PanelHeader-BackgroundImage"]);
                                if (iconObj != null && iconObj.GetType().Equals(typeof(System.Drawing.Bitmap)))
                                {
                                    this.HeaderPanel.BackgroundImage = (System.Drawing.Image)iconObj;
                                }
                                else
                                {
                                    this.HeaderPanel.BackgroundImage = Resources.WindowsClient_HeaderBackgroundImage2;
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any exception during the lookup also falls back to the built-in
                                // header image, so the pass continues.
                                this.HeaderPanel.BackgroundImage = Resources.WindowsClient_HeaderBackgroundImage2;
                            }
                        }
                        // After styling, the header always has a background image, because any
                        // path that left it empty is covered here with the built-in default.
                        if (this.HeaderPanel.BackgroundImage == null)
                        {
                            this.HeaderPanel.BackgroundImage = Resources.WindowsClient_HeaderBackgroundImage2;
                        }
                    }
                    // end of this.HeaderPanel or PanelTop
                    //
                    // --------------------------------------
                    //
                    // start of HeaderLeftIconBox or PictureBox
                    if (bAdjustStyling)
                    {
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-IconBox-Visible"))
                        {
                            // The icon box's visibility uses bool.TryParse, so only "true" or
                            // "false", in any case, change it.
                            if (bool.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-Visible"], out bool visible))
                            {
                                this.HeaderLeftIconBox.Visible = visible;
                            }
                        }
                    }
                    if (bAdjustSizing)
                    {
                        // The icon box margins enter its Dynamic sizing and every Location formula
                        // below. Each side is set on its own through a copy, because Margin is a
                        // struct.
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-IconBox-MarginLeft")
                            && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-MarginLeft"], out int marginLeft))
                        {
                            // If this side is missing or does not parse, it keeps its current
                            // value, and the other sides still apply.
                            Padding tempMargin = new Padding();
                            tempMargin = this.HeaderLeftIconBox.Margin;
                            tempMargin.Left = marginLeft;
                            this.HeaderLeftIconBox.Margin = tempMargin;
                        }
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-IconBox-MarginRight")
                            && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-MarginRight"], out int marginRight))
                        {
                            Padding tempMargin = new Padding();
                            tempMargin = this.HeaderLeftIconBox.Margin;
                            tempMargin.Right = marginRight;
                            this.HeaderLeftIconBox.Margin = tempMargin;
                        }
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-IconBox-MarginTop")
                            && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-MarginTop"], out int marginTop))
                        {
                            Padding tempMargin = new Padding();
                            tempMargin = this.HeaderLeftIconBox.Margin;
                            tempMargin.Top = marginTop;
                            this.HeaderLeftIconBox.Margin = tempMargin;
                        }
                        // The bottom margin is subtracted in the Dynamic height and in the bottom
                        // and centered Y formulas.
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-IconBox-MarginBottom")
                            && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-MarginBottom"], out int marginBottom))
                        {
                            Padding tempMargin = this.HeaderLeftIconBox.Margin;
                            tempMargin.Bottom = marginBottom;
                            this.HeaderLeftIconBox.Margin = tempMargin;
                        }
                    }
                    if (bAdjustSizing)
                    {
                        // In a PictureBox, padding insets the drawn image from the control's
                        // edges. Each side follows the same exists-and-parses rule.
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-IconBox-PaddingLeft")
                            && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-PaddingLeft"], out int paddingLeft))
                        {
                            Padding tempPadding = new Padding();
                            tempPadding = this.HeaderLeftIconBox.Padding;
                            tempPadding.Left = paddingLeft;
                            this.HeaderLeftIconBox.Padding = tempPadding;
                        }
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-IconBox-PaddingRight")
                            && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-PaddingRight"], out int paddingRight))
                        {
                            Padding tempPadding = new Padding();
                            tempPadding = this.HeaderLeftIconBox.Padding;
                            tempPadding.Right = paddingRight;
                            this.HeaderLeftIconBox.Padding = tempPadding;
                        }
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-IconBox-PaddingTop")
                            && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-PaddingTop"], out int paddingTop))
                        {
                            Padding tempPadding = new Padding();
                            tempPadding = this.HeaderLeftIconBox.Padding;
                            tempPadding.Top = paddingTop;
                            this.HeaderLeftIconBox.Padding = tempPadding;
                        }
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-IconBox-PaddingBottom")
                            && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-PaddingBottom"], out int paddingBottom))
                        {
                            // The bottom padding edits the returned copy directly and writes it
                            // back.
                            Padding tempPadding = this.HeaderLeftIconBox.Padding;
                            tempPadding.Bottom = paddingBottom;
                            this.HeaderLeftIconBox.Padding = tempPadding;
                        }
                    }
                    if (bAdjustSizing)
                    {
                        // Two width methods are excluded here. "None" leaves the width alone.
                        // "SameAsHeight" is deferred until after the height has been computed,
                        // further down.
                        if (!Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-SizingWidthMethod"].Equals("None", StringComparison.InvariantCultureIgnoreCase)
                            && !Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-SizingWidthMethod"].Equals("SameAsHeight", StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-SizingWidthMethod"].Equals("Dynamic", StringComparison.InvariantCultureIgnoreCase))
                            {
                                int percent = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-SizingWidthMethodDynamicValue"]);
                                System.Drawing.Rectangle screenWidth = this.Bounds;
                                // The Dynamic width is a percentage of the form width minus the
                                // icon's own left and right margins. For example, a form width of
                                // 800 with margins of 5 and 5 at 10 percent gives 790 * 10 / 100 =
                                // 79.
                                this.HeaderLeftIconBox.Width = ((screenWidth.Width - this.HeaderLeftIconBox.Margin.Left - this.HeaderLeftIconBox.Margin.Right) * percent) / 100;
                            }
                            else if (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-SizingWidthMethod"].Equals("Fixed", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // A Fixed width sets the icon box width in pixels, parsed with
                                // int.Parse.
                                this.HeaderLeftIconBox.Width = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-SizingWidthMethodFixedValue"]);
                            }
                            else
                            {
                                int percent = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-SizingWidthMethodCombinedValue"]);
                                int minimumWidth = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-SizingWidthMethodCombinedMinimumValue"]);
                                int maximumWidth = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-SizingWidthMethodCombinedMaximumValue"]);
                                // The combined width uses the form's full Bounds width without
                                // subtracting margins. For example, 800 at 12 percent gives 96
                                // before clamping.
                                System.Drawing.Rectangle screenWidth = this.Bounds;
                                int possibleFormWidth = (screenWidth.Width * percent) / 100;

                                // The clamp works as for the form. For example, 96 with a minimum
                                // of 48 and a maximum of 64 becomes 64.
                                if (possibleFormWidth < minimumWidth)
                                {
                                    possibleFormWidth = minimumWidth;
                                }
                                else if (possibleFormWidth > maximumWidth)
                                {
                                    possibleFormWidth = maximumWidth;
                                }

                                this.HeaderLeftIconBox.Width = possibleFormWidth;
                            }
                        }
                        if (!Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-SizingHeightMethod"].Equals("None", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // "SameAsWidth" copies the width as it stands now, including any width
                            // just computed above, which makes a square box.
                            if (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-SizingHeightMethod"].Equals("SameAsWidth", StringComparison.InvariantCultureIgnoreCase))
                            {
                                this.HeaderLeftIconBox.Height = this.HeaderLeftIconBox.Width;
                            }
                            else if (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-SizingHeightMethod"].Equals("Dynamic", StringComparison.InvariantCultureIgnoreCase))
                            {
                                int percent = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-SizingHeightMethodDynamicValue"]);
                                System.Drawing.Rectangle screenHeight = this.Bounds;
                                // The Dynamic height subtracts the form's top and bottom padding
                                // and the icon margins. For example, a form height of 600 with
                                // padding 10 and 10, margins 4 and 4, at 20 percent gives 572 * 20
                                // / 100 = 114.
                                this.HeaderLeftIconBox.Height = ((screenHeight.Height - this.Padding.Top - this.HeaderLeftIconBox.Margin.Top - this.HeaderLeftIconBox.Margin.Bottom - this.Padding.Bottom) * percent) / 100;
                            }
                            else if (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-SizingHeightMethod"].Equals("Fixed", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // A Fixed height sets the icon box height in pixels.
                                this.HeaderLeftIconBox.Height = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-SizingHeightMethodFixedValue"]);
                            }
                            else
                            {
                                int percent = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-SizingHeightMethodCombinedValue"]);
                                int minimumHeight = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-SizingHeightMethodCombinedMinimumValue"]);
                                int maximumHeight = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-SizingHeightMethodCombinedMaximumValue"]);
                                // The combined height uses the form's full height with no padding
                                // or margins removed. For example, 600 at 10 percent gives 60,
                                // which is then clamped.
                                System.Drawing.Rectangle screenHeight = this.Bounds;
                                int possibleFormHeight = (screenHeight.Height * percent) / 100;

                                if (possibleFormHeight < minimumHeight)
                                {
                                    possibleFormHeight = minimumHeight;
                                }
                                else if (possibleFormHeight > maximumHeight)
                                {
                                    possibleFormHeight = maximumHeight;
                                }
                                this.HeaderLeftIconBox.Height = possibleFormHeight;
                            }
                        }
                        // This applies the deferred SameAsHeight width now that the height is
                        // final. If both options ask for Same, the width first keeps its value,
                        // the height copies it, and the width then copies the height, so both end
                        // at the original width.
                        if (!Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-SizingWidthMethod"].Equals("None", StringComparison.InvariantCultureIgnoreCase)
                            && Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-SizingWidthMethod"].Equals("SameAsHeight", StringComparison.InvariantCultureIgnoreCase))
                        {
                            this.HeaderLeftIconBox.Width = this.HeaderLeftIconBox.Height;
                        }
                    }
                    // start anchor
                    if (bAdjustSizing)
                    {
                        // Unlike the form and the header, the icon box's anchor is applied under
                        // the sizing flag. A call that only adjusts styling leaves it unchanged.
                        // The parsing is the same: names separated by '|', matched ignoring case.
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-IconBox-Anchor"))
                        {
                            AnchorStyles anchorStyle = AnchorStyles.None;
                            string anchor = Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-Anchor"];
                            string[] anchorTypes = anchor.Split('|');
                            foreach (string anchorType in anchorTypes)
                            {
                                if (Enum.TryParse(anchorType, true, out AnchorStyles result))
                                {
                                    if (!anchorStyle.HasFlag(result))
                                    {
                                        anchorStyle = anchorStyle | result;
                                    }
                                }
                            }
                            // The icon box positioning below reads this value. None means centered
                            // on both axes.
                            this.HeaderLeftIconBox.Anchor = anchorStyle;
                        }
                    }
                    if (bAdjustSizing)
                    {
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-IconBox-Dock"))
                        {
                            // The icon box's Dock is also set under the sizing flag. A docked icon
                            // box is placed by WinForms layout, which can override the Location
                            // computed next.
                            if (Enum.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-Dock"], true, out DockStyle dockStyle))
                            {
                                this.HeaderLeftIconBox.Dock = dockStyle;
                            }
                        }
                    }
                    // The icon box is positioned against the form's Width and Height, with the
                    // form's padding added as an inset, which the header formulas do not use on
                    // the X axis.
                    if (bAdjustPositioning)
                    {
                        if (this.HeaderLeftIconBox.Anchor.HasFlag(AnchorStyles.Left) && this.HeaderLeftIconBox.Anchor.HasFlag(AnchorStyles.Right))
                        {
                            try
                            {
                                System.Drawing.Point location = this.HeaderLeftIconBox.Location;
                                int extraX = 0;
                                if (Config.ConfigOptionExistAndIsValidType("EnrollmentEnforcementClient-DisplayOptions-IconBox-LocationX", System.TypeCode.Int16))
                                {
                                    extraX = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-LocationX"]);
                                }
                                // For example, a form width of 800, padding 10 and 10, margins 5
                                // and 5, and an icon width of 64 give X = 10 + (800 - 10 - 5 - 64
                                // - 5 - 10) / 2 = 363.
                                int X = this.Padding.Left + ((this.Width - this.Padding.Left - this.HeaderLeftIconBox.Margin.Left - this.HeaderLeftIconBox.Width - this.HeaderLeftIconBox.Margin.Right - this.Padding.Right) / 2) + extraX;
                                this.HeaderLeftIconBox.Location = new System.Drawing.Point(X, location.Y);
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn("An Exception occurred when trying to set HeaderLeftIconBox LocationX!", ex);
                            }
                        }
                        else if (this.HeaderLeftIconBox.Anchor.HasFlag(AnchorStyles.Left) && !this.HeaderLeftIconBox.Anchor.HasFlag(AnchorStyles.Right))
                        {
                            try
                            {
                                System.Drawing.Point location = this.HeaderLeftIconBox.Location;
                                int extraX = 0;
                                if (Config.ConfigOptionExistAndIsValidType("EnrollmentEnforcementClient-DisplayOptions-IconBox-LocationX", System.TypeCode.Int16))
                                {
                                    extraX = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-LocationX"]);
                                }
                                // For example, a form padding of 10 and an icon left margin of 5
                                // give X = 15, before the offset.
                                int X = this.Padding.Left + this.HeaderLeftIconBox.Margin.Left + extraX;
                                this.HeaderLeftIconBox.Location = new System.Drawing.Point(X, location.Y);
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn("An Exception occurred when trying to set HeaderLeftIconBox LocationX!", ex);
                            }
                        }
                        else if (!this.HeaderLeftIconBox.Anchor.HasFlag(AnchorStyles.Left) && this.HeaderLeftIconBox.Anchor.HasFlag(AnchorStyles.Right))
                        {
                            try
                            {
                                System.Drawing.Point location = this.HeaderLeftIconBox.Location;
                                int extraX = 0;
                                if (Config.ConfigOptionExistAndIsValidType("EnrollmentEnforcementClient-DisplayOptions-IconBox-LocationX", System.TypeCode.Int16))
                                {
                                    extraX = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-LocationX"]);
                                }
                                // For example, 800 - 10 - 5 - 64 gives X = 721 for a right-aligned
                                // icon, before the offset.
                                int X = this.Width - this.Padding.Right - this.HeaderLeftIconBox.Margin.Right - this.HeaderLeftIconBox.Width + extraX;
                                this.HeaderLeftIconBox.Location = new System.Drawing.Point(X, location.Y);
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn("An Exception occurred when trying to set HeaderLeftIconBox LocationX!", ex);
                            }
                        }
                        else if (!this.HeaderLeftIconBox.Anchor.HasFlag(AnchorStyles.Left) && !this.HeaderLeftIconBox.Anchor.HasFlag(AnchorStyles.Right))
                        {
                            try
                            {
                                System.Drawing.Point location = this.HeaderLeftIconBox.Location;
                                int extraX = 0;
                                if (Config.ConfigOptionExistAndIsValidType("EnrollmentEnforcementClient-DisplayOptions-IconBox-LocationX", System.TypeCode.Int16))
                                {
                                    extraX = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-LocationX"]);
                                }
                                // With no horizontal flag, the icon is centered by the same padded
                                // formula as the Left-and-Right case.
                                int X = this.Padding.Left + ((this.Width - this.Padding.Left - this.HeaderLeftIconBox.Margin.Left - this.HeaderLeftIconBox.Width - this.HeaderLeftIconBox.Margin.Right - this.Padding.Right) / 2) + extraX;
                                this.HeaderLeftIconBox.Location = new System.Drawing.Point(X, location.Y);
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn("An Exception occurred when trying to set HeaderLeftIconBox LocationX!", ex);
                            }
                        }
                    }
                    if (bAdjustPositioning)
                    {
                        if (this.HeaderLeftIconBox.Anchor.HasFlag(AnchorStyles.Top) && this.HeaderLeftIconBox.Anchor.HasFlag(AnchorStyles.Bottom))
                        {
                            try
                            {
                                System.Drawing.Point location = this.HeaderLeftIconBox.Location;
                                int extraY = 0;
                                if (Config.ConfigOptionExistAndIsValidType("EnrollmentEnforcementClient-DisplayOptions-IconBox-LocationY", System.TypeCode.Int16))
                                {
                                    extraY = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-LocationY"]);
                                }
                                // For example, a form height of 600, padding 10 and 10, margins 5
                                // and 5, and an icon height of 64 give Y = 10 + 506 / 2 = 263.
                                int Y = this.Padding.Top + ((this.Height - this.Padding.Top - this.HeaderLeftIconBox.Margin.Top - this.HeaderLeftIconBox.Height - this.HeaderLeftIconBox.Margin.Bottom - this.Padding.Bottom) / 2) + extraY;
                                this.HeaderLeftIconBox.Location = new System.Drawing.Point(location.X, Y);
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn("An Exception occurred when trying to set HeaderLeftIconBox LocationY!", ex);
                            }
                        }
                        else if (this.HeaderLeftIconBox.Anchor.HasFlag(AnchorStyles.Top) && !this.HeaderLeftIconBox.Anchor.HasFlag(AnchorStyles.Bottom))
                        {
                            try
                            {
                                System.Drawing.Point location = this.HeaderLeftIconBox.Location;
                                int extraY = 0;
                                if (Config.ConfigOptionExistAndIsValidType("EnrollmentEnforcementClient-DisplayOptions-IconBox-LocationY", System.TypeCode.Int16))
                                {
                                    extraY = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-LocationY"]);
                                }
                                // For example, padding 10, margin 5 and a LocationY of 2 give Y =
                                // 17.
                                int Y = this.Padding.Top + this.HeaderLeftIconBox.Margin.Top + extraY;
                                this.HeaderLeftIconBox.Location = new System.Drawing.Point(location.X, Y);
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn("An Exception occurred when trying to set HeaderLeftIconBox LocationY!", ex);
                            }
                        }
                        else if (!this.HeaderLeftIconBox.Anchor.HasFlag(AnchorStyles.Top) && this.HeaderLeftIconBox.Anchor.HasFlag(AnchorStyles.Bottom))
                        {
                            try
                            {
                                System.Drawing.Point location = this.HeaderLeftIconBox.Location;
                                int extraY = 0;
                                if (Config.ConfigOptionExistAndIsValidType("EnrollmentEnforcementClient-DisplayOptions-IconBox-LocationY", System.TypeCode.Int16))
                                {
                                    extraY = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-LocationY"]);
                                }
                                // For example, 600 - 10 - 5 - 64 gives Y = 521 for a
                                // bottom-aligned icon.
                                int Y = this.Height - this.Padding.Bottom - this.HeaderLeftIconBox.Margin.Bottom - this.HeaderLeftIconBox.Height + extraY;
                                this.HeaderLeftIconBox.Location = new System.Drawing.Point(location.X, Y);
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn("An Exception occurred when trying to set HeaderLeftIconBox LocationY!", ex);
                            }
                        }
                        else if (!this.HeaderLeftIconBox.Anchor.HasFlag(AnchorStyles.Top) && !this.HeaderLeftIconBox.Anchor.HasFlag(AnchorStyles.Bottom))
                        {
                            try
                            {
                                System.Drawing.Point location = this.HeaderLeftIconBox.Location;
                                int extraY = 0;
                                if (Config.ConfigOptionExistAndIsValidType("EnrollmentEnforcementClient-DisplayOptions-IconBox-LocationY", System.TypeCode.Int16))
                                {
                                    extraY = int.Parse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-LocationY"]);
                                }
                                // With no vertical flag, the icon is centered vertically by the
                                // same padded formula as the Top-and-Bottom case.
                                int Y = this.Padding.Top + ((this.Height - this.Padding.Top - this.HeaderLeftIconBox.Margin.Top - this.HeaderLeftIconBox.Height - this.HeaderLeftIconBox.Margin.Bottom - this.Padding.Bottom) / 2) + extraY;
                                this.HeaderLeftIconBox.Location = new System.Drawing.Point(location.X, Y);
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn("An Exception occurred when trying to set HeaderLeftIconBox LocationY!", ex);
                            }
                        }
                    }
                    if (bAdjustStyling)
                    {
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-IconBox-SizeMode"))
                        {
                            // Enum.TryParse is case-sensitive here, so "Zoom" is accepted but
                            // "zoom" leaves the size mode unchanged.
                            if (Enum.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-SizeMode"], out PictureBoxSizeMode sizeMode))
                            {
                                this.HeaderLeftIconBox.SizeMode = sizeMode;
                            }
                        }
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-IconBox-BackColor"))
                        {
                            // The icon box's back color follows the same Custom-or-name rules as
                            // the form. It shows wherever the image does not cover the box, for
                            // example beside a Zoom-scaled image.
                            if (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-BackColor"].Equals("Custom", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // All four icon box channels must pass every test. If any channel
                                // fails, the back color is left unchanged.
                                if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-IconBox-BackColorA")
                                    && Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-IconBox-BackColorR")
                                    && Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-IconBox-BackColorG")
                                    && Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-IconBox-BackColorB")
                                    && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-BackColorA"])
                                    && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-BackColorR"])
                                    && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-BackColorG"])
                                    && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-BackColorB"])
                                    && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-BackColorA"], out int A)
                                    && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-BackColorR"], out int R)
                                    && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-BackColorG"], out int G)
                                    && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-BackColorB"], out int B)
                                    && A >= 0 && A <= 255
                                    && R >= 0 && R <= 255
                                    && G >= 0 && G <= 255
                                    && B >= 0 && B <= 255
                                )
                                {
                                    this.HeaderLeftIconBox.BackColor = System.Drawing.Color.FromArgb(A, R, G, B);
                                }
                            }
                            else
                            {
                                // A known color name, matched ignoring case, is resolved with
                                // Color.FromName. Other names leave the color unchanged.
                                if (Enum.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-BackColor"], true, out KnownColor color))
                                {
                                    this.HeaderLeftIconBox.BackColor = System.Drawing.Color.FromName(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-BackColor"]);
                                }
                            }
                        }
                    }
                    if (bAdjustStyling)
                    {
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-IconBox-ForeColor"))
                        {
                            // The icon box's fore color uses the same rules as its back color,
                            // with the IconBox ForeColor options.
                            if (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-ForeColor"].Equals("Custom", StringComparison.InvariantCultureIgnoreCase))
                            {
                                if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-IconBox-ForeColorA")
                                    && Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-IconBox-ForeColorR")
                                    && Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-IconBox-ForeColorG")
                                    && Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-IconBox-ForeColorB")
                                    && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-ForeColorA"])
                                    && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-ForeColorR"])
                                    && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-ForeColorG"])
                                    && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-ForeColorB"])
                                    && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-ForeColorA"], out int A)
                                    && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-ForeColorR"], out int R)
                                    && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-ForeColorG"], out int G)
                                    && int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-ForeColorB"], out int B)
                                    && A >= 0 && A <= 255
                                    && R >= 0 && R <= 255
                                    && G >= 0 && G <= 255
                                    && B >= 0 && B <= 255
                                )
                                {
                                    this.HeaderLeftIconBox.ForeColor = System.Drawing.Color.FromArgb(A, R, G, B);
                                }
                            }
                            else
                            {
                                // For example, "Black" passes the KnownColor check and sets the
                                // fore color. "Blak" fails the check and changes nothing.
                                if (Enum.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-ForeColor"], true, out KnownColor color))
                                {
                                    this.HeaderLeftIconBox.ForeColor = System.Drawing.Color.FromName(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-ForeColor"]);
                                }
                            }
                        }
                    }
                    if (bAdjustStyling)
                    {
                        this.HeaderLeftIconBox.BorderStyle = BorderStyle.None;
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-IconBox-BorderVisible"))
                        {
                            bool.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-BorderVisible"], out bool borderVisible);
                        }
                    }
                    if (bAdjustStyling)
                    {
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-IconBox-BorderColor"))
                        {
                            Enum.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-BorderColor"], true, out KnownColor maximumBorderColor);
                        }
                    }
                    if (bAdjustStyling)
                    {
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-IconBox-BorderColorA"))
                        {
                            int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-BorderColorA"], out int maximumBorderA);
                        }
                    }
                    if (bAdjustStyling)
                    {
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-IconBox-BorderColorR"))
                        {
                            int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-BorderColorR"], out int maximumBorderR);
                        }
                    }
                    if (bAdjustStyling)
                    {
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-IconBox-BorderColorG"))
                        {
                            int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-BorderColorG"], out int maximumBorderG);
                        }
                    }
                    if (bAdjustStyling)
                    {
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-IconBox-BorderColorB"))
                        {
                            int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-BorderColorB"], out int maximumBorderB);
                        }
                    }
                    if (bAdjustStyling)
                    {
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-IconBox-BorderWidth"))
                        {
                            int.TryParse(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-BorderWidth"], out int maximumBorderWidth);
                        }
                    }
                    if (bAdjustStyling)
                    {
                        // The image option must be present and non-empty. The value is then read
                        // either as a file path with a prefix or as a resource name.
                        if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-IconBox-Image")
                            && !string.IsNullOrEmpty(Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-Image"]))
                        {
                            try
                            {
                                Image img = null;
                                string imgSetting = Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-IconBox-Image"];
                                // Values longer than four characters that contain a '.' after the
                                // first position go to the file branch. Everything else is looked
                                // up as a resource name. Under this test, a resource name that
                                // contains a dot is also read as a file.
                                if (imgSetting.Length > 4 && imgSetting.LastIndexOf(".") > 0)
                                {
                                    imgSetting = imgSetting.Substring(5); // skip the 5-character prefix, e.g. file:MyImage.jpg
                                    // The path must be non-empty, exist on disk and end with one
                                    // of the listed image extensions, compared ignoring case. A
                                    // relative path resolves against the process's current
                                    // directory. For example, "file:C:\img\logo.png" becomes
                                    // "C:\img\logo.png". The first five characters are dropped
                                    // without checking what they are.
                                    if (!string.IsNullOrEmpty(imgSetting)
                                        && File.Exists(imgSetting)
                                        && (imgSetting.EndsWith(".jpg", StringComparison.InvariantCultureIgnoreCase)
                                        || imgSetting.EndsWith(".jpeg", StringComparison.InvariantCultureIgnoreCase)
                                        || imgSetting.EndsWith(".png", StringComparison.InvariantCultureIgnoreCase)
                                        || imgSetting.EndsWith(".bmp", StringComparison.InvariantCultureIgnoreCase)
                                        || imgSetting.EndsWith(".gif", StringComparison.InvariantCultureIgnoreCase)
                                        || imgSetting.EndsWith(".tiff", StringComparison.InvariantCultureIgnoreCase)
                                        || imgSetting.EndsWith(".tif", StringComparison.InvariantCultureIgnoreCase)
                                        || imgSetting.EndsWith(".ico", StringComparison.InvariantCultureIgnoreCase)
                                        )
                                    )
                                    {
                                        // GDI+ decodes the file here. A corrupt file throws, which
                                        // sends control to the catch below.
                                        img = new Bitmap(imgSetting);
                                    }
                                }
                                else
                                {
                                    // The resource branch accepts only an exact Bitmap. Any other
                                    // object leaves img null, and the default image is used
                                    // instead.
                                    object imgObj = CommonResources.ResourceManager.GetObject(imgSetting);
                                    if (imgObj != null
                                        && imgObj.GetType().Equals(typeof(System.Drawing.Bitmap))
                                    )
                                    {
                                        img = (System.Drawing.Image)imgObj;
                                    }
                                }
                                // If no image was found by either branch, the icon box shows a
                                // built-in lock-and-key resource instead of staying empty.
                                if (img != null)
                                {
                                    this.HeaderLeftIconBox.Image = img;
                                }
                                else
                                {
                                    this.HeaderLeftIconBox.Image = CommonResources.Symbols_DarkBlue_White_Lock_Key_128x128;
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any exception while loading or assigning the image switches to a
                                // different built-in resource than the one used when nothing was
                                // found, and the pass continues.
                                this.HeaderLeftIconBox.Image = CommonResources.fp_logo;
                            }
                        }
                    }

                    // The title label and its panel are handed to the shared helper together with
                    // their option prefix, this form and the same three flags. This step runs
                    // last, after the form, the header panel and the icon box have all been sized,
                    // styled and placed.
                    LabelHelper.AdjustDisplaySettings("EnrollmentEnforcementClient-DisplayOptions-ApplicationTitle"
                        , this
                        , this.HeaderCenterApplicationTitleLabel
                        , this.HeaderCenterApplicationTitlePanel
                        , bAdjustSizing, bAdjustPositioning, bAdjustStyling);
                }
                catch (Exception unknownException)
                {
                    // Any exception that reaches this point ends the pass without rethrowing.
                    // Settings already applied stay in effect, later ones are skipped, and the
                    // using block still disposes the tracer.
                    return;
                }
            }
        }
    }
}

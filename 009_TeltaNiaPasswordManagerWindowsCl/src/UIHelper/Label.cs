/*
 * Reads a label's display options from the client configuration and applies them to a Telerik
 * RadLabel or a WinForms Label. Each option key is a caller-given prefix plus a fixed suffix such
 * as "-Visible" or "-MarginLeft". Both overloads run the same fixed order: flags and spacing
 * first, then anchor and dock, then a location worked out from the anchor inside the parent, then
 * a width stretched to the parent's right edge, then colors and font. An option that is missing or
 * fails to parse is skipped and leaves its property unchanged. Location and font failures are
 * caught and logged as warnings, so later steps still run.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using TeltaNia.Common.Logging;
using Telerik.WinControls.UI;
using TeltaNia.Common.Util;

namespace TeltaNia.PasswordManager.WindowsClient.Common.UIHelper {
    /// <summary>
    /// Holds only static helpers and no state besides the logger. Inside this class the name Label
    /// means this class, which is why the second overload must write System.Windows.Forms.Label in
    /// full.
    /// </summary>
    internal class Label {
        /// <summary>
        /// Receives the warnings written by the catch blocks below. None of those blocks rethrows,
        /// so a failed step never stops the steps after it.
        /// </summary>
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(Label));

        /// <summary>
        /// Applies every configured option for configPrefix to the Telerik label in one pass, or
        /// does nothing when adjustAll is false. parentControl supplies the width, height and
        /// padding used for positioning and for the width stretch. The centering formulas read the
        /// label's current Width and Height, so the label should already have its size when this is
        /// called.
        /// </summary>
        internal static void AdjustDisplaySettings(String configPrefix, System.Windows.Forms.Form form, RadLabel label, Control parentControl, bool adjustAll) {
            // With adjustAll false the method returns before reading any option, so no property of
            // the label changes.
            if (!adjustAll) {
                return;
            }
            // bTemp is the shared out target for the three boolean options. A value that
            // bool.TryParse rejects, such as "yes", leaves the property as it is.
            bool bTemp;
            // The key is the prefix plus a suffix, so prefix "MyLabel" reads the option
            // "MyLabel-Visible".
            if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-Visible") && bool.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-Visible"], out bTemp)) {
                label.Visible = bTemp;
            }
            if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-AutoSize") && bool.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-AutoSize"], out bTemp)) {
                label.AutoSize = bTemp;
            }
            if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-UseCompatibleTextRendering") && bool.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-UseCompatibleTextRendering"], out bTemp)) {
                label.UseCompatibleTextRendering = bTemp;
            }
            int iTemp;
            // Padding is a struct, so Margin and Padding hand back copies. Each side is changed on
            // the local copy and the whole value is then assigned back; writing label.Margin.Left
            // directly would not compile.
            Padding paddingTemp;
            // Sides are set one at a time. Configuring only MarginLeft = 8 keeps the existing
            // Right, Top and Bottom, and a value that is not an integer leaves that side alone.
            if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-MarginLeft") && int.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-MarginLeft"], out iTemp)) {
                paddingTemp = label.Margin;
                paddingTemp.Left = iTemp;
                label.Margin = paddingTemp;
            }
            if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-MarginRight") && int.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-MarginRight"], out iTemp)) {
                paddingTemp = label.Margin;
                paddingTemp.Right = iTemp;
                label.Margin = paddingTemp;
            }
            if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-MarginTop") && int.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-MarginTop"], out iTemp)) {
                paddingTemp = label.Margin;
                paddingTemp.Top = iTemp;
                label.Margin = paddingTemp;
            }
            if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-MarginBottom") && int.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-MarginBottom"], out iTemp)) {
                paddingTemp = label.Margin;
                paddingTemp.Bottom = iTemp;
                label.Margin = paddingTemp;
            }
            // Padding sides use the same copy, change and assign pattern as the margins above.
            if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-PaddingLeft") && int.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-PaddingLeft"], out iTemp)) {
                paddingTemp = label.Padding;
                paddingTemp.Left = iTemp;
                label.Padding = paddingTemp;
            }
            if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-PaddingRight") && int.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-PaddingRight"], out iTemp)) {
                paddingTemp = label.Padding;
                paddingTemp.Right = iTemp;
                label.Padding = paddingTemp;
            }
            if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-PaddingTop") && int.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-PaddingTop"], out iTemp)) {
                paddingTemp = label.Padding;
                paddingTemp.Top = iTemp;
                label.Padding = paddingTemp;
            }
            if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-PaddingBottom") && int.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-PaddingBottom"], out iTemp)) {
                paddingTemp = label.Padding;
                paddingTemp.Bottom = iTemp;
                label.Padding = paddingTemp;
            }
            // The anchor option is a list of AnchorStyles names joined by '|' and parsed without
            // regard to case, so "top|Left" gives Top | Left. Tokens that fail to parse are
            // dropped. If none parse, the anchor becomes None rather than keeping its old value.
            if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-Anchor")) {
                AnchorStyles anchorTemp = AnchorStyles.None;
                foreach (String flag in Config.WindowsClientConfigOptions[configPrefix + "-Anchor"].Split('|')) {
                    AnchorStyles anchor;
                    // HasFlag skips a flag that is already collected, so a repeated token such as
                    // "Left|Left" adds nothing.
                    if (Enum.TryParse(flag, true, out anchor) && !anchorTemp.HasFlag(anchor)) {
                        anchorTemp = anchorTemp | anchor;
                    }
                }
                // The anchor is replaced as a whole, so flags the label had before are gone unless
                // they are listed in the option.
                label.Anchor = anchorTemp;
            }
            DockStyle nDock;
            // Dock is one DockStyle name, parsed case-insensitively. An unknown name leaves Dock
            // unchanged.
            if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-Dock") && Enum.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-Dock"], true, out nDock)) {
                label.Dock = nDock;
            }
            // The horizontal case is chosen from the anchor the label has now, including a value
            // set just above. Both Left and Right, or neither, center the label in the parent's
            // padded width. Left alone pins it to the left padding, and Right alone pins it to the
            // right padding.
            if (label.Anchor.HasFlag(AnchorStyles.Left) && label.Anchor.HasFlag(AnchorStyles.Right)) {
                try {
                    int offset = 0;
                    // An offset is read only when the LocationX option passes the Int16 type
                    // check; otherwise it stays 0. A negative offset moves the label left and a
                    // positive one moves it right.
                    if (Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationX", TypeCode.Int16)) {
                        offset = Int32.Parse(Config.WindowsClientConfigOptions[configPrefix + "-LocationX"]);
                    }
                    // Example: parent Width 300 with padding 10 on each side, label Width 100 with
                    // margin 3 on each side, and no offset. Then (300 - 10 - 3 - 100 - 3 - 10) / 2
                    // = 87, so X = 10 + 87 = 97. Integer division drops the half when the
                    // difference is odd.
                    int normalizedLocX = parentControl.Padding.Left + (parentControl.Width - parentControl.Padding.Left - label.Margin.Left - label.Width - label.Margin.Right - parentControl.Padding.Right) / 2 + offset;
                    label.Location = new Point(normalizedLocX, label.Location.Y);
                } catch (System.Exception ex) {
                    Logger.Warn("An Exception occurred when trying to set LocationX!", ex);
                }
            } else if (label.Anchor.HasFlag(AnchorStyles.Left) && !label.Anchor.HasFlag(AnchorStyles.Right)) {
                try {
                    int offset = 0;
                    if (Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationX", TypeCode.Int16)) {
                        offset = Int32.Parse(Config.WindowsClientConfigOptions[configPrefix + "-LocationX"]);
                    }
                    // With the same numbers, a left-only anchor gives X = 10 + 3 = 13, plus any
                    // offset.
                    int normalizedLocX = parentControl.Padding.Left + label.Margin.Left + offset;
                    label.Location = new Point(normalizedLocX, label.Location.Y);
                } catch (System.Exception ex) {
                    Logger.Warn("An Exception occurred when trying to set LocationX!", ex);
                }
            } else if (!label.Anchor.HasFlag(AnchorStyles.Left) && label.Anchor.HasFlag(AnchorStyles.Right)) {
                try {
                    int offset = 0;
                    if (Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationX", TypeCode.Int16)) {
                        offset = Int32.Parse(Config.WindowsClientConfigOptions[configPrefix + "-LocationX"]);
                    }
                    // A right-only anchor puts the label's right margin against the parent's right
                    // padding: 300 - 10 - 3 - 100 = 187.
                    int normalizedLocX = parentControl.Width - parentControl.Padding.Right - label.Margin.Right - label.Width + offset;
                    label.Location = new Point(normalizedLocX, label.Location.Y);
                } catch (System.Exception ex) {
                    Logger.Warn("An Exception occurred when trying to set LocationX!", ex);
                }
            } else if (!label.Anchor.HasFlag(AnchorStyles.Left) && !label.Anchor.HasFlag(AnchorStyles.Right)) {
                try {
                    int offset = 0;
                    if (Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationX", TypeCode.Int16)) {
                        offset = Int32.Parse(Config.WindowsClientConfigOptions[configPrefix + "-LocationX"]);
                    }
                    // No horizontal anchor is handled like both anchors: the label is centered
                    // with the same formula, 97 in the example.
                    int normalizedLocX = parentControl.Padding.Left + (parentControl.Width - parentControl.Padding.Left - label.Margin.Left - label.Width - label.Margin.Right - parentControl.Padding.Right) / 2 + offset;
                    label.Location = new Point(normalizedLocX, label.Location.Y);
                } catch (System.Exception ex) {
                    Logger.Warn("An Exception occurred when trying to set LocationX!", ex);
                }
            }
            // Vertical placement mirrors the horizontal one. It uses Top and Bottom, Height, the
            // vertical margins and paddings, and the LocationY offset. Only Y is replaced, so the
            // X set above is kept.
            if (label.Anchor.HasFlag(AnchorStyles.Top) && label.Anchor.HasFlag(AnchorStyles.Bottom)) {
                try {
                    int offset = 0;
                    if (Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationY", TypeCode.Int16)) {
                        offset = Int32.Parse(Config.WindowsClientConfigOptions[configPrefix + "-LocationY"]);
                    }
                    // Example: parent Height 200 with padding 5 at top and bottom, label Height 20
                    // with margin 2 at top and bottom. Then (200 - 5 - 2 - 20 - 2 - 5) / 2 = 83,
                    // so Y = 5 + 83 = 88.
                    int normalizedLocY = parentControl.Padding.Top + (parentControl.Height - parentControl.Padding.Top - label.Margin.Top - label.Height - label.Margin.Bottom - parentControl.Padding.Bottom) / 2 + offset;
                    label.Location = new Point(label.Location.X, normalizedLocY);
                } catch (System.Exception ex) {
                    Logger.Warn("An Exception occurred when trying to set LocationY!", ex);
                }
            } else if (label.Anchor.HasFlag(AnchorStyles.Top) && !label.Anchor.HasFlag(AnchorStyles.Bottom)) {
                try {
                    int offset = 0;
                    if (Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationY", TypeCode.Int16)) {
                        offset = Int32.Parse(Config.WindowsClientConfigOptions[configPrefix + "-LocationY"]);
                    }
                    // With the same numbers, a top-only anchor gives Y = 5 + 2 = 7.
                    int normalizedLocY = parentControl.Padding.Top + label.Margin.Top + offset;
                    label.Location = new Point(label.Location.X, normalizedLocY);
                } catch (System.Exception ex) {
                    Logger.Warn("An Exception occurred when trying to set LocationY!", ex);
                }
            } else if (!label.Anchor.HasFlag(AnchorStyles.Top) && label.Anchor.HasFlag(AnchorStyles.Bottom)) {
                try {
                    int offset = 0;
                    if (Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationY", TypeCode.Int16)) {
                        offset = Int32.Parse(Config.WindowsClientConfigOptions[configPrefix + "-LocationY"]);
                    }
                    // A bottom-only anchor gives Y = 200 - 5 - 2 - 20 = 173.
                    int normalizedLocY = parentControl.Height - parentControl.Padding.Bottom - label.Margin.Bottom - label.Height + offset;
                    label.Location = new Point(label.Location.X, normalizedLocY);
                } catch (System.Exception ex) {
                    Logger.Warn("An Exception occurred when trying to set LocationY!", ex);
                }
            } else if (!label.Anchor.HasFlag(AnchorStyles.Top) && !label.Anchor.HasFlag(AnchorStyles.Bottom)) {
                try {
                    int offset = 0;
                    if (Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationY", TypeCode.Int16)) {
                        offset = Int32.Parse(Config.WindowsClientConfigOptions[configPrefix + "-LocationY"]);
                    }
                    // No vertical anchor centers the label the same way as both anchors, giving 88
                    // in the example.
                    int normalizedLocY = parentControl.Padding.Top + (parentControl.Height - parentControl.Padding.Top - label.Margin.Top - label.Height - label.Margin.Bottom - parentControl.Padding.Bottom) / 2 + offset;
                    label.Location = new Point(label.Location.X, normalizedLocY);
                } catch (System.Exception ex) {
                    Logger.Warn("An Exception occurred when trying to set LocationY!", ex);
                }
            }
            // Stretches the label from the X just set to the parent's right padding; this runs on
            // every call, even when no option exists. With X = 13, parent Width 300, right padding
            // 10 and right margin 3, the width becomes 300 - 13 - 3 - 10 = 274. The centering
            // above used the width the label had before this line.
            label.Width = parentControl.Width - label.Location.X - label.Margin.Right - parentControl.Padding.Right;
            // BackColor takes either "Custom", matched case-insensitively, or a KnownColor name.
            if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BackColor")) {
                if (Config.WindowsClientConfigOptions[configPrefix + "-BackColor"].Equals("Custom", StringComparison.InvariantCultureIgnoreCase)) {
                    int red, green, blue, alpha;
                    // For "Custom", all four of BackColorA, R, G and B must be present, pass
                    // ContainsOnlyNumbers, parse as Int32 and lie between 0 and 255. If any check
                    // fails, no color is set.
                    if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BackColorA") && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BackColorR") && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BackColorG") && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BackColorB")
                        && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[configPrefix + "-BackColorA"]) && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[configPrefix + "-BackColorR"])
                        && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[configPrefix + "-BackColorG"]) && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[configPrefix + "-BackColorB"])
                        && Int32.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-BackColorA"], out alpha) && Int32.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-BackColorR"], out red)
                        && Int32.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-BackColorG"], out green) && Int32.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-BackColorB"], out blue)
                        && alpha >= 0 && alpha <= 255 && red >= 0 && red <= 255 && green >= 0 && green <= 255 && blue >= 0 && blue <= 255) {
                        // For example, A=255, R=0, G=128, B=0 gives an opaque green. A=0 gives a
                        // fully transparent color.
                        label.BackColor = Color.FromArgb(alpha, red, green, blue);
                    }
                } else {
                    KnownColor knownColor;
                    // A name such as "ControlText" is first checked against KnownColor.
                    // Color.FromName then builds the color from the same string. A name that is
                    // not a KnownColor member leaves BackColor unchanged.
                    if (Enum.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-BackColor"], true, out knownColor)) {
                        label.BackColor = Color.FromName(Config.WindowsClientConfigOptions[configPrefix + "-BackColor"]);
                    }
                }
            }
            // ForeColor uses the same two forms and checks as BackColor, with keys ending in
            // ForeColorA, R, G and B.
            if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-ForeColor")) {
                if (Config.WindowsClientConfigOptions[configPrefix + "-ForeColor"].Equals("Custom", StringComparison.InvariantCultureIgnoreCase)) {
                    int red, green, blue, alpha;
                    if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-ForeColorA") && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-ForeColorR") && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-ForeColorG") && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-ForeColorB")
                        && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[configPrefix + "-ForeColorA"]) && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[configPrefix + "-ForeColorR"])
                        && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[configPrefix + "-ForeColorG"]) && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[configPrefix + "-ForeColorB"])
                        && Int32.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-ForeColorA"], out alpha) && Int32.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-ForeColorR"], out red)
                        && Int32.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-ForeColorG"], out green) && Int32.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-ForeColorB"], out blue)
                        && alpha >= 0 && alpha <= 255 && red >= 0 && red <= 255 && green >= 0 && green <= 255 && blue >= 0 && blue <= 255) {
                        label.ForeColor = Color.FromArgb(alpha, red, green, blue);
                    }
                } else {
                    KnownColor knownColor;
                    if (Enum.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-ForeColor"], true, out knownColor)) {
                        label.ForeColor = Color.FromName(Config.WindowsClientConfigOptions[configPrefix + "-ForeColor"]);
                    }
                }
            }
            // The Font option is a full font description read by FontConverter, such as "Arial,
            // 9pt, style=Bold". FontFamily, FontSize and FontStyle run after it and override only
            // the parts they name.
            if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-Font")) {
                FontConverter fc = new FontConverter();
                try {
                    // If the conversion throws, the warning is logged and the current font is
                    // kept.
                    Font fCustom = fc.ConvertFromString(Config.WindowsClientConfigOptions[configPrefix + "-Font"]) as Font;
                    label.Font = fCustom;
                } catch (System.Exception ex) {
                    Logger.Warn("An Exception occurred when trying to set Font!", ex);
                }
            }
            float fTemp;
            // Swaps only the family and keeps the current size and style. An unknown family name
            // makes the FontFamily constructor throw, and that is logged.
            if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-FontFamily")) {
                try {
                    FontFamily fFamily = new FontFamily(Config.WindowsClientConfigOptions[configPrefix + "-FontFamily"]);
                    Font fFont = label.Font;
                    label.Font = new Font(fFamily, fFont.Size, fFont.Style);
                } catch (System.Exception ex) {
                    Logger.Warn("An Exception occurred when trying to set FontFamily!", ex);
                }
            }
            if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-FontSize")) {
                try {
                    // float.Parse follows the current culture, so "10.5" can fail where the
                    // decimal separator is a comma. The failure is logged and the size is kept.
                    fTemp = float.Parse(Config.WindowsClientConfigOptions[configPrefix + "-FontSize"]);
                    Font fFont = label.Font;
                    label.Font = new Font(fFont.FontFamily, fTemp, fFont.Style);
                } catch (System.Exception ex) {
                    Logger.Warn("An Exception occurred when trying to set FontSize!", ex);
                }
            }
            // Builds a new Font from the label's current family, size and style on every call,
            // whether or not any font option was given.
            label.Font = new Font(label.Font.FontFamily, label.Font.Size, label.Font.Style);
            // FontStyle works like Anchor: names joined by '|', for example "Bold|Underline". It
            // starts from Regular, so the list replaces the current style instead of adding to it.
            // A list where no name parses yields Regular.
            if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-FontStyle")) {
                try {
                    FontStyle fsTemp = FontStyle.Regular;
                    foreach (String flag in Config.WindowsClientConfigOptions[configPrefix + "-FontStyle"].Split('|')) {
                        FontStyle fontStyle;
                        if (Enum.TryParse(flag, true, out fontStyle) && !fsTemp.HasFlag(fontStyle)) {
                            fsTemp = fsTemp | fontStyle;
                        }
                    }
                    Font fFont = label.Font;
                    // Family and size come from the font left by the earlier steps, so a FontSize
                    // set above survives the style change.
                    label.Font = new Font(fFont.FontFamily, fFont.Size, fsTemp);
                } catch (System.Exception ex) {
                    Logger.Warn("An Exception occurred when trying to set FontStyle!", ex);
                }
            }
        }

        /// <summary>
        /// Targets a plain WinForms label and splits the work into three independent switches.
        /// bAdjustStyling covers visibility, auto size, margins, padding, anchor, dock, colors and
        /// fonts. bAdjustPositioning covers Location, and bAdjustSizing covers the width stretch.
        /// With all three true, the assignments run in the same order as in the first overload.
        /// </summary>
        internal static void AdjustDisplaySettings(String configPrefix, System.Windows.Forms.Form form, System.Windows.Forms.Label label, Control parentControl, bool bAdjustSizing, bool bAdjustPositioning, bool bAdjustStyling) {
            bool bTemp;
            // Each styling step tests bAdjustStyling first, and && short-circuits, so with it
            // false no styling option is even read.
            if (bAdjustStyling && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-Visible") && bool.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-Visible"], out bTemp)) {
                label.Visible = bTemp;
            }
            if (bAdjustStyling && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-AutoSize") && bool.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-AutoSize"], out bTemp)) {
                label.AutoSize = bTemp;
            }
            if (bAdjustStyling && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-UseCompatibleTextRendering") && bool.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-UseCompatibleTextRendering"], out bTemp)) {
                label.UseCompatibleTextRendering = bTemp;
            }
            int iTemp;
            Padding paddingTemp;
            // Margins and padding use the same struct copy and assign-back pattern as the first
            // overload.
            if (bAdjustStyling && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-MarginLeft") && int.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-MarginLeft"], out iTemp)) {
                paddingTemp = label.Margin;
                paddingTemp.Left = iTemp;
                label.Margin = paddingTemp;
            }
            if (bAdjustStyling && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-MarginRight") && int.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-MarginRight"], out iTemp)) {
                paddingTemp = label.Margin;
                paddingTemp.Right = iTemp;
                label.Margin = paddingTemp;
            }
            if (bAdjustStyling && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-MarginTop") && int.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-MarginTop"], out iTemp)) {
                paddingTemp = label.Margin;
                paddingTemp.Top = iTemp;
                label.Margin = paddingTemp;
            }
            if (bAdjustStyling && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-MarginBottom") && int.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-MarginBottom"], out iTemp)) {
                paddingTemp = label.Margin;
                paddingTemp.Bottom = iTemp;
                label.Margin = paddingTemp;
            }
            if (bAdjustStyling && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-PaddingLeft") && int.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-PaddingLeft"], out iTemp)) {
                paddingTemp = label.Padding;
                paddingTemp.Left = iTemp;
                label.Padding = paddingTemp;
            }
            if (bAdjustStyling && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-PaddingRight") && int.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-PaddingRight"], out iTemp)) {
                paddingTemp = label.Padding;
                paddingTemp.Right = iTemp;
                label.Padding = paddingTemp;
            }
            if (bAdjustStyling && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-PaddingTop") && int.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-PaddingTop"], out iTemp)) {
                paddingTemp = label.Padding;
                paddingTemp.Top = iTemp;
                label.Padding = paddingTemp;
            }
            if (bAdjustStyling && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-PaddingBottom") && int.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-PaddingBottom"], out iTemp)) {
                paddingTemp = label.Padding;
                paddingTemp.Bottom = iTemp;
                label.Padding = paddingTemp;
            }
            // When styling runs, the anchor set here is the one the positioning block reads a few
            // steps later. With styling off, positioning uses whatever anchor the label already
            // has.
            if (bAdjustStyling && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-Anchor")) {
                AnchorStyles anchorTemp = AnchorStyles.None;
                foreach (String flag in Config.WindowsClientConfigOptions[configPrefix + "-Anchor"].Split('|')) {
                    AnchorStyles anchor;
                    if (Enum.TryParse(flag, true, out anchor) && !anchorTemp.HasFlag(anchor)) {
                        anchorTemp = anchorTemp | anchor;
                    }
                }
                label.Anchor = anchorTemp;
            }
            DockStyle nDock;
            // Dock is set only under styling, before positioning; positioning still assigns
            // Location whatever Dock holds.
            if (bAdjustStyling && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-Dock") && Enum.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-Dock"], true, out nDock)) {
                label.Dock = nDock;
            }

            // Uses the same anchor cases and formulas as the first overload. Each case has its own
            // try block, so a bad LocationX does not stop LocationY.
            if (bAdjustPositioning) {
                if (label.Anchor.HasFlag(AnchorStyles.Left) && label.Anchor.HasFlag(AnchorStyles.Right)) {
                    try {
                        int offset = 0;
                        if (Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationX", TypeCode.Int16)) {
                            offset = Int32.Parse(Config.WindowsClientConfigOptions[configPrefix + "-LocationX"]);
                        }
                        int normalizedLocX = parentControl.Padding.Left + (parentControl.Width - parentControl.Padding.Left - label.Margin.Left - label.Width - label.Margin.Right - parentControl.Padding.Right) / 2 + offset;
                        label.Location = new Point(normalizedLocX, label.Location.Y);
                    } catch (System.Exception ex) {
                        Logger.Warn("An Exception occurred when trying to set LocationX!", ex);
                    }
                } else if (label.Anchor.HasFlag(AnchorStyles.Left) && !label.Anchor.HasFlag(AnchorStyles.Right)) {
                    try {
                        int offset = 0;
                        if (Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationX", TypeCode.Int16)) {
                            offset = Int32.Parse(Config.WindowsClientConfigOptions[configPrefix + "-LocationX"]);
                        }
                        // Left-only anchor: X = parent left padding + label left margin + offset,
                        // e.g. 10 + 3 = 13.
                        int normalizedLocX = parentControl.Padding.Left + label.Margin.Left + offset;
                        label.Location = new Point(normalizedLocX, label.Location.Y);
                    } catch (System.Exception ex) {
                        Logger.Warn("An Exception occurred when trying to set LocationX!", ex);
                    }
                } else if (!label.Anchor.HasFlag(AnchorStyles.Left) && label.Anchor.HasFlag(AnchorStyles.Right)) {
                    try {
                        int offset = 0;
                        if (Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationX", TypeCode.Int16)) {
                            offset = Int32.Parse(Config.WindowsClientConfigOptions[configPrefix + "-LocationX"]);
                        }
                        // Right-only anchor: e.g. 300 - 10 - 3 - 100 = 187 for the numbers used
                        // above.
                        int normalizedLocX = parentControl.Width - parentControl.Padding.Right - label.Margin.Right - label.Width + offset;
                        label.Location = new Point(normalizedLocX, label.Location.Y);
                    } catch (System.Exception ex) {
                        Logger.Warn("An Exception occurred when trying to set LocationX!", ex);
                    }
                } else if (!label.Anchor.HasFlag(AnchorStyles.Left) && !label.Anchor.HasFlag(AnchorStyles.Right)) {
                    try {
                        int offset = 0;
                        if (Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationX", TypeCode.Int16)) {
                            offset = Int32.Parse(Config.WindowsClientConfigOptions[configPrefix + "-LocationX"]);
                        }
                        int normalizedLocX = parentControl.Padding.Left + (parentControl.Width - parentControl.Padding.Left - label.Margin.Left - label.Width - label.Margin.Right - parentControl.Padding.Right) / 2 + offset;
                        label.Location = new Point(normalizedLocX, label.Location.Y);
                    } catch (System.Exception ex) {
                        Logger.Warn("An Exception occurred when trying to set LocationX!", ex);
                    }
                }

                // Y is worked out after X and replaces only the Y coordinate.
                if (label.Anchor.HasFlag(AnchorStyles.Top) && label.Anchor.HasFlag(AnchorStyles.Bottom)) {
                    try {
                        int offset = 0;
                        if (Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationY", TypeCode.Int16)) {
                            offset = Int32.Parse(Config.WindowsClientConfigOptions[configPrefix + "-LocationY"]);
                        }
                        int normalizedLocY = parentControl.Padding.Top + (parentControl.Height - parentControl.Padding.Top - label.Margin.Top - label.Height - label.Margin.Bottom - parentControl.Padding.Bottom) / 2 + offset;
                        label.Location = new Point(label.Location.X, normalizedLocY);
                    } catch (System.Exception ex) {
                        Logger.Warn("An Exception occurred when trying to set LocationY!", ex);
                    }
                } else if (label.Anchor.HasFlag(AnchorStyles.Top) && !label.Anchor.HasFlag(AnchorStyles.Bottom)) {
                    try {
                        int offset = 0;
                        if (Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationY", TypeCode.Int16)) {
                            offset = Int32.Parse(Config.WindowsClientConfigOptions[configPrefix + "-LocationY"]);
                        }
                        int normalizedLocY = parentControl.Padding.Top + label.Margin.Top + offset;
                        label.Location = new Point(label.Location.X, normalizedLocY);
                    } catch (System.Exception ex) {
                        Logger.Warn("An Exception occurred when trying to set LocationY!", ex);
                    }
                } else if (!label.Anchor.HasFlag(AnchorStyles.Top) && label.Anchor.HasFlag(AnchorStyles.Bottom)) {
                    try {
                        int offset = 0;
                        if (Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationY", TypeCode.Int16)) {
                            offset = Int32.Parse(Config.WindowsClientConfigOptions[configPrefix + "-LocationY"]);
                        }
                        // Bottom-only anchor: e.g. 200 - 5 - 2 - 20 = 173.
                        int normalizedLocY = parentControl.Height - parentControl.Padding.Bottom - label.Margin.Bottom - label.Height + offset;
                        label.Location = new Point(label.Location.X, normalizedLocY);
                    } catch (System.Exception ex) {
                        Logger.Warn("An Exception occurred when trying to set LocationY!", ex);
                    }
                } else if (!label.Anchor.HasFlag(AnchorStyles.Top) && !label.Anchor.HasFlag(AnchorStyles.Bottom)) {
                    try {
                        int offset = 0;
                        if (Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationY", TypeCode.Int16)) {
                            offset = Int32.Parse(Config.WindowsClientConfigOptions[configPrefix + "-LocationY"]);
                        }
                        int normalizedLocY = parentControl.Padding.Top + (parentControl.Height - parentControl.Padding.Top - label.Margin.Top - label.Height - label.Margin.Bottom - parentControl.Padding.Bottom) / 2 + offset;
                        label.Location = new Point(label.Location.X, normalizedLocY);
                    } catch (System.Exception ex) {
                        Logger.Warn("An Exception occurred when trying to set LocationY!", ex);
                    }
                }
            }

            // Sizing reads label.Location.X. Calling with bAdjustSizing true and
            // bAdjustPositioning false stretches the width from the label's existing X.
            if (bAdjustSizing) {
                label.Width = parentControl.Width - label.Location.X - label.Margin.Right - parentControl.Padding.Right;
            }

            // Colors follow the same "Custom" or KnownColor rules as the first overload, and only
            // when styling is on.
            if (bAdjustStyling && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BackColor")) {
                if (Config.WindowsClientConfigOptions[configPrefix + "-BackColor"].Equals("Custom", StringComparison.InvariantCultureIgnoreCase)) {
                    int red, green, blue, alpha;
                    if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BackColorA") && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BackColorR") && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BackColorG") && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BackColorB")
                        && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[configPrefix + "-BackColorA"]) && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[configPrefix + "-BackColorR"])
                        && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[configPrefix + "-BackColorG"]) && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[configPrefix + "-BackColorB"])
                        && Int32.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-BackColorA"], out alpha) && Int32.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-BackColorR"], out red)
                        && Int32.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-BackColorG"], out green) && Int32.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-BackColorB"], out blue)
                        && alpha >= 0 && alpha <= 255 && red >= 0 && red <= 255 && green >= 0 && green <= 255 && blue >= 0 && blue <= 255) {
                        label.BackColor = Color.FromArgb(alpha, red, green, blue);
                    }
                } else {
                    KnownColor knownColor;
                    // If the name is not a KnownColor member, BackColor is left unchanged.
                    if (Enum.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-BackColor"], true, out knownColor)) {
                        label.BackColor = Color.FromName(Config.WindowsClientConfigOptions[configPrefix + "-BackColor"]);
                    }
                }
            }

            if (bAdjustStyling && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-ForeColor")) {
                if (Config.WindowsClientConfigOptions[configPrefix + "-ForeColor"].Equals("Custom", StringComparison.InvariantCultureIgnoreCase)) {
                    int red, green, blue, alpha;
                    if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-ForeColorA") && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-ForeColorR") && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-ForeColorG") && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-ForeColorB")
                        && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[configPrefix + "-ForeColorA"]) && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[configPrefix + "-ForeColorR"])
                        && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[configPrefix + "-ForeColorG"]) && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[configPrefix + "-ForeColorB"])
                        && Int32.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-ForeColorA"], out alpha) && Int32.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-ForeColorR"], out red)
                        && Int32.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-ForeColorG"], out green) && Int32.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-ForeColorB"], out blue)
                        && alpha >= 0 && alpha <= 255 && red >= 0 && red <= 255 && green >= 0 && green <= 255 && blue >= 0 && blue <= 255) {
                        // The color is set only when every component passed all checks, for
                        // example A=255, R=255, G=255, B=255 for opaque white.
                        label.ForeColor = Color.FromArgb(alpha, red, green, blue);
                    }
                } else {
                    KnownColor knownColor;
                    if (Enum.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-ForeColor"], true, out knownColor)) {
                        label.ForeColor = Color.FromName(Config.WindowsClientConfigOptions[configPrefix + "-ForeColor"]);
                    }
                }
            }

            // Font, FontFamily, FontSize and FontStyle apply in this order, each starting from the
            // font the step before left.
            if (bAdjustStyling && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-Font")) {
                FontConverter fc = new FontConverter();
                try {
                    Font fCustom = fc.ConvertFromString(Config.WindowsClientConfigOptions[configPrefix + "-Font"]) as Font;
                    label.Font = fCustom;
                } catch (System.Exception ex) {
                    Logger.Warn("An Exception occurred when trying to set Font!", ex);
                }
            }
            float fTemp;
            if (bAdjustStyling && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-FontFamily")) {
                try {
                    FontFamily fFamily = new FontFamily(Config.WindowsClientConfigOptions[configPrefix + "-FontFamily"]);
                    Font fFont = label.Font;
                    // Keeps the size and style from the Font option or from the label's existing
                    // font.
                    label.Font = new Font(fFamily, fFont.Size, fFont.Style);
                } catch (System.Exception ex) {
                    Logger.Warn("An Exception occurred when trying to set FontFamily!", ex);
                }
            }
            // The FontSize step and the Font rebuild share one bAdjustStyling check, so the
            // rebuild happens only when styling is on.
            if (bAdjustStyling) {
                if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-FontSize")) {
                    try {
                        fTemp = float.Parse(Config.WindowsClientConfigOptions[configPrefix + "-FontSize"]);
                        Font fFont = label.Font;
                        label.Font = new Font(fFont.FontFamily, fTemp, fFont.Style);
                    } catch (System.Exception ex) {
                        Logger.Warn("An Exception occurred when trying to set FontSize!", ex);
                    }
                }
                label.Font = new Font(label.Font.FontFamily, label.Font.Size, label.Font.Style);
            }
            // The configured list replaces the whole style, so "Italic" on a bold font gives
            // italic only.
            if (bAdjustStyling && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-FontStyle")) {
                try {
                    FontStyle fsTemp = FontStyle.Regular;
                    foreach (String flag in Config.WindowsClientConfigOptions[configPrefix + "-FontStyle"].Split('|')) {
                        FontStyle fontStyle;
                        // Tokens that fail to parse, and repeats of a flag already collected, add
                        // nothing.
                        if (Enum.TryParse(flag, true, out fontStyle) && !fsTemp.HasFlag(fontStyle)) {
                            fsTemp = fsTemp | fontStyle;
                        }
                    }
                    Font fFont = label.Font;
                    label.Font = new Font(fFont.FontFamily, fFont.Size, fsTemp);
                } catch (System.Exception ex) {
                    Logger.Warn("An Exception occurred when trying to set FontStyle!", ex);
                }
            }
        }
    }
}

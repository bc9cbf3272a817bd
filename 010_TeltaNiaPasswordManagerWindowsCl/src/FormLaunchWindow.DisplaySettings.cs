/*
 * Applies display settings from configuration to the launch window: the form itself, eight nested
 * layout panels, an icon box and two text labels. A single virtual method runs a fixed sequence.
 * First comes the form-level adjustment, then a background color for each panel read from
 * WindowsClientConfigOptions, then the icon box, then the header label, and last the detail label,
 * whose starting font size depends on the size chosen for the header. Color options are validated
 * one panel at a time, and an invalid one is skipped without a log entry, so that panel keeps its
 * current color. The whole sequence shares one try block, so an exception is logged and the
 * remaining steps are abandoned.
 */
using System;
using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using UIHelper = TeltaNia.PasswordManager.WindowsClient.Common.UIHelper;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using System.Drawing;
using System.Windows.Forms;
using log4net;

namespace TeltaNia.PasswordManager.WindowsClient.CredentialProvider
{
    public partial class FormLaunchWindow : RadForm
	{
        /// <summary>
        /// The three flags are passed unchanged to each UIHelper adjustment call and are not tested
        /// anywhere else here. Panel colors and label texts are applied whatever the flags say.
        /// Because the method is virtual, a derived form can replace or extend this sequence.
        /// </summary>
        protected virtual void CustomizeDisplaySettings(bool bAdjustSizing, bool bAdjustPositioning, bool bAdjustStyling)
        {
            // The tracer is held by a using statement. It is disposed when the block exits, both
            // on the normal path and after the catch below has logged an exception.
            using (Tracer.GetTracer(Logger))
            {
                // One try covers every step. If, for example, the icon box adjustment throws, the
                // panel colors already applied stay in place, but both labels' text and font
                // fitting are skipped.
                try
                {
                    // The interpolated message is built only when debug logging is on, so ordinary
                    // calls do not pay for string formatting.
                    if (Logger.IsDebugEnabled) Logger.Debug($"CustomizeDisplaySettings called with AdjustSizing={bAdjustSizing}, AdjustPositioning={bAdjustPositioning}, AdjustStyling={bAdjustStyling}");

                    // The screen bounds are captured once at the start and used only for the
                    // optional resolution line appended to the detail text near the end. Bounds
                    // covers the whole primary screen, taskbar included, not just its working
                    // area.
                    var rectangle = Screen.PrimaryScreen.Bounds;

                    // The form-wide adjustment runs before any panel, icon or label step. The form
                    // Width and Height it leaves behind are what the optional resolution line
                    // later reports after the double slash.
                    UIHelper.Form.AdjustDisplaySettings("LaunchWindow", this, bAdjustSizing, bAdjustPositioning, bAdjustStyling);

                    // OuterFrame
                    if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-OuterFrame-BackColor"))
                    {
                        // For the outer frame, the value "Custom" in any letter case selects the
                        // four-channel path. Any other value is treated as a color name in the
                        // else branch.
                        if (string.Equals(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-OuterFrame-BackColor"], "Custom", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // The A, R, G and B options must all be present, non-null, pass
                            // ContainsOnlyNumbers and parse as int. The && chain stops at the
                            // first failure, so the out variables are only read when every parse
                            // has succeeded. A missing B option, for instance, leaves the outer
                            // frame color unchanged and writes nothing to the log.
                            if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-OuterFrame-BackColorA") &&
                                Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-OuterFrame-BackColorR") &&
                                Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-OuterFrame-BackColorG") &&
                                Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-OuterFrame-BackColorB") &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-OuterFrame-BackColorA"].ContainsOnlyNumbers() &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-OuterFrame-BackColorR"].ContainsOnlyNumbers() &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-OuterFrame-BackColorG"].ContainsOnlyNumbers() &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-OuterFrame-BackColorB"].ContainsOnlyNumbers() &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-OuterFrame-BackColorA"], out var backColorAA) &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-OuterFrame-BackColorR"], out var backColorAR) &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-OuterFrame-BackColorG"], out var backColorAG) &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-OuterFrame-BackColorB"], out var backColorAB))
                            {
                                // A digit-only string such as "300" parses as an int, so each
                                // channel is range-checked to 0–255, which is the range
                                // Color.FromArgb accepts. Without this check, FromArgb would throw
                                // ArgumentException, the outer catch would take it, and every
                                // later step would be skipped.
                                if ((backColorAA >= 0 && backColorAA <= 255) &&
                                    (backColorAR >= 0 && backColorAR <= 255) &&
                                    (backColorAG >= 0 && backColorAG <= 255) &&
                                    (backColorAB >= 0 && backColorAB <= 255))
                                {
                                    // Arguments go in alpha, red, green, blue order, matching the
                                    // key suffixes. Example: A=255, R=0, G=120, B=215 gives an
                                    // opaque blue, while A=0 gives a fully transparent color
                                    // whatever the RGB values are.
                                    TableLayoutPanelOuterFrame.BackColor = Color.FromArgb(backColorAA, backColorAR, backColorAG, backColorAB);
                                }
                            }
                        }
                        else
                        {
                            // Checks case-insensitively that the value names a KnownColor member,
                            // such as "steelblue" or "Control". A name that is not a member, such
                            // as "Bluish", leaves the color unchanged. The parsed knownColor value
                            // is only a gate and is not used afterwards.
                            if (Enum.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-OuterFrame-BackColor"], true, out KnownColor knownColor))
                            {
                                // The color is built from the raw configured string rather than
                                // from the parsed enum value.
                                TableLayoutPanelOuterFrame.BackColor = Color.FromName(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-OuterFrame-BackColor"]);
                            }
                        }
                    }

                    // MiddleFrame
                    if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-MiddleFrame-BackColor"))
                    {
                        // The middle frame follows the same rules but targets
                        // TableLayoutPanelMiddleFrame. Each panel block is independent, so an
                        // invalid middle-frame option does not stop the inner frame or any later
                        // block from being applied.
                        if (string.Equals(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-MiddleFrame-BackColor"], "Custom", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Only keys with the MiddleFrame segment are read here; no channel
                            // value is shared between panels. A custom color therefore has to
                            // repeat all four channel keys for each panel that uses it.
                            if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-MiddleFrame-BackColorA") &&
                                Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-MiddleFrame-BackColorR") &&
                                Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-MiddleFrame-BackColorG") &&
                                Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-MiddleFrame-BackColorB") &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-MiddleFrame-BackColorA"].ContainsOnlyNumbers() &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-MiddleFrame-BackColorR"].ContainsOnlyNumbers() &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-MiddleFrame-BackColorG"].ContainsOnlyNumbers() &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-MiddleFrame-BackColorB"].ContainsOnlyNumbers() &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-MiddleFrame-BackColorA"], out var backColorMA) &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-MiddleFrame-BackColorR"], out var backColorMR) &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-MiddleFrame-BackColorG"], out var backColorMG) &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-MiddleFrame-BackColorB"], out var backColorMB))
                            {
                                // Example: R=256 parses successfully but fails here, so the middle
                                // frame keeps its previous color even when A, G and B are valid.
                                if ((backColorMA >= 0 && backColorMA <= 255) &&
                                    (backColorMR >= 0 && backColorMR <= 255) &&
                                    (backColorMG >= 0 && backColorMG <= 255) &&
                                    (backColorMB >= 0 && backColorMB <= 255))
                                {
                                    // All four channels are known to be in range at this point, so
                                    // this FromArgb call cannot throw.
                                    TableLayoutPanelMiddleFrame.BackColor = Color.FromArgb(backColorMA, backColorMR, backColorMG, backColorMB);
                                }
                            }
                        }
                        else
                        {
                            // If an empty string gets past the outer existence check,
                            // Enum.TryParse rejects it and nothing is assigned.
                            if (Enum.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-MiddleFrame-BackColor"], true, out KnownColor knownColor))
                            {
                                // The color is again built from the raw configured text, so the
                                // spelling in the config file is what gets passed to
                                // Color.FromName.
                                TableLayoutPanelMiddleFrame.BackColor = Color.FromName(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-MiddleFrame-BackColor"]);
                            }
                        }
                    }


                    // InnerFrame
                    if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-InnerFrame-BackColor"))
                    {
                        // The InnerFrame options color TableLayoutPanelInnerFrame, using the same
                        // Custom-or-name choice.
                        if (string.Equals(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-InnerFrame-BackColor"], "Custom", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Each panel block uses its own set of out variables, so the values
                            // checked in the range test below are the ones parsed in this
                            // condition.
                            if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-InnerFrame-BackColorA") &&
                                Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-InnerFrame-BackColorR") &&
                                Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-InnerFrame-BackColorG") &&
                                Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-InnerFrame-BackColorB") &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-InnerFrame-BackColorA"].ContainsOnlyNumbers() &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-InnerFrame-BackColorR"].ContainsOnlyNumbers() &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-InnerFrame-BackColorG"].ContainsOnlyNumbers() &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-InnerFrame-BackColorB"].ContainsOnlyNumbers() &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-InnerFrame-BackColorA"], out var backColorIA) &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-InnerFrame-BackColorR"], out var backColorIR) &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-InnerFrame-BackColorG"], out var backColorIG) &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-InnerFrame-BackColorB"], out var backColorIB))
                            {
                                // Example: A=128, R=255, G=255, B=255 passes and gives a
                                // half-transparent white inner frame.
                                if ((backColorIA >= 0 && backColorIA <= 255) &&
                                    (backColorIR >= 0 && backColorIR <= 255) &&
                                    (backColorIG >= 0 && backColorIG <= 255) &&
                                    (backColorIB >= 0 && backColorIB <= 255))
                                {
                                    TableLayoutPanelInnerFrame.BackColor = Color.FromArgb(backColorIA, backColorIR, backColorIG, backColorIB);
                                }
                            }
                        }
                        else
                        {
                            // A value that is neither "Custom" nor a KnownColor member, such as
                            // "#FF0000", falls through both branches, and the inner frame keeps
                            // its color.
                            if (Enum.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-InnerFrame-BackColor"], true, out KnownColor knownColor))
                            {
                                TableLayoutPanelInnerFrame.BackColor = Color.FromName(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-InnerFrame-BackColor"]);
                            }
                        }
                    }


                    // ContentPanel
                    if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-ContentPanel-BackColor"))
                    {
                        // The ContentPanel keys color TableLayoutPanelContentSplitPanel, not a
                        // control with ContentPanel in its name. That same split panel is later
                        // passed as the container for the icon box adjustment.
                        if (string.Equals(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-ContentPanel-BackColor"], "Custom", StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-ContentPanel-BackColorA") &&
                                Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-ContentPanel-BackColorR") &&
                                Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-ContentPanel-BackColorG") &&
                                Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-ContentPanel-BackColorB") &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-ContentPanel-BackColorA"].ContainsOnlyNumbers() &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-ContentPanel-BackColorR"].ContainsOnlyNumbers() &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-ContentPanel-BackColorG"].ContainsOnlyNumbers() &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-ContentPanel-BackColorB"].ContainsOnlyNumbers() &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-ContentPanel-BackColorA"], out var backColorCA) &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-ContentPanel-BackColorR"], out var backColorCR) &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-ContentPanel-BackColorG"], out var backColorCG) &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-ContentPanel-BackColorB"], out var backColorCB))
                            {
                                // All four channels must pass together. One out-of-range value
                                // discards the other three as well, with no partial color.
                                if ((backColorCA >= 0 && backColorCA <= 255) &&
                                    (backColorCR >= 0 && backColorCR <= 255) &&
                                    (backColorCG >= 0 && backColorCG <= 255) &&
                                    (backColorCB >= 0 && backColorCB <= 255))
                                {
                                    TableLayoutPanelContentSplitPanel.BackColor = Color.FromArgb(backColorCA, backColorCR, backColorCG, backColorCB);
                                }
                            }
                        }
                        else
                        {
                            if (Enum.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-ContentPanel-BackColor"], true, out KnownColor knownColor))
                            {
                                // Name path for the content split panel. The raw config string,
                                // not the enum value, becomes the color.
                                TableLayoutPanelContentSplitPanel.BackColor = Color.FromName(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-ContentPanel-BackColor"]);
                            }
                        }
                    }


                    // IconBoxPanel
                    if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-IconBoxPanel-BackColor"))
                    {
                        // The IconBoxPanel keys color TableLayoutPanelIconBoxPanel.
                        if (string.Equals(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-IconBoxPanel-BackColor"], "Custom", StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-IconBoxPanel-BackColorA") &&
                                Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-IconBoxPanel-BackColorR") &&
                                Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-IconBoxPanel-BackColorG") &&
                                Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-IconBoxPanel-BackColorB") &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-IconBoxPanel-BackColorA"].ContainsOnlyNumbers() &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-IconBoxPanel-BackColorR"].ContainsOnlyNumbers() &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-IconBoxPanel-BackColorG"].ContainsOnlyNumbers() &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-IconBoxPanel-BackColorB"].ContainsOnlyNumbers() &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-IconBoxPanel-BackColorA"], out var backColorIBPA) &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-IconBoxPanel-BackColorR"], out var backColorIBPR) &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-IconBoxPanel-BackColorG"], out var backColorIBPG) &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-IconBoxPanel-BackColorB"], out var backColorIBPB))
                            {
                                // The range test is needed even after ContainsOnlyNumbers and
                                // TryParse, because digits alone do not bound the value.
                                if ((backColorIBPA >= 0 && backColorIBPA <= 255) &&
                                    (backColorIBPR >= 0 && backColorIBPR <= 255) &&
                                    (backColorIBPG >= 0 && backColorIBPG <= 255) &&
                                    (backColorIBPB >= 0 && backColorIBPB <= 255))
                                {
                                    TableLayoutPanelIconBoxPanel.BackColor = Color.FromArgb(backColorIBPA, backColorIBPR, backColorIBPG, backColorIBPB);
                                }
                            }
                        }
                        else
                        {
                            if (Enum.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-IconBoxPanel-BackColor"], true, out KnownColor knownColor))
                            {
                                TableLayoutPanelIconBoxPanel.BackColor = Color.FromName(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-IconBoxPanel-BackColor"]);
                            }
                        }
                    }

                    // LabelPanel
                    if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-LabelPanel-BackColor"))
                    {
                        // The LabelPanel keys color TableLayoutPanelLabelSplitPanel, the panel
                        // that holds the header and detail label panels colored in the next two
                        // blocks.
                        if (string.Equals(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-LabelPanel-BackColor"], "Custom", StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-LabelPanel-BackColorA") &&
                                Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-LabelPanel-BackColorR") &&
                                Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-LabelPanel-BackColorG") &&
                                Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-LabelPanel-BackColorB") &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-LabelPanel-BackColorA"].ContainsOnlyNumbers() &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-LabelPanel-BackColorR"].ContainsOnlyNumbers() &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-LabelPanel-BackColorG"].ContainsOnlyNumbers() &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-LabelPanel-BackColorB"].ContainsOnlyNumbers() &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-LabelPanel-BackColorA"], out var backColorLPA) &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-LabelPanel-BackColorR"], out var backColorLPR) &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-LabelPanel-BackColorG"], out var backColorLPG) &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-LabelPanel-BackColorB"], out var backColorLPB))
                            {
                                // Example: channels 255, 240, 240, 240 pass and give an opaque
                                // light grey label area.
                                if ((backColorLPA >= 0 && backColorLPA <= 255) &&
                                    (backColorLPR >= 0 && backColorLPR <= 255) &&
                                    (backColorLPG >= 0 && backColorLPG <= 255) &&
                                    (backColorLPB >= 0 && backColorLPB <= 255))
                                {
                                    TableLayoutPanelLabelSplitPanel.BackColor = Color.FromArgb(backColorLPA, backColorLPR, backColorLPG, backColorLPB);
                                }
                            }
                        }
                        else
                        {
                            if (Enum.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-LabelPanel-BackColor"], true, out KnownColor knownColor))
                            {
                                TableLayoutPanelLabelSplitPanel.BackColor = Color.FromName(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-LabelPanel-BackColor"]);
                            }
                        }
                    }


                    // HeaderLabelPanel
                    if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-HeaderLabelPanel-BackColor"))
                    {
                        // The HeaderLabelPanel keys color TableLayoutPanelLabelHeaderTextPanel.
                        // That panel's Width and Height are also the area the header font is
                        // fitted into below.
                        if (string.Equals(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-HeaderLabelPanel-BackColor"], "Custom", StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-HeaderLabelPanel-BackColorA") &&
                                Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-HeaderLabelPanel-BackColorR") &&
                                Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-HeaderLabelPanel-BackColorG") &&
                                Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-HeaderLabelPanel-BackColorB") &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-HeaderLabelPanel-BackColorA"].ContainsOnlyNumbers() &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-HeaderLabelPanel-BackColorR"].ContainsOnlyNumbers() &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-HeaderLabelPanel-BackColorG"].ContainsOnlyNumbers() &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-HeaderLabelPanel-BackColorB"].ContainsOnlyNumbers() &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-HeaderLabelPanel-BackColorA"], out var backColorHPA) &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-HeaderLabelPanel-BackColorR"], out var backColorHPR) &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-HeaderLabelPanel-BackColorG"], out var backColorHPG) &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-HeaderLabelPanel-BackColorB"], out var backColorHPB))
                            {
                                // A value parsed as negative would fail this test;
                                // ContainsOnlyNumbers is also applied to every channel before
                                // parsing.
                                if ((backColorHPA >= 0 && backColorHPA <= 255) &&
                                    (backColorHPR >= 0 && backColorHPR <= 255) &&
                                    (backColorHPG >= 0 && backColorHPG <= 255) &&
                                    (backColorHPB >= 0 && backColorHPB <= 255))
                                {
                                    TableLayoutPanelLabelHeaderTextPanel.BackColor = Color.FromArgb(backColorHPA, backColorHPR, backColorHPG, backColorHPB);
                                }
                            }
                        }
                        else
                        {
                            if (Enum.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-HeaderLabelPanel-BackColor"], true, out KnownColor knownColor))
                            {
                                TableLayoutPanelLabelHeaderTextPanel.BackColor = Color.FromName(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-HeaderLabelPanel-BackColor"]);
                            }
                        }
                    }


                    // DetailLabelPanel
                    if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-DetailLabelPanel-BackColor"))
                    {
                        // The DetailLabelPanel keys color TableLayoutPanelLabelDetailTextPanel.
                        // Unlike the header, the detail font fitting below uses the label's own
                        // size, not this panel's.
                        if (string.Equals(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-DetailLabelPanel-BackColor"], "Custom", StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-DetailLabelPanel-BackColorA") &&
                                Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-DetailLabelPanel-BackColorR") &&
                                Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-DetailLabelPanel-BackColorG") &&
                                Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-DetailLabelPanel-BackColorB") &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-DetailLabelPanel-BackColorA"].ContainsOnlyNumbers() &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-DetailLabelPanel-BackColorR"].ContainsOnlyNumbers() &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-DetailLabelPanel-BackColorG"].ContainsOnlyNumbers() &&
                                Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-DetailLabelPanel-BackColorB"].ContainsOnlyNumbers() &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-DetailLabelPanel-BackColorA"], out var backColorDPA) &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-DetailLabelPanel-BackColorR"], out var backColorDPR) &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-DetailLabelPanel-BackColorG"], out var backColorDPG) &&
                                int.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-DetailLabelPanel-BackColorB"], out var backColorDPB))
                            {
                                // This is the last of the eight color blocks. After it, the method
                                // moves on to the icon and labels, which go through UIHelper and
                                // AdjustLabelFontSize instead of direct BackColor assignment.
                                if ((backColorDPA >= 0 && backColorDPA <= 255) &&
                                    (backColorDPR >= 0 && backColorDPR <= 255) &&
                                    (backColorDPG >= 0 && backColorDPG <= 255) &&
                                    (backColorDPB >= 0 && backColorDPB <= 255))
                                {
                                    TableLayoutPanelLabelDetailTextPanel.BackColor = Color.FromArgb(backColorDPA, backColorDPR, backColorDPG, backColorDPB);
                                }
                            }
                        }
                        else
                        {
                            // An unknown name here leaves the detail panel unchanged and is not
                            // logged.
                            if (Enum.TryParse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-DetailLabelPanel-BackColor"], true, out KnownColor knownColor))
                            {
                                TableLayoutPanelLabelDetailTextPanel.BackColor = Color.FromName(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-DetailLabelPanel-BackColor"]);
                            }
                        }
                    }

                    // IconBox
                    UIHelper.PictureBox.AdjustDisplaySettings("LaunchWindow-DisplayOptions-IconBox", this, IconBox, TableLayoutPanelContentSplitPanel, bAdjustSizing, bAdjustPositioning, bAdjustStyling);

                    // HeaderText
                    HeaderText.Text = TextLibrary.GetText("LaunchWindow-Header", "Self-Service Password Reset");
                    // The header text is assigned just before this call and before font fitting,
                    // so both work on the final header string. The panel passed here is the same
                    // one whose size bounds the fitting below.
                    UIHelper.Label.AdjustDisplaySettings("LaunchWindow-DisplayOptions-HeaderText", this, HeaderText, TableLayoutPanelLabelHeaderTextPanel, bAdjustSizing, bAdjustPositioning, bAdjustStyling);
                    // Starts from the font size the label has after the adjustment above. That
                    // size is used when no FontSize option is set or when the option fails to
                    // parse.
                    var headerTextFontSize = HeaderText.Font.Size;
                    // The FontSize option is read only when it exists and is not null. An absent
                    // key leaves the size taken from the label untouched.
                    if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-HeaderText-FontSize"))
                    {
                        try
                        {
                            // float.Parse reads the value with the current culture's number
                            // format. Any value it rejects throws, and the empty catch below keeps
                            // the previous size instead of letting the outer catch abandon the
                            // rest of the method.
                            headerTextFontSize = float.Parse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-HeaderText-FontSize"]);
                        }
                        catch
                        {
                            // Ignore exception accessing/parsing config
                        }
                    }
                    // Fits the header into the header panel's current width and height, starting
                    // from headerTextFontSize and passing 7f and 1 as further arguments. The size
                    // chosen comes back in adjustedHeaderTextFontSize, which the detail text step
                    // below uses as a multiplier, so the header must be fitted first.
                    AdjustLabelFontSize(HeaderText, 7f, headerTextFontSize, TableLayoutPanelLabelHeaderTextPanel.Width, TableLayoutPanelLabelHeaderTextPanel.Height, 1, out var adjustedHeaderTextFontSize);

                    // DetailText
                    DetailText.Text = TextLibrary.GetText("LaunchWindow-Detail", "Click here if you have forgotten your password.");
                    // The detail text is reassigned from TextLibrary on every call before anything
                    // is appended. Calling this method again therefore does not stack a second
                    // resolution line.
                    UIHelper.Label.AdjustDisplaySettings("LaunchWindow-DisplayOptions-DetailText", this, DetailText, TableLayoutPanelLabelDetailTextPanel, bAdjustSizing, bAdjustPositioning, bAdjustStyling);
                    // This flag is tested with ContainsKey rather than
                    // ConfigOptionExistAndIsNotNull. A null value still fails the string.Equals
                    // test, so only "True" in any letter case turns the feature on.
                    if (Config.WindowsClientConfigOptions.ContainsKey("LaunchWindow-FeatureDisplayResolutionInfoEnabled") &&
                        string.Equals(Config.WindowsClientConfigOptions["LaunchWindow-FeatureDisplayResolutionInfoEnabled"], "True", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The same numbers that are appended to the label are logged at debug
                        // level, so the log shows what the user was shown.
                        if (Logger.IsDebugEnabled) Logger.Debug($"Updating detail text with screen and windows width and height information ({rectangle.Width} x {rectangle.Height} // {Width} x {Height}).");
                        // Example: a 1920 x 1080 primary screen and a 480 x 220 form append a
                        // second line reading "1920 x 1080 // 480 x 220". The line is added after
                        // the label adjustment but before font fitting, so fitting receives the
                        // label with both lines.
                        DetailText.Text += $"{Environment.NewLine}{rectangle.Width} x {rectangle.Height} // {Width} x {Height}";
                    }
                    // Same fallback rule as the header: the label's current font size is kept
                    // unless the FontSize option parses.
                    var detailTextFontSize = DetailText.Font.Size;
                    if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-DetailText-FontSize"))
                    {
                        try
                        {
                            // Parse failures are swallowed here as well, so a malformed detail
                            // size never stops the final fitting call.
                            detailTextFontSize = float.Parse(Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-DetailText-FontSize"]);
                        }
                        catch
                        {
                            // Ignore exception accessing/parsing config
                        }
                    }
                    // The starting size is the detail factor multiplied by the fitted header size.
                    // With DetailText-FontSize set to 0.5 and the header fitted to 16, fitting
                    // starts at 8. Without that option, the label's own font size is the factor.
                    // The bounds are DetailText's own Width and Height, the other arguments are 4f
                    // and 3, and the resulting size is discarded.
                    AdjustLabelFontSize(DetailText, 4f, detailTextFontSize * adjustedHeaderTextFontSize, DetailText.Width, DetailText.Height, 3, out _);
                }
                catch (Exception ex)
                {
                    // The exception is logged and swallowed, so callers never see it. Controls
                    // keep whatever was applied before the failing step, and anything after it
                    // stays as it was.
                    Logger.Error("An Exception occurred!", ex);
                }
            }
        }
    }
}

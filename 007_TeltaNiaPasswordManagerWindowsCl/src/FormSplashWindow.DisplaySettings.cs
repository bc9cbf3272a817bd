/*
 * Applies configured display settings to the splash window's form, its nested layout panels and
 * its labels, reading keys that start with "SplashWindow" from the client configuration.
 * Form-level sizing, positioning and styling run first, then up to eight panel background colours
 * are set, each given either as the word "Custom" with separate A, R, G and B keys or as a
 * KnownColor name. Next the icon box is placed inside the content panel, the header and detail
 * texts are chosen by execution phase, and each label receives its own display settings. The
 * header font is fitted to its panel first, and that fitted size is the base the detail and status
 * sizes are multiplied by. The three adjustment flags are passed unchanged to every UIHelper call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using UIHelper = TeltaNia.PasswordManager.WindowsClient.Common.UIHelper;
using Telerik.WinControls.UI;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserMain
{
    public partial class FormSplashWindow : RadForm
    {
        /// <summary>
        /// The three flags reach every UIHelper AdjustDisplaySettings call unchanged, for the form,
        /// the icon box and the three labels. The colour blocks, the phase texts and the font
        /// fitting run whatever the flags are, so passing false for all three still recolours
        /// panels and still calls the font fitting. The method is protected and virtual, so a
        /// derived form can replace or extend it.
        /// </summary>
        protected virtual void CustomizeDisplaySettings(bool bAdjustSizing, bool bAdjustPositioning, bool bAdjustStyling)
        {
            // The tracer is disposed when the method exits, including after an exception that the
            // catch below has logged.
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // The IsDebugEnabled guard means string.Format and the boxing of the three
                    // flags happen only when debug output is on.
                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug(string.Format("CustomizeDisplaySettings called with AdjustSizing={0}, AdjustPositioning={1}, AdjustStyling={2}",
                                                   bAdjustSizing, bAdjustPositioning, bAdjustStyling));
                    }

                    // get our current screen Bounds...
                    Rectangle customScreenBounds = Screen.PrimaryScreen.Bounds;


                    // The form-level sizing, positioning and styling run first, so the panel sizes
                    // read later for fitting text reflect the configured layout.
                    UIHelper.Form.AdjustDisplaySettings("SplashWindow", this, bAdjustSizing, bAdjustPositioning, bAdjustStyling);


                    // Each of the eight panel blocks that follow has the same shape. When the
                    // option check for the BackColor key fails, the panel is not touched.
                    // Otherwise the value either selects the four-channel Custom path or is read
                    // as a colour name. The blocks write to different panels and read only their
                    // own keys, so their order among themselves does not change the result.
                    if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-OuterFrame-BackColor"))
                    {
                        // The word "Custom" is matched case-insensitively and switches to the
                        // separate A, R, G and B keys. Any other value is treated as a colour
                        // name.
                        if (Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-OuterFrame-BackColor"]
                             .Equals("Custom", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // These four locals are filled by the out arguments of TryParse.
                            // Because && stops at the first false operand, the range tests further
                            // down run only after all four TryParse calls have succeeded, which is
                            // also what lets the language accept reading the locals there.
                            int iBackColorA, iBackColorR, iBackColorG, iBackColorB;
                            // The custom colour applies only when all four channels exist, contain
                            // only digits, parse as int and lie within 0 to 255. If any check
                            // fails, the panel keeps its current colour and nothing is logged. A
                            // value too large for int fails TryParse, which ends the chain.
                            if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-OuterFrame-BackColorA")
                                && Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-OuterFrame-BackColorR")
                                && Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-OuterFrame-BackColorG")
                                && Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-OuterFrame-BackColorB")
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-OuterFrame-BackColorA"])
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-OuterFrame-BackColorR"])
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-OuterFrame-BackColorG"])
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-OuterFrame-BackColorB"])
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-OuterFrame-BackColorA"],
                                    out iBackColorA)
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-OuterFrame-BackColorR"],
                                    out iBackColorR)
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-OuterFrame-BackColorG"],
                                    out iBackColorG)
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-OuterFrame-BackColorB"],
                                    out iBackColorB)
                                && iBackColorA >= 0 && iBackColorA <= 255
                                && iBackColorR >= 0 && iBackColorR <= 255
                                && iBackColorG >= 0 && iBackColorG <= 255
                                && iBackColorB >= 0 && iBackColorB <= 255)
                            {
                                // Worked example: A=255, R=0, G=120, B=215 gives an opaque colour
                                // with those channel values. Had R been "256" it would parse as an
                                // int but fail the 0 to 255 test, and the outer frame would keep
                                // its colour.
                                TableLayoutPanelOuterFrame.BackColor = Color.FromArgb(iBackColorA, iBackColorR, iBackColorG, iBackColorB);
                            }
                        }
                        else
                        {
                            KnownColor customBackColor;
                            // Only a value that parses as a KnownColor name, ignoring case, is
                            // applied. An unknown name leaves the outer frame colour unchanged.
                            bool bBackColorParsed = Enum.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-OuterFrame-BackColor"],
                                true, out customBackColor);
                            if (bBackColorParsed)
                            {
                                // The colour is built from the configured string itself, not from
                                // the parsed enum value. Because the parse ignored case, a value
                                // such as "steelblue" passes the check, and system colour names
                                // such as "Control" also pass, since they are members of
                                // KnownColor.
                                TableLayoutPanelOuterFrame.BackColor = Color.FromName(
                                    Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-OuterFrame-BackColor"]);
                            }
                        }
                    }

                    // The middle frame reads only keys under the MiddleFrame prefix. A setting
                    // under OuterFrame has no effect here, even though the parsing steps are the
                    // same.
                    if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-MiddleFrame-BackColor"))
                    {
                        // As for the outer frame, "custom" or "CUSTOM" also selects the channel
                        // path, because the comparison ignores case and does not depend on
                        // culture.
                        if (Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-MiddleFrame-BackColor"]
                             .Equals("Custom", StringComparison.InvariantCultureIgnoreCase))
                        {
                            int iBackColorA, iBackColorR, iBackColorG, iBackColorB;
                            // The middle frame follows the same all-or-nothing rule for its four
                            // channels as the outer frame does.
                            if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-MiddleFrame-BackColorA")
                                && Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-MiddleFrame-BackColorR")
                                && Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-MiddleFrame-BackColorG")
                                && Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-MiddleFrame-BackColorB")
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-MiddleFrame-BackColorA"])
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-MiddleFrame-BackColorR"])
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-MiddleFrame-BackColorG"])
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-MiddleFrame-BackColorB"])
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-MiddleFrame-BackColorA"],
                                    out iBackColorA)
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-MiddleFrame-BackColorR"],
                                    out iBackColorR)
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-MiddleFrame-BackColorG"],
                                    out iBackColorG)
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-MiddleFrame-BackColorB"],
                                    out iBackColorB)
                                && iBackColorA >= 0 && iBackColorA <= 255
                                && iBackColorR >= 0 && iBackColorR <= 255
                                && iBackColorG >= 0 && iBackColorG <= 255
                                && iBackColorB >= 0 && iBackColorB <= 255)
                            {
                                // Worked example: channels A=128, R=255, G=255, B=255 give white
                                // at about half alpha. A channel such as "-5" fails one of the
                                // earlier checks, and the middle frame keeps its colour.
                                TableLayoutPanelMiddleFrame.BackColor = Color.FromArgb(iBackColorA, iBackColorR, iBackColorG, iBackColorB);
                            }
                        }
                        else
                        {
                            KnownColor customBackColor;
                            // Passing true as the second argument makes the KnownColor match
                            // case-insensitive, so "Red" and "red" both pass. A misspelt name such
                            // as "Reddish" fails and leaves the middle frame colour unchanged.
                            bool bBackColorParsed = Enum.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-MiddleFrame-BackColor"],
                                true, out customBackColor);
                            if (bBackColorParsed)
                            {
                                TableLayoutPanelMiddleFrame.BackColor = Color.FromName(
                                    Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-MiddleFrame-BackColor"]);
                            }
                        }
                    }

                    // Inner frame block: it makes the same choice between the Custom channel keys
                    // and a named colour, and writes only to TableLayoutPanelInnerFrame.
                    if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-InnerFrame-BackColor"))
                    {
                        if (Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-InnerFrame-BackColor"]
                             .Equals("Custom", StringComparison.InvariantCultureIgnoreCase))
                        {
                            int iBackColorA, iBackColorR, iBackColorG, iBackColorB;
                            // The inner frame custom colour requires all four channels to be
                            // valid. Otherwise, it keeps its existing colour.
                            if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-InnerFrame-BackColorA")
                                && Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-InnerFrame-BackColorR")
                                && Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-InnerFrame-BackColorG")
                                && Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-InnerFrame-BackColorB")
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-InnerFrame-BackColorA"])
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-InnerFrame-BackColorR"])
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-InnerFrame-BackColorG"])
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-InnerFrame-BackColorB"])
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-InnerFrame-BackColorA"],
                                    out iBackColorA)
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-InnerFrame-BackColorR"],
                                    out iBackColorR)
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-InnerFrame-BackColorG"],
                                    out iBackColorG)
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-InnerFrame-BackColorB"],
                                    out iBackColorB)
                                && iBackColorA >= 0 && iBackColorA <= 255
                                && iBackColorR >= 0 && iBackColorR <= 255
                                && iBackColorG >= 0 && iBackColorG <= 255
                                && iBackColorB >= 0 && iBackColorB <= 255)
                            {
                                // For instance, A=255, R=245, G=245, B=245 sets an opaque light
                                // grey. Leaving out only the B key fails the first group of
                                // checks, so none of the four values is used.
                                TableLayoutPanelInnerFrame.BackColor = Color.FromArgb(iBackColorA, iBackColorR, iBackColorG, iBackColorB);
                            }
                        }
                        else
                        {
                            KnownColor customBackColor;
                            // A value equal to "Custom" in any casing never reaches this branch,
                            // so it is never looked up as a colour name. Every other string is
                            // looked up.
                            bool bBackColorParsed = Enum.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-InnerFrame-BackColor"],
                                true, out customBackColor);
                            if (bBackColorParsed)
                            {
                                TableLayoutPanelInnerFrame.BackColor = Color.FromName(
                                    Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-InnerFrame-BackColor"]);
                            }
                        }
                    }

                    if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-ContentPanel-BackColor"))
                    {
                        // Only the whole word counts. "Custom " with a trailing space is not equal
                        // to "Custom", so it falls through to the name lookup, where it is not a
                        // KnownColor member and is not applied.
                        if (Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-ContentPanel-BackColor"]
                             .Equals("Custom", StringComparison.InvariantCultureIgnoreCase))
                        {
                            int iBackColorA, iBackColorR, iBackColorG, iBackColorB;
                            // The content panel colour also sets the background around the icon
                            // box and the status text, which are placed in this panel below.
                            if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-ContentPanel-BackColorA")
                                && Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-ContentPanel-BackColorR")
                                && Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-ContentPanel-BackColorG")
                                && Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-ContentPanel-BackColorB")
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-ContentPanel-BackColorA"])
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-ContentPanel-BackColorR"])
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-ContentPanel-BackColorG"])
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-ContentPanel-BackColorB"])
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-ContentPanel-BackColorA"],
                                    out iBackColorA)
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-ContentPanel-BackColorR"],
                                    out iBackColorR)
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-ContentPanel-BackColorG"],
                                    out iBackColorG)
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-ContentPanel-BackColorB"],
                                    out iBackColorB)
                                && iBackColorA >= 0 && iBackColorA <= 255
                                && iBackColorR >= 0 && iBackColorR <= 255
                                && iBackColorG >= 0 && iBackColorG <= 255
                                && iBackColorB >= 0 && iBackColorB <= 255)
                            {
                                // Worked example: A=255 with R, G and B all 255 sets the content
                                // panel to opaque white. Panels coloured by the blocks below get
                                // their own values, independent of this one.
                                TableLayoutPanelContentSplitPanel.BackColor = Color.FromArgb(iBackColorA, iBackColorR, iBackColorG, iBackColorB);
                            }
                        }
                        else
                        {
                            KnownColor customBackColor;
                            // The content panel's named colour goes through the same
                            // case-insensitive KnownColor check, so a value such as "WhiteSmoke"
                            // or "whitesmoke" passes.
                            bool bBackColorParsed = Enum.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-ContentPanel-BackColor"],
                                true, out customBackColor);
                            if (bBackColorParsed)
                            {
                                TableLayoutPanelContentSplitPanel.BackColor = Color.FromName(
                                    Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-ContentPanel-BackColor"]);
                            }
                        }
                    }

                    // The icon box panel uses its own IconBoxPanel keys. The icon box control
                    // itself is laid out later against the content panel, not against this one.
                    if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-IconBoxPanel-BackColor"))
                    {
                        if (Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-IconBoxPanel-BackColor"]
                             .Equals("Custom", StringComparison.InvariantCultureIgnoreCase))
                        {
                            int iBackColorA, iBackColorR, iBackColorG, iBackColorB;
                            // The icon box panel custom colour is applied only when all four
                            // channel values are present and within 0 to 255.
                            if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-IconBoxPanel-BackColorA")
                                && Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-IconBoxPanel-BackColorR")
                                && Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-IconBoxPanel-BackColorG")
                                && Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-IconBoxPanel-BackColorB")
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-IconBoxPanel-BackColorA"])
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-IconBoxPanel-BackColorR"])
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-IconBoxPanel-BackColorG"])
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-IconBoxPanel-BackColorB"])
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-IconBoxPanel-BackColorA"],
                                    out iBackColorA)
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-IconBoxPanel-BackColorR"],
                                    out iBackColorR)
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-IconBoxPanel-BackColorG"],
                                    out iBackColorG)
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-IconBoxPanel-BackColorB"],
                                    out iBackColorB)
                                && iBackColorA >= 0 && iBackColorA <= 255
                                && iBackColorR >= 0 && iBackColorR <= 255
                                && iBackColorG >= 0 && iBackColorG <= 255
                                && iBackColorB >= 0 && iBackColorB <= 255)
                            {
                                // Example: A=255, R=0, G=0, B=0 gives opaque black, while 0, 0, 0,
                                // 0 gives a colour with zero alpha.
                                TableLayoutPanelIconBoxPanel.BackColor = Color.FromArgb(iBackColorA, iBackColorR, iBackColorG, iBackColorB);
                            }
                        }
                        else
                        {
                            KnownColor customBackColor;
                            bool bBackColorParsed = Enum.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-IconBoxPanel-BackColor"],
                                true, out customBackColor);
                            if (bBackColorParsed)
                            {
                                TableLayoutPanelIconBoxPanel.BackColor = Color.FromName(
                                    Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-IconBoxPanel-BackColor"]);
                            }
                        }
                    }

                    // Label panel block: TableLayoutPanelLabelSplitPanel is set separately from
                    // the header and detail label panels, which the next two blocks colour.
                    if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-LabelPanel-BackColor"))
                    {
                        if (Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-LabelPanel-BackColor"]
                             .Equals("Custom", StringComparison.InvariantCultureIgnoreCase))
                        {
                            int iBackColorA, iBackColorR, iBackColorG, iBackColorB;
                            // The label panel custom colour is applied only when all four channel
                            // values are present and within 0 to 255.
                            if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-LabelPanel-BackColorA")
                                && Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-LabelPanel-BackColorR")
                                && Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-LabelPanel-BackColorG")
                                && Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-LabelPanel-BackColorB")
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-LabelPanel-BackColorA"])
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-LabelPanel-BackColorR"])
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-LabelPanel-BackColorG"])
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-LabelPanel-BackColorB"])
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-LabelPanel-BackColorA"],
                                    out iBackColorA)
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-LabelPanel-BackColorR"],
                                    out iBackColorR)
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-LabelPanel-BackColorG"],
                                    out iBackColorG)
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-LabelPanel-BackColorB"],
                                    out iBackColorB)
                                && iBackColorA >= 0 && iBackColorA <= 255
                                && iBackColorR >= 0 && iBackColorR <= 255
                                && iBackColorG >= 0 && iBackColorG <= 255
                                && iBackColorB >= 0 && iBackColorB <= 255)
                            {
                                // Example: A=200, R=10, G=20, B=30 gives a dark colour whose alpha
                                // is below the fully opaque 255.
                                TableLayoutPanelLabelSplitPanel.BackColor = Color.FromArgb(iBackColorA, iBackColorR, iBackColorG, iBackColorB);
                            }
                        }
                        else
                        {
                            KnownColor customBackColor;
                            // If this name fails to parse, no other lookup is tried and nothing is
                            // logged, so a wrong colour name shows up only as an unchanged panel.
                            bool bBackColorParsed = Enum.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-LabelPanel-BackColor"],
                                true, out customBackColor);
                            if (bBackColorParsed)
                            {
                                TableLayoutPanelLabelSplitPanel.BackColor = Color.FromName(
                                    Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-LabelPanel-BackColor"]);
                            }
                        }
                    }

                    if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-HeaderLabelPanel-BackColor"))
                    {
                        if (Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-HeaderLabelPanel-BackColor"]
                             .Equals("Custom", StringComparison.InvariantCultureIgnoreCase))
                        {
                            int iBackColorA, iBackColorR, iBackColorG, iBackColorB;
                            // The header label panel is the one the header text is fitted to
                            // later. Its colour is set here, before that fitting takes place.
                            if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-HeaderLabelPanel-BackColorA")
                                && Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-HeaderLabelPanel-BackColorR")
                                && Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-HeaderLabelPanel-BackColorG")
                                && Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-HeaderLabelPanel-BackColorB")
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-HeaderLabelPanel-BackColorA"])
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-HeaderLabelPanel-BackColorR"])
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-HeaderLabelPanel-BackColorG"])
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-HeaderLabelPanel-BackColorB"])
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-HeaderLabelPanel-BackColorA"],
                                    out iBackColorA)
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-HeaderLabelPanel-BackColorR"],
                                    out iBackColorR)
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-HeaderLabelPanel-BackColorG"],
                                    out iBackColorG)
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-HeaderLabelPanel-BackColorB"],
                                    out iBackColorB)
                                && iBackColorA >= 0 && iBackColorA <= 255
                                && iBackColorR >= 0 && iBackColorR <= 255
                                && iBackColorG >= 0 && iBackColorG <= 255
                                && iBackColorB >= 0 && iBackColorB <= 255)
                            {
                                // Example: A=255, R=255, G=250, B=240 gives an opaque off-white
                                // behind the header text.
                                TableLayoutPanelLabelHeaderTextPanel.BackColor = Color.FromArgb(iBackColorA, iBackColorR, iBackColorG, iBackColorB);
                            }
                        }
                        else
                        {
                            KnownColor customBackColor;
                            // The named colour for the header panel is turned into a Color by
                            // Color.FromName when it is assigned, using the configured string as
                            // it stands.
                            bool bBackColorParsed = Enum.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-HeaderLabelPanel-BackColor"],
                                true, out customBackColor);
                            if (bBackColorParsed)
                            {
                                TableLayoutPanelLabelHeaderTextPanel.BackColor = Color.FromName(
                                    Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-HeaderLabelPanel-BackColor"]);
                            }
                        }
                    }

                    // Detail label panel block. This panel is the one passed to the detail label
                    // adjustment, while the detail font fitting later uses the label's own bounds
                    // instead.
                    if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-DetailLabelPanel-BackColor"))
                    {
                        if (Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-DetailLabelPanel-BackColor"]
                             .Equals("Custom", StringComparison.InvariantCultureIgnoreCase))
                        {
                            int iBackColorA, iBackColorR, iBackColorG, iBackColorB;
                            // The detail label panel custom colour is applied only when all four
                            // channel values are present and within 0 to 255.
                            if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-DetailLabelPanel-BackColorA")
                                && Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-DetailLabelPanel-BackColorR")
                                && Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-DetailLabelPanel-BackColorG")
                                && Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-DetailLabelPanel-BackColorB")
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-DetailLabelPanel-BackColorA"])
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-DetailLabelPanel-BackColorR"])
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-DetailLabelPanel-BackColorG"])
                                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-DetailLabelPanel-BackColorB"])
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-DetailLabelPanel-BackColorA"],
                                    out iBackColorA)
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-DetailLabelPanel-BackColorR"],
                                    out iBackColorR)
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-DetailLabelPanel-BackColorG"],
                                    out iBackColorG)
                                && int.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-DetailLabelPanel-BackColorB"],
                                    out iBackColorB)
                                && iBackColorA >= 0 && iBackColorA <= 255
                                && iBackColorR >= 0 && iBackColorR <= 255
                                && iBackColorG >= 0 && iBackColorG <= 255
                                && iBackColorB >= 0 && iBackColorB <= 255)
                            {
                                // Example: A=255, R=64, G=64, B=64 sets an opaque dark grey.
                                TableLayoutPanelLabelDetailTextPanel.BackColor = Color.FromArgb(iBackColorA, iBackColorR, iBackColorG, iBackColorB);
                            }
                        }
                        else
                        {
                            KnownColor customBackColor;
                            bool bBackColorParsed = Enum.TryParse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-DetailLabelPanel-BackColor"],
                                true, out customBackColor);
                            if (bBackColorParsed)
                            {
                                TableLayoutPanelLabelDetailTextPanel.BackColor = Color.FromName(
                                    Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-DetailLabelPanel-BackColor"]);
                            }
                        }
                    }


                    // The icon box is placed within the content panel. This happens after that
                    // panel's colour has been set, so both use the final settings.
                    UIHelper.PictureBox.AdjustDisplaySettings("SplashWindow-DisplayOptions-IconBox", this, IconBox,
                        TableLayoutPanelContentSplitPanel, bAdjustSizing, bAdjustPositioning, bAdjustStyling);


                    // In any execution phase other than these two, the header keeps whatever text
                    // it already had. The built-in default is used when the text library has no
                    // entry.
                    if (Config.ExecutionPhase.Equals("InitializeSession", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Both phases share the same fallback header, so the header differs
                        // between them only when the text library supplies separate entries for
                        // the two keys. Phase names match ignoring case, so "initializesession"
                        // also selects this branch.
                        HeaderText.Text = TextLibrary.GetText("SplashWindow-InitializeSession-Header", "Self-Service Password Reset");
                    }
                    else if (Config.ExecutionPhase.Equals("FinalizeSession", StringComparison.InvariantCultureIgnoreCase))
                    {
                        HeaderText.Text = TextLibrary.GetText("SplashWindow-FinalizeSession-Header", "Self-Service Password Reset");
                    }
                    // The label settings are applied after the text has been set, so sizing and
                    // placement work on the final header string.
                    UIHelper.Label.AdjustDisplaySettings("SplashWindow-DisplayOptions-HeaderText", this, HeaderText,
                        TableLayoutPanelLabelHeaderTextPanel, bAdjustSizing, bAdjustPositioning, bAdjustStyling);

                    // This is the size handed to the header fitting when the FontSize option check
                    // fails or its value does not parse.
                    float currentHeaderLabelSize = DetailText.Font.Size;
                    // This option gives an absolute starting size for the header. The fitting step
                    // below may then change it.
                    if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-HeaderText-FontSize"))
                    {
                        try
                        {
                            // Single.Parse uses the current culture, so a value such as "1.5" may
                            // fail where the decimal separator is a comma. On any parse failure
                            // the empty catch keeps the size set just above, and the window still
                            // opens.
                            currentHeaderLabelSize = Single.Parse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-HeaderText-FontSize"]);
                        }
                        catch { }
                    }
                    float headerLabelFontSize;
                    // The fitted header size written to headerLabelFontSize is the base for the
                    // detail and status sizes below. Because of that, this call has to run before
                    // both of them, and moving it later would leave the other two with no base
                    // value.
                    AdjustLabelFontSize(HeaderText, 7.0f, currentHeaderLabelSize,
                        TableLayoutPanelLabelHeaderTextPanel.Width, TableLayoutPanelLabelHeaderTextPanel.Height,
                        1, out headerLabelFontSize);


                    // The detail message depends on the phase, in the same way as the header does.
                    if (Config.ExecutionPhase.Equals("InitializeSession", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The fallback message uses "\n" breaks with an empty line between its two
                        // sentences, so a blank line separates them when the label shows it.
                        DetailText.Text = TextLibrary.GetText("SplashWindow-InitializeSession-Detail",
                            "Launching the Self-Service Client.\n" +
                            "\n" +
                            "Please wait a moment while connecting and initializing...");
                    }
                    else if (Config.ExecutionPhase.Equals("FinalizeSession", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // This uses the same pattern for the closing phase. Only the text key and
                        // the fallback wording differ from the branch above.
                        DetailText.Text = TextLibrary.GetText("SplashWindow-FinalizeSession-Detail",
                            "Closing the Self-Service Client.\n" +
                            "\n" +
                            "Please wait while finalizing the session. This might take a moment to complete.");
                    }
                    else
                    {
                        DetailText.Text = TextLibrary.GetText("", "");
                    }
                    // This runs before the optional resolution line is appended below, so at this
                    // point the label holds only the phase message. It is laid out against the
                    // detail label panel, unlike the later font fitting, which uses the label's
                    // own Width and Height.
                    UIHelper.Label.AdjustDisplaySettings("SplashWindow-DisplayOptions-DetailText", this, DetailText,
                        TableLayoutPanelLabelDetailTextPanel, bAdjustSizing, bAdjustPositioning, bAdjustStyling);
                    // The resolution line appears only when the value is "True", ignoring case. A
                    // missing key or any other value leaves the detail text as it is.
                    if (Config.WindowsClientConfigOptions.ContainsKey("SplashWindow-FeatureDisplayResolutionInfoEnabled") &&
                        Config.WindowsClientConfigOptions["SplashWindow-FeatureDisplayResolutionInfoEnabled"]
                              .Equals("True", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Worked example: with a 1920 x 1080 primary screen and an 800 x 450 form,
                        // both the debug message and the appended line read 1920 x 1080 // 800 x
                        // 450. Only the primary screen is measured, whichever screen the form is
                        // shown on.
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(
                                string.Format(
                                    "Updating detail text with screen and windows width and height information ({0} x {1} // {2} x {3}).",
                                    customScreenBounds.Width, customScreenBounds.Height,
                                    Width, Height));
                        }
                        // The resolution line is appended before the detail font is fitted, so the
                        // fitting covers this extra line too. Width and Height are read after
                        // AdjustDisplaySettings, so they give the form size once any configured
                        // sizing has been applied.
                        DetailText.Text +=
                            string.Format(
                                "{0}{1} x {2} // {3} x {4}",
                                Environment.NewLine, customScreenBounds.Width, customScreenBounds.Height, Width, Height);
                    }

                    float currentDetailLabelSize = DetailText.Font.Size;
                    // The detail FontSize option is read in the same way as the header's, but its
                    // value means something different, as the fitting call below shows.
                    if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-DetailText-FontSize"))
                    {
                        try
                        {
                            // A detail size that is missing or cannot be parsed keeps the label's
                            // current font size. The value is then used as a factor of the header
                            // size, so a plain point size here would be multiplied by it.
                            currentDetailLabelSize = Single.Parse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-DetailText-FontSize"]);
                        }
                        catch { }
                    }
                    // DetailText.Width and Height are read here, after the detail label adjustment
                    // above, so any size that adjustment set becomes the bound for the fitting.
                    float detailLabelFontSize;
                    // The detail size from configuration acts as a multiplier of the fitted header
                    // size rather than as a point size. For example, a header fitted to 14 with a
                    // configured factor of 0.5 starts the detail text at 7. The floor of 4 and the
                    // value 3 are passed where the header call used 7 and 1. The bounds come from
                    // the label itself, not from its panel.
                    AdjustLabelFontSize(DetailText, 4.0f, currentDetailLabelSize * headerLabelFontSize,
                        DetailText.Width, DetailText.Height, 3, out detailLabelFontSize);


                    // The status text is laid out against the content panel rather than a label
                    // panel of its own.
                    UIHelper.Label.AdjustDisplaySettings("SplashWindow-DisplayOptions-StatusText", this, StatusText,
                        TableLayoutPanelContentSplitPanel, bAdjustSizing, bAdjustPositioning, bAdjustStyling);

                    // The status label is fitted last. Its Width and Height are read after its
                    // label adjustment just above, and its factor comes from StatusText's own font
                    // size when no configured value parses.
                    float currentStatusLabelSize = StatusText.Font.Size;
                    if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-DisplayOptions-StatusText-FontSize"))
                    {
                        try
                        {
                            // A status size that cannot be parsed keeps the label's own font size.
                            // The empty catch stops a bad value from reaching the outer handler,
                            // which would skip everything that follows.
                            currentStatusLabelSize = Single.Parse(Config.WindowsClientConfigOptions["SplashWindow-DisplayOptions-StatusText-FontSize"]);
                        }
                        catch { }
                    }
                    float statusLabelFontSize;
                    // The status size is a multiplier of the fitted header size, as for the detail
                    // text. For example, a header fitted to 12 with a factor of 0.75 starts the
                    // status text at 9. This call must stay after the header call, because
                    // headerLabelFontSize is only assigned by that out parameter.
                    AdjustLabelFontSize(StatusText, 4.0f, currentStatusLabelSize * headerLabelFontSize,
                        StatusText.Width, StatusText.Height, 3, out statusLabelFontSize);
                }
                catch (Exception exc)
                {
                    // Any exception is logged and then swallowed, so the splash window still
                    // shows. Settings applied before the failure remain in place, and later ones
                    // are skipped.
                    Logger.Error("An Exception occurred!", exc);
                }
            }
        }
    }
}

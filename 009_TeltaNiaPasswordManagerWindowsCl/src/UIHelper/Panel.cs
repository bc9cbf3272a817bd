/*
 * Sizes, spaces and colours a WinForms panel from string options in the Windows client
 * configuration, each looked up by a caller-supplied key prefix plus a suffix such as
 * "-MarginLeft". AdjustDisplaySettings first applies configured margin values and then scales all
 * four margins, and does the same for padding. It then pins the panel to the parent's inner
 * top-left corner and sizes it to fill the parent less both paddings and the panel's margins.
 * Last, it sets the background colour either from four ARGB options or from a known colour name.
 */
using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TeltaNia.PasswordManager.WindowsClient.Common.UIHelper
{
    internal class Panel
    {
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(Panel));

        /// <summary>
        /// scaleFactorX applies to left and right values and scaleFactorY to top and bottom. The
        /// parent's size and padding should be final before this runs, because the panel's width
        /// and height are computed from them once here and are not tracked afterwards.
        /// </summary>
        internal static void AdjustDisplaySettings(string configPrefix, System.Windows.Forms.Form form, System.Windows.Forms.Panel panel, Control parentControl, double scaleFactorX, double scaleFactorY)
        {
            if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-MarginLeft")
                && int.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-MarginLeft"], out int LeftValue))
            {
                // Margin is a Padding struct, so one side is changed on a copy that is then
                // assigned back; setting panel.Margin.Left directly would not compile. The same
                // copy, change and assign pattern repeats for every side of both margin and
                // padding.
                var padding = panel.Margin;
                padding.Left = LeftValue;
                panel.Margin = padding;
            }
            if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-MarginRight")
                && int.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-MarginRight"], out int RightValue))
            {
                var padding = panel.Margin;
                padding.Right = RightValue;
                panel.Margin = padding;
            }
            if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-MarginTop")
                && int.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-MarginTop"], out int TopValue))
            {
                var padding = panel.Margin;
                padding.Top = TopValue;
                panel.Margin = padding;
            }
            if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-MarginBottom")
                && int.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-MarginBottom"], out int BottomValue))
            {
                var padding = panel.Margin;
                padding.Bottom = BottomValue;
                panel.Margin = padding;
            }
            // Every side is scaled, whether its value came from config or was already on the
            // panel. Math.Round uses banker's rounding by default: a margin of 10 with
            // scaleFactorX 1.25 gives 12.5, which rounds to 12, while 1.35 gives 13.5, which
            // rounds to 14.
            panel.Margin = new Padding((int)Math.Round(panel.Margin.Left * scaleFactorX),
                                       (int)Math.Round(panel.Margin.Top * scaleFactorY),
                                       (int)Math.Round(panel.Margin.Right * scaleFactorX),
                                       (int)Math.Round(panel.Margin.Bottom * scaleFactorY));
            if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-PaddingLeft")
                && int.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-PaddingLeft"], out int LeftPaddingValue))
            {
                var padding = panel.Padding;
                padding.Left = LeftPaddingValue;
                panel.Padding = padding;
            }
            if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-PaddingRight")
                && int.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-PaddingRight"], out int RightPaddingValue))
            {
                var padding = panel.Padding;
                padding.Right = RightPaddingValue;
                panel.Padding = padding;
            }
            if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-PaddingTop")
                && int.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-PaddingTop"], out int TopPaddingValue))
            {
                var padding = panel.Padding;
                padding.Top = TopPaddingValue;
                panel.Padding = padding;
            }
            if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-PaddingBottom")
                && int.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-PaddingBottom"], out int BottomPaddingValue))
            {
                var padding = panel.Padding;
                padding.Bottom = BottomPaddingValue;
                panel.Padding = padding;
            }
            panel.Padding = new Padding((int)Math.Round(panel.Padding.Left * scaleFactorX),
                                         (int)Math.Round(panel.Padding.Top * scaleFactorY),
                                         (int)Math.Round(panel.Padding.Right * scaleFactorX),
                                         (int)Math.Round(panel.Padding.Bottom * scaleFactorY));
            // Docking is cleared first because the parent's layout sets a docked control's bounds,
            // which would override the Location and size assigned below.
            panel.Dock = DockStyle.None;
            // The panel's own margins are subtracted from its size but do not shift its location.
            panel.Location = new Point(parentControl.Padding.Left, parentControl.Padding.Top);
            // Example: a parent width of 400, parent padding of 10 on the left and right, and
            // panel margins of 12 on each side give 400 - 10 - 12 - 12 - 10 = 356.
            panel.Width = parentControl.Width - parentControl.Padding.Left - panel.Margin.Left - panel.Margin.Right - parentControl.Padding.Right;
            panel.Height = parentControl.Height - parentControl.Padding.Top - panel.Margin.Top - panel.Margin.Bottom - parentControl.Padding.Bottom;

            // When no Color option is set, the background colour is left alone. "Custom" in any
            // letter case selects the ARGB branch, and any other value is tried as a KnownColor
            // name.
            if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-Color"))
            {
                //ConfigOption "Color" has been set
                if (Config.WindowsClientConfigOptions[configPrefix + "-Color"].Equals("Custom", StringComparison.InvariantCultureIgnoreCase))
                {
                    //custom color
                    if (Config.ConfigOptionExistAndIsNotNull(configPrefix + "-ColorA")
                     && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-ColorR")
                     && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-ColorG")
                     && Config.ConfigOptionExistAndIsNotNull(configPrefix + "-ColorB")
                     && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[configPrefix + "-ColorA"])
                     && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[configPrefix + "-ColorR"])
                     && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[configPrefix + "-ColorG"])
                     && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[configPrefix + "-ColorB"])
                     && int.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-ColorA"], out int ColorAValue)
                     && int.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-ColorR"], out int ColorRValue)
                     && int.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-ColorG"], out int ColorGValue)
                     && int.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-ColorB"], out int ColorBValue)
                     && ColorAValue <= 255 && ColorAValue >= 0
                     && ColorRValue <= 255 && ColorRValue >= 0
                     && ColorGValue <= 255 && ColorGValue >= 0
                     && ColorBValue <= 255 && ColorBValue >= 0)
                    {
                        // Reached only when all four component options are present, contain only
                        // digits, parse as int and lie between 0 and 255. If any check fails, the
                        // background colour stays as it was and nothing is logged.
                        panel.BackColor = Color.FromArgb(ColorAValue,
                                                         ColorRValue,
                                                         ColorGValue,
                                                         ColorBValue);
                    }
                }
                else
                {
                    //known color
                    if (Enum.TryParse(Config.WindowsClientConfigOptions[configPrefix + "-Color"], true, out KnownColor KnownColorValue))
                    {
                        // Enum.TryParse with ignoreCase true accepts a value such as
                        // "controldark", and the raw configured string is then passed to
                        // Color.FromName.
                        panel.BackColor = Color.FromName(Config.WindowsClientConfigOptions[configPrefix + "-Color"]);
                    }
                }
            }
        }
    }
}

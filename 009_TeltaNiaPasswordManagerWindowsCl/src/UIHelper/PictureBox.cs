/*
 * Applies layout and appearance options from Configuration.Config.WindowsClientConfigOptions to a
 * picture-box control, each read under configPrefix plus a suffix. The WinForms PictureBox
 * overload multiplies margins, paddings, fixed sizes and offsets by the caller's scale factors.
 * The RadPictureBox overload uses plain pixels and gates its steps behind sizing, positioning and
 * styling flags. Both run visibility, margins, paddings, width, height, anchor and dock, X then Y
 * location, colors, border keys, then image load and resize. Later steps read earlier results:
 * height may copy width, location uses the final size and anchor, and the image is stretched to
 * the final size. ScaleImage resizes while keeping the aspect ratio.
 */
using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;
using TeltaNia.PasswordManager.WindowsClient.Common.Properties;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace TeltaNia.PasswordManager.WindowsClient.Common.UIHelper
{
    // A Class that contains methods for standard settings on Form Controls.
    internal class PictureBox
    {
        /// <summary>
        /// Shared by both overloads; only the location steps write to it, logging a warning
        /// together with the exception whenever an X or Y placement fails.
        /// </summary>
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(PictureBox));

        #region AdjustDisplaySettings
        // AdjustDisplaySettings sets several display properties on Form Controls like:
        // - All the configurable anchoring and anlignment properties, as well as size/location.
        // - All the configurable coloring options/settings.
        // - Loads and displays a Background Image as set in the Configuration File.
        /// <summary>
        /// Sets several display properties on Form Controls like all the options for
        /// anchoring, size, location, colors, and even sets a background image from
        /// the resources if one is defined in the configuration.
        /// </summary>
        /// <param name="configPrefix">Configuration file prefix for the form control we are adjusting.</param>
        /// <param name="form">The Form containing the Form Control we are adjusting.</param>
        /// <param name="pictureBox">The Form Control we are adjusting.</param>
        /// <param name="parentControl">The Form or Panel containing and relative to the Form Control we are adjusting.</param>
        /// <param name="scaleFactorX">The Form Control's Scaling Factor for X-axis.</param>
        /// <param name="scaleFactorY">The Form Control's Scaling Factor for Y-axis.</param>
        internal static void AdjustDisplaySettings(string configPrefix,
            System.Windows.Forms.Form form, System.Windows.Forms.PictureBox pictureBox,
            System.Windows.Forms.Control parentControl,
            double scaleFactorX, double scaleFactorY)
        {
            // Options are looked up as configPrefix plus a suffix, so a prefix of "Header" reads
            // "Header-Visible" here. bool.TryParse accepts "true" or "false" in any letter case;
            // any other text, or a missing option, leaves Visible as the designer set it.
            if (
                Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-Visible")
             && bool.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-Visible"], out var boolResult)
            )
            {
                // Visible is written before any sizing, so a hidden control is still sized and
                // positioned by the remaining steps.
                pictureBox.Visible = boolResult;
            }

            // Margins in pixels
            if (
                Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-MarginLeft")
             && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-MarginLeft"], out var intResult)
            )
            {
                // Margin returns a Padding struct by value, so writing pictureBox.Margin.Left
                // directly would not compile; the code copies it, changes one side and assigns the
                // whole struct back, leaving the other three sides untouched.
                var margin = pictureBox.Margin;
                margin.Left = intResult;
                pictureBox.Margin = margin;
            }
            // Each side is handled on its own: a value int.TryParse rejects, such as "4px" or an
            // empty string, leaves only that side at its previous value.
            if (
                Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-MarginRight")
             && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-MarginRight"], out var intResult2)
            )
            {
                var margin = pictureBox.Margin;
                margin.Right = intResult2;
                pictureBox.Margin = margin;
            }
            if (
                Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-MarginTop")
             && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-MarginTop"], out var intResult3)
            )
            {
                var margin = pictureBox.Margin;
                margin.Top = intResult3;
                pictureBox.Margin = margin;
            }
            if (
                Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-MarginBottom")
             && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-MarginBottom"], out var intResult4)
            )
            {
                var margin = pictureBox.Margin;
                margin.Bottom = intResult4;
                pictureBox.Margin = margin;
            }
            // Scaling runs after all four sides are set and covers every side, including sides
            // that came from the designer rather than the configuration. Math.Round uses banker's
            // rounding by default: margin 5 at scaleFactorX 1.5 gives 7.5, rounded to 8, while
            // margin 3 gives 4.5, rounded to 4. Because it multiplies the current margin, a second
            // call on the same control scales the already scaled values again.
            pictureBox.Margin = new Padding(
                (int)Math.Round(pictureBox.Margin.Left * scaleFactorX),
                (int)Math.Round(pictureBox.Margin.Top * scaleFactorY),
                (int)Math.Round(pictureBox.Margin.Right * scaleFactorX),
                (int)Math.Round(pictureBox.Margin.Bottom * scaleFactorY));

            // Paddings in scaled pixels
            if (
                 Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-PaddingLeft")
              && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-PaddingLeft"], out var intResult5)
            )
            {
                // The configured padding numbers are unscaled design values; they become scaled
                // pixels only through the multiplication that follows the four sides.
                var padding = pictureBox.Padding;
                padding.Left = intResult5;
                pictureBox.Padding = padding;
            }
            if (
                 Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-PaddingRight")
              && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-PaddingRight"], out var intResult6)
            )
            {
                var padding = pictureBox.Padding;
                padding.Right = intResult6;
                pictureBox.Padding = padding;
            }
            if (
                 Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-PaddingTop")
              && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-PaddingTop"], out var intResult7)
            )
            {
                var padding = pictureBox.Padding;
                padding.Top = intResult7;
                pictureBox.Padding = padding;
            }
            if (
                 Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-PaddingBottom")
              && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-PaddingBottom"], out var intResult8)
            )
            {
                var padding = pictureBox.Padding;
                padding.Bottom = intResult8;
                pictureBox.Padding = padding;
            }
            // Same rounding as the margins, with X for left and right and Y for top and bottom:
            // padding 10 at scaleFactorY 1.25 gives 12.5, which rounds to the even 12.
            pictureBox.Padding = new Padding(
                (int)Math.Round(pictureBox.Padding.Left * scaleFactorX),
                (int)Math.Round(pictureBox.Padding.Top * scaleFactorY),
                (int)Math.Round(pictureBox.Padding.Right * scaleFactorX),
                (int)Math.Round(pictureBox.Padding.Bottom * scaleFactorY));

            { // Size Methods
                // Set to None, so we can set size.
                var savedAnchor = pictureBox.Anchor;
                // Anchor, Dock and SizeMode are saved here and written back at the end of this
                // block, so across the block only Width ends up changed.
                pictureBox.Anchor = AnchorStyles.None;
                var savedDock = pictureBox.Dock;
                pictureBox.Dock = System.Windows.Forms.DockStyle.None;
                var savedSizeMode = pictureBox.SizeMode;
                pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;

                // The width method is compared case-insensitively, so "dynamic" matches "Dynamic".
                // None leaves the width alone, and SameAsHeight is deferred until after the height
                // block because the height is not known yet. Any text other than Dynamic or Fixed,
                // including a misspelling, falls through to Combined. This overload reads the key
                // without first checking that it exists, unlike the RadPictureBox overload.
                if (!Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingWidthMethod"].Equals("None", StringComparison.InvariantCultureIgnoreCase)
                 && !Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingWidthMethod"].Equals("SameAsHeight", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingWidthMethod"].Equals("Dynamic", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // int.Parse throws FormatException on non-numeric text, and nothing in the
                        // sizing code catches it, so the exception leaves AdjustDisplaySettings
                        // and the later location, color and image steps do not run.
                        int sizeWidthMethodDynamicValue = int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingWidthMethodDynamicValue"]);
                        var parentBounds = parentControl.Bounds;
                        // Dynamic takes a percentage of the parent's width after removing this
                        // control's already scaled left and right margins; parent padding is not
                        // removed here, unlike in the dynamic height. Integer arithmetic
                        // truncates: parent 400, margins 10 and 10, value 50 gives 380 * 50 / 100
                        // = 190, and value 33 gives 12540 / 100 = 125. The percentage needs no
                        // scale factor because it applies to the parent's actual width.
                        pictureBox.Width = (parentBounds.Width - pictureBox.Margin.Left - pictureBox.Margin.Right) * sizeWidthMethodDynamicValue / 100;
                    }
                    else if (Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingWidthMethod"].Equals("Fixed", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Fixed ignores the parent and multiplies the configured width by
                        // scaleFactorX before rounding: 100 at 1.25 gives 125.
                        int widthWindowsClientConfigOptions = (int)Math.Round(int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingWidthMethodFixedValue"]) * scaleFactorX);
                        var boundsWidthWindowsClientConfigOptions = pictureBox.Bounds;
                        pictureBox.Width = widthWindowsClientConfigOptions;
                    }
                    else // Combined, also used as default/fallback.
                    {
                        // Combined needs three numbers: a percentage, a minimum and a maximum
                        // width. All are parsed with int.Parse and so are subject to the same
                        // uncaught exception on bad text.
                        int sizeWidthMethodCombinedValue = int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingWidthMethodCombinedValue"]);
                        int widthWindowsClientConfigOptions = int.Parse(Configuration.Config.WindowsClientConfigOptions[
                            configPrefix + "-SizingWidthMethodCombinedMinimumValue"]);
                        int widthWindowsClientConfigOptionsMaximumValue = int.Parse(Configuration.Config.WindowsClientConfigOptions[
                            configPrefix + "-SizingWidthMethodCombinedMaximumValue"]);

                        var parentBounds = parentControl.Bounds;

                        // The percentage is taken of the full parent width with no margins
                        // removed, and the minimum and maximum are not scaled, unlike the Fixed
                        // value. Example: parent 400 and value 25 give 100, and a minimum of 120
                        // lifts the width to 120. With parent 1600 the raw 400 is cut to a maximum
                        // of 300.
                        int defaultPictureBoxWidth = parentBounds.Width * sizeWidthMethodCombinedValue / 100;

                        // Only one bound is applied per call: a value under the minimum takes the
                        // minimum without being compared to the maximum.
                        if (defaultPictureBoxWidth < widthWindowsClientConfigOptions)
                        {
                            defaultPictureBoxWidth = widthWindowsClientConfigOptions;
                        }
                        else if (defaultPictureBoxWidth > widthWindowsClientConfigOptionsMaximumValue)
                        {
                            defaultPictureBoxWidth = widthWindowsClientConfigOptionsMaximumValue;
                        }

                        pictureBox.Width = defaultPictureBoxWidth;
                    }
                }
                // else if Do Nothing, go with whatever the unmodified output of the
                // Form Editor Designer produced.

                // Restore Dock, Sizing Modes as we were before we started Scaling.
                pictureBox.Anchor = savedAnchor;
                pictureBox.Dock = savedDock;
                // The restore runs whichever width method was chosen, including None, so these
                // three properties always end the block as they began.
                pictureBox.SizeMode = savedSizeMode;
            }

            { // for SizingHeightMethod
                // Set to None, so we can set size.
                var savedAnchor = pictureBox.Anchor;
                // As in the width block, the saved Anchor, Dock and SizeMode go back at the end,
                // so only Height changes across this block.
                pictureBox.Anchor = AnchorStyles.None;
                var savedDock = pictureBox.Dock;
                pictureBox.Dock = System.Windows.Forms.DockStyle.None;
                var savedSizeMode = pictureBox.SizeMode;
                pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
                // Height methods mirror the width ones, with SameAsWidth in place of SameAsHeight;
                // any text other than None, SameAsWidth, Dynamic or Fixed is treated as Combined.
                if (!Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingHeightMethod"].Equals("None", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingHeightMethod"].Equals("SameAsWidth", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The width block has already run, so this copies the final width. If the
                        // width method was Combined and gave 120, the height also becomes 120;
                        // with width None, it copies the designer width.
                        pictureBox.Height = pictureBox.Width;
                    }
                    else if (Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingHeightMethod"].Equals("Dynamic", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Each branch reads only its own value keys, so for Dynamic the Fixed and
                        // Combined keys are never read.
                        int sizeHeightMethodDynamicValue = int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingHeightMethodDynamicValue"]);
                        var parentBounds = parentControl.Bounds;
                        // Dynamic height removes the parent's top and bottom padding as well as
                        // this control's margins: parent height 300, padding 5 and 5, margins 8
                        // and 8, value 50 gives 274 * 50 / 100 = 137.
                        pictureBox.Height = (parentBounds.Height - parentControl.Padding.Top - pictureBox.Margin.Top - pictureBox.Margin.Bottom - parentControl.Padding.Bottom) * sizeHeightMethodDynamicValue / 100;
                    }
                    else if (Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingHeightMethod"].Equals("Fixed", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Fixed height 64 at scaleFactorY 1.5 gives 96; the parent size is not
                        // consulted.
                        int heightWindowsClientConfigOptions = (int)Math.Round(int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingHeightMethodFixedValue"]) * scaleFactorY);
                        var boundsHeightWindowsClientConfigOptions = pictureBox.Bounds;
                        pictureBox.Height = heightWindowsClientConfigOptions;
                    }
                    else // Combined, also used as default/fallback.
                    {
                        // All three Combined keys are parsed before any is used, so a bad maximum
                        // fails even when the raw value sits within range.
                        int sizeHeightMethodCombinedValue = int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingHeightMethodCombinedValue"]);
                        int heightWindowsClientConfigOptions = int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingHeightMethodCombinedMinimumValue"]);
                        int heightWindowsClientConfigOptionsMaximumValue = int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingHeightMethodCombinedMaximumValue"]);

                        var parentBounds = parentControl.Bounds;
                        // Combined uses the full parent height without padding or margins: height
                        // 300 at value 20 gives 60, and a minimum of 80 lifts it to 80. The bounds
                        // are not scaled.
                        var defaultPictureBoxHeight = parentBounds.Height * sizeHeightMethodCombinedValue / 100;

                        // Same single-bound clamp as the width: below the minimum it takes the
                        // minimum, otherwise it is capped by the maximum.
                        if (defaultPictureBoxHeight < heightWindowsClientConfigOptions)
                        {
                            defaultPictureBoxHeight = heightWindowsClientConfigOptions;
                        }
                        else if (defaultPictureBoxHeight > heightWindowsClientConfigOptionsMaximumValue)
                        {
                            defaultPictureBoxHeight = heightWindowsClientConfigOptionsMaximumValue;
                        }
                        pictureBox.Height = defaultPictureBoxHeight;
                    }
                }
                // else if Do Nothing, go with whatever the unmodified output of the
                // Form Editor Designer produced.

                // Restore Dock, Sizing Modes as we were before we started Scaling.
                pictureBox.Anchor = savedAnchor;
                pictureBox.Dock = savedDock;
                pictureBox.SizeMode = savedSizeMode;
            }

            // Keep the width the same as the height if the configuration asks for it.
            if (Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingWidthMethod"].Equals("SameAsHeight", StringComparison.InvariantCultureIgnoreCase))
            {
                // Placed after the height block so the width copies the final height. If the
                // height method is SameAsWidth at the same time, the width block was skipped and
                // the height took the designer width. This line then copies it back, giving a
                // square of the designer width. The assignment is outside the save and restore, so
                // it happens with the control's current Anchor and Dock in place.
                pictureBox.Width = pictureBox.Height;
            }

            // What we do is read the following configuration settings
            // from the configuration manager, and set all the details.
            if (
                Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-Anchor")
            )
            {
                // The configured anchor replaces the designer anchor rather than adding to it. The
                // value is split on '|' and each piece is parsed case-insensitively; unparseable
                // pieces are skipped, so "left|Top|left" yields Top | Left. If no piece parses,
                // the control ends with AnchorStyles.None, which sends both axes into the
                // centering branches below.
                var anchor = AnchorStyles.None;
                foreach (var anchor_Matches in
                    Configuration.Config.WindowsClientConfigOptions[configPrefix + "-Anchor"].Split('|')
                )
                {
                    // HasFlag on None is true for any value, so a "None" piece never changes the
                    // result. For other pieces the test only skips repeats, whose OR would change
                    // nothing anyway.
                    if (Enum.TryParse<AnchorStyles>(anchor_Matches, /* ignoreCase? */ true, out var anchor_SingleResult)
                     && !anchor.HasFlag(anchor_SingleResult)
                    )
                    {
                        anchor = anchor | anchor_SingleResult;
                    }
                }
                pictureBox.Anchor = anchor;
            }
            if (
                Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-Dock")
             && Enum.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-Dock"], /* ignoreCase? */ true, out System.Windows.Forms.DockStyle boxDock)
            )
            {
                // Dock is parsed case-insensitively and set after Anchor; text that does not parse
                // leaves the designer's Dock.
                pictureBox.Dock = boxDock;
            }

            // Position the control relative to its parent according to its anchoring,
            // shifted by the configured LocationX and LocationY offsets.
            if (pictureBox.Anchor.HasFlag(AnchorStyles.Left) && pictureBox.Anchor.HasFlag(AnchorStyles.Right))
            { // Horizontal Dock Fill
                // The four horizontal branches cover every combination of the Left and Right
                // flags, so exactly one runs per call, using the anchor set just above. Each
                // rewrites only X and keeps the current Y, which is why the horizontal and
                // vertical passes can run one after the other. With both flags set, the control is
                // centered in the parent's padded width, then shifted by the offset.
                try
                {
                    // The offset stays 0 unless the LocationX option passes the Int16 type check.
                    // When it does, it is multiplied by scaleFactorX and rounded, so 20 at 1.5
                    // becomes 30.
                    int locationXWindowsClientConfigOptions = 0;
                    if (
                        Configuration.Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationX", TypeCode.Int16)
                    )
                    {
                        // If a negative offset passes the type check, it shifts the control the
                        // other way, with the same banker's rounding: -7 at 1.5 gives -10.5, which
                        // rounds to -10.
                        locationXWindowsClientConfigOptions = (int)Math.Round(int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-LocationX"]) * scaleFactorX);
                    }

                    // Center example: parent width 400, parent padding 0 and 0, margins 10 and 10,
                    // width 100 gives 0 + (400 - 120) / 2 = 140, then the offset is added.
                    pictureBox.Location = new System.Drawing.Point(
                        parentControl.Padding.Left + ((parentControl.Width - parentControl.Padding.Left - pictureBox.Margin.Left - pictureBox.Width - pictureBox.Margin.Right - parentControl.Padding.Right) / 2) + locationXWindowsClientConfigOptions
                      , pictureBox.Location.Y
                    );
                }
                catch (Exception e)
                {
                    // A failure, logged with the exception, leaves X at its previous value, and
                    // the method carries on with the vertical pass and the styling steps.
                    Logger.Warn("An Exception occurred when trying to set LocationX!", e);
                }
            }
            else if (pictureBox.Anchor.HasFlag(AnchorStyles.Left) && !pictureBox.Anchor.HasFlag(AnchorStyles.Right))
            { // Horizontal Dock Left
                try
                {
                    int locationXWindowsClientConfigOptions = 0;
                    if (
                        Configuration.Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationX", TypeCode.Int16)
                    )
                    {
                        locationXWindowsClientConfigOptions = (int)Math.Round(int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-LocationX"]) * scaleFactorX);
                    }
                    // Left-only anchoring places the control at the parent's left padding plus its
                    // own left margin: padding 0, margin 10 and a scaled offset of 30 give X = 40.
                    pictureBox.Location = new System.Drawing.Point(
                        parentControl.Padding.Left + pictureBox.Margin.Left + locationXWindowsClientConfigOptions
                      , pictureBox.Location.Y
                    );
                }
                catch (Exception e)
                {
                    Logger.Warn("An Exception occurred when trying to set LocationX!", e);
                }
            }
            else if (!pictureBox.Anchor.HasFlag(AnchorStyles.Left) && pictureBox.Anchor.HasFlag(AnchorStyles.Right))
            { // Horizontal Dock Right
                try
                {
                    int locationXWindowsClientConfigOptions = 0;
                    if (
                        Configuration.Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationX", TypeCode.Int16)
                    )
                    {
                        locationXWindowsClientConfigOptions = (int)Math.Round(int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-LocationX"]) * scaleFactorX);
                    }
                    // Right-only anchoring aligns the control's right margin with the parent's
                    // right padding: parent 400, padding 0, margin 10, width 100 gives 290. The
                    // offset is added, so a positive LocationX moves it further right.
                    pictureBox.Location = new System.Drawing.Point(
                        parentControl.Width - parentControl.Padding.Right - pictureBox.Margin.Right - pictureBox.Width + locationXWindowsClientConfigOptions
                      , pictureBox.Location.Y
                    );
                }
                catch (Exception e)
                {
                    Logger.Warn("An Exception occurred when trying to set LocationX!", e);
                }
            }
            else if (!pictureBox.Anchor.HasFlag(AnchorStyles.Left) && !pictureBox.Anchor.HasFlag(AnchorStyles.Right))
            { // Do basically nothing.
                try
                {
                    int locationXWindowsClientConfigOptions = 0;
                    if (
                        Configuration.Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationX", TypeCode.Int16)
                    )
                    {
                        locationXWindowsClientConfigOptions = (int)Math.Round(int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-LocationX"]) * scaleFactorX);
                    }
                    // With neither Left nor Right, the same centering formula as the
                    // Left-and-Right branch applies.
                    pictureBox.Location = new System.Drawing.Point(
                        parentControl.Padding.Left + ((parentControl.Width - parentControl.Padding.Left - pictureBox.Margin.Left - pictureBox.Width - pictureBox.Margin.Right - parentControl.Padding.Right) / 2) + locationXWindowsClientConfigOptions
                      , pictureBox.Location.Y
                    );
                }
                catch (Exception e)
                {
                    Logger.Warn("An Exception occurred when trying to set LocationX!", e);
                }
            }

            // The vertical pass runs after the horizontal one and keeps the X it just set. Its
            // four branches cover every Top and Bottom combination and use LocationY with
            // scaleFactorY in the same way.
            if (pictureBox.Anchor.HasFlag(AnchorStyles.Top) && pictureBox.Anchor.HasFlag(AnchorStyles.Bottom))
            { // Vertical Dock Fill
                try
                {
                    int locationYWindowsClientConfigOptions = 0;
                    if (
                        Configuration.Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationY", TypeCode.Int16)
                    )
                    {
                        locationYWindowsClientConfigOptions = (int)Math.Round(int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-LocationY"]) * scaleFactorY);
                    }
                    // Vertical center example: parent height 300, padding 5 and 5, margins 8 and
                    // 8, height 137 gives 300 - 5 - 8 - 137 - 8 - 5 = 137. Integer division halves
                    // that to 68, and adding the top padding 5 gives Y = 73 before the offset.
                    pictureBox.Location = new System.Drawing.Point(
                        pictureBox.Location.X
                      , parentControl.Padding.Top + ((parentControl.Height - parentControl.Padding.Top - pictureBox.Margin.Top - pictureBox.Height - pictureBox.Margin.Bottom - parentControl.Padding.Bottom) / 2) + locationYWindowsClientConfigOptions
                    );
                }
                catch (Exception e)
                {
                    Logger.Warn("An Exception occurred when trying to set LocationY!", e);
                }
            }
            else if (pictureBox.Anchor.HasFlag(AnchorStyles.Top) && !pictureBox.Anchor.HasFlag(AnchorStyles.Bottom))
            { // Vertical Dock Top
                try
                {
                    int locationYWindowsClientConfigOptions = 0;
                    if (
                        Configuration.Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationY", TypeCode.Int16)
                    )
                    {
                        // LocationY is scaled by scaleFactorY and rounded, just as LocationX uses
                        // scaleFactorX.
                        locationYWindowsClientConfigOptions = (int)Math.Round(int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-LocationY"]) * scaleFactorY);
                    }
                    // Top-only anchoring places the control at the parent's top padding plus its
                    // top margin, then adds the offset.
                    pictureBox.Location = new System.Drawing.Point(
                        pictureBox.Location.X
                      , parentControl.Padding.Top + pictureBox.Margin.Top + locationYWindowsClientConfigOptions
                    );
                }
                catch (Exception e)
                {
                    Logger.Warn("An Exception occurred when trying to set LocationY!", e);
                }
            }
            else if (!pictureBox.Anchor.HasFlag(AnchorStyles.Top) && pictureBox.Anchor.HasFlag(AnchorStyles.Bottom))
            { // Vertical Dock Bottom
                try
                {
                    int locationYWindowsClientConfigOptions = 0;
                    if (
                        Configuration.Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationY", TypeCode.Int16)
                    )
                    {
                        locationYWindowsClientConfigOptions = (int)Math.Round(int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-LocationY"]) * scaleFactorY);
                    }
                    // Bottom-only anchoring puts the control's bottom margin against the parent's
                    // bottom padding; a positive offset moves it further down.
                    pictureBox.Location = new System.Drawing.Point(
                        pictureBox.Location.X
                      , parentControl.Height - parentControl.Padding.Bottom - pictureBox.Margin.Bottom - pictureBox.Height + locationYWindowsClientConfigOptions
                    );
                }
                catch (Exception e)
                {
                    Logger.Warn("An Exception occurred when trying to set LocationY!", e);
                }
            }
            else if (!pictureBox.Anchor.HasFlag(AnchorStyles.Top) && !pictureBox.Anchor.HasFlag(AnchorStyles.Bottom))
            { // Do basically nothing.
                try
                {
                    int locationYWindowsClientConfigOptions = 0;
                    if (
                        Configuration.Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationY", TypeCode.Int16)
                    )
                    {
                        locationYWindowsClientConfigOptions = (int)Math.Round(int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-LocationY"]) * scaleFactorY);
                    }
                    // With neither Top nor Bottom, the control is centered vertically as in the
                    // Top-and-Bottom branch.
                    pictureBox.Location = new System.Drawing.Point(
                        pictureBox.Location.X
                      , parentControl.Padding.Top + ((parentControl.Height - parentControl.Padding.Top - pictureBox.Margin.Top - pictureBox.Height - pictureBox.Margin.Bottom - parentControl.Padding.Bottom) / 2) + locationYWindowsClientConfigOptions
                    );
                }
                catch (Exception e)
                {
                    Logger.Warn("An Exception occurred when trying to set LocationY!", e);
                }
            }
            {
                // Unlike Anchor and Dock, this Enum.TryParse has no ignoreCase argument, so "Zoom"
                // is accepted but "zoom" is not. It runs after the sizing blocks restored the
                // saved mode, so a configured SizeMode is the one that stays.
                if (
                Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-SizeMode")
                 && Enum.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizeMode"], out System.Windows.Forms.PictureBoxSizeMode boxSizeMode)
                )
                {
                    pictureBox.SizeMode = boxSizeMode;
                }

                if (
                Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BackColor")
                )
                {
                    // "Custom", in any letter case, switches to the four separate A, R, G and B
                    // options; any other text is treated as a color name.
                    if (Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BackColor"].Equals("Custom", StringComparison.InvariantCultureIgnoreCase)
                    )
                    {
                        // Every check must pass, or BackColor stays unchanged. The 0 to 255 range
                        // test matters because Color.FromArgb throws ArgumentException for
                        // components outside that range. Example: A 255, R 0, G 128, B 64 gives an
                        // opaque color, while A 0 would give a fully transparent one.
                        if (
                            Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BackColorA")
                         && Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BackColorR")
                         && Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BackColorG")
                         && Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BackColorB")
                         && StringUtil.ContainsOnlyNumbers(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BackColorA"])
                         && StringUtil.ContainsOnlyNumbers(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BackColorR"])
                         && StringUtil.ContainsOnlyNumbers(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BackColorG"])
                         && StringUtil.ContainsOnlyNumbers(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BackColorB"])
                         && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BackColorA"], out int colorA)
                         && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BackColorR"], out int colorR)
                         && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BackColorG"], out int colorG)
                         && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BackColorB"], out int colorB)
                         && colorA >= 0 && colorA <= 255
                         && colorR >= 0 && colorR <= 255
                         && colorG >= 0 && colorG <= 255
                         && colorB >= 0 && colorB <= 255
                        )
                        {
                            // FromArgb takes alpha first, then red, green and blue, matching the
                            // order the four values are parsed.
                            pictureBox.BackColor = Color.FromArgb(colorA, colorR, colorG, colorB);
                        }
                    }
                    else
                    {
                        // The name must match a KnownColor member, ignoring case, before
                        // Color.FromName is called with the text as written. A name such as
                        // "Reddish" that does not parse leaves BackColor unchanged.
                        if (Enum.TryParse<KnownColor>(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BackColor"], /* ignoreCase? */ true, out var colorResult))
                            pictureBox.BackColor = Color.FromName(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BackColor"]);
                    }
                }

                if (
                Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-ForeColor")
                )
                {
                    // ForeColor follows the same rules as BackColor: "Custom" selects four ARGB
                    // options that must all be digits in the 0 to 255 range, and anything else
                    // must parse as a KnownColor.
                    if (Configuration.Config.WindowsClientConfigOptions[configPrefix + "-ForeColor"].Equals("Custom", StringComparison.InvariantCultureIgnoreCase)
                    )
                    {
                        if (
                            Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-ForeColorA")
                         && Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-ForeColorR")
                         && Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-ForeColorG")
                         && Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-ForeColorB")
                         && StringUtil.ContainsOnlyNumbers(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-ForeColorA"])
                         && StringUtil.ContainsOnlyNumbers(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-ForeColorR"])
                         && StringUtil.ContainsOnlyNumbers(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-ForeColorG"])
                         && StringUtil.ContainsOnlyNumbers(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-ForeColorB"])
                         && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-ForeColorA"], out int colorA)
                         && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-ForeColorR"], out int colorR)
                         && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-ForeColorG"], out int colorG)
                         && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-ForeColorB"], out int colorB)
                         && colorA >= 0 && colorA <= 255
                         && colorR >= 0 && colorR <= 255
                         && colorG >= 0 && colorG <= 255
                         && colorB >= 0 && colorB <= 255
                        )
                        {
                            // Components are passed as alpha, red, green, blue, as for BackColor.
                            pictureBox.ForeColor = Color.FromArgb(colorA, colorR, colorG, colorB);
                        }
                    }
                    else
                    {
                        // A ForeColor name that does not parse as a KnownColor leaves the current
                        // ForeColor in place.
                        if (Enum.TryParse<KnownColor>(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-ForeColor"], /* ignoreCase? */ true, out var colorResult))
                            pictureBox.ForeColor = Color.FromName(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-ForeColor"]);
                    }
                }

                // no border
                pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.None;

                // Border options are only parsed, not applied.
                if (
                 Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BorderVisible")
                )
                {
                    // These reads change no property: BorderStyle was already forced to None just
                    // above, whatever these keys contain.
                    bool.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BorderVisible"], out _);
                }

                if (
                    Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BorderColor")
                )
                {
                    // Parsed the same way as the color names above, but the KnownColor result is
                    // thrown away.
                    Enum.TryParse<KnownColor>(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BorderColor"], /* ignoreCase? */ true, out _);
                }

                if (
                   Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BorderColorA")
                )
                {
                    int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BorderColorA"], out _);
                }
                if (
                   Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BorderColorR")
                )
                {
                    int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BorderColorR"], out _);
                }
                if (
                   Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BorderColorG")
                )
                {
                    int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BorderColorG"], out _);
                }
                if (
                   Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BorderColorB")
                )
                {
                    int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BorderColorB"], out _);
                }

                if (
                     Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BorderWidth")
                )
                {
                    int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BorderWidth"], out _);
                }
                // The image is replaced only when the Image option exists and is non-empty.
                // Otherwise the control keeps the image it already has, which is still resized
                // below.
                if (
                   Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-Image")
                && !string.IsNullOrEmpty(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-Image"]))
                {
                    try
                    {
                        // The option is used as a resource name in Properties.Resources. Only an
                        // object whose runtime type is exactly Bitmap is accepted; null or any
                        // other resource type falls back to the lock-key image resource.
                        var myObject = Properties.Resources.ResourceManager.GetObject(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-Image"]);
                        if (myObject != null && myObject.GetType().Equals(typeof(Bitmap)))
                        {
                            // The resource object itself is assigned here; the resize step below
                            // replaces it with a new Bitmap of the control's size.
                            pictureBox.Image = (Image)myObject;
                        }
                        else // load the default image...
                        {
                            // Reached when the name is not a resource, or names a resource that is
                            // not a Bitmap, such as a string.
                            pictureBox.Image = (Image)Properties.Resources.Symbols_DarkBlue_White_Lock_Key_128x128;
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception from the lookup or the cast also falls back to the
                        // lock-key image, so a bad Image option does not stop the method here.
                        pictureBox.Image = (Image)Properties.Resources.Symbols_DarkBlue_White_Lock_Key_128x128;
                    }
                }

                // Now scale the image to our proposed PictureBox Control size:
                if (pictureBox.Image != null)
                {
                    // Whenever the control has an image, from the option or from the designer, new
                    // Bitmap(image, size) redraws it at exactly Width by Height. The source aspect
                    // ratio is not kept: a 128 by 128 image in a 200 by 100 control is squashed to
                    // 200 by 100. A zero width or height makes the Bitmap constructor throw
                    // ArgumentException, which nothing here catches.
                    pictureBox.Image = new Bitmap(pictureBox.Image, new System.Drawing.Size(pictureBox.Width, pictureBox.Height));
                }
            }
        }
        #endregion

        #region AdjustDisplaySettings
        // AdjustDisplaySettings sets several display properties on Form Controls like:
        // - All the configurable anchoring and anlignment properties, as well as size/location.
        // - All the configurable coloring options/settings.
        // - Loads and displays a Background Image as set in the Configuration File.
        /// <summary>
        /// Sets several display properties on Form Controls like all the options for
        /// anchoring, size, location, colors, and even sets a background image from
        /// the resources if one is defined in the configuration.
        /// </summary>
        /// <param name="configPrefix">Configuration file prefix for the form control we are adjusting.</param>
        /// <param name="form">The Form containing the Form Control we are adjusting.</param>
        /// <param name="pictureBox">The Form Control we are adjusting.</param>
        /// <param name="parentControl">The Form or Panel containing and relative to the Form Control we are adjusting.</param>
        /// <param name="adjustSizing">Whether margins, paddings and size are adjusted.</param>
        /// <param name="adjustPositioning">Whether anchoring, docking and location are adjusted.</param>
        /// <param name="adjustStyling">Whether colors and the image are adjusted.</param>
        internal static void AdjustDisplaySettings(string configPrefix,
            System.Windows.Forms.Form form, Telerik.WinControls.UI.RadPictureBox pictureBox,
            System.Windows.Forms.Control parentControl,
            bool adjustSizing,
            bool adjustPositioning,
            bool adjustStyling
            )
        {
            // User has explicitly disabled any configuration settings from being used by this function.
            if (adjustSizing == false && adjustPositioning == false && adjustStyling == false)
            {
                // With all three flags false, nothing is read or changed, not even Visible.
                return;
            }

            // Visible is not tied to any flag: it applies whenever at least one flag is true, with
            // the same bool.TryParse rules as the other overload.
            if (
                Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-Visible")
             && bool.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-Visible"], out var boolResult)
            )
            {
                pictureBox.Visible = boolResult;
            }

            // Margins in pixels
            if (adjustSizing)
            {
                // This overload takes no scale factors, so margins, paddings, fixed sizes and
                // location offsets are used as the configured pixel values; a MarginLeft of 5
                // stays 5.
                if (
                    Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-MarginLeft")
                 && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-MarginLeft"], out var intResult)
                )
                {
                    // Same copy, change one side and write back pattern as in the WinForms
                    // overload, needed because Margin is a struct.
                    var margin = pictureBox.Margin;
                    margin.Left = intResult;
                    pictureBox.Margin = margin;
                }
                if (
                    Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-MarginRight")
                 && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-MarginRight"], out var intResult2)
                )
                {
                    var margin = pictureBox.Margin;
                    margin.Right = intResult2;
                    pictureBox.Margin = margin;
                }
                if (
                    Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-MarginTop")
                 && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-MarginTop"], out var intResult3)
                )
                {
                    var margin = pictureBox.Margin;
                    margin.Top = intResult3;
                    pictureBox.Margin = margin;
                }
                if (
                    Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-MarginBottom")
                 && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-MarginBottom"], out var intResult4)
                )
                {
                    var margin = pictureBox.Margin;
                    margin.Bottom = intResult4;
                    pictureBox.Margin = margin;
                }
            }

            // Paddings in scaled pixels
            if (adjustSizing)
            {
                // Paddings follow the same per-side rules and, like the margins, are not scaled.
                if (
                    Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-PaddingLeft")
                 && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-PaddingLeft"], out var intResult)
                )
                {
                    var padding = pictureBox.Padding;
                    padding.Left = intResult;
                    pictureBox.Padding = padding;
                }
                if (
                    Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-PaddingRight")
                 && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-PaddingRight"], out var intResult2)
                )
                {
                    var padding = pictureBox.Padding;
                    padding.Right = intResult2;
                    pictureBox.Padding = padding;
                }
                if (
                    Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-PaddingTop")
                 && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-PaddingTop"], out var intResult3)
                )
                {
                    var padding = pictureBox.Padding;
                    padding.Top = intResult3;
                    pictureBox.Padding = padding;
                }
                if (
                    Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-PaddingBottom")
                 && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-PaddingBottom"], out var intResult4)
                )
                {
                    var padding = pictureBox.Padding;
                    padding.Bottom = intResult4;
                    pictureBox.Padding = padding;
                }
            }

            // Unlike the WinForms overload, the width step runs only when the SizingWidthMethod
            // key exists, checked with ContainsKey; without it the designer width stays. Only
            // Anchor and Dock are saved and cleared here; SizeMode is not touched.
            if (adjustSizing && Configuration.Config.WindowsClientConfigOptions.ContainsKey(configPrefix + "-SizingWidthMethod"))
            {
                // Set to None, so we can set size.
                var savedAnchor = pictureBox.Anchor;
                pictureBox.Anchor = AnchorStyles.None;
                var savedDock = pictureBox.Dock;
                pictureBox.Dock = System.Windows.Forms.DockStyle.None;

                // Same dispatch as the other overload: None and SameAsHeight skip, Dynamic and
                // Fixed have their own branches, and any other text is Combined.
                if (!Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingWidthMethod"].Equals("None", StringComparison.InvariantCultureIgnoreCase)
                 && !Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingWidthMethod"].Equals("SameAsHeight", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingWidthMethod"].Equals("Dynamic", StringComparison.InvariantCultureIgnoreCase))
                    {
                        int sizeWidthMethodDynamicValue = int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingWidthMethodDynamicValue"]);
                        var parentBounds = parentControl.Bounds;
                        // Same formula as the WinForms overload: parent 400, margins 10 and 10,
                        // value 50 gives 190. Parsing errors in this block are not caught and end
                        // the method.
                        pictureBox.Width = (parentBounds.Width - pictureBox.Margin.Left - pictureBox.Margin.Right) * sizeWidthMethodDynamicValue / 100;
                    }
                    else if (Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingWidthMethod"].Equals("Fixed", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The fixed width is taken as given, so 100 stays 100 whatever the display
                        // scaling.
                        int widthPassword = int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingWidthMethodFixedValue"]);
                        pictureBox.Width = widthPassword;
                    }
                    else // Combined, also used as default/fallback.
                    {
                        // All three Combined numbers must parse before the clamp; an exception
                        // here ends the method before positioning and styling.
                        int sizeWidthMethodCombinedValue = int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingWidthMethodCombinedValue"]);
                        int widthPasswordMethodCombinedMinimumValue = int.Parse(Configuration.Config.WindowsClientConfigOptions[
                            configPrefix + "-SizingWidthMethodCombinedMinimumValue"]);
                        int widthPasswordMethodCombinedMaximumValue = int.Parse(Configuration.Config.WindowsClientConfigOptions[
                            configPrefix + "-SizingWidthMethodCombinedMaximumValue"]);

                        var parentBounds = parentControl.Bounds;

                        // Parent 400 at value 25 gives 100. The result is then clamped by the
                        // minimum first, and by the maximum only when it is not below the minimum.
                        int defaultPictureBoxWidth = parentBounds.Width * sizeWidthMethodCombinedValue / 100;

                        if (defaultPictureBoxWidth < widthPasswordMethodCombinedMinimumValue)
                        {
                            defaultPictureBoxWidth = widthPasswordMethodCombinedMinimumValue;
                        }
                        else if (defaultPictureBoxWidth > widthPasswordMethodCombinedMaximumValue)
                        {
                            defaultPictureBoxWidth = widthPasswordMethodCombinedMaximumValue;
                        }

                        pictureBox.Width = defaultPictureBoxWidth;
                    }
                }
                // else if Do Nothing, go with whatever the unmodified output of the
                // Form Editor Designer produced.

                // Restore Dock, and Anchor as we were before we started Scaling.
                pictureBox.Anchor = savedAnchor;
                // Anchor and Dock return to their saved values whatever width method ran,
                // including None.
                pictureBox.Dock = savedDock;
            }

            // The height step is gated the same way, by adjustSizing and by the presence of the
            // SizingHeightMethod key.
            if (adjustSizing && Configuration.Config.WindowsClientConfigOptions.ContainsKey(configPrefix + "-SizingHeightMethod"))
            {
                // Set to None, so we can set size.
                var savedAnchor = pictureBox.Anchor;
                pictureBox.Anchor = AnchorStyles.None;
                var savedDock = pictureBox.Dock;
                pictureBox.Dock = System.Windows.Forms.DockStyle.None;
                if (!Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingHeightMethod"].Equals("None", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingHeightMethod"].Equals("SameAsWidth", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Copies the width that the width step left, or the designer width when
                        // that step was skipped.
                        pictureBox.Height = pictureBox.Width;
                    }
                    else if (Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingHeightMethod"].Equals("Dynamic", StringComparison.InvariantCultureIgnoreCase))
                    {
                        int sizeHeightMethodDynamicValue = int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingHeightMethodDynamicValue"]);
                        var parentBounds = parentControl.Bounds;
                        // Parent height 300 with padding 5 and 5, margins 8 and 8 and value 50
                        // gives 274 * 50 / 100 = 137.
                        pictureBox.Height = (parentBounds.Height - parentControl.Padding.Top - pictureBox.Margin.Top - pictureBox.Margin.Bottom - parentControl.Padding.Bottom) * sizeHeightMethodDynamicValue / 100;
                    }
                    else if (Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingHeightMethod"].Equals("Fixed", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Used unscaled, as with the fixed width.
                        int heightPassword = int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingHeightMethodFixedValue"]);
                        pictureBox.Height = heightPassword;
                    }
                    else // Combined, also used as default/fallback.
                    {
                        int sizeHeightMethodCombinedValue = int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingHeightMethodCombinedValue"]);
                        int heightPasswordMethodCombinedMinimumValue = int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingHeightMethodCombinedMinimumValue"]);
                        int heightPasswordMethodCombinedMaximumValue = int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingHeightMethodCombinedMaximumValue"]);

                        var parentBounds = parentControl.Bounds;
                        // The parentheses do not change the result, since multiplication and
                        // division already evaluate left to right: 300 at value 20 gives 60 before
                        // clamping.
                        var defaultPictureBoxHeight = (parentBounds.Height * sizeHeightMethodCombinedValue) / 100;

                        if (defaultPictureBoxHeight < heightPasswordMethodCombinedMinimumValue)
                        {
                            defaultPictureBoxHeight = heightPasswordMethodCombinedMinimumValue;
                        }
                        else if (defaultPictureBoxHeight > heightPasswordMethodCombinedMaximumValue)
                        {
                            defaultPictureBoxHeight = heightPasswordMethodCombinedMaximumValue;
                        }
                        pictureBox.Height = defaultPictureBoxHeight;
                    }
                }
                // else if Do Nothing, go with whatever the unmodified output of the
                // Form Editor Designer produced.

                // Restore Dock, and Anchor as we were before we started Scaling.
                pictureBox.Anchor = savedAnchor;
                pictureBox.Dock = savedDock;
            }

            // Keep the width the same as the height if the configuration asks for it.
            if (adjustSizing
              && Configuration.Config.WindowsClientConfigOptions.ContainsKey(configPrefix + "-SizingWidthMethod")
              && Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizingWidthMethod"].Equals("SameAsHeight", StringComparison.InvariantCultureIgnoreCase))
            {
                // Checked again with ContainsKey, so a missing key never reaches the comparison.
                // As in the other overload, this runs after the height step, so the width copies
                // the final height.
                pictureBox.Width = pictureBox.Height;
            }

            // What we do is read the following configuration settings
            // from the configuration manager, and set all the details.
            if (adjustPositioning
             &&
                Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-Anchor")
            )
            {
                // Anchor parsing is the same as in the WinForms overload: '|'-separated,
                // case-insensitive, unparseable pieces skipped, and the result replaces the
                // designer anchor.
                var anchor = AnchorStyles.None;
                foreach (var anchor_Matches in
                    Configuration.Config.WindowsClientConfigOptions[configPrefix + "-Anchor"].Split('|')
                )
                {
                    if (Enum.TryParse<AnchorStyles>(anchor_Matches, /* ignoreCase? */ true, out var anchor_SingleResult)
                     && !anchor.HasFlag(anchor_SingleResult)
                    )
                    {
                        anchor = anchor | anchor_SingleResult;
                    }
                }
                // Replaces, rather than merges with, the designer's anchor; the location branches
                // below read this value.
                pictureBox.Anchor = anchor;
            }
            if (adjustPositioning
             &&
                Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-Dock")
             && Enum.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-Dock"], /* ignoreCase? */ true, out System.Windows.Forms.DockStyle boxDock)
            )
            {
                // Dock is applied only when positioning is enabled and the text parses, ignoring
                // case.
                pictureBox.Dock = boxDock;
            }

            // Position the control relative to its parent according to its anchoring,
            // shifted by the configured LocationX and LocationY offsets.
            if (adjustPositioning && pictureBox.Anchor.HasFlag(AnchorStyles.Left) && pictureBox.Anchor.HasFlag(AnchorStyles.Right))
            { // Horizontal Dock Fill
                // Every location branch also tests adjustPositioning, so with that flag false none
                // of the four runs and the designer location stays. Otherwise the branch choice
                // and formulas match the WinForms overload.
                try
                {
                    int locationXWindowsClientConfigOptions = 0;
                    if (
                        Configuration.Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationX", TypeCode.Int16)
                    )
                    {
                        // The offset is not scaled: a LocationX of 20 moves the control by exactly
                        // 20 pixels.
                        locationXWindowsClientConfigOptions = int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-LocationX"]);
                    }

                    // Parent 400, padding 0, margins 10 and 10, width 100 and offset 20 give 140 +
                    // 20 = 160.
                    pictureBox.Location = new System.Drawing.Point(
                        parentControl.Padding.Left + ((parentControl.Width - parentControl.Padding.Left - pictureBox.Margin.Left - pictureBox.Width - pictureBox.Margin.Right - parentControl.Padding.Right) / 2) + locationXWindowsClientConfigOptions
                      , pictureBox.Location.Y
                    );
                }
                catch (Exception e)
                {
                    // As in the other overload, a failed X placement is only logged; the vertical
                    // pass still runs.
                    Logger.Warn("An Exception occurred when trying to set LocationX!", e);
                }
            }
            else if (adjustPositioning && pictureBox.Anchor.HasFlag(AnchorStyles.Left) && !pictureBox.Anchor.HasFlag(AnchorStyles.Right))
            { // Horizontal Dock Left
                try
                {
                    int locationXWindowsClientConfigOptions = 0;
                    if (
                        Configuration.Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationX", TypeCode.Int16)
                    )
                    {
                        locationXWindowsClientConfigOptions = int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-LocationX"]);
                    }
                    // Parent left padding plus left margin plus offset: 0 + 10 + 20 gives X = 30.
                    pictureBox.Location = new System.Drawing.Point(
                        parentControl.Padding.Left + pictureBox.Margin.Left + locationXWindowsClientConfigOptions
                      , pictureBox.Location.Y
                    );
                }
                catch (Exception e)
                {
                    Logger.Warn("An Exception occurred when trying to set LocationX!", e);
                }
            }
            else if (adjustPositioning && !pictureBox.Anchor.HasFlag(AnchorStyles.Left) && pictureBox.Anchor.HasFlag(AnchorStyles.Right))
            { // Horizontal Dock Right
                try
                {
                    int locationXWindowsClientConfigOptions = 0;
                    if (
                        Configuration.Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationX", TypeCode.Int16)
                    )
                    {
                        locationXWindowsClientConfigOptions = int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-LocationX"]);
                    }
                    // Right-edge alignment: parent 400, padding 0, margin 10, width 100 gives 290,
                    // plus the unscaled offset.
                    pictureBox.Location = new System.Drawing.Point(
                        parentControl.Width - parentControl.Padding.Right - pictureBox.Margin.Right - pictureBox.Width + locationXWindowsClientConfigOptions
                      , pictureBox.Location.Y
                    );
                }
                catch (Exception e)
                {
                    Logger.Warn("An Exception occurred when trying to set LocationX!", e);
                }
            }
            else if (adjustPositioning && !pictureBox.Anchor.HasFlag(AnchorStyles.Left) && !pictureBox.Anchor.HasFlag(AnchorStyles.Right))
            { // Do basically nothing.
                try
                {
                    int locationXWindowsClientConfigOptions = 0;
                    if (
                        Configuration.Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationX", TypeCode.Int16)
                    )
                    {
                        locationXWindowsClientConfigOptions = int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-LocationX"]);
                    }
                    // Neither Left nor Right: centered like the Left-and-Right branch.
                    pictureBox.Location = new System.Drawing.Point(
                        parentControl.Padding.Left + ((parentControl.Width - parentControl.Padding.Left - pictureBox.Margin.Left - pictureBox.Width - pictureBox.Margin.Right - parentControl.Padding.Right) / 2) + locationXWindowsClientConfigOptions
                      , pictureBox.Location.Y
                    );
                }
                catch (Exception e)
                {
                    Logger.Warn("An Exception occurred when trying to set LocationX!", e);
                }
            }

            // Vertical placement uses the same four Top and Bottom branches, keeping the X just
            // set and using an unscaled LocationY.
            if (adjustPositioning && pictureBox.Anchor.HasFlag(AnchorStyles.Top) && pictureBox.Anchor.HasFlag(AnchorStyles.Bottom))
            { // Vertical Dock Fill
                try
                {
                    int locationYWindowsClientConfigOptions = 0;
                    if (
                        Configuration.Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationY", TypeCode.Int16)
                    )
                    {
                        locationYWindowsClientConfigOptions = int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-LocationY"]);
                    }
                    // Center example as before: parent height 300, padding 5 and 5, margins 8 and
                    // 8, height 137 gives Y = 5 + 137 / 2 = 73.
                    pictureBox.Location = new System.Drawing.Point(
                        pictureBox.Location.X
                      , parentControl.Padding.Top + ((parentControl.Height - parentControl.Padding.Top - pictureBox.Margin.Top - pictureBox.Height - pictureBox.Margin.Bottom - parentControl.Padding.Bottom) / 2) + locationYWindowsClientConfigOptions
                    );
                }
                catch (Exception e)
                {
                    Logger.Warn("An Exception occurred when trying to set LocationY!", e);
                }
            }
            else if (adjustPositioning && pictureBox.Anchor.HasFlag(AnchorStyles.Top) && !pictureBox.Anchor.HasFlag(AnchorStyles.Bottom))
            { // Vertical Dock Top
                try
                {
                    int locationYWindowsClientConfigOptions = 0;
                    if (
                        Configuration.Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationY", TypeCode.Int16)
                    )
                    {
                        locationYWindowsClientConfigOptions = int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-LocationY"]);
                    }
                    // Top padding plus top margin plus the unscaled offset.
                    pictureBox.Location = new System.Drawing.Point(
                        pictureBox.Location.X
                      , parentControl.Padding.Top + pictureBox.Margin.Top + locationYWindowsClientConfigOptions
                    );
                }
                catch (Exception e)
                {
                    Logger.Warn("An Exception occurred when trying to set LocationY!", e);
                }
            }
            else if (adjustPositioning && !pictureBox.Anchor.HasFlag(AnchorStyles.Top) && pictureBox.Anchor.HasFlag(AnchorStyles.Bottom))
            { // Vertical Dock Bottom
                try
                {
                    int locationYWindowsClientConfigOptions = 0;
                    if (
                        Configuration.Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationY", TypeCode.Int16)
                    )
                    {
                        locationYWindowsClientConfigOptions = int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-LocationY"]);
                    }
                    // Bottom-only: parent height minus bottom padding, bottom margin and control
                    // height, plus the offset.
                    pictureBox.Location = new System.Drawing.Point(
                        pictureBox.Location.X
                      , parentControl.Height - parentControl.Padding.Bottom - pictureBox.Margin.Bottom - pictureBox.Height + locationYWindowsClientConfigOptions
                    );
                }
                catch (Exception e)
                {
                    Logger.Warn("An Exception occurred when trying to set LocationY!", e);
                }
            }
            else if (adjustPositioning && !pictureBox.Anchor.HasFlag(AnchorStyles.Top) && !pictureBox.Anchor.HasFlag(AnchorStyles.Bottom))
            { // Do basically nothing.
                try
                {
                    int locationYWindowsClientConfigOptions = 0;
                    if (
                        Configuration.Config.ConfigOptionExistAndIsValidType(configPrefix + "-LocationY", TypeCode.Int16)
                    )
                    {
                        locationYWindowsClientConfigOptions = int.Parse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-LocationY"]);
                    }
                    pictureBox.Location = new System.Drawing.Point(
                        pictureBox.Location.X
                      , parentControl.Padding.Top + ((parentControl.Height - parentControl.Padding.Top - pictureBox.Margin.Top - pictureBox.Height - pictureBox.Margin.Bottom - parentControl.Padding.Bottom) / 2) + locationYWindowsClientConfigOptions
                    );
                }
                catch (Exception e)
                {
                    Logger.Warn("An Exception occurred when trying to set LocationY!", e);
                }
            }
            // The case-sensitive parse here only succeeds or fails; the control is not changed in
            // either case.
            if (adjustStyling &&
                Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-SizeMode")
             && Enum.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-SizeMode"], out System.Windows.Forms.PictureBoxSizeMode boxSizeMode)
            )
            {
                // The parsed SizeMode is deliberately not applied.
            }

            // BackColor rules match the other overload, gated by adjustStyling: "Custom" takes
            // four ARGB digit options in 0 to 255, otherwise a KnownColor name. Any failed check
            // leaves the color unchanged.
            if (adjustStyling &&
            Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BackColor")
            )
            {
                if (Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BackColor"].Equals("Custom", StringComparison.InvariantCultureIgnoreCase)
                )
                {
                    // A single failed check, such as a missing G option or a value of 256, leaves
                    // BackColor as it was.
                    if (
                        Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BackColorA")
                     && Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BackColorR")
                     && Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BackColorG")
                     && Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BackColorB")
                     && StringUtil.ContainsOnlyNumbers(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BackColorA"])
                     && StringUtil.ContainsOnlyNumbers(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BackColorR"])
                     && StringUtil.ContainsOnlyNumbers(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BackColorG"])
                     && StringUtil.ContainsOnlyNumbers(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BackColorB"])
                     && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BackColorA"], out int intResult1)
                     && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BackColorR"], out int intResult2)
                     && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BackColorG"], out int intResult3)
                     && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BackColorB"], out int intResult4)
                     && intResult1 >= 0 && intResult1 <= 255
                     && intResult2 >= 0 && intResult2 <= 255
                     && intResult3 >= 0 && intResult3 <= 255
                     && intResult4 >= 0 && intResult4 <= 255
                    )
                    {
                        // Alpha, red, green, blue order; intResult1 holds the A option.
                        pictureBox.BackColor = Color.FromArgb(intResult1, intResult2, intResult3, intResult4);
                    }
                }
                else
                {
                    if (Enum.TryParse<KnownColor>(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BackColor"], /* ignoreCase? */ true, out var colorResult))
                        pictureBox.BackColor = Color.FromName(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BackColor"]);
                }
            }

            // ForeColor follows the same rules, again only when adjustStyling is true.
            if (adjustStyling &&
            Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-ForeColor")
            )
            {
                if (Configuration.Config.WindowsClientConfigOptions[configPrefix + "-ForeColor"].Equals("Custom", StringComparison.InvariantCultureIgnoreCase)
                )
                {
                    if (
                        Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-ForeColorA")
                     && Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-ForeColorR")
                     && Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-ForeColorG")
                     && Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-ForeColorB")
                     && StringUtil.ContainsOnlyNumbers(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-ForeColorA"])
                     && StringUtil.ContainsOnlyNumbers(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-ForeColorR"])
                     && StringUtil.ContainsOnlyNumbers(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-ForeColorG"])
                     && StringUtil.ContainsOnlyNumbers(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-ForeColorB"])
                     && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-ForeColorA"], out int intResult1)
                     && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-ForeColorR"], out int intResult2)
                     && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-ForeColorG"], out int intResult3)
                     && int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-ForeColorB"], out int intResult4)
                     && intResult1 >= 0 && intResult1 <= 255
                     && intResult2 >= 0 && intResult2 <= 255
                     && intResult3 >= 0 && intResult3 <= 255
                     && intResult4 >= 0 && intResult4 <= 255
                    )
                    {
                        pictureBox.ForeColor = Color.FromArgb(intResult1, intResult2, intResult3, intResult4);
                    }
                }
                else
                {
                    if (Enum.TryParse<KnownColor>(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-ForeColor"], /* ignoreCase? */ true, out var colorResult))
                        pictureBox.ForeColor = Color.FromName(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-ForeColor"]);
                }
            }

            // Border options are only parsed, not applied.
            if (adjustStyling &&
             Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BorderVisible")
            )
            {
                // Unlike the WinForms overload, this one does not set a border style, so the
                // border keys leave the control exactly as it was.
                bool.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BorderVisible"], out _);
            }

            if (adjustStyling &&
                Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BorderColor")
            )
            {
                Enum.TryParse<KnownColor>(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BorderColor"], /* ignoreCase? */ true, out _);
            }

            if (adjustStyling &&
               Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BorderColorA")
            )
            {
                int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BorderColorA"], out _);
            }
            if (adjustStyling &&
               Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BorderColorR")
            )
            {
                int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BorderColorR"], out _);
            }
            if (adjustStyling &&
               Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BorderColorG")
            )
            {
                int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BorderColorG"], out _);
            }
            if (adjustStyling &&
               Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BorderColorB")
            )
            {
                int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BorderColorB"], out _);
            }

            // BorderWidth is gated by adjustSizing, while the other border keys depend on
            // adjustStyling; in both cases the parsed value is discarded.
            if (adjustSizing &&
                 Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-BorderWidth")
            )
            {
                int.TryParse(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-BorderWidth"], out _);
            }
            // The image step, including the final resize, needs adjustStyling; with it false, the
            // current image keeps its size.
            if (adjustStyling)
            {
                if (
                   Configuration.Config.ConfigOptionExistAndIsNotNull(configPrefix + "-Image")
                && !string.IsNullOrEmpty(Configuration.Config.WindowsClientConfigOptions[configPrefix + "-Image"]))
                {
                    try
                    {
                        // Stays null unless a file or a Bitmap resource is found; null selects the
                        // lock-key default below.
                        Image image = null;

                        // Read once into a local so the file branch can shorten it while the
                        // resource branch uses it as written.
                        var imageName = Configuration.Config.WindowsClientConfigOptions[configPrefix + "-Image"];
                        // A value longer than four characters whose last dot lies past the first
                        // character is treated as a file path; anything else is a resource name. A
                        // length above 4 guarantees at least five characters, so the Substring
                        // call below never goes out of range, though it can leave an empty string.
                        if (imageName.Length > 4 && imageName.LastIndexOf(".") > 0)
                        {
                            // Drops the first five characters before the file check: a value
                            // "xxxxxlogo.png" becomes "logo.png".
                            imageName = imageName.Substring(5);
                            // A path that does not exist leaves image null, so the default image
                            // is used.
                            if (!string.IsNullOrEmpty(imageName) && File.Exists(imageName))
                            {
                                // The extension check ignores case, so "LOGO.PNG" passes. An
                                // existing file with any other extension, such as ".svg", leaves
                                // image null and the default is used.
                                if (imageName.EndsWith(".jpg", StringComparison.InvariantCultureIgnoreCase)
                                    || imageName.EndsWith(".jpeg", StringComparison.InvariantCultureIgnoreCase)
                                    || imageName.EndsWith(".png", StringComparison.InvariantCultureIgnoreCase)
                                    || imageName.EndsWith(".bmp", StringComparison.InvariantCultureIgnoreCase)
                                    || imageName.EndsWith(".gif", StringComparison.InvariantCultureIgnoreCase)
                                    || imageName.EndsWith(".tiff", StringComparison.InvariantCultureIgnoreCase)
                                    || imageName.EndsWith(".tif", StringComparison.InvariantCultureIgnoreCase)
                                    || imageName.EndsWith(".ico", StringComparison.InvariantCultureIgnoreCase)
                                   )
                                {
                                    // A file that has an allowed extension but is not a readable
                                    // image makes this constructor throw, and the catch below
                                    // installs the default image.
                                    image = new Bitmap(imageName);
                                }
                            }
                        }
                        else
                        {
                            // Values without such a dot are looked up unchanged in
                            // Properties.Resources. As in the other overload, only an object whose
                            // runtime type is exactly Bitmap is taken.
                            var myObject = Properties.Resources.ResourceManager.GetObject(imageName);
                            if (myObject != null && myObject.GetType().Equals(typeof(Bitmap)))
                            {
                                // The resource object is assigned here and then, like a loaded
                                // file, replaced by the resized copy below.
                                image = (Image)myObject;
                            }
                        }
                        // image is null when the file is missing, has another extension, or the
                        // resource is not exactly a Bitmap; each case ends in the default.
                        if (image != null)
                        {
                            pictureBox.Image = image;
                        }
                        else // load the default image...
                        {
                            pictureBox.Image = (Image)Properties.Resources.Symbols_DarkBlue_White_Lock_Key_128x128;
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception during file or resource loading installs the lock-key
                        // default, so a bad Image option does not stop the method.
                        pictureBox.Image = (Image)Properties.Resources.Symbols_DarkBlue_White_Lock_Key_128x128;
                    }
                }

                // Now scale the image to our proposed PictureBox Control size:
                if (pictureBox.Image != null)
                {
                    // Same stretch to exactly Width by Height as in the WinForms overload, using
                    // the size the sizing step left, or the designer size when adjustSizing is
                    // false. With no Image option, an existing image is still redrawn at the
                    // current size.
                    pictureBox.Image = new Bitmap(pictureBox.Image, new System.Drawing.Size(pictureBox.Width, pictureBox.Height));
                }
            }
        }
        #endregion

        #region Utility Methods
        // Algorithm to resize images scaling properly (to prevent stretching)
        // Create new width and height for the ressized image
        internal static Bitmap ScaleImage(Image image, int maxWidth, int maxHeight)
        {
            // Keeps the aspect ratio by applying one shared ratio to both sides, unlike the
            // stretch used in AdjustDisplaySettings.
            if (image != null)
            {
                // Ratios are computed in double so that, for example, 50 / 200 gives 0.25 rather
                // than the integer 0.
                double ratioX = (double)maxWidth / image.Width;
                double ratioY = (double)maxHeight / image.Height;
                // The smaller ratio makes the result fit inside both limits: a 200 by 100 image
                // with limits 50 by 50 has ratios 0.25 and 0.5, so 0.25 is used and the result is
                // 50 by 25. A ratio above 1 enlarges: 20 by 10 into 100 by 100 gives ratio 5 and
                // 100 by 50.
                double ratio = Math.Min(ratioX, ratioY);

                // The casts truncate toward zero: a 150 by 100 image into 100 by 100 uses ratio
                // 2/3, so the height 66.67 becomes 66.
                var newWidth = (int)(image.Width * ratio);
                var newHeight = (int)(image.Height * ratio);

                var newImage = new Bitmap(newWidth, newHeight);
                // DrawImage scales the whole source into the new bitmap's full area, which has
                // exactly the computed size, so no empty border is left.
                Graphics.FromImage(newImage).DrawImage(image, 0, 0, newWidth, newHeight);
                // Returns a further Bitmap made from newImage rather than newImage itself; the
                // caller receives a bitmap of newWidth by newHeight.
                return new Bitmap(newImage);
            }

            // A null image gives null back without reading the limits.
            return null;
        }
        #endregion
    }
}

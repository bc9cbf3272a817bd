/*
 * Test-button handlers for the launch window: stepping the display resolution down, growing the
 * detail text, cycling background color sets and nudging the header font size, plus a helper that
 * sends a DPI-changed message. The resolution step works through two shared fields. MouseDown
 * stamps ResolutionSwitchActionTimestamp, and the following Click compares it with the current
 * time: a press held over two seconds jumps straight to the smallest resolution. A normal click
 * moves ResoulutionIndex one entry down the sorted list. Most handlers first check a feature flag
 * in WindowsClientConfigOptions and log any exception instead of letting it escape the UI event.
 */
using TeltaNia.PasswordManager.WindowsClient.Common;
using Configuration = TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using BaseColor = System.Drawing.Color;
using BaseFont = System.Drawing.Font;

namespace TeltaNia.PasswordManager.WindowsClient.CredentialProvider
{
    public partial class FormLaunchWindow : RadForm
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The designer components container is released only on an explicit Dispose (disposing
            // true), not from the finalizer path; the base form is always disposed afterwards.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Test Button Events
        private void ButtonAdjustResolutionDown_Click(object sender, EventArgs e)
        {
            try
            {
                #region Requirements ... 

                // The feature runs only when the key exists and its value equals "True" ignoring
                // case, so "true" enables it while a missing key, "1" or "yes" makes the click do
                // nothing.
                if (!Configuration.Config.WindowsClientConfigOptions.ContainsKey("LaunchWindow-FeatureAdjustResolutionEnabled") ||
                    !Configuration.Config.WindowsClientConfigOptions["LaunchWindow-FeatureAdjustResolutionEnabled"].Equals("True",
                        StringComparison.InvariantCultureIgnoreCase))
                {
                    return;
                }

                #endregion

                #region Debugging ... 

                // Logs the current index and, for every attached screen, its full bounds and
                // working area, so a resolution step can be matched against the monitor layout.
                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug($"Current ResoulutionIndex: {ResoulutionIndex}");

                    foreach (var screen in Screen.AllScreens)
                    {
                        Logger.Debug($"Screen Details: [Screen.DeviceName: {screen.DeviceName}], [Screen.Bounds.X: {screen.Bounds.X}], [Screen.Bounds.Y: {screen.Bounds.Y}], [Screen.Bounds.Width: {screen.Bounds.Width}], [Screen.Bounds.Height: {screen.Bounds.Height}], [Screen.WorkingArea.X: {screen.WorkingArea.X}], [Screen.WorkingArea.Y: {screen.WorkingArea.Y}], [Screen.WorkingArea.Width: {screen.WorkingArea.Width}], [Screen.WorkingArea.Height: {screen.WorkingArea.Height}], [Screen.Primary: {screen.Primary}]");
                    }
                }

                #endregion

                // The resolution list is fetched anew on every click and sorted in place below, so
                // the index always refers to the freshly sorted list, never to an earlier one.
                var screenResolutions = GetSupportedScreenResolutions();

                #region Requirements ... 

                // A null or empty list leaves the index and resolution untouched; indexing it
                // below would otherwise fail.
                if (screenResolutions == null || 
                    screenResolutions.Count <= 0)
                {
                    return;
                }

                #endregion

                #region Sort the resolutions ... 

                // Sorts ascending by width, then by height, so index 0 is the smallest mode, e.g.
                // 1280x1024, 800x600, 1280x720 becomes 800x600, 1280x720, 1280x1024.
                screenResolutions.Sort((a, b) =>
                {
                    return a.Width != b.Width ?
                        a.Width.CompareTo(b.Width) :
                            a.Height.CompareTo(b.Height);
                });

                #endregion

                #region Debugging ... 

                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug($"Identified {screenResolutions.Count} resolutions. Details: " + 
                        String.Join(", ", screenResolutions.Select((r, index) => $"[{index + 1}: {r.Width} x {r.Height}]")));
                }

                #endregion

                #region Check if the action was delayed long enough that we should revert to the full list ... 

                // MinValue means no press is pending. A stamp set by MouseDown is checked exactly
                // once and then cleared, so a later click without a new press never reuses an old
                // time.
                if (ResolutionSwitchActionTimestamp != DateTime.MinValue)
                {
                    var timeDifference = DateTime.UtcNow - ResolutionSwitchActionTimestamp;

                    // A press held longer than two seconds (measured from mouse down to this
                    // click) sets the marker -2, which the step below turns into index 0, the
                    // smallest resolution.
                    if (timeDifference.TotalSeconds > 2)
                    {
                        ResoulutionIndex = -2;
                    }

                    ResolutionSwitchActionTimestamp = DateTime.MinValue;
                }

                #endregion

                #region Increment/decrement/reset the index of the resolution if we're past it ... 

                /* Do this BEFORE ADUSTING the resolution! */

                if (ResoulutionIndex == -1)
                {
                    // -1 selects the last, largest entry. -2 selects the first. An index beyond
                    // the list (for example after a monitor change shrank the list) is clamped to
                    // the last entry. Index 0 stays at 0, and any other index moves one entry
                    // down. Example: five modes and index 3 gives index 2.
                    ResoulutionIndex = screenResolutions.Count - 1;
                }
                else if (ResoulutionIndex == -2)
                {
                    /* First ... */

                    ResoulutionIndex = 0;
                }
                else if (ResoulutionIndex > (screenResolutions.Count - 1))
                {
                    ResoulutionIndex = (screenResolutions.Count - 1);
                }
                else if (ResoulutionIndex == 0)
                {
                    ResoulutionIndex = 0;
                }
                else
                {
                    ResoulutionIndex -= 1;
                }

                #endregion

                #region Change the resolution ... 

                // Skips entries equal to the primary screen's current size so a click always
                // changes something when it can. Example: sorted 800x600, 1024x768, 1920x1080 with
                // the screen at 1920x1080 and index 2: the loop drops to 1 and 1024x768 is
                // applied. The loop stops at index 0 even if that entry matches.
                while (screenResolutions[ResoulutionIndex].Width == Screen.PrimaryScreen.Bounds.Width &&
                       screenResolutions[ResoulutionIndex].Height == Screen.PrimaryScreen.Bounds.Height &&
                       ResoulutionIndex > 0)
                {
                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug("Skipping one ResoulutionIndex as this is as our current resolution.");
                    }

                    ResoulutionIndex -= 1;
                }

                // SetResolution is called only when the chosen entry differs from the current
                // primary screen size. The else branch covers the case where the loop stopped at
                // index 0 on the current resolution.
                if (screenResolutions[ResoulutionIndex].Width != Screen.PrimaryScreen.Bounds.Width ||
                    screenResolutions[ResoulutionIndex].Height != Screen.PrimaryScreen.Bounds.Height)
                {
                    var oldBounds = this.Bounds;

                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug($"Window Details: [Window.X: {oldBounds.X}], [Window.Y: {oldBounds.Y}], [Window.Width: {oldBounds.Width}], [Window.Height: {oldBounds.Height}], [Window.Left: {oldBounds.Left}], [Window.Top: {oldBounds.Top}], [Window.Right: {oldBounds.Right}], [Window.Bottom: {oldBounds.Bottom}]");
                    }

                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug($"Changing resolution: {ResoulutionIndex + 1}/{screenResolutions.Count} // {screenResolutions[ResoulutionIndex].Width} x {screenResolutions[ResoulutionIndex].Height}");
                    }

                    #region Start the screen size/scaling check timer ... 

                    // The size and scaling check timer is started before the resolution changes,
                    // so it is already running when the display settles. Its no-change counter is
                    // reset so the new run counts from zero; an already running timer is left as
                    // it is.
                    if (!this.CheckScreenSizeAndScalingTimer.Enabled)
                    {
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug("Starting the 'CheckScreenSizeAndScaling' timer...");
                        }

                        CheckScreenSizeAndScalingNoChangesCounter = 0;

                        CheckScreenSizeAndScalingTimer.Start();
                    }

                    #endregion

                    // Window bounds are read before and after this call and both are logged for
                    // comparison.
                    TeltaNia.PasswordManager.WindowsClient.Common.WindowsApi.SetResolution(
                        screenResolutions[ResoulutionIndex].Width,
                        screenResolutions[ResoulutionIndex].Height);

                    var newBounds = this.Bounds;

                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug($"Window Details: [Window.X: {newBounds.X}], [Window.Y: {newBounds.Y}], [Window.Width: {newBounds.Width}], [Window.Height: {newBounds.Height}], [Window.Left: {newBounds.Left}], [Window.Top: {newBounds.Top}], [Window.Right: {newBounds.Right}], [Window.Bottom: {newBounds.Bottom}]");
                    }
                }
                else
                {
                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug($"Keeping resolution: {ResoulutionIndex + 1}/{screenResolutions.Count} // {screenResolutions[ResoulutionIndex].Width} x {screenResolutions[ResoulutionIndex].Height}");
                    }

                    var newBounds = this.Bounds;

                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug($"Window Details: [Window.X: {newBounds.X}], [Window.Y: {newBounds.Y}], [Window.Width: {newBounds.Width}], [Window.Height: {newBounds.Height}], [Window.Left: {newBounds.Left}], [Window.Top: {newBounds.Top}], [Window.Right: {newBounds.Right}], [Window.Bottom: {newBounds.Bottom}]");
                    }
                }

                #endregion

            }
            catch (Exception E)
            {
                // Any failure in this handler, including an index outside the list, is logged here
                // instead of reaching the UI thread.
                Logger.Error("An Exception occurred!", E);
            }
        }

        /// <summary>
        /// Runs before Click for the same press and records when the button went down, in UTC like
        /// the comparison in the Click handler. The same feature flag gates it, so with the feature
        /// off no stamp is ever set.
        /// </summary>
        private void ButtonAdjustResolutionDown_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                #region Requirements ... 

                if (!Configuration.Config.WindowsClientConfigOptions.ContainsKey("LaunchWindow-FeatureAdjustResolutionEnabled") ||
                    !Configuration.Config.WindowsClientConfigOptions["LaunchWindow-FeatureAdjustResolutionEnabled"].Equals("True",
                        StringComparison.InvariantCultureIgnoreCase))
                {
                    return;
                }

                #endregion

                ResolutionSwitchActionTimestamp = DateTime.UtcNow;
            }
            catch (Exception E)
            {
                Logger.Error("An Exception occurred!", E);
            }
        }

        /// <summary>
        /// Uses its own flag, separate from the resolution feature, and does nothing unless that
        /// flag is "True" ignoring case.
        /// </summary>
        private void ButtonAddToDetailText_Click(object sender, EventArgs e)
        {
            try
            {
                #region Requirements ... 

                if (!Configuration.Config.WindowsClientConfigOptions.ContainsKey("LaunchWindow-FeatureCheckLongTextEnabled") ||
                    !Configuration.Config.WindowsClientConfigOptions["LaunchWindow-FeatureCheckLongTextEnabled"].Equals("True",
                        StringComparison.InvariantCultureIgnoreCase))
                {
                    return;
                }

                #endregion

                #region Add some extra text to the DetailText label ... 

                // Each click appends the same short text, so repeated clicks make the label grow
                // without limit. This checks how the layout copes with long detail text.
                var detailTextExtra = " bla bla";

                DetailText.Text +=
                    detailTextExtra;

                #endregion
            }
            catch (Exception E)
            {
                Logger.Error("An Exception occurred!", E);
            }
        }

        /// <summary>
        /// Not gated by a config flag and not wrapped in a try block. The index is incremented
        /// before the branches, so successive clicks apply sets 1, 2, 3, 4, then the default set,
        /// which resets the index to 0 so the next click applies set 1 again.
        /// </summary>
        private void ButtonChangeColorSet_Click(object sender, EventArgs e)
        {
            ColorSetSelectionIndex++;

            #region Various color sets ...

            if (ColorSetSelectionIndex == 1)
            {
                // Set 1 paints the form and all six layout panels in the same opaque color taken
                // from the form. The two labels are transparent so the panel color shows behind
                // the text.
                this.BackColor = BaseColor.FromArgb(255, 0, 76, 138);
                this.TableLayoutPanelOuterFrame.BackColor = this.BackColor;
                this.TableLayoutPanelMiddleFrame.BackColor = this.BackColor;
                this.TableLayoutPanelInnerFrame.BackColor = this.BackColor;
                this.TableLayoutPanelOuterSplitPanel.BackColor = this.BackColor;
                this.TableLayoutPanelContentSplitPanel.BackColor = this.BackColor;
                this.TableLayoutPanelLabelSplitPanel.BackColor = this.BackColor;
                this.HeaderText.BackColor = BaseColor.Transparent;
                this.DetailText.BackColor = BaseColor.Transparent;
            }
            else if (ColorSetSelectionIndex == 2)
            {
                // Set 2 is red everywhere except the middle frame, which is white, so the frame
                // nesting stands out.
                this.BackColor = BaseColor.Red;
                this.TableLayoutPanelOuterFrame.BackColor = BaseColor.Red;
                this.TableLayoutPanelMiddleFrame.BackColor = BaseColor.White;
                this.TableLayoutPanelInnerFrame.BackColor = BaseColor.Red;
                this.TableLayoutPanelOuterSplitPanel.BackColor = BaseColor.Red;
                this.TableLayoutPanelContentSplitPanel.BackColor = BaseColor.Red;
                this.TableLayoutPanelLabelSplitPanel.BackColor = BaseColor.Red;
                this.HeaderText.BackColor = BaseColor.Transparent;
                this.DetailText.BackColor = BaseColor.Transparent;
            }
            else if (ColorSetSelectionIndex == 3)
            {
                // Set 3 is red for the form and every panel, so no frame boundary is visible.
                this.BackColor = BaseColor.Red;
                this.TableLayoutPanelOuterFrame.BackColor = BaseColor.Red;
                this.TableLayoutPanelMiddleFrame.BackColor = BaseColor.Red;
                this.TableLayoutPanelInnerFrame.BackColor = BaseColor.Red;
                this.TableLayoutPanelOuterSplitPanel.BackColor = BaseColor.Red;
                this.TableLayoutPanelContentSplitPanel.BackColor = BaseColor.Red;
                this.TableLayoutPanelLabelSplitPanel.BackColor = BaseColor.Red;
                this.HeaderText.BackColor = BaseColor.Transparent;
                this.DetailText.BackColor = BaseColor.Transparent;
            }
            else if (ColorSetSelectionIndex == 4)
            {
                // Set 4 applies the per-control alternate color fields, including the two labels,
                // which are not forced transparent here.
                this.BackColor = this.FormAlternateColor;
                this.TableLayoutPanelOuterFrame.BackColor = this.TableLayoutPanelOuterFrameAlternateColor;
                this.TableLayoutPanelMiddleFrame.BackColor = this.TableLayoutPanelMiddleFrameAlternateColor;
                this.TableLayoutPanelInnerFrame.BackColor = this.TableLayoutPanelInnerFrameAlternateColor;
                this.TableLayoutPanelOuterSplitPanel.BackColor = this.TableLayoutPanelOuterSplitPanelAlternateColor;
                this.TableLayoutPanelContentSplitPanel.BackColor = this.TableLayoutPanelContentSplitPanelAlternateColor;
                this.TableLayoutPanelLabelSplitPanel.BackColor = this.TableLayoutPanelLabelSplitPanelAlternateColor;
                this.HeaderText.BackColor = this.HeaderTextAlternateColor;
                this.DetailText.BackColor = this.DetailTextAlternateColor;
            }
            else
            {
                // The default set matches set 1 except that the middle frame is white. Any index
                // value other than 1 to 4 lands here.
                this.BackColor = BaseColor.FromArgb(255, 0, 76, 138);
                this.TableLayoutPanelOuterFrame.BackColor = this.BackColor;
                this.TableLayoutPanelMiddleFrame.BackColor = BaseColor.White;
                this.TableLayoutPanelInnerFrame.BackColor = this.BackColor;
                this.TableLayoutPanelOuterSplitPanel.BackColor = this.BackColor;
                this.TableLayoutPanelContentSplitPanel.BackColor = this.BackColor;
                this.TableLayoutPanelLabelSplitPanel.BackColor = this.BackColor;
                this.HeaderText.BackColor = BaseColor.Transparent;
                this.DetailText.BackColor = BaseColor.Transparent;

                ColorSetSelectionIndex = 0;
            }

            #endregion
        }

        /// <summary>
        /// Logs widths and heights of the window, icon box and nested layout panels before the font
        /// change, so the effect on layout can be compared.
        /// </summary>
        private void ButtonAdjustFontSizeUp_Click(object sender, EventArgs e)
        {
            try
            {
                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug($"Window Object Sizing Details: [Window.Width: {this.Width}], [TableLayoutPanelContentSplitPanel.Width: {this.TableLayoutPanelContentSplitPanel.Width}], [IconBox.Width: {this.IconBox.Width}], [TableLayoutPanelLabelSplitPanel.Width: {this.TableLayoutPanelLabelSplitPanel.Width}], [TableLayoutPanelLabelHeaderTextPanel.Width: {this.TableLayoutPanelLabelHeaderTextPanel.Width}], [TableLayoutPanelLabelDetailTextPanel.Width: {this.TableLayoutPanelLabelDetailTextPanel.Width}]");
                    Logger.Debug($"Window Object Sizing Details: [Window.Height: {this.Height}], [TableLayoutPanelContentSplitPanel.Height: {this.TableLayoutPanelContentSplitPanel.Height}], [IconBox.Height: {this.IconBox.Height}], [TableLayoutPanelLabelSplitPanel.Height: {this.TableLayoutPanelLabelSplitPanel.Height}], [TableLayoutPanelLabelHeaderTextPanel.Height: {this.TableLayoutPanelLabelHeaderTextPanel.Height}], [TableLayoutPanelLabelDetailTextPanel.Height: {this.TableLayoutPanelLabelDetailTextPanel.Height}]");
                }

                // Font is immutable, so a new font is built with the same family and style and a
                // size 0.25 points larger. For example, 12 becomes 12.25.
                this.HeaderText.Font = new BaseFont(this.HeaderText.Font.FontFamily, this.HeaderText.Font.Size + 0.25F, this.HeaderText.Font.Style);

                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug($"Changed HeaderText font size to '{this.HeaderText.Font.Size}'");
                }

                // Update forces a synchronous repaint of invalidated regions so the new size shows
                // at once.
                this.Update();
            }
            catch (Exception E)
            {
                Logger.Error("An Exception occurred!", E);
            }
        }

        /// <summary>
        /// Mirror of the font-size-up handler that shrinks the header font by 0.25 points per
        /// click.
        /// </summary>
        private void ButtonAdjustFontSizeDown_Click(object sender, EventArgs e)
        {
            try
            {
                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug($"Window Object Sizing Details: [Window.Width: {this.Width}], [TableLayoutPanelContentSplitPanel.Width: {this.TableLayoutPanelContentSplitPanel.Width}], [IconBox.Width: {this.IconBox.Width}], [TableLayoutPanelLabelSplitPanel.Width: {this.TableLayoutPanelLabelSplitPanel.Width}], [TableLayoutPanelLabelHeaderTextPanel.Width: {this.TableLayoutPanelLabelHeaderTextPanel.Width}], [TableLayoutPanelLabelDetailTextPanel.Width: {this.TableLayoutPanelLabelDetailTextPanel.Width}]");
                    Logger.Debug($"Window Object Sizing Details: [Window.Height: {this.Height}], [TableLayoutPanelContentSplitPanel.Height: {this.TableLayoutPanelContentSplitPanel.Height}], [IconBox.Height: {this.IconBox.Height}], [TableLayoutPanelLabelSplitPanel.Height: {this.TableLayoutPanelLabelSplitPanel.Height}], [TableLayoutPanelLabelHeaderTextPanel.Height: {this.TableLayoutPanelLabelHeaderTextPanel.Height}], [TableLayoutPanelLabelDetailTextPanel.Height: {this.TableLayoutPanelLabelDetailTextPanel.Height}]");
                }

                // There is no lower bound. Once the size would reach zero or less, the Font
                // constructor throws ArgumentException, which the catch below logs, and the old
                // font stays in place.
                this.HeaderText.Font = new BaseFont(this.HeaderText.Font.FontFamily, this.HeaderText.Font.Size - 0.25F, this.HeaderText.Font.Style);

                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug($"Changed HeaderText font size to '{this.HeaderText.Font.Size}'");
                }

                this.Update();
            }
            catch (Exception E)
            {
                Logger.Error("An Exception occurred!", E);
            }
        }
        #endregion

        #region Misc. methods
        /// <summary>
        /// Sends the message to the given window and returns true even when the send throws,
        /// because the exception is swallowed.
        /// </summary>
        private bool SendDpiChangedMessage(IntPtr hWnd, IntPtr lParam)
        {
            try
            {
                // 0x02E0 is WM_DPICHANGED. wParam packs the same value into the low (x) and high
                // (y) words, and 96 DPI is the Windows 100% scaling baseline.
                WindowsApi.SendMessage(hWnd, 0x02E0 /* 736 */, new IntPtr(MakeDword(96, 96)), IntPtr.Zero);
            }
            catch (Exception)
            {

            }

            return true;
        }

        /// <summary>
        /// Packs two values into one 32-bit int with high in the upper 16 bits and low masked to
        /// the lower 16. Example: MakeDword(96, 96) = (96 &lt;&lt; 16) + 96 = 6291456 + 96 =
        /// 6291552, which is 0x00600060.
        /// </summary>
        private static int MakeDword(int low, int high)
        {
            return (high << 0x0010) + (low & 0xFFFF);
        }
        #endregion
    }
}

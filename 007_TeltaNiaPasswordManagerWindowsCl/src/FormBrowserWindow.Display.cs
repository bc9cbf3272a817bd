/*
 * Applies configured display settings to the browser window and lets code on other threads update
 * its controls safely. CustomizeDisplaySettings reads string options from
 * Config.WindowsClientConfigOptions. It uses them to size the window against the current screen,
 * set the embedded browser's margins, padding and back colour, and show or hide status strip items
 * and toolbar buttons. Each (object sender, object args) handler unpacks an Object[] whose items
 * must have exact runtime types, applies it to one control, and ignores anything else. Every
 * update method calls itself again on the UI thread through Invoke when needed and swallows any
 * exception. CenterForm moves a form to the middle of the screen that contains its top-left
 * corner.
 */
using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using UIHelper = TeltaNia.PasswordManager.WindowsClient.Common.UIHelper;

using CefSharp;
using CefSharp.WinForms;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserMain
{
    /// <summary>
    /// FormBrowserWindow provides a graphical User Interface to the user
    /// </summary>
    internal partial class FormBrowserWindow : Form
    {
        //=============================
        //== Customize Gui Functions ==
        //=============================
        #region Customize Gui Functions

        /// <summary>
        /// This method customizes the Display Settings of this form.
        /// </summary>
        /// <param name="bPerformFullCustomization">True if all GUI customization should be applied, false if only minimal GUI customization should be applied</param>
        private void CustomizeDisplaySettings(bool bPerformFullCustomization)
        {
            // The tracer is created in a using block around the whole method, so it is disposed
            // when the method returns, including after the catch below has swallowed an exception.
            using (var _ = Tracer.GetTracer(Logger))
            {
                // A single try covers every setting in order. If one step throws, for example
                // Int32.Parse on a non-numeric sizing value, the settings already applied stay in
                // place and every later step is skipped, including FormSizingIsCompleted and all
                // the toolbar buttons.
                try
                {
                    //Form("BrowserWindow-DisplayOptions-Window") ...
                    if (Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-Window-SizingWidthMethod"].Equals("None", StringComparison.InvariantCultureIgnoreCase) == false)
                    {
                        // "None" leaves the current width as it is. "Dynamic" and "Fixed" are
                        // matched ignoring case. Any other value, not only one spelled as a
                        // combined method, falls through to the clamped percentage branch.
                        if (Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-Window-SizingWidthMethod"].Equals("Dynamic", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // The dynamic value is a percentage of the width of the screen the
                            // form is on now. Int32.Parse throws on empty or non-numeric text,
                            // which ends the whole customization.
                            int iDynamicValue = Int32.Parse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-Window-SizingWidthMethodDynamicValue"]);
                            var currentScreenBounds = Screen.FromControl(this).Bounds;
                            // Multiplying before dividing keeps precision under integer division.
                            // A 1920-pixel screen at 75 gives 1920*75/100 = 1440. A 1366-pixel
                            // screen at 33 gives 45078/100 = 450 after truncation.
                            base.Width = currentScreenBounds.Width * iDynamicValue / 100;
                        }
                        else if (Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-Window-SizingWidthMethod"].Equals("Fixed", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // The fixed value is a width in pixels and does not depend on the
                            // screen size.
                            int iFixedValue = Int32.Parse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-Window-SizingWidthMethodFixedValue"]);
                            base.Width = iFixedValue;
                        }
                        else
                        {
                            // All three combined values must parse, or an exception ends the whole
                            // method before any width is set here.
                            int iCombinedValue = Int32.Parse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-Window-SizingWidthMethodCombinedValue"]);
                            int iCombinedMinimumValue = Int32.Parse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-Window-SizingWidthMethodCombinedMinimumValue"]);
                            int iCombinedMaximumValue = Int32.Parse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-Window-SizingWidthMethodCombinedMaximumValue"]);
                            var currentScreenBounds = Screen.FromControl(this).Bounds;

                            // The percentage is taken first and then bounded. On a 1920 screen at
                            // 50 the result is 960; with a minimum of 1024 the width becomes 1024.
                            // On a 2560 screen at 50 the result is 1280, which is kept when the
                            // maximum is 1600.
                            int iCombinedResult = (currentScreenBounds.Width * iCombinedValue) / 100;
                            // The minimum is tested first and the maximum only in the else branch.
                            // With a minimum of 1200 and a maximum of 1000, a result of 900
                            // becomes 1200 and a result of 1300 becomes 1000.
                            if (iCombinedResult < iCombinedMinimumValue)
                            {
                                iCombinedResult = iCombinedMinimumValue;
                            }
                            else if (iCombinedResult > iCombinedMaximumValue)
                            {
                                iCombinedResult = iCombinedMaximumValue;
                            }

                            base.Width = iCombinedResult;
                        }

                    }
                    // Logs the width after any sizing and clamping, including when the method is
                    // "None" and the width did not change.
                    Logger.DebugFormat("Window.Width: {0}", base.Width);

                    // Height uses the same three methods and the same order of rules as width,
                    // based on the current screen's height and the keys with Height in their
                    // names.
                    if (Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-Window-SizingHeightMethod"].Equals("None", StringComparison.InvariantCultureIgnoreCase) == false)
                    {
                        if (Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-Window-SizingHeightMethod"].Equals("Dynamic", StringComparison.InvariantCultureIgnoreCase))
                        {
                            int iDynamicValue = Int32.Parse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-Window-SizingHeightMethodDynamicValue"]);
                            var currentScreenBounds = Screen.FromControl(this).Bounds;
                            // For example, a 1080-pixel screen at 80 gives 1080*80/100 = 864.
                            base.Height = (currentScreenBounds.Height * iDynamicValue) / 100;
                        }
                        else if (Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-Window-SizingHeightMethod"].Equals("Fixed", StringComparison.InvariantCultureIgnoreCase))
                        {
                            int iFixedValue = Int32.Parse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-Window-SizingHeightMethodFixedValue"]);
                            base.Height = iFixedValue;
                        }
                        else
                        {
                            int iCombinedValue = Int32.Parse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-Window-SizingHeightMethodCombinedValue"]);
                            int iCombinedMinimumValue = Int32.Parse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-Window-SizingHeightMethodCombinedMinimumValue"]);
                            int iCombinedMaximumValue = Int32.Parse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-Window-SizingHeightMethodCombinedMaximumValue"]);
                            var currentScreenBounds = Screen.FromControl(this).Bounds;

                            // For example, a 1080-pixel screen at 90 gives 972. With a maximum of
                            // 900 the height becomes 900; with a minimum of 1000 it becomes 1000.
                            int iCombinedResult = (currentScreenBounds.Height * iCombinedValue) / 100;
                            if (iCombinedResult < iCombinedMinimumValue)
                            {
                                iCombinedResult = iCombinedMinimumValue;
                            }
                            else if (iCombinedResult > iCombinedMaximumValue)
                            {
                                iCombinedResult = iCombinedMaximumValue;
                            }

                            base.Height = iCombinedResult;
                        }
                    }

                    //Form - general
                    FormSizingIsCompleted = true;

                    // This line runs only after both sizing blocks finished without an exception,
                    // so FormSizingIsCompleted is already true here. The same flag is passed for
                    // all three options, so a minimal customization passes false to each of them.
                    UIHelper.Form.AdjustDisplaySettings("BrowserWindow-DisplayOptions-Window", this, bPerformFullCustomization, bPerformFullCustomization, bPerformFullCustomization);

                    //WebBrowser("BrowserWindow-DisplayOptions-WebBrowser") ...
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-DisplayOptions-WebBrowser-MarginLeft") == true && Int32.TryParse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-WebBrowser-MarginLeft"], out int WebBrowserMarginLeft))
                    {
                        // Padding is a struct, so Margin returns a copy. The code changes the copy
                        // and assigns it back; assigning this.WebBrowser.Margin.Left directly
                        // would not compile. A side whose key is missing, null or not an integer
                        // keeps its current value.
                        System.Windows.Forms.Padding margins = this.WebBrowser.Margin;
                        margins.Left = WebBrowserMarginLeft;
                        this.WebBrowser.Margin = margins;
                    }

                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-DisplayOptions-WebBrowser-MarginRight") == true && Int32.TryParse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-WebBrowser-MarginRight"], out int WebBrowserMarginRight))
                    {
                        // Margin is read again for each side, so a side set earlier, such as Left,
                        // is kept when Right is written back.
                        System.Windows.Forms.Padding margins = this.WebBrowser.Margin;
                        margins.Right = WebBrowserMarginRight;
                        this.WebBrowser.Margin = margins;
                    }

                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-DisplayOptions-WebBrowser-MarginTop") == true && Int32.TryParse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-WebBrowser-MarginTop"], out int WebBrowserMarginTop))
                    {
                        // Same copy, change and assign pattern as the other margin sides, applied
                        // only when the top value parses.
                        System.Windows.Forms.Padding margins = this.WebBrowser.Margin;
                        margins.Top = WebBrowserMarginTop;
                        this.WebBrowser.Margin = margins;
                    }

                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-DisplayOptions-WebBrowser-MarginBottom") == true && Int32.TryParse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-WebBrowser-MarginBottom"], out int WebBrowserMarginBottom))
                    {
                        // The bottom margin is the last of the four sides; the sides are set
                        // independently, so any subset of them may come from configuration.
                        System.Windows.Forms.Padding margins = this.WebBrowser.Margin;
                        margins.Bottom = WebBrowserMarginBottom;
                        this.WebBrowser.Margin = margins;
                    }

                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-DisplayOptions-WebBrowser-PaddingLeft") == true && Int32.TryParse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-WebBrowser-PaddingLeft"], out int WebBrowserPaddingLeft))
                    {
                        // Padding uses the same copy-and-assign pattern as Margin, because Padding
                        // here is also a struct returned by value.
                        System.Windows.Forms.Padding padding = this.WebBrowser.Padding;
                        padding.Left = WebBrowserPaddingLeft;
                        this.WebBrowser.Padding = padding;
                    }

                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-DisplayOptions-WebBrowser-PaddingRight") == true && Int32.TryParse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-WebBrowser-PaddingRight"], out int WebBrowserPaddingRight))
                    {
                        // Right padding is read fresh from the control, so the left padding set
                        // just above is kept.
                        System.Windows.Forms.Padding padding = this.WebBrowser.Padding;
                        padding.Right = WebBrowserPaddingRight;
                        this.WebBrowser.Padding = padding;
                    }

                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-DisplayOptions-WebBrowser-PaddingTop") == true && Int32.TryParse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-WebBrowser-PaddingTop"], out int WebBrowserPaddingTop))
                    {
                        // A top padding value that does not parse leaves the current top padding
                        // unchanged.
                        System.Windows.Forms.Padding padding = this.WebBrowser.Padding;
                        padding.Top = WebBrowserPaddingTop;
                        this.WebBrowser.Padding = padding;
                    }

                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-DisplayOptions-WebBrowser-PaddingBottom") == true && Int32.TryParse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-WebBrowser-PaddingBottom"], out int WebBrowserPaddingBottom))
                    {
                        // This is the last padding side. Like the others, it accepts any value
                        // that Int32.TryParse accepts.
                        System.Windows.Forms.Padding padding = this.WebBrowser.Padding;
                        padding.Bottom = WebBrowserPaddingBottom;
                        this.WebBrowser.Padding = padding;
                    }

                    // The back colour is either the word "Custom", which switches to four ARGB
                    // component keys, or a colour name. A missing key leaves the browser's colour
                    // unchanged.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-DisplayOptions-WebBrowser-BackColor") == true)
                    {
                        if (Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-WebBrowser-BackColor"].Equals("Custom", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // All four components must exist, pass StringUtil.ContainsOnlyNumbers,
                            // parse, and lie within 0 to 255; if any check fails, the colour is
                            // left unchanged. The range check matters because Color.FromArgb
                            // throws an ArgumentException outside 0 to 255, which would reach the
                            // outer catch and skip every later setting.
                            if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-DisplayOptions-WebBrowser-BackColorA") == true && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-DisplayOptions-WebBrowser-BackColorR") == true && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-DisplayOptions-WebBrowser-BackColorG") == true && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-DisplayOptions-WebBrowser-BackColorB") == true && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-WebBrowser-BackColorA"]) == true && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-WebBrowser-BackColorR"]) == true && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-WebBrowser-BackColorG"]) == true && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-WebBrowser-BackColorB"]) == true && Int32.TryParse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-WebBrowser-BackColorA"], out int iBackColorA) == true && Int32.TryParse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-WebBrowser-BackColorR"], out int iBackColorR) == true && Int32.TryParse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-WebBrowser-BackColorG"], out int iBackColorG) == true && Int32.TryParse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-WebBrowser-BackColorB"], out int iBackColorB) == true && iBackColorA >= 0 && iBackColorA <= 255 && iBackColorR >= 0 && iBackColorR <= 255 && iBackColorG >= 0 && iBackColorG <= 255 && iBackColorB >= 0 && iBackColorB <= 255)
                            {
                                // For example, A=255, R=30, G=30, B=30 gives an opaque dark grey.
                                // R=256 fails the range check, so no colour is set.
                                this.WebBrowser.BackColor = Color.FromArgb(iBackColorA, iBackColorR, iBackColorG, iBackColorB);
                            }
                        }
                        else
                        {
                            // Enum.TryParse with ignoreCase true checks the text against
                            // KnownColor names, so "white" or "ControlDark" pass. The parsed value
                            // itself is not used; the raw string is passed to Color.FromName.
                            if (Enum.TryParse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-WebBrowser-BackColor"], true, out KnownColor knownColor))
                            {
                                this.WebBrowser.BackColor = Color.FromName(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-WebBrowser-BackColor"]);
                            }
                        }
                    }

                    //StatusStrip("BrowserWindow-DisplayOptions-StatusStrip") ...
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-DisplayOptions-StatusStrip-Visible") == true && Boolean.TryParse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-StatusStrip-Visible"], out bool StatusStripVisible))
                    {
                        // Boolean.TryParse accepts "true" or "false" in any case but not "1" or
                        // "yes". A missing or unparseable value shows the status strip.
                        this.StatusStrip.Visible = StatusStripVisible;
                    }
                    else
                    {
                        this.StatusStrip.Visible = true;
                    }

                    // AutoSize has no fallback. A missing or invalid value keeps whatever the
                    // control already has.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-DisplayOptions-StatusStrip-AutoSize") == true && Boolean.TryParse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-StatusStrip-AutoSize"], out bool StatusStripAutoSize))
                    {
                        this.StatusStrip.AutoSize = StatusStripAutoSize;
                    }

                    // Height must pass StringUtil.ContainsOnlyNumbers as well as parse. It is set
                    // after AutoSize, so both options are applied in this order.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-DisplayOptions-StatusStrip-Height") == true && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-StatusStrip-Height"]) && Int32.TryParse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-StatusStrip-Height"], out int StatusStripHeight))
                    {
                        this.StatusStrip.Height = StatusStripHeight;
                    }

                    //StatusStrip("BrowserWindow-DisplayOptions-StatusStrip") - Item("BrowserWindow-DisplayOptions-StatusStrip-ItemStatusText") ...
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-DisplayOptions-StatusStrip-ItemStatusText-Visible") == true && Boolean.TryParse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-StatusStrip-ItemStatusText-Visible"], out bool ItemStatusTextVisible))
                    {
                        // The status text item is shown by default when its key is missing or not
                        // a boolean.
                        this.StatusStripStatusText.Visible = ItemStatusTextVisible;
                    }
                    else
                    {
                        this.StatusStripStatusText.Visible = true;
                    }

                    //StatusStrip("BrowserWindow-DisplayOptions-StatusStrip") - Item("BrowserWindow-DisplayOptions-StatusStrip-ItemServerInformation") ...
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-DisplayOptions-StatusStrip-ItemServerInformation-Visible") == true && Boolean.TryParse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-StatusStrip-ItemServerInformation-Visible"], out bool ItemServerInformationVisible))
                    {
                        // Unlike the status text and progress bar items, the server information
                        // item is hidden by default. The configuration must set it to true for it
                        // to appear.
                        this.StatusStripServerInformation.Visible = ItemServerInformationVisible;
                    }
                    else
                    {
                        this.StatusStripServerInformation.Visible = false;
                    }

                    //StatusStrip("BrowserWindow-DisplayOptions-StatusStrip") - Item("BrowserWindow-DisplayOptions-StatusStrip-ItemProgressBar") ...
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-DisplayOptions-StatusStrip-ItemProgressBar-Visible") == true && Boolean.TryParse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-StatusStrip-ItemProgressBar-Visible"], out bool ItemProgressBarVisible))
                    {
                        // The progress bar item is shown by default, matching the status text
                        // item.
                        this.StatusStripProgressBar.Visible = ItemProgressBarVisible;
                    }
                    else
                    {
                        this.StatusStripProgressBar.Visible = true;
                    }

                    //ToolStrip("BrowserWindow-DisplayOptions-ToolStrip") - Item("BrowserWindow-DisplayOptions-ToolStrip-ButtonHome") ...
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-DisplayOptions-ButtonHome-Visible") == true && Boolean.TryParse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-ButtonHome-Visible"], out bool ButtonHomeVisible))
                    {
                        // The navigation buttons are hidden unless configuration sets them to
                        // true. A missing or unparseable key hides Home.
                        this.ButtonHome.Visible = ButtonHomeVisible;
                    }
                    else
                    {
                        this.ButtonHome.Visible = false;
                    }

                    //ToolStrip("BrowserWindow-DisplayOptions-ToolStrip") - Item("BrowserWindow-DisplayOptions-ToolStrip-ButtonReload") ...
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-DisplayOptions-ButtonReload-Visible") == true && Boolean.TryParse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-ButtonReload-Visible"], out bool ButtonReloadVisible))
                    {
                        // Reload follows the same opt-in rule as Home.
                        this.ButtonReload.Visible = ButtonReloadVisible;
                    }
                    else
                    {
                        this.ButtonReload.Visible = false;
                    }


                    //ToolStrip("BrowserWindow-DisplayOptions-ToolStrip") - Item("BrowserWindow-DisplayOptions-ToolStrip-ButtonBack") ...
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-DisplayOptions-ButtonBack-Visible") == true && Boolean.TryParse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-ButtonBack-Visible"], out bool ButtonBackVisible))
                    {
                        // Back is hidden unless its key parses as true.
                        this.ButtonBack.Visible = ButtonBackVisible;
                    }
                    else
                    {
                        this.ButtonBack.Visible = false;
                    }

                    //ToolStrip("BrowserWindow-DisplayOptions-ToolStrip") - Item("BrowserWindow-DisplayOptions-ToolStrip-ButtonForward") ...
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-DisplayOptions-ButtonForward-Visible") == true && Boolean.TryParse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-ButtonForward-Visible"], out bool ButtonForwardVisible))
                    {
                        // Forward is hidden unless its key parses as true.
                        this.ButtonForward.Visible = ButtonForwardVisible;
                    }
                    else
                    {
                        this.ButtonForward.Visible = false;
                    }

                    //ToolStrip("BrowserWindow-DisplayOptions-ToolStrip") - Item("BrowserWindow-DisplayOptions-ToolStrip-ButtonAuditViewer") ...
                    if (Config.LogToAuditSystemEnabled == true)
                    {
                        // The audit viewer button depends on Config.LogToAuditSystemEnabled, not
                        // on a display option. Visible and Enabled always change together.
                        this.ButtonAuditViewer.Visible = true;
                        this.ButtonAuditViewer.Enabled = true;
                    }
                    else
                    {
                        this.ButtonAuditViewer.Visible = false;
                        this.ButtonAuditViewer.Enabled = false;
                    }

                    //ToolStrip("BrowserWindow-DisplayOptions-ToolStrip") - Item("BrowserWindow-DisplayOptions-ToolStrip-ButtonReloadConfiguration") ...
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-DisplayOptions-ButtonReloadConfiguration-Visible") == true && Boolean.TryParse(Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-ButtonReloadConfiguration-Visible"], out bool ButtonReloadConfigurationVisible))
                    {
                        // Enabled follows visibility, so hiding the reload-configuration button
                        // also disables it. The default for a missing or invalid key is hidden and
                        // disabled.
                        this.ButtonReloadConfiguration.Visible = ButtonReloadConfigurationVisible;
                        this.ButtonReloadConfiguration.Enabled = ButtonReloadConfigurationVisible;
                    }
                    else
                    {
                        this.ButtonReloadConfiguration.Visible = false;
                        this.ButtonReloadConfiguration.Enabled = false;
                    }
                }
                catch (Exception)
                {
                    //Unable to CustomizeDisplaySettings for BrowserWindow
                }
            }
        }

        /// <summary>
        /// SetButtonStatus is a thread safe method to Enable or Disable an existing button.
        /// </summary>
        /// <param name="button">The button to modify</param>
        /// <param name="enabled">If true the button is set to Enabled = true, if false the button is set to Enabled = false</param>
        private void SetButtonStatus(Button button, bool enabled)
        {
            // When called from a worker thread, Invoke runs this same method on the UI thread and
            // waits for it. There InvokeRequired is false and the else branch sets the button.
            // Exceptions, such as Invoke on a disposed form, are swallowed.
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        this.SetButtonStatus(button, enabled);
                    }));
                }
                else
                {
                    // Setting Enabled is reached only on the thread that owns the form's handle.
                    button.Enabled = enabled;
                }
            }
            catch { }
        }

        /// <summary>
        /// SetStatusStripStatusText performs a set on StatusStripStatusText Text.  The set is thread-safe.
        /// </summary>
        /// <param name="text">The string value to use in the set operation</param>
        private void SetStatusStripStatusText(String text)
        {
            // Uses the same marshal-and-recurse pattern as SetButtonStatus. The caller's thread
            // blocks until the UI thread has set the text.
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        this.SetStatusStripStatusText(text);
                    }));
                }
                else
                {
                    StatusStripStatusText.Text = text;
                    // Application.DoEvents processes pending window messages, so the new text
                    // paints even while the UI thread is busy with other work. It can also run
                    // other queued handlers before this method returns.
                    Application.DoEvents();
                }
            }
            catch { }
        }

        /// <summary>
        /// SetTitleText is called via the Service OnUpdate to indicate the update of the page
        /// </summary>
        /// <param name="sender">The object that is sending this message</param>
        /// <param name="args">Arguments in the form of an Object Array 
        /// args array item 0: string value that equals the Title to set on the page
        /// </param>
        private void SetTitleText(object sender, object args)
        {
            // Update handlers may be raised on a non-UI thread, so the method calls itself again
            // through Invoke with the same sender and args.
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        this.SetTitleText(sender, args);
                    }));
                }
                else
                {
                    if (args != null)
                    {
                        // The cast throws InvalidCastException if args is not an Object[]. That
                        // exception is swallowed, so the title stays unchanged.
                        Object[] objItems = (Object[])args;
                        // Exactly one item is required, and its runtime type must be String. new
                        // object[] { "Vault" } sets the title, while new object[] { "Vault", 1 }
                        // is ignored. A null first item makes GetType throw, which is swallowed.
                        if (objItems != null && objItems.Length == 1 && objItems[0].GetType() == typeof(String))
                        {
                            this.Text = (String)objItems[0];
                        }
                    }
                }
            }
            catch
            {
                //DO NOTHING
            }
        }

        /// <summary>
        /// SetStatusStripStatusText is called via the Service OnUpdate
        /// </summary>
        /// <param name="sender">The object that is sending this message</param>
        /// <param name="args">Arguments in the form of an Object Array 
        /// args array item 0: string value that equals the StatusStripStatusText to set on the Status Strip Text
        /// args array item 1: int that indicates current progress (such as filling in a progress control)
        /// </param>
        private void SetStatusStripStatusText(object sender, object args)
        {
            try
            {
                // This overload takes the event-style arguments; the String overload above takes
                // plain text. Both marshal to the UI thread the same way.
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        this.SetStatusStripStatusText(sender, args);
                    }));
                }
                else
                {
                    if (args != null)
                    {
                        // A non-array args value throws on this cast, and the catch ignores it.
                        Object[] objItems = (Object[])args;
                        // Exactly two items are required: a String, then a boxed Int32. Only the
                        // string is applied. { "Saving", 40 } sets the text; { "Saving" } or {
                        // "Saving", 40L } is ignored because a long is not Int32.
                        if (objItems != null && objItems.Length == 2 && objItems[0].GetType() == typeof(String) && objItems[1].GetType() == typeof(Int32))
                        {
                            StatusStripStatusText.Text = (String)objItems[0];
                            // DoEvents forces the status text to repaint straight away, as in the
                            // String overload.
                            Application.DoEvents();
                        }
                    }
                }
            }
            catch
            {
                //DO NOTHING
            }
        }

        /// <summary>
        /// SetStatusStripServerInformation performs a set on StatusStripServerInformation Text.  The set is thread-safe.
        /// </summary>
        /// <param name="text">The string value to use in the set operation</param>
        private void SetStatusStripServerInformation(String text)
        {
            // Uses the same marshal pattern as the status text setter. It is called directly with
            // the text, not through the Object[] convention.
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        this.SetStatusStripServerInformation(text);
                    }));
                }
                else
                {
                    // DoEvents runs after the text is set, so the server information repaints
                    // immediately.
                    StatusStripServerInformation.Text = text;
                    Application.DoEvents();
                }
            }
            catch { }
        }

        /// <summary>
        /// SetStatusStripServerInformation is called via the Service OnUpdate
        /// </summary>
        /// <param name="sender">The object that is sending this message</param>
        /// <param name="args">Arguments in the form of an Object Array 
        /// args array item 0: string value that equals the StatusStripServerInformation to set on the Status Strip Text
        /// args array item 1: int that indicates current progress (such as filling in a progress control)
        /// </param>
        private void SetStatusStripServerInformation(object sender, object args)
        {
            // The event-style server information handler requires the same item shape as the
            // status text handler.
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        this.SetStatusStripServerInformation(sender, args);
                    }));
                }
                else
                {
                    if (args != null)
                    {
                        Object[] objItems = (Object[])args;
                        // Exactly a String followed by an Int32. Unlike the String overload, this
                        // branch does not call DoEvents, so the text paints when the UI thread
                        // next handles messages.
                        if (objItems != null && objItems.Length == 2 && objItems[0].GetType() == typeof(String) && objItems[1].GetType() == typeof(Int32))
                        {
                            this.StatusStripServerInformation.Text = (String)objItems[0];
                        }
                    }
                }
            }
            catch
            {
                //DO NOTHING
            }
        }

        /// <summary>
        /// SetProgressBar is called via the Service OnUpdate to increase the value of the progress bar on the UI
        /// </summary>
        /// <param name="sender">The object that is sending this message</param>
        /// <param name="args">Arguments in the form of an Object Array 
        /// args array item 0: bool (ignored) or int that indicates current progress from 0 to 100
        /// </param>
        private void SetProgressBar(object sender, object args)
        {
            // The progress handler also marshals to the UI thread before it reads args.
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        this.SetProgressBar(sender, args);
                    }));
                }
                else
                {
                    if (args != null)
                    {
                        Object[] objItems = (Object[])args;
                        // A single Boolean item is accepted and deliberately does nothing, so
                        // callers can send a bool without changing the bar.
                        if (objItems != null && objItems.Length == 1 && objItems[0].GetType() == typeof(Boolean))
                        {
                            //do nothing
                        }
                        else if (objItems != null && objItems.Length == 1 && objItems[0].GetType() == typeof(Int32))
                        {
                            // Only values from 0 to 100 are applied. Anything outside resets the
                            // bar to 0 rather than capping it: 42 shows 42, while 150 or -1 shows
                            // 0.
                            Int32 iProgress = (Int32)objItems[0];

                            //if we have a value we can set it
                            if (iProgress >= 0 && iProgress <= 100)
                            {
                                StatusStripProgressBar.Value = iProgress;
                            }
                            else
                            {
                                // The reset to zero also happens for an out-of-range value on a
                                // bar that was partway full.
                                StatusStripProgressBar.Value = 0;
                            }
                        }
                    }
                }
            }
            catch
            {
                //DO NOTHING
            }
        }

        /// <summary>
        /// DisplayMessageBox is called via the Service OnUpdate
        /// </summary>
        /// <param name="sender">The object that is sending this message</param>
        /// <param name="args">Arguments in the form of an Object Array 
        /// args array item 0: string object that contains the message to display
        /// args array item 1: string object that contains the message caption
        /// args array item 2: MessageBoxButtons object that contains the MessageBoxButtons option
        /// args array item 3: MessageBoxIcon object that contains the MessageBoxIcon option
        /// </param>
        private void DisplayMessageBox(object sender, object args)
        {
            try
            {
                // The message box is shown on the UI thread, so a worker thread calling this waits
                // until the user closes the box.
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        this.DisplayMessageBox(sender, args);
                    }));
                }
                else
                {
                    if (args != null)
                    {
                        Object[] objItems = (Object[])args;
                        // Four items with exact types are required. Enum items must be boxed as
                        // MessageBoxButtons and MessageBoxIcon, because a plain int has GetType
                        // Int32. For example, { "Saved", "Info", MessageBoxButtons.OK,
                        // MessageBoxIcon.Information } shows the box.
                        if (objItems != null && objItems.Length == 4 && objItems[0].GetType() == typeof(String) && objItems[1].GetType() == typeof(String) && objItems[2].GetType() == typeof(MessageBoxButtons) && objItems[3].GetType() == typeof(MessageBoxIcon))
                        {
                            // The box is modal and its DialogResult is discarded, so the choice of
                            // buttons only changes what the user sees.
                            System.Windows.Forms.MessageBox.Show((String)objItems[0], (String)objItems[1], (MessageBoxButtons)objItems[2], (MessageBoxIcon)objItems[3]);
                        }
                    }
                }
            }
            catch
            {
                //DO NOTHING
            }
        }

        /// <summary>
        /// This method closes the browser
        /// </summary>
        /// <param name="sender">The object that is sending this message</param>
        /// <param name="args">Arguments in the form of an Object Array</param>
        private void CloseBrowser(object sender, object args)
        {
            try
            {
                // Closing must happen on the UI thread, so off-thread callers go through Invoke.
                // The args parameter is not read.
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        this.CloseBrowser(sender, args);
                    }));
                }
                else
                {
                    // DialogResult is set to Abort before Close, so code that opened this form
                    // with ShowDialog receives Abort as the result.
                    this.DialogResult = DialogResult.Abort;
                    this.Close();
                }
            }
            catch (Exception)
            {
                //DO NOTHING
            }
        }

        /// <summary>
        /// By default, when a form is instantiated it will always appear in the 0,0 location irrespective of the parent the
        /// form has. To ensure a better UI, we like to have a form display in the center of the parent form that
        /// triggered the opening of the current form.  After the FormX is instantiated, use this method to properly
        /// relocate FormX to the center of its parent.  NOTE: If you used ShowDialog to launch the form you DO NOT need
        /// to call this method.
        /// </summary>
        /// <param name="form">The form that we need to relocate to the center of its parent.</param>
        private void CenterForm(Form form)
        {
            // Find menu location so the window displays in the correct screen
            foreach (var screen in System.Windows.Forms.Screen.AllScreens)
            {
                // The first screen whose working area, which excludes the taskbar, contains the
                // form's top-left corner is used. If no screen contains it, the form is not moved.
                if (screen.WorkingArea.Contains(form.Location))
                {
                    int screenWidth = screen.WorkingArea.Width / 2;
                    int screenHeight = screen.WorkingArea.Height / 2;
                    // For example, with a working area at Left 1920, Top 0, 1920 by 1040, and an
                    // 800 by 600 form: x = 960 + 1920 - 400 = 2480 and y = 520 + 0 - 300 = 220.
                    int x = screenWidth + screen.WorkingArea.Left - form.Width / 2;
                    int y = screenHeight + screen.WorkingArea.Top - form.Height / 2;
                    // The new location is relative to that screen's working area, so the form
                    // stays on the monitor it started on.
                    form.Location = new System.Drawing.Point(x, y);
                    // The loop stops after the first match. Without break, the form, once moved,
                    // could match and be repositioned again for a later screen in AllScreens.
                    break;
                }
            }
        }
        #endregion
    }
}

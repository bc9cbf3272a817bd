/*
 * Handles the window, keyboard, load and toolbar events of a form that hosts an embedded Chromium
 * browser control held in the WebBrowser field. The Escape handlers abort and close the dialog
 * only when a configuration option allows it, and the resize handler keeps the browser filling the
 * client area. The loading-state handler watches for the Message page and reads its source for a
 * marked block of JavaScript variables. Once that page has finished loading, it may replace the
 * selected server's host with an alias found there and inject a click handler that calls back into
 * the host. It then refreshes the Home, Reload, Back and Forward buttons, which the button
 * handlers use to navigate the same control and disable themselves when their action is no longer
 * possible.
 */
using CefSharp;
using CefSharp.WinForms;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using log4net;
using System;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserMain
{
    internal partial class FormBrowserWindow : Form
    {
        #region -> Local Events 

        /// <summary>
        /// Only opens and disposes a Tracer scope on the shared Logger; no cleanup work is done
        /// when the form closes.
        /// </summary>
        private void FormBrowserWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            using (Tracer oTracer = Tracer.GetTracer(Logger))
            {
            }
        }

        /// <summary>
        /// Closes the form on Escape only when the option
        /// "BrowserWindow-DisplayOptions-Window-CancelOnEscapeKey" equals "True" ignoring case, so
        /// "true" or "TRUE" enable it and "yes" does not. The option is read again on every key
        /// press, so a reloaded configuration takes effect at the next press.
        /// </summary>
        private void FormBrowserWindow_KeyDown(object sender, KeyEventArgs e)
        {
            using (Tracer oTracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // If the option's value is null, calling Equals on it throws; that exception,
                    // like any other here, is caught and ignored, and the window stays open.
                    if ((e.KeyCode == Keys.Escape) && Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-Window-CancelOnEscapeKey"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // DialogResult is set before Close so that a caller that showed this form
                        // as a dialog receives Abort as its result.
                        DialogResult     = DialogResult.Abort;
                        Close();
                    }
                }
                catch (Exception)
                {
                }
            }            
        }

        /// <summary>
        /// Trace-only handler; a click on the form itself causes no action.
        /// </summary>
        private void FormBrowserWindow_Click(object sender, EventArgs e)
        {
            using (Tracer oTracer = Tracer.GetTracer(Logger))
            {
            }
        }
        
        /// <summary>
        /// Trace-only handler; losing focus causes no action.
        /// </summary>
        private void FormBrowserWindow_LostFocus(object sender, EventArgs e)
        {
            using (Tracer oTracer = Tracer.GetTracer(Logger))
            {                
            }
        }

        /// <summary>
        /// Keeps the browser stretched from its current top-left corner to the bottom-right edge of
        /// the client area whenever the form is resized.
        /// </summary>
        private void FormBrowserWindow_Resize(object sender, EventArgs e)
        {
            using (Tracer oTracer = Tracer.GetTracer(Logger))
            {
                if (WebBrowser != null)
                {
                    // Converting Location to a Size and subtracting it leaves the remaining room.
                    // For example, a client area of 800x600 with the browser at (0,40) gives the
                    // browser 800x560.
                    WebBrowser.Size = (ClientSize - new Size(WebBrowser.Location));
                    // DoEvents processes the messages queued by the size change before Update
                    // repaints the control's invalidated area, and the second call handles what
                    // the repaint queued.
                    System.Windows.Forms.Application.DoEvents();
                    WebBrowser.Update();
                    System.Windows.Forms.Application.DoEvents();
                }
            }
        }

        private void WebBrowser_OnClick(object sender, EventArgs e)
        {
            using (Tracer oTracer = Tracer.GetTracer(Logger))
            {
            }
        }
        
        /// <summary>
        /// Applies the same Escape rule to key presses that reach the browser control, because keys
        /// typed inside the control are raised on the control rather than on the form.
        /// </summary>
        private void WebBrowser_KeyDown(object sender, KeyEventArgs e)
        {
            using (Tracer oTracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    if ((e.KeyCode == Keys.Escape) && Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-Window-CancelOnEscapeKey"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        DialogResult = DialogResult.Abort;
                        Close();
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        
        /// <summary>
        /// PreviewKeyDown is raised before the control handles the key itself, so Escape is caught
        /// here under the same configuration rule, even for keys the control might otherwise
        /// consume.
        /// </summary>
        private void WebBrowser_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            using (Tracer oTracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    if ((e.KeyCode == Keys.Escape) && Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-Window-CancelOnEscapeKey"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        DialogResult     = DialogResult.Abort;
                        Close();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Load failures are only logged as warnings with their code, text and failed Url; this
        /// handler does not retry or navigate anywhere else.
        /// </summary>
        private void WebBrowser_LoadError(object sender, LoadErrorEventArgs e)
        {
            using (Tracer oTracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    Logger.WarnFormat("A WebBrowser load ended with an error! Details: [ErrorCode: {0}], [ErrorText: {1}], [FailedUrl: {2}]", e.ErrorCode, e.ErrorText, e.FailedUrl);
                }
                catch (Exception oE3) 
                {
                    Logger.Warn("An Exception occurred!", oE3);
                }
            }
        }

        /// <summary>
        /// Declared async void as an event handler, so the code after each await runs after the
        /// handler has already returned to the browser control. Exceptions raised there are still
        /// caught by the try below, because it encloses the awaits.
        /// </summary>
        private async void WebBrowser_LoadingStateChanged(object sender, LoadingStateChangedEventArgs e) 
        {
            using (Tracer oTracer = Tracer.GetTracer(Logger))
            {
                // The Url is the sender's Address only when the sender is exactly a
                // ChromiumWebBrowser. Any other sender type, or a null Address, yields a bracketed
                // placeholder naming the type, which never ends with the Message page path and so
                // skips both page branches.
                try
                {
                    // Obtain Url String.
                    var sUrl = ((sender.GetType().Equals(typeof(ChromiumWebBrowser))) ? ((ChromiumWebBrowser)sender).Address : "[Unknown Url in '" + sender.GetType().Name + "']") ?? ("[Unknown Url in '" + sender.GetType().Name + "']");

                    // Log.
                    Logger.DebugFormat("A WebBrowser load found a state change! Details: [IsLoading: {0}], [Url: {1}]", e.IsLoading, sUrl);

                    // Perform JavacSript at the end of loading of the Message Page.
                    if (!WebBrowser.IsLoading && !string.IsNullOrEmpty(sUrl) && sUrl.EndsWith("/DalneNorClient/Message.aspx"))
                    {
                        // Query Source Code.
                        var sSourceCode = await e.Browser.MainFrame.GetSourceAsync();

                        // Process fetched Page Source Code.
                        if (!string.IsNullOrEmpty(sSourceCode))
                        {
                            // Compile regex for matching 'variable assignments to a certain syntax'.
                            var oVariablesBlockPattern = @"<!-- Begin block for JavaScript variables -->(.*?)<!-- End block for JavaScript variables -->";
                            // Singleline lets the dot match line breaks, so the block may span
                            // several lines. The lazy group stops at the first end marker, so if a
                            // page has several blocks only the first is read.
                            var oVariablesRegex        = Regex.Match(sSourceCode, oVariablesBlockPattern, RegexOptions.Singleline);

                            // Attempt to identify the JavaScript variables block.
                            if (oVariablesRegex.Success)
                            {                                
                                // Group 1 holds only the text between the two markers; it is empty
                                // when the markers are adjacent, and that case falls to the else
                                // branch below.
                                var sVariablesBlock = oVariablesRegex.Groups[1].Value;

                                // Verify matched JavaScript variables block for content.
                                if (!string.IsNullOrEmpty(sVariablesBlock))
                                {
                                    // The full listing of variables is built only when verbose
                                    // logging is enabled, so the extra regex pass is skipped
                                    // otherwise.
                                    if (Logger.IsVerboseEnabled)
                                    {
                                        // Matches only double-quoted string assignments with
                                        // whitespace before the equals sign. For example, var
                                        // xStatusCode = "200"; gives the name xStatusCode and the
                                        // value 200, while var x="1"; or a numeric value is not
                                        // listed.
                                        var        sVariablesPattern = @"var\s+(\w+)\s+=\s*""([^""]*)"";";
                                        var        oVariablesMatches = Regex.Matches(sVariablesBlock, sVariablesPattern);
                                        var        iVariableCount    = 0;
                                        StringBuilder oVariableInfoBuilder = new StringBuilder();

                                        // Log Variables and values for diagnosis.
                                        foreach (Match oVariableMatch in oVariablesMatches)
                                        {
                                            string sVariableName  = oVariableMatch.Groups[1].Value;
                                            string sVariableValue = oVariableMatch.Groups[2].Value;

                                            // Only the first entry omits the separator, so two
                                            // variables produce "[a: 1], [b: 2]".
                                            if (iVariableCount == 0)
                                            {
                                                oVariableInfoBuilder.Append("[" + sVariableName + ": " + sVariableValue + "]");
                                            }
                                            else
                                            {
                                                oVariableInfoBuilder.Append(", [" + sVariableName + ": " + sVariableValue + "]");
                                            }

                                            ++iVariableCount;
                                        }

                                        // Write diagnostics.
                                        if (iVariableCount > 0)
                                        {
                                            oVariableInfoBuilder.ToString();
                                            Logger.Verbose("Identified Integration Variables in Page. Details: " + oVariableInfoBuilder.ToString());
                                        }
                                        else
                                        {
                                            // Reached when the block has content but none of it
                                            // matches the quoted-assignment shape.
                                            Logger.Verbose("Identified no Integration Variables in Page.");
                                        }
                                    }

                                    // Extract 'xServerAlias' variable value from the JavaScript variables block.
                                    var sExtractedServerAlias = string.Empty;
                                    // Same assignment shape with the name fixed to xServerAlias;
                                    // if the block assigns it more than once, only the first match
                                    // is used.
                                    var oServerAliasPattern   = @"var\s+xServerAlias\s+=\s*""([^""]*)"";";
                                    var oServerAliasMatches   = Regex.Matches(sVariablesBlock, oServerAliasPattern);

                                    // Handle result of read 'xServerAlias' variable.
                                    if (oServerAliasMatches.Count > 0)
                                    {                                     
                                        // Extract match.
                                        sExtractedServerAlias = oServerAliasMatches[0].Groups[1].Value;

                                        // Check validity of extracted match.
                                        if (!string.IsNullOrEmpty(sExtractedServerAlias))
                                        {
                                            // Log.
                                            Logger.Debug("Identified ServerAlias '" + sExtractedServerAlias + "' in page variables.");

                                            // Create parser.
                                            var oSelectedServerUrlBuilder = new UriBuilder(Config.SelectedServer.Url);
                                            
                                            // Accept the alias only from a page of the configured server and only as a plain host name.
                                            if (!Uri.TryCreate(sUrl, UriKind.Absolute, out Uri oPageUri) || !oPageUri.Host.Equals(oSelectedServerUrlBuilder.Host, StringComparison.InvariantCultureIgnoreCase))
                                            {
                                                // Reached when the page Url is not an absolute Url,
                                                // such as the bracketed placeholder, or when its
                                                // host differs from the configured host ignoring
                                                // case. The configuration is left unchanged in that
                                                // case.
                                                Logger.Warn("Ignored ServerAlias '" + sExtractedServerAlias + "' because the page was not loaded from the configured ServerName '" + oSelectedServerUrlBuilder.Host + "'.");
                                            }
                                            else if (Uri.CheckHostName(sExtractedServerAlias) == UriHostNameType.Unknown)
                                            {
                                                // Uri.CheckHostName returns Unknown for text that is
                                                // neither a DNS name nor an IPv4 or IPv6 address,
                                                // such as a value containing a slash or a space, so
                                                // such a value can never be placed into the server
                                                // Url.
                                                Logger.Warn("Ignored ServerAlias '" + sExtractedServerAlias + "' because it is not a valid host name.");
                                            }
                                            // Verify correctence of configuration server name.
                                            else if (!oSelectedServerUrlBuilder.Host.Equals(sExtractedServerAlias, StringComparison.InvariantCultureIgnoreCase))
                                            {
                                                // Log.
                                                Logger.Info("Identified ServerAlias '" + sExtractedServerAlias + "' that differs from the configured ServerName '" + oSelectedServerUrlBuilder.Host + "'. -> Updating session configuration.");

                                                // Update existing Url of selected server with the new Url string.
                                                oSelectedServerUrlBuilder.Host  = sExtractedServerAlias;
                                                Config.SelectedServer.Url       = oSelectedServerUrlBuilder.ToString();
                                            }
                                        }
                                        else
                                        {
                                            // Reached when the assignment exists but its quoted
                                            // value is empty, as in var xServerAlias = "";.
                                            Logger.Warn("Failed to identify a valid ServerAlias variable in Page!");
                                        }
                                    }
                                    else
                                    {
                                        // Reached when the block contains no xServerAlias
                                        // assignment of the matched shape.
                                        Logger.Warn("Failed to identify ServerAlias variable in Page!");
                                    }
                                }
                                else
                                {
                                    // Reached when both markers are present but nothing lies
                                    // between them.
                                    Logger.Debug("Failed to identify Integration Variables in Page! Reason: JavaScript block could not be identified.");
                                }
                            }
                            else
                            {
                                // Reached when the begin and end markers are not both found in the
                                // page source.
                                Logger.Debug("Failed to identify Integration Variables in Page! Reason: JavaScript block could not be identified.");
                            }

                            // Take notice of the 'Close Browser' event in the Bootstrap Message UI.
                            StringBuilder oCloseBrowserJavaScript = new StringBuilder();

                            // The script below is injected whenever the source is non-empty, even
                            // if no variable block was found. It looks the continue button up by
                            // its generated element id.
                            oCloseBrowserJavaScript.AppendLine("document.getElementById('ctl00_ContentPlaceHolder1_btnMessageBootstrapInlineContinue').addEventListener('click', function(event) {");
                            // preventDefault stops the button's own action, such as a form
                            // postback, so a click only reaches the host callback.
                            oCloseBrowserJavaScript.AppendLine("    event.preventDefault();");
                            // Both typeof checks let a page without the FormJSBindingObject
                            // binding, or without its closeBrowserFromJavascript function, ignore
                            // the click instead of raising a script error.
                            oCloseBrowserJavaScript.AppendLine("    if (typeof FormJSBindingObject != 'undefined' && typeof FormJSBindingObject.closeBrowserFromJavascript === 'function') {");
                            oCloseBrowserJavaScript.AppendLine("        FormJSBindingObject.closeBrowserFromJavascript();");
                            oCloseBrowserJavaScript.AppendLine("    }");
                            oCloseBrowserJavaScript.AppendLine("});");
                            oCloseBrowserJavaScript.AppendLine("");

                            // ExecuteScriptAsync runs the script in the page without this handler
                            // waiting for a result, so the button refresh below proceeds at once.
                            WebBrowser.ExecuteScriptAsync(oCloseBrowserJavaScript.ToString());
                        }
                    }

                    // Read the status code of the Message Page while it is loading.
                    if (WebBrowser.IsLoading && !string.IsNullOrEmpty(sUrl) && sUrl.EndsWith("/DalneNorClient/Message.aspx"))
                    {
                        // Query Source Code.
                        var sSourceCode = await e.Browser.MainFrame.GetSourceAsync();

                        // Process fetched Page Source Code.
                        if (!string.IsNullOrEmpty(sSourceCode))
                        {
                            // Compile regex for matching 'variable assignments to a certain syntax'.
                            var oVariablesBlockPattern = @"<!-- Begin block for JavaScript variables -->(.*?)<!-- End block for JavaScript variables -->";
                            // Same block extraction as in the finished-page branch, here run on
                            // the source while the control still reports that it is loading.
                            var oVariablesRegex        = Regex.Match(sSourceCode, oVariablesBlockPattern, RegexOptions.Singleline);

                            // Attempt to identify the JavaScript variables block.
                            if (oVariablesRegex.Success)
                            {
                                var sVariablesBlock = oVariablesRegex.Groups[1].Value;

                                // Verify matched JavaScript variables block for content.
                                if (!string.IsNullOrEmpty(sVariablesBlock))
                                {
                                    // Same verbose listing of every quoted variable as in the
                                    // finished-page branch.
                                    if (Logger.IsVerboseEnabled)
                                    {
                                        var        sVariablesPattern = @"var\s+(\w+)\s+=\s*""([^""]*)"";";
                                        var        oVariablesMatches = Regex.Matches(sVariablesBlock, sVariablesPattern);
                                        var        iVariableCount    = 0;
                                        StringBuilder oVariableInfoBuilder = new StringBuilder();

                                        // Log Variables and values for diagnosis.
                                        foreach (Match oVariableMatch in oVariablesMatches)
                                        {
                                            string sVariableName  = oVariableMatch.Groups[1].Value;
                                            string sVariableValue = oVariableMatch.Groups[2].Value;

                                            if (iVariableCount == 0)
                                            {
                                                oVariableInfoBuilder.Append("[" + sVariableName + ": " + sVariableValue + "]");
                                            }
                                            else
                                            {
                                                oVariableInfoBuilder.Append(", [" + sVariableName + ": " + sVariableValue + "]");
                                            }

                                            ++iVariableCount;
                                        }

                                        // Write diagnostics.
                                        if (iVariableCount > 0)
                                        {
                                            oVariableInfoBuilder.ToString();
                                            Logger.Verbose("Identified Integration Variables in Page. Details: " + oVariableInfoBuilder.ToString());
                                        }
                                        else
                                        {
                                            Logger.Verbose("Identified no Integration Variables in Page.");
                                        }
                                    }

                                    // Extract 'xStatusCode' variable value from the JavaScript variables block.
                                    var sExtractedStatusCode = string.Empty;
                                    // The status code is only read so that it can be logged; it is
                                    // neither stored nor acted on in this handler.
                                    var oStatusCodePattern   = @"var\s+xStatusCode\s+=\s*""([^""]*)"";";
                                    var oStatusCodeMatches   = Regex.Matches(sVariablesBlock, oStatusCodePattern);

                                    // Handle result of read 'xStatusCode' variable.
                                    if (oStatusCodeMatches.Count > 0)
                                    {
                                        // Extract match.
                                        sExtractedStatusCode = oStatusCodeMatches[0].Groups[1].Value;

                                        // Check validity of extracted match.
                                        if (!string.IsNullOrEmpty(sExtractedStatusCode))
                                        {
                                            // Log.
                                            Logger.Debug("Identified StatusCode '" + sExtractedStatusCode + "' in page variables.");
                                        }
                                        else
                                        {
                                            // Reached when the assignment exists but its quoted
                                            // value is empty.
                                            Logger.Warn("Failed to identify a valid StatusCode variable in Page!");
                                        }
                                    }
                                    else
                                    {
                                        // Reached when the block contains no xStatusCode
                                        // assignment of the matched shape.
                                        Logger.Warn("Failed to identify StatusCode variable in Page!");
                                    }
                                }
                                else
                                {
                                    // Reached when both markers are present but nothing lies
                                    // between them.
                                    Logger.Debug("Failed to identify Integration Variables in Page! Reason: JavaScript block could not be identified.");
                                }
                            }
                            else
                            {
                                // Reached when the begin and end markers are not both found in the
                                // page source.
                                Logger.Debug("Failed to identify Integration Variables in Page! Reason: JavaScript block could not be identified.");
                            }
                        }
                    }

                    // The buttons are re-evaluated on every state change. They can be enabled only
                    // once loading has finished, and all four are disabled while a load is in
                    // progress.
                    if (WebBrowser != null && !WebBrowser.IsLoading)
                    {
                        // Home depends on a non-empty start Url, Reload on a non-null Address, and
                        // Back and Forward on the control's history flags.
                        if (!string.IsNullOrEmpty(WebBrowserStartUrl))
                        {
                            SetButtonStatus(ButtonHome, true);
                        }
                        else if (string.IsNullOrEmpty(WebBrowserStartUrl))
                        {
                            SetButtonStatus(ButtonHome, false);
                        }

                        if (WebBrowser.Address != null)
                        {
                            SetButtonStatus(ButtonReload, true);
                        }
                        else if (WebBrowser.Address == null)
                        {
                            SetButtonStatus(ButtonReload, false);
                        }

                        if (WebBrowser.CanGoBack)
                        {
                            SetButtonStatus(ButtonBack, true);
                        }
                        else if (!WebBrowser.CanGoBack)
                        {
                            SetButtonStatus(ButtonBack, false);
                        }

                        if (WebBrowser.CanGoForward)
                        {
                            SetButtonStatus(ButtonForward, true);
                        }
                        else if (!WebBrowser.CanGoForward)
                        {
                            SetButtonStatus(ButtonForward, false);
                        }
                    }
                    else
                    {
                        SetButtonStatus(ButtonHome, false);
                        SetButtonStatus(ButtonReload, false);
                        SetButtonStatus(ButtonBack, false);
                        SetButtonStatus(ButtonForward, false);
                    }

                    // Success is recorded only when every step above has completed without an
                    // exception.
                    oTracer.Success();
                }
                catch (Exception oE3)
                {
                    // Exceptions, including those from the awaited source fetches, are logged as
                    // warnings and not rethrown, so they never leave the event handler.
                    Logger.Warn("An Exception occurred!", oE3);
                }
            }
        }

        /// <summary>
        /// Only traces the change; no work is tied to the browser becoming initialized here.
        /// </summary>
        private void WebBrowser_IsBrowserInitializedChanged(object sender, EventArgs e) 
        {
            using (Tracer oTracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    oTracer.Success();
                }
                catch (Exception oE3)
                {
                    Logger.Warn("An Exception occurred!", oE3);
                }
            }
        }
        #endregion

        #region -> Button Events

        /// <summary>
        /// Navigates back to WebBrowserStartUrl and does nothing when that Url is empty or no
        /// browser exists.
        /// </summary>
        private void ButtonHome_Click(object sender, EventArgs e)
        {
            using (Tracer oTracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    if ((WebBrowser != null) && !string.IsNullOrEmpty(WebBrowserStartUrl))
                    {
                        // The success flag and error text returned by InitiateNavigationDirect are
                        // not examined here; the "StartUrl" argument is passed through as given.
                        InitiateNavigationDirect(WebBrowserStartUrl, "StartUrl", out bool bNavigationSuccess, out string sErrorText);
                    }

                    oTracer.Success();
                }
                catch (Exception oE3)
                {
                    // Unlike the load handlers, the navigation buttons log and rethrow, so the
                    // exception propagates to the Windows Forms message loop.
                    Logger.Error("An Exception occurred!", oE3);
                    throw;
                }
            }            
        }

        private void ButtonReload_Click(object sender, EventArgs e)
        {
            using (Tracer oTracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // Reload needs a non-null Address. Without one, the button is disabled
                    // instead, which corrects a button left enabled by an earlier state refresh.
                    if ((WebBrowser != null) && (WebBrowser.Address != null))
                    {
                        WebBrowser.Reload();
                    }
                    else
                    {
                        SetButtonStatus(ButtonReload, false);
                    }

                    oTracer.Success();
                }
                catch (Exception oE3)
                {
                    Logger.Error("An Exception occurred!", oE3);
                    throw;
                }
            }
        }

        private void ButtonBack_Click(object sender, EventArgs e)
        {
            using (Tracer oTracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // When there is no history to go back to, the click disables the button rather
                    // than acting.
                    if ((WebBrowser != null) && (WebBrowser.CanGoBack))
                    {
                        WebBrowser.Back();
                    }
                    else
                    {
                        SetButtonStatus(ButtonBack, false);
                    }

                    oTracer.Success();
                }
                catch (Exception oE3)
                {
                    Logger.Error("An Exception occurred!", oE3);
                    throw;
                }
            }
        }

        private void ButtonForward_Click(object sender, EventArgs e)
        {
            using (Tracer oTracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // When there is no forward history, the click disables the button rather than
                    // acting.
                    if ((WebBrowser != null) && (WebBrowser.CanGoForward))
                    {
                        WebBrowser.Forward();
                    }
                    else
                    {
                        SetButtonStatus(ButtonForward, false);
                    }

                    oTracer.Success();
                }
                catch (Exception oE3)
                {
                    Logger.Error("An Exception occurred!", oE3);
                    throw;
                }
            }
        }

        private void ButtonAuditViewer_Click(Object sender, EventArgs e)
        {
            using (Tracer oTracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // The viewer opens only when audit logging is enabled; otherwise the click
                    // does nothing.
                    if (Config.LogToAuditSystemEnabled)
                    {
                        // One viewer instance is reused across clicks and is recreated only after
                        // it has been closed and disposed, so repeated clicks do not open extra
                        // windows.
                        if (AuditViewerWindow == null || AuditViewerWindow.IsDisposed)
                        {
                            AuditViewerWindow = new FormAuditViewerWindow();
                        }
                        // Show opens the viewer modelessly, so the browser window stays usable
                        // alongside it.
                        AuditViewerWindow.Show();
                    }

                    oTracer.Success();
                }
                catch (Exception oE3)
                {
                    // Exceptions are logged but not rethrown, so a failure to open the viewer does
                    // not propagate beyond this handler.
                    Logger.Error("An Exception occurred!", oE3);
                }
            }
        }

        /// <summary>
        /// Manually re-loads the configuration for DalneNor Windows Client programs.
        /// </summary>
        private void ButtonReloadConfiguration_Click(object sender, EventArgs e)
        {
            using (Tracer oTracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // Settings read on demand, such as the Escape option, pick up the reloaded
                    // values at their next use. Exceptions are logged and not rethrown.
                    Config.ReadConfiguration(true);

                    oTracer.Success();
                }
                catch (Exception oE3)
                {
                    Logger.Error("An Exception occurred!", oE3);
                }
            }
        }

        #endregion
    }
}

/*
 * Handles the three CefSharp focus notifications for a browser control: gaining focus, requesting
 * focus and being about to lose focus. Each notification is wrapped in configurable logging, audit
 * recording and HelperMethods hooks. Every override follows one path: open a tracer, create a
 * per-call audit cache when both audit flags are on, and run the entrance hooks. Inside a try it
 * then captures parameter details and picks the base CefSharp behaviour or a local one by
 * configuration option. Its finally writes the Exit entry, flushes the cache and runs the exit
 * hooks. The only state shared between calls is the static logger, the handler name and the helper
 * instance, while private methods raise the class's events with positional object[] payloads.
 */
using CefSharp;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Tracer = TeltaNia.Common.Logging.Tracer;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers
{
    /// <summary>
    /// Derives from CefSharp's FocusHandler base and also lists IFocusHandler, so each override
    /// below can either delegate to the base class via base calls or replace its behaviour,
    /// depending on a per-method configuration option.
    /// </summary>
    internal class CustomFocusHandler : CefSharp.Handler.FocusHandler, CefSharp.IFocusHandler
    {
        /// <summary>
        /// [Call back event handler] Callback to set Title of the application 
        /// </summary> 
        public event EventHandler<object> SetTitleTextCallback;
        /// <summary>
        /// [Call back event handler] Callback to set Status Strip text of the application 
        /// </summary> 
        public event EventHandler<object> SetStatusStripStatusTextCallback;
        /// <summary>
        /// [Call back event handler] Callback to set the progress bar 
        /// </summary> 
        public event EventHandler<object> SetProgressBarCallback;
        /// <summary>
        /// [Call back event handler] Callback to invoke a MesageBox
        /// </summary> 
        public event EventHandler<object> DisplayMessageBoxCallback;
        /// <summary>
        /// [Call back event handler] Callback to log to audit system 
        /// </summary>
        public event EventHandler<object> LogToAuditSystemCallback;
        /// <summary>
        /// [Call back event handler] Callback to close the application 
        /// </summary> 
        public event EventHandler<object> CloseBrowserCallback;

        /// <summary>
        /// One logger shared by every instance of the handler; each write below is guarded by the
        /// matching Is*Enabled check, so nothing is formatted or sent when that level is off.
        /// </summary>
        private readonly static IALog Logger = ALogManager.GetLogger(typeof(CustomFocusHandler));
        /// <summary>
        /// Passed as both the source and the module argument of every DAuditEntry this class
        /// creates, so all audit entries from the three overrides can be grouped under one name.
        /// </summary>
        private string HandlerName = "CustomFocusHandler";
        /// <summary>
        /// Per-instance helper that supplies the configuration-driven hooks called at entrance,
        /// during execution and at exit, and formats the detail strings built from each override's
        /// parameters.
        /// </summary>
        private HelperMethods HelperMethods = new HelperMethods();

        /// <summary> 
        /// [Call back receiver] Receives a call back to set Title of application
        /// </summary>
        /// <param name="text"> optional text </param> 
        private void SetTitleText(string text = null)
        {
            // When no subscriber is attached the call does nothing; otherwise the text, which may
            // be null, is sent as the single element of an object[] payload with this handler as
            // sender.
            if (SetTitleTextCallback != null)
            {
                object[] CallBackPayload = { text };
                SetTitleTextCallback(this, CallBackPayload);
            }
        }

        /// <summary> 
        /// [Call back receiver] Receives a call back to set StatusStripStatusText of application to "text"
        /// </summary>
        /// <param name="text"> text wanted displayed in the status bar (default value = null) </param>
        private void SetStatusStripStatusText(string text = null, int timeToWait = 0)
        {
            // The payload is positional: index 0 is the text (possibly null) and index 1 is the
            // boxed int timeToWait, which defaults to 0 when the caller omits it.
            if (SetStatusStripStatusTextCallback != null)
            {
                object[] CallBackPayload = { text, timeToWait };
                SetStatusStripStatusTextCallback(this, CallBackPayload);
            }
        }

        /// <summary> 
        /// [Call back receiver] Receives a call back to set/unset ProgressBar visiblity and animation
        /// </summary>
        /// <param name="progress"> true show, false hide (default value = true) </param> 
        private void SetProgressBar(bool progress = true)
        {
            // The bool overload and the int overload raise the same event, so a subscriber tells
            // them apart by the element's runtime type: SetProgressBar() sends {true}, while
            // SetProgressBar(40) sends {40} as a boxed int.
            if (SetProgressBarCallback != null)
            {
                object[] CallBackPayload = { progress };
                SetProgressBarCallback(this, CallBackPayload);
            }
        }

        /// <summary> 
        /// [Call back receiver] Receives a call back to set ProgressBar visiblity, animation and percentual progress
        /// </summary>
        /// <param name="progress"> int progress percentage </param> 
        private void SetProgressBar(int progress)
        {
            // Index 0 holds the boxed int percentage; no range check is made here, so whatever
            // value the caller passes, including negatives or values above 100, reaches the
            // subscriber unchanged.
            if (SetProgressBarCallback != null)
            {
                object[] CallBackPayload = { progress };
                SetProgressBarCallback(this, CallBackPayload);
            }
        }

        /// <summary> 
        /// [Call back receiver] Receives a call back to display a MessageBox to the end-user
        /// </summary>
        /// <param name="message"> the message text in the MessageBox </param>
        /// <param name="caption"> the caption/title of the MessageBox </param>
        /// <param name="buttons"> type of buttons visible in the MessageBox (Default value = MessageBoxButtons.OK) </param>
        /// <param name="icon"> the icon visible in the MessageBox (Default value = MessageBoxIcon.Exclamation) </param> 
        private void DisplayMessageBox(String message,
                                       String caption,
                                       MessageBoxButtons buttons = MessageBoxButtons.OK,
                                       MessageBoxIcon icon = MessageBoxIcon.Exclamation)
        {
            // The event is raised only when a subscriber exists and both message and caption are
            // non-empty; a null or empty message or caption drops the request silently. The
            // payload order is message, caption, buttons, icon.
            if ((DisplayMessageBoxCallback != null) && !String.IsNullOrEmpty(message) && !String.IsNullOrEmpty(caption))
            {
                object[] CallBackPayload = { message, caption, buttons, icon };
                DisplayMessageBoxCallback(this, CallBackPayload);
            }
        }

        /// <summary> 
        /// [Call back receiver] Receives a call back to log to the Audit system
        /// </summary>
        /// <param name="level"> message level text </param>     
        /// <param name="text"> message to log text </param> 
        private void LogToAuditSystem(string level, string status, string subSource, string module, string text)
        {
            // Any exception from building the entry or from a subscriber is swallowed by the empty
            // catch, so an audit failure never propagates to the caller of this method.
            try
            {
                // Five conditions must all hold: a subscriber, both audit configuration flags, and
                // non-empty level and text; status, subSource and module may be null or empty and
                // are passed through as given.
                if ((LogToAuditSystemCallback != null) &&
                    (Config.LogToAuditSystemEnabled) &&
                    (Config.LogToAuditSystemActivated) &&
                    !string.IsNullOrEmpty(level) &&
                    !string.IsNullOrEmpty(text))
                {
                    // The arguments go to the DAuditEntry constructor in the same positions the
                    // overrides use, with HandlerName inserted as the third argument and null as
                    // the last one.
                    DAuditEntry auditEntry = new DAuditEntry(level, status, HandlerName, subSource, module, text, null);

                    object[] CallBackPayload = { auditEntry };
                    LogToAuditSystemCallback(this, CallBackPayload);
                }
            }
            catch { }
        }

        /// <summary> 
        /// [Call back receiver] Receives a call back to close the browser
        /// </summary>
        private void CloseBrowser()
        {
            if (CloseBrowserCallback != null)
            {
                // The payload is an empty array rather than null, so subscribers receive an
                // object[] of length zero for this event.
                object[] CallBackPayload = { };
                CloseBrowserCallback(this, CallBackPayload);
            }
        }

        /// <summary>
        /// Called when the browser component has received focus.
        /// </summary>
        /// <param name="chromiumWebBrowser">The ChromiumWebBrowser control</param>
        /// <param name="browser">The browser object.</param>
        protected override void OnGotFocus(IWebBrowser chromiumWebBrowser, IBrowser browser)
        {
            // The tracer returned here is disposed when control leaves the using block, which
            // covers the normal return, the catch-block return and any exception thrown from the
            // finally.
            using (Tracer.GetTracer(Logger))
            {
                #region Local Variables and Variable Initializations
                // Created fresh on every call and keyed by parameter name; each tuple holds an
                // optional label, the declared type and the value, and is turned into a log string
                // in the generation step below.
                Dictionary<string, Tuple<string, Type, object>> detailLog = new Dictionary<string, Tuple<string, Type, object>>();
                // Formatted detail strings for this call; they are later logged one by one and
                // also joined into the details field of most audit entries written afterwards.
                List<string> detailLogTextString = new List<string>();
                // Stays null unless both audit flags are on; every later audit write tests
                // auditCache != null, so with auditing off no DAuditEntry is created anywhere in
                // the method.
                AuditEntryCache auditCache = null;
                #endregion

                #region Logger and AuditEntryCache initialization.
                // auditCache was just set to null, so the cache is created exactly when
                // LogToAuditSystemEnabled and LogToAuditSystemActivated are both true at this
                // moment.
                if (Config.LogToAuditSystemEnabled
                    && Config.LogToAuditSystemActivated
                    && (auditCache is null))
                {
                    auditCache = new AuditEntryCache();

                    // The Entrance entry is cached first, so it precedes every other entry for
                    // this call when the cache is flushed in the finally block.
                    auditCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnGotFocus", HandlerName, "Entrance", null));
                    // The six arguments fill placeholders {0} to {5} in order; for OnGotFocus, {4}
                    // is "-" and the return description is "N/A" because the method returns void.
                    auditCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, "OnGotFocus", HandlerName,
                        string.Format("Code Insight\n\n" +
                                      "Method Name:\n" +
                                      "{0}\n\n" +
                                      "Method Signature:\n" +
                                      "{1}\n\n" +
                                      "Method Identifier:\n" +
                                      "{2}\n\n" +
                                      "Method information:\n" +
                                      "{3}\n\n" +
                                      "{4}\n\n" +
                                      "Return Value:\n" +
                                      "{5}",
                                      "OnGotFocus",
                                      "void OnGotFocus(IWebBrowser chromiumWebBrowser, IBrowser browser)",
                                      "BrowserWindow-CustomFocusHandler-OnGotFocus",
                                      "Called when the browser component has received focus.",
                                      "-",
                                      "N/A"), null));
                }
                #endregion

                #region Sleep Before
                // This call sits before the try, so an exception from it is not caught by the
                // catch below and the finally does not run; in that case the Entrance and Insight
                // entries already cached are not flushed.
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomFocusHandler-OnGotFocus", "SleepAtEntrance");
                #endregion

                #region ThrowException
                // Like the entrance delay, this call is outside the try, so whatever it throws
                // leaves OnGotFocus directly to CefSharp's caller without the Warn logging or the
                // flush.
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomFocusHandler-OnGotFocus", "ThrowExceptionAtEntrance");
                #endregion

                #region Logic and Functionality
                // Set to not breached state after funciton entrance
                int breachPathway = 0;
                // Template for the outcome text written in the finally: with "allowed." it becomes
                // "Got Focus allowed.". The breachPathway variable above selects the word, and 0
                // means no outcome entry is written.
                string actionRestult = "Got Focus {0}.";
                // Appended after a blank line to the outcome text of pathways 1 and 2 only, and
                // only when non-empty; pathways 3 to 5 ignore it.
                string actionRestultComment = null;
                // Both the return at the end of this block and the return in the catch pass
                // through the finally, so the Exit entry and the flush happen on either path.
                try
                {
                    #region ThrowException
                    // Unlike the entrance hooks, this call is inside the try, so an exception here
                    // is caught below, logged as Warn, and the finally still flushes the audit
                    // cache.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomFocusHandler-OnGotFocus", "ThrowExceptionInExecution");
                    #endregion

                    #region Detail Logging
                    // Outer gate: parameter details are considered only if verbose logging is on
                    // or an audit cache exists; with both off the dictionary stays empty and no
                    // detail strings are produced.
                    if (Logger.IsVerboseEnabled
                        || (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && (auditCache != null)))
                    {
                        // The && short-circuits, so the option dictionary is indexed only after
                        // ConfigOptionExistAndIsNotNull succeeds. With verbose on, the option set
                        // to "false" and auditing off, the outer gate passes but this test fails
                        // and nothing is captured.
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                             && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            || (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && (auditCache != null)))
                        {
                            // Both entries have a null label and carry the declared interface type
                            // rather than the runtime type of the argument; Add would throw on a
                            // repeated key, but the dictionary is new for each call.
                            detailLog.Add("chromiumWebBrowser", new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            detailLog.Add("browser", new Tuple<string, Type, object>(null, typeof(IBrowser), browser));
                        }
                    }
                    #endregion

                    #region Generate Detail Log
                    // The empty catch means a failure while formatting one entry ends the loop:
                    // strings already added are kept, later entries are lost, and the method
                    // continues normally.
                    try
                    {
                        foreach (string key in detailLog.Keys)
                        {
                            // Entries that are null, have no type, or are typed as AuditEntryCache
                            // are skipped; the two entries added in this method pass the filter.
                            if ((detailLog[key] != null) && (detailLog[key].Item2 != null) && (detailLog[key].Item2 != typeof(AuditEntryCache)))
                            {
                                // The method identifier string is passed so the helper can look up
                                // per-method settings; the null and true arguments are passed
                                // unchanged to GenerateLogStringGeneric.
                                detailLogTextString.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomFocusHandler-OnGotFocus", detailLog[key], null, true));
                            }
                        }
                    }
                    catch { }
                    #endregion

                    #region Log To Logger - Detail
                    // Verbose output needs both verbose logging and the detail option set to
                    // "True". With auditing on but the option off, the strings were captured only
                    // for the audit entries below.
                    if (Logger.IsVerboseEnabled
                        && (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                            && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)))
                    {
                        foreach (string logText in detailLogTextString)
                        {
                            Logger.Verbose(logText);
                        }
                    }
                    #endregion

                    #region Log To Audit - Detail
                    // Each detail string becomes its own Debug entry with null details, written
                    // before the implementation branch runs.
                    if (Config.LogToAuditSystemEnabled
                        && Config.LogToAuditSystemActivated
                        && (auditCache != null))
                    {
                        foreach (string logText in detailLogTextString)
                        {
                            auditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnGotFocus", HandlerName, logText, null));
                        }
                    }
                    #endregion

                    #region Custom/Default implementation
                    // Only the value "True", compared case-insensitively, selects the base
                    // implementation: "TRUE" selects it, while "yes", "1", an empty value or a
                    // missing option all fall to the custom branch.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomFocusHandler-OnGotFocusDefaultValue-UseDefaultImplementation") &&
                        Config.WindowsClientConfigOptions["BrowserWindow-CustomFocusHandler-OnGotFocusDefaultValue-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        #region Use default implementation
                        string dataLineText = "Configured to use default implementation.";
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(dataLineText);
                        }

                        #region Log To Audit system
                        if (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && (auditCache != null))
                        {
                            // The details field joins the detail strings with blank lines: two
                            // strings A and B give "A\n\nB", and an empty list gives an empty
                            // string.
                            auditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnGotFocus", HandlerName, dataLineText, string.Join("\n\n", detailLogTextString)));
                        }
                        #endregion

                        #region Use default implementation
                        try
                        {
                            // The base call has its own try, so an exception here is logged as
                            // Warn and execution continues to the "Finished" message instead of
                            // reaching the outer catch.
                            base.OnGotFocus(chromiumWebBrowser, browser);
                        }
                        catch (Exception e)
                        {
                            dataLineText = string.Format("An Exception ocurred while executing default implementation!", e);
                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(dataLineText);
                            }

                            #region Log To Audit system
                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && (auditCache != null))
                            {
                                auditCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnGotFocus", HandlerName, dataLineText, string.Join("\n\n", detailLogTextString)));
                            }
                            #endregion
                        }
                        #endregion

                        // Reached whether the base call succeeded or threw, so a "Finished" Debug
                        // line follows every default-branch run.
                        dataLineText = string.Format("Finished execution of default implementation.");
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(dataLineText);
                        }

                        #region Log To Audit system
                        if (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && (auditCache != null))
                        {
                            auditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnGotFocus", HandlerName, dataLineText, string.Join("\n\n", detailLogTextString)));
                        }
                        #endregion
                        #endregion
                    }
                    else
                    {
                        #region Use custom implementation
                        // Taken when the UseDefaultImplementation option is missing, empty or not
                        // "True", so the local behaviour is the fallback rather than the base
                        // class.
                        string dataLineText = "Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(dataLineText);
                        }

                        #region Log To Audit system
                        if (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && (auditCache != null))
                        {
                            auditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnGotFocus", HandlerName, dataLineText, string.Join("\n\n", detailLogTextString)));
                        }
                        #endregion

                        #region Custom implementation
                        try
                        {
                            #region Do nothing

                            // The custom behaviour for gaining focus only records an Info line; it
                            // makes no call on chromiumWebBrowser or browser.
                            dataLineText = "Nothing to do.";
                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(dataLineText);
                            }

                            #region Log To Audit system
                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && (auditCache != null))
                            {
                                auditCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnGotFocus", HandlerName, dataLineText, string.Join("\n\n", detailLogTextString)));
                            }
                            #endregion
                            #endregion
                        }
                        catch (Exception e)
                        {
                            dataLineText = string.Format("An Exception ocurred while executing custom implementation!", e);
                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(dataLineText);
                            }

                            #region Log To Audit system
                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && (auditCache != null))
                            {
                                auditCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnGotFocus", HandlerName, dataLineText, string.Join("\n\n", detailLogTextString)));
                            }
                            #endregion
                        }
                        #endregion

                        // As in the default branch, this line is reached after both the normal
                        // path and the inner catch.
                        dataLineText = string.Format("Finished execution of custom implementation.");
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(dataLineText);
                        }

                        #region Log To Audit system
                        if (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && (auditCache != null))
                        {
                            auditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnGotFocus", HandlerName, dataLineText, string.Join("\n\n", detailLogTextString)));
                        }
                        #endregion
                        #endregion
                    }
                    #endregion

                    // Leaving here still runs the finally block, which writes the Exit entry and
                    // flushes the cache.
                    return;
                }
                catch (Exception e)
                {
                    // e.ToString() includes the exception type, message and stack trace; that full
                    // text goes to the audit entry, while the logger gets a short message plus the
                    // exception object.
                    string errorDetailText = "An Exception occurred! Details: " + e.ToString();
                    if (Logger.IsWarnEnabled)
                    {
                        Logger.Warn("An Exception occurred!", e);
                    }

                    #region Log To Audit system
                    if (Config.LogToAuditSystemEnabled
                        && Config.LogToAuditSystemActivated
                        && (auditCache != null))
                    {
                        auditCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnGotFocus", HandlerName, errorDetailText, string.Join("\n\n", detailLogTextString)));
                    }
                    #endregion

                    // No value is returned for a void handler, so a failure inside the try is
                    // absorbed here and CefSharp's caller sees a normal return, unless the finally
                    // hooks throw.
                    return;
                }
                finally
                {
                    #region Log state
                    // Outcome reporting by pathway code: 1 is Allow, 2 is Deny, 3 and 4 are
                    // Uncertain and 5 is Breach, each written as an Info line and a "Permission"
                    // audit entry.
                    if (breachPathway > 0)
                    {
                        string detailLogTextStringJoined = "";
                        // Each detail string is preceded by "\n\n", so the result starts with a
                        // separator: ["A","B"] gives "\n\nA\n\nB", which lets it be appended
                        // directly after the outcome sentence.
                        try { foreach (string detailText in detailLogTextString) { detailLogTextStringJoined = detailLogTextStringJoined + "\n\n" + detailText; } }
                        catch { }

                        if (breachPathway == 1)
                        {
                            // For pathway 1 the text is "Got Focus allowed.", then the comment
                            // after a blank line if present, then the joined details.
                            string logText = string.Format(actionRestult, "allowed.");
                            if (!(string.IsNullOrEmpty(actionRestultComment))) { logText = logText + "\n\n" + actionRestultComment; }
                            if (!(string.IsNullOrEmpty(detailLogTextStringJoined))) { logText = logText + detailLogTextStringJoined; }
                            if (Logger.IsInfoEnabled) { Logger.Info(logText); }
                            #region Log To Audit system
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && (auditCache != null)) { auditCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, "OnGotFocus", HandlerName, logText, string.Join("\n\n", detailLogTextString))); }
                            #endregion
                        }
                        else if (breachPathway == 2)
                        {
                            // Same construction as pathway 1, with "denied." as the outcome word
                            // and "Deny" as the audit status.
                            string logText = string.Format(actionRestult, "denied.");
                            if (!(string.IsNullOrEmpty(actionRestultComment))) { logText = logText + "\n\n" + actionRestultComment; }
                            if (!(string.IsNullOrEmpty(detailLogTextStringJoined))) { logText = logText + detailLogTextStringJoined; }
                            if (Logger.IsInfoEnabled) { Logger.Info(logText); }
                            #region Log To Audit system
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && (auditCache != null)) { auditCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, "OnGotFocus", HandlerName, logText, string.Join("\n\n", detailLogTextString))); }
                            #endregion
                        }
                        else if (breachPathway == 3)
                        {
                            // Pathways 3 and 4 produce identical text and the status "Uncertain".
                            // The joined details go only to the logger line, while the audit entry
                            // gets them through its separate details argument.
                            string logText = string.Format(actionRestult, "denied, but experienced failure during execution of actions.");
                            if (Logger.IsInfoEnabled) { Logger.Info(logText + detailLogTextStringJoined); }
                            #region Log To Audit system
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && (auditCache != null)) { auditCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnGotFocus", HandlerName, logText, string.Join("\n\n", detailLogTextString))); }
                            #endregion
                        }
                        else if (breachPathway == 4)
                        {
                            string logText = string.Format(actionRestult, "denied, but experienced failure during execution of actions.");
                            if (Logger.IsInfoEnabled) { Logger.Info(logText + detailLogTextStringJoined); }
                            #region Log To Audit system
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && (auditCache != null)) { auditCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnGotFocus", HandlerName, logText, string.Join("\n\n", detailLogTextString))); }
                            #endregion
                        }
                        else if (breachPathway == 5)
                        {
                            // Pathway 5 records the status "Breach"; as with 3 and 4,
                            // actionRestultComment is not included.
                            string logText = string.Format(actionRestult, "breached. The identified sitituation should have been avoided by other protective blockings. ");
                            if (Logger.IsInfoEnabled) { Logger.Info(logText + detailLogTextStringJoined); }
                            #region Log To Audit system
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && (auditCache != null)) { auditCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, "OnGotFocus", HandlerName, logText, string.Join("\n\n", detailLogTextString))); }
                            #endregion
                        }
                    }
                    #endregion

                    #region Functionality exit
                    #region Log To Audit system
                    // Exit is cached before Flush so it is included in the same flush; because
                    // this sits in the finally, it runs after both the normal return and the
                    // caught-exception return.
                    if (Config.LogToAuditSystemEnabled
                        && Config.LogToAuditSystemActivated
                        && (auditCache != null))
                    {
                        auditCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnGotFocus", HandlerName, "Exit", null));
                        auditCache.Flush();
                    }
                    #endregion

                    #region ThrowException
                    // The exit hook runs after the flush. If it throws, the exception leaves the
                    // finally and propagates to CefSharp's caller, but the audit entries for this
                    // call have already been flushed.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomFocusHandler-OnGotFocus", "ThrowExceptionAtExit");
                    #endregion

                    #region Sleep At Exit
                    // Last step before the tracer is disposed; any delay configured here holds up
                    // the return to CefSharp.
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomFocusHandler-OnGotFocus", "SleepAtExit");
                    #endregion
                    #endregion
                }
                #endregion
            }
        }

        /// <summary>
        /// Called when the browser component is requesting focus. 
        /// </summary>
        /// <param name="chromiumWebBrowser">The ChromiumWebBrowser control</param>
        /// <param name="browser">The browser object.</param>
        /// <param name="source">Represents the source of the focus request.</param>
        /// <returns> Return false to allow the focus to be set or true to cancel setting the focus.</returns>
        protected override bool OnSetFocus(IWebBrowser chromiumWebBrowser, IBrowser browser, CefFocusSource source)
        {
            // Same structure as OnGotFocus, with one difference: a bool result decides whether the
            // browser takes focus. Returning false allows the focus change and true cancels it.
            using (Tracer.GetTracer(Logger))
            {
                #region Local Variables and Variable Initializations
                // Per-call buffers, as in OnGotFocus; here the dictionary gets a third entry for
                // the focus source.
                Dictionary<string, Tuple<string, Type, object>> detailLog = new Dictionary<string, Tuple<string, Type, object>>();
                List<string> detailLogTextString = new List<string>();
                AuditEntryCache auditCache = null;
                #endregion

                #region Logger and AuditEntryCache initialization.
                // The cache exists exactly when both audit flags are on, because auditCache is
                // null at this point.
                if (Config.LogToAuditSystemEnabled
                    && Config.LogToAuditSystemActivated
                    && (auditCache is null))
                {
                    auditCache = new AuditEntryCache();

                    auditCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnSetFocus", HandlerName, "Entrance", null));
                    // The Insight text records the bool signature and, in place {5}, the contract
                    // that false allows focus and true cancels it.
                    auditCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, "OnSetFocus", HandlerName,
                        string.Format("Code Insight\n\n" +
                                      "Method Name:\n" +
                                      "{0}\n\n" +
                                      "Method Signature:\n" +
                                      "{1}\n\n" +
                                      "Method Identifier:\n" +
                                      "{2}\n\n" +
                                      "Method information:\n" +
                                      "{3}\n\n" +
                                      "{4}\n\n" +
                                      "Return Value:\n" +
                                      "{5}",
                                      "OnSetFocus",
                                      "bool OnSetFocus(IWebBrowser chromiumWebBrowser, IBrowser browser, CefFocusSource source)",
                                      "BrowserWindow-CustomFocusHandler-OnSetFocus",
                                      "Called when the browser component is requesting focus.",
                                      "-",
                                      "Return false to allow the focus to be set or true to cancel setting the focus."), null));
                }
                #endregion

                #region Sleep Before
                // Runs outside the try, so an exception here reaches CefSharp's caller with no
                // bool result and no flush of the cached entries.
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomFocusHandler-OnSetFocus", "SleepAtEntrance");
                #endregion

                #region ThrowException
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomFocusHandler-OnSetFocus", "ThrowExceptionAtEntrance");
                #endregion

                #region Logic and Functionality
                // Set to not breached state after funciton entrance
                int breachPathway = 0;
                // Outcome template for the finally, for example "Set Focus denied." for pathway 2.
                string actionRestult = "Set Focus {0}.";
                string actionRestultComment = null;
                try
                {
                    #region ThrowException
                    // An exception here is caught by the outer catch, which returns false, so the
                    // focus request is allowed.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomFocusHandler-OnSetFocus", "ThrowExceptionInExecution");
                    #endregion

                    #region Detail Logging
                    // Same two-level gate as in OnGotFocus: details are captured when auditing is
                    // on, or when verbose logging and the detail option are both on.
                    if (Logger.IsVerboseEnabled
                        || (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && (auditCache != null)))
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                             && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            || (Config.LogToAuditSystemEnabled
                             && Config.LogToAuditSystemActivated
                             && (auditCache != null)))
                        {
                            detailLog.Add("chromiumWebBrowser", new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            detailLog.Add("browser", new Tuple<string, Type, object>(null, typeof(IBrowser), browser));
                            // The focus source is stored as a boxed CefFocusSource with its enum
                            // type, so the formatter receives the enum value rather than a string.
                            detailLog.Add("source", new Tuple<string, Type, object>(null, typeof(CefFocusSource), source));
                        }
                    }
                    #endregion

                    #region Generate Detail Log
                    try
                    {
                        foreach (string key in detailLog.Keys)
                        {
                            // Same filter as in OnGotFocus; all three entries added here pass it.
                            if ((detailLog[key] != null) && (detailLog[key].Item2 != null) && (detailLog[key].Item2 != typeof(AuditEntryCache)))
                            {
                                detailLogTextString.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomFocusHandler-OnSetFocus", detailLog[key], null, true));
                            }
                        }
                    }
                    catch { }
                    #endregion

                    #region Log To Logger - Detail
                    // Verbose lines require both verbose logging and the detail option; auditing
                    // alone sends the strings only to the audit cache.
                    if (Logger.IsVerboseEnabled
                        && (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                            && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)))
                    {
                        foreach (string logText in detailLogTextString)
                        {
                            Logger.Verbose(logText);
                        }
                    }
                    #endregion

                    #region Log To Audit - Detail
                    // One Debug audit entry per detail string, with null details.
                    if (Config.LogToAuditSystemEnabled
                        && Config.LogToAuditSystemActivated
                        && (auditCache != null))
                    {
                        foreach (string logText in detailLogTextString)
                        {
                            auditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnSetFocus", HandlerName, logText, null));
                        }
                    }
                    #endregion

                    #region Custom/Default implementation
                    // Starts as false, so any path that does not assign it ends by allowing focus.
                    bool returnValue = false;
                    // Only "True" (case-insensitive) hands the decision to the base FocusHandler;
                    // any other value, or a missing option, uses the local rule below.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomFocusHandler-OnSetFocusDefaultValue-UseDefaultImplementation") &&
                        Config.WindowsClientConfigOptions["BrowserWindow-CustomFocusHandler-OnSetFocusDefaultValue-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        #region Use default implementation
                        string dataLineText = "Configured to use default implementation.";
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(dataLineText);
                        }

                        #region Log To Audit system
                        if (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && (auditCache != null))
                        {
                            auditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnSetFocus", HandlerName, dataLineText, string.Join("\n\n", detailLogTextString)));
                        }
                        #endregion

                        #region Use default implementation
                        try
                        {
                            // The base class result is returned unchanged unless the call throws.
                            returnValue = base.OnSetFocus(chromiumWebBrowser, browser, source);
                        }
                        catch (Exception e)
                        {
                            dataLineText = string.Format("An Exception ocurred while executing default implementation!", e);
                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(dataLineText);
                            }

                            #region Log To Audit system
                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && (auditCache != null))
                            {
                                auditCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnSetFocus", HandlerName, dataLineText, string.Join("\n\n", detailLogTextString)));
                            }
                            #endregion

                            // If the base implementation throws, the result falls back to false,
                            // so the focus change is allowed.
                            returnValue = false;
                        }
                        #endregion

                        // The bool is formatted with its ToString, so the line reads, for example,
                        // "Finished execution of default implementation. ReturnValue: False".
                        dataLineText = string.Format("Finished execution of default implementation. ReturnValue: {0}", returnValue);
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(dataLineText);
                        }

                        #region Log To Audit system
                        if (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && (auditCache != null))
                        {
                            auditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnSetFocus", HandlerName, dataLineText, string.Join("\n\n", detailLogTextString)));
                        }
                        #endregion
                        #endregion
                    }
                    else
                    {
                        #region Use custom implementation
                        // The custom branch is the fallback whenever the default option is absent
                        // or not "True".
                        string dataLineText = "Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(dataLineText);
                        }

                        #region Log To Audit system
                        if (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && (auditCache != null))
                        {
                            auditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnSetFocus", HandlerName, dataLineText, string.Join("\n\n", detailLogTextString)));
                        }
                        #endregion

                        #region Custom implementation
                        try
                        {
                            #region Allow focus
                            // The local rule always allows focus: false tells CEF to let the focus
                            // be set, whatever the source argument holds.
                            returnValue = false;

                            dataLineText = "Setting returnValue to 'false' allow the focus to be set.";
                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(dataLineText);
                            }

                            #region Log To Audit system
                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && (auditCache != null))
                            {
                                auditCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnSetFocus", HandlerName, dataLineText, string.Join("\n\n", detailLogTextString)));
                            }
                            #endregion
                            #endregion
                        }
                        catch (Exception e)
                        {
                            dataLineText = string.Format("An Exception ocurred while executing custom implementation!", e);
                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(dataLineText);
                            }

                            #region Log To Audit system
                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && (auditCache != null))
                            {
                                auditCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnSetFocus", HandlerName, dataLineText, string.Join("\n\n", detailLogTextString)));
                            }
                            #endregion

                            // The fallback is also false, so the custom branch yields false on
                            // both its normal and its exception path.
                            returnValue = false;
                        }
                        #endregion

                        // Logged after both the normal path and the inner catch, with the final
                        // value of returnValue.
                        dataLineText = string.Format("Finished execution of custom implementation. ReturnValue: {0}", returnValue);
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(dataLineText);
                        }

                        #region Log To Audit system
                        if (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && (auditCache != null))
                        {
                            auditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnSetFocus", HandlerName, dataLineText, string.Join("\n\n", detailLogTextString)));
                        }
                        #endregion
                        #endregion
                    }
                    #endregion

                    #region Return Value
                    // Both branches log the value at Debug level and return it unchanged; the
                    // finally still runs after either return.
                    if (returnValue == true)
                    {
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug("ReturnValue: " + returnValue.ToString());
                        }
                        return returnValue;
                    }
                    else
                    {
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug("ReturnValue: " + returnValue.ToString());
                        }
                        return returnValue;
                    }
                    #endregion
                }
                catch (Exception e)
                {
                    // Any exception in the try, including one from the execution hook, is logged
                    // with full details and turned into a false result.
                    string errorDetailText = "An Exception occurred! Details: " + e.ToString();
                    if (Logger.IsWarnEnabled)
                    {
                        Logger.Warn("An Exception occurred!", e);
                    }

                    #region Log To Audit system
                    if (Config.LogToAuditSystemEnabled
                        && Config.LogToAuditSystemActivated
                        && (auditCache != null))
                    {
                        auditCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnSetFocus", HandlerName, errorDetailText, string.Join("\n\n", detailLogTextString)));
                    }
                    #endregion

                    #region Return Value
                    // Returning false allows the focus change, so a failure inside the handler
                    // never blocks focus.
                    return false;
                    #endregion
                }
                finally
                {
                    #region Log state
                    // Same pathway-to-status mapping as in OnGotFocus: 1 Allow, 2 Deny, 3 and 4
                    // Uncertain, 5 Breach.
                    if (breachPathway > 0)
                    {
                        string detailLogTextStringJoined = "";
                        // Builds the details with a leading "\n\n" before each string, ready to
                        // append to the outcome sentence.
                        try { foreach (string detailText in detailLogTextString) { detailLogTextStringJoined = detailLogTextStringJoined + "\n\n" + detailText; } }
                        catch { }

                        if (breachPathway == 1)
                        {
                            // Outcome text "Set Focus allowed." plus the optional comment and
                            // joined details.
                            string logText = string.Format(actionRestult, "allowed.");
                            if (!(string.IsNullOrEmpty(actionRestultComment))) { logText = logText + "\n\n" + actionRestultComment; }
                            if (!(string.IsNullOrEmpty(detailLogTextStringJoined))) { logText = logText + detailLogTextStringJoined; }
                            if (Logger.IsInfoEnabled) { Logger.Info(logText); }
                            #region Log To Audit system
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && (auditCache != null)) { auditCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, "OnSetFocus", HandlerName, logText, string.Join("\n\n", detailLogTextString))); }
                            #endregion
                        }
                        else if (breachPathway == 2)
                        {
                            // Same as pathway 1, with the word "denied." and audit status "Deny".
                            string logText = string.Format(actionRestult, "denied.");
                            if (!(string.IsNullOrEmpty(actionRestultComment))) { logText = logText + "\n\n" + actionRestultComment; }
                            if (!(string.IsNullOrEmpty(detailLogTextStringJoined))) { logText = logText + detailLogTextStringJoined; }
                            if (Logger.IsInfoEnabled) { Logger.Info(logText); }
                            #region Log To Audit system
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && (auditCache != null)) { auditCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, "OnSetFocus", HandlerName, logText, string.Join("\n\n", detailLogTextString))); }
                            #endregion
                        }
                        else if (breachPathway == 3)
                        {
                            // Pathways 3 and 4 give the same text and status "Uncertain"; no
                            // comment is appended.
                            string logText = string.Format(actionRestult, "denied, but experienced failure during execution of actions.");
                            if (Logger.IsInfoEnabled) { Logger.Info(logText + detailLogTextStringJoined); }
                            #region Log To Audit system
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && (auditCache != null)) { auditCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnSetFocus", HandlerName, logText, string.Join("\n\n", detailLogTextString))); }
                            #endregion
                        }
                        else if (breachPathway == 4)
                        {
                            string logText = string.Format(actionRestult, "denied, but experienced failure during execution of actions.");
                            if (Logger.IsInfoEnabled) { Logger.Info(logText + detailLogTextStringJoined); }
                            #region Log To Audit system
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && (auditCache != null)) { auditCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnSetFocus", HandlerName, logText, string.Join("\n\n", detailLogTextString))); }
                            #endregion
                        }
                        else if (breachPathway == 5)
                        {
                            // Pathway 5 is recorded with status "Breach".
                            string logText = string.Format(actionRestult, "breached. The identified sitituation should have been avoided by other protective blockings. ");
                            if (Logger.IsInfoEnabled) { Logger.Info(logText + detailLogTextStringJoined); }
                            #region Log To Audit system
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && (auditCache != null)) { auditCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, "OnSetFocus", HandlerName, logText, string.Join("\n\n", detailLogTextString))); }
                            #endregion
                        }
                    }
                    #endregion

                    #region Functionality exit
                    #region Log To Audit system
                    // Exit is written and the cache flushed after the return value has been fixed;
                    // nothing in the finally changes that value.
                    if (Config.LogToAuditSystemEnabled
                        && Config.LogToAuditSystemActivated
                        && (auditCache != null))
                    {
                        auditCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnSetFocus", HandlerName, "Exit", null));
                        auditCache.Flush();
                    }
                    #endregion

                    #region ThrowException
                    // If this hook throws, the exception replaces the pending return, so
                    // CefSharp's caller receives an exception instead of a bool, although the
                    // audit entries are already flushed.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomFocusHandler-OnSetFocus", "ThrowExceptionAtExit");
                    #endregion

                    #region Sleep At Exit
                    // Any configured exit delay runs after the return value is decided but before
                    // it reaches CefSharp.
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomFocusHandler-OnSetFocus", "SleepAtExit");
                    #endregion
                    #endregion
                }
                #endregion
            }
        }

        /// <summary>
        /// Called when the browser component is about to lose focus. For instance, if focus
        /// was on the last HTML element and the user pressed the TAB key.
        /// </summary>
        /// <param name="chromiumWebBrowser">The ChromiumWebBrowser control</param>
        /// <param name="browser">The browser object.</param>
        /// <param name="next">If the value of next is true the focus is
        /// moving forwards; if it is false the focus is moving backwards.</param>
        protected override void OnTakeFocus(IWebBrowser chromiumWebBrowser, IBrowser browser, bool next)
        {
            // Same structure as OnGotFocus, for the notification that focus is leaving the
            // browser; the next flag gives the direction of the move.
            using (Tracer.GetTracer(Logger))
            {
                #region Local Variables and Variable Initializations
                // Per-call buffers; the dictionary gets three entries here, the last holding the
                // direction flag.
                Dictionary<string, Tuple<string, Type, object>> detailLog = new Dictionary<string, Tuple<string, Type, object>>();
                List<string> detailLogTextString = new List<string>();
                AuditEntryCache auditCache = null;
                #endregion

                #region Logger and AuditEntryCache initialization.
                // The cache is created exactly when both audit flags are on, as auditCache is
                // still null here.
                if (Config.LogToAuditSystemEnabled
                    && Config.LogToAuditSystemActivated
                    && (auditCache is null))
                {
                    auditCache = new AuditEntryCache();

                    auditCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnTakeFocus", HandlerName, "Entrance", null));
                    // Here {4} holds the second sentence of the method description, and {5} is
                    // "N/A" because the method returns void.
                    auditCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, "OnTakeFocus", HandlerName,
                        string.Format("Code Insight\n\n" +
                                      "Method Name:\n" +
                                      "{0}\n\n" +
                                      "Method Signature:\n" +
                                      "{1}\n\n" +
                                      "Method Identifier:\n" +
                                      "{2}\n\n" +
                                      "Method information:\n" +
                                      "{3}\n\n" +
                                      "{4}\n\n" +
                                      "Return Value:\n" +
                                      "{5}",
                                      "OnTakeFocus",
                                      "void OnTakeFocus(IWebBrowser chromiumWebBrowser, IBrowser browser, bool next)",
                                      "BrowserWindow-CustomFocusHandler-OnTakeFocus",
                                      "Called when the browser component is about to lose focus.",
                                      "For instance, if focus was on the last HTML element and the user pressed the TAB key.",
                                      "N/A"), null));
                }
                #endregion

                #region Sleep Before
                // Outside the try, so a failure here skips the catch and the finally, and the
                // cached entries are not flushed.
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomFocusHandler-OnTakeFocus", "SleepAtEntrance");
                #endregion

                #region ThrowException
                // An exception from this entrance hook leaves OnTakeFocus directly, without Warn
                // logging.
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomFocusHandler-OnTakeFocus", "ThrowExceptionAtEntrance");
                #endregion

                #region Logic and Functionality
                // Set to not breached state after funciton entrance
                int breachPathway = 0;
                // Outcome template, for example "Take Focus allowed." for pathway 1.
                string actionRestult = "Take Focus {0}.";
                string actionRestultComment = null;
                try
                {
                    #region ThrowException
                    // Inside the try, so a failure here is logged as Warn and the finally still
                    // writes Exit and flushes.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomFocusHandler-OnTakeFocus", "ThrowExceptionInExecution");
                    #endregion

                    #region Detail Logging
                    // Details are captured when auditing is on, or when verbose logging and the
                    // detail option are both on.
                    if (Logger.IsVerboseEnabled
                        || (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && (auditCache != null)))
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                             && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            || (Config.LogToAuditSystemEnabled
                             && Config.LogToAuditSystemActivated
                             && (auditCache != null)))
                        {
                            detailLog.Add("chromiumWebBrowser", new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            detailLog.Add("browser", new Tuple<string, Type, object>(null, typeof(IBrowser), browser));
                            // The direction is stored as a string, "True" or "False", with the
                            // label "MovingNext" and type string, rather than as a bool; its key
                            // is the literal text "next.ToString()".
                            detailLog.Add("next.ToString()", new Tuple<string, Type, object>("MovingNext", typeof(string), next.ToString()));
                        }
                    }
                    #endregion

                    #region Generate Detail Log
                    // The empty catch keeps the detail strings produced before a formatting
                    // failure and drops the remaining entries.
                    try
                    {
                        foreach (string key in detailLog.Keys)
                        {
                            // Same filter as the other overrides; none of these three entries is
                            // typed AuditEntryCache.
                            if ((detailLog[key] != null) && (detailLog[key].Item2 != null) && (detailLog[key].Item2 != typeof(AuditEntryCache)))
                            {
                                detailLogTextString.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomFocusHandler-OnTakeFocus", detailLog[key], null, true));
                            }
                        }
                    }
                    catch { }
                    #endregion

                    #region Log To Logger - Detail
                    // Verbose detail output requires both the verbose level and the detail option
                    // set to "True".
                    if (Logger.IsVerboseEnabled
                        && (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                            && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)))
                    {
                        foreach (string logText in detailLogTextString)
                        {
                            Logger.Verbose(logText);
                        }
                    }
                    #endregion

                    #region Log To Audit - Detail
                    // One Debug audit entry per detail string, before the implementation branch.
                    if (Config.LogToAuditSystemEnabled
                        && Config.LogToAuditSystemActivated
                        && (auditCache != null))
                    {
                        foreach (string logText in detailLogTextString)
                        {
                            auditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnTakeFocus", HandlerName, logText, null));
                        }
                    }
                    #endregion

                    #region Custom/Default implementation
                    // "True", compared case-insensitively, calls the base OnTakeFocus; any other
                    // or missing value uses the local behaviour.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomFocusHandler-OnTakeFocusDefaultValue-UseDefaultImplementation") &&
                        Config.WindowsClientConfigOptions["BrowserWindow-CustomFocusHandler-OnTakeFocusDefaultValue-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        #region Use default implementation
                        string dataLineText = "Configured to use default implementation.";
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(dataLineText);
                        }

                        #region Log To Audit system
                        if (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && (auditCache != null))
                        {
                            auditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnTakeFocus", HandlerName, dataLineText, string.Join("\n\n", detailLogTextString)));
                        }
                        #endregion

                        #region Use default implementation
                        try
                        {
                            // The base call has its own catch, so a failure here is logged as Warn
                            // and does not reach the outer catch.
                            base.OnTakeFocus(chromiumWebBrowser, browser, next);
                        }
                        catch (Exception e)
                        {
                            dataLineText = string.Format("An Exception ocurred while executing default implementation!", e);
                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(dataLineText);
                            }

                            #region Log To Audit system
                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && (auditCache != null))
                            {
                                auditCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnTakeFocus", HandlerName, dataLineText, string.Join("\n\n", detailLogTextString)));
                            }
                            #endregion
                        }
                        #endregion

                        // Reached after both success and failure of the base call.
                        dataLineText = string.Format("Finished execution of default implementation.");
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(dataLineText);
                        }

                        #region Log To Audit system
                        if (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && (auditCache != null))
                        {
                            auditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnTakeFocus", HandlerName, dataLineText, string.Join("\n\n", detailLogTextString)));
                        }
                        #endregion
                        #endregion
                    }
                    else
                    {
                        #region Use custom implementation
                        // Custom branch, taken when the default option is absent or not "True".
                        string dataLineText = "Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(dataLineText);
                        }

                        #region Log To Audit system
                        if (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && (auditCache != null))
                        {
                            auditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnTakeFocus", HandlerName, dataLineText, string.Join("\n\n", detailLogTextString)));
                        }
                        #endregion

                        #region Custom implementation
                        try
                        {
                            #region Do nothing

                            // The local behaviour for losing focus only logs at Info level; it
                            // does not act on the next flag or the browser.
                            dataLineText = "Nothing to do.";
                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(dataLineText);
                            }

                            #region Log To Audit system
                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && (auditCache != null))
                            {
                                auditCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnTakeFocus", HandlerName, dataLineText, string.Join("\n\n", detailLogTextString)));
                            }
                            #endregion
                            #endregion
                        }
                        catch (Exception e)
                        {
                            // This catch covers only the logging calls in the custom block above.
                            dataLineText = string.Format("An Exception ocurred while executing custom implementation!", e);
                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(dataLineText);
                            }

                            #region Log To Audit system
                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && (auditCache != null))
                            {
                                auditCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnTakeFocus", HandlerName, dataLineText, string.Join("\n\n", detailLogTextString)));
                            }
                            #endregion
                        }
                        #endregion

                        // Logged after both outcomes of the custom block.
                        dataLineText = string.Format("Finished execution of custom implementation.");
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(dataLineText);
                        }

                        #region Log To Audit system
                        if (Config.LogToAuditSystemEnabled &&
                            Config.LogToAuditSystemActivated &&
                            (auditCache != null))
                        {
                            auditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnTakeFocus", HandlerName, dataLineText, string.Join("\n\n", detailLogTextString)));
                        }
                        #endregion
                        #endregion
                    }
                    #endregion

                    // The return runs the finally, which records Exit and flushes the audit cache.
                    return;
                }
                catch (Exception e)
                {
                    // The full exception text from e.ToString() goes into the audit entry; the
                    // logger gets the exception object.
                    string errorDetailText = "An Exception occurred! Details: " + e.ToString();
                    if (Logger.IsWarnEnabled)
                    {
                        Logger.Warn("An Exception occurred!", e);
                    }

                    #region Log To Audit system
                    if (Config.LogToAuditSystemEnabled &&
                        Config.LogToAuditSystemActivated &&
                        (auditCache != null))
                    {
                        auditCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnTakeFocus", HandlerName, errorDetailText, string.Join("\n\n", detailLogTextString)));
                    }
                    #endregion

                    // A failure inside the try is absorbed, and CefSharp's caller sees a normal
                    // return unless a finally hook throws.
                    return;
                }
                finally
                {
                    #region Log state
                    // Outcome reporting by breachPathway: 1 Allow, 2 Deny, 3 and 4 Uncertain, 5
                    // Breach.
                    if (breachPathway > 0)
                    {
                        string detailLogTextStringJoined = "";
                        // Prefixes each detail string with "\n\n"; an empty list leaves the string
                        // empty, so nothing is appended.
                        try { foreach (string detailText in detailLogTextString) { detailLogTextStringJoined = detailLogTextStringJoined + "\n\n" + detailText; } }
                        catch { }

                        if (breachPathway == 1)
                        {
                            // Text "Take Focus allowed.", followed by the optional comment and the
                            // joined details.
                            string logText = string.Format(actionRestult, "allowed.");
                            if (!(string.IsNullOrEmpty(actionRestultComment))) { logText = logText + "\n\n" + actionRestultComment; }
                            if (!(string.IsNullOrEmpty(detailLogTextStringJoined))) { logText = logText + detailLogTextStringJoined; }
                            if (Logger.IsInfoEnabled) { Logger.Info(logText); }
                            #region Log To Audit system
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && (auditCache != null)) { auditCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, "OnTakeFocus", HandlerName, logText, string.Join("\n\n", detailLogTextString))); }
                            #endregion
                        }
                        else if (breachPathway == 2)
                        {
                            // "Take Focus denied." with status "Deny", built the same way as
                            // pathway 1.
                            string logText = string.Format(actionRestult, "denied.");
                            if (!(string.IsNullOrEmpty(actionRestultComment))) { logText = logText + "\n\n" + actionRestultComment; }
                            if (!(string.IsNullOrEmpty(detailLogTextStringJoined))) { logText = logText + detailLogTextStringJoined; }
                            if (Logger.IsInfoEnabled) { Logger.Info(logText); }
                            #region Log To Audit system
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && (auditCache != null)) { auditCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, "OnTakeFocus", HandlerName, logText, string.Join("\n\n", detailLogTextString))); }
                            #endregion
                        }
                        else if (breachPathway == 3)
                        {
                            // Pathways 3 and 4 share this text and the status "Uncertain".
                            string logText = string.Format(actionRestult, "denied, but experienced failure during execution of actions.");
                            if (Logger.IsInfoEnabled) { Logger.Info(logText + detailLogTextStringJoined); }
                            #region Log To Audit system
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && (auditCache != null)) { auditCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnTakeFocus", HandlerName, logText, string.Join("\n\n", detailLogTextString))); }
                            #endregion
                        }
                        else if (breachPathway == 4)
                        {
                            string logText = string.Format(actionRestult, "denied, but experienced failure during execution of actions.");
                            if (Logger.IsInfoEnabled) { Logger.Info(logText + detailLogTextStringJoined); }
                            #region Log To Audit system
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && (auditCache != null)) { auditCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnTakeFocus", HandlerName, logText, string.Join("\n\n", detailLogTextString))); }
                            #endregion
                        }
                        else if (breachPathway == 5)
                        {
                            // Pathway 5 is written with status "Breach" and no comment.
                            string logText = string.Format(actionRestult, "breached. The identified sitituation should have been avoided by other protective blockings. ");
                            if (Logger.IsInfoEnabled) { Logger.Info(logText + detailLogTextStringJoined); }
                            #region Log To Audit system
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && (auditCache != null)) { auditCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, "OnTakeFocus", HandlerName, logText, string.Join("\n\n", detailLogTextString))); }
                            #endregion
                        }
                    }
                    #endregion

                    #region Functionality exit
                    #region Log To Audit system
                    // Exit entry then flush, on both the normal and the caught-exception path.
                    if (Config.LogToAuditSystemEnabled
                        && Config.LogToAuditSystemActivated
                        && (auditCache != null))
                    {
                        auditCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnTakeFocus", HandlerName, "Exit", null));
                        auditCache.Flush();
                    }
                    #endregion

                    #region ThrowException
                    // If the exit hook throws, the exception propagates from the finally after the
                    // flush has completed.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomFocusHandler-OnTakeFocus", "ThrowExceptionAtExit");
                    #endregion

                    #region Sleep At Exit
                    // Final step; any configured exit delay holds up the return to CefSharp.
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomFocusHandler-OnTakeFocus", "SleepAtExit");
                    #endregion
                    #endregion
                }
                #endregion
            }
        }
    }
}

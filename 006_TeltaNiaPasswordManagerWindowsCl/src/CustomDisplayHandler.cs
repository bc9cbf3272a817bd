/*
 * Routes the display callbacks of an embedded Chromium browser (CefSharp) into the surrounding
 * window. Address changes and status messages go to a status strip, the page title to a title
 * field, load progress to a progress bar, and browser console messages into the log. Each override
 * runs the same wrapper: it may build an audit cache, calls configurable hooks, captures its
 * arguments as log strings, and then runs either the CefSharp base method or its own code, chosen
 * by a per-method configuration key. Values reach the window only through the public events, each
 * of which passes an object array. A finally block writes the exit audit entry, flushes the cache
 * and runs the exit hooks, whether the try ends normally or through its catch.
 */
using CefSharp;
using CefSharp.Enums;
using CefSharp.Handler;
using CefSharp.Structs;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers
{
    /// <summary>
    /// Subclasses CefSharp's DisplayHandler, whose protected virtual methods are overridden below,
    /// and also names IDisplayHandler explicitly. Instances hold no per-call state. Each override
    /// keeps its logging data in locals, so the only shared members are the static logger, the
    /// handler name, the helper instance and the event subscribers. Two overlapping callbacks
    /// therefore never share a cache, a parameter list or a return value.
    /// </summary>
    class CustomDisplayHandler : DisplayHandler, IDisplayHandler
    {
        /// <summary>
        /// Static, so one logger serves every instance of this handler. Each plain log write below
        /// first tests the matching IsVerboseEnabled, IsDebugEnabled, IsInfoEnabled or
        /// IsWarnEnabled flag. The message strings are built beforehand whatever the level, but
        /// they are only handed to the logger when the flag is set.
        /// </summary>
        private static readonly IALog Logger = TeltaNia.Common.Logging.ALogManager.GetLogger(typeof(CustomDisplayHandler));
        /// <summary>
        /// Written into both the source and the module field of every DAuditEntry this class
        /// creates, so it is how this handler's audit entries are told apart. Renaming it changes
        /// that attribution but not the configuration keys, which are built at run time from
        /// MethodBase.GetCurrentMethod().DeclaringType.Name, giving CustomDisplayHandler.
        /// </summary>
        private string HandlerName = "CustomDisplayHandler";
        /// <summary>
        /// One helper per handler instance. It supplies the ConfiguredDelay and
        /// ConfiguredThrowException hooks and the GenerateLogStringGeneric formatter that the
        /// overrides call. What configuration those hooks read, and how the formatter renders a
        /// value, is decided inside HelperMethods, not here.
        /// </summary>
        private HelperMethods HelperMethods = new HelperMethods();

        /// <summary>
        /// Every event in this class passes its values as an object array in the second handler
        /// argument rather than as an EventArgs type. Subscribers must cast that argument to
        /// object[] and read fixed positions. For this event the array holds one element, the new
        /// page title, which may be null.
        /// </summary>
        public event EventHandler<object> SetTitleTextCallback;
        /// <summary>
        /// The array layout is [string text, int timeToWait]. Both callers in this class leave
        /// timeToWait at its default of 0 and prefix the text themselves, with 'New Address: ' from
        /// OnAddressChanged and 'STATUS MESSAGE: ' from OnStatusMessage. The subscriber therefore
        /// receives both kinds of text through this one event.
        /// </summary>
        public event EventHandler<object> SetStatusStripStatusTextCallback;
        /// <summary>
        /// Carries one element whose runtime type depends on the overload that raised it: a boxed
        /// bool from SetProgressBar(bool) or a boxed int from SetProgressBar(int). Load progress
        /// uses the int form. A subscriber that unboxes without testing the type will fail on
        /// whichever form it did not expect.
        /// </summary>
        public event EventHandler<object> SetProgressBarCallback;
        /// <summary>
        /// The array layout is [string message, string caption, MessageBoxButtons buttons,
        /// MessageBoxIcon icon]. The raising method drops requests with an empty message or
        /// caption, so subscribers only see non-empty texts.
        /// </summary>
        public event EventHandler<object> DisplayMessageBoxCallback;
        /// <summary>
        /// Carries a one-element array holding a single six-argument DAuditEntry. This route is
        /// separate from the AuditEntryCache instances that the overrides write to directly and
        /// flush at their exit.
        /// </summary>
        public event EventHandler<object> LogToAuditSystemCallback;
        /// <summary>
        /// Raised with an empty array; how, and whether, the browser is closed is left entirely to
        /// the subscriber.
        /// </summary>
        public event EventHandler<object> CloseBrowserCallback;

        /// <summary>
        /// Wraps the title in a one-element array and raises SetTitleTextCallback only when someone
        /// has subscribed. Without a subscriber the call does nothing and reports nothing back. A
        /// null argument, including the default, is forwarded as null; no empty-string substitution
        /// takes place.
        /// </summary>
        private void SetTitleText(string text = null)
        {
            if (SetTitleTextCallback != null)
                SetTitleTextCallback(this, new object[] { text });
        }

        /// <summary>
        /// Packs text and timeToWait into a two-element array for SetStatusStripStatusTextCallback.
        /// With no subscriber nothing happens and no error is raised. Example:
        /// SetStatusStripStatusText("x") sends ["x", 0], and a call with no arguments sends [null,
        /// 0].
        /// </summary>
        private void SetStatusStripStatusText(string text = null, int timeToWait = 0)
        {
            if (SetStatusStripStatusTextCallback != null)
                SetStatusStripStatusTextCallback(this, new object[] { text, timeToWait });
        }

        /// <summary>
        /// A call with no argument sends true. Overload resolution picks this method for bool
        /// arguments and the int overload below for integer ones. The boxed type of the array
        /// element follows that choice, which is why subscribers can see either bool or int in the
        /// same slot.
        /// </summary>
        private void SetProgressBar(bool progress = true)
        {
            if (SetProgressBarCallback != null)
                SetProgressBarCallback(this, new object[] { progress }); ;
        }

        /// <summary>
        /// Called by OnLoadingProgressChange with the load progress already multiplied by 100 and
        /// truncated, so the value is a whole percentage. No clamping or range check is made here;
        /// the number is forwarded exactly as it arrives.
        /// </summary>
        private void SetProgressBar(int progress)
        {
            if (SetProgressBarCallback != null)
                SetProgressBarCallback(this, new object[] { progress }); ;
        }

        /// <summary>
        /// Raises the event only when there is a subscriber and both message and caption are
        /// non-empty. A request with an empty caption is therefore dropped without any log line.
        /// Buttons default to OK and the icon to Exclamation when the caller leaves them out.
        /// </summary>
        private void DisplayMessageBox(string message, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Exclamation)
        {
            if (DisplayMessageBoxCallback != null && !string.IsNullOrEmpty(message) && !string.IsNullOrEmpty(caption))
                DisplayMessageBoxCallback(this, new object[] { message, caption, buttons, icon }); ;
        }

        /// <summary>
        /// Sends one entry to the audit subscriber, gated by a subscriber check, both configuration
        /// flags LogToAuditSystemEnabled and LogToAuditSystemActivated, and non-empty level and
        /// text. Failures from the configuration reads, from the DAuditEntry constructor or from
        /// the subscriber itself all end in the empty catch below.
        /// </summary>
        private void LogToAuditSystem(string level, string status, string subSource, string module, string text)
        {
            // Never Fail
            try
            {
                // Only level and text are validated. Status, subSource and module are passed to
                // DAuditEntry as given, even when null or empty.
                if (LogToAuditSystemCallback != null && Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && !String.IsNullOrEmpty(level) && !String.IsNullOrEmpty(text))
                {
                    // HandlerName fills the third constructor slot, so the caller's subSource and
                    // module become the fourth and fifth fields. This is the six-argument
                    // constructor; most entries in the overrides use a seven-argument form that
                    // adds the joined parameter details.
                    LogToAuditSystemCallback(this, new object[] { new DAuditEntry(level, status, HandlerName, subSource, module, text) }); ;
                }
            }
            catch { }
        }

        /// <summary>
        /// Asks the subscriber to close the browser by raising CloseBrowserCallback with an empty
        /// array. Without a subscriber the request has no effect and nothing is logged.
        /// </summary>
        private void CloseBrowser()
        {
            if (CloseBrowserCallback != null)
                CloseBrowserCallback(this, new object[] { }); ;
        }

        /// <summary>
        /// Runs when a frame's address changes. By default it shows 'New Address: &lt;address&gt;'
        /// in the status strip through SetStatusStripStatusTextCallback. When the key
        /// BrowserWindow-CustomDisplayHandler-OnAddressChanged-UseDefaultImplementation reads True,
        /// it calls CefSharp's base method instead and does not touch the status strip. The wrapper
        /// steps around that choice are laid out in full here and recur in every override below.
        /// </summary>
        protected override void OnAddressChanged(IWebBrowser chromiumWebBrowser, AddressChangedEventArgs addressChangedArgs)
        {
            // The object returned by Tracer.GetTracer is disposed when this block is left by any
            // path. That includes an exception thrown by the entrance hooks, which sit outside the
            // try below, and one thrown by the exit hooks inside finally.
            using (TeltaNia.Common.Logging.Tracer.GetTracer(Logger))
            {
                // Keys are parameter names. Each value is a (label, type, value) triple handed to
                // GenerateLogStringGeneric. The label is null when a whole argument object is
                // logged, and names a group when selected fields are flattened into a dictionary
                // pair, as several later overrides do.
                Dictionary<string, Tuple<string, Type, object>> methodInformation = new Dictionary<string, Tuple<string, Type, object>>();
                // Holds the rendered parameter texts. Besides being logged one by one, they are
                // joined with blank lines into the detail field of most audit entries in this
                // method. They are built before those entries are written, and the list stays
                // empty when neither capture condition below holds.
                List<String> methodInformationStrings = new List<String>();

                // Stays null unless both audit flags are on. Every later audit write is guarded by
                // logCache != null, so leaving it null turns off all audit output for this call,
                // while plain logger output still follows the logger's own levels.
                AuditEntryCache logCache = null;

                // BEGIN: Insight
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache == null)
                {
                    // Each call gets its own cache for its entries. Flush is called on it exactly
                    // once, in the finally block, right after the Exit entry.
                    logCache = new AuditEntryCache();
                    // The Flow Entrance entry pairs with the Flow Exit entry written in finally,
                    // so in the audit trail each call appears as a block opened and closed by
                    // these two entries.
                    logCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, "Entrance"));
                    // The Insight text is fixed prose describing the method. Its Method Identifier
                    // string matches the prefix
                    // BrowserWindow-CustomDisplayHandler-OnAddressChanged that this method also
                    // builds at run time from MethodBase for its hooks and configuration keys.
                    // Only the run-time form is used for lookups.
                    logCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, $"Code Insight\n\nMethod Name:\n{MethodBase.GetCurrentMethod().Name}\n\nMethod Signature:\n{$"void OnAddressChanged(IWebBrowser chromiumWebBrowser, AddressChangedEventArgs addressChangedArgs)"}\n\nMethod Identifier:\n{$"BrowserWindow-CustomDisplayHandler-OnAddressChanged"}\n\nMethod information:\n{$"Called when a frame's address has changed."}\n\n{$"-"}\n\nReturn Value:\n{$"N/A"}"));
                }
                // END: Insight

                HelperMethods.ConfiguredDelay($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "SleepAtEntrance");
                // Both entrance hooks run before the try. An exception from
                // ThrowExceptionAtEntrance therefore propagates straight out to CefSharp without
                // passing through the catch or the finally below. Each hook receives the run-time
                // identifier, here BrowserWindow-CustomDisplayHandler-OnAddressChanged, plus a
                // hook name such as SleepAtEntrance. The key they read from it is HelperMethods'
                // business.
                HelperMethods.ConfiguredThrowException($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "ThrowExceptionAtEntrance");

                // 0 = Nothing, 1 = Allow, 2 = Deny, 3 = Uncertain & could be a Deny, 4 = Uncertain & could be an Allow
                int permissionType = 0;
                // Each string should have the following format: "Action {0}"
                string permissionDescription = "Address Change {0}.";
                // These three locals are read only in the finally block. permissionType selects
                // the outcome branch, permissionDescription supplies the sentence with its {0}
                // slot, and permissionException, when non-empty, is appended to the Allow and Deny
                // reports only.
                string permissionException = null;

                // Any exception thrown from here to the end of the try is caught below, logged as
                // Warn, and ends the call normally, so CefSharp does not see it. Exceptions from
                // the exit hooks in finally are not covered by this catch.
                try
                {
                    // Unlike the entrance hook, ThrowExceptionInExecution raises inside the try.
                    // The outer catch handles it, so no parameters are captured and no status text
                    // is forwarded, while the finally block still writes Exit, flushes and runs
                    // the exit hooks.
                    HelperMethods.ConfiguredThrowException($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "ThrowExceptionInExecution");

                    // Add our method information if verbose logging is activated
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null))
                    {
                        // Parameters are captured when audit logging is on, or when verbose
                        // logging is on and BrowserWindow-BrowserSettings-DetailLogging equals
                        // True in any letter case. Verbose on, option 'TRUE', audit off: captured.
                        // Verbose on, option missing, audit off: the outer test passes but nothing
                        // is captured. Verbose off, audit on: captured.
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null))
                        {
                            // Dictionary.Add throws on a duplicate key. Each key is added once,
                            // into a dictionary that is local to this call, so two address changes
                            // cannot collide here.
                            methodInformation.Add("chromiumWebBrowser",   new Tuple<string, Type, object>(               null, typeof(IWebBrowser),            chromiumWebBrowser) );
                            // The whole event-args object is handed over with a null label. Which
                            // of its properties, such as the address, appear in the log depends on
                            // how GenerateLogStringGeneric renders an object.
                            methodInformation.Add("addressChangedArgs",   new Tuple<string, Type, object>(               null, typeof(AddressChangedEventArgs), addressChangedArgs) );
                        }                        
                    }

                    // Use our helper method to add our method information to our list
                    try
                    {
                        // Conversion is wrapped in a catch-all. If GenerateLogStringGeneric throws
                        // for one entry, the loop stops there: strings already produced are kept,
                        // later entries are lost, and the handler continues with whatever was
                        // rendered.
                        foreach (String key in methodInformation.Keys)
                        {
                            // Entries whose triple or type is null are skipped instead of being
                            // rendered.
                            if (methodInformation[key] != null && methodInformation[key].Item2 != null && (Object)methodInformation[key].Item2 != null)
                            {
                                // Each string appended here later becomes the text of its own
                                // Debug audit entry and also part of the joined detail of the
                                // Info, Debug and Warn entries. A long rendering therefore
                                // enlarges many entries at once.
                                methodInformationStrings.Add(HelperMethods.GenerateLogStringGeneric($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", methodInformation[key], null, true));
                            }
                        }
                    }
                    catch
                    {
                        // never fail
                    }

                    // Log all our method information if verbose logging is activated
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // Writing the captured strings to the verbose log needs both the verbose
                        // level and DetailLogging True, a stricter test than the capture step.
                        // With audit on and verbose off, the strings are built but reach only the
                        // audit cache.
                        foreach (String entry in methodInformationStrings)
                        {
                            Logger.Verbose(entry);
                        }
                    }

                    // Log all our method information if audit logging is activated
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null)
                    {
                        // Each captured string becomes its own Debug audit entry, written with the
                        // six-argument constructor and no joined detail. The parameters therefore
                        // appear once per entry here and again as the detail of later entries.
                        foreach (String entry in methodInformationStrings)
                        {
                            logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, entry));
                        }
                    }

                    // Override default behaviour only if desired
                    if (Config.ConfigOptionExistAndIsNotNull($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}-UseDefaultImplementation") && Config.WindowsClientConfigOptions[$"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // This branch needs the key
                        // BrowserWindow-CustomDisplayHandler-OnAddressChanged-UseDefaultImplementation
                        // to exist, be non-null and equal True ignoring case. 'true' or 'True'
                        // selects it; 'yes', '1', an empty value or a missing key fall through to
                        // the custom branch.
                        String logMessage = $"Configured to use default implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage); }
                        // The detail argument is the captured strings joined by blank lines. With
                        // nothing captured it is an empty string, not null.
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage, String.Join("\n\n", methodInformationStrings))); }

                        // 
                        // Internal Processing - Begin
                        // 

                        // Default behaviour
                        try
                        {
                            // The base method receives the original arguments unchanged. In this
                            // branch the status strip is not updated by this class.
                            base.OnAddressChanged(chromiumWebBrowser, addressChangedArgs);
                        }
                        catch (Exception ex)
                        {
                            // A failure in the base call is logged as Warn without the exception
                            // object and then absorbed. The finishing entries below are still
                            // written and the call returns normally.
                            String logMessageException = $"An Exception ocurred while executing default implementation!";
                            if (Logger.IsWarnEnabled) { Logger.Warn(logMessageException); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessageException, String.Join("\n\n", methodInformationStrings))); }
                            // Treat all exceptions as not able to handle
                        }

                        // 
                        // Internal Processing - End
                        // 

                        String logMessage2 = $"Finished execution of default implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage2); }
                        // The start and finish Debug entries bracket the base call in the audit
                        // trail, and both carry the same joined parameter detail.
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage2, String.Join("\n\n", methodInformationStrings))); }
                    }
                    else
                    {
                        // The custom branch runs whenever the default key is missing, null or
                        // anything other than True, so this is the behaviour with an empty
                        // configuration.
                        String logMessage1 = $"Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage1); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage1, String.Join("\n\n", methodInformationStrings))); }

                        // 
                        // Custom Processing - Begin
                        // 

                        try
                        {
                            // Update the URL so the users knows where he is
                            string statusMessage = $"New Address: {addressChangedArgs.Address}";
                            // For an address A the subscriber receives ["New Address: A", 0]. With
                            // no subscriber nothing is shown, yet the success message below is
                            // still logged, because SetStatusStripStatusText does not report
                            // whether anyone listened.
                            SetStatusStripStatusText(statusMessage);
                            
                            String logMessage3 = $"Forwarded the message to the statusbar component.";
                            // The address text is written at Verbose level but nested under the
                            // Info check. With Info off it is not written even when verbose
                            // logging is on.
                            if (Logger.IsInfoEnabled) { Logger.Info(logMessage3); Logger.Verbose(statusMessage); }
                            // Two audit entries result: an Info entry with the joined details,
                            // then a Verbose entry whose text is only the status message, without
                            // any detail.
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage3, String.Join("\n\n", methodInformationStrings))); logCache.LogAuditEntry(new DAuditEntry("Verbose", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, statusMessage)); }
                        }
                        catch (Exception ex)
                        {
                            // Only failures while building the text, raising the event or logging
                            // it land here. They are logged as Warn without the exception itself,
                            // and the method carries on to the finishing entries.
                            String logMessageException = $"An Exception ocurred while executing custom implementation!";
                            if (Logger.IsWarnEnabled) { Logger.Warn(logMessageException); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessageException, String.Join("\n\n", methodInformationStrings))); }
                        }

                        // 
                        // Custom Processing - End
                        // 

                        String logMessage2 = $"Finished execution of custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage2); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage2, String.Join("\n\n", methodInformationStrings))); }
                    }
                }
                catch (Exception ex)
                {
                    // Reached from ThrowExceptionInExecution or from anything outside the inner
                    // try blocks, such as a configuration read. Unlike the inner catches, this one
                    // passes the exception object to the logger and puts ex.ToString() into the
                    // audit text.
                    String message = $"An Exception occurred! Details: " + ex.ToString();
                    if (Logger.IsWarnEnabled) { Logger.Warn("An Exception occurred!", ex); }
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, message, String.Join("\n\n", methodInformationStrings))); }
                    // For this void callback the return just ends the call; the finally block
                    // still runs before control goes back to CefSharp.
                    return;
                }
                finally
                {
                    // The permission report runs only for a positive permissionType. Values 1 to 5
                    // map to the audit statuses Allow, Deny, Uncertain, Uncertain and Breach; any
                    // other positive value matches no branch and writes nothing.
                    if (permissionType > 0)
                    {
                        // infoPartMethods puts a blank line in front of each captured string: for
                        // strings a and b it becomes two newlines, a, two newlines, b. It can
                        // therefore be appended straight after the report sentence.
                        String infoPartMethods = "";

                        // The concatenation has its own catch-all. A failure leaves
                        // infoPartMethods partly built, and the report below still runs with what
                        // was gathered.
                        try
                        {
                            foreach (String entry in methodInformationStrings)
                            {
                                infoPartMethods = infoPartMethods + "\n\n" + entry;
                            }
                        }
                        catch
                        {
                            // never fail
                        }

                        if (permissionType == 1)
                        {
                            // The outcome phrase replaces {0} in permissionDescription. A
                            // non-empty permissionException is then added behind a blank line,
                            // followed by the captured details, so the report reads sentence,
                            // exception text, parameters.
                            string logInfo = string.Format(permissionDescription, "allowed.");
                            if (!String.IsNullOrEmpty(permissionException)) { logInfo = logInfo + "\n\n" + permissionException; }
                            if (!String.IsNullOrEmpty(infoPartMethods)) { logInfo = logInfo + infoPartMethods; }
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            // The Allow entry holds the captured strings twice: once inside
                            // logInfo through infoPartMethods and once as the joined detail
                            // argument.
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 2)
                        {
                            // Deny builds its text the same way as Allow under the name logWarn.
                            // It is still written with Logger.Info, and its audit status is Deny.
                            string logWarn = string.Format(permissionDescription, "denied.");
                            if (!String.IsNullOrEmpty(permissionException)) { logWarn = logWarn + "\n\n" + permissionException; }
                            if (!String.IsNullOrEmpty(infoPartMethods)) { logWarn = logWarn + infoPartMethods; }
                            if (Logger.IsInfoEnabled) { Logger.Info(logWarn); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logWarn, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 3)
                        {
                            // Types 3 and 4 skip permissionException and the empty check,
                            // appending the details directly after the formatted phrase.
                            string logInfo = string.Format(permissionDescription, "denied, but experienced failure during execution of actions.") + infoPartMethods;
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 4)
                        {
                            string logInfo = string.Format(permissionDescription, "denied, but experienced failure during execution of actions.") + infoPartMethods;
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 5)
                        {
                            // Since residual risk is more important than nothingness, we allow it but 
                            // log it on highest alert level. This is not only a nice to have, but we really want
                            // to know, when there is a sitauation, where we are failing to protect our clients!
                            string logInfo = string.Format(permissionDescription, "breached. The identified sitituation should have been avoided by other protective blockings. ") + infoPartMethods;
                            // Type 5 is written to the plain logger at Info level first, then to
                            // the audit cache with status Breach.
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            // We need the highest possible log level, because this is unacceptable behaviour, but can happen in worst case scenarios and edge-cases! Never disable!!
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                    }

                    // BEGIN: Insight
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null)
                    {
                        // The Exit entry is written and Flush called before the exit hooks, so the
                        // cached entries are passed on even if ThrowExceptionAtExit then raises.
                        logCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, "Exit"));
                        logCache.Flush();
                    }
                    // END: Insight

                    HelperMethods.ConfiguredThrowException($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "ThrowExceptionAtExit");
                    // The exit hooks run in finally, after the catch. If ThrowExceptionAtExit
                    // above raises, the exception escapes to CefSharp and this ConfiguredDelay
                    // call is skipped; in the bool overrides such an exception also replaces the
                    // value being returned.
                    HelperMethods.ConfiguredDelay($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "SleepAtExit");
                }
            }
        }

        /// <summary>
        /// Called when auto-resize is enabled and the content has resized; returning false asks
        /// CefSharp for default handling. The custom branch and both catch blocks return false, so
        /// true can reach CefSharp only from the base method in the default branch.
        /// </summary>
        protected override bool OnAutoResize(IWebBrowser chromiumWebBrowser, IBrowser browser, Size newSize)
        {
            // As in OnAddressChanged, the tracer scope covers the whole call, including the
            // entrance hooks outside the try and the exit hooks in finally.
            using (TeltaNia.Common.Logging.Tracer.GetTracer(Logger))
            {
                Dictionary<string, Tuple<string, Type, object>> methodInformation = new Dictionary<string, Tuple<string, Type, object>>();
                List<String> methodInformationStrings = new List<String>();

                // A null cache means no Entrance, Insight, Debug, Info, Warn or Exit audit entries
                // at all for this resize call. The plain logger output is unaffected.
                AuditEntryCache logCache = null;

                // BEGIN: Insight
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache == null)
                {
                    // Each call creates its own cache, so all entries from one resize event,
                    // including the size details, are flushed together at that call's exit.
                    logCache = new AuditEntryCache();
                    logCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, "Entrance"));
                    // The Insight text quotes the signature and the identifier
                    // BrowserWindow-CustomDisplayHandler-OnAutoResize. The identifier there is
                    // only text; the lookups use the one built from MethodBase at run time.
                    logCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, $"Code Insight\n\nMethod Name:\n{MethodBase.GetCurrentMethod().Name}\n\nMethod Signature:\n{$"bool OnAutoResize(IWebBrowser chromiumWebBrowser, IBrowser browser, Size newSize)"}\n\nMethod Identifier:\n{$"BrowserWindow-CustomDisplayHandler-OnAutoResize"}\n\nMethod information:\n{$"Called when auto-resize is enabled via IBrowserHost.SetAutoResizeEnabled and the contents have auto-resized."}\n\n{$"-"}\n\nReturn Value:\n{$"Return true if the resize was handled or false for default handling."}"));
                }
                // END: Insight

                HelperMethods.ConfiguredDelay($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "SleepAtEntrance");
                // The entrance hooks receive the identifier
                // BrowserWindow-CustomDisplayHandler-OnAutoResize. Because they sit before the
                // try, an exception from ThrowExceptionAtEntrance reaches CefSharp and no bool is
                // returned at all.
                HelperMethods.ConfiguredThrowException($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "ThrowExceptionAtEntrance");

                // 0 = Nothing, 1 = Allow, 2 = Deny, 3 = Uncertain & could be a Deny, 4 = Uncertain & could be an Allow
                int permissionType = 0;
                // Each string should have the following format: "Action {0}"
                string permissionDescription = "Auto Resize {0}.";
                // The permission locals work as in OnAddressChanged; only the sentence, 'Auto
                // Resize {0}.', differs.
                string permissionException = null;

                try
                {
                    // An exception from ThrowExceptionInExecution is caught below, which makes
                    // this method return false, the same answer as the custom branch.
                    HelperMethods.ConfiguredThrowException($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "ThrowExceptionInExecution");

                    // Add our method information if verbose logging is activated
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null))
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null))
                        {
                            methodInformation.Add("chromiumWebBrowser",   new Tuple<string, Type, object>(               null, typeof(IWebBrowser),            chromiumWebBrowser) );
                            methodInformation.Add("browser",              new Tuple<string, Type, object>(               null, typeof(IBrowser),               browser)            );
                            // CefSharp's Size struct is flattened into a pair of dictionaries
                            // labelled NewSize: the first holds Width and Height as strings, and
                            // the second stays empty. Example: content resized to 800 by 600 is
                            // recorded as Width '800' and Height '600'.
                            methodInformation.Add("parameters",           new Tuple<string, Type, object>("NewSize", typeof(Tuple<Dictionary<string, object>, Dictionary<string, object>>), new Tuple<Dictionary<string, object>, Dictionary<string, object>>(new Dictionary<string, object>() { { "Width", newSize.Width.ToString() }, { "Height", newSize.Height.ToString() } }, new Dictionary<string, object>() )) );
                        }                        
                    }

                    // Use our helper method to add our method information to our list
                    try
                    {
                        // The same catch-all conversion loop as in the other overrides. A failure
                        // stops the rendering of later entries but does not affect the resize
                        // answer.
                        foreach (String key in methodInformation.Keys)
                        {
                            if (methodInformation[key] != null && methodInformation[key].Item2 != null && (Object)methodInformation[key].Item2 != null)
                            {
                                methodInformationStrings.Add(HelperMethods.GenerateLogStringGeneric($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", methodInformation[key], null, true));
                            }
                        }
                    }
                    catch
                    {
                        // never fail
                    }

                    // Log all our method information if verbose logging is activated
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // The size appears in the verbose log only when verbose logging and
                        // DetailLogging True are both on; audit capture alone does not write it
                        // there.
                        foreach (String entry in methodInformationStrings)
                        {
                            Logger.Verbose(entry);
                        }
                    }

                    // Log all our method information if audit logging is activated
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null)
                    {
                        // With all three entries rendered, the browser object, the IBrowser and
                        // the NewSize pair, this loop writes three Debug audit entries in that
                        // order.
                        foreach (String entry in methodInformationStrings)
                        {
                            logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, entry));
                        }
                    }

                    // Parameters for underlying native method calls...
                    bool returnValue = false;

                    // Override default behaviour only if desired
                    if (Config.ConfigOptionExistAndIsNotNull($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}-UseDefaultImplementation") && Config.WindowsClientConfigOptions[$"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // The default key for this override is
                        // BrowserWindow-CustomDisplayHandler-OnAutoResize-UseDefaultImplementation.
                        // returnValue, set to false just above, keeps that value unless the base
                        // call assigns another.
                        String logMessage = $"Configured to use default implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage, String.Join("\n\n", methodInformationStrings))); }

                        //
                        // Internal Processing - Begin
                        //

                        // Default behaviour
                        try
                        {
                            // This is the only assignment that can produce true: the base method's
                            // answer is passed straight back to CefSharp.
                            returnValue = base.OnAutoResize(chromiumWebBrowser, browser, newSize);
                        }
                        catch (Exception ex)
                        {
                            String logMessageException = $"An Exception ocurred while executing default implementation!";
                            if (Logger.IsWarnEnabled) { Logger.Warn(logMessageException); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessageException, String.Join("\n\n", methodInformationStrings))); }
                            // On failure false is written explicitly, so a base-method exception
                            // results in a request for default handling.
                            returnValue = false;
                        }

                        //
                        // Internal Processing - End
                        //

                        String logMessage2 = $"Finished execution of default implementation. ReturnValue: {returnValue}";
                        // The message embeds bool.ToString, so it ends with 'ReturnValue: False'
                        // or 'ReturnValue: True'.
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage2); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage2, String.Join("\n\n", methodInformationStrings))); }
                    }
                    else
                    {
                        // Selected whenever the default key is missing or not True; in this branch
                        // nothing is resized by this class itself.
                        String logMessage1 = $"Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage1); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage1, String.Join("\n\n", methodInformationStrings))); }

                        //
                        // Custom Processing - Begin
                        //

                        try
                        {
                            // This event is called when the web window changes the size by itself...

                            // Documentation says:
                            // -----------------------------------------------------------------------------
                            // Method Name:                 | OnAutoResize
                            // Method Kind:                 | Virtual
                            // Owner:                       | DisplayHandler
                            // Method Arguments:            | DisplayHandler.OnAutoResize(IWebBrowser, IBrowser, Size)
                            // Argument  | Direction | Type
                            // chromiumWebBrowser | in        | IWebBrowser
                            // browser | in        | IBrowser
                            // newSize   | in        | Size (CefSharp.Structs.Size)
                            // Called when auto-resize is enabled via IBrowserHost.SetAutoResizeEnabled and the contents have auto-resized
                            // Return true if the resize was handled or false for default handling
                            // -----------------------------------------------------------------------------

                            // We ignore this event and return "false" to just call the original implementation (defaults)

                            returnValue = false;

                            // returnValue is already false before these log calls, so a failure
                            // while logging still returns false, and the catch below writes false
                            // again.
                            String logMessage3 = $"Setting returnValue to 'false' to request default handling.";
                            if (Logger.IsInfoEnabled) { Logger.Info(logMessage3); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage3, String.Join("\n\n", methodInformationStrings))); }
                        }
                        catch (Exception ex)
                        {
                            String logMessageException = $"An Exception ocurred while executing custom implementation!";
                            if (Logger.IsWarnEnabled) { Logger.Warn(logMessageException); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessageException, String.Join("\n\n", methodInformationStrings))); }
                            returnValue = false;
                        }

                        //
                        // Custom Processing - End
                        //

                        String logMessage2 = $"Finished execution of custom implementation. ReturnValue: {returnValue}";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage2); }
                        // The finishing entry records the chosen answer, which for this branch
                        // reads 'Finished execution of custom implementation. ReturnValue: False'.
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage2, String.Join("\n\n", methodInformationStrings))); }
                    }

                    // Both branches of this test log the same Debug line and return the same
                    // value; the answer returned is the one settled above.
                    if (returnValue)
                    {
                        if (Logger.IsDebugEnabled) { Logger.Debug("ReturnValue: " + returnValue); }
                        return returnValue;
                    }
                    else
                    {
                        if (Logger.IsDebugEnabled) { Logger.Debug("ReturnValue: " + returnValue); }
                        return returnValue;
                    }
                }
                catch (Exception ex)
                {
                    String message = $"An Exception occurred! Details: " + ex.ToString();
                    if (Logger.IsWarnEnabled) { Logger.Warn("An Exception occurred!", ex); }
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, message, String.Join("\n\n", methodInformationStrings))); }
                    // A caught exception returns false, the same answer as the custom branch, so
                    // the resize falls back to default handling.
                    return false;
                }
                finally
                {
                    // The finally block runs after the return value has been chosen. Nothing in it
                    // changes that value, except an exception from the exit hooks, which replaces
                    // the return altogether.
                    if (permissionType > 0)
                    {
                        String infoPartMethods = "";

                        try
                        {
                            foreach (String entry in methodInformationStrings)
                            {
                                infoPartMethods = infoPartMethods + "\n\n" + entry;
                            }
                        }
                        catch
                        {
                            // never fail
                        }

                        if (permissionType == 1)
                        {
                            string logInfo = string.Format(permissionDescription, "allowed.");
                            if (!String.IsNullOrEmpty(permissionException)) { logInfo = logInfo + "\n\n" + permissionException; }
                            if (!String.IsNullOrEmpty(infoPartMethods)) { logInfo = logInfo + infoPartMethods; }
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 2)
                        {
                            string logWarn = string.Format(permissionDescription, "denied.");
                            if (!String.IsNullOrEmpty(permissionException)) { logWarn = logWarn + "\n\n" + permissionException; }
                            if (!String.IsNullOrEmpty(infoPartMethods)) { logWarn = logWarn + infoPartMethods; }
                            if (Logger.IsInfoEnabled) { Logger.Info(logWarn); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logWarn, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 3)
                        {
                            string logInfo = string.Format(permissionDescription, "denied, but experienced failure during execution of actions.") + infoPartMethods;
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 4)
                        {
                            string logInfo = string.Format(permissionDescription, "denied, but experienced failure during execution of actions.") + infoPartMethods;
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 5)
                        {
                            // Since residual risk is more important than nothingness, we allow it but 
                            // log it on highest alert level. This is not only a nice to have, but we really want
                            // to know, when there is a sitauation, where we are failing to protect our clients!
                            string logInfo = string.Format(permissionDescription, "breached. The identified sitituation should have been avoided by other protective blockings. ") + infoPartMethods;
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            // We need the highest possible log level, because this is unacceptable behaviour, but can happen in worst case scenarios and edge-cases! Never disable!!
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                    }

                    // BEGIN: Insight
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null)
                    {
                        logCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, "Exit"));
                        // The entries gathered during this resize call, including the Debug lines
                        // with the size, are passed on here in a single Flush.
                        logCache.Flush();
                    }
                    // END: Insight

                    HelperMethods.ConfiguredThrowException($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "ThrowExceptionAtExit");
                    // Any exit delay happens after the answer is fixed, but CefSharp still waits
                    // for it, since the method does not return until the finally block finishes.
                    HelperMethods.ConfiguredDelay($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "SleepAtExit");
                }
            }
        }

        /// <summary>
        /// Called when the browser's cursor changes; returning false lets the browser show the
        /// cursor itself. The custom branch and both catch blocks return false, so only the base
        /// method, run when the default key is True, can return true.
        /// </summary>
        protected override bool OnCursorChange(IWebBrowser chromiumWebBrowser, IBrowser browser, IntPtr cursor, CursorType type, CursorInfo customCursorInfo)
        {
            using (TeltaNia.Common.Logging.Tracer.GetTracer(Logger))
            {
                Dictionary<string, Tuple<string, Type, object>> methodInformation = new Dictionary<string, Tuple<string, Type, object>>();
                List<String> methodInformationStrings = new List<String>();

                AuditEntryCache logCache = null;

                // BEGIN: Insight
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache == null)
                {
                    // The audit cache is created only when both LogToAuditSystemEnabled and
                    // LogToAuditSystemActivated are true; if either is off, logCache stays null
                    // for the whole call.
                    logCache = new AuditEntryCache();
                    logCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, "Entrance"));
                    logCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, $"Code Insight\n\nMethod Name:\n{MethodBase.GetCurrentMethod().Name}\n\nMethod Signature:\n{$"bool OnCursorChange(IWebBrowser chromiumWebBrowser, IBrowser browser, IntPtr cursor, CursorType type, CursorInfo customCursorInfo)"}\n\nMethod Identifier:\n{$"BrowserWindow-CustomDisplayHandler-OnCursorChange"}\n\nMethod information:\n{$"Called when the browser's cursor has changed."}\n\n{$"-"}\n\nReturn Value:\n{$"Return true if the cursor change was handled or false for default handling."}"));
                }
                // END: Insight

                HelperMethods.ConfiguredDelay($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "SleepAtEntrance");
                // The hooks for this method receive the identifier
                // BrowserWindow-CustomDisplayHandler-OnCursorChange. An exception from the
                // entrance hook leaves before any cursor answer is chosen.
                HelperMethods.ConfiguredThrowException($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "ThrowExceptionAtEntrance");

                // 0 = Nothing, 1 = Allow, 2 = Deny, 3 = Uncertain & could be a Deny, 4 = Uncertain & could be an Allow
                int permissionType = 0;
                // Each string should have the following format: "Action {0}"
                string permissionDescription = "Cursor Change {0}.";
                string permissionException = null;

                try
                {
                    // An exception raised here is handled by the outer catch, which returns false,
                    // so the browser keeps displaying the cursor.
                    HelperMethods.ConfiguredThrowException($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "ThrowExceptionInExecution");

                    // Add our method information if verbose logging is activated
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null))
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null))
                        {
                            methodInformation.Add("chromiumWebBrowser",   new Tuple<string, Type, object>(               null, typeof(IWebBrowser),            chromiumWebBrowser) );
                            methodInformation.Add("browser",              new Tuple<string, Type, object>(               null, typeof(IBrowser),               browser)            );
                            // Cursor data is flattened into strings under the label CursorInfo:
                            // the type name, the custom image's width and height, the hotspot's X
                            // and Y, and the scale factor. CursorInfo, Size and Hotspot are
                            // structs, so these reads hit no null reference. CursorType.ToString
                            // gives the enum member's name, not its number.
                            methodInformation.Add("parameters",           new Tuple<string, Type, object>("CursorInfo", typeof(Tuple<Dictionary<string, object>, Dictionary<string, object>>), new Tuple<Dictionary<string, object>, Dictionary<string, object>>(new Dictionary<string, object>() { { "CursorType", type.ToString() }, { "Width", customCursorInfo.Size.Width.ToString() }, { "Height", customCursorInfo.Size.Height.ToString() }, { "Hotspot.X", customCursorInfo.Hotspot.X.ToString() }, { "Hotspot.Y", customCursorInfo.Hotspot.Y.ToString() }, { "ImageScaleFactor", customCursorInfo.ImageScaleFactor.ToString() } }, new Dictionary<string, object>() )) );
                        }                        
                    }

                    // Use our helper method to add our method information to our list
                    try
                    {
                        // A conversion failure here stops the rendering of later entries. The
                        // cursor answer below does not depend on these strings.
                        foreach (String key in methodInformation.Keys)
                        {
                            if (methodInformation[key] != null && methodInformation[key].Item2 != null && (Object)methodInformation[key].Item2 != null)
                            {
                                methodInformationStrings.Add(HelperMethods.GenerateLogStringGeneric($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", methodInformation[key], null, true));
                            }
                        }
                    }
                    catch
                    {
                        // never fail
                    }

                    // Log all our method information if verbose logging is activated
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // Cursor details reach the verbose log only with DetailLogging True; with
                        // audit alone they go to the Debug audit entries below.
                        foreach (String entry in methodInformationStrings)
                        {
                            Logger.Verbose(entry);
                        }
                    }

                    // Log all our method information if audit logging is activated
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null)
                    {
                        foreach (String entry in methodInformationStrings)
                        {
                            logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, entry));
                        }
                    }

                    // Parameters for underlying native method calls...
                    bool returnValue = false;

                    // Override default behaviour only if desired
                    if (Config.ConfigOptionExistAndIsNotNull($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}-UseDefaultImplementation") && Config.WindowsClientConfigOptions[$"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // The default branch is chosen when
                        // BrowserWindow-CustomDisplayHandler-OnCursorChange-UseDefaultImplementation
                        // equals True in any letter case.
                        String logMessage = $"Configured to use default implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage, String.Join("\n\n", methodInformationStrings))); }

                        // 
                        // Internal Processing - Begin
                        // 

                        // Default behaviour
                        try
                        {
                            // The raw cursor handle, the type and the custom image data go to the
                            // base method unchanged, and its bool result is returned to CefSharp.
                            returnValue = base.OnCursorChange(chromiumWebBrowser, browser, cursor, type, customCursorInfo);
                        }
                        catch (Exception ex)
                        {
                            String logMessageException = $"An Exception ocurred while executing default implementation!";
                            if (Logger.IsWarnEnabled) { Logger.Warn(logMessageException); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessageException, String.Join("\n\n", methodInformationStrings))); }
                            // After a base-method exception, false leaves drawing the cursor to
                            // the browser.
                            returnValue = false;
                        }

                        // 
                        // Internal Processing - End
                        // 

                        String logMessage2 = $"Finished execution of default implementation. ReturnValue: {returnValue}";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage2); }
                        // The finishing entry records the base method's answer, so the audit trail
                        // shows whether the cursor change was reported as handled.
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage2, String.Join("\n\n", methodInformationStrings))); }
                    }
                    else
                    {
                        String logMessage1 = $"Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage1); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage1, String.Join("\n\n", methodInformationStrings))); }

                        // 
                        // Custom Processing - Begin
                        // 

                        try
                        {
                            /*
                            Method Name: | OnCursorChange
                            Method Kind: | Virtual
                            Owner:                | DisplayHandler
                            Method Arguments:     | DisplayHandler.OnCursorChange(IWebBrowser, IBrowser, IntPtr, CursorType, CursorInfo)
                            Argument  | Direction | Type
                            chromiumWebBrowser | in        | IWebBrowser
                            browser    | in        | IBrowser
                            cursor     | in        | IntPtr
                            type       | in        | CursorType (CefSharp.Enums.CursorType)
                            customCursorInfo | in        | CursorInfo (CefSharp.Structs.CursorInfo)
                            Called when the browser's cursor has changed.If type is CT_CUSTOM
                            customCursorInfo will be populated with the custom cursor image
                            data.To handle the display of the cursor yourself return true otherwise return false to allow the browser to display the cursor.When window rendering
                            is disabled the application is responsible for drawing the cursor and the return value is ignored.
                            */

                            // Let the browser display the cursor itself
                            returnValue = false;

                            // No argument is inspected here: the answer is the constant false
                            // whatever the cursor type or custom image.
                            String logMessage3 = $"Setting returnValue to 'false' to request default handling.";
                            if (Logger.IsInfoEnabled) { Logger.Info(logMessage3); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage3, String.Join("\n\n", methodInformationStrings))); }
                        }
                        catch (Exception ex)
                        {
                            String logMessageException = $"An Exception ocurred while executing custom implementation!";
                            if (Logger.IsWarnEnabled) { Logger.Warn(logMessageException); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessageException, String.Join("\n\n", methodInformationStrings))); }
                            returnValue = false;
                        }

                        // 
                        // Custom Processing - End
                        // 

                        String logMessage2 = $"Finished execution of custom implementation. ReturnValue: {returnValue}";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage2); }
                        // For this branch the finishing entry always reads 'ReturnValue: False',
                        // since no path through it assigns true.
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage2, String.Join("\n\n", methodInformationStrings))); }
                    }

                    if (returnValue)
                    {
                        if (Logger.IsDebugEnabled) { Logger.Debug("ReturnValue: " + returnValue); }
                        return returnValue;
                    }
                    else
                    {
                        if (Logger.IsDebugEnabled) { Logger.Debug("ReturnValue: " + returnValue); }
                        return returnValue;
                    }
                }
                catch (Exception ex)
                {
                    String message = $"An Exception occurred! Details: " + ex.ToString();
                    if (Logger.IsWarnEnabled) { Logger.Warn("An Exception occurred!", ex); }
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, message, String.Join("\n\n", methodInformationStrings))); }
                    // An error caught here returns false, matching the custom answer, so cursor
                    // display stays with the browser.
                    return false;
                }
                finally
                {
                    // The permission report works as in the other overrides; only the sentence
                    // 'Cursor Change {0}.' is specific to this method.
                    if (permissionType > 0)
                    {
                        String infoPartMethods = "";

                        try
                        {
                            foreach (String entry in methodInformationStrings)
                            {
                                infoPartMethods = infoPartMethods + "\n\n" + entry;
                            }
                        }
                        catch
                        {
                            // never fail
                        }

                        if (permissionType == 1)
                        {
                            string logInfo = string.Format(permissionDescription, "allowed.");
                            if (!String.IsNullOrEmpty(permissionException)) { logInfo = logInfo + "\n\n" + permissionException; }
                            if (!String.IsNullOrEmpty(infoPartMethods)) { logInfo = logInfo + infoPartMethods; }
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 2)
                        {
                            string logWarn = string.Format(permissionDescription, "denied.");
                            if (!String.IsNullOrEmpty(permissionException)) { logWarn = logWarn + "\n\n" + permissionException; }
                            if (!String.IsNullOrEmpty(infoPartMethods)) { logWarn = logWarn + infoPartMethods; }
                            if (Logger.IsInfoEnabled) { Logger.Info(logWarn); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logWarn, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 3)
                        {
                            string logInfo = string.Format(permissionDescription, "denied, but experienced failure during execution of actions.") + infoPartMethods;
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 4)
                        {
                            string logInfo = string.Format(permissionDescription, "denied, but experienced failure during execution of actions.") + infoPartMethods;
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 5)
                        {
                            // Since residual risk is more important than nothingness, we allow it but 
                            // log it on highest alert level. This is not only a nice to have, but we really want
                            // to know, when there is a sitauation, where we are failing to protect our clients!
                            string logInfo = string.Format(permissionDescription, "breached. The identified sitituation should have been avoided by other protective blockings. ") + infoPartMethods;
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            // We need the highest possible log level, because this is unacceptable behaviour, but can happen in worst case scenarios and edge-cases! Never disable!!
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                    }

                    // BEGIN: Insight
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null)
                    {
                        logCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, "Exit"));
                        logCache.Flush();
                    }
                    // END: Insight

                    HelperMethods.ConfiguredThrowException($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "ThrowExceptionAtExit");
                    // The exit delay comes last, and CefSharp's cursor callback does not return
                    // until it ends.
                    HelperMethods.ConfiguredDelay($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "SleepAtExit");
                }
            }
        }

        /// <summary>
        /// Called when the page title changes. By default the new title is forwarded to
        /// SetTitleTextCallback; with the default key True the base method runs instead and this
        /// class does not update the window title.
        /// </summary>
        protected override void OnTitleChanged(IWebBrowser chromiumWebBrowser, TitleChangedEventArgs titleChangedArgs)
        {
            using (TeltaNia.Common.Logging.Tracer.GetTracer(Logger))
            {
                Dictionary<string, Tuple<string, Type, object>> methodInformation = new Dictionary<string, Tuple<string, Type, object>>();
                List<String> methodInformationStrings = new List<String>();

                AuditEntryCache logCache = null;

                // BEGIN: Insight
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache == null)
                {
                    logCache = new AuditEntryCache();
                    logCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, "Entrance"));
                    logCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, $"Code Insight\n\nMethod Name:\n{MethodBase.GetCurrentMethod().Name}\n\nMethod Signature:\n{$"void OnTitleChanged(IWebBrowser chromiumWebBrowser, TitleChangedEventArgs titleChangedArgs)"}\n\nMethod Identifier:\n{$"BrowserWindow-CustomDisplayHandler-OnTitleChanged"}\n\nMethod information:\n{$"Called when the page title changes."}\n\n{$"-"}\n\nReturn Value:\n{$"N/A"}"));
                }
                // END: Insight

                HelperMethods.ConfiguredDelay($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "SleepAtEntrance");
                // The hooks are keyed by BrowserWindow-CustomDisplayHandler-OnTitleChanged. An
                // entrance exception means the new title is not forwarded at all for this change.
                HelperMethods.ConfiguredThrowException($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "ThrowExceptionAtEntrance");

                // 0 = Nothing, 1 = Allow, 2 = Deny, 3 = Uncertain & could be a Deny, 4 = Uncertain & could be an Allow
                int permissionType = 0;
                // Each string should have the following format: "Action {0}"
                string permissionDescription = "Title Change {0}.";
                string permissionException = null;

                try
                {
                    // A failure raised here also skips the title update; the outer catch logs it
                    // and ends the call.
                    HelperMethods.ConfiguredThrowException($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "ThrowExceptionInExecution");

                    // Add our method information if verbose logging is activated
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null))
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null))
                        {
                            methodInformation.Add("chromiumWebBrowser",   new Tuple<string, Type, object>(               null, typeof(IWebBrowser),            chromiumWebBrowser) );
                            // The title travels inside TitleChangedEventArgs and appears in the
                            // log only as part of that object's rendering by
                            // GenerateLogStringGeneric.
                            methodInformation.Add("titleChangedArgs",     new Tuple<string, Type, object>(               null, typeof(TitleChangedEventArgs),  titleChangedArgs) );
                        }                        
                    }

                    // Use our helper method to add our method information to our list
                    try
                    {
                        foreach (String key in methodInformation.Keys)
                        {
                            if (methodInformation[key] != null && methodInformation[key].Item2 != null && (Object)methodInformation[key].Item2 != null)
                            {
                                methodInformationStrings.Add(HelperMethods.GenerateLogStringGeneric($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", methodInformation[key], null, true));
                            }
                        }
                    }
                    catch
                    {
                        // never fail
                    }

                    // Log all our method information if verbose logging is activated
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // The verbose loop writes one line per captured entry: the browser object
                        // first, then the title arguments, if both rendered.
                        foreach (String entry in methodInformationStrings)
                        {
                            Logger.Verbose(entry);
                        }
                    }

                    // Log all our method information if audit logging is activated
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null)
                    {
                        foreach (String entry in methodInformationStrings)
                        {
                            logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, entry));
                        }
                    }

                    // Override default behaviour only if desired
                    if (Config.ConfigOptionExistAndIsNotNull($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}-UseDefaultImplementation") && Config.WindowsClientConfigOptions[$"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // The default key for this override is
                        // BrowserWindow-CustomDisplayHandler-OnTitleChanged-UseDefaultImplementation.
                        String logMessage = $"Configured to use default implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage, String.Join("\n\n", methodInformationStrings))); }

                        // 
                        // Internal Processing - Begin
                        // 

                        // Default behaviour
                        try
                        {
                            // In this branch only the base method sees the title;
                            // SetTitleTextCallback is not raised.
                            base.OnTitleChanged(chromiumWebBrowser, titleChangedArgs);
                        }
                        catch (Exception ex)
                        {
                            String logMessageException = $"An Exception ocurred while executing default implementation!";
                            if (Logger.IsWarnEnabled) { Logger.Warn(logMessageException); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessageException, String.Join("\n\n", methodInformationStrings))); }
                            // Treat all exceptions as not able to handle
                        }

                        // 
                        // Internal Processing - End
                        // 

                        String logMessage2 = $"Finished execution of default implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage2); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage2, String.Join("\n\n", methodInformationStrings))); }
                    }
                    else
                    {
                        String logMessage1 = $"Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage1); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage1, String.Join("\n\n", methodInformationStrings))); }

                        // 
                        // Custom Processing - Begin
                        // 

                        try
                        {
                            // Update the Title so the users knows what he is doing
                            SetTitleText(titleChangedArgs.Title);

                            // SetTitleText sends the title as a one-element array. With no
                            // subscriber the call does nothing, yet this success message is still
                            // logged. A null Title is forwarded as null.
                            String logMessage3 = $"Forwarded the new title to our own title text component.";
                            if (Logger.IsInfoEnabled) { Logger.Info(logMessage3); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage3, String.Join("\n\n", methodInformationStrings))); }
                        }
                        catch (Exception ex)
                        {
                            String logMessageException = $"An Exception ocurred while executing custom implementation!";
                            if (Logger.IsWarnEnabled) { Logger.Warn(logMessageException); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessageException, String.Join("\n\n", methodInformationStrings))); }
                        }

                        // 
                        // Custom Processing - End
                        // 

                        String logMessage2 = $"Finished execution of custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage2); }
                        // This Debug entry closes the custom branch in the audit trail, after the
                        // Info entry for the forwarded title.
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage2, String.Join("\n\n", methodInformationStrings))); }
                    }
                }
                catch (Exception ex)
                {
                    String message = $"An Exception occurred! Details: " + ex.ToString();
                    if (Logger.IsWarnEnabled) { Logger.Warn("An Exception occurred!", ex); }
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, message, String.Join("\n\n", methodInformationStrings))); }
                    // This ends the void callback; the finally block still writes Exit, flushes
                    // and runs the exit hooks before control returns.
                    return;
                }
                finally
                {
                    if (permissionType > 0)
                    {
                        String infoPartMethods = "";

                        try
                        {
                            foreach (String entry in methodInformationStrings)
                            {
                                infoPartMethods = infoPartMethods + "\n\n" + entry;
                            }
                        }
                        catch
                        {
                            // never fail
                        }

                        if (permissionType == 1)
                        {
                            string logInfo = string.Format(permissionDescription, "allowed.");
                            if (!String.IsNullOrEmpty(permissionException)) { logInfo = logInfo + "\n\n" + permissionException; }
                            if (!String.IsNullOrEmpty(infoPartMethods)) { logInfo = logInfo + infoPartMethods; }
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 2)
                        {
                            string logWarn = string.Format(permissionDescription, "denied.");
                            if (!String.IsNullOrEmpty(permissionException)) { logWarn = logWarn + "\n\n" + permissionException; }
                            if (!String.IsNullOrEmpty(infoPartMethods)) { logWarn = logWarn + infoPartMethods; }
                            if (Logger.IsInfoEnabled) { Logger.Info(logWarn); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logWarn, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 3)
                        {
                            string logInfo = string.Format(permissionDescription, "denied, but experienced failure during execution of actions.") + infoPartMethods;
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 4)
                        {
                            string logInfo = string.Format(permissionDescription, "denied, but experienced failure during execution of actions.") + infoPartMethods;
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 5)
                        {
                            // Since residual risk is more important than nothingness, we allow it but 
                            // log it on highest alert level. This is not only a nice to have, but we really want
                            // to know, when there is a sitauation, where we are failing to protect our clients!
                            string logInfo = string.Format(permissionDescription, "breached. The identified sitituation should have been avoided by other protective blockings. ") + infoPartMethods;
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            // We need the highest possible log level, because this is unacceptable behaviour, but can happen in worst case scenarios and edge-cases! Never disable!!
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                    }

                    // BEGIN: Insight
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null)
                    {
                        logCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, "Exit"));
                        logCache.Flush();
                    }
                    // END: Insight

                    HelperMethods.ConfiguredThrowException($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "ThrowExceptionAtExit");
                    // The exit hooks are keyed by the same identifier as the entrance hooks, with
                    // the hook names ThrowExceptionAtExit and SleepAtExit.
                    HelperMethods.ConfiguredDelay($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "SleepAtExit");
                }
            }
        }

        /// <summary>
        /// Called when the page's icon URLs change. Neither branch acts on the URLs: the custom
        /// branch logs 'Nothing to do.' and the default branch hands them to the base method, so
        /// this override mainly records the list.
        /// </summary>
        protected override void OnFaviconUrlChange(IWebBrowser chromiumWebBrowser, IBrowser browser, IList<string> urls)
        {
            using (TeltaNia.Common.Logging.Tracer.GetTracer(Logger))
            {
                Dictionary<string, Tuple<string, Type, object>> methodInformation = new Dictionary<string, Tuple<string, Type, object>>();
                List<String> methodInformationStrings = new List<String>();

                AuditEntryCache logCache = null;

                // BEGIN: Insight
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache == null)
                {
                    logCache = new AuditEntryCache();
                    logCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, "Entrance"));
                    logCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, $"Code Insight\n\nMethod Name:\n{MethodBase.GetCurrentMethod().Name}\n\nMethod Signature:\n{$"void OnFaviconUrlChange(IWebBrowser chromiumWebBrowser, IBrowser browser, IList<string> urls)"}\n\nMethod Identifier:\n{$"BrowserWindow-CustomDisplayHandler-OnFaviconUrlChange"}\n\nMethod information:\n{$"Called when the page icon changes."}\n\n{$"-"}\n\nReturn Value:\n{$"N/A"}"));
                }
                // END: Insight

                HelperMethods.ConfiguredDelay($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "SleepAtEntrance");
                // The hook identifier here is
                // BrowserWindow-CustomDisplayHandler-OnFaviconUrlChange.
                HelperMethods.ConfiguredThrowException($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "ThrowExceptionAtEntrance");

                // 0 = Nothing, 1 = Allow, 2 = Deny, 3 = Uncertain & could be a Deny, 4 = Uncertain & could be an Allow
                int permissionType = 0;
                // Each string should have the following format: "Action {0}"
                string permissionDescription = "Favorit Icon change {0}.";
                string permissionException = null;

                try
                {
                    HelperMethods.ConfiguredThrowException($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "ThrowExceptionInExecution");

                    // Add our method information if verbose logging is activated
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null))
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null))
                        {
                            methodInformation.Add("chromiumWebBrowser",   new Tuple<string, Type, object>(               null, typeof(IWebBrowser),            chromiumWebBrowser) );
                            methodInformation.Add("browser",              new Tuple<string, Type, object>(               null, typeof(IBrowser),               browser)            );
                            // A null urls argument is logged as an empty list. Otherwise LINQ's
                            // ToList builds a new List<object> from the strings, which compiles
                            // because IEnumerable<string> converts to IEnumerable<object>.
                            // Example: two icon URLs give a two-element list labelled Urls.
                            methodInformation.Add("urls",                 new Tuple<string, Type, object>(     "Urls", typeof(List<string>),              (urls == null ? new List<string>() : urls).ToList<object>()) );
                        }                        
                    }

                    // Use our helper method to add our method information to our list
                    try
                    {
                        foreach (String key in methodInformation.Keys)
                        {
                            if (methodInformation[key] != null && methodInformation[key].Item2 != null && (Object)methodInformation[key].Item2 != null)
                            {
                                methodInformationStrings.Add(HelperMethods.GenerateLogStringGeneric($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", methodInformation[key], null, true));
                            }
                        }
                    }
                    catch
                    {
                        // never fail
                    }

                    // Log all our method information if verbose logging is activated
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (String entry in methodInformationStrings)
                        {
                            // Each captured entry, including the rendered URL list, is written as
                            // its own verbose line when DetailLogging is True.
                            Logger.Verbose(entry);
                        }
                    }

                    // Log all our method information if audit logging is activated
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null)
                    {
                        foreach (String entry in methodInformationStrings)
                        {
                            logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, entry));
                        }
                    }

                    // Override default behaviour only if desired
                    if (Config.ConfigOptionExistAndIsNotNull($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}-UseDefaultImplementation") && Config.WindowsClientConfigOptions[$"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // The default branch is chosen by
                        // BrowserWindow-CustomDisplayHandler-OnFaviconUrlChange-UseDefaultImplementation
                        // equal to True.
                        String logMessage = $"Configured to use default implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage, String.Join("\n\n", methodInformationStrings))); }

                        // 
                        // Internal Processing - Begin
                        // 

                        // Default behaviour
                        try
                        {
                            // The base method receives the original urls argument, null included,
                            // not the list built for logging.
                            base.OnFaviconUrlChange(chromiumWebBrowser, browser, urls);
                        }
                        catch (Exception ex)
                        {
                            String logMessageException = $"An Exception ocurred while executing default implementation!";
                            if (Logger.IsWarnEnabled) { Logger.Warn(logMessageException); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessageException, String.Join("\n\n", methodInformationStrings))); }
                            // Treat all exceptions as not able to handle
                        }

                        // 
                        // Internal Processing - End
                        // 

                        String logMessage2 = $"Finished execution of default implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage2); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage2, String.Join("\n\n", methodInformationStrings))); }
                    }
                    else
                    {
                        String logMessage1 = $"Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage1); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage1, String.Join("\n\n", methodInformationStrings))); }

                        // 
                        // Custom Processing - Begin
                        // 

                        try
                        {
                            // The custom branch ends with this log line. Nothing is raised to the
                            // window, so no event subscriber learns about icon changes from this
                            // handler.
                            String logMessage3 = $"Nothing to do.";
                            if (Logger.IsInfoEnabled) { Logger.Info(logMessage3); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage3, String.Join("\n\n", methodInformationStrings))); }
                        }
                        catch (Exception ex)
                        {
                            String logMessageException = $"An Exception ocurred while executing custom implementation!";
                            if (Logger.IsWarnEnabled) { Logger.Warn(logMessageException); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessageException, String.Join("\n\n", methodInformationStrings))); }
                        }

                        // 
                        // Custom Processing - End
                        // 

                        String logMessage2 = $"Finished execution of custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage2); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage2, String.Join("\n\n", methodInformationStrings))); }
                    }
                }
                catch (Exception ex)
                {
                    String message = $"An Exception occurred! Details: " + ex.ToString();
                    if (Logger.IsWarnEnabled) { Logger.Warn("An Exception occurred!", ex); }
                    // Besides the exception text, this Warn entry carries whatever URL details
                    // were captured before the failure.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, message, String.Join("\n\n", methodInformationStrings))); }
                    return;
                }
                finally
                {
                    if (permissionType > 0)
                    {
                        String infoPartMethods = "";

                        try
                        {
                            foreach (String entry in methodInformationStrings)
                            {
                                infoPartMethods = infoPartMethods + "\n\n" + entry;
                            }
                        }
                        catch
                        {
                            // never fail
                        }

                        if (permissionType == 1)
                        {
                            string logInfo = string.Format(permissionDescription, "allowed.");
                            if (!String.IsNullOrEmpty(permissionException)) { logInfo = logInfo + "\n\n" + permissionException; }
                            if (!String.IsNullOrEmpty(infoPartMethods)) { logInfo = logInfo + infoPartMethods; }
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 2)
                        {
                            string logWarn = string.Format(permissionDescription, "denied.");
                            if (!String.IsNullOrEmpty(permissionException)) { logWarn = logWarn + "\n\n" + permissionException; }
                            if (!String.IsNullOrEmpty(infoPartMethods)) { logWarn = logWarn + infoPartMethods; }
                            if (Logger.IsInfoEnabled) { Logger.Info(logWarn); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logWarn, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 3)
                        {
                            string logInfo = string.Format(permissionDescription, "denied, but experienced failure during execution of actions.") + infoPartMethods;
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 4)
                        {
                            string logInfo = string.Format(permissionDescription, "denied, but experienced failure during execution of actions.") + infoPartMethods;
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 5)
                        {
                            // Since residual risk is more important than nothingness, we allow it but 
                            // log it on highest alert level. This is not only a nice to have, but we really want
                            // to know, when there is a sitauation, where we are failing to protect our clients!
                            string logInfo = string.Format(permissionDescription, "breached. The identified sitituation should have been avoided by other protective blockings. ") + infoPartMethods;
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            // We need the highest possible log level, because this is unacceptable behaviour, but can happen in worst case scenarios and edge-cases! Never disable!!
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                    }

                    // BEGIN: Insight
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null)
                    {
                        logCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, "Exit"));
                        logCache.Flush();
                    }
                    // END: Insight

                    HelperMethods.ConfiguredThrowException($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "ThrowExceptionAtExit");
                    // As in the other overrides, ConfiguredDelay at exit is skipped when the
                    // ThrowExceptionAtExit call just above raises.
                    HelperMethods.ConfiguredDelay($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "SleepAtExit");
                }
            }
        }

        /// <summary>
        /// Called when page content enters or leaves fullscreen. Both branches only log or call the
        /// base method; no code in this override resizes the window or raises an event.
        /// </summary>
        protected override void OnFullscreenModeChange(IWebBrowser chromiumWebBrowser, IBrowser browser, Boolean fullscreen)
        {
            using (TeltaNia.Common.Logging.Tracer.GetTracer(Logger))
            {
                Dictionary<string, Tuple<string, Type, object>> methodInformation = new Dictionary<string, Tuple<string, Type, object>>();
                List<String> methodInformationStrings = new List<String>();

                AuditEntryCache logCache = null;

                // BEGIN: Insight
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache == null)
                {
                    logCache = new AuditEntryCache();
                    logCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, "Entrance"));
                    logCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, $"Code Insight\n\nMethod Name:\n{MethodBase.GetCurrentMethod().Name}\n\nMethod Signature:\n{$"void OnFullscreenModeChange(IWebBrowser chromiumWebBrowser, IBrowser browser, bool fullscreen)"}\n\nMethod Identifier:\n{$"BrowserWindow-CustomDisplayHandler-OnFullscreenModeChange"}\n\nMethod information:\n{$"Called when web content in the page has toggled fullscreen mode."}\n\n{$"The client is responsible for resizing the browser if desired."}\n\nReturn Value:\n{$"N/A"}"));
                }
                // END: Insight

                HelperMethods.ConfiguredDelay($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "SleepAtEntrance");
                // The hook identifier here is
                // BrowserWindow-CustomDisplayHandler-OnFullscreenModeChange.
                HelperMethods.ConfiguredThrowException($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "ThrowExceptionAtEntrance");

                // 0 = Nothing, 1 = Allow, 2 = Deny, 3 = Uncertain & could be a Deny, 4 = Uncertain & could be an Allow
                int permissionType = 0;
                // Each string should have the following format: "Action {0}"
                string permissionDescription = "Full Screen mode change {0}.";
                string permissionException = null;

                try
                {
                    HelperMethods.ConfiguredThrowException($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "ThrowExceptionInExecution");

                    // Add our method information if verbose logging is activated
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null))
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null))
                        {
                            methodInformation.Add("chromiumWebBrowser",   new Tuple<string, Type, object>(               null, typeof(IWebBrowser),            chromiumWebBrowser) );
                            methodInformation.Add("browser",              new Tuple<string, Type, object>(               null, typeof(IBrowser),            browser) );
                            // The flag is stored under FullScreen as the string 'True' or 'False'
                            // in a pair labelled ScreenInfo; the second dictionary stays empty.
                            methodInformation.Add("parameters",           new Tuple<string, Type, object>("ScreenInfo", typeof(Tuple<Dictionary<string, object>, Dictionary<string, object>>), new Tuple<Dictionary<string, object>, Dictionary<string, object>>(new Dictionary<string, object>() { { "FullScreen", fullscreen.ToString() } }, new Dictionary<string, object>() )) );
                        }                        
                    }

                    // Use our helper method to add our method information to our list
                    try
                    {
                        foreach (String key in methodInformation.Keys)
                        {
                            if (methodInformation[key] != null && methodInformation[key].Item2 != null && (Object)methodInformation[key].Item2 != null)
                            {
                                methodInformationStrings.Add(HelperMethods.GenerateLogStringGeneric($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", methodInformation[key], null, true));
                            }
                        }
                    }
                    catch
                    {
                        // never fail
                    }

                    // Log all our method information if verbose logging is activated
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (String entry in methodInformationStrings)
                        {
                            Logger.Verbose(entry);
                        }
                    }

                    // Log all our method information if audit logging is activated
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null)
                    {
                        foreach (String entry in methodInformationStrings)
                        {
                            // When all three entries render, three Debug entries are written: the
                            // browser object, the IBrowser and the ScreenInfo pair.
                            logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, entry));
                        }
                    }

                    // Override default behaviour only if desired
                    if (Config.ConfigOptionExistAndIsNotNull($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}-UseDefaultImplementation") && Config.WindowsClientConfigOptions[$"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // The default branch needs
                        // BrowserWindow-CustomDisplayHandler-OnFullscreenModeChange-UseDefaultImplementation
                        // set to True.
                        String logMessage = $"Configured to use default implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage, String.Join("\n\n", methodInformationStrings))); }

                        // 
                        // Internal Processing - Begin
                        // 

                        // Default behaviour
                        try
                        {
                            // Whatever the base method does with the flag is this class's only
                            // reaction to a fullscreen change.
                            base.OnFullscreenModeChange(chromiumWebBrowser, browser, fullscreen);
                        }
                        catch (Exception ex)
                        {
                            String logMessageException = $"An Exception ocurred while executing default implementation!";
                            if (Logger.IsWarnEnabled) { Logger.Warn(logMessageException); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessageException, String.Join("\n\n", methodInformationStrings))); }
                            // Treat all exceptions as not able to handle
                        }

                        // 
                        // Internal Processing - End
                        // 

                        String logMessage2 = $"Finished execution of default implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage2); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage2, String.Join("\n\n", methodInformationStrings))); }
                    }
                    else
                    {
                        String logMessage1 = $"Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage1); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage1, String.Join("\n\n", methodInformationStrings))); }

                        // 
                        // Custom Processing - Begin
                        // 

                        try
                        {
                            // The custom branch does nothing with fullscreen beyond this log line,
                            // so this handler leaves the window's size and layout unchanged.
                            String logMessage3 = $"Nothing to do.";
                            if (Logger.IsInfoEnabled) { Logger.Info(logMessage3); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage3, String.Join("\n\n", methodInformationStrings))); }
                        }
                        catch (Exception ex)
                        {
                            String logMessageException = $"An Exception ocurred while executing custom implementation!";
                            if (Logger.IsWarnEnabled) { Logger.Warn(logMessageException); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessageException, String.Join("\n\n", methodInformationStrings))); }
                        }

                        // 
                        // Custom Processing - End
                        // 

                        String logMessage2 = $"Finished execution of custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage2); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage2, String.Join("\n\n", methodInformationStrings))); }
                    }
                }
                catch (Exception ex)
                {
                    String message = $"An Exception occurred! Details: " + ex.ToString();
                    if (Logger.IsWarnEnabled) { Logger.Warn("An Exception occurred!", ex); }
                    // The audit Warn entry keeps the full exception text together with the
                    // captured ScreenInfo details, so the failing flag value can be read there.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, message, String.Join("\n\n", methodInformationStrings))); }
                    return;
                }
                finally
                {
                    if (permissionType > 0)
                    {
                        String infoPartMethods = "";

                        try
                        {
                            foreach (String entry in methodInformationStrings)
                            {
                                infoPartMethods = infoPartMethods + "\n\n" + entry;
                            }
                        }
                        catch
                        {
                            // never fail
                        }

                        if (permissionType == 1)
                        {
                            string logInfo = string.Format(permissionDescription, "allowed.");
                            if (!String.IsNullOrEmpty(permissionException)) { logInfo = logInfo + "\n\n" + permissionException; }
                            if (!String.IsNullOrEmpty(infoPartMethods)) { logInfo = logInfo + infoPartMethods; }
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 2)
                        {
                            string logWarn = string.Format(permissionDescription, "denied.");
                            if (!String.IsNullOrEmpty(permissionException)) { logWarn = logWarn + "\n\n" + permissionException; }
                            if (!String.IsNullOrEmpty(infoPartMethods)) { logWarn = logWarn + infoPartMethods; }
                            if (Logger.IsInfoEnabled) { Logger.Info(logWarn); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logWarn, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 3)
                        {
                            string logInfo = string.Format(permissionDescription, "denied, but experienced failure during execution of actions.") + infoPartMethods;
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 4)
                        {
                            string logInfo = string.Format(permissionDescription, "denied, but experienced failure during execution of actions.") + infoPartMethods;
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 5)
                        {
                            // Since residual risk is more important than nothingness, we allow it but 
                            // log it on highest alert level. This is not only a nice to have, but we really want
                            // to know, when there is a sitauation, where we are failing to protect our clients!
                            string logInfo = string.Format(permissionDescription, "breached. The identified sitituation should have been avoided by other protective blockings. ") + infoPartMethods;
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            // We need the highest possible log level, because this is unacceptable behaviour, but can happen in worst case scenarios and edge-cases! Never disable!!
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                    }

                    // BEGIN: Insight
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null)
                    {
                        logCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, "Exit"));
                        logCache.Flush();
                    }
                    // END: Insight

                    HelperMethods.ConfiguredThrowException($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "ThrowExceptionAtExit");
                    // The exit delay runs on every fullscreen toggle that reaches the finally
                    // block.
                    HelperMethods.ConfiguredDelay($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "SleepAtExit");
                }
            }
        }

        /// <summary>
        /// Called as overall page-load progress changes. By default the fractional progress is
        /// scaled to a whole percentage and sent to SetProgressBarCallback; with the default key
        /// True only the base method runs and this class does not update the progress bar.
        /// </summary>
        protected override void OnLoadingProgressChange(IWebBrowser chromiumWebBrowser, IBrowser browser, Double progress)
        {
            using (TeltaNia.Common.Logging.Tracer.GetTracer(Logger))
            {
                Dictionary<string, Tuple<string, Type, object>> methodInformation = new Dictionary<string, Tuple<string, Type, object>>();
                List<String> methodInformationStrings = new List<String>();

                AuditEntryCache logCache = null;

                // BEGIN: Insight
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache == null)
                {
                    logCache = new AuditEntryCache();
                    logCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, "Entrance"));
                    logCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, $"Code Insight\n\nMethod Name:\n{MethodBase.GetCurrentMethod().Name}\n\nMethod Signature:\n{$"void OnLoadingProgressChange(IWebBrowser chromiumWebBrowser, IBrowser browser, double progress)"}\n\nMethod Identifier:\n{$"BrowserWindow-CustomDisplayHandler-OnLoadingProgressChange"}\n\nMethod information:\n{$"Called when the overall page loading progress has changed"}\n\n{$"-"}\n\nReturn Value:\n{$"N/A"}"));
                }
                // END: Insight

                HelperMethods.ConfiguredDelay($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "SleepAtEntrance");
                // The hook identifier here is
                // BrowserWindow-CustomDisplayHandler-OnLoadingProgressChange. An entrance
                // exception means no progress event is raised for this update.
                HelperMethods.ConfiguredThrowException($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "ThrowExceptionAtEntrance");

                // 0 = Nothing, 1 = Allow, 2 = Deny, 3 = Uncertain & could be a Deny, 4 = Uncertain & could be an Allow
                int permissionType = 0;
                // Each string should have the following format: "Action {0}"
                string permissionDescription = "Progress change {0}.";
                string permissionException = null;

                try
                {
                    HelperMethods.ConfiguredThrowException($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "ThrowExceptionInExecution");

                    // Add our method information if verbose logging is activated
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null))
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null))
                        {
                            methodInformation.Add("chromiumWebBrowser",   new Tuple<string, Type, object>(               null, typeof(IWebBrowser),            chromiumWebBrowser) );
                            methodInformation.Add("browser",              new Tuple<string, Type, object>(               null, typeof(IBrowser),            browser)            );
                            // The logged value is progress times 100 without rounding, formatted
                            // with the current culture. Example: 0.125 is logged as 12.5, or 12,5
                            // under a comma-decimal culture, while the bar below receives 12.
                            methodInformation.Add("parameters",           new Tuple<string, Type, object>("LoadingProgressChange", typeof(Tuple<Dictionary<string, object>, Dictionary<string, object>>), new Tuple<Dictionary<string, object>, Dictionary<string, object>>(new Dictionary<string, object>() { { "Progress", (progress * 100).ToString() } }, new Dictionary<string, object>() )) );
                        }                        
                    }

                    // Log all our method information if verbose logging is activated
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (String entry in methodInformationStrings)
                        {
                            Logger.Verbose(entry);
                        }
                    }

                    // Log all our method information if audit logging is activated
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null)
                    {
                        // Unlike the other overrides, this audit loop renders each entry itself,
                        // with no local catch. A GenerateLogStringGeneric failure here goes to the
                        // outer catch, and the progress update below is skipped.
                        foreach (String key in methodInformation.Keys)
                        {
                            if (methodInformation[key] != null && methodInformation[key].Item2 != null && (Object)methodInformation[key].Item2 != null)
                            {
                                logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, HelperMethods.GenerateLogStringGeneric($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", methodInformation[key], null, true)));
                            }
                        }
                    }

                    // Override default behaviour only if desired
                    if (Config.ConfigOptionExistAndIsNotNull($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}-UseDefaultImplementation") && Config.WindowsClientConfigOptions[$"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // The default branch needs
                        // BrowserWindow-CustomDisplayHandler-OnLoadingProgressChange-UseDefaultImplementation
                        // equal to True.
                        String logMessage = $"Configured to use default implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage, String.Join("\n\n", methodInformationStrings))); }

                        // 
                        // Internal Processing - Begin
                        // 

                        // Default behaviour
                        try
                        {
                            // In this branch the progress value reaches only the base method, and
                            // no SetProgressBarCallback is raised.
                            base.OnLoadingProgressChange(chromiumWebBrowser, browser, progress);
                        }
                        catch (Exception ex)
                        {
                            String logMessageException = $"An Exception ocurred while executing default implementation!";
                            if (Logger.IsWarnEnabled) { Logger.Warn(logMessageException); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessageException, String.Join("\n\n", methodInformationStrings))); }
                            // Treat all exceptions as not able to handle
                        }

                        // 
                        // Internal Processing - End
                        // 

                        String logMessage2 = $"Finished execution of default implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage2); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage2, String.Join("\n\n", methodInformationStrings))); }
                    }
                    else
                    {
                        String logMessage1 = $"Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage1); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage1, String.Join("\n\n", methodInformationStrings))); }

                        // 
                        // Custom Processing - Begin
                        // 

                        try
                        {
                            // Update Progressbar
                            SetProgressBar((int)(100 * progress));

                            // The cast truncates toward zero: progress 0.125 gives 12, and a value
                            // just under 1, such as 0.995, gives 99. The int overload is the one
                            // called, so subscribers receive a boxed int.
                            String logMessage3 = $"Updated the progressbar.";
                            if (Logger.IsInfoEnabled) { Logger.Info(logMessage3); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage3, String.Join("\n\n", methodInformationStrings))); }

                        }
                        catch (Exception ex)
                        {
                            String logMessageException = $"An Exception ocurred while executing custom implementation!";
                            if (Logger.IsWarnEnabled) { Logger.Warn(logMessageException); }
                            // A failure while raising the progress event is logged here as Warn
                            // without the exception details, and the call continues normally.
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessageException, String.Join("\n\n", methodInformationStrings))); }
                        }

                        // 
                        // Custom Processing - End
                        // 

                        String logMessage2 = $"Finished execution of custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage2); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage2, String.Join("\n\n", methodInformationStrings))); }
                    }
                }
                catch (Exception ex)
                {
                    String message = $"An Exception occurred! Details: " + ex.ToString();
                    if (Logger.IsWarnEnabled) { Logger.Warn("An Exception occurred!", ex); }
                    // Progress updates can arrive often, and each failing one adds its own Warn
                    // entry here.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, message, String.Join("\n\n", methodInformationStrings))); }
                    return;
                }
                finally
                {
                    if (permissionType > 0)
                    {
                        String infoPartMethods = "";

                        try
                        {
                            foreach (String entry in methodInformationStrings)
                            {
                                infoPartMethods = infoPartMethods + "\n\n" + entry;
                            }
                        }
                        catch
                        {
                            // never fail
                        }

                        if (permissionType == 1)
                        {
                            string logInfo = string.Format(permissionDescription, "allowed.");
                            if (!String.IsNullOrEmpty(permissionException)) { logInfo = logInfo + "\n\n" + permissionException; }
                            if (!String.IsNullOrEmpty(infoPartMethods)) { logInfo = logInfo + infoPartMethods; }
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 2)
                        {
                            string logWarn = string.Format(permissionDescription, "denied.");
                            if (!String.IsNullOrEmpty(permissionException)) { logWarn = logWarn + "\n\n" + permissionException; }
                            if (!String.IsNullOrEmpty(infoPartMethods)) { logWarn = logWarn + infoPartMethods; }
                            if (Logger.IsInfoEnabled) { Logger.Info(logWarn); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logWarn, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 3)
                        {
                            string logInfo = string.Format(permissionDescription, "denied, but experienced failure during execution of actions.") + infoPartMethods;
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 4)
                        {
                            string logInfo = string.Format(permissionDescription, "denied, but experienced failure during execution of actions.") + infoPartMethods;
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 5)
                        {
                            // Since residual risk is more important than nothingness, we allow it but 
                            // log it on highest alert level. This is not only a nice to have, but we really want
                            // to know, when there is a sitauation, where we are failing to protect our clients!
                            string logInfo = string.Format(permissionDescription, "breached. The identified sitituation should have been avoided by other protective blockings. ") + infoPartMethods;
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            // We need the highest possible log level, because this is unacceptable behaviour, but can happen in worst case scenarios and edge-cases! Never disable!!
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                    }

                    // BEGIN: Insight
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null)
                    {
                        logCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, "Exit"));
                        logCache.Flush();
                    }
                    // END: Insight

                    HelperMethods.ConfiguredThrowException($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "ThrowExceptionAtExit");
                    // The exit delay is paid once per progress update that reaches finally, so a
                    // configured delay here adds up over a single page load.
                    HelperMethods.ConfiguredDelay($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "SleepAtExit");
                }
            }
        }

        /// <summary>
        /// Called before the browser shows a tooltip; text is passed by reference. Both branches
        /// answer true by default, which this method's Insight text describes as the application
        /// handling the tooltip display. This class draws no tooltip itself.
        /// </summary>
        protected override bool OnTooltipChanged(IWebBrowser chromiumWebBrowser, ref string text)
        {
            using (TeltaNia.Common.Logging.Tracer.GetTracer(Logger))
            {
                Dictionary<string, Tuple<string, Type, object>> methodInformation = new Dictionary<string, Tuple<string, Type, object>>();
                List<String> methodInformationStrings = new List<String>();

                AuditEntryCache logCache = null;

                // BEGIN: Insight
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache == null)
                {
                    logCache = new AuditEntryCache();
                    logCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, "Entrance"));
                    logCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, $"Code Insight\n\nMethod Name:\n{MethodBase.GetCurrentMethod().Name}\n\nMethod Signature:\n{$"bool OnTooltipChanged(IWebBrowser chromiumWebBrowser, ref string text)"}\n\nMethod Identifier:\n{$"BrowserWindow-CustomDisplayHandler-OnTooltipChanged"}\n\nMethod information:\n{$"Called when the browser is about to display a tooltip."}\n\n{$"You can optionally modify text and then return false to allow the browser to display the tooltip. When window rendering is disabled the application is responsible for drawing tooltips and the return value is ignored."}\n\nReturn Value:\n{$"To handle the display of the tooltip yourself return true otherwise return false to allow the browser to display the tooltip."}"));
                }
                // END: Insight

                HelperMethods.ConfiguredDelay($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "SleepAtEntrance");
                // The hook identifier here is BrowserWindow-CustomDisplayHandler-OnTooltipChanged.
                // An entrance exception means no bool is returned to CefSharp.
                HelperMethods.ConfiguredThrowException($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "ThrowExceptionAtEntrance");

                // 0 = Nothing, 1 = Allow, 2 = Deny, 3 = Uncertain & could be a Deny, 4 = Uncertain & could be an Allow
                int permissionType = 0;
                // Each string should have the following format: "Action {0}"
                string permissionDescription = "Tool Tip change {0}.";
                string permissionException = null;

                try
                {
                    HelperMethods.ConfiguredThrowException($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "ThrowExceptionInExecution");

                    // Add our method information if verbose logging is activated
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null))
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null))
                        {
                            methodInformation.Add("chromiumWebBrowser",   new Tuple<string, Type, object>(               null, typeof(IWebBrowser),            chromiumWebBrowser) );
                            // Null and empty text are both logged as the literal NULL, so they
                            // look the same in the log. Only a copy of the value is captured; the
                            // ref text itself is not changed here.
                            methodInformation.Add("parameters",           new Tuple<string, Type, object>("TooltipTextChanged", typeof(Tuple<Dictionary<string, object>, Dictionary<string, object>>), new Tuple<Dictionary<string, object>, Dictionary<string, object>>(new Dictionary<string, object>() { { "Text", (!String.IsNullOrEmpty(text) ? text : "NULL") } }, new Dictionary<string, object>() )) );
                        }                        
                    }

                    // Use our helper method to add our method information to our list
                    try
                    {
                        foreach (String key in methodInformation.Keys)
                        {
                            if (methodInformation[key] != null && methodInformation[key].Item2 != null && (Object)methodInformation[key].Item2 != null)
                            {
                                methodInformationStrings.Add(HelperMethods.GenerateLogStringGeneric($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", methodInformation[key], null, true));
                            }
                        }
                    }
                    catch
                    {
                        // never fail
                    }

                    // Log all our method information if verbose logging is activated
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (String entry in methodInformationStrings)
                        {
                            // The tooltip text appears in the verbose log only with DetailLogging
                            // True; hover-driven tooltips can produce many such lines.
                            Logger.Verbose(entry);
                        }
                    }

                    // Log all our method information if audit logging is activated
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null)
                    {
                        foreach (String entry in methodInformationStrings)
                        {
                            logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, entry));
                        }
                    }

                    // Parameters for underlying native method calls...
                    bool returnValue = true;

                    // Override default behaviour only if desired
                    if (Config.ConfigOptionExistAndIsNotNull($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}-UseDefaultImplementation") && Config.WindowsClientConfigOptions[$"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // returnValue was initialised to true just above, unlike the false start
                        // in the other bool overrides.
                        String logMessage = $"Configured to use default implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage, String.Join("\n\n", methodInformationStrings))); }

                        // 
                        // Internal Processing - Begin
                        // 

                        // Default behaviour
                        try
                        {
                            // Because text goes by ref, a change the base method makes to it
                            // reaches CefSharp too. The base result replaces the initial true.
                            returnValue = base.OnTooltipChanged(chromiumWebBrowser, ref text);
                        }
                        catch (Exception ex)
                        {
                            String logMessageException = $"An Exception ocurred while executing default implementation!";
                            if (Logger.IsWarnEnabled) { Logger.Warn(logMessageException); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessageException, String.Join("\n\n", methodInformationStrings))); }
                            // After a base-method exception the answer is set back to true.
                            returnValue = true;
                        }

                        // 
                        // Internal Processing - End
                        // 

                        String logMessage2 = $"Finished execution of default implementation. ReturnValue: {returnValue}";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage2); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage2, String.Join("\n\n", methodInformationStrings))); }
                    }
                    else
                    {
                        String logMessage1 = $"Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage1); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage1, String.Join("\n\n", methodInformationStrings))); }

                        // 
                        // Custom Processing - Begin
                        // 

                        try
                        {
                            // Mark as handled right here
                            returnValue = true;

                            // The custom branch sets true before logging and neither reads nor
                            // changes text.
                            String logMessage3 = $"Setting returnValue to 'true' to tell that we handled the command.";
                            if (Logger.IsInfoEnabled) { Logger.Info(logMessage3); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage3, String.Join("\n\n", methodInformationStrings))); }
                        }
                        catch (Exception ex)
                        {
                            String logMessageException = $"An Exception ocurred while executing custom implementation!";
                            if (Logger.IsWarnEnabled) { Logger.Warn(logMessageException); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessageException, String.Join("\n\n", methodInformationStrings))); }
                            returnValue = true;
                        }

                        // 
                        // Custom Processing - End
                        // 

                        String logMessage2 = $"Finished execution of custom implementation. ReturnValue: {returnValue}";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage2); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage2, String.Join("\n\n", methodInformationStrings))); }
                    }

                    if (returnValue)
                    {
                        if (Logger.IsDebugEnabled) { Logger.Debug("ReturnValue: " + returnValue); }
                        return returnValue;
                    }
                    else
                    {
                        if (Logger.IsDebugEnabled) { Logger.Debug("ReturnValue: " + returnValue); }
                        return returnValue;
                    }
                }
                catch (Exception ex)
                {
                    String message = $"An Exception occurred! Details: " + ex.ToString();
                    if (Logger.IsWarnEnabled) { Logger.Warn("An Exception occurred!", ex); }
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, message, String.Join("\n\n", methodInformationStrings))); }
                    // The outer catch returns false, unlike the true answered by both branches.
                    // Per the Insight text, false leaves the tooltip display to the browser.
                    return false;
                }
                finally
                {
                    if (permissionType > 0)
                    {
                        String infoPartMethods = "";

                        try
                        {
                            foreach (String entry in methodInformationStrings)
                            {
                                infoPartMethods = infoPartMethods + "\n\n" + entry;
                            }
                        }
                        catch
                        {
                            // never fail
                        }

                        if (permissionType == 1)
                        {
                            string logInfo = string.Format(permissionDescription, "allowed.");
                            if (!String.IsNullOrEmpty(permissionException)) { logInfo = logInfo + "\n\n" + permissionException; }
                            if (!String.IsNullOrEmpty(infoPartMethods)) { logInfo = logInfo + infoPartMethods; }
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 2)
                        {
                            string logWarn = string.Format(permissionDescription, "denied.");
                            if (!String.IsNullOrEmpty(permissionException)) { logWarn = logWarn + "\n\n" + permissionException; }
                            if (!String.IsNullOrEmpty(infoPartMethods)) { logWarn = logWarn + infoPartMethods; }
                            if (Logger.IsInfoEnabled) { Logger.Info(logWarn); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logWarn, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 3)
                        {
                            string logInfo = string.Format(permissionDescription, "denied, but experienced failure during execution of actions.") + infoPartMethods;
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 4)
                        {
                            string logInfo = string.Format(permissionDescription, "denied, but experienced failure during execution of actions.") + infoPartMethods;
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 5)
                        {
                            // Since residual risk is more important than nothingness, we allow it but 
                            // log it on highest alert level. This is not only a nice to have, but we really want
                            // to know, when there is a sitauation, where we are failing to protect our clients!
                            string logInfo = string.Format(permissionDescription, "breached. The identified sitituation should have been avoided by other protective blockings. ") + infoPartMethods;
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            // We need the highest possible log level, because this is unacceptable behaviour, but can happen in worst case scenarios and edge-cases! Never disable!!
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                    }

                    // BEGIN: Insight
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null)
                    {
                        logCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, "Exit"));
                        logCache.Flush();
                    }
                    // END: Insight

                    HelperMethods.ConfiguredThrowException($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "ThrowExceptionAtExit");
                    // The exit delay runs for every tooltip callback that reaches finally, after
                    // the answer has been chosen.
                    HelperMethods.ConfiguredDelay($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "SleepAtExit");
                }
            }
        }

        /// <summary>
        /// Called when the browser receives a status message. By default the value is prefixed with
        /// 'STATUS MESSAGE: ' and sent through the same status strip event that OnAddressChanged
        /// uses.
        /// </summary>
        protected override void OnStatusMessage(IWebBrowser chromiumWebBrowser, StatusMessageEventArgs statusMessageArgs)
        {
            using (TeltaNia.Common.Logging.Tracer.GetTracer(Logger))
            {
                Dictionary<string, Tuple<string, Type, object>> methodInformation = new Dictionary<string, Tuple<string, Type, object>>();
                List<String> methodInformationStrings = new List<String>();

                AuditEntryCache logCache = null;

                // BEGIN: Insight
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache == null)
                {
                    logCache = new AuditEntryCache();
                    logCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, "Entrance"));
                    logCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, $"Code Insight\n\nMethod Name:\n{MethodBase.GetCurrentMethod().Name}\n\nMethod Signature:\n{$"void OnStatusMessage(IWebBrowser chromiumWebBrowser, StatusMessageEventArgs statusMessageArgs)"}\n\nMethod Identifier:\n{$"BrowserWindow-CustomDisplayHandler-OnStatusMessage"}\n\nMethod information:\n{$"Called when the browser receives a status message."}\n\n{$"-"}\n\nReturn Value:\n{$"N/A"}"));
                }
                // END: Insight

                HelperMethods.ConfiguredDelay($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "SleepAtEntrance");
                // The hook identifier here is BrowserWindow-CustomDisplayHandler-OnStatusMessage.
                HelperMethods.ConfiguredThrowException($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "ThrowExceptionAtEntrance");

                // 0 = Nothing, 1 = Allow, 2 = Deny, 3 = Uncertain & could be a Deny, 4 = Uncertain & could be an Allow
                int permissionType = 0;
                // Each string should have the following format: "Action {0}"
                string permissionDescription = "Status change {0}.";
                string permissionException = null;

                try
                {
                    HelperMethods.ConfiguredThrowException($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "ThrowExceptionInExecution");

                    // Add our method information if verbose logging is activated
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null))
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null))
                        {
                            methodInformation.Add("chromiumWebBrowser",   new Tuple<string, Type, object>(               null, typeof(IWebBrowser),            chromiumWebBrowser) );
                            // The whole StatusMessageEventArgs object is captured with a null
                            // label, as for the address and title events.
                            methodInformation.Add("statusMessageArgs",    new Tuple<string, Type, object>(               null, typeof(StatusMessageEventArgs), statusMessageArgs) );
                        }                        
                    }

                    // Use our helper method to add our method information to our list
                    try
                    {
                        foreach (String key in methodInformation.Keys)
                        {
                            if (methodInformation[key] != null && methodInformation[key].Item2 != null && (Object)methodInformation[key].Item2 != null)
                            {
                                methodInformationStrings.Add(HelperMethods.GenerateLogStringGeneric($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", methodInformation[key], null, true));
                            }
                        }
                    }
                    catch
                    {
                        // never fail
                    }

                    // Log all our method information if verbose logging is activated
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (String entry in methodInformationStrings)
                        {
                            Logger.Verbose(entry);
                        }
                    }

                    // Log all our method information if audit logging is activated
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null)
                    {
                        foreach (String entry in methodInformationStrings)
                        {
                            logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, entry));
                        }
                    }

                    // Override default behaviour only if desired
                    if (Config.ConfigOptionExistAndIsNotNull($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}-UseDefaultImplementation") && Config.WindowsClientConfigOptions[$"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // The default branch needs
                        // BrowserWindow-CustomDisplayHandler-OnStatusMessage-UseDefaultImplementation
                        // equal to True.
                        String logMessage = $"Configured to use default implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage, String.Join("\n\n", methodInformationStrings))); }

                        // 
                        // Internal Processing - Begin
                        // 

                        // Default behaviour
                        try
                        {
                            // In this branch only the base method receives the status message; the
                            // status strip event is not raised.
                            base.OnStatusMessage(chromiumWebBrowser, statusMessageArgs);
                        }
                        catch (Exception ex)
                        {
                            String logMessageException = $"An Exception ocurred while executing default implementation!";
                            if (Logger.IsWarnEnabled) { Logger.Warn(logMessageException); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessageException, String.Join("\n\n", methodInformationStrings))); }
                            // Treat all exceptions as not able to handle
                        }

                        // 
                        // Internal Processing - End
                        // 

                        String logMessage2 = $"Finished execution of default implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage2); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage2, String.Join("\n\n", methodInformationStrings))); }
                    }
                    else
                    {
                        String logMessage1 = $"Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage1); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage1, String.Join("\n\n", methodInformationStrings))); }

                        // 
                        // Custom Processing - Begin
                        // 

                        try
                        {
                            // Forward the status message to the status bar
                            string statusMessage = string.Format("STATUS MESSAGE: {0}", statusMessageArgs.Value);
                            // Example: a status value V becomes 'STATUS MESSAGE: V', and a null
                            // value gives 'STATUS MESSAGE: ' because string.Format renders null as
                            // empty. Since OnAddressChanged raises the same event, the subscriber
                            // receives both kinds of text, each with timeToWait 0.
                            SetStatusStripStatusText(statusMessage);

                            String logMessage3 = $"Forwarded the message to our own status message bar component.";
                            // The status text is written at Verbose level only inside the Info
                            // check, so Info must be on for it to be logged.
                            if (Logger.IsInfoEnabled) { Logger.Info(logMessage3); Logger.Verbose(statusMessage); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage3, String.Join("\n\n", methodInformationStrings))); logCache.LogAuditEntry(new DAuditEntry("Verbose", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, statusMessage)); }
                        }
                        catch (Exception ex)
                        {
                            String logMessageException = $"An Exception ocurred while executing custom implementation!";
                            if (Logger.IsWarnEnabled) { Logger.Warn(logMessageException); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessageException, String.Join("\n\n", methodInformationStrings))); }
                        }

                        // 
                        // Custom Processing - End
                        // 

                        String logMessage2 = $"Finished execution of custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage2); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage2, String.Join("\n\n", methodInformationStrings))); }
                    }
                }
                catch (Exception ex)
                {
                    String message = $"An Exception occurred! Details: " + ex.ToString();
                    if (Logger.IsWarnEnabled) { Logger.Warn("An Exception occurred!", ex); }
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, message, String.Join("\n\n", methodInformationStrings))); }
                    // This return ends the void callback; the finally block still flushes the
                    // audit cache and runs the exit hooks first.
                    return;
                }
                finally
                {
                    if (permissionType > 0)
                    {
                        String infoPartMethods = "";

                        try
                        {
                            foreach (String entry in methodInformationStrings)
                            {
                                infoPartMethods = infoPartMethods + "\n\n" + entry;
                            }
                        }
                        catch
                        {
                            // never fail
                        }

                        if (permissionType == 1)
                        {
                            string logInfo = string.Format(permissionDescription, "allowed.");
                            if (!String.IsNullOrEmpty(permissionException)) { logInfo = logInfo + "\n\n" + permissionException; }
                            if (!String.IsNullOrEmpty(infoPartMethods)) { logInfo = logInfo + infoPartMethods; }
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 2)
                        {
                            string logWarn = string.Format(permissionDescription, "denied.");
                            if (!String.IsNullOrEmpty(permissionException)) { logWarn = logWarn + "\n\n" + permissionException; }
                            if (!String.IsNullOrEmpty(infoPartMethods)) { logWarn = logWarn + infoPartMethods; }
                            if (Logger.IsInfoEnabled) { Logger.Info(logWarn); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logWarn, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 3)
                        {
                            string logInfo = string.Format(permissionDescription, "denied, but experienced failure during execution of actions.") + infoPartMethods;
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 4)
                        {
                            string logInfo = string.Format(permissionDescription, "denied, but experienced failure during execution of actions.") + infoPartMethods;
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 5)
                        {
                            // Since residual risk is more important than nothingness, we allow it but 
                            // log it on highest alert level. This is not only a nice to have, but we really want
                            // to know, when there is a sitauation, where we are failing to protect our clients!
                            string logInfo = string.Format(permissionDescription, "breached. The identified sitituation should have been avoided by other protective blockings. ") + infoPartMethods;
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            // We need the highest possible log level, because this is unacceptable behaviour, but can happen in worst case scenarios and edge-cases! Never disable!!
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                    }

                    // BEGIN: Insight
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null)
                    {
                        logCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, "Exit"));
                        logCache.Flush();
                    }
                    // END: Insight

                    HelperMethods.ConfiguredThrowException($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "ThrowExceptionAtExit");
                    // The exit hooks for status messages use the same identifier as the entrance
                    // hooks.
                    HelperMethods.ConfiguredDelay($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "SleepAtExit");
                }
            }
        }

        /// <summary>
        /// Called for each browser console message. By default the message becomes one log line and
        /// true is returned, which this method's Insight text describes as stopping output to the
        /// console. With the default key True, the base method's answer is used instead.
        /// </summary>
        protected override bool OnConsoleMessage(IWebBrowser chromiumWebBrowser, ConsoleMessageEventArgs consoleMessageArgs)
        {
            using (TeltaNia.Common.Logging.Tracer.GetTracer(Logger))
            {
                Dictionary<string, Tuple<string, Type, object>> methodInformation = new Dictionary<string, Tuple<string, Type, object>>();
                List<String> methodInformationStrings = new List<String>();

                AuditEntryCache logCache = null;

                // BEGIN: Insight
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache == null)
                {
                    logCache = new AuditEntryCache();
                    logCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, "Entrance"));
                    logCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, $"Code Insight\n\nMethod Name:\n{MethodBase.GetCurrentMethod().Name}\n\nMethod Signature:\n{$"bool OnConsoleMessage(IWebBrowser chromiumWebBrowser, ConsoleMessageEventArgs consoleMessageArgs)"}\n\nMethod Identifier:\n{$"BrowserWindow-CustomDisplayHandler-OnConsoleMessage"}\n\nMethod information:\n{$"Called to display a console message."}\n\n{$"-"}\n\nReturn Value:\n{$"Return true to stop the message from being output to the console."}"));
                }
                // END: Insight

                HelperMethods.ConfiguredDelay($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "SleepAtEntrance");
                // The hook identifier here is BrowserWindow-CustomDisplayHandler-OnConsoleMessage.
                // An entrance exception reaches CefSharp before any answer is chosen.
                HelperMethods.ConfiguredThrowException($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "ThrowExceptionAtEntrance");

                // 0 = Nothing, 1 = Allow, 2 = Deny, 3 = Uncertain & could be a Deny, 4 = Uncertain & could be an Allow
                int permissionType = 0;
                // Each string should have the following format: "Action {0}"
                string permissionDescription = "Console Message {0}.";
                string permissionException = null;

                try
                {
                    HelperMethods.ConfiguredThrowException($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "ThrowExceptionInExecution");

                    // Add our method information if verbose logging is activated
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null))
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null))
                        {
                            methodInformation.Add("chromiumWebBrowser",   new Tuple<string, Type, object>(               null, typeof(IWebBrowser),            chromiumWebBrowser) );
                            // Level, Source, Line and Message are captured here inside the args
                            // object, and are copied again into the console line built in the
                            // custom branch.
                            methodInformation.Add("consoleMessageArgs",   new Tuple<string, Type, object>(               null, typeof(ConsoleMessageEventArgs), consoleMessageArgs) );
                        }                        
                    }

                    // Use our helper method to add our method information to our list
                    try
                    {
                        foreach (String key in methodInformation.Keys)
                        {
                            if (methodInformation[key] != null && methodInformation[key].Item2 != null && (Object)methodInformation[key].Item2 != null)
                            {
                                methodInformationStrings.Add(HelperMethods.GenerateLogStringGeneric($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", methodInformation[key], null, true));
                            }
                        }
                    }
                    catch
                    {
                        // never fail
                    }

                    // Log all our method information if verbose logging is activated
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (String entry in methodInformationStrings)
                        {
                            Logger.Verbose(entry);
                        }
                    }

                    // Log all our method information if audit logging is activated
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null)
                    {
                        foreach (String entry in methodInformationStrings)
                        {
                            logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, entry));
                        }
                    }

                    // Parameters for underlying native method calls...
                    bool returnValue = false;

                    // Override default behaviour only if desired
                    if (Config.ConfigOptionExistAndIsNotNull($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}-UseDefaultImplementation") && Config.WindowsClientConfigOptions[$"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // The default branch needs
                        // BrowserWindow-CustomDisplayHandler-OnConsoleMessage-UseDefaultImplementation
                        // equal to True; its answer starts at false.
                        String logMessage = $"Configured to use default implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage, String.Join("\n\n", methodInformationStrings))); }

                        // 
                        // Internal Processing - Begin
                        // 

                        // Default behaviour
                        try
                        {
                            // The base answer is returned unchanged. After an exception the catch
                            // sets false, so the message is not held back from the console.
                            returnValue = base.OnConsoleMessage(chromiumWebBrowser, consoleMessageArgs);
                        }
                        catch (Exception ex)
                        {
                            String logMessageException = $"An Exception ocurred while executing default implementation!";
                            if (Logger.IsWarnEnabled) { Logger.Warn(logMessageException); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessageException, String.Join("\n\n", methodInformationStrings))); }
                            returnValue = false;
                        }

                        // 
                        // Internal Processing - End
                        // 

                        String logMessage2 = $"Finished execution of default implementation. ReturnValue: {returnValue}";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage2); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage2, String.Join("\n\n", methodInformationStrings))); }
                    }
                    else
                    {
                        String logMessage1 = $"Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage1); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage1, String.Join("\n\n", methodInformationStrings))); }

                        // 
                        // Custom Processing - Begin
                        // 

                        try
                        {
                            string logMessage = $"BROWSER CONSOLE: [Level: {consoleMessageArgs.Level}], [Source: {consoleMessageArgs.Source}], [Line: {consoleMessageArgs.Line}], [Message: {consoleMessageArgs.Message}]";
                            // true is set before the logging, so a failure while logging still
                            // answers true, and the catch below sets true again.
                            returnValue = true;

                            String logMessage3 = $"Logged the message and are now setting returnValue to 'true' to inform that we handled the display.";
                            // The console line is logged at Verbose level inside the Info check,
                            // and as a Verbose entry in the audit cache. With both off the line is
                            // recorded nowhere, while the answer true still asks CefSharp not to
                            // print it.
                            if (Logger.IsInfoEnabled) { Logger.Info(logMessage3); Logger.Verbose(logMessage); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage3, String.Join("\n\n", methodInformationStrings))); logCache.LogAuditEntry(new DAuditEntry("Verbose", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage)); }
                        }
                        catch (Exception ex)
                        {
                            String logMessageException = $"An Exception ocurred while executing custom implementation!";
                            if (Logger.IsWarnEnabled) { Logger.Warn(logMessageException); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessageException, String.Join("\n\n", methodInformationStrings))); }
                            returnValue = true;
                        }

                        // 
                        // Custom Processing - End
                        // 

                        String logMessage2 = $"Finished execution of custom implementation. ReturnValue: {returnValue}";
                        if (Logger.IsDebugEnabled) { Logger.Debug(logMessage2); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logMessage2, String.Join("\n\n", methodInformationStrings))); }
                    }

                    if (returnValue)
                    {
                        if (Logger.IsDebugEnabled) { Logger.Debug("ReturnValue: " + returnValue); }
                        return returnValue;
                    }
                    else
                    {
                        if (Logger.IsDebugEnabled) { Logger.Debug("ReturnValue: " + returnValue); }
                        return returnValue;
                    }
                }
                catch (Exception ex)
                {
                    String message = $"An Exception occurred! Details: " + ex.ToString();
                    if (Logger.IsWarnEnabled) { Logger.Warn("An Exception occurred!", ex); }
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, message, String.Join("\n\n", methodInformationStrings))); }
                    // Unlike the other bool overrides, the outer catch here answers true, so an
                    // error in this handler also asks CefSharp to keep the message off the
                    // console.
                    return true;
                }
                finally
                {
                    if (permissionType > 0)
                    {
                        String infoPartMethods = "";

                        try
                        {
                            foreach (String entry in methodInformationStrings)
                            {
                                infoPartMethods = infoPartMethods + "\n\n" + entry;
                            }
                        }
                        catch
                        {
                            // never fail
                        }

                        if (permissionType == 1)
                        {
                            string logInfo = string.Format(permissionDescription, "allowed.");
                            if (!String.IsNullOrEmpty(permissionException)) { logInfo = logInfo + "\n\n" + permissionException; }
                            if (!String.IsNullOrEmpty(infoPartMethods)) { logInfo = logInfo + infoPartMethods; }
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 2)
                        {
                            string logWarn = string.Format(permissionDescription, "denied.");
                            if (!String.IsNullOrEmpty(permissionException)) { logWarn = logWarn + "\n\n" + permissionException; }
                            if (!String.IsNullOrEmpty(infoPartMethods)) { logWarn = logWarn + infoPartMethods; }
                            if (Logger.IsInfoEnabled) { Logger.Info(logWarn); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logWarn, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 3)
                        {
                            string logInfo = string.Format(permissionDescription, "denied, but experienced failure during execution of actions.") + infoPartMethods;
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 4)
                        {
                            string logInfo = string.Format(permissionDescription, "denied, but experienced failure during execution of actions.") + infoPartMethods;
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                        else if (permissionType == 5)
                        {
                            // Since residual risk is more important than nothingness, we allow it but 
                            // log it on highest alert level. This is not only a nice to have, but we really want
                            // to know, when there is a sitauation, where we are failing to protect our clients!
                            string logInfo = string.Format(permissionDescription, "breached. The identified sitituation should have been avoided by other protective blockings. ") + infoPartMethods;
                            if (Logger.IsInfoEnabled) { Logger.Info(logInfo); }
                            // We need the highest possible log level, because this is unacceptable behaviour, but can happen in worst case scenarios and edge-cases! Never disable!!
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null) { logCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, logInfo, String.Join("\n\n", methodInformationStrings))); }
                        }
                    }

                    // BEGIN: Insight
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logCache != null)
                    {
                        logCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, $"{MethodBase.GetCurrentMethod().Name}", HandlerName, "Exit"));
                        logCache.Flush();
                    }
                    // END: Insight

                    HelperMethods.ConfiguredThrowException($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "ThrowExceptionAtExit");
                    // As in every override, the exit ConfiguredDelay runs last, and the callback
                    // returns only after it.
                    HelperMethods.ConfiguredDelay($"BrowserWindow-{MethodBase.GetCurrentMethod().DeclaringType.Name}-{MethodBase.GetCurrentMethod().Name}", "SleepAtExit");
                }
            }
        }
    }
}

/*
 * Derives from CefSharp's ResourceRequestHandlerFactory and overrides handler registration and
 * removal. For each of the two calls, a configuration toggle picks either the base implementation
 * or an in-class one. Both overrides share one shape: open a tracer, optionally start a per-call
 * AuditEntryCache, run configured delay and exception hooks, choose the branch, and log every step
 * to the logger and the cache. Their finally blocks write decision and Exit entries, flush, and
 * run the exit hooks. Audit entries are buffered only when both LogToAuditSystemEnabled and
 * LogToAuditSystemActivated are set on entry. The private helper methods pass their arguments as
 * an object[] to whatever handler a host has attached to the matching event.
 */
using CefSharp;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers
{
    /// <summary>
    /// Besides the inherited Handlers map and the shared HelperMethods instance, every call keeps
    /// its audit cache, log list and decision locals on the stack. Concurrent calls to the
    /// overrides therefore never write into the same audit buffer.
    /// </summary>
    internal class CustomResourceRequestHandlerFactory : ResourceRequestHandlerFactory
    {
        /// <summary>
        /// Static and shared by all instances. Each write below is first checked against the
        /// matching Is...Enabled flag. The audit cache path is gated separately by the two Config
        /// flags, so logger output and audit output can be switched on or off independently.
        /// </summary>
        private static readonly IALog Logger =
            ALogManager.GetLogger(typeof(CustomResourceRequestHandlerFactory));

        /// <summary>
        /// Resolves to "CustomResourceRequestHandlerFactory". It is the Source and Module of every
        /// audit entry and the middle part of the configuration keys, as in
        /// "BrowserWindow-CustomResourceRequestHandlerFactory-RegisterHandler-UseDefaultImplementation".
        /// Renaming the class changes every one of those keys.
        /// </summary>
        private string HandlerName = typeof(CustomResourceRequestHandlerFactory).Name;

        /// <summary>
        /// Supplies ConfiguredDelay and ConfiguredThrowException. Both take a method identifier
        /// such as "BrowserWindow-CustomResourceRequestHandlerFactory-RegisterHandler" and a point
        /// name such as "SleepAtEntrance" or "ThrowExceptionAtExit".
        /// </summary>
        private HelperMethods HelperMethods = new HelperMethods();

        /// <summary>
        /// The set title text callback
        /// </summary>
        public event EventHandler<object> SetTitleTextCallback;

        /// <summary>
        /// The payload is an object[] of { text, timeToWait }, so a subscriber reads the string at
        /// index 0 and the int at index 1.
        /// </summary>
        public event EventHandler<object> SetStatusStripStatusTextCallback;

        /// <summary>
        /// The payload's single element is either a bool or an int, depending on which
        /// SetProgressBar overload raised it, so a subscriber must test the element's type before
        /// using it.
        /// </summary>
        public event EventHandler<object> SetProgressBarCallback;

        /// <summary>
        /// The display message box callback
        /// </summary>
        public event EventHandler<object> DisplayMessageBoxCallback;

        /// <summary>
        /// The log to audit system callback
        /// </summary>
        public event EventHandler<object> LogToAuditSystemCallback;

        /// <summary>
        /// The close browser callback
        /// </summary>
        public event EventHandler<object> CloseBrowserCallback;

        /// <summary>
        /// Set a title text.
        /// </summary>
        private void SetTitleText(
            string text = null)
        {
            // The event is raised only when a handler is attached. The argument travels boxed in
            // an object[] passed as the event's object parameter, and receivers cast it back by
            // position.
            if (SetTitleTextCallback != null)
            {
                SetTitleTextCallback(
                    this,
                    new object[] { text });
            }

            return;
        }

        /// <summary>
        /// Passes both values as given, including the defaults. Called with no arguments, the
        /// subscriber receives { null, 0 }.
        /// </summary>
        private void SetStatusStripStatusText(
            string text = null,
            int timeToWait = 0)
        {
            if (SetStatusStripStatusTextCallback != null)
            {
                SetStatusStripStatusTextCallback(
                    this,
                    new object[] { text, timeToWait });
            }

            return;
        }

        /// <summary>
        /// With no argument this overload sends true. A call such as SetProgressBar(50) binds to
        /// the int overload below because the literal matches int exactly.
        /// </summary>
        private void SetProgressBar(
            bool progress = true)
        {
            if (SetProgressBarCallback != null)
            {
                SetProgressBarCallback(
                    this,
                    new object[] { progress });
            }

            return;
        }

        /// <summary>
        /// Raises the same event as the bool overload, so one subscriber handles both shapes of
        /// payload.
        /// </summary>
        private void SetProgressBar(
            int progress)
        {
            if (SetProgressBarCallback != null)
            {
                SetProgressBarCallback(
                    this,
                    new object[] { progress });
            }

            return;
        }

        /// <summary>
        /// Displays a message box.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="buttons">The buttons.</param>
        /// <param name="icon">The icon.</param>
        private void DisplayMessageBox(
            string message,
            string caption,
            MessageBoxButtons buttons = MessageBoxButtons.OK,
            MessageBoxIcon icon = MessageBoxIcon.Exclamation)
        {
            // A message box is requested only when a subscriber exists and both message and
            // caption are non-empty. An empty caption drops the request without any log entry.
            // Buttons and icon default to OK and Exclamation.
            if (DisplayMessageBoxCallback != null &&
                !string.IsNullOrEmpty(message) &&
                !string.IsNullOrEmpty(caption))
            {
                DisplayMessageBoxCallback(
                    this,
                    new object[] { message, caption, buttons, icon });
            }

            return;
        }

        /// <summary>
        /// Log line to audit system if global activated.
        /// </summary>
        /// <param name="level">The level.</param>
        /// <param name="status">The status.</param>
        /// <param name="subSource">The sub source.</param>
        /// <param name="module">The module.</param>
        /// <param name="text">The text.</param>
        private void LogToAuditSystem(
            string level,
            string status,
            string subSource,
            string module,
            string text)
        {
            // The empty catch absorbs any exception from building the entry or from the
            // subscriber, so an audit failure never reaches the caller of this helper.
            try
            {
                // All five conditions must hold. For example, level "Info" with empty text sends
                // nothing. Status, subSource and module are not checked and may be passed through
                // as null.
                if (LogToAuditSystemCallback != null &&
                    Config.LogToAuditSystemEnabled &&
                    Config.LogToAuditSystemActivated &&
                    !string.IsNullOrEmpty(level) &&
                    !string.IsNullOrEmpty(text))
                {
                    // The entry uses HandlerName as its source and null as its multi-line text,
                    // and goes to the subscriber as the only element of an object[].
                    LogToAuditSystemCallback(
                        this,
                        new object[]
                        {
                            new DAuditEntry(
                                level,
                                status,
                                HandlerName,
                                subSource,
                                module,
                                text,
                                null)
                        });
                }
            }
            catch
            {
            }

            return;
        }

        /// <summary>
        /// Closes the browser.
        /// </summary>
        private void CloseBrowser()
        {
            // The subscriber receives a zero-length array rather than null as the event argument.
            if (CloseBrowserCallback != null)
            {
                CloseBrowserCallback(
                    this,
                    new object[] { });
            }

            return;
        }

        /// <summary>
        /// RegisterHandlers the specified Url.
        /// </summary>
        /// <param name="url">The Url.</param>
        /// <param name="data">The data.</param>
        /// <param name="mimeType">Type of the MIME.</param>
        /// <param name="oneTimeUse">if set to <c>true</c> [one time use].</param>
        /// <returns>Returns true if the Url was successfully parsed into a Uri otherwise false.</returns>
        public override bool RegisterHandler(string url, byte[] data, string mimeType = ResourceHandler.DefaultMimeType, bool oneTimeUse = false)
        {
            // The using block disposes the tracer on every way out of the method: both returns in
            // the try, the catch return, and an exception thrown from the entrance hooks or from
            // finally.
            using (var tracer = Tracer.GetTracer(Logger))
            {
                Dictionary<string, Tuple<string, Type, object>> innerMethodParameters =
                    new Dictionary<string, Tuple<string, Type, object>>();
                // Joined with "\n\n" into the multi-line text of each audit entry below, and
                // appended to the decision text in finally.
                List<string> aggreagatedLogsForAuditEntry = new List<string>();
                // Created per call and left null when audit logging is off on entry. Every later
                // audit write also checks for null, so switching the Config flags mid-call never
                // creates a cache halfway through.
                AuditEntryCache auditEntryCache = null;

                // Writes Entrance and then Insight before anything else, so these two lead the
                // entries buffered for this call.
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache == null)
                {
                    auditEntryCache = new AuditEntryCache();
                    auditEntryCache.LogAuditEntry(new DAuditEntry(
                        "Flow",
                        "-",
                        HandlerName,
                        "RegisterHandler",
                        HandlerName,
                        "Entrance",
                        null));

                    // The Insight text is a fixed description built from literal interpolations.
                    // If the method's signature or return meaning changes, it has to be edited by
                    // hand to match.
                    auditEntryCache.LogAuditEntry(new DAuditEntry(
                        "Insight",
                        "-",
                        HandlerName,
                        "RegisterHandler",
                        HandlerName,
                        $"Code Insight\n\nMethod Name:\n{ "RegisterHandler" }\n\nMethod Signature:\n{ "bool RegisterHandler(string url, byte[] data, string mimeType = ResourceHandler.DefaultMimeType, bool oneTimeUse = false)"}\n\nMethod Identifier:\n{ "BrowserWindow-CustomResourceRequestHandlerFactory-RegisterHandler" }\n\nMethod information:\n{ "Register a handler for the specified Url."}\n\n{ "-"}\n\nReturn Value:\n{ "Returns true if the Url was successfully parsed into a Uri otherwise false."}",
                        null));
                }

                // These entrance hooks run before the try. If ConfiguredThrowException throws on
                // the next line, the catch and finally below are skipped. In that case no Exit
                // entry is written, the Entrance and Insight entries stay unflushed, and the
                // exception goes to the caller.
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomResourceRequestHandlerFactory-RegisterHandler", "SleepAtEntrance");

                // Runs after the entrance delay, so a configured sleep is served in full before an
                // entrance exception is thrown.
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceRequestHandlerFactory-RegisterHandler", "ThrowExceptionAtEntrance");

                // Chooses the decision entry written in finally. At 0 none is written. 1 writes
                // Allow, 2 Deny, 3 and 4 Uncertain, and 5 Breach. Any other positive value also
                // writes none.
                int decisionValue = 0;
                // The {0} placeholder takes the outcome phrase, for example "Register Handler
                // allowed.".
                string decisionString = "Register Handler {0}.";
                // Added after a blank line only in the Allow and Deny entries.
                string decisionPostFix = null;

                try
                {
                    // Unlike the entrance hook, this one is inside the try. An exception thrown
                    // here is logged as Warn by the outer catch, the method returns false, and
                    // finally still writes the Exit entry and flushes.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceRequestHandlerFactory-RegisterHandler", "ThrowExceptionInExecution");

                    // Starts as false, so any path that doesn't assign it reports failure.
                    bool returnValue = default(bool);

                    string toggle = "UseDefaultImplementation";
                    string domain = "BrowserWindow";
                    // Builds the key
                    // "BrowserWindow-CustomResourceRequestHandlerFactory-RegisterHandler-UseDefaultImplementation"
                    // from the domain, the class name, the method name and the toggle.
                    bool configIsNotNull = Config.ConfigOptionExistAndIsNotNull($"{domain}-{HandlerName}-RegisterHandler-{toggle}");
                    // The option is read only when the check passes. Otherwise the value is null,
                    // and the && in the following if stops Equals from being called on it.
                    string configWindowsClient = configIsNotNull
                        ? Config.WindowsClientConfigOptions[$"{domain}-{HandlerName}-RegisterHandler-{toggle}"]
                        : null;

                    // Compares ordinally, ignoring case. "True", "TRUE" or "true" select the base
                    // implementation, while "1", "yes" or a missing option select the custom
                    // branch.
                    if (configIsNotNull &&
                        configWindowsClient.Equals(
                            "True",
                            StringComparison.OrdinalIgnoreCase))
                    {
                        string message2 = "Configured to use default implementation.";

                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(message2);
                        }

                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry(
                                "Debug",
                                "-",
                                HandlerName,
                                "RegisterHandler",
                                HandlerName,
                                message2,
                                string.Join("\n\n", aggreagatedLogsForAuditEntry)));
                        }

                        // Catches exceptions from the base implementation here, so they never
                        // reach the outer catch. The result becomes false and the "Finished"
                        // entries below are still written.
                        try
                        {
                            returnValue = base
                                .RegisterHandler(url, data, mimeType, oneTimeUse);
                        }
                        catch (Exception ex2)
                        {
                            string message3 = string.Format(
                                "An Exception ocurred while executing default implementation!",
                                ex2);

                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(message3);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry(
                                    "Warn",
                                    "-",
                                    HandlerName,
                                    "RegisterHandler",
                                    HandlerName,
                                    message3,
                                    string.Join("\n\n", aggreagatedLogsForAuditEntry)));
                            }

                            // Forces failure after an exception, since the assignment in the try
                            // didn't complete.
                            returnValue = false;
                        }
                        // Records the result, for example "Finished execution of default
                        // implementation. ReturnValue: False", since bool formats as "True" or
                        // "False".
                        string message4 = string.Format(
                                "Finished execution of default implementation. ReturnValue: {0}",
                                returnValue);

                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(message4);
                        }

                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry(
                                "Debug",
                                "-",
                                HandlerName,
                                "RegisterHandler",
                                HandlerName,
                                message4,
                                string.Join("\n\n", aggreagatedLogsForAuditEntry)));
                        }
                    }
                    else
                    {
                        string message5 = "Configured to use custom implementation.";

                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(message5);
                        }

                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry(
                                "Debug",
                                "-",
                                HandlerName,
                                "RegisterHandler",
                                HandlerName,
                                message5,
                                string.Join("\n\n", aggreagatedLogsForAuditEntry)));
                        }

                        try
                        {
                            // Only absolute URIs are accepted. A relative string such as
                            // "index.html", or a null url, makes TryCreate return false, and
                            // Handlers is left untouched.
                            if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
                            {
                                // Bundles the bytes, MIME type and one-time flag as the value
                                // stored under this URL.
                                var entry = new ResourceRequestHandlerFactoryItem(data, mimeType, oneTimeUse);
                                Handlers.AddOrUpdate(uri.AbsoluteUri, entry, (k, v) => entry);
                                // Set only after the entry is stored, so true means the map now
                                // holds this URL.
                                returnValue = true;

                                string message6 = "Setting returnValue to 'true' to inform that we succeeded to parse the Uri into an Url.";

                                if (Logger.IsInfoEnabled)
                                {
                                    Logger.Info(message6);
                                }

                                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                {
                                    auditEntryCache.LogAuditEntry(new DAuditEntry(
                                        "Info",
                                        "-",
                                        HandlerName,
                                        "RegisterHandler",
                                        HandlerName,
                                        message6,
                                        string.Join("\n\n", aggreagatedLogsForAuditEntry)));
                                }
                            }
                            else
                            {
                                // A URL that can't be parsed reports false. Nothing is added and
                                // no exception is raised.
                                returnValue = false;

                                string message7 = "Setting returnValue to 'false' to inform that we failed to parse the Uri into an Url.";

                                if (Logger.IsInfoEnabled)
                                {
                                    Logger.Info(message7);
                                }

                                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                {
                                    auditEntryCache.LogAuditEntry(new DAuditEntry(
                                        "Info",
                                        "-",
                                        HandlerName,
                                        "RegisterHandler",
                                        HandlerName,
                                        message7,
                                        string.Join("\n\n", aggreagatedLogsForAuditEntry)));
                                }
                            }
                        }
                        catch (Exception ex3)
                        {
                            // Any exception in the custom branch is caught here, so the outer
                            // catch doesn't see it. The method then returns false and the
                            // "Finished" entries are still written.
                            string message8 = string.Format(
                                "An Exception ocurred while executing custom implementation!",
                                ex3);

                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(message8);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry(
                                    "Warn",
                                    "-",
                                    HandlerName,
                                    "RegisterHandler",
                                    HandlerName,
                                    message8,
                                    string.Join("\n\n", aggreagatedLogsForAuditEntry)));
                            }

                            returnValue = false;
                        }
                        // Written after either outcome of the custom branch, carrying the final
                        // "True" or "False".
                        string message9 = string.Format(
                            "Finished execution of custom implementation. ReturnValue: {0}",
                            returnValue);

                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(message9);
                        }

                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry(
                                "Debug",
                                "-",
                                HandlerName,
                                "RegisterHandler",
                                HandlerName,
                                message9,
                                string.Join("\n\n", aggreagatedLogsForAuditEntry)));
                        }
                    }

                    // Whichever return is taken, finally runs before the caller receives the
                    // value, so the Exit entry and the flush always follow the result.
                    if (returnValue)
                    {
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug("ReturnValue: " + returnValue);
                        }

                        return returnValue;
                    }

                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug("ReturnValue: " + returnValue);
                    }

                    return returnValue;
                }
                catch (Exception ex)
                {
                    // Embeds ex.ToString(), including the stack trace, into the audit text. The
                    // logger receives the exception object separately on the next call.
                    string message = "An Exception occurred! Details: " + ex;

                    // Exception handling: Log and return
                    if (Logger.IsWarnEnabled)
                    {
                        Logger.Warn("An Exception occurred!", ex);
                    }

                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        auditEntryCache.LogAuditEntry(new DAuditEntry(
                            "Warn",
                            "-",
                            HandlerName,
                            "RegisterHandler",
                            HandlerName,
                            message,
                            string.Join("\n\n", aggreagatedLogsForAuditEntry)));
                    }

                    // Any exception that reaches this catch turns into false for the caller. The
                    // finally block still writes its entries and flushes.
                    return false;
                }
                finally
                {
                    // Decision entries are written only for positive decision values. The Exit
                    // entry after this block is written regardless.
                    if (decisionValue > 0)
                    {
                        // Prefixes every collected log with a blank line. The logs "a" and "b"
                        // give "\n\na\n\nb", and an empty list leaves the string empty.
                        string aggregateInnerMethodCallLogsForAuditEntry = "";

                        // The empty catch keeps a failure while concatenating from stopping the
                        // Exit entry and the flush that follow.
                        try
                        {
                            foreach (string log in aggreagatedLogsForAuditEntry)
                            {
                                aggregateInnerMethodCallLogsForAuditEntry += "\n\n" + log;
                            }
                        }
                        catch
                        {
                        }

                        // With a postfix of "p" and no collected logs, the text is "Register
                        // Handler allowed.\n\np" and the entry's status is "Allow".
                        if (decisionValue == 1)
                        {
                            string internalDecisionString = string.Format(decisionString, "allowed.");

                            if (!string.IsNullOrEmpty(decisionPostFix))
                            {
                                internalDecisionString += "\n\n" + decisionPostFix;
                            }

                            if (!string.IsNullOrEmpty(aggregateInnerMethodCallLogsForAuditEntry))
                            {
                                internalDecisionString += aggregateInnerMethodCallLogsForAuditEntry;
                            }

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(internalDecisionString);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry(
                                    "Permission",
                                    "Allow",
                                    HandlerName,
                                    "RegisterHandler",
                                    HandlerName,
                                    internalDecisionString,
                                    string.Join("\n\n", aggreagatedLogsForAuditEntry)));
                            }
                        }
                        else if (decisionValue == 2)
                        {
                            // Builds its text the same way as the Allow case, but with the phrase
                            // "denied." and the status "Deny".
                            string internalDecisionString = string.Format(decisionString, "denied.");

                            if (!string.IsNullOrEmpty(decisionPostFix))
                            {
                                internalDecisionString += "\n\n" + decisionPostFix;
                            }

                            if (!string.IsNullOrEmpty(aggregateInnerMethodCallLogsForAuditEntry))
                            {
                                internalDecisionString += aggregateInnerMethodCallLogsForAuditEntry;
                            }

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(internalDecisionString);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry(
                                    "Permission",
                                    "Deny",
                                    HandlerName,
                                    "RegisterHandler",
                                    HandlerName,
                                    internalDecisionString,
                                    string.Join("\n\n", aggreagatedLogsForAuditEntry)));
                            }
                        }
                        else if (decisionValue == 3)
                        {
                            // The postfix is left out here. The collected logs are appended
                            // directly, and an empty aggregate adds nothing. The status is
                            // "Uncertain".
                            string internalDecisionString = string.Format(decisionString, "denied, but experienced failure during execution of actions.") + aggregateInnerMethodCallLogsForAuditEntry;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(internalDecisionString);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry(
                                    "Permission",
                                    "Uncertain",
                                    HandlerName,
                                    "RegisterHandler",
                                    HandlerName,
                                    internalDecisionString,
                                    string.Join("\n\n", aggreagatedLogsForAuditEntry)));
                            }
                        }
                        else if (decisionValue == 4)
                        {
                            // Produces the same text and the same "Uncertain" status as the value
                            // 3 case.
                            string internalDecisionString = string.Format(decisionString, "denied, but experienced failure during execution of actions.") + aggregateInnerMethodCallLogsForAuditEntry;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(internalDecisionString);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry(
                                    "Permission",
                                    "Uncertain",
                                    HandlerName,
                                    "RegisterHandler",
                                    HandlerName,
                                    internalDecisionString,
                                    string.Join("\n\n", aggreagatedLogsForAuditEntry)));
                            }
                        }
                        else if (decisionValue == 5)
                        {
                            // Uses the status "Breach". As with 3 and 4, only the collected logs
                            // are appended, not the postfix.
                            string internalDecisionString = string.Format(decisionString, "breached. The identified sitituation should have been avoided by other protective blockings. ") + aggregateInnerMethodCallLogsForAuditEntry;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(internalDecisionString);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry(
                                    "Permission",
                                    "Breach",
                                    HandlerName,
                                    "RegisterHandler",
                                    HandlerName,
                                    internalDecisionString,
                                    string.Join("\n\n", aggreagatedLogsForAuditEntry)));
                            }
                        }
                    }

                    // Writes Exit as the last entry and then flushes, but only when the cache was
                    // created on entry.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        auditEntryCache.LogAuditEntry(new DAuditEntry(
                            // Log Severity
                            "Flow",

                            // Security Relevancy Status - "-", "Allow", "Deny"
                            "-",

                            // Source
                            HandlerName,

                            // Subsource
                            "RegisterHandler",

                            // Module
                            HandlerName,

                            // Text
                            "Exit",

                            // multi-line text
                            null));

                        // Flushing after Exit is added puts the Exit entry in the same flush as
                        // the rest of this call's entries.
                        auditEntryCache.Flush();
                    }

                    // The exit hooks run after the flush. If ConfiguredThrowException throws here,
                    // that exception replaces the pending return value or exception and reaches
                    // the caller, although the audit entries have already been flushed.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceRequestHandlerFactory-RegisterHandler", "ThrowExceptionAtExit");

                    // Runs only if the exit exception hook above didn't throw.
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomResourceRequestHandlerFactory-RegisterHandler", "SleepAtExit");
                }
            }
        }

        /// <summary>
        /// UnregisterHandlers the specified Url.
        /// </summary>
        /// <param name="url">The Url.</param>
        /// <returns>Returns true if successfully removed.</returns>
        public override bool UnregisterHandler(string url)
        {
            // Follows the same flow as RegisterHandler, with "UnregisterHandler" used as the audit
            // subsource, in the configuration key and in the hook identifiers. A tracer, an
            // optional per-call cache, and entrance, execution and exit hooks surround a branch
            // chosen by configuration.
            using (var tracer = Tracer.GetTracer(Logger))
            {
                Dictionary<string, Tuple<string, Type, object>> innerMethodParameters =
                    new Dictionary<string, Tuple<string, Type, object>>();
                List<string> aggreagatedLogsForAuditEntry = new List<string>();
                AuditEntryCache auditEntryCache = null;

                // Writes Entrance and Insight first when both audit flags are set, so they lead
                // this call's buffered entries.
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache == null)
                {
                    auditEntryCache = new AuditEntryCache();
                    auditEntryCache.LogAuditEntry(new DAuditEntry(
                        "Flow",
                        "-",
                        HandlerName,
                        "UnregisterHandler",
                        HandlerName,
                        "Entrance",
                        null));

                    auditEntryCache.LogAuditEntry(new DAuditEntry(
                        "Insight",
                        "-",
                        HandlerName,
                        "UnregisterHandler",
                        HandlerName,
                        $"Code Insight\n\nMethod Name:\n{ "UnregisterHandler" }\n\nMethod Signature:\n{ "bool UnregisterHandler(string url)"}\n\nMethod Identifier:\n{ "BrowserWindow-CustomResourceRequestHandlerFactory-UnregisterHandler" }\n\nMethod information:\n{ "Unregister a handler for the specified Url."}\n\n{ "-"}\n\nReturn Value:\n{ "Returns true if successfully removed."}",
                        null));
                }

                // Runs outside the try. An exception from the entrance throw hook on the next line
                // skips the finally, so no Exit entry is written, nothing is flushed, and the
                // exception reaches the caller.
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomResourceRequestHandlerFactory-UnregisterHandler", "SleepAtEntrance");

                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceRequestHandlerFactory-UnregisterHandler", "ThrowExceptionAtEntrance");

                // Selects the decision entry in finally, using the same mapping as in
                // RegisterHandler. The phrase fills "Unregister Handler {0}.".
                int decisionValue = 0;
                string decisionString = "Unregister Handler {0}.";
                string decisionPostFix = null;

                try
                {
                    // An exception thrown by this hook is caught by the outer catch, turning the
                    // result into false while finally still runs.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceRequestHandlerFactory-UnregisterHandler", "ThrowExceptionInExecution");

                    bool returnValue = default(bool);

                    string toggle = "UseDefaultImplementation";
                    string domain = "BrowserWindow";
                    // Builds the key
                    // "BrowserWindow-CustomResourceRequestHandlerFactory-UnregisterHandler-UseDefaultImplementation".
                    // It is independent of RegisterHandler's key, so the two methods can use
                    // different branches.
                    bool configIsNotNull = Config.ConfigOptionExistAndIsNotNull($"{domain}-{HandlerName}-UnregisterHandler-{toggle}");
                    string configWindowsClient = configIsNotNull
                        ? Config.WindowsClientConfigOptions[$"{domain}-{HandlerName}-UnregisterHandler-{toggle}"]
                        : null;

                    // A value of "True" in any letter case selects the base implementation. Any
                    // other value, or a missing option, selects the custom branch.
                    if (configIsNotNull &&
                        configWindowsClient.Equals(
                            "True",
                            StringComparison.OrdinalIgnoreCase))
                    {
                        string message2 = "Configured to use default implementation.";

                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(message2);
                        }

                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry(
                                "Debug",
                                "-",
                                HandlerName,
                                "UnregisterHandler",
                                HandlerName,
                                message2,
                                string.Join("\n\n", aggreagatedLogsForAuditEntry)));
                        }

                        // Exceptions from the base implementation stop here and become false, and
                        // the "Finished" entries below are still written.
                        try
                        {
                            returnValue = base
                                .UnregisterHandler(url);
                        }
                        catch (Exception ex2)
                        {
                            string message3 = string.Format(
                                "An Exception ocurred while executing default implementation!",
                                ex2);

                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(message3);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry(
                                    "Warn",
                                    "-",
                                    HandlerName,
                                    "UnregisterHandler",
                                    HandlerName,
                                    message3,
                                    string.Join("\n\n", aggreagatedLogsForAuditEntry)));
                            }

                            returnValue = false;
                        }
                        // Records the result, for example "Finished execution of default
                        // implementation. ReturnValue: True".
                        string message4 = string.Format(
                                "Finished execution of default implementation. ReturnValue: {0}",
                                returnValue);

                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(message4);
                        }

                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry(
                                "Debug",
                                "-",
                                HandlerName,
                                "UnregisterHandler",
                                HandlerName,
                                message4,
                                string.Join("\n\n", aggreagatedLogsForAuditEntry)));
                        }
                    }
                    else
                    {
                        string message5 = "Configured to use custom implementation.";

                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(message5);
                        }

                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry(
                                "Debug",
                                "-",
                                HandlerName,
                                "UnregisterHandler",
                                HandlerName,
                                message5,
                                string.Join("\n\n", aggreagatedLogsForAuditEntry)));
                        }

                        try
                        {
                            returnValue = true;

                            string message6 = "Setting returnValue to 'true' to inform that the handler was successfully unregistered.";

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(message6);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry(
                                    "Info",
                                    "-",
                                    HandlerName,
                                    "UnregisterHandler",
                                    HandlerName,
                                    message6,
                                    string.Join("\n\n", aggreagatedLogsForAuditEntry)));
                            }
                        }
                        catch (Exception ex3)
                        {
                            string message7 = string.Format(
                                "An Exception ocurred while executing custom implementation!",
                                ex3);

                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(message7);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry(
                                    "Warn",
                                    "-",
                                    HandlerName,
                                    "UnregisterHandler",
                                    HandlerName,
                                    message7,
                                    string.Join("\n\n", aggreagatedLogsForAuditEntry)));
                            }

                            returnValue = false;
                        }
                        string message8 = string.Format(
                            "Finished execution of custom implementation. ReturnValue: {0}",
                            returnValue);

                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(message8);
                        }

                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry(
                                "Debug",
                                "-",
                                HandlerName,
                                "UnregisterHandler",
                                HandlerName,
                                message8,
                                string.Join("\n\n", aggreagatedLogsForAuditEntry)));
                        }
                    }

                    if (returnValue)
                    {
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug("ReturnValue: " + returnValue);
                        }

                        return returnValue;
                    }

                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug("ReturnValue: " + returnValue);
                    }

                    return returnValue;
                }
                catch (Exception ex)
                {
                    // Embeds the full exception text, stack trace included, in the audit entry.
                    // The logger receives the exception object.
                    string message = "An Exception occurred! Details: " + ex;

                    // Exception handling: Log and return
                    if (Logger.IsWarnEnabled)
                    {
                        Logger.Warn("An Exception occurred!", ex);
                    }

                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        auditEntryCache.LogAuditEntry(new DAuditEntry(
                            "Warn",
                            "-",
                            HandlerName,
                            "UnregisterHandler",
                            HandlerName,
                            message,
                            string.Join("\n\n", aggreagatedLogsForAuditEntry)));
                    }

                    // Any exception caught here makes the method return false after finally has
                    // run.
                    return false;
                }
                finally
                {
                    // Builds the decision entries in the same way as RegisterHandler. With
                    // decisionValue 2 and no postfix or logs, the text is "Unregister Handler
                    // denied." with status "Deny".
                    if (decisionValue > 0)
                    {
                        string aggregateInnerMethodCallLogsForAuditEntry = "";

                        try
                        {
                            foreach (string log in aggreagatedLogsForAuditEntry)
                            {
                                aggregateInnerMethodCallLogsForAuditEntry += "\n\n" + log;
                            }
                        }
                        catch
                        {
                        }

                        if (decisionValue == 1)
                        {
                            string internalDecisionString = string.Format(decisionString, "allowed.");

                            if (!string.IsNullOrEmpty(decisionPostFix))
                            {
                                internalDecisionString += "\n\n" + decisionPostFix;
                            }

                            if (!string.IsNullOrEmpty(aggregateInnerMethodCallLogsForAuditEntry))
                            {
                                internalDecisionString += aggregateInnerMethodCallLogsForAuditEntry;
                            }

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(internalDecisionString);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry(
                                    "Permission",
                                    "Allow",
                                    HandlerName,
                                    "UnregisterHandler",
                                    HandlerName,
                                    internalDecisionString,
                                    string.Join("\n\n", aggreagatedLogsForAuditEntry)));
                            }
                        }
                        else if (decisionValue == 2)
                        {
                            string internalDecisionString = string.Format(decisionString, "denied.");

                            if (!string.IsNullOrEmpty(decisionPostFix))
                            {
                                internalDecisionString += "\n\n" + decisionPostFix;
                            }

                            if (!string.IsNullOrEmpty(aggregateInnerMethodCallLogsForAuditEntry))
                            {
                                internalDecisionString += aggregateInnerMethodCallLogsForAuditEntry;
                            }

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(internalDecisionString);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry(
                                    "Permission",
                                    "Deny",
                                    HandlerName,
                                    "UnregisterHandler",
                                    HandlerName,
                                    internalDecisionString,
                                    string.Join("\n\n", aggreagatedLogsForAuditEntry)));
                            }
                        }
                        else if (decisionValue == 3)
                        {
                            string internalDecisionString = string.Format(decisionString, "denied, but experienced failure during execution of actions.") + aggregateInnerMethodCallLogsForAuditEntry;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(internalDecisionString);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry(
                                    "Permission",
                                    "Uncertain",
                                    HandlerName,
                                    "UnregisterHandler",
                                    HandlerName,
                                    internalDecisionString,
                                    string.Join("\n\n", aggreagatedLogsForAuditEntry)));
                            }
                        }
                        else if (decisionValue == 4)
                        {
                            string internalDecisionString = string.Format(decisionString, "denied, but experienced failure during execution of actions.") + aggregateInnerMethodCallLogsForAuditEntry;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(internalDecisionString);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry(
                                    "Permission",
                                    "Uncertain",
                                    HandlerName,
                                    "UnregisterHandler",
                                    HandlerName,
                                    internalDecisionString,
                                    string.Join("\n\n", aggreagatedLogsForAuditEntry)));
                            }
                        }
                        else if (decisionValue == 5)
                        {
                            string internalDecisionString = string.Format(decisionString, "breached. The identified sitituation should have been avoided by other protective blockings. ") + aggregateInnerMethodCallLogsForAuditEntry;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(internalDecisionString);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry(
                                    "Permission",
                                    "Breach",
                                    HandlerName,
                                    "UnregisterHandler",
                                    HandlerName,
                                    internalDecisionString,
                                    string.Join("\n\n", aggreagatedLogsForAuditEntry)));
                            }
                        }
                    }

                    // Adds the Exit entry and flushes, so the Exit entry closes this call's batch.
                    // Both steps are skipped when no cache was created on entry.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        auditEntryCache.LogAuditEntry(new DAuditEntry(
                            // Log Severity
                            "Flow",

                            // Security Relevancy Status - "-", "Allow", "Deny"
                            "-",

                            // Source
                            HandlerName,

                            // Subsource
                            "UnregisterHandler",

                            // Module
                            HandlerName,

                            // Text
                            "Exit",

                            // multi-line text
                            null));

                        auditEntryCache.Flush();
                    }

                    // Runs after the flush. An exception thrown by this hook overrides the return
                    // value and reaches the caller, and the exit delay below is then skipped.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceRequestHandlerFactory-UnregisterHandler", "ThrowExceptionAtExit");

                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomResourceRequestHandlerFactory-UnregisterHandler", "SleepAtExit");
                }
            }
        }
    }
}

/*
 * Receives CefSharp find-result notifications for a browser window and wraps each one in
 * configurable tracing, logging and audit recording. OnFindResult does the work: it opens a tracer
 * and, when audit logging is on, creates an audit cache. It runs the configured entrance hooks and
 * turns the call's arguments into log strings. Configuration then decides whether to delegate to
 * the base FindHandler or run a custom branch that only logs. Its finally block writes any
 * permission summary, an exit entry and a flush. The private helpers pack values into object
 * arrays and raise events, leaving UI and audit delivery to subscribers.
 */
using CefSharp;
using CefSharp.Handler;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.BrowserCommon;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers
{
    /// <summary>
    /// Derives from CefSharp's FindHandler so base behaviour stays reachable, and also lists
    /// IFindHandler explicitly.
    /// </summary>
    internal class CustomFindHandler : FindHandler, IFindHandler
    {
        /// <summary>
        /// Each event below passes an object[] as its argument instead of a typed EventArgs, so
        /// subscribers must cast it and read elements by position in the order the matching helper
        /// builds them.
        /// </summary>
        public event EventHandler<object> SetTitleTextCallback;
        public event EventHandler<object> SetStatusStripStatusTextCallback;
        public event EventHandler<object> SetProgressBarCallback;
        public event EventHandler<object> DisplayMessageBoxCallback;
        public event EventHandler<object> LogToAuditSystemCallback;
        /// <summary>
        /// Raised with an empty array, so handlers receive only the sender and the signal itself.
        /// </summary>
        public event EventHandler<object> CloseBrowserCallback;

        private void SetTitleText(string text = null)
        {
            // The null check makes the helper a no-op when nobody has subscribed; invoking a null
            // delegate would throw NullReferenceException.
            if (SetTitleTextCallback != null)
            {
                // Element 0 is the title text, which is null when the default argument is used.
                object[] callbackParameters = {
                    text
                };
                SetTitleTextCallback.Invoke(this, callbackParameters);
            }
        }

        private void SetStatusStripStatusText(string text = null, int timeToWait = 0)
        {
            if (SetStatusStripStatusTextCallback != null)
            {
                // Element 0 is the text and element 1 the boxed int wait time, passed through
                // unchanged with a default of 0.
                object[] callbackParameters = {
                    text,
                    timeToWait
                };
                SetStatusStripStatusTextCallback.Invoke(this, callbackParameters);
            }
        }

        /// <summary>
        /// Two overloads share one event: this one boxes a bool and the int overload boxes a
        /// number, so a subscriber has to check the element type to tell a toggle from a progress
        /// value.
        /// </summary>
        private void SetProgressBar(bool progress = true)
        {
            if (SetProgressBarCallback != null)
            {
                object[] callbackParameters = {
                    progress
                };
                SetProgressBarCallback.Invoke(this, callbackParameters);
            }
        }

        private void SetProgressBar(int progress)
        {
            if (SetProgressBarCallback != null)
            {
                object[] callbackParameters = {
                    progress
                };
                SetProgressBarCallback.Invoke(this, callbackParameters);
            }
        }

        private void DisplayMessageBox(string message, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Exclamation)
        {
            // Nothing is raised when either message or caption is null or empty, so such a call is
            // silently dropped; buttons and icon default to OK and Exclamation.
            if (DisplayMessageBoxCallback != null && !string.IsNullOrEmpty(message) && !string.IsNullOrEmpty(caption))
            {
                // Order is message, caption, buttons, icon, with the enums boxed as their enum
                // types.
                object[] callbackParameters = {
                    message,
                    caption,
                    buttons,
                    icon
                };
                DisplayMessageBoxCallback.Invoke(this, callbackParameters);
            }
        }

        /// <summary>
        /// Builds one DAuditEntry with this handler's name as source and raises it only when a
        /// subscriber exists, audit logging is both enabled and activated, and level and text are
        /// non-empty; status, subSource and module may be null.
        /// </summary>
        private void LogToAuditSystem(string level, string status, string subSource, string module, string text)
        {
            // Any exception from reading Config, building the entry or running a subscriber is
            // swallowed, so audit delivery problems never reach the caller.
            try
            {
                if (LogToAuditSystemCallback != null && Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && !string.IsNullOrEmpty(level) && !string.IsNullOrEmpty(text))
                {
                    object[] callbackParameters = {
                        new DAuditEntry(level, status, HandlerName, subSource, module, text)
                    };
                    LogToAuditSystemCallback.Invoke(this, callbackParameters);
                }
            }
            catch
            {
            }
        }

        private void CloseBrowser()
        {
            if (CloseBrowserCallback != null)
            {
                object[] callbackParameters = {
                };
                CloseBrowserCallback.Invoke(this, callbackParameters);
            }
        }

        /// <summary>
        /// Used as the source and module field of every audit entry this class writes.
        /// </summary>
        private string HandlerName = "CustomFindHandler";
        /// <summary>
        /// Supplies the configured delay and exception-injection hooks and the per-parameter log
        /// string builder that OnFindResult relies on.
        /// </summary>
        private HelperMethods HelperMethods = new HelperMethods();
        /// <summary>
        /// One logger shared by all instances; its level flags decide which Logger calls below
        /// actually run.
        /// </summary>
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(CustomFindHandler));

        /// <summary>
        /// CefSharp calls this to report results of a find started with IBrowserHost.Find. The
        /// method returns nothing, so every branch ends by logging rather than producing a value.
        /// </summary>
        protected override void OnFindResult(IWebBrowser chromiumWebBrowser, IBrowser browser, int identifier, int count, CefSharp.Structs.Rect selectionRect, int activeMatchOrdinal, bool finalUpdate)
        {
            // The tracer is disposed when the using block exits, including when an entrance hook
            // throws before the try block is reached.
            using (Tracer.GetTracer(Logger))
            {
                // Maps a parameter name to a tuple of label, declared type and value; the log
                // string builder receives each tuple whole.
                Dictionary<string, Tuple<string, Type, object>> methodParameters = new Dictionary<string, Tuple<string, Type, object>>();
                // Filled only when verbose or audit logging is active; when it stays empty, the
                // later String.Join calls produce an empty string.
                List<string> parameterLogStrings = new List<string>();

                // Created per call, so the audit entries of one find result are gathered together
                // and written by the Flush in the finally block.
                AuditEntryCache logWriter = null;
                // Audit logging needs both Enabled and Activated; when either is false logWriter
                // stays null and every later audit branch is skipped, since each also tests
                // logWriter != null.
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logWriter == null)
                {
                    logWriter = new AuditEntryCache();
                    logWriter.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnFindResult", HandlerName, "Entrance"));
                    // The insight entry records the method name, signature, identifier, a
                    // description and "N/A" as return value; (char)39 is a single quote around
                    // IBrowserHost.Find.
                    logWriter.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, "OnFindResult", HandlerName, String.Format("Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}",
                        "OnFindResult", "void OnFindResult(IWebBrowser chromiumWebBrowser, IBrowser browser, int identifier, int count, Rect selectionRect, int activeMatchOrdinal, bool finalUpdate)",
                        "BrowserWindow-CustomFindHandler-OnFindResult", "Called to report find results returned by " + (char)39 + "IBrowserHost.Find" + (char)39 + ".", "-", "N/A")
                    ));
                }

                // Both entrance hooks run outside the try, so an exception injected here leaves
                // the method without the finally block: no exit entry and no Flush of the entries
                // already cached.
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomFindHandler-OnFindResult", "SleepAtEntrance");
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomFindHandler-OnFindResult", "ThrowExceptionAtEntrance");

                // Specify the allowed or blocked status, initialized as unchecked. 0 = Unchecked, 1 = Allowed, 2 = Denied.
                int allowedOrBlocked = 0;
                // {0} is later replaced by an outcome phrase, for example "allowed." giving "Find
                // Result allowed.".
                string aOBResultDescription = "Find Result {0}.";
                // Optional reason text, appended to the outcome line in the allowed and denied
                // cases when it is non-empty.
                string aOBReasonDescription = null;

                try
                {
                    // An exception injected here is caught below, logged at warn level and
                    // swallowed, and the finally block still writes the exit entry.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomFindHandler-OnFindResult", "ThrowExceptionInExecution");

                    // Prepare logging and method call evaluation parameters, if logger is configured to log Verbose/Trace/Debug-Level or Audit System has log entry level logging enabled.
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logWriter != null) )
                    {
                        // Parameters are collected when DetailLogging is "True" in any casing or
                        // audit logging is active. Example: verbose on, DetailLogging "False",
                        // audit off gives no entries, so nothing about the parameters is logged.
                        // The existence check keeps the indexer from being read for a missing or
                        // null option.
                        if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase) ||
                            Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logWriter != null)
                        {
                            // The browser objects get a null label; only the scalar arguments are
                            // grouped under the "Parameters" label.
                            methodParameters.Add("chromiumWebBrowser", Tuple.Create((string)null, typeof(IWebBrowser), (object)chromiumWebBrowser));
                            methodParameters.Add("browser", Tuple.Create((string)null, typeof(IBrowser), (object)browser));
                            // The scalar values are stored as strings in the first dictionary,
                            // while the second dictionary is passed empty.
                            methodParameters.Add("parameters", Tuple.Create("Parameters",
                                typeof(Tuple<Dictionary<string, object>, Dictionary<string, object>>),
                                (object)Tuple.Create(
                                    new Dictionary<string, object>()
                                    {
                                        { "Identifier", identifier.ToString() },
                                        { "Selection.X", selectionRect.X.ToString() },
                                        { "Selection.Y", selectionRect.Y.ToString() },
                                        { "Selection.Width", selectionRect.Width.ToString() },
                                        { "Selection.Height", selectionRect.Height.ToString() },
                                        { "ActiveMatchOrdinal", activeMatchOrdinal.ToString() },
                                        { "FinalUpdate", finalUpdate.ToString() }
                                    },
                                    new Dictionary<string, object>()
                                ) 
                            ));
                        }
                    }

                    // Prepare logging and method call evaluation strings, if logger is configured to log Verbose/Trace/Debug-Level or Audit System has log entry level logging enabled.
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logWriter != null) )
                    {
                        // Failures while building log strings are ignored, keeping whatever
                        // strings were produced before the failure.
                        try
                        {
                            // Dictionary keys are unique, so each parameter yields at most one log
                            // string; entries with a null tuple or null type are skipped.
                            foreach (string key in methodParameters.Keys)
                            {
                                if (methodParameters[key] != null)
                                {
                                    if (methodParameters[key].Item2 != null)
                                    {
                                        string parameterLogString = HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomFindHandler-OnFindResult", methodParameters[key], null, true);
                                        parameterLogStrings.Add(parameterLogString);
                                    }
                                }
                            }
                        }
                        catch { }

                        // Write method parameters in log, if logger is configured to log Verbose/Trace/Debug-Level and the 'DetailLogging' configuration option contains 'True'.
                        if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            // The local log needs verbose level and DetailLogging "True", which is
                            // stricter than the collection step; the audit write below only needs
                            // the active audit cache.
                            foreach (string parameterLogString in parameterLogStrings)
                            {
                                Logger.Verbose(parameterLogString);
                            }
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logWriter != null)
                        {
                            foreach (string parameterLogString in parameterLogStrings)
                            {
                                // Each parameter string becomes its own Debug audit entry, in
                                // dictionary enumeration order.
                                logWriter.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnFindResult", HandlerName, parameterLogString));
                            }
                        }
                    }

                    // Only an option that is present, non-null and equal to "True" ignoring case
                    // selects the base implementation; a missing option or any other value selects
                    // the custom branch.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomFindHandler-OnFindResult-UseDefaultImplementation") && Config.WindowsClientConfigOptions["BrowserWindow-CustomFindHandler-OnFindResult-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        string defaultImplementationLogString = "Configured to use default implementation.";
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(defaultImplementationLogString);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logWriter != null)
                        {
                            // The joined parameter strings travel as an extra field, so each audit
                            // entry carries the call's arguments.
                            logWriter.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnFindResult", HandlerName, defaultImplementationLogString, String.Join("\n\n", parameterLogStrings)));
                        }
                        try
                        {
                            // Hands the unchanged arguments to the base FindHandler
                            // implementation.
                            base.OnFindResult(chromiumWebBrowser, browser, identifier, count, selectionRect, activeMatchOrdinal, finalUpdate);
                        }
                        catch (Exception Exception)
                        {
                            // Failures in the base implementation are logged at warn level and
                            // swallowed, so execution continues and the "Finished" entry is
                            // written whether or not the base call threw.
                            string defaultImplementationCaughtExceptionLogString = String.Format("An Exception ocurred while executing default implementation!", Exception);
                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(defaultImplementationCaughtExceptionLogString);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logWriter != null)
                            {
                                logWriter.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnFindResult", HandlerName, defaultImplementationCaughtExceptionLogString, String.Join("\n\n", parameterLogStrings)));
                            }
                        }
                        string defaultImplementationSuccessLogString = String.Format("Finished execution of default implementation.");
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(defaultImplementationSuccessLogString);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logWriter != null)
                        {
                            logWriter.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnFindResult", HandlerName, defaultImplementationSuccessLogString, String.Join("\n\n", parameterLogStrings)));
                        }
                    }
                    else
                    {
                        // The custom branch performs no action beyond recording that there is
                        // nothing to do.
                        string customImplementationLogString = "Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(customImplementationLogString);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logWriter != null)
                        {
                            logWriter.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnFindResult", HandlerName, customImplementationLogString, String.Join("\n\n", parameterLogStrings)));
                        }
                        try
                        {
                            string customImplementationInfoLogString = "Nothing to do.";
                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(customImplementationInfoLogString);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logWriter != null)
                            {
                                logWriter.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnFindResult", HandlerName, customImplementationInfoLogString, String.Join("\n\n", parameterLogStrings)));
                            }
                        }
                        catch (Exception Exception)
                        {
                            string customImplementationCaughtExceptionLogString = String.Format("An Exception ocurred while executing custom implementation!", Exception);
                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(customImplementationCaughtExceptionLogString);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logWriter != null)
                            {
                                logWriter.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnFindResult", HandlerName, customImplementationCaughtExceptionLogString, String.Join("\n\n", parameterLogStrings)));
                            }
                        }
                        string customImplementationSuccessLogString = String.Format("Finished execution of custom implementation.");
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(customImplementationSuccessLogString);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logWriter != null)
                        {
                            logWriter.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnFindResult", HandlerName, customImplementationSuccessLogString, String.Join("\n\n", parameterLogStrings)));
                        }
                    }

                    // Returning inside the try still runs the finally block, so exit logging and
                    // exit hooks happen on both the normal and the exception path.
                    return;
                }
                catch (Exception Exception)
                {
                    // This outer handler puts the full exception text from ToString into the audit
                    // entry and passes the exception object itself to the warn log.
                    string defaultCaughtExceptionLogString = "An Exception occurred! Details: " + Exception.ToString();
                    if (Logger.IsWarnEnabled)
                    {
                        // It's fine that exception is handled on warn level.
                        Logger.Warn("An Exception occurred!", Exception);
                    }
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logWriter != null)
                    {
                        logWriter.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnFindResult", HandlerName, defaultCaughtExceptionLogString, String.Join("\n\n", parameterLogStrings)));
                    }
                    // The exception is not rethrown, so the caller sees a normal return.
                    return;
                }
                finally
                {
                    // Only values above 0 produce a permission entry; 0 means the call was left
                    // unclassified.
                    if (allowedOrBlocked > 0)
                    {
                        string aOBReasonDescriptionLine = "";
                        try
                        {

                            // Each parameter string is prefixed with two newlines. Example:
                            // strings "A" and "B" give "\n\nA\n\nB", which is appended directly
                            // after the outcome line.
                            foreach (string parameterLogString in parameterLogStrings)
                            {
                                aOBReasonDescriptionLine = aOBReasonDescriptionLine + "\n\n" + parameterLogString;
                            }
                        }
                        catch { }
                        // 1 maps to audit status Allow and 2 to Deny; both append the optional
                        // reason before the parameter lines.
                        if (allowedOrBlocked == 1)
                        {
                             // With reason "R" and no parameter strings the line reads "Find
                             // Result allowed.\n\nR".
                             string aOBResultDescriptionLine = String.Format(aOBResultDescription, "allowed.");
                            if (!string.IsNullOrEmpty(aOBReasonDescription))
                            {
                                aOBResultDescriptionLine = aOBResultDescriptionLine + "\n\n" + aOBReasonDescription;
                            }
                            if (!string.IsNullOrEmpty(aOBReasonDescriptionLine))
                            {
                                aOBResultDescriptionLine = aOBResultDescriptionLine + aOBReasonDescriptionLine;
                            }
                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(aOBResultDescriptionLine);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logWriter != null)
                            {
                                logWriter.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, "OnFindResult", HandlerName, aOBResultDescriptionLine, String.Join("\n\n", parameterLogStrings)));
                            }
                        }
                        else if (allowedOrBlocked == 2)
                        {
                            // Same composition as the allowed case, with "denied." as the outcome
                            // phrase.
                            string aOBResultDescriptionLine = String.Format(aOBResultDescription, "denied.");
                            if (!string.IsNullOrEmpty(aOBReasonDescription))
                            {
                                aOBResultDescriptionLine = aOBResultDescriptionLine + "\n\n" + aOBReasonDescription;
                            }
                            if (!string.IsNullOrEmpty(aOBReasonDescriptionLine))
                            {
                                aOBResultDescriptionLine = aOBResultDescriptionLine + aOBReasonDescriptionLine;
                            }
                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(aOBResultDescriptionLine);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logWriter != null)
                            {
                                logWriter.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, "OnFindResult", HandlerName, aOBResultDescriptionLine, String.Join("\n\n", parameterLogStrings)));
                            }
                        }
                        else if (allowedOrBlocked == 3)
                        {
                            // Values 3 and 4 both record status Uncertain with identical text, and
                            // 5 records Breach; these cases append only the parameter lines, not
                            // aOBReasonDescription.
                            string aOBResultDescriptionLine = String.Format(aOBResultDescription, "denied, but experienced failure during execution of actions.") + aOBReasonDescriptionLine;
                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(aOBResultDescriptionLine);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logWriter != null)
                            {
                                logWriter.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnFindResult", HandlerName, aOBResultDescriptionLine, String.Join("\n\n", parameterLogStrings)));
                            }
                        }
                        else if (allowedOrBlocked == 4)
                        {
                            string aOBResultDescriptionLine = String.Format(aOBResultDescription, "denied, but experienced failure during execution of actions.") + aOBReasonDescriptionLine;
                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(aOBResultDescriptionLine);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logWriter != null)
                            {
                                logWriter.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnFindResult", HandlerName, aOBResultDescriptionLine, String.Join("\n\n", parameterLogStrings)));
                            }
                        }
                        else if (allowedOrBlocked == 5)
                        {
                            string aOBResultDescriptionLine = String.Format(aOBResultDescription, "breached. The identified sitituation should have been avoided by other protective blockings. ") + aOBReasonDescriptionLine;
                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(aOBResultDescriptionLine);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logWriter != null)
                            {
                                logWriter.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, "OnFindResult", HandlerName, aOBResultDescriptionLine, String.Join("\n\n", parameterLogStrings)));
                            }
                        }
                    }

                    // The exit entry and Flush come after the permission entries, so the cache
                    // writes the whole call's entries in order.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && logWriter != null)
                    {
                        logWriter.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnFindResult", HandlerName, "Exit"));
                        logWriter.Flush();
                    }

                    // An exception injected here escapes the finally block to the caller,
                    // replacing the normal return, and skips the SleepAtExit delay below because
                    // that call comes afterward.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomFindHandler-OnFindResult", "ThrowExceptionAtExit");
                    // The exit delay runs after the audit cache is flushed, so waiting does not
                    // hold back the call's audit entries.
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomFindHandler-OnFindResult", "SleepAtExit");
                }
            }
        }
    }
}

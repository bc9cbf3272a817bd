/*
 * Answers CefSharp's request for authentication credentials, including proxy requests, inside a
 * tracer scope. Configuration chooses between the base RequestHandler behaviour and a custom
 * branch, which either continues the callback with fixed literals, cancels it, or leaves it
 * untouched. Configuration flags also add delays and thrown exceptions at entrance, during
 * execution and at exit. When detail logging or the audit system is on, the browser objects and
 * primitive parameters become log strings for the verbose log and an AuditEntryCache. The cache is
 * created at the start, filled during the call, and flushed in the finally block after an Exit
 * entry.
 */
using System;
using System.Collections.Generic;

using CefSharp;
using CefSharp.Handler;

using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers
{
    partial class CustomRequestHandler : RequestHandler
    {
        /// <summary>
        /// Returns true only when the custom branch has called callback.Continue, or when the base
        /// implementation returns true. Every other path returns false, including exceptions inside
        /// the try. Exceptions from the entrance hooks and the exit hook are not turned into false.
        /// </summary>
        protected override bool GetAuthCredentials(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, bool isProxy, string host, int port, string realm, string scheme, IAuthCallback callback)
        {
            // The tracer scope is disposed only after the finally block below has run, so it
            // covers the whole method, including the exit hooks.
            using (Tracer.GetTracer(Logger))
            {
                // LoggingData contains Values which should be logged on Entering and Exiting
                Dictionary<string, Tuple<string, Type, object>> LoggingData = new Dictionary<string, Tuple<string, Type, object>>();
                // LogStrings is filled once from LoggingData and then attached, joined by blank
                // lines, to almost every later audit entry. It stays empty when neither detail
                // logging nor the audit system is on.
                List<string> LogStrings = new List<string>();

                // A null cache means audit logging is off for this call, and every later audit
                // write checks for that before logging.
                AuditEntryCache auditEntryCache = null;

                // The cache exists only when Config has audit logging both enabled and activated.
                // With either flag off, no audit entries at all are written for this call.
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache == null)
                {
                    auditEntryCache = new AuditEntryCache();
                    auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", this.HandlerName, "GetAuthCredentials", this.HandlerName, "Entrance"));
                    // This Insight entry is a fixed text block describing the method's name,
                    // signature, identifier and return contract. It does not depend on any
                    // argument values.
                    auditEntryCache.LogAuditEntry(new DAuditEntry("Insight", "-", this.HandlerName, "GetAuthCredentials", this.HandlerName, "Code Insight\n\nMethod Name:\n" + "GetAuthCredentials" + "\n\nMethod Signature:\n" + "bool GetAuthCredentials(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, bool isProxy, string host, int port, string realm, string scheme, IAuthCallback callback)" + "\n\nMethod Identifier:\n" + "BrowserWindow-CustomRequestHandler-GetAuthCredentials" + "\n\nMethod information:\n" + "Called when the browser needs credentials from the user." + "\n\n" + "-" + "\n\nReturn Value:\n" + "Return true to continue the request and call <see cref='IAuthCallback.Continue(string, string)'/> when the authentication information is available. Return false to cancel the request."));
                }

                // insert delay handling based on config
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomRequestHandler-GetAuthCredentials", "SleepAtEntrance");

                // insert exception handling based on config
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRequestHandler-GetAuthCredentials", "ThrowExceptionAtEntrance");

                // Selects which permission summary the finally block writes. The value 1 writes
                // Allow, 2 writes Deny, 3 and 4 write Uncertain, and 5 writes Breach. At 0 no
                // summary is written.
                int logEventHandlingState = 0;

                // Template whose {0} is filled in the finally block. For example, "allowed."
                // produces "Request for Auth Credentials allowed."
                string logEventActionSuffix = "Request for Auth Credentials {0}.";
                // Appended after a blank line to the Allow and Deny summaries, and only when it is
                // not null or empty.
                string logEventActionDetails = null;

                // The entrance delay and exception hooks above run outside this try, so an
                // exception from them leaves the method without passing through the catch or
                // finally below. The execution hook just below is inside the try, so its exception
                // is caught and turned into a false return.
                try
                {
                    // insert exception handling based on config
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRequestHandler-GetAuthCredentials", "ThrowExceptionInExecution");

                    // Parameters are collected when the verbose level is on or the audit cache
                    // exists. Inside, the verbose case also needs the detail option, so the net
                    // rule is (verbose and detail option "True") or audit on.
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null))
                    {
                        // Worked case: verbose on, the DetailLogging option set to "TRUE"
                        // (compared case-insensitively), audit off. This passes both conditions,
                        // and three entries are added. With verbose on but the option missing and
                        // audit off, nothing is added.
                        if (
                            (
                                Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                                &&
                                Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)
                            )
                            ||
                            (
                                Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null
                            )
                        )
                        {
                            // Add parameters to dictionary if detail logging is activated or detail logging via audit system is activated.
                            LoggingData.Add(
                                "chromiumWebBrowser",
                                new Tuple<string, Type, object>(
                                    null,
                                    typeof(IWebBrowser),
                                    chromiumWebBrowser
                                )
                            );

                            // In each tuple, Item1 is a label (null here), Item2 is the declared
                            // type and Item3 is the value. Turning the browser objects into text
                            // is left entirely to GenerateLogStringGeneric.
                            LoggingData.Add(
                                "browser",
                                new Tuple<string, Type, object>(
                                    null,
                                    typeof(IBrowser),
                                    browser
                                )
                            );

                            // Additionally generate log messages for primitive parameters which represent fully available information
                            LoggingData.Add(
                                "parameters",
                                new Tuple<string, Type, object>(
                                    "Parameters",
                                    typeof(Tuple<Dictionary<string, object>, Dictionary<string, object>>),
                                    new Tuple<Dictionary<string, object>, Dictionary<string, object>>(
                                        new Dictionary<string, object>()
                                        {
                                            { "OriginUrl", originUrl },
                                            { "IsProxy", isProxy.ToString() },
                                            { "Host", host },
                                            { "Port", port.ToString() },
                                            { "Realm", realm },
                                            { "Scheme", scheme }
                                        },
                                        new Dictionary<string, object>()
                                    )
                                )
                            );
                        }
                    }

                    // Generate the log strings
                    try
                    {
                        // Each entry whose tuple and type are non-null becomes one log string. Any
                        // exception stops the loop and is swallowed by the empty catch below, so
                        // LogStrings keeps only the strings built before the failure.
                        foreach (string LoggingDataKey in LoggingData.Keys)
                        {
                            if (LoggingData[LoggingDataKey] != null)
                            {
                                if (LoggingData[LoggingDataKey].Item2 != null)
                                {
                                    if (LoggingData[LoggingDataKey].Item2 != null)
                                    {
                                        LogStrings.Add(
                                            HelperMethods.GenerateLogStringGeneric(
                                                "BrowserWindow-CustomRequestHandler-GetAuthCredentials",
                                                LoggingData[LoggingDataKey],
                                                null,
                                                true
                                            )
                                        );
                                    }
                                }
                            }
                        }
                    }
                    catch { }

                    // Echoing to the verbose log needs the verbose level and the detail option
                    // together. Audit logging alone never writes these strings to the logger.
                    if (
                        Logger.IsVerboseEnabled
                        &&
                        Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                        &&
                        Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)
                    )
                    {
                        foreach (string LogString in LogStrings)
                        {
                            Logger.Verbose(LogString);
                        }
                    }

                    // Each log string becomes its own Debug audit entry, in the order they were
                    // generated.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        foreach (string LogString in LogStrings)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "GetAuthCredentials", this.HandlerName, LogString));
                        }
                    }

                    // Both branches below overwrite this. False stays the answer for any path that
                    // does not explicitly set true.
                    bool returnValue = false;

                    // The option must exist, be non-null and equal "True" ignoring case. A missing
                    // option or any other value, such as "yes", selects the custom branch.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomRequestHandler-GetAuthCredentials-UseDefaultImplementation") && Config.WindowsClientConfigOptions["BrowserWindow-CustomRequestHandler-GetAuthCredentials-UseDefaultImplementation"].Equals("True", System.StringComparison.OrdinalIgnoreCase))
                    {
                        string MessageStartDefault = "Configured to use default implementation.";

                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(MessageStartDefault);
                        }

                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "GetAuthCredentials", this.HandlerName, MessageStartDefault, string.Join("\n\n", LogStrings)));
                        }

                        try
                        {
                            // Delegates to the CefSharp RequestHandler base implementation with
                            // the same arguments, including the callback, so the base class
                            // decides what happens to the request.
                            returnValue = base.GetAuthCredentials(chromiumWebBrowser, browser, originUrl, isProxy, host, port, realm, scheme, callback);
                        }
                        catch (Exception exc)
                        {
                            string MessageException = string.Format("An Exception ocurred while executing default implementation!", exc);
                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(MessageException);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", this.HandlerName, "GetAuthCredentials", this.HandlerName, MessageException, string.Join("\n\n", LogStrings)));
                            }

                            // An exception from the base implementation is logged here and becomes
                            // false. It does not reach the outer catch, so the exit debug messages
                            // below still run.
                            returnValue = false;
                        }

                        // For example, a base result of false logs "Finished execution of default
                        // implementation. ReturnValue: False".
                        string MessageExitDefault = string.Format("Finished execution of default implementation. ReturnValue: {0}", returnValue);
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(MessageExitDefault);
                        }

                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "GetAuthCredentials", this.HandlerName, MessageExitDefault, string.Join("\n\n", LogStrings)));
                        }
                    }
                    else
                    {
                        string MessageStartCustom = "Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(MessageStartCustom);
                        }

                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "GetAuthCredentials", this.HandlerName, MessageStartCustom, string.Join("\n\n", LogStrings)));
                        }

                        try
                        {
                            // Reset so that, if the option lookups below throw, the catch still
                            // ends with false.
                            returnValue = false;

                            // The Continue option is checked first, so when both it and the None
                            // option are "True", Continue wins and None is ignored.
                            if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomRequestHandler-GetAuthCredentials-ExecuteCallbackContinue") && Config.WindowsClientConfigOptions["BrowserWindow-CustomRequestHandler-GetAuthCredentials-ExecuteCallbackContinue"].Equals("True", System.StringComparison.OrdinalIgnoreCase))
                            {
                                // Set before Continue is called. If Continue throws, the catch
                                // below puts returnValue back to false.
                                returnValue = true;

                                Logger.Verbose("Executing Callback.Continue('xxx', 'yyy') ...");
                                // Supplies the fixed username and password literals shown to the
                                // authentication callback.
                                callback.Continue("invalidusername", "invalidpassword");
                                Logger.Verbose("Done");

                                string MessageAction = "Called Callback.Continue('xxx', 'yyy') and now setting returnValue to 'true' to inform that we handled the event.";
                                if (Logger.IsInfoEnabled)
                                {
                                    Logger.Info(MessageAction);
                                }

                                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                {
                                    auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", this.HandlerName, "GetAuthCredentials", this.HandlerName, MessageAction, string.Join("\n\n", LogStrings)));
                                }
                            }
                            else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomRequestHandler-GetAuthCredentials-ExecuteCallbackNone") && Config.WindowsClientConfigOptions["BrowserWindow-CustomRequestHandler-GetAuthCredentials-ExecuteCallbackNone"].Equals("True", System.StringComparison.OrdinalIgnoreCase))
                            {
                                // In this branch nothing is called on the callback. The method
                                // simply returns false.
                                returnValue = false;

                                string MessageAction = "Setting returnValue to 'false' to request for default handling.";

                                if (Logger.IsInfoEnabled)
                                {
                                    Logger.Info(MessageAction);
                                }

                                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                {
                                    auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", this.HandlerName, "GetAuthCredentials", this.HandlerName, MessageAction, string.Join("\n\n", LogStrings)));
                                }
                            }
                            else
                            {
                                // Reached when neither the Continue nor the None option is "True",
                                // including when both are missing.
                                Logger.Verbose("Executing Callback.Cancel() ...");
                                // The callback is cancelled before false is returned, so CEF
                                // receives an explicit cancellation as well as the false result.
                                callback.Cancel();
                                Logger.Verbose("Done");

                                returnValue = false;

                                string MessageAction = "Called Callback.Cancel() and now setting returnValue to 'false' to inform that we handled the event and we also want to cancel it.";

                                if (Logger.IsInfoEnabled)
                                {
                                    Logger.Info(MessageAction);
                                }

                                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                {
                                    auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", this.HandlerName, "GetAuthCredentials", this.HandlerName, MessageAction, string.Join("\n\n", LogStrings)));
                                }
                            }
                        }
                        catch (Exception exc)
                        {
                            string MessageException = string.Format("An Exception ocurred while executing custom implementation!", exc);
                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(MessageException);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", this.HandlerName, "GetAuthCredentials", this.HandlerName, MessageException, string.Join("\n\n", LogStrings)));
                            }

                            // Any exception from the option lookups or from the callback calls
                            // ends here and yields false. The exit debug messages below still run.
                            returnValue = false;
                        }

                        string MessageExitCustom = string.Format("Finished execution of custom implementation. ReturnValue: {0}", returnValue);
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(MessageExitCustom);
                        }

                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "GetAuthCredentials", this.HandlerName, MessageExitCustom, string.Join("\n\n", LogStrings)));
                        }
                    }

                    // Both arms log the same debug line and return the same value, so the result
                    // does not depend on which arm runs.
                    if (returnValue)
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
                }
                catch (Exception exc)
                {
                    // Concatenating the exception uses its ToString, so the audit message carries
                    // the type, message and stack trace.
                    string message = "An Exception occurred! Details: " + exc;

                    if (Logger.IsWarnEnabled)
                    {
                        Logger.Warn("An Exception occurred!", exc);
                    }

                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", this.HandlerName, "GetAuthCredentials", this.HandlerName, message, string.Join("\n\n", LogStrings)));
                    }

                    // Returns false after logging. The finally block still runs before the value
                    // reaches CefSharp.
                    return false;
                }
                finally
                {
                    // Summaries are written only for states 1 to 5. Any other value, including 0,
                    // skips straight to the flush.
                    if (logEventHandlingState > 0)
                    {
                        string sLogStrings = "";
                        try
                        {
                            foreach (string logString in LogStrings)
                            {
                                // Each string is prefixed with a blank line. For example, "A" and
                                // "B" produce "\n\nA\n\nB", which is appended directly after the
                                // summary sentence.
                                sLogStrings = sLogStrings + "\n\n" + logString;
                            }
                        }
                        catch { }

                        if (logEventHandlingState == 1)
                        {
                            // The summary is the template filled with "allowed.", then the details
                            // and the joined log strings. It goes to the Info log and is written
                            // as an Allow permission entry.
                            string logEventAction = string.Format(logEventActionSuffix, "allowed.");
                            if (!string.IsNullOrEmpty(logEventActionDetails))
                            {
                                logEventAction = logEventAction + "\n\n" + logEventActionDetails;
                            }

                            if (!string.IsNullOrEmpty(sLogStrings))
                            {
                                logEventAction += sLogStrings;
                            }

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(logEventAction);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", this.HandlerName, "GetAuthCredentials", this.HandlerName, logEventAction, string.Join("\n\n", LogStrings)));
                            }
                        }
                        else if (logEventHandlingState == 2)
                        {
                            // Same layout as the Allow case, but filled with "denied." and written
                            // as a Deny permission entry.
                            string logEventAction = string.Format(logEventActionSuffix, "denied.");
                            if (!string.IsNullOrEmpty(logEventActionDetails))
                            {
                                logEventAction = logEventAction + "\n\n" + logEventActionDetails;
                            }

                            if (!string.IsNullOrEmpty(sLogStrings))
                            {
                                logEventAction += sLogStrings;
                            }

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(logEventAction);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", this.HandlerName, "GetAuthCredentials", this.HandlerName, logEventAction, string.Join("\n\n", LogStrings)));
                            }
                        }
                        else if (logEventHandlingState == 3)
                        {
                            // States 3 and 4 produce identical text and the Uncertain label.
                            // Unlike Allow and Deny, they never append logEventActionDetails.
                            string logEventAction = string.Format(logEventActionSuffix, "denied, but experienced failure during execution of actions.") + sLogStrings;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(logEventAction);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", this.HandlerName, "GetAuthCredentials", this.HandlerName, logEventAction, string.Join("\n\n", LogStrings)));
                            }
                        }
                        else if (logEventHandlingState == 4)
                        {
                            string logEventAction = string.Format(logEventActionSuffix, "denied, but experienced failure during execution of actions.") + sLogStrings;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(logEventAction);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", this.HandlerName, "GetAuthCredentials", this.HandlerName, logEventAction, string.Join("\n\n", LogStrings)));
                            }
                        }
                        else if (logEventHandlingState == 5)
                        {
                            // Uses the Breach label. The log strings follow the template text
                            // directly, with no details added.
                            string logEventAction = string.Format(logEventActionSuffix, "breached. The identified sitituation should have been avoided by other protective blockings. ") + sLogStrings;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(logEventAction);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", this.HandlerName, "GetAuthCredentials", this.HandlerName, logEventAction, string.Join("\n\n", LogStrings)));
                            }
                        }
                    }

                    // flushing result auditsystem entries
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        // The Exit entry is logged before Flush so that it is in the cache when
                        // the flush happens.
                        auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", this.HandlerName, "GetAuthCredentials", this.HandlerName, "Exit"));
                        // After the flush, the exit exception hook runs inside finally. An
                        // exception it throws replaces whatever value the try or catch was
                        // returning and propagates to the caller. The exit delay runs only if that
                        // hook does not throw.
                        auditEntryCache.Flush();
                    }

                    // insert exception handling based on config
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRequestHandler-GetAuthCredentials", "ThrowExceptionAtExit");

                    // insert delay handling based on config
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomRequestHandler-GetAuthCredentials", "SleepAtExit");
                }
            }
        }
    }
}

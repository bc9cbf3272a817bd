/*
 * Handles CefSharp's notice that the main frame's document object has been created, wrapping the
 * call in tracing, logging and audit-system entries. The steps run in a fixed order: audit
 * entrance entries, the configured entrance delay and exception, an optional configured exception
 * inside the guarded body, then collection and logging of the two arguments. A configuration
 * switch then chooses between calling the CefSharp base handler and a custom branch that only
 * logs. A finally block writes an outcome summary for a non-zero flag, records the exit, flushes
 * the audit cache, and applies the configured exit exception and delay. The static logger and the
 * per-instance handler name and helper object are shared by every log and audit call here.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;

using CefSharp;

using Config = TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers
{
    partial class CustomRequestHandler : CefSharp.Handler.RequestHandler, IRequestHandler
    {
        // Global variables //
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(CustomRequestHandler));

        // Attributes //
        string HandlerName = "CustomRequestHandler";
        /// <summary>
        /// Helper used for the configured delays, the configured exceptions and the formatting of
        /// argument values; each handler instance creates its own.
        /// </summary>
        HelperMethods HelperMethods = new HelperMethods();


        /// <summary>
        /// Override that CefSharp calls once the main frame's document exists. It returns nothing,
        /// so all of its output is logging and audit entries, and the base handler is called only
        /// when the configuration asks for it.
        /// </summary>
        protected override void OnDocumentAvailableInMainFrame(IWebBrowser chromiumWebBrowser, IBrowser browser)
        {
            // Tracer scope around the whole method; the using block disposes it even when an
            // exception leaves the method.
            using (TeltaNia.Common.Logging.Tracer.GetTracer(Logger))
            {
                // Init variables //
                Dictionary<string, Tuple<string, Type, object>> LogVariables = new Dictionary<string, Tuple<string, Type, object>>();
                // Formatted argument strings, filled once and then reused by the verbose log, by
                // the detail field of every later audit entry and by the finally summary.
                List<string> LogVariablesValues = new List<string>();

                // Local, so each call gets its own audit cache. It stays null unless audit logging
                // is both enabled and activated, and every later audit step checks for null before
                // writing.
                TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.AuditEntryCache _AuditEntryCache = null;

                // Method logging into the audit system //
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _AuditEntryCache == null)
                {
                    // Created only when both audit switches are on; the entries written to it are
                    // flushed in the finally block.
                    _AuditEntryCache = new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.AuditEntryCache();
                    // The entrance Flow entry is recorded before the configured entrance delay and
                    // exception are applied.
                    _AuditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Flow", "-", HandlerName, "OnDocumentAvailableInMainFrame", HandlerName, "Entrance"));
                    // The Insight entry carries a fixed text, assembled from literal strings, that
                    // gives the method's name, signature, identifier and purpose.
                    _AuditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Insight", "-", HandlerName, "OnDocumentAvailableInMainFrame", HandlerName, $"Code Insight\n\nMethod Name:\n{"OnDocumentAvailableInMainFrame"}\n\nMethod Signature:\n{"void OnDocumentAvailableInMainFrame(IWebBrowser chromiumWebBrowser, IBrowser browser)"}\n\nMethod Identifier:\n{"BrowserWindow-CustomRequestHandler-OnDocumentAvailableInMainFrame"}\n\nMethod information:\n{"Called on the CEF UI thread when the window.document object of the main frame has been created."}\n\n{"-"}\n\nReturn Value:\n{"N/A"}"));
                }

                // Delay and exception options at entrance of method //
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomRequestHandler-OnDocumentAvailableInMainFrame", "SleepAtEntrance");
                // The entrance delay and exception sit outside the try. An exception thrown here
                // leaves the method before the finally block, so the cache created above gets no
                // Exit entry and no Flush.
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRequestHandler-OnDocumentAvailableInMainFrame", "ThrowExceptionAtEntrance");


                // Flag: 0 - inconclusive, 1 - allowed, 2 - denied, 3 - denied with fail during action, 4 - action allowed with fail during action, 5 - breach
                int flag = 0;
                // Format template for the finally summary; {0} receives the outcome text, so flag
                // 1 gives "Document available in main frame allowed.".
                string methodMessage = "Document available in main frame {0}.";
                // Optional extra text; the summaries for flags 1 and 2 append it only when it is
                // not null or empty.
                string extraMsg = null;

                // From here on, any exception, including the configured ThrowExceptionInExecution,
                // is caught below, logged as a warning and not rethrown to CefSharp.
                try
                {
                    // Fire exception if configured //
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRequestHandler-OnDocumentAvailableInMainFrame", "ThrowExceptionInExecution");


                    // If trace is enabled or audit system then obtain variables to log //
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _AuditEntryCache != null))
                    {
                        // If detail logging is enabled then gather data //
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _AuditEntryCache != null))
                        {
                            // Populate list with variables to log //
                            LogVariables.Add("chromiumWebBrowser", new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            // Arguments are gathered when verbose logging is on with detail
                            // logging set to "True" in any case, or when the audit cache exists.
                            // Otherwise LogVariables stays empty and nothing is formatted. The
                            // first item of each tuple is left null.
                            LogVariables.Add("browser", new Tuple<string, Type, object>(null, typeof(IBrowser), browser));
                        }
                    }


                    // Parse and send data //
                    try
                    {
                        // Each collected argument is formatted through the helper under the method
                        // identifier, so with both arguments collected this yields up to two
                        // strings.
                        foreach (string key in LogVariables.Keys)
                        {
                            // If expected type is used then log //
                            if (LogVariables[key] != null && LogVariables[key].Item2 != null && LogVariables[key] != null)
                            {
                                // The empty catch below swallows formatting exceptions, so a
                                // failure ends the loop and the method continues with whatever
                                // strings were already added.
                                LogVariablesValues.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomRequestHandler-OnDocumentAvailableInMainFrame", LogVariables[key], null, true));
                            }
                        }
                    }
                    catch { }


                    // If verbose logging enabled then send variables //
                    if (Logger.IsVerboseEnabled)
                    {
                        // Verbose output also needs detail logging. When values were collected
                        // only because of the audit system, they go to the audit cache but not to
                        // the verbose log.
                        if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            foreach (string variableValue in LogVariablesValues)
                            {
                                Logger.Verbose(variableValue);
                            }
                        }
                    }

                    // Audit System //
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _AuditEntryCache != null)
                    {
                        foreach (string variableValue in LogVariablesValues)
                        {
                            // Each argument string becomes its own Debug audit entry, written
                            // before the implementation branch is chosen.
                            _AuditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Debug", "-", HandlerName, "OnDocumentAvailableInMainFrame", HandlerName, variableValue));
                        }
                    }


                    // Check if its configured to use standard implementation then execute standard implementation, otherwise custom //
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomRequestHandler-OnDocumentAvailableInMainFrame-UseDefaultImplementation") && Config.WindowsClientConfigOptions["BrowserWindow-CustomRequestHandler-OnDocumentAvailableInMainFrame-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // Log the execution of the method, if debug logging is enabled //
                        string aboutToExecuteMessage = $"Configured to use default implementation.";
                        // The default branch is taken only when the UseDefaultImplementation
                        // option exists, is not null and equals "True" ignoring case. Any other
                        // value, such as "yes", selects the custom branch.
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(aboutToExecuteMessage);
                        }

                        // Audit System //
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _AuditEntryCache != null)
                        {
                            // The final argument joins all argument strings with blank lines, so
                            // strings A and B become "A\n\nB"; with none collected it is an empty
                            // string.
                            _AuditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Debug", "-", HandlerName, "OnDocumentAvailableInMainFrame", HandlerName, aboutToExecuteMessage, string.Join("\n\n", LogVariablesValues)));
                        }


                        // Default implementation //
                        try
                        {
                            // Calls CefSharp's own handler. Its exception is caught here so the
                            // finished message still follows, and only a fixed warning text is
                            // logged, without the exception object.
                            base.OnDocumentAvailableInMainFrame(chromiumWebBrowser, browser);
                        }
                        catch (Exception ex)
                        {
                            string aboutDefaultImplementationExceptionMessage = $"An Exception ocurred while executing default implementation!";
                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(aboutDefaultImplementationExceptionMessage);
                            }

                            // Audit System //
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _AuditEntryCache != null)
                            {
                                _AuditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Warn", "-", HandlerName, "OnDocumentAvailableInMainFrame", HandlerName, aboutDefaultImplementationExceptionMessage, string.Join("\n\n", LogVariablesValues)));
                            }
                        }

                        // Log the execution of method as done, if debug logging is enabled //
                        string doneExecutingMessage = $"Finished execution of default implementation.";
                        // Reached after the base call whether it succeeded or threw, so the
                        // finished message does not by itself mean success.
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(doneExecutingMessage);
                        }

                        // Audit System //
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _AuditEntryCache != null)
                        {
                            // This Debug entry closes the default branch, so the audit trail shows
                            // about-to-execute, an optional Warn, then finished.
                            _AuditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Debug", "-", HandlerName, "OnDocumentAvailableInMainFrame", HandlerName, doneExecutingMessage, string.Join("\n\n", LogVariablesValues)));
                        }
                    }
                    else
                    {
                        // Log the execution of the method, if debug logging is enabled //
                        string aboutToExecuteMessage = $"Configured to use custom implementation.";
                        // The custom branch is taken when the option is missing, null or anything
                        // other than "True".
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(aboutToExecuteMessage);
                        }

                        // Audit System //
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _AuditEntryCache != null)
                        {
                            _AuditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Debug", "-", HandlerName, "OnDocumentAvailableInMainFrame", HandlerName, aboutToExecuteMessage, string.Join("\n\n", LogVariablesValues)));
                        }


                        // Custom implementation //
                        try
                        {
                            // Nothing to do //
                            string customImplementationMessage = $"Nothing to do.";
                            // The custom implementation does no work beyond logging "Nothing to
                            // do." at Info level and to the audit cache.
                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(customImplementationMessage);
                            }

                            // Audit System //
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _AuditEntryCache != null)
                            {
                                // An Info audit entry, unlike the Debug entries around it, so it
                                // appears under a different category.
                                _AuditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Info", "-", HandlerName, "OnDocumentAvailableInMainFrame", HandlerName, customImplementationMessage, string.Join("\n\n", LogVariablesValues)));
                            }
                        }
                        catch (Exception ex)
                        {
                            // Mirrors the default branch's handler: a fixed warning text without
                            // the exception details.
                            string aboutCustomImplementationExceptionMessage = $"An Exception ocurred while executing custom implementation!";
                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(aboutCustomImplementationExceptionMessage);
                            }

                            // Audit System //
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _AuditEntryCache != null)
                            {
                                _AuditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Warn", "-", HandlerName, "OnDocumentAvailableInMainFrame", HandlerName, aboutCustomImplementationExceptionMessage, string.Join("\n\n", LogVariablesValues)));
                            }
                        }

                        // Log the execution of method as done, if debug logging is enabled //
                        string doneExecutingMessage = $"Finished execution of custom implementation.";
                        // As in the default branch, the finished message follows whether or not
                        // the custom block threw.
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(doneExecutingMessage);
                        }

                        // Audit System //
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _AuditEntryCache != null)
                        {
                            _AuditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Debug", "-", HandlerName, "OnDocumentAvailableInMainFrame", HandlerName, doneExecutingMessage, string.Join("\n\n", LogVariablesValues)));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Unlike the inner handlers, this message embeds the full exception text from
                    // ToString, including the stack trace, for the audit entry.
                    string exceptionMessage = $"An Exception occurred! Details: {ex.ToString()}";
                    // Log exception //
                    if (Logger.IsWarnEnabled)
                    {
                        // The logger gets the exception object separately, next to a short fixed
                        // message.
                        Logger.Warn($"An Exception occurred!", ex);
                    }

                    // Audit System //
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _AuditEntryCache != null)
                    {
                        // This Warn entry is the only audit record of an execution failure; the
                        // method then goes on to the finally block as usual.
                        _AuditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Warn", "-", HandlerName, "OnDocumentAvailableInMainFrame", HandlerName, exceptionMessage, string.Join("\n\n", LogVariablesValues)));
                    }
                }
                finally
                {
                    // With flag 0 (inconclusive) the whole summary is skipped and only the exit
                    // steps below run.
                    if (flag > 0)
                    {
                        // Parse log variables into one string //
                        string logVariablesValuesString = "";
                        try
                        {
                            foreach (string variableValueStr in LogVariablesValues)
                            {
                                // Each value is prefixed with a blank line, so A and B give
                                // "\n\nA\n\nB", which can be appended straight after the message.
                                logVariablesValuesString += "\n\n" + variableValueStr;
                            }
                        }
                        catch { }


                        // Based on flag value submit specific debug msg //
                        // Allowed action: 1
                        if (flag == 1)
                        {
                            // For flag 1 the summary is the template with "allowed.", followed by
                            // extraMsg and then the argument string, each only if non-empty.
                            string debugMessage = string.Format(methodMessage, "allowed.");
                            if (!string.IsNullOrEmpty(extraMsg))
                            {
                                debugMessage += "\n\n" + extraMsg;
                            }
                            if (!string.IsNullOrEmpty(logVariablesValuesString))
                            {
                                debugMessage += logVariablesValuesString;
                            }

                            // Log output if info logging is enabled //
                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(debugMessage);
                            }

                            // Audit System //
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _AuditEntryCache != null)
                            {
                                // Permission entry with outcome Allow. Flag 2 writes Deny, flags 3
                                // and 4 write Uncertain, and flag 5 writes Breach.
                                _AuditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Permission", "Allow", HandlerName, "OnDocumentAvailableInMainFrame", HandlerName, debugMessage, string.Join("\n\n", LogVariablesValues)));
                            }
                        }
                        // Denied action: 2
                        else if (flag == 2)
                        {
                            string debugMessage = string.Format(methodMessage, "denied.");
                            if (!string.IsNullOrEmpty(extraMsg))
                            {
                                debugMessage += "\n\n" + extraMsg;
                            }
                            if (!string.IsNullOrEmpty(logVariablesValuesString))
                            {
                                debugMessage += logVariablesValuesString;
                            }


                            // Log output if info logging is enabled //
                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(debugMessage);
                            }

                            // Audit System //
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _AuditEntryCache != null)
                            {
                                // Same layout as the flag 1 entry; only the outcome text and the
                                // Deny value differ.
                                _AuditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Permission", "Deny", HandlerName, "OnDocumentAvailableInMainFrame", HandlerName, debugMessage, string.Join("\n\n", LogVariablesValues)));
                            }
                        }
                        // Denied action with failure in execution of actions: 3
                        else if (flag == 3)
                        {
                            // Flags 3 to 5 append the argument string without a check and do not
                            // add extraMsg.
                            string debugMessage = string.Format(methodMessage, "denied, but experienced failure during execution of actions.") + logVariablesValuesString;


                            // Log output if info logging is enabled //
                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(debugMessage);
                            }

                            // Audit System //
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _AuditEntryCache != null)
                            {
                                // Uncertain records a denial whose follow-up actions failed.
                                _AuditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Permission", "Uncertain", HandlerName, "OnDocumentAvailableInMainFrame", HandlerName, debugMessage, string.Join("\n\n", LogVariablesValues)));
                            }
                        }
                        // Allowed action event though action failed: 4
                        else if (flag == 4)
                        {
                            string debugMessage = string.Format(methodMessage, "denied, but experienced failure during execution of actions.") + logVariablesValuesString;


                            // Log output if info logging is enabled //
                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(debugMessage);
                            }

                            // Audit System //
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _AuditEntryCache != null)
                            {
                                _AuditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Permission", "Uncertain", HandlerName, "OnDocumentAvailableInMainFrame", HandlerName, debugMessage, string.Join("\n\n", LogVariablesValues)));
                            }
                        }
                        // A breach of blocking opportunity happened: 5
                        else if (flag == 5)
                        {
                            string debugMessage = string.Format(methodMessage, "breached. The identified sitituation should have been avoided by other protective blockings. ") + logVariablesValuesString;


                            // Log output if info logging is enabled //
                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(debugMessage);
                            }

                            // Audit System //
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _AuditEntryCache != null)
                            {
                                // Breach entries still go through the Info log level, not a higher
                                // severity.
                                _AuditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Permission", "Breach", HandlerName, "OnDocumentAvailableInMainFrame", HandlerName, debugMessage, string.Join("\n\n", LogVariablesValues)));
                            }
                        }
                    }

                    // Method logging into the audit system //
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _AuditEntryCache != null)
                    {
                        // The Exit entry and Flush are in the finally block, so they follow both
                        // normal completion and a caught exception, but only when the cache was
                        // created.
                        _AuditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Flow", "-", HandlerName, "OnDocumentAvailableInMainFrame", HandlerName, "Exit"));
                        // No audit entries are added after this flush. The configured exit
                        // exception and delay come afterwards, so an exception thrown there
                        // reaches the caller with the audit log already flushed.
                        _AuditEntryCache.Flush();
                    }

                    // Fire exception if configured //
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRequestHandler-OnDocumentAvailableInMainFrame", "ThrowExceptionAtExit");
                    // Delay after method execution if configured so //
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomRequestHandler-OnDocumentAvailableInMainFrame", "SleepAtExit");
                }
            }
        }
    }
}

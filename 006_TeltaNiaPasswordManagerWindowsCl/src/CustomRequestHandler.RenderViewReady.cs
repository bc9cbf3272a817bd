/*
 * Handles CEF's notice that a browser's render view is ready for IPC messages, wrapping a trivial
 * body in the common trace, verbose-log and audit scaffolding. A new audit entry cache is created
 * for each call, and only when the audit system is both enabled and activated; every later audit
 * write checks that same pair of flags and the cache. Configuration decides whether CefSharp's
 * base handler runs or the custom branch runs, and the custom branch only logs. The finally block
 * writes the permission exit status, writes an Exit entry, flushes the audit cache, and then runs
 * the configured exit hooks for throwing and sleeping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CefSharp;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using log4net;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers
{
    /// <summary>
    /// Class CustomRequestHandler.
    /// </summary>
    /// <seealso cref="CefSharp.Handler.RequestHandler" />
    internal partial class CustomRequestHandler : CefSharp.Handler.RequestHandler, IRequestHandler
    {

        #region method overloads

        /// <summary>
        /// Called on the CEF UI thread when the render view associated with browser is ready to receive/handle
        /// IPC messages in the render process.
        /// </summary>
        protected override void OnRenderViewReady(IWebBrowser chromiumWebBrowser, IBrowser browser)
        {
            // The tracer is disposed when control leaves the using block, so it also covers the
            // exception path and the finally block.
            using (var tracer = Tracer.GetTracer(Logger))
            {
                #region local variables and parameter tracking

                // Collection for holding function parameters.
                Dictionary<string, Tuple<string, Type, object>> functionParameters = new Dictionary<string, Tuple<string, Type, object>>() {};
                // Holds the formatted parameter strings that are reused as detail text on every
                // later audit entry. It stays empty when parameters were not recorded, so the
                // later string.Join calls yield an empty string.
                List<string> loggedFunctionParameters = new List<string>();

                // Audit entry cache, only created when audit logging is enabled.
                Common.AuditSystem.AuditEntryCache auditEntryCache = null;

                // If configured to use the audit system, ensure one exists before we do anything.
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache == null)
                {
                    // Instantiate the audit system writer.
                    auditEntryCache = new Common.AuditSystem.AuditEntryCache();
                    // Log entrance.
                    auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry(DAuditTypes.Flow.ToString(), "-", HandlerName, "OnRenderViewReady", HandlerName, "Entrance", null));
                    // Log insight.
                    auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Insight", "-", HandlerName, "OnRenderViewReady", HandlerName, $"Code Insight\n\nMethod Name:\n{"OnRenderViewReady"}\n\nMethod Signature:\n{"void OnRenderViewReady(IWebBrowser chromiumWebBrowser, IBrowser browser)"}\n\nMethod Identifier:\n{"BrowserWindow-CustomRequestHandler-OnRenderViewReady"}\n\nMethod information:\n{"Called on the CEF UI thread when the render view associated with browser is ready to receive/handle IPC messages in the render process."}\n\n{"-"}\n\nReturn Value:\n{"N/A"}", null));
                }
                
                // Execution Workflow - Step 1: Setup Debug and Control Flow Functionality - new implementation
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomRequestHandler-OnRenderViewReady", "SleepAtEntrance" ); HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRequestHandler-OnRenderViewReady", "ThrowExceptionAtEntrance" );

                // PermissonCheck - Section to determine default exit code to make it available to the finally block - new implementation.
                int checkExit_CustomRequestHandler_OnRenderViewReady = (int) PermissionCheckCodes.Uninitiated;
                // Composite format whose {0} placeholder is filled in the finally block with the
                // outcome text, for example "Render View ready allowed."
                string checkDescription_Success_CustomRequestHandler_OnRenderViewReady = "Render View ready {0}.";
                // The finally block appends this failure text only when it is non-empty, so while
                // it stays null it adds nothing.
                string checkDescription_Failure_CustomRequestHandler_OnRenderViewReady = null;
                
                #endregion


                // Only exceptions raised from here on are caught and logged. The entrance hooks
                // above run before this try, so an exception from them leaves the method without
                // the Exit entry or the audit flush.
                try
                {
                    #region step 3: check additional debug and audit system preconditions that could raise exceptions (e.g. database locked01)
                    
                    // A configured throw here lands in the catch below, which tests the exception
                    // path while the finally block still flushes the audit cache.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRequestHandler-OnRenderViewReady", "ThrowExceptionInExecution" );
                    
                    // Check evaluation of logging condition and parameter checks for logging.
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null))
                    {
                        // Check detail logging or audit logging flag state.
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))|| (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null))
                        {
                            // Each tuple holds a null name, the declared type and the value. An
                            // entry is added only when verbose logging has the detail flag set to
                            // "True", or when audit logging is active. With verbose logging on but
                            // the detail flag off and audit off, the dictionary stays empty.
                            functionParameters.Add("chromiumWebBrowser", new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            // Add throws on a duplicate key, so each parameter may be registered
                            // only once per call.
                            functionParameters.Add("browser", new Tuple<string, Type, object>(null, typeof(IBrowser), browser));
                        }
                    }

                    // Log function parameters if existing.
                    // The parameters may have no value, but the types should be known, errors are ignored.
                    try { foreach (string logEntry in functionParameters.Keys) if (functionParameters[logEntry] != null && functionParameters[logEntry].Item2 != null && functionParameters[logEntry].Item2 != default(Type)) loggedFunctionParameters.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomRequestHandler-OnRenderViewReady", functionParameters[logEntry], null, true)); } catch { }

                    // Verbose output needs both the verbose level and the detail flag. Audit
                    // logging alone can fill the list without anything going to the log file.
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) foreach (string loggedFunctionParameter in loggedFunctionParameters) Logger.Verbose(loggedFunctionParameter);
                    // Each formatted parameter becomes its own Debug audit entry with no detail
                    // text, on top of being appended as detail to the later entries.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null) foreach (string loggedFunctionParameter in loggedFunctionParameters) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry(DAuditTypes.Debug.ToString(), "-", HandlerName, "OnRenderViewReady", HandlerName, loggedFunctionParameter, null));

                    #endregion


                    #region step 4: select implementation and log start of implementation execution

                    // Use base implementation or custom implementation.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomRequestHandler-OnRenderViewReady-UseDefaultImplementation") && Config.WindowsClientConfigOptions["BrowserWindow-CustomRequestHandler-OnRenderViewReady-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // The option must exist and equal "True" in any letter case. A missing
                        // option or any other value selects the custom branch.
                        string message = "Configured to use default implementation.";
                        if (Logger.IsDebugEnabled) Logger.Debug(message);
                        // Each audit entry in this method gets the parameter strings joined with
                        // blank lines as its detail text.
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry(DAuditTypes.Debug.ToString(), "-", HandlerName, "OnRenderViewReady", HandlerName, message, string.Join("\n\n", loggedFunctionParameters)));

                        #endregion


                        #region step 5: execute default implementation
                        
                        // Wraps only the base call, so a failure there is reported as a warning
                        // and the step 6 completion logging still runs.
                        try
                        {
                            // Runs CefSharp's own RequestHandler behaviour for this callback.
                            base.OnRenderViewReady(chromiumWebBrowser, browser);
                        }
                        catch (Exception e)
                        {
                            // Neither the warning log nor the audit entry receives the exception
                            // object, so the stack trace is not recorded on this path.
                            message = $"An Exception ocurred while executing default implementation!";
                            if (Logger.IsWarnEnabled) Logger.Warn(message);
                            // The audit entry uses the Warn type to match the log level, with the
                            // parameter list as detail.
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry(DAuditTypes.Warn.ToString(), "-", HandlerName, "OnRenderViewReady", HandlerName, message, string.Join("\n\n", loggedFunctionParameters)));
                        }
                        
                        
                        #endregion


                        #region step 6: log completion of default implementation execution

                        // Logged whether or not the base call threw, so this message alone does
                        // not show success.
                        message = $"Finished execution of default implementation.";
                        if (Logger.IsDebugEnabled) Logger.Debug(message);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry(DAuditTypes.Debug.ToString(), "-", HandlerName, "OnRenderViewReady", HandlerName, message, string.Join("\n\n", loggedFunctionParameters)));
                    }
                    else
                    {
                        // The custom branch never calls the base implementation.
                        string message = "Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled) Logger.Debug(message);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry(DAuditTypes.Debug.ToString(), "-", HandlerName, "OnRenderViewReady", HandlerName, message, string.Join("\n\n", loggedFunctionParameters)));

                        #endregion


                        #region step 7: execute custom implementation

                        // The custom body sits in its own try so that a failure is logged as a
                        // warning and the step 8 completion logging still follows.
                        try
                        {
                            // Custom implementation of the method as defined in the class.
                            message = $"Nothing to do.";
                            // The custom behaviour is only this Info message, with a matching Info
                            // audit entry.
                            if (Logger.IsInfoEnabled) Logger.Info(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry(DAuditTypes.Info.ToString(), "-", HandlerName, "OnRenderViewReady", HandlerName, message, string.Join("\n\n", loggedFunctionParameters)));
                        }
                        catch (Exception e)
                        {
                            // As in the default branch, the exception details are not passed on
                            // here.
                            message = $"An Exception ocurred while executing custom implementation!";
                            if (Logger.IsWarnEnabled) Logger.Warn(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry(DAuditTypes.Warn.ToString(), "-", HandlerName, "OnRenderViewReady", HandlerName, message, string.Join("\n\n", loggedFunctionParameters)));
                        }

                        #endregion


                        #region step 8: log completion of custom implementation execution

                        // Written after either outcome of the custom try block.
                        message = $"Finished execution of custom implementation.";
                        if (Logger.IsDebugEnabled) Logger.Debug(message);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry(DAuditTypes.Debug.ToString(), "-", HandlerName, "OnRenderViewReady", HandlerName, message, string.Join("\n\n", loggedFunctionParameters)));
                    }


                    #endregion


                    #region step 9: exit
                    

                    // Returning inside the try still runs the finally block, so the exit status,
                    // Exit entry and flush happen on the normal path too.
                    return;
                    

                    #endregion
                }
                catch (Exception e)
                {
                    #region step EX-10: catch unexpected execution exceptions, exit and log failure
                    

                    // The logger receives the exception object, while the audit entry below gets
                    // its full text through ToString.
                    if (Logger.IsWarnEnabled) Logger.Warn("An Exception occurred!", e);
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry(DAuditTypes.Warn.ToString(), "-", HandlerName, "OnRenderViewReady", HandlerName, "An Exception occurred! Details: " + e.ToString(), string.Join("\n\n", loggedFunctionParameters)));
                    // The exception is absorbed here, so the caller sees a normal return unless
                    // the finally block itself throws.
                    return;


                    #endregion
                }
                finally
                {
                    #region step 11: log exit status

                    // Omit log debug message if not modified.
                    if (checkExit_CustomRequestHandler_OnRenderViewReady > (int) PermissionCheckCodes.Uninitiated)
                    {
                        // Builds a suffix in which each parameter string is preceded by a blank
                        // line. For example, entries "A" and "B" give "\n\nA\n\nB", and no entries
                        // give an empty string.
                        string loggedResultsChecking = "";
                        try { foreach (string logEntry in loggedFunctionParameters) loggedResultsChecking += "\n\n" + logEntry; }catch {}
                            
                        // The exit code picks both the outcome wording and the audit state (Allow,
                        // Deny, Uncertain or Breach). The audit type is always Permission.
                        if (checkExit_CustomRequestHandler_OnRenderViewReady == (int) PermissionCheckCodes.Allow)
                        {
                            // Filling {0} with "allowed." gives "Render View ready allowed.",
                            // which is then extended by the optional failure text and the
                            // parameter suffix.
                            string message = string.Format(checkDescription_Success_CustomRequestHandler_OnRenderViewReady, "allowed.");
                            // The failure text is separated by a blank line, and the parameter
                            // suffix always comes last.
                            if (!string.IsNullOrEmpty(checkDescription_Failure_CustomRequestHandler_OnRenderViewReady)) message = message + "\n\n" + checkDescription_Failure_CustomRequestHandler_OnRenderViewReady;
                            if (!string.IsNullOrEmpty(loggedResultsChecking)) message += loggedResultsChecking;
                            if (Logger.IsInfoEnabled) Logger.Info(message);
                            // Permission audit entries carry the outcome state in the second
                            // field, where the flow and debug entries use "-".
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry(DAuditTypes.Permission.ToString(), DAuditStates.Allow.ToString(), HandlerName, "OnRenderViewReady", HandlerName, message, string.Join("\n\n", loggedFunctionParameters)));
                        }
                        else if (checkExit_CustomRequestHandler_OnRenderViewReady == (int) PermissionCheckCodes.Deny)
                        {
                            // The deny branch reuses the success template with "denied." and is
                            // recorded with the Deny audit state.
                            string message = string.Format(checkDescription_Success_CustomRequestHandler_OnRenderViewReady, "denied.");
                            if (!string.IsNullOrEmpty(checkDescription_Failure_CustomRequestHandler_OnRenderViewReady)) message = message + "\n\n" + checkDescription_Failure_CustomRequestHandler_OnRenderViewReady;
                            if (!string.IsNullOrEmpty(loggedResultsChecking)) message += loggedResultsChecking;
                            if (Logger.IsInfoEnabled) Logger.Info(message);
                            // Same layout as the allow entry, except that the state is Deny.
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry(DAuditTypes.Permission.ToString(), DAuditStates.Deny.ToString(), HandlerName, "OnRenderViewReady", HandlerName, message, string.Join("\n\n", loggedFunctionParameters)));
                        }
                        else if (checkExit_CustomRequestHandler_OnRenderViewReady == (int) PermissionCheckCodes.UncertainDueToInternalError)
                        {
                            // In the internal-error case the failure description is not appended,
                            // only the parameter suffix.
                            string message = string.Format(checkDescription_Success_CustomRequestHandler_OnRenderViewReady, "denied, but experienced failure during execution of actions.") + loggedResultsChecking;
                            if (Logger.IsInfoEnabled) Logger.Info(message);
                            // This case is recorded with the Uncertain state.
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry(DAuditTypes.Permission.ToString(), DAuditStates.Uncertain.ToString(), HandlerName, "OnRenderViewReady", HandlerName, message, string.Join("\n\n", loggedFunctionParameters)));
                        }
                        else if (checkExit_CustomRequestHandler_OnRenderViewReady == (int) PermissionCheckCodes.UncertainDueToValidationFailure)
                        {
                            // Produces the same text and Uncertain state as the internal-error
                            // case, so the two cannot be told apart in the logs.
                            string message = string.Format(checkDescription_Success_CustomRequestHandler_OnRenderViewReady, "denied, but experienced failure during execution of actions.") + loggedResultsChecking;
                            if (Logger.IsInfoEnabled) Logger.Info(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry(DAuditTypes.Permission.ToString(), DAuditStates.Uncertain.ToString(), HandlerName, "OnRenderViewReady", HandlerName, message, string.Join("\n\n", loggedFunctionParameters)));
                        }
                        else if (checkExit_CustomRequestHandler_OnRenderViewReady == (int) PermissionCheckCodes.Breach)
                        {
                            // The breach wording is recorded with the Breach audit state and the
                            // parameter suffix, again without the failure description.
                            string message = string.Format(checkDescription_Success_CustomRequestHandler_OnRenderViewReady, "breached. The identified sitituation should have been avoided by other protective blockings. ") + loggedResultsChecking;
                            if (Logger.IsInfoEnabled) Logger.Info(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry(DAuditTypes.Permission.ToString(), DAuditStates.Breach.ToString(), HandlerName, "OnRenderViewReady", HandlerName, message, string.Join("\n\n", loggedFunctionParameters)));
                        }
                    }


                    #endregion


                    #region step 12: execute additional exit options
                    
                    // Perform audit logging cache flush.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        // The Exit entry is added before the flush so that it is written out
                        // together with the earlier entries of this call.
                        auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry(DAuditTypes.Flow.ToString(), "-", HandlerName, "OnRenderViewReady", HandlerName, "Exit", null));
                        // Flushes the cache, including the Entrance and Insight entries written
                        // before the try block.
                        auditEntryCache.Flush();
                    }
                    
                    // Execution Workflow - Step 13: Exit - new implementation
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRequestHandler-OnRenderViewReady", "ThrowExceptionAtExit" ); HelperMethods.ConfiguredDelay("BrowserWindow-CustomRequestHandler-OnRenderViewReady", "SleepAtExit" );

                    #endregion
                }
            }  
        }


        #endregion

    }
}

/*
 * Handles CefSharp's render-process-terminated callback by wrapping it in configurable tracing,
 * verbose logging and audit recording. Audit entries go into an AuditEntryCache created for this
 * call only when audit logging is both enabled and activated. The cache is flushed once, in the
 * finally block, after the Exit entry. Options keyed by the method identifier string can inject
 * delays and exceptions at entrance, during execution and at exit. A UseDefaultImplementation
 * option chooses between calling the base handler and a custom branch that only logs. The call's
 * argument details become log strings once and are reused by verbose logging, audit entries and
 * the permission summary.
 */
using CefSharp;
using CefSharp.Handler;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers
{
    /// <summary>
    /// Implements IRequestHandler
    /// </summary>
    internal partial class CustomRequestHandler : RequestHandler, IRequestHandler
    {
        /// <summary>
        /// Overridden OnRenderProcessTerminated from RequestHandler
        /// </summary>
        protected override void OnRenderProcessTerminated(IWebBrowser chromiumWebBrowser, IBrowser browser, CefTerminationStatus status)
        {
            // All the work sits inside this using block, so the tracer is disposed on every way
            // out of the method, including an exception thrown by the entrance or exit hooks.
            using (Tracer.GetTracer(Logger))
            {
                // Maps a log key to a tuple of label, declared type and value. Each entry with a
                // non-null type later becomes one formatted string in LogStrings, which every
                // later log and audit message attaches as detail.
                Dictionary<String, Tuple<String, Type, Object>> LogObjects = new Dictionary<String, Tuple<String, Type, Object>>();
                // Filled once by the generation loop below and only read afterwards, so every
                // message of this call carries the same detail text.
                List<String> LogStrings = new List<String>();

                // Outcome read by the finally block. 0 writes no permission entry, 1 means
                // allowed, 2 denied, 3 and 4 uncertain, and 5 breach.
                int PermissionResult = 0;
                // The {0} slot receives the outcome phrase; "allowed." gives "Browser Process
                // termination allowed.".
                String PermissionMessage = "Browser Process termination {0}.";
                // Appended as its own paragraph only for outcomes 1 and 2, and only when
                // non-empty.
                String PermissionDetails = null;

                // Stays null when audit logging is off, so every later "AuditEntryCache != null"
                // test is false and no audit entries are built for this call.
                AuditEntryCache AuditEntryCache = null;
                // Both configuration flags must be true. The null test always passes here, because
                // the local was just set to null.
                if ((Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated) && AuditEntryCache == null)
                {
                    AuditEntryCache = new AuditEntryCache();
                    // Entrance is the first entry of the call. The matching Exit entry is written
                    // in the finally block just before the cache is flushed.
                    AuditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnRenderProcessTerminated", HandlerName, "Entrance", null));
                    // The Insight entry carries a fixed descriptive text block built from literal
                    // strings, not from the runtime arguments.
                    AuditEntryCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, "OnRenderProcessTerminated", HandlerName, "Code Insight\n\nMethod Name:\n" + "OnRenderProcessTerminated" + "\n\nMethod Signature:\n" + "void OnRenderProcessTerminated(IWebBrowser chromiumWebBrowser, IBrowser browser, CefTerminationStatus status)"
                                                    + "\n\nMethod Identifier:\n" + "BrowserWindow-CustomRequestHandler-OnRenderProcessTerminated"
                                                    + "\n\nMethod information:\n" + "Called when the render process terminates unexpectedly."
                                                    + "\n\n" + "-" + "\n\nReturn Value:\n" + "N/A"
                                                , null));
                }

                // These hooks run before the try block. An exception raised here skips the catch
                // and finally below and leaves the method, and the Entrance entries already cached
                // are not flushed by this method.
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomRequestHandler-OnRenderProcessTerminated", "SleepAtEntrance");
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRequestHandler-OnRenderProcessTerminated", "ThrowExceptionAtEntrance");

                try
                {
                    // An exception injected here is caught by the outer catch and logged as a
                    // warning, and the finally block still runs.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRequestHandler-OnRenderProcessTerminated", "ThrowExceptionInExecution");

                    // Argument details are collected only when something will read them: verbose
                    // logging or active audit logging.
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null))
                    {
                        // The detail option is compared to "True" ignoring case. Active audit
                        // logging alone also enables collection, even when verbose logging is off.
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                            && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                            )
                        {
                            // A null label is passed for the browser objects, while the parameters
                            // entry below is labelled "Parameters".
                            LogObjects.Add("chromiumWebBrowser", new Tuple<String, Type, Object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            LogObjects.Add("browser", new Tuple<String, Type, Object>(null, typeof(IBrowser), browser));
                            // The parameters tuple holds two dictionaries. The first carries the
                            // termination status as its enum name, and the second is empty.
                            LogObjects.Add("parameters", new Tuple<String, Type, Object>("Parameters", typeof(Tuple<Dictionary<String, Object>, Dictionary<String, Object>>), new Tuple<Dictionary<String, Object>, Dictionary<String, Object>>(new Dictionary<String, Object>
                            {
                                { "Status", status.ToString() }
                            }, new Dictionary<String, Object>()
                            {
                            })));
                        }
                    }

                    try
                    {
                        // If generating a string throws, the empty catch ends the loop and keeps
                        // only the strings built so far, so a formatting failure never stops the
                        // handler itself.
                        foreach (String LogObjectKey in LogObjects.Keys)
                        {
                            // Entries with a null tuple or a null declared type are skipped rather
                            // than formatted.
                            if (LogObjects[LogObjectKey] != null && LogObjects[LogObjectKey].Item2 != null)
                            {
                                LogStrings.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomRequestHandler-OnRenderProcessTerminated", LogObjects[LogObjectKey], null, true));
                            }
                        }
                    }
                    catch
                    {
                    }

                    // Verbose output needs both the verbose level and the detail option, whereas
                    // the audit path below needs only active audit logging.
                    if (Logger.IsVerboseEnabled
                        && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                        && (Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)))
                    {
                        foreach (String LogString in LogStrings)
                        {
                            Logger.Verbose(LogString);
                        }
                    }
                    if ((Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null))
                    {
                        foreach (String LogString in LogStrings)
                        {
                            // Each detail string becomes its own Debug audit entry, in the order
                            // the keys were enumerated.
                            AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnRenderProcessTerminated", HandlerName, LogString, null));
                        }
                    }

                    // When this option exists and equals "True" ignoring case, the base handler
                    // runs. Any other value, or no option at all, selects the custom branch.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomRequestHandler-OnRenderProcessTerminated-UseDefaultImplementation")
                        && Config.WindowsClientConfigOptions["BrowserWindow-CustomRequestHandler-OnRenderProcessTerminated-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        String DetailMessage = $"Configured to use default implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(DetailMessage); };
                        if ((Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null))
                        {
                            // Unlike the per-string entries above, this entry attaches all detail
                            // strings joined by blank lines as one block.
                            AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnRenderProcessTerminated", HandlerName, DetailMessage, String.Join("\n\n", LogStrings)));
                        }

                        try
                        {
                            // An exception from the base implementation is logged as a warning and
                            // execution continues. It does not reach the outer catch.
                            base.OnRenderProcessTerminated(chromiumWebBrowser, browser, status);
                        }
                        catch (Exception ex)
                        {
                            // The warning names the failure but does not include the exception
                            // text.
                            String warnMessage = $"An Exception ocurred while executing default implementation!"; 
                            if (Logger.IsWarnEnabled) { Logger.Warn(warnMessage); }
                            if ((Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null))
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnRenderProcessTerminated", HandlerName, warnMessage, String.Join("\n\n", LogStrings)));
                            }
                        }

                        // Reached after success and after a caught failure alike, so this message
                        // alone does not prove the base call succeeded.
                        String successMessage = $"Finished execution of default implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(successMessage); }
                        if ((Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null))
                        {
                            AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnRenderProcessTerminated", HandlerName, successMessage, String.Join("\n\n", LogStrings)));
                        }
                    }
                    else
                    {
                        String DetailMessage = $"Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(DetailMessage); };
                        if ((Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null))
                        {
                            AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnRenderProcessTerminated", HandlerName, DetailMessage, String.Join("\n\n", LogStrings)));
                        }

                        try
                        {
                            // The custom branch takes no action on the browser; it only records an
                            // informational message.
                            String infoMessage = $"Nothing to do."; if (Logger.IsInfoEnabled) { Logger.Info(infoMessage); };
                            if ((Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null))
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnRenderProcessTerminated", HandlerName, infoMessage, String.Join("\n\n", LogStrings)));
                            }
                        }
                        catch (Exception ex)
                        {
                            // Mirrors the default branch's handling: log a warning, audit it if
                            // active, then continue to the finished message.
                            String warnMessage = $"An Exception ocurred while executing custom implementation!"; if (Logger.IsWarnEnabled) { Logger.Warn(warnMessage); }
                            if ((Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null))
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnRenderProcessTerminated", HandlerName, warnMessage, String.Join("\n\n", LogStrings)));
                            }
                        }

                        String successMessage = $"Finished execution of custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(successMessage); }
                        if ((Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null))
                        {
                            AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnRenderProcessTerminated", HandlerName, successMessage, String.Join("\n\n", LogStrings)));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The logger receives the exception object, while the audit entry gets its
                    // full text from ex.ToString(). The exception is swallowed, so the caller
                    // never sees a failure raised inside the try block.
                    String exMessage = $"An Exception occurred! Details: {ex.ToString()}"; if (Logger.IsWarnEnabled) { Logger.Warn("An Exception occurred!", ex); }
                    if ((Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null))
                    {
                        AuditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnRenderProcessTerminated", HandlerName, exMessage, String.Join("\n\n", LogStrings)));
                    }
                }
                finally
                {

                    // Permission summaries are written only for outcomes 1 to 5; other values skip
                    // straight to the exit steps.
                    if (PermissionResult > 0)
                    {
                        // Each log string is prefixed by two newlines. With strings A and B,
                        // Details becomes "\n\nA\n\nB", which can be appended straight after the
                        // message sentence.
                        string Details = "";
                        try
                        {
                            foreach (String LogString in LogStrings)
                            {
                                Details = $"{Details}" + "\n\n" + LogString;
                            }
                        }
                        catch
                        { }

                        // Allowed and denied messages put PermissionDetails in its own paragraph
                        // before Details when it is non-empty.
                        if (PermissionResult == 1)
                        {
                            String Message = String.Format(PermissionMessage, "allowed.");
                            if (!String.IsNullOrEmpty(PermissionDetails))
                            {
                                Message = Message + "\n\n" + PermissionDetails;
                            }
                            if (!String.IsNullOrEmpty(Details))
                            {
                                Message += Details;
                            }
                            if (Logger.IsInfoEnabled) { Logger.Info(Message); }
                            if ((Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null))
                            {
                                // Recorded with entry type Permission and outcome Allow, carrying
                                // the joined detail strings as the extra field.
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, "OnRenderProcessTerminated", HandlerName, Message, String.Join("\n\n", LogStrings)));
                            }
                        }
                        else if (PermissionResult == 2)
                        {
                            String Message = String.Format(PermissionMessage, "denied.");
                            if (!String.IsNullOrEmpty(PermissionDetails))
                            {
                                Message = Message + "\n\n" + PermissionDetails;
                            }
                            if (!String.IsNullOrEmpty(Details))
                            {
                                Message += Details;
                            }
                            if (Logger.IsInfoEnabled) { Logger.Info(Message); }
                            if ((Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null))
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, "OnRenderProcessTerminated", HandlerName, Message, String.Join("\n\n", LogStrings)));
                            }
                        }
                        else if (PermissionResult == 3)
                        {
                            // Outcomes 3 and 4 build identical messages and are both audited as
                            // Uncertain.
                            String Message = String.Format(PermissionMessage, "denied, but experienced failure during execution of actions.") + Details;
                            if (Logger.IsInfoEnabled) { Logger.Info(Message); }
                            if ((Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null))
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnRenderProcessTerminated", HandlerName, Message, String.Join("\n\n", LogStrings)));
                            }
                        }
                        else if (PermissionResult == 4)
                        {
                            String Message = String.Format(PermissionMessage, "denied, but experienced failure during execution of actions.") + Details;
                            if (Logger.IsInfoEnabled) { Logger.Info(Message); }
                            if ((Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null))
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnRenderProcessTerminated", HandlerName, Message, String.Join("\n\n", LogStrings)));
                            }
                        }
                        else if (PermissionResult == 5)
                        {
                            // Audited with outcome Breach. The phrase ends in a space, so the
                            // appended Details still begins on its own paragraph.
                            String Message = String.Format(PermissionMessage, "breached. The identified sitituation should have been avoided by other protective blockings. ") + Details;
                            if (Logger.IsInfoEnabled) { Logger.Info(Message); }
                            if ((Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null))
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, "OnRenderProcessTerminated", HandlerName, Message, String.Join("\n\n", LogStrings)));
                            }
                        }

                    }

                    // Exit is written and the cache flushed only when a cache exists, meaning
                    // audit logging was active at entrance.
                    if ((Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null))
                    {
                        AuditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnRenderProcessTerminated", HandlerName, "Exit", null));

                        // Flush runs once, after every entry of this call including Exit has been
                        // cached.
                        AuditEntryCache.Flush();
                    }

                    // Thrown from inside finally, an injected exit exception propagates to the
                    // caller and skips the exit delay on the next line. The audit entries have
                    // already been flushed by then.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRequestHandler-OnRenderProcessTerminated", "ThrowExceptionAtExit");
                    // Runs last, after all logging and flushing, so a configured exit delay holds
                    // the callback's return without holding back any audit output.
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomRequestHandler-OnRenderProcessTerminated", "SleepAtExit");
                }
            }
        }
    }
}

/*
 * Decides, for each resource request the embedded Chromium browser is about to start, which
 * resource request handler CEF should use, and traces that decision to the logger and, when
 * switched on, to the audit system. GetResourceRequestHandler first records entry and code-insight
 * audit entries, then runs the configured entrance delay and throw hooks. It gathers the call's
 * arguments into log lines and picks one of three outcomes from configuration: the base
 * RequestHandler result, null so CEF falls back to default handling, or a new
 * CustomResourceRequestHandler wired to this handler's callbacks. Any failure turns into a null
 * result. The finally block closes the audit trail with an Exit entry and a flush, then runs the
 * exit hooks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CefSharp;
using CefSharp.Handler;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers
{
    /// <summary>
    /// Serves as our customized request handler for the embedded chromium browser
    /// </summary>
    /// <see cref="CefSharp.Handler.RequestHandler"/>
    /// <see cref="IRequestHandler"/>
    internal partial class CustomRequestHandler : RequestHandler
    { 
        /// <inheritdoc />
        protected override IResourceRequestHandler GetResourceRequestHandler(
            IWebBrowser chromiumWebBrowser, 
            IBrowser browser,
            IFrame frame, 
            IRequest request, 
            bool isNavigation, 
            bool isDownload,
            string requestInitiator, 
            ref bool disableDefaultHandling)
        {
            // The tracer is disposed when the method leaves by any path, including an exception
            // from the hooks in the finally block, so the traced scope covers the whole call.
            using (Tracer.GetTracer(Logger))
            {
                // Maps an argument name to a tuple of (optional label, declared type, value);
                // every entry is later turned into one log line. The dictionary is new on each
                // call, so the fixed keys added below cannot collide.
                Dictionary<string, Tuple<string, Type, Object>> DToLog = new Dictionary<string, Tuple<string, Type, Object>>();
                // Log lines built once from DToLog and reused by the verbose logger, by every
                // audit entry as its detail text, and by the outcome messages in the finally
                // block.
                List<string> LogLines = new List<string>();
                // A cache created per call, and only when audit logging is both enabled and
                // activated; every later audit write checks it for null, so with auditing off, no
                // audit entries are produced anywhere in the method.
                AuditEntryCache AuditEntryCache
                = null;
                //LOGTOAUDITSYSTEM
                if (Config.LogToAuditSystemEnabled
                    && Config.LogToAuditSystemActivated
                    && AuditEntryCache == null)
                {
                    // A fresh cache per request, so entries gathered here are written out only by
                    // the Flush in the finally block.
                    AuditEntryCache = new AuditEntryCache();
                    // The Entrance flow entry pairs with the Exit flow entry written in the
                    // finally block; together they bracket this call in the audit trail.
                    AuditEntryCache.LogAuditEntry(
                        new DAuditEntry("Flow", "-", HandlerName,
                            "GetResourceRequestHandler", HandlerName, "Entrance"));

                    // Records a static description of this callback: its name, signature,
                    // identifier, when CEF calls it and what a null return means. The "-" fills
                    // the otherwise unused fifth placeholder.
                    AuditEntryCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName,
                        "GetResourceRequestHandler", HandlerName,
                        String.Format(
                            "Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}",
                            "GetResourceRequestHandler",
                            "IResourceRequestHandler GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling)",
                            "BrowserWindow-CustomRequestHandler-GetResourceRequestHandler",
                            "Called on the CEF IO thread before a resource request is initiated.",
                            "-",
                            "IResourceRequestHandler object. If this callback returns null the same method will be called on the associated IRequestContextHandler, if any.")));
                }
                
                // Entrance delay and throw hooks are keyed by the method identifier plus a hook
                // name. They run before the try, so an exception raised here is not turned into a
                // null result and is not covered by the finally block; it leaves the method while
                // the tracer is disposed.
                HelperMethods.ConfiguredDelay(
                        "BrowserWindow-CustomRequestHandler-GetResourceRequestHandler",
                        "SleepAtEntrance");
                // Unlike the in-execution hook below, an exception thrown here skips the Exit
                // audit entry and the flush.
                HelperMethods.ConfiguredThrowException(
                    "BrowserWindow-CustomRequestHandler-GetResourceRequestHandler",
                    "ThrowExceptionAtEntrance");

                // Outcome code read by the finally block: 0 writes no outcome entry, 1 logs an
                // allow, 2 a deny, 3 and 4 an uncertain deny, 5 a breach.
                int nDbgOutResAct = 0;
                // Filled with "allowed.", "denied." and similar words to form the outcome message,
                // e.g. "Resource Request denied.".
                const string cDbgOutResActFormatStr = "Resource Request {0}.";
                // Optional extra text appended after a blank line to the allow and deny outcome
                // messages; empty or null adds nothing.
                string cDbgOutResActAdditional = null;
                try
                {
                    // Thrown inside the try, so the catch below logs the exception and the method
                    // returns null, and the finally block still writes Exit and flushes.
                    HelperMethods.ConfiguredThrowException(
                        "BrowserWindow-CustomRequestHandler-GetResourceRequestHandler",
                        "ThrowExceptionInExecution");


                    // Argument capture only happens when someone will read it: verbose logging is
                    // on, or an audit cache exists.
                    if (Logger.IsVerboseEnabled
                        || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                    )
                    {
                        // Verbose logging alone is not enough: the DetailLogging option must also
                        // exist and equal "True", compared case-insensitively. An active audit
                        // cache captures the arguments regardless of that option.
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                                && (Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"]
                                    .Equals("True", StringComparison.OrdinalIgnoreCase))) || (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && AuditEntryCache != null))
                        {
                            // Only the browser, the low-level browser and the request are
                            // recorded; frame is not added to the log.
                            DToLog.Add("chromiumWebBrowser", new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            DToLog.Add("browser", new Tuple<string, Type, object>(null, typeof(IBrowser), browser));
                            DToLog.Add("request", new Tuple<string, Type, object>(null, typeof(IRequest), request));
                            // The scalar arguments are packed as strings into the first dictionary
                            // of a pair labelled "Parameters"; the second dictionary is empty.
                            // DisableDefaultHandling is the value on entry, before any base call
                            // can change it.
                            DToLog.Add("parameters", new Tuple<string, Type, object>("Parameters", typeof(Tuple<Dictionary<String, Object>, Dictionary<String, Object>>), new Tuple<Dictionary<String, Object>, Dictionary<String, Object>>(
                                new Dictionary<String, Object>
                                {
                                    {
                                        "IsNavigation", isNavigation
                                            .ToString()
                                    },
                                    {
                                        "IsDownload",
                                        isDownload.ToString
                                            ()
                                    },
                                    {
                                        "RequestInitiator",
                                        requestInitiator
                                    },
                                    {
                                        "DisableDefaultHandling",
                                        disableDefaultHandling
                                            .ToString()
                                    }
                                }, new Dictionary<string, object>())));
                        }
                    }
                    // Formatting failures are swallowed so that a log line that cannot be built
                    // never changes which handler is returned; lines built before the failure are
                    // kept.
                    try
                    {
                        // When the capture above was skipped, DToLog is empty and LogLines stays
                        // empty, so every later join of LogLines produces an empty string.
                        foreach (string key in DToLog.Keys)
                        {
                            // Skips entries with no tuple or no declared type, since the generic
                            // formatter is given that type together with the value.
                            if (DToLog[key] != null && DToLog[key].Item2 != null)
                            {
                                // Each argument becomes one string, tagged with this method's
                                // identifier, passed with a null and true as the last two
                                // arguments.
                                LogLines.Add(HelperMethods.GenerateLogStringGeneric(
                                            "BrowserWindow-CustomRequestHandler-GetResourceRequestHandler", DToLog[key], null, true));
                            }
                        }
                    }
                    catch
                    {
                        // ignored
                    }

                    // The same verbose-plus-DetailLogging test as above, so audit-only capture
                    // does not leak argument lines into the verbose log.
                    if (Logger.IsVerboseEnabled && (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                            && (Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"]
                                .Equals("True", StringComparison.OrdinalIgnoreCase))))
                    {
                        foreach (String LogLine in LogLines)
                        {
                            Logger.Verbose(LogLine);
                        }
                    }

                    //LOGTOAUDITSYSTEM
                    if (Config.LogToAuditSystemEnabled
                        && Config.LogToAuditSystemActivated
                        && AuditEntryCache != null)
                    {
                        // One Debug audit entry per argument line; the later audit entries repeat
                        // all lines joined by blank lines as their detail text.
                        foreach (String LogLine in LogLines)
                        {
                            AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName,
                                "GetResourceRequestHandler", HandlerName, LogLine));
                        }
                    }

                    // Assigned on every path of the if/else below, including both catch blocks,
                    // before it is returned.
                    IResourceRequestHandler returnValue;
                    // The UseDefaultImplementation option, when present and "True" in any casing,
                    // hands the decision to the base RequestHandler; a missing, null or other
                    // value selects the custom path.
                    if (Config.ConfigOptionExistAndIsNotNull(
                            "BrowserWindow-CustomRequestHandler-GetResourceRequestHandler-UseDefaultImplementation")
                        && Config.WindowsClientConfigOptions[
                            "BrowserWindow-CustomRequestHandler-GetResourceRequestHandler-UseDefaultImplementation"]
                            .Equals("True", StringComparison.OrdinalIgnoreCase)
                    )
                    {
                        String SummaryString
                            = "Configured to use default implementation.";
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(SummaryString);
                        }

                        //LOGTOAUDITSYSTEM
                        if (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && AuditEntryCache != null)
                        {
                            AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName,
                                "GetResourceRequestHandler", HandlerName, SummaryString, String.Join("\n\n", LogLines)));
                        }
                        try
                        {
                            // The base call receives disableDefaultHandling by reference, so any
                            // value it sets is passed back to CEF.
                            returnValue = base.GetResourceRequestHandler(
                                chromiumWebBrowser,
                                browser,
                                frame,
                                request,
                                isNavigation,
                                isDownload,
                                requestInitiator,
                                ref disableDefaultHandling
                            );


                        }
                        catch (Exception Exc)
                        {
                            // A failure in the base implementation is logged as a warning and
                            // turned into a null result instead of propagating into CEF.
                            var Msg
                                = string.Format("An Exception ocurred while executing default implementation!",
                                    Exc);

                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(Msg);
                            }

                            //LOGTOAUDITSYSTEM
                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName,
                                    "GetResourceRequestHandler", HandlerName, Msg, String.Join("\n\n", LogLines)));
                            }

                            // Null here makes CEF fall back to default handling for this request,
                            // as the insight text above records.
                            returnValue = null;
                        }

                        // A null result formats as an empty string here, e.g. "Finished execution
                        // of default implementation. ReturnValue: ".
                        String SummaryString2
                            = string.Format(
                                "Finished execution of default implementation. ReturnValue: {0}",
                                returnValue);


                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(SummaryString2);
                        }

                        //LOGTOAUDITSYSTEM
                        if (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && AuditEntryCache != null)
                        {
                            AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName,
                                "GetResourceRequestHandler", HandlerName, SummaryString2, String.Join("\n\n", LogLines)));
                        }
                    }
                    else
                    {
                        String SummaryString
                            = "Configured to use custom implementation.";

                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(SummaryString);
                        }

                        //LOGTOAUDITSYSTEM
                        if (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && AuditEntryCache != null)
                        {
                            AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName,
                                "GetResourceRequestHandler", HandlerName, SummaryString, String.Join("\n\n", LogLines)));
                        }
                        try
                        {
                            // The custom feature can be switched off only by an explicit "False"
                            // in any casing; a missing, null or other value keeps the custom
                            // handler in use.
                            if (Config.ConfigOptionExistAndIsNotNull(
                                    "BrowserWindow-CustomResourceRequestHandler-FeatureEnabled")
                                && Config.WindowsClientConfigOptions[
                                        "BrowserWindow-CustomResourceRequestHandler-FeatureEnabled"]
                                    .Equals("False", StringComparison.OrdinalIgnoreCase))
                            {
                                // With the feature off, null is returned so that CEF uses its
                                // default handler rather than the base implementation.
                                returnValue = null;
                                String SummaryString2
                                    = "Setting returnValue to 'NULL' to assign the default handler to handle this request.";

                                if (Logger.IsInfoEnabled)
                                {
                                    Logger.Info(SummaryString2);
                                }

                                //LOGTOAUDITSYSTEM
                                if (Config.LogToAuditSystemEnabled
                                    && Config.LogToAuditSystemActivated
                                    && AuditEntryCache != null)
                                {
                                    AuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName,
                                        "GetResourceRequestHandler", HandlerName, SummaryString2, String.Join("\n\n", LogLines)));
                                }


                            }
                            else
                            {
                                // A new handler per request; this handler's six callbacks are
                                // chained onto its callback members, so title, status text,
                                // progress, message box, audit and close requests raised while the
                                // resource loads reach the same targets as this handler's own.
                                returnValue = new CustomResourceRequestHandler();

                                //Subscribe to callback for the instance
                                (returnValue as CustomResourceRequestHandler).SetTitleTextCallback += SetTitleTextCallback;

                                (returnValue as CustomResourceRequestHandler).SetStatusStripStatusTextCallback += SetStatusStripStatusTextCallback;

                                (returnValue as CustomResourceRequestHandler).SetProgressBarCallback += SetProgressBarCallback;

                                (returnValue as CustomResourceRequestHandler).DisplayMessageBoxCallback += DisplayMessageBoxCallback;

                                (returnValue as CustomResourceRequestHandler).LogToAuditSystemCallback += LogToAuditSystemCallback;

                                (returnValue as CustomResourceRequestHandler).CloseBrowserCallback += CloseBrowserCallback;

                                String SummaryString2
                                    = "Setting returnValue to 'CustomResourceRequestHandler' to assign it for handling of this request.";

                                if (Logger.IsInfoEnabled)
                                {
                                    Logger.Info(SummaryString2);
                                }

                                //LOGTOAUDITSYSTEM
                                if (Config.LogToAuditSystemEnabled
                                    && Config.LogToAuditSystemActivated
                                    && AuditEntryCache != null)
                                {
                                    AuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName,
                                        "GetResourceRequestHandler", HandlerName, SummaryString2, String.Join("\n\n", LogLines)));
                                }
                            }
                        }
                        catch (Exception Exc)
                        {
                            // Failures while creating or wiring the custom handler are logged and
                            // give null, so the request still goes ahead under default handling.
                            var Msg
                                = string.Format("An Exception ocurred while executing custom implementation!",
                                    Exc);

                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(Msg);
                            }

                            //LOGTOAUDITSYSTEM
                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName,
                                    "GetResourceRequestHandler", HandlerName, Msg, String.Join("\n\n", LogLines)));
                            }
                            // Overwrites a handler that was created before the failure, so a
                            // partly wired instance is never returned.
                            returnValue = null;
                        }

                        // Written on both the feature-off and the custom-handler paths, after the
                        // catch, with the handler's ToString or an empty value for null.
                        String SummaryString3
                            = string.Format(
                                "Finished execution of custom implementation. ReturnValue: {0}",
                                returnValue);
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(SummaryString3);
                        }

                        //LOGTOAUDITSYSTEM
                        if (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && AuditEntryCache != null)
                        {
                            AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName,
                                "GetResourceRequestHandler", HandlerName, SummaryString3, String.Join("\n\n", LogLines)));
                        }
                    }

                    // Both branches return the same value; they differ only in the debug text,
                    // since null cannot be passed to ToString.
                    if (returnValue != null)
                    {
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug("ReturnValue: "
                                         + returnValue.ToString());
                        }

                        return returnValue;
                    }
                    else
                    {
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug("ReturnValue: NULL");
                        }

                        return returnValue;
                    }
                }
                catch (Exception Exc)
                {
                    // Catches failures outside the two inner try blocks, such as the in-execution
                    // hook or argument formatting outside the formatter loop; the full exception
                    // text goes to the audit entry, the exception object to the warning log.
                    var ExceptionMessage = "An Exception occurred! Details: " + Exc.ToString();
                    if (Logger.IsWarnEnabled)
                    {
                        Logger.Warn("An Exception occurred!", Exc);
                    }
                    //LOGTOAUDITSYSTEM
                    if (Config.LogToAuditSystemEnabled
                        && Config.LogToAuditSystemActivated
                        && AuditEntryCache != null)
                    {
                        AuditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName,
                            "GetResourceRequestHandler", HandlerName, ExceptionMessage, String.Join("\n\n", LogLines)));
                    }
                    // Null lets CEF continue with default handling instead of the request failing
                    // because of a logging or hook error.
                    return null;
                }
                finally
                {
                    // Runs after the return value is set or an exception is caught; with the code
                    // at 0 no outcome entry is produced and only the Exit steps below run.
                    if (nDbgOutResAct > 0)
                    {
                        // Each line is prefixed with a blank line, so two lines A and B give
                        // "\n\nA\n\nB", which is appended straight after the outcome sentence.
                        String LogLinesString = "";
                        try
                        {
                            foreach (String LogLine in LogLines)
                            {
                                LogLinesString = LogLinesString + "\n\n" + LogLine;
                            }
                        }
                        catch
                        {
                        }

                        // Allowed outcome: the sentence, then any extra text, then the argument
                        // lines, logged at Info and audited as a Permission entry marked "Allow".
                        if (nDbgOutResAct == 1)
                        {
                            String fullLogMessage = string.Format(
                                                                        cDbgOutResActFormatStr,
                                                                        "allowed.");
                            if (!string.IsNullOrEmpty(cDbgOutResActAdditional))
                            {
                                fullLogMessage = fullLogMessage +
                                                    "\n\n" + cDbgOutResActAdditional;
                            }

                            if (!string.IsNullOrEmpty(LogLinesString))
                            {
                                fullLogMessage = fullLogMessage + LogLinesString;
                            }
                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(fullLogMessage);

                            }

                            //LOGTOAUDITSYSTEM
                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName,
                                    "GetResourceRequestHandler", HandlerName, fullLogMessage, String.Join("\n\n", LogLines)));
                            }
                        }
                        else if (nDbgOutResAct == 2)
                        {
                            // Denied outcome, built like the allowed one but audited with "Deny".
                            String fullLogMessage = string.Format(
                                                                        cDbgOutResActFormatStr,
                                                                        "denied.");
                            if (!string.IsNullOrEmpty(cDbgOutResActAdditional))
                            {
                                fullLogMessage = fullLogMessage +
                                                        "\n\n" + cDbgOutResActAdditional;
                            }

                            if (!string.IsNullOrEmpty(LogLinesString))
                            {
                                fullLogMessage = fullLogMessage + LogLinesString;
                            }
                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(fullLogMessage);
                            }


                            //LOGTOAUDITSYSTEM
                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName,
                                    "GetResourceRequestHandler", HandlerName, fullLogMessage, String.Join("\n\n", LogLines)));
                            }
                        }
                        else if (nDbgOutResAct == 3)
                        {
                            // Uncertain outcome: a deny whose actions failed; the extra text is
                            // not appended, only the argument lines.
                            String fullLogMessage = string.Format(
                                                                      cDbgOutResActFormatStr,
                                                                      "denied, but experienced failure during execution of actions.")
                                                                    + LogLinesString;



                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(fullLogMessage);
                            }

                            //LOGTOAUDITSYSTEM
                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName,
                                        "GetResourceRequestHandler", HandlerName, fullLogMessage, String.Join("\n\n", LogLines)));
                            }
                        }
                        else if (nDbgOutResAct == 4)
                        {
                            // Same message and "Uncertain" audit marker as code 3; the two codes
                            // produce identical output.
                            String fullLogMessage = string.Format(
                                                                      cDbgOutResActFormatStr,
                                                                      "denied, but experienced failure during execution of actions.")
                                                                    + LogLinesString;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(fullLogMessage);
                            }

                            //LOGTOAUDITSYSTEM
                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName,
                                    "GetResourceRequestHandler", HandlerName, fullLogMessage, String.Join("\n\n", LogLines)));
                            }
                        }
                        else if (nDbgOutResAct == 5)
                        {
                            // Breach outcome, audited with "Breach"; like codes 3 and 4 it ignores
                            // the extra text.
                            String fullLogMessage = string.Format(
                                                                        cDbgOutResActFormatStr,
                                                                        "breached. The identified sitituation should have been avoided by other protective blockings. ")
                                                                    + LogLinesString;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(fullLogMessage);
                            }

                            //LOGTOAUDITSYSTEM
                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName,
                                    "GetResourceRequestHandler", HandlerName, fullLogMessage, String.Join("\n\n", LogLines)));
                            }

                        }

                    }

                    //LOGTOAUDITSYSTEM
                    if (Config.LogToAuditSystemEnabled
                        && Config.LogToAuditSystemActivated
                        && AuditEntryCache != null)
                    {
                        // The Exit entry is written on every path that reaches the finally block,
                        // even after an exception, so each Entrance recorded above gets a matching
                        // Exit.
                        AuditEntryCache.LogAuditEntry(
                            new DAuditEntry("Flow", "-", HandlerName,
                                "GetResourceRequestHandler", HandlerName, "Exit"));

                        // Flush writes out everything this call put in its cache; entries made
                        // after this point would not be saved.
                        AuditEntryCache.Flush();
                    }


                    // An exception thrown in the finally block replaces the return value or the
                    // caught exception and propagates to CEF. It comes after the flush so the
                    // audit trail is already written.
                    HelperMethods.ConfiguredThrowException(
                        "BrowserWindow-CustomRequestHandler-GetResourceRequestHandler", "ThrowExceptionAtExit");
                    // Runs last, after the flush, so the exit delay never holds back audit output;
                    // it is skipped if the exit throw hook above throws.
                    HelperMethods.ConfiguredDelay(
                        "BrowserWindow-CustomRequestHandler-GetResourceRequestHandler", "SleepAtExit");
                }
            }
        }

    }
}

/*
 * Subclasses CefSharp's LoadHandler so that the browser's loading-state, frame-start, frame-end
 * and load-error callbacks are traced to the logger and to an audit-entry cache. All four
 * overrides follow the same template. Each creates a per-call audit cache when auditing is on,
 * runs configured entrance hooks, and dumps the callback arguments. It then runs either the base
 * implementation or a custom body, chosen by a per-method config option, and writes a summary and
 * an exit entry in finally. Only OnLoadError's custom body changes anything: it reloads failed
 * embedded start content, counting attempts in shared configuration. Private helpers raise events
 * whose object[] payloads let a subscriber update UI or forward audit entries.
 */
using CefSharp;
using CefSharp.Handler;
using log4net;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

using static TeltaNia.Common.Logging.ALogManager;
using static TeltaNia.Common.Util.StringUtil;
using static TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config;
using static TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.AuditEntryCache;

using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers
{
    /// <summary>
    /// CefSharp invokes the overrides below on its UI thread, so slow steps here, such as
    /// configured delays or lengthy argument dumps, hold up that thread. The class keeps no
    /// per-load state of its own. Everything an override collects lives in locals, and the only
    /// value carried between calls is the retry counter stored in
    /// Config.WindowsClientConfigOptions.
    /// </summary>
    internal class CustomLoadHandler : LoadHandler
    {
        /// <summary>
        /// Used as both the source and the module field of every DAuditEntry built in this class,
        /// so audit entries from this handler can be grouped under one name.
        /// </summary>
        private string HandlerName = "CustomLoadHandler";
        /// <summary>
        /// Static, so all handler instances share one logger. Its Is*Enabled checks decide which of
        /// the many log lines below are produced at all.
        /// </summary>
        private static readonly IALog Logger = GetLogger(typeof(CustomLoadHandler));

        /// <summary>
        /// One instance per handler. It supplies the configured delay and throw hooks and the
        /// generic variable-to-string formatting used when dumping callback arguments.
        /// </summary>
        private HelperMethods HelperMethods = new HelperMethods();

        /// <summary>
        /// Each event below carries its data as an object[] in the second argument, not as typed
        /// EventArgs. Subscribers must unpack it by position and cast each element to the type the
        /// matching private raiser puts there.
        /// </summary>
        public event EventHandler<object> SetTitleTextCallback;

        public event EventHandler<object> SetStatusStripStatusTextCallback;

        public event EventHandler<object> SetProgressBarCallback;

        public event EventHandler<object> DisplayMessageBoxCallback;

        public event EventHandler<object> LogToAuditSystemCallback;

        public event EventHandler<object> CloseBrowserCallback;

        /// <summary>
        /// Raises SetTitleTextCallback with a one-element array holding the text, which may be null
        /// when called without an argument. Nothing happens when no handler is attached.
        /// </summary>
        private void SetTitleText(string text = null)
        {
            if (SetTitleTextCallback != null)
            {
                object[] arguments = new object[] { text };
                SetTitleTextCallback(this, arguments);
            }
        }

        /// <summary>
        /// Payload is [text, timeToWait]. timeToWait defaults to 0 and is boxed as an int, so a
        /// subscriber reads element 1 as an int. Neither value is checked here.
        /// </summary>
        private void SetStatusStripStatusText(string text = null, int timeToWait = 0)
        {
            if (SetStatusStripStatusTextCallback != null)
            {
                object[] arguments = new object[] { text, timeToWait };
                SetStatusStripStatusTextCallback(this, arguments);
            }
        }

        /// <summary>
        /// Shares SetProgressBarCallback with the int overload below. Element 0 of the payload is
        /// either a boxed bool or a boxed int, so a subscriber has to test the element's type
        /// before casting.
        /// </summary>
        private void SetProgressBar(bool progress = true)
        {
            if (SetProgressBarCallback != null)
            {
                object[] arguments = new object[] { progress };
                SetProgressBarCallback(this, arguments);
            }
        }

        /// <summary>
        /// Integer variant of the progress report. The payload is [progress] with progress boxed as
        /// an int, on the same event as the bool overload above.
        /// </summary>
        private void SetProgressBar(int progress)
        {
            if (SetProgressBarCallback != null)
            {
                object[] arguments = new object[] { progress };
                SetProgressBarCallback(this, arguments);
            }
        }

        /// <summary>
        /// The event is raised only when there is a subscriber and both message and caption are
        /// non-empty. A call with an empty caption is dropped silently. The payload order is
        /// [message, caption, buttons, icon].
        /// </summary>
        private void DisplayMessageBox(string message, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Exclamation)
        {
            if (DisplayMessageBoxCallback != null && !string.IsNullOrEmpty(message) && !string.IsNullOrEmpty(caption))
            {
                object[] arguments = new object[] { message, caption, buttons, icon };
                DisplayMessageBoxCallback(this, arguments);
            }
        }

        /// <summary>
        /// Forwards one DAuditEntry through LogToAuditSystemCallback, but only when there is a
        /// subscriber, both audit config flags are set, and level and text are non-empty. The empty
        /// catch swallows every exception, including those thrown by subscribers, so audit
        /// forwarding can never break the caller.
        /// </summary>
        private void LogToAuditSystem(string level, string status, string subSource, string module, string text)
        {
            try
            {
                if (LogToAuditSystemCallback != null &&
                    TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config.LogToAuditSystemEnabled &&
                    TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config.LogToAuditSystemActivated &&
                    !string.IsNullOrEmpty(level) && !string.IsNullOrEmpty(text))
                {
                    // HandlerName fills the source field. The caller's subSource and module
                    // follow, then the text.
                    DAuditEntry temp = new DAuditEntry(level, status, HandlerName, subSource, module, text);
                    object[] arguments = new object[] { temp };
                    LogToAuditSystemCallback(this, arguments);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Raises CloseBrowserCallback with an empty array, so subscribers get the sender and no
        /// data.
        /// </summary>
        private void CloseBrowser()
        {
            if (CloseBrowserCallback != null)
            {
                object[] arguments = new object[] { };
                CloseBrowserCallback(this, arguments);
            }
        }

        /// <summary>
        /// Reacts to CefSharp's loading-state change. With the custom body it only logs IsLoading
        /// and the back/forward/reload flags; with the default option it defers to the base
        /// LoadHandler. Exceptions from the entrance hooks escape before the try. Anything after
        /// that is logged as a warning and not rethrown.
        /// </summary>
        protected override void OnLoadingStateChange(IWebBrowser chromiumWebBrowser, LoadingStateChangedEventArgs loadingStateChangedArgs)
        {
            using (Tracer.GetTracer(Logger))
            {
                Dictionary<string, Tuple<string, Type, object>> variablesForDebug = new Dictionary<string, Tuple<string, Type, object>>();
                List<string> loggedVariables = new List<string>();

                // A fresh cache is made per call only when both LogToAuditSystemEnabled and
                // LogToAuditSystemActivated are true. Every later audit write tests
                // auditEntryCache != null, so with auditing off all those branches are skipped.
                AuditEntryCache auditEntryCache = null;
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache == null)
                {
                    auditEntryCache = new AuditEntryCache();
                    auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, nameof(OnLoadingStateChange), HandlerName, "Entrance"));
                    // The "Code Insight" entry fills six numbered placeholders: name, signature,
                    // identifier, two description texts and a return-value text. The identifier
                    // string is the same key used below for hooks and for
                    // GenerateLogStringGeneric.
                    auditEntryCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, nameof(OnLoadingStateChange), HandlerName, string.Format("Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}",
                        "OnLoadingStateChange",
                        "void OnLoadingStateChange(IWebBrowser chromiumWebBrowser, LoadingStateChangedEventArgs loadingStateChangedArgs)",
                        "BrowserWindow-CustomLoadHandler-OnLoadingStateChange",
                        @"Called when the loading state has changed.",
                        @"This callback will be executed twice once when loading is initiated either programmatically or by user action, and once when loading is terminated due to completion, cancellation of failure. This method will be called on the CEF UI thread. Blocking this thread will likely cause your UI to become unresponsive and/or hang.",
                        "N/A")));
                }

                // Both hook calls run before the try, keyed by this method's identifier and the
                // stage names SleepAtEntrance and ThrowExceptionAtEntrance. Anything they throw
                // leaves the method through the using block without the catch, so no Warn entry,
                // exit entry or Flush is written for that call.
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomLoadHandler-OnLoadingStateChange", "SleepAtEntrance");
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomLoadHandler-OnLoadingStateChange", "ThrowExceptionAtEntrance");
                // breachStatus picks which permission entry the finally block writes: 0 writes
                // none, 1 Allow, 2 Deny, 3 or 4 Uncertain, 5 Breach. breachEntryBase takes the
                // outcome word through {0}, and breachEntryAddition adds extra text for statuses 1
                // and 2.
                var breachStatus = 0;
                var breachEntryBase = "Loading state change {0}.";
                var breachEntryAddition = default(string);

                try
                {
                    // Unlike the entrance hooks, this hook sits inside the try. Anything it throws
                    // lands in the outer catch, is logged as a Warn, and still gets the exit entry
                    // and Flush in finally.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomLoadHandler-OnLoadingStateChange", "ThrowExceptionInExecution");


                    // Arguments are collected when (verbose logging is on OR auditing is active)
                    // AND (DetailLogging is "True" OR auditing is active). With auditing active
                    // they are always collected. With auditing off they are collected only if
                    // verbose logging is on and the option reads "True", "true" or any other
                    // casing.
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null))
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") &&
                            Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) ||
                            (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null))
                        {
                            variablesForDebug.Add(nameof(chromiumWebBrowser), new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            variablesForDebug.Add(nameof(loadingStateChangedArgs), new Tuple<string, Type, object>(null, typeof(LoadingStateChangedEventArgs), loadingStateChangedArgs));

                        }
                    }

                    // Each collected argument becomes one string via GenerateLogStringGeneric. If
                    // formatting throws, the empty catch stops the loop, keeps the strings already
                    // added, and lets the handler carry on with fewer dumped variables.
                    try
                    {
                        foreach (var key in variablesForDebug.Keys)
                        {
                            if (variablesForDebug[key] != null && variablesForDebug[key].Item2 != null)
                            {
                                loggedVariables.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomLoadHandler-OnLoadingStateChange", variablesForDebug[key], null, true));
                            }
                        }
                    }
                    catch { }



                    // Verbose output needs both the verbose level and the DetailLogging option.
                    // When auditing alone caused the collection, the strings reach only the audit
                    // cache below and never the logger.
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") &&
                            Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (var loggedVariable in loggedVariables)
                        {
                            Logger.Verbose(loggedVariable);
                        }
                    }

                    // Each variable dump becomes its own Debug entry. Later entries in this method
                    // also pass all dumps joined with blank lines as an extra argument, so the
                    // same text can appear several times per call.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        foreach (var loggedVariable in loggedVariables)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, nameof(OnLoadingStateChange), HandlerName, loggedVariable));
                        }
                    }



                    // The option must exist, be non-null and equal "True" case-insensitively to
                    // run the base implementation. A missing key, or a value like "yes", selects
                    // the custom body.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomLoadHandler-OnLoadingStateChange-UseDefaultImplementation") &&
                        Config.WindowsClientConfigOptions["BrowserWindow-CustomLoadHandler-OnLoadingStateChange-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // Use default implementation

                        var msg1 = "Configured to use default implementation.";
                        if (Logger.IsDebugEnabled)
                            Logger.Debug(msg1);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, nameof(OnLoadingStateChange), HandlerName, msg1, string.Join("\n\n", loggedVariables)));

                        try
                        {
                            // A failure inside the base implementation is caught here and logged
                            // as a Warn. The "Finished execution" messages that follow are written
                            // whether or not the base call threw.
                            base.OnLoadingStateChange(chromiumWebBrowser, loadingStateChangedArgs);
                        }
                        catch (Exception ex)
                        {
                            var msg2 = string.Format("An Exception ocurred while executing default implementation!", ex);
                            if (Logger.IsWarnEnabled)
                                Logger.Warn(msg2);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, nameof(OnLoadingStateChange), HandlerName, msg2, string.Join("\n\n", loggedVariables)));
                        }

                        // Marks the end of the default branch in both the logger and the audit
                        // trail, so a reader can tell the branch ran to completion even after a
                        // caught failure.
                        var msg3 = string.Format("Finished execution of default implementation.");
                        if (Logger.IsDebugEnabled)
                            Logger.Debug(msg3);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, nameof(OnLoadingStateChange), HandlerName, msg3, string.Join("\n\n", loggedVariables)));
                    }
                    else
                    {
                        var msg1 = "Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled)
                            Logger.Debug(msg1);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, nameof(OnLoadingStateChange), HandlerName, msg1, string.Join("\n\n", loggedVariables)));

                        // Use custom implementation
                        try
                        {
                            // The four booleans are turned into text with ToString, so the message
                            // reads like "[IsLoading: True], [CanGoBack: False], ...". A null
                            // loadingStateChangedArgs would throw here and be handled by the catch
                            // below.
                            var logMessage = string.Format("A loading state changed. [IsLoading: {0}], [CanGoBack: {1}], [CanGoForward: {2}], [CanReload: {3}]",
                                loadingStateChangedArgs.IsLoading.ToString(),
                                loadingStateChangedArgs.CanGoBack.ToString(),
                                loadingStateChangedArgs.CanGoForward.ToString(),
                                loadingStateChangedArgs.CanReload.ToString());

                            var msg2 = "Nothing to do.";
                            // logMessage is handed to Logger.Debug only inside the IsInfoEnabled
                            // check, so with Info logging off it is not sent to the logger at all.
                            // The audit path writes the same text independently of the logger
                            // level.
                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(msg2);
                                Logger.Debug(logMessage);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, nameof(OnLoadingStateChange), HandlerName, msg2, string.Join("\n\n", loggedVariables)));
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, nameof(OnLoadingStateChange), HandlerName, logMessage));
                            }
                        }
                        catch (Exception ex)
                        {
                            // The exception is passed as an extra Format argument, but the format
                            // string has no placeholder for it, so the message text is fixed. The
                            // outer catch, by contrast, logs ex itself.
                            var msg2 = string.Format("An Exception ocurred while executing custom implementation!", ex);
                            if (Logger.IsWarnEnabled)
                                Logger.Warn(msg2);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, nameof(OnLoadingStateChange), HandlerName, msg2, string.Join("\n\n", loggedVariables)));
                        }

                        var msg3 = string.Format("Finished execution of custom implementation.");
                        if (Logger.IsDebugEnabled)
                            Logger.Debug(msg3);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, nameof(OnLoadingStateChange), HandlerName, msg3, string.Join("\n\n", loggedVariables)));

                    }
                }
                catch (Exception ex)
                {
                    // This catches failures from the in-execution hook and from the argument and
                    // logging steps outside the inner try blocks. The full ex.ToString() goes into
                    // the audit entry, while the logger gets the message and exception separately.
                    // The exception is not rethrown, so CefSharp sees a normal return.
                    var breachEntryBaseEx = "An Exception occurred! Details: " + ex.ToString();
                    if (Logger.IsWarnEnabled)
                        Logger.Warn("An Exception occurred!", ex);
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, nameof(OnLoadingStateChange), HandlerName, breachEntryBaseEx, string.Join("\n\n", loggedVariables)));
                }
                finally
                {
                    // The permission summary runs in finally, so it would be written even after
                    // the catch above. With breachStatus at its initial 0 this whole block is
                    // skipped.
                    if (breachStatus > 0)
                    {
                        // Builds one string with a blank-line separator before each dump. For two
                        // dumps A and B the result is "\n\nA\n\nB", and with no dumps it stays
                        // empty, which the IsNullOrEmpty checks below rely on.
                        var loggedVariablesText = "";
                        try
                        {
                            foreach (var loggedVariable in loggedVariables)
                            {
                                loggedVariablesText = loggedVariablesText + "\n\n" + loggedVariable;
                            }
                        }
                        catch
                        {

                        }

                        // Status 1 example: with addition "X" and one dump "V", the text becomes
                        // "Loading state change allowed." then "\n\nX" then "\n\nV". The audit
                        // entry gets level "Permission" and status "Allow".
                        if (breachStatus == 1)
                        {
                            var breachLog = string.Format(breachEntryBase, "allowed.");
                            if (!string.IsNullOrEmpty(breachEntryAddition))
                                breachLog = breachLog + "\n\n" + breachEntryAddition;
                            if (!string.IsNullOrEmpty(loggedVariablesText))
                                breachLog = breachLog + loggedVariablesText;
                            if (Logger.IsInfoEnabled)
                                Logger.Info(breachLog);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, nameof(OnLoadingStateChange), HandlerName, breachLog, string.Join("\n\n", loggedVariables)));
                        }
                        else if (breachStatus == 2)
                        {
                            var breachLog = string.Format(breachEntryBase, "denied.");
                            if (!string.IsNullOrEmpty(breachEntryAddition))
                                breachLog = breachLog + "\n\n" + breachEntryAddition;
                            if (!string.IsNullOrEmpty(loggedVariablesText))
                                breachLog = breachLog + loggedVariablesText;
                            if (Logger.IsInfoEnabled)
                                Logger.Info(breachLog);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, nameof(OnLoadingStateChange), HandlerName, breachLog, string.Join("\n\n", loggedVariables)));
                        }
                        else if (breachStatus == 3)
                        {
                            // Statuses 3 and 4 skip breachEntryAddition and append the dumps
                            // directly. Both are written with the audit status "Uncertain".
                            var breachLog = string.Format(breachEntryBase, "denied, but experienced failure during execution of actions.") + loggedVariablesText;
                            if (Logger.IsInfoEnabled)
                                Logger.Info(breachLog);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, nameof(OnLoadingStateChange), HandlerName, breachLog, string.Join("\n\n", loggedVariables)));
                        }
                        else if (breachStatus == 4)
                        {
                            var breachLog = string.Format(breachEntryBase, "denied, but experienced failure during execution of actions.") + loggedVariablesText;
                            if (Logger.IsInfoEnabled)
                                Logger.Info(breachLog);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, nameof(OnLoadingStateChange), HandlerName, breachLog, string.Join("\n\n", loggedVariables)));
                        }
                        else if (breachStatus == 5)
                        {
                            // Status 5 uses the audit status "Breach". Any positive value other
                            // than 1–5 only builds loggedVariablesText and writes no permission
                            // entry.
                            var breachLog = string.Format(breachEntryBase, "breached. The identified sitituation should have been avoided by other protective blockings. ") + loggedVariablesText;
                            if (Logger.IsInfoEnabled)
                                Logger.Info(breachLog);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, nameof(OnLoadingStateChange), HandlerName, breachLog, string.Join("\n\n", loggedVariables)));
                        }

                    }

                    // The Exit entry and Flush come before the exit hooks. That way the audit
                    // trail for this call is handed off even if ThrowExceptionAtExit throws or
                    // SleepAtExit delays, and swapping the order would lose it in that case.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, nameof(OnLoadingStateChange), HandlerName, "Exit"));
                        auditEntryCache.Flush();
                    }

                    // These run in finally after the flush, so they fire on every path that got
                    // past the entrance hooks. An exception thrown here escapes the method,
                    // because it is outside any catch, and can replace an exception already in
                    // flight.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomLoadHandler-OnLoadingStateChange", "ThrowExceptionAtExit");
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomLoadHandler-OnLoadingStateChange", "SleepAtExit");
                }
            }
        }

        /// <summary>
        /// Called as each frame starts loading, so it may run several times per navigation. The
        /// custom body logs the frame name, URL, transition type and IsMain and takes no action.
        /// The template matches OnLoadingStateChange, keyed by the identifier
        /// "BrowserWindow-CustomLoadHandler-OnFrameLoadStart".
        /// </summary>
        protected override void OnFrameLoadStart(IWebBrowser chromiumWebBrowser, FrameLoadStartEventArgs frameLoadStartArgs)
        {
            using (Tracer.GetTracer(Logger))
            {
                Dictionary<string, Tuple<string, Type, object>> variablesForDebug = new Dictionary<string, Tuple<string, Type, object>>();
                List<string> loggedVariables = new List<string>();

                // Created per frame-start call, so each frame's entrance, debug, exit and flush
                // form a separate batch. Frames loading together produce interleaved batches, not
                // one combined record.
                AuditEntryCache auditEntryCache = null;
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache == null)
                {
                    auditEntryCache = new AuditEntryCache();
                    auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, nameof(OnFrameLoadStart), HandlerName, "Entrance"));
                    auditEntryCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, nameof(OnFrameLoadStart), HandlerName, string.Format("Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}",
                        "OnFrameLoadStart",
                        "void OnFrameLoadStart(IWebBrowser chromiumWebBrowser, FrameLoadStartEventArgs frameLoadStartArgs)",
                        "BrowserWindow-CustomLoadHandler-OnFrameLoadStart",
                        @"Called when the browser begins loading a frame.",
                        @"The <see cref='FrameLoadEndEventArgs.Frame'/> value will never be empty Check the <see cref='IFrame.IsMain'/> method to see if this frame is the main frame. Multiple frames may be loading at the same time. Sub-frames may start or continue loading after the main frame load has ended. This method may not be called for a particular frame if the load request for that frame fails. For notification of overall browser load status use <see cref='OnLoadingStateChange'/> instead.  This method will be called on the CEF UI thread. Blocking this thread will likely cause your UI to become unresponsive and/or hang.",
                        "N/A")));
                }

                HelperMethods.ConfiguredDelay("BrowserWindow-CustomLoadHandler-OnFrameLoadStart", "SleepAtEntrance");
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomLoadHandler-OnFrameLoadStart", "ThrowExceptionAtEntrance");
                // Same meaning as in OnLoadingStateChange, with the prefix "Frame load start", so
                // a status 2 summary would start "Frame load start denied.".
                var breachStatus = 0;
                var breachEntryBase = "Frame load start {0}.";
                var breachEntryAddition = default(string);

                try
                {
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomLoadHandler-OnFrameLoadStart", "ThrowExceptionInExecution");


                    // Argument collection follows the same rule as the other overrides. Here the
                    // dumps are the browser and the FrameLoadStartEventArgs, formatted under this
                    // method's identifier.
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null))
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") &&
                            Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) ||
                            (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null))
                        {
                            variablesForDebug.Add(nameof(chromiumWebBrowser), new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            variablesForDebug.Add(nameof(frameLoadStartArgs), new Tuple<string, Type, object>(null, typeof(FrameLoadStartEventArgs), frameLoadStartArgs));

                        }
                    }

                    try
                    {
                        foreach (var key in variablesForDebug.Keys)
                        {
                            if (variablesForDebug[key] != null && variablesForDebug[key].Item2 != null)
                            {
                                loggedVariables.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomLoadHandler-OnFrameLoadStart", variablesForDebug[key], null, true));
                            }
                        }
                    }
                    catch { }



                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") &&
                            Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (var loggedVariable in loggedVariables)
                        {
                            Logger.Verbose(loggedVariable);
                        }
                    }

                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        foreach (var loggedVariable in loggedVariables)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, nameof(OnFrameLoadStart), HandlerName, loggedVariable));
                        }
                    }



                    // Selected by the option
                    // "BrowserWindow-CustomLoadHandler-OnFrameLoadStart-UseDefaultImplementation".
                    // Each override reads its own option, so the four callbacks can be switched
                    // independently.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomLoadHandler-OnFrameLoadStart-UseDefaultImplementation") &&
                        Config.WindowsClientConfigOptions["BrowserWindow-CustomLoadHandler-OnFrameLoadStart-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // Use default implementation

                        var msg1 = "Configured to use default implementation.";
                        if (Logger.IsDebugEnabled)
                            Logger.Debug(msg1);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, nameof(OnFrameLoadStart), HandlerName, msg1, string.Join("\n\n", loggedVariables)));

                        try
                        {
                            // The base LoadHandler's OnFrameLoadStart runs inside its own try. Its
                            // failure is logged as a Warn under this method's name and does not
                            // reach the outer catch.
                            base.OnFrameLoadStart(chromiumWebBrowser, frameLoadStartArgs);
                        }
                        catch (Exception ex)
                        {
                            var msg2 = string.Format("An Exception ocurred while executing default implementation!", ex);
                            if (Logger.IsWarnEnabled)
                                Logger.Warn(msg2);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, nameof(OnFrameLoadStart), HandlerName, msg2, string.Join("\n\n", loggedVariables)));
                        }

                        var msg3 = string.Format("Finished execution of default implementation.");
                        if (Logger.IsDebugEnabled)
                            Logger.Debug(msg3);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, nameof(OnFrameLoadStart), HandlerName, msg3, string.Join("\n\n", loggedVariables)));
                    }
                    else
                    {
                        var msg1 = "Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled)
                            Logger.Debug(msg1);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, nameof(OnFrameLoadStart), HandlerName, msg1, string.Join("\n\n", loggedVariables)));

                        // Use custom implementation
                        try
                        {
                            // Reads Frame.Name and Frame.IsMain, so a null Frame would throw
                            // inside this try. The catch logs that as a Warn, and "Finished
                            // execution of custom implementation." is still written afterwards.
                            var logMessage = string.Format("A frame started loading. [Frame: {0}], [Url: {1}], [TransitionType: {2}], [IsMain: {3}]",
                                frameLoadStartArgs.Frame.Name,
                                frameLoadStartArgs.Url,
                                frameLoadStartArgs.TransitionType,
                                frameLoadStartArgs.Frame.IsMain.ToString());

                            var msg2 = "Nothing to do.";
                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(msg2);
                                Logger.Debug(logMessage);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, nameof(OnFrameLoadStart), HandlerName, msg2, string.Join("\n\n", loggedVariables)));
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, nameof(OnFrameLoadStart), HandlerName, logMessage));
                            }
                        }
                        catch (Exception ex)
                        {
                            var msg2 = string.Format("An Exception ocurred while executing custom implementation!", ex);
                            if (Logger.IsWarnEnabled)
                                Logger.Warn(msg2);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, nameof(OnFrameLoadStart), HandlerName, msg2, string.Join("\n\n", loggedVariables)));
                        }

                        var msg3 = string.Format("Finished execution of custom implementation.");
                        if (Logger.IsDebugEnabled)
                            Logger.Debug(msg3);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, nameof(OnFrameLoadStart), HandlerName, msg3, string.Join("\n\n", loggedVariables)));

                    }
                }
                catch (Exception ex)
                {
                    // Failures from the in-execution hook or the dumping and logging steps end up
                    // here. Logging them without rethrowing keeps CefSharp's frame notification
                    // flowing for the other frames.
                    var breachEntryBaseEx = "An Exception occurred! Details: " + ex.ToString();
                    if (Logger.IsWarnEnabled)
                        Logger.Warn("An Exception occurred!", ex);
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, nameof(OnFrameLoadStart), HandlerName, breachEntryBaseEx, string.Join("\n\n", loggedVariables)));
                }
                finally
                {
                    // Same permission summary as the other overrides, keyed to "Frame load start".
                    // It stays inert while breachStatus is 0.
                    if (breachStatus > 0)
                    {
                        var loggedVariablesText = "";
                        try
                        {
                            foreach (var loggedVariable in loggedVariables)
                            {
                                // Concatenates in a loop, so each pass copies the whole string so
                                // far. The empty catch keeps any failure here from stopping the
                                // summary.
                                loggedVariablesText = loggedVariablesText + "\n\n" + loggedVariable;
                            }
                        }
                        catch
                        {

                        }

                        if (breachStatus == 1)
                        {
                            var breachLog = string.Format(breachEntryBase, "allowed.");
                            if (!string.IsNullOrEmpty(breachEntryAddition))
                                breachLog = breachLog + "\n\n" + breachEntryAddition;
                            if (!string.IsNullOrEmpty(loggedVariablesText))
                                breachLog = breachLog + loggedVariablesText;
                            if (Logger.IsInfoEnabled)
                                Logger.Info(breachLog);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, nameof(OnFrameLoadStart), HandlerName, breachLog, string.Join("\n\n", loggedVariables)));
                        }
                        else if (breachStatus == 2)
                        {
                            var breachLog = string.Format(breachEntryBase, "denied.");
                            if (!string.IsNullOrEmpty(breachEntryAddition))
                                breachLog = breachLog + "\n\n" + breachEntryAddition;
                            if (!string.IsNullOrEmpty(loggedVariablesText))
                                breachLog = breachLog + loggedVariablesText;
                            if (Logger.IsInfoEnabled)
                                Logger.Info(breachLog);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, nameof(OnFrameLoadStart), HandlerName, breachLog, string.Join("\n\n", loggedVariables)));
                        }
                        else if (breachStatus == 3)
                        {
                            var breachLog = string.Format(breachEntryBase, "denied, but experienced failure during execution of actions.") + loggedVariablesText;
                            if (Logger.IsInfoEnabled)
                                Logger.Info(breachLog);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, nameof(OnFrameLoadStart), HandlerName, breachLog, string.Join("\n\n", loggedVariables)));
                        }
                        else if (breachStatus == 4)
                        {
                            var breachLog = string.Format(breachEntryBase, "denied, but experienced failure during execution of actions.") + loggedVariablesText;
                            if (Logger.IsInfoEnabled)
                                Logger.Info(breachLog);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, nameof(OnFrameLoadStart), HandlerName, breachLog, string.Join("\n\n", loggedVariables)));
                        }
                        else if (breachStatus == 5)
                        {
                            var breachLog = string.Format(breachEntryBase, "breached. The identified sitituation should have been avoided by other protective blockings. ") + loggedVariablesText;
                            if (Logger.IsInfoEnabled)
                                Logger.Info(breachLog);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, nameof(OnFrameLoadStart), HandlerName, breachLog, string.Join("\n\n", loggedVariables)));
                        }

                    }

                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, nameof(OnFrameLoadStart), HandlerName, "Exit"));
                        // Flushes only this call's cache. When auditing is off, auditEntryCache is
                        // null and neither the Exit entry nor Flush happens.
                        auditEntryCache.Flush();
                    }

                    // Exit hooks for frame start, keyed "ThrowExceptionAtExit" and "SleepAtExit"
                    // under this method's identifier. They run once per frame-start callback.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomLoadHandler-OnFrameLoadStart", "ThrowExceptionAtExit");
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomLoadHandler-OnFrameLoadStart", "SleepAtExit");
                }
            }
        }

        /// <summary>
        /// Called when a frame finishes loading, whether or not its request succeeded. The custom
        /// body logs frame name, URL, HTTP status code and IsMain and takes no action. The
        /// structure matches the two overrides above.
        /// </summary>
        protected override void OnFrameLoadEnd(IWebBrowser chromiumWebBrowser, FrameLoadEndEventArgs frameLoadEndArgs)
        {
            using (Tracer.GetTracer(Logger))
            {
                Dictionary<string, Tuple<string, Type, object>> variablesForDebug = new Dictionary<string, Tuple<string, Type, object>>();
                List<string> loggedVariables = new List<string>();

                AuditEntryCache auditEntryCache = null;
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache == null)
                {
                    auditEntryCache = new AuditEntryCache();
                    auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, nameof(OnFrameLoadEnd), HandlerName, "Entrance"));
                    auditEntryCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, nameof(OnFrameLoadEnd), HandlerName, string.Format("Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}",
                        "OnFrameLoadEnd",
                        "void OnFrameLoadEnd(IWebBrowser chromiumWebBrowser, FrameLoadEndEventArgs frameLoadEndArgs)",
                        "BrowserWindow-CustomLoadHandler-OnFrameLoadEnd",
                        @"Called when the browser is done loading a frame.",
                        @"The <see cref='FrameLoadEndEventArgs.Frame'/> value will never be empty Check the <see cref='IFrame.IsMain'/> method to see if this frame is the main frame. Multiple frames may be loading at the same time. Sub-frames may start or continue loading after the main frame load has ended. This method will always be called for all frames irrespective of whether the request completes successfully.  This method will be called on the CEF UI thread. Blocking this thread will likely cause your UI to become unresponsive and/or hang.",
                        "N/A")));
                }

                HelperMethods.ConfiguredDelay("BrowserWindow-CustomLoadHandler-OnFrameLoadEnd", "SleepAtEntrance");
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomLoadHandler-OnFrameLoadEnd", "ThrowExceptionAtEntrance");
                var breachStatus = 0;
                // Summary prefix for this callback. For example, status 1 gives "Frame load end
                // allowed.", followed by any addition and dumps.
                var breachEntryBase = "Frame load end {0}.";
                var breachEntryAddition = default(string);

                try
                {
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomLoadHandler-OnFrameLoadEnd", "ThrowExceptionInExecution");


                    // Collects the browser and FrameLoadEndEventArgs under the same combined
                    // verbose/DetailLogging/audit rule as the other overrides.
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null))
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") &&
                            Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) ||
                            (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null))
                        {
                            variablesForDebug.Add(nameof(chromiumWebBrowser), new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            variablesForDebug.Add(nameof(frameLoadEndArgs), new Tuple<string, Type, object>(null, typeof(FrameLoadEndEventArgs), frameLoadEndArgs));

                        }
                    }

                    try
                    {
                        foreach (var key in variablesForDebug.Keys)
                        {
                            if (variablesForDebug[key] != null && variablesForDebug[key].Item2 != null)
                            {
                                loggedVariables.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomLoadHandler-OnFrameLoadEnd", variablesForDebug[key], null, true));
                            }
                        }
                    }
                    catch { }



                    // Verbose logging of the dumps again needs both the verbose level and
                    // DetailLogging set to "True". Audit-only collection stays out of the logger.
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") &&
                            Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (var loggedVariable in loggedVariables)
                        {
                            Logger.Verbose(loggedVariable);
                        }
                    }

                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        foreach (var loggedVariable in loggedVariables)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, nameof(OnFrameLoadEnd), HandlerName, loggedVariable));
                        }
                    }



                    // Reads
                    // "BrowserWindow-CustomLoadHandler-OnFrameLoadEnd-UseDefaultImplementation".
                    // Any value other than "True" in some casing, or a missing key, runs the
                    // custom body below.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomLoadHandler-OnFrameLoadEnd-UseDefaultImplementation") &&
                        Config.WindowsClientConfigOptions["BrowserWindow-CustomLoadHandler-OnFrameLoadEnd-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // Use default implementation

                        var msg1 = "Configured to use default implementation.";
                        if (Logger.IsDebugEnabled)
                            Logger.Debug(msg1);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, nameof(OnFrameLoadEnd), HandlerName, msg1, string.Join("\n\n", loggedVariables)));

                        try
                        {
                            // Failures in the base OnFrameLoadEnd are reduced to a Warn entry. The
                            // "Finished execution of default implementation." message is written
                            // in either case.
                            base.OnFrameLoadEnd(chromiumWebBrowser, frameLoadEndArgs);
                        }
                        catch (Exception ex)
                        {
                            var msg2 = string.Format("An Exception ocurred while executing default implementation!", ex);
                            if (Logger.IsWarnEnabled)
                                Logger.Warn(msg2);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, nameof(OnFrameLoadEnd), HandlerName, msg2, string.Join("\n\n", loggedVariables)));
                        }

                        var msg3 = string.Format("Finished execution of default implementation.");
                        if (Logger.IsDebugEnabled)
                            Logger.Debug(msg3);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, nameof(OnFrameLoadEnd), HandlerName, msg3, string.Join("\n\n", loggedVariables)));
                    }
                    else
                    {
                        var msg1 = "Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled)
                            Logger.Debug(msg1);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, nameof(OnFrameLoadEnd), HandlerName, msg1, string.Join("\n\n", loggedVariables)));

                        // Use custom implementation
                        try
                        {
                            // HttpStatusCode is formatted as given, so the message shows its
                            // numeric or textual form as the type's ToString produces it. The
                            // Frame members throw on a null Frame, which the catch below logs.
                            var logMessage = string.Format("A frame completed loading. [Frame: {0}], [Url: {1}], [HttpStatusCode: {2}], [IsMain: {3}]",
                                frameLoadEndArgs.Frame.Name,
                                frameLoadEndArgs.Url,
                                frameLoadEndArgs.HttpStatusCode,
                                frameLoadEndArgs.Frame.IsMain.ToString());

                            var msg2 = "Nothing to do.";
                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(msg2);
                                Logger.Debug(logMessage);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, nameof(OnFrameLoadEnd), HandlerName, msg2, string.Join("\n\n", loggedVariables)));
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, nameof(OnFrameLoadEnd), HandlerName, logMessage));
                            }
                        }
                        catch (Exception ex)
                        {
                            var msg2 = string.Format("An Exception ocurred while executing custom implementation!", ex);
                            if (Logger.IsWarnEnabled)
                                Logger.Warn(msg2);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, nameof(OnFrameLoadEnd), HandlerName, msg2, string.Join("\n\n", loggedVariables)));
                        }

                        var msg3 = string.Format("Finished execution of custom implementation.");
                        if (Logger.IsDebugEnabled)
                            Logger.Debug(msg3);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, nameof(OnFrameLoadEnd), HandlerName, msg3, string.Join("\n\n", loggedVariables)));

                    }
                }
                catch (Exception ex)
                {
                    // Same outer handling as the other overrides: the full exception text goes to
                    // audit, and the exception object to the logger at Warn level.
                    var breachEntryBaseEx = "An Exception occurred! Details: " + ex.ToString();
                    if (Logger.IsWarnEnabled)
                        Logger.Warn("An Exception occurred!", ex);
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, nameof(OnFrameLoadEnd), HandlerName, breachEntryBaseEx, string.Join("\n\n", loggedVariables)));
                }
                finally
                {
                    // Unreached while breachStatus is 0. Otherwise the mapping is the same as
                    // above, with the prefix "Frame load end".
                    if (breachStatus > 0)
                    {
                        var loggedVariablesText = "";
                        try
                        {
                            foreach (var loggedVariable in loggedVariables)
                            {
                                loggedVariablesText = loggedVariablesText + "\n\n" + loggedVariable;
                            }
                        }
                        catch
                        {

                        }

                        if (breachStatus == 1)
                        {
                            var breachLog = string.Format(breachEntryBase, "allowed.");
                            if (!string.IsNullOrEmpty(breachEntryAddition))
                                breachLog = breachLog + "\n\n" + breachEntryAddition;
                            if (!string.IsNullOrEmpty(loggedVariablesText))
                                breachLog = breachLog + loggedVariablesText;
                            if (Logger.IsInfoEnabled)
                                Logger.Info(breachLog);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, nameof(OnFrameLoadEnd), HandlerName, breachLog, string.Join("\n\n", loggedVariables)));
                        }
                        else if (breachStatus == 2)
                        {
                            var breachLog = string.Format(breachEntryBase, "denied.");
                            if (!string.IsNullOrEmpty(breachEntryAddition))
                                breachLog = breachLog + "\n\n" + breachEntryAddition;
                            if (!string.IsNullOrEmpty(loggedVariablesText))
                                breachLog = breachLog + loggedVariablesText;
                            if (Logger.IsInfoEnabled)
                                Logger.Info(breachLog);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, nameof(OnFrameLoadEnd), HandlerName, breachLog, string.Join("\n\n", loggedVariables)));
                        }
                        else if (breachStatus == 3)
                        {
                            var breachLog = string.Format(breachEntryBase, "denied, but experienced failure during execution of actions.") + loggedVariablesText;
                            if (Logger.IsInfoEnabled)
                                Logger.Info(breachLog);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, nameof(OnFrameLoadEnd), HandlerName, breachLog, string.Join("\n\n", loggedVariables)));
                        }
                        else if (breachStatus == 4)
                        {
                            var breachLog = string.Format(breachEntryBase, "denied, but experienced failure during execution of actions.") + loggedVariablesText;
                            if (Logger.IsInfoEnabled)
                                Logger.Info(breachLog);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, nameof(OnFrameLoadEnd), HandlerName, breachLog, string.Join("\n\n", loggedVariables)));
                        }
                        else if (breachStatus == 5)
                        {
                            var breachLog = string.Format(breachEntryBase, "breached. The identified sitituation should have been avoided by other protective blockings. ") + loggedVariablesText;
                            if (Logger.IsInfoEnabled)
                                Logger.Info(breachLog);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, nameof(OnFrameLoadEnd), HandlerName, breachLog, string.Join("\n\n", loggedVariables)));
                        }

                    }

                    // Exit entry and Flush for frame end. Like the others, they are written before
                    // the exit hooks, so a throwing exit hook cannot discard them.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, nameof(OnFrameLoadEnd), HandlerName, "Exit"));
                        auditEntryCache.Flush();
                    }

                    // Exit hooks keyed under "BrowserWindow-CustomLoadHandler-OnFrameLoadEnd". As
                    // in the other overrides, an exception from them escapes to CefSharp.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomLoadHandler-OnFrameLoadEnd", "ThrowExceptionAtExit");
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomLoadHandler-OnFrameLoadEnd", "SleepAtExit");
                }
            }
        }

        /// <summary>
        /// Called when a navigation's resource load fails or is cancelled. Its custom body is the
        /// only one that acts. When the browser's address is embedded content, it reloads that
        /// address until a retry counter held in shared configuration reaches its maximum. Every
        /// other failure is logged and left alone.
        /// </summary>
        protected override void OnLoadError(IWebBrowser chromiumWebBrowser, LoadErrorEventArgs loadErrorArgs)
        {
            using (Tracer.GetTracer(Logger))
            {
                Dictionary<string, Tuple<string, Type, object>> variablesForDebug = new Dictionary<string, Tuple<string, Type, object>>();
                List<string> loggedVariables = new List<string>();

                AuditEntryCache auditEntryCache = null;
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache == null)
                {
                    auditEntryCache = new AuditEntryCache();
                    auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, nameof(OnLoadError), HandlerName, "Entrance"));
                    auditEntryCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, nameof(OnLoadError), HandlerName, string.Format("Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}",
                        "OnLoadError",
                        "void OnLoadError(IWebBrowser chromiumWebBrowser, LoadErrorEventArgs loadErrorArgs)",
                        "BrowserWindow-CustomLoadHandler-OnLoadError",
                        @"Called when the resource load for a navigation fails or is canceled.",
                        @"-",
                        "N/A")));
                }

                HelperMethods.ConfiguredDelay("BrowserWindow-CustomLoadHandler-OnLoadError", "SleepAtEntrance");
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomLoadHandler-OnLoadError", "ThrowExceptionAtEntrance");
                var breachStatus = 0;
                // Summary prefix for load errors, for example "Load error denied." when
                // breachStatus is 2.
                var breachEntryBase = "Load error {0}.";
                var breachEntryAddition = default(string);

                try
                {
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomLoadHandler-OnLoadError", "ThrowExceptionInExecution");


                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null))
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") &&
                            Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) ||
                            (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null))
                        {
                            // The dump of loadErrorArgs is what puts the failed URL and error
                            // details into the Debug entries and the joined extra text of later
                            // audit entries.
                            variablesForDebug.Add(nameof(chromiumWebBrowser), new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            variablesForDebug.Add(nameof(loadErrorArgs), new Tuple<string, Type, object>(null, typeof(LoadErrorEventArgs), loadErrorArgs));

                        }
                    }

                    try
                    {
                        foreach (var key in variablesForDebug.Keys)
                        {
                            if (variablesForDebug[key] != null && variablesForDebug[key].Item2 != null)
                            {
                                loggedVariables.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomLoadHandler-OnLoadError", variablesForDebug[key], null, true));
                            }
                        }
                    }
                    catch { }



                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") &&
                            Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (var loggedVariable in loggedVariables)
                        {
                            Logger.Verbose(loggedVariable);
                        }
                    }

                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        foreach (var loggedVariable in loggedVariables)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, nameof(OnLoadError), HandlerName, loggedVariable));
                        }
                    }



                    // With the default option set, base.OnLoadError runs instead and no retry is
                    // attempted. Embedded content that fails to load then gets no reload from this
                    // handler.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomLoadHandler-OnLoadError-UseDefaultImplementation") &&
                        Config.WindowsClientConfigOptions["BrowserWindow-CustomLoadHandler-OnLoadError-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // Use default implementation

                        var msg1 = "Configured to use default implementation.";
                        if (Logger.IsDebugEnabled)
                            Logger.Debug(msg1);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, nameof(OnLoadError), HandlerName, msg1, string.Join("\n\n", loggedVariables)));

                        try
                        {
                            base.OnLoadError(chromiumWebBrowser, loadErrorArgs);
                        }
                        catch (Exception ex)
                        {
                            var msg2 = string.Format("An Exception ocurred while executing default implementation!", ex);
                            if (Logger.IsWarnEnabled)
                                Logger.Warn(msg2);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, nameof(OnLoadError), HandlerName, msg2, string.Join("\n\n", loggedVariables)));
                        }

                        var msg3 = string.Format("Finished execution of default implementation.");
                        if (Logger.IsDebugEnabled)
                            Logger.Debug(msg3);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, nameof(OnLoadError), HandlerName, msg3, string.Join("\n\n", loggedVariables)));
                    }
                    else
                    {
                        var msg1 = "Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled)
                            Logger.Debug(msg1);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, nameof(OnLoadError), HandlerName, msg1, string.Join("\n\n", loggedVariables)));

                        // Use custom implementation
                        try
                        {
                            // Reads Frame.Name before anything else, so a null Frame throws and
                            // skips both the warning and the retry. The inner catch logs that as a
                            // Warn.
                            var logMessage = string.Format("A loading error occured! [Frame: {0}], [FailedUrl: {1}], [ErrorCode: {2}], [ErrorText: {3}]",
                                loadErrorArgs.Frame.Name,
                                loadErrorArgs.FailedUrl,
                                loadErrorArgs.ErrorCode,
                                loadErrorArgs.ErrorText);

                            // Unlike the other log calls in this class, this Warn is not guarded
                            // by IsWarnEnabled. The logger's own level setting decides whether it
                            // is emitted.
                            Logger.Warn(logMessage);

                            if (((IChromiumWebBrowserBase)chromiumWebBrowser).Address != null && ((IChromiumWebBrowserBase)chromiumWebBrowser).Address.IndexOf("EmbeddedContent://", StringComparison.InvariantCultureIgnoreCase) == 0)
                            {
                                // Handling for loading of Embedded Content
                                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-StartNavigation-CurrentRetryCount") &&
                                    StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["BrowserWindow-StartNavigation-CurrentRetryCount"]) &&
                                    int.TryParse(Config.WindowsClientConfigOptions["BrowserWindow-StartNavigation-CurrentRetryCount"], out int currentRetryCount) &&
                                    Config.ConfigOptionExistAndIsNotNull("BrowserWindow-StartNavigation-MaximumRetryCount") &&
                                    StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["BrowserWindow-StartNavigation-MaximumRetryCount"]) &&
                                    int.TryParse(Config.WindowsClientConfigOptions["BrowserWindow-StartNavigation-MaximumRetryCount"], out int maximumRetryCount) &&
                                    currentRetryCount < maximumRetryCount)
                                {
                                    // A retry happens only when both counters exist, contain only
                                    // digits and parse as int, and current < maximum. Example:
                                    // current "0", maximum "3". Three failures store "1", "2" and
                                    // "3", and the fourth finds 3 < 3 false. A value too large for
                                    // int fails TryParse and also stops retries. The count is
                                    // written before the reload, so an exception from LoadUrl
                                    // still uses up that attempt.
                                    Config.WindowsClientConfigOptions["BrowserWindow-StartNavigation-CurrentRetryCount"] = (currentRetryCount + 1).ToString();
                                    // Reloads the main frame through the browser object on
                                    // loadErrorArgs, using the browser's Address. The retry
                                    // targets the embedded page even when the failed load was a
                                    // sub-frame.
                                    loadErrorArgs.Browser.MainFrame.LoadUrl(((IChromiumWebBrowserBase)chromiumWebBrowser).Address);
                                    var msg2 = "Initiated retry for loading of embedded content (Start Page).";
                                    if (Logger.IsInfoEnabled)
                                        Logger.Info(msg2);
                                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                        auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, nameof(OnLoadError), HandlerName, msg2, string.Join("\n\n", loggedVariables)));
                                }
                                else
                                {
                                    // Reached when an option is missing, null, non-numeric or out
                                    // of int range, or when the counter has reached the maximum.
                                    // Nothing is reloaded, and the counter is left unchanged.
                                    var msg2 = "Retrying not enabled or no more retries.";
                                    if (Logger.IsInfoEnabled)
                                        Logger.Info(msg2);
                                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                        auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, nameof(OnLoadError), HandlerName, msg2, string.Join("\n\n", loggedVariables)));
                                }
                            }
                            else
                            {
                                // Failures outside embedded content are only logged. The normal
                                // error page or blank frame CefSharp shows is left as is.
                                var msg2 = "Nothing to do.";
                                if (Logger.IsInfoEnabled)
                                    Logger.Info(msg2);
                                // This entry joins the dumps into the text itself, rather than
                                // passing them as the extra argument the other entries use. The
                                // audit text therefore holds the full variable output.
                                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                    auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, nameof(OnLoadError), HandlerName, msg2 + "\n\n" + string.Join("\n\n", loggedVariables)));
                            }
                        }
                        catch (Exception ex)
                        {
                            // Failures in the retry path end up here, including bad casts or frame
                            // access. A failed reload attempt is logged as a Warn and not retried
                            // within this call.
                            var msg2 = string.Format("An Exception ocurred while executing custom implementation!", ex);
                            if (Logger.IsWarnEnabled)
                                Logger.Warn(msg2);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, nameof(OnLoadError), HandlerName, msg2, string.Join("\n\n", loggedVariables)));
                        }

                        var msg3 = string.Format("Finished execution of custom implementation.");
                        if (Logger.IsDebugEnabled)
                            Logger.Debug(msg3);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, nameof(OnLoadError), HandlerName, msg3, string.Join("\n\n", loggedVariables)));

                    }
                }
                catch (Exception ex)
                {
                    // Catches failures from the in-execution hook and the dumping steps. The error
                    // callback then ends normally, and no retry is attempted for that call.
                    var breachEntryBaseEx = "An Exception occurred! Details: " + ex.ToString();
                    if (Logger.IsWarnEnabled)
                        Logger.Warn("An Exception occurred!", ex);
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, nameof(OnLoadError), HandlerName, breachEntryBaseEx, string.Join("\n\n", loggedVariables)));
                }
                finally
                {
                    // Same permission summary template, prefixed "Load error". It is skipped while
                    // breachStatus stays 0.
                    if (breachStatus > 0)
                    {
                        var loggedVariablesText = "";
                        try
                        {
                            foreach (var loggedVariable in loggedVariables)
                            {
                                loggedVariablesText = loggedVariablesText + "\n\n" + loggedVariable;
                            }
                        }
                        catch
                        {

                        }

                        if (breachStatus == 1)
                        {
                            var breachLog = string.Format(breachEntryBase, "allowed.");
                            if (!string.IsNullOrEmpty(breachEntryAddition))
                                breachLog = breachLog + "\n\n" + breachEntryAddition;
                            if (!string.IsNullOrEmpty(loggedVariablesText))
                                breachLog = breachLog + loggedVariablesText;
                            if (Logger.IsInfoEnabled)
                                Logger.Info(breachLog);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, nameof(OnLoadError), HandlerName, breachLog, string.Join("\n\n", loggedVariables)));
                        }
                        else if (breachStatus == 2)
                        {
                            var breachLog = string.Format(breachEntryBase, "denied.");
                            if (!string.IsNullOrEmpty(breachEntryAddition))
                                breachLog = breachLog + "\n\n" + breachEntryAddition;
                            if (!string.IsNullOrEmpty(loggedVariablesText))
                                breachLog = breachLog + loggedVariablesText;
                            if (Logger.IsInfoEnabled)
                                Logger.Info(breachLog);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, nameof(OnLoadError), HandlerName, breachLog, string.Join("\n\n", loggedVariables)));
                        }
                        else if (breachStatus == 3)
                        {
                            var breachLog = string.Format(breachEntryBase, "denied, but experienced failure during execution of actions.") + loggedVariablesText;
                            if (Logger.IsInfoEnabled)
                                Logger.Info(breachLog);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, nameof(OnLoadError), HandlerName, breachLog, string.Join("\n\n", loggedVariables)));
                        }
                        else if (breachStatus == 4)
                        {
                            var breachLog = string.Format(breachEntryBase, "denied, but experienced failure during execution of actions.") + loggedVariablesText;
                            if (Logger.IsInfoEnabled)
                                Logger.Info(breachLog);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, nameof(OnLoadError), HandlerName, breachLog, string.Join("\n\n", loggedVariables)));
                        }
                        else if (breachStatus == 5)
                        {
                            var breachLog = string.Format(breachEntryBase, "breached. The identified sitituation should have been avoided by other protective blockings. ") + loggedVariablesText;
                            if (Logger.IsInfoEnabled)
                                Logger.Info(breachLog);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, nameof(OnLoadError), HandlerName, breachLog, string.Join("\n\n", loggedVariables)));
                        }

                    }

                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, nameof(OnLoadError), HandlerName, "Exit"));
                        // Flushes this load error's audit entries, including the retry or no-retry
                        // message, before the exit hooks can throw.
                        auditEntryCache.Flush();
                    }

                    // Exit hooks for OnLoadError. They run after the retry decision, so a delay
                    // configured here holds up CefSharp's UI thread after LoadUrl has already been
                    // issued.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomLoadHandler-OnLoadError", "ThrowExceptionAtExit");
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomLoadHandler-OnLoadError", "SleepAtExit");
                }
            }
        }
    }
}

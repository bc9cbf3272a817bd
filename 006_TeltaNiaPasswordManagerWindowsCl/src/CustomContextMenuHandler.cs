/*
 * Replaces the context menu behaviour of a CefSharp browser with configurable variants and records
 * each call in the application log and the audit log. Each of the four overrides runs the same
 * sequence: open a trace scope, start a per-call audit cache if both audit flags are on, run
 * entrance hooks, describe the arguments, and pick the base behaviour or a custom one from a
 * UseDefaultImplementation option. In finally each writes a permission verdict, an Exit entry and
 * a flush, then runs exit hooks. The custom variants clear the menu model, report commands as
 * handled, cancel custom display, or, for dismissal, only log. Private helpers raise six events
 * that carry positional object arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using CefSharp;
using CefSharp.Handler;
using CefSharp.Structs;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers
{
    // REF: https://cefsharp.github.io/api/94.0.x/html/T_CefSharp_Handler_ContextMenuHandler.htm
    

    internal class CustomContextMenuHandler : ContextMenuHandler
    {
        // EventHandler 
        // REF: https://stackoverflow.com/questions/675788/whats-the-proper-way-to-declare-custom-event-in-c
        // REF: https://www.techotopia.com/index.php/C_Sharp_Events_and_Delegates#The_Standard_.NET_Event_Pattern
        // REF: https://docs.microsoft.com/en-us/dotnet/csharp/programming-guide/events/how-to-publish-events-that-conform-to-net-framework-guidelines
        // REF: BrowserWindow\Scripts\BrowserCommon\Handlers\CustomContextMenuHandler.cs
        // REF: BrowserWindow\Scripts\BrowserCommon\EventCallbacks.cs
        public event EventHandler<object> SetTitleTextCallback;
        /// <summary>
        /// Raised by SetStatusStripStatusText with a two-element array: index 0 is the text,
        /// possibly null, and index 1 is the wait time as a boxed int that defaults to 0. Because
        /// the declared argument type is only object, subscribers must cast the array and read it
        /// by position.
        /// </summary>
        public event EventHandler<object> SetStatusStripStatusTextCallback;
        /// <summary>
        /// Both SetProgressBar overloads raise this one event, so element 0 is either a boxed bool
        /// (default true) or a boxed int. A subscriber has to test the element's runtime type
        /// before it uses the value.
        /// </summary>
        public event EventHandler<object> SetProgressBarCallback;
        /// <summary>
        /// The array holds message, caption, MessageBoxButtons and MessageBoxIcon, in that order.
        /// DisplayMessageBox raises the event only when message and caption are both non-empty.
        /// </summary>
        public event EventHandler<object> DisplayMessageBoxCallback;
        /// <summary>
        /// Carries a single DAuditEntry built by LogToAuditSystem, which raises the event only
        /// while both audit configuration flags are true.
        /// </summary>
        public event EventHandler<object> LogToAuditSystemCallback;
        /// <summary>
        /// CloseBrowser raises this with an empty array, so subscribers get nothing beyond the
        /// sender.
        /// </summary>
        public event EventHandler<object> CloseBrowserCallback;

        /// <summary>
        /// Every audit entry created here passes this name as both the third and the fifth
        /// DAuditEntry argument. In LogToAuditSystem those positions are filled by this name and by
        /// module. Changing the value changes the source recorded in all audit output of this
        /// handler.
        /// </summary>
        private string HandlerName = "CustomContextMenuHandler";
        /// <summary>
        /// Each handler instance holds its own helper for the delay hooks, the exception hooks and
        /// the argument formatter. Every hook call is keyed by a method identifier, such as
        /// BrowserWindow-CustomContextMenuHandler-RunContextMenu, plus a stage name such as
        /// SleepAtEntrance or ThrowExceptionAtExit.
        /// </summary>
        private HelperMethods HelperMethods = new HelperMethods();

        /// <summary>
        /// The optional text is wrapped in a one-element array, so SetTitleText() with no argument
        /// sends [null] to subscribers.
        /// </summary>
        private void SetTitleText(string text = null)
        {

            // Raising an event that has no subscribers would throw NullReferenceException, so the
            // call is skipped when nothing is attached.
            if (SetTitleTextCallback != null)
            {
                object[] eventArgs = { text };
                // event invocation from inside of its containing class
                SetTitleTextCallback(this, eventArgs);
            }

        }

        /// <summary>
        /// The defaults make a bare call send [null, 0]; a call such as
        /// SetStatusStripStatusText("Saved", 3000) sends ["Saved", 3000].
        /// </summary>
        private void SetStatusStripStatusText(string text = null, int timeToWait = 0)
        {

            if (SetStatusStripStatusTextCallback != null)
            {
                object[] eventArgs = { text, timeToWait };
                // event invocation from inside of its containing class
                SetStatusStripStatusTextCallback(this, eventArgs);
            }

        }

        /// <summary>
        /// A call with no argument sends [true]; passing false sends [false]. Both go through the
        /// same event as the int overload below.
        /// </summary>
        private void SetProgressBar(bool progress = true)
        {

            if (SetProgressBarCallback != null)
            {
                object[] eventArgs = { progress };
                // event invocation from inside of its containing class
                SetProgressBarCallback(this, eventArgs);
            }

        }
        /// <summary>
        /// Overload resolution picks this method for any int argument, so SetProgressBar(40) sends
        /// [40] as a boxed int rather than a bool.
        /// </summary>
        private void SetProgressBar(int progress)
        {

            if (SetProgressBarCallback != null)
            {
                object[] eventArgs = { progress };
                // event invocation from inside of its containing class
                SetProgressBarCallback(this, eventArgs);
            }

        }

        /// <summary>
        /// When only the text arguments are given, the dialog request defaults to an OK button with
        /// an exclamation icon.
        /// </summary>
        private void DisplayMessageBox(
            string message,
            string caption,
            MessageBoxButtons buttons = MessageBoxButtons.OK,
            MessageBoxIcon icon = MessageBoxIcon.Exclamation)
        {

            // A null or empty message or caption drops the request silently, so subscribers never
            // receive a dialog request with missing text.
            if (DisplayMessageBoxCallback != null && !string.IsNullOrEmpty(message) && !string.IsNullOrEmpty(caption))
            {
                object[] eventArgs = { message, caption, buttons, icon };

                // event invocation from inside of its containing class
                DisplayMessageBoxCallback(this, eventArgs);
            }

        }

        /// <summary>
        /// The text is wrapped in a DAuditEntry that carries HandlerName and is forwarded through
        /// LogToAuditSystemCallback. This path is separate from the per-call AuditEntryCache used
        /// by the overrides.
        /// </summary>
        private void LogToAuditSystem(
            string level,
            string status,
            string subSource,
            string module,
            string text)
        {
            // The empty catch swallows any exception from the configuration reads, from building
            // the DAuditEntry or from a subscriber, so none reaches the caller.
            try
            {
                // All five conditions must hold: a subscriber exists, both audit flags are true,
                // and level and text are non-empty. Status, subSource and module may be null or
                // empty and are passed on as they are.
                if (LogToAuditSystemCallback != null && Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && !string.IsNullOrEmpty(level) && !string.IsNullOrEmpty(text))
                {
                    object[] eventArgs = { new DAuditEntry(level, status, this.HandlerName, subSource, module, text) };
                    // event invocation from inside of its containing class
                    LogToAuditSystemCallback(this, eventArgs);
                }
            }
            catch { }
        }

        /// <summary>
        /// Raises CloseBrowserCallback without data; the handler only signals the request and
        /// leaves closing to whoever subscribes.
        /// </summary>
        private void CloseBrowser()
        {

            if (CloseBrowserCallback != null)
            {
                object[] eventArgs = { };
                // event invocation from inside of its containing class
                CloseBrowserCallback(this, eventArgs);
            }

        }

        /// <summary>
        /// CefSharp calls this before a menu is shown. With the UseDefaultImplementation option set
        /// to True, the work goes to ContextMenuHandler. Otherwise the model is cleared, so the
        /// user sees no menu. The method is void, so its outcome is visible only in the model's
        /// contents and in the logs.
        /// </summary>
        protected override void OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model)
        {
            // The tracer scope wraps everything, including the entrance hooks and the whole
            // finally block, and is disposed only after the exit hooks have run.
            using (Tracer.GetTracer(Logger))
            {

                // Keyed by parameter name. Each tuple holds an optional display label, the
                // declared type and the value. The dictionary is filled only when detail logging
                // or audit logging needs the descriptions, and stays empty otherwise.
                var arguments = new Dictionary<string, Tuple<string, Type, object>>();
                // Collects one formatted description per argument. The finally block and every
                // audit entry with an extra field reuse this list, joined with blank lines between
                // entries.
                var logString = new List<string>();

                // Stays null whenever audit logging is off. Every later audit write tests it for
                // null, so the same code path runs with or without an audit trail.
                AuditEntryCache auditCache = null;

                // LogToAuditSystemEnabled and LogToAuditSystemActivated must both be true. If
                // either is false, no cache is created and this call writes no audit entries at
                // all.
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated)
                {
                    if (auditCache == null)
                    {
                        // A new cache for each call gathers this invocation's entries. The flush
                        // at the end of the finally block is called on it after the Exit entry.
                        auditCache = new AuditEntryCache();

                        auditCache.LogAuditEntry(
                            new DAuditEntry(
                                "Flow",
                                "-",
                                this.HandlerName,
                                "OnBeforeContextMenu",
                                this.HandlerName,
                                "Entrance"
                            )
                        );

                        // Records a fixed description of the callback so audit readers can see
                        // what it is for; Return Value is N/A because the method is void.
                        auditCache.LogAuditEntry(
                            new DAuditEntry(
                                "Insight",
                                "-",
                                this.HandlerName,
                                "OnBeforeContextMenu",
                                this.HandlerName,
                                String.Format(
                                    "Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}",
                                    "OnBeforeContextMenu",
                                    "void OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model)",
                                    "BrowserWindow-CustomContextMenuHandler-OnBeforeContextMenu",
                                    "Called before a context menu is displayed.",
                                    "The model can be cleared to show no context menu or modified to show a custom menu.",
                                    "N/A"
                                )
                            )
                        );
                    }
                }

                // These entrance hooks run before the try. An exception from either goes straight
                // to CefSharp, and this method writes no warning, no verdict, no Exit entry and no
                // flush.
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomContextMenuHandler-OnBeforeContextMenu", "SleepAtEntrance");
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomContextMenuHandler-OnBeforeContextMenu", "ThrowExceptionAtEntrance");

                // The custom path sets 2 after clearing the model, and its catch sets 3 if
                // clearing fails. The default path leaves 0, which skips the permission verdict in
                // finally.
                var returnCode = 0;
                string returnCodeDetail = null;
                // The {0} slot receives the verdict wording later, for example 'Preparation of
                // Context Menu denied.' for code 2.
                var additionalInfos = "Preparation of Context Menu {0}.";

                try
                {
                    // This hook sits inside the try, so any exception from it is logged as Warn by
                    // the outer catch, and the finally still writes Exit and flushes.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomContextMenuHandler-OnBeforeContextMenu", "ThrowExceptionInExecution");

                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null))
                    {
                        // The && binds tighter than ||, so this reads as (DetailLogging is True)
                        // or (audit is on). With the outer test, the arguments are described
                        // whenever audit is on, or when verbose logging and DetailLogging=True
                        // coincide. Verbose logging alone leaves the dictionary empty.
                        if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null))
                        {

                            // Only this entry carries a label, BrowserControl; the other arguments
                            // pass null as the first tuple item.
                            arguments.Add("browserControl",
                                new Tuple<string, Type, object>
                                (
                                    "BrowserControl",
                                    typeof(IWebBrowser),
                                    browserControl
                                )
                            );

                            arguments.Add("browser",
                                new Tuple<string, Type, object>
                                (
                                    null,
                                    typeof(IBrowser),
                                    browser
                                )
                            );

                            arguments.Add("frame",
                                new Tuple<string, Type, object>
                                (
                                    null,
                                    typeof(IFrame),
                                    frame
                                )
                            );

                            arguments.Add("parameters",
                                new Tuple<string, Type, object>
                                (
                                    null,
                                    typeof(IContextMenuParams),
                                    parameters
                                )
                            );

                            arguments.Add("model",
                                new Tuple<string, Type, object>
                                (
                                    null,
                                    typeof(IMenuModel),
                                    model
                                )
                            );
                        }
                    }

                    try
                    {
                        // Any formatting error is swallowed and ends the loop, so logString may be
                        // partial. For example, if the third description throws, the first two are
                        // kept and the rest are missing.
                        foreach (var argumentKey in arguments.Keys)
                        {
                            // Only the tuple and its type are tested, so a null argument value
                            // still reaches the formatter.
                            if (arguments[argumentKey] != null && arguments[argumentKey].Item2 != null && arguments[argumentKey].Item2 != null)
                            {
                                logString.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomContextMenuHandler-OnBeforeContextMenu", arguments[argumentKey]));
                            }
                        }
                    }
                    catch { }

                    // Writing each description to the verbose log needs both verbose logging and
                    // DetailLogging set to True in any letter case. The audit copies below do not
                    // depend on DetailLogging.
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach(var logEntry in logString)
                        {
                            Logger.Verbose(logEntry);
                        }
                    }

                    // Each description becomes its own Debug audit entry, built with the
                    // six-argument form and so without the joined extra text.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                    {
                        foreach (var logEntry in logString)
                        {
                            auditCache.LogAuditEntry(
                                new DAuditEntry(
                                    "Debug",
                                    "-",
                                    this.HandlerName,
                                    "OnBeforeContextMenu",
                                    this.HandlerName,
                                    logEntry
                                )
                            );
                        }
                    }

                    
                    // Only the value True, in any letter case, selects the base behaviour. If the
                    // existence check fails, or the value is anything else such as 'yes' or '1',
                    // the custom branch runs.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomContextMenuHandler-OnBeforeContextMenu-UseDefaultImplementation") && Config.WindowsClientConfigOptions["BrowserWindow-CustomContextMenuHandler-OnBeforeContextMenu-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        var logEntry = "Configured to use default implementation.";

                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(logEntry);
                        }

                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                        {
                            // The seventh argument carries all argument descriptions joined by two
                            // newlines; two descriptions A and B give 'A\n\nB', and an empty list
                            // gives an empty string.
                            auditCache.LogAuditEntry(
                                new DAuditEntry(
                                    "Debug",
                                    "-",
                                    this.HandlerName,
                                    "OnBeforeContextMenu",
                                    this.HandlerName,
                                    logEntry,
                                    String.Join("\n\n", logString)
                                )
                            );
                        }

                        try
                        {
                            // If the base call throws, the exception is logged as Warn and
                            // absorbed here. returnCode stays 0 on this path, so no permission
                            // verdict follows.
                            base.OnBeforeContextMenu(browserControl, browser, frame, parameters, model);
                        }
                        catch (Exception e)
                        {
                            var logErrorEntry = string.Format("An Exception ocurred while executing default implementation!", e);

                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(logErrorEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Warn",
                                        "-",
                                        this.HandlerName,
                                        "OnBeforeContextMenu",
                                        this.HandlerName,
                                        logErrorEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }
                        }

                        // Written whether or not the base call threw, so the log always shows this
                        // branch finishing before the verdict and Exit entries.
                        var logFinishEntry = string.Format("Finished execution of default implementation.");
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(logFinishEntry);
                        }

                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                        {
                            auditCache.LogAuditEntry(
                                new DAuditEntry(
                                    "Debug",
                                    "-",
                                    this.HandlerName,
                                    "OnBeforeContextMenu",
                                    this.HandlerName,
                                    logFinishEntry,
                                    String.Join("\n\n", logString)
                                )
                            );
                        }
                    }
                    else
                    {
                        // Reached whenever the UseDefaultImplementation option is absent or not
                        // True, so suppression is what runs unless configuration asks otherwise.
                        var logEntry = "Configured to use custom implementation.";

                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(logEntry);
                        }

                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                        {
                            auditCache.LogAuditEntry(
                                new DAuditEntry(
                                    "Debug",
                                    "-",
                                    this.HandlerName,
                                    "OnBeforeContextMenu",
                                    this.HandlerName,
                                    logEntry,
                                    String.Join("\n\n", logString)
                                )
                            );
                        }

                        try
                        {
                            // CEF shows no context menu when the model is empty, so clearing every
                            // item here is what hides the menu.
                            model.Clear();
                            // This is set only after Clear returns. If Clear throws, the catch
                            // sets 3 instead, and the verdict reads Uncertain rather than Deny.
                            returnCode = 2;
                            var logInfoEntry = "Executing 'model.clear()' to avoid display of a context menu.";

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(logInfoEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Info",
                                        "-",
                                        this.HandlerName,
                                        "OnBeforeContextMenu",
                                        this.HandlerName,
                                        logInfoEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }
                        }
                        catch (Exception e)
                        {
                            var logErrorEntry = string.Format("An Exception ocurred while executing custom implementation!", e);

                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(logErrorEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Warn",
                                        "-",
                                        this.HandlerName,
                                        "OnBeforeContextMenu",
                                        this.HandlerName,
                                        logErrorEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }

                            // Marks a failed suppression. The finally writes a Permission entry
                            // with status Uncertain, saying the denial met a failure.
                            returnCode = 3;
                        }

                        // Logged after both the success and the failure outcome of the clearing
                        // step, before control reaches the return and the finally.
                        var logFinishEntry = string.Format("Finished execution of custom implementation.");
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(logFinishEntry);
                        }

                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                        {
                            auditCache.LogAuditEntry(
                                new DAuditEntry(
                                    "Debug",
                                    "-",
                                    this.HandlerName,
                                    "OnBeforeContextMenu",
                                    this.HandlerName,
                                    logFinishEntry,
                                    String.Join("\n\n", logString)
                                )
                            );
                        }
                    }

                    // Returning runs the finally block first, so the verdict, the Exit entry, the
                    // flush and the exit hooks happen on every completion that reaches this point.
                    return;
                }
                catch (Exception e)
                {
                    // e.ToString() puts the type, message and stack trace into the audit text,
                    // while the Warn log receives the exception object itself.
                    var logErrorEntry = "An Exception occurred! Details: " + e.ToString();

                    if (Logger.IsWarnEnabled)
                    {
                        Logger.Warn("An Exception occurred!", e);
                    }

                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                    {
                        auditCache.LogAuditEntry(
                            new DAuditEntry(
                                "Warn",
                                "-",
                                this.HandlerName,
                                "OnBeforeContextMenu",
                                this.HandlerName,
                                logErrorEntry,
                                String.Join("\n\n", logString)
                            )
                        );
                    }

                    // Once the exception has been logged it goes no further; CefSharp sees a
                    // normal return, with the model in whatever state it had reached.
                    return;
                }
                finally
                {

                    // A zero code means there is no verdict to write. That covers the default path
                    // and any exception raised before the custom branch sets a code; only the Exit
                    // entry follows.
                    if(returnCode > 0)
                    {
                        // Each description gets two newlines in front of it. Entries A and B
                        // become '\n\nA\n\nB', which attaches directly after the verdict sentence.
                        var logEntryReturnValueToAddon = "";
                        try
                        {
                            foreach(var logEntry in logString)
                            {
                                logEntryReturnValueToAddon = logEntryReturnValueToAddon + "\n\n" + logEntry;
                            }
                        }
                        catch { }

                        // Codes map to audit statuses: 1 is Allow, 2 is Deny, 3 and 4 are
                        // Uncertain, and 5 is Breach. All of them use the level Permission and log
                        // the same text at Info.
                        if (returnCode == 1)
                        {
                            var logEntry = string.Format(additionalInfos, "allowed.");
                            // The detail text is appended only when it is non-empty, and it comes
                            // before the argument descriptions.
                            if (!string.IsNullOrEmpty(returnCodeDetail))
                            {
                                logEntry += "\n\n" + returnCodeDetail;
                            }
                            if (!string.IsNullOrEmpty(logEntryReturnValueToAddon))
                            {
                                logEntry += logEntryReturnValueToAddon;
                            }

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(logEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Permission",
                                        "Allow",
                                        this.HandlerName,
                                        "OnBeforeContextMenu",
                                        this.HandlerName,
                                        logEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }
                        }
                        else if (returnCode == 2)
                        {
                            // For code 2 the entry reads 'Preparation of Context Menu denied.'
                            // followed by any descriptions, each introduced by a blank line.
                            var logEntry = string.Format(additionalInfos, "denied.");
                            if (!string.IsNullOrEmpty(returnCodeDetail))
                            {
                                logEntry += "\n\n" + returnCodeDetail;
                            }
                            if (!string.IsNullOrEmpty(logEntryReturnValueToAddon))
                            {
                                logEntry += logEntryReturnValueToAddon;
                            }

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(logEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Permission",
                                        "Deny",
                                        this.HandlerName,
                                        "OnBeforeContextMenu",
                                        this.HandlerName,
                                        logEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }
                        }
                        else if (returnCode == 3)
                        {
                            // Codes 3, 4 and 5 append the descriptions without the emptiness check
                            // and never add returnCodeDetail.
                            var logEntry = string.Format(additionalInfos, "denied, but experienced failure during execution of actions.") + logEntryReturnValueToAddon;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(logEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Permission",
                                        "Uncertain",
                                        this.HandlerName,
                                        "OnBeforeContextMenu",
                                        this.HandlerName,
                                        logEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }
                        }
                        else if (returnCode == 4)
                        {
                            var logEntry = string.Format(additionalInfos, "denied, but experienced failure during execution of actions.") + logEntryReturnValueToAddon;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(logEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Permission",
                                        "Uncertain",
                                        this.HandlerName,
                                        "OnBeforeContextMenu",
                                        this.HandlerName,
                                        logEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }
                        }
                        else if (returnCode == 5)
                        {
                            var logEntry = string.Format(additionalInfos, "breached. The identified sitituation should have been avoided by other protective blockings. ") + logEntryReturnValueToAddon;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(logEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Permission",
                                        "Breach",
                                        this.HandlerName,
                                        "OnBeforeContextMenu",
                                        this.HandlerName,
                                        logEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }
                        }

                    }


                    // The Exit entry is added after any verdict and before Flush, so it is already
                    // in the cache when Flush runs.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                    {
                        auditCache.LogAuditEntry(
                            new DAuditEntry(
                                "Flow",
                                "-",
                                this.HandlerName,
                                "OnBeforeContextMenu",
                                this.HandlerName,
                                "Exit"
                            )
                        );

                        auditCache.Flush();
                    }

                    // These exit hooks run last inside finally. An exception here replaces a
                    // return already in progress and reaches CefSharp, even after a successful
                    // custom run.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomContextMenuHandler-OnBeforeContextMenu", "ThrowExceptionAtExit");
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomContextMenuHandler-OnBeforeContextMenu", "SleepAtExit");
                }
            }
        }

        /// <summary>
        /// CefSharp calls this when a menu item is chosen. Returning true tells it the command was
        /// handled, so its default action is skipped. The custom path returns true for every
        /// command without doing anything, so chosen items have no effect. The default path passes
        /// on whatever ContextMenuHandler returns.
        /// </summary>
        protected override bool OnContextMenuCommand(IWebBrowser browserControl, IBrowser browser, IFrame frame,
            IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags)
        {
            using (Tracer.GetTracer(Logger))
            {

                var arguments = new Dictionary<string, Tuple<string, Type, object>>();
                var logString = new List<string>();

                AuditEntryCache auditCache = null;

                // This follows the same rule as the other overrides: the cache exists only while
                // both audit flags are true, and every audit write below depends on it.
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated)
                {
                    if (auditCache == null)
                    {
                        auditCache = new AuditEntryCache();

                        auditCache.LogAuditEntry(
                            new DAuditEntry(
                                "Flow",
                                "-",
                                this.HandlerName,
                                "OnContextMenuCommand",
                                this.HandlerName,
                                "Entrance"
                            )
                        );

                        // The Insight text states the CefSharp contract for the return value: true
                        // means the command was handled, false means the default handling runs.
                        auditCache.LogAuditEntry(
                            new DAuditEntry(
                                "Insight",
                                "-",
                                this.HandlerName,
                                "OnContextMenuCommand",
                                this.HandlerName,
                                String.Format(
                                    "Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}",
                                    "OnContextMenuCommand",
                                    "bool OnContextMenuCommand(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags)",
                                    "BrowserWindow-CustomContextMenuHandler-OnContextMenuCommand",
                                    "Called to execute a command selected from the context menu.",
                                    "See cef_menu_id_t for the command ids that have default implementations. All user-defined command ids should be between MENU_ID_USER_FIRST and MENU_ID_USER_LAST.",
                                    "Return true if the command was handled or false for the default implementation."
                                )
                            )
                        );
                    }
                }

                // Any exception from these entrance hooks happens before the try. It reaches
                // CefSharp without a Warn entry, a verdict, an Exit entry or a flush.
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomContextMenuHandler-OnContextMenuCommand", "SleepAtEntrance");
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomContextMenuHandler-OnContextMenuCommand", "ThrowExceptionAtEntrance");

                // Here the code records the outcome of claiming the command: 2 when returnValue is
                // set to true normally, 3 when that step fails. The default path leaves 0.
                var returnCode = 0;
                string returnCodeDetail = null;
                // Filled in later as, for example, 'Execution of Context Menu item denied.' for
                // code 2.
                var additionalInfos = "Execution of Context Menu item {0}.";

                try
                {
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomContextMenuHandler-OnContextMenuCommand", "ThrowExceptionInExecution");

                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null))
                    {
                        // With audit on, the arguments are always described. Without audit, they
                        // are described only when verbose logging is on and DetailLogging is True.
                        if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null))
                        {

                            arguments.Add("browserControl",
                                new Tuple<string, Type, object>
                                (
                                    "BrowserControl",
                                    typeof(IWebBrowser),
                                    browserControl
                                )
                            );

                            arguments.Add("browser",
                                new Tuple<string, Type, object>
                                (
                                    null,
                                    typeof(IBrowser),
                                    browser
                                )
                            );

                            arguments.Add("frame",
                                new Tuple<string, Type, object>
                                (
                                    null,
                                    typeof(IFrame),
                                    frame
                                )
                            );

                            arguments.Add("parameters",
                                new Tuple<string, Type, object>
                                (
                                    null,
                                    typeof(IContextMenuParams),
                                    parameters
                                )
                            );

                            // commandId and eventFlags are enum values that are boxed into the
                            // tuple and stored with their enum types, so the formatter sees the
                            // declared types.
                            arguments.Add("commandId",
                                new Tuple<string, Type, object>
                                (
                                    null,
                                    typeof(CefMenuCommand),
                                    commandId
                                )
                            );

                            arguments.Add("eventFlags",
                                new Tuple<string, Type, object>
                                (
                                    null,
                                    typeof(CefEventFlags),
                                    eventFlags
                                )
                            );
                        }
                    }

                    // Formatting failures are swallowed as in the other overrides, so a throwing
                    // description leaves logString with only the entries before it.
                    try
                    {
                        foreach (var argumentKey in arguments.Keys)
                        {
                            if (arguments[argumentKey] != null && arguments[argumentKey].Item2 != null && arguments[argumentKey].Item2 != null)
                            {
                                logString.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomContextMenuHandler-OnContextMenuCommand", arguments[argumentKey]));
                            }
                        }
                    }
                    catch { }

                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach(var logEntry in logString)
                        {
                            Logger.Verbose(logEntry);
                        }
                    }

                    // One Debug audit entry is written per argument description, so a call with
                    // six described arguments adds six entries before the branch choice.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                    {
                        foreach (var logEntry in logString)
                        {
                            auditCache.LogAuditEntry(
                                new DAuditEntry(
                                    "Debug",
                                    "-",
                                    this.HandlerName,
                                    "OnContextMenuCommand",
                                    this.HandlerName,
                                    logEntry
                                )
                            );
                        }
                    }

                    // Starts as false, the CefSharp value that lets default command handling run.
                    // Both branches below assign it before the return.
                    bool returnValue = false;

                    // The option key is specific to this method. Setting it to True, in any letter
                    // case, sends commands to ContextMenuHandler; any other value or no value
                    // keeps the custom branch.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomContextMenuHandler-OnContextMenuCommand-UseDefaultImplementation") && Config.WindowsClientConfigOptions["BrowserWindow-CustomContextMenuHandler-OnContextMenuCommand-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        var logEntry = "Configured to use default implementation.";

                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(logEntry);
                        }

                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                        {
                            auditCache.LogAuditEntry(
                                new DAuditEntry(
                                    "Debug",
                                    "-",
                                    this.HandlerName,
                                    "OnContextMenuCommand",
                                    this.HandlerName,
                                    logEntry,
                                    String.Join("\n\n", logString)
                                )
                            );
                        }

                        try
                        {
                            // The base result passes through unchanged. If the base call throws,
                            // the catch forces true, which CefSharp reads as the command having
                            // been handled.
                            returnValue = base.OnContextMenuCommand(browserControl, browser, frame, parameters, commandId, eventFlags);
                        }
                        catch (Exception e)
                        {
                            var logErrorEntry = string.Format("An Exception ocurred while executing default implementation!", e);

                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(logErrorEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Warn",
                                        "-",
                                        this.HandlerName,
                                        "OnContextMenuCommand",
                                        this.HandlerName,
                                        logErrorEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }

                            returnValue = true;
                        }

                        // For example, when the base declines the command, this logs 'Finished
                        // execution of default implementation. ReturnValue: False'.
                        var logFinishEntry = string.Format("Finished execution of default implementation. ReturnValue: {0}", returnValue);
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(logFinishEntry);
                        }

                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                        {
                            auditCache.LogAuditEntry(
                                new DAuditEntry(
                                    "Debug",
                                    "-",
                                    this.HandlerName,
                                    "OnContextMenuCommand",
                                    this.HandlerName,
                                    logFinishEntry,
                                    String.Join("\n\n", logString)
                                )
                            );
                        }
                    }
                    else
                    {
                        var logEntry = "Configured to use custom implementation.";

                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(logEntry);
                        }

                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                        {
                            auditCache.LogAuditEntry(
                                new DAuditEntry(
                                    "Debug",
                                    "-",
                                    this.HandlerName,
                                    "OnContextMenuCommand",
                                    this.HandlerName,
                                    logEntry,
                                    String.Join("\n\n", logString)
                                )
                            );
                        }

                        try
                        {
                            // returnValue is set before returnCode, and the catch sets true as
                            // well, so this branch returns true in both cases; only the verdict
                            // code differs.
                            returnValue = true;
                            returnCode = 2;
                            // This message appears at Info level and in an Info audit entry
                            // carrying the joined descriptions.
                            var logInfoEntry = "Setting returnValue to 'true' to tell that we handled the command.";

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(logInfoEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Info",
                                        "-",
                                        this.HandlerName,
                                        "OnContextMenuCommand",
                                        this.HandlerName,
                                        logInfoEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }
                        }
                        catch (Exception e)
                        {
                            var logErrorEntry = string.Format("An Exception ocurred while executing custom implementation!", e);

                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(logErrorEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Warn",
                                        "-",
                                        this.HandlerName,
                                        "OnContextMenuCommand",
                                        this.HandlerName,
                                        logErrorEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }

                            returnValue = true;
                            // A failure here still returns true. The finally then writes a
                            // Permission entry with status Uncertain for this command.
                            returnCode = 3;
                        }

                        var logFinishEntry = string.Format("Finished execution of custom implementation. ReturnValue: {0}", returnValue);
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(logFinishEntry);
                        }

                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                        {
                            auditCache.LogAuditEntry(
                                new DAuditEntry(
                                    "Debug",
                                    "-",
                                    this.HandlerName,
                                    "OnContextMenuCommand",
                                    this.HandlerName,
                                    logFinishEntry,
                                    String.Join("\n\n", logString)
                                )
                            );
                        }
                    }

                    
                    // Both branches log 'ReturnValue: True' or 'ReturnValue: False' at Debug and
                    // return the same value; the finally runs after either return.
                    if(returnValue)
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
                catch (Exception e)
                {
                    // The audit text includes the full exception string, stack trace included,
                    // while the Warn log gets the exception object.
                    var logErrorEntry = "An Exception occurred! Details: " + e.ToString();

                    if (Logger.IsWarnEnabled)
                    {
                        Logger.Warn("An Exception occurred!", e);
                    }

                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                    {
                        auditCache.LogAuditEntry(
                            new DAuditEntry(
                                "Warn",
                                "-",
                                this.HandlerName,
                                "OnContextMenuCommand",
                                this.HandlerName,
                                logErrorEntry,
                                String.Join("\n\n", logString)
                            )
                        );
                    }

                    // Any unexpected failure in the try reports the command as handled, the same
                    // value the failure paths of both branches produce.
                    return true;
                }
                finally
                {

                    // For this method the verdict appears only after the custom branch, which sets
                    // 2 or 3; default handling and early failures leave 0 and write no Permission
                    // entry.
                    if(returnCode > 0)
                    {
                        var logEntryReturnValueToAddon = "";
                        try
                        {
                            foreach(var logEntry in logString)
                            {
                                logEntryReturnValueToAddon = logEntryReturnValueToAddon + "\n\n" + logEntry;
                            }
                        }
                        catch { }

                        if (returnCode == 1)
                        {
                            var logEntry = string.Format(additionalInfos, "allowed.");
                            if (!string.IsNullOrEmpty(returnCodeDetail))
                            {
                                logEntry += "\n\n" + returnCodeDetail;
                            }
                            if (!string.IsNullOrEmpty(logEntryReturnValueToAddon))
                            {
                                logEntry += logEntryReturnValueToAddon;
                            }

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(logEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Permission",
                                        "Allow",
                                        this.HandlerName,
                                        "OnContextMenuCommand",
                                        this.HandlerName,
                                        logEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }
                        }
                        else if (returnCode == 2)
                        {
                            // With code 2 and two descriptions A and B, the text becomes
                            // 'Execution of Context Menu item denied.\n\nA\n\nB'.
                            var logEntry = string.Format(additionalInfos, "denied.");
                            if (!string.IsNullOrEmpty(returnCodeDetail))
                            {
                                logEntry += "\n\n" + returnCodeDetail;
                            }
                            if (!string.IsNullOrEmpty(logEntryReturnValueToAddon))
                            {
                                logEntry += logEntryReturnValueToAddon;
                            }

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(logEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Permission",
                                        "Deny",
                                        this.HandlerName,
                                        "OnContextMenuCommand",
                                        this.HandlerName,
                                        logEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }
                        }
                        else if (returnCode == 3)
                        {
                            var logEntry = string.Format(additionalInfos, "denied, but experienced failure during execution of actions.") + logEntryReturnValueToAddon;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(logEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Permission",
                                        "Uncertain",
                                        this.HandlerName,
                                        "OnContextMenuCommand",
                                        this.HandlerName,
                                        logEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }
                        }
                        else if (returnCode == 4)
                        {
                            var logEntry = string.Format(additionalInfos, "denied, but experienced failure during execution of actions.") + logEntryReturnValueToAddon;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(logEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Permission",
                                        "Uncertain",
                                        this.HandlerName,
                                        "OnContextMenuCommand",
                                        this.HandlerName,
                                        logEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }
                        }
                        else if (returnCode == 5)
                        {
                            var logEntry = string.Format(additionalInfos, "breached. The identified sitituation should have been avoided by other protective blockings. ") + logEntryReturnValueToAddon;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(logEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Permission",
                                        "Breach",
                                        this.HandlerName,
                                        "OnContextMenuCommand",
                                        this.HandlerName,
                                        logEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }
                        }

                    }


                    // Exit and Flush are written only when the audit cache exists, so with audit
                    // off the finally does nothing but the verdict logging and the hooks.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                    {
                        auditCache.LogAuditEntry(
                            new DAuditEntry(
                                "Flow",
                                "-",
                                this.HandlerName,
                                "OnContextMenuCommand",
                                this.HandlerName,
                                "Exit"
                            )
                        );

                        auditCache.Flush();
                    }

                    // An exception from these exit hooks replaces the bool being returned and
                    // reaches CefSharp instead.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomContextMenuHandler-OnContextMenuCommand", "ThrowExceptionAtExit");
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomContextMenuHandler-OnContextMenuCommand", "SleepAtExit");
                }
            }
        }

        /// <summary>
        /// CefSharp calls this after a menu closes, whether it was cancelled or a command ran. The
        /// default path calls ContextMenuHandler; the custom path only logs 'Nothing to do.'.
        /// Neither path changes returnCode from 0, so the finally skips the permission verdict and
        /// writes only the Exit entry and the flush.
        /// </summary>
        protected override void OnContextMenuDismissed(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame)
        {
            using (Tracer.GetTracer(Logger))
            {

                var arguments = new Dictionary<string, Tuple<string, Type, object>>();
                var logString = new List<string>();

                AuditEntryCache auditCache = null;

                // Both audit flags must be true for the cache to exist; otherwise every audit
                // write in this method is skipped through its null check.
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated)
                {
                    if (auditCache == null)
                    {
                        auditCache = new AuditEntryCache();

                        auditCache.LogAuditEntry(
                            new DAuditEntry(
                                "Flow",
                                "-",
                                this.HandlerName,
                                "OnContextMenuDismissed",
                                this.HandlerName,
                                "Entrance"
                            )
                        );

                        auditCache.LogAuditEntry(
                            new DAuditEntry(
                                "Insight",
                                "-",
                                this.HandlerName,
                                "OnContextMenuDismissed",
                                this.HandlerName,
                                String.Format(
                                    "Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}",
                                    "OnContextMenuDismissed",
                                    "void OnContextMenuDismissed(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame)",
                                    "BrowserWindow-CustomContextMenuHandler-OnContextMenuDismissed",
                                    "Called when the context menu is dismissed irregardless of whether the menu was canceled or a command was selected.",
                                    "-",
                                    "N/A"
                                )
                            )
                        );
                    }
                }

                // These run outside the try, so an exception from either leaves before any Exit
                // entry or flush for this dismissal.
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomContextMenuHandler-OnContextMenuDismissed", "SleepAtEntrance");
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomContextMenuHandler-OnContextMenuDismissed", "ThrowExceptionAtEntrance");

                var returnCode = 0;
                string returnCodeDetail = null;
                // Filled in only by the verdict block in finally, which expects a code above zero.
                var additionalInfos = "Dismiss of Context Menu {0}.";

                try
                {
                    // An exception from this hook is caught by the outer catch, logged as Warn and
                    // absorbed, because the method returns nothing.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomContextMenuHandler-OnContextMenuDismissed", "ThrowExceptionInExecution");

                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null))
                    {
                        // The arguments are described whenever audit is on, or when verbose
                        // logging meets DetailLogging=True. Otherwise the dictionary stays empty
                        // and no descriptions are logged.
                        if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null))
                        {

                            // This parameter is named chromiumWebBrowser and carries no label,
                            // unlike the labelled browserControl entry in the other overrides.
                            arguments.Add("chromiumWebBrowser",
                                new Tuple<string, Type, object>
                                (
                                    null,
                                    typeof(IWebBrowser),
                                    chromiumWebBrowser
                                )
                            );

                            arguments.Add("browser",
                                new Tuple<string, Type, object>
                                (
                                    null,
                                    typeof(IBrowser),
                                    browser
                                )
                            );

                            arguments.Add("frame",
                                new Tuple<string, Type, object>
                                (
                                    null,
                                    typeof(IFrame),
                                    frame
                                )
                            );
                        }
                    }

                    try
                    {
                        // Only three arguments exist here, so at most three descriptions are
                        // collected; a formatting failure keeps only those built before it.
                        foreach (var argumentKey in arguments.Keys)
                        {
                            if (arguments[argumentKey] != null && arguments[argumentKey].Item2 != null && arguments[argumentKey].Item2 != null)
                            {
                                logString.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomContextMenuHandler-OnContextMenuDismissed", arguments[argumentKey]));
                            }
                        }
                    }
                    catch { }

                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach(var logEntry in logString)
                        {
                            Logger.Verbose(logEntry);
                        }
                    }

                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                    {
                        foreach (var logEntry in logString)
                        {
                            auditCache.LogAuditEntry(
                                new DAuditEntry(
                                    "Debug",
                                    "-",
                                    this.HandlerName,
                                    "OnContextMenuDismissed",
                                    this.HandlerName,
                                    logEntry
                                )
                            );
                        }
                    }

                    
                    // Setting this method's UseDefaultImplementation option to True, in any letter
                    // case, hands dismissal to ContextMenuHandler; anything else runs the
                    // logging-only branch.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomContextMenuHandler-OnContextMenuDismissed-UseDefaultImplementation") && Config.WindowsClientConfigOptions["BrowserWindow-CustomContextMenuHandler-OnContextMenuDismissed-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        var logEntry = "Configured to use default implementation.";

                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(logEntry);
                        }

                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                        {
                            auditCache.LogAuditEntry(
                                new DAuditEntry(
                                    "Debug",
                                    "-",
                                    this.HandlerName,
                                    "OnContextMenuDismissed",
                                    this.HandlerName,
                                    logEntry,
                                    String.Join("\n\n", logString)
                                )
                            );
                        }

                        try
                        {
                            // An exception from the base call is logged as Warn and absorbed, and
                            // execution continues to the finish entry.
                            base.OnContextMenuDismissed(chromiumWebBrowser, browser, frame);
                        }
                        catch (Exception e)
                        {
                            var logErrorEntry = string.Format("An Exception ocurred while executing default implementation!", e);

                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(logErrorEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Warn",
                                        "-",
                                        this.HandlerName,
                                        "OnContextMenuDismissed",
                                        this.HandlerName,
                                        logErrorEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }
                        }

                        var logFinishEntry = string.Format("Finished execution of default implementation.");
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(logFinishEntry);
                        }

                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                        {
                            auditCache.LogAuditEntry(
                                new DAuditEntry(
                                    "Debug",
                                    "-",
                                    this.HandlerName,
                                    "OnContextMenuDismissed",
                                    this.HandlerName,
                                    logFinishEntry,
                                    String.Join("\n\n", logString)
                                )
                            );
                        }
                    }
                    else
                    {
                        var logEntry = "Configured to use custom implementation.";

                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(logEntry);
                        }

                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                        {
                            auditCache.LogAuditEntry(
                                new DAuditEntry(
                                    "Debug",
                                    "-",
                                    this.HandlerName,
                                    "OnContextMenuDismissed",
                                    this.HandlerName,
                                    logEntry,
                                    String.Join("\n\n", logString)
                                )
                            );
                        }

                        try
                        {
                            // The custom branch changes no state. Its only effect is the Info log
                            // line and an Info audit entry carrying the argument descriptions.
                            var logInfoEntry = "Nothing to do.";

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(logInfoEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Info",
                                        "-",
                                        this.HandlerName,
                                        "OnContextMenuDismissed",
                                        this.HandlerName,
                                        logInfoEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }
                        }
                        catch (Exception e)
                        {
                            var logErrorEntry = string.Format("An Exception ocurred while executing custom implementation!", e);

                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(logErrorEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Warn",
                                        "-",
                                        this.HandlerName,
                                        "OnContextMenuDismissed",
                                        this.HandlerName,
                                        logErrorEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }
                        }

                        var logFinishEntry = string.Format("Finished execution of custom implementation.");
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(logFinishEntry);
                        }

                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                        {
                            auditCache.LogAuditEntry(
                                new DAuditEntry(
                                    "Debug",
                                    "-",
                                    this.HandlerName,
                                    "OnContextMenuDismissed",
                                    this.HandlerName,
                                    logFinishEntry,
                                    String.Join("\n\n", logString)
                                )
                            );
                        }
                    }

                    // The finally still runs after this return, which adds the Exit entry, flushes
                    // the cache and runs the exit hooks.
                    return;
                }
                catch (Exception e)
                {
                    var logErrorEntry = "An Exception occurred! Details: " + e.ToString();

                    if (Logger.IsWarnEnabled)
                    {
                        Logger.Warn("An Exception occurred!", e);
                    }

                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                    {
                        auditCache.LogAuditEntry(
                            new DAuditEntry(
                                "Warn",
                                "-",
                                this.HandlerName,
                                "OnContextMenuDismissed",
                                this.HandlerName,
                                logErrorEntry,
                                String.Join("\n\n", logString)
                            )
                        );
                    }

                    // The exception has been logged and goes no further; CefSharp sees a normal
                    // return from dismissal.
                    return;
                }
                finally
                {

                    // The verdict block depends on returnCode, which nothing in this method moves
                    // away from 0.
                    if(returnCode > 0)
                    {
                        var logEntryReturnValueToAddon = "";
                        try
                        {
                            foreach(var logEntry in logString)
                            {
                                logEntryReturnValueToAddon = logEntryReturnValueToAddon + "\n\n" + logEntry;
                            }
                        }
                        catch { }

                        if (returnCode == 1)
                        {
                            var logEntry = string.Format(additionalInfos, "allowed.");
                            if (!string.IsNullOrEmpty(returnCodeDetail))
                            {
                                logEntry += "\n\n" + returnCodeDetail;
                            }
                            if (!string.IsNullOrEmpty(logEntryReturnValueToAddon))
                            {
                                logEntry += logEntryReturnValueToAddon;
                            }

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(logEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Permission",
                                        "Allow",
                                        this.HandlerName,
                                        "OnContextMenuDismissed",
                                        this.HandlerName,
                                        logEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }
                        }
                        else if (returnCode == 2)
                        {
                            var logEntry = string.Format(additionalInfos, "denied.");
                            if (!string.IsNullOrEmpty(returnCodeDetail))
                            {
                                logEntry += "\n\n" + returnCodeDetail;
                            }
                            if (!string.IsNullOrEmpty(logEntryReturnValueToAddon))
                            {
                                logEntry += logEntryReturnValueToAddon;
                            }

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(logEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Permission",
                                        "Deny",
                                        this.HandlerName,
                                        "OnContextMenuDismissed",
                                        this.HandlerName,
                                        logEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }
                        }
                        else if (returnCode == 3)
                        {
                            var logEntry = string.Format(additionalInfos, "denied, but experienced failure during execution of actions.") + logEntryReturnValueToAddon;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(logEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Permission",
                                        "Uncertain",
                                        this.HandlerName,
                                        "OnContextMenuDismissed",
                                        this.HandlerName,
                                        logEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }
                        }
                        else if (returnCode == 4)
                        {
                            var logEntry = string.Format(additionalInfos, "denied, but experienced failure during execution of actions.") + logEntryReturnValueToAddon;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(logEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Permission",
                                        "Uncertain",
                                        this.HandlerName,
                                        "OnContextMenuDismissed",
                                        this.HandlerName,
                                        logEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }
                        }
                        else if (returnCode == 5)
                        {
                            var logEntry = string.Format(additionalInfos, "breached. The identified sitituation should have been avoided by other protective blockings. ") + logEntryReturnValueToAddon;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(logEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Permission",
                                        "Breach",
                                        this.HandlerName,
                                        "OnContextMenuDismissed",
                                        this.HandlerName,
                                        logEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }
                        }

                    }


                    // Even without a verdict, the Exit entry and the flush close this call's audit
                    // records when the cache exists.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                    {
                        auditCache.LogAuditEntry(
                            new DAuditEntry(
                                "Flow",
                                "-",
                                this.HandlerName,
                                "OnContextMenuDismissed",
                                this.HandlerName,
                                "Exit"
                            )
                        );

                        auditCache.Flush();
                    }

                    // Any exception from these exit hooks leaves through the finally and reaches
                    // CefSharp, even though the method itself returns nothing.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomContextMenuHandler-OnContextMenuDismissed", "ThrowExceptionAtExit");
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomContextMenuHandler-OnContextMenuDismissed", "SleepAtExit");
                }
            }
        }

        /// <summary>
        /// CefSharp calls this to let the handler show the menu itself. Returning true means the
        /// handler takes over display and settles the callback; false lets CEF show its own menu.
        /// The custom path cancels the callback and returns true, so no menu appears. The default
        /// path returns the ContextMenuHandler decision.
        /// </summary>
        protected override bool RunContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters,
            IMenuModel model, IRunContextMenuCallback callback)
        {
            using (Tracer.GetTracer(Logger))
            {

                var arguments = new Dictionary<string, Tuple<string, Type, object>>();
                var logString = new List<string>();

                AuditEntryCache auditCache = null;

                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated)
                {
                    if (auditCache == null)
                    {
                        auditCache = new AuditEntryCache();

                        auditCache.LogAuditEntry(
                            new DAuditEntry(
                                "Flow",
                                "-",
                                this.HandlerName,
                                "RunContextMenu",
                                this.HandlerName,
                                "Entrance"
                            )
                        );

                        // The Insight text repeats the CefSharp rule that parameters and model
                        // must not be referenced after this callback returns.
                        auditCache.LogAuditEntry(
                            new DAuditEntry(
                                "Insight",
                                "-",
                                this.HandlerName,
                                "RunContextMenu",
                                this.HandlerName,
                                String.Format(
                                    "Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}",
                                    "RunContextMenu",
                                    "bool RunContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback)",
                                    "BrowserWindow-CustomContextMenuHandler-RunContextMenu",
                                    "Called to allow custom display of the context menu.",
                                    "For custom display return true and execute callback either synchronously or asynchronously with the selected command Id. For default display return false. Do not keep references to parameters or model outside of this callback.",
                                    "For custom display return true and execute callback either synchronously or asynchronously with the selected command ID."
                                )
                            )
                        );
                    }
                }

                // These entrance hooks run outside the try. An exception from either reaches
                // CefSharp before the callback is touched and before any Exit entry is written.
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomContextMenuHandler-RunContextMenu", "SleepAtEntrance");
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomContextMenuHandler-RunContextMenu", "ThrowExceptionAtEntrance");

                // The custom branch sets 2 after cancelling the callback and 3 if cancelling
                // throws. The default branch and early failures keep 0 and produce no verdict.
                var returnCode = 0;
                string returnCodeDetail = null;
                // Filled in later as, for example, 'Display of Context Menu denied.' for a
                // successful cancel.
                var additionalInfos = "Display of Context Menu {0}.";

                try
                {
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomContextMenuHandler-RunContextMenu", "ThrowExceptionInExecution");

                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null))
                    {
                        // With audit on, all five arguments are described. Without audit, they are
                        // described only when verbose logging is on and DetailLogging is True.
                        if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null))
                        {

                            arguments.Add("browserControl",
                                new Tuple<string, Type, object>
                                (
                                    "BrowserControl",
                                    typeof(IWebBrowser),
                                    browserControl
                                )
                            );

                            arguments.Add("browser",
                                new Tuple<string, Type, object>
                                (
                                    null,
                                    typeof(IBrowser),
                                    browser
                                )
                            );

                            arguments.Add("frame",
                                new Tuple<string, Type, object>
                                (
                                    null,
                                    typeof(IFrame),
                                    frame
                                )
                            );

                            arguments.Add("parameters",
                                new Tuple<string, Type, object>
                                (
                                    null,
                                    typeof(IContextMenuParams),
                                    parameters
                                )
                            );

                            // The model is only added for description here; this method never
                            // modifies it on either path.
                            arguments.Add("model",
                                new Tuple<string, Type, object>
                                (
                                    null, 
                                    typeof(IMenuModel), 
                                    model
                                )
                            );
                        }
                    }

                    try
                    {
                        foreach (var argumentKey in arguments.Keys)
                        {
                            if (arguments[argumentKey] != null && arguments[argumentKey].Item2 != null && arguments[argumentKey].Item2 != null)
                            {
                                logString.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomContextMenuHandler-RunContextMenu", arguments[argumentKey]));
                            }
                        }
                    }
                    catch { }

                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach(var logEntry in logString)
                        {
                            Logger.Verbose(logEntry);
                        }
                    }

                    // Each argument description becomes its own Debug audit entry before the
                    // branch is chosen.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                    {
                        foreach (var logEntry in logString)
                        {
                            auditCache.LogAuditEntry(
                                new DAuditEntry(
                                    "Debug",
                                    "-",
                                    this.HandlerName,
                                    "RunContextMenu",
                                    this.HandlerName,
                                    logEntry
                                )
                            );
                        }
                    }

                    // Starts as false, meaning CEF's own display; both branches below assign it
                    // before the return.
                    bool returnValue = false;

                    // Setting this method's option to True, in any letter case, defers display to
                    // ContextMenuHandler. Any other value, or none, keeps the cancel-and-claim
                    // branch.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomContextMenuHandler-RunContextMenu-UseDefaultImplementation") && Config.WindowsClientConfigOptions["BrowserWindow-CustomContextMenuHandler-RunContextMenu-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        var logEntry = "Configured to use default implementation.";

                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(logEntry);
                        }

                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                        {
                            auditCache.LogAuditEntry(
                                new DAuditEntry(
                                    "Debug",
                                    "-",
                                    this.HandlerName,
                                    "RunContextMenu",
                                    this.HandlerName,
                                    logEntry,
                                    String.Join("\n\n", logString)
                                )
                            );
                        }

                        try
                        {
                            // The base decision passes through unchanged. If the base call throws,
                            // the catch forces true, which CefSharp reads as the handler having
                            // taken over display.
                            returnValue = base.RunContextMenu(browserControl, browser, frame, parameters, model, callback);
                        }
                        catch (Exception e)
                        {
                            var logErrorEntry = string.Format("An Exception ocurred while executing default implementation!", e);

                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(logErrorEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Warn",
                                        "-",
                                        this.HandlerName,
                                        "RunContextMenu",
                                        this.HandlerName,
                                        logErrorEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }

                            returnValue = true;
                        }

                        // For example, 'Finished execution of default implementation. ReturnValue:
                        // False' when the base leaves display to CEF.
                        var logFinishEntry = string.Format("Finished execution of default implementation. ReturnValue: {0}", returnValue);
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(logFinishEntry);
                        }

                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                        {
                            auditCache.LogAuditEntry(
                                new DAuditEntry(
                                    "Debug",
                                    "-",
                                    this.HandlerName,
                                    "RunContextMenu",
                                    this.HandlerName,
                                    logFinishEntry,
                                    String.Join("\n\n", logString)
                                )
                            );
                        }
                    }
                    else
                    {
                        var logEntry = "Configured to use custom implementation.";

                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(logEntry);
                        }

                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                        {
                            auditCache.LogAuditEntry(
                                new DAuditEntry(
                                    "Debug",
                                    "-",
                                    this.HandlerName,
                                    "RunContextMenu",
                                    this.HandlerName,
                                    logEntry,
                                    String.Join("\n\n", logString)
                                )
                            );
                        }

                        try
                        {
                            // Cancel settles the callback without a selected command. It runs
                            // before returnValue and returnCode are set, so if it throws, the
                            // catch still returns true but records code 3.
                            callback.Cancel();
                            returnValue = true;
                            returnCode = 2;
                            // This message appears at Info level and in an Info audit entry
                            // together with the joined argument descriptions.
                            var logInfoEntry = "Called 'callback.Cancel()' to cancel the display and are now setting returnValue to 'true' to inform that we handled the display.";

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(logInfoEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Info",
                                        "-",
                                        this.HandlerName,
                                        "RunContextMenu",
                                        this.HandlerName,
                                        logInfoEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }
                        }
                        catch (Exception e)
                        {
                            var logErrorEntry = string.Format("An Exception ocurred while executing custom implementation!", e);

                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(logErrorEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Warn",
                                        "-",
                                        this.HandlerName,
                                        "RunContextMenu",
                                        this.HandlerName,
                                        logErrorEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }

                            // This failure path still returns true; the finally writes a
                            // Permission entry with status Uncertain for the display.
                            returnValue = true;
                            returnCode = 3;
                        }

                        // Logged after both outcomes of the cancel step, with the value that will
                        // be returned, for example 'ReturnValue: True'.
                        var logFinishEntry = string.Format("Finished execution of custom implementation. ReturnValue: {0}", returnValue);
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(logFinishEntry);
                        }

                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                        {
                            auditCache.LogAuditEntry(
                                new DAuditEntry(
                                    "Debug",
                                    "-",
                                    this.HandlerName,
                                    "RunContextMenu",
                                    this.HandlerName,
                                    logFinishEntry,
                                    String.Join("\n\n", logString)
                                )
                            );
                        }
                    }

                    
                    // Both branches log the value at Debug and return it unchanged; the finally
                    // then runs before CefSharp receives it.
                    if(returnValue)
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
                catch (Exception e)
                {
                    // The audit text carries the full exception string, including the stack trace;
                    // the Warn log gets the exception object.
                    var logErrorEntry = "An Exception occurred! Details: " + e.ToString();

                    if (Logger.IsWarnEnabled)
                    {
                        Logger.Warn("An Exception occurred!", e);
                    }

                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                    {
                        auditCache.LogAuditEntry(
                            new DAuditEntry(
                                "Warn",
                                "-",
                                this.HandlerName,
                                "RunContextMenu",
                                this.HandlerName,
                                logErrorEntry,
                                String.Join("\n\n", logString)
                            )
                        );
                    }

                    // Any unexpected failure returns true, the same value the failure paths of
                    // both branches use.
                    return true;
                }
                finally
                {

                    // A code of 2 writes a Deny entry and 3 an Uncertain entry. The default path
                    // and early failures keep 0, so no Permission entry is written.
                    if(returnCode > 0)
                    {
                        var logEntryReturnValueToAddon = "";
                        try
                        {
                            foreach(var logEntry in logString)
                            {
                                logEntryReturnValueToAddon = logEntryReturnValueToAddon + "\n\n" + logEntry;
                            }
                        }
                        catch { }

                        if (returnCode == 1)
                        {
                            var logEntry = string.Format(additionalInfos, "allowed.");
                            if (!string.IsNullOrEmpty(returnCodeDetail))
                            {
                                logEntry += "\n\n" + returnCodeDetail;
                            }
                            if (!string.IsNullOrEmpty(logEntryReturnValueToAddon))
                            {
                                logEntry += logEntryReturnValueToAddon;
                            }

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(logEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Permission",
                                        "Allow",
                                        this.HandlerName,
                                        "RunContextMenu",
                                        this.HandlerName,
                                        logEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }
                        }
                        else if (returnCode == 2)
                        {
                            // With code 2 and descriptions A and B, the text becomes 'Display of
                            // Context Menu denied.\n\nA\n\nB'.
                            var logEntry = string.Format(additionalInfos, "denied.");
                            if (!string.IsNullOrEmpty(returnCodeDetail))
                            {
                                logEntry += "\n\n" + returnCodeDetail;
                            }
                            if (!string.IsNullOrEmpty(logEntryReturnValueToAddon))
                            {
                                logEntry += logEntryReturnValueToAddon;
                            }

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(logEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Permission",
                                        "Deny",
                                        this.HandlerName,
                                        "RunContextMenu",
                                        this.HandlerName,
                                        logEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }
                        }
                        else if (returnCode == 3)
                        {
                            var logEntry = string.Format(additionalInfos, "denied, but experienced failure during execution of actions.") + logEntryReturnValueToAddon;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(logEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Permission",
                                        "Uncertain",
                                        this.HandlerName,
                                        "RunContextMenu",
                                        this.HandlerName,
                                        logEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }
                        }
                        else if (returnCode == 4)
                        {
                            var logEntry = string.Format(additionalInfos, "denied, but experienced failure during execution of actions.") + logEntryReturnValueToAddon;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(logEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Permission",
                                        "Uncertain",
                                        this.HandlerName,
                                        "RunContextMenu",
                                        this.HandlerName,
                                        logEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }
                        }
                        else if (returnCode == 5)
                        {
                            var logEntry = string.Format(additionalInfos, "breached. The identified sitituation should have been avoided by other protective blockings. ") + logEntryReturnValueToAddon;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(logEntry);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                            {
                                auditCache.LogAuditEntry(
                                    new DAuditEntry(
                                        "Permission",
                                        "Breach",
                                        this.HandlerName,
                                        "RunContextMenu",
                                        this.HandlerName,
                                        logEntry,
                                        String.Join("\n\n", logString)
                                    )
                                );
                            }
                        }

                    }


                    // The Exit entry goes into the cache before Flush, and both depend on the
                    // cache created at entry.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditCache != null)
                    {
                        auditCache.LogAuditEntry(
                            new DAuditEntry(
                                "Flow",
                                "-",
                                this.HandlerName,
                                "RunContextMenu",
                                this.HandlerName,
                                "Exit"
                            )
                        );

                        auditCache.Flush();
                    }

                    // Any exception from these exit hooks replaces the bool being returned and
                    // reaches CefSharp.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomContextMenuHandler-RunContextMenu", "ThrowExceptionAtExit");
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomContextMenuHandler-RunContextMenu", "SleepAtExit");
                }
            }
        }

        /// <summary>
        /// A static field shared by all handler instances. It feeds the tracer scope at the start
        /// of each override and every log-level check such as IsVerboseEnabled and IsDebugEnabled.
        /// </summary>
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(CustomContextMenuHandler));
    }
}

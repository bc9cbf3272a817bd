/*
 * Implements CefSharp's render-process message callbacks: context creation and release, focus
 * changes, and uncaught JavaScript exceptions. Each callback follows the same instrumented path.
 * It writes entrance and insight entries to a per-call AuditEntryCache, runs configurable entry
 * hooks, captures its arguments as formatted log strings and chooses a default or custom branch
 * from configuration. Every callback, whichever branch it takes, only logs. A finally block then
 * writes any permission outcome, an exit entry and a flush, and runs the exit hooks. The events
 * near the top let a host receive UI and audit requests as positional object arrays.
 */
using CefSharp;
using CefSharp.Structs;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using log4net;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

using static System.StringComparer;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers
{
    /// <summary>
    /// Each public callback builds its own parameters, log list and audit cache, so callbacks share
    /// no per-call state; the only instance state is HandlerName and the HelperMethods object.
    /// </summary>
    class CustomRenderProcessMessageHandler : IRenderProcessMessageHandler
    {
        #region Delegation
        /// <summary>
        /// Subscribers receive an object[] as the event payload, with the title text (possibly
        /// null) as its single element.
        /// </summary>
        public event EventHandler<object> SetTitleTextCallback;
        /// <summary>
        /// Passing no argument sends a one-element array holding null, which subscribers must
        /// handle as a valid payload.
        /// </summary>
        private void SetTitleText(string text = null)
        {
            if (SetTitleTextCallback != null)
            {
                // The array layout is the contract with subscribers, which read the text at index
                // 0.
                object[] args = { text };
                SetTitleTextCallback(this, args);
            }
        }

        /// <summary>
        /// The payload is an object[] of { text, timeToWait }, with the text at index 0 and the int
        /// at index 1.
        /// </summary>
        public event EventHandler<object> SetStatusStripStatusTextCallback;
        /// <summary>
        /// The timeToWait argument defaults to 0 and is forwarded unchanged, so any meaning given
        /// to zero belongs to the subscriber.
        /// </summary>
        private void SetStatusStripStatusText(string text = null, int timeToWait = 0)
        {
            if (SetStatusStripStatusTextCallback != null)
            {
                object[] args = { text, timeToWait };
                SetStatusStripStatusTextCallback(this, args);
            }
        }

        /// <summary>
        /// Both SetProgressBar overloads raise this one event, so a subscriber must inspect the
        /// runtime type of element 0 (bool or int) to tell which form was sent.
        /// </summary>
        public event EventHandler<object> SetProgressBarCallback;
        /// <summary>
        /// The bool overload defaults to true and sends { progress } as a boxed bool.
        /// </summary>
        private void SetProgressBar(bool progress = true)
        {
            if (SetProgressBarCallback != null)
            {
                object[] args = { progress };
                SetProgressBarCallback(this, args);
            }
        }
        /// <summary>
        /// The int overload sends { progress } as a boxed int, for example { 50 } for a value of
        /// 50.
        /// </summary>
        private void SetProgressBar(int progress)
        {
            if (SetProgressBarCallback != null)
            {
                object[] args = { progress };
                SetProgressBarCallback(this, args);
            }
        }

        /// <summary>
        /// The payload is { message, caption, buttons, icon } in that order, with the button and
        /// icon enums boxed.
        /// </summary>
        public event EventHandler<object> DisplayMessageBoxCallback;
        private void DisplayMessageBox(string message, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Exclamation)
        {
            // The event is silently skipped when no handler is attached or when either message or
            // caption is null or empty, so an empty caption suppresses the box entirely.
            if ((DisplayMessageBoxCallback != null) && (!String.IsNullOrEmpty(message)) && (!String.IsNullOrEmpty(caption)))
            {
                object[] args = { message, caption, buttons, icon };
                DisplayMessageBoxCallback(this, args);
            }
        }

        /// <summary>
        /// The payload is a single DAuditEntry built from the arguments, with HandlerName supplied
        /// as its third constructor argument.
        /// </summary>
        public event EventHandler<object> LogToAuditSystemCallback;
        private void LogToAuditSystem(string level, string status, string subSource, string module, string text)
        {
            // Any exception from the configuration checks, the entry constructor or a subscriber
            // is swallowed, so audit failures never reach the caller.
            try
            {
                // All five conditions must hold: a subscriber, both audit flags set, and non-empty
                // level and text. A null or empty status, subSource or module is still passed
                // through.
                if ((LogToAuditSystemCallback != null) && (Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (!String.IsNullOrEmpty(level)) && (!String.IsNullOrEmpty(text)))
                {
                    object[] args = { new DAuditEntry(level, status, HandlerName, subSource, module, text) };
                    LogToAuditSystemCallback(this, args);
                }
            }
            catch
            {
                // Do nothing
            }
        }

        /// <summary>
        /// The payload is an empty object[], so subscribers get no data and act only on the
        /// notification.
        /// </summary>
        public event EventHandler<object> CloseBrowserCallback;
        private void CloseBrowser()
        {
            if (CloseBrowserCallback != null)
            {
                object[] args = { };
                CloseBrowserCallback(this, args);
            }
        }
        #endregion
        /// <summary>
        /// This single static logger is shared by every instance and is checked for Verbose, Debug,
        /// Info and Warn before each write, so message strings are only logged when that level is
        /// on.
        /// </summary>
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(CustomRenderProcessMessageHandler));

        /// <summary>
        /// This value is passed as both the source and the module argument of every DAuditEntry
        /// this class creates.
        /// </summary>
        private string HandlerName = "CustomRenderProcessMessageHandler";
        /// <summary>
        /// This instance supplies the configured delay and exception hooks and the parameter
        /// formatting used by every callback.
        /// </summary>
        private HelperMethods HelperMethods = new HelperMethods();

        /// <summary>
        /// The constructor does no work; fields are set by their initialisers and events start with
        /// no subscribers.
        /// </summary>
        public CustomRenderProcessMessageHandler()
        {
        }

        /// <summary>
        /// Called when a context is created.
        /// </summary>
        /// <param name="chromiumWebBrowser">chromiumWebBrowser</param>
        /// <param name="browser">browser</param>
        /// <param name="frame">frame</param>
        public void OnContextCreated(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame)
        {
            // The tracer is disposed when the using block ends, including when an entry or exit
            // hook throws out of the method.
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                #region Function Body - BrowserWindow-CustomRenderProcessMessageHandler-OnContextCreated
                // Each value is a tuple of an optional label (null here), the declared parameter
                // type and the argument itself, held as dynamic so GenerateLogStringGeneric
                // receives the runtime object.
                Dictionary<string, Tuple<string, Type, dynamic>> parameters = new Dictionary<string, Tuple<string, Type, dynamic>> { };
                // The log collects one formatted string per captured parameter and is later joined
                // into every audit entry as detail text.
                List<string> log = new List<string>();

                // The cache exists only while both audit flags are set. Every later audit write
                // tests it for null, so with auditing off no audit entries are created at all.
                AuditEntryCache auditEntryCache = null;
                // The null test always passes on this line because the variable was just set to
                // null; the outcome depends on the two configuration flags alone.
                if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache == null))
                {
                    auditEntryCache = new AuditEntryCache();
                    // The Entrance entry goes into the cache first, so each call's audit trail
                    // begins with it and, after the flush in the finally block, ends with Exit.
                    auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, @"OnContextCreated", HandlerName, @"Entrance"));
                    // The six format arguments fill the Code Insight template in order: name,
                    // signature, identifier, two descriptive texts and the return value, here
                    // "N/A" for a void method.
                    auditEntryCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, @"OnContextCreated", HandlerName, String.Format(@"Code Insight

Method Name:
{0}

Method Signature:
{1}

Method Identifier:
{2}

Method information:
{3}

{4}

Return Value:
{5}",

                    @"OnContextCreated",

                    @"void OnContextCreated(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame)",

                    @"BrowserWindow-CustomRenderProcessMessageHandler-OnContextCreated",

                    @"OnContextCreated is called in the Render process immediately after a CefV8Context is created.",
                    @"An IPC message is immediately sent to notify the context has been created (should be safe to execute javascript). If the page has no javascript then no V8Context will be created and as a result this method will not be called. Called for every V8Context. To determine if V8Context is from Main frame check <see cref='P:CefSharp.IFrame.IsMain' />",

                    @"N/A")));
                }

                // The entry hooks run before the try block, so an exception raised here escapes
                // the callback without the finally block running. No Exit entry or flush then
                // takes place for the entries already cached.
                HelperMethods.ConfiguredDelay(@"BrowserWindow-CustomRenderProcessMessageHandler-OnContextCreated", "SleepAtEntrance");
                // Each hook is addressed by the method identifier plus a key, so entrance,
                // execution and exit can be configured separately for every callback.
                HelperMethods.ConfiguredThrowException(@"BrowserWindow-CustomRenderProcessMessageHandler-OnContextCreated", "ThrowExceptionAtEntrance");

                // The value starts at 0, and the finally block only writes a permission entry when
                // it is above zero.
                int permission = 0; // 0 - Not available, 1 - Allow, 2 - Deny, 3 - Uncertain Deny (Actions in pre and post steps), 4 - Uncertain Deny (Other conditions in pre and post steps), 5 - Breach
                // The {0} placeholder receives the outcome phrase in the finally block, for
                // example "allowed." gives "Rendering context creation allowed..".
                string permissionMessageTemplate = @"Rendering context creation {0}.";
                // Details are appended only for the Allow and Deny outcomes, and only when this
                // string is non-empty.
                string permissionDetails = null;
                try
                {
                    // This hook sits inside the try, so an exception from it is caught below and
                    // logged as a Warn, and the callback still returns normally.
                    HelperMethods.ConfiguredThrowException(@"BrowserWindow-CustomRenderProcessMessageHandler-OnContextCreated", "ThrowExceptionInExecution");

                    // The outer test lets parameter capture proceed when verbose logging is on or
                    // auditing is active. Worked case: auditing off, verbose off, so nothing is
                    // captured and the log stays empty.
                    if (Logger.IsVerboseEnabled || ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null)))
                    {
                        // With auditing active both tests pass, so arguments are always captured
                        // for the audit trail. Without auditing, the DetailLogging option must
                        // equal "True" ignoring case, so "true" or "TRUE" also enable it.
                        if (((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")) && (Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals(@"True", StringComparison.OrdinalIgnoreCase))) || ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null)))
                        {
                            // Dictionary.Add throws on a duplicate key, so each argument name must
                            // appear once per call. Null arguments are stored as they are and left
                            // to the formatter.
                            parameters.Add(@"chromiumWebBrowser", new Tuple<string, Type, dynamic>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            parameters.Add(@"browser", new Tuple<string, Type, dynamic>(null, typeof(IBrowser), browser));
                            parameters.Add(@"frame", new Tuple<string, Type, dynamic>(null, typeof(IFrame), frame));
                        }
                    }

                    try
                    {
                        // Entries follow insertion order here (chromiumWebBrowser, browser,
                        // frame), which fixes the order of lines in the log and in the joined
                        // audit details.
                        foreach (string parameterName in parameters.Keys)
                        {
                            // Only entries with a tuple and a declared type are formatted; a null
                            // argument value alone does not exclude an entry.
                            if ((parameters[parameterName] != null) && (parameters[parameterName].Item2 != null) && (parameters[parameterName].Item2 != default(Type)))
                            {
                                // If formatting throws, the surrounding catch ends the loop
                                // quietly. Strings already added stay in the log and the remaining
                                // parameters are skipped.
                                log.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomRenderProcessMessageHandler-OnContextCreated", parameters[parameterName], null, true));
                            }
                        }
                    }
                    catch { } // Do nothing

                    // Verbose output needs both the Verbose level and DetailLogging set to "True";
                    // with auditing on and DetailLogging off, the captured strings go only to the
                    // audit cache.
                    if ((Logger.IsVerboseEnabled) && (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")) && (Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals(@"True", StringComparison.OrdinalIgnoreCase)))
                    {
                        foreach (string entry in log)
                        {
                            Logger.Verbose(entry);
                        }
                    }
                    // Each captured parameter string becomes its own Debug audit entry, in
                    // addition to being joined into the detail text of later entries.
                    if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                    {
                        foreach (string entry in log)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, @"OnContextCreated", HandlerName, entry));
                        }
                    }

                    // Only the value "True", ignoring case, selects the default branch; a missing,
                    // null or other value falls through to the custom branch.
                    if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomRenderProcessMessageHandler-OnContextCreated-UseDefaultImplementation")) && (Config.WindowsClientConfigOptions["BrowserWindow-CustomRenderProcessMessageHandler-OnContextCreated-UseDefaultImplementation"].Equals(@"True", StringComparison.OrdinalIgnoreCase)))
                    {
                        // In the default branch the method writes these two Debug messages and
                        // nothing else.
                        string message = @"Configured to use default implementation.";
                        if ((Logger.IsDebugEnabled)) { Logger.Debug(message); };
                        if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                        {
                            // The seven-argument DAuditEntry form carries the joined log as its
                            // last argument. The separator is the verbatim literal's two line
                            // breaks, so entries "a" and "b" become "a", a blank line, then "b".
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, @"OnContextCreated", HandlerName, message, String.Join(@"

", log)));
                        }

                        // String.Format with no arguments returns the format text unchanged here,
                        // because the text contains no placeholders.
                        message = String.Format(@"Finished execution of default implementation.");
                        if ((Logger.IsDebugEnabled)) { Logger.Debug(message); };
                        if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, @"OnContextCreated", HandlerName, message, String.Join(@"

", log)));
                        }
                    }
                    else
                    {
                        // The custom branch brackets its work between the "custom implementation"
                        // and "Finished" Debug messages; only the work inside the region below
                        // varies between the four callbacks.
                        string message = @"Configured to use custom implementation.";
                        if ((Logger.IsDebugEnabled)) { Logger.Debug(message); };
                        if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, @"OnContextCreated", HandlerName, message, String.Join(@"

", log)));
                        }

                        #region Implementation - BrowserWindow-CustomRenderProcessMessageHandler-OnContextCreated
                        // This inner try keeps a failure in the custom work from reaching the
                        // outer catch, so the "Finished" message is still written afterwards.
                        try
                        {
                            // The custom work for this callback is only an Info message, sent to
                            // the logger and, when auditing is on, to the cache together with the
                            // joined log.
                            message = @"Nothing to do.";
                            if ((Logger.IsInfoEnabled)) { Logger.Info(message); };
                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, @"OnContextCreated", HandlerName, message, String.Join(@"

", log)));
                            }
                        }
                        catch (Exception exc)
                        {
                            // The format text has no placeholder, so the exception argument does
                            // not appear in the resulting message, and this Warn carries no
                            // exception details.
                            message = String.Format(@"An Exception ocurred while executing custom implementation!", exc);
                            if ((Logger.IsWarnEnabled)) { Logger.Warn(message); };
                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, @"OnContextCreated", HandlerName, message, String.Join(@"

", log)));
                            }
                        }
                        #endregion

                        // This message is written whether or not the custom work threw, because
                        // the inner catch has already handled any failure.
                        string finishMessage = String.Format(@"Finished execution of custom implementation.");
                        if ((Logger.IsDebugEnabled)) { Logger.Debug(finishMessage); };
                        if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, @"OnContextCreated", HandlerName, finishMessage, String.Join(@"

", log)));
                        }
                    }
                }
                catch (Exception exc)
                {
                    // ToString includes the exception type, message and stack trace, so the audit
                    // entry carries more detail than the Warn message logged beside it.
                    string errorMessage = @"An Exception occurred! Details: " + exc.ToString();
                    // The exception object goes to the logger as a separate argument, so the log
                    // framework, not this message text, renders its details.
                    if ((Logger.IsWarnEnabled)) { Logger.Warn(@"An Exception occurred!", exc); };
                    if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                    {
                        auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, @"OnContextCreated", HandlerName, errorMessage, String.Join(@"

", log)));
                    }
                }
                finally
                {
                    // Values 1 to 5 each produce one Permission entry; 0 and any other value skip
                    // this block entirely.
                    if (permission > 0)
                    {
                        // logText starts empty so that, with no captured parameters, the
                        // IsNullOrEmpty test below adds nothing.
                        string logText = @"";
                        // Each entry is prefixed with two newlines, so a log of ["a", "b"] becomes
                        // "\n\na\n\nb"; a failure stops the concatenation and keeps the text built
                        // so far.
                        try { foreach (string message in log) { logText += "\n\n" + message; } } catch { } // Do nothing

                        // Allow is the only outcome logged with the status "Allow"; the template
                        // gives "Rendering context creation allowed.." because the phrase ends in
                        // a period and the template adds another.
                        if (permission == 1)
                        {
                            string message = String.Format(permissionMessageTemplate, "allowed.");
                            // Details come before the parameter text, separated by a blank line,
                            // and are skipped when null or empty.
                            if (!String.IsNullOrEmpty(permissionDetails)) { message = message + "\n\n" + permissionDetails; }
                            // logText already starts with its own newlines, so it can be appended
                            // directly without a separator.
                            if (!String.IsNullOrEmpty(logText)) { message = message + logText; }
                            if ((Logger.IsInfoEnabled)) { Logger.Info(message); };
                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, @"OnContextCreated", HandlerName, message, String.Join(@"

", log)));
                            }
                        }
                        else if (permission == 2)
                        {
                            // Deny builds its message like Allow, with optional details and
                            // parameter text, but records the status "Deny".
                            string message = String.Format(permissionMessageTemplate, "denied.");
                            if (!String.IsNullOrEmpty(permissionDetails)) { message = message + "\n\n" + permissionDetails; }
                            if (!String.IsNullOrEmpty(logText)) { message = message + logText; }
                            if ((Logger.IsInfoEnabled)) { Logger.Info(message); };
                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, @"OnContextCreated", HandlerName, message, String.Join(@"

", log)));
                            }
                        }
                        else if (permission == 3)
                        {
                            // Outcome 3 appends only logText, not permissionDetails, and records
                            // the status "Uncertain".
                            string message = String.Format(permissionMessageTemplate, "denied, but experienced failure during execution of actions.") + logText;
                            if ((Logger.IsInfoEnabled)) { Logger.Info(message); };
                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, @"OnContextCreated", HandlerName, message, String.Join(@"

", log)));
                            }
                        }
                        else if (permission == 4)
                        {
                            // Outcome 4 builds the same text as outcome 3 and also records
                            // "Uncertain", so the audit entry alone cannot tell the two apart.
                            string message = String.Format(permissionMessageTemplate, "denied, but experienced failure during execution of actions.") + logText;
                            if ((Logger.IsInfoEnabled)) { Logger.Info(message); };
                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, @"OnContextCreated", HandlerName, message, String.Join(@"

", log)));
                            }
                        }
                        else if (permission == 5)
                        {
                            // Outcome 5 records the status "Breach" and, like 3 and 4, omits
                            // permissionDetails from the message.
                            string message = String.Format(permissionMessageTemplate, "breached. The identified sitituation should have been avoided by other protective blockings. ") + logText;
                            if ((Logger.IsInfoEnabled)) { Logger.Info(message); };
                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, @"OnContextCreated", HandlerName, message, String.Join(@"

", log)));
                            }
                        }
                    }
                    // The Exit entry is cached before Flush, so it goes out in the same flush as
                    // the entries written earlier in the call.
                    if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                    {
                        auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, @"OnContextCreated", HandlerName, @"Exit"));
                        // Flush runs in the finally block, so cached entries are sent even when
                        // the body threw, provided the entry hooks before the try completed.
                        auditEntryCache.Flush();
                    }
                    // The exit hooks run after the flush, so an exception from them escapes the
                    // callback only after its audit entries have gone out.
                    HelperMethods.ConfiguredThrowException(@"BrowserWindow-CustomRenderProcessMessageHandler-OnContextCreated", "ThrowExceptionAtExit");
                    // The delay at exit runs last, after the audit flush. If the exception hook
                    // above throws, this delay does not run.
                    HelperMethods.ConfiguredDelay(@"BrowserWindow-CustomRenderProcessMessageHandler-OnContextCreated", "SleepAtExit");
                }
                #endregion
            }
        }

        /// <summary>
        /// Called when a context is released.
        /// </summary>
        /// <param name="chromiumWebBrowser">chromiumWebBrowser</param>
        /// <param name="browser">browser</param>
        /// <param name="frame">frame</param>
        public void OnContextReleased(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame)
        {
            // The tracer is disposed when the using block ends, whether the method returns
            // normally or an exit hook throws.
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                #region Function Body - BrowserWindow-CustomRenderProcessMessageHandler-OnContextReleased
                // As in OnContextCreated, each entry holds a null label, the declared type and the
                // argument value.
                Dictionary<string, Tuple<string, Type, dynamic>> parameters = new Dictionary<string, Tuple<string, Type, dynamic>> { };
                List<string> log = new List<string>();

                // The audit cache is created only when both audit flags are set, and is null
                // otherwise.
                AuditEntryCache auditEntryCache = null;
                if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache == null))
                {
                    // A fresh cache per call keeps this callback's entries apart from any other
                    // callback running at the same time.
                    auditEntryCache = new AuditEntryCache();
                    auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, @"OnContextReleased", HandlerName, @"Entrance"));
                    // The insight text records this callback's name, signature and identifier; the
                    // format arguments fill the template in positional order.
                    auditEntryCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, @"OnContextReleased", HandlerName, String.Format(@"Code Insight

Method Name:
{0}

Method Signature:
{1}

Method Identifier:
{2}

Method information:
{3}

{4}

Return Value:
{5}",

                    @"OnContextReleased",

                    @"void OnContextReleased(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame)",

                    @"BrowserWindow-CustomRenderProcessMessageHandler-OnContextReleased",

                    @"OnContextReleased is called in the Render process immediately before the CefV8Context is released.",
                    @"An IPC message is immediately sent to notify the context has been released (cannot execute javascript this point). If the page had no javascript then the context would not have been created and as a result this method will not be called. Called for every V8Context. To determine if V8Context is from Main frame check <see cref='P:CefSharp.IFrame.IsMain' />",

                    @"N/A")));
                }

                // These hooks run before the try, so an exception here leaves the callback before
                // the Exit entry and flush.
                HelperMethods.ConfiguredDelay(@"BrowserWindow-CustomRenderProcessMessageHandler-OnContextReleased", "SleepAtEntrance");
                HelperMethods.ConfiguredThrowException(@"BrowserWindow-CustomRenderProcessMessageHandler-OnContextReleased", "ThrowExceptionAtEntrance");

                // With the value at zero the finally block writes no permission entry; only values
                // 1 to 5 produce one.
                int permission = 0; // 0 - Not available, 1 - Allow, 2 - Deny, 3 - Uncertain Deny (Actions in pre and post steps), 4 - Uncertain Deny (Other conditions in pre and post steps), 5 - Breach
                // The {0} placeholder takes an outcome phrase such as "denied." in the finally
                // block.
                string permissionMessageTemplate = @"Rendering context release {0}.";
                string permissionDetails = null;
                try
                {
                    // An exception from this hook is caught by the outer catch and logged as a
                    // Warn.
                    HelperMethods.ConfiguredThrowException(@"BrowserWindow-CustomRenderProcessMessageHandler-OnContextReleased", "ThrowExceptionInExecution");

                    // With auditing active, arguments are captured even when verbose logging is
                    // off.
                    if (Logger.IsVerboseEnabled || ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null)))
                    {
                        // Without auditing, capture needs DetailLogging equal to "True" ignoring
                        // case; any other value leaves the parameters empty.
                        if (((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")) && (Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals(@"True", StringComparison.OrdinalIgnoreCase))) || ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null)))
                        {
                            // The three arguments are stored in a fixed order, which sets the
                            // order of the formatted log lines.
                            parameters.Add(@"chromiumWebBrowser", new Tuple<string, Type, dynamic>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            parameters.Add(@"browser", new Tuple<string, Type, dynamic>(null, typeof(IBrowser), browser));
                            parameters.Add(@"frame", new Tuple<string, Type, dynamic>(null, typeof(IFrame), frame));
                        }
                    }

                    try
                    {
                        // Dictionary keys are enumerated in insertion order for this add-only use,
                        // so the log lists chromiumWebBrowser, browser, frame.
                        foreach (string parameterName in parameters.Keys)
                        {
                            if ((parameters[parameterName] != null) && (parameters[parameterName].Item2 != null) && (parameters[parameterName].Item2 != default(Type)))
                            {
                                // Formatting goes through the shared HelperMethods instance,
                                // tagged with this method's identifier.
                                log.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomRenderProcessMessageHandler-OnContextReleased", parameters[parameterName], null, true));
                            }
                        }
                    }
                    catch { } // Do nothing

                    // Verbose output needs both the Verbose level and the DetailLogging option;
                    // auditing alone does not write these lines to the logger.
                    if ((Logger.IsVerboseEnabled) && (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")) && (Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals(@"True", StringComparison.OrdinalIgnoreCase)))
                    {
                        foreach (string entry in log)
                        {
                            Logger.Verbose(entry);
                        }
                    }
                    // Each captured string becomes a separate Debug audit entry under the
                    // OnContextReleased sub-source.
                    if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                    {
                        foreach (string entry in log)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, @"OnContextReleased", HandlerName, entry));
                        }
                    }

                    // The option is read under this method's own key, so each callback can switch
                    // to the default branch separately.
                    if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomRenderProcessMessageHandler-OnContextReleased-UseDefaultImplementation")) && (Config.WindowsClientConfigOptions["BrowserWindow-CustomRenderProcessMessageHandler-OnContextReleased-UseDefaultImplementation"].Equals(@"True", StringComparison.OrdinalIgnoreCase)))
                    {
                        // Like the other callbacks, the default branch only logs that it was
                        // chosen and that it finished.
                        string message = @"Configured to use default implementation.";
                        if ((Logger.IsDebugEnabled)) { Logger.Debug(message); };
                        if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, @"OnContextReleased", HandlerName, message, String.Join(@"

", log)));
                        }

                        // No placeholders are present, so String.Format returns the text as
                        // written.
                        message = String.Format(@"Finished execution of default implementation.");
                        if ((Logger.IsDebugEnabled)) { Logger.Debug(message); };
                        if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, @"OnContextReleased", HandlerName, message, String.Join(@"

", log)));
                        }
                    }
                    else
                    {
                        // The custom branch logs its choice before running the implementation
                        // region.
                        string message = @"Configured to use custom implementation.";
                        if ((Logger.IsDebugEnabled)) { Logger.Debug(message); };
                        if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, @"OnContextReleased", HandlerName, message, String.Join(@"

", log)));
                        }

                        #region Implementation - BrowserWindow-CustomRenderProcessMessageHandler-OnContextReleased
                        // The inner try keeps the "Finished" message from being skipped if the
                        // custom work throws.
                        try
                        {
                            // Here too, the custom work is only an Info message.
                            message = @"Nothing to do.";
                            if ((Logger.IsInfoEnabled)) { Logger.Info(message); };
                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, @"OnContextReleased", HandlerName, message, String.Join(@"

", log)));
                            }
                        }
                        catch (Exception exc)
                        {
                            // The exception argument is not used by the format text, so only the
                            // fixed sentence is logged.
                            message = String.Format(@"An Exception ocurred while executing custom implementation!", exc);
                            if ((Logger.IsWarnEnabled)) { Logger.Warn(message); };
                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, @"OnContextReleased", HandlerName, message, String.Join(@"

", log)));
                            }
                        }
                        #endregion

                        // The finish message is written after the inner try completes or its catch
                        // runs.
                        string finishMessage = String.Format(@"Finished execution of custom implementation.");
                        if ((Logger.IsDebugEnabled)) { Logger.Debug(finishMessage); };
                        if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, @"OnContextReleased", HandlerName, finishMessage, String.Join(@"

", log)));
                        }
                    }
                }
                catch (Exception exc)
                {
                    // The full exception text goes into the audit entry, and the exception is not
                    // rethrown, so the callback returns normally.
                    string errorMessage = @"An Exception occurred! Details: " + exc.ToString();
                    // The exception object is passed to the logger separately from the message
                    // text.
                    if ((Logger.IsWarnEnabled)) { Logger.Warn(@"An Exception occurred!", exc); };
                    if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                    {
                        auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, @"OnContextReleased", HandlerName, errorMessage, String.Join(@"

", log)));
                    }
                }
                finally
                {
                    // Only a value from 1 to 5 writes a permission entry; zero skips straight to
                    // the exit entry.
                    if (permission > 0)
                    {
                        // An empty start means no parameter text is added when the log is empty.
                        string logText = @"";
                        // Double-newline prefixes separate each captured entry from the message
                        // and from each other.
                        try { foreach (string message in log) { logText += "\n\n" + message; } } catch { } // Do nothing

                        // Allow uses the status "Allow" and includes permissionDetails when
                        // present.
                        if (permission == 1)
                        {
                            string message = String.Format(permissionMessageTemplate, "allowed.");
                            if (!String.IsNullOrEmpty(permissionDetails)) { message = message + "\n\n" + permissionDetails; }
                            if (!String.IsNullOrEmpty(logText)) { message = message + logText; }
                            if ((Logger.IsInfoEnabled)) { Logger.Info(message); };
                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, @"OnContextReleased", HandlerName, message, String.Join(@"

", log)));
                            }
                        }
                        else if (permission == 2)
                        {
                            // Deny adds details and parameter text the same way as Allow, under
                            // the status "Deny".
                            string message = String.Format(permissionMessageTemplate, "denied.");
                            if (!String.IsNullOrEmpty(permissionDetails)) { message = message + "\n\n" + permissionDetails; }
                            if (!String.IsNullOrEmpty(logText)) { message = message + logText; }
                            if ((Logger.IsInfoEnabled)) { Logger.Info(message); };
                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, @"OnContextReleased", HandlerName, message, String.Join(@"

", log)));
                            }
                        }
                        else if (permission == 3)
                        {
                            // Outcome 3 uses the status "Uncertain" and does not include
                            // permissionDetails.
                            string message = String.Format(permissionMessageTemplate, "denied, but experienced failure during execution of actions.") + logText;
                            if ((Logger.IsInfoEnabled)) { Logger.Info(message); };
                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, @"OnContextReleased", HandlerName, message, String.Join(@"

", log)));
                            }
                        }
                        else if (permission == 4)
                        {
                            // Outcome 4 gives the same text and status as outcome 3.
                            string message = String.Format(permissionMessageTemplate, "denied, but experienced failure during execution of actions.") + logText;
                            if ((Logger.IsInfoEnabled)) { Logger.Info(message); };
                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, @"OnContextReleased", HandlerName, message, String.Join(@"

", log)));
                            }
                        }
                        else if (permission == 5)
                        {
                            // Outcome 5 records the status "Breach" followed by any parameter
                            // text.
                            string message = String.Format(permissionMessageTemplate, "breached. The identified sitituation should have been avoided by other protective blockings. ") + logText;
                            if ((Logger.IsInfoEnabled)) { Logger.Info(message); };
                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, @"OnContextReleased", HandlerName, message, String.Join(@"

", log)));
                            }
                        }
                    }
                    // The exit entry and flush happen only when a cache exists, which means both
                    // audit flags were set at entry.
                    if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                    {
                        auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, @"OnContextReleased", HandlerName, @"Exit"));
                        // Flushing in the finally block sends the cached entries even after an
                        // exception was caught and logged.
                        auditEntryCache.Flush();
                    }
                    // The exit hooks follow the flush, so a thrown exit exception cannot prevent
                    // the entries from being sent.
                    HelperMethods.ConfiguredThrowException(@"BrowserWindow-CustomRenderProcessMessageHandler-OnContextReleased", "ThrowExceptionAtExit");
                    HelperMethods.ConfiguredDelay(@"BrowserWindow-CustomRenderProcessMessageHandler-OnContextReleased", "SleepAtExit");
                }
                #endregion
            }
        }

        /// <summary>
        /// Called when the focused node has changed.
        /// </summary>
        /// <param name="chromiumWebBrowser">chromiumWebBrowser</param>
        /// <param name="browser">browser</param>
        /// <param name="frame">frame</param>
        /// <param name="node">node</param>
        public void OnFocusedNodeChanged(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IDomNode node)
        {
            // The tracer brackets the whole callback and is disposed on every path out of the
            // using block.
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                #region Function Body - BrowserWindow-CustomRenderProcessMessageHandler-OnFocusedNodeChanged
                // Besides the three standard arguments, this callback records a summary of the
                // focused node rather than the node object.
                Dictionary<string, Tuple<string, Type, dynamic>> parameters = new Dictionary<string, Tuple<string, Type, dynamic>> { };
                List<string> log = new List<string>();

                // The cache is null unless both audit flags are set, and every audit write below
                // checks it.
                AuditEntryCache auditEntryCache = null;
                if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache == null))
                {
                    auditEntryCache = new AuditEntryCache();
                    // The Entrance entry is cached first and sent with everything else at the
                    // flush in the finally block.
                    auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, @"OnFocusedNodeChanged", HandlerName, @"Entrance"));
                    // Its descriptive text is "-", so the fifth slot of the insight template shows
                    // only a dash.
                    auditEntryCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, @"OnFocusedNodeChanged", HandlerName, String.Format(@"Code Insight

Method Name:
{0}

Method Signature:
{1}

Method Identifier:
{2}

Method information:
{3}

{4}

Return Value:
{5}",

                    @"OnFocusedNodeChanged",

                    @"void OnFocusedNodeChanged(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IDomNode node)",

                    @"BrowserWindow-CustomRenderProcessMessageHandler-OnFocusedNodeChanged",

                    @"Invoked when an element in the UI gains focus (or possibly no element gains focus; i.e. an element lost focus).",
                    @"-",

                    @"N/A")));
                }

                // Entry hooks run outside the try, so a throw here skips the Exit entry and the
                // flush.
                HelperMethods.ConfiguredDelay(@"BrowserWindow-CustomRenderProcessMessageHandler-OnFocusedNodeChanged", "SleepAtEntrance");
                HelperMethods.ConfiguredThrowException(@"BrowserWindow-CustomRenderProcessMessageHandler-OnFocusedNodeChanged", "ThrowExceptionAtEntrance");

                // Zero means no permission entry is written in the finally block.
                int permission = 0; // 0 - Not available, 1 - Allow, 2 - Deny, 3 - Uncertain Deny (Actions in pre and post steps), 4 - Uncertain Deny (Other conditions in pre and post steps), 5 - Breach
                // The {0} placeholder receives the outcome phrase in the finally block.
                string permissionMessageTemplate = @"Focus node change {0}.";
                string permissionDetails = null;
                try
                {
                    // This hook runs inside the try, so its exception is caught and logged.
                    HelperMethods.ConfiguredThrowException(@"BrowserWindow-CustomRenderProcessMessageHandler-OnFocusedNodeChanged", "ThrowExceptionInExecution");

                    // With auditing active, capture happens regardless of the verbose level.
                    if (Logger.IsVerboseEnabled || ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null)))
                    {
                        // When DetailLogging is on or auditing is active, the node summary below
                        // is built as well.
                        if (((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")) && (Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals(@"True", StringComparison.OrdinalIgnoreCase))) || ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null)))
                        {
                            // The first three entries match the other callbacks: a null label, the
                            // declared type and the argument value.
                            parameters.Add(@"chromiumWebBrowser", new Tuple<string, Type, dynamic>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            parameters.Add(@"browser", new Tuple<string, Type, dynamic>(null, typeof(IBrowser), browser));
                            parameters.Add(@"frame", new Tuple<string, Type, dynamic>(null, typeof(IFrame), frame));
                            // The node is stored under the key "parameters" with the label
                            // "DomNode", as a pair of dictionaries: the first holds TagName and
                            // Result, the second is empty. Result joins attribute names with ", ",
                            // so ["id", "type"] gives "id, type". A null node, null AttributeNames
                            // or zero attributes gives "NULL", and a null node also gives a null
                            // TagName.
                            parameters.Add(@"parameters", new Tuple<string, Type, dynamic>(@"DomNode", typeof(Tuple<Dictionary<string, dynamic>, Dictionary<string, dynamic>>), new Tuple<Dictionary<string, dynamic>, Dictionary<string, dynamic>>(
                                new Dictionary<string, dynamic>
                                {
                                    { @"TagName", node?.TagName },
                                    { @"Result", (node != null) && (node.AttributeNames != null) && (node.AttributeNames.Count > 0) ? String.Join(", ", node.AttributeNames) : @"NULL"},
                                },
                                new Dictionary<string, dynamic> { })));
                        }
                    }

                    try
                    {
                        // The node summary is formatted last, after the three standard arguments,
                        // following insertion order.
                        foreach (string parameterName in parameters.Keys)
                        {
                            if ((parameters[parameterName] != null) && (parameters[parameterName].Item2 != null) && (parameters[parameterName].Item2 != default(Type)))
                            {
                                // If formatting the node summary throws, the catch keeps the three
                                // strings already added.
                                log.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomRenderProcessMessageHandler-OnFocusedNodeChanged", parameters[parameterName], null, true));
                            }
                        }
                    }
                    catch { } // Do nothing

                    // Verbose logging of the strings needs both the Verbose level and
                    // DetailLogging set to "True".
                    if ((Logger.IsVerboseEnabled) && (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")) && (Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals(@"True", StringComparison.OrdinalIgnoreCase)))
                    {
                        foreach (string entry in log)
                        {
                            Logger.Verbose(entry);
                        }
                    }
                    // Each formatted string, including the node summary, becomes its own Debug
                    // audit entry.
                    if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                    {
                        foreach (string entry in log)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, @"OnFocusedNodeChanged", HandlerName, entry));
                        }
                    }

                    // This key is specific to OnFocusedNodeChanged; any value other than "True"
                    // (ignoring case) runs the custom branch.
                    if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomRenderProcessMessageHandler-OnFocusedNodeChanged-UseDefaultImplementation")) && (Config.WindowsClientConfigOptions["BrowserWindow-CustomRenderProcessMessageHandler-OnFocusedNodeChanged-UseDefaultImplementation"].Equals(@"True", StringComparison.OrdinalIgnoreCase)))
                    {
                        // The default branch writes two Debug messages and does no other work.
                        string message = @"Configured to use default implementation.";
                        if ((Logger.IsDebugEnabled)) { Logger.Debug(message); };
                        if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, @"OnFocusedNodeChanged", HandlerName, message, String.Join(@"

", log)));
                        }

                        message = String.Format(@"Finished execution of default implementation.");
                        if ((Logger.IsDebugEnabled)) { Logger.Debug(message); };
                        if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, @"OnFocusedNodeChanged", HandlerName, message, String.Join(@"

", log)));
                        }
                    }
                    else
                    {
                        // The custom branch logs its choice, runs the region below and then logs
                        // completion.
                        string message = @"Configured to use custom implementation.";
                        if ((Logger.IsDebugEnabled)) { Logger.Debug(message); };
                        if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, @"OnFocusedNodeChanged", HandlerName, message, String.Join(@"

", log)));
                        }

                        #region Implementation - BrowserWindow-CustomRenderProcessMessageHandler-OnFocusedNodeChanged
                        // A failure inside this try is handled locally, so the completion message
                        // still follows.
                        try
                        {
                            // The custom work for focus changes is only an Info message.
                            message = @"Nothing to do.";
                            if ((Logger.IsInfoEnabled)) { Logger.Info(message); };
                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, @"OnFocusedNodeChanged", HandlerName, message, String.Join(@"

", log)));
                            }
                        }
                        catch (Exception exc)
                        {
                            // The exception passed to String.Format is not referenced by the text,
                            // so the Warn message holds no exception details.
                            message = String.Format(@"An Exception ocurred while executing custom implementation!", exc);
                            if ((Logger.IsWarnEnabled)) { Logger.Warn(message); };
                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, @"OnFocusedNodeChanged", HandlerName, message, String.Join(@"

", log)));
                            }
                        }
                        #endregion

                        // This completion message is written after the implementation region on
                        // every path through the custom branch that reaches this line.
                        string finishMessage = String.Format(@"Finished execution of custom implementation.");
                        if ((Logger.IsDebugEnabled)) { Logger.Debug(finishMessage); };
                        if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, @"OnFocusedNodeChanged", HandlerName, finishMessage, String.Join(@"

", log)));
                        }
                    }
                }
                catch (Exception exc)
                {
                    // The caught exception's full text is placed in the audit entry, and the
                    // exception is not rethrown, so the callback returns normally.
                    string errorMessage = @"An Exception occurred! Details: " + exc.ToString();
                    if ((Logger.IsWarnEnabled)) { Logger.Warn(@"An Exception occurred!", exc); };
                    if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                    {
                        auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, @"OnFocusedNodeChanged", HandlerName, errorMessage, String.Join(@"

", log)));
                    }
                }
                finally
                {
                    // Only values 1 to 5 produce a permission entry.
                    if (permission > 0)
                    {
                        string logText = @"";
                        // Each log entry is prefixed by two newlines before being added to the
                        // permission message.
                        try { foreach (string message in log) { logText += "\n\n" + message; } } catch { } // Do nothing

                        if (permission == 1)
                        {
                            // For Allow, the template result ends in two periods because the
                            // phrase "allowed." carries its own.
                            string message = String.Format(permissionMessageTemplate, "allowed.");
                            if (!String.IsNullOrEmpty(permissionDetails)) { message = message + "\n\n" + permissionDetails; }
                            if (!String.IsNullOrEmpty(logText)) { message = message + logText; }
                            if ((Logger.IsInfoEnabled)) { Logger.Info(message); };
                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, @"OnFocusedNodeChanged", HandlerName, message, String.Join(@"

", log)));
                            }
                        }
                        else if (permission == 2)
                        {
                            // Deny includes optional details and parameter text under the status
                            // "Deny".
                            string message = String.Format(permissionMessageTemplate, "denied.");
                            if (!String.IsNullOrEmpty(permissionDetails)) { message = message + "\n\n" + permissionDetails; }
                            if (!String.IsNullOrEmpty(logText)) { message = message + logText; }
                            if ((Logger.IsInfoEnabled)) { Logger.Info(message); };
                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, @"OnFocusedNodeChanged", HandlerName, message, String.Join(@"

", log)));
                            }
                        }
                        else if (permission == 3)
                        {
                            // Outcome 3 records "Uncertain" and appends only the parameter text.
                            string message = String.Format(permissionMessageTemplate, "denied, but experienced failure during execution of actions.") + logText;
                            if ((Logger.IsInfoEnabled)) { Logger.Info(message); };
                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, @"OnFocusedNodeChanged", HandlerName, message, String.Join(@"

", log)));
                            }
                        }
                        else if (permission == 4)
                        {
                            // Outcome 4 repeats outcome 3's message and status.
                            string message = String.Format(permissionMessageTemplate, "denied, but experienced failure during execution of actions.") + logText;
                            if ((Logger.IsInfoEnabled)) { Logger.Info(message); };
                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, @"OnFocusedNodeChanged", HandlerName, message, String.Join(@"

", log)));
                            }
                        }
                        else if (permission == 5)
                        {
                            // Outcome 5 records "Breach" with the parameter text appended.
                            string message = String.Format(permissionMessageTemplate, "breached. The identified sitituation should have been avoided by other protective blockings. ") + logText;
                            if ((Logger.IsInfoEnabled)) { Logger.Info(message); };
                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, @"OnFocusedNodeChanged", HandlerName, message, String.Join(@"

", log)));
                            }
                        }
                    }
                    // The Exit entry closes this call's audit trail before the flush sends it.
                    if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                    {
                        auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, @"OnFocusedNodeChanged", HandlerName, @"Exit"));
                        auditEntryCache.Flush();
                    }
                    // Exit hooks run after the flush, so cached entries are sent before any
                    // exception from this hook.
                    HelperMethods.ConfiguredThrowException(@"BrowserWindow-CustomRenderProcessMessageHandler-OnFocusedNodeChanged", "ThrowExceptionAtExit");
                    HelperMethods.ConfiguredDelay(@"BrowserWindow-CustomRenderProcessMessageHandler-OnFocusedNodeChanged", "SleepAtExit");
                }
                #endregion
            }
        }

        /// <summary>
        /// Called for global uncaught exceptions in a frame.
        /// Execution of this callback is disabled by default. To enable set
        /// CefSettings.UncaughtExceptionStackSize &gt; 0.
        /// </summary>
        /// <param name="chromiumWebBrowser">chromiumWebBrowser</param>
        /// <param name="browser">browser</param>
        /// <param name="frame">frame</param>
        /// <param name="exception">exception</param>
        public void OnUncaughtException(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, JavascriptException exception)
        {
            // The tracer is disposed when the block exits, on both normal and exceptional paths.
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                #region Function Body - BrowserWindow-CustomRenderProcessMessageHandler-OnUncaughtException
                // This callback also captures the JavaScript exception argument under its declared
                // type.
                Dictionary<string, Tuple<string, Type, dynamic>> parameters = new Dictionary<string, Tuple<string, Type, dynamic>> { };
                List<string> log = new List<string>();

                // The cache stays null unless both audit flags are set, which disables all audit
                // writes for the call.
                AuditEntryCache auditEntryCache = null;
                if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache == null))
                {
                    auditEntryCache = new AuditEntryCache();
                    auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, @"OnUncaughtException", HandlerName, @"Entrance"));
                    // The insight text records this callback's name, signature and identifier,
                    // filled into the template by position.
                    auditEntryCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, @"OnUncaughtException", HandlerName, String.Format(@"Code Insight

Method Name:
{0}

Method Signature:
{1}

Method Identifier:
{2}

Method information:
{3}

{4}

Return Value:
{5}",

                    @"OnUncaughtException",

                    @"void OnUncaughtException(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, JavascriptException exception)",

                    @"BrowserWindow-CustomRenderProcessMessageHandler-OnUncaughtException",

                    @"OnUncaughtException is called for global uncaught exceptions in a frame.",
                    @"Execution of this callback is disabled by default. To enable set CefSettings.UncaughtExceptionStackSize &gt; 0.",

                    @"N/A")));
                }

                // These entry hooks run outside the try; an exception escapes before the Exit
                // entry and flush.
                HelperMethods.ConfiguredDelay(@"BrowserWindow-CustomRenderProcessMessageHandler-OnUncaughtException", "SleepAtEntrance");
                HelperMethods.ConfiguredThrowException(@"BrowserWindow-CustomRenderProcessMessageHandler-OnUncaughtException", "ThrowExceptionAtEntrance");

                // Starting at zero, no permission entry is written in the finally block.
                int permission = 0; // 0 - Not available, 1 - Allow, 2 - Deny, 3 - Uncertain Deny (Actions in pre and post steps), 4 - Uncertain Deny (Other conditions in pre and post steps), 5 - Breach
                // The phrase inserted at {0} in the finally block determines the final permission
                // message.
                string permissionMessageTemplate = @"Uncaught Exception {0}.";
                string permissionDetails = null;
                try
                {
                    // An exception from this hook is caught and logged as a Warn by the outer
                    // catch.
                    HelperMethods.ConfiguredThrowException(@"BrowserWindow-CustomRenderProcessMessageHandler-OnUncaughtException", "ThrowExceptionInExecution");

                    // As in the other callbacks, active auditing alone is enough to capture the
                    // arguments.
                    if (Logger.IsVerboseEnabled || ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null)))
                    {
                        // Without auditing, capture needs the Verbose level and DetailLogging
                        // equal to "True", ignoring case.
                        if (((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")) && (Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals(@"True", StringComparison.OrdinalIgnoreCase))) || ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null)))
                        {
                            parameters.Add(@"chromiumWebBrowser", new Tuple<string, Type, dynamic>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            parameters.Add(@"browser", new Tuple<string, Type, dynamic>(null, typeof(IBrowser), browser));
                            parameters.Add(@"frame", new Tuple<string, Type, dynamic>(null, typeof(IFrame), frame));
                            // The JavascriptException is stored as the fourth entry, so its
                            // formatted string comes last in the log.
                            parameters.Add(@"exception", new Tuple<string, Type, dynamic>(null, typeof(JavascriptException), exception));
                        }
                    }

                    try
                    {
                        // Insertion order puts chromiumWebBrowser, browser, frame and exception in
                        // the log in that order.
                        foreach (string parameterName in parameters.Keys)
                        {
                            if ((parameters[parameterName] != null) && (parameters[parameterName].Item2 != null) && (parameters[parameterName].Item2 != default(Type)))
                            {
                                // A formatting failure on the exception object stops the loop but
                                // keeps the three earlier strings.
                                log.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomRenderProcessMessageHandler-OnUncaughtException", parameters[parameterName], null, true));
                            }
                        }
                    }
                    catch { } // Do nothing

                    // These verbose lines reach the logger only when DetailLogging is also
                    // enabled.
                    if ((Logger.IsVerboseEnabled) && (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")) && (Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals(@"True", StringComparison.OrdinalIgnoreCase)))
                    {
                        foreach (string entry in log)
                        {
                            Logger.Verbose(entry);
                        }
                    }
                    // Each captured string becomes a separate Debug audit entry.
                    if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                    {
                        foreach (string entry in log)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, @"OnUncaughtException", HandlerName, entry));
                        }
                    }

                    // The default branch is chosen only when this method's own key equals "True",
                    // ignoring case.
                    if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomRenderProcessMessageHandler-OnUncaughtException-UseDefaultImplementation")) && (Config.WindowsClientConfigOptions["BrowserWindow-CustomRenderProcessMessageHandler-OnUncaughtException-UseDefaultImplementation"].Equals(@"True", StringComparison.OrdinalIgnoreCase)))
                    {
                        // In the default branch the callback logs its choice and completion and
                        // takes no other action on the exception.
                        string message = @"Configured to use default implementation.";
                        if ((Logger.IsDebugEnabled)) { Logger.Debug(message); };
                        if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, @"OnUncaughtException", HandlerName, message, String.Join(@"

", log)));
                        }

                        message = String.Format(@"Finished execution of default implementation.");
                        if ((Logger.IsDebugEnabled)) { Logger.Debug(message); };
                        if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, @"OnUncaughtException", HandlerName, message, String.Join(@"

", log)));
                        }
                    }
                    else
                    {
                        // The custom branch logs its choice, runs the region below and logs
                        // completion.
                        string message = @"Configured to use custom implementation.";
                        if ((Logger.IsDebugEnabled)) { Logger.Debug(message); };
                        if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, @"OnUncaughtException", HandlerName, message, String.Join(@"

", log)));
                        }

                        #region Implementation - BrowserWindow-CustomRenderProcessMessageHandler-OnUncaughtException
                        // The inner try stops a failure in the custom work from skipping the
                        // completion message.
                        try
                        {
                            // The custom work for uncaught exceptions is only an Info message; the
                            // exception itself is reported only through the captured parameter
                            // strings.
                            message = @"Nothing to do.";
                            if ((Logger.IsInfoEnabled)) { Logger.Info(message); };
                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, @"OnUncaughtException", HandlerName, message, String.Join(@"

", log)));
                            }
                        }
                        catch (Exception exc)
                        {
                            // The format text has no placeholder, so exc does not appear in this
                            // Warn.
                            message = String.Format(@"An Exception ocurred while executing custom implementation!", exc);
                            if ((Logger.IsWarnEnabled)) { Logger.Warn(message); };
                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, @"OnUncaughtException", HandlerName, message, String.Join(@"

", log)));
                            }
                        }
                        #endregion

                        // This completion message is logged after the inner try or its catch.
                        string finishMessage = String.Format(@"Finished execution of custom implementation.");
                        if ((Logger.IsDebugEnabled)) { Logger.Debug(finishMessage); };
                        if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, @"OnUncaughtException", HandlerName, finishMessage, String.Join(@"

", log)));
                        }
                    }
                }
                catch (Exception exc)
                {
                    // The full exception text goes into the audit entry, and the exception is not
                    // rethrown, so the callback returns normally.
                    string errorMessage = @"An Exception occurred! Details: " + exc.ToString();
                    if ((Logger.IsWarnEnabled)) { Logger.Warn(@"An Exception occurred!", exc); };
                    if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                    {
                        auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, @"OnUncaughtException", HandlerName, errorMessage, String.Join(@"

", log)));
                    }
                }
                finally
                {
                    // A value from 1 to 5 selects one permission entry; zero writes none.
                    if (permission > 0)
                    {
                        string logText = @"";
                        // The concatenation keeps whatever text it built if a failure interrupts
                        // it.
                        try { foreach (string message in log) { logText += "\n\n" + message; } } catch { } // Do nothing

                        if (permission == 1)
                        {
                            // Allow appends permissionDetails and the parameter text under the
                            // status "Allow".
                            string message = String.Format(permissionMessageTemplate, "allowed.");
                            if (!String.IsNullOrEmpty(permissionDetails)) { message = message + "\n\n" + permissionDetails; }
                            if (!String.IsNullOrEmpty(logText)) { message = message + logText; }
                            if ((Logger.IsInfoEnabled)) { Logger.Info(message); };
                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, @"OnUncaughtException", HandlerName, message, String.Join(@"

", log)));
                            }
                        }
                        else if (permission == 2)
                        {
                            // Deny follows the Allow layout but records "Deny".
                            string message = String.Format(permissionMessageTemplate, "denied.");
                            if (!String.IsNullOrEmpty(permissionDetails)) { message = message + "\n\n" + permissionDetails; }
                            if (!String.IsNullOrEmpty(logText)) { message = message + logText; }
                            if ((Logger.IsInfoEnabled)) { Logger.Info(message); };
                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, @"OnUncaughtException", HandlerName, message, String.Join(@"

", log)));
                            }
                        }
                        else if (permission == 3)
                        {
                            // Outcome 3 omits permissionDetails and records "Uncertain".
                            string message = String.Format(permissionMessageTemplate, "denied, but experienced failure during execution of actions.") + logText;
                            if ((Logger.IsInfoEnabled)) { Logger.Info(message); };
                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, @"OnUncaughtException", HandlerName, message, String.Join(@"

", log)));
                            }
                        }
                        else if (permission == 4)
                        {
                            // Outcome 4 produces the same text and status as outcome 3.
                            string message = String.Format(permissionMessageTemplate, "denied, but experienced failure during execution of actions.") + logText;
                            if ((Logger.IsInfoEnabled)) { Logger.Info(message); };
                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, @"OnUncaughtException", HandlerName, message, String.Join(@"

", log)));
                            }
                        }
                        else if (permission == 5)
                        {
                            // Outcome 5 records "Breach" followed by the captured parameter text.
                            string message = String.Format(permissionMessageTemplate, "breached. The identified sitituation should have been avoided by other protective blockings. ") + logText;
                            if ((Logger.IsInfoEnabled)) { Logger.Info(message); };
                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, @"OnUncaughtException", HandlerName, message, String.Join(@"

", log)));
                            }
                        }
                    }
                    // The Exit entry and flush run only when the cache was created at entry.
                    if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                    {
                        auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, @"OnUncaughtException", HandlerName, @"Exit"));
                        auditEntryCache.Flush();
                    }
                    // Exit hooks run last, so an exception from them leaves the method after the
                    // audit entries have been flushed.
                    HelperMethods.ConfiguredThrowException(@"BrowserWindow-CustomRenderProcessMessageHandler-OnUncaughtException", "ThrowExceptionAtExit");
                    HelperMethods.ConfiguredDelay(@"BrowserWindow-CustomRenderProcessMessageHandler-OnUncaughtException", "SleepAtExit");
                }
                #endregion
            }
        }
    }
}

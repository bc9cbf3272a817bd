/*
 * Intercepts CefSharp resource-request callbacks and decides, per request, whether loads,
 * responses and protocol launches go ahead. Each callback override except Dispose runs the same
 * frame: a trace scope, an optional per-call audit cache seeded with Flow and Insight entries,
 * helper hooks at entrance, during execution and at exit, parameter detail strings, then a
 * per-method configuration switch between the base implementation and custom logic. For loads and
 * responses the custom logic asks a BrowseRestrictionEngine and maps its verdict to Continue or
 * Cancel, null or a CustomResponseFilter, or a rewritten URL. A finally block turns a direction
 * code into a permission entry, then logs Exit and flushes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CefSharp;
using CefSharp.Handler;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.BrowserCommon.BrowseRestriction;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using log4net;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers
{
    /// <summary>
    /// Subclass of CefSharp's ResourceRequestHandler whose overrides CEF calls for individual
    /// requests. All per-request data (audit cache, detail strings, direction code, return value,
    /// restriction engine) lives in locals of each override. The only instance state is the handler
    /// name, the helper object and six event delegates, and the overrides read the delegates but
    /// never reassign them.
    /// </summary>
    class CustomResourceRequestHandler : ResourceRequestHandler
    {
        /// <summary>
        /// Static, so all instances of this handler write through one logger. Most log calls are
        /// wrapped in the matching IsXEnabled check; the data-URL debug line in OnResourceResponse
        /// is the one call made without it. The same logger is also handed to Tracer.GetTracer at
        /// the top of each callback override.
        /// </summary>
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(CustomResourceRequestHandler));
        /// <summary>
        /// Passed as both the source and the module argument of every DAuditEntry and as the first
        /// BrowseRestrictionEngine argument. It is identical for every entry this instance writes,
        /// so the method name passed as the fourth DAuditEntry argument is what tells the callbacks
        /// apart in the audit trail.
        /// </summary>
        private String HandlerName = "CustomResourceRequestHandler";
        /// <summary>
        /// One helper per handler instance. Each call passes the identifier
        /// 'BrowserWindow-CustomResourceRequestHandler-' followed by the method name, plus a point
        /// name such as 'SleepAtEntrance', 'ThrowExceptionInExecution' or 'SleepAtExit';
        /// GenerateLogStringGeneric receives the same per-method identifier when it formats the
        /// detail strings.
        /// </summary>
        private HelperMethods HelperMethods = new HelperMethods();
        /// <summary>
        /// Nothing to initialise: subscribers attach to the events after construction.
        /// GetResourceHandler copies whatever delegates are attached at the moment it runs into
        /// each new CustomResourceHandler, so a subscription added later reaches only handlers
        /// created after it.
        /// </summary>
        public CustomResourceRequestHandler()
        {
            // Empty
        }

        /// <summary>
        /// Every event here is raised with this as sender and an Object[] as the argument, and the
        /// values travel by position; for this event the array holds only the title text, which may
        /// be null. A subscriber has to cast the argument back to Object[] and index it, so the
        /// element order is part of the contract.
        /// </summary>
        public event EventHandler<Object> SetTitleTextCallback;
        /// <summary>
        /// Payload is {text, timeToWait} with timeToWait boxed as an int;
        /// SetStatusStripStatusText("Ready", 3000) would send {"Ready", 3000}.
        /// </summary>
        public event EventHandler<Object> SetStatusStripStatusTextCallback;
        /// <summary>
        /// Raised by two overloads, so element 0 of the payload is either a boxed Boolean or a
        /// boxed int, and a subscriber has to test its type before using it.
        /// </summary>
        public event EventHandler<Object> SetProgressBarCallback;
        /// <summary>
        /// Payload is {message, caption, MessageBoxButtons, MessageBoxIcon}; it is raised only when
        /// both strings are non-empty.
        /// </summary>
        public event EventHandler<Object> DisplayMessageBoxCallback;
        /// <summary>
        /// Payload is a one-element array holding a DAuditEntry whose source and module are this
        /// handler's name. GetResourceHandler also relays this event into each
        /// CustomResourceHandler it creates.
        /// </summary>
        public event EventHandler<Object> LogToAuditSystemCallback;
        /// <summary>
        /// Payload is an empty Object[] rather than null, so a subscriber can still treat the
        /// argument as an array of length zero.
        /// </summary>
        public event EventHandler<Object> CloseBrowserCallback;

        /// <summary>
        /// Raises SetTitleTextCallback only when something is subscribed; the null check is needed
        /// because invoking an event with no subscribers would throw a NullReferenceException.
        /// Called without an argument, the payload is {null}.
        /// </summary>
        private void SetTitleText(String text = null)
        {
            if (this.SetTitleTextCallback != null)
            {
                Object[] args = new Object[] { text };
                this.SetTitleTextCallback(this, args);
            }
        }
        /// <summary>
        /// Both parameters are optional, so a bare call sends {null, 0}; a null text is forwarded
        /// unchanged and it is up to the subscriber to handle it.
        /// </summary>
        private void SetStatusStripStatusText(String text = null, int timeToWait = 0)
        {
            if (this.SetStatusStripStatusTextCallback != null)
            {
                Object[] args = new Object[] { text, timeToWait };
                this.SetStatusStripStatusTextCallback(this, args);
            }
        }
        /// <summary>
        /// Overload for an on/off state; a call without arguments sends {true}.
        /// SetProgressBar(true) binds here, while SetProgressBar(40) binds to the int overload
        /// below.
        /// </summary>
        private void SetProgressBar(Boolean progress = true)
        {
            if (this.SetProgressBarCallback != null)
            {
                Object[] args = new Object[] { progress };
                this.SetProgressBarCallback(this, args);
            }
        }
        /// <summary>
        /// Overload for a numeric value; SetProgressBar(40) sends {40} as a boxed int. No range
        /// check is made, so any int, negative or large, is passed straight through to the
        /// subscriber.
        /// </summary>
        private void SetProgressBar(int progress)
        {
            if (this.SetProgressBarCallback != null)
            {
                Object[] args = new Object[] { progress };
                this.SetProgressBarCallback(this, args);
            }
        }
        /// <summary>
        /// Does nothing, without any signal to the caller, when there is no subscriber or when
        /// message or caption is null or empty. When neither optional argument is given, the box
        /// gets an OK button and a warning icon.
        /// </summary>
        private void DisplayMessageBox(String message, String caption, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Warning)
        {
            if (this.DisplayMessageBoxCallback != null && !String.IsNullOrEmpty(message) && !String.IsNullOrEmpty(caption))
            {
                Object[] args = new Object[] { message, caption, buttons, icon };
                this.DisplayMessageBoxCallback(this, args);
            }
        }
        /// <summary>
        /// The DAuditEntry is built only when a subscriber exists, both LogToAuditSystemEnabled and
        /// LogToAuditSystemActivated are true, and level and text are non-empty; status, subSource
        /// and module may be null. The catch discards any exception from the entry constructor or
        /// from a subscriber, so a failing audit target never propagates into the caller.
        /// </summary>
        private void LogToAuditSystem(String level, String status, String subSource, String module, String text)
        {
            try
            {
                if (this.LogToAuditSystemCallback != null && Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && !String.IsNullOrEmpty(level) && !String.IsNullOrEmpty(text))
                {
                    Object[] args = new Object[] { new DAuditEntry(level, status, this.HandlerName, subSource, module, text) };
                    this.LogToAuditSystemCallback(this, args);
                }
            }
            catch
            {
                // Don't do anything here
            }
        }
        /// <summary>
        /// Raises CloseBrowserCallback with an empty argument array; this class does nothing else
        /// towards closing the browser.
        /// </summary>
        private void CloseBrowser()
        {
            if (this.CloseBrowserCallback != null)
            {
                Object[] args = new Object[] { };
                this.CloseBrowserCallback(this, args);
            }
        }

        /// <summary>
        /// Lets CEF attach a cookie filter to a request. With the per-method
        /// UseDefaultImplementation option set, the base result is returned, or null if the base
        /// throws; otherwise the answer is null. An exception reaching the outer catch also yields
        /// null. Nothing in this method changes logDirection, so the finally block writes no
        /// permission entry for cookie filtering.
        /// </summary>
        protected override ICookieAccessFilter GetCookieAccessFilter(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request)
        {
            // The tracer scope encloses the whole try/catch/finally, so it is disposed only after
            // the exit hooks in the finally block have run, whether the method returns or throws.
            using (Tracer.GetTracer(CustomResourceRequestHandler.Logger))
            {
                // Maps a parameter name to a tuple of label, declared type and value. The label is
                // passed as null for every entry in this class, and the declared type travels with
                // the object to GenerateLogStringGeneric.
                Dictionary<String, Tuple<String, Type, Object>> parameterInfo = new Dictionary<String, Tuple<String, Type, Object>>();
                // One formatted string per recorded parameter, in insertion order of
                // parameterInfo. It is later joined with blank lines and attached to most audit
                // entries, and stays empty when no parameter was recorded.
                List<String> detailLogInfo = new List<String>();
                // Stays null unless both audit flags are on when the call starts. Every later
                // audit write re-tests the flags and the cache for null, so with auditing off
                // nothing is written to a cache and nothing is flushed.
                AuditEntryCache auditEntryCache = null;
                // First audit entry of the call. Testing for null before creating the cache lets
                // the Insight line below reuse this instance instead of replacing it with a second
                // one.
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated) { if (auditEntryCache == null) auditEntryCache = new AuditEntryCache(); auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", this.HandlerName, "GetCookieAccessFilter", this.HandlerName, "Entrance")); }
                // Insight entry with fixed descriptive text: all six format slots receive constant
                // strings, so its content never depends on the request being handled.
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated) { if (auditEntryCache == null) auditEntryCache = new AuditEntryCache(); auditEntryCache.LogAuditEntry(new DAuditEntry("Insight", "-", this.HandlerName, "GetCookieAccessFilter", this.HandlerName, String.Format(
                    "Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}",
                    /* 0: */ "GetCookieAccessFilter",
                    /* 1: */ "ICookieAccessFilter GetCookieAccessFilter(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request)",
                    /* 2: */ "BrowserWindow-CustomResourceRequestHandler-GetCookieAccessFilter",
                    /* 3: */ "Called on the CEF IO thread before a resource request is loaded.",
                    /* 4: */ "To optionally filter cookies for the request return a ICookieAccessFilter object.",
                    /* 5: */ "To optionally filter cookies for the request return a ICookieAccessFilter instance otherwise return null."))); }
                // The entrance hooks run before the try. If ThrowExceptionAtEntrance causes the
                // helper to throw, the exception leaves the method directly: there is no null
                // fallback, no permission logging, and no Exit entry or Flush for the cache that
                // already holds the Entrance and Insight entries.
                this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomResourceRequestHandler-GetCookieAccessFilter", "SleepAtEntrance");
                this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceRequestHandler-GetCookieAccessFilter", "ThrowExceptionAtEntrance");

                // Direction code read by the finally block: 0 writes nothing, 1 writes Allow, 2
                // Deny, 3 and 4 Uncertain, 5 Breach. It starts at 0 and this method never changes
                // it.
                int logDirection = 0;
                // Composite format string whose single slot receives the outcome phrase picked in
                // the finally block.
                String logStringDirection = "Cookie access filter {0}.";
                // Extra text placed after a blank line in Allow and Deny messages; in this class
                // only the BrowseRestrictionEngine branches of the checking callbacks assign it.
                String logItemDetails = null;
                try
                {
                    // Unlike the entrance hooks, an exception from this hook is caught by the
                    // outer catch, so the method still returns its fallback and the finally block
                    // still logs Exit and flushes.
                    this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceRequestHandler-GetCookieAccessFilter", "ThrowExceptionInExecution");

                    // Parameters are recorded when verbose logging is on and the DetailLogging
                    // option reads 'true' in any letter case, or whenever the audit cache exists.
                    // Example: verbose on, DetailLogging set to 'false', auditing off, so nothing
                    // is recorded and detailLogInfo stays empty.
                    if (CustomResourceRequestHandler.Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null))
                    {
                        // The audit test is repeated here so that, with auditing on, recording
                        // happens even when DetailLogging is absent or false and verbose logging
                        // is off.
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null))
                        {
                            // Only chromiumWebBrowser, browser and request are recorded here;
                            // frame is received but not logged. Dictionary.Add throws on a
                            // repeated key, so each name may be added once per call.
                            parameterInfo.Add("chromiumWebBrowser", new Tuple<String, Type, Object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            parameterInfo.Add("browser", new Tuple<String, Type, Object>(null, typeof(IBrowser), browser));
                            parameterInfo.Add("request", new Tuple<String, Type, Object>(null, typeof(IRequest), request));
                        }
                    }

                    // Formatting failures are swallowed. If GenerateLogStringGeneric throws on the
                    // second parameter, the first string stays in detailLogInfo, the third is
                    // never formatted, and the callback carries on with a partial list.
                    try
                    {
                        foreach (String key in parameterInfo.Keys)
                        {
                            if (parameterInfo[key] != null && parameterInfo[key].Item2 != null && ((Object)parameterInfo[key].Item2) != null)
                            {
                                // The trailing null and true arguments are the same for every
                                // parameter; only the tuple changes, while the identifier ties the
                                // formatted text to this method.
                                detailLogInfo.Add(this.HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomResourceRequestHandler-GetCookieAccessFilter", parameterInfo[key], null, true));
                            }
                        }
                    }
                    catch
                    {
                        // Don't do anything here
                    }


                    // Writing the strings to log4net needs verbose logging and DetailLogging both
                    // on, so strings collected only because auditing is active do not appear in
                    // the verbose log.
                    if (CustomResourceRequestHandler.Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (String line in detailLogInfo)
                        {
                            CustomResourceRequestHandler.Logger.Verbose(line);
                        }
                    }
                    // Each detail string becomes its own Debug audit entry here; later entries
                    // also carry all of them joined with blank lines as an extra text argument.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        foreach (String line in detailLogInfo)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "GetCookieAccessFilter", this.HandlerName, line));
                        }
                    }


                    // Null means no cookie filter is supplied; only the default-implementation
                    // branch can replace it.
                    ICookieAccessFilter returnValue = null;
                    // Per-method switch: the option must exist, be non-null and equal 'true'
                    // ignoring case. 'TRUE' selects the base implementation; a missing option,
                    // 'yes' or '1' all select the custom branch.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomResourceRequestHandler-GetCookieAccessFilter-UseDefaultImplementation") && Config.WindowsClientConfigOptions["BrowserWindow-CustomResourceRequestHandler-GetCookieAccessFilter-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        String log7 = String.Format("Configured to use default implementation.");
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log7);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            // From here on the audit entries carry the joined detail strings as an
                            // additional argument, so each step of the call can be matched to the
                            // same request data without reading the separate Debug entries.
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "GetCookieAccessFilter", this.HandlerName, log7, String.Join("\n\n", detailLogInfo)));
                        }

                        try
                        {
                            // Delegates to CefSharp's ResourceRequestHandler and passes its result
                            // on to CEF unchanged.
                            returnValue = base.GetCookieAccessFilter(chromiumWebBrowser, browser, frame, request);
                        }
                        catch (Exception ex)
                        {
                            String log8 = String.Format("An Exception ocurred while executing default implementation!", ex);
                            if (CustomResourceRequestHandler.Logger.IsWarnEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Warn(log8);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", this.HandlerName, "GetCookieAccessFilter", this.HandlerName, log8, String.Join("\n\n", detailLogInfo)));
                            }
                            // A failing base call is answered with null, so CEF proceeds without a
                            // cookie filter for this request.
                            returnValue = null;
                        }

                        // String.Format renders a null returnValue as an empty string, so in the
                        // usual null case the message ends with 'ReturnValue: ' followed by
                        // nothing.
                        String log9 = String.Format("Finished execution of default implementation. ReturnValue: {0}", returnValue);
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log9);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "GetCookieAccessFilter", this.HandlerName, log9, String.Join("\n\n", detailLogInfo)));
                        }
                    }
                    else
                    {
                        String log11 = String.Format("Configured to use custom implementation.");
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log11);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "GetCookieAccessFilter", this.HandlerName, log11, String.Join("\n\n", detailLogInfo)));
                        }

                        try
                        {
                            // Custom behaviour supplies no cookie filter; the surrounding
                            // try/catch only guards the logging that follows.
                            returnValue = null;

                            String log12 = "Nothing to do.";
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log12);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", this.HandlerName, "GetCookieAccessFilter", this.HandlerName, log12, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        catch (Exception ex)
                        {
                            String log13 = String.Format("An Exception ocurred while executing custom implementation!", ex);
                            if (CustomResourceRequestHandler.Logger.IsWarnEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Warn(log13);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", this.HandlerName, "GetCookieAccessFilter", this.HandlerName, log13, String.Join("\n\n", detailLogInfo)));
                            }
                            returnValue = null;
                        }

                        String log14 = String.Format("Finished execution of custom implementation. ReturnValue: {0}", returnValue);
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log14);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "GetCookieAccessFilter", this.HandlerName, log14, String.Join("\n\n", detailLogInfo)));
                        }
                    }

                    // Both branches return the same variable; the split decides only how the debug
                    // line renders it, which avoids calling ToString on null.
                    if(returnValue != null)
                    {
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug("ReturnValue: " + returnValue.ToString());
                        }
                        return returnValue;
                    }
                    else
                    {
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug("ReturnValue: NULL");
                        }
                        return returnValue;
                    }
                }
                catch (Exception ex1)
                {
                    // Catches anything thrown inside the try, including the
                    // ThrowExceptionInExecution hook. The audit entry gets the full exception text
                    // through ToString, while log4net receives the exception object as a separate
                    // argument.
                    String log99 = "An Exception occurred! Details: " + ex1.ToString();
                    if (CustomResourceRequestHandler.Logger.IsWarnEnabled)
                    {
                        CustomResourceRequestHandler.Logger.Warn("An Exception occurred!", ex1);
                    }
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", this.HandlerName, "GetCookieAccessFilter", this.HandlerName, log99, String.Join("\n\n", detailLogInfo)));
                    }
                    // Null as the fallback means CEF continues without a cookie filter even after
                    // an unexpected failure.
                    return null;
                }
                finally
                {
                    // Runs on every exit from the try, including the returns above and the catch.
                    // With logDirection still 0 in this method, only the Exit entry, the flush and
                    // the exit hooks below take effect.
                    if (logDirection > 0)
                    {
                        // The loop puts two newlines before every entry, so entries "A" and "B"
                        // produce "\n\nA\n\nB"; since the text already starts with a blank line it
                        // is appended to the message below without another separator.
                        String detailLogText = "";
                        try
                        {
                            foreach (String entryInfo in detailLogInfo)
                            {
                                detailLogText = detailLogText + "\n\n" + entryInfo;
                            }
                        }
                        catch
                        {
                            // Don't do anything here
                        }

                        // Allow message: the formatted phrase, then logItemDetails after a blank
                        // line if it is set, then the detail text. With details "R" and a single
                        // entry "A" the tail becomes "\n\nR\n\nA".
                        if (logDirection == 1)
                        {
                            String log90 = String.Format(logStringDirection, "allowed.");
                            if (!String.IsNullOrEmpty(logItemDetails))
                            {
                                log90 = log90 + "\n\n" + logItemDetails;
                            }

                            if (!String.IsNullOrEmpty(detailLogText))
                            {
                                log90 = log90 + detailLogText;
                            }

                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log90);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", this.HandlerName, "GetCookieAccessFilter", this.HandlerName, log90, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 2)
                        {
                            // Deny message built the same way as the Allow one; only the phrase
                            // and the audit status 'Deny' differ.
                            String log91 = String.Format(logStringDirection, "denied.");
                            if (!String.IsNullOrEmpty(logItemDetails))
                            {
                                log91 = log91 + "\n\n" + logItemDetails;
                            }
                            if (!String.IsNullOrEmpty(detailLogText))
                            {
                                log91 = log91 + detailLogText;
                            }
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log91);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", this.HandlerName, "GetCookieAccessFilter", this.HandlerName, log91, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 3)
                        {
                            // Codes 3 and 4 produce identical text and the status 'Uncertain';
                            // neither includes logItemDetails, only the phrase and the detail
                            // text.
                            String log92 = String.Format(logStringDirection, "denied, but experienced failure during execution of actions.") + detailLogText;
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log92);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", this.HandlerName, "GetCookieAccessFilter", this.HandlerName, log92, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 4)
                        {
                            String log93 = String.Format(logStringDirection, "denied, but experienced failure during execution of actions.") + detailLogText;
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log93);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", this.HandlerName, "GetCookieAccessFilter", this.HandlerName, log93, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 5)
                        {
                            // Code 5 is written with status 'Breach'; like 3 and 4 it leaves out
                            // logItemDetails.
                            String log94 = String.Format(logStringDirection, "breached. The identified sitituation should have been avoided by other protective blockings. ") + detailLogText;
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log94);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", this.HandlerName, "GetCookieAccessFilter", this.HandlerName, log94, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                    }

                    // Exit is added before Flush, so it belongs to the flushed batch. This is the
                    // only Flush in the method, so entries added before an exception from the
                    // entrance hooks are never flushed by this call.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null) { auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", this.HandlerName, "GetCookieAccessFilter", this.HandlerName, "Exit")); auditEntryCache.Flush(); }
                    // An exception thrown from this hook inside finally replaces the pending
                    // return value or exception, so CEF sees the exception instead of the result
                    // computed above, and SleepAtExit below does not run.
                    this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceRequestHandler-GetCookieAccessFilter", "ThrowExceptionAtExit");
                    this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomResourceRequestHandler-GetCookieAccessFilter", "SleepAtExit");
                }
            }
        }
        /// <summary>
        /// Chooses which IResourceHandler serves a request. Default mode returns the base result;
        /// custom mode returns a new CustomResourceHandler when the FeatureEnabled option reads
        /// 'true' in any case, and null otherwise so CEF loads the resource itself. The outer catch
        /// returns null. logDirection is never changed, so no permission entry is logged for this
        /// callback.
        /// </summary>
        protected override IResourceHandler GetResourceHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request)
        {
            using (Tracer.GetTracer(CustomResourceRequestHandler.Logger))
            {
                Dictionary<String, Tuple<String, Type, Object>> parameterInfo = new Dictionary<String, Tuple<String, Type, Object>>();
                List<String> detailLogInfo = new List<String>();
                AuditEntryCache auditEntryCache = null;
                // Same Entrance and Insight pair as in the other callbacks, written under the
                // method name GetResourceHandler so its audit entries can be separated from the
                // others.
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated) { if (auditEntryCache == null) auditEntryCache = new AuditEntryCache(); auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", this.HandlerName, "GetResourceHandler", this.HandlerName, "Entrance")); }
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated) { if (auditEntryCache == null) auditEntryCache = new AuditEntryCache(); auditEntryCache.LogAuditEntry(new DAuditEntry("Insight", "-", this.HandlerName, "GetResourceHandler", this.HandlerName, String.Format(
                    "Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}",
                    /* 0: */ "GetResourceHandler",
                    /* 1: */ "IResourceHandler GetResourceHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request)",
                    /* 2: */ "BrowserWindow-CustomResourceRequestHandler-GetResourceHandler",
                    /* 3: */ "Called on the CEF IO thread before a resource is loaded.",
                    /* 4: */ "To specify a handler for the resource return a IResourceHandler object.",
                    /* 5: */ "To allow the resource to load using the default network loader return null otherwise return an instance of IResourceHandler with a valid stream."))); }
                this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomResourceRequestHandler-GetResourceHandler", "SleepAtEntrance");
                this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceRequestHandler-GetResourceHandler", "ThrowExceptionAtEntrance");

                int logDirection = 0;
                // Used only by the finally block when logDirection is above 0; in this method it
                // stays 0, so this phrase does not appear in any output.
                String logStringDirection = "Assignment of Resource Handler {0}.";
                String logItemDetails = null;
                try
                {
                    this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceRequestHandler-GetResourceHandler", "ThrowExceptionInExecution");

                    // Same verbose-or-audit rule for recording parameters as in
                    // GetCookieAccessFilter; the three values are formatted under the
                    // GetResourceHandler identifier.
                    if (CustomResourceRequestHandler.Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null))
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null))
                        {
                            parameterInfo.Add("chromiumWebBrowser", new Tuple<String, Type, Object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            parameterInfo.Add("browser", new Tuple<String, Type, Object>(null, typeof(IBrowser), browser));
                            parameterInfo.Add("request", new Tuple<String, Type, Object>(null, typeof(IRequest), request));
                        }
                    }

                    try
                    {
                        foreach (String key in parameterInfo.Keys)
                        {
                            if (parameterInfo[key] != null && parameterInfo[key].Item2 != null && ((Object)parameterInfo[key].Item2) != null)
                            {
                                // No restriction engine exists in this callback, so the formatted
                                // strings feed only the verbose log and the audit entries.
                                detailLogInfo.Add(this.HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomResourceRequestHandler-GetResourceHandler", parameterInfo[key], null, true));
                            }
                        }
                    }
                    catch
                    {
                        // Don't do anything here
                    }


                    if (CustomResourceRequestHandler.Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (String line in detailLogInfo)
                        {
                            CustomResourceRequestHandler.Logger.Verbose(line);
                        }
                    }
                    // Audit copies of the detail strings are written even when verbose logging is
                    // off, because an active audit cache alone was enough to record them above.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        foreach (String line in detailLogInfo)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "GetResourceHandler", this.HandlerName, line));
                        }
                    }


                    IResourceHandler returnValue = null;
                    // Base mode depends only on the GetResourceHandler-specific option;
                    // FeatureEnabled is consulted solely in the custom branch below.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomResourceRequestHandler-GetResourceHandler-UseDefaultImplementation") && Config.WindowsClientConfigOptions["BrowserWindow-CustomResourceRequestHandler-GetResourceHandler-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        String log7 = String.Format("Configured to use default implementation.");
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log7);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "GetResourceHandler", this.HandlerName, log7, String.Join("\n\n", detailLogInfo)));
                        }

                        try
                        {
                            // If the base call throws, the assignment never completes and
                            // returnValue keeps its initial null, which is what CEF then receives.
                            returnValue = base.GetResourceHandler(chromiumWebBrowser, browser, frame, request);
                        }
                        catch (Exception ex)
                        {
                            String log8 = String.Format("An Exception ocurred while executing default implementation!", ex);
                            if (CustomResourceRequestHandler.Logger.IsWarnEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Warn(log8);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", this.HandlerName, "GetResourceHandler", this.HandlerName, log8, String.Join("\n\n", detailLogInfo)));
                            }
                        }

                        // Reports the base result: a handler object's ToString text, or an empty
                        // slot for null.
                        String log9 = String.Format("Finished execution of default implementation. ReturnValue: {0}", returnValue);
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log9);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "GetResourceHandler", this.HandlerName, log9, String.Join("\n\n", detailLogInfo)));
                        }
                    }
                    else
                    {
                        String log11 = String.Format("Configured to use custom implementation.");
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log11);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "GetResourceHandler", this.HandlerName, log11, String.Join("\n\n", detailLogInfo)));
                        }

                        try
                        {
                            // FeatureEnabled decides between this class's own resource handler and
                            // CEF's default loading. The option is looked up on every call rather
                            // than cached in a field.
                            if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomResourceRequestHandler-FeatureEnabled") && Config.WindowsClientConfigOptions["BrowserWindow-CustomResourceRequestHandler-FeatureEnabled"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            {
                                // A fresh CustomResourceHandler per request. The six subscriptions
                                // below copy this class's current delegate lists into it: adding a
                                // null delegate is a no-op, and subscribers attached to this class
                                // afterwards do not reach handlers already created.
                                returnValue = new CustomResourceHandler();
                                ((CustomResourceHandler)returnValue).SetTitleTextCallback += this.SetTitleTextCallback;
                                ((CustomResourceHandler)returnValue).SetStatusStripStatusTextCallback += this.SetStatusStripStatusTextCallback;
                                ((CustomResourceHandler)returnValue).SetProgressBarCallback += this.SetProgressBarCallback;
                                ((CustomResourceHandler)returnValue).DisplayMessageBoxCallback += this.DisplayMessageBoxCallback;
                                ((CustomResourceHandler)returnValue).LogToAuditSystemCallback += this.LogToAuditSystemCallback;
                                ((CustomResourceHandler)returnValue).CloseBrowserCallback += this.CloseBrowserCallback;

                                String log12 = String.Format("Setting returnValue to 'CustomResourceHandler' to assign it for handling of this request.");
                                if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                                {
                                    CustomResourceRequestHandler.Logger.Info(log12);
                                }
                                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                {
                                    auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", this.HandlerName, "GetResourceHandler", this.HandlerName, log12, String.Join("\n\n", detailLogInfo)));
                                }
                            }
                            else
                            {
                                // Null tells CEF to load the resource with its own default
                                // handling instead of a handler from this class.
                                returnValue = null;

                                String log12 = String.Format("Setting returnValue to 'NULL' to assign the default handler to handle this request.");
                                if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                                {
                                    CustomResourceRequestHandler.Logger.Info(log12);
                                }
                                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                {
                                    auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", this.HandlerName, "GetResourceHandler", this.HandlerName, log12, String.Join("\n\n", detailLogInfo)));
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // returnValue is assigned before the subscriptions and the logging, so
                            // if one of those throws, this catch leaves the new handler in
                            // returnValue and it is still returned to CEF.
                            String log13 = String.Format("An Exception ocurred while executing custom implementation!", ex);
                            if (CustomResourceRequestHandler.Logger.IsWarnEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Warn(log13);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", this.HandlerName, "GetResourceHandler", this.HandlerName, log13, String.Join("\n\n", detailLogInfo)));
                            }
                        }

                        // With a CustomResourceHandler the slot shows that object's ToString text;
                        // with null it stays empty.
                        String log14 = String.Format("Finished execution of custom implementation. ReturnValue: {0}", returnValue);
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log14);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "GetResourceHandler", this.HandlerName, log14, String.Join("\n\n", detailLogInfo)));
                        }
                    }

                    // Both branches return returnValue; the split only keeps ToString from being
                    // called on null for the debug line.
                    if(returnValue != null)
                    {
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug("ReturnValue: " + returnValue.ToString());
                        }
                        return returnValue;
                    }
                    else
                    {
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug("ReturnValue: NULL");
                        }
                        return returnValue;
                    }
                }
                catch (Exception ex1)
                {
                    String log99 = "An Exception occurred! Details: " + ex1.ToString();
                    if (CustomResourceRequestHandler.Logger.IsWarnEnabled)
                    {
                        CustomResourceRequestHandler.Logger.Warn("An Exception occurred!", ex1);
                    }
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", this.HandlerName, "GetResourceHandler", this.HandlerName, log99, String.Join("\n\n", detailLogInfo)));
                    }
                    // Fallback null: after an unexpected failure the request is loaded by CEF's
                    // default handling.
                    return null;
                }
                finally
                {
                    // logDirection is still 0 here, so this block writes nothing and only the Exit
                    // entry, the flush and the exit hooks follow.
                    if (logDirection > 0)
                    {
                        String detailLogText = "";
                        try
                        {
                            foreach (String entryInfo in detailLogInfo)
                            {
                                detailLogText = detailLogText + "\n\n" + entryInfo;
                            }
                        }
                        catch
                        {
                            // Don't do anything here
                        }

                        if (logDirection == 1)
                        {
                            String log90 = String.Format(logStringDirection, "allowed.");
                            if (!String.IsNullOrEmpty(logItemDetails))
                            {
                                log90 = log90 + "\n\n" + logItemDetails;
                            }

                            if (!String.IsNullOrEmpty(detailLogText))
                            {
                                log90 = log90 + detailLogText;
                            }

                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log90);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", this.HandlerName, "GetResourceHandler", this.HandlerName, log90, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 2)
                        {
                            String log91 = String.Format(logStringDirection, "denied.");
                            if (!String.IsNullOrEmpty(logItemDetails))
                            {
                                log91 = log91 + "\n\n" + logItemDetails;
                            }
                            if (!String.IsNullOrEmpty(detailLogText))
                            {
                                log91 = log91 + detailLogText;
                            }
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log91);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", this.HandlerName, "GetResourceHandler", this.HandlerName, log91, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 3)
                        {
                            String log92 = String.Format(logStringDirection, "denied, but experienced failure during execution of actions.") + detailLogText;
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log92);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", this.HandlerName, "GetResourceHandler", this.HandlerName, log92, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 4)
                        {
                            String log93 = String.Format(logStringDirection, "denied, but experienced failure during execution of actions.") + detailLogText;
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log93);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", this.HandlerName, "GetResourceHandler", this.HandlerName, log93, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 5)
                        {
                            String log94 = String.Format(logStringDirection, "breached. The identified sitituation should have been avoided by other protective blockings. ") + detailLogText;
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log94);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", this.HandlerName, "GetResourceHandler", this.HandlerName, log94, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                    }

                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null) { auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", this.HandlerName, "GetResourceHandler", this.HandlerName, "Exit")); auditEntryCache.Flush(); }
                    // An exception from this exit hook discards the handler chosen above and
                    // propagates to CEF instead.
                    this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceRequestHandler-GetResourceHandler", "ThrowExceptionAtExit");
                    this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomResourceRequestHandler-GetResourceHandler", "SleepAtExit");
                }
            }
        }
        /// <summary>
        /// Decides whether a response body is filtered. Returning null leaves the content untouched
        /// and counts as allowed; returning a CustomResponseFilter counts as denied. The custom
        /// branch, its catch and the outer catch all return a CustomResponseFilter when something
        /// fails, while the default branch returns null when the base call throws.
        /// </summary>
        protected override IResponseFilter GetResourceResponseFilter(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response)
        {
            using (Tracer.GetTracer(CustomResourceRequestHandler.Logger))
            {
                Dictionary<String, Tuple<String, Type, Object>> parameterInfo = new Dictionary<String, Tuple<String, Type, Object>>();
                List<String> detailLogInfo = new List<String>();
                AuditEntryCache auditEntryCache = null;
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated) { if (auditEntryCache == null) auditEntryCache = new AuditEntryCache(); auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", this.HandlerName, "GetResourceResponseFilter", this.HandlerName, "Entrance")); }
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated) { if (auditEntryCache == null) auditEntryCache = new AuditEntryCache(); auditEntryCache.LogAuditEntry(new DAuditEntry("Insight", "-", this.HandlerName, "GetResourceResponseFilter", this.HandlerName, String.Format(
                    "Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}",
                    /* 0: */ "GetResourceResponseFilter",
                    /* 1: */ "IResponseFilter GetResourceResponseFilter(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response)",
                    /* 2: */ "BrowserWindow-CustomResourceRequestHandler-GetResourceResponseFilter",
                    /* 3: */ "Called on the CEF IO thread to optionally filter resource response content.",
                    /* 4: */ "-",
                    /* 5: */ "Return an IResponseFilter to intercept this response, otherwise return null."))); }
                this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomResourceRequestHandler-GetResourceResponseFilter", "SleepAtEntrance");
                this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceRequestHandler-GetResourceResponseFilter", "ThrowExceptionAtEntrance");

                int logDirection = 0;
                // Phrase template for the permission entry; on every path that reaches a return
                // inside the try, logDirection has been set to 1 or 2 beforehand.
                String logStringDirection = "Assignment of Resource Response Filter {0}.";
                String logItemDetails = null;

                // Initialize each item in the BrowseRestrictionEngine with the specific source information and Audit Entry Cache
                BrowseRestrictionEngine browseRestrictionEngine = new BrowseRestrictionEngine(this.HandlerName, "GetResourceResponseFilter", "BrowserWindow-CustomResourceRequestHandler-GetResourceResponseFilter", "Response", "Resource", ref auditEntryCache, chromiumWebBrowser, browser, browser.FocusedFrame, frame, request, response, new Dictionary<String, Object>(), null);
                // The engine was constructed just before this try with the cache passed by ref, so
                // its constructor may replace the local cache and later null checks see whatever
                // it holds afterwards. Its arguments, including browser.FocusedFrame, are
                // evaluated outside the try, together with an empty extra-data dictionary.
                try
                {
                    this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceRequestHandler-GetResourceResponseFilter", "ThrowExceptionInExecution");

                    if (CustomResourceRequestHandler.Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null))
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null))
                        {
                            parameterInfo.Add("chromiumWebBrowser", new Tuple<String, Type, Object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            parameterInfo.Add("browser", new Tuple<String, Type, Object>(null, typeof(IBrowser), browser));
                            parameterInfo.Add("request", new Tuple<String, Type, Object>(null, typeof(IRequest), request));
                            // Response callbacks also record the response object alongside the
                            // browser and request.
                            parameterInfo.Add("response", new Tuple<String, Type, Object>(null, typeof(IResponse), response));
                        }
                    }

                    try
                    {
                        foreach (String key in parameterInfo.Keys)
                        {
                            if (parameterInfo[key] != null && parameterInfo[key].Item2 != null && ((Object)parameterInfo[key].Item2) != null)
                            {
                                detailLogInfo.Add(this.HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomResourceRequestHandler-GetResourceResponseFilter", parameterInfo[key], null, true));
                            }
                        }
                        // Hands the joined detail strings to the engine. The assignment sits in
                        // the same try as the loop, so if formatting throws, the engine keeps
                        // whatever DetailLoggingText it had before.
                        browseRestrictionEngine.DetailLoggingText = String.Join("\n\n", detailLogInfo);
                    }
                    catch
                    {
                        // Don't do anything here
                    }


                    if (CustomResourceRequestHandler.Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (String line in detailLogInfo)
                        {
                            CustomResourceRequestHandler.Logger.Verbose(line);
                        }
                    }
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        foreach (String line in detailLogInfo)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "GetResourceResponseFilter", this.HandlerName, line));
                        }
                    }


                    IResponseFilter returnValue = null;
                    // Default mode asks CefSharp's base implementation whether a filter should be
                    // attached.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomResourceRequestHandler-GetResourceResponseFilter-UseDefaultImplementation") && Config.WindowsClientConfigOptions["BrowserWindow-CustomResourceRequestHandler-GetResourceResponseFilter-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        String log7 = String.Format("Configured to use default implementation.");
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log7);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "GetResourceResponseFilter", this.HandlerName, log7, String.Join("\n\n", detailLogInfo)));
                        }

                        try
                        {
                            returnValue = base.GetResourceResponseFilter(chromiumWebBrowser, browser, frame, request, response);
                            // The direction follows the return value: a non-null filter from the
                            // base is logged as a denial (2), null as an allowance (1).
                            if(returnValue != null)
                            {
                                logDirection = 2;
                            }
                            else
                            {
                                logDirection = 1;
                            }
                        }
                        catch (Exception ex)
                        {
                            String log8 = String.Format("An Exception ocurred while executing default implementation!", ex);
                            if (CustomResourceRequestHandler.Logger.IsWarnEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Warn(log8);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", this.HandlerName, "GetResourceResponseFilter", this.HandlerName, log8, String.Join("\n\n", detailLogInfo)));
                            }
                            // On a base failure the result is null, so the response passes
                            // unfiltered, while the direction is set to 2 and the permission entry
                            // reads as a denial.
                            returnValue = null;
                            logDirection = 2;
                        }

                        String log9 = String.Format("Finished execution of default implementation. ReturnValue: {0}", returnValue);
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log9);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "GetResourceResponseFilter", this.HandlerName, log9, String.Join("\n\n", detailLogInfo)));
                        }
                    }
                    else
                    {
                        String log11 = String.Format("Configured to use custom implementation.");
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log11);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "GetResourceResponseFilter", this.HandlerName, log11, String.Join("\n\n", detailLogInfo)));
                        }

                        try
                        {
                            String log60 = "Calling the BrowseRestrictionEngine to determine if the request shall be allowed to continue...";
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log60);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                // Announces the engine call in the audit trail before Execute
                                // runs, so the last entry written before a failure inside Execute
                                // shows the call was reached.
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", this.HandlerName, "GetResourceResponseFilter", this.HandlerName, log60, String.Join("\n\n", detailLogInfo)));
                            }

                            // Figure out if the request should be allowed with the BrowseRestrictionEngine
                            Boolean doOperationAllowed = true;
                            // Execute has to assign every out parameter, so these starting values
                            // are overwritten on any normal return. Only doOperationAllowed and
                            // the reason type and text are read below.
                            int permissionDeniedReasonType = 0;
                            String permissionDeniedReasonText = null;
                            int permissionDeniedSeverity = 0;
                            String permissionDeniedMessage = null;

                            // The BrowseRestrictionEngine returned in a normal way, check the result to figure out what to do...
                            if (browseRestrictionEngine.Execute(out doOperationAllowed, out permissionDeniedReasonType, out permissionDeniedReasonText, out permissionDeniedSeverity, out permissionDeniedMessage))
                            {
                                if (doOperationAllowed)
                                {
                                    String log61 = "The BrowseRestrictionEngine returned in a normal flow and the result was that the request shall be allowed.";
                                    if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                                    {
                                        CustomResourceRequestHandler.Logger.Info(log61);
                                    }
                                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                    {
                                        auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", this.HandlerName, "GetResourceResponseFilter", this.HandlerName, log61, String.Join("\n\n", detailLogInfo)));
                                    }

                                    // Allowed: null leaves the response unfiltered. Any non-empty
                                    // reason text becomes logItemDetails whichever side of 100 the
                                    // reason type falls on; type 120 with text "T" gives details
                                    // "T", while an empty text leaves logItemDetails null.
                                    returnValue = null;
                                    logDirection = 1;
                                    if (permissionDeniedReasonType < 100 && !String.IsNullOrEmpty(permissionDeniedReasonText))
                                    {
                                        logItemDetails = permissionDeniedReasonText;
                                    }
                                    else if (permissionDeniedReasonType >= 100 && !String.IsNullOrEmpty(permissionDeniedReasonText))
                                    {
                                        logItemDetails = permissionDeniedReasonText;
                                    }
                                }
                                else
                                {
                                    String log61 = "The BrowseRestrictionEngine returned in a normal flow and the result was that the request shall be denied.";
                                    if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                                    {
                                        CustomResourceRequestHandler.Logger.Info(log61);
                                    }
                                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                    {
                                        auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", this.HandlerName, "GetResourceResponseFilter", this.HandlerName, log61, String.Join("\n\n", detailLogInfo)));
                                    }

                                    // Denied: a new CustomResponseFilter is returned for this
                                    // response, and the reason text is taken into logItemDetails
                                    // by the same rule as for an allowance.
                                    returnValue = new CustomResponseFilter();
                                    logDirection = 2;
                                    if (permissionDeniedReasonType < 100 && !String.IsNullOrEmpty(permissionDeniedReasonText))
                                    {
                                        logItemDetails = permissionDeniedReasonText;
                                    }
                                    else if (permissionDeniedReasonType >= 100 && !String.IsNullOrEmpty(permissionDeniedReasonText))
                                    {
                                        logItemDetails = permissionDeniedReasonText;
                                    }
                                }
                            }
                            else
                            // The BrowseRestrictionEngine returned in an abnormal way, make sure to deny the request...
                            {
                                String log61 = "The BrowseRestrictionEngine returned in an abnormal flow and the result is therefore that the request shall be denied.";
                                if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                                {
                                    CustomResourceRequestHandler.Logger.Info(log61);
                                }
                                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                {
                                    auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", this.HandlerName, "GetResourceResponseFilter", this.HandlerName, log61, String.Join("\n\n", detailLogInfo)));
                                }

                                // Abnormal engine result: denied without any reason text, so the
                                // deny message carries only the phrase and the detail strings.
                                returnValue = new CustomResponseFilter();
                                logDirection = 2;
                            }
                        }
                        catch (Exception ex)
                        {
                            String log13 = String.Format("An Exception ocurred while executing custom implementation!", ex);
                            if (CustomResourceRequestHandler.Logger.IsWarnEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Warn(log13);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", this.HandlerName, "GetResourceResponseFilter", this.HandlerName, log13, String.Join("\n\n", detailLogInfo)));
                            }
                            // An exception anywhere in the custom branch, including inside
                            // Execute, also ends in a CustomResponseFilter and a deny entry.
                            returnValue = new CustomResponseFilter();
                            logDirection = 2;
                        }

                        // Logs the filter's type name instead of its ToString text, and the word
                        // 'NULL' when the response was allowed.
                        String log14 = String.Format("Finished execution of custom implementation. ReturnValue: {0}", returnValue != null ? returnValue.GetType().ToString() : "NULL");
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log14);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "GetResourceResponseFilter", this.HandlerName, log14, String.Join("\n\n", detailLogInfo)));
                        }
                    }

                    if (returnValue != null)
                    {
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug("ReturnValue: " + returnValue.ToString());
                        }
                        return returnValue;
                    }
                    else
                    {
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug("ReturnValue: NULL");
                        }
                        return returnValue;
                    }
                }
                catch (Exception ex1)
                {
                    String log99 = "An Exception occurred! Details: " + ex1.ToString();
                    if (CustomResourceRequestHandler.Logger.IsWarnEnabled)
                    {
                        CustomResourceRequestHandler.Logger.Warn("An Exception occurred!", ex1);
                    }
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", this.HandlerName, "GetResourceResponseFilter", this.HandlerName, log99, String.Join("\n\n", detailLogInfo)));
                    }
                    // Fallback for failures outside the inner catches, such as the
                    // ThrowExceptionInExecution hook: the response is filtered as if denied, while
                    // logDirection keeps whatever value it had reached by then.
                    return new CustomResponseFilter();
                }
                finally
                {
                    // After a normal decision logDirection is 1 or 2, so one Allow or Deny entry
                    // is written per response; when an exception reaches the outer catch before
                    // any decision, it is still 0 and this block is skipped.
                    if (logDirection > 0)
                    {
                        String detailLogText = "";
                        try
                        {
                            foreach (String entryInfo in detailLogInfo)
                            {
                                detailLogText = detailLogText + "\n\n" + entryInfo;
                            }
                        }
                        catch
                        {
                            // Don't do anything here
                        }

                        if (logDirection == 1)
                        {
                            String log90 = String.Format(logStringDirection, "allowed.");
                            if (!String.IsNullOrEmpty(logItemDetails))
                            {
                                log90 = log90 + "\n\n" + logItemDetails;
                            }

                            if (!String.IsNullOrEmpty(detailLogText))
                            {
                                log90 = log90 + detailLogText;
                            }

                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log90);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                // Allow entry with status 'Allow'; its extra argument repeats the
                                // joined detail strings already appended to the message text.
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", this.HandlerName, "GetResourceResponseFilter", this.HandlerName, log90, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 2)
                        {
                            String log91 = String.Format(logStringDirection, "denied.");
                            if (!String.IsNullOrEmpty(logItemDetails))
                            {
                                log91 = log91 + "\n\n" + logItemDetails;
                            }
                            if (!String.IsNullOrEmpty(detailLogText))
                            {
                                log91 = log91 + detailLogText;
                            }
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log91);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", this.HandlerName, "GetResourceResponseFilter", this.HandlerName, log91, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 3)
                        {
                            String log92 = String.Format(logStringDirection, "denied, but experienced failure during execution of actions.") + detailLogText;
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log92);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", this.HandlerName, "GetResourceResponseFilter", this.HandlerName, log92, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 4)
                        {
                            String log93 = String.Format(logStringDirection, "denied, but experienced failure during execution of actions.") + detailLogText;
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log93);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", this.HandlerName, "GetResourceResponseFilter", this.HandlerName, log93, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 5)
                        {
                            String log94 = String.Format(logStringDirection, "breached. The identified sitituation should have been avoided by other protective blockings. ") + detailLogText;
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log94);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", this.HandlerName, "GetResourceResponseFilter", this.HandlerName, log94, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                    }

                    // Exit entry and the single flush for this response's audit cache, as in the
                    // other callbacks.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null) { auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", this.HandlerName, "GetResourceResponseFilter", this.HandlerName, "Exit")); auditEntryCache.Flush(); }
                    this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceRequestHandler-GetResourceResponseFilter", "ThrowExceptionAtExit");
                    this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomResourceRequestHandler-GetResourceResponseFilter", "SleepAtExit");
                }
            }
        }
        /// <summary>
        /// Runs before each request is sent: optional user-agent switching first, then a Continue
        /// or Cancel verdict. Default mode uses the base result; custom mode asks the
        /// BrowseRestrictionEngine and cancels on denial, on an abnormal engine flow or on any
        /// exception. The outer catch also returns Cancel.
        /// </summary>
        protected override CefReturnValue OnBeforeResourceLoad(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback)
        {
            using (Tracer.GetTracer(CustomResourceRequestHandler.Logger))
            {
                Dictionary<String, Tuple<String, Type, Object>> parameterInfo = new Dictionary<String, Tuple<String, Type, Object>>();
                List<String> detailLogInfo = new List<String>();
                AuditEntryCache auditEntryCache = null;
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated) { if (auditEntryCache == null) auditEntryCache = new AuditEntryCache(); auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", this.HandlerName, "OnBeforeResourceLoad", this.HandlerName, "Entrance")); }
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated) { if (auditEntryCache == null) auditEntryCache = new AuditEntryCache(); auditEntryCache.LogAuditEntry(new DAuditEntry("Insight", "-", this.HandlerName, "OnBeforeResourceLoad", this.HandlerName, String.Format(
                    "Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}",
                    /* 0: */ "OnBeforeResourceLoad",
                    /* 1: */ "CefReturnValue OnBeforeResourceLoad(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback)",
                    /* 2: */ "BrowserWindow-CustomResourceRequestHandler-OnBeforeResourceLoad",
                    /* 3: */ "Called on the CEF IO thread before a resource request is loaded.",
                    /* 4: */ " To redirect or change the resource load optionally modify 'request'. Modification of the request URL will be treated as a redirect.",
                    /* 5: */ "Return 'Continue' to continue the request immediately.\nReturn 'ContinueAsync' and call 'Continue' or 'Cancel' at a later time to continue or the cancel the request asynchronously.\nReturn 'Cancel' to cancel the request immediately."))); }
                this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomResourceRequestHandler-OnBeforeResourceLoad", "SleepAtEntrance");
                this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceRequestHandler-OnBeforeResourceLoad", "ThrowExceptionAtEntrance");

                int logDirection = 0;
                // Phrase template for the permission entry written for each request that reaches a
                // decision below.
                String logStringDirection = "Resource loading {0}.";
                String logItemDetails = null;

                // Initialize each item in the BrowseRestrictionEngine with the specific source information and Audit Entry Cache
                BrowseRestrictionEngine browseRestrictionEngine = new BrowseRestrictionEngine(this.HandlerName, "OnBeforeResourceLoad", "BrowserWindow-CustomResourceRequestHandler-OnBeforeResourceLoad", "Request", "Resource", ref auditEntryCache, chromiumWebBrowser, browser, browser.FocusedFrame, frame, request, null, new Dictionary<String, Object>(), null);
                // The engine for this callback was built with 'Request' and a null response, since
                // no response exists yet when a load is about to start.
                try
                {
                    this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceRequestHandler-OnBeforeResourceLoad", "ThrowExceptionInExecution");

                    // Perform Actions here for specific checks 
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-UserAgentSwitching-Enabled") && Config.WindowsClientConfigOptions["BrowserWindow-UserAgentSwitching-Enabled"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-UserAgentSwitching-PrimaryUrlPattern") && Regex.IsMatch(request.Url, Config.WindowsClientConfigOptions["BrowserWindow-UserAgentSwitching-PrimaryUrlPattern"], RegexOptions.IgnoreCase))
                        {
                            // The third argument true overwrites an existing user-agent header
                            // instead of adding a second one. The switch runs before the
                            // default/custom choice, so it applies in both modes.
                            request.SetHeaderByName("user-agent", Config.UserAgentStringPrimary, true);
                        }
                        else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-UserAgentSwitching-SecondaryUrlPattern") && Regex.IsMatch(request.Url, Config.WindowsClientConfigOptions["BrowserWindow-UserAgentSwitching-SecondaryUrlPattern"], RegexOptions.IgnoreCase))
                        {
                            // Reached only when the primary pattern is missing or did not match
                            // this URL.
                            request.SetHeaderByName("user-agent", Config.UserAgentStringSecondary, true);
                        }
                        else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-UserAgentSwitching-TertiaryUrlPattern") && Regex.IsMatch(request.Url, Config.WindowsClientConfigOptions["BrowserWindow-UserAgentSwitching-TertiaryUrlPattern"], RegexOptions.IgnoreCase))
                        {
                            // When none of the three patterns matches, the request keeps the user
                            // agent it arrived with.
                            request.SetHeaderByName("user-agent", Config.UserAgentStringTertiary, true);
                        }
                    }


                    if (CustomResourceRequestHandler.Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null))
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null))
                        {
                            parameterInfo.Add("chromiumWebBrowser", new Tuple<String, Type, Object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            parameterInfo.Add("browser", new Tuple<String, Type, Object>(null, typeof(IBrowser), browser));
                            // Among the callbacks here, only this one records the frame as well.
                            parameterInfo.Add("frame", new Tuple<String, Type, Object>(null, typeof(IFrame), frame));
                            parameterInfo.Add("request", new Tuple<String, Type, Object>(null, typeof(IRequest), request));
                        }
                    }

                    try
                    {
                        foreach (String key in parameterInfo.Keys)
                        {
                            if (parameterInfo[key] != null && parameterInfo[key].Item2 != null && ((Object)parameterInfo[key].Item2) != null)
                            {
                                detailLogInfo.Add(this.HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomResourceRequestHandler-OnBeforeResourceLoad", parameterInfo[key], null, true));
                            }
                        }
                        // Joined after formatting, so the engine receives the same detail text
                        // that the audit entries carry.
                        browseRestrictionEngine.DetailLoggingText = String.Join("\n\n", detailLogInfo);
                    }
                    catch
                    {
                        // Don't do anything here
                    }


                    if (CustomResourceRequestHandler.Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (String line in detailLogInfo)
                        {
                            CustomResourceRequestHandler.Logger.Verbose(line);
                        }
                    }
                    // These audit Debug entries come after the user-agent step, so any header
                    // change is already applied to the request object being described.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        foreach (String line in detailLogInfo)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "OnBeforeResourceLoad", this.HandlerName, line));
                        }
                    }


                    // Continue is only the starting value; every branch below reassigns it before
                    // the method returns.
                    CefReturnValue returnValue = CefReturnValue.Continue;
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomResourceRequestHandler-OnBeforeResourceLoad-UseDefaultImplementation") && Config.WindowsClientConfigOptions["BrowserWindow-CustomResourceRequestHandler-OnBeforeResourceLoad-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        String log7 = String.Format("Configured to use default implementation.");
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log7);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "OnBeforeResourceLoad", this.HandlerName, log7, String.Join("\n\n", detailLogInfo)));
                        }

                        try
                        {
                            // The base result decides the direction: Continue and ContinueAsync
                            // are logged as allowed (1), and anything else, such as Cancel, as
                            // denied (2).
                            returnValue = base.OnBeforeResourceLoad(chromiumWebBrowser, browser, frame, request, callback);
                            if(returnValue != CefReturnValue.Continue && returnValue != CefReturnValue.ContinueAsync)
                            {
                                logDirection = 2;
                            }
                            else
                            {
                                logDirection = 1;
                            }
                        }
                        catch (Exception ex)
                        {
                            String log8 = String.Format("An Exception ocurred while executing default implementation!", ex);
                            if (CustomResourceRequestHandler.Logger.IsWarnEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Warn(log8);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", this.HandlerName, "OnBeforeResourceLoad", this.HandlerName, log8, String.Join("\n\n", detailLogInfo)));
                            }
                            // A failing base call cancels the request and logs it as denied.
                            returnValue = CefReturnValue.Cancel;
                            logDirection = 2;
                        }

                        String log9 = String.Format("Finished execution of default implementation. ReturnValue: {0}", returnValue);
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log9);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "OnBeforeResourceLoad", this.HandlerName, log9, String.Join("\n\n", detailLogInfo)));
                        }
                    }
                    else
                    {
                        String log11 = String.Format("Configured to use custom implementation.");
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log11);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "OnBeforeResourceLoad", this.HandlerName, log11, String.Join("\n\n", detailLogInfo)));
                        }

                        try
                        {
                            String log60 = "Calling the BrowseRestrictionEngine to determine if the request shall be allowed to continue...";
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log60);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                // Marks in the audit trail that the engine is about to be
                                // consulted for this load.
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", this.HandlerName, "OnBeforeResourceLoad", this.HandlerName, log60, String.Join("\n\n", detailLogInfo)));
                            }

                            // Figure out if the request should be allowed with the BrowseRestrictionEngine
                            Boolean doOperationAllowed = true;
                            int permissionDeniedReasonType = 0;
                            String permissionDeniedReasonText = null;
                            int permissionDeniedSeverity = 0;
                            String permissionDeniedMessage = null;

                            // The BrowseRestrictionEngine returned in a normal way, check the result to figure out what to do...
                            if (browseRestrictionEngine.Execute(out doOperationAllowed, out permissionDeniedReasonType, out permissionDeniedReasonText, out permissionDeniedSeverity, out permissionDeniedMessage))
                            {
                                // doOperationAllowed is consulted only when Execute reports a
                                // normal flow.
                                if (doOperationAllowed)
                                {
                                    String log61 = "The BrowseRestrictionEngine returned in a normal flow and the result was that the request shall be allowed.";
                                    if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                                    {
                                        CustomResourceRequestHandler.Logger.Info(log61);
                                    }
                                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                    {
                                        auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", this.HandlerName, "OnBeforeResourceLoad", this.HandlerName, log61, String.Join("\n\n", detailLogInfo)));
                                    }

                                    // Allowed: the request continues at once. ContinueAsync is
                                    // never returned in custom mode, so the callback argument is
                                    // passed on only in default mode.
                                    returnValue = CefReturnValue.Continue;
                                    logDirection = 1;
                                    if (permissionDeniedReasonType < 100 && !String.IsNullOrEmpty(permissionDeniedReasonText))
                                    {
                                        logItemDetails = permissionDeniedReasonText;
                                    }
                                    else if (permissionDeniedReasonType >= 100 && !String.IsNullOrEmpty(permissionDeniedReasonText))
                                    {
                                        logItemDetails = permissionDeniedReasonText;
                                    }
                                }
                                else
                                {
                                    String log61 = "The BrowseRestrictionEngine returned in a normal flow and the result was that the request shall be denied.";
                                    if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                                    {
                                        CustomResourceRequestHandler.Logger.Info(log61);
                                    }
                                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                    {
                                        auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", this.HandlerName, "OnBeforeResourceLoad", this.HandlerName, log61, String.Join("\n\n", detailLogInfo)));
                                    }

                                    // Denied: Cancel stops the request, and the reason text goes
                                    // into logItemDetails as in the allowed case.
                                    returnValue = CefReturnValue.Cancel;
                                    logDirection = 2;
                                    if (permissionDeniedReasonType < 100 && !String.IsNullOrEmpty(permissionDeniedReasonText))
                                    {
                                        logItemDetails = permissionDeniedReasonText;
                                    }
                                    else if (permissionDeniedReasonType >= 100 && !String.IsNullOrEmpty(permissionDeniedReasonText))
                                    {
                                        logItemDetails = permissionDeniedReasonText;
                                    }
                                }
                            }
                            else
                            // The BrowseRestrictionEngine returned in an abnormal way, make sure to deny the request...
                            {
                                String log61 = "The BrowseRestrictionEngine returned in an abnormal flow and the result is therefore that the request shall be denied.";
                                if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                                {
                                    CustomResourceRequestHandler.Logger.Info(log61);
                                }
                                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                {
                                    auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", this.HandlerName, "OnBeforeResourceLoad", this.HandlerName, log61, String.Join("\n\n", detailLogInfo)));
                                }

                                // An abnormal engine flow cancels the request without reason text.
                                returnValue = CefReturnValue.Cancel;
                                logDirection = 2;
                            }
                        }
                        catch (Exception ex)
                        {
                            String log13 = String.Format("An Exception ocurred while executing custom implementation!", ex);
                            if (CustomResourceRequestHandler.Logger.IsWarnEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Warn(log13);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", this.HandlerName, "OnBeforeResourceLoad", this.HandlerName, log13, String.Join("\n\n", detailLogInfo)));
                            }
                            // Exceptions in the custom branch cancel the request too, so a failing
                            // engine call blocks the load.
                            returnValue = CefReturnValue.Cancel;
                            logDirection = 2;
                        }

                        String log14 = String.Format("Finished execution of custom implementation. ReturnValue: {0}", returnValue);
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log14);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "OnBeforeResourceLoad", this.HandlerName, log14, String.Join("\n\n", detailLogInfo)));
                        }
                    }


                    // The enum result is never null, so one debug line and one return cover every
                    // case.
                    if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                    {
                        CustomResourceRequestHandler.Logger.Debug("ReturnValue: " + returnValue.ToString());
                    }
                    return returnValue;
                }
                catch (Exception ex1)
                {
                    String log99 = "An Exception occurred! Details: " + ex1.ToString();
                    if (CustomResourceRequestHandler.Logger.IsWarnEnabled)
                    {
                        CustomResourceRequestHandler.Logger.Warn("An Exception occurred!", ex1);
                    }
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", this.HandlerName, "OnBeforeResourceLoad", this.HandlerName, log99, String.Join("\n\n", detailLogInfo)));
                    }
                    // The outer fallback is Cancel, which covers failures in the user-agent step
                    // and in the execution hook.
                    return CefReturnValue.Cancel;
                }
                finally
                {
                    // One Allow or Deny entry is written for each decided request; if the outer
                    // catch ran before any decision, logDirection is 0 and this block is skipped.
                    if (logDirection > 0)
                    {
                        String detailLogText = "";
                        try
                        {
                            foreach (String entryInfo in detailLogInfo)
                            {
                                detailLogText = detailLogText + "\n\n" + entryInfo;
                            }
                        }
                        catch
                        {
                            // Don't do anything here
                        }

                        if (logDirection == 1)
                        {
                            String log90 = String.Format(logStringDirection, "allowed.");
                            if (!String.IsNullOrEmpty(logItemDetails))
                            {
                                log90 = log90 + "\n\n" + logItemDetails;
                            }

                            if (!String.IsNullOrEmpty(detailLogText))
                            {
                                log90 = log90 + detailLogText;
                            }

                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log90);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", this.HandlerName, "OnBeforeResourceLoad", this.HandlerName, log90, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 2)
                        {
                            String log91 = String.Format(logStringDirection, "denied.");
                            if (!String.IsNullOrEmpty(logItemDetails))
                            {
                                log91 = log91 + "\n\n" + logItemDetails;
                            }
                            if (!String.IsNullOrEmpty(detailLogText))
                            {
                                log91 = log91 + detailLogText;
                            }
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log91);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                // Deny entry for cancelled loads, carrying the engine's reason
                                // text when one was given.
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", this.HandlerName, "OnBeforeResourceLoad", this.HandlerName, log91, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 3)
                        {
                            String log92 = String.Format(logStringDirection, "denied, but experienced failure during execution of actions.") + detailLogText;
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log92);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", this.HandlerName, "OnBeforeResourceLoad", this.HandlerName, log92, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 4)
                        {
                            String log93 = String.Format(logStringDirection, "denied, but experienced failure during execution of actions.") + detailLogText;
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log93);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", this.HandlerName, "OnBeforeResourceLoad", this.HandlerName, log93, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 5)
                        {
                            String log94 = String.Format(logStringDirection, "breached. The identified sitituation should have been avoided by other protective blockings. ") + detailLogText;
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log94);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", this.HandlerName, "OnBeforeResourceLoad", this.HandlerName, log94, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                    }

                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null) { auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", this.HandlerName, "OnBeforeResourceLoad", this.HandlerName, "Exit")); auditEntryCache.Flush(); }
                    this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceRequestHandler-OnBeforeResourceLoad", "ThrowExceptionAtExit");
                    this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomResourceRequestHandler-OnBeforeResourceLoad", "SleepAtExit");
                }
            }
        }
        /// <summary>
        /// Asked when a URL uses a protocol CEF does not handle itself; true lets CEF try the
        /// operating system's registered handler. Custom mode returns false, and every failure path
        /// also returns false, so only default mode can yield true, through the base
        /// implementation.
        /// </summary>
        protected override bool OnProtocolExecution(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request)
        {
            using (Tracer.GetTracer(CustomResourceRequestHandler.Logger))
            {
                Dictionary<String, Tuple<String, Type, Object>> parameterInfo = new Dictionary<String, Tuple<String, Type, Object>>();
                List<String> detailLogInfo = new List<String>();
                AuditEntryCache auditEntryCache = null;
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated) { if (auditEntryCache == null) auditEntryCache = new AuditEntryCache(); auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", this.HandlerName, "OnProtocolExecution", this.HandlerName, "Entrance")); }
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated) { if (auditEntryCache == null) auditEntryCache = new AuditEntryCache(); auditEntryCache.LogAuditEntry(new DAuditEntry("Insight", "-", this.HandlerName, "OnProtocolExecution", this.HandlerName, String.Format(
                    "Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}",
                    /* 0: */ "OnProtocolExecution",
                    /* 1: */ "bool OnProtocolExecution(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request)",
                    /* 2: */ "BrowserWindow-CustomResourceRequestHandler-OnProtocolExecution",
                    /* 3: */ "Called on the CEF UI thread to handle requests for URLs with an unknown protocol component.",
                    /* 4: */ "-",
                    /* 5: */ "Return true to attempt execution via the registered OS protocol handler, if any. Otherwise return false."))); }
                this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomResourceRequestHandler-OnProtocolExecution", "SleepAtEntrance");
                this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceRequestHandler-OnProtocolExecution", "ThrowExceptionAtEntrance");

                int logDirection = 0;
                String logStringDirection = "Protocol execution {0}.";
                String logItemDetails = null;
                try
                {
                    this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceRequestHandler-OnProtocolExecution", "ThrowExceptionInExecution");

                    // Records the same three parameters as the cookie and handler callbacks, under
                    // the OnProtocolExecution identifier.
                    if (CustomResourceRequestHandler.Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null))
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null))
                        {
                            parameterInfo.Add("chromiumWebBrowser", new Tuple<String, Type, Object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            parameterInfo.Add("browser", new Tuple<String, Type, Object>(null, typeof(IBrowser), browser));
                            parameterInfo.Add("request", new Tuple<String, Type, Object>(null, typeof(IRequest), request));
                        }
                    }

                    try
                    {
                        foreach (String key in parameterInfo.Keys)
                        {
                            if (parameterInfo[key] != null && parameterInfo[key].Item2 != null && ((Object)parameterInfo[key].Item2) != null)
                            {
                                detailLogInfo.Add(this.HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomResourceRequestHandler-OnProtocolExecution", parameterInfo[key], null, true));
                            }
                        }
                    }
                    catch
                    {
                        // Don't do anything here
                    }


                    if (CustomResourceRequestHandler.Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (String line in detailLogInfo)
                        {
                            CustomResourceRequestHandler.Logger.Verbose(line);
                        }
                    }
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        foreach (String line in detailLogInfo)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "OnProtocolExecution", this.HandlerName, line));
                        }
                    }


                    // False is both the starting value and the custom answer, so an unknown
                    // protocol reaches the operating system only when default mode is configured
                    // and the base returns true.
                    Boolean returnValue = false;
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomResourceRequestHandler-OnProtocolExecution-UseDefaultImplementation") && Config.WindowsClientConfigOptions["BrowserWindow-CustomResourceRequestHandler-OnProtocolExecution-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        String log7 = String.Format("Configured to use default implementation.");
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log7);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "OnProtocolExecution", this.HandlerName, log7, String.Join("\n\n", detailLogInfo)));
                        }

                        try
                        {
                            // The base implementation decides whether an external protocol handler
                            // may be tried.
                            returnValue = base.OnProtocolExecution(chromiumWebBrowser, browser, frame, request);
                        }
                        catch (Exception ex)
                        {
                            String log8 = String.Format("An Exception ocurred while executing default implementation!", ex);
                            if (CustomResourceRequestHandler.Logger.IsWarnEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Warn(log8);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", this.HandlerName, "OnProtocolExecution", this.HandlerName, log8, String.Join("\n\n", detailLogInfo)));
                            }
                            // A failing base call falls back to false.
                            returnValue = false;
                        }

                        String log9 = String.Format("Finished execution of default implementation. ReturnValue: {0}", returnValue);
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log9);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "OnProtocolExecution", this.HandlerName, log9, String.Join("\n\n", detailLogInfo)));
                        }
                    }
                    else
                    {
                        String log11 = String.Format("Configured to use custom implementation.");
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log11);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "OnProtocolExecution", this.HandlerName, log11, String.Join("\n\n", detailLogInfo)));
                        }

                        try
                        {
                            returnValue = false;

                            // The Info message states the refusal explicitly, because false is
                            // also what the failure paths return.
                            String log12 = String.Format("Setting returnValue to 'false' to deny execution via a registered OS protocol handler.");
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log12);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", this.HandlerName, "OnProtocolExecution", this.HandlerName, log12, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        catch (Exception ex)
                        {
                            String log13 = String.Format("An Exception ocurred while executing custom implementation!", ex);
                            if (CustomResourceRequestHandler.Logger.IsWarnEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Warn(log13);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", this.HandlerName, "OnProtocolExecution", this.HandlerName, log13, String.Join("\n\n", detailLogInfo)));
                            }
                            returnValue = false;
                        }

                        String log14 = String.Format("Finished execution of custom implementation. ReturnValue: {0}", returnValue);
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log14);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "OnProtocolExecution", this.HandlerName, log14, String.Join("\n\n", detailLogInfo)));
                        }
                    }


                    if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                    {
                        CustomResourceRequestHandler.Logger.Debug("ReturnValue: " + returnValue.ToString());
                    }
                    // Returned unchanged; Boolean.ToString makes the debug line read 'True' or
                    // 'False'.
                    return returnValue;
                }
                catch (Exception ex1)
                {
                    String log99 = "An Exception occurred! Details: " + ex1.ToString();
                    if (CustomResourceRequestHandler.Logger.IsWarnEnabled)
                    {
                        CustomResourceRequestHandler.Logger.Warn("An Exception occurred!", ex1);
                    }
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", this.HandlerName, "OnProtocolExecution", this.HandlerName, log99, String.Join("\n\n", detailLogInfo)));
                    }
                    // The outer fallback refuses external protocol execution.
                    return false;
                }
                finally
                {
                    // logDirection stays 0, so protocol decisions produce no permission entry.
                    if (logDirection > 0)
                    {
                        String detailLogText = "";
                        try
                        {
                            foreach (String entryInfo in detailLogInfo)
                            {
                                detailLogText = detailLogText + "\n\n" + entryInfo;
                            }
                        }
                        catch
                        {
                            // Don't do anything here
                        }

                        if (logDirection == 1)
                        {
                            String log90 = String.Format(logStringDirection, "allowed.");
                            if (!String.IsNullOrEmpty(logItemDetails))
                            {
                                log90 = log90 + "\n\n" + logItemDetails;
                            }

                            if (!String.IsNullOrEmpty(detailLogText))
                            {
                                log90 = log90 + detailLogText;
                            }

                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log90);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", this.HandlerName, "OnProtocolExecution", this.HandlerName, log90, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 2)
                        {
                            String log91 = String.Format(logStringDirection, "denied.");
                            if (!String.IsNullOrEmpty(logItemDetails))
                            {
                                log91 = log91 + "\n\n" + logItemDetails;
                            }
                            if (!String.IsNullOrEmpty(detailLogText))
                            {
                                log91 = log91 + detailLogText;
                            }
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log91);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", this.HandlerName, "OnProtocolExecution", this.HandlerName, log91, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 3)
                        {
                            String log92 = String.Format(logStringDirection, "denied, but experienced failure during execution of actions.") + detailLogText;
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log92);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", this.HandlerName, "OnProtocolExecution", this.HandlerName, log92, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 4)
                        {
                            String log93 = String.Format(logStringDirection, "denied, but experienced failure during execution of actions.") + detailLogText;
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log93);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", this.HandlerName, "OnProtocolExecution", this.HandlerName, log93, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 5)
                        {
                            String log94 = String.Format(logStringDirection, "breached. The identified sitituation should have been avoided by other protective blockings. ") + detailLogText;
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log94);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", this.HandlerName, "OnProtocolExecution", this.HandlerName, log94, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                    }

                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null) { auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", this.HandlerName, "OnProtocolExecution", this.HandlerName, "Exit")); auditEntryCache.Flush(); }
                    this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceRequestHandler-OnProtocolExecution", "ThrowExceptionAtExit");
                    this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomResourceRequestHandler-OnProtocolExecution", "SleepAtExit");
                }
            }
        }
        /// <summary>
        /// Notified after a load finishes, whatever its status; it returns nothing, so its only
        /// effects are logging and, in default mode, the base call. The custom branch just logs
        /// 'Nothing to do.', and status and receivedContentLength are neither recorded nor
        /// inspected.
        /// </summary>
        protected override void OnResourceLoadComplete(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response, UrlRequestStatus status, long receivedContentLength)
        {
            using (Tracer.GetTracer(CustomResourceRequestHandler.Logger))
            {
                Dictionary<String, Tuple<String, Type, Object>> parameterInfo = new Dictionary<String, Tuple<String, Type, Object>>();
                List<String> detailLogInfo = new List<String>();
                AuditEntryCache auditEntryCache = null;
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated) { if (auditEntryCache == null) auditEntryCache = new AuditEntryCache(); auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", this.HandlerName, "OnResourceLoadComplete", this.HandlerName, "Entrance")); }
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated) { if (auditEntryCache == null) auditEntryCache = new AuditEntryCache(); auditEntryCache.LogAuditEntry(new DAuditEntry("Insight", "-", this.HandlerName, "OnResourceLoadComplete", this.HandlerName, String.Format(
                    "Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}",
                    /* 0: */ "OnResourceLoadComplete",
                    /* 1: */ "void OnResourceLoadComplete(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response, UrlRequestStatus status, long receivedContentLength)",
                    /* 2: */ "BrowserWindow-CustomResourceRequestHandler-OnResourceLoadComplete",
                    /* 3: */ "Called on the CEF IO thread when a resource load has completed.",
                    /* 4: */ "This method will be called for all requests, including requests that are aborted due to CEF shutdown or destruction of the associated browser. In cases where the associated browser is destroyed this callback may arrive after the 'ILifeSpanHandler.OnBeforeClose' callback for that browser. The 'IFrame.IsValid' method can be used to test for this situation, and care should be taken not to call 'browser' or 'frame' methods that modify state (like LoadURL, SendProcessMessage, etc.) if the frame is invalid.",
                    /* 5: */ "N/A"))); }
                this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomResourceRequestHandler-OnResourceLoadComplete", "SleepAtEntrance");
                this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceRequestHandler-OnResourceLoadComplete", "ThrowExceptionAtEntrance");

                int logDirection = 0;
                String logStringDirection = "Resource load completion {0}.";
                String logItemDetails = null;
                try
                {
                    this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceRequestHandler-OnResourceLoadComplete", "ThrowExceptionInExecution");

                    if (CustomResourceRequestHandler.Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null))
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null))
                        {
                            // The recorded parameters are the browser objects, request and
                            // response; status and the received length do not appear in the detail
                            // strings.
                            parameterInfo.Add("chromiumWebBrowser", new Tuple<String, Type, Object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            parameterInfo.Add("browser", new Tuple<String, Type, Object>(null, typeof(IBrowser), browser));
                            parameterInfo.Add("request", new Tuple<String, Type, Object>(null, typeof(IRequest), request));
                            parameterInfo.Add("response", new Tuple<String, Type, Object>(null, typeof(IResponse), response));
                        }
                    }

                    try
                    {
                        foreach (String key in parameterInfo.Keys)
                        {
                            if (parameterInfo[key] != null && parameterInfo[key].Item2 != null && ((Object)parameterInfo[key].Item2) != null)
                            {
                                detailLogInfo.Add(this.HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomResourceRequestHandler-OnResourceLoadComplete", parameterInfo[key], null, true));
                            }
                        }
                    }
                    catch
                    {
                        // Don't do anything here
                    }


                    if (CustomResourceRequestHandler.Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (String line in detailLogInfo)
                        {
                            CustomResourceRequestHandler.Logger.Verbose(line);
                        }
                    }
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        foreach (String line in detailLogInfo)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "OnResourceLoadComplete", this.HandlerName, line));
                        }
                    }


                    // Default mode passes all seven arguments, including status and the content
                    // length, on to the base implementation.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomResourceRequestHandler-OnResourceLoadComplete-UseDefaultImplementation") && Config.WindowsClientConfigOptions["BrowserWindow-CustomResourceRequestHandler-OnResourceLoadComplete-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        String log7 = String.Format("Configured to use default implementation.");
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log7);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "OnResourceLoadComplete", this.HandlerName, log7, String.Join("\n\n", detailLogInfo)));
                        }

                        try
                        {
                            // Exceptions from the base are logged and swallowed; since the
                            // callback returns void, CEF sees no difference.
                            base.OnResourceLoadComplete(chromiumWebBrowser, browser, frame, request, response, status, receivedContentLength);
                        }
                        catch (Exception ex)
                        {
                            String log8 = String.Format("An Exception ocurred while executing default implementation!", ex);
                            if (CustomResourceRequestHandler.Logger.IsWarnEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Warn(log8);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", this.HandlerName, "OnResourceLoadComplete", this.HandlerName, log8, String.Join("\n\n", detailLogInfo)));
                            }
                        }

                        String log9 = String.Format("Finished execution of default implementation.");
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log9);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "OnResourceLoadComplete", this.HandlerName, log9, String.Join("\n\n", detailLogInfo)));
                        }
                    }
                    else
                    {
                        String log11 = String.Format("Configured to use custom implementation.");
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log11);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "OnResourceLoadComplete", this.HandlerName, log11, String.Join("\n\n", detailLogInfo)));
                        }

                        try
                        {
                            // There is no work in custom mode; the try/catch guards only the
                            // logging calls.
                            String log60 = "Nothing to do.";
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log60);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", this.HandlerName, "OnResourceLoadComplete", this.HandlerName, log60, String.Join("\n\n", detailLogInfo)));
                            }

                        }
                        catch (Exception ex)
                        {
                            String log13 = String.Format("An Exception ocurred while executing custom implementation!", ex);
                            if (CustomResourceRequestHandler.Logger.IsWarnEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Warn(log13);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", this.HandlerName, "OnResourceLoadComplete", this.HandlerName, log13, String.Join("\n\n", detailLogInfo)));
                            }
                        }

                        String log14 = String.Format("Finished execution of custom implementation.");
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log14);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "OnResourceLoadComplete", this.HandlerName, log14, String.Join("\n\n", detailLogInfo)));
                        }
                    }
                }
                catch (Exception ex1)
                {
                    // Exceptions are logged and swallowed; there is no return value to fall back
                    // to.
                    String log99 = "An Exception occurred! Details: " + ex1.ToString();
                    if (CustomResourceRequestHandler.Logger.IsWarnEnabled)
                    {
                        CustomResourceRequestHandler.Logger.Warn("An Exception occurred!", ex1);
                    }
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", this.HandlerName, "OnResourceLoadComplete", this.HandlerName, log99, String.Join("\n\n", detailLogInfo)));
                    }
                }
                finally
                {
                    // No direction is recorded, so only the Exit entry, the flush and the exit
                    // hooks follow.
                    if (logDirection > 0)
                    {
                        String detailLogText = "";
                        try
                        {
                            foreach (String entryInfo in detailLogInfo)
                            {
                                detailLogText = detailLogText + "\n\n" + entryInfo;
                            }
                        }
                        catch
                        {
                            // Don't do anything here
                        }

                        if (logDirection == 1)
                        {
                            String log90 = String.Format(logStringDirection, "allowed.");
                            if (!String.IsNullOrEmpty(logItemDetails))
                            {
                                log90 = log90 + "\n\n" + logItemDetails;
                            }

                            if (!String.IsNullOrEmpty(detailLogText))
                            {
                                log90 = log90 + detailLogText;
                            }

                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log90);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", this.HandlerName, "OnResourceLoadComplete", this.HandlerName, log90, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 2)
                        {
                            String log91 = String.Format(logStringDirection, "denied.");
                            if (!String.IsNullOrEmpty(logItemDetails))
                            {
                                log91 = log91 + "\n\n" + logItemDetails;
                            }
                            if (!String.IsNullOrEmpty(detailLogText))
                            {
                                log91 = log91 + detailLogText;
                            }
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log91);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", this.HandlerName, "OnResourceLoadComplete", this.HandlerName, log91, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 3)
                        {
                            String log92 = String.Format(logStringDirection, "denied, but experienced failure during execution of actions.") + detailLogText;
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log92);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", this.HandlerName, "OnResourceLoadComplete", this.HandlerName, log92, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 4)
                        {
                            String log93 = String.Format(logStringDirection, "denied, but experienced failure during execution of actions.") + detailLogText;
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log93);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", this.HandlerName, "OnResourceLoadComplete", this.HandlerName, log93, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 5)
                        {
                            String log94 = String.Format(logStringDirection, "breached. The identified sitituation should have been avoided by other protective blockings. ") + detailLogText;
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log94);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", this.HandlerName, "OnResourceLoadComplete", this.HandlerName, log94, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                    }

                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null) { auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", this.HandlerName, "OnResourceLoadComplete", this.HandlerName, "Exit")); auditEntryCache.Flush(); }
                    // An exception from this exit hook still reaches CEF, because nothing inside
                    // the finally block catches it.
                    this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceRequestHandler-OnResourceLoadComplete", "ThrowExceptionAtExit");
                    this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomResourceRequestHandler-OnResourceLoadComplete", "SleepAtExit");
                }
            }
        }
        /// <summary>
        /// Called when a load is redirected; newUrl is passed by reference so the target can be
        /// changed. The custom branch leaves newUrl as it arrived, while default mode forwards the
        /// reference to the base implementation so any change made there reaches CEF.
        /// </summary>
        protected override void OnResourceRedirect(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response, ref string newUrl)
        {
            using (Tracer.GetTracer(CustomResourceRequestHandler.Logger))
            {
                Dictionary<String, Tuple<String, Type, Object>> parameterInfo = new Dictionary<String, Tuple<String, Type, Object>>();
                List<String> detailLogInfo = new List<String>();
                AuditEntryCache auditEntryCache = null;
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated) { if (auditEntryCache == null) auditEntryCache = new AuditEntryCache(); auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", this.HandlerName, "OnResourceRedirect", this.HandlerName, "Entrance")); }
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated) { if (auditEntryCache == null) auditEntryCache = new AuditEntryCache(); auditEntryCache.LogAuditEntry(new DAuditEntry("Insight", "-", this.HandlerName, "OnResourceRedirect", this.HandlerName, String.Format(
                    "Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}",
                    /* 0: */ "OnResourceRedirect",
                    /* 1: */ "void OnResourceRedirect(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response, ref string newUrl)",
                    /* 2: */ "BrowserWindow-CustomResourceRequestHandler-OnResourceRedirect",
                    /* 3: */ "Called on the CEF IO thread when a resource load is redirected.",
                    /* 4: */ "The <paramref name='request'/> parameter will contain the old URL and other request-related information. The 'response' parameter will contain the response that resulted in the redirect. The 'newUrl' parameter will contain the new URL and can be changed if desired.",
                    /* 5: */ "N/A"))); }
                this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomResourceRequestHandler-OnResourceRedirect", "SleepAtEntrance");
                this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceRequestHandler-OnResourceRedirect", "ThrowExceptionAtEntrance");

                int logDirection = 0;
                String logStringDirection = "Resource redirection {0}.";
                String logItemDetails = null;
                try
                {
                    this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceRequestHandler-OnResourceRedirect", "ThrowExceptionInExecution");

                    if (CustomResourceRequestHandler.Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null))
                    {
                        // Records browser, request and response; the redirect target in newUrl is
                        // not among the logged parameters.
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null))
                        {
                            parameterInfo.Add("chromiumWebBrowser", new Tuple<String, Type, Object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            parameterInfo.Add("browser", new Tuple<String, Type, Object>(null, typeof(IBrowser), browser));
                            parameterInfo.Add("request", new Tuple<String, Type, Object>(null, typeof(IRequest), request));
                            parameterInfo.Add("response", new Tuple<String, Type, Object>(null, typeof(IResponse), response));
                        }
                    }

                    try
                    {
                        foreach (String key in parameterInfo.Keys)
                        {
                            if (parameterInfo[key] != null && parameterInfo[key].Item2 != null && ((Object)parameterInfo[key].Item2) != null)
                            {
                                detailLogInfo.Add(this.HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomResourceRequestHandler-OnResourceRedirect", parameterInfo[key], null, true));
                            }
                        }
                    }
                    catch
                    {
                        // Don't do anything here
                    }


                    if (CustomResourceRequestHandler.Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (String line in detailLogInfo)
                        {
                            CustomResourceRequestHandler.Logger.Verbose(line);
                        }
                    }
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        foreach (String line in detailLogInfo)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "OnResourceRedirect", this.HandlerName, line));
                        }
                    }


                    // Default mode is the only path in this method that can alter the redirect
                    // target.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomResourceRequestHandler-OnResourceRedirect-UseDefaultImplementation") && Config.WindowsClientConfigOptions["BrowserWindow-CustomResourceRequestHandler-OnResourceRedirect-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        String log7 = String.Format("Configured to use default implementation.");
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log7);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "OnResourceRedirect", this.HandlerName, log7, String.Join("\n\n", detailLogInfo)));
                        }

                        try
                        {
                            // ref passes the caller's variable itself, so an assignment inside the
                            // base becomes the target CEF uses.
                            base.OnResourceRedirect(chromiumWebBrowser, browser, frame, request, response, ref newUrl);
                        }
                        catch (Exception ex)
                        {
                            String log8 = String.Format("An Exception ocurred while executing default implementation!", ex);
                            if (CustomResourceRequestHandler.Logger.IsWarnEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Warn(log8);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", this.HandlerName, "OnResourceRedirect", this.HandlerName, log8, String.Join("\n\n", detailLogInfo)));
                            }
                        }

                        String log9 = String.Format("Finished execution of default implementation.");
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log9);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "OnResourceRedirect", this.HandlerName, log9, String.Join("\n\n", detailLogInfo)));
                        }
                    }
                    else
                    {
                        String log11 = String.Format("Configured to use custom implementation.");
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log11);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "OnResourceRedirect", this.HandlerName, log11, String.Join("\n\n", detailLogInfo)));
                        }

                        try
                        {
                            // Custom mode only logs, and the redirect proceeds to the URL CEF
                            // supplied.
                            String log60 = "Nothing to do.";
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log60);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", this.HandlerName, "OnResourceRedirect", this.HandlerName, log60, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        catch (Exception ex)
                        {
                            String log13 = String.Format("An Exception ocurred while executing custom implementation!", ex);
                            if (CustomResourceRequestHandler.Logger.IsWarnEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Warn(log13);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", this.HandlerName, "OnResourceRedirect", this.HandlerName, log13, String.Join("\n\n", detailLogInfo)));
                            }
                        }

                        String log14 = String.Format("Finished execution of custom implementation.");
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log14);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "OnResourceRedirect", this.HandlerName, log14, String.Join("\n\n", detailLogInfo)));
                        }
                    }
                }
                catch (Exception ex1)
                {
                    // Failures are logged and swallowed; newUrl keeps whatever value it held when
                    // the exception occurred.
                    String log99 = "An Exception occurred! Details: " + ex1.ToString();
                    if (CustomResourceRequestHandler.Logger.IsWarnEnabled)
                    {
                        CustomResourceRequestHandler.Logger.Warn("An Exception occurred!", ex1);
                    }
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", this.HandlerName, "OnResourceRedirect", this.HandlerName, log99, String.Join("\n\n", detailLogInfo)));
                    }
                }
                finally
                {
                    // No direction is recorded here, so the permission block is skipped.
                    if (logDirection > 0)
                    {
                        String detailLogText = "";
                        try
                        {
                            foreach (String entryInfo in detailLogInfo)
                            {
                                detailLogText = detailLogText + "\n\n" + entryInfo;
                            }
                        }
                        catch
                        {
                            // Don't do anything here
                        }

                        if (logDirection == 1)
                        {
                            String log90 = String.Format(logStringDirection, "allowed.");
                            if (!String.IsNullOrEmpty(logItemDetails))
                            {
                                log90 = log90 + "\n\n" + logItemDetails;
                            }

                            if (!String.IsNullOrEmpty(detailLogText))
                            {
                                log90 = log90 + detailLogText;
                            }

                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log90);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", this.HandlerName, "OnResourceRedirect", this.HandlerName, log90, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 2)
                        {
                            String log91 = String.Format(logStringDirection, "denied.");
                            if (!String.IsNullOrEmpty(logItemDetails))
                            {
                                log91 = log91 + "\n\n" + logItemDetails;
                            }
                            if (!String.IsNullOrEmpty(detailLogText))
                            {
                                log91 = log91 + detailLogText;
                            }
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log91);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", this.HandlerName, "OnResourceRedirect", this.HandlerName, log91, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 3)
                        {
                            String log92 = String.Format(logStringDirection, "denied, but experienced failure during execution of actions.") + detailLogText;
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log92);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", this.HandlerName, "OnResourceRedirect", this.HandlerName, log92, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 4)
                        {
                            String log93 = String.Format(logStringDirection, "denied, but experienced failure during execution of actions.") + detailLogText;
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log93);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", this.HandlerName, "OnResourceRedirect", this.HandlerName, log93, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 5)
                        {
                            String log94 = String.Format(logStringDirection, "breached. The identified sitituation should have been avoided by other protective blockings. ") + detailLogText;
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log94);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", this.HandlerName, "OnResourceRedirect", this.HandlerName, log94, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                    }

                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null) { auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", this.HandlerName, "OnResourceRedirect", this.HandlerName, "Exit")); auditEntryCache.Flush(); }
                    this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceRequestHandler-OnResourceRedirect", "ThrowExceptionAtExit");
                    this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomResourceRequestHandler-OnResourceRedirect", "SleepAtExit");
                }
            }
        }
        /// <summary>
        /// Runs when response headers arrive and decides whether the load proceeds. False lets it
        /// proceed; true is returned after the request URL is rewritten to an empty
        /// embedded-content address, which CEF treats as a redirect. data:text/html URLs are let
        /// through before any check, and the outer catch returns false.
        /// </summary>
        protected override bool OnResourceResponse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response)
        {
            using (Tracer.GetTracer(CustomResourceRequestHandler.Logger))
            {
                Dictionary<String, Tuple<String, Type, Object>> parameterInfo = new Dictionary<String, Tuple<String, Type, Object>>();
                List<String> detailLogInfo = new List<String>();
                AuditEntryCache auditEntryCache = null;
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated) { if (auditEntryCache == null) auditEntryCache = new AuditEntryCache(); auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", this.HandlerName, "OnResourceResponse", this.HandlerName, "Entrance")); }
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated) { if (auditEntryCache == null) auditEntryCache = new AuditEntryCache(); auditEntryCache.LogAuditEntry(new DAuditEntry("Insight", "-", this.HandlerName, "OnResourceResponse", this.HandlerName, String.Format(
                    "Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}",
                    /* 0: */ "OnResourceResponse",
                    /* 1: */ "bool OnResourceResponse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response)",
                    /* 2: */ "BrowserWindow-CustomResourceRequestHandler-OnResourceResponse",
                    /* 3: */ "Called on the CEF IO thread when a resource response is received.",
                    /* 4: */ "To allow the resource load to proceed without modification return false. To redirect or retry the resource load optionally modify <paramref name='request'/> and return true. Modification of the request URL will be treated as a redirect. Requests handled using the default network loader cannot be redirected in this callback.",
                    /* 5: */ "To allow the resource load to proceed without modification return false. To redirect or retry the resource load optionally modify 'request' and return true. Modification of the request URL will be treated as a redirect. Requests handled using the default network loader cannot be redirected in this callback."))); }
                this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomResourceRequestHandler-OnResourceResponse", "SleepAtEntrance");
                this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceRequestHandler-OnResourceResponse", "ThrowExceptionAtEntrance");

                int logDirection = 0;
                String logStringDirection = "Resource Response {0}.";
                String logItemDetails = null;

                // Initialize each item in the BrowseRestrictionEngine with the specific source information and Audit Entry Cache
                BrowseRestrictionEngine browseRestrictionEngine = new BrowseRestrictionEngine(this.HandlerName, "OnResourceResponse", "BrowserWindow-CustomResourceRequestHandler-OnResourceResponse", "Response", "Resource", ref auditEntryCache, chromiumWebBrowser, browser, browser.FocusedFrame, frame, request, response, new Dictionary<String, Object>(), null);
                // The engine for this callback was built with 'Response' and the actual response
                // object, so the response is available to its rules.
                try
                {
                    this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceRequestHandler-OnResourceResponse", "ThrowExceptionInExecution");

                    if (CustomResourceRequestHandler.Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null))
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null))
                        {
                            parameterInfo.Add("chromiumWebBrowser", new Tuple<String, Type, Object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            parameterInfo.Add("browser", new Tuple<String, Type, Object>(null, typeof(IBrowser), browser));
                            parameterInfo.Add("request", new Tuple<String, Type, Object>(null, typeof(IRequest), request));
                            parameterInfo.Add("response", new Tuple<String, Type, Object>(null, typeof(IResponse), response));
                        }
                    }

                    try
                    {
                        foreach (String key in parameterInfo.Keys)
                        {
                            if (parameterInfo[key] != null && parameterInfo[key].Item2 != null && ((Object)parameterInfo[key].Item2) != null)
                            {
                                detailLogInfo.Add(this.HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomResourceRequestHandler-OnResourceResponse", parameterInfo[key], null, true));
                            }
                        }
                        // Same detail hand-off to the engine as in the other callbacks that
                        // consult it.
                        browseRestrictionEngine.DetailLoggingText = String.Join("\n\n", detailLogInfo);
                    }
                    catch
                    {
                        // Don't do anything here
                    }


                    if (CustomResourceRequestHandler.Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (String line in detailLogInfo)
                        {
                            CustomResourceRequestHandler.Logger.Verbose(line);
                        }
                    }
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        foreach (String line in detailLogInfo)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "OnResourceResponse", this.HandlerName, line));
                        }
                    }


                    // Make sure that the browser's own actions are never blocked by custom content blocking
                    Boolean returnValue = false;
                    // Lower-casing makes the prefix test case-insensitive, so
                    // 'DATA:TEXT/HTML,<p>x</p>' matches. The check comes before both default and
                    // custom logic, so such responses are never given to the engine or the base.
                    if (request.Url.ToLower().StartsWith("data:text/html,"))
                    {
                        Logger.Debug("Request {0} contains data and will be allowed", request.Identifier);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", this.HandlerName, "OnResourceResponse", this.HandlerName, String.Format("Request contains data and will be allowed")));
                        }
                        // Returning from inside the try still runs the finally block, but
                        // logDirection is 0, so only Exit and the flush are recorded; the
                        // 'ReturnValue' debug lines further down are skipped.
                        return false;
                    }


                    // Beyond the data-URL check the usual default/custom switch applies.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomResourceRequestHandler-OnResourceResponse-UseDefaultImplementation") && Config.WindowsClientConfigOptions["BrowserWindow-CustomResourceRequestHandler-OnResourceResponse-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        String log7 = String.Format("Configured to use default implementation.");
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log7);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "OnResourceResponse", this.HandlerName, log7, String.Join("\n\n", detailLogInfo)));
                        }

                        try
                        {
                            // A true from the base is logged as a denial (2) and false as an
                            // allowance (1); a true result also triggers the URL rewrite further
                            // down.
                            returnValue = base.OnResourceResponse(chromiumWebBrowser, browser, frame, request, response);
                            if(returnValue)
                            {
                                logDirection = 2;
                            }
                            else
                            {
                                logDirection = 1;
                            }
                        }
                        catch (Exception ex)
                        {
                            String log8 = String.Format("An Exception ocurred while executing default implementation!", ex);
                            if (CustomResourceRequestHandler.Logger.IsWarnEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Warn(log8);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", this.HandlerName, "OnResourceResponse", this.HandlerName, log8, String.Join("\n\n", detailLogInfo)));
                            }
                            // A failing base call counts as a denial: true is returned and the URL
                            // rewrite below applies.
                            returnValue = true;
                            logDirection = 2;
                        }

                        String log9 = String.Format("Finished execution of default implementation. ReturnValue: {0}", returnValue);
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log9);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "OnResourceResponse", this.HandlerName, log9, String.Join("\n\n", detailLogInfo)));
                        }
                    }
                    else
                    {
                        String log11 = String.Format("Configured to use custom implementation.");
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log11);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "OnResourceResponse", this.HandlerName, log11, String.Join("\n\n", detailLogInfo)));
                        }

                        try
                        {
                            String log60 = "Calling the BrowseRestrictionEngine to determine if the request shall be allowed to continue...";
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log60);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", this.HandlerName, "OnResourceResponse", this.HandlerName, log60, String.Join("\n\n", detailLogInfo)));
                            }

                            // Figure out if the request should be allowed with the BrowseRestrictionEngine
                            Boolean doOperationAllowed = true;
                            int permissionDeniedReasonType = 0;
                            String permissionDeniedReasonText = null;
                            int permissionDeniedSeverity = 0;
                            String permissionDeniedMessage = null;

                            // The BrowseRestrictionEngine returned in a normal way, check the result to figure out what to do...
                            if (browseRestrictionEngine.Execute(out doOperationAllowed, out permissionDeniedReasonType, out permissionDeniedReasonText, out permissionDeniedSeverity, out permissionDeniedMessage))
                            {
                                // doOperationAllowed is read only after Execute reports a normal
                                // flow; a false return from Execute goes to the deny branch
                                // further down.
                                if (doOperationAllowed)
                                {
                                    String log61 = "The BrowseRestrictionEngine returned in a normal flow and the result was that the request shall be allowed.";
                                    if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                                    {
                                        CustomResourceRequestHandler.Logger.Info(log61);
                                    }
                                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                    {
                                        auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", this.HandlerName, "OnResourceResponse", this.HandlerName, log61, String.Join("\n\n", detailLogInfo)));
                                    }

                                    // Allowed: false lets the response proceed untouched.
                                    returnValue = false;
                                    logDirection = 1;
                                    if (permissionDeniedReasonType < 100 && !String.IsNullOrEmpty(permissionDeniedReasonText))
                                    {
                                        logItemDetails = permissionDeniedReasonText;
                                    }
                                    else if (permissionDeniedReasonType >= 100 && !String.IsNullOrEmpty(permissionDeniedReasonText))
                                    {
                                        logItemDetails = permissionDeniedReasonText;
                                    }
                                }
                                else
                                {
                                    String log61 = "The BrowseRestrictionEngine returned in a normal flow and the result was that the request shall be denied.";
                                    if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                                    {
                                        CustomResourceRequestHandler.Logger.Info(log61);
                                    }
                                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                    {
                                        auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", this.HandlerName, "OnResourceResponse", this.HandlerName, log61, String.Join("\n\n", detailLogInfo)));
                                    }

                                    // Denied: true leads to the URL rewrite after this branch,
                                    // with the reason text taken into logItemDetails.
                                    returnValue = true;
                                    logDirection = 2;
                                    if (permissionDeniedReasonType < 100 && !String.IsNullOrEmpty(permissionDeniedReasonText))
                                    {
                                        logItemDetails = permissionDeniedReasonText;
                                    }
                                    else if (permissionDeniedReasonType >= 100 && !String.IsNullOrEmpty(permissionDeniedReasonText))
                                    {
                                        logItemDetails = permissionDeniedReasonText;
                                    }
                                }
                            }
                            else
                            // The BrowseRestrictionEngine returned in an abnormal way, make sure to deny the request...
                            {
                                String log61 = "The BrowseRestrictionEngine returned in an abnormal flow and the result is therefore that the request shall be denied.";
                                if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                                {
                                    CustomResourceRequestHandler.Logger.Info(log61);
                                }
                                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                {
                                    auditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", this.HandlerName, "OnResourceResponse", this.HandlerName, log61, String.Join("\n\n", detailLogInfo)));
                                }

                                // An abnormal engine flow denies without reason text.
                                returnValue = true;
                                logDirection = 2;
                            }
                        }
                        catch (Exception ex)
                        {
                            String log13 = String.Format("An Exception ocurred while executing custom implementation!", ex);
                            if (CustomResourceRequestHandler.Logger.IsWarnEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Warn(log13);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", this.HandlerName, "OnResourceResponse", this.HandlerName, log13, String.Join("\n\n", detailLogInfo)));
                            }
                            // Any exception in the custom branch denies the response.
                            returnValue = true;
                            logDirection = 2;
                        }

                        String log14 = String.Format("Finished execution of custom implementation. ReturnValue: {0}", returnValue);
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug(log14);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "OnResourceResponse", this.HandlerName, log14, String.Join("\n\n", detailLogInfo)));
                        }
                    }


                    // true is the only outcome that changes the request; the direction logged in
                    // finally matches the value set above.
                    if (returnValue)
                    {
                        // Setting request.Url turns the true result into a redirect to this
                        // embedded empty-content address instead of the original resource.
                        request.Url = "EmbeddedContent://text/plain;Empty-Content";
                        response = null;
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug("ReturnValue: " + true.ToString());
                        }
                        return true;
                    }
                    else
                    {
                        if (CustomResourceRequestHandler.Logger.IsDebugEnabled)
                        {
                            CustomResourceRequestHandler.Logger.Debug("ReturnValue: " + returnValue.ToString());
                        }
                        return false;
                    }
                }
                catch (Exception ex1)
                {
                    String log99 = "An Exception occurred! Details: " + ex1.ToString();
                    if (CustomResourceRequestHandler.Logger.IsWarnEnabled)
                    {
                        CustomResourceRequestHandler.Logger.Warn("An Exception occurred!", ex1);
                    }
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        auditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", this.HandlerName, "OnResourceResponse", this.HandlerName, log99, String.Join("\n\n", detailLogInfo)));
                    }
                    // An exception that escapes the inner handlers, such as from the execution
                    // hook or the data-URL test, returns false, so the response proceeds
                    // unchanged.
                    return false;
                }
                finally
                {
                    // One Allow or Deny entry per decided response; the data-URL early return and
                    // failures before a decision leave logDirection at 0.
                    if (logDirection > 0)
                    {
                        String detailLogText = "";
                        try
                        {
                            foreach (String entryInfo in detailLogInfo)
                            {
                                detailLogText = detailLogText + "\n\n" + entryInfo;
                            }
                        }
                        catch
                        {
                            // Don't do anything here
                        }

                        if (logDirection == 1)
                        {
                            String log90 = String.Format(logStringDirection, "allowed.");
                            if (!String.IsNullOrEmpty(logItemDetails))
                            {
                                log90 = log90 + "\n\n" + logItemDetails;
                            }

                            if (!String.IsNullOrEmpty(detailLogText))
                            {
                                log90 = log90 + detailLogText;
                            }

                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log90);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", this.HandlerName, "OnResourceResponse", this.HandlerName, log90, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 2)
                        {
                            String log91 = String.Format(logStringDirection, "denied.");
                            if (!String.IsNullOrEmpty(logItemDetails))
                            {
                                log91 = log91 + "\n\n" + logItemDetails;
                            }
                            if (!String.IsNullOrEmpty(detailLogText))
                            {
                                log91 = log91 + detailLogText;
                            }
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log91);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                // Deny entry for responses answered with the URL rewrite.
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", this.HandlerName, "OnResourceResponse", this.HandlerName, log91, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 3)
                        {
                            String log92 = String.Format(logStringDirection, "denied, but experienced failure during execution of actions.") + detailLogText;
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log92);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", this.HandlerName, "OnResourceResponse", this.HandlerName, log92, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 4)
                        {
                            String log93 = String.Format(logStringDirection, "denied, but experienced failure during execution of actions.") + detailLogText;
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log93);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", this.HandlerName, "OnResourceResponse", this.HandlerName, log93, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                        else if (logDirection == 5)
                        {
                            String log94 = String.Format(logStringDirection, "breached. The identified sitituation should have been avoided by other protective blockings. ") + detailLogText;
                            if (CustomResourceRequestHandler.Logger.IsInfoEnabled)
                            {
                                CustomResourceRequestHandler.Logger.Info(log94);
                            }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", this.HandlerName, "OnResourceResponse", this.HandlerName, log94, String.Join("\n\n", detailLogInfo)));
                            }
                        }
                    }

                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null) { auditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", this.HandlerName, "OnResourceResponse", this.HandlerName, "Exit")); auditEntryCache.Flush(); }
                    this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceRequestHandler-OnResourceResponse", "ThrowExceptionAtExit");
                    // The exit delay runs last, after the cache has been flushed and the exception
                    // hook has passed.
                    this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomResourceRequestHandler-OnResourceResponse", "SleepAtExit");
                }
            }
        }
        /// <summary>
        /// Only forwards to the base Dispose; the event subscriptions on this instance are not
        /// removed here.
        /// </summary>
        protected override void Dispose()
        {
            base.Dispose();
        }
    }
}

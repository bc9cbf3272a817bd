/*
 * Decides whether a CefSharp navigation may proceed and reports the decision to the host window,
 * the logger and an audit cache. OnBeforeBrowse runs configured entry hooks and collects detail
 * text about the request. It then lets inline HTML data URLs through, defers to the base handler,
 * or asks a BrowseRestrictionEngine, and maps the result to CefSharp's convention where true
 * cancels. Every failure inside the main try becomes a denial. The event raisers at the top pack
 * their arguments into an object array, which subscribers unpack by position.
 */
using CefSharp;
using CefSharp.Handler;
using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.BrowserCommon.BrowseRestriction;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers
{
    internal partial class CustomRequestHandler : RequestHandler, IRequestHandler
    {
        #region Methods

        #region Event driven Methods
        /// <summary>
        /// Subscribers receive an object array whose single element is the title text, which may be
        /// null.
        /// </summary>
        public event EventHandler<object> SetTitleTextCallback;
        /// <summary>
        /// Does nothing when there is no subscriber; otherwise the sender is this handler and the
        /// payload is { text }.
        /// </summary>
        private void SetTitleText(string text = null)
        {
            if (SetTitleTextCallback != null)
            {
                object[] param = new object[] { text };
                SetTitleTextCallback(this, param);
            }
        }

        /// <summary>
        /// The payload is { text, timeToWait }; OnBeforeBrowse passes 3000 as the wait when it
        /// rejects a navigation, and the subscriber decides what that number means.
        /// </summary>
        public event EventHandler<object> SetStatusStripStatusTextCallback;
        private void SetStatusStripStatusText(string text = null, int timeToWait = 0)
        {
            if (SetStatusStripStatusTextCallback != null)
            {
                object[] param = new object[] { text, timeToWait };
                SetStatusStripStatusTextCallback(this, param);
            }
        }

        /// <summary>
        /// Both SetProgressBar overloads raise this event, so the single array element is either a
        /// bool or an int and a subscriber must check its type.
        /// </summary>
        public event EventHandler<object> SetProgressBarCallback;
        /// <summary>
        /// A call with no arguments binds to this overload rather than the int one, because only
        /// this one has a default; the payload is then { true }.
        /// </summary>
        private void SetProgressBar(bool progress = true)
        {
            if (SetProgressBarCallback != null)
            {
                object[] param = new object[] { progress };
                SetProgressBarCallback(this, param);
            }
        }
        /// <summary>
        /// Raises the same event as the bool overload, with an int as the array element instead.
        /// </summary>
        private void SetProgressBar(int progress)
        {
            if (SetProgressBarCallback != null)
            {
                object[] param = new object[] { progress };
                SetProgressBarCallback(this, param);
            }
        }

        /// <summary>
        /// The payload order is message, caption, buttons, icon; by default it asks for an OK
        /// button and a warning icon.
        /// </summary>
        public event EventHandler<object> DisplayMessageBoxCallback;
        private void DisplayMessageBox(string message, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Warning)
        {
            if (DisplayMessageBoxCallback != null)
            {
                // A message box is requested only when both message and caption are non-empty;
                // otherwise the call is silently dropped.
                if (!string.IsNullOrEmpty(message) && !string.IsNullOrEmpty(caption))
                {
                    object[] param = new object[] { message, caption, buttons, icon };
                    DisplayMessageBoxCallback(this, param);
                }
            }
        }

        /// <summary>
        /// The payload is a single DAuditEntry built from the arguments, with this handler's name
        /// as its origin.
        /// </summary>
        public event EventHandler<object> LogToAuditSystemCallback;
        private void LogToAuditSystem(string level, string status, string subSource, string module, string text)
        {
            // Any exception, including one thrown by a subscriber, is swallowed so audit logging
            // cannot break the caller.
            try
            {
                // All three gates must hold: a subscriber exists and both audit flags in Config
                // are on, the same pair OnBeforeBrowse checks before it creates its cache.
                if (LogToAuditSystemCallback != null && Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated)
                {
                    // Entries without a level or text are dropped; status, subSource and module
                    // may be null.
                    if (!string.IsNullOrEmpty(level) && !string.IsNullOrEmpty(text))
                    {
                        // subSource becomes the entry's method name and module its type, so
                        // callers must pass them in that order.
                        DAuditEntry entry = new DAuditEntry(level, status: status, originType: this.HandlerName, methodName: subSource, type: module, text: text);
                        object[] param = new object[] { entry };
                        LogToAuditSystemCallback(this, param);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// The payload is an empty array, so subscribers get no data beyond the sender.
        /// </summary>
        public event EventHandler<object> CloseBrowserCallback;
        private void CloseBrowser()
        {
            if (CloseBrowserCallback != null)
            {
                object[] param = new object[] { };
                CloseBrowserCallback(this, param);
            }
        }

        #endregion

        /// <summary>
        /// Returns true to cancel the navigation and false to let it continue, following CefSharp's
        /// OnBeforeBrowse contract. FinalResult records the outcome for the summary written in
        /// finally.
        /// </summary>
        protected override bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect)
        {
            // The tracer is disposed when the method leaves, after the finally block below has
            // run.
            using (var tracer = Tracer.GetTracer(Logger))
            {
                // Keyed by argument name; each tuple holds an optional label, the declared type
                // used for rendering, and the value itself.
                var debugTextList = new Dictionary<string, Tuple<string, Type, object>>();
                // Holds the rendered detail strings, which go to the engine, to verbose logging,
                // to every audit entry below and to the final summary.
                var detailLoggingList = new List<string>();

                #region AuditSystem Logging
                // Stays null when audit logging is off, and every later audit write checks for
                // null, so with audit off no entries are built.
                AuditEntryCache AuditEntryCache = null;
                if (Config.LogToAuditSystemEnabled && (Config.LogToAuditSystemActivated))
                {
                    AuditEntryCache = new AuditEntryCache();
                    // The Exit entry written in finally closes this one, provided the method gets
                    // past the entrance hooks and engine creation and the cache is still set.
                    AuditEntryCache.LogAuditEntry(new DAuditEntry("Flow", status: "-", originType: this.HandlerName, methodName: "OnBeforeBrowse", type: this.HandlerName, text: "Entrance"));
                    // Records, once per call at the Insight level, a fixed text that describes
                    // this method and its return convention.
                    AuditEntryCache.LogAuditEntry(new DAuditEntry("Insight", status: "-", originType: this.HandlerName, methodName: "OnBeforeBrowse", type: this.HandlerName, text: $@"Code Insight" +
                    $"\n" +
                    $"\n" +
                    $"Method Name:" +
                    $"\n" +
                    $"OnBeforeBrowse" +
                    $"\n" +
                    $"\n" +
                    $"Method Signature:" +
                    $"\n" +
                    $"bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect)" +
                    $"\n" +
                    $"\n" +
                    $"Method Identifier:" +
                    $"\n" +
                    $"BrowserWindow-CustomRequestHandler-OnBeforeBrowse" +
                    $"\n" +
                    $"\n" +
                    $"Method information:" +
                    $"\n" +
                    $"Called before browser navigation." +
                    $"\n" +
                    $"\n" +
                    $"If the navigation is allowed<see cref='IChromiumWebBrowserBase.FrameLoadStart'/> and <see cref='IChromiumWebBrowserBase.FrameLoadEnd'/> will be called." +
                    $"\n" +
                    $"\n" +
                    $"If the navigation is canceled <see cref='IChromiumWebBrowserBase.LoadError'/> will be called with an ErrorCode value of <see cref='CefErrorCode.Aborted'/>." +
                    $"\n" +
                    $"\n" +
                    $"Return Value:" +
                    $"\n" +
                    $"Return true to cancel the navigation or false to allow the navigation to proceed."));
                }
                #endregion

                #region SleepAtEntrance
                // Runs before the try block, so this delay holds up navigation, and like the throw
                // hook below it sits outside both the catch and the finally.
                this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomRequestHandler-OnBeforeBrowse", "SleepAtEntrance");
                #endregion 

                #region ThrowExceptionAtEntrance
                // An exception thrown here propagates to CefSharp: no denial is recorded, no Exit
                // entry is written and the cache is not flushed.
                this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRequestHandler-OnBeforeBrowse", "ThrowExceptionAtEntrance");
                #endregion

                // In finally, 0 writes no summary, 1 is logged as Allow, 2 as Deny, 3 and 4 as
                // Uncertain and 5 as Breach.
                int FinalResult = 0;
                // Composite format string; the finally block fills {0} with the outcome wording.
                string FinalText = "Browsing action {0}.";
                // Set only from the engine's StatusText, and appended to the summary only for
                // outcomes 1 and 2.
                string FinalDetailText = null;

                // Built before the try, so exceptions from its constructor or from reading
                // browser.FocusedFrame leave the method. It gets both the focused and the
                // navigating frame, plus userGesture and isRedirect as raw bools. The audit cache
                // is passed by ref, so the engine may replace the local that the null checks below
                // read.
                var BrowseRestrictionEngine = new BrowseRestrictionEngine(this.HandlerName, "OnBeforeBrowse", "BrowserWindow-CustomRequestHandler-OnBeforeBrowse", "Request", "Navigate", ref AuditEntryCache, chromiumWebBrowser, browser, browser.FocusedFrame, frame, request, null, new Dictionary<string, object>() { { "userGesture", userGesture }, { "isRedirect", isRedirect } }, null);

                try
                {
                    #region ThrowExceptionInExecution
                    // Unlike the entrance hook, an exception from this hook lands in the outer
                    // catch and becomes a denial.
                    this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRequestHandler-OnBeforeBrowse", "ThrowExceptionInExecution");
                    #endregion

                    #region ConfigCheck
                    // If this assertion throws, the outer catch denies the navigation.
                    DalneNorAssertException.Assert(Config.WindowsClientConfig != null, "Windows Client configuration is not available!");
                    #endregion

                    #region Logging
                    // Details are collected only when something can use them: verbose logging is
                    // on, or an audit cache exists.
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && (Config.LogToAuditSystemActivated) && AuditEntryCache != null))
                    {
                        // Within that, the DetailLogging option must read "True" in any letter
                        // case, unless audit is active, which forces collection. Example: verbose
                        // on, option "TRUE", audit off collects; verbose on, option "false", audit
                        // off collects nothing.
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            || (Config.LogToAuditSystemEnabled && (Config.LogToAuditSystemActivated) && AuditEntryCache != null))
                        {
                            // The first four entries have no label and are rendered by their
                            // CefSharp interface type.
                            debugTextList.Add("chromiumWebBrowser", new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            debugTextList.Add("browser", new Tuple<string, Type, object>(null, typeof(IBrowser), browser));
                            debugTextList.Add("frame", new Tuple<string, Type, object>(null, typeof(IFrame), frame));
                            debugTextList.Add("request", new Tuple<string, Type, object>(null, typeof(IRequest), request));
                            // UserGesture and IsRedirect are stored as the strings "True" or
                            // "False" under the label Parameters, paired with an empty second
                            // dictionary.
                            debugTextList.Add("parameters", new Tuple<string, Type, object>("Parameters", typeof(Tuple<Dictionary<string, object>, Dictionary<string, object>>), new Tuple<Dictionary<string, object>, Dictionary<string, object>>(new Dictionary<string, object>() { { "UserGesture", userGesture.ToString() }, { "IsRedirect", isRedirect.ToString() } }, new Dictionary<string, object>())));
                        }
                    }
                    // Rendering failures are swallowed; a failure midway keeps the strings
                    // rendered so far but leaves the engine's DetailLoggingText unset.
                    try
                    {
                        foreach (var key in debugTextList.Keys)
                        {
                            // Entries with a null tuple or a null type are skipped.
                            if (debugTextList[key] != null && debugTextList[key].Item2 != null)
                            {
                                detailLoggingList.Add(this.HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomRequestHandler-OnBeforeBrowse", debugTextList[key], null, true));
                            }
                        }
                        // Items are joined with a blank line between them, so two items A and B
                        // give "A\n\nB".
                        BrowseRestrictionEngine.DetailLoggingText = string.Join("\n\n", detailLoggingList);
                    }
                    catch { }
                    // Verbose output needs both the verbose level and the DetailLogging option;
                    // being on the audit path alone is not enough here.
                    if (Logger.IsVerboseEnabled && (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)))
                    {
                        foreach (var item in detailLoggingList)
                        {
                            Logger.Verbose(item);
                        }
                    }
                    // Each detail string becomes its own Debug audit entry, whatever the verbose
                    // setting.
                    if (Config.LogToAuditSystemEnabled && (Config.LogToAuditSystemActivated) && AuditEntryCache != null)
                    {
                        foreach (var item in detailLoggingList)
                        {
                            AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", status: "-", originType: this.HandlerName, methodName: "OnBeforeBrowse", type: this.HandlerName, text: item));
                        }
                    }
                        #endregion


                        // true means cancel; each branch below sets it before the final decision
                        // reads it.
                        bool result = true;

                    // Inline HTML data URLs are matched without regard to case and let through
                    // before the engine or the base handler is consulted. FinalResult stays 0, so
                    // no permission summary is logged and the progress bar is not set, but finally
                    // still writes Exit and flushes. A null Url throws into the outer catch and is
                    // denied.
                    if (request.Url.ToLower().StartsWith("data:text/html,"))
                    {
                        #region logging
                        if (Logger.IsDebugEnabled)
                        {
                            // This debug line identifies the request by request.Identifier, not by
                            // its URL.
                            Logger.Debug("Request {0} contains data and will be allowed", request.Identifier);
                        }
                        #endregion
                        #region Audit System Logging
                        if (Config.LogToAuditSystemEnabled && (Config.LogToAuditSystemActivated) && AuditEntryCache != null)
                        {
                            AuditEntryCache.LogAuditEntry(new DAuditEntry("Info", status: "-", originType: this.HandlerName, methodName: "OnBeforeBrowse", type: this.HandlerName, text: $"Request contains data and will be allowed"));
                        }
                        #endregion
                        return false;
                    }

                    #region UseExistingImplementation
                    // When the option reads "True" in any case, the base CefSharp handler decides
                    // instead of the restriction engine; any other value, or no option, selects
                    // the custom path.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomRequestHandler-OnBeforeBrowse-UseDefaultImplementation") && Config.WindowsClientConfigOptions["BrowserWindow-CustomRequestHandler-OnBeforeBrowse-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        #region begin logging
                        {
                            string logtext = $"Configured to use default implementation.";
                            if (Logger.IsDebugEnabled)
                            {
                                Logger.Debug(logtext);
                            }
                            #region Audit System Logging
                            if (Config.LogToAuditSystemEnabled && (Config.LogToAuditSystemActivated) && AuditEntryCache != null)
                            {
                                // The detail strings are attached to each audit entry as an extra
                                // joined text argument.
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", status: "-", originType: this.HandlerName, methodName: "OnBeforeBrowse", type: this.HandlerName, text: logtext, string.Join("\n\n", detailLoggingList)));
                            }
                            #endregion
                        }
                        #endregion
                        #region execution
                        try
                        {
                            // The base result is used as is: true maps to outcome 2 (denied) and
                            // false to outcome 1 (allowed).
                            result = base.OnBeforeBrowse(chromiumWebBrowser, browser, frame, request, userGesture, isRedirect);
                            if (result == true)
                            {
                                FinalResult = 2;
                            }
                            else
                            {
                                FinalResult = 1;
                            }
                        }
                        catch (Exception ex)
                        {
                            #region logging
                            // The exception's ToString output, with its stack trace, is embedded
                            // in the message.
                            string logtext = $"An Exception ocurred while executing default implementation!\nDetails:{ex}";
                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(logtext);
                            }
                            #region Audit System Logging
                            if (Config.LogToAuditSystemEnabled && (Config.LogToAuditSystemActivated) && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Warn", status: "-", originType: this.HandlerName, methodName: "OnBeforeBrowse", type: this.HandlerName, text: logtext, string.Join("\n\n", detailLoggingList)));
                            }
                            #endregion
                            #endregion
                            // A failing base handler counts as a denial.
                            result = true;
                            FinalResult = 2;
                        }
                        #endregion
                        #region end logging
                        {
                            // Written whether the base call succeeded or threw, since the catch
                            // above does not return.
                            string logtext = $@"Finished execution of default implementation.";
                            if (Logger.IsDebugEnabled)
                            {
                                Logger.Debug(logtext);
                            }
                            #region Audit System Logging
                            if (Config.LogToAuditSystemEnabled && (Config.LogToAuditSystemActivated) && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", status: "-", originType: this.HandlerName, methodName: "OnBeforeBrowse", type: this.HandlerName, text: logtext, string.Join("\n\n", detailLoggingList)));
                            }
                            #endregion
                        }
                        #endregion
                    }
                    #endregion
                    #region UseCustomizedImplementation
                    else
                    {
                        #region begin logging
                        {
                            string logtext = $"Configured to use custom implementation.";
                            if (Logger.IsDebugEnabled)
                            {
                                Logger.Debug(logtext);
                            }
                            #region Audit System Logging
                            if (Config.LogToAuditSystemEnabled && (Config.LogToAuditSystemActivated) && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", status: "-", originType: this.HandlerName, methodName: "OnBeforeBrowse", type: this.HandlerName, text: logtext, string.Join("\n\n", detailLoggingList)));
                            }
                            #endregion
                        }
                        #endregion
                        #region execution
                        // Any exception from the engine, including from Execute, is logged and
                        // treated as a denial.
                        try
                        {
                            #region call BrowseRestrictionEngine
                            {
                                string logtext = $"Calling the BrowseRestrictionEngine to determine if the request shall be allowed to continue...";
                                if (Logger.IsInfoEnabled)
                                {
                                    Logger.Info(logtext);
                                }
                                #region Audit System Logging
                                if (Config.LogToAuditSystemEnabled && (Config.LogToAuditSystemActivated) && AuditEntryCache != null)
                                {
                                    AuditEntryCache.LogAuditEntry(new DAuditEntry("Info", status: "-", originType: this.HandlerName, methodName: "OnBeforeBrowse", type: this.HandlerName, text: logtext, string.Join("\n\n", detailLoggingList)));
                                }
                                #endregion
                                // Execute overwrites these starting values through its out
                                // parameters.
                                bool AllowBrowsingAction = true;
                                int Status= 0;
                                string StatusText = null;
                                int ReportingType = 0;
                                string ReportingText = null;
                                // A true return means the engine finished normally and
                                // AllowBrowsingAction holds its verdict; false means it did not,
                                // and the request is denied whatever the out values hold.
                                if (BrowseRestrictionEngine.Execute(out AllowBrowsingAction, out Status, out StatusText, out ReportingType, out ReportingText) == true)
                                {
                                    if (AllowBrowsingAction == true)
                                    {
                                        #region logging
                                        {
                                            string logtext2 = "The BrowseRestrictionEngine returned in a normal flow and the result was that the request shall be allowed.";
                                            if (Logger.IsInfoEnabled)
                                            {
                                                Logger.Info(logtext2);
                                            }
                                            #region Audit System Logging
                                            if (Config.LogToAuditSystemEnabled && (Config.LogToAuditSystemActivated) && AuditEntryCache != null)
                                            {
                                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Info", status: "-", originType: this.HandlerName, methodName: "OnBeforeBrowse", type: this.HandlerName, text: logtext2, string.Join("\n\n", detailLoggingList)));
                                            }
                                            #endregion
                                        }
                                        #endregion
                                        // false tells CefSharp to continue the navigation.
                                        result = false;
                                        FinalResult = 1;
                                        #region consolidate logging
                                        // Both Status ranges copy StatusText, so any non-empty
                                        // StatusText becomes the detail text whatever the Status;
                                        // an empty one leaves the detail null.
                                        if (Status < 100 && !string.IsNullOrEmpty(StatusText))
                                        {
                                            FinalDetailText = StatusText;
                                        }
                                        else if (Status >= 100 && !string.IsNullOrEmpty(StatusText))
                                        {
                                            FinalDetailText = StatusText;
                                        }
                                        #endregion
                                    }
                                    else
                                    {
                                        #region logging
                                        {
                                            string logtext2 = "The BrowseRestrictionEngine returned in a normal flow and the result was that the request shall be denied.";
                                            if (Logger.IsInfoEnabled)
                                            {
                                                Logger.Info(logtext2);
                                            }
                                            #region Audit System Logging
                                            if (Config.LogToAuditSystemEnabled && (Config.LogToAuditSystemActivated) && AuditEntryCache != null)
                                            {
                                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Info", status: "-", originType: this.HandlerName, methodName: "OnBeforeBrowse", type: this.HandlerName, text: logtext2, string.Join("\n\n", detailLoggingList)));
                                            }
                                            #endregion
                                        }
                                        #endregion
                                        // true tells CefSharp to cancel the navigation.
                                        result = true;
                                        FinalResult = 2;
                                        #region consolidate logging
                                        if (Status < 100 && !string.IsNullOrEmpty(StatusText))
                                        {
                                            FinalDetailText = StatusText;
                                        }
                                        else if (Status >= 100 && !string.IsNullOrEmpty(StatusText))
                                        {
                                            FinalDetailText = StatusText;
                                        }
                                        #endregion
                                    }
                                }
                                else
                                {
                                    #region logging
                                    {
                                        string logtext2 = "The BrowseRestrictionEngine returned in an abnormal flow and the result is therefore that the request shall be denied.";
                                        if (Logger.IsInfoEnabled)
                                        {
                                            Logger.Info(logtext2);
                                        }
                                        #region Audit System Logging
                                        if (Config.LogToAuditSystemEnabled && (Config.LogToAuditSystemActivated) && AuditEntryCache != null)
                                        {
                                            AuditEntryCache.LogAuditEntry(new DAuditEntry("Info", status: "-", originType: this.HandlerName, methodName: "OnBeforeBrowse", type: this.HandlerName, text: logtext2, string.Join("\n\n", detailLoggingList)));
                                        }
                                        #endregion
                                    }
                                    #endregion
                                    // An abnormal engine return denies without detail text, since
                                    // StatusText is not read on this path.
                                    result = true;
                                    FinalResult = 2;
                                }
                            }
                            #endregion
                        }
                        catch (Exception ex)
                        {
                            #region logging
                            string logtext = $"An Exception ocurred while executing custom implementation!\nDetails:{ex}";
                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(logtext);
                            }
                            #region Audit System Logging
                            if (Config.LogToAuditSystemEnabled && (Config.LogToAuditSystemActivated) && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Warn", status: "-", originType: this.HandlerName, methodName: "OnBeforeBrowse", type: this.HandlerName, text: logtext, string.Join("\n\n", detailLoggingList)));
                            }
                            #endregion
                            #endregion
                            // As on the default path, an exception while deciding results in
                            // denial.
                            result = true;
                            FinalResult = 2;
                        }
                        #endregion
                        #region end logging
                        {
                            // Written after both normal and exceptional engine outcomes, because
                            // the catch above does not return.
                            string logtext = $@"Finished execution of custom implementation.";
                            if (Logger.IsDebugEnabled)
                            {
                                Logger.Debug(logtext);
                            }
                            #region Audit System Logging
                            if (Config.LogToAuditSystemEnabled && (Config.LogToAuditSystemActivated) && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", status: "-", originType: this.HandlerName, methodName: "OnBeforeBrowse", type: this.HandlerName, text: logtext, string.Join("\n\n", detailLoggingList)));
                            }
                            #endregion
                        }
                        #endregion
                    }
                    #endregion

                    // result is the single decision point; by now one of the two paths above has
                    // set it.
                    if (result == false)
                    {
                        #region logging
                        Logger.InfoFormat("Navigation to url '{0}' approved by BrowseRestriction configuration!", request.Url);
                        #endregion
                        // Binds to the bool overload and sends { true } to progress subscribers.
                        this.SetProgressBar();
                        return false;
                    }
                    else
                    {
                        #region logging
                        Logger.InfoFormat("Navigation to url '{0}' rejected by BrowseRestriction configuration!", request.Url);
                        // The rejection, with the URL in its text, is shown in the status strip
                        // with 3000 as the wait argument.
                        this.SetStatusStripStatusText(string.Format("Navigation to url '{0}' rejected by BrowseRestriction configuration!", request.Url), 3000);
                        #endregion
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    #region logging
                    // The audit entry gets the full exception text, while the logger gets the
                    // message and the exception object separately.
                    string logtext = "An Exception occurred! Details: " + ex.ToString();
                    if (Logger.IsWarnEnabled)
                    {
                        Logger.Warn("An Exception occurred!", ex);
                    }
                    #region Audit System Logging
                    if (Config.LogToAuditSystemEnabled && (Config.LogToAuditSystemActivated) && AuditEntryCache != null)
                    {
                        AuditEntryCache.LogAuditEntry(new DAuditEntry("Warn", status: "-", originType: this.HandlerName, methodName: "OnBeforeBrowse", type: this.HandlerName, text: logtext, string.Join("\n\n", detailLoggingList)));
                    }
                    #endregion
                    #endregion

                    // Any exception that reaches here, including one from the progress or status
                    // events above, ends as a denial.
                    FinalResult = 2;
                    return true;
                }
                finally
                {
                    // Runs on every exit from the try; on the early return for data URLs
                    // FinalResult is 0, so this block is skipped.
                    if (FinalResult > 0)
                    {
                        // Each detail string is prefixed with a blank line, so items A and B give
                        // "\n\nA\n\nB", ready to append after the summary line.
                        string logAppend = "";
                        try
                        {
                            foreach (var item in detailLoggingList)
                            {
                                logAppend = logAppend + "\n\n" + item;
                            }
                        }
                        catch { }
                        // For outcome 1 with detail text X and items A and B, the summary is the
                        // formatted line followed by "\n\nX\n\nA\n\nB".
                        if (FinalResult == 1)
                        {
                            string FinalTextLocal = string.Format(FinalText, "allowed.");
                            if (!string.IsNullOrEmpty(FinalDetailText))
                            {
                                FinalTextLocal = FinalTextLocal + "\n\n" + FinalDetailText;
                            }
                            if (!string.IsNullOrEmpty(logAppend))
                            {
                                FinalTextLocal += logAppend;
                            }
                            #region logging
                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(FinalTextLocal);
                            }
                            #endregion
                            #region Audit System Logging
                            if (Config.LogToAuditSystemEnabled && (Config.LogToAuditSystemActivated) && AuditEntryCache != null)
                            {
                                // Permission entries carry Allow or Deny as their status, which
                                // sets them apart from the Flow, Info and Debug entries above.
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", status: "Allow", originType: this.HandlerName, methodName: "OnBeforeBrowse", type: this.HandlerName, text: FinalTextLocal, string.Join("\n\n", detailLoggingList)));
                            }
                            #endregion
                        }
                        else if (FinalResult == 2)
                        {
                            // Built like outcome 1, with the denied wording and status Deny.
                            string FinalTextLocal = string.Format(FinalText, "denied.");
                            if (!string.IsNullOrEmpty(FinalDetailText))
                            {
                                FinalTextLocal = FinalTextLocal + "\n\n" + FinalDetailText;
                            }
                            if (!string.IsNullOrEmpty(logAppend))
                            {
                                FinalTextLocal += logAppend;
                            }
                            #region logging
                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(FinalTextLocal);
                            }
                            #endregion
                            #region Audit System Logging
                            if (Config.LogToAuditSystemEnabled && (Config.LogToAuditSystemActivated) && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", status: "Deny", originType: this.HandlerName, methodName: "OnBeforeBrowse", type: this.HandlerName, text: FinalTextLocal, string.Join("\n\n", detailLoggingList)));
                            }
                            #endregion
                        }
                        else if (FinalResult == 3)
                        {
                            // Outcomes 3 and 4 share the same wording and Uncertain status, and
                            // leave out FinalDetailText.
                            string FinalTextLocal = string.Format(FinalText, "denied, but experienced failure during execution of actions.") + logAppend;
                            #region logging
                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(FinalTextLocal);
                            }
                            #endregion
                            #region Audit System Logging
                            if (Config.LogToAuditSystemEnabled && (Config.LogToAuditSystemActivated) && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", status: "Uncertain", originType: this.HandlerName, methodName: "OnBeforeBrowse", type: this.HandlerName, text: FinalTextLocal, string.Join("\n\n", detailLoggingList)));
                            }
                            #endregion
                        }
                        else if (FinalResult == 4)
                        {
                            string FinalTextLocal = string.Format(FinalText, "denied, but experienced failure during execution of actions.") + logAppend;
                            #region logging
                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(FinalTextLocal);
                            }
                            #endregion
                            #region Audit System Logging
                            if (Config.LogToAuditSystemEnabled && (Config.LogToAuditSystemActivated) && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", status: "Uncertain", originType: this.HandlerName, methodName: "OnBeforeBrowse", type: this.HandlerName, text: FinalTextLocal, string.Join("\n\n", detailLoggingList)));
                            }
                            #endregion
                        }
                        else if (FinalResult == 5)
                        {
                            // Logged with the Breach status; as for 3 and 4, the detail text is
                            // left out.
                            string FinalTextLocal = string.Format(FinalText, "breached. The identified sitituation should have been avoided by other protective blockings. ") + logAppend;
                            #region logging
                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(FinalTextLocal);
                            }
                            #endregion
                            #region Audit System Logging
                            if (Config.LogToAuditSystemEnabled && (Config.LogToAuditSystemActivated) && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", status: "Breach", originType: this.HandlerName, methodName: "OnBeforeBrowse", type: this.HandlerName, text: FinalTextLocal, string.Join("\n\n", detailLoggingList)));
                            }
                            #endregion
                        }
                    }
                    #region Audit System Logging
                    // Exit closes the Entrance entry, and the flush comes last so it includes the
                    // permission summary written just above.
                    if (Config.LogToAuditSystemEnabled && (Config.LogToAuditSystemActivated) && AuditEntryCache != null)
                    {
                        AuditEntryCache.LogAuditEntry(new DAuditEntry("Flow", status: "-", originType: this.HandlerName, methodName: "OnBeforeBrowse", type: this.HandlerName, text: "Exit"));

                        AuditEntryCache.Flush();
                    }
                    #endregion

                    #region AbortAfterExecution
                    // An exception thrown in finally replaces the pending return value, and the
                    // exit delay below is then skipped.
                    this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRequestHandler-OnBeforeBrowse", "ThrowExceptionAtExit");
                    #endregion

                    #region SleepAfterExecution
                    // Delays the return to CefSharp after the decision has already been made and
                    // logged.
                    this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomRequestHandler-OnBeforeBrowse", "SleepAtExit");
                    #endregion
                }
            }
        }
        #endregion
    }
}

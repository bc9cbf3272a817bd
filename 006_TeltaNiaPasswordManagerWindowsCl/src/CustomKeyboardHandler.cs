/*
 * Intercepts CefSharp keyboard callbacks for a browser window, logs each key event and decides
 * whether it counts as handled. OnPreKeyEvent and OnKeyEvent follow the same pattern. When both
 * audit flags are on, each call builds its own AuditEntryCache, writes entrance and descriptive
 * entries, then turns the key arguments into log strings through HelperMethods for the verbose log
 * and the cache. A per-method configuration option then chooses between the base KeyboardHandler
 * result and a custom path that returns false. Configured delay and exception hooks run at
 * entrance, inside execution and at exit, and the finally block writes an exit entry and flushes
 * the cache before the exit hooks run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using CefSharp;
using CefSharp.Handler;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers {
    /// <summary>
    /// Both overrides keep all per-event data in locals, so the only instance state they share is
    /// HandlerName and the HelperMethods instance.
    /// </summary>
    internal class CustomKeyboardHandler : KeyboardHandler, IKeyboardHandler {
        /// <summary>
        /// A static logger shared by all instances. Its IsVerboseEnabled, IsDebugEnabled,
        /// IsInfoEnabled and IsWarnEnabled checks gate each write below, so nothing is written at a
        /// level that is switched off.
        /// </summary>
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(CustomKeyboardHandler));

        /// <summary>
        /// Passed as both the source and the module of every DAuditEntry the overrides create, so
        /// changing it changes those two fields on each audit entry from this handler.
        /// </summary>
        private string HandlerName = "CustomKeyboardHandler";

        public event EventHandler<object> SetTitleTextCallback;
        public event EventHandler<object> SetStatusStripStatusTextCallback;
        public event EventHandler<object> SetProgressBarCallback;
        public event EventHandler<object> DisplayMessageBoxCallback;
        public event EventHandler<object> LogToAuditSystemCallback;
        public event EventHandler<object> CloseBrowserCallback;

        private void SetTitleText(string text = null) {
            if (SetTitleTextCallback != null) {
                object[] parameters = new object[1] { text };
                SetTitleTextCallback(this, parameters);
            }
        }

        private void SetStatusStripStatusText(string text = null, int timeToWait = 0) {
            if (SetStatusStripStatusTextCallback != null) {
                object[] parameters = new object[2] { text, timeToWait };
                SetStatusStripStatusTextCallback(this, parameters);
            }
        }

        private void SetProgressBar(bool progress = true) {
            if (SetProgressBarCallback != null) {
                object[] parameters = new object[1] { progress };
                SetProgressBarCallback(this, parameters);
            }
        }

        private void SetProgressBar(int progress) {
            if (SetProgressBarCallback != null) {
                object[] parameters = new object[1] { progress };
                SetProgressBarCallback(this, parameters);
            }
        }

        private void DisplayMessageBox(string message, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Exclamation) {
            if (DisplayMessageBoxCallback != null && !string.IsNullOrEmpty(message) && !string.IsNullOrEmpty(caption)) {
                object[] parameters = new object[4] { message, caption, buttons, icon };
                DisplayMessageBoxCallback(this, parameters);
            }
        }

        private void LogToAuditSystem(string level, string status, string subSource, string module, string text) {
            try {
                if (LogToAuditSystemCallback != null && Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated) {
                    if (!string.IsNullOrEmpty(level) && !string.IsNullOrEmpty(text)) {
                        object[] parameters = new object[1] { new DAuditEntry(level, status, HandlerName, subSource, module, text, null) };
                        LogToAuditSystemCallback(this, parameters);
                    }
                }
            } catch { }
        }

        private void CloseBrowser() {
            if (CloseBrowserCallback != null) {
                object[] parameters = new object[0] { };
                CloseBrowserCallback(this, parameters);
            }
        }

        /// <summary>
        /// Supplies the configurable delay and exception hooks and the generic log-string
        /// formatter. Each override keys these calls by the identifier of its own method, for
        /// example "BrowserWindow-CustomKeyboardHandler-OnPreKeyEvent" together with
        /// "SleepAtEntrance".
        /// </summary>
        private HelperMethods HelperMethods = new HelperMethods();

        /// <summary>
        /// Empty constructor; all setup happens in the field initializers above.
        /// </summary>
        public CustomKeyboardHandler() {
        }

        /// <summary>
        /// Runs before the key reaches the renderer. It returns true only when the
        /// default-implementation option is "True" and the base handler reports the event as
        /// handled. Every other path, including caught exceptions, returns false, so CEF keeps
        /// processing the key. isKeyboardShortcut is passed by ref to the base on the default path
        /// and is otherwise left as received.
        /// </summary>
        protected override bool OnPreKeyEvent(IWebBrowser chromiumWebBrowser, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey, ref bool isKeyboardShortcut) {
            using (Tracer.GetTracer(Logger)) {
                // parameters maps a name to a (label, declared type, value) tuple that
                // GenerateLogStringGeneric consumes. logStatements collects the resulting strings,
                // which are reused as details on later audit entries.
                Dictionary<string, Tuple<string, Type, object>> parameters = new Dictionary<string, Tuple<string, Type, object>>();
                List<string> logStatements = new List<string>();
                AuditEntryCache cache = null;
                // The cache exists only when both audit flags are on. Every later audit write also
                // checks cache != null, so with auditing off this call writes no audit entries at
                // all.
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated) {
                    if (cache == null) {
                        cache = new AuditEntryCache();
                        cache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnPreKeyEvent", HandlerName, "Entrance", null));
                        // Records the method's name, signature, identifier and a description of
                        // its contract as one formatted text block, once for every pre-key event
                        // while auditing is on.
                        cache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, "OnPreKeyEvent", HandlerName, string.Format("Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}", "OnPreKeyEvent", "bool OnPreKeyEvent(IWebBrowser chromiumWebBrowser, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey, ref bool isKeyboardShortcut)", "BrowserWindow-CustomKeyboardHandler-OnPreKeyEvent", "Called before a keyboard event is sent to the renderer.", "Return true if the event was handled or false otherwise. If the event will be handled in <see cref='OnKeyEvent'/> as a keyboard shortcut set isKeyboardShortcut to true and return false.", "Returns true if the event was handled or false otherwise."), null));
                    }
                }
                // These hooks run before the try. Anything they throw leaves the method without
                // reaching the catch or the finally, so this call gets no exit entry and no Flush.
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomKeyboardHandler-OnPreKeyEvent", "SleepAtEntrance");
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomKeyboardHandler-OnPreKeyEvent", "ThrowExceptionAtEntrance");
                int callStackLevel = 0;
                string logStatementPrefix = "Key Pre-Event {0}.";
                string additionalLogStatementText = null;
                // Left unassigned here. Every path inside the try sets it before returning, and
                // the catch assigns false.
                bool returnValue;
                try {
                    // Unlike the entrance hooks, an exception thrown here is caught by the outer
                    // catch. The call then returns false, and the finally still flushes the cache.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomKeyboardHandler-OnPreKeyEvent", "ThrowExceptionInExecution");
                    // Arguments are collected when verbose logging is on and the DetailLogging
                    // option equals "True" ignoring case, or whenever the audit cache exists.
                    // Example: verbose is on, DetailLogging is absent and auditing is off. The
                    // outer test passes but the inner one fails, so parameters stays empty and no
                    // statements are produced.
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null)) {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null)) {
                            parameters.Add("chromiumWebBrowser", new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            parameters.Add("browser", new Tuple<string, Type, object>(null, typeof(IBrowser), browser));
                            // The third entry, labelled "PreKeyEvent", carries two dictionaries.
                            // The first holds a KeyPress marker set to "True". The second holds
                            // each key argument as a string, including the incoming
                            // isKeyboardShortcut value.
                            parameters.Add("parameters", new Tuple<string, Type, object>("PreKeyEvent", typeof(Tuple<Dictionary<string, object>, Dictionary<string, object>>), new Tuple<Dictionary<string, object>, Dictionary<string, object>>(new Dictionary<string, object>() { { "KeyPress", true.ToString() } }, new Dictionary<string, object>() { { "KeyType", type.ToString() }, { "WindowsKeyCode", windowsKeyCode.ToString() }, { "NativeKeyCode", nativeKeyCode.ToString() }, { "Modifiers", modifiers.ToString() }, { "IsSystemKey", isSystemKey.ToString() }, { "IsKeyboardShortcut", isKeyboardShortcut.ToString() } })));
                        }
                    }
                    try {
                        // Produces one log string per collected parameter, in dictionary
                        // enumeration order. If the formatter throws, the loop ends, the strings
                        // already added are kept, and key handling is not affected.
                        foreach (string key in parameters.Keys) {
                            if (parameters[key] != null && parameters[key].Item2 != null && parameters[key].Item2 != null)
                                logStatements.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomKeyboardHandler-OnPreKeyEvent", parameters[key], null, true));
                        }
                    } catch { }
                    // Verbose output needs both the verbose level and DetailLogging. Statements
                    // collected only because auditing is on therefore never reach the log file.
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) {
                        foreach (string logStatement in logStatements) {
                            Logger.Verbose(logStatement);
                        }
                    }
                    // Each statement becomes its own Debug audit entry with no details. The same
                    // statements are joined with blank lines later and attached as details to
                    // every status entry.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null) {
                        foreach (string logStatement in logStatements) {
                            cache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnPreKeyEvent", HandlerName, logStatement, null));
                        }
                    }
                    // Assigned before branching, so both branches start from "not handled".
                    returnValue = false;
                    // A missing option, or any value other than "True" (ignoring case), selects
                    // the custom branch below.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomKeyboardHandler-OnPreKeyEventDefaultValue-UseDefaultImplementation") && Config.WindowsClientConfigOptions["BrowserWindow-CustomKeyboardHandler-OnPreKeyEventDefaultValue-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase)) {
                        {
                            string logStatement = string.Format("Configured to use default implementation.");
                            if (Logger.IsDebugEnabled)
                                Logger.Debug(logStatement);
                            // The last DAuditEntry argument carries the joined statements as
                            // details. For example, two statements A and B become "A\n\nB".
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null)
                                cache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnPreKeyEvent", HandlerName, logStatement, string.Join("\n\n", logStatements)));
                        }
                        try {
                            // The base receives isKeyboardShortcut by ref. Whatever it sets there
                            // flows back to CEF through this method's own ref parameter.
                            returnValue = base.OnPreKeyEvent(chromiumWebBrowser, browser, type, windowsKeyCode, nativeKeyCode, modifiers, isSystemKey, ref isKeyboardShortcut);
                        } catch (Exception ex) {
                            {
                                string logStatement = string.Format("An Exception ocurred while executing default implementation!", ex);
                                if (Logger.IsWarnEnabled)
                                    Logger.Warn(logStatement);
                                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null)
                                    cache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnPreKeyEvent", HandlerName, logStatement, string.Join("\n\n", logStatements)));
                            }
                            // A failing base call is treated as not handled, so CEF continues with
                            // its normal processing of the key.
                            returnValue = false;
                        }
                        {
                            // Records the outcome of the base call, or false after a failure,
                            // before the method returns it.
                            string logStatement = string.Format("Finished execution of default implementation. ReturnValue: {0}", returnValue);
                            if (Logger.IsDebugEnabled)
                                Logger.Debug(logStatement);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null)
                                cache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnPreKeyEvent", HandlerName, logStatement, string.Join("\n\n", logStatements)));
                        }
                    } else {
                        {
                            // Reached whenever the default-implementation option is not set to
                            // "True".
                            string logStatement = string.Format("Configured to use custom implementation.");
                            if (Logger.IsDebugEnabled)
                                Logger.Debug(logStatement);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null)
                                cache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnPreKeyEvent", HandlerName, logStatement, string.Join("\n\n", logStatements)));
                        }
                        try {
                            // The custom path does no key filtering. It always yields false, lets
                            // CEF process the key normally and leaves isKeyboardShortcut
                            // unchanged.
                            returnValue = false;
                            {
                                // Logged at Info level rather than Debug, so the decision to
                                // request default handling shows up in ordinary logs for every
                                // key.
                                string logStatement = string.Format("Setting returnValue to 'false' to request default handling.");
                                if (Logger.IsInfoEnabled)
                                    Logger.Info(logStatement);
                                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null)
                                    cache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnPreKeyEvent", HandlerName, logStatement, string.Join("\n\n", logStatements)));
                            }
                        } catch (Exception ex) {
                            {
                                string logStatement = string.Format("An Exception ocurred while executing custom implementation!", ex);
                                if (Logger.IsWarnEnabled)
                                    Logger.Warn(logStatement);
                                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null)
                                    cache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnPreKeyEvent", HandlerName, logStatement, string.Join("\n\n", logStatements)));
                            }
                            returnValue = false;
                        }
                        {
                            string logStatement = string.Format("Finished execution of custom implementation. ReturnValue: {0}", returnValue);
                            if (Logger.IsDebugEnabled)
                                Logger.Debug(logStatement);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null)
                                cache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnPreKeyEvent", HandlerName, logStatement, string.Join("\n\n", logStatements)));
                        }
                    }
                    if (returnValue) {
                        if (Logger.IsDebugEnabled) Logger.Debug(string.Format("ReturnValue: {0}", returnValue));
                        return returnValue;
                    } else {
                        if (Logger.IsDebugEnabled) Logger.Debug(string.Format("ReturnValue: {0}", returnValue));
                        return returnValue;
                    }
                } catch (Exception ex) {
                    // The full exception text goes into the audit entry, while the logger receives
                    // the message and the exception object separately.
                    string logStatement = string.Format("An Exception occurred! Details: {0}", ex.ToString());
                    if (Logger.IsWarnEnabled)
                        Logger.Warn("An Exception occurred!", ex);
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null)
                        cache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnPreKeyEvent", HandlerName, logStatement, string.Join("\n\n", logStatements)));
                    // Any exception from argument collection, logging or the execution hook ends
                    // up here, so the key is treated as not handled.
                    return returnValue = false;
                } finally {
                    if (callStackLevel > 0) {
                        string logStatements_ = "";
                        try {
                            foreach (string logStatement in logStatements) {
                                logStatements_ += "\n\n" + logStatement;
                            }
                        } catch { }

                        if (callStackLevel == 1) {
                            string logStatement = string.Format(logStatementPrefix, "allowed.");
                            if (!String.IsNullOrEmpty(additionalLogStatementText)) logStatement += "\n\n" + additionalLogStatementText;
                            if (!String.IsNullOrEmpty(logStatements_)) logStatement += logStatements_;
                            if (Logger.IsInfoEnabled)
                                Logger.Info(logStatement);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null)
                                cache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, "OnPreKeyEvent", HandlerName, logStatement, string.Join("\n\n", logStatements)));
                        } else if (callStackLevel == 2) {
                            string logStatement = string.Format(logStatementPrefix, "denied.");
                            if (!String.IsNullOrEmpty(additionalLogStatementText)) logStatement += "\n\n" + additionalLogStatementText;
                            if (!String.IsNullOrEmpty(logStatements_)) logStatement += logStatements_;
                            if (Logger.IsInfoEnabled)
                                Logger.Info(logStatement);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null)
                                cache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, "OnPreKeyEvent", HandlerName, logStatement, string.Join("\n\n", logStatements)));
                        } else if (callStackLevel == 3) {
                            string logStatement = string.Format(logStatementPrefix, "denied, but experienced failure during execution of actions.") + logStatements_;
                            if (Logger.IsInfoEnabled)
                                Logger.Info(logStatement);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null)
                                cache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnPreKeyEvent", HandlerName, logStatement, string.Join("\n\n", logStatements)));
                        } else if (callStackLevel == 4) {
                            string logStatement = string.Format(logStatementPrefix, "denied, but experienced failure during execution of actions.") + logStatements_;
                            if (Logger.IsInfoEnabled)
                                Logger.Info(logStatement);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null)
                                cache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnPreKeyEvent", HandlerName, logStatement, string.Join("\n\n", logStatements)));
                        } else if (callStackLevel == 5) {
                            string logStatement = string.Format(logStatementPrefix, "breached. The identified sitituation should have been avoided by other protective blockings. ") + logStatements_;
                            if (Logger.IsInfoEnabled)
                                Logger.Info(logStatement);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null)
                                cache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, "OnPreKeyEvent", HandlerName, logStatement, string.Join("\n\n", logStatements)));
                        }
                    }

                    // The finally runs on every exit from the try, including the returns above. It
                    // writes the exit entry and then calls Flush on the cache, once per call.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null) {
                        cache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnPreKeyEvent", HandlerName, "Exit", null));
                        cache.Flush();
                    }
                    // An exception here is thrown from inside the finally block. It replaces the
                    // return value already chosen, propagates to the caller, and prevents the exit
                    // delay below from running.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomKeyboardHandler-OnPreKeyEvent", "ThrowExceptionAtExit");
                    // Runs after the flush, so a configured pause delays CEF's key processing but
                    // not the writing of this call's audit entries.
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomKeyboardHandler-OnPreKeyEvent", "SleepAtExit");
                }
            }
        }

        /// <summary>
        /// Runs after the renderer and page scripts have had the key. The structure mirrors
        /// OnPreKeyEvent, with its own option names and no isKeyboardShortcut argument. It returns
        /// the base result only when OnKeyEventDefaultValue-UseDefaultImplementation is "True", and
        /// false otherwise.
        /// </summary>
        protected override bool OnKeyEvent(IWebBrowser chromiumWebBrowser, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey) {
            using (Tracer.GetTracer(Logger)) {
                Dictionary<string, Tuple<string, Type, object>> parameters = new Dictionary<string, Tuple<string, Type, object>>();
                List<string> logStatements = new List<string>();
                AuditEntryCache cache = null;
                // Each call gets a fresh cache, separate from the one OnPreKeyEvent built for the
                // same keystroke, so the two stages are flushed as separate batches.
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated) {
                    if (cache == null) {
                        cache = new AuditEntryCache();
                        cache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnKeyEvent", HandlerName, "Entrance", null));
                        // The insight text puts "-" where the pre-key version describes the
                        // shortcut flag, because this callback has no such flag.
                        cache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, "OnKeyEvent", HandlerName, string.Format("Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}", "OnKeyEvent", "bool OnKeyEvent(IWebBrowser chromiumWebBrowser, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey)", "BrowserWindow-CustomKeyboardHandler-OnKeyEvent", "Called after the renderer and JavaScript in the page has had a chance to handle the event.", "-", "Return true if the keyboard event was handled or false otherwise."), null));
                    }
                }
                // Keyed by the OnKeyEvent identifier, so delays and throws can be configured
                // separately from the pre-key stage. Because these hooks sit outside the try, a
                // throw here skips the finally and its flush.
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomKeyboardHandler-OnKeyEvent", "SleepAtEntrance");
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomKeyboardHandler-OnKeyEvent", "ThrowExceptionAtEntrance");
                int callStackLevel = 0;
                string logStatementPrefix = "Key Event {0}.";
                string additionalLogStatementText = null;
                bool returnValue;
                try {
                    // A throw from this hook is caught by the catch below, which makes the method
                    // return false.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomKeyboardHandler-OnKeyEvent", "ThrowExceptionInExecution");
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null)) {
                        // Same collection rule as the pre-key stage. The one DetailLogging option
                        // controls argument capture for both methods.
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null)) {
                            parameters.Add("chromiumWebBrowser", new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            parameters.Add("browser", new Tuple<string, Type, object>(null, typeof(IBrowser), browser));
                            // Labelled "KeyEvent" and holds five argument fields. There is no
                            // IsKeyboardShortcut entry, because this callback does not receive
                            // one.
                            parameters.Add("parameters", new Tuple<string, Type, object>("KeyEvent", typeof(Tuple<Dictionary<string, object>, Dictionary<string, object>>), new Tuple<Dictionary<string, object>, Dictionary<string, object>>(new Dictionary<string, object>() { { "KeyPress", true.ToString() } }, new Dictionary<string, object>() { { "KeyType", type.ToString() }, { "WindowsKeyCode", windowsKeyCode.ToString() }, { "NativeKeyCode", nativeKeyCode.ToString() }, { "Modifiers", modifiers.ToString() }, { "IsSystemKey", isSystemKey.ToString() } })));
                        }
                    }
                    try {
                        // Formatting failures are swallowed here as well, so a bad argument string
                        // cannot block the key event.
                        foreach (string key in parameters.Keys) {
                            if (parameters[key] != null && parameters[key].Item2 != null && parameters[key].Item2 != null)
                                logStatements.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomKeyboardHandler-OnKeyEvent", parameters[key], null, true));
                        }
                    } catch { }
                    // Verbose output again needs both the verbose level and DetailLogging to be
                    // on.
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) {
                        foreach (string logStatement in logStatements) {
                            Logger.Verbose(logStatement);
                        }
                    }
                    // Each statement is written as a Debug audit entry with no details, mirroring
                    // the pre-key stage.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null) {
                        foreach (string logStatement in logStatements) {
                            cache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnKeyEvent", HandlerName, logStatement, null));
                        }
                    }
                    // Starts as "not handled" before the option decides which path sets the final
                    // value.
                    returnValue = false;
                    // This option is separate from the pre-key one. The post-renderer stage can
                    // use the base handler while the pre-key stage stays custom, or the other way
                    // round.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomKeyboardHandler-OnKeyEventDefaultValue-UseDefaultImplementation") && Config.WindowsClientConfigOptions["BrowserWindow-CustomKeyboardHandler-OnKeyEventDefaultValue-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase)) {
                        {
                            string logStatement = string.Format("Configured to use default implementation.");
                            if (Logger.IsDebugEnabled)
                                Logger.Debug(logStatement);
                            // Details again carry the collected statements joined with blank
                            // lines.
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null)
                                cache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnKeyEvent", HandlerName, logStatement, string.Join("\n\n", logStatements)));
                        }
                        try {
                            // The base result is returned unchanged, and true tells CEF the key
                            // was handled after the renderer saw it.
                            returnValue = base.OnKeyEvent(chromiumWebBrowser, browser, type, windowsKeyCode, nativeKeyCode, modifiers, isSystemKey);
                        } catch (Exception ex) {
                            {
                                string logStatement = string.Format("An Exception ocurred while executing default implementation!", ex);
                                if (Logger.IsWarnEnabled)
                                    Logger.Warn(logStatement);
                                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null)
                                    cache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnKeyEvent", HandlerName, logStatement, string.Join("\n\n", logStatements)));
                            }
                            // A failing base call falls back to false, so the key counts as
                            // unhandled.
                            returnValue = false;
                        }
                        {
                            // Records the base outcome that the method is about to return.
                            string logStatement = string.Format("Finished execution of default implementation. ReturnValue: {0}", returnValue);
                            if (Logger.IsDebugEnabled)
                                Logger.Debug(logStatement);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null)
                                cache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnKeyEvent", HandlerName, logStatement, string.Join("\n\n", logStatements)));
                        }
                    } else {
                        {
                            // Reached when the option is missing or not "True".
                            string logStatement = string.Format("Configured to use custom implementation.");
                            if (Logger.IsDebugEnabled)
                                Logger.Debug(logStatement);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null)
                                cache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnKeyEvent", HandlerName, logStatement, string.Join("\n\n", logStatements)));
                        }
                        try {
                            // As in the pre-key stage, the custom path always returns false and
                            // does no filtering of its own.
                            returnValue = false;
                            {
                                // Logged at Info level, so every post-renderer key event leaves a
                                // line at that level whenever Info logging is enabled.
                                string logStatement = string.Format("Setting returnValue to 'false' to request default handling.");
                                if (Logger.IsInfoEnabled)
                                    Logger.Info(logStatement);
                                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null)
                                    cache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnKeyEvent", HandlerName, logStatement, string.Join("\n\n", logStatements)));
                            }
                        } catch (Exception ex) {
                            {
                                string logStatement = string.Format("An Exception ocurred while executing custom implementation!", ex);
                                if (Logger.IsWarnEnabled)
                                    Logger.Warn(logStatement);
                                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null)
                                    cache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnKeyEvent", HandlerName, logStatement, string.Join("\n\n", logStatements)));
                            }
                            returnValue = false;
                        }
                        {
                            // Logs the final value of the custom path, which is always false.
                            string logStatement = string.Format("Finished execution of custom implementation. ReturnValue: {0}", returnValue);
                            if (Logger.IsDebugEnabled)
                                Logger.Debug(logStatement);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null)
                                cache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnKeyEvent", HandlerName, logStatement, string.Join("\n\n", logStatements)));
                        }
                    }
                    if (returnValue) {
                        if (Logger.IsDebugEnabled) Logger.Debug(string.Format("ReturnValue: {0}", returnValue));
                        return returnValue;
                    } else {
                        if (Logger.IsDebugEnabled) Logger.Debug(string.Format("ReturnValue: {0}", returnValue));
                        return returnValue;
                    }
                } catch (Exception ex) {
                    // Keeps the full exception text for the audit details; the logger receives the
                    // exception object itself.
                    string logStatement = string.Format("An Exception occurred! Details: {0}", ex.ToString());
                    if (Logger.IsWarnEnabled)
                        Logger.Warn("An Exception occurred!", ex);
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null)
                        cache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnKeyEvent", HandlerName, logStatement, string.Join("\n\n", logStatements)));
                    // Any failure inside the try is turned into false, the "not handled" result.
                    return returnValue = false;
                } finally {
                    if (callStackLevel > 0) {
                        string logStatements_ = "";
                        try {
                            foreach (string logStatement in logStatements) {
                                logStatements_ += "\n\n" + logStatement;
                            }
                        } catch { }

                        if (callStackLevel == 1) {
                            string logStatement = string.Format(logStatementPrefix, "allowed.");
                            if (!String.IsNullOrEmpty(additionalLogStatementText)) logStatement += "\n\n" + additionalLogStatementText;
                            if (!String.IsNullOrEmpty(logStatements_)) logStatement += logStatements_;
                            if (Logger.IsInfoEnabled)
                                Logger.Info(logStatement);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null)
                                cache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, "OnKeyEvent", HandlerName, logStatement, string.Join("\n\n", logStatements)));
                        } else if (callStackLevel == 2) {
                            string logStatement = string.Format(logStatementPrefix, "denied.");
                            if (!String.IsNullOrEmpty(additionalLogStatementText)) logStatement += "\n\n" + additionalLogStatementText;
                            if (!String.IsNullOrEmpty(logStatements_)) logStatement += logStatements_;
                            if (Logger.IsInfoEnabled)
                                Logger.Info(logStatement);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null)
                                cache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, "OnKeyEvent", HandlerName, logStatement, string.Join("\n\n", logStatements)));
                        } else if (callStackLevel == 3) {
                            string logStatement = string.Format(logStatementPrefix, "denied, but experienced failure during execution of actions.") + logStatements_;
                            if (Logger.IsInfoEnabled)
                                Logger.Info(logStatement);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null)
                                cache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnKeyEvent", HandlerName, logStatement, string.Join("\n\n", logStatements)));
                        } else if (callStackLevel == 4) {
                            string logStatement = string.Format(logStatementPrefix, "denied, but experienced failure during execution of actions.") + logStatements_;
                            if (Logger.IsInfoEnabled)
                                Logger.Info(logStatement);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null)
                                cache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnKeyEvent", HandlerName, logStatement, string.Join("\n\n", logStatements)));
                        } else if (callStackLevel == 5) {
                            string logStatement = string.Format(logStatementPrefix, "breached. The identified sitituation should have been avoided by other protective blockings. ") + logStatements_;
                            if (Logger.IsInfoEnabled)
                                Logger.Info(logStatement);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null)
                                cache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, "OnKeyEvent", HandlerName, logStatement, string.Join("\n\n", logStatements)));
                        }
                    }

                    // The exit entry and the Flush run on every path through the try, including
                    // after a caught exception.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && cache != null) {
                        cache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnKeyEvent", HandlerName, "Exit", null));
                        cache.Flush();
                    }
                    // A throw from this exit hook replaces the chosen return value and skips the
                    // delay that follows.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomKeyboardHandler-OnKeyEvent", "ThrowExceptionAtExit");
                    // The exit pause happens after the audit entries are flushed and holds the key
                    // event for the configured time before control returns to CEF.
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomKeyboardHandler-OnKeyEvent", "SleepAtExit");
                }
            }
        }
    }
}

/*
 * Hooks the CEF audio callbacks of a CefSharp browser and runs each one through the same
 * instrumented pipeline, which mostly decides what gets logged. Every override opens a per-call
 * AuditEntryCache when both audit flags are set and runs configured delay and throw hooks at
 * entrance. It then turns its arguments into log strings and branches on a per-method
 * UseDefaultImplementation option. Its finally block writes an Exit entry, flushes the cache and
 * runs the exit hooks. GetAudioParameters cancels capture unless the default implementation is
 * configured and returns true.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CefSharp;
using CefSharp.Handler;
using CefSharp.Structs;

using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers
{
    /// <summary>
    /// Derives from CefSharp's AudioHandler and overrides the four stream callbacks plus Dispose.
    /// No audio state is kept between calls: each override builds its own Parameters dictionary,
    /// LogStrings list and AuditEntryCache. Calls arriving on the UI thread and on the audio stream
    /// thread therefore share only HandlerName, the HelperMethods instance and the static Logger.
    /// </summary>
    internal class CustomAudioHandler : AudioHandler
    {
        #region Constructor & Destructor

        /// <summary>
        /// Takes no arguments and does no work; both instance fields are set by their declarations,
        /// so a handler can be registered as soon as it is constructed.
        /// </summary>
        public CustomAudioHandler() { }

        #endregion

        #region Interface

        /// <summary>
        /// Passed as the third and fifth argument of every DAuditEntry this class creates, so
        /// entries from all its methods share one name. The calling method's own name goes into the
        /// fourth argument, the sub-source, which is what tells GetAudioParameters entries apart
        /// from Dispose entries.
        /// </summary>
        string HandlerName = "CustomAudioHandler";
        /// <summary>
        /// One helper instance per handler. Every override calls its ConfiguredDelay and
        /// ConfiguredThrowException hooks with a "BrowserWindow-CustomAudioHandler-&lt;Method&gt;"
        /// identifier plus a stage key. It also calls GenerateLogStringGeneric once for each
        /// collected argument tuple.
        /// </summary>
        HelperMethods HelperMethods = new HelperMethods();

        /// <summary>
        /// Declared with a plain object payload, so the event signature carries no argument types;
        /// a subscriber has to know the layout the raiser puts into that object and cast it
        /// accordingly.
        /// </summary>
        public event EventHandler<object> SetTitleTextCallback;
        public event EventHandler<object> SetStatusStripStatusTextCallback;
        public event EventHandler<object> SetProgressBarCallback;
        public event EventHandler<object> DisplayMessageBoxCallback;
        public event EventHandler<object> LogToAuditSystemCallback;
        public event EventHandler<object> CloseBrowserCallback;

        /// <summary>
        /// Sets the Text of the GUI
        /// </summary>
        /// <param name="text"></param>
        void SetTitleText(string text = null)
        {
            if (SetTitleTextCallback != null)
            {
                object[] parameters = new object[]
                        {
                                text,
                        };
                SetTitleTextCallback(this, parameters);
            }
        }

        /// <summary>
        /// Sets the Text in the StatusStrip on the GUI
        /// </summary>
        /// <param name="text"></param>
        /// <param name="timeToWait"></param>
        void SetStatusStripStatusText(string text = null, int timeToWait = 0)
        {
            if (SetStatusStripStatusTextCallback != null)
            {
                object[] parameters = new object[]
                        {
                                text,
                                timeToWait
                        };
                SetStatusStripStatusTextCallback(this, parameters);
            }
        }

        /// <summary>
        /// Sets thedefault ProgressBar to Marquee mode or Off
        /// </summary>
        /// <param name="progress"></param>
        void SetProgressBar(bool progress = true)
        {
            if (SetProgressBarCallback != null)
            {
                object[] parameters = new object[]
                        {
                        progress
                        };
                SetProgressBarCallback(this, parameters);
            }
        }

        /// <summary>
        /// Sets the ProgressBar to the given value. Automatically switches the ProgressBarStyle between Marquee and Cotinues.
        /// </summary>
        /// <param name="progress"></param>
        void SetProgressBar(int progress)
        {
            if (SetProgressBarCallback != null)
            {
                object[] parameters = new object[]
                        {
                        progress
                        };
                SetProgressBarCallback(this, parameters);
            }
        }

        /// <summary>
        /// Displays a MessageBox with a customized message and title tezt.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="caption"></param>
        /// <param name="buttons"></param>
        /// <param name="icon"></param>
        void DisplayMessageBox(string message, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Warning)
        {
            if (DisplayMessageBoxCallback != null && !string.IsNullOrEmpty(message) && !string.IsNullOrEmpty(caption))
            {
                object[] parameters = new object[]
                {
                        message,
                        caption,
                        buttons,
                        icon
                };

                DisplayMessageBoxCallback(this, parameters);
            }
        }

        /// <summary>
        /// Logs a new message into the AuditSystem.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="status"></param>
        /// <param name="subSource"></param>
        /// <param name="module"></param>
        /// <param name="text"></param>
        void LogToAuditSystem(string level, string status, string subSource, string module, string text)
        {
            try
            {
                if (LogToAuditSystemCallback != null && Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true
                    && !string.IsNullOrEmpty(level) && !string.IsNullOrEmpty(text))
                {
                    DAuditEntry Entry = new DAuditEntry(level, status, HandlerName, subSource, module, text);
                    object[] parameters = new object[] { Entry };
                    LogToAuditSystemCallback(this, parameters);
                }
            }
            catch { }
        }

        /// <summary>
        /// Closes the BrowserWindow
        /// </summary>
        void CloseBrowser()
        {
            if (CloseBrowserCallback != null)
            {
                object[] parameters = new object[]
                {};
                CloseBrowserCallback(this, parameters);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Called on the CEF UI thread to allow configuration of audio stream parameters.
        /// </summary>
        /// <param name="chromiumWebBrowser">The <see cref="IWebBrowser">ChromiumWebBrowser</see> control hosting the browser (do not dispose)</param>
        /// <param name="browser">Browser hosting this handler (do not dispose)</param>
        /// <param name="parameters">AudioParameters structure</param>
        /// <returns>Return true to proceed with audio stream capture, or false to cancel it.</returns>
        protected override bool GetAudioParameters(IWebBrowser chromiumWebBrowser, IBrowser browser, ref AudioParameters parameters)
        {
            // The using statement encloses the whole try/catch/finally, so the tracer is disposed
            // only after the finally block has run and the return value is fixed, including when
            // an entrance hook throws before the try is entered.
            using (var tracer = Tracer.GetTracer(Logger))
            {
                // Maps an argument name to a tuple of optional display name, declared type and
                // value. Entries are added only when detail logging or auditing asks for them;
                // otherwise the dictionary stays empty, and the rendering loop below produces no
                // strings at all.
                Dictionary<string, Tuple<string, Type, Object>> Parameters = new Dictionary<string, Tuple<string, Type, Object>>();
                // Rendered argument strings, used three ways: as verbose log lines, as individual
                // Debug audit entries and, joined with blank lines, as the detail field of later
                // audit entries. Example: strings "A" and "B" join to "A\n\nB", and an empty list
                // joins to an empty string.
                List<string> LogStrings = new List<string>();

                // Stays null unless LogToAuditSystemEnabled and LogToAuditSystemActivated are both
                // true at entry. Every later audit write rechecks both flags and the null, and the
                // Exit entry and Flush in the finally block are gated the same way.
                AuditEntryCache AuditCache = null;
                if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache == null)
                {
                    AuditCache = new AuditEntryCache();
                    // The Flow "Entrance" entry is the first one buffered and pairs with the Flow
                    // "Exit" entry that the finally block adds just before flushing, so one call's
                    // entries are bracketed in the audit trail.
                    AuditCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "GetAudioParameters", HandlerName, "Entrance"));
                    // A Verbose entry restating the callback's contract, so a reader of the audit
                    // trail can tell what a true or false result from this method means for
                    // capture.
                    AuditCache.LogAuditEntry(new DAuditEntry("Verbose", "-", HandlerName, "GetAudioParameters", HandlerName, "Method description: " + Environment.NewLine +
                      "4Called on the CEF UI thread to allow configuration of audio stream parameters." + Environment.NewLine + Environment.NewLine +
                      "Return Value: " + Environment.NewLine +
                      "Return true to proceed with audio stream capture, or false to cancel it"));
                }

                // The entrance hooks run before the try block. A configured delay therefore still
                // happens before a configured throw. If ConfiguredThrowException throws here,
                // neither the catch's Deny entries nor the finally's Exit entry and Flush run, so
                // the Entrance entries are not flushed by this call and the exception propagates
                // out of the method.
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomAudioHandler-GetAudioParameters", "SleepAtEntrance");
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomAudioHandler-GetAudioParameters", "ThrowExceptionAtEntrance");

                try
                {
                    // Unlike the entrance hook, a throw at this stage lands in the outer catch
                    // below. That catch logs it, records a Permission/Deny entry and returns
                    // false, so capture is cancelled and the finally block still flushes the
                    // cache.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomAudioHandler-GetAudioParameters", "ThrowExceptionInExecution");
                    // Arguments are collected when verbose logging is on or auditing is live.
                    // Inside, DetailLogging gates only the verbose case, because live auditing
                    // passes the inner test on its own. Example: verbose on, DetailLogging absent,
                    // auditing off gives an outer test that is true and an inner one that is
                    // false, so nothing is collected.
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null))
                    {
                        // The option value is compared case-insensitively, so "true" and "TRUE"
                        // match while "1" or "yes" do not. ConfigOptionExistAndIsNotNull is
                        // evaluated first, so the indexer is read only after that check passes.
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                            && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            || (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null))
                        {
                            // Item1 is null for these three entries, so no display name travels
                            // with them. The rendering loop only requires the Type in Item2 to be
                            // non-null, and typeof never yields null.
                            Parameters.Add("chromiumWebBrowser", new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            Parameters.Add("browser", new Tuple<string, Type, object>(null, typeof(IBrowser), browser));
                            Parameters.Add("parameters", new Tuple<string, Type, object>(null, typeof(AudioParameters), parameters));
                        }
                    }
                    // Generate a String with all Parameters
                    try
                    {
                        // Strings are appended in dictionary enumeration order, one per entry. The
                        // enclosing catch swallows any failure silently, so strings rendered
                        // before a failing entry are kept and the remaining entries are dropped
                        // without a log line.
                        foreach (var param in Parameters.Keys)
                        {
                            if (Parameters[param] != null && Parameters[param].Item2 != null)
                            {
                                LogStrings.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomAudioHandler-GetAudioParameters", Parameters[param]));
                            }
                        }
                    }
                    catch { }
                    // Log the String, if Logger is verbose
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                        && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // Verbose output needs both the verbose level and DetailLogging set to
                        // True, which is stricter than the collection test. With auditing live and
                        // DetailLogging off, the strings therefore reach only the audit cache and
                        // not the logger.
                        foreach (var logString in LogStrings)
                        {
                            Logger.Verbose(logString);
                        }
                    }

                    // Log the String to the AuditSystem, if it is enabled
                    if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null)
                    {
                        // Each string becomes its own Debug audit entry. The same strings are
                        // attached again, joined, as the detail field of the branch entries that
                        // follow.
                        foreach (var logString in LogStrings)
                        {
                            AuditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "GetAudioParameters", HandlerName, logString));
                        }
                    }

                    // Starts at false, so any path that does not explicitly produce true cancels
                    // capture; only the base call in the default branch can set it to true.
                    bool returnValue = false;

                    // Check if default Implementation should be used
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomAudioHandler-GetAudioParameters-UseDefaultImplementation")
                        && Config.WindowsClientConfigOptions["BrowserWindow-CustomAudioHandler-GetAudioParameters-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // Reached only when the GetAudioParameters-specific
                        // UseDefaultImplementation option exists and equals True ignoring case. A
                        // missing, null or any other value selects the custom branch, and each
                        // override reads its own option, so the callbacks switch independently.
                        string Text = $"Configured to use default implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(Text); }
                        // The seven-argument DAuditEntry form carries the joined argument strings
                        // as an extra field, so every branch entry repeats the call's context
                        // without rendering the arguments again.
                        if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "GetAudioParameters", HandlerName, Text, string.Join("\n\n", LogStrings))); }

                        // Call predefined / basic Functionality
                        try
                        {
                            // Call Default Implementation
                            returnValue = base.GetAudioParameters(chromiumWebBrowser, browser, ref parameters);
                        }
                        catch (Exception ex)
                        {
                            // A failing base call is contained here: capture is cancelled with
                            // false, and a Warn entry without the exception text records it. The
                            // outer catch and its Permission/Deny entry are not reached on this
                            // path.
                            string DebugText = $"An Exception ocurred while executing default implementation!";
                            if (Logger.IsWarnEnabled) { Logger.Warn(DebugText); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "GetAudioParameters", HandlerName, DebugText, string.Join("\n\n", LogStrings))); }
                            returnValue = false;
                        }
                        // The result is interpolated into the message, for example "Finished
                        // execution of default implementation. ReturnValue: True", so the audit
                        // trail shows what CEF was told.
                        Text = $"Finished execution of default implementation. ReturnValue: {returnValue}";
                        if (Logger.IsDebugEnabled) { Logger.Debug(Text); }
                        if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "GetAudioParameters", HandlerName, Text, string.Join("\n\n", LogStrings))); }
                    }
                    else
                    {
                        // The custom branch runs whenever the option is missing or not True, so
                        // with no configuration this handler answers every capture request with
                        // false.
                        string Text = $"Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(Text); }
                        if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "GetAudioParameters", HandlerName, Text, string.Join("\n\n", LogStrings))); }
                        string ErrorText;
                        try
                        {
                            // Set to false before any logging. The Info entry below is the only
                            // record that capture was refused on this path, because no Permission
                            // entry is written here.
                            returnValue = false;
                           
                            // Canceling audio capture, as no custom implementation is provided
                            Text = $"Returning False to cancel Audio Capture";
                            if (Logger.IsInfoEnabled) { Logger.Info(Text); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "GetAudioParameters", HandlerName, Text, string.Join("\n\n", LogStrings))); }


                        }
                        catch(Exception ex)
                        {
                            // Only the logging calls above can throw into this catch; the value is
                            // false either way, so the outcome does not change.
                            ErrorText = $"An Exception ocurred while executing custom implementation!";
                            if (Logger.IsWarnEnabled) { Logger.Warn(ErrorText); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "GetAudioParameters", HandlerName, ErrorText, string.Join("\n\n", LogStrings))); }
                            returnValue = false;
                        }
                        Text = $"Finished execution of custom implementation. ReturnValue: {returnValue}";
                        if (Logger.IsDebugEnabled) { Logger.Debug(Text); }
                        if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "GetAudioParameters", HandlerName, Text, string.Join("\n\n", LogStrings))); }
                    }

                    // Both arms log and return the same variable. The result is true only when the
                    // default branch ran and base returned true. The finally block still runs
                    // after either return and can replace the result if its exit hook throws.
                    if (returnValue == true)
                    {
                        if (Logger.IsDebugEnabled) { Logger.Debug($"ReturnValue: {returnValue}"); }
                        return returnValue;
                    }
                    else
                    {
                        if (Logger.IsDebugEnabled) { Logger.Debug($"ReturnValue: {returnValue}"); }
                        return returnValue;
                    }

                }
                catch (Exception ex)
                {
                    // The full exception text goes into the audit detail, while the logger gets a
                    // short message together with the exception object.
                    string DebugText = "An Exception occurred! Details: " + ex.ToString();
                    if (Logger.IsWarnEnabled) { Logger.Warn($"An Exception occurred!", ex); }
                    if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "GetAudioParameters", HandlerName, DebugText, string.Join("\n\n", LogStrings))); }
                    // Any exception that escapes the body counts as a refusal: an Info line, a
                    // Permission entry with status Deny, and false so that CEF cancels capture.
                    string Text = string.Format($"Audio capture denied." );
                    if (Logger.IsInfoEnabled) { Logger.Info(Text); }
                    if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, "GetAudioParameters", HandlerName, Text, string.Join("\n\n", LogStrings))); }

                    return false;
                }
                finally
                {
                    string logStrings = "";

                    try
                    {
                        foreach (var log in LogStrings)
                        {
                            logStrings += "\n\n" + log;
                        }
                    }
                    catch { }

                    // Log the Exit, if it is enabled
                    if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null)
                    {
                        // The Exit entry is buffered and the cache flushed before the exit hooks
                        // run, so this call's audit entries have been flushed even if
                        // ConfiguredThrowException throws below.
                        AuditCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "GetAudioParameters", HandlerName, "Exit"));
                        AuditCache.Flush();
                    }

                    // A throw here leaves the finally block and propagates out of the method,
                    // discarding the pending return value; the exit delay after it is then
                    // skipped.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomAudioHandler-GetAudioParameters", "ThrowExceptionAtExit");
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomAudioHandler-GetAudioParameters", "SleepAtExit");
                }
            }
        }

        /// <summary>
        /// Called when the browser starts streaming audio, with a channel count. Neither branch
        /// touches the stream itself: the custom branch only logs, and the default branch hands all
        /// four arguments to base. The channels value is not added to Parameters, so it never
        /// appears in the log strings.
        /// </summary>
        protected override void OnAudioStreamStarted(IWebBrowser chromiumWebBrowser, IBrowser browser, AudioParameters parameters, int channels)
        {
            using (var tracer = Tracer.GetTracer(Logger))
            {
                // Created anew on every call, so argument strings from one stream event never
                // appear in the audit entries of another.
                Dictionary<string, Tuple<string, Type, Object>> Parameters = new Dictionary<string, Tuple<string, Type, Object>>();
                List<string> LogStrings = new List<string>();

                AuditEntryCache AuditCache = null;
                if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache == null)
                {
                    AuditCache = new AuditEntryCache();
                    AuditCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnAudioStreamStarted", HandlerName, "Entrance"));
                    // Fills a fixed "Code Insight" template instead of free text. The six slots
                    // hold name, signature, identifier, two information lines and the return
                    // value, which is "N/A" for a void callback.
                    AuditCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, "OnAudioStreamStarted", HandlerName, string.Format(
                            "Code Insight\n\n" +
                            "Method Name:\n{0}\n\n" +
                            "Method Signature:\n{1}\n\n" +
                            "Method Identifier:\n{2}\n\n" +
                            "Method information:\n{3}\n\n{4}\n\n" +
                            "Return Value:\n{5}",
                            "OnAudioStreamStarted",
                            "void OnAudioStreamStarted(IWebBrowser chromiumWebBrowser, IBrowser browser, AudioParameters parameters, int channels)",
                            "BrowserWindow-CustomAudioHandler-OnAudioStreamStarted",
                            "Called on a browser audio capture thread when the browser starts streaming audio.",
                            "OnAudioStreamStopped will always be called after OnAudioStreamStarted; both methods may be called multiple times for the same browser.",
                            "N/A")));
                }

                // Same hook placement as in GetAudioParameters, but with no return value there is
                // no refusal to record. An entrance throw simply propagates to whoever invoked the
                // callback, with the Entrance entries left unflushed.
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomAudioHandler-OnAudioStreamStarted", "SleepAtEntrance");
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomAudioHandler-OnAudioStreamStarted", "ThrowExceptionAtEntrance");

                try
                {
                    // A throw at this stage is caught by the outer catch and logged as Warn. The
                    // method then returns normally, and no Permission entry is written.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomAudioHandler-OnAudioStreamStarted", "ThrowExceptionInExecution");
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null))
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                            && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            || (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null))
                        {
                            // Three arguments are collected when permitted; the channels count is
                            // left out.
                            Parameters.Add("chromiumWebBrowser", new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            Parameters.Add("browser", new Tuple<string, Type, object>(null, typeof(IBrowser), browser));
                            Parameters.Add("parameters", new Tuple<string, Type, object>(null, typeof(AudioParameters), parameters));
                        }
                    }
                    // Generate a String with all Parameters
                    try
                    {
                        // Each string is rendered with this method's identifier, the same one used
                        // for its hooks.
                        foreach (var param in Parameters.Keys)
                        {
                            if (Parameters[param] != null && Parameters[param].Item2 != null)
                            {
                                LogStrings.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomAudioHandler-OnAudioStreamStarted", Parameters[param]));
                            }
                        }
                    }
                    catch { }
                    // Log the String, if Logger is verbose
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                        && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // Like the other overrides, this method requires both the verbose level
                        // and DetailLogging=True before writing the strings to the logger.
                        foreach (var logString in LogStrings)
                        {
                            Logger.Verbose(logString);
                        }
                    }

                    // Log the String to the AuditSystem, if it is enabled
                    if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null)
                    {
                        foreach (var logString in LogStrings)
                        {
                            AuditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnAudioStreamStarted", HandlerName, logString));
                        }
                    }

                    // Check if default Implementation should be used
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomAudioHandler-OnAudioStreamStarted-UseDefaultImplementation")
                        && Config.WindowsClientConfigOptions["BrowserWindow-CustomAudioHandler-OnAudioStreamStarted-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // Selected by the OnAudioStreamStarted-specific option, independently of
                        // the options that control the other callbacks.
                        string Text = $"Configured to use default implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(Text); }
                        if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnAudioStreamStarted", HandlerName, Text, string.Join("\n\n", LogStrings))); }

                        // Call predefined / basic Functionality
                        try
                        {
                            // Call Default Implementation
                            base.OnAudioStreamStarted(chromiumWebBrowser, browser, parameters, channels);

                        }
                        catch (Exception ex)
                        {
                            // Exceptions from base.OnAudioStreamStarted stop here. The method
                            // still logs its finish message and returns normally, so CEF never
                            // sees them.
                            string DebugText = string.Format($"An Exception ocurred while executing default implementation!", ex);
                            if (Logger.IsWarnEnabled) { Logger.Warn(DebugText); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnAudioStreamStarted", HandlerName, DebugText, string.Join("\n\n", LogStrings))); }
                        }
                        Text = $"Finished execution of default implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(Text); }
                        if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnAudioStreamStarted", HandlerName, Text, string.Join("\n\n", LogStrings))); }
                    }
                    else
                    {
                        // Custom branch: performs no action on the stream, and only Info and Debug
                        // entries are produced.
                        string Text = $"Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(Text); }
                        if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnAudioStreamStarted", HandlerName, Text, string.Join("\n\n", LogStrings))); }
                        string ErrorText;
                        try
                        {
                            // Nothing to do here
                            Text = $"Nothing to do.";
                            if (Logger.IsInfoEnabled) { Logger.Info(Text); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnAudioStreamStarted", HandlerName, Text, string.Join("\n\n", LogStrings))); }


                        }
                        catch (Exception ex)
                        {
                            ErrorText = $"An Exception ocurred while executing custom implementation!";
                            if (Logger.IsWarnEnabled) { Logger.Warn(ErrorText); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnAudioStreamStarted", HandlerName, ErrorText, string.Join("\n\n", LogStrings))); }
                        }
                        Text = $"Finished execution of custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(Text); }
                        if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnAudioStreamStarted", HandlerName, Text, string.Join("\n\n", LogStrings))); }
                    }

                    // The finally block runs after this return as well as after the catch's
                    // return, so Exit and Flush happen on every path that entered the try.
                    return;

                }
                catch (Exception ex)
                {
                    // Any exception escaping the body is only logged here, with the full text in
                    // the audit detail, and the method returns normally.
                    string DebugText = "An Exception occurred! Details: " + ex.ToString();
                    if (Logger.IsWarnEnabled) { Logger.Warn($"An Exception occurred!", ex); }
                    if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnAudioStreamStarted", HandlerName, DebugText, string.Join("\n\n", LogStrings))); }
                    return;
                }
                finally
                {
                    string logStrings = "";

                    try
                    {
                        foreach (var log in LogStrings)
                        {
                            logStrings += "\n\n" + log;
                        }
                    }
                    catch { }

                    // Log the Exit, if it is enabled
                    if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null)
                    {
                        // Flushing per call means each stream start produces its own batch of
                        // audit entries, running from Entrance to Exit.
                        AuditCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnAudioStreamStarted", HandlerName, "Exit"));
                        AuditCache.Flush();
                    }

                    // As in GetAudioParameters, a throw from this hook propagates out of the
                    // callback after the cache has already been flushed.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomAudioHandler-OnAudioStreamStarted", "ThrowExceptionAtExit");
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomAudioHandler-OnAudioStreamStarted", "SleepAtExit");

                }
            }
        }

        /// <summary>
        /// Receives each PCM packet as a raw pointer, a frame count and a presentation timestamp.
        /// No code here reads the buffer: the custom branch only logs, and the default branch
        /// passes the three values unchanged to base. Every packet runs the full pipeline,
        /// including configured delays and, with auditing live, a flush, so the cost is paid once
        /// per packet.
        /// </summary>
        protected override void OnAudioStreamPacket(IWebBrowser chromiumWebBrowser, IBrowser browser, IntPtr data, int noOfFrames, long pts)
        {
            using (var tracer = Tracer.GetTracer(Logger))
            {
                Dictionary<string, Tuple<string, Type, Object>> Parameters = new Dictionary<string, Tuple<string, Type, Object>>();
                List<string> LogStrings = new List<string>();

                AuditEntryCache AuditCache = null;
                if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache == null)
                {
                    AuditCache = new AuditEntryCache();
                    AuditCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnAudioStreamPacket", HandlerName, "Entrance"));
                    AuditCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, "OnAudioStreamPacket", HandlerName, string.Format(
                            "Code Insight\n\n" +
                            "Method Name:\n{0}\n\n" +
                            "Method Signature:\n{1}\n\n" +
                            "Method Identifier:\n{2}\n\n" +
                            "Method information:\n{3}\n\n{4}\n\n" +
                            "Return Value:\n{5}",
                            "OnAudioStreamPacket",
                            "void OnAudioStreamPacket(IWebBrowser chromiumWebBrowser, IBrowser browser, IntPtr data, int noOfFrames, long pts)",
                            "BrowserWindow-CustomAudioHandler-OnAudioStreamPacket",
                            "Called on the audio stream thread when a PCM packet is received for the stream.",
                            "Based on and the <see cref='AudioParameters.ChannelLayout'/> value passed to <see cref='OnAudioStreamStarted'/> you can calculate the size of the <paramref name='data'/> array in bytes.",
                            "N/A")));
                }

                // A delay configured for this identifier is paid on every packet, once at entrance
                // and again at exit.
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomAudioHandler-OnAudioStreamPacket", "SleepAtEntrance");
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomAudioHandler-OnAudioStreamPacket", "ThrowExceptionAtEntrance");

                try
                {
                    // A throw at this stage is caught below and logged, and the packet is
                    // otherwise ignored.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomAudioHandler-OnAudioStreamPacket", "ThrowExceptionInExecution");
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null))
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                            && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            || (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null))
                        {
                            Parameters.Add("chromiumWebBrowser", new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            Parameters.Add("browser", new Tuple<string, Type, object>(null, typeof(IBrowser), browser));
                            // Wrapped in a tuple with display name "Parameters" that holds two
                            // string dictionaries: the first has Data and NoOfFrames, the second
                            // is empty. Data is recorded as the literal "True", not the pointer,
                            // and pts is not recorded. Example: a 480-frame packet yields
                            // Data="True" and NoOfFrames="480".
                            Parameters.Add("parameters", new Tuple<string, Type, object>("Parameters", typeof(Tuple<Dictionary<string, string>, Dictionary<string, string>>), new Tuple<Dictionary<string, string>, Dictionary<string, string>>(new Dictionary<string, string>() { { "Data", true.ToString() }, { "NoOfFrames", noOfFrames.ToString() } }, new Dictionary<string, string>())));

                        }
                    }
                    // Generate a String with all Parameters
                    try
                    {
                        foreach (var param in Parameters.Keys)
                        {
                            if (Parameters[param] != null && Parameters[param].Item2 != null)
                            {
                                // Rendered per packet, so with detail logging or auditing on,
                                // every packet adds up to three strings.
                                LogStrings.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomAudioHandler-OnAudioStreamPacket", Parameters[param]));
                            }
                        }
                    }
                    catch { }
                    // Log the String, if Logger is verbose
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                        && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // Per-packet verbose output follows the same double gate of verbose level
                        // and DetailLogging=True.
                        foreach (var logString in LogStrings)
                        {
                            Logger.Verbose(logString);
                        }
                    }

                    // Log the String to the AuditSystem, if it is enabled
                    if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null)
                    {
                        // With auditing live, each packet adds one Debug entry per rendered string
                        // on top of the Flow, Insight and branch entries.
                        foreach (var logString in LogStrings)
                        {
                            AuditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnAudioStreamPacket", HandlerName, logString));
                        }
                    }
                    // Check if default Implementation should be used
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomAudioHandler-OnAudioStreamPacket-UseDefaultImplementation")
                        && Config.WindowsClientConfigOptions["BrowserWindow-CustomAudioHandler-OnAudioStreamPacket-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // Chosen by the OnAudioStreamPacket-specific option; the other callbacks
                        // read their own options.
                        string Text = $"Configured to use default implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(Text); }
                        if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnAudioStreamPacket", HandlerName, Text, string.Join("\n\n", LogStrings))); }

                        // Call predefined / basic Functionality
                        try
                        {
                            // Call Default Implementation
                            base.OnAudioStreamPacket(chromiumWebBrowser, browser, data, noOfFrames, pts);

                        }
                        catch (Exception ex)
                        {
                            // A failing base call is logged without the exception object, and the
                            // packet is dropped from this handler's point of view.
                            string DebugText = $"An Exception ocurred while executing default implementation!";
                            if (Logger.IsWarnEnabled) { Logger.Warn(DebugText); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnAudioStreamPacket", HandlerName, DebugText, string.Join("\n\n", LogStrings))); }
                        }
                        Text = $"Finished execution of default implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(Text); }
                        if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnAudioStreamPacket", HandlerName, Text, string.Join("\n\n", LogStrings))); }
                    }
                    else
                    {
                        string Text = $"Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(Text); }
                        if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnAudioStreamPacket", HandlerName, Text, string.Join("\n\n", LogStrings))); }
                        string ErrorText;
                        try
                        {
                            // Nothing to do here
                            Text = $"Nothing to do.";
                            // With Info enabled, this writes one "Nothing to do." line for every
                            // packet received.
                            if (Logger.IsInfoEnabled) { Logger.Info(Text); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnAudioStreamPacket", HandlerName, Text, string.Join("\n\n", LogStrings))); }

                        }
                        catch (Exception ex)
                        {
                            ErrorText = $"An Exception ocurred while executing custom implementation!";
                            if (Logger.IsWarnEnabled) { Logger.Warn(ErrorText); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnAudioStreamPacket", HandlerName, ErrorText, string.Join("\n\n", LogStrings))); }
                        }
                        Text = $"Finished execution of custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(Text); }
                        if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnAudioStreamPacket", HandlerName, Text, string.Join("\n\n", LogStrings))); }
                    }

                    // Returning here still runs the finally block, which closes this packet's
                    // audit batch.
                    return;

                }
                catch (Exception ex)
                {
                    // Unexpected exceptions are logged with the full text and swallowed, so the
                    // audio stream thread does not see them.
                    string DebugText = "An Exception occurred! Details: " + ex.ToString();
                    if (Logger.IsWarnEnabled) { Logger.Warn($"An Exception occurred!", ex); }
                    if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnAudioStreamPacket", HandlerName, DebugText, string.Join("\n\n", LogStrings))); }
                    return;
                }
                finally
                {
                    string logStrings = "";

                    try
                    {
                        foreach (var log in LogStrings)
                        {
                            logStrings += "\n\n" + log;
                        }
                    }
                    catch { }

                    // Log the Exit, if it is enabled
                    if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null)
                    {
                        AuditCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnAudioStreamPacket", HandlerName, "Exit"));
                        // Each packet flushes its own batch, from Entrance to Exit, separately
                        // from every other packet.
                        AuditCache.Flush();
                    }

                    // A throw here propagates out of the packet callback after the flush; the exit
                    // delay is then skipped.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomAudioHandler-OnAudioStreamPacket", "ThrowExceptionAtExit");
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomAudioHandler-OnAudioStreamPacket", "SleepAtExit");
                }
            }
        }

        /// <summary>
        /// Logs the end of a stream. It receives no stream data, so only the two browser arguments
        /// are collected. In the default branch it hands them to base; the custom branch only logs.
        /// </summary>
        protected override void OnAudioStreamStopped(IWebBrowser chromiumWebBrowser, IBrowser browser)
        {
            using (var tracer = Tracer.GetTracer(Logger))
            {
                Dictionary<string, Tuple<string, Type, Object>> Parameters = new Dictionary<string, Tuple<string, Type, Object>>();
                List<string> LogStrings = new List<string>();

                AuditEntryCache AuditCache = null;
                if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache == null)
                {
                    AuditCache = new AuditEntryCache();
                    AuditCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnAudioStreamStopped", HandlerName, "Entrance"));
                    AuditCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, "OnAudioStreamStopped", HandlerName, string.Format(
                            "Code Insight\n\n" +
                            "Method Name:\n{0}\n\n" +
                            "Method Signature:\n{1}\n\n" +
                            "Method Identifier:\n{2}\n\n" +
                            "Method information:\n{3}\n\n{4}\n\n" +
                            "Return Value:\n{5}",
                            "OnAudioStreamStopped",
                            "void OnAudioStreamStopped(IWebBrowser chromiumWebBrowser, IBrowser browser)",
                            "BrowserWindow-CustomAudioHandler-OnAudioStreamStopped",
                            "Called on the CEF UI thread when the stream has stopped.",
                            "OnAudioStreamStopped will always be called after <see cref='OnAudioStreamStarted'/>; both methods may be called multiple times for the same stream.",
                            "N/A")));
                }

                // Entrance hooks run before the try block, so a configured throw here skips the
                // Exit entry and Flush and leaves the callback.
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomAudioHandler-OnAudioStreamStopped", "SleepAtEntrance");
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomAudioHandler-OnAudioStreamStopped", "ThrowExceptionAtEntrance");

                // Logging Method for custom string.
                int CustomActionResult = 0;
                string CustomPreText = "Stop of Audio Stream {0}.";
                string CustomPostText = null;

                try
                {
                    // A throw at this stage is caught below, logged as Warn, and the callback
                    // returns normally.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomAudioHandler-OnAudioStreamStopped", "ThrowExceptionInExecution");
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null))
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                            && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            || (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null))
                        {
                            // Only two entries are collected here, because the stop callback
                            // carries no parameters or data to record.
                            Parameters.Add("chromiumWebBrowser", new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            Parameters.Add("browser", new Tuple<string, Type, object>(null, typeof(IBrowser), browser));
                        }
                    }
                    // Generate a String with all Parameters
                    try
                    {
                        foreach (var param in Parameters.Keys)
                        {
                            if (Parameters[param] != null && Parameters[param].Item2 != null)
                            {
                                // Rendered with this method's identifier, so the strings can be
                                // told apart from those of the start and packet callbacks.
                                LogStrings.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomAudioHandler-OnAudioStreamStopped", Parameters[param]));
                            }
                        }
                    }
                    catch { }
                    // Log the String, if Logger is verbose
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                        && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // Same double gate as the other overrides: verbose level plus
                        // DetailLogging=True.
                        foreach (var logString in LogStrings)
                        {
                            Logger.Verbose(logString);
                        }
                    }

                    // Log the String to the AuditSystem, if it is enabled
                    if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null)
                    {
                        // Each string is written as its own Debug entry under the
                        // OnAudioStreamStopped sub-source.
                        foreach (var logString in LogStrings)
                        {
                            AuditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnAudioStreamStopped", HandlerName, logString));
                        }
                    }
                    // Check if default Implementation should be used
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomAudioHandler-OnAudioStreamStopped-UseDefaultImplementation")
                        && Config.WindowsClientConfigOptions["BrowserWindow-CustomAudioHandler-OnAudioStreamStopped-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // Reached only when the OnAudioStreamStopped-specific option equals True
                        // ignoring case; otherwise the custom branch logs and does nothing.
                        string Text = $"Configured to use default implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(Text); }
                        if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnAudioStreamStopped", HandlerName, Text, string.Join("\n\n", LogStrings))); }

                        // Call predefined / basic Functionality
                        try
                        {
                            // Call Default Implementation
                            base.OnAudioStreamStopped(chromiumWebBrowser, browser);

                        }
                        catch (Exception ex)
                        {
                            // Exceptions from base.OnAudioStreamStopped are logged without detail
                            // and not rethrown.
                            string DebugText = $"An Exception ocurred while executing default implementation!";
                            if (Logger.IsWarnEnabled) { Logger.Warn(DebugText); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnAudioStreamStopped", HandlerName, DebugText, string.Join("\n\n", LogStrings))); }
                        }
                        Text = $"Finished execution of default implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(Text); }
                        if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnAudioStreamStopped", HandlerName, Text, string.Join("\n\n", LogStrings))); }
                    }
                    else
                    {
                        string Text = $"Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(Text); }
                        if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnAudioStreamStopped", HandlerName, Text, string.Join("\n\n", LogStrings))); }
                        string ErrorText;
                        try
                        {
                            // Nothing to do here
                            Text = $"Nothing to do.";
                            // The custom branch records only this Info line plus the Debug start
                            // and finish entries.
                            if (Logger.IsInfoEnabled) { Logger.Info(Text); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnAudioStreamStopped", HandlerName, Text, string.Join("\n\n", LogStrings))); }

                        }
                        catch (Exception ex)
                        {
                            ErrorText = $"An Exception ocurred while executing custom implementation!";
                            if (Logger.IsWarnEnabled) { Logger.Warn(ErrorText); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnAudioStreamStopped", HandlerName, ErrorText, string.Join("\n\n", LogStrings))); }
                        }
                        Text = $"Finished execution of custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(Text); }
                        if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnAudioStreamStopped", HandlerName, Text, string.Join("\n\n", LogStrings))); }
                    }

                    // Returning here still runs the finally block before the tracer is disposed.
                    return;

                }
                catch (Exception ex)
                {
                    // Unexpected exceptions are logged, with the full text in the audit detail,
                    // and swallowed.
                    string DebugText = "An Exception occurred! Details: " + ex.ToString();
                    if (Logger.IsWarnEnabled) { Logger.Warn($"An Exception occurred!", ex); }
                    if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnAudioStreamStopped", HandlerName, DebugText, string.Join("\n\n", LogStrings))); }
                    return;
                }
                finally
                {
                    if (CustomActionResult > 0)
                    {
                        string logStrings = "";

                        try
                        {
                            foreach (var log in LogStrings)
                            {
                                logStrings += "\n\n" + log;
                            }
                        }
                        catch { }
                        if (CustomActionResult == 1)
                        {
                            string customizedLogausgabe = string.Format(CustomPreText, "allowed.");
                            if (!string.IsNullOrEmpty(CustomPostText))
                            {
                                customizedLogausgabe += "\n\n" + CustomPostText;
                            }
                            if (!string.IsNullOrEmpty(logStrings))
                            {
                                customizedLogausgabe += logStrings;
                            }
                            if (Logger.IsInfoEnabled) { Logger.Info(customizedLogausgabe); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, "OnAudioStreamStopped", HandlerName, customizedLogausgabe, string.Join("\n\n", LogStrings))); }
                        }
                        else if (CustomActionResult == 2)
                        {
                            string customizedLogausgabe = string.Format(CustomPreText, "denied.");
                            if (!string.IsNullOrEmpty(CustomPostText))
                            {
                                customizedLogausgabe += "\n\n" + CustomPostText;
                            }
                            if (!string.IsNullOrEmpty(logStrings))
                            {
                                customizedLogausgabe += logStrings;
                            }
                            if (Logger.IsInfoEnabled) { Logger.Info(customizedLogausgabe); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, "OnAudioStreamStopped", HandlerName, customizedLogausgabe, string.Join("\n\n", LogStrings))); }
                        }
                        else if (CustomActionResult == 3)
                        {
                            string customizedLogausgabe = string.Format(CustomPreText, "denied, but experienced failure during execution of actions.") + logStrings;
                            if (Logger.IsInfoEnabled) { Logger.Info(customizedLogausgabe); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnAudioStreamStopped", HandlerName, customizedLogausgabe, string.Join("\n\n", LogStrings))); }
                        }
                        else if (CustomActionResult == 4)
                        {
                            string customizedLogausgabe = string.Format(CustomPreText, "denied, but experienced failure during execution of actions.") + logStrings;
                            if (Logger.IsInfoEnabled) { Logger.Info(customizedLogausgabe); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnAudioStreamStopped", HandlerName, customizedLogausgabe, string.Join("\n\n", LogStrings))); }
                        }
                        else if (CustomActionResult == 5)
                        {
                            string customizedLogausgabe = string.Format(CustomPreText, "breached. The identified sitituation should have been avoided by other protective blockings. ") + logStrings;
                            if (Logger.IsInfoEnabled) { Logger.Info(customizedLogausgabe); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, "OnAudioStreamStopped", HandlerName, customizedLogausgabe, string.Join("\n\n", LogStrings))); }
                        }
                    }

                    // Log the Exit, if it is enabled
                    if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null)
                    {
                        // Exit is buffered and flushed before the exit hooks, matching the order
                        // used by the other overrides.
                        AuditCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnAudioStreamStopped", HandlerName, "Exit"));
                        AuditCache.Flush();
                    }

                    // A throw here propagates out of the stop callback after the flush.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomAudioHandler-OnAudioStreamStopped", "ThrowExceptionAtExit");
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomAudioHandler-OnAudioStreamStopped", "SleepAtExit");
                }
            }
        }

        /// <summary>
        /// Reports a stream error message. The message is collected as an argument, and the default
        /// branch passes it to base, while the custom branch only logs. Neither branch tries to
        /// stop or restart the stream.
        /// </summary>
        protected override void OnAudioStreamError(IWebBrowser chromiumWebBrowser, IBrowser browser, string errorMessage)
        {
            using (var tracer = Tracer.GetTracer(Logger))
            {
                Dictionary<string, Tuple<string, Type, Object>> Parameters = new Dictionary<string, Tuple<string, Type, Object>>();
                List<string> LogStrings = new List<string>();

                AuditEntryCache AuditCache = null;
                if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache == null)
                {
                    AuditCache = new AuditEntryCache();
                    AuditCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnAudioStreamError", HandlerName, "Entrance"));
                    AuditCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, "OnAudioStreamError", HandlerName, string.Format(
                            "Code Insight\n\n" +
                            "Method Name:\n{0}\n\n" +
                            "Method Signature:\n{1}\n\n" +
                            "Method Identifier:\n{2}\n\n" +
                            "Method information:\n{3}\n\n{4}\n\n" +
                            "Return Value:\n{5}",
                            "OnAudioStreamError",
                            "void OnAudioStreamError(IWebBrowser chromiumWebBrowser, IBrowser browser, string errorMessage)",
                            "BrowserWindow-CustomAudioHandler-OnAudioStreamError",
                            "Called on the CEF UI thread or audio stream thread when an error occurred.",
                            "During the stream creation phase this callback will be called on the UI thread while in the capturing phase it will be called on the audio stream thread. The stream will be stopped immediately.",
                            "N/A")));
                }

                // Entrance hooks sit outside the try; an entrance throw leaves the callback
                // without Exit or Flush.
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomAudioHandler-OnAudioStreamError", "SleepAtEntrance");
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomAudioHandler-OnAudioStreamError", "ThrowExceptionAtEntrance");

                // Logging Method for custom string.
                int CustomActionResult = 0;
                string CustomPreText = "Audio Stream error {0}.";
                string CustomPostText = null;

                try
                {
                    // A throw at this stage is caught by the outer catch and only logged.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomAudioHandler-OnAudioStreamError", "ThrowExceptionInExecution");
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null))
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                            && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            || (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null))
                        {
                            // The two browser arguments are collected with no display name, as in
                            // the other callbacks.
                            Parameters.Add("chromiumWebBrowser", new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            Parameters.Add("browser", new Tuple<string, Type, object>(null, typeof(IBrowser), browser));
                            // The message is stored under ErrorMessage in an object-valued
                            // dictionary, unlike the string dictionaries used for packets. A null
                            // errorMessage is kept as a null value rather than being skipped.
                            Parameters.Add("parameters", new Tuple<string, Type, object>("Parameters", typeof(Tuple<Dictionary<string, object>, Dictionary<string, object>>), new Tuple<Dictionary<string, object>, Dictionary<string, object>>(new Dictionary<string, object>() { { "ErrorMessage", errorMessage } }, new Dictionary<string, object>())));
                        }
                    }
                    // Generate a String with all Parameters
                    try
                    {
                        foreach (var param in Parameters.Keys)
                        {
                            if (Parameters[param] != null && Parameters[param].Item2 != null)
                            {
                                // Rendered with this method's identifier; a rendering failure
                                // drops the remaining strings silently.
                                LogStrings.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomAudioHandler-OnAudioStreamError", Parameters[param]));
                            }
                        }
                    }
                    catch { }
                    // Log the String, if Logger is verbose
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                        && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // Verbose output again needs both the verbose level and
                        // DetailLogging=True.
                        foreach (var logString in LogStrings)
                        {
                            Logger.Verbose(logString);
                        }
                    }

                    // Log the String to the AuditSystem, if it is enabled
                    if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null)
                    {
                        // With auditing live, the error text thus reaches the audit system as a
                        // Debug entry of its own and inside each branch entry's detail.
                        foreach (var logString in LogStrings)
                        {
                            AuditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnAudioStreamError", HandlerName, logString));
                        }
                    }
                    // Check if default Implementation should be used
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomAudioHandler-OnAudioStreamError-UseDefaultImplementation")
                        && Config.WindowsClientConfigOptions["BrowserWindow-CustomAudioHandler-OnAudioStreamError-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // Selected by the OnAudioStreamError-specific option, independently of the
                        // other callbacks.
                        string Text = $"Configured to use default implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(Text); }
                        if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnAudioStreamError", HandlerName, Text, string.Join("\n\n", LogStrings))); }

                        // Call predefined / basic Functionality
                        try
                        {
                            // Call Default Implementation
                            base.OnAudioStreamError(chromiumWebBrowser, browser, errorMessage);

                        }
                        catch (Exception ex)
                        {
                            // Exceptions from base.OnAudioStreamError are logged as Warn and not
                            // rethrown.
                            string DebugText = $"An Exception ocurred while executing default implementation!";
                            if (Logger.IsWarnEnabled) { Logger.Warn(DebugText); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnAudioStreamError", HandlerName, DebugText, string.Join("\n\n", LogStrings))); }
                        }
                        Text = $"Finished execution of default implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(Text); }
                        if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnAudioStreamError", HandlerName, Text, string.Join("\n\n", LogStrings))); }
                    }
                    else
                    {
                        string Text = $"Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(Text); }
                        if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnAudioStreamError", HandlerName, Text, string.Join("\n\n", LogStrings))); }
                        string ErrorText;
                        try
                        {
                            // Nothing to do here
                            Text = $"Nothing to do.";
                            // The custom branch only logs that there is nothing to do, so handling
                            // the error itself is left to the code that raised it.
                            if (Logger.IsInfoEnabled) { Logger.Info(Text); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnAudioStreamError", HandlerName, Text, string.Join("\n\n", LogStrings))); }

                        }
                        catch (Exception ex)
                        {
                            ErrorText = $"An Exception ocurred while executing custom implementation!";
                            if (Logger.IsWarnEnabled) { Logger.Warn(ErrorText); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnAudioStreamError", HandlerName, ErrorText, string.Join("\n\n", LogStrings))); }
                        }
                        Text = $"Finished execution of custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(Text); }
                        if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnAudioStreamError", HandlerName, Text, string.Join("\n\n", LogStrings))); }
                    }

                    // The finally block still runs after this return, writing Exit and flushing.
                    return;

                }
                catch (Exception ex)
                {
                    // Unexpected exceptions are logged with the full text and swallowed, so the
                    // error callback itself does not throw from its body.
                    string DebugText = "An Exception occurred! Details: " + ex.ToString();
                    if (Logger.IsWarnEnabled) { Logger.Warn($"An Exception occurred!", ex); }
                    if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnAudioStreamError", HandlerName, DebugText, string.Join("\n\n", LogStrings))); }
                    return;
                }
                finally
                {
                    if (CustomActionResult > 0)
                    {
                        string logStrings = "";

                        try
                        {
                            foreach (var log in LogStrings)
                            {
                                logStrings += "\n\n" + log;
                            }
                        }
                        catch { }
                        if (CustomActionResult == 1)
                        {
                            string customizedLogausgabe = string.Format(CustomPreText, "allowed.");
                            if (!string.IsNullOrEmpty(CustomPostText))
                            {
                                customizedLogausgabe += "\n\n" + CustomPostText;
                            }
                            if (!string.IsNullOrEmpty(logStrings))
                            {
                                customizedLogausgabe += logStrings;
                            }
                            if (Logger.IsInfoEnabled) { Logger.Info(customizedLogausgabe); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, "OnAudioStreamError", HandlerName, customizedLogausgabe, string.Join("\n\n", LogStrings))); }
                        }
                        else if (CustomActionResult == 2)
                        {
                            string customizedLogausgabe = string.Format(CustomPreText, "denied.");
                            if (!string.IsNullOrEmpty(CustomPostText))
                            {
                                customizedLogausgabe += "\n\n" + CustomPostText;
                            }
                            if (!string.IsNullOrEmpty(logStrings))
                            {
                                customizedLogausgabe += logStrings;
                            }
                            if (Logger.IsInfoEnabled) { Logger.Info(customizedLogausgabe); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, "OnAudioStreamError", HandlerName, customizedLogausgabe, string.Join("\n\n", LogStrings))); }
                        }
                        else if (CustomActionResult == 3)
                        {
                            string customizedLogausgabe = string.Format(CustomPreText, "denied, but experienced failure during execution of actions.") + logStrings;
                            if (Logger.IsInfoEnabled) { Logger.Info(customizedLogausgabe); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnAudioStreamError", HandlerName, customizedLogausgabe, string.Join("\n\n", LogStrings))); }
                        }
                        else if (CustomActionResult == 4)
                        {
                            string customizedLogausgabe = string.Format(CustomPreText, "denied, but experienced failure during execution of actions.") + logStrings;
                            if (Logger.IsInfoEnabled) { Logger.Info(customizedLogausgabe); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnAudioStreamError", HandlerName, customizedLogausgabe, string.Join("\n\n", LogStrings))); }
                        }
                        else if (CustomActionResult == 5)
                        {
                            string customizedLogausgabe = string.Format(CustomPreText, "breached. The identified sitituation should have been avoided by other protective blockings. ") + logStrings;
                            if (Logger.IsInfoEnabled) { Logger.Info(customizedLogausgabe); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, "OnAudioStreamError", HandlerName, customizedLogausgabe, string.Join("\n\n", LogStrings))); }
                        }
                    }

                    // Log the Exit, if it is enabled
                    if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null)
                    {
                        // Exit and Flush come before the exit hooks, so the error's audit batch
                        // has been flushed even if the exit hook throws.
                        AuditCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnAudioStreamError", HandlerName, "Exit"));
                        AuditCache.Flush();
                    }

                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomAudioHandler-OnAudioStreamError", "ThrowExceptionAtExit");
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomAudioHandler-OnAudioStreamError", "SleepAtExit");
                }
            }
        }

        /// <summary>
        /// Disposes the handler. Whichever branch runs calls base.Dispose with the same disposing
        /// flag, so the option changes only the wording of the log entries. A throw from an
        /// entrance or execution hook, which happens before branching, skips base.Dispose.
        /// Exceptions from base.Dispose are caught in their branch and logged, so they do not
        /// propagate.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            using (var tracer = Tracer.GetTracer(Logger))
            {
                Dictionary<string, Tuple<string, Type, Object>> Parameters = new Dictionary<string, Tuple<string, Type, Object>>();
                List<string> LogStrings = new List<string>();

                AuditEntryCache AuditCache = null;
                if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache == null)
                {
                    AuditCache = new AuditEntryCache();
                    AuditCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "Dispose", HandlerName, "Entrance"));
                    AuditCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, "Dispose", HandlerName, string.Format(
                            "Code Insight\n\n" +
                            "Method Name:\n{0}\n\n" +
                            "Method Signature:\n{1}\n\n" +
                            "Method Identifier:\n{2}\n\n" +
                            "Method information:\n{3}\n\n{4}\n\n" +
                            "Return Value:\n{5}",
                            "Dispose", "void Dispose(bool disposing)", "BrowserWindow-CustomAudioHandler-Dispose",
                            "Releases unmanaged and managed resources", "-", "N/A")));
                }

                // Hooks and tracing run on every Dispose call, whatever the disposing flag.
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomAudioHandler-Dispose", "SleepAtEntrance");
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomAudioHandler-Dispose", "ThrowExceptionAtEntrance");

                // Logging Method for custom string.
                int CustomActionResult = 0;
                string CustomPreText = "Audio Strem disposal {0}.";
                string CustomPostText = null;

                try
                {
                    // A throw at this stage happens before branching, so base.Dispose is not
                    // called on that path; the catch below only logs it.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomAudioHandler-Dispose", "ThrowExceptionInExecution");
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null))
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                            && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            || (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null))
                        {
                            // Only the disposing flag is collected, as the string "True" or
                            // "False" in an object dictionary; Dispose receives no browser
                            // arguments.
                            Parameters.Add("parameters", new Tuple<string, Type, object>("Parameters", typeof(Tuple<Dictionary<string, object>, Dictionary<string, object>>), new Tuple<Dictionary<string, object>, Dictionary<string, object>>(new Dictionary<string, object>() {  { "Disposing", disposing.ToString() } }, new Dictionary<string, object>())));
                        }
                    }
                    // Generate a String with all Parameters
                    try
                    {
                        foreach (var param in Parameters.Keys)
                        {
                            if (Parameters[param] != null && Parameters[param].Item2 != null)
                            {
                                // Rendered with the Dispose identifier; a failure here silently
                                // drops the string.
                                LogStrings.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomAudioHandler-Dispose", Parameters[param]));
                            }
                        }
                    }
                    catch { }
                    // Log the String, if Logger is verbose
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                        && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // Verbose output needs both the verbose level and DetailLogging=True, as
                        // in the callbacks.
                        foreach (var logString in LogStrings)
                        {
                            Logger.Verbose(logString);
                        }
                    }

                    // Log the String to the AuditSystem, if it is enabled
                    if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null)
                    {
                        foreach (var logString in LogStrings)
                        {
                            AuditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "Dispose", HandlerName, logString));
                        }
                    }
                    // Check if default Implementation should be used
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomAudioHandler-Dispose-UseDefaultImplementation")
                        && Config.WindowsClientConfigOptions["BrowserWindow-CustomAudioHandler-Dispose-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // Reached when the Dispose-specific option equals True ignoring case; the
                        // custom branch below ends up making the same base call.
                        string Text = $"Configured to use default implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(Text); }
                        if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "Dispose", HandlerName, Text, string.Join("\n\n", LogStrings))); }

                        // Call predefined / basic Functionality
                        try
                        {
                            // Call Default implementation
                            base.Dispose(disposing);
                        }
                        catch (Exception ex)
                        {
                            // Exceptions from base.Dispose are logged as Warn and swallowed, so
                            // disposal does not fail toward the caller.
                            string DebugText = $"An Exception ocurred while executing default implementation!";
                            if (Logger.IsWarnEnabled) { Logger.Warn(DebugText); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "Dispose", HandlerName, DebugText, string.Join("\n\n", LogStrings))); }
                        }
                        Text = $"Finished execution of default implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(Text); }
                        if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "Dispose", HandlerName, Text, string.Join("\n\n", LogStrings))); }
                    }
                    else
                    {
                        string Text = $"Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(Text); }
                        if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "Dispose", HandlerName, Text, string.Join("\n\n", LogStrings))); }
                        string ErrorText;
                        try
                        {
                            // The custom branch also delegates to base.Dispose and logs "Called
                            // the default implementation" only after it returns. If base.Dispose
                            // throws, the Warn entry below is written instead of that Info entry.
                            base.Dispose(disposing);
                            Text = $"Called the default implementation to dispose.";
                            if (Logger.IsInfoEnabled) { Logger.Info(Text); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "Dispose", HandlerName, Text, string.Join("\n\n", LogStrings))); }
                        }
                        catch (Exception ex)
                        {
                            // The message names the custom implementation, but the exception
                            // caught here comes from the base.Dispose call or the logging after
                            // it.
                            ErrorText = $"An Exception ocurred while executing custom implementation!";
                            if (Logger.IsWarnEnabled) { Logger.Warn(ErrorText); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "Dispose", HandlerName, ErrorText, string.Join("\n\n", LogStrings))); }
                        }
                        Text = $"Finished execution of custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(Text); }
                        if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "Dispose", HandlerName, Text, string.Join("\n\n", LogStrings))); }
                    }

                    // Returning here still runs the finally block, which writes Exit and flushes
                    // the cache.
                    return;

                }
                catch (Exception ex)
                {
                    // Unexpected exceptions are logged with the full text and swallowed.
                    string DebugText = "An Exception occurred! Details: " + ex.ToString();
                    if (Logger.IsWarnEnabled) { Logger.Warn($"An Exception occurred!", ex); }
                    if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "Dispose", HandlerName, DebugText, string.Join("\n\n", LogStrings))); }
                    return;
                }
                finally
                {
                    if (CustomActionResult > 0)
                    {
                        string logStrings = "";

                        try
                        {
                            foreach (var log in LogStrings)
                            {
                                logStrings += "\n\n" + log;
                            }
                        }
                        catch { }
                        if (CustomActionResult == 1)
                        {
                            string customizedLogausgabe = string.Format(CustomPreText, "allowed.");
                            if (!string.IsNullOrEmpty(CustomPostText))
                            {
                                customizedLogausgabe += "\n\n" + CustomPostText;
                            }
                            if (!string.IsNullOrEmpty(logStrings))
                            {
                                customizedLogausgabe += logStrings;
                            }
                            if (Logger.IsInfoEnabled) { Logger.Info(customizedLogausgabe); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, "Dispose", HandlerName, customizedLogausgabe, string.Join("\n\n", LogStrings))); }
                        }
                        else if (CustomActionResult == 2)
                        {
                            string customizedLogausgabe = string.Format(CustomPreText, "denied.");
                            if (!string.IsNullOrEmpty(CustomPostText))
                            {
                                customizedLogausgabe += "\n\n" + CustomPostText;
                            }
                            if (!string.IsNullOrEmpty(logStrings))
                            {
                                customizedLogausgabe += logStrings;
                            }
                            if (Logger.IsInfoEnabled) { Logger.Info(customizedLogausgabe); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, "Dispose", HandlerName, customizedLogausgabe, string.Join("\n\n", LogStrings))); }
                        }
                        else if (CustomActionResult == 3)
                        {
                            string customizedLogausgabe = string.Format(CustomPreText, "denied, but experienced failure during execution of actions.") + logStrings;
                            if (Logger.IsInfoEnabled) { Logger.Info(customizedLogausgabe); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "Dispose", HandlerName, customizedLogausgabe, string.Join("\n\n", LogStrings))); }
                        }
                        else if (CustomActionResult == 4)
                        {
                            string customizedLogausgabe = string.Format(CustomPreText, "denied, but experienced failure during execution of actions.") + logStrings;
                            if (Logger.IsInfoEnabled) { Logger.Info(customizedLogausgabe); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "Dispose", HandlerName, customizedLogausgabe, string.Join("\n\n", LogStrings))); }
                        }
                        else if (CustomActionResult == 5)
                        {
                            string customizedLogausgabe = string.Format(CustomPreText, "breached. The identified sitituation should have been avoided by other protective blockings. ") + logStrings;
                            if (Logger.IsInfoEnabled) { Logger.Info(customizedLogausgabe); }
                            if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null) { AuditCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, "Dispose", HandlerName, customizedLogausgabe, string.Join("\n\n", LogStrings))); }
                        }
                    }

                    // Log the Exit, if it is enabled
                    if (Config.LogToAuditSystemEnabled == true && Config.LogToAuditSystemActivated == true && AuditCache != null)
                    {
                        // Exit is buffered and flushed before the exit hooks, as in every other
                        // override.
                        AuditCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "Dispose", HandlerName, "Exit"));
                        AuditCache.Flush();
                    }

                    // A throw here propagates out of Dispose after the flush; the exit delay is
                    // then skipped.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomAudioHandler-Dispose", "ThrowExceptionAtExit");
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomAudioHandler-Dispose", "SleepAtExit");
                }
            }
        }       
        #endregion

        #region Member
        /// <summary>
        /// One static logger shared by all instances. Its level properties gate every Verbose,
        /// Debug, Info and Warn call, and it is handed to Tracer.GetTracer at the start of each
        /// override.
        /// </summary>
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(CustomAudioHandler));
        #endregion
    }
}

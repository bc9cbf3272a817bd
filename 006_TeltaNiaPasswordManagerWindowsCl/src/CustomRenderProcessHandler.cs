/*
 * Hooks a CefSharp render-process handler into V8 context and WebKit lifecycle events. When a
 * frame's V8 context is created, it can replace, delete or evaluate global JavaScript names listed
 * in semicolon-separated configuration options. All three public hooks share one frame: an audit
 * cache for the call when the audit system is enabled and activated, configurable entry hooks, a
 * configuration assertion and optional parameter logging. A finally block then records Exit and
 * flushes the cache. For each listed name, OnContextCreated runs CheckJavaScriptFunctionExist,
 * then the matching private helper, which builds a short script and runs it through
 * IV8Context.Execute, returning a bool.
 */
using System;
using System.Collections.Generic;
using log4net;
using TeltaNia.Common.Logging;
using TeltaNia.Common.Exceptions;
using System.Windows.Forms;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using CefSharp.RenderProcess;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers
{
    /// <summary>
    /// CefSharp calls the three public IRenderProcessHandler methods below. Each call keeps its
    /// working data (parameter texts, audit cache, counters) in locals. Calls therefore share only
    /// the static Logger and the two instance fields, and no shown code writes to those after
    /// construction.
    /// </summary>
    internal class CustomRenderProcessHandler : IRenderProcessHandler
    {
        #region Variables

        /// <summary>
        /// Static, so every instance and every hook writes to the same logger. Its IsVerboseEnabled
        /// and IsInfoEnabled flags decide whether parameter texts and several of the info lines are
        /// produced at all.
        /// </summary>
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(CustomRenderProcessHandler));

        /// <summary>
        /// Passed as both the third and the fifth argument of every DAuditEntry built in this
        /// class, with the hook name as the fourth. Each audit entry carries this constant twice,
        /// so changing it changes all of them at once.
        /// </summary>
        private string HandlerName = "CustomRenderProcessHandler";

        /// <summary>
        /// One helper per handler instance supplies the configured entry and exit hooks and
        /// GenerateLogStringGeneric. GenerateLogStringGeneric turns one parameter tuple into the
        /// text kept in lParamLogTexts.
        /// </summary>
        private HelperMethods HelperMethods = new HelperMethods();

        #endregion

        #region "Events" - Declared elements

        public event EventHandler<object> SetTitleTextCallback;

        public event EventHandler<object> SetStatusStripStatusTextCallback;

        public event EventHandler<object> SetProgressBarCallback;

        public event EventHandler<object> DisplayMessageBoxCallback;

        public event EventHandler<object> LogToAuditSystemCallback;

        public event EventHandler<object> CloseBrowserCallback;

        #endregion

        #region "Events" - Consuming elements, i.e. raising the events. Methods that change the state of an object

        /// <summary>
        /// Callback method which changes the window's title.
        /// </summary>
        /// <param name="text">Text that shall replace the window's existing title.</param>
        private void SetTitleText(string text = null)
        {
            if (SetTitleTextCallback != null)
            {
                object[] oParams = { text };
                SetTitleTextCallback(this, oParams);
            }
        }

        /// <summary>
        /// Callback method which changes the windows's status strip status.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="timeToWait"></param>
        private void SetStatusStripStatusText(string text = null, int timeToWait = 0)
        {
            if (SetStatusStripStatusTextCallback != null)
            {
                object[] oParams = { text, timeToWait };
                SetStatusStripStatusTextCallback(this, oParams);
            }
        }

        /// <summary>
        /// Callback method which changes the window's progress bar.
        /// </summary>
        /// <param name="progress">Whether the progress bar shall show progress.</param>
        private void SetProgressBar(bool progress = true)
        {
            if (SetProgressBarCallback != null)
            {
                object[] oParams = { progress };
                SetProgressBarCallback(this, oParams);
            }
        }

        /// <summary>
        /// Callback method which changes the window's progress bar.
        /// </summary>
        /// <param name="progress">Relative amount of known progress (0 - 100%)</param>
        private void SetProgressBar(int progress)
        {
            if (SetProgressBarCallback != null)
            {
                object[] oParams = { progress };
                SetProgressBarCallback(this, oParams);
            }
        }

        /// <summary>
        /// Callback method which displays a message box.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="caption"></param>
        /// <param name="buttons"></param>
        /// <param name="icon"></param>
        private void DisplayMessageBox(string message, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Warning)
        {
            if (DisplayMessageBoxCallback != null && !string.IsNullOrEmpty(message) && !string.IsNullOrEmpty(caption))
            {
                object[] oParams = { message, caption, buttons, icon };
                DisplayMessageBoxCallback(this, oParams);
            }
        }

        /// <summary>
        /// Callback method which invokes AuditSystem logging.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="status"></param>
        /// <param name="subSource"></param>
        /// <param name="module"></param>
        /// <param name="text"></param>
        private void LogToAuditSystem(string level, string status, string subSource, string module, string text)
        {
            try
            {
                if (LogToAuditSystemCallback != null && Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated)
                {
                    if (!string.IsNullOrEmpty(level) && !string.IsNullOrEmpty(text))
                    {
                        object[] oParams = {
                            new DAuditEntry(level, status, HandlerName, subSource, module, text, null)
                        };
                        LogToAuditSystemCallback(this, oParams);
                    }
                }
            }
            catch
            {
                // do nothing
            }
        }

        /// <summary>
        /// Callback method which closes the browser window.
        /// </summary>
        private void CloseBrowser()
        {
            if (CloseBrowserCallback != null)
            {
                object[] oParams = {
                    // none
                };
                CloseBrowserCallback(this, oParams);
            }
        }

        #endregion

        #region "Methods" - A part of the IRenderProcessHandler interface

        /// <summary>
        /// OnContextCreated .. void OnContextCreated(IBrowser browser, IFrame frame, IV8Context context);
        /// CefSharp for Windows Forms ships it's own v8 wrapper, you will usually never interact with the v8 javascript engine directly.
        /// Use the ExecuteScriptAsync method of IBrowser to execute code on the main frame if you use v8 at all.
        /// The context provided to the this method is created before navigation and will be released prior to the browser is fully destroyed,
        /// no references to the context should be kept after this method is called. Code executed in the ExecuteJavascriptOnLoadFinished is executed in a different v8context.
        /// </summary>
        /// <param name="browser"></param>
        /// <param name="frame"></param>
        /// <param name="context"></param>
        public void OnContextCreated(CefSharp.IBrowser browser, CefSharp.IFrame frame, CefSharp.RenderProcess.IV8Context context)
        {
            // Enter <<MethodName>> method.
            // Exit <<MethodName>> method.
            using (Tracer.GetTracer(Logger))
            {
                // Declare the Dictionary of Parameters that need to be logged for troubleshooting
                // and fill it with parameters. Each parameter is represented by a tuple where
                // tuple.Item1 is the name, tuple.Item2 is the Type and tuple.Item3 is the value.
                // Optionally tuple.Item1 contains the value - possibly updated asynchronously -
                // and tuple.Item3 is null.
                Dictionary<string, Tuple<string, Type, object>> dictParameterList = new Dictionary<string, Tuple<string, Type, object>>();
                // Parameter texts are built once per call and reused in three places: the verbose
                // log, the Debug audit entries, and, through string.Join with blank-line
                // separators, the last argument of every later Info or Warn audit entry. The list
                // stays empty when neither verbose logging nor the audit system asks for
                // parameters.
                List<string> lParamLogTexts = new List<string>();

                // Initialize AuditEntryCache to log details per method invocation for each individual function invocation
                AuditEntryCache oAuditEntryCache = null;
                // The cache exists only if the audit system is both enabled and activated at
                // entry. Every later audit write repeats those two flags and the null check. With
                // auditing off, the method still does all its JavaScript work and writes only to
                // Logger.
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated)
                {
                    if (oAuditEntryCache == null)
                    {
                        // A new cache per call collects this invocation's entries from Entrance to
                        // Exit. The finally block adds Exit before calling Flush, so any new audit
                        // entry added to this method must be logged before that Flush.
                        oAuditEntryCache = new AuditEntryCache();

                        // Entrance is the first entry and Exit, added in finally, is the last, so
                        // together they bracket everything this call records. Both pass null as
                        // the last argument, because no parameter texts exist yet when Entrance is
                        // written.
                        oAuditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnContextCreated", HandlerName, "Entrance", null));

                        // The Insight text is a fixed template filled with six literal strings, so
                        // it is identical on every call. The signature string here does not change
                        // by itself if the real signature changes.
                        oAuditEntryCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, "OnContextCreated", HandlerName,
                            string.Format("Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}", "OnContextCreated", "void OnContextCreated(IBrowser browser, IFrame frame, IV8Context context)", "BrowserWindow-CustomRenderProcessHandler-OnContextCreated", "Called immediately after the V8 context for a frame has been created.", "V8 handles can only be accessed from the thread on which they are created.", "N/A"), null));

                    }
                }

                #region "Configurable" Delay and TestThrowException methods

                // Configurable Delay for the execution to allow for debugging.
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomRenderProcessHandler-OnContextCreated", "SleepAtEntrance");

                // Configurable TestThrowException for testin additional TestThrowException in the execution.
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRenderProcessHandler-OnContextCreated", "ThrowExceptionAtEntrance");

                #endregion

                #region Variables for Permission Status Logging

                int iPermissionStatusCode = 0;
                string sPermissionStatusGeneralPattern = "Rendering context creation {0}.";
                string sPermissionStatusRuleInfo = null;

                #endregion

                // The entrance hooks above run before this try. An exception they throw therefore
                // leaves the method at once, with no Warn entry, no Exit entry and no Flush. From
                // here on, any exception is caught below, logged and swallowed, and CefSharp sees
                // a normal return.
                try
                {
                    #region "Configurable" Delay and TestThrowException methods

                    // Configurable TestThrowException for testin additional TestThrowException in the execution.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRenderProcessHandler-OnContextCreated", "ThrowExceptionInExecution");

                    #endregion


                    // make sure Config has been initialized
                    DalneNorAssertException.Assert(Config.WindowsClientConfig != null, "Windows Client configuration is not available!");



                    #region Preparation of the parameter logging

                    // && binds tighter than ||, so this reads: verbose logging on, or (auditing
                    // enabled and activated and a cache created). With both off, no parameter
                    // texts are built and GenerateLogStringGeneric is never called.
                    if (Logger.IsVerboseEnabled || Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null)
                    {
                        // The inner test adds the DetailLogging option, compared with "True"
                        // ignoring case. With verbose on, DetailLogging "False" and auditing off,
                        // nothing is recorded. With auditing active and a cache present, browser
                        // and frame are recorded whatever DetailLogging says.
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                            && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            || Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null)
                        {

                            // dictionary that holds info on parameters that shall be logged. Format: key = address parameter, value = <name, type, value> (<string, Type, object>)
                            dictParameterList.Add("browser", new Tuple<string, Type, object>(null, typeof(CefSharp.IBrowser), browser));
                            // Only browser and frame are recorded; the V8 context itself never
                            // becomes a parameter text. The tuple's name slot (Item1) is left
                            // null, while the declared type and the live object fill Item2 and
                            // Item3.
                            dictParameterList.Add("frame", new Tuple<string, Type, object>(null, typeof(CefSharp.IFrame), frame));

                        }
                    }

                    #endregion

                    // Text generation has its own try with an empty catch. A failure while
                    // formatting one parameter stops the loop but keeps the texts already added,
                    // and it never reaches the outer catch. For example, if the second of two
                    // entries throws, lParamLogTexts holds one text and the hook carries on.
                    try
                    {
                        foreach (string sKey in dictParameterList.Keys)
                        {
                            // Entries whose tuple or Type is null are skipped without any log
                            // line.
                            if (dictParameterList[sKey] != null && dictParameterList[sKey].Item2 != null)
                            {
                                // The first argument is the same method identifier used for the
                                // configured hooks, and the last argument is true at every call
                                // site in this class.
                                lParamLogTexts.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomRenderProcessHandler-OnContextCreated", dictParameterList[sKey], null, true));
                            }
                        }
                    }
                    catch { }


                    #region Verbose Logging

                    // Verbose output needs both the logger level and DetailLogging set to "True".
                    // The audit Debug entries below ignore DetailLogging, so the two sinks can get
                    // different amounts of detail from the same list.
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                        && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (String sParamLogText in lParamLogTexts)
                        {
                            Logger.Verbose(sParamLogText);
                        }
                    }

                    #endregion

                    #region AuditLogging

                    // Writes one Debug audit entry per parameter text, each with null as its last
                    // argument because the text is already the entry's message.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null)
                    {
                        foreach (String sParamLogText in lParamLogTexts)
                        {
                            oAuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnContextCreated", HandlerName, sParamLogText, null));
                        }
                    }

                    #endregion


                    // From here three sections run in a fixed order against the same context:
                    // redefine, then delete, then execute. A name listed in more than one section
                    // sees the earlier section's effect. For example, "foo" in both the redefine
                    // and execute lists first becomes "foo=function(){};", and executing "foo();"
                    // then calls that empty function and counts as succeeded.
                    Logger.InfoFormat("Checking if redefine of JavaScript functions is configured.");

                    // now execute custom logic

                    // redefinition of JavaScript functions like 'fetch'

                    if (context != null && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomRenderProcessHandler-OnContextCreated-RedefineJavascriptFunctions-Enabled")
                        && Config.WindowsClientConfigOptions["BrowserWindow-CustomRenderProcessHandler-OnContextCreated-RedefineJavascriptFunctions-Enabled"].Equals("True", StringComparison.OrdinalIgnoreCase)
                        && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomRenderProcessHandler-OnContextCreated-RedefineJavascriptFunctions-FunctionList")
                        && !string.IsNullOrEmpty(Config.WindowsClientConfigOptions["BrowserWindow-CustomRenderProcessHandler-OnContextCreated-RedefineJavascriptFunctions-FunctionList"]))
                    {
                        // get delimited list
                        string sFunctionList = Config.WindowsClientConfigOptions["BrowserWindow-CustomRenderProcessHandler-OnContextCreated-RedefineJavascriptFunctions-FunctionList"];

                        // This section is reached only when all of these hold: the context is
                        // non-null, the Enabled option is present and equals "True" ignoring case,
                        // and the FunctionList option is present and non-empty. Short-circuit &&
                        // makes sure the option indexer is read only after
                        // ConfigOptionExistAndIsNotNull has passed for that key.
                        string sInfo = "Redefine of JavaScript functions is configured.";
                        if (Logger.IsInfoEnabled) Logger.Info(sInfo);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null)
                        {
                            oAuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnContextCreated", HandlerName, sInfo, string.Join("\n\n", lParamLogTexts)));
                        }

                        // Count includes every non-empty name, while Succeeded and Failed change
                        // only when the action is attempted. A name the check reports as absent
                        // adds to Count but to neither of the other two, so Count can be larger
                        // than their sum.
                        int iFunctionsCount = 0;
                        int iFunctionsSucceeded = 0;
                        int iFunctionsFailed = 0;

                        Logger.InfoFormat("Starting redefine of JavaScript functions...");
                        // Split on ';' keeps empty pieces. "fetch;;alert;" yields "fetch", "",
                        // "alert" and "", and only the two real names are processed. Pieces are
                        // not trimmed, so "fetch; alert" inserts " alert", leading space included,
                        // into the script text.
                        foreach (string sFunctionName in sFunctionList.Split(new char[] { ';' }))
                        {
                            if (!string.IsNullOrEmpty(sFunctionName))
                            {
                                iFunctionsCount++;
                                bool bMethodExists; bool bMethodMightExist;
                                // The return value and the out flag together give three outcomes.
                                // (true, true) means the check script ran without error. (true,
                                // false) means it failed with the "Function does not exist!"
                                // marker. (false, true) means it failed for another reason or
                                // threw on the host side.
                                bMethodExists = CheckJavaScriptFunctionExist(sFunctionName, context, out bMethodMightExist);
                                // This reduces to "not (exists and not might-exist)", so the
                                // action is skipped only for the (true, false) outcome and a
                                // failed check still leads to an attempt. For example, a check
                                // returning false with the flag true gives !false = true, and the
                                // redefine runs.
                                if (!bMethodExists || (bMethodExists && bMethodMightExist))
                                {
                                    // RedefineJavaScriptFunction catches its own exceptions and
                                    // returns false. A failing name therefore adds to Failed, and
                                    // the loop moves on to the next name.
                                    if (RedefineJavaScriptFunction(sFunctionName, context))
                                    {
                                        iFunctionsSucceeded++;
                                    }
                                    else
                                    {
                                        iFunctionsFailed++;
                                    }
                                }

                                // after redefinition check again to verify; so even if redefinition raised an exception, it might have worked
                                if (bMethodExists && bMethodMightExist) CheckJavaScriptFunctionExist(sFunctionName, context, out bMethodMightExist);
                            }
                        }

                        // The re-check above runs only after the (true, true) outcome, and its
                        // return value is discarded, so it adds log lines but never changes the
                        // counters. For example, list "a;b;c" with a succeeded, b failed and c
                        // reported absent gives Count 3, Succeeded 1, Failed 1.
                        string sInfo1 = string.Format("Fininshed redefine of JavaScript functions. Details: [Count: {0}], [Succeeded: {1}], [Failed: {2}]", iFunctionsCount, iFunctionsSucceeded, iFunctionsFailed);
                        if (Logger.IsInfoEnabled) Logger.Info(sInfo1);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null)
                        {
                            oAuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnContextCreated", HandlerName, sInfo1, string.Join("\n\n", lParamLogTexts)));
                        }
                    }
                    else
                    {
                        // This line is logged whichever gating condition failed, including a null
                        // context, so the log does not show which one stopped the section.
                        string sInfo = "Redefine of JavaScript functions is not configured.";
                        if (Logger.IsInfoEnabled) Logger.Info(sInfo);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null)
                        {
                            oAuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnContextCreated", HandlerName, sInfo, string.Join("\n\n", lParamLogTexts)));
                        }
                    }




                    // Deletion follows the same steps as the redefine section, using
                    // DeleteJavaScriptFunction and its own Enabled and FunctionList options. It
                    // runs after any redefinition has already been applied to the same context.
                    Logger.InfoFormat("Checking if delete of JavaScript functions is configured.");

                    // deletion of JavaScript functions

                    if (context != null && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomRenderProcessHandler-OnContextCreated-DeleteJavascriptFunctions-Enabled")
                        && Config.WindowsClientConfigOptions["BrowserWindow-CustomRenderProcessHandler-OnContextCreated-DeleteJavascriptFunctions-Enabled"].Equals("True", StringComparison.OrdinalIgnoreCase)
                        && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomRenderProcessHandler-OnContextCreated-DeleteJavascriptFunctions-FunctionList")
                        && !string.IsNullOrEmpty(Config.WindowsClientConfigOptions["BrowserWindow-CustomRenderProcessHandler-OnContextCreated-DeleteJavascriptFunctions-FunctionList"]))
                    {
                        // get delimited list
                        string sFunctionList = Config.WindowsClientConfigOptions["BrowserWindow-CustomRenderProcessHandler-OnContextCreated-DeleteJavascriptFunctions-FunctionList"];

                        string sInfo = "Delete of JavaScript functions is configured.";
                        if (Logger.IsInfoEnabled) Logger.Info(sInfo);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null)
                        {
                            oAuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnContextCreated", HandlerName, sInfo, string.Join("\n\n", lParamLogTexts)));
                        }

                        int iFunctionsCount = 0;
                        int iFunctionsSucceeded = 0;
                        int iFunctionsFailed = 0;

                        Logger.InfoFormat("Starting delete of JavaScript functions...");
                        // The same splitting rules apply as for the redefine list. Names are
                        // handled one at a time, so a failing delete does not stop the remaining
                        // names.
                        foreach (string sFunctionName in sFunctionList.Split(new char[] { ';' }))
                        {
                            if (!string.IsNullOrEmpty(sFunctionName))
                            {
                                iFunctionsCount++;
                                bool bMethodExists; bool bMethodMightExist;
                                bMethodExists = CheckJavaScriptFunctionExist(sFunctionName, context, out bMethodMightExist);
                                // Only a check that returned the does-not-exist marker skips the
                                // delete, and that name still adds to Count.
                                if (!bMethodExists || (bMethodExists && bMethodMightExist))
                                {
                                    // Succeeded counts names whose delete statement ran without a
                                    // V8 exception.
                                    if (DeleteJavaScriptFunction(sFunctionName, context))
                                    {
                                        iFunctionsSucceeded++;
                                    }
                                    else
                                    {
                                        iFunctionsFailed++;
                                    }
                                }

                                // after deletion check again to verify; so even if deletion raised an exception, it might have worked
                                if (bMethodExists && bMethodMightExist) CheckJavaScriptFunctionExist(sFunctionName, context, out bMethodMightExist);
                            }
                        }

                        // For this summary, Count minus Succeeded minus Failed is the number of
                        // names skipped because the check reported them absent.
                        string sInfo1 = string.Format("Fininshed delete of JavaScript functions. Details: [Count: {0}], [Succeeded: {1}], [Failed: {2}]", iFunctionsCount, iFunctionsSucceeded, iFunctionsFailed);
                        if (Logger.IsInfoEnabled) Logger.Info(sInfo1);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null)
                        {
                            oAuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnContextCreated", HandlerName, sInfo1, string.Join("\n\n", lParamLogTexts)));
                        }
                    }
                    else
                    {
                        string sInfo = "Delete of JavaScript functions is not configured.";
                        if (Logger.IsInfoEnabled) Logger.Info(sInfo);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null)
                        {
                            oAuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnContextCreated", HandlerName, sInfo, string.Join("\n\n", lParamLogTexts)));
                        }
                    }




                    // Execution comes last, so it sees the context after the redefinitions and
                    // deletions above. If an earlier delete removed a name, evaluating that name
                    // here raises a ReferenceError, and it is counted as Failed.
                    Logger.InfoFormat("Checking if execute of JavaScript functions is configured.");

                    // execution of JavaScript functions

                    if (context != null && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomRenderProcessHandler-OnContextCreated-ExecuteJavascriptFunctions-Enabled")
                        && Config.WindowsClientConfigOptions["BrowserWindow-CustomRenderProcessHandler-OnContextCreated-ExecuteJavascriptFunctions-Enabled"].Equals("True", StringComparison.OrdinalIgnoreCase)
                        && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomRenderProcessHandler-OnContextCreated-ExecuteJavascriptFunctions-FunctionList")
                        && !string.IsNullOrEmpty(Config.WindowsClientConfigOptions["BrowserWindow-CustomRenderProcessHandler-OnContextCreated-ExecuteJavascriptFunctions-FunctionList"]))
                    {
                        // get delimited list
                        string sFunctionList = Config.WindowsClientConfigOptions["BrowserWindow-CustomRenderProcessHandler-OnContextCreated-ExecuteJavascriptFunctions-FunctionList"];

                        string sInfo = "Execute of JavaScript functions is configured.";
                        if (Logger.IsInfoEnabled) Logger.Info(sInfo);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null)
                        {
                            oAuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnContextCreated", HandlerName, sInfo, string.Join("\n\n", lParamLogTexts)));
                        }

                        int iFunctionsCount = 0;
                        int iFunctionsSucceeded = 0;
                        int iFunctionsFailed = 0;

                        Logger.InfoFormat("Starting execute of JavaScript functions...");
                        // Entries are split as in the other two lists, and each one is passed
                        // unchanged to ExecuteJavaScriptFunction.
                        foreach (string sFunctionName in sFunctionList.Split(new char[] { ';' }))
                        {
                            if (!string.IsNullOrEmpty(sFunctionName))
                            {
                                iFunctionsCount++;
                                bool bMethodExists; bool bMethodMightExist;
                                bMethodExists = CheckJavaScriptFunctionExist(sFunctionName, context, out bMethodMightExist);
                                // Same gate as the other sections: only the (true, false) check
                                // outcome prevents the entry from being evaluated.
                                if (!bMethodExists || (bMethodExists && bMethodMightExist))
                                {
                                    // Each entry is evaluated as its own statement, so "init()"
                                    // calls init while a bare "init" only reads the value. Success
                                    // means V8 reported no exception.
                                    if (ExecuteJavaScriptFunction(sFunctionName, context))
                                    {
                                        iFunctionsSucceeded++;
                                    }
                                    else
                                    {
                                        iFunctionsFailed++;
                                    }
                                }

                                // after execution check again to verify the function's presence
                                if (bMethodExists && bMethodMightExist) CheckJavaScriptFunctionExist(sFunctionName, context, out bMethodMightExist);
                            }
                        }

                        // Count minus Succeeded minus Failed again gives the entries skipped after
                        // the check reported them absent.
                        string sInfo1 = string.Format("Fininshed execute of JavaScript functions. Details: [Count: {0}], [Succeeded: {1}], [Failed: {2}]", iFunctionsCount, iFunctionsSucceeded, iFunctionsFailed);
                        if (Logger.IsInfoEnabled) Logger.Info(sInfo1);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null)
                        {
                            oAuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnContextCreated", HandlerName, sInfo1, string.Join("\n\n", lParamLogTexts)));
                        }
                    }
                    else
                    {
                        string sInfo = "Execute of JavaScript functions is not configured.";
                        if (Logger.IsInfoEnabled) Logger.Info(sInfo);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null)
                        {
                            oAuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnContextCreated", HandlerName, sInfo, string.Join("\n\n", lParamLogTexts)));
                        }
                    }




                }
                catch (Exception ex)
                {
                    // Any exception that reaches this point skips the remaining sections for this
                    // context. For example, if the assertion throws, none of the three sections
                    // runs.
                    string text = "An Exception occurred! Details: " + ex.ToString();
                    // Warn receives the exception object. The audit entry gets its full ToString
                    // text after a fixed phrase, plus the parameter texts, so the two sinks record
                    // the same failure in different forms.
                    if (Logger.IsWarnEnabled) Logger.Warn("An Exception occurred!", ex);
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null) oAuditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnContextCreated", HandlerName, text, string.Join("\n\n", lParamLogTexts)));
                }
                finally
                {
                    #region Create Permission Status Logging entry
                    if (iPermissionStatusCode > 0)
                    {
                        // we are already able to log paramters that had been passed to the method
                        string sOptionalParameters = "";
                        try
                        {
                            foreach (string sParamLogText in lParamLogTexts)
                            {
                                sOptionalParameters = sOptionalParameters + "\n\n" + sParamLogText;
                            }
                        }
                        catch { }

                        if (iPermissionStatusCode == 1)
                        {
                            string sPermissionStatusText = string.Format(sPermissionStatusGeneralPattern, "allowed.");
                            if (sPermissionStatusRuleInfo != null && !string.IsNullOrEmpty(sPermissionStatusRuleInfo))
                            {
                                sPermissionStatusText = sPermissionStatusText + "\n\n" + sPermissionStatusRuleInfo;
                            }
                            if (!string.IsNullOrEmpty(sOptionalParameters))
                            {
                                sPermissionStatusText = sPermissionStatusText + sOptionalParameters;
                            }

                            if (Logger.IsInfoEnabled) Logger.Info(sPermissionStatusText);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null)
                            {
                                oAuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, "OnContextCreated", HandlerName,
                                    sPermissionStatusText,
                                    string.Join("\n\n", lParamLogTexts)));
                            }

                        }
                        else if (iPermissionStatusCode == 2)
                        {
                            string sPermissionStatusText = string.Format(sPermissionStatusGeneralPattern, "denied.");
                            if (sPermissionStatusRuleInfo != null && !string.IsNullOrEmpty(sPermissionStatusRuleInfo))
                            {
                                sPermissionStatusText = sPermissionStatusText + "\n\n" + sPermissionStatusRuleInfo;
                            }
                            if (!string.IsNullOrEmpty(sOptionalParameters))
                            {
                                sPermissionStatusText = sPermissionStatusText + sOptionalParameters;
                            }

                            if (Logger.IsInfoEnabled) Logger.Info(sPermissionStatusText);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null)
                            {
                                oAuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, "OnContextCreated", HandlerName,
                                    sPermissionStatusText,
                                    string.Join("\n\n", lParamLogTexts)));
                            }

                        }
                        else if (iPermissionStatusCode == 3)
                        {
                            string sPermissionStatusText = string.Format(sPermissionStatusGeneralPattern, "denied, but experienced failure during execution of actions.") + sOptionalParameters;

                            if (Logger.IsInfoEnabled) Logger.Info(sPermissionStatusText);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null) oAuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnContextCreated", HandlerName, sPermissionStatusText, string.Join("\n\n", lParamLogTexts)));
                        }
                        else if (iPermissionStatusCode == 4)
                        {
                            string sPermissionStatusText = string.Format(sPermissionStatusGeneralPattern, "denied, but experienced failure during execution of actions.") + sOptionalParameters;

                            if (Logger.IsInfoEnabled) Logger.Info(sPermissionStatusText);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null) oAuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnContextCreated", HandlerName, sPermissionStatusText, string.Join("\n\n", lParamLogTexts)));
                        }
                        else if (iPermissionStatusCode == 5)
                        {
                            string sPermissionStatusText = string.Format(sPermissionStatusGeneralPattern, "breached. The identified sitituation should have been avoided by other protective blockings. ") + sOptionalParameters;

                            if (Logger.IsInfoEnabled) Logger.Info(sPermissionStatusText);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null)
                            {
                                oAuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, "OnContextCreated", HandlerName,
                                    sPermissionStatusText,
                                    string.Join("\n\n", lParamLogTexts)));
                            }

                        }

                    }
                    #endregion Create Permission Status Logging entry

                    // Exit is logged and the cache flushed before the exit hooks run, so the audit
                    // trail is complete even when ThrowExceptionAtExit throws. Such an exception
                    // leaves the finally block, skips SleepAtExit and reaches CefSharp, unlike
                    // errors from the try body.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null)
                    {
                        oAuditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnContextCreated", HandlerName, "Exit", null));

                        // Flush is reached both on the normal path and after a caught exception.
                        // It is not reached when an entrance hook threw before the try.
                        oAuditEntryCache.Flush();
                    }

                    // Configurable TestThrowException for testin additional TestThrowException at the exit of the method.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRenderProcessHandler-OnContextCreated", "ThrowExceptionAtExit");

                    // Configurable Delay for the execution to allow for debugging.
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomRenderProcessHandler-OnContextCreated", "SleepAtExit");

                }
            }
        }


        /// <summary>
        /// OnContextReleased .. void OnContextReleased(IBrowser browser, IFrame frame, IV8Context context);
        /// CefSharp for Windows Forms ships it's own v8 wrapper, you will usually never interact with the v8 javascript engine directly.
        /// Use the ExecuteScriptAsync method of IBrowser to execute code on the main frame if you use v8 at all.
        /// The context provided to the this method is created before navigation and will be released prior to the browser is fully destroyed,
        /// no references to the context should be kept after this method is called. Code executed in the ExecuteJavascriptOnLoadFinished is executed in a different v8context.
        /// </summary>
        /// <param name="browser"></param>
        /// <param name="frame"></param>
        /// <param name="context"></param>
        public void OnContextReleased(CefSharp.IBrowser browser, CefSharp.IFrame frame, CefSharp.RenderProcess.IV8Context context)
        {
            // Enter <<MethodName>> method.
            // Exit <<MethodName>> method.
            using (Tracer.GetTracer(Logger))
            {
                // Declare the Dictionary of Parameters that need to be logged for troubleshooting
                // and fill it with parameters. Each parameter is represented by a tuple where
                // tuple.Item1 is the name, tuple.Item2 is the Type and tuple.Item3 is the value.
                // Optionally tuple.Item1 contains the value - possibly updated asynchronously -
                // and tuple.Item3 is null.
                Dictionary<string, Tuple<string, Type, object>> dictParameterList = new Dictionary<string, Tuple<string, Type, object>>();
                // Uses the same per-call structure as OnContextCreated but does no JavaScript
                // work. Apart from tracing, the only effect is recording browser and frame as
                // parameter texts.
                List<string> lParamLogTexts = new List<string>();

                // Initialize AuditEntryCache to log details per method invocation for each individual function invocation
                AuditEntryCache oAuditEntryCache = null;
                // As in OnContextCreated, the cache exists only when auditing is enabled and
                // activated at entry, and every later audit write checks for it.
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated)
                {
                    if (oAuditEntryCache == null)
                    {
                        oAuditEntryCache = new AuditEntryCache();

                        oAuditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnContextReleased", HandlerName, "Entrance", null));

                        // Fixed Insight template; its information strings describe the release
                        // event and are the same on every call.
                        oAuditEntryCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, "OnContextReleased", HandlerName,
                            string.Format("Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}", "OnContextReleased", "void OnContextReleased(IBrowser browser, IFrame frame, IV8Context context)", "BrowserWindow-CustomRenderProcessHandler-OnContextReleased", "Called immediately before the V8 context for a frame is released.", "No references to the context should be kept after this method is called.", "N/A"), null));

                    }
                }

                #region "Configurable" Delay and TestThrowException methods

                // Configurable Delay for the execution to allow for debugging.
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomRenderProcessHandler-OnContextReleased", "SleepAtEntrance");

                // Configurable TestThrowException for testin additional TestThrowException in the execution.
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRenderProcessHandler-OnContextReleased", "ThrowExceptionAtEntrance");

                #endregion

                #region Variables for Permission Status Logging

                int iPermissionStatusCode = 0;
                string sPermissionStatusGeneralPattern = "Rendering context release {0}.";
                string sPermissionStatusRuleInfo = null;

                #endregion

                // The entrance hooks above sit outside this try, so an exception from them skips
                // the Exit entry and Flush. Errors from here on are logged as Warn and swallowed.
                try
                {
                    #region "Configurable" Delay and TestThrowException methods

                    // Configurable TestThrowException for testin additional TestThrowException in the execution.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRenderProcessHandler-OnContextReleased", "ThrowExceptionInExecution");

                    #endregion


                    // make sure Config has been initialized
                    DalneNorAssertException.Assert(Config.WindowsClientConfig != null, "Windows Client configuration is not available!");



                    #region Preparation of the parameter logging

                    // Same precedence as in OnContextCreated: verbose logging on, or auditing
                    // active with a cache.
                    if (Logger.IsVerboseEnabled || Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null)
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                            && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            || Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null)
                        {

                            // dictionary that holds info on parameters that shall be logged. Format: key = address parameter, value = <name, type, value> (<string, Type, object>)
                            dictParameterList.Add("browser", new Tuple<string, Type, object>(null, typeof(CefSharp.IBrowser), browser));
                            // The released context is not recorded, only browser and frame, which
                            // matches what OnContextCreated records for the same frame.
                            dictParameterList.Add("frame", new Tuple<string, Type, object>(null, typeof(CefSharp.IFrame), frame));

                        }
                    }

                    #endregion

                    // Formatting errors are swallowed here, and any texts already produced are
                    // kept.
                    try
                    {
                        foreach (string sKey in dictParameterList.Keys)
                        {
                            if (dictParameterList[sKey] != null && dictParameterList[sKey].Item2 != null)
                            {
                                lParamLogTexts.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomRenderProcessHandler-OnContextReleased", dictParameterList[sKey], null, true));
                            }
                        }
                    }
                    catch { }


                    #region Verbose Logging

                    // Verbose output again requires both the verbose level and DetailLogging equal
                    // to "True" ignoring case.
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                        && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (String sParamLogText in lParamLogTexts)
                        {
                            Logger.Verbose(sParamLogText);
                        }
                    }

                    #endregion

                    #region AuditLogging

                    // One Debug entry per recorded parameter; with auditing active and no
                    // formatting error, that means two entries.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null)
                    {
                        foreach (String sParamLogText in lParamLogTexts)
                        {
                            oAuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnContextReleased", HandlerName, sParamLogText, null));
                        }
                    }

                    #endregion

                }
                catch (Exception ex)
                {
                    // Nothing after the parameter logging acts on the context, so a caught
                    // exception here only loses log output and the method still returns normally.
                    string text = "An Exception occurred! Details: " + ex.ToString();
                    if (Logger.IsWarnEnabled) Logger.Warn("An Exception occurred!", ex);
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null) oAuditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnContextReleased", HandlerName, text, string.Join("\n\n", lParamLogTexts)));
                }
                finally
                {
                    #region Create Permission Status Logging entry
                    if (iPermissionStatusCode > 0)
                    {
                        // we are already able to log paramters that had been passed to the method
                        string sOptionalParameters = "";
                        try
                        {
                            foreach (string sParamLogText in lParamLogTexts)
                            {
                                sOptionalParameters = sOptionalParameters + "\n\n" + sParamLogText;
                            }
                        }
                        catch { }

                        if (iPermissionStatusCode == 1)
                        {
                            string sPermissionStatusText = string.Format(sPermissionStatusGeneralPattern, "allowed.");
                            if (sPermissionStatusRuleInfo != null && !string.IsNullOrEmpty(sPermissionStatusRuleInfo))
                            {
                                sPermissionStatusText = sPermissionStatusText + "\n\n" + sPermissionStatusRuleInfo;
                            }
                            if (!string.IsNullOrEmpty(sOptionalParameters))
                            {
                                sPermissionStatusText = sPermissionStatusText + sOptionalParameters;
                            }

                            if (Logger.IsInfoEnabled) Logger.Info(sPermissionStatusText);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null)
                            {
                                oAuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, "OnContextReleased", HandlerName,
                                    sPermissionStatusText,
                                    string.Join("\n\n", lParamLogTexts)));
                            }

                        }
                        else if (iPermissionStatusCode == 2)
                        {
                            string sPermissionStatusText = string.Format(sPermissionStatusGeneralPattern, "denied.");
                            if (sPermissionStatusRuleInfo != null && !string.IsNullOrEmpty(sPermissionStatusRuleInfo))
                            {
                                sPermissionStatusText = sPermissionStatusText + "\n\n" + sPermissionStatusRuleInfo;
                            }
                            if (!string.IsNullOrEmpty(sOptionalParameters))
                            {
                                sPermissionStatusText = sPermissionStatusText + sOptionalParameters;
                            }

                            if (Logger.IsInfoEnabled) Logger.Info(sPermissionStatusText);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null)
                            {
                                oAuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, "OnContextReleased", HandlerName,
                                    sPermissionStatusText,
                                    string.Join("\n\n", lParamLogTexts)));
                            }

                        }
                        else if (iPermissionStatusCode == 3)
                        {
                            string sPermissionStatusText = string.Format(sPermissionStatusGeneralPattern, "denied, but experienced failure during execution of actions.") + sOptionalParameters;

                            if (Logger.IsInfoEnabled) Logger.Info(sPermissionStatusText);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null) oAuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnContextReleased", HandlerName, sPermissionStatusText, string.Join("\n\n", lParamLogTexts)));
                        }
                        else if (iPermissionStatusCode == 4)
                        {
                            string sPermissionStatusText = string.Format(sPermissionStatusGeneralPattern, "denied, but experienced failure during execution of actions.") + sOptionalParameters;

                            if (Logger.IsInfoEnabled) Logger.Info(sPermissionStatusText);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null) oAuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnContextReleased", HandlerName, sPermissionStatusText, string.Join("\n\n", lParamLogTexts)));
                        }
                        else if (iPermissionStatusCode == 5)
                        {
                            string sPermissionStatusText = string.Format(sPermissionStatusGeneralPattern, "breached. The identified sitituation should have been avoided by other protective blockings. ") + sOptionalParameters;

                            if (Logger.IsInfoEnabled) Logger.Info(sPermissionStatusText);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null)
                            {
                                oAuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, "OnContextReleased", HandlerName,
                                    sPermissionStatusText,
                                    string.Join("\n\n", lParamLogTexts)));
                            }

                        }

                    }
                    #endregion Create Permission Status Logging entry

                    // Exit and Flush come before the exit hooks, so a throw from
                    // ThrowExceptionAtExit escapes only after the audit trail is complete.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null)
                    {
                        oAuditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnContextReleased", HandlerName, "Exit", null));

                        oAuditEntryCache.Flush();
                    }

                    // Configurable TestThrowException for testin additional TestThrowException at the exit of the method.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRenderProcessHandler-OnContextReleased", "ThrowExceptionAtExit");

                    // Configurable Delay for the execution to allow for debugging.
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomRenderProcessHandler-OnContextReleased", "SleepAtExit");

                }
            }
        }



        /// <summary>
        /// OnWebKitInitialized .. void OnWebKitInitialized();
        /// </summary>
        public void OnWebKitInitialized()
        {
            // Enter <<MethodName>> method.
            // Exit <<MethodName>> method.
            using (Tracer.GetTracer(Logger))
            {
                // Declare the Dictionary of Parameters that need to be logged for troubleshooting
                // and fill it with parameters. Each parameter is represented by a tuple where
                // tuple.Item1 is the name, tuple.Item2 is the Type and tuple.Item3 is the value.
                // Optionally tuple.Item1 contains the value - possibly updated asynchronously -
                // and tuple.Item3 is null.
                Dictionary<string, Tuple<string, Type, object>> dictParameterList = new Dictionary<string, Tuple<string, Type, object>>();
                // WebKit initialization has no arguments, and nothing in this method adds to
                // dictParameterList, so this list stays empty. Every audit entry below therefore
                // passes an empty string from string.Join as its last argument.
                List<string> lParamLogTexts = new List<string>();

                // Initialize AuditEntryCache to log details per method invocation for each individual function invocation
                AuditEntryCache oAuditEntryCache = null;
                // As in the other hooks, a cache is made only when auditing is enabled and
                // activated at entry.
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated)
                {
                    if (oAuditEntryCache == null)
                    {
                        oAuditEntryCache = new AuditEntryCache();

                        oAuditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnWebKitInitialized", HandlerName, "Entrance", null));

                        // Fixed Insight template with "-" in the extra-information slot; the text
                        // is the same on every call.
                        oAuditEntryCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, "OnWebKitInitialized", HandlerName,
                            string.Format("Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}", "OnWebKitInitialized", "void OnWebKitInitialized()", "BrowserWindow-CustomRenderProcessHandler-OnWebKitInitialized", "Called after WebKit has been initialized.", "-", "N/A"), null));

                    }
                }

				#region "Configurable" Delay and TestThrowException methods

				// Configurable Delay for the execution to allow for debugging.
				HelperMethods.ConfiguredDelay("BrowserWindow-CustomRenderProcessHandler-OnWebKitInitialized", "SleepAtEntrance");

				// Configurable TestThrowException for testin additional TestThrowException in the execution.
				HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRenderProcessHandler-OnWebKitInitialized", "ThrowExceptionAtEntrance");

                #endregion

				#region Variables for Permission Status Logging

				int iPermissionStatusCode = 0;
				string sPermissionStatusGeneralPattern = "WebKit initialization {0}.";
				string sPermissionStatusRuleInfo = null;

				#endregion

				// Only the code inside this try is covered by the catch below; the entrance hooks
				// above are not.
				try
                {
                    #region "Configurable" Delay and TestThrowException methods

                    // Configurable TestThrowException for testin additional TestThrowException in the execution.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRenderProcessHandler-OnWebKitInitialized", "ThrowExceptionInExecution");

                    #endregion


                    // make sure Config has been initialized
                    DalneNorAssertException.Assert(Config.WindowsClientConfig != null, "Windows Client configuration is not available!");



                    #region Preparation of the parameter logging

                    if (Logger.IsVerboseEnabled || Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null)
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                            && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            || Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated)
                        {
                        }
                    }

                    #endregion

                    // The dictionary is empty, so the loop body does not run and lParamLogTexts
                    // remains empty.
                    try
                    {
                        foreach (string sKey in dictParameterList.Keys)
                        {
                            if (dictParameterList[sKey] != null && dictParameterList[sKey].Item2 != null)
                            {
                                lParamLogTexts.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomRenderProcessHandler-OnWebKitInitialized", dictParameterList[sKey], null, true));
                            }
                        }
                    }
                    catch { }


                    #region Verbose Logging

                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                        && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (String sParamLogText in lParamLogTexts)
                        {
                            Logger.Verbose(sParamLogText);
                        }
                    }

                    #endregion

                    #region AuditLogging

                    // No Debug entries are written because the list is empty. The cache then holds
                    // only Entrance, Insight and Exit, plus Warn if an exception was caught.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null)
                    {
                        foreach (String sParamLogText in lParamLogTexts)
                        {
                            oAuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnWebKitInitialized", HandlerName, sParamLogText, null));
                        }
                    }

                    #endregion

                }
                catch (Exception ex)
                {
                    // Caught exceptions are logged as Warn with their full text and not rethrown,
                    // so WebKit initialization continues from CefSharp's side.
                    string text = "An Exception occurred! Details: " + ex.ToString();
                    if (Logger.IsWarnEnabled) Logger.Warn("An Exception occurred!", ex);
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null) oAuditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnWebKitInitialized", HandlerName, text, string.Join("\n\n", lParamLogTexts)));
                }
                finally
				{
					#region Create Permission Status Logging entry
					if (iPermissionStatusCode > 0)
					{
						// we are already able to log paramters that had been passed to the method
						string sOptionalParameters = "";
						try
						{
							foreach (string sParamLogText in lParamLogTexts)
							{
								sOptionalParameters = sOptionalParameters + "\n\n" + sParamLogText;
							}
						}
						catch { }

						if (iPermissionStatusCode == 1)
						{
                            string sPermissionStatusText = string.Format(sPermissionStatusGeneralPattern, "allowed.");
							if (sPermissionStatusRuleInfo != null && !string.IsNullOrEmpty(sPermissionStatusRuleInfo))
							{
								sPermissionStatusText = sPermissionStatusText + "\n\n" + sPermissionStatusRuleInfo;
							}
							if (!string.IsNullOrEmpty(sOptionalParameters))
							{
								sPermissionStatusText = sPermissionStatusText + sOptionalParameters;
							}

							if (Logger.IsInfoEnabled) Logger.Info(sPermissionStatusText);
							if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null)
							{
								oAuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, "OnWebKitInitialized", HandlerName,
                                    sPermissionStatusText,
										string.Join("\n\n", lParamLogTexts)));
							}

						}
						else if (iPermissionStatusCode == 2)
						{
							string sPermissionStatusText = string.Format(sPermissionStatusGeneralPattern, "denied.");
							if (sPermissionStatusRuleInfo != null && !string.IsNullOrEmpty(sPermissionStatusRuleInfo))
							{
								sPermissionStatusText = sPermissionStatusText + "\n\n" + sPermissionStatusRuleInfo;
							}
							if (!string.IsNullOrEmpty(sOptionalParameters))
							{
								sPermissionStatusText = sPermissionStatusText + sOptionalParameters;
							}

							if (Logger.IsInfoEnabled) Logger.Info(sPermissionStatusText);
							if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null)
							{
								oAuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, "OnWebKitInitialized", HandlerName,
                                    sPermissionStatusText,
										string.Join("\n\n", lParamLogTexts)));
							}

						}
						else if (iPermissionStatusCode == 3)
						{
                            string sPermissionStatusText = string.Format(sPermissionStatusGeneralPattern, "denied, but experienced failure during execution of actions.") + sOptionalParameters;

							if (Logger.IsInfoEnabled) Logger.Info(sPermissionStatusText);
							if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null) oAuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnWebKitInitialized", HandlerName, sPermissionStatusText, string.Join("\n\n", lParamLogTexts)));
						}
						else if (iPermissionStatusCode == 4)
						{
                            string sPermissionStatusText = string.Format(sPermissionStatusGeneralPattern, "denied, but experienced failure during execution of actions.") + sOptionalParameters;

							if (Logger.IsInfoEnabled) Logger.Info(sPermissionStatusText);
							if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null) oAuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnWebKitInitialized", HandlerName, sPermissionStatusText, string.Join("\n\n", lParamLogTexts)));
						}
						else if (iPermissionStatusCode == 5)
						{
                            string sPermissionStatusText = string.Format(sPermissionStatusGeneralPattern, "breached. The identified sitituation should have been avoided by other protective blockings. ") + sOptionalParameters;

                            if (Logger.IsInfoEnabled) Logger.Info(sPermissionStatusText);
							if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null)
							{
								oAuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, "OnWebKitInitialized", HandlerName,
                                    sPermissionStatusText,
										string.Join("\n\n", lParamLogTexts)));
							}

						}

					}
					#endregion Create Permission Status Logging entry

					// As in the other hooks, Exit and Flush come before the exit hooks so that the
					// audit trail is complete even if those hooks throw.
					if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && oAuditEntryCache != null)
					{
						oAuditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnWebKitInitialized", HandlerName, "Exit", null));

						oAuditEntryCache.Flush();
					}

					// Configurable TestThrowException for testin additional TestThrowException at the exit of the method.
					HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRenderProcessHandler-OnWebKitInitialized", "ThrowExceptionAtExit");

					// Configurable Delay for the execution to allow for debugging.
					HelperMethods.ConfiguredDelay("BrowserWindow-CustomRenderProcessHandler-OnWebKitInitialized", "SleepAtExit");

				}
            }
		}



        #endregion

        #region "Methods" - Internal technical methods of this class

        /// <summary>
        /// Function that checks if the provided function name exists in global scope
        /// </summary>
        /// <param name="sFunctionName"></param>
        /// <param name="oContext"></param>
        /// <param name="bMethodMightExist"></param>
        /// <returns></returns>
        private bool CheckJavaScriptFunctionExist(string sFunctionName, CefSharp.RenderProcess.IV8Context oContext, out bool bMethodMightExist)
        {
            using (Tracer.GetTracer(Logger))
            {
                // Defaults to true so that every exit path, including an exception raised before
                // any branch assigns it, leaves the caller treating the name as possibly present.
                bMethodMightExist = true;

                try
                {
                    Logger.InfoFormat("Check presence of JavaScript function '{0}'", sFunctionName);
                    // The name is inserted unquoted, so it must be a valid JavaScript expression.
                    // For "fetch" the script becomes: if (typeof fetch !== 'redefined') { } else {
                    // throw 'Function does not exist!'; }. A name that is not a valid expression
                    // makes Execute fail with a syntax error and ends in the generic failure
                    // branch.
                    string sCode = "if (typeof " + sFunctionName + " !== 'redefined') { } else { throw 'Function does not exist!'; }";
                    CefSharp.RenderProcess.V8Exception oException = null;
                    // Execute returns false when the script raised an error, and then fills
                    // oException. The marker thrown by the script's else branch is the only thing
                    // that separates "does not exist" from any other failure.
                    if (!oContext.Execute(sCode, "about:blank", 0, out oException))
                    {
                        // The match is a substring test on the V8 message, so the marker text here
                        // and the one in the script above must stay identical.
                        if (oException != null && oException.Message.Contains("Function does not exist!"))
                        {
                            Logger.InfoFormat("Check presence of JavaScript function '{0}' succeeded. Result: Function does not exist.", sFunctionName);
                            // (true, false) is the only outcome that makes OnContextCreated skip
                            // the action for this name.
                            bMethodMightExist = false;
                            return true;
                        }
                        else
                        {
                            // Any other failure, such as a syntax error from a malformed name,
                            // returns (false, true), and the caller then tries the action anyway.
                            Logger.ErrorFormat("Check presence of JavaScript function '{0}' failed without leading to an Exception!", sFunctionName);
                            bMethodMightExist = true;
                            return false;
                        }
                    }
                    else
                    {
                        // A clean run returns (true, true). The caller then performs the action
                        // and repeats this check afterwards, which only adds log lines.
                        Logger.InfoFormat("Check presence of JavaScript function '{0}' succeeded. Result: Function exist.", sFunctionName);
                        bMethodMightExist = true;
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions thrown by Execute itself are logged with only their Message and
                    // reported as (false, true).
                    Logger.ErrorFormat("An Exception occurred when trying to check presence JavaScript function '{0}'! Exception.Message: {1}", sFunctionName, ex.Message);
                    bMethodMightExist = true;
                    return false;
                }
            }
        }

        /// <summary>
        /// Replaces the global name with an empty function by running "name=function(){};". For
        /// example, "fetch" becomes "fetch=function(){};", and after that, calls to fetch in this
        /// context return undefined. Returns true only when Execute reports no V8 exception.
        /// </summary>
        private bool RedefineJavaScriptFunction(string sFunctionName, CefSharp.RenderProcess.IV8Context oContext)
        {
            using (Tracer.GetTracer(Logger))
            {
                try
                {
                    Logger.InfoFormat("Redefine JavaScript function '{0}'", sFunctionName);
                    CefSharp.RenderProcess.V8Exception oException = null;
                    // Outside strict mode, assigning to a read-only property does not throw. A
                    // true result therefore shows that the script ran, not that the value changed.
                    if (!oContext.Execute(sFunctionName + "=function(){};", "about:blank", 0, out oException))
                    {
                        // Both failure branches return false; they differ only in whether a V8
                        // message is available for the log.
                        if (oException != null)
                        {
                            Logger.ErrorFormat("An Exception occurred when trying to redefine JavaScript function '{0}'! Exception.Message: {1}", sFunctionName, oException.Message);
                            return false;
                        }
                        else
                        {
                            Logger.ErrorFormat("Redefine of JavaScript function '{0}' failed without leading to an Exception!", sFunctionName);
                            return false;
                        }
                    }
                    else
                    {
                        Logger.InfoFormat("Redefine of JavaScript function '{0}' succeeded.", sFunctionName);
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    // Host-side exceptions are caught here so that the caller's loop can continue
                    // with the next name.
                    Logger.ErrorFormat("An Exception occurred when trying to redefine JavaScript function '{0}'! Exception.Message: {1}", sFunctionName, ex.Message);
                    return false;
                }
            }
        }

        /// <summary>
        /// Runs "delete name;" in the context; for example, "fetch" becomes "delete fetch;". The
        /// delete statement's own boolean result is not read, so true only means V8 reported no
        /// exception.
        /// </summary>
        private bool DeleteJavaScriptFunction(string sFunctionName, CefSharp.RenderProcess.IV8Context oContext)
        {
            using (Tracer.GetTracer(Logger))
            {
                try
                {
                    Logger.InfoFormat("Delete JavaScript function '{0}'", sFunctionName);
                    CefSharp.RenderProcess.V8Exception oException = null;
                    // In non-strict code, deleting an undeclared name or a var-declared binding
                    // does not throw. This path can therefore return true in those cases as well.
                    if (!oContext.Execute("delete " + sFunctionName + ";", "about:blank", 0, out oException))
                    {
                        if (oException != null)
                        {
                            Logger.ErrorFormat("An Exception occurred when trying to delete JavaScript function '{0}'! Exception.Message: {1}", sFunctionName, oException.Message);
                            return false;
                        }
                        else
                        {
                            Logger.ErrorFormat("Delete of JavaScript function '{0}' failed without leading to an Exception!", sFunctionName);
                            return false;
                        }
                    }
                    else
                    {
                        Logger.InfoFormat("Delete of JavaScript function '{0}' succeeded.", sFunctionName);
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    // As with redefinition, host-side failures turn into false, and the caller
                    // adds them to Failed.
                    Logger.ErrorFormat("An Exception occurred when trying to delete JavaScript function '{0}'! Exception.Message: {1}", sFunctionName, ex.Message);
                    return false;
                }
            }
        }

        /// <summary>
        /// Evaluates the configured entry as one statement by appending ";", and reports only
        /// whether V8 raised an error. Whatever value the expression produces is discarded, because
        /// Execute here returns only a success flag and an exception.
        /// </summary>
        private bool ExecuteJavaScriptFunction(string sFunctionName, CefSharp.RenderProcess.IV8Context oContext)
        {
            using (Tracer.GetTracer(Logger))
            {
                try
                {
                    Logger.InfoFormat("Execute JavaScript function '{0}'", sFunctionName);
                    CefSharp.RenderProcess.V8Exception oException = null;
                    // The entry is used verbatim, so arguments can be given inline: "init(1)" runs
                    // "init(1);". A bare name is only looked up, which still fails with a
                    // ReferenceError if that name is not defined.
                    if (!oContext.Execute(sFunctionName + ";", "about:blank", 0, out oException))
                    {
                        // Both failure branches return false, so the caller's Failed counter does
                        // not tell a script error apart from an unexplained failure.
                        if (oException != null)
                        {
                            Logger.ErrorFormat("An Exception occurred when trying to execute JavaScript function '{0}'! Exception.Message: {1}", sFunctionName, oException.Message);
                            return false;
                        }
                        else
                        {
                            Logger.ErrorFormat("Execute of JavaScript function '{0}' failed without leading to an Exception!", sFunctionName);
                            return false;
                        }
                    }
                    else
                    {
                        Logger.InfoFormat("Execute of JavaScript function '{0}' succeeded.", sFunctionName);
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from Execute are reduced to their Message in the log and turned
                    // into false, so the caller's loop continues.
                    Logger.ErrorFormat("An Exception occurred when trying to execute JavaScript function '{0}'! Exception.Message: {1}", sFunctionName, ex.Message);
                    return false;
                }
            }
        }




        #endregion

    }
}

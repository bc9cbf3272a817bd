/*
 * Decides whether CefSharp may open a navigation in a new tab or window, and records that
 * decision. Each call first logs an audit entrance entry and a description of the callback. It
 * then runs the configured delay and exception hooks and turns the browser objects and call
 * arguments into log strings. The call then either defers to the base RequestHandler or, by
 * default, cancels the navigation by returning true. Any exception inside the main try also
 * returns true. The finally block always writes the Exit audit entry, flushes the audit cache and
 * runs the exit hooks. The strings gathered in returnStringList are attached as detail to almost
 * every later audit entry.
 */
using System;
using System.Collections.Generic;
using CefSharp;
using CefSharp.Handler;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem; 
using TeltaNia.Common.Logging;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers
{
    partial class CustomRequestHandler : RequestHandler, IRequestHandler
    {
        /// <summary>
        /// A return value of true cancels the navigation and false lets it proceed in the source
        /// browser's top-level frame. The custom path and both exception handlers always return
        /// true, so false can only come from the base implementation when the default path is
        /// configured.
        /// </summary>
        protected override bool OnOpenUrlFromTab(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string targetUrl, WindowOpenDisposition targetDisposition, bool userGesture)
        {
            // The tracer scope encloses the try, catch and finally, so tracing ends only after the
            // exit hooks have run.
            using (Tracer.GetTracer(Logger))
            {
                #region Code Insight, HelperMethods, Variables
                // Each entry maps a log key to a tuple of (label, declared type, value) that
                // GenerateLogStringGeneric formats. The browser objects get a null label.
                Dictionary<string, Tuple<string, Type, object>> dicForBrowserLogging = new Dictionary<string, Tuple<string, Type, object>>();
                // These formatted strings are reused as the detail text of later audit entries. If
                // no logging gate passes, the list stays empty and string.Join yields an empty
                // string.
                List<string> returnStringList = new List<string>();
                AuditEntryCache auditLogger = null;

                // The audit cache is created only when audit logging is both enabled and
                // activated. Otherwise auditLogger stays null, and every audit statement below is
                // skipped because each one checks auditLogger != null.
                if ((Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated) && auditLogger == null) { auditLogger = new AuditEntryCache(); auditLogger.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnOpenUrlFromTab", HandlerName, "Entrance", null)); }
                if ((Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated) && auditLogger != null)
                {
                    // Six placeholders are filled with fixed text: the name, the signature, the
                    // hook identifier, two description paragraphs and the meaning of the return
                    // value.
                    string str_CodeInsightText = String.Format(
                        "Method Name:\n{0}" +
                        "\n\nMethod Signature:\n{1}" +
                        "\n\nMethod Identifier:\n{2}" +
                        "\n\nMethod information:" +
                        "\n{3}" +
                        "\n\n{4}" +
                        "\n\nReturn Value:\n{5}",
                        "OnOpenUrlFromTab", "bool OnOpenUrlFromTab(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string targetUrl, WindowOpenDisposition targetDisposition, bool userGesture)", "BrowserWindow-CustomRequestHandler-OnOpenUrlFromTab",
                        "Called on the UI thread before OnBeforeBrowse in certain limited cases where navigating a new or different browser might be desirable.",
                        "This includes user-initiated navigation that might open in a special way (e.g. links clicked via middle-click or ctrl + left-click) and certain types of cross-origin navigation initiated from the renderer process (e.g. navigating the top-level frame to/from a file URL).",
                        "Return true to cancel the navigation or false to allow the navigation to proceed in the source browser's top-level frame.");

                    auditLogger.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, "OnOpenUrlFromTab", HandlerName, 
                         "Code Insight" + "\n\n" + str_CodeInsightText,
                        null));
                }        
                
                // These hooks run before the try block. If the entrance hook throws, the exception
                // reaches the caller instead of becoming a true return, and the finally block with
                // its Exit entry and Flush does not run.
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomRequestHandler-OnOpenUrlFromTab", "SleepAtEntrance");
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRequestHandler-OnOpenUrlFromTab", "ThrowExceptionAtEntrance");

                // logDesc has one placeholder, which the finally block fills with an outcome
                // phrase chosen by logDescCount. logAddin1 is appended when it is not empty.
                int logDescCount = 0;
                string logDesc = "Browsing action in new tab/window {0}.";
                string logAddin1 = null;
                #endregion Code Insight, HelperMethods, Variables
                
                try
                {   
                    // This hook sits inside the try, so an exception it throws is caught below,
                    // cancels the navigation and still lets the finally block run.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRequestHandler-OnOpenUrlFromTab", "ThrowExceptionInExecution");
                    
                    #region General Logging
                    // Collection is gated twice. Either verbose logging or auditing must be on,
                    // and then either the DetailLogging option must equal "True"
                    // (case-insensitive) or auditing must be on. With auditing active the
                    // arguments are therefore collected even when DetailLogging is absent.
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditLogger != null))
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditLogger != null))
                        {
                            dicForBrowserLogging.Add("chromiumWebBrowser", new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            dicForBrowserLogging.Add("browser", new Tuple<string, Type, object>(null, typeof(IBrowser), browser));

                            Dictionary<string, object> paramDictionary = new Dictionary<string, object>();
                            // The enum and bool are stored as strings, so the log shows values
                            // such as "True" rather than type names.
                            paramDictionary.Add("TargetUrl", targetUrl);
                            paramDictionary.Add("TargetDisposition", targetDisposition.ToString());
                            paramDictionary.Add("UserGesture", userGesture.ToString());

                            // This dictionary is left empty. It is paired with the parameters so
                            // the formatter receives a (parameters, results) tuple.
                            Dictionary<string, object> resultDictionary = new Dictionary<string, object>();

                            // The label "Parameters" names this group in the generated text, while
                            // the two browser entries are passed without a label.
                            dicForBrowserLogging.Add("parameters", new Tuple<string, Type, object>(
                                "Parameters",
                                typeof(Tuple<Dictionary<string, object>, Dictionary<string, object>>),
                                new Tuple<Dictionary<string, object>, Dictionary<string, object>>(paramDictionary, resultDictionary) )
                            ); 
                        }
                    }
                    
                    // Formatting errors are swallowed so that logging cannot change the navigation
                    // decision. Strings added before the failure stay in the list.
                    try
                    {
                        foreach (var key in dicForBrowserLogging.Keys)
                        {
                            if (dicForBrowserLogging[key] != null)
                            {
                                if (dicForBrowserLogging[key].Item2 != null)
                                {
                                    if (dicForBrowserLogging[key].Item2 != null)
                                    {
                                        returnStringList.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomRequestHandler-OnOpenUrlFromTab", dicForBrowserLogging[key], null, true)); 
                                    }
                                }
                            }
                        }
                    }
                    catch{}
                    
                    // Verbose output needs both verbose logging and DetailLogging set to "True".
                    // If only auditing caused the collection, the strings go to the audit system
                    // alone.
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {   
                        foreach (string str in returnStringList)
                        {
                            Logger.Verbose(str); 
                        }
                    }
                    
                    // Each collected string becomes its own Debug audit entry, and these entries
                    // carry no detail payload.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditLogger != null)
                    {    
                        foreach (string str in returnStringList)
                        {
                            auditLogger.LogAuditEntry(new DAuditEntry(
                                "Debug",
                                "-",
                                HandlerName,
                                "OnOpenUrlFromTab",
                                HandlerName,
                                str,
                                null));
                        }
                    }                                  
                    #endregion General Logging
                    
                    // The value starts as false and is overwritten by whichever branch runs below.
                    bool returnValue = false;

                    #region Executing of functional methodbody

                    // Only an existing option equal to "True", ignoring case, selects the base
                    // behaviour. A missing option or values such as "1" or "yes" fall through to
                    // the custom branch, which cancels the navigation.
                    if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomRequestHandler-OnOpenUrlFromTab-UseDefaultImplementation") && Config.WindowsClientConfigOptions["BrowserWindow-CustomRequestHandler-OnOpenUrlFromTab-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase)))
                    {
                        string str_DebugConfiguredDefaultStatus = "Configured to use default implementation.";
                        if (Logger.IsDebugEnabled) {Logger.Debug(str_DebugConfiguredDefaultStatus); }
                        if ((Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditLogger != null)) {auditLogger.LogAuditEntry(new DAuditEntry("Debug","-",HandlerName,"OnOpenUrlFromTab",HandlerName,str_DebugConfiguredDefaultStatus, string.Join("\n\n", returnStringList))); }
                        
                        // If the base implementation throws, the warning is logged and returnValue
                        // becomes true, so a failure there cancels the navigation.
                        try { returnValue = base.OnOpenUrlFromTab(chromiumWebBrowser, browser, frame, targetUrl, targetDisposition, userGesture); } 
                        catch (Exception e)
                        {
                            string str_WarnDefaultExceptionStatus = String.Format("An Exception ocurred while executing default implementation!", e);
                            if (Logger.IsWarnEnabled) {Logger.Warn(str_WarnDefaultExceptionStatus); }
                            if ((Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditLogger != null)) {auditLogger.LogAuditEntry(new DAuditEntry("Warn","-",HandlerName,"OnOpenUrlFromTab",HandlerName,str_WarnDefaultExceptionStatus, string.Join("\n\n", returnStringList))); }
                            returnValue = true;
                        }

                        // The value formats as "True" or "False", for example "Finished execution
                        // of default implementation. ReturnValue: False".
                        string str_DebugDefaultFinishStatus = String.Format("Finished execution of default implementation. ReturnValue: {0}", returnValue);
                        if (Logger.IsDebugEnabled) {Logger.Debug(str_DebugDefaultFinishStatus); }
                        if ((Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditLogger != null)) {auditLogger.LogAuditEntry(new DAuditEntry("Debug","-",HandlerName,"OnOpenUrlFromTab",HandlerName,str_DebugDefaultFinishStatus, string.Join("\n\n", returnStringList))); }
                    }
                    else
                    {
                        string str_DebugConfiguredCustomStatus = "Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled) {Logger.Debug(str_DebugConfiguredCustomStatus); }
                        if ((Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditLogger != null)) { auditLogger.LogAuditEntry(new DAuditEntry("Debug","-",HandlerName,"OnOpenUrlFromTab",HandlerName, str_DebugConfiguredCustomStatus, string.Join("\n\n", returnStringList))); }
                        
                        try{
                            // The custom behaviour blocks every navigation routed through this
                            // callback, such as middle-click or ctrl-click links, from opening
                            // elsewhere.
                            returnValue = true;
                                                       
                            string str_InfoReturnValueCustomStatus = "Setting returnValue to 'true' to cancel the navigation.";
                            if (Logger.IsInfoEnabled){ Logger.Info(str_InfoReturnValueCustomStatus); }
                            if ((Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditLogger != null)){ auditLogger.LogAuditEntry(new DAuditEntry("Info","-",HandlerName,"OnOpenUrlFromTab",HandlerName,str_InfoReturnValueCustomStatus, string.Join("\n\n", returnStringList))); }
                        }
                        catch(Exception e){
                            string str_WarnCustomExceptionStatus = String.Format("An Exception ocurred while executing custom implementation!", e);
                            if (Logger.IsWarnEnabled) {Logger.Warn(str_WarnCustomExceptionStatus); }
                            if ((Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditLogger != null)) {auditLogger.LogAuditEntry(new DAuditEntry("Warn","-",HandlerName,"OnOpenUrlFromTab",HandlerName,str_WarnCustomExceptionStatus, string.Join("\n\n", returnStringList))); }
                            returnValue = true; 
                        }

                        // This entry carries the same joined detail strings as the other audit
                        // entries in this branch.
                        string str_DebugCustomFinishStatus = String.Format("Finished execution of custom implementation. ReturnValue: {0}", returnValue);
                        if (Logger.IsDebugEnabled) {Logger.Debug(str_DebugCustomFinishStatus); }
                        if ((Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditLogger != null)) {auditLogger.LogAuditEntry(new DAuditEntry("Debug","-",HandlerName,"OnOpenUrlFromTab",HandlerName,str_DebugCustomFinishStatus, string.Join("\n\n", returnStringList))); }
                    }

                    #endregion Executing of functional methodbody 

                    if (returnValue)
                    {
                        if (Logger.IsDebugEnabled) { Logger.Debug("ReturnValue: " + returnValue.ToString()); }
                        return returnValue;
                    }

                    if (Logger.IsDebugEnabled) { Logger.Debug("ReturnValue: " + returnValue.ToString()); }
                    // This line is reached only when returnValue is false, which only the default
                    // branch can produce.
                    return returnValue;
                }
                
                catch (Exception e)
                {
                    // The audit entry gets the full e.ToString() text, while the logger receives
                    // the exception object. Returning true cancels the navigation, and the finally
                    // block still runs before control returns.
                    string str_WarnAdequatepeExceptionText = "An Exception occurred! Details: " + e.ToString();
                    if (Logger.IsWarnEnabled) { Logger.Warn("An Exception occurred!", e); }
                    if ((Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditLogger != null)) { auditLogger.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnOpenUrlFromTab", HandlerName, str_WarnAdequatepeExceptionText, string.Join("\n\n", returnStringList)));}
                    return true;
                }  
                
                finally
                {
                    #region Finally Logging
                    // The count selects the Permission audit outcome: 1 means Allow, 2 Deny, 3 or
                    // 4 Uncertain, and 5 Breach, each with the matching phrase formatted into
                    // logDesc.
                    if (logDescCount > 0)
                    {
                        string returnStringAdd = ""; 
                        // Each collected string is prefixed with two newlines. For example, two
                        // strings "a" and "b" produce "\n\na\n\nb", which is then appended to the
                        // result text.
                        try{ foreach (string str in returnStringList) { returnStringAdd = returnStringAdd + "\n\n" + str; }} catch {}

                        if (logDescCount == 1)
                        {
                            string resultText = string.Format(logDesc, "allowed.");
                            if (!String.IsNullOrEmpty(logAddin1)) { resultText = resultText + "\n\n" + logAddin1; }
                            if (!String.IsNullOrEmpty(returnStringAdd)) {resultText = resultText + returnStringAdd; }
                            
                            if (Logger.IsInfoEnabled) {Logger.Info(resultText);}
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditLogger != null) {auditLogger.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, "OnOpenUrlFromTab", HandlerName, resultText, string.Join("\n\n", returnStringList)));}
                        }
                        else if (logDescCount == 2)
                        {
                            string resultText = string.Format(logDesc, "denied.");
                            if (!String.IsNullOrEmpty(logAddin1)) { resultText = resultText + "\n\n" + logAddin1; }
                            if (!String.IsNullOrEmpty(returnStringAdd)) {resultText = resultText + returnStringAdd; }
                            
                            if (Logger.IsInfoEnabled) {Logger.Info(resultText);}
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditLogger != null) {auditLogger.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, "OnOpenUrlFromTab", HandlerName, resultText, string.Join("\n\n", returnStringList)));} 
                        }
                        
                        else if (logDescCount == 3)
                        { 
                            // Unlike outcomes 1 and 2, the uncertain and breach texts ignore
                            // logAddin1 and append the collected strings directly.
                            string resultText = String.Format(logDesc, "denied, but experienced failure during execution of actions.") + returnStringAdd;
                            if (Logger.IsInfoEnabled) { Logger.Info(resultText); } 
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditLogger != null) { auditLogger.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnOpenUrlFromTab", HandlerName, resultText, string.Join("\n\n", returnStringList)));}
                        }

                        else if (logDescCount == 4)
                        {
                            string resultText = String.Format(logDesc, "denied, but experienced failure during execution of actions.")  + returnStringAdd;
                            if (Logger.IsInfoEnabled) { Logger.Info(resultText); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditLogger != null) { auditLogger.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnOpenUrlFromTab", HandlerName, resultText, string.Join("\n\n", returnStringList)));}
                        }

                        else if (logDescCount == 5)
                        {
                            string resultText = String.Format(logDesc, "breached. The identified sitituation should have been avoided by other protective blockings. ")  + returnStringAdd;
                            if (Logger.IsInfoEnabled) { Logger.Info(resultText); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditLogger != null) { auditLogger.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, "OnOpenUrlFromTab", HandlerName, resultText, string.Join("\n\n", returnStringList)));}
                        }
                    }
                    
                    // Exit is logged before Flush is called, so it belongs to the same batch as
                    // the entries logged earlier in this call.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditLogger != null) { auditLogger.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnOpenUrlFromTab", HandlerName, "Exit", null)); auditLogger.Flush(); }
                    
                    // An exception from the exit hook would leave the finally block and replace
                    // the computed return value. Because the hooks run in this order, a thrown
                    // exception also skips SleepAtExit.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRequestHandler-OnOpenUrlFromTab", "ThrowExceptionAtExit");
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomRequestHandler-OnOpenUrlFromTab", "SleepAtExit");
                    #endregion Finally Logging
                }
            }
        }
    }
}

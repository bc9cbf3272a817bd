/*
 * Adds configurable behaviour and logging to the CefSharp browser lifetime callbacks: popup
 * creation, close requests, browser creation and the moment before a browser is destroyed. Each
 * callback override follows the same sequence. It opens a tracer and optionally an audit entry
 * cache, then runs the configured entrance hooks and collects parameter log strings. Next it runs
 * either the base LifeSpanHandler behaviour or its own branch, chosen by a per-method
 * "UseDefaultImplementation" option. In a finally block it writes the permission and Exit entries,
 * flushes the cache and runs the exit hooks. When nothing is configured, popups are cancelled and
 * close requests return false. A set of public events lets a parent form receive title, status,
 * progress, message box, audit and close requests as object arrays.
 */
using CefSharp;
using CefSharp.Handler;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using AuditSystem = TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers
{
    /// <summary>
    /// Overrides four LifeSpanHandler callbacks. The only state kept across calls is the two
    /// instance fields and the static logger. Every other value, including the audit cache and the
    /// parameter strings, is a local that is built fresh on each callback invocation.
    /// </summary>
    internal class CustomLifeSpanHandler : LifeSpanHandler
    {
        /// <summary>
        /// Shared by every instance of the handler. Its level flags (IsVerboseEnabled,
        /// IsDebugEnabled, IsInfoEnabled, IsWarnEnabled) gate each logger call. IsVerboseEnabled
        /// also decides, together with the detail-logging option, whether parameter strings are
        /// built at all when audit logging is off.
        /// </summary>
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(CustomLifeSpanHandler));

        /// <summary>
        /// Passed as both originType and type on every DAuditEntry this class creates, and as the
        /// third constructor argument in LogToAuditSystem. Changing it changes the origin recorded
        /// for all four callbacks at once.
        /// </summary>
        private string HandlerName = "CustomLifeSpanHandler";

        /// <summary>
        /// One helper per handler instance. It supplies the configured delay and exception hooks
        /// and the parameter formatter. Each call passes a method identifier of the form
        /// "BrowserWindow-CustomLifeSpanHandler-&lt;Method&gt;". That string must stay identical
        /// across all calls inside one method, so that configuration keyed by it reaches every hook
        /// of that method.
        /// </summary>
        private HelperMethods HelperMethods = new HelperMethods();

        /// <summary>
        /// Called before a new popup browser window is created. The return value determines if the popup will be handled by the host application or not.
        /// </summary>
        /// <param name="chromiumWebBrowser">The ChromiumWebBrowser control for which the handler is invoked.</param>
        /// <param name="browser">The Browser for which the handler is invoked.</param>
        /// <param name="frame">The Frame for which the handler is invoked.</param>
        /// <param name="targetUrl">The target URL of the popup browser window resquested to be opened by page content (if any).</param>
        /// <param name="targetFrameName">The target frame name of the popup browser window requested to be opened by page content (if any).</param>
        /// <param name="targetDisposition">The WindowOpenDisposition of the popup attempt.</param>
        /// <param name="userGesture">True if the popup was opened via a user gesture.</param>
        /// <param name="popupFeatures">The popup creation features.</param>
        /// <param name="windowInfo">The IWindowInfo of the popup if it is to be hosted in CEF.</param>
        /// <param name="browserSettings">The browser settings which will applied to the popup browser.</param>
        /// <param name="noJavascriptAccess">True to disable Javascript access into the popup window.</param>
        /// <param name="newBrowser">Set it to your own IWebBrowser implemention (if hosting manually)</param>
        /// <returns>Return true to cancel the popup creation, returning false has no affect for Chrome style browser popups (CefSharpSettings.ShouldUseChromeBrowserStyle = true).</returns>
        /// <remarks><see cref="IsPopup"/> will be true for a popup browser. <see cref="IWebBrowser.MainFrame"/> will be null for two reasons:<br />
        /// 1. the browser has not yet fully been initialized<br />
        /// 2. off-screen browsers that do not have a native window
        /// </remarks>
        protected override bool OnBeforePopup(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string targetUrl, string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings, ref bool noJavascriptAccess, out IWebBrowser newBrowser)
        {
            // The tracer is disposed when this using block ends, which is after the finally block
            // below has run, so the trace covers the exit hooks too. The outcome of this method is
            // as follows. With the default option set to "True", the base class decides. Otherwise
            // the popup is cancelled. Any exception caught inside the try also cancels it.
            using (var _tracer = Tracer.GetTracer(Logger))
            {
                // Maps each parameter name to a tuple of label, declared type and value, which is
                // handed to GenerateLogStringGeneric. The label is null for plain objects and set
                // for grouped values such as "Parameters". The map stays empty unless the logging
                // conditions below hold, in which case the formatting loop adds nothing.
                Dictionary<string, Tuple<string, Type, object>> inputParameters = new Dictionary<string, Tuple<string, Type, object>>();
                // Holds one formatted string per collected parameter. The same list feeds the
                // verbose log, one Debug audit entry each, the joined message1 of later audit
                // entries and the permission message. When it is empty, string.Join yields an
                // empty string.
                List<string> parameterInputStrings = new List<string>();
                // A null value means audit logging is off for this call. Every later audit write
                // also tests this for null besides the two config flags. If the flags turn true
                // after entry without a cache having been created, no write is attempted on a null
                // reference.
                AuditSystem.AuditEntryCache _auditEntryCache = null;

                // The cache is created only when both LogToAuditSystemEnabled and
                // LogToAuditSystemActivated are true at entry. The Entrance and Insight entries
                // are then the first two it receives, ahead of everything the call logs later.
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache == null)
                {
                    _auditEntryCache = new AuditSystem.AuditEntryCache();

                    _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Flow", status: "-", originType: HandlerName, methodName: "OnBeforePopup", type: HandlerName, text: "Entrance", message1: null));
                    // The six placeholders {0} to {5} are filled in order from the object array:
                    // name, signature, identifier, short information, details and return-value
                    // description. A placeholder without a matching array element makes
                    // string.Format throw FormatException. Because this runs outside the try, that
                    // exception would leave the method.
                    _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(
                        level: "Insight",
                        status: "-",
                        originType: HandlerName,
                        methodName: "OnBeforePopup",
                        type: HandlerName,
                        text: string.Format("Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}",
                        new object[] { "OnBeforePopup", "bool OnBeforePopup(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string targetUrl, string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings, ref bool noJavascriptAccess, out IWebBrowser newBrowser)", "BrowserWindow-CustomLifeSpanHandler-OnBeforePopup", "Called before a popup window is created.", "By default the popup (browser) is created in a new native window.", "By default the popup (browser) is opened in a new native window. If you return true then creation of the popup (browser) is cancelled, no further action will occur. Otherwise return false to allow creation of the popup (browser)." }),
                        message1: null));
                }

                // The entrance hooks run before the try. If ConfiguredThrowException throws here,
                // neither the catch nor the finally below runs: no permission or Exit entry is
                // written and Flush is not called, although the using block still disposes the
                // tracer. The delay runs before the throw check.
                this.HelperMethods.ConfiguredDelay(methodIdentifier: "BrowserWindow-CustomLifeSpanHandler-OnBeforePopup", detailIdentifier: "SleepAtEntrance");
                this.HelperMethods.ConfiguredThrowException(methodIdentifier: "BrowserWindow-CustomLifeSpanHandler-OnBeforePopup", detailIdentifier: "ThrowExceptionAtEntrance");

                // Selects the permission entry written in finally. A value of 0 writes none. This
                // method sets only 2, and it does so on every path that cancels the popup, so each
                // cancellation produces a Deny entry and an allowed popup produces no permission
                // entry.
                int permissionIdentifier = 0;
                // The outcome word is substituted for {0} in the finally block when the permission
                // message is built.
                string permissionActionMessageTemplate = "Browser popup {0}.";
                string permissonActionMessalge = null;

                // The out parameter must be definitely assigned before any normal return.
                // Assigning it here, before the try, covers the outer catch's return and every
                // branch that does not set it. It also makes the logged "newBrowser" entry record
                // null.
                newBrowser = null;

                try
                {
                    // This hook runs inside the try. If it throws, the outer catch logs a warning,
                    // sets the Deny identifier and returns true, so the popup is cancelled rather
                    // than the exception reaching CefSharp.
                    this.HelperMethods.ConfiguredThrowException(methodIdentifier: "BrowserWindow-CustomLifeSpanHandler-OnBeforePopup", detailIdentifier: "ThrowExceptionInExecution");

                    // Together with the inner condition, parameters are collected when either
                    // verbose logging and the detail option are both on, or audit logging is
                    // active for this call. For example, with verbose on, the option absent and
                    // audit off, the outer test passes but the inner one fails, so nothing is
                    // collected.
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null))
                    {
                        // The existence check is evaluated first, and && short-circuits, so the
                        // dictionary indexer and Equals are reached only when it passes. The
                        // comparison is ordinal and ignores case: "true" or "TRUE" enable detail
                        // logging, while "yes" or "1" do not.
                        if (
                            (
                                Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") &&
                                Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)
                            ) ||
                            (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null)
                        )
                        {
                            // Dictionary.Add throws ArgumentException on a duplicate key. The
                            // names used here are distinct. Reusing one would throw into the outer
                            // catch, which cancels the popup. The browser, control and frame
                            // objects carry a null label, so their text depends entirely on
                            // GenerateLogStringGeneric.
                            inputParameters.Add("chromiumWebBrowser", new Tuple<string, Type, object>(item1: null, item2: typeof(IWebBrowser), item3: chromiumWebBrowser));
                            inputParameters.Add("browser", new Tuple<string, Type, object>(item1: null, item2: typeof(IBrowser), item3: browser));
                            inputParameters.Add("frame", new Tuple<string, Type, object>(item1: null, item2: typeof(IFrame), item3: frame));
                            // Groups the scalar arguments under one entry. The first dictionary
                            // holds TargetUrl and TargetFrameName, the enum name of
                            // TargetDisposition, and UserGesture and NoJavascriptAccess as "True"
                            // or "False". The second dictionary is empty. noJavascriptAccess is
                            // read here before the base call can change it through ref, so the
                            // incoming value is what gets logged.
                            inputParameters.Add("parameters", new Tuple<string, Type, object>(item1: "Parameters", item2: typeof(Tuple<Dictionary<string, object>, Dictionary<string, object>>), item3: new Tuple<Dictionary<string, object>, Dictionary<string, object>>(item1:
                                new Dictionary<string, object>()
                                {
                                    { "TargetUrl", targetUrl },
                                    { "TargetFrameName", targetFrameName },
                                    { "TargetDisposition", targetDisposition.ToString() },
                                    { "UserGesture", userGesture.ToString() },
                                    { "NoJavascriptAccess", noJavascriptAccess.ToString() },
                                },
                            item2:
                            new Dictionary<string, object>()
                                {
                                })
                                ));
                            // popupFeatures and windowInfo are logged as objects. browserSettings
                            // is not added to the map.
                            inputParameters.Add("popupFeatures", new Tuple<string, Type, object>(item1: null, item2: typeof(IPopupFeatures), item3: popupFeatures));
                            inputParameters.Add("windowInfo", new Tuple<string, Type, object>(item1: null, item2: typeof(IWindowInfo), item3: windowInfo));
                            // The value is still the null assigned before the try, because no
                            // branch has run yet. This entry therefore records the outgoing
                            // browser as null under the label "NewBrowser".
                            inputParameters.Add("newBrowser", new Tuple<string, Type, object>("NewBrowser", typeof(IWebBrowser), item3: newBrowser));
                        }
                    }

                    // The empty catch keeps formatting failures from affecting the popup decision.
                    // If one entry throws, the strings already added stay in the list, the
                    // remaining keys are skipped, and execution continues to the decision logic.
                    try
                    { 
                        foreach(var key in inputParameters.Keys)
                        {
                            if (inputParameters[key] != null && inputParameters[key].Item2 != null && inputParameters[key].Item2 != null)
                            {
                                parameterInputStrings.Add(this.HelperMethods.GenerateLogStringGeneric(methodIdentifier: "BrowserWindow-CustomLifeSpanHandler-OnBeforePopup", tupple: inputParameters[key]));
                            }
                        }
                    }
                    catch
                    {
                        // empty catch
                    }

                    // Writing to the logger requires verbose level and the detail option together.
                    // With audit on, verbose on and the option off, the strings exist but go only
                    // to the audit cache below.
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (var parameterInputString in parameterInputStrings)
                        {
                            Logger.Verbose(parameterInputString);
                        }
                    }

                    // Each parameter string becomes its own Debug audit entry here. The same
                    // strings are also joined with blank lines into message1 of the later entries
                    // in this call.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null)
                    {
                        foreach (var parameterInputString in parameterInputStrings)
                        {
                            _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Debug", status: "-", originType: HandlerName, methodName: "OnBeforePopup", type: HandlerName, text: parameterInputString));
                        }
                    }

                    // Starts as false. Both branches below overwrite it before it is returned.
                    bool returnValue = false;

                    // Only a case-insensitive "True" for this method-specific option selects the
                    // base class. An absent option, a null value or any other text falls through
                    // to the custom branch, which cancels the popup. So with no configuration,
                    // popups are cancelled.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomLifeSpanHandler-OnBeforePopup-UseDefaultImplementation") && Config.WindowsClientConfigOptions["BrowserWindow-CustomLifeSpanHandler-OnBeforePopup-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        var message = "Configured to use default implementation.";
                        if (Logger.IsDebugEnabled) Logger.Debug(message);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Debug", status: "-", originType: HandlerName, methodName: "OnBeforePopup", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                        
                        try
                        {
                            // The base call receives noJavascriptAccess by ref and newBrowser as
                            // out, so it may replace both. Its result is passed back unchanged.
                            // Example: if it returns true, the identifier becomes 2 and a Deny
                            // entry follows. If it returns false, the identifier stays 0 and no
                            // permission entry is written.
                            returnValue =
                            base.OnBeforePopup(chromiumWebBrowser, browser, frame, targetUrl, targetFrameName, targetDisposition, userGesture, popupFeatures, windowInfo, browserSettings, ref noJavascriptAccess, out newBrowser);

                            if (returnValue) permissionIdentifier = 2;
                        }
                        catch (Exception ex)
                        {
                            message = string.Format("An Exception ocurred while executing default implementation!", ex);
                            if (Logger.IsWarnEnabled) Logger.Warn(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Warn", status: "-", originType: HandlerName, methodName: "OnBeforePopup", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                            // A failing base implementation is treated as a cancellation.
                            // returnValue becomes true and the Deny entry is written, so an
                            // exception never lets the popup through.
                            permissionIdentifier = 2; 
                            returnValue = true;
                        }
                        
                        // Reports the final value, including the true substituted when the base
                        // call threw.
                        message = string.Format("Finished execution of default implementation. ReturnValue: {0}", returnValue);
                        if (Logger.IsDebugEnabled) Logger.Debug(message);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Debug", status: "-", originType: HandlerName, methodName: "OnBeforePopup", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));

                    }
                    else
                    {
                        // The custom branch runs whenever the default option is not "True". Its
                        // try block is the place where code deciding on popups lives. Exceptions
                        // from it are caught just below and turned into a cancellation.
                        var message = "Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled) Logger.Debug(message);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Debug", status: "-", originType: HandlerName, methodName: "OnBeforePopup", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));


                        try
                        {
                            #region USER CODE SECTION - BEGIN
                            // The deny identifier is set before anything else in the block. If a
                            // later statement in the block throws, the catch below also sets it,
                            // so the permission entry matches the cancelled result either way.
                            permissionIdentifier = 2;

                            #region USER OPTION BEGIN

                            // True cancels the popup for every target URL and disposition. No
                            // argument is inspected on this path.
                            returnValue = true;

                            // Cancelling supplies no browser to host the popup, so the out value
                            // stays null.
                            newBrowser = null;
                            
                            message = "Setting returnValue to 'true' to cancel the creation of a popup window.";
                            if (Logger.IsInfoEnabled) Logger.Info(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Info", status: "-", originType: HandlerName, methodName: "OnBeforePopup", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                             

                            #endregion USER AREA END
                            #endregion USER CODE SECTION - END
                        }
                        catch (Exception ex)
                        {
                            message = string.Format("An Exception ocurred while executing custom implementation!", ex);
                            if (Logger.IsWarnEnabled) Logger.Warn(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Warn", status: "-", originType: HandlerName, methodName: "OnBeforePopup", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                            permissionIdentifier = 2;
                            // As in the default branch, an exception from the custom code ends in
                            // true and Deny, so the popup is cancelled.
                            returnValue = true;
                        }

                        // Written after the try and catch, so it records the value actually
                        // returned, whether the custom code finished or threw.
                        message = string.Format("Finished execution of custom implementation. ReturnValue: {0}", returnValue);
                        if (Logger.IsDebugEnabled) Logger.Debug(message);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Debug", status: "-", originType: HandlerName, methodName: "OnBeforePopup", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                    }
                    
                    // The return happens inside the try, so the finally block runs after the value
                    // is fixed but before CefSharp receives it. The permission entry, Exit entry,
                    // Flush and exit hooks all follow this line.
                    if (returnValue)
                    {
                        if (Logger.IsDebugEnabled) Logger.Debug("ReturnValue: " + returnValue.ToString());
                        return returnValue;
                    }
                    else
                    {
                        if (Logger.IsDebugEnabled) Logger.Debug("ReturnValue: " + returnValue.ToString());
                        return returnValue;
                    }
                    
                }
                catch (Exception ex)
                {
                    // Catches exceptions from the in-execution hook, parameter collection, branch
                    // logging or audit writes. The audit text carries the full ex.ToString(),
                    // while the logger receives the exception object. Returning true cancels the
                    // popup, and setting 2 makes the finally block log Deny.
                    var message = "An Exception occurred! Details: " + ex.ToString();
                    if (Logger.IsWarnEnabled) Logger.Warn("An Exception occurred!", ex);
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Warn", status: "-", originType: HandlerName, methodName: "OnBeforePopup", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                    permissionIdentifier = 2;
                    return true;
                }
                finally
                {
                    // Runs only when a decision identifier was set. In this method that is 2, on
                    // each cancelling path. The enumeration prefixes every string with a blank
                    // line: for the strings "A" and "B" it becomes "\n\nA\n\nB", which is appended
                    // directly to the message.
                    if (permissionIdentifier > 0)
                    {
                        string parameterInputEnumeration = "";
                        try
                        {
                            foreach (var parameterInputString in parameterInputStrings)
                            {
                                parameterInputEnumeration = parameterInputEnumeration + "\n\n" + parameterInputString;
                            }
                        }
                        catch
                        {
                            // empty catch
                        }
                        if (permissionIdentifier == 1)
                        {
                            var message = string.Format(permissionActionMessageTemplate, "allowed.");
                            if (!string.IsNullOrEmpty(permissonActionMessalge)) message = message + "\n\n" + permissonActionMessalge;
                            if (!string.IsNullOrEmpty(parameterInputEnumeration)) message += parameterInputEnumeration;
                            if (Logger.IsInfoEnabled) Logger.Info(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Permission", status: "Allow", originType: HandlerName, methodName: "OnBeforePopup", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                        }
                        else if (permissionIdentifier == 2)
                        {
                            // The entry is written at level "Permission" with status "Deny". The
                            // text holds the outcome plus the enumerated parameters, and message1
                            // holds the same strings joined. The logger line is written at Info
                            // level even though the result is a denial.
                            var message = string.Format(permissionActionMessageTemplate, "denied.");
                            if (!string.IsNullOrEmpty(permissonActionMessalge)) message = message + "\n\n" + permissonActionMessalge;
                            if (!string.IsNullOrEmpty(parameterInputEnumeration)) message += parameterInputEnumeration;
                            if (Logger.IsInfoEnabled) Logger.Info(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Permission", status: "Deny", originType: HandlerName, methodName: "OnBeforePopup", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                        }
                        else if (permissionIdentifier == 3)
                        {
                            var message = string.Format(permissionActionMessageTemplate, "denied, but experienced failure during execution of actions.") + parameterInputEnumeration;
                            if (Logger.IsInfoEnabled) Logger.Info(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Permission", status: "Uncertain", originType: HandlerName, methodName: "OnBeforePopup", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                        }
                        else if (permissionIdentifier == 4)
                        {
                            var message = string.Format(permissionActionMessageTemplate, "denied, but experienced failure during execution of actions.") + parameterInputEnumeration;
                            if (Logger.IsInfoEnabled) Logger.Info(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Permission", status: "Uncertain", originType: HandlerName, methodName: "OnBeforePopup", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                        }
                        else if (permissionIdentifier == 5)
                        {
                            var message = string.Format(permissionActionMessageTemplate, "breached. The identified sitituation should have been avoided by other protective blockings. ") + parameterInputEnumeration;
                            if (Logger.IsInfoEnabled) Logger.Info(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Permission", status: "Breach", originType: HandlerName, methodName: "OnBeforePopup", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                        }
                    }


                    // The Exit entry is logged before Flush, so it is the last entry in the
                    // flushed batch. Nothing after Flush, such as the exit hooks, reaches the
                    // audit cache.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Flow", status: "-", originType: HandlerName, methodName: "OnBeforePopup", type: HandlerName, text: "Exit", message1: null));
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.Flush();

                    // Because this runs in finally, an exception thrown here replaces the value
                    // already returned or any exception in flight, and the SleepAtExit delay after
                    // it is skipped. The throw check comes before the delay.
                    this.HelperMethods.ConfiguredThrowException(methodIdentifier: "BrowserWindow-CustomLifeSpanHandler-OnBeforePopup", detailIdentifier: "ThrowExceptionAtExit");
                    this.HelperMethods.ConfiguredDelay(methodIdentifier: "BrowserWindow-CustomLifeSpanHandler-OnBeforePopup", detailIdentifier: "SleepAtExit");
                }
            }
        }

        #region Trigger for Parentform

        /// <summary>
        /// Subscribers receive this handler as sender and an object array as the event argument.
        /// Here the array holds one element, the title text, which is null when SetTitleText is
        /// called without arguments.
        /// </summary>
        public event EventHandler<object> SetTitleTextCallback;
        private void SetTitleText(string text = null)
        {
            if (SetTitleTextCallback != null)
            {
                object[] args = new object[] { text };
                SetTitleTextCallback(this, args);
            }
        }

        public event EventHandler<object> SetStatusStripStatusTextCallback;
        /// <summary>
        /// The array holds the text and the wait time boxed as an int, so subscribers must unpack
        /// element 1 as int. Defaults are null text and 0.
        /// </summary>
        private void SetStatusStripStatusText(string text = null, int timeToWait = 0)
        {
            if (SetStatusStripStatusTextCallback != null)
            {
                object[] args = new object[] { text, timeToWait };
                SetStatusStripStatusTextCallback(this, args);
            }
        }

        /// <summary>
        /// This one event is shared by two overloads. The bool overload sends a single bool and the
        /// int overload a single int, so a subscriber must check the element's type.
        /// SetProgressBar() sends true, while SetProgressBar(50) sends 50.
        /// </summary>
        public event EventHandler<object> SetProgressBarCallback;
        private void SetProgressBar(bool progress = true)
        {
            if (SetProgressBarCallback != null)
            {
                object[] args = new object[] { progress };
                SetProgressBarCallback(this, args);
            }
        }


        /// <summary>
        /// Overload resolution picks this method for an int argument, so a numeric progress value
        /// is boxed as int rather than converted to bool.
        /// </summary>
        private void SetProgressBar(int progress)
        {
            if (SetProgressBarCallback != null)
            {
                object[] args = new object[] { progress };
                SetProgressBarCallback(this, args);
            }
        }

        public event EventHandler<object> DisplayMessageBoxCallback;
        /// <summary>
        /// The event is raised only when both message and caption are non-empty. A null or empty
        /// value for either drops the request silently. The array order is message, caption,
        /// buttons, icon, with defaults OK and Warning.
        /// </summary>
        private void DisplayMessageBox(string message, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Warning)
        {
            if (DisplayMessageBoxCallback != null)
            {
                if (!string.IsNullOrEmpty(message) && !string.IsNullOrEmpty(caption))
                {
                    object[] args = new object[] { message, caption, buttons, icon };
                    DisplayMessageBoxCallback(this, args);
                }
            }
        }

        public event EventHandler<object> LogToAuditSystemCallback;
        /// <summary>
        /// An entry is raised only when a subscriber exists, both audit config flags are true, and
        /// level and text are non-empty; status may be empty. HandlerName fills the third
        /// DAuditEntry argument and message1 is null. Any exception, including one thrown by a
        /// subscriber, is swallowed.
        /// </summary>
        private void LogToAuditSystem(string level, string status, string subSource, string module, string text)
        {
            try
            {
                if (LogToAuditSystemCallback != null && Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated)
                {
                    if (!string.IsNullOrEmpty(level))
                    {
                        if (!string.IsNullOrEmpty(text))
                        {
                            object[] args = new object[] { new AuditSystem.DAuditEntry(level, status, HandlerName, subSource, module, text, null) };
                            LogToAuditSystemCallback(this, args);
                        }
                    }
                }
            }
            catch
            {
                // empty catch
            }
        }

        public event EventHandler<object> CloseBrowserCallback;
        /// <summary>
        /// Subscribers receive an empty object array. The close request carries no data beyond the
        /// sender.
        /// </summary>
        private void CloseBrowser()
        {
            if (CloseBrowserCallback != null)
            {
                object[] args = new object[] { };
                CloseBrowserCallback(this, args);
            }
        }


        #endregion

        /// <summary>
        /// Called when a browser has recieved a request to close. This may result directly from a call to <see cref="IBrowserHost.CloseBrowser"/> or indirectly if the browser is a
        /// top-level OS window created by CEF and the user attempts to close the window. This method
        /// will be called after the JavaScript 'onunload' event has been fired. It will not be called
        /// for browsers after the associated OS window has been destroyed (for those browsers it is
        /// no longer possible to cancel the close).<br/>
        /// <br/>
        /// If CEF created an OS window for the browser returning false will send an OS close
        /// notification to the browser window's top-level owner (e.g. WM_CLOSE on Windows).<br/>
        /// If no OS window exists (window rendering disabled) returning false will cause the browser
        /// object to be destroyed immediately. Return true if the browser is parented to another
        /// window and that other window needs to receive close notification via some non-standard
        /// technique.<br/>
        /// <br/>
        /// If an application provides its own top-level window it should handle OS close notifications by calling <see cref="IBrowserHost.CloseBrowser(bool)"/> 
        /// instead of immediately closing (see the example below). This gives CEF an opportunity to process the 'onbeforeunload' event and optionally cancel 
        /// the close before doClose() is called. <br/>
        /// The <see cref="OnBeforeClose"/> method will be called immediately before the browser object is destroyed.
        /// The application should only exit after OnBeforeClose() has been called for all existing browsers.<br/>
        /// <br/>
        /// If the browser represents a modal window and a custom modal loop implementation was provided in RunModal() this 
        /// callback should be used to restore the opener window to a usable state.<br/>
        /// <br/>
        /// By way of example consider what should happen during window close when the browser is parented to an application-provided 
        /// top-level OS window.<br/>
        /// <br/>
        /// 1. User clicks the window close button which sends an OS close notification 
        /// (e.g. WM_CLOSE on Windows, performClose: on OS-X and "delete_event" on Linux).<br/>
        /// 2. Application's top-level window receives the close notification and:<br/>
        ///     A. Calls CefBrowserHost::CloseBrowser(false).<br/>
        ///     B. Cancels the window close.<br/>
        /// 3. JavaScript 'onbeforeunload' handler executes and shows the close confirmation dialog 
        /// (which can be overridden via CefJSDialogHandler::OnBeforeUnloadDialog()).<br/>
        /// 4. User approves the close. <br/>
        /// 5. JavaScript 'onunload' handler executes.<br/>
        /// 6. Application's DoClose() handler is called. Application will:<br/>
        ///     A. Set a flag to indicate that the next close attempt will be allowed.<br/>
        ///     B. Return false.<br/>
        /// 7. CEF sends an OS close notification.<br/>
        /// 8. Application's top-level window receives the OS close notification 
        /// and allows the window to close based on the flag from #6B.<br/>
        /// 9. Browser OS window is destroyed.<br/>
        /// 10. Application's OnBeforeClose() handler is called and the browser object is destroyed.<br/>
        /// 11. Application exits by calling <see cref="Cef.QuitMessageLoop"/> if no other browsers 
        /// exist.
        /// </summary>
        /// <param name="chromiumWebBrowser">The ChromiumWebBrowser control for which the handler is invoked.</param>
        /// <param name="browser">The Browser for which the handler is invoked.</param>
        /// <returns>
        /// For default behaviour return false.
        /// </returns>
        protected override bool DoClose(IWebBrowser chromiumWebBrowser, IBrowser browser)
        {
            // Same sequence as OnBeforePopup. Here the custom branch and every failure path return
            // false, so the close goes ahead with CEF's default handling. The only exception is
            // when the default option is "True" and the base implementation itself returns true.
            using (var _tracer = Tracer.GetTracer(Logger))
            {
                Dictionary<string, Tuple<string, Type, object>> inputParameters = new Dictionary<string, Tuple<string, Type, object>>();
                List<string> parameterInputStrings = new List<string>();
                AuditSystem.AuditEntryCache _auditEntryCache = null;

                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache == null)
                {
                    _auditEntryCache = new AuditSystem.AuditEntryCache();
                    
                    _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Flow", status: "-", originType: HandlerName, methodName: "DoClose", type: HandlerName, text: "Entrance", message1: null));
                    // The Insight text is built by concatenating string literals into the details
                    // argument {4}. Only this argument's content differs in structure from the
                    // other callbacks.
                    _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(
                        level: "Insight",
                        status: "-",
                        originType: HandlerName,
                        methodName: "DoClose",
                        type: HandlerName,
                        text: string.Format("Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}",
                        new object[] { "DoClose", "bool DoClose(IWebBrowser chromiumWebBrowser, IBrowser browser)", "BrowserWindow-CustomLifeSpanHandler-DoClose", "Called when a browser has recieved a request to close.",
"This may result directly from a call to CefBrowserHost::CloseBrowser() or indirectly if the browser is a top-level OS window created by CEF and the user attempts to close the window. This method will be called after the JavaScript 'onunload' event has been fired. It will not be called for browsers after the associated OS window has been destroyed (for those browsers it is no longer possible to cancel the close).\n\n" +
"If CEF created an OS window for the browser returning false will send an OS close notification to the browser window's top-level owner (e.g. WM_CLOSE on Windows). If no OS window exists (window rendering disabled) returning false will cause the browser object to be destroyed immediately. Return true if the browser is parented to another window and that other window needs to receive close notification via some non-standard technique.\n\n" +
"!!IMPORTANT!!: Behaviour of this implementation differs from the default, the WM_CLOSE message is only sent by default for popups (return false), for the main browser we return true to cancel this behaviour.\n\n" +
"If an application provides its own top-level window it should handle OS close notifications by calling CefBrowserHost::CloseBrowser(false) instead of immediately closing (see the example below). This gives CEF an opportunity to process the 'onbeforeunload' event and optionally cancel the close before DoClose() is called.\n\n" +
"The CefLifeSpanHandler::OnBeforeClose() method will be called immediately before the browser object is destroyed. The application should only exit after OnBeforeClose() has been called for all existing browsers.\n\n" +
"If the browser represents a modal window and a custom modal loop implementation was provided in CefLifeSpanHandler::RunModal() this callback should be used to restore the opener window to a usable state.\n\n" +
"By way of example consider what should happen during window close when the browser is parented to an application-provided top-level OS window.\n" +
"1.  User clicks the window close button which sends an OS close notification (e.g. WM_CLOSE on Windows, performClose: on OS-X and 'delete_event' on Linux).\n" +
"2.  Application's top-level window receives the close notification and:\n" +
"    A. Calls CefBrowserHost::CloseBrowser(false).\n" +
"    B. Cancels the window close.\n" +
"3.  JavaScript 'onbeforeunload' handler executes and shows the close confirmation dialog (which can be overridden via CefJSDialogHandler::OnBeforeUnloadDialog()).\n" +
"4.  User approves the close.\n" +
"5.  JavaScript 'onunload' handler executes.\n" +
"6.  Application's DoClose() handler is called. Application will:\n" +
"    A. Set a flag to indicate that the next close attempt will be allowed.\n" +
"    B. Return false.\n" +
"7.  CEF sends an OS close notification.\n" +
"8.  Application's top-level window receives the OS close notification and allows the window to close based on the flag from #6B.\n" +
"9.  Browser OS window is destroyed.\n" +
"10. Application's CefLifeSpanHandler::OnBeforeClose() handler is called and the browser object is destroyed.\n" +
"11. Application exits by calling CefQuitMessageLoop() if no other browsers exist.'", "For default behaviour return false." }),
                        message1: null));
                }

                // The detail identifiers are the same as in the other callbacks. The method
                // identifier is what separates this method's configured delays and exceptions from
                // theirs.
                this.HelperMethods.ConfiguredDelay(methodIdentifier: "BrowserWindow-CustomLifeSpanHandler-DoClose", detailIdentifier: "SleepAtEntrance");
                this.HelperMethods.ConfiguredThrowException(methodIdentifier: "BrowserWindow-CustomLifeSpanHandler-DoClose", detailIdentifier: "ThrowExceptionAtEntrance");

                int permissionIdentifier = 0;
                // The template would be filled in the finally block's permission branches.
                string permissionActionMessageTemplate = "Application close {0}.";
                string permissonActionMessalge = null;

                try
                {
                    // If this hook throws, the outer catch returns false. Unlike OnBeforePopup, a
                    // failure therefore lets the close proceed instead of blocking it.
                    this.HelperMethods.ConfiguredThrowException(methodIdentifier: "BrowserWindow-CustomLifeSpanHandler-DoClose", detailIdentifier: "ThrowExceptionInExecution");

                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null))
                    {
                        if (
                            (
                                Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") &&
                                Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)
                            ) ||
                            (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null)
                        )
                        {
                            // Only the control and browser objects are collected. The formatting
                            // and logging steps below match those in OnBeforePopup.
                            inputParameters.Add("chromiumWebBrowser", new Tuple<string, Type, object>(item1: null, item2: typeof(IWebBrowser), item3: chromiumWebBrowser));
                            inputParameters.Add("browser", new Tuple<string, Type, object>(item1: null, item2: typeof(IBrowser), item3: browser));
                        }
                    }

                    try
                    { 
                        foreach(var key in inputParameters.Keys)
                        {
                            if (inputParameters[key] != null && inputParameters[key].Item2 != null && inputParameters[key].Item2 != null)
                            {
                                parameterInputStrings.Add(this.HelperMethods.GenerateLogStringGeneric(methodIdentifier: "BrowserWindow-CustomLifeSpanHandler-DoClose", tupple: inputParameters[key]));
                            }
                        }
                    }
                    catch
                    {
                        // empty catch
                    }

                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (var parameterInputString in parameterInputStrings)
                        {
                            Logger.Verbose(parameterInputString);
                        }
                    }

                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null)
                    {
                        foreach (var parameterInputString in parameterInputStrings)
                        {
                            _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Debug", status: "-", originType: HandlerName, methodName: "DoClose", type: HandlerName, text: parameterInputString));
                        }
                    }

                    bool returnValue = false;

                    // Any value other than a case-insensitive "True", or a missing option, selects
                    // the custom branch below, which returns false.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomLifeSpanHandler-DoClose-UseDefaultImplementation") && Config.WindowsClientConfigOptions["BrowserWindow-CustomLifeSpanHandler-DoClose-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        var message = "Configured to use default implementation.";
                        if (Logger.IsDebugEnabled) Logger.Debug(message);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Debug", status: "-", originType: HandlerName, methodName: "DoClose", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                        
                        try
                        {
                            // The base result is returned unchanged. If the base call throws, the
                            // catch substitutes false, keeping the close on its default path.
                            returnValue =
                            base.DoClose(chromiumWebBrowser, browser);
                        }
                        catch (Exception ex)
                        {
                            message = string.Format("An Exception ocurred while executing default implementation!", ex);
                            if (Logger.IsWarnEnabled) Logger.Warn(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Warn", status: "-", originType: HandlerName, methodName: "DoClose", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                            returnValue = false;
                        }
                        
                        message = string.Format("Finished execution of default implementation. ReturnValue: {0}", returnValue);
                        if (Logger.IsDebugEnabled) Logger.Debug(message);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Debug", status: "-", originType: HandlerName, methodName: "DoClose", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));

                    }
                    else
                    {
                        var message = "Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled) Logger.Debug(message);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Debug", status: "-", originType: HandlerName, methodName: "DoClose", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));


                        try
                        {
                            #region USER CODE SECTION - BEGIN

                            #region USER OPTION BEGIN

                            // The branch does not check whether the browser is a popup, so the
                            // main browser and popups are treated alike.
                            returnValue = false;
                            
                            message = "Setting returnValue to 'false' to request default handling.";
                            if (Logger.IsInfoEnabled) Logger.Info(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Info", status: "-", originType: HandlerName, methodName: "DoClose", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                             

                            #endregion USER AREA END
                            #endregion USER CODE SECTION - END
                        }
                        catch (Exception ex)
                        {
                            message = string.Format("An Exception ocurred while executing custom implementation!", ex);
                            if (Logger.IsWarnEnabled) Logger.Warn(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Warn", status: "-", originType: HandlerName, methodName: "DoClose", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                            returnValue = false;
                        }

                        message = string.Format("Finished execution of custom implementation. ReturnValue: {0}", returnValue);
                        if (Logger.IsDebugEnabled) Logger.Debug(message);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Debug", status: "-", originType: HandlerName, methodName: "DoClose", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                    }
                    
                    // The return happens inside the try, so the Exit entry, Flush and exit hooks
                    // in finally run before CEF receives the value.
                    if (returnValue)
                    {
                        if (Logger.IsDebugEnabled) Logger.Debug("ReturnValue: " + returnValue.ToString());
                        return returnValue;
                    }
                    else
                    {
                        if (Logger.IsDebugEnabled) Logger.Debug("ReturnValue: " + returnValue.ToString());
                        return returnValue;
                    }
                    
                }
                catch (Exception ex)
                {
                    // Any exception in the try ends here and yields false, the same value the
                    // custom branch returns. A failure therefore never blocks a close.
                    var message = "An Exception occurred! Details: " + ex.ToString();
                    if (Logger.IsWarnEnabled) Logger.Warn("An Exception occurred!", ex);
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Warn", status: "-", originType: HandlerName, methodName: "DoClose", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                    return false;
                }
                finally
                {
                    if (permissionIdentifier > 0)
                    {
                        string parameterInputEnumeration = "";
                        try
                        {
                            foreach (var parameterInputString in parameterInputStrings)
                            {
                                parameterInputEnumeration = parameterInputEnumeration + "\n\n" + parameterInputString;
                            }
                        }
                        catch
                        {
                            // empty catch
                        }
                        if (permissionIdentifier == 1)
                        {
                            var message = string.Format(permissionActionMessageTemplate, "allowed.");
                            if (!string.IsNullOrEmpty(permissonActionMessalge)) message = message + "\n\n" + permissonActionMessalge;
                            if (!string.IsNullOrEmpty(parameterInputEnumeration)) message += parameterInputEnumeration;
                            if (Logger.IsInfoEnabled) Logger.Info(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Permission", status: "Allow", originType: HandlerName, methodName: "DoClose", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                        }
                        else if (permissionIdentifier == 2)
                        {
                            var message = string.Format(permissionActionMessageTemplate, "denied.");
                            if (!string.IsNullOrEmpty(permissonActionMessalge)) message = message + "\n\n" + permissonActionMessalge;
                            if (!string.IsNullOrEmpty(parameterInputEnumeration)) message += parameterInputEnumeration;
                            if (Logger.IsInfoEnabled) Logger.Info(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Permission", status: "Deny", originType: HandlerName, methodName: "DoClose", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                        }
                        else if (permissionIdentifier == 3)
                        {
                            var message = string.Format(permissionActionMessageTemplate, "denied, but experienced failure during execution of actions.") + parameterInputEnumeration;
                            if (Logger.IsInfoEnabled) Logger.Info(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Permission", status: "Uncertain", originType: HandlerName, methodName: "DoClose", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                        }
                        else if (permissionIdentifier == 4)
                        {
                            var message = string.Format(permissionActionMessageTemplate, "denied, but experienced failure during execution of actions.") + parameterInputEnumeration;
                            if (Logger.IsInfoEnabled) Logger.Info(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Permission", status: "Uncertain", originType: HandlerName, methodName: "DoClose", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                        }
                        else if (permissionIdentifier == 5)
                        {
                            var message = string.Format(permissionActionMessageTemplate, "breached. The identified sitituation should have been avoided by other protective blockings. ") + parameterInputEnumeration;
                            if (Logger.IsInfoEnabled) Logger.Info(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Permission", status: "Breach", originType: HandlerName, methodName: "DoClose", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                        }
                    }


                    // The Exit entry precedes Flush, so it closes the batch for this call.
                    // Exceptions thrown by the exit hook below replace the returned false.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Flow", status: "-", originType: HandlerName, methodName: "DoClose", type: HandlerName, text: "Exit", message1: null));
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.Flush();

                    // Runs in finally. If it throws, the close decision already computed is
                    // discarded, CEF sees an exception, and the SleepAtExit delay does not run.
                    this.HelperMethods.ConfiguredThrowException(methodIdentifier: "BrowserWindow-CustomLifeSpanHandler-DoClose", detailIdentifier: "ThrowExceptionAtExit");
                    this.HelperMethods.ConfiguredDelay(methodIdentifier: "BrowserWindow-CustomLifeSpanHandler-DoClose", detailIdentifier: "SleepAtExit");
                }
            }
        }

        /// <summary>
        /// Called after a new browser is created. 
        /// </summary>
        /// <param name="chromiumWebBrowser">The ChromiumWebBrowser control for which the handler is invoked.</param>
        /// <param name="browser">The Browser for which the handler is invoked.</param>
        protected override void OnAfterCreated(IWebBrowser chromiumWebBrowser, IBrowser browser)
        {
            // Same sequence as the other callbacks, but with no return value. Exceptions raised by
            // the base class or the custom branch are caught and logged, so only the entrance and
            // exit hooks outside the try can throw out of this method.
            using (var _tracer = Tracer.GetTracer(Logger))
            {
                Dictionary<string, Tuple<string, Type, object>> inputParameters = new Dictionary<string, Tuple<string, Type, object>>();
                List<string> parameterInputStrings = new List<string>();
                AuditSystem.AuditEntryCache _auditEntryCache = null;

                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache == null)
                {
                    _auditEntryCache = new AuditSystem.AuditEntryCache();
                    
                    _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Flow", status: "-", originType: HandlerName, methodName: "OnAfterCreated", type: HandlerName, text: "Entrance", message1: null));
                    _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(
                        level: "Insight",
                        status: "-",
                        originType: HandlerName,
                        methodName: "OnAfterCreated",
                        type: HandlerName,
                        text: string.Format("Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}",
                        new object[] { "OnAfterCreated", "void OnAfterCreated(IWebBrowser chromiumWebBrowser, IBrowser browser)", "BrowserWindow-CustomLifeSpanHandler-OnAfterCreated", "Called after a new browser is created.", "-", "N/A" }),
                        message1: null));
                }

                this.HelperMethods.ConfiguredDelay(methodIdentifier: "BrowserWindow-CustomLifeSpanHandler-OnAfterCreated", detailIdentifier: "SleepAtEntrance");
                this.HelperMethods.ConfiguredThrowException(methodIdentifier: "BrowserWindow-CustomLifeSpanHandler-OnAfterCreated", detailIdentifier: "ThrowExceptionAtEntrance");

                int permissionIdentifier = 0;
                // The template would be filled in the finally block's permission branches.
                string permissionActionMessageTemplate = "New Browser created {0}.";
                string permissonActionMessalge = null;

                try
                {
                    // If this throws, the outer catch logs a warning and returns normally, so
                    // browser creation is not interrupted by the injected exception.
                    this.HelperMethods.ConfiguredThrowException(methodIdentifier: "BrowserWindow-CustomLifeSpanHandler-OnAfterCreated", detailIdentifier: "ThrowExceptionInExecution");

                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null))
                    {
                        if (
                            (
                                Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") &&
                                Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)
                            ) ||
                            (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null)
                        )
                        {
                            // Only the control and browser objects are collected, under the same
                            // conditions as in OnBeforePopup.
                            inputParameters.Add("chromiumWebBrowser", new Tuple<string, Type, object>(item1: null, item2: typeof(IWebBrowser), item3: chromiumWebBrowser));
                            inputParameters.Add("browser", new Tuple<string, Type, object>(item1: null, item2: typeof(IBrowser), item3: browser));
                        }
                    }

                    try
                    { 
                        foreach(var key in inputParameters.Keys)
                        {
                            if (inputParameters[key] != null && inputParameters[key].Item2 != null && inputParameters[key].Item2 != null)
                            {
                                parameterInputStrings.Add(this.HelperMethods.GenerateLogStringGeneric(methodIdentifier: "BrowserWindow-CustomLifeSpanHandler-OnAfterCreated", tupple: inputParameters[key]));
                            }
                        }
                    }
                    catch
                    {
                        // empty catch
                    }

                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (var parameterInputString in parameterInputStrings)
                        {
                            Logger.Verbose(parameterInputString);
                        }
                    }

                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null)
                    {
                        foreach (var parameterInputString in parameterInputStrings)
                        {
                            _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Debug", status: "-", originType: HandlerName, methodName: "OnAfterCreated", type: HandlerName, text: parameterInputString));
                        }
                    }

                    // A case-insensitive "True" runs the base class. Any other value, or a missing
                    // option, runs the custom branch, which only logs.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomLifeSpanHandler-OnAfterCreated-UseDefaultImplementation") && Config.WindowsClientConfigOptions["BrowserWindow-CustomLifeSpanHandler-OnAfterCreated-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        var message = "Configured to use default implementation.";
                        if (Logger.IsDebugEnabled) Logger.Debug(message);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Debug", status: "-", originType: HandlerName, methodName: "OnAfterCreated", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                        
                        try
                        {
                            // A base exception is logged at Warn and swallowed, and the "Finished"
                            // message is still logged afterwards.
                            base.OnAfterCreated(chromiumWebBrowser, browser);
                        }
                        catch (Exception ex)
                        {
                            message = string.Format("An Exception ocurred while executing default implementation!", ex);
                            if (Logger.IsWarnEnabled) Logger.Warn(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Warn", status: "-", originType: HandlerName, methodName: "OnAfterCreated", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                        }
                        
                        message = string.Format("Finished execution of default implementation.");
                        if (Logger.IsDebugEnabled) Logger.Debug(message);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Debug", status: "-", originType: HandlerName, methodName: "OnAfterCreated", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));

                    }
                    else
                    {
                        var message = "Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled) Logger.Debug(message);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Debug", status: "-", originType: HandlerName, methodName: "OnAfterCreated", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));


                        try
                        {
                            #region USER CODE SECTION - BEGIN

                            #region USER OPTION BEGIN

                            // The branch takes no action on the new browser. Code added here runs
                            // inside the try, so an exception from it is logged as a warning and
                            // does not reach CEF.
                            message = "Nothing to do.";
                            if (Logger.IsInfoEnabled) Logger.Info(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Info", status: "-", originType: HandlerName, methodName: "OnAfterCreated", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                             

                            #endregion USER AREA END
                            #endregion USER CODE SECTION - END
                        }
                        catch (Exception ex)
                        {
                            message = string.Format("An Exception ocurred while executing custom implementation!", ex);
                            if (Logger.IsWarnEnabled) Logger.Warn(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Warn", status: "-", originType: HandlerName, methodName: "OnAfterCreated", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                        }

                        message = string.Format("Finished execution of custom implementation.");
                        if (Logger.IsDebugEnabled) Logger.Debug(message);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Debug", status: "-", originType: HandlerName, methodName: "OnAfterCreated", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                    }
                    
                    // This return is inside the try, so the finally block (Exit entry, Flush, exit
                    // hooks) runs after it.
                    return;
                }
                catch (Exception ex)
                {
                    // Logs the full exception text to the audit cache and the exception object to
                    // the logger, then returns normally.
                    var message = "An Exception occurred! Details: " + ex.ToString();
                    if (Logger.IsWarnEnabled) Logger.Warn("An Exception occurred!", ex);
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Warn", status: "-", originType: HandlerName, methodName: "OnAfterCreated", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                    return;
                }
                finally
                {
                    if (permissionIdentifier > 0)
                    {
                        string parameterInputEnumeration = "";
                        try
                        {
                            foreach (var parameterInputString in parameterInputStrings)
                            {
                                parameterInputEnumeration = parameterInputEnumeration + "\n\n" + parameterInputString;
                            }
                        }
                        catch
                        {
                            // empty catch
                        }
                        if (permissionIdentifier == 1)
                        {
                            var message = string.Format(permissionActionMessageTemplate, "allowed.");
                            if (!string.IsNullOrEmpty(permissonActionMessalge)) message = message + "\n\n" + permissonActionMessalge;
                            if (!string.IsNullOrEmpty(parameterInputEnumeration)) message += parameterInputEnumeration;
                            if (Logger.IsInfoEnabled) Logger.Info(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Permission", status: "Allow", originType: HandlerName, methodName: "OnAfterCreated", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                        }
                        else if (permissionIdentifier == 2)
                        {
                            var message = string.Format(permissionActionMessageTemplate, "denied.");
                            if (!string.IsNullOrEmpty(permissonActionMessalge)) message = message + "\n\n" + permissonActionMessalge;
                            if (!string.IsNullOrEmpty(parameterInputEnumeration)) message += parameterInputEnumeration;
                            if (Logger.IsInfoEnabled) Logger.Info(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Permission", status: "Deny", originType: HandlerName, methodName: "OnAfterCreated", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                        }
                        else if (permissionIdentifier == 3)
                        {
                            var message = string.Format(permissionActionMessageTemplate, "denied, but experienced failure during execution of actions.") + parameterInputEnumeration;
                            if (Logger.IsInfoEnabled) Logger.Info(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Permission", status: "Uncertain", originType: HandlerName, methodName: "OnAfterCreated", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                        }
                        else if (permissionIdentifier == 4)
                        {
                            var message = string.Format(permissionActionMessageTemplate, "denied, but experienced failure during execution of actions.") + parameterInputEnumeration;
                            if (Logger.IsInfoEnabled) Logger.Info(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Permission", status: "Uncertain", originType: HandlerName, methodName: "OnAfterCreated", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                        }
                        else if (permissionIdentifier == 5)
                        {
                            var message = string.Format(permissionActionMessageTemplate, "breached. The identified sitituation should have been avoided by other protective blockings. ") + parameterInputEnumeration;
                            if (Logger.IsInfoEnabled) Logger.Info(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Permission", status: "Breach", originType: HandlerName, methodName: "OnAfterCreated", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                        }
                    }


                    // The Exit entry is written before Flush, so it is the final entry of this
                    // call's batch.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Flow", status: "-", originType: HandlerName, methodName: "OnAfterCreated", type: HandlerName, text: "Exit", message1: null));
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.Flush();

                    // An exception thrown here leaves OnAfterCreated even though the body
                    // succeeded, and it skips the exit delay.
                    this.HelperMethods.ConfiguredThrowException(methodIdentifier: "BrowserWindow-CustomLifeSpanHandler-OnAfterCreated", detailIdentifier: "ThrowExceptionAtExit");
                    this.HelperMethods.ConfiguredDelay(methodIdentifier: "BrowserWindow-CustomLifeSpanHandler-OnAfterCreated", detailIdentifier: "SleepAtExit");
                }
            }
        }

        /// <summary>
        /// Called just before a browser is destroyed. Release all references to the browser object and
        /// do not attempt to execute any methods on the browser object (other than <see cref="IWebBrowser.IsDisposed"/>) 
        /// after this callback. If this is a modal window and a custom modal loop implementation was provided
        /// in RunModal() this callback should be used to exit the custom modal loop. See <see cref="DoClose"/>
        /// documentation for additional usage information.
        /// </summary>
        /// <param name="chromiumWebBrowser">The ChromiumWebBrowser control for which the handler is invoked.</param>
        /// <param name="browser">The Browser for which the handler is invoked.</param>
        protected override void OnBeforeClose(IWebBrowser chromiumWebBrowser, IBrowser browser)
        {
            // Same sequence for the callback that runs before a browser is destroyed. The custom
            // branch only logs. Exceptions from the base class, the custom code or the
            // in-execution hook are logged and swallowed, so this method does not block
            // destruction unless an entrance or exit hook throws.
            using (var _tracer = Tracer.GetTracer(Logger))
            {
                Dictionary<string, Tuple<string, Type, object>> inputParameters = new Dictionary<string, Tuple<string, Type, object>>();
                List<string> parameterInputStrings = new List<string>();
                AuditSystem.AuditEntryCache _auditEntryCache = null;

                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache == null)
                {
                    _auditEntryCache = new AuditSystem.AuditEntryCache();
                    
                    _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Flow", status: "-", originType: HandlerName, methodName: "OnBeforeClose", type: HandlerName, text: "Entrance", message1: null));
                    _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(
                        level: "Insight",
                        status: "-",
                        originType: HandlerName,
                        methodName: "OnBeforeClose",
                        type: HandlerName,
                        text: string.Format("Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}",
                        new object[] { "OnBeforeClose", "void OnBeforeClose(IWebBrowser chromiumWebBrowser, IBrowser browser)", "BrowserWindow-CustomLifeSpanHandler-OnBeforeClose", "Called before a CefBrowser window (either the main browser or one of its children)", "-", "N/A" }),
                        message1: null));
                }

                this.HelperMethods.ConfiguredDelay(methodIdentifier: "BrowserWindow-CustomLifeSpanHandler-OnBeforeClose", detailIdentifier: "SleepAtEntrance");
                this.HelperMethods.ConfiguredThrowException(methodIdentifier: "BrowserWindow-CustomLifeSpanHandler-OnBeforeClose", detailIdentifier: "ThrowExceptionAtEntrance");

                int permissionIdentifier = 0;
                // The template would be filled in the finally block's permission branches.
                string permissionActionMessageTemplate = "Before Application Close {0}.";
                string permissonActionMessalge = null;

                try
                {
                    // If this hook throws, the outer catch logs the exception and returns
                    // normally.
                    this.HelperMethods.ConfiguredThrowException(methodIdentifier: "BrowserWindow-CustomLifeSpanHandler-OnBeforeClose", detailIdentifier: "ThrowExceptionInExecution");

                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null))
                    {
                        if (
                            (
                                Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") &&
                                Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)
                            ) ||
                            (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null)
                        )
                        {
                            // The control and browser objects are formatted while the callback is
                            // still running, which is before the destruction that follows it.
                            inputParameters.Add("chromiumWebBrowser", new Tuple<string, Type, object>(item1: null, item2: typeof(IWebBrowser), item3: chromiumWebBrowser));
                            inputParameters.Add("browser", new Tuple<string, Type, object>(item1: null, item2: typeof(IBrowser), item3: browser));
                        }
                    }

                    try
                    { 
                        foreach(var key in inputParameters.Keys)
                        {
                            if (inputParameters[key] != null && inputParameters[key].Item2 != null && inputParameters[key].Item2 != null)
                            {
                                parameterInputStrings.Add(this.HelperMethods.GenerateLogStringGeneric(methodIdentifier: "BrowserWindow-CustomLifeSpanHandler-OnBeforeClose", tupple: inputParameters[key]));
                            }
                        }
                    }
                    catch
                    {
                        // empty catch
                    }

                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (var parameterInputString in parameterInputStrings)
                        {
                            Logger.Verbose(parameterInputString);
                        }
                    }

                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null)
                    {
                        foreach (var parameterInputString in parameterInputStrings)
                        {
                            _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Debug", status: "-", originType: HandlerName, methodName: "OnBeforeClose", type: HandlerName, text: parameterInputString));
                        }
                    }

                    // A case-insensitive "True" runs the base class. Any other value, or a missing
                    // option, takes the custom branch.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomLifeSpanHandler-OnBeforeClose-UseDefaultImplementation") && Config.WindowsClientConfigOptions["BrowserWindow-CustomLifeSpanHandler-OnBeforeClose-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        var message = "Configured to use default implementation.";
                        if (Logger.IsDebugEnabled) Logger.Debug(message);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Debug", status: "-", originType: HandlerName, methodName: "OnBeforeClose", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                        
                        try
                        {
                            // An exception from the base call is logged at Warn and swallowed. The
                            // "Finished" message is still written afterwards.
                            base.OnBeforeClose(chromiumWebBrowser, browser);
                        }
                        catch (Exception ex)
                        {
                            message = string.Format("An Exception ocurred while executing default implementation!", ex);
                            if (Logger.IsWarnEnabled) Logger.Warn(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Warn", status: "-", originType: HandlerName, methodName: "OnBeforeClose", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                        }
                        
                        message = string.Format("Finished execution of default implementation.");
                        if (Logger.IsDebugEnabled) Logger.Debug(message);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Debug", status: "-", originType: HandlerName, methodName: "OnBeforeClose", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));

                    }
                    else
                    {
                        var message = "Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled) Logger.Debug(message);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Debug", status: "-", originType: HandlerName, methodName: "OnBeforeClose", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));


                        try
                        {
                            #region USER CODE SECTION - BEGIN

                            #region USER OPTION BEGIN

                            // No cleanup is performed here. Code added to this block runs inside
                            // the try, so an exception from it is logged and swallowed.
                            message = "Nothing to do.";
                            if (Logger.IsInfoEnabled) Logger.Info(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Info", status: "-", originType: HandlerName, methodName: "OnBeforeClose", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                             

                            #endregion USER AREA END
                            #endregion USER CODE SECTION - END
                        }
                        catch (Exception ex)
                        {
                            message = string.Format("An Exception ocurred while executing custom implementation!", ex);
                            if (Logger.IsWarnEnabled) Logger.Warn(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Warn", status: "-", originType: HandlerName, methodName: "OnBeforeClose", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                        }

                        message = string.Format("Finished execution of custom implementation.");
                        if (Logger.IsDebugEnabled) Logger.Debug(message);
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Debug", status: "-", originType: HandlerName, methodName: "OnBeforeClose", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                    }
                    
                    // This return is inside the try, so the finally block runs next and flushes
                    // this call's audit entries.
                    return;
                }
                catch (Exception ex)
                {
                    // Records the full exception text in the audit cache, passes the exception
                    // object to the logger, and returns without rethrowing.
                    var message = "An Exception occurred! Details: " + ex.ToString();
                    if (Logger.IsWarnEnabled) Logger.Warn("An Exception occurred!", ex);
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Warn", status: "-", originType: HandlerName, methodName: "OnBeforeClose", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                    return;
                }
                finally
                {
                    if (permissionIdentifier > 0)
                    {
                        string parameterInputEnumeration = "";
                        try
                        {
                            foreach (var parameterInputString in parameterInputStrings)
                            {
                                parameterInputEnumeration = parameterInputEnumeration + "\n\n" + parameterInputString;
                            }
                        }
                        catch
                        {
                            // empty catch
                        }
                        if (permissionIdentifier == 1)
                        {
                            var message = string.Format(permissionActionMessageTemplate, "allowed.");
                            if (!string.IsNullOrEmpty(permissonActionMessalge)) message = message + "\n\n" + permissonActionMessalge;
                            if (!string.IsNullOrEmpty(parameterInputEnumeration)) message += parameterInputEnumeration;
                            if (Logger.IsInfoEnabled) Logger.Info(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Permission", status: "Allow", originType: HandlerName, methodName: "OnBeforeClose", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                        }
                        else if (permissionIdentifier == 2)
                        {
                            var message = string.Format(permissionActionMessageTemplate, "denied.");
                            if (!string.IsNullOrEmpty(permissonActionMessalge)) message = message + "\n\n" + permissonActionMessalge;
                            if (!string.IsNullOrEmpty(parameterInputEnumeration)) message += parameterInputEnumeration;
                            if (Logger.IsInfoEnabled) Logger.Info(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Permission", status: "Deny", originType: HandlerName, methodName: "OnBeforeClose", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                        }
                        else if (permissionIdentifier == 3)
                        {
                            var message = string.Format(permissionActionMessageTemplate, "denied, but experienced failure during execution of actions.") + parameterInputEnumeration;
                            if (Logger.IsInfoEnabled) Logger.Info(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Permission", status: "Uncertain", originType: HandlerName, methodName: "OnBeforeClose", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                        }
                        else if (permissionIdentifier == 4)
                        {
                            var message = string.Format(permissionActionMessageTemplate, "denied, but experienced failure during execution of actions.") + parameterInputEnumeration;
                            if (Logger.IsInfoEnabled) Logger.Info(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Permission", status: "Uncertain", originType: HandlerName, methodName: "OnBeforeClose", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                        }
                        else if (permissionIdentifier == 5)
                        {
                            var message = string.Format(permissionActionMessageTemplate, "breached. The identified sitituation should have been avoided by other protective blockings. ") + parameterInputEnumeration;
                            if (Logger.IsInfoEnabled) Logger.Info(message);
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Permission", status: "Breach", originType: HandlerName, methodName: "OnBeforeClose", type: HandlerName, text: message, message1: string.Join("\n\n", parameterInputStrings)));
                        }
                    }


                    // The Exit entry goes in before Flush, so it ends this call's batch. Anything
                    // logged after Flush is not part of it.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.LogAuditEntry(new AuditSystem.DAuditEntry(level: "Flow", status: "-", originType: HandlerName, methodName: "OnBeforeClose", type: HandlerName, text: "Exit", message1: null));
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && _auditEntryCache != null) _auditEntryCache.Flush();

                    // An exception thrown by this finally-block hook propagates to CEF and skips
                    // the SleepAtExit delay that follows.
                    this.HelperMethods.ConfiguredThrowException(methodIdentifier: "BrowserWindow-CustomLifeSpanHandler-OnBeforeClose", detailIdentifier: "ThrowExceptionAtExit");
                    this.HelperMethods.ConfiguredDelay(methodIdentifier: "BrowserWindow-CustomLifeSpanHandler-OnBeforeClose", detailIdentifier: "SleepAtExit");
                }
            }
        }
    }
}

using CefSharp;
using CefSharp.Handler;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.BrowserCommon;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using Tuple = System.Tuple;
using System.Windows.Forms;
using EventArgs = System.EventArgs;


namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers
{
    /// <summary>
    /// Answers the CefSharp permission callbacks for the embedded browser. The
    /// WindowsClientConfigOptions keys decide what each override does: delegate to the base
    /// PermissionHandler, answer the callback directly, or return false so the browser applies its
    /// own default. Every run is logged through log4net and, when auditing is on, buffered into an
    /// AuditEntryCache that is flushed once in the finally block.
    /// </summary>
    internal class CustomPermissionHandler : PermissionHandler
    {
        #region Instance Fields
        /// <summary>
        /// Used as the source name in every DAuditEntry from this handler, so audit entries can be
        /// filtered by handler.
        /// </summary>
        private string HandlerName = "CustomPermissionHandler";
        /// <summary>
        /// One HelperMethods instance per handler, shared by all three overrides for delays,
        /// configured exceptions and log formatting.
        /// </summary>
        private HelperMethods HelperMethods = new HelperMethods();
        #endregion

        #region Events

        //Add any methods you wish to pass down from BrowserWindow here
        //You can also invoke parent window methods being within the scope of this file by invoking an event you create here within your Browser window and subscribing to it in your BrowserWindow.cs
        #region SetTitleTextCallback

        public event EventHandler<object> SetTitleTextCallback;

        private void SetTitleText(string text = null)
        {
            //Only call if event is subscribed to
            if (SetTitleTextCallback != null)
            {
                // One-element object[]. A null text is passed through as null.
                object[] parameters = {text};
                SetTitleTextCallback(this, parameters);
            }
        }

        #endregion

        #region SetStatusStripStatusTextCallback

        public event EventHandler<object> SetStatusStripStatusTextCallback;

        private void SetStatusStripStatusText(string text = null, int timeToWait = 0)
        {
            //Only call if event is subscribed to
            if (SetStatusStripStatusTextCallback != null)
            {
                // Order is text, then timeToWait, with 0 as the default wait.
                object[] parameters = {text, timeToWait};
                SetStatusStripStatusTextCallback(this, parameters);
            }
        }

        #endregion

        #region SetProgressBarCallback

        public event EventHandler<object> SetProgressBarCallback;

        private void SetProgressBar(bool progress = true)
        {
            //Only call if event is subscribed to
            if (SetProgressBarCallback != null)
            {
                // Both overloads share one event. The subscriber must tell a bool from an int in
                // element 0 by its runtime type.
                object[] parameters = {progress};
                SetProgressBarCallback(this, parameters);
            }
        }

        private void SetProgressBar(int progress)
        {
            //Only call if event is subscribed to
            if (SetProgressBarCallback != null)
            {
                // Element 0 is a boxed int here, unlike the bool overload above.
                object[] parameters = {progress};
                SetProgressBarCallback(this, parameters);
            }
        }

        #endregion

        #region DisplayMessageBoxCallback

        public event EventHandler<object> DisplayMessageBoxCallback;

        /// <summary>
        /// No event is raised when the message or the caption is null or empty, so callers must
        /// supply both.
        /// </summary>
        private void DisplayMessageBox(string message, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Exclamation)
        {
            //Only call if event is subscribed to
            if (DisplayMessageBoxCallback != null && !string.IsNullOrEmpty(message) && !string.IsNullOrEmpty(caption))
            {
                // Subscribers read the array by position: message, caption, buttons, icon.
                object[] parameters = {message, caption, buttons, icon};
                DisplayMessageBoxCallback(this, parameters);
            }
        }

        #endregion

        #region LogToAuditSystemCallback
        
        public event EventHandler<object> LogToAuditSystemCallback;

        /// <summary>
        /// Log via event to AuditSystem in case that AuditSystem is fully configured (for detailed description see DAuditEntry.cs)
        /// </summary>
        /// <param name="level">Log level (e.g. info or warn) (for details see: DAuditEntry.cs)</param>
        /// <param name="status">Just a text to describe the overall result and state of the system, type descriptor shouldn't exceeds 32 characters (for details see: DAuditEntry.cs)</param>
        /// <param name="subSource">Text to description exact function or class which sends audit information, this field is recommended "ClassName->FunctionName" (for details see: DAuditEntry.cs)</param>
        /// <param name="module">Text to description exact solution module which sends audit information (for details see: DAuditEntry.cs)</param>
        /// <param name="text">Free text which can be used to send descriptive details and information (for details see: DAuditEntry.cs)</param>
        private void LogToAuditSystem(string level, string status, string subSource, string module, string text)
        {
            // Audit failures are swallowed so they never reach the browser callback. Nothing is
            // sent unless a subscriber exists, both audit flags are set, and level and text are
            // non-empty.
            try
            {
                // Only call if AuditSystem is fully enabled and activated and also if the event is subscribed
                if (LogToAuditSystemCallback != null && Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && !string.IsNullOrEmpty(level) && !string.IsNullOrEmpty(text))
                {
                    //Generate and add main entry
                    object[] parameters = {new DAuditEntry(level, status, HandlerName, subSource, module, text)};
                    // The subscriber receives an object[] holding one DAuditEntry and must unpack
                    // it by position.
                    LogToAuditSystemCallback(this, parameters);
                }
            }
            catch
            {
                //Ignore (usually not critical)
            }
        }
        
        #endregion

        #region Close BrowserWindow

        ///<summary>
        ///Trigger execution of code in main window (e.g. ToolStripMenuItem.PerformClick())
        ///</summary>
        public event EventHandler<object> CloseBrowserCallback;

        private void CloseBrowser()
        {
            //Only call if event is subscribed to
            if (CloseBrowserCallback != null)
            {
                // An empty array is sent. The subscriber must not index into it.
                object[] parameters = {};
                CloseBrowserCallback(this, parameters);
            }
        }

        #endregion

        #region Delayed response

        ///<summary>
        ///Trigger execution of code in main window and use parameter properties to access requested information
        ///</summary>
        public event EventHandler<object> RequestDelayedCallbackResponseCallback;
            
        #endregion
        
        #endregion

        #region Business Attributes

        #endregion

        #region Core Methods
        #endregion

        #region Helper Methods
        #endregion

        #region Handlers

        //This is a workaround to have an own static Logger instance for every handler
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(CustomPermissionHandler));

        #region OnRequestMediaAccessPermission

        /// <summary>
        /// Called when a page requests permission to access media.<p></p>
        /// With the Chrome runtime, default handling will display the permission request UI.
        /// With the Alloy runtime, default handling will deny the request.
        /// This method will not be called if the '--enable-media-stream' command-line switch is used to grant all permissions.
        /// </summary>
        /// <param name="chromiumWebBrowser">The ChromiumWebBrowser control hosting the browser instance.</param>
        /// <param name="browser">The browser instance where this request originated from.</param>
        /// <param name="frame">The Frame requesting permission access.</param>
        /// <param name="requestingOrigin">The origin that's requesting access to the media device.</param>
        /// <param name="requestedPermissions">
        /// A bitwise mask of the requested media access permissions.<br />
        /// None = 0x0, AudioCapture = 0x1, VideoCapture = 0x2, DesktopAudioCapture = 0x4, DesktopVideoCapture = 0x8.
        /// </param>
        /// <param name="callback">
        /// Callback method to continue or cancel the permission request.<br />
        /// Can be executed either synchronously within the method scope or later asynchronously.
        /// </param>
        /// <returns>
        /// Return true and call <see cref="IMediaAccessCallback.Continue"/> on either this method or at a later time
        /// to continue or cancel the request, otherwise return false to proceed with default handling (see remarks).
        /// </returns>
        protected override bool OnRequestMediaAccessPermission(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string requestingOrigin, MediaAccessPermissionType requestedPermissions, IMediaAccessCallback callback)
        {
            /*
             * Add your logic for BrowserHandler "OnRequestMediaAccessPermission" here:
             * This handler is part of 'PermissionHandler' (https://github.com/cefsharp/CefSharp/blob/master/CefSharp/Handler/PermissionHandler.cs)
             * Parent class and interface: 'IPermissionHandler' (https://github.com/cefsharp/CefSharp/blob/master/CefSharp/IPermissionHandler.cs
             */

            //Log that we entered this method
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                #region PreHandler - Load Configuration and Initialize

                //================
                //Pre-Handler "BrowserWindow-CustomPermissionHandler-OnRequestMediaAccessPermission"
                //================

                //Check configuration and generate auditing variables for logging customized for this method:

                #region Check Configuration and engage auditing log structures based on BrowserWindow configuration

                //Instance dictionaries:
                //Type Check: Dictionary<string, Tuple<string, Type, object>>();
                //This dictionary is used for logging more detailed information if the main window configuration option 'BrowserWindow-BrowserSettings-DetailLogging' has been set to true
                Dictionary<string, Tuple<string, Type, object>> parametersToLog =
                    new Dictionary<string, Tuple<string, Type, object>>();
                List<string> parametersToLogStringList = new List<string>();

                #region Configure Auditing Cache

                //This feature is not optional, usually!
                AuditEntryCache AuditEntryCache = null;
                // The audit cache exists only when both LogToAuditSystemEnabled and
                // LogToAuditSystemActivated are set. Every later audit write also tests the cache
                // for null, so a disabled audit system skips all of them.
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache == null)
                {
                    // Create new audit entry cache to pre-buffer multiple audit entries
                    AuditEntryCache = new AuditEntryCache();

                    // Add start entry
                    AuditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnRequestMediaAccessPermission", HandlerName, "Entrance"));

                    // Add generic insight entry
                    AuditEntryCache
                        .LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, "OnRequestMediaAccessPermission", HandlerName,
                            $"Code Insight\n\n" +
                            $"Method Name:\n{"OnRequestMediaAccessPermission"}\n\n" +
                            $"Method Signature:\n{"bool OnRequestMediaAccessPermission(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string requestingOrigin, MediaAccessPermissionType requestedPermissions, IMediaAccessCallback callback)"}\n\n" +
                            $"Method Identifier:\n{"BrowserWindow-CustomPermissionHandler-OnRequestMediaAccessPermission"}\n\n" +
                            $"Method information:\n{"Called when a page requests permission to access media."}\n\n" +
                            $"{"With the Chrome runtime, default handling will display the permission request UI.With the Alloy runtime, default handling will deny the request.This method will not be called if the '--enable-media-stream' command-line switch is used to grant all permissions."}\n\n" +
                            $"Return Value:\n{"Return true and call CefMediaAccessCallback methods either in this method or at a later time to continue or cancel the request. Return false to proceed with default handling."}"));
                }

                #endregion

                #region Configure debugging and delay options

                //Support adding Delay from Config (e.g. Delay for debugging race conditions)
                //Configured in BrowserCommon.cs
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomPermissionHandler-OnRequestMediaAccessPermission", "SleepAtEntrance");

                //Support adding exceptions based on Configuration (e.g. Debugging situations that should not occur and should be caught)
                //Configured in BrowserCommon.cs
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomPermissionHandler-OnRequestMediaAccessPermission", "ThrowExceptionAtEntrance");

                #endregion

                #endregion

                #endregion
                #region Handler - Implement event handler here

                //================
                //Handler "BrowserWindow-CustomPermissionHandler-OnRequestMediaAccessPermission"
                //================

                //Stores the return value of this method
                //Default: false, except we do define a customDelegate in this method
                bool returnValue = false;

                //Helps to differentiate responses in Auditing log and details
                //"0" means no specific description defined but maybe defined more detailed;
                //"1" means allowed
                //"2" means denied
                //"3" means denied, but experienced exceptions during onward processes (e.g. callback.Respond())
                //"4" means exceptions
                //"5" means persecution risk suspected but was not carried out (potential risk of function in case of security attack)
                //"6..9" means not defined or zero mapping. If a certain type is rquired it should be defined in configuration
                int responseType = 0;

                //Describes the expected auditing response type for this Method with placeholder {0}
                //Means:"Event {0} by default implementation" will result into "Event allowed by deafult implementation"
                string responseTypeMessageDescriptionTemplate = "Media access request {0}.";

                //Auxilary Fields for Auditing and logging
                string responseTypeMessageAdditionalMessage = null;

                try
                {
                    #region ConfiguredThrowException

                    //Support adding exceptions based on Configuration (e.g. Debugging situations that should not occur and should be caught)
                    //Configured in BrowserCommon.cs
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomPermissionHandler-OnRequestMediaAccessPermission", "ThrowExceptionInExecution");

                    #endregion

                    #region ConfiguredLogging

                    // Parameters are collected when verbose logging is on or an audit cache
                    // exists. The inner test then also requires DetailLogging unless auditing is
                    // active.
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null))
                    {
                        // With auditing active, parameters are always gathered, whatever the
                        // DetailLogging setting.
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null))
                        {
                            //This parameter is passed to the method, if it is nullable it might be helpful to mark it as such
                            parametersToLog.Add("chromiumWebBrowser",
                                new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));

                            //This parameter is passed to the method, if it is nullable it might be helpful to mark it as such
                            parametersToLog.Add("browser",
                                new Tuple<string, Type, object>(null, typeof(IBrowser), browser));

                            //This parameter is passed to the method, if it is nullable it might be helpful to mark it as such
                            parametersToLog.Add("frame",
                                new Tuple<string, Type, object>(null, typeof(IFrame), frame));

                            // requestingOrigin.ToString() throws when CefSharp passes a null
                            // origin. That exception skips all decision logic and reaches the
                            // outer catch, which returns true. This dictionary is only built when
                            // verbose logging or auditing is on, so the same input passes silently
                            // otherwise.
                            parametersToLog.Add("parameters",
                            new Tuple<string, Type, object>(
                                "RequestInfo",
                                typeof(Tuple<Dictionary<string, object>, Dictionary<string, object>>),
                                new Tuple<Dictionary<string, object>, Dictionary<string, object>>(
                                    //If you want to add serializable values to the log, add the relevant values to the dictionary here
                                    new Dictionary<string, object>{{ "RequestingOrigin", requestingOrigin.ToString() }, { "RequestedPermissions", requestedPermissions.ToString() }},
                                    //If you want more detailed values added to the log, add them here
                                    new Dictionary<string, object>())));
                            
                            //Add or remove parameters as needed
                        }
                    }

                    #endregion

                    #region Write to log file when log4net verbose logging is enabled and set values for Auditing log and details
                    /*
                     * This Section will handle the logging of custum parameters
                     */

                    try
                    {
                        // Each tuple is rendered to a string once, and the list is reused by every
                        // later log and audit entry in this call. A failure stops the loop,
                        // leaving a partial list, and is swallowed.
                        foreach (string name in parametersToLog.Keys)
                        {
                            // Entries without a Type in Item2 are skipped because the generic
                            // formatter relies on it.
                            if (parametersToLog[name] != null && parametersToLog[name].Item2 != null)
                            {
                                //Generates a string based on input type T (passed as reflection) and object (recall via hashtable)
                                parametersToLogStringList.Add(HelperMethods.GenerateLogStringGeneric(
                                    "BrowserWindow-CustomPermissionHandler-OnRequestMediaAccessPermission",
                                    parametersToLog[name], null, true));
                            }
                        }
                    }
                    catch
                    {
                        //Ignore, this step is only necessary if Verbose-Logging is enabled or there is a not null detail logging for auditing system
                    }

                    //If verbose logging is enabled write a message to the log-file containing information about the parameters
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // Writing to the file needs both verbose logging and DetailLogging "True",
                        // while the audit copy below needs only the audit cache.
                        foreach (string line in parametersToLogStringList)
                        {
                            Logger.Verbose(line);
                        }
                    }

                    // Add audit log entries if logging is enabled
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                    {
                        // One Debug audit entry per parameter line, added before the decision is
                        // made.
                        foreach (string line in parametersToLogStringList)
                        {
                            AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnRequestMediaAccessPermission", HandlerName, line));
                        }
                    }

                    #endregion

                    //Main logic engine, default is false, every other return is provided automatically by the "Handled" events of this method
                    returnValue = false;


                    #region custumImplementationLogicDefinition
                    /*
                     * Define custum logic which might be favourable to be specified in configuration
                     */

                    //This is the definition of custom logic and handling if no default implementation is configured
                    //if no default method is configured to use (see default configuration options BrowserWindow-Custom*-UseDefaultImplementation)
                    //then the custom implementation is used and from there only configered responses are feasible

                    //If configured as the option to use the default method is configured to do so
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomPermissionHandler-OnRequestMediaAccessPermission-UseDefaultImplementation") &&
                        Config.WindowsClientConfigOptions["BrowserWindow-CustomPermissionHandler-OnRequestMediaAccessPermission-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        //Log
                        string debugMsg = $"Configured to use default implementation.";
                        if(Logger.IsDebugEnabled) { Logger.Debug(debugMsg); };

                        // Add debug log entry if logging is enabled
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                        {
                            AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnRequestMediaAccessPermission", HandlerName, debugMsg, string.Join("\n\n", parametersToLogStringList)));
                        }
                        
                        //Get result
                        try
                        {
                            //Generate named reference to method (for better readability and overview)
                            returnValue =
                                base.OnRequestMediaAccessPermission(
                                    chromiumWebBrowser, browser, frame, requestingOrigin, requestedPermissions,
                                    callback);
                        }
                        catch (Exception x)
                        {
                            //Log error
                            string warnMsg = $"An Exception ocurred while executing default implementation!{x}";
                            if(Logger.IsWarnEnabled){Logger.Warn(warnMsg);}

                            // Add warning log entry if logging is enabled
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnRequestMediaAccessPermission", HandlerName, warnMsg, string.Join("\n\n", parametersToLogStringList)));
                            }
                            
                            //Finish with pessimistic status currently only for logging
                            returnValue = true;
                        }
                        
                        //Log
                        string debugMsg2 = $"Finished execution of default implementation. ReturnValue: {returnValue}";
                        if (Logger.IsDebugEnabled) { Logger.Debug(debugMsg2); }
                        
                        // Add debug log entry if logging is enabled
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                        {
                            AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnRequestMediaAccessPermission", HandlerName, debugMsg2, string.Join("\n\n", parametersToLogStringList)));
                        }
                    }
                    //If configured as the option to use the default method is configured to do so or if no default method is configured to use then the custom implementation is used
                    //The else case is a fall back mechanism
                    //Log method call
                    else
                    {
                        //Log
                        string debugMsg = $"Configured to use custom implementation.";
                        if(Logger.IsDebugEnabled) { Logger.Debug(debugMsg); };
                        
                        // Add debug log entry if logging is enabled
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                        {
                            AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnRequestMediaAccessPermission", HandlerName, debugMsg, string.Join("\n\n", parametersToLogStringList)));
                        }
                        
                        //Get result
                        try
                        {
                            //Generate values for auditing
                            if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomPermissionHandler-OnRequestMediaAccessPermission-ExecuteCallbackContinue") && Config.WindowsClientConfigOptions["BrowserWindow-CustomPermissionHandler-OnRequestMediaAccessPermission-ExecuteCallbackContinue"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            {
                                // returnValue becomes true before any callback call. If Continue
                                // throws, the catch below also leaves the method returning true.
                                returnValue = true;
                                
                                //The application requested chromiumWebBrowser subscribed permissions to be extended
                                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomPermissionHandler-OnRequestMediaAccessPermission-ExecuteCallbackContinue-Response") && Config.WindowsClientConfigOptions["BrowserWindow-CustomPermissionHandler-OnRequestMediaAccessPermission-ExecuteCallbackContinue-Response"].Equals("AudioCapture", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    Logger.Verbose("Executing Callback.Continue(MediaAccessPermissionType.AudioCapture) ...");
                                    // Continue grants exactly one MediaAccessPermissionType flag.
                                    // The configuration cannot combine flags, so a page asking for
                                    // audio and video together receives only the configured one.
                                    callback.Continue(MediaAccessPermissionType.AudioCapture);
                                    Logger.Verbose("Done");
                                    string returnMsg = "Called Callback.Continue(MediaAccessPermissionType.AudioCapture) and now setting returnValue to 'true' to inform that we handled the event.";
                                    if(Logger.IsInfoEnabled){Logger.Info(returnMsg);}
                                    
                                    // Add info log entry if logging is enabled
                                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                                    {
                                        AuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnRequestMediaAccessPermission", HandlerName, returnMsg, string.Join("\n\n", parametersToLogStringList)));
                                    }
                                }
                                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomPermissionHandler-OnRequestMediaAccessPermission-ExecuteCallbackContinue-Response") && Config.WindowsClientConfigOptions["BrowserWindow-CustomPermissionHandler-OnRequestMediaAccessPermission-ExecuteCallbackContinue-Response"].Equals("VideoCapture", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    Logger.Verbose("Executing Callback.Continue(MediaAccessPermissionType.VideoCapture) ...");
                                    // The response value is compared case-insensitively under the
                                    // invariant culture. "videocapture" selects this branch.
                                    callback.Continue(MediaAccessPermissionType.VideoCapture);
                                    Logger.Verbose("Done");
                                    string returnMsg = "Called Callback.Continue(MediaAccessPermissionType.VideoCapture) and now setting returnValue to 'true' to inform that we handled the event.";
                                    if(Logger.IsInfoEnabled){Logger.Info(returnMsg);}
                                    
                                    // Add info log entry if logging is enabled
                                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                                    {
                                        AuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnRequestMediaAccessPermission", HandlerName, returnMsg, string.Join("\n\n", parametersToLogStringList)));
                                    }
                                }
                                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomPermissionHandler-OnRequestMediaAccessPermission-ExecuteCallbackContinue-Response") && Config.WindowsClientConfigOptions["BrowserWindow-CustomPermissionHandler-OnRequestMediaAccessPermission-ExecuteCallbackContinue-Response"].Equals("DesktopAudioCapture", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    Logger.Verbose("Executing Callback.Continue(MediaAccessPermissionType.DesktopAudioCapture) ...");
                                    // Only the single DesktopAudioCapture flag is granted,
                                    // whatever mask the page requested.
                                    callback.Continue(MediaAccessPermissionType.DesktopAudioCapture);
                                    Logger.Verbose("Done");
                                    string returnMsg = "Called Callback.Continue(MediaAccessPermissionType.DesktopAudioCapture) and now setting returnValue to 'true' to inform that we handled the event.";
                                    if(Logger.IsInfoEnabled){Logger.Info(returnMsg);}
                                    
                                    // Add info log entry if logging is enabled
                                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                                    {
                                        AuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnRequestMediaAccessPermission", HandlerName, returnMsg, string.Join("\n\n", parametersToLogStringList)));
                                    }
                                }
                                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomPermissionHandler-OnRequestMediaAccessPermission-ExecuteCallbackContinue-Response") && Config.WindowsClientConfigOptions["BrowserWindow-CustomPermissionHandler-OnRequestMediaAccessPermission-ExecuteCallbackContinue-Response"].Equals("DesktopVideoCapture", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    Logger.Verbose("Executing Callback.Continue(MediaAccessPermissionType.DesktopVideoCapture) ...");
                                    // Only the single DesktopVideoCapture flag is granted,
                                    // whatever mask the page requested.
                                    callback.Continue(MediaAccessPermissionType.DesktopVideoCapture);
                                    Logger.Verbose("Done");
                                    string returnMsg = "Called Callback.Continue(MediaAccessPermissionType.DesktopVideoCapture) and now setting returnValue to 'true' to inform that we handled the event.";
                                    if(Logger.IsInfoEnabled){Logger.Info(returnMsg);}
                                    
                                    // Add info log entry if logging is enabled
                                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                                    {
                                        AuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnRequestMediaAccessPermission", HandlerName, returnMsg, string.Join("\n\n", parametersToLogStringList)));
                                    }
                                }
                                else //No-Permission needed
                                {
                                    Logger.Verbose("Executing Callback.Continue(MediaAccessPermissionType.None) ...");
                                    // A response value other than the four capture names, or a
                                    // missing response key, grants nothing. The request is still
                                    // answered and handled.
                                    callback.Continue(MediaAccessPermissionType.None);
                                    Logger.Verbose("Done");
                                    string returnMsg = $"Called Callback.Continue(MediaAccessPermissionType.None) and now setting returnValue to 'true' to inform that we handled the event.";
                                    if(Logger.IsInfoEnabled){Logger.Info(returnMsg);}
                                    
                                    // Add info log entry if logging is enabled
                                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                                    {
                                        AuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnRequestMediaAccessPermission", HandlerName, returnMsg, string.Join("\n\n", parametersToLogStringList)));
                                    }
                                }
                            }
                            else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomPermissionHandler-OnRequestMediaAccessPermission-ExecuteCallbackCancel") && Config.WindowsClientConfigOptions["BrowserWindow-CustomPermissionHandler-OnRequestMediaAccessPermission-ExecuteCallbackCancel"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            {
                                returnValue = true;
                                Logger.Verbose("Executing Callback.Cancel() ...");
                                // Cancel is checked only when ExecuteCallbackContinue is not
                                // "True", so Continue wins if both are set.
                                callback.Cancel();
                                Logger.Verbose("Done");
                                string returnMsg = $"Called Callback.Cancel() and now setting returnValue to 'true' to inform that we handled the event.";
                                if(Logger.IsInfoEnabled){Logger.Info(returnMsg);}
                                
                                // Add info log entry if logging is enabled
                                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                                {
                                    AuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnRequestMediaAccessPermission", HandlerName, returnMsg, string.Join("\n\n", parametersToLogStringList)));
                                }
                            }
                            else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomPermissionHandler-OnRequestMediaAccessPermission-ExecuteCallbackNone") && Config.WindowsClientConfigOptions["BrowserWindow-CustomPermissionHandler-OnRequestMediaAccessPermission-ExecuteCallbackNone"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            {
                                // This is the only branch of the custom implementation that
                                // returns false. The request then goes to CefSharp's default
                                // handling: a permission UI with the Chrome runtime, a denial with
                                // Alloy.
                                returnValue = false;
                                string returnMsg = "Setting returnValue to 'false' to request default handling.";
                                if(Logger.IsInfoEnabled){Logger.Info(returnMsg);}
                                
                                // Add info log entry if logging is enabled
                                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                                {
                                    AuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnRequestMediaAccessPermission", HandlerName, returnMsg, string.Join("\n\n", parametersToLogStringList)));
                                }
                            }
                            else
                            {
                                // Fallback when none of Continue, Cancel or None is configured to
                                // "True". The request is answered with no media permissions and
                                // counted as handled, so no browser prompt appears.
                                returnValue = true; // Prevents the dialog from being shown
                                Logger.Verbose("Executing Callback.Continue(MediaAccessPermissionType.None) ...");
                                callback.Continue(MediaAccessPermissionType.None); //Rejection
                                Logger.Verbose("Done");
                                string returnMsg = $"Called Callback.Continue(MediaAccessPermissionType.None) and now setting returnValue to 'true' to inform that we handled the event.";
                                if(Logger.IsInfoEnabled){Logger.Info(returnMsg);}
                                
                                // Add info log entry if logging is enabled
                                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                                {
                                    AuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnRequestMediaAccessPermission", HandlerName, returnMsg, string.Join("\n\n", parametersToLogStringList)));
                                }
                            }
                        }
                        catch (Exception x)
                        {
                            //Log error
                            string warnMsg = $"An Exception ocurred while executing custom implementation!{x}";
                            if(Logger.IsWarnEnabled){Logger.Warn(warnMsg);}
                            
                            // Add warning log entry if logging is enabled
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnRequestMediaAccessPermission", HandlerName, warnMsg, string.Join("\n\n", parametersToLogStringList)));
                            }
                            
                            //Finish with pessimistic status currently only for logging
                            returnValue = true;
                        }
                        
                        //Log
                        string debugMsg2 = $"Finished execution of custom implementation. ReturnValue: {returnValue}";
                        if (Logger.IsDebugEnabled) { Logger.Debug(debugMsg2); }
                        
                        // Add debug log entry if logging is enabled
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                        {
                            AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnRequestMediaAccessPermission", HandlerName, debugMsg2, string.Join("\n\n", parametersToLogStringList)));
                        }
                    }
                    #endregion

                    #region returnValueHandling

                    //Finishing logic returnValue identification and return or err
                    if (returnValue)
                    {
                        // Both branches log and return the same value. The result itself is
                        // decided in the blocks above.
                        if (Logger.IsDebugEnabled) { Logger.Debug($"ReturnValue: {returnValue}"); }
                        return returnValue;
                    }
                    else
                    {
                        if (Logger.IsDebugEnabled) { Logger.Debug($"ReturnValue: {returnValue}"); }
                        return returnValue;
                    }

                    #endregion

                }
                catch (Exception ex)
                {
                    //Log
                    string message = "An Exception occurred! Details: " + ex.ToString();
                    // An exception anywhere in the try, including a configured
                    // ThrowExceptionInExecution, ends here and the method reports the request as
                    // handled by returning true. The finally block still flushes the audit cache.
                    if(Logger.IsWarnEnabled){Logger.Warn("An Exception occurred!", ex);}
                    
                    // Add warning log entry if logging is enabled
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                    {
                        AuditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnRequestMediaAccessPermission", HandlerName, message, string.Join("\n\n", parametersToLogStringList)));
                    }
                    
                    //Handle above logic then end
                    //The default is, that it is potentially unclear if the requirement is
                    return true;
                }
                finally
                {
                    #region Finish Writeout AuditEntry Cache

                    //Log response type and details
                    if (responseType > 0)
                    {
                        //Construct informational part of message
                        string additionalMessage = "";

                        try
                        {
                            foreach (string line in parametersToLogStringList)
                            {
                                //Generates a string based on input type T (passed as reflection) and object (recall via hashtable)
                                additionalMessage += "\n\n" + line;
                            }
                        }
                        catch
                        {
                            //Ignore
                        }


                        // Builds the Permission summary. Worked example: the template "Media
                        // access request {0}." with "allowed." gives "Media access request
                        // allowed..", and then any extra message and the parameter lines are
                        // appended, each after a blank line.
                        if (responseType == 1)
                        {
                            string messageShort = string.Format(responseTypeMessageDescriptionTemplate, "allowed.");
                            string messageLong = messageShort;
                            if (!string.IsNullOrEmpty(responseTypeMessageAdditionalMessage))
                            {
                                messageLong += $"\n\n{responseTypeMessageAdditionalMessage}";
                            }
                            if (!string.IsNullOrEmpty(additionalMessage))
                            {
                                messageLong += additionalMessage;
                            }
                    
                            //Informational response Info
                            if (Logger.IsInfoEnabled) { Logger.Info(messageLong); }

                            // Add response type message with audit log entry if logging is enabled
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, "OnRequestMediaAccessPermission", HandlerName, messageLong, string.Join("\n\n", parametersToLogStringList)));
                            }
                        }
                        else if (responseType == 2)
                        {
                            string messageShort = string.Format(responseTypeMessageDescriptionTemplate, "denied.");
                            string messageLong = messageShort;
                            if (!string.IsNullOrEmpty(responseTypeMessageAdditionalMessage))
                            {
                                messageLong += $"\n\n{responseTypeMessageAdditionalMessage}";
                            }
                            if (!string.IsNullOrEmpty(additionalMessage))
                            {
                                messageLong += additionalMessage;
                            }

                            //Informational response Info
                            if (Logger.IsInfoEnabled) { Logger.Info(messageLong); }

                            // Add response type message with audit log entry if logging is enabled
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, "OnRequestMediaAccessPermission", HandlerName, messageLong, string.Join("\n\n", parametersToLogStringList)));
                            }
                        }
                        else if (responseType == 3)
                        {
                            // Types 3, 4 and 5 append the parameter lines but never
                            // responseTypeMessageAdditionalMessage.
                            string messageShort = string.Format(responseTypeMessageDescriptionTemplate, "denied, but experienced failure during execution of actions.");
                            string messageLong = messageShort + additionalMessage;

                            //Informational response Info
                            if (Logger.IsInfoEnabled) { Logger.Info(messageLong); }

                            // Add response type message with audit log entry if logging is enabled
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnRequestMediaAccessPermission", HandlerName, messageLong, string.Join("\n\n", parametersToLogStringList)));
                            }
                        }
                        else if (responseType == 4)
                        {
                            // Type 4 uses the same text and the same "Uncertain" status as type 3,
                            // so the two cannot be told apart in the audit trail.
                            string messageShort = string.Format(responseTypeMessageDescriptionTemplate, "denied, but experienced failure during execution of actions.");
                            string messageLong = messageShort + additionalMessage;

                            //Informational response Info
                            if (Logger.IsInfoEnabled) { Logger.Info(messageLong); }

                            // Add response type message with audit log entry if logging is enabled
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnRequestMediaAccessPermission", HandlerName, messageLong, string.Join("\n\n", parametersToLogStringList)));
                            }
                        }
                        else if (responseType == 5)
                        {
                            // Logged at Info level even though the status is "Breach". Filters on
                            // log level will not separate it from other outcomes.
                            string messageShort = string.Format(responseTypeMessageDescriptionTemplate, "breached. The identified sitituation should have been avoided by other protective blockings. ");
                            string messageLong = messageShort + additionalMessage;

                            //This is a sign for a potential breach of security
                            if (Logger.IsInfoEnabled) { Logger.Info(messageLong); }

                            // Add response type message with audit log entry if logging is enabled
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, "OnRequestMediaAccessPermission", HandlerName, messageLong, string.Join("\n\n", parametersToLogStringList)));
                            }
                        }
                    }

                    //Write audit log file
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                    {
                        // The Exit entry is added last so the flushed batch always ends with it,
                        // on normal returns and after caught exceptions alike.
                        AuditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnRequestMediaAccessPermission", HandlerName, "Exit"));
                        // All entries buffered during this call reach the audit system only here.
                        // An exception thrown earlier in this finally block would skip the flush.
                        AuditEntryCache.Flush();
                    }

                    #endregion
                    
                    //This delay and exception allows to test reactions to such happenings in different areas
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomPermissionHandler-OnRequestMediaAccessPermission", "ThrowExceptionAtExit");

                    // The exit delay runs after the flush, so it never delays audit output. It
                    // does not run when ThrowExceptionAtExit throws first.
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomPermissionHandler-OnRequestMediaAccessPermission", "SleepAtExit");
                }

                #endregion

            }
        }

        #endregion

        #region OnShowPermissionPrompt

        /// <summary>
        /// Called when a page should show a permission prompt.
        /// </summary>
        /// <param name="chromiumWebBrowser">The ChromiumWebBrowser control hosting the browser instance.</param>
        /// <param name="browser">The browser instance where this request originated from.</param>
        /// <param name="promptId">Unique identifier for the permission request.</param>
        /// <param name="requestingOrigin">The origin that's requesting access to the permission.</param>
        /// <param name="requestedPermissions">
        /// A bitwise mask of the requested permissions.
        /// </param>
        /// <param name="callback">
        /// Callback method to continue or cancel the permission request.<br />
        /// Can be executed either synchronously within the method scope or later asynchronously.
        /// </param>
        /// <returns>
        /// Return true and call <see cref="IPermissionPromptCallback.Continue"/> on either this method or
        /// at a later time to continue or cancel the request, otherwise return false to proceed with default handling (see remarks).
        /// </returns>
        protected override bool OnShowPermissionPrompt(IWebBrowser chromiumWebBrowser, IBrowser browser, ulong promptId, string requestingOrigin, PermissionRequestType requestedPermissions, IPermissionPromptCallback callback)
        {
            /*
             * Add your logic for BrowserHandler "OnShowPermissionPrompt" here:
             * This handler is part of 'PermissionHandler' (https://github.com/cefsharp/CefSharp/blob/master/CefSharp/Handler/PermissionHandler.cs)
             * Parent class and interface: 'IPermissionHandler' (https://github.com/cefsharp/CefSharp/blob/master/CefSharp/IPermissionHandler.cs
             */

            //Log that we entered this method
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                #region PreHandler - Load Configuration and Initialize

                //================
                //Pre-Handler "BrowserWindow-CustomPermissionHandler-OnShowPermissionPrompt"
                //================

                //Check configuration and generate auditing variables for logging customized for this method:

                #region Check Configuration and engage auditing log structures based on BrowserWindow configuration

                //Instance dictionaries:
                //Type Check: Dictionary<string, Tuple<string, Type, object>>();
                //This dictionary is used for logging more detailed information if the main window configuration option 'BrowserWindow-BrowserSettings-DetailLogging' has been set to true
                Dictionary<string, Tuple<string, Type, object>> parametersToLog =
                    new Dictionary<string, Tuple<string, Type, object>>();
                List<string> parametersToLogStringList = new List<string>();

                #region Configure Auditing Cache

                //This feature is not optional, usually!
                AuditEntryCache AuditEntryCache = null;
                // The cache is local to this call. Entries buffer here and are written together by
                // the Flush in finally.
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache == null)
                {
                    // Create new audit entry cache to pre-buffer multiple audit entries
                    AuditEntryCache = new AuditEntryCache();

                    // Add start entry
                    AuditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnShowPermissionPrompt", HandlerName, "Entrance"));

                    // Add generic insight entry
                    AuditEntryCache
                        .LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, "OnShowPermissionPrompt", HandlerName,
                            $"Code Insight\n\n" +
                            $"Method Name:\n{"OnShowPermissionPrompt"}\n\n" +
                            $"Method Signature:\n{"bool OnShowPermissionPrompt(IWebBrowser chromiumWebBrowser, IBrowser browser, ulong promptId, string requestingOrigin, PermissionRequestType requestedPermissions, IPermissionPromptCallback callback)"}\n\n" +
                            $"Method Identifier:\n{"BrowserWindow-CustomPermissionHandler-OnShowPermissionPrompt"}\n\n" +
                            $"Method information:\n{"Called when a page should show a permission prompt."}\n\n" +
                            $"{"-"}\n\n" +
                            $"Return Value:\n{"Return true and call <see cref='IPermissionPromptCallback.Continue'/> either in this method or at a later time to continue or cancel the request. Return false to proceed with default handling. With the Chrome runtime, default handling will display the permission prompt UI. With the Alloy runtime, default handling is <see cref='PermissionRequestResult.Ignore'/>"}"));
                }

                #endregion

                #region Configure debugging and delay options

                //Support adding Delay from Config (e.g. Delay for debugging race conditions)
                //Configured in BrowserCommon.cs
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomPermissionHandler-OnShowPermissionPrompt", "SleepAtEntrance");

                //Support adding exceptions based on Configuration (e.g. Debugging situations that should not occur and should be caught)
                //Configured in BrowserCommon.cs
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomPermissionHandler-OnShowPermissionPrompt", "ThrowExceptionAtEntrance");

                #endregion

                #endregion

                #endregion
                #region Handler - Implement event handler here

                //================
                //Handler "BrowserWindow-CustomPermissionHandler-OnShowPermissionPrompt"
                //================

                //Stores the return value of this method
                //Default: false, except we do define a customDelegate in this method
                bool returnValue = false;

                //Helps to differentiate responses in Auditing log and details
                //"0" means no specific description defined but maybe defined more detailed;
                //"1" means allowed
                //"2" means denied
                //"3" means denied, but experienced exceptions during onward processes (e.g. callback.Respond())
                //"4" means exceptions
                //"5" means persecution risk suspected but was not carried out (potential risk of function in case of security attack)
                //"6..9" means not defined or zero mapping. If a certain type is rquired it should be defined in configuration
                int responseType = 0;

                //Describes the expected auditing response type for this Method with placeholder {0}
                //Means:"Event {0} by default implementation" will result into "Event allowed by deafult implementation"
                string responseTypeMessageDescriptionTemplate = "Display of Permission Prompt {0}.";

                //Auxilary Fields for Auditing and logging
                string responseTypeMessageAdditionalMessage = null;

                try
                {
                    #region ConfiguredThrowException

                    //Support adding exceptions based on Configuration (e.g. Debugging situations that should not occur and should be caught)
                    //Configured in BrowserCommon.cs
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomPermissionHandler-OnShowPermissionPrompt", "ThrowExceptionInExecution");

                    #endregion

                    #region ConfiguredLogging

                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null))
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null))
                        {
                            //This parameter is passed to the method, if it is nullable it might be helpful to mark it as such
                            parametersToLog.Add("chromiumWebBrowser",
                                new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));

                            //This parameter is passed to the method, if it is nullable it might be helpful to mark it as such
                            parametersToLog.Add("browser",
                                new Tuple<string, Type, object>(null, typeof(IBrowser), browser));

                            // A null requestingOrigin throws here and lands in the outer catch,
                            // which returns true and sets responseType 3. This happens only when
                            // verbose logging or auditing is on. promptId is a ulong and always
                            // formats.
                            parametersToLog.Add("parameters",
                            new Tuple<string, Type, object>(
                                "RequestInfo",
                                typeof(Tuple<Dictionary<string, object>, Dictionary<string, object>>),
                                new Tuple<Dictionary<string, object>, Dictionary<string, object>>(
                                    //If you want to add serializable values to the log, add the relevant values to the dictionary here
                                    new Dictionary<string, object>{{ "PromptId", promptId.ToString() }, { "RequestingOrigin", requestingOrigin.ToString() }, { "RequestedPermissions", requestedPermissions.ToString() }},
                                    //If you want more detailed values added to the log, add them here
                                    new Dictionary<string, object>())));
                            
                            //Add or remove parameters as needed
                        }
                    }

                    #endregion

                    #region Write to log file when log4net verbose logging is enabled and set values for Auditing log and details
                    /*
                     * This Section will handle the logging of custum parameters
                     */

                    try
                    {
                        // Same rendering as in the media handler. Formatting errors are swallowed,
                        // so logging can never change the permission decision.
                        foreach (string name in parametersToLog.Keys)
                        {
                            if (parametersToLog[name] != null && parametersToLog[name].Item2 != null)
                            {
                                //Generates a string based on input type T (passed as reflection) and object (recall via hashtable)
                                parametersToLogStringList.Add(HelperMethods.GenerateLogStringGeneric(
                                    "BrowserWindow-CustomPermissionHandler-OnShowPermissionPrompt",
                                    parametersToLog[name], null, true));
                            }
                        }
                    }
                    catch
                    {
                        //Ignore, this step is only necessary if Verbose-Logging is enabled or there is a not null detail logging for auditing system
                    }

                    //If verbose logging is enabled write a message to the log-file containing information about the parameters
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (string line in parametersToLogStringList)
                        {
                            Logger.Verbose(line);
                        }
                    }

                    // Add audit log entries if logging is enabled
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                    {
                        foreach (string line in parametersToLogStringList)
                        {
                            AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnShowPermissionPrompt", HandlerName, line));
                        }
                    }

                    #endregion

                    //Main logic engine, default is false, every other return is provided automatically by the "Handled" events of this method
                    returnValue = false;


                    #region custumImplementationLogicDefinition
                    /*
                     * Define custum logic which might be favourable to be specified in configuration
                     */

                    //This is the definition of custom logic and handling if no default implementation is configured
                    //if no default method is configured to use (see default configuration options BrowserWindow-Custom*-UseDefaultImplementation)
                    //then the custom implementation is used and from there only configered responses are feasible

                    //If configured as the option to use the default method is configured to do so
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomPermissionHandler-OnShowPermissionPrompt-UseDefaultImplementation") &&
                        Config.WindowsClientConfigOptions["BrowserWindow-CustomPermissionHandler-OnShowPermissionPrompt-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        //Log
                        string debugMsg = $"Configured to use default implementation.";
                        if(Logger.IsDebugEnabled) { Logger.Debug(debugMsg); };

                        // Add debug log entry if logging is enabled
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                        {
                            AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnShowPermissionPrompt", HandlerName, debugMsg, string.Join("\n\n", parametersToLogStringList)));
                        }
                        
                        //Get result
                        try
                        {
                            //Generate named reference to method (for better readability and overview)
                            returnValue =
                                base.OnShowPermissionPrompt(
                                    chromiumWebBrowser, browser, promptId, requestingOrigin, requestedPermissions,
                                    callback);
                        }
                        catch (Exception x)
                        {
                            //Log error
                            string warnMsg = $"An Exception ocurred while executing default implementation!{x}";
                            if(Logger.IsWarnEnabled){Logger.Warn(warnMsg);}

                            // Add warning log entry if logging is enabled
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnShowPermissionPrompt", HandlerName, warnMsg, string.Join("\n\n", parametersToLogStringList)));
                            }
                            
                            //Finish with pessimistic status currently only for logging
                            returnValue = true;
                        }
                        
                        //Log
                        string debugMsg2 = $"Finished execution of default implementation. ReturnValue: {returnValue}";
                        if (Logger.IsDebugEnabled) { Logger.Debug(debugMsg2); }
                        
                        // Add debug log entry if logging is enabled
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                        {
                            AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnShowPermissionPrompt", HandlerName, debugMsg2, string.Join("\n\n", parametersToLogStringList)));
                        }
                    }
                    //If configured as the option to use the default method is configured to do so or if no default method is configured to use then the custom implementation is used
                    //The else case is a fall back mechanism
                    //Log method call
                    else
                    {
                        //Log
                        string debugMsg = $"Configured to use custom implementation.";
                        if(Logger.IsDebugEnabled) { Logger.Debug(debugMsg); };
                        
                        // Add debug log entry if logging is enabled
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                        {
                            AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnShowPermissionPrompt", HandlerName, debugMsg, string.Join("\n\n", parametersToLogStringList)));
                        }
                        
                        //Get result
                        try
                        {
                            //Generate values for auditing
                            if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomPermissionHandler-OnShowPermissionPrompt-ExecuteCallbackContinue") && Config.WindowsClientConfigOptions["BrowserWindow-CustomPermissionHandler-OnShowPermissionPrompt-ExecuteCallbackContinue"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            {
                                //Permission requests must contain an explicit accept or dismiss response from the user
                                //(https://www.w3.org/TR/permissions/#permission-request). If the user denies a requested
                                //permission then Chromium will keep track of that choice for subsequent requests until
                                //the renderer process crashes or is tapped or changed by the user (e.g. in omnibox or by using site settings).
                                
                                //The application requested chromiumWebBrowser subscribed permissions to be extended
                                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomPermissionHandler-OnShowPermissionPrompt-ExecuteCallbackContinue-Response") && Config.WindowsClientConfigOptions["BrowserWindow-CustomPermissionHandler-OnShowPermissionPrompt-ExecuteCallbackContinue-Response"].Equals("Accept", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // Every Continue branch sets returnValue to true before
                                    // calling the callback. If Continue throws, the catch below
                                    // still reports the prompt as handled and marks it
                                    // responseType 4.
                                    returnValue = true;
                                    // Accept is the only path that produces an "Allow" Permission
                                    // audit entry in this method.
                                    responseType = 1;
                                    Logger.Verbose("Executing Callback.Continue(PermissionRequestResult.Accept) ...");
                                    callback.Continue(PermissionRequestResult.Accept);
                                    Logger.Verbose("Done");
                                    string returnMsg = "Called Callback.Continue(PermissionRequestResult.Accept) and now setting returnValue to 'true' to inform that we handled the event.";
                                    if(Logger.IsInfoEnabled){Logger.Info(returnMsg);}
                                    
                                    // Add info log entry if logging is enabled
                                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                                    {
                                        AuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnShowPermissionPrompt", HandlerName, returnMsg, string.Join("\n\n", parametersToLogStringList)));
                                    }
                                }
                                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomPermissionHandler-OnShowPermissionPrompt-ExecuteCallbackContinue-Response") && Config.WindowsClientConfigOptions["BrowserWindow-CustomPermissionHandler-OnShowPermissionPrompt-ExecuteCallbackContinue-Response"].Equals("Dismiss", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    returnValue = true;
                                    // Dismiss and Ignore are both recorded as responseType 3, so
                                    // the audit trail labels them "Uncertain" rather than "Deny".
                                    responseType = 3;
                                    Logger.Verbose("Executing Callback.Continue(PermissionRequestResult.Dismiss) ...");
                                    callback.Continue(PermissionRequestResult.Dismiss);
                                    Logger.Verbose("Done");
                                    string returnMsg = "Called Callback.Continue(PermissionRequestResult.Dismiss) and now setting returnValue to 'true' to inform that we handled the event.";
                                    if(Logger.IsInfoEnabled){Logger.Info(returnMsg);}
                                    
                                    // Add info log entry if logging is enabled
                                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                                    {
                                        AuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnShowPermissionPrompt", HandlerName, returnMsg, string.Join("\n\n", parametersToLogStringList)));
                                    }
                                }
                                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomPermissionHandler-OnShowPermissionPrompt-ExecuteCallbackContinue-Response") && Config.WindowsClientConfigOptions["BrowserWindow-CustomPermissionHandler-OnShowPermissionPrompt-ExecuteCallbackContinue-Response"].Equals("Ignore", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    returnValue = true;
                                    responseType = 3;
                                    Logger.Verbose("Executing Callback.Continue(PermissionRequestResult.Ignore) ...");
                                    callback.Continue(PermissionRequestResult.Ignore);
                                    Logger.Verbose("Done");
                                    string returnMsg = "Called Callback.Continue(PermissionRequestResult.Ignore) and now setting returnValue to 'true' to inform that we handled the event.";
                                    if(Logger.IsInfoEnabled){Logger.Info(returnMsg);}
                                    
                                    // Add info log entry if logging is enabled
                                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                                    {
                                        AuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnShowPermissionPrompt", HandlerName, returnMsg, string.Join("\n\n", parametersToLogStringList)));
                                    }
                                }
                                else //Permission not allowed for subscriptions
                                {
                                    returnValue = true;
                                    // Any response other than Accept, Dismiss or Ignore, including
                                    // a missing key, denies the prompt.
                                    responseType = 2;
                                    Logger.Verbose("Executing Callback.Continue(PermissionRequestResult.Deny) ...");
                                    callback.Continue(PermissionRequestResult.Deny);
                                    Logger.Verbose("Done");
                                    string returnMsg = $"Called Callback.Continue(PermissionRequestResult.Deny) and now setting returnValue to 'true' to inform that we handled the event.";
                                    if(Logger.IsInfoEnabled){Logger.Info(returnMsg);}
                                    
                                    // Add info log entry if logging is enabled
                                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                                    {
                                        AuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnShowPermissionPrompt", HandlerName, returnMsg, string.Join("\n\n", parametersToLogStringList)));
                                    }
                                }
                            }
                            else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomPermissionHandler-OnShowPermissionPrompt-ExecuteCallbackNone") && Config.WindowsClientConfigOptions["BrowserWindow-CustomPermissionHandler-OnShowPermissionPrompt-ExecuteCallbackNone"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            {
                                returnValue = false;
                                // Returning false hands the prompt to CefSharp's default handling.
                                // With responseType 0, no Permission summary entry is written.
                                responseType = 0;
                                string returnMsg = "Setting returnValue to 'false' to request default handling.";
                                if(Logger.IsInfoEnabled){Logger.Info(returnMsg);}
                                
                                // Add info log entry if logging is enabled
                                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                                {
                                    AuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnShowPermissionPrompt", HandlerName, returnMsg, string.Join("\n\n", parametersToLogStringList)));
                                }
                            }
                            else
                            {
                                // Fallback when no ExecuteCallback option is set: the prompt is
                                // answered with Deny and reported as handled, so no browser UI is
                                // shown.
                                returnValue = true;
                                responseType = 2;
                                Logger.Verbose("Executing Callback.Continue(PermissionRequestResult.Deny) ...");
                                callback.Continue(PermissionRequestResult.Deny);
                                Logger.Verbose("Done");
                                string returnMsg = $"Called Callback.Continue(PermissionRequestResult.Deny) and now setting returnValue to 'true' to inform that we handled the event.";
                                if(Logger.IsInfoEnabled){Logger.Info(returnMsg);}
                                
                                // Add info log entry if logging is enabled
                                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                                {
                                    AuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnShowPermissionPrompt", HandlerName, returnMsg, string.Join("\n\n", parametersToLogStringList)));
                                }
                            }
                        }
                        catch (Exception x)
                        {
                            //Log error
                            string warnMsg = $"An Exception ocurred while executing custom implementation!{x}";
                            if(Logger.IsWarnEnabled){Logger.Warn(warnMsg);}
                            
                            // Add warning log entry if logging is enabled
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnShowPermissionPrompt", HandlerName, warnMsg, string.Join("\n\n", parametersToLogStringList)));
                            }
                            
                            //Finish with pessimistic status currently only for logging
                            returnValue = true;
                            // Marks the outcome as an exception. The finally block logs type 4
                            // with the same "Uncertain" text as type 3.
                            responseType = 4;
                        }
                        
                        //Log
                        string debugMsg2 = $"Finished execution of custom implementation. ReturnValue: {returnValue}";
                        if (Logger.IsDebugEnabled) { Logger.Debug(debugMsg2); }
                        
                        // Add debug log entry if logging is enabled
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                        {
                            AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnShowPermissionPrompt", HandlerName, debugMsg2, string.Join("\n\n", parametersToLogStringList)));
                        }
                    }
                    #endregion

                    #region returnValueHandling

                    //Finishing logic returnValue identification and return or err
                    if (returnValue)
                    {
                        // The value returned here is what CefSharp uses. true means the callback
                        // was or will be answered, false means default handling.
                        if (Logger.IsDebugEnabled) { Logger.Debug($"ReturnValue: {returnValue}"); }
                        return returnValue;
                    }
                    else
                    {
                        if (Logger.IsDebugEnabled) { Logger.Debug($"ReturnValue: {returnValue}"); }
                        return returnValue;
                    }

                    #endregion

                }
                catch (Exception ex)
                {
                    //Log
                    string message = "An Exception occurred! Details: " + ex.ToString();
                    // Covers exceptions from the configured ThrowExceptionInExecution and from
                    // building the log parameters, for example a null requestingOrigin. The return
                    // value is forced to true below.
                    if(Logger.IsWarnEnabled){Logger.Warn("An Exception occurred!", ex);}
                    
                    // Add warning log entry if logging is enabled
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                    {
                        AuditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnShowPermissionPrompt", HandlerName, message, string.Join("\n\n", parametersToLogStringList)));
                    }
                    
                    //Handle above logic then end
                    //The default is, that it is potentially unclear if the requirement is
                    responseType = 3;
                    // The prompt counts as handled even though the callback may not have been
                    // answered. Type 3 makes the finally block record the outcome as "Uncertain".
                    return true;
                }
                finally
                {
                    #region Finish Writeout AuditEntry Cache

                    //Log response type and details
                    if (responseType > 0)
                    {
                        //Construct informational part of message
                        string additionalMessage = "";

                        try
                        {
                            foreach (string line in parametersToLogStringList)
                            {
                                //Generates a string based on input type T (passed as reflection) and object (recall via hashtable)
                                additionalMessage += "\n\n" + line;
                            }
                        }
                        catch
                        {
                            //Ignore
                        }


                        // Worked example: "Display of Permission Prompt {0}." with "allowed."
                        // gives "Display of Permission Prompt allowed..", followed by the
                        // parameter lines.
                        if (responseType == 1)
                        {
                            string messageShort = string.Format(responseTypeMessageDescriptionTemplate, "allowed.");
                            string messageLong = messageShort;
                            if (!string.IsNullOrEmpty(responseTypeMessageAdditionalMessage))
                            {
                                messageLong += $"\n\n{responseTypeMessageAdditionalMessage}";
                            }
                            if (!string.IsNullOrEmpty(additionalMessage))
                            {
                                messageLong += additionalMessage;
                            }
                    
                            //Informational response Info
                            if (Logger.IsInfoEnabled) { Logger.Info(messageLong); }

                            // Add response type message with audit log entry if logging is enabled
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, "OnShowPermissionPrompt", HandlerName, messageLong, string.Join("\n\n", parametersToLogStringList)));
                            }
                        }
                        else if (responseType == 2)
                        {
                            string messageShort = string.Format(responseTypeMessageDescriptionTemplate, "denied.");
                            string messageLong = messageShort;
                            if (!string.IsNullOrEmpty(responseTypeMessageAdditionalMessage))
                            {
                                messageLong += $"\n\n{responseTypeMessageAdditionalMessage}";
                            }
                            if (!string.IsNullOrEmpty(additionalMessage))
                            {
                                messageLong += additionalMessage;
                            }

                            //Informational response Info
                            if (Logger.IsInfoEnabled) { Logger.Info(messageLong); }

                            // Add response type message with audit log entry if logging is enabled
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, "OnShowPermissionPrompt", HandlerName, messageLong, string.Join("\n\n", parametersToLogStringList)));
                            }
                        }
                        else if (responseType == 3)
                        {
                            // Reached after Dismiss, Ignore, or an exception caught by the outer
                            // catch.
                            string messageShort = string.Format(responseTypeMessageDescriptionTemplate, "denied, but experienced failure during execution of actions.");
                            string messageLong = messageShort + additionalMessage;

                            //Informational response Info
                            if (Logger.IsInfoEnabled) { Logger.Info(messageLong); }

                            // Add response type message with audit log entry if logging is enabled
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnShowPermissionPrompt", HandlerName, messageLong, string.Join("\n\n", parametersToLogStringList)));
                            }
                        }
                        else if (responseType == 4)
                        {
                            // Reached only from the exception catch in the custom implementation.
                            string messageShort = string.Format(responseTypeMessageDescriptionTemplate, "denied, but experienced failure during execution of actions.");
                            string messageLong = messageShort + additionalMessage;

                            //Informational response Info
                            if (Logger.IsInfoEnabled) { Logger.Info(messageLong); }

                            // Add response type message with audit log entry if logging is enabled
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnShowPermissionPrompt", HandlerName, messageLong, string.Join("\n\n", parametersToLogStringList)));
                            }
                        }
                        else if (responseType == 5)
                        {
                            string messageShort = string.Format(responseTypeMessageDescriptionTemplate, "breached. The identified sitituation should have been avoided by other protective blockings. ");
                            string messageLong = messageShort + additionalMessage;

                            //This is a sign for a potential breach of security
                            if (Logger.IsInfoEnabled) { Logger.Info(messageLong); }

                            // Add response type message with audit log entry if logging is enabled
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, "OnShowPermissionPrompt", HandlerName, messageLong, string.Join("\n\n", parametersToLogStringList)));
                            }
                        }
                    }

                    //Write audit log file
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                    {
                        // Closes the batch opened by the Entrance entry and hands the whole buffer
                        // to the audit system in one flush.
                        AuditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnShowPermissionPrompt", HandlerName, "Exit"));
                        // Runs on every exit path, including the return in the catch, because it
                        // is inside finally.
                        AuditEntryCache.Flush();
                    }

                    #endregion
                    
                    //This delay and exception allows to test reactions to such happenings in different areas
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomPermissionHandler-OnShowPermissionPrompt", "ThrowExceptionAtExit");

                    // The exit delay runs after the audit cache has been flushed, so a configured
                    // sleep does not hold back the audit entries. It is skipped when
                    // ThrowExceptionAtExit has thrown just above.
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomPermissionHandler-OnShowPermissionPrompt", "SleepAtExit");
                }

                #endregion

            }
        }

        #endregion

        #region OnDismissPermissionPrompt

        /// <summary>
        /// Called when a permission prompt handled via OnShowPermissionPrompt(...) is dismissed.
        /// </summary>
        /// <param name="chromiumWebBrowser">The ChromiumWebBrowser control hosting the browser instance.</param>
        /// <param name="browser">The browser instance where this request originated from.</param>
        /// <param name="promptId">Unique identifier for the permission request.</param>
        /// <param name="result"><paramref name="result"/> will be the value passed to <see cref="IPermissionPromptCallback.Continue"/>
        /// or <see cref="PermissionRequestResult.Ignore"/> if the dialog was dismissed for other reasons such as navigation, browser closure, etc.
        /// This method will not be called if <see cref="IPermissionHandler.OnShowPermissionPrompt"/> returned false for <paramref name="promptId"/>
        /// </param>
        protected override void OnDismissPermissionPrompt(IWebBrowser chromiumWebBrowser, IBrowser browser, ulong promptId, PermissionRequestResult result)
        {
            /*
             * Add your logic for BrowserHandler "OnDismissPermissionPrompt" here:
             * This handler is part of 'PermissionHandler' (https://github.com/cefsharp/CefSharp/blob/master/CefSharp/Handler/PermissionHandler.cs)
             * Parent class and interface: 'IPermissionHandler' (https://github.com/cefsharp/CefSharp/blob/master/CefSharp/IPermissionHandler.cs
             */

            //Log that we entered this method
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                #region PreHandler - Load Configuration and Initialize

                //================
                //Pre-Handler "BrowserWindow-CustomPermissionHandler-OnDismissPermissionPrompt"
                //================

                //Check configuration and generate auditing variables for logging customized for this method:

                #region Check Configuration and engage auditing log structures based on BrowserWindow configuration

                //Instance dictionaries:
                //Type Check: Dictionary<string, Tuple<string, Type, object>>();
                //This dictionary is used for logging more detailed information if the main window configuration option 'BrowserWindow-BrowserSettings-DetailLogging' has been set to true
                Dictionary<string, Tuple<string, Type, object>> parametersToLog =
                    new Dictionary<string, Tuple<string, Type, object>>();
                List<string> parametersToLogStringList = new List<string>();

                #region Configure Auditing Cache

                //This feature is not optional, usually!
                AuditEntryCache AuditEntryCache = null;
                // The cache is created fresh for each call, so entries from concurrent prompts
                // never share a buffer.
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache == null)
                {
                    // Create new audit entry cache to pre-buffer multiple audit entries
                    AuditEntryCache = new AuditEntryCache();

                    // Add start entry
                    AuditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnDismissPermissionPrompt", HandlerName, "Entrance"));

                    // Add generic insight entry
                    AuditEntryCache
                        .LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, "OnDismissPermissionPrompt", HandlerName,
                            $"Code Insight\n\n" +
                            $"Method Name:\n{"OnDismissPermissionPrompt"}\n\n" +
                            $"Method Signature:\n{"void OnDismissPermissionPrompt(IWebBrowser chromiumWebBrowser, IBrowser browser, ulong promptId, PermissionRequestResult result)"}\n\n" +
                            $"Method Identifier:\n{"BrowserWindow-CustomPermissionHandler-OnDismissPermissionPrompt"}\n\n" +
                            $"Method information:\n{"Called when a permission prompt handled via OnShowPermissionPrompt(...) is dismissed."}\n\n" +
                            $"{"paramref name='result'/> will be the value passed to <see cref='IPermissionPromptCallback.Continue'/> or <see cref='PermissionRequestResult.Ignore'/> if the dialog was dismissed for other reasons such as navigation, browser closure, etc. This method will not be called if <see cref='IPermissionHandler.OnShowPermissionPrompt'/> returned false for <paramref name='promptId'/>"}\n\n" +
                            $"Return Value:\n{"N/A"}"));
                }

                #endregion

                #region Configure debugging and delay options

                //Support adding Delay from Config (e.g. Delay for debugging race conditions)
                //Configured in BrowserCommon.cs
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomPermissionHandler-OnDismissPermissionPrompt", "SleepAtEntrance");

                //Support adding exceptions based on Configuration (e.g. Debugging situations that should not occur and should be caught)
                //Configured in BrowserCommon.cs
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomPermissionHandler-OnDismissPermissionPrompt", "ThrowExceptionAtEntrance");

                #endregion

                #endregion

                #endregion
                #region Handler - Implement event handler here
                
                //================
                //Handler "BrowserWindow-CustomPermissionHandler-OnDismissPermissionPrompt"
                //================

                //Helps to differentiate responses in Auditing log and details
                //"0" means no specific description defined but maybe defined more detailed;
                //"1" means allowed
                //"2" means denied
                //"3" means denied, but experienced exceptions during onward processes (e.g. callback.Respond())
                //"4" means exceptions
                //"5" means persecution risk suspected but was not carried out (potential risk of function in case of security attack)
                //"6..9" means not defined or zero mapping. If a certain type is rquired it should be defined in configuration
                int responseType = 0;

                //Describes the expected auditing response type for this Method with placeholder {0}
                //Means:"Event {0} by default implementation" will result into "Event allowed by deafult implementation"
                string responseTypeMessageDescriptionTemplate = "Dismiss of Permission Prompt {0}.";

                //Auxilary Fields for Auditing and logging
                string responseTypeMessageAdditionalMessage = null;

                // Everything inside this try is logging and, on the custom path, a no-op. Failures
                // are logged and swallowed.
                try
                {
                    #region ConfiguredThrowException

                    //Support adding exceptions based on Configuration (e.g. Debugging situations that should not occur and should be caught)
                    //Configured in BrowserCommon.cs
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomPermissionHandler-OnDismissPermissionPrompt", "ThrowExceptionInExecution");

                    #endregion

                    #region ConfiguredLogging

                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null))
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null))
                        {
                            //This parameter is passed to the method, if it is nullable it might be helpful to mark it as such
                            parametersToLog.Add("chromiumWebBrowser",
                                new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));

                            //This parameter is passed to the method, if it is nullable it might be helpful to mark it as such
                            parametersToLog.Add("browser",
                                new Tuple<string, Type, object>(null, typeof(IBrowser), browser));

                            // result is an enum and promptId a ulong, so nothing here can be null.
                            // This entry is labelled "ResultInfo" instead of "RequestInfo".
                            parametersToLog.Add("parameters",
                            new Tuple<string, Type, object>(
                                "ResultInfo",
                                typeof(Tuple<Dictionary<string, object>, Dictionary<string, object>>),
                                new Tuple<Dictionary<string, object>, Dictionary<string, object>>(
                                    //If you want to add serializable values to the log, add the relevant values to the dictionary here
                                    new Dictionary<string, object>{{ "PromptId", promptId.ToString() }, { "Result", result.ToString() }},
                                    //If you want more detailed values added to the log, add them here
                                    new Dictionary<string, object>())));

                            //Add or remove parameters as needed
                        }
                    }

                    #endregion

                    #region Write to log file when log4net verbose logging is enabled and set values for Auditing log and details
                    /*
                     * This Section will handle the logging of custum parameters
                     */

                    try
                    {
                        // Builds the parameter lines once for this call. A formatter failure
                        // leaves the list short but does not stop the method.
                        foreach (string name in parametersToLog.Keys)
                        {
                            if (parametersToLog[name] != null && parametersToLog[name].Item2 != null)
                            {
                                //Generates a string based on input type T (passed as reflection) and object (recall via hashtable)
                                parametersToLogStringList.Add(HelperMethods.GenerateLogStringGeneric(
                                    "BrowserWindow-CustomPermissionHandler-OnDismissPermissionPrompt",
                                    parametersToLog[name], null, true));
                            }
                        }
                    }
                    catch
                    {
                        //Ignore, this step is only necessary if Verbose-Logging is enabled or there is a not null detail logging for auditing system
                    }

                    //If verbose logging is enabled write a message to the log-file containing information about the parameters
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (string line in parametersToLogStringList)
                        {
                            Logger.Verbose(line);
                        }
                    }

                    // Add audit log entries if logging is enabled
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                    {
                        // One Debug entry per parameter line. The list is empty when neither
                        // verbose logging nor auditing collected parameters.
                        foreach (string line in parametersToLogStringList)
                        {
                            AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnDismissPermissionPrompt", HandlerName, line));
                        }
                    }

                    #endregion

                    #region custumImplementationLogicDefinition
                    /*
                     * Define custum logic which might be favourable to be specified in configuration
                     */

                    //This is the definition of custom logic and handling if no default implementation is configured
                    //if no default method is configured to use (see default configuration options BrowserWindow-Custom*-UseDefaultImplementation)
                    //then the custom implementation is used and from there only configered responses are feasible

                    //If configured as the option to use the default method is configured to do so
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomPermissionHandler-OnDismissPermissionPrompt-UseDefaultImplementation") &&
                        Config.WindowsClientConfigOptions["BrowserWindow-CustomPermissionHandler-OnDismissPermissionPrompt-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        //Log
                        string debugMsg = $"Configured to use default implementation.";
                        if(Logger.IsDebugEnabled) { Logger.Debug(debugMsg); };

                        // Add debug log entry if logging is enabled
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                        {
                            AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnDismissPermissionPrompt", HandlerName, debugMsg, string.Join("\n\n", parametersToLogStringList)));
                        }
                        
                        //Get result
                        try
                        {
                            //Generate named reference to method (for better readability and overview)
                            base.OnDismissPermissionPrompt(
                                chromiumWebBrowser, browser, promptId, result);
                        }
                        catch (Exception x)
                        {
                            //Log error
                            string warnMsg = $"An Exception ocurred while executing default implementation!{x}";
                            if(Logger.IsWarnEnabled){Logger.Warn(warnMsg);}
                            
                            // Add warning log entry if logging is enabled
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnDismissPermissionPrompt", HandlerName, warnMsg, string.Join("\n\n", parametersToLogStringList)));
                            }
                        }
                        
                        //Log
                        string debugMsg2 = $"Finished execution of default implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(debugMsg2); }
                        
                        // Add debug log entry if logging is enabled
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                        {
                            AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnDismissPermissionPrompt", HandlerName, debugMsg2, string.Join("\n\n", parametersToLogStringList)));
                        }
                    }
                    //If configured as the option to use the default method is configured to do so or if no default method is configured to use then the custom implementation is used
                    //The else case is a fall back mechanism
                    //Log method call
                    else
                    {
                        //Log
                        string debugMsg = $"Configured to use custom implementation.";
                        if(Logger.IsDebugEnabled) { Logger.Debug(debugMsg); };
                        
                        // Add debug log entry if logging is enabled
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                        {
                            AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnDismissPermissionPrompt", HandlerName, debugMsg, string.Join("\n\n", parametersToLogStringList)));
                        }
                        
                        //Get result
                        try
                        {
                            // The custom path deliberately takes no action on a dismissed prompt
                            // and only records that fact.
                            string returnMsg = "Nothing to do.";
                            if(Logger.IsInfoEnabled){Logger.Info(returnMsg);}
                            
                            // Add info log entry if logging is enabled
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnDismissPermissionPrompt", HandlerName, returnMsg, string.Join("\n\n", parametersToLogStringList)));
                            }
                        }
                        catch (Exception x)
                        {
                            //Log error
                            string warnMsg = $"An Exception ocurred while executing custom implementation!{x}";
                            if(Logger.IsWarnEnabled){Logger.Warn(warnMsg);}
                            
                            // Add warning log entry if logging is enabled
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnDismissPermissionPrompt", HandlerName, warnMsg, string.Join("\n\n", parametersToLogStringList)));
                            }
                        }
                        
                        //Log
                        string debugMsg2 = $"Finished execution of custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(debugMsg2); }
                        
                        // Add debug log entry if logging is enabled
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                        {
                            AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnDismissPermissionPrompt", HandlerName, debugMsg2, string.Join("\n\n", parametersToLogStringList)));
                        }
                    }
                    #endregion

                }
                catch (Exception ex)
                {
                    //Log
                    string message = "An Exception occurred! Details: " + ex.ToString();
                    // This method returns void, so an exception is only logged and never reaches
                    // CefSharp. responseType stays 0, so the finally block writes no Permission
                    // summary entry.
                    if(Logger.IsWarnEnabled){Logger.Warn("An Exception occurred!", ex);}
                    
                    // Add warning log entry if logging is enabled
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                    {
                        AuditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnDismissPermissionPrompt", HandlerName, message, string.Join("\n\n", parametersToLogStringList)));
                    }
                }
                finally
                {
                    #region Finish Writeout AuditEntry Cache

                    //Log response type and details
                    if (responseType > 0)
                    {
                        //Construct informational part of message
                        string additionalMessage = "";

                        try
                        {
                            foreach (string line in parametersToLogStringList)
                            {
                                //Generates a string based on input type T (passed as reflection) and object (recall via hashtable)
                                additionalMessage += "\n\n" + line;
                            }
                        }
                        catch
                        {
                            //Ignore
                        }


                        // The method never sets responseType, so this summary is written only if a
                        // later change assigns it.
                        if (responseType == 1)
                        {
                            string messageShort = string.Format(responseTypeMessageDescriptionTemplate, "allowed.");
                            string messageLong = messageShort;
                            if (!string.IsNullOrEmpty(responseTypeMessageAdditionalMessage))
                            {
                                messageLong += $"\n\n{responseTypeMessageAdditionalMessage}";
                            }
                            if (!string.IsNullOrEmpty(additionalMessage))
                            {
                                messageLong += additionalMessage;
                            }
                    
                            //Informational response Info
                            if (Logger.IsInfoEnabled) { Logger.Info(messageLong); }

                            // Add response type message with audit log entry if logging is enabled
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, "OnDismissPermissionPrompt", HandlerName, messageLong, string.Join("\n\n", parametersToLogStringList)));
                            }
                        }
                        else if (responseType == 2)
                        {
                            string messageShort = string.Format(responseTypeMessageDescriptionTemplate, "denied.");
                            string messageLong = messageShort;
                            if (!string.IsNullOrEmpty(responseTypeMessageAdditionalMessage))
                            {
                                messageLong += $"\n\n{responseTypeMessageAdditionalMessage}";
                            }
                            if (!string.IsNullOrEmpty(additionalMessage))
                            {
                                messageLong += additionalMessage;
                            }

                            //Informational response Info
                            if (Logger.IsInfoEnabled) { Logger.Info(messageLong); }

                            // Add response type message with audit log entry if logging is enabled
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, "OnDismissPermissionPrompt", HandlerName, messageLong, string.Join("\n\n", parametersToLogStringList)));
                            }
                        }
                        else if (responseType == 3)
                        {
                            string messageShort = string.Format(responseTypeMessageDescriptionTemplate, "denied, but experienced failure during execution of actions.");
                            string messageLong = messageShort + additionalMessage;

                            //Informational response Info
                            if (Logger.IsInfoEnabled) { Logger.Info(messageLong); }

                            // Add response type message with audit log entry if logging is enabled
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnDismissPermissionPrompt", HandlerName, messageLong, string.Join("\n\n", parametersToLogStringList)));
                            }
                        }
                        else if (responseType == 4)
                        {
                            string messageShort = string.Format(responseTypeMessageDescriptionTemplate, "denied, but experienced failure during execution of actions.");
                            string messageLong = messageShort + additionalMessage;

                            //Informational response Info
                            if (Logger.IsInfoEnabled) { Logger.Info(messageLong); }

                            // Add response type message with audit log entry if logging is enabled
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnDismissPermissionPrompt", HandlerName, messageLong, string.Join("\n\n", parametersToLogStringList)));
                            }
                        }
                        else if (responseType == 5)
                        {
                            string messageShort = string.Format(responseTypeMessageDescriptionTemplate, "breached. The identified sitituation should have been avoided by other protective blockings. ");
                            string messageLong = messageShort + additionalMessage;

                            //This is a sign for a potential breach of security
                            if (Logger.IsInfoEnabled) { Logger.Info(messageLong); }

                            // Add response type message with audit log entry if logging is enabled
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, "OnDismissPermissionPrompt", HandlerName, messageLong, string.Join("\n\n", parametersToLogStringList)));
                            }
                        }
                    }

                    //Write audit log file
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                    {
                        AuditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnDismissPermissionPrompt", HandlerName, "Exit"));
                        // The only point where this call's audit entries leave the cache.
                        AuditEntryCache.Flush();
                    }

                    #endregion
                    
                    //This delay and exception allows to test reactions to such happenings in different areas
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomPermissionHandler-OnDismissPermissionPrompt", "ThrowExceptionAtExit");

                    // Runs after the flush and only when ThrowExceptionAtExit above did not throw.
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomPermissionHandler-OnDismissPermissionPrompt", "SleepAtExit");

                    #endregion

                }
            }
        }

        #endregion

        #endregion
    }
}

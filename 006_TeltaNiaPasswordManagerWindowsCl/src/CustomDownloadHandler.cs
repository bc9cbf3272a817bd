using CefSharp;

using CefSharp.Handler;

using System;
using System.Collections.Generic;
using System.Linq;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers
{
    /// <summary>
    /// Download handler whose behaviour for each CefSharp callback is chosen by configuration:
    /// either the base implementation or a custom one that blocks downloads by default. Every step
    /// is written to the log and, when enabled, to the audit cache. UI work is not done here but
    /// raised through the events below.
    /// </summary>
    internal class CustomDownloadHandler : DownloadHandler
    {
        #region Fields
        /// <summary>
        /// One logger is shared by all instances of this handler.
        /// </summary>
        private static readonly TeltaNia.Common.Logging.IALog Logger = TeltaNia.Common.Logging.ALogManager.GetLogger(typeof(CustomDownloadHandler));

        /// <summary>
        /// Used as both source and module in every audit entry written by this class.
        /// </summary>
        private string HandlerName = "CustomDownloadHandler";

        private HelperMethods HelperMethods = new HelperMethods();
        #endregion

        #region Custom Events
        /// <summary>
        /// Every event passes an object[] as its argument, so subscribers must unpack it by
        /// position. Here the array is [text], where text may be null.
        /// </summary>
        public event EventHandler<object> SetTitleTextCallback;

        /// <summary>
        /// The array is [text, timeToWait], with timeToWait defaulting to 0.
        /// </summary>
        public event EventHandler<object> SetStatusStripStatusTextCallback;

        /// <summary>
        /// Both SetProgressBar overloads raise this event with a one-element array holding either a
        /// bool or an int, so subscribers must check the element type.
        /// </summary>
        public event EventHandler<object> SetProgressBarCallback;

        /// <summary>
        /// The array is [message, caption, buttons, icon].
        /// </summary>
        public event EventHandler<object> DisplayMessageBoxCallback;

        /// <summary>
        /// The array holds a single DAuditEntry.
        /// </summary>
        public event EventHandler<object> LogToAuditSystemCallback;
        
        /// <summary>
        /// Raised with an empty array.
        /// </summary>
        public event EventHandler<object> CloseBrowserCallback;
        #endregion

        #region Local Methods
        private void SetTitleText(string text = null)
        {
            if (this.SetTitleTextCallback != null)
            {
                object[] args = new object[] { text };
                this.SetTitleTextCallback(this, args);
            }
        }

        private void SetStatusStripStatusText(string text = null, int timeToWait = 0)
        {
            if (this.SetStatusStripStatusTextCallback != null)
            {
                object[] args = new object[] { text, timeToWait };
                this.SetStatusStripStatusTextCallback(this, args);
            }
        }

        private void SetProgressBar(bool progress = true)
        {
            if (this.SetProgressBarCallback != null)
            {
                object[] args = new object[] { progress };
                this.SetProgressBarCallback(this, args);
            }
        }

        private void SetProgressBar(int progress)
        {
            if (this.SetProgressBarCallback != null)
            {
                object[] args = new object[] { progress };
                this.SetProgressBarCallback(this, args);
            }
        }

        private void DisplayMessageBox(string message, string caption, System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon icon = System.Windows.Forms.MessageBoxIcon.Exclamation)
        {
            // Nothing is shown when there is no subscriber or when message or caption is null or
            // empty.
            if ((this.DisplayMessageBoxCallback != null) && (!String.IsNullOrEmpty(message)) && (!String.IsNullOrEmpty(caption)))
            {
                object[] args = new object[] { message, caption, buttons, icon };
                this.DisplayMessageBoxCallback(this, args);
            }
        }

        /// <summary>
        /// Only level and text are required. status, subSource and module may be null.
        /// </summary>
        private void LogToAuditSystem(String level, String status, String subSource, String module, String text)
        {
            try
            {
                // The entry is raised only when both audit flags are set, as well as a subscriber.
                if ((this.LogToAuditSystemCallback != null) && (Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (!String.IsNullOrEmpty(level)) && (!String.IsNullOrEmpty(text)))
                {
                    object[] args = new object[] { new Common.AuditSystem.DAuditEntry(level, status, this.HandlerName, subSource, module, text) };
                    this.LogToAuditSystemCallback(this, args);
                }
            }
            catch { }
        }

        private void CloseBrowser()
        {
            if (this.CloseBrowserCallback != null)
            {
                object[] args = new object[] { };
                this.CloseBrowserCallback(this, args);
            }
        }
        #endregion

        #region Inherited Events
        /// <summary>
        /// Decides whether a user-initiated download may start. It returns the base result when
        /// configured to use the default implementation, and false otherwise or on any caught
        /// failure.
        /// </summary>
        protected override bool CanDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, string url, string requestMethod)
        {
            using (TeltaNia.Common.Logging.Tracer t = TeltaNia.Common.Logging.Tracer.GetTracer(CustomDownloadHandler.Logger))
            {
                Dictionary<String, Tuple<string, Type, object>> debugParameters = new Dictionary<string, Tuple<string, Type, object>>();
                List<String> debugStrings = new List<String>();

                Common.AuditSystem.AuditEntryCache auditEntryCache = null;
                // The cache is local to this call. Entries are collected during the call and
                // handed on together by Flush in the finally block. The check on auditEntryCache
                // is always true here, since it was just set to null.
                if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache == null))
                {
                    auditEntryCache = new Common.AuditSystem.AuditEntryCache();
                    auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Flow", "-", this.HandlerName, "CanDownload", this.HandlerName, "Entrance"));
                    auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Insight", "-", this.HandlerName, "CanDownload", this.HandlerName, "Code Insight\n\nMethod Name:\nCanDownload\n\nMethod Signature:\nbool CanDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, string url, string requestMethod)\n\nMethod Identifier:\nBrowserWindow-CustomDownloadHandler-CanDownload\n\nMethod information:\nCalled before a download begins in response to a user-initiated action (e.g. alt + link click or link click that returns a `Content-Disposition: attachment` response from the server).\n\n-\n\nReturn Value:\nReturn true to proceed with the download or false to cancel the download."));
                }

                // The delay and the entrance exception run before the try block, so an exception
                // configured here is not caught by this method and reaches CefSharp. The Entrance
                // and Insight entries already in the cache are then never flushed, because the
                // finally block is not yet in effect.
                this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomDownloadHandler-CanDownload", "SleepAtEntrance");

                // Unlike ThrowExceptionInExecution, this one escapes the method, so no return
                // value is produced and no Exit entry is written.
                this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomDownloadHandler-CanDownload", "ThrowExceptionAtEntrance");

                // Outcome code read in the finally block. It stays 0 unless a branch below sets
                // it.
                Int32 actionPermission = 0;
                // {0} is filled in the finally block with the outcome text, e.g. "Can Download
                // denied.".
                String actionMessage = "Can Download {0}."; ;
                String actionDetails = null;

                try
                {
                    // This exception is inside the try block, so the outer catch handles it: the
                    // download is denied (false), a Warn entry is cached, and the finally block
                    // still writes Exit and flushes.
                    this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomDownloadHandler-CanDownload", "ThrowExceptionInExecution");

                    // Parameters are collected only when something will consume them: verbose
                    // logging, or an active audit cache. Otherwise debugParameters stays empty and
                    // debugStrings is empty too.
                    if ((CustomDownloadHandler.Logger.IsVerboseEnabled) || ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)))
                    {
                        // && binds tighter than ||, so this reads as (DetailLogging is "True") ||
                        // (auditing active). An active audit collects parameters even when
                        // DetailLogging is off.
                        if ((Common.Configuration.Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")) && (Common.Configuration.Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)))
                        {
                            debugParameters.Add("chromiumWebBrowser", new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            debugParameters.Add("browser", new Tuple<string, Type, object>(null, typeof(IBrowser), browser));

                            // A null or empty url or method is recorded as the text "NULL", so the
                            // dump never holds an empty value.
                            debugParameters.Add("parameters", new Tuple<string, Type, object>("Parameters", typeof(Tuple<Dictionary<String, object>, Dictionary<string, object>>), new Tuple<Dictionary<String, object>, Dictionary<string, object>>(
                                new Dictionary<String, object>()
                                {
                                    { "Url", !String.IsNullOrEmpty(url)? url: "NULL" },
                                    { "RequestMethod", !String.IsNullOrEmpty(requestMethod)? requestMethod: "NULL" },
                                },
                                new Dictionary<String, object>()
                            )));
                        }
                    }

                    try
                    {
                        // With an empty dictionary nothing is added, and every later String.Join
                        // over debugStrings yields an empty string.
                        foreach (var key in debugParameters.Keys)
                        {
                            if ((debugParameters[key] != null) && (debugParameters[key].Item2 != null) && (debugParameters[key].Item2 != null))
                            {
                                debugStrings.Add(this.HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomDownloadHandler-CanDownload", debugParameters[key], null, true));
                            }
                        }
                    }
                    catch { }

                    // Verbose output needs both the Verbose level and DetailLogging "True". The
                    // audit cache below receives the strings whenever auditing is active,
                    // regardless of DetailLogging.
                    if ((CustomDownloadHandler.Logger.IsVerboseEnabled) && (Common.Configuration.Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")) && (Common.Configuration.Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)))
                    {
                        foreach (var debugString in debugStrings)
                        {
                            CustomDownloadHandler.Logger.Verbose(debugString);
                        }
                    }
                    if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                    {
                        foreach (var debugString in debugStrings) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Debug", "-", this.HandlerName, "CanDownload", this.HandlerName, debugString));
                    }


                    Boolean returnValue = true;

                    // new Uri throws on a null, relative or malformed url. The outer catch then
                    // returns false, so such a url always denies the download, even when the
                    // default implementation is configured. This line runs before the
                    // configuration branch.
                    Uri uri = new Uri(url);

                    // The option must exist, be non-null and equal "True" ignoring case. Any other
                    // value, or its absence, selects the custom implementation.
                    if ((Common.Configuration.Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomDownloadHandler-CallDefaultImplementationForMethodCanDownload-UseDefaultImplementation")) && (Common.Configuration.Config.WindowsClientConfigOptions["BrowserWindow-CustomDownloadHandler-CallDefaultImplementationForMethodCanDownload-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase)))
                    {
                        String message = "Configured to use default implementation.";
                        if (CustomDownloadHandler.Logger.IsDebugEnabled) CustomDownloadHandler.Logger.Debug(message);
                        if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Debug", "-", this.HandlerName, "CanDownload", this.HandlerName, message, String.Join("\n\n", debugStrings)));

                        try
                        {
                            // Whatever the base class returns is used unchanged as the decision.
                            // actionPermission stays 0, so no Permission entry follows for this
                            // path.
                            returnValue = base.CanDownload(chromiumWebBrowser, browser, url, requestMethod);
                        }
                        catch (Exception ex)
                        {
                            String message2 = String.Format("An Exception ocurred while executing default implementation!", ex);
                            if (CustomDownloadHandler.Logger.IsWarnEnabled) CustomDownloadHandler.Logger.Warn(message2);
                            if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Warn", "-", this.HandlerName, "CanDownload", this.HandlerName, message2, String.Join("\n\n", debugStrings)));
                            // A failing base implementation denies the download.
                            returnValue = false;
                        }
                        
                        String message3 = String.Format("Finished execution of default implementation. ReturnValue: {0}", returnValue);
                        if (CustomDownloadHandler.Logger.IsDebugEnabled) CustomDownloadHandler.Logger.Debug(message3);
                        if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Debug", "-", this.HandlerName, "CanDownload", this.HandlerName, message3, String.Join("\n\n", debugStrings)));
                    }
                    else
                    {
                        String message = "Configured to use custom implementation.";
                        
                        if (CustomDownloadHandler.Logger.IsDebugEnabled) CustomDownloadHandler.Logger.Debug(message);
                        if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Debug", "-", this.HandlerName, "CanDownload", this.HandlerName, message, String.Join("\n\n", debugStrings)));

                        try
                        {
                            // The custom implementation always denies. The CEF download UI is
                            // never reached from this path.
                            returnValue = false;

                            // Recorded as a plain Deny in the finally block.
                            actionPermission = 2;
                            
                            String message2 = "Setting returnValue to 'false' to cancel the download.";
                            if (CustomDownloadHandler.Logger.IsInfoEnabled) CustomDownloadHandler.Logger.Info(message2);
                            if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Info", "-", this.HandlerName, "CanDownload", this.HandlerName, message2, String.Join("\n\n", debugStrings)));
                        }
                        catch (Exception ex)
                        {
                            String message2 = String.Format("An Exception ocurred while executing custom implementation!", ex);
                            if (CustomDownloadHandler.Logger.IsWarnEnabled) CustomDownloadHandler.Logger.Warn(message2);
                            if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Warn", "-", this.HandlerName, "CanDownload", this.HandlerName, message2, String.Join("\n\n", debugStrings)));
                            returnValue = false;
                            // Only an exception between the assignments above can lead here. The
                            // download is still denied, but recorded as Uncertain.
                            actionPermission = 3;
                        }

                        String message3 = String.Format("Finished execution of custom implementation. ReturnValue: {0}", returnValue);
                        if (CustomDownloadHandler.Logger.IsDebugEnabled) CustomDownloadHandler.Logger.Debug(message3);
                        if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Debug", "-", this.HandlerName, "CanDownload", this.HandlerName, message3, String.Join("\n\n", debugStrings)));

                    }
                    
                    // returnValue is true only when the default implementation approved the
                    // download.
                    if (returnValue)
                    {
                        String message = $"Download from url '{url}' approved by configuration.";
                        CustomDownloadHandler.Logger.Debug(message);
                        if (CustomDownloadHandler.Logger.IsDebugEnabled) CustomDownloadHandler.Logger.Debug($"ReturnValue: {returnValue.ToString()}");

                        return true;
                    }
                    else
                    {
                        String message = $"Download from url '{url}' rejected by configuration!";
                        CustomDownloadHandler.Logger.Debug(message);
                        if (CustomDownloadHandler.Logger.IsDebugEnabled) CustomDownloadHandler.Logger.Debug($"ReturnValue: {returnValue.ToString()}");

                        return false;
                    }
                }
                catch (Exception ex)
                {
                    // The audit entry gets the full exception text, while the log call passes the
                    // exception object to the logger instead.
                    var message = $"An Exception occurred! Details: {ex.ToString()}";
                    if (CustomDownloadHandler.Logger.IsWarnEnabled) CustomDownloadHandler.Logger.Warn("An Exception occurred!", ex);
                    if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Warn", "-", this.HandlerName, "CanDownload", this.HandlerName, message, String.Join("\n\n", debugStrings)));

                    // Any unexpected failure denies the download.
                    return false;
                }
                finally
                {
                    // The finally block runs on both return paths and after the catch. A code of 0
                    // means the default implementation ran, or that a failure happened before any
                    // decision, so no Permission entry is written. Code 1 = Allow, 2 = Deny, 3 =
                    // Uncertain, 5 = Breach.
                    if (actionPermission > 0)
                    {
                        // Each debug string is prefixed with two newlines. For example, "A" and
                        // "B" give "\n\nA\n\nB", whereas the String.Join passed as the entry's
                        // details gives "A\n\nB".
                        var detailPrefix = "";
                        try
                        {
                            foreach (var debugString in debugStrings)
                            {
                                detailPrefix += ("\n\n" + debugString);
                            }
                        }
                        catch { }

                        if (actionPermission == 1)
                        {
                            var message = String.Format(actionMessage, "allowed.");
                            if (!String.IsNullOrEmpty(actionDetails)) message += ("\n\n" + actionDetails);
                            if (!String.IsNullOrEmpty(detailPrefix)) message += detailPrefix;
                            if (CustomDownloadHandler.Logger.IsInfoEnabled) CustomDownloadHandler.Logger.Info(message);
                            if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Permission", "Allow", this.HandlerName, "CanDownload", this.HandlerName, message, String.Join("\n\n", debugStrings)));
                        }
                        else if (actionPermission == 2)
                        {
                            var message = String.Format(actionMessage, "denied.");
                            if (!String.IsNullOrEmpty(actionDetails)) message += ("\n\n" + actionDetails);
                            if (!String.IsNullOrEmpty(detailPrefix)) message += detailPrefix;
                            if (CustomDownloadHandler.Logger.IsInfoEnabled) CustomDownloadHandler.Logger.Info(message);
                            if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Permission", "Deny", this.HandlerName, "CanDownload", this.HandlerName, message, String.Join("\n\n", debugStrings)));
                        }
                        else if (actionPermission == 3)
                        {
                            // For this code, actionDetails is not appended, only the parameter
                            // dump.
                            var message = String.Format(actionMessage, "denied, but experienced failure during execution of actions.") + detailPrefix;
                            if (CustomDownloadHandler.Logger.IsInfoEnabled) CustomDownloadHandler.Logger.Info(message);
                            if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Permission", "Uncertain", this.HandlerName, "CanDownload", this.HandlerName, message, String.Join("\n\n", debugStrings)));
                        }
                        else if (actionPermission == 4)
                        {
                            var message = String.Format(actionMessage, "denied, but experienced failure during execution of actions.") + detailPrefix;
                            if (CustomDownloadHandler.Logger.IsInfoEnabled) CustomDownloadHandler.Logger.Info(message);
                            if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Permission", "Uncertain", this.HandlerName, "CanDownload", this.HandlerName, message, String.Join("\n\n", debugStrings)));
                        }
                        else if (actionPermission == 5)
                        {
                            var message = String.Format(actionMessage, "breached. The identified sitituation should have been avoided by other protective blockings. ") + detailPrefix;
                            if (CustomDownloadHandler.Logger.IsInfoEnabled) CustomDownloadHandler.Logger.Info(message);
                            if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Permission", "Breach", this.HandlerName, "CanDownload", this.HandlerName, message, String.Join("\n\n", debugStrings)));
                        }
                    }

                    // Exit is written and the cache flushed only when auditing was active at
                    // entry. Otherwise the cache is null and this check also guards against that.
                    if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                    {
                        auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Flow", "-", this.HandlerName, "CanDownload", this.HandlerName, "Exit"));
                        auditEntryCache.Flush();
                    }

                    // This runs inside finally, after the return value is fixed. A configured
                    // exception here replaces that return value and propagates to CefSharp, after
                    // the audit cache has already been flushed.
                    this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomDownloadHandler-CanDownload", "ThrowExceptionAtExit");

                    // The exit delay runs only when the exit exception is not configured, because
                    // the throw above ends the finally block first.
                    this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomDownloadHandler-CanDownload", "SleepAtExit");
                }
            }
        }

        /// <summary>
        /// Called before a download begins. In the custom branch the download proceeds only if
        /// ExecuteCallbackContinue is "True". Nothing is returned, so failures only produce log
        /// entries.
        /// </summary>
        protected override void OnBeforeDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback)
        {
            using (TeltaNia.Common.Logging.Tracer t = TeltaNia.Common.Logging.Tracer.GetTracer(CustomDownloadHandler.Logger))
            {
                Dictionary<String, Tuple<string, Type, object>> debugParameters = new Dictionary<string, Tuple<string, Type, object>>();
                List<String> debugStrings = new List<String>();

                Common.AuditSystem.AuditEntryCache auditEntryCache = null;
                if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache == null))
                {
                    auditEntryCache = new Common.AuditSystem.AuditEntryCache();
                    auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Flow", "-", this.HandlerName, "OnBeforeDownload", this.HandlerName, "Entrance"));
                    auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Insight", "-", this.HandlerName, "OnBeforeDownload", this.HandlerName, "Code Insight\n\nMethod Name:\nOnBeforeDownload\n\nMethod Signature:\nvoid OnBeforeDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback)\n\nMethod Identifier:\nBrowserWindow-CustomDownloadHandler-OnBeforeDownload\n\nMethod information:\nCalled before a download begins.\n\n-\n\nReturn Value:\nN/A"));
                }

                // As in CanDownload, the entrance delay and exception run outside the try block.
                // An exception here reaches CefSharp and the cached Entrance entries are not
                // flushed.
                this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomDownloadHandler-OnBeforeDownload", "SleepAtEntrance");

                this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomDownloadHandler-OnBeforeDownload", "ThrowExceptionAtEntrance");

                Int32 actionPermission = 0;
                // {0} becomes the outcome text in the finally block, e.g. "Download breached.
                // ...".
                String actionMessage = "Download {0}."; ;
                String actionDetails = null;
                try
                {
                    // Caught by the outer catch. Since this method returns nothing, the download
                    // simply receives no Continue call.
                    this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomDownloadHandler-OnBeforeDownload", "ThrowExceptionInExecution");

                    if ((CustomDownloadHandler.Logger.IsVerboseEnabled) || ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)))
                    {
                        if ((Common.Configuration.Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")) && (Common.Configuration.Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)))
                        {
                            debugParameters.Add("chromiumWebBrowser", new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            debugParameters.Add("browser", new Tuple<string, Type, object>(null, typeof(IBrowser), browser));
                            debugParameters.Add("downloadItem", new Tuple<string, Type, object>(null, typeof(DownloadItem), downloadItem));
                        }
                    }

                    try
                    {
                        foreach (var key in debugParameters.Keys)
                        {
                            if ((debugParameters[key] != null) && (debugParameters[key].Item2 != null) && (debugParameters[key].Item2 != null))
                            {
                                debugStrings.Add(this.HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomDownloadHandler-OnBeforeDownload", debugParameters[key], null, true));
                            }
                        }
                    }
                    catch { }

                    if ((CustomDownloadHandler.Logger.IsVerboseEnabled) && (Common.Configuration.Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")) && (Common.Configuration.Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)))
                    {
                        foreach (var debugString in debugStrings)
                        {
                            CustomDownloadHandler.Logger.Verbose(debugString);
                        }
                    }
                    if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                    {
                        foreach (var debugString in debugStrings) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Debug", "-", this.HandlerName, "OnBeforeDownload", this.HandlerName, debugString));
                    }

                    // Only a case-insensitive "True" selects the base implementation. Otherwise
                    // the custom branch decides whether Continue is called.
                    if ((Common.Configuration.Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomDownloadHandler-CallDefaultImplementationForMethodOnBeforeDownload-UseDefaultImplementation")) && (Common.Configuration.Config.WindowsClientConfigOptions["BrowserWindow-CustomDownloadHandler-CallDefaultImplementationForMethodOnBeforeDownload-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase)))
                    {
                        String message = "Configured to use default implementation.";
                        if (CustomDownloadHandler.Logger.IsDebugEnabled) CustomDownloadHandler.Logger.Debug(message);
                        if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Debug", "-", this.HandlerName, "OnBeforeDownload", this.HandlerName, message, String.Join("\n\n", debugStrings)));

                        try
                        {
                            // A failure in the base call is logged as Warn and execution carries
                            // on to the Finished entry.
                            base.OnBeforeDownload(chromiumWebBrowser, browser, downloadItem, callback);
                        }
                        catch (Exception ex)
                        {
                            String message2 = String.Format("An Exception ocurred while executing default implementation!", ex);
                            if (CustomDownloadHandler.Logger.IsWarnEnabled) CustomDownloadHandler.Logger.Warn(message2);
                            if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Warn", "-", this.HandlerName, "OnBeforeDownload", this.HandlerName, message2, String.Join("\n\n", debugStrings)));
                        }

                        String message3 = String.Format("Finished execution of default implementation.");
                        if (CustomDownloadHandler.Logger.IsDebugEnabled) CustomDownloadHandler.Logger.Debug(message3);
                        if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Debug", "-", this.HandlerName, "OnBeforeDownload", this.HandlerName, message3, String.Join("\n\n", debugStrings)));
                    }
                    else
                    {
                        String message = "Configured to use custom implementation.";
                        if (CustomDownloadHandler.Logger.IsDebugEnabled) CustomDownloadHandler.Logger.Debug(message);
                        if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Debug", "-", this.HandlerName, "OnBeforeDownload", this.HandlerName, message, String.Join("\n\n", debugStrings)));

                        try
                        {
                            // We deliberately do not call the callback by default. This guarantees that:
                            //  1) The chosen download action is applied
                            //  2) The download item is removed from the Browser's list of in-progress, completed, and failed items before Chrome's UI is initialized.
                            //  3) No Chrome download UI is ever displayed for the download item, even if it remains in the Browser's list. For example, if the download is still in-progress when your application is closed.
                            // see https://bitbucket.org/chromiumembedded/cef/wiki/GeneralUsage#markdown-header-download-actions

                            if ((Common.Configuration.Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomDownloadHandler-OnBeforeDownload-ExecuteCallbackContinue")) && (Common.Configuration.Config.WindowsClientConfigOptions["BrowserWindow-CustomDownloadHandler-OnBeforeDownload-ExecuteCallbackContinue"].Equals("True", StringComparison.OrdinalIgnoreCase)))
                            {
                                CustomDownloadHandler.Logger.Verbose("Executing Callback.Continue(...) ...");
                                // With an empty path and showDialog set to false, CEF saves under
                                // its suggested file name without asking the user, so the download
                                // really proceeds. That is why this branch records a Breach rather
                                // than an Allow.
                                callback.Continue(null, false);
                                CustomDownloadHandler.Logger.Verbose("Done");
                                // Set only after Continue returns. If Continue throws, the code
                                // stays 0 and no Permission entry is written, only the Warn entry
                                // from the inner catch.
                                actionPermission = 5;

                                String message2 = "Called Callback.Continue(...).";
                                if (CustomDownloadHandler.Logger.IsInfoEnabled) CustomDownloadHandler.Logger.Info(message2);
                                if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Info", "-", this.HandlerName, "OnBeforeDownload", this.HandlerName, message2, String.Join("\n\n", debugStrings)));
                            }
                            else
                            {
                                // Without Continue the download is never started, and the finally
                                // block writes no Permission entry for this path because
                                // actionPermission stays 0.
                                String message2 = "Not calling Callback.Continue(...).";
                                if (CustomDownloadHandler.Logger.IsInfoEnabled) CustomDownloadHandler.Logger.Info(message2);
                                if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Info", "-", this.HandlerName, "OnBeforeDownload", this.HandlerName, message2, String.Join("\n\n", debugStrings)));
                            }
                        }
                        catch (Exception ex)
                        {
                            String message2 = String.Format("An Exception ocurred while executing custom implementation!", ex);
                            if (CustomDownloadHandler.Logger.IsWarnEnabled) CustomDownloadHandler.Logger.Warn(message2);
                            if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Warn", "-", this.HandlerName, "OnBeforeDownload", this.HandlerName, message2, String.Join("\n\n", debugStrings)));
                        }

                        String message3 = String.Format("Finished execution of custom implementation.");
                        if (CustomDownloadHandler.Logger.IsDebugEnabled) CustomDownloadHandler.Logger.Debug(message3);
                        if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Debug", "-", this.HandlerName, "OnBeforeDownload", this.HandlerName, message3, String.Join("\n\n", debugStrings)));
                    }
                }
                catch (Exception ex)
                {
                    var message = $"An Exception occurred! Details: {ex.ToString()}";
                    if (CustomDownloadHandler.Logger.IsWarnEnabled) CustomDownloadHandler.Logger.Warn("An Exception occurred!", ex);
                    if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Warn", "-", this.HandlerName, "OnBeforeDownload", this.HandlerName, message, String.Join("\n\n", debugStrings)));
                }
                finally
                {
                    if (actionPermission > 0)
                    {
                        var detailPrefix = "";
                        try
                        {
                            foreach (var debugString in debugStrings)
                            {
                                detailPrefix += ("\n\n" + debugString);
                            }
                        }
                        catch { }

                        if (actionPermission == 1)
                        {
                            var message = String.Format(actionMessage, "allowed.");
                            if (!String.IsNullOrEmpty(actionDetails)) message += ("\n\n" + actionDetails);
                            if (!String.IsNullOrEmpty(detailPrefix)) message += detailPrefix;
                            if (CustomDownloadHandler.Logger.IsInfoEnabled) CustomDownloadHandler.Logger.Info(message);
                            if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Permission", "Allow", this.HandlerName, "OnBeforeDownload", this.HandlerName, message, String.Join("\n\n", debugStrings)));
                        }
                        else if (actionPermission == 2)
                        {
                            var message = String.Format(actionMessage, "denied.");
                            if (!String.IsNullOrEmpty(actionDetails)) message += ("\n\n" + actionDetails);
                            if (!String.IsNullOrEmpty(detailPrefix)) message += detailPrefix;
                            if (CustomDownloadHandler.Logger.IsInfoEnabled) CustomDownloadHandler.Logger.Info(message);
                            if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Permission", "Deny", this.HandlerName, "OnBeforeDownload", this.HandlerName, message, String.Join("\n\n", debugStrings)));
                        }
                        else if (actionPermission == 3)
                        {
                            var message = String.Format(actionMessage, "denied, but experienced failure during execution of actions.") + detailPrefix;
                            if (CustomDownloadHandler.Logger.IsInfoEnabled) CustomDownloadHandler.Logger.Info(message);
                            if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Permission", "Uncertain", this.HandlerName, "OnBeforeDownload", this.HandlerName, message, String.Join("\n\n", debugStrings)));
                        }
                        else if (actionPermission == 4)
                        {
                            var message = String.Format(actionMessage, "denied, but experienced failure during execution of actions.") + detailPrefix;
                            if (CustomDownloadHandler.Logger.IsInfoEnabled) CustomDownloadHandler.Logger.Info(message);
                            if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Permission", "Uncertain", this.HandlerName, "OnBeforeDownload", this.HandlerName, message, String.Join("\n\n", debugStrings)));
                        }
                        else if (actionPermission == 5)
                        {
                            var message = String.Format(actionMessage, "breached. The identified sitituation should have been avoided by other protective blockings. ") + detailPrefix;
                            if (CustomDownloadHandler.Logger.IsInfoEnabled) CustomDownloadHandler.Logger.Info(message);
                            if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Permission", "Breach", this.HandlerName, "OnBeforeDownload", this.HandlerName, message, String.Join("\n\n", debugStrings)));
                        }
                    }

                    if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                    {
                        auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Flow", "-", this.HandlerName, "OnBeforeDownload", this.HandlerName, "Exit"));
                        auditEntryCache.Flush();
                    }
                    // Runs in finally after the flush. A configured exception here leaves the
                    // method after all entries were handed on.
                    this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomDownloadHandler-OnBeforeDownload", "ThrowExceptionAtExit");
                    this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomDownloadHandler-OnBeforeDownload", "SleepAtExit");
                }
            }
        }

        /// <summary>
        /// Called for each status or progress change of a download. In the custom branch, each call
        /// either pauses, resumes, does nothing, or cancels, depending on configuration.
        /// </summary>
        protected override void OnDownloadUpdated(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IDownloadItemCallback callback)
        {
            using (TeltaNia.Common.Logging.Tracer t = TeltaNia.Common.Logging.Tracer.GetTracer(CustomDownloadHandler.Logger))
            {
                Dictionary<String, Tuple<string, Type, object>> debugParameters = new Dictionary<string, Tuple<string, Type, object>>();
                List<String> debugStrings = new List<String>();

                Common.AuditSystem.AuditEntryCache auditEntryCache = null;
                if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache == null))
                {
                    auditEntryCache = new Common.AuditSystem.AuditEntryCache();
                    auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Flow", "-", this.HandlerName, "OnDownloadUpdated", this.HandlerName, "Entrance"));
                    auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Insight", "-", this.HandlerName, "OnDownloadUpdated", this.HandlerName, "Code Insight\n\nMethod Name:\nOnDownloadUpdated\n\nMethod Signature:\nvoid OnDownloadUpdated(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IDownloadItemCallback callback)\n\nMethod Identifier:\nBrowserWindow-CustomDownloadHandler-OnDownloadUpdated\n\nMethod information:\nCalled when a download's status or progress information has been updated.\n\nThis may be called multiple times before and after.\n\nReturn Value:\nN/A"));
                }

                // Entrance delay and exception are outside the try block. An exception here
                // escapes to CefSharp without flushing the cached entries.
                this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomDownloadHandler-OnDownloadUpdated", "SleepAtEntrance");

                this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomDownloadHandler-OnDownloadUpdated", "ThrowExceptionAtEntrance");

                Int32 actionPermission = 0;
                // {0} becomes the outcome text, e.g. "Download update denied.".
                String actionMessage = "Download update {0}."; ;
                String actionDetails = null;
                try
                {
                    // Caught by the outer catch, so no callback action is taken for this update.
                    this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomDownloadHandler-OnDownloadUpdated", "ThrowExceptionInExecution");

                    if ((CustomDownloadHandler.Logger.IsVerboseEnabled) || ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)))
                    {
                        if ((Common.Configuration.Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")) && (Common.Configuration.Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)))
                        {
                            debugParameters.Add("chromiumWebBrowser", new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            debugParameters.Add("browser", new Tuple<string, Type, object>(null, typeof(IBrowser), browser));
                            debugParameters.Add("downloadItem", new Tuple<string, Type, object>(null, typeof(DownloadItem), downloadItem));
                        }
                    }

                    try
                    {
                        foreach (var key in debugParameters.Keys)
                        {
                            if ((debugParameters[key] != null) && (debugParameters[key].Item2 != null) && (debugParameters[key].Item2 != null))
                            {
                                debugStrings.Add(this.HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomDownloadHandler-OnDownloadUpdated", debugParameters[key], null, true));
                            }
                        }
                    }
                    catch { }

                    if ((CustomDownloadHandler.Logger.IsVerboseEnabled) && (Common.Configuration.Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")) && (Common.Configuration.Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)))
                    {
                        foreach (var debugString in debugStrings)
                        {
                            CustomDownloadHandler.Logger.Verbose(debugString);
                        }
                    }
                    if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                    {
                        foreach (var debugString in debugStrings) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Debug", "-", this.HandlerName, "OnDownloadUpdated", this.HandlerName, debugString));
                    }

                    // Only a case-insensitive "True" selects the base implementation. Otherwise
                    // the custom branch below applies its Pause/Resume/None/Cancel choice.
                    if ((Common.Configuration.Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomDownloadHandler-CallDefaultImplementationForMethodOnDownloadUpdated-UseDefaultImplementation")) && (Common.Configuration.Config.WindowsClientConfigOptions["BrowserWindow-CustomDownloadHandler-CallDefaultImplementationForMethodOnDownloadUpdated-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase)))
                    {
                        String message = "Configured to use default implementation.";
                        if (CustomDownloadHandler.Logger.IsDebugEnabled) CustomDownloadHandler.Logger.Debug(message);
                        if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Debug", "-", this.HandlerName, "OnDownloadUpdated", this.HandlerName, message, String.Join("\n\n", debugStrings)));

                        try
                        {
                            // This method is called repeatedly for one download, so this branch
                            // and its audit entries repeat for every progress update.
                            base.OnDownloadUpdated(chromiumWebBrowser, browser, downloadItem, callback);
                        }
                        catch (Exception ex)
                        {
                            String message2 = String.Format("An Exception ocurred while executing default implementation!", ex);
                            if (CustomDownloadHandler.Logger.IsWarnEnabled) CustomDownloadHandler.Logger.Warn(message2);
                            if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Warn", "-", this.HandlerName, "OnDownloadUpdated", this.HandlerName, message2, String.Join("\n\n", debugStrings)));
                        }
                        
                        String message3 = String.Format("Finished execution of default implementation.");
                        if (CustomDownloadHandler.Logger.IsDebugEnabled) CustomDownloadHandler.Logger.Debug(message3);
                        if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Debug", "-", this.HandlerName, "OnDownloadUpdated", this.HandlerName, message3, String.Join("\n\n", debugStrings)));
                    }
                    else
                    {
                        String message = "Configured to use custom implementation.";
                        if (CustomDownloadHandler.Logger.IsDebugEnabled) CustomDownloadHandler.Logger.Debug(message);
                        if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Debug", "-", this.HandlerName, "OnDownloadUpdated", this.HandlerName, message, String.Join("\n\n", debugStrings)));

                        try
                        {
                            // callback.Continue() isn't needed in here; OnBeforeDownload does the later

                            //Dispose occurs on navigation, it always happens for multiple OnDownloadUpdated events, 
                            //Use Cancel() to cancel a download and you should see Dispose get called.
                            if (!callback.IsDisposed)
                            {
                                // Branches are checked in a fixed order: Pause, then Resume, then
                                // None, then Cancel as the fallback. When several options are
                                // "True", only the first one applies. When none is set, every
                                // update cancels the download.
                                if ((Common.Configuration.Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomDownloadHandler-OnDownloadUpdated-ExecuteCallbackPause")) && (Common.Configuration.Config.WindowsClientConfigOptions["BrowserWindow-CustomDownloadHandler-OnDownloadUpdated-ExecuteCallbackPause"].Equals("True", StringComparison.OrdinalIgnoreCase)))
                                {
                                    CustomDownloadHandler.Logger.Verbose("Executing Callback.Pause(...) ...");
                                    // Pause is issued on every update that reaches this branch,
                                    // not only the first one.
                                    callback.Pause();
                                    CustomDownloadHandler.Logger.Verbose("Done");

                                    String message2 = "Called Callback.Pause(...).";
                                    if (CustomDownloadHandler.Logger.IsInfoEnabled) CustomDownloadHandler.Logger.Info(message2);
                                    if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Info", "-", this.HandlerName, "OnDownloadUpdated", this.HandlerName, message2, String.Join("\n\n", debugStrings)));
                                }
                                else if ((Common.Configuration.Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomDownloadHandler-OnDownloadUpdated-ExecuteCallbackResume")) && (Common.Configuration.Config.WindowsClientConfigOptions["BrowserWindow-CustomDownloadHandler-OnDownloadUpdated-ExecuteCallbackResume"].Equals("True", StringComparison.OrdinalIgnoreCase)))
                                {
                                    CustomDownloadHandler.Logger.Verbose("Executing Callback.Resume(...) ...");
                                    // Resume is likewise issued on every update while this option
                                    // is active.
                                    callback.Resume();
                                    CustomDownloadHandler.Logger.Verbose("Done");

                                    String message2 = "Called Callback.Resume(...).";
                                    if (CustomDownloadHandler.Logger.IsInfoEnabled) CustomDownloadHandler.Logger.Info(message2);
                                    if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Info", "-", this.HandlerName, "OnDownloadUpdated", this.HandlerName, message2, String.Join("\n\n", debugStrings)));
                                }
                                else if ((Common.Configuration.Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomDownloadHandler-OnDownloadUpdated-ExecuteCallbackNone")) && (Common.Configuration.Config.WindowsClientConfigOptions["BrowserWindow-CustomDownloadHandler-OnDownloadUpdated-ExecuteCallbackNone"].Equals("True", StringComparison.OrdinalIgnoreCase)))
                                {
                                    // Neither the callback nor actionPermission is touched, so no
                                    // Permission entry is written for this update.
                                    String message2 = "Nothing to do.";
                                    if (CustomDownloadHandler.Logger.IsInfoEnabled) CustomDownloadHandler.Logger.Info(message2);
                                    if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Info", "-", this.HandlerName, "OnDownloadUpdated", this.HandlerName, message2, String.Join("\n\n", debugStrings)));
                                }
                                else
                                {
                                    // Cancel is the default when no option is set, so a missing
                                    // configuration blocks downloads rather than letting them
                                    // continue.
                                    CustomDownloadHandler.Logger.Verbose("Executing Callback.Cancel(...) ...");
                                    callback.Cancel();
                                    CustomDownloadHandler.Logger.Verbose("Done");
                                    // Code 2 is recorded only after Cancel returns. If Cancel
                                    // throws, the catch below sets 3 instead.
                                    actionPermission = 2;

                                    String message2 = "Called Callback.Cancel(...).";
                                    if (CustomDownloadHandler.Logger.IsInfoEnabled) CustomDownloadHandler.Logger.Info(message2);
                                    if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Info", "-", this.HandlerName, "OnDownloadUpdated", this.HandlerName, message2, String.Join("\n\n", debugStrings)));
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            String message2 = String.Format("An Exception ocurred while executing custom implementation!", ex);
                            if (CustomDownloadHandler.Logger.IsWarnEnabled) CustomDownloadHandler.Logger.Warn(message2);
                            if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Warn", "-", this.HandlerName, "OnDownloadUpdated", this.HandlerName, message2, String.Join("\n\n", debugStrings)));
                            // Any failure in the custom branch is reported as Uncertain, because
                            // it is unknown whether the callback action took effect.
                            actionPermission = 3;
                        }

                        String message3 = String.Format("Finished execution of custom implementation.");
                        if (CustomDownloadHandler.Logger.IsDebugEnabled) CustomDownloadHandler.Logger.Debug(message3);
                        if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Debug", "-", this.HandlerName, "OnDownloadUpdated", this.HandlerName, message3, String.Join("\n\n", debugStrings)));
                    }
                }
                catch (Exception ex)
                {
                    var message = $"An Exception occurred! Details: {ex.ToString()}";
                    if (CustomDownloadHandler.Logger.IsWarnEnabled) CustomDownloadHandler.Logger.Warn("An Exception occurred!", ex);
                    if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Warn", "-", this.HandlerName, "OnDownloadUpdated", this.HandlerName, message, String.Join("\n\n", debugStrings)));
                }
                finally
                {
                    if (actionPermission > 0)
                    {
                        var detailPrefix = "";
                        try
                        {
                            foreach (var debugString in debugStrings)
                            {
                                detailPrefix += ("\n\n" + debugString);
                            }
                        }
                        catch { }

                        if (actionPermission == 1)
                        {
                            var message = String.Format(actionMessage, "allowed.");
                            if (!String.IsNullOrEmpty(actionDetails)) message += ("\n\n" + actionDetails);
                            if (!String.IsNullOrEmpty(detailPrefix)) message += detailPrefix;
                            if (CustomDownloadHandler.Logger.IsInfoEnabled) CustomDownloadHandler.Logger.Info(message);
                            if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Permission", "Allow", this.HandlerName, "OnDownloadUpdated", this.HandlerName, message, String.Join("\n\n", debugStrings)));
                        }
                        else if (actionPermission == 2)
                        {
                            var message = String.Format(actionMessage, "denied.");
                            if (!String.IsNullOrEmpty(actionDetails)) message += ("\n\n" + actionDetails);
                            if (!String.IsNullOrEmpty(detailPrefix)) message += detailPrefix;
                            if (CustomDownloadHandler.Logger.IsInfoEnabled) CustomDownloadHandler.Logger.Info(message);
                            if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Permission", "Deny", this.HandlerName, "OnDownloadUpdated", this.HandlerName, message, String.Join("\n\n", debugStrings)));
                        }
                        else if (actionPermission == 3)
                        {
                            var message = String.Format(actionMessage, "denied, but experienced failure during execution of actions.") + detailPrefix;
                            if (CustomDownloadHandler.Logger.IsInfoEnabled) CustomDownloadHandler.Logger.Info(message);
                            if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Permission", "Uncertain", this.HandlerName, "OnDownloadUpdated", this.HandlerName, message, String.Join("\n\n", debugStrings)));
                        }
                        else if (actionPermission == 4)
                        {
                            var message = String.Format(actionMessage, "denied, but experienced failure during execution of actions.") + detailPrefix;
                            if (CustomDownloadHandler.Logger.IsInfoEnabled) CustomDownloadHandler.Logger.Info(message);
                            if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Permission", "Uncertain", this.HandlerName, "OnDownloadUpdated", this.HandlerName, message, String.Join("\n\n", debugStrings)));
                        }
                        else if (actionPermission == 5)
                        {
                            var message = String.Format(actionMessage, "breached. The identified sitituation should have been avoided by other protective blockings. ") + detailPrefix;
                            if (CustomDownloadHandler.Logger.IsInfoEnabled) CustomDownloadHandler.Logger.Info(message);
                            if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null)) auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Permission", "Breach", this.HandlerName, "OnDownloadUpdated", this.HandlerName, message, String.Join("\n\n", debugStrings)));
                        }
                    }

                    if ((Common.Configuration.Config.LogToAuditSystemEnabled) && (Common.Configuration.Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                    {
                        auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Flow", "-", this.HandlerName, "OnDownloadUpdated", this.HandlerName, "Exit"));
                        auditEntryCache.Flush();
                    }
                    // Runs in finally after the flush, so a configured exception here escapes only
                    // after the audit entries were handed on.
                    this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomDownloadHandler-OnDownloadUpdated", "ThrowExceptionAtExit");
                    this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomDownloadHandler-OnDownloadUpdated", "SleepAtExit");
                }
            }
        }
        #endregion


    }
}

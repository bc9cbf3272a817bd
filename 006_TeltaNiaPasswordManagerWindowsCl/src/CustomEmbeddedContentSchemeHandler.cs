using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using CefSharp;
using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Util;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using TeltaNia.PasswordManager.WindowsClient.Common.Properties;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers
{
    /// <summary>
    /// An CefSharp/CEF Scheme Handler Implementation which provides embedded content of the windows client application.
    /// </summary>
    public class CustomEmbeddedContentSchemeHandler : ResourceHandler
    {
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(CustomEmbeddedContentSchemeHandler));
        private string HandlerName = "CustomEmbeddedContentSchemeHandler";
        private HelperMethods HelperMethods = new HelperMethods();

        #region Events

        /// <summary>
        /// An event to invoke a callback routine to set the form title.
        /// </summary>
        public event EventHandler<object> SetTitleTextCallback;
        /// <summary>
        /// An event to invoke a callback routine to set the status strips status text.
        /// </summary>
        public event EventHandler<object> SetStatusStripStatusTextCallback;
        /// <summary>
        /// An event to invoke a callback routine to set the progress bar (start, stop, percentage).
        /// </summary>
        public event EventHandler<object> SetProgressBarCallback;
        /// <summary>
        /// An event to invoke a callback routine to display a message box to the user.
        /// </summary>
        public event EventHandler<object> DisplayMessageBoxCallback;
        /// <summary>
        /// An event to invoke a callback routine to emit an Auditlog entry.
        /// </summary>
        public event EventHandler<object> LogToAuditSystemCallback;
        /// <summary>
        /// An event to invoke a callback routine to close a browser window.
        /// </summary>
        public event EventHandler<object> CloseBrowserCallback;

        #endregion

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public CustomEmbeddedContentSchemeHandler() : base("text/html", null)
        {

        }


        #region Callback Invocation Routines

        /// <summary>
        /// Invokes the callback for setting the window title.
        /// Interface to GUI Form
        /// </summary>
        /// <param name="text">The text to set, if no text is provided the default text is used.</param>
        private void SetTitleText(string text = null)
        {
            if (SetTitleTextCallback != null)
            {
                // Subscribers receive their arguments as an object array in this fixed order and
                // must unpack it by position.
                object[] param = { text };
                SetTitleTextCallback(this, param);
            }
        }

        /// <summary>
        /// Invokes the callback for setting the status strip status text.
        /// Interface to GUI Form
        /// </summary>
        /// <param name="text">The text to set, if no text is provided, the text property is set blank.</param>
        /// <param name="timeToWait">Seconds to wait before reset desired value.</param>
        private void SetStatusStripStatusText(string text = null, int timeToWait = 0)
        {
            if (SetStatusStripStatusTextCallback != null)
            {
                object[] param = { text, timeToWait };
                SetStatusStripStatusTextCallback(this, param);
            }
        }

        /// <summary>
        /// Invokes the callback for setting the status strip progress value.
        /// Interface to GUI Form
        /// </summary>
        /// <param name="progress">If the progress is true, the progress bar is going to be animated, else the progress is marked as done.</param>
        private void SetProgressBar(bool progress = true)
        {
            if (SetProgressBarCallback != null)
            {
                object[] param = { progress };
                SetProgressBarCallback(this, param);
            }
        }

        /// <summary>
        /// Invokes the callback for setting the status strip progress value (numeric).
        /// Interface to GUI Form
        /// </summary>
        /// <param name="progress">The percentage of the progress bar</param>
        private void SetProgressBar(int progress)
        {
            if (SetProgressBarCallback != null)
            {
                object[] param = { progress };
                SetProgressBarCallback(this, param);
            }
        }

        /// <summary>
        /// Invokes the callback for displaying a message box to the user.
        /// Interface to GUI Form
        /// </summary>
        private void DisplayMessageBox(string message, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Warning)
        {
            // Without a message and a caption the box is never requested, even when a subscriber
            // exists.
            if (DisplayMessageBoxCallback != null && !string.IsNullOrEmpty(message) && !string.IsNullOrEmpty(caption))
            {
                object[] param = { message, caption, buttons, icon };
                DisplayMessageBoxCallback(this, param);
            }
        }

        /// <summary>
        /// Invkes the callback for transfering Audit log entries to the callee which will write the entries to the database.
        /// </summary>
        /// <param name="level">The entry level (Audit, Log, Info, Error, Warn, Flow etc.)</param>
        /// <param name="status">The status of the entry (Success, Failed)</param>
        /// <param name="subSource">The harmless(secure) information (Method name, internal name, used for documentation and visibility to the user)</param>
        /// <param name="module">The module name (Method name, internal name, used for detailed identification of the process to the user)</param>
        /// <param name="text">The concrete information (status text, direct text which explains the status and point where in the process the entry comes from)</param>
        private void LogToAuditSystem(string level, string status, string subSource, string module, string text)
        {
            // Any failure in the audit callback is swallowed so that logging can never interrupt
            // request handling.
            try
            {
                // Both configuration switches must be on as well as a subscriber being present;
                // entries missing a level or text are dropped without notice.
                if (LogToAuditSystemCallback != null && Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated)
                {
                    if (!string.IsNullOrEmpty(level) && !string.IsNullOrEmpty(text))
                    {
                        object[] param = { new DAuditEntry(level, status, HandlerName, subSource, module, text) };
                        LogToAuditSystemCallback(this, param);
                    }
                }
            }
            catch
            {
                /* Intentionally left Empty since the write to the database should also work if the Database Handler is not active (offline). */
            }
        }

        /// <summary>
        /// Invokes the callback for closing a browser window.
        /// Interface to Controller
        /// </summary>
        private void CloseBrowser()
        {
            if (CloseBrowserCallback != null)
            {
                object[] param = {  };
                CloseBrowserCallback(this, param);
            }
        }


        #endregion

        #region Protocol - ASync Process

        /// <summary>
        /// Processes the request asynchronously.
        /// </summary>
        /// <param name="request">The request to process</param>
        /// <param name="callback">The callback to process after eighter complete or failed</param>
        public override CefReturnValue ProcessRequestAsync(IRequest request, ICallback callback)
        {
            // The tracer scope encloses the finally block, so exit logging and the exit-time test
            // hooks run while it is still open.
            using (Tracer.GetTracer(CustomEmbeddedContentSchemeHandler.Logger))
            {
                /* Local Variables */
                /* Since the process we want to execute stores its info in the audit information entries, it might be a problem if the system has developer, debug etc. information stored. Since these information might be restricted to access, we cannot store this information which could mean that we loose critical information.
                 * Hence we have to create a Audit Entry Log Cache for writing Audit Log Entries for the entire process flow to secure the Audit logs while de-activing the boolean property on every method execution. */
                IDictionary<string, Tuple<string, Type, Object>> InvocationPlanData = new Dictionary<string, Tuple<string, Type, Object>>();
                List<string> FormattedMessages = new List<string>();
                // The cache is created only when audit logging is both enabled and activated at
                // entry; every later audit write checks it for null, so a setting changed
                // mid-request cannot use a cache that was never created.
                AuditEntryCache AuditLog = null;
                if(Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditLog == null)
                {
                    AuditLog = new AuditEntryCache();
                    AuditLog.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "ProcessRequestAsync", HandlerName, "Entrance"));
                    AuditLog.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, "ProcessRequestAsync", HandlerName, string.Format("Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}", "ProcessRequestAsync", "CefReturnValue ProcessRequestAsync(IRequest request, ICallback callback)", "BrowserWindow-CustomEmbeddedContentSchemeHandler-ProcessRequestAsync", "Begin processing the request.", "If you have the data in memory you can execute the callback immediately and return true. For Async processing you would typically spawn a Task to perform processing, then return true. When the processing is complete execute callback.Continue(); In your processing Task, simply set the StatusCode, StatusText, MimeType, ResponseLength and Stream.", "To handle the request return true and call 'ICallback.Continue' once the response header information is available 'ICallback.Continue' can also be called from inside this method if header information is available immediately. To cancel the request return false.")));
                }

                /* Development parameters, here to cause faults in process for testing purpose! */
                this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomEmbeddedContentSchemeHandler-ProcessRequestAsync", "SleepAtEntrance");
                // This hook runs before the try block, so an exception raised here passes out of
                // the method without the 404 fallback and without the exit entry or flush.
                this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomEmbeddedContentSchemeHandler-ProcessRequestAsync", "ThrowExceptionAtEntrance");

                /* Option Parameters only for specific message formatting. */
                Int32 PermissionTypeOfMessage = 0;
                String MessagePrefix = @"Processing of Request {0}.";
                String MessageSuffix = null;

                // Every path through the try block either continues the callback or disposes it
                // and cancels, so CEF always receives one answer.
                try
                {
                    /* Development parameters, here to cause faults in process for testing purpose! */
                    this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomEmbeddedContentSchemeHandler-ProcessRequestAsync", "ThrowExceptionInExecution");

                    /* Parameter Assert */
                    DalneNorAssertException.Assert((Config.WindowsClientConfig != null), "Windows Client configuration is not available!");

                    /* Process the EmbeddedContent:// scheme. */
                    if (request.Url.Equals("EmbeddedContent://text/plain;Empty-Content", StringComparison.InvariantCultureIgnoreCase))
                    {
                        this.MimeType = "text/plain";
                        this.Stream = new MemoryStream(Encoding.UTF8.GetBytes(""));
                        this.StatusCode = 200;
                        callback.Continue();
                        
                        return CefReturnValue.ContinueAsync;
                    }
                    else if (request.Url.StartsWith("EmbeddedContent://", StringComparison.InvariantCultureIgnoreCase))
                    {
                        /* Option #1 - Internal Resource */
                        var RequestUri = request.Url.Substring(18);
                        string RequestUriMime = null;
                        string RequestUriSource = null;
                        if (!string.IsNullOrEmpty(RequestUri))
                        {
                            // A semicolon takes precedence over a slash, so "image/png;Logo"
                            // splits into mime "image/png" and source "Logo", whereas
                            // "text/Page.html" splits at the slash into "text" and "Page.html".
                            if (RequestUri.Contains(";"))
                            {
                                // Only the type part is lower-cased; the source keeps its case
                                // because it is used as a configuration key and a resource name.
                                RequestUriMime = RequestUri.Substring(0, RequestUri.IndexOf(";")).ToLower();
                                RequestUriSource = RequestUri.Substring(RequestUri.IndexOf(";") + 1);
                            }
                            else if (RequestUri.Contains("/"))
                            {
                                RequestUriMime = RequestUri.Substring(0, RequestUri.IndexOf("/")).ToLower();
                                RequestUriSource = RequestUri.Substring(RequestUri.IndexOf("/") + 1);
                            }
                        }
                    
                        // A request without either separator, or with nothing on one side of it,
                        // is answered with 404 and cancelled before any configuration or resource
                        // lookup.
                        if (string.IsNullOrEmpty(RequestUriMime) || string.IsNullOrEmpty(RequestUriSource))
                        {
                            this.StatusCode = 404;
                            callback.Dispose();
                            return CefReturnValue.Cancel;
                        }
                        else
                        {
                            // Only the bare "text" type is refined from the file extension, so
                            // "text/app.js" asks CEF for the mime type of "js"; an explicit type
                            // given before a semicolon is kept as written.
                            if(RequestUriMime.Equals("text") && RequestUriSource.Contains("."))
                            {
                                // A trailing dot gives an empty extension, and then the mime stays
                                // "text".
                                var MimeType = RequestUriSource.Substring(RequestUriSource.LastIndexOf(".") + 1);
                                if (!string.IsNullOrEmpty(MimeType))
                                {
                                    RequestUriMime = Cef.GetMimeType(MimeType);
                                }
                            }

                            if (!string.IsNullOrEmpty(RequestUriMime) && !string.IsNullOrEmpty(RequestUriSource))
                            {
                                // Configuration values win over packaged resources: a source name
                                // present in both is always served from the configuration.
                                if (Config.ConfigOptionExistAndIsNotNull(RequestUriSource) && !string.IsNullOrEmpty(Config.WindowsClientConfigOptions[RequestUriSource]))
                                {
                                    /* Option #1.1 - Configuration with Option Values. */
                                    if (Base64.IsBase64String(Config.WindowsClientConfigOptions[RequestUriSource]))
                                    {
                                        this.MimeType = RequestUriMime;
                                        this.Stream = new MemoryStream(Convert.FromBase64String(Config.WindowsClientConfigOptions[RequestUriSource]));
                                        this.StatusCode = 200;
                                    }
                                    else
                                    {
                                        this.MimeType = RequestUriMime;
                                        this.Stream = new MemoryStream(Encoding.UTF8.GetBytes(Config.WindowsClientConfigOptions[RequestUriSource]));
                                        this.StatusCode = 200;
                                    }

                                    // Headers and body are already set, so the callback can
                                    // continue at once rather than from a later task.
                                    callback.Continue();
                                    return CefReturnValue.ContinueAsync;
                                }
                                else if (Resources.ResourceManager.GetObject(RequestUriSource) != null)
                                {
                                    /* Option #2 - General Internal Resource */
                                    Object RequestUriSourceValue = Resources.ResourceManager.GetObject(RequestUriSource);
                                    if (RequestUriSourceValue == null)
                                    {
                                        this.StatusCode = 404;
                                        callback.Dispose();
                                        return CefReturnValue.Cancel;
                                    }

                                    var RequestUriSourceType = RequestUriSourceValue.GetType();
                                    // Only these mime values are served from resources; any other
                                    // type, such as one resolved from an extension, leaves the
                                    // switch and ends in the 404 fallback below.
                                    switch (RequestUriMime)
                                    {
                                        case "image/jpeg":
                                        case "image/png":
                                            this.MimeType = RequestUriMime;
                                            // The resource value is served as raw bytes or encoded
                                            // from an image, so a resource stored as another type
                                            // throws here and ends in the exception branch with a 404.
                                            if (RequestUriSourceValue is byte[])
                                            {
                                                this.Stream = new MemoryStream((byte[])RequestUriSourceValue);
                                            }
                                            else
                                            {
                                                var ImageStream = new MemoryStream();
                                                ((System.Drawing.Image)RequestUriSourceValue).Save(ImageStream, RequestUriMime == "image/png" ? System.Drawing.Imaging.ImageFormat.Png : System.Drawing.Imaging.ImageFormat.Jpeg);
                                                ImageStream.Position = 0;
                                                this.Stream = ImageStream;
                                            }
                                            this.StatusCode = 200;
                                            callback.Continue();
                                            return CefReturnValue.ContinueAsync;
                                        case "text/html":
                                        // "text" reaches this case only when the extension lookup
                                        // did not replace it, and the response is then always
                                        // labelled "text/html".
                                        case "text":
                                            /* Option #1 with option #2 combined. */
                                            this.MimeType = "text/html";
                                            this.Stream = new MemoryStream(Encoding.UTF8.GetBytes((string)RequestUriSourceValue));
                                            this.StatusCode = 200;
                                            callback.Continue();
                                            return CefReturnValue.ContinueAsync;
                                    }
                                }
                            }
                        }
                    }

                    /* Fallback */
                    this.StatusCode = 404;
                    callback.Dispose();
                    
                    return CefReturnValue.Cancel;
                }
                catch (Exception e)
                {
                    /* Exception Handling */
                    var exception = "An Exception occurred! Details: " + e.ToString();

                    // The exception is logged through log4net even when audit logging is off, so
                    // failures still leave a trace.
                    if (CustomEmbeddedContentSchemeHandler.Logger.IsWarnEnabled)
                    {
                        CustomEmbeddedContentSchemeHandler.Logger.Warn("An Exception occurred!", e);
                    }

                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated)
                    {
                        if (AuditLog != null)
                        {
                            // The audit entry holds the full exception text, including the stack
                            // trace produced by ToString.
                            AuditLog.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "ProcessRequestAsync", HandlerName, exception, string.Join("\n\n", FormattedMessages)));
                        }
                    }

                    /* Fallback */
                    this.StatusCode = 404;
                    callback.Dispose();

                    return CefReturnValue.Cancel;
                }
                finally
                {
                    // Values 1 to 5 pick the wording and status of the audit entry: 1 Allow, 2
                    // Deny, 3 and 4 Uncertain, 5 Breach; any other positive value writes nothing.
                    if (PermissionTypeOfMessage > 0)
                    {
                        var ExtendedInsights = "";
                        // A failure while building the text is ignored so that the exit entry and
                        // flush below still run.
                        try
                        {
                            foreach (string msg in FormattedMessages)
                            {
                                ExtendedInsights += "\n\n" + msg;
                            }
                        }
                        catch { }

                        if (PermissionTypeOfMessage == 1)
                        {
                            var text = string.Format(MessagePrefix, "allowed.");
                            if (!string.IsNullOrEmpty(MessageSuffix)) { text += "\n\n" + MessageSuffix; }
                            if (!string.IsNullOrEmpty(ExtendedInsights)) { text += ExtendedInsights; }

                            if (CustomEmbeddedContentSchemeHandler.Logger.IsInfoEnabled)
                            {
                                CustomEmbeddedContentSchemeHandler.Logger.Info(text);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated)
                            {
                                if (AuditLog != null)
                                {
                                    AuditLog.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, "ProcessRequestAsync", HandlerName, text, string.Join("\n\n", FormattedMessages)));
                                }
                            }
                        }
                        else if (PermissionTypeOfMessage == 2)
                        {
                            var text = string.Format(MessagePrefix, "denied.");
                            if (!string.IsNullOrEmpty(MessageSuffix)) { text += "\n\n" + MessageSuffix; }
                            if (!string.IsNullOrEmpty(ExtendedInsights)) { text += ExtendedInsights; }

                            if (CustomEmbeddedContentSchemeHandler.Logger.IsInfoEnabled)
                            {
                                CustomEmbeddedContentSchemeHandler.Logger.Info(text);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated)
                            {
                                if (AuditLog != null)
                                {
                                    AuditLog.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, "ProcessRequestAsync", HandlerName, text, string.Join("\n\n", FormattedMessages)));
                                }
                            }
                        }
                        else if (PermissionTypeOfMessage == 3)
                        {
                            // Unlike 1 and 2, this message ignores the suffix and has no blank
                            // line before the insights, which are directly appended.
                            var text = string.Format(MessagePrefix, "denied, but experienced failure during execution of actions.") + ExtendedInsights;

                            if (CustomEmbeddedContentSchemeHandler.Logger.IsInfoEnabled)
                            {
                                CustomEmbeddedContentSchemeHandler.Logger.Info(text);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated)
                            {
                                if (AuditLog != null)
                                {
                                    AuditLog.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "ProcessRequestAsync", HandlerName, text, string.Join("\n\n", FormattedMessages)));
                                }
                            }
                        }
                        else if (PermissionTypeOfMessage == 4)
                        {
                            var text = string.Format(MessagePrefix, "denied, but experienced failure during execution of actions.") + ExtendedInsights;

                            if (CustomEmbeddedContentSchemeHandler.Logger.IsInfoEnabled)
                            {
                                CustomEmbeddedContentSchemeHandler.Logger.Info(text);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated)
                            {
                                if (AuditLog != null)
                                {
                                    AuditLog.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "ProcessRequestAsync", HandlerName, text, string.Join("\n\n", FormattedMessages)));
                                }
                            }
                        }
                        else if (PermissionTypeOfMessage == 5)
                        {
                            var text = string.Format(MessagePrefix, "breached. The identified sitituation should have been avoided by other protective blockings. ") + ExtendedInsights;

                            if (CustomEmbeddedContentSchemeHandler.Logger.IsInfoEnabled)
                            {
                                CustomEmbeddedContentSchemeHandler.Logger.Info(text);
                            }

                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated)
                            {
                                if (AuditLog != null)
                                {
                                    AuditLog.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, "ProcessRequestAsync", HandlerName, text, string.Join("\n\n", FormattedMessages)));
                                }
                            }
                        }
                    }

                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated)
                    {
                        if (AuditLog != null)
                        {
                            // The exit entry is added before Flush so it is written together with
                            // the rest of the request's entries in one pass.
                            AuditLog.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "ProcessRequestAsync", HandlerName, "Exit"));
                            AuditLog.Flush();
                        }
                    }

                    /* Development parameters, here to cause faults in process for testing purpose! */
                    this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomEmbeddedContentSchemeHandler-ProcessRequestAsync", "ThrowExceptionAtExit");
                    this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomEmbeddedContentSchemeHandler-ProcessRequestAsync", "SleepAtExit");
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns a stream from a string.
        /// </summary>
        /// <param name="input">Input string</param>
        /// <returns>A stream from a string.</returns>
        public static Stream GenerateStreamFromString(string input)
        {
            // The writer is not disposed because disposing it would close the returned stream; the
            // position is reset so that readers start at the first byte.
            MemoryStream memoryStream = new MemoryStream();
            // The writer's default encoding is UTF-8 without a byte order mark.
            StreamWriter streamWriter = new StreamWriter(memoryStream);
            streamWriter.Write(input);
            streamWriter.Flush();
            memoryStream.Position = 0;
            return memoryStream;
        }
    }
}

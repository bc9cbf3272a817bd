/*
 * Intercepts the file chooser requests that the embedded Chromium browser makes and decides
 * whether a chooser may appear. In OnFileDialog, one configuration option hands the request to
 * CefSharp's built-in DialogHandler; otherwise the request is cancelled and reported as handled,
 * so no file can be picked. A numeric exit code set along the way picks the permission summary
 * written in the finally block. When both audit flags in Config are on, an AuditEntryCache gathers
 * Flow, Insight, Debug, Warn and Permission entries for the call and is flushed once at exit. The
 * private helpers raise the public events only when someone subscribes, packing their arguments
 * into an object array passed as the event argument.
 */
using CefSharp;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers
{
    // https://cefsharp.github.io/api/90.5.0/html/T_CefSharp_DialogHandler.htm
    internal class CustomDialogHandler : CefSharp.Handler.DialogHandler
    {
        /// <summary>
        /// Event to change the page title, which is normally the title of the webpage.
        /// </summary>
    
        public event EventHandler<object> SetTitleTextCallback;

        /// <summary>
        /// Event to change the status bar text, which is the bar at the bottom of the window.
        /// </summary>
       
        public event EventHandler<object> SetStatusStripStatusTextCallback;
        
        /// <summary>
        /// Event to change the progress bar status.
        /// </summary>
      
        public event EventHandler<object> SetProgressBarCallback;

        /// <summary>
        /// Event to open a MessageBox.
        /// </summary>
  
        public event EventHandler<object> DisplayMessageBoxCallback;

        /// <summary>
        /// Event to log the given data to the Audit System.
        /// </summary>
    
        public event EventHandler<object> LogToAuditSystemCallback;

        /// <summary>
        /// Raised by CloseBrowser with an empty object array, so subscribers get nothing but the
        /// sender.
        /// </summary>
        public event EventHandler<object> CloseBrowserCallback;

        /// <summary>
        /// Event to change the title of the application.
        /// </summary>
        /// <param name="text"></param>
        private void SetTitleText(string text = default)
        {
            // The event is raised only when it has a subscriber, so without one the call does
            // nothing. The text arrives boxed inside an object[] at index 0, and subscribers must
            // cast the event argument to read it.
            if (SetTitleTextCallback != null)
            {
                object[] args = {
                    text,
                };

                SetTitleTextCallback(this, args);
            }
        }

        /// <summary>
        /// Event to change the Text od the StatusBar of the application.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="timeToWait"></param>
        private void SetStatusStripStatusText(string text = default, int timeToWait = default)
        {
            // Subscribers read the text at index 0 and the boxed int timeToWait at index 1. Called
            // with no arguments, they get null and 0.
            if (SetStatusStripStatusTextCallback != null)
            {
                object[] args = {
                    text,
                    timeToWait,
                };

                SetStatusStripStatusTextCallback(this, args);
            }
        }

        /// <summary>
        /// Both SetProgressBar overloads raise the same event, so a subscriber tells this boxed
        /// bool (default true) from the int overload only by the runtime type of element 0.
        /// </summary>
        private void SetProgressBar(bool progress = true)
        {
            if (SetProgressBarCallback != null)
            {
                object[] args = {
                    progress,
                };

                SetProgressBarCallback(this, args);
            }
        }


        /// <summary>
        /// Same event as the bool overload, but element 0 holds a boxed int, such as 50 for
        /// SetProgressBar(50).
        /// </summary>
        private void SetProgressBar(int progress)
        {
            if (SetProgressBarCallback != null)
            {
                object[] args = {
                    progress,
                };

                SetProgressBarCallback(this, args);
            }
        }

        /// <summary>
        /// Event to trigger the display of a MessageBox.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="caption"></param>
        /// <param name="buttons"></param>
        /// <param name="icon"></param>
        private void DisplayMessageBox(string message, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Exclamation)
        {
            // Nothing is raised if the message or the caption is null or empty, so a call with an
            // empty caption shows no box. The four values go in the order message, caption,
            // buttons, icon, with OK and Exclamation when the last two are omitted.
            if ((DisplayMessageBoxCallback != null) && (!String.IsNullOrEmpty(message)) && (!String.IsNullOrEmpty(caption)))
            {
                object[] args = {
                    message,
                    caption,
                    buttons,
                    icon,
                };

                DisplayMessageBoxCallback(this, args);
            }
        }


        /// <summary>
        /// Event to Log to the Audit System.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="status"></param>
        /// <param name="subSource"></param>
        /// <param name="module"></param>
        /// <param name="text"></param>
        private void LogToAuditSystem(string level, string status, string subSource, string module, string text)
        {
            // Any exception from the checks, from building the entry or from a subscriber is
            // swallowed, so a failed audit log never reaches the caller.
            try
            {
                // All five conditions must hold: a subscriber, both Config audit flags, and a
                // non-empty level and text. Status, subSource and module may be null, and
                // HandlerName fills the source slot of the entry.
                if ((LogToAuditSystemCallback != null) && (Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (!String.IsNullOrEmpty(level)) && (!String.IsNullOrEmpty(text)))
                {
                    // The DAuditEntry is the only element of the array, so subscribers read it at
                    // index 0.
                    object[] args = { new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry(level, status, HandlerName, subSource, module, text, null) };
                    LogToAuditSystemCallback(this, args);
                }
            }
            catch { }
        }



        /// <summary>
        /// Event to Close the Browser if certain conditions are met.
        /// </summary>
        private void CloseBrowser()
        {
            // No values are packed, so the array stays empty and the event signals only that a
            // close was requested.
            if (CloseBrowserCallback != null)
            {
                object[] args = {
                };

                CloseBrowserCallback(this, args);
            }
        }





        /// <summary>
        /// The name of the current Handler. Used to group the entries that are logged to the file(s) together.
        /// Used for logging as well as when performing certain actions.
        /// </summary>
        private string HandlerName = "CustomDialogHandler";

        /// <summary>
        /// HelperMethods Object that provides access to methods that can be used to configure the Browser(Window).
        /// </summary>
        private HelperMethods HelperMethods = new HelperMethods();

        /// <summary>
        /// A single static logger is shared by every instance of the handler. Every level check
        /// below (Verbose, Debug, Info, Warn) tests this logger before it formats or writes
        /// anything.
        /// </summary>
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(CustomDialogHandler));

        /// <summary>
        /// Called to run a file chooser dialog. Return true to cancel the file chooser dialog or false for the default implementation.
        /// If you return false from this method, ensure you do not dispose the callback as it will be disposed during an async callback.
        /// You can use the following as a guide when implementing:
        /// callback.Continue(filePath); - to provide a file you can store on your application as cache
        /// callback.Cancel(); to cancel and dispose
        /// callback.Dispose(); to dispose without Cancel
        /// </summary>
        /// <param name="chromiumWebBrowser">The ChromiumWebBrowser control that raised the event.</param>
        /// <param name="browser">the browser that the callback applies to</param>
        /// <param name="mode">represents the type of dialog to display</param>
        /// <param name="title">the title to be used for the dialog and may be empty to show the default title ("Open" or "Save" depending on the mode)</param>
        /// <param name="defaultFilePath">the path with optional directory and/or file name component that should be initially selected in the dialog</param>
        /// <param name="acceptFilters">is used to restrict the selectable file types and may any combination of (a) valid lower-cased MIME types (e.g. "text/*" or "image/*")
        /// (b) individual file extensions (e.g. ".txt" or ".png")</param>
        /// <param name="callback">Provides access to OnFileDialog methods</param>
        /// <returns>return true if the dialog was handled here, or false to use the default dialog</returns>
        protected override bool OnFileDialog(IWebBrowser chromiumWebBrowser, IBrowser browser, CefFileDialogMode mode, string title, string defaultFilePath, List<string> acceptFilters, IFileDialogCallback callback)
        {
            // The whole method runs inside this using scope, including the try, the catch and the
            // finally hooks, so the tracer is disposed on every return or throw.
            using (Tracer.GetTracer(Logger))
            {
                // Maps a lookup key to a tuple of (label, type, value). Dictionary.Add throws on a
                // duplicate key, so each key added below must stay distinct.
                Dictionary<string, Tuple<string, Type, object>> parameters = new Dictionary<string, Tuple<string, Type, object>>();
                // Holds the formatted parameter descriptions. They are written to the verbose log
                // and the audit Debug entries, and added to the permission summary in finally. The
                // list stays empty when neither detail logging nor audit logging is active.
                List<string> loggingStrings = new List<string>();

                TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.AuditEntryCache auditEntryCache = null;
                // The cache exists only when both audit flags are set. Every later audit write
                // also checks that it is not null, so the flags alone never trigger an entry.
                if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated))
                {
                    if (auditEntryCache == null)
                    {
                        auditEntryCache = new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.AuditEntryCache();
                        // An Entrance Flow entry and an Insight entry describing this method go
                        // into the cache first. They reach their target only at the Flush in
                        // finally.
                        auditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Flow", "-", HandlerName, "OnFileDialog", HandlerName, "Entrance"));
                        auditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Insight", "-", HandlerName, "OnFileDialog", HandlerName, String.Format("Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}",
                    "OnFileDialog",
                    "bool OnFileDialog(IWebBrowser chromiumWebBrowser, IBrowser browser, CefFileDialogMode mode, string title, string defaultFilePath, List<string> acceptFilters, IFileDialogCallback callback)",
                    "BrowserWindow-CustomDialogHandler-OnFileDialog",
                    "Runs a file chooser dialog.",
                    "-",
                    "To display a custom dialog return true. To display the default dialog return false."
                    )));
                    }
                }

                // These entrance hooks run before the try. If ConfiguredThrowException throws
                // here, the exception passes out of the method uncaught, skipping the catch that
                // would return true and the finally that writes the Exit entry and flushes the
                // cache.
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomDialogHandler-OnFileDialog", "SleepAtEntrance");
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomDialogHandler-OnFileDialog", "ThrowExceptionAtEntrance");

                // The value 0 means no permission summary is written. The custom branch sets 2
                // when Cancel succeeds and 3 when it throws. The default branch leaves it at 0, so
                // that path writes no Allow or Deny entry.
                int exitValue = 0;
                // The finally block fills {0} with the outcome. For example, "denied." gives
                // "Display of File Dialog denied.".
                string infoString = "Display of File Dialog {0}.";
                string infoStringAdditional = null;

                try
                {
                    // This hook sits inside the try, so an exception it throws is logged by the
                    // outer catch, the method returns true, and finally still runs with exitValue
                    // 0.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomDialogHandler-OnFileDialog", "ThrowExceptionInExecution");


                    // Parameters are collected only when verbose logging or audit logging is
                    // active. In the verbose-only case the inner check also needs the
                    // DetailLogging option set to "True" in any letter case; otherwise nothing is
                    // collected.
                    if (Logger.IsVerboseEnabled || ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null)))
                    {
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null)))
                        {
                            // These three entries have a null label. The formatter gets the
                            // declared type in Item2 and the live object in Item3.
                            parameters.Add("chromiumWebBrowser", new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            parameters.Add("browser", new Tuple<string, Type, object>(null, typeof(IBrowser), browser));
                            parameters.Add("mode", new Tuple<string, Type, object>(null, typeof(CefFileDialogMode), mode));

                            // Title and default path go into the first dictionary of a pair whose
                            // second dictionary is empty, and both are logged under the single
                            // label "Parameters".
                            Dictionary<string, object> parametersDetails1 = new Dictionary<string, object>()
                    {
                        {"Title", title },
                        {"DefaultFilePath", defaultFilePath },
                    };
                            Dictionary<string, object> parametersDetails2 = new Dictionary<string, object>() { };
                            parameters.Add("parameters", new Tuple<string, Type, object>("Parameters", typeof(Tuple<Dictionary<string, object>, Dictionary<string, object>>), new Tuple<Dictionary<string, object>, Dictionary<string, object>>(parametersDetails1, parametersDetails2)));
                            // The filters are copied into a List<object> with LINQ. A null
                            // acceptFilters would make ToList throw ArgumentNullException, which
                            // the outer catch turns into a true return.
                            parameters.Add("acceptFilters.ToList<object>()", new Tuple<string, Type, object>("AcceptFilters", typeof(List<string>), acceptFilters.ToList<object>()));
                        }
                    }

                    // If formatting any parameter throws, the loop stops and keeps only the
                    // strings already produced; the dialog decision goes on regardless.
                    try
                    {
                        foreach (string key in parameters.Keys)
                        {
                            // Entries that are null or have no type are skipped rather than
                            // formatted.
                            if ((parameters[key] != null) && (parameters[key].Item2 != null) && (parameters[key].Item2 != default))
                            {
                                // Detail logging is forced on here because the gate above already
                                // decided the parameters should be described in full.
                                loggingStrings.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomDialogHandler-OnFileDialog", parameters[key], detailLoggingEnabled: true));
                            }
                        }
                    }
                    catch
                    {

                    }

                    // Verbose output needs both the Verbose level and the DetailLogging option.
                    // With audit logging alone, the strings are still built but go only to the
                    // audit cache.
                    if ((Logger.IsVerboseEnabled) && ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))))
                    {
                        foreach (string log in loggingStrings)
                        {
                            Logger.Verbose(log);
                        }
                    }

                    // Each formatted parameter becomes its own Debug audit entry rather than one
                    // combined entry.
                    if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                    {
                        foreach (string loggingString in loggingStrings)
                        {
                            auditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Debug", "-", HandlerName, "OnFileDialog", HandlerName, loggingString));
                        }
                    }

                    // Starts as false and is set on every path through the two branches below.
                    bool retval = default;
                    // Only the value "True", in any letter case, routes the request to CefSharp's
                    // base DialogHandler. A missing option or any other value takes the cancel
                    // path.
                    if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomDialogHandler-OnFileDialog-UseDefaultImplementation")) && (Config.WindowsClientConfigOptions["BrowserWindow-CustomDialogHandler-OnFileDialog-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase)))
                    {
                        string logMsg = "Configured to use default implementation.";
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(logMsg);
                        }

                        if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                        {
                            auditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Debug", "-", HandlerName, "OnFileDialog", HandlerName, logMsg, String.Join("\n\n", loggingStrings)));
                        }

                        try
                        {
                            // The base result is returned unchanged, so false lets Chromium show
                            // its own chooser. exitValue stays 0 on this path.
                            retval = base.OnFileDialog(chromiumWebBrowser, browser, mode, title, defaultFilePath, acceptFilters, callback);
                        }
                        catch (Exception e)
                        {
                            string exceptionLogMsg = String.Format("An Exception ocurred while executing default implementation!", e);
                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(exceptionLogMsg);
                            }

                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Warn", "-", HandlerName, "OnFileDialog", HandlerName, exceptionLogMsg, String.Join("\n\n", loggingStrings)));
                            }

                            // If the default implementation fails, true is returned so that CEF
                            // treats the dialog as handled and no chooser opens.
                            retval = true;
                        }


                        // With a successful base call that returns false, the message reads
                        // "Finished execution of default implementation. ReturnValue: False".
                        string debugMsg = String.Format("Finished execution of default implementation. ReturnValue: {0}", retval);
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(debugMsg);
                        }

                        if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                        {
                            auditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Debug", "-", HandlerName, "OnFileDialog", HandlerName, debugMsg, String.Join("\n\n", loggingStrings)));
                        }
                    }
                    else
                    {
                        // This path runs whenever the default implementation is not selected by
                        // configuration.
                        string logMsg = "Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(logMsg);
                        }

                        if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                        {
                            auditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Debug", "-", HandlerName, "OnFileDialog", HandlerName, logMsg, String.Join("\n\n", loggingStrings)));
                        }

                        try
                        {
                            // Cancelling completes the request with no file selected. Returning
                            // true then tells CEF that this handler dealt with it, so the built-in
                            // chooser is not shown.
                            callback.Cancel();
                            retval = true; // We always want to notify CEF that we have handled the display.
                            exitValue = 2; // User is not being able to select a file.

                            string infoMsg = "Called 'callback.Cancel()' to cancel the display of a file dialog and are now setting returnValue to 'true' to inform that we handled the display.";
                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(infoMsg);
                            }

                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Info", "-", HandlerName, "OnFileDialog", HandlerName, infoMsg, String.Join("\n\n", loggingStrings)));
                            }
                        }
                        catch (Exception e)
                        {
                            string exceptionLogMsg = String.Format("An Exception ocurred while executing custom implementation!", e);
                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(exceptionLogMsg);
                            }

                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Warn", "-", HandlerName, "OnFileDialog", HandlerName, exceptionLogMsg, String.Join("\n\n", loggingStrings)));
                            }

                            // Even when Cancel throws, true is returned, so CEF still does not
                            // fall back to its default chooser.
                            retval = true;
                            exitValue = 3; // User is not being able to select a file and we had a problem!
                        }


                        // On the cancel path this reads "Finished execution of custom
                        // implementation. ReturnValue: True" whether or not Cancel succeeded.
                        string debugMsg = String.Format("Finished execution of custom implementation. ReturnValue: {0}", retval);
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(debugMsg);
                        }

                        if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                        {
                            auditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Debug", "-", HandlerName, "OnFileDialog", HandlerName, debugMsg, String.Join("\n\n", loggingStrings)));
                        }
                    }



                    if (retval)
                    {
                        if (Logger.IsDebugEnabled) { Logger.Debug("ReturnValue: " + retval); }
                        return retval;
                    }

                    if (Logger.IsDebugEnabled) { Logger.Debug("ReturnValue: " + retval); }
                    return retval;
                }
                catch (Exception e)
                {
                    // The audit text holds the full exception string, including the stack trace,
                    // while log4net gets the message and the exception object separately.
                    string excMsg = "An Exception occurred! Details: " + e.ToString();

                    if (Logger.IsWarnEnabled)
                    {
                        Logger.Warn("An Exception occurred!", e);
                    }

                    if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                    {
                        auditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Warn", "-", HandlerName, "OnFileDialog", HandlerName, excMsg, String.Join("\n\n", loggingStrings)));
                    }

                    // Any failure in the body reports the dialog as handled, which keeps the
                    // default chooser from opening.
                    return true;
                }
                finally
                {

                    // The finally block runs after the return value is fixed, on success and after
                    // the catch alike. A summary is written only when exitValue is positive.
                    if (exitValue > 0)
                    {
                        // Each collected string is preceded by two newlines. For "a" and "b" the
                        // result is "\n\na\n\nb", which is appended directly after the outcome
                        // sentence.
                        string loggingStringsString = "";
                        try
                        {
                            foreach (string log in loggingStrings)
                            {
                                loggingStringsString += "\n\n" + log;
                            }
                        }
                        catch { }

                        if (exitValue == 1)
                        {
                            string infoStringFinished = String.Format(infoString, "allowed.");
                            if (!String.IsNullOrEmpty(infoStringAdditional))
                            {
                                infoStringFinished += "\n\n" + infoStringAdditional;
                            }
                            if (!String.IsNullOrEmpty(loggingStringsString))
                            {
                                infoStringFinished += loggingStringsString;
                            }

                            if (Logger.IsInfoEnabled) { Logger.Info(infoStringFinished); }

                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Permission", "Allow", HandlerName, "OnFileDialog", HandlerName, infoStringFinished, String.Join("\n\n", loggingStrings)));
                            }
                        }
                        else if (exitValue == 2)
                        {
                            // For exitValue 2 the summary is "Display of File Dialog denied."
                            // followed by the parameter strings. It is written as an Info log line
                            // and as a Permission entry with status Deny.
                            string infoStringFinished = String.Format(infoString, "denied.");
                            if (!String.IsNullOrEmpty(infoStringAdditional))
                            {
                                infoStringFinished += "\n\n" + infoStringAdditional;
                            }
                            if (!String.IsNullOrEmpty(loggingStringsString))
                            {
                                infoStringFinished += loggingStringsString;
                            }

                            if (Logger.IsInfoEnabled) { Logger.Info(infoStringFinished); }

                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Permission", "Deny", HandlerName, "OnFileDialog", HandlerName, infoStringFinished, String.Join("\n\n", loggingStrings)));
                            }
                        }
                        else if (exitValue == 3)
                        {
                            // For exitValue 3 the outcome sentence takes the parameter strings but
                            // not infoStringAdditional. The audit status is Uncertain rather than
                            // Deny.
                            string infoStringFinished = String.Format(infoString, "denied, but experienced failure during execution of actions.") + loggingStringsString;

                            if (Logger.IsInfoEnabled) { Logger.Info(infoStringFinished); }

                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Permission", "Uncertain", HandlerName, "OnFileDialog", HandlerName, infoStringFinished, String.Join("\n\n", loggingStrings)));
                            }
                        }
                        else if (exitValue == 4)
                        {
                            string infoStringFinished = String.Format(infoString, "denied, but experienced failure during execution of actions.") + loggingStringsString;

                            if (Logger.IsInfoEnabled) { Logger.Info(infoStringFinished); }

                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Permission", "Uncertain", HandlerName, "OnFileDialog", HandlerName, infoStringFinished, String.Join("\n\n", loggingStrings)));
                            }
                        }
                        else if (exitValue == 5)
                        {
                            string infoStringFinished = String.Format(infoString, "breached. The identified sitituation should have been avoided by other protective blockings. ") + loggingStringsString;

                            if (Logger.IsInfoEnabled) { Logger.Info(infoStringFinished); }

                            if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                            {
                                auditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Permission", "Breach", HandlerName, "OnFileDialog", HandlerName, infoStringFinished, String.Join("\n\n", loggingStrings)));
                            }
                        }
                    }

                    // The Exit Flow entry is added before Flush, so it goes out together with
                    // every entry buffered during this call.
                    if ((Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (auditEntryCache != null))
                    {
                        auditEntryCache.LogAuditEntry(new TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem.DAuditEntry("Flow", "-", HandlerName, "OnFileDialog", HandlerName, "Exit"));
                        auditEntryCache.Flush();
                    }


                    // These exit hooks run last inside finally. An exception from
                    // ThrowExceptionAtExit replaces the return value already chosen and passes out
                    // of the method after the audit cache has been flushed.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomDialogHandler-OnFileDialog", "ThrowExceptionAtExit");
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomDialogHandler-OnFileDialog", "SleepAtExit");
                }
            }
        }
    }
}

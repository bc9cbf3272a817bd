/*
 * Runs a CefSharp resource handler whose ProcessRequestAsync uses configuration to choose between
 * the base ResourceHandler and a custom path that returns Continue, ContinueAsync or Cancel. When
 * the audit system is enabled and activated, each call builds its own AuditEntryCache. That cache
 * receives a Flow entrance entry, an insight block, parameter traces, the chosen path and its
 * result, then a Flow exit entry, and is flushed in the finally block. HelperMethods adds
 * configured delays and thrown exceptions at entrance, at the start of execution and at exit, all
 * keyed by one method identifier string. Any exception caught inside the main try yields Continue.
 * Private helpers wrap values in object arrays and raise a set of events so subscribers can take
 * UI and audit requests.
 */
using System;
using System.Windows.Forms;
using CefSharp;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using System.Collections.Generic;


namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers
{
    /// <summary>
    /// Derives from CefSharp's ResourceHandler and fixes the MIME type to text/html with no stream
    /// through the constructor; ProcessRequestAsync is its only override.
    /// </summary>
    internal class CustomResourceHandler : ResourceHandler
    {
        // ------------------------ Constructors ------------------------ //
        public CustomResourceHandler() : base("text/html", null) { }

        // ------------------------ Static fields ------------------------ //
        static readonly IALog Logger = ALogManager.GetLogger(typeof(CustomResourceHandler));

        // ------------------------ Events ------------------------ //
        public event EventHandler<object> SetTitleTextCallback;
        /// <summary>
        /// Subscribers receive a two-element array: the status text, which may be null, and the
        /// wait time as a boxed int that defaults to 0.
        /// </summary>
        public event EventHandler<object> SetStatusStripStatusTextCallback;
        /// <summary>
        /// Both SetProgressBar overloads raise this event, so its single element is either a boxed
        /// bool or a boxed int and a subscriber has to test its type.
        /// </summary>
        public event EventHandler<object> SetProgressBarCallback;
        /// <summary>
        /// The payload holds the message, caption, MessageBoxButtons and MessageBoxIcon, in that
        /// order.
        /// </summary>
        public event EventHandler<object> DisplayMessageBoxCallback;
        /// <summary>
        /// The payload is one DAuditEntry already stamped with this handler's name as its source.
        /// </summary>
        public event EventHandler<object> LogToAuditSystemCallback;
        /// <summary>
        /// Raised with an empty array; the arguments carry no data.
        /// </summary>
        public event EventHandler<object> CloseBrowserCallback;

        // ------------------------ Methods ------------------------ //
        private void SetTitleText(string text = null)
        {
            // Each helper below first checks the event for subscribers, so with none the call does
            // nothing; values go into an object array that subscribers unpack by position.
            if (this.SetTitleTextCallback != null)
            {
                var arr = new object[] { text };
                this.SetTitleTextCallback(this, arr);
            }
        }
        private void SetStatusStripStatusText(string text = null, int timeToWait = 0)
        {
            if (this.SetStatusStripStatusTextCallback != null)
            {
                // Example: SetStatusStripStatusText("Saved", 3000) sends { "Saved", 3000 }, and a
                // call with no arguments sends { null, 0 }.
                var arr = new object[] { text, timeToWait };
                this.SetStatusStripStatusTextCallback(this, arr);
            }
        }
        /// <summary>
        /// Called with no argument, this overload sends true.
        /// </summary>
        private void SetProgressBar(bool progress = true)
        {
            if (this.SetProgressBarCallback != null)
            {
                var arr = new object[] { progress };
                this.SetProgressBarCallback(this, arr);
            }
        }
        /// <summary>
        /// C# picks this overload whenever an int is passed, so SetProgressBar(50) sends a boxed 50
        /// on the same event that the bool overload uses.
        /// </summary>
        private void SetProgressBar(int progress)
        {
            if (this.SetProgressBarCallback != null)
            {
                var arr = new object[] { progress };
                this.SetProgressBarCallback(this, arr);
            }
        }
        private void DisplayMessageBox(string message, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Exclamation)
        {
            // A null or empty message or caption suppresses the event entirely, so a box is
            // requested only when both are present; buttons default to OK and the icon to
            // Exclamation.
            if (this.DisplayMessageBoxCallback != null && !string.IsNullOrEmpty(message) && !string.IsNullOrEmpty(caption))
            {
                var arr = new object[] { message, caption, buttons, icon };
                this.DisplayMessageBoxCallback(this, arr);
            }
        }
        private void LogToAuditSystem(string level, string status, string subSource, string module, string text)
        {
            // Any exception from the Config reads, the DAuditEntry constructor or a subscriber is
            // swallowed, so audit failures from this helper never reach its caller.
            try
            {
                // The entry is sent only when there is a subscriber, audit logging is both enabled
                // and activated, and level and text are non-empty; status, subSource and module
                // may be null.
                if (this.LogToAuditSystemCallback != null && Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && !string.IsNullOrEmpty(level) && !string.IsNullOrEmpty(text))
                {
                    // HandlerName fills the source position, and the last DAuditEntry argument is
                    // null, so no additional-information text is attached.
                    var arr = new object[] { new DAuditEntry(level, status, this.HandlerName, subSource, module, text, null) };
                    this.LogToAuditSystemCallback(this, arr);
                }
            }
            catch { }
        }
        private void CloseBrowser()
        {
            if (this.CloseBrowserCallback != null)
            {
                // An empty array rather than null is passed, so the payload is never null.
                var arr = new object[] { };
                this.CloseBrowserCallback(this, arr);
            }
        }

        // ------------------------ Fields ------------------------ //
        string HandlerName = "CustomResourceHandler";

        /// <summary>
        /// Each handler instance owns its own HelperMethods, which ProcessRequestAsync uses for
        /// configured delays, configured exceptions and parameter formatting.
        /// </summary>
        HelperMethods HelperMethods = new HelperMethods();

        // ------------------------ Overriden methods ------------------------ //
        public override CefReturnValue ProcessRequestAsync(IRequest request, ICallback callback)
        {
            // The tracer is disposed however the method leaves, including through an exception
            // from the entrance or exit hooks.
            using (Tracer.GetTracer(Logger))
            {
                //Block order counting: begin
                //Get list of paramters to log
                var ParametersToLog = new Dictionary<string, Tuple<string, Type, object>>();
                //Output generated variables
                List<string> AdditionalInformationList = new List<string>();

                //Audit System: begin
                AuditEntryCache dAuditEntryCache = null;
                //if Audit System is activated and dAuditEntryCache == null
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && dAuditEntryCache == null)
                {
                    // The cache is local to this call, so each request gets its own entries. It
                    // stays null when audit is off, and every later audit branch tests for null as
                    // well as re-reading the two flags.
                    dAuditEntryCache = new AuditEntryCache();
                    // Flow/Entrance is the first entry of the call; the matching Flow/Exit is
                    // written in the finally block.
                    dAuditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", this.HandlerName, "ProcessRequestAsync", this.HandlerName, "Entrance", null));
                    // The insight text is a fixed template: the values below fill in the method
                    // name, signature and identifier, 'N/A' for the method information, '-' as a
                    // free block and 'N/A' for the return value.
                    dAuditEntryCache.LogAuditEntry(new DAuditEntry("Insight", "-", this.HandlerName, "ProcessRequestAsync", this.HandlerName, String.Format("Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}",
                        "ProcessRequestAsync",
                        "CefReturnValue ProcessRequestAsync(IRequest request, ICallback callback)",
                        "BrowserWindow-CustomResourceHandler-ProcessRequestAsync",
                        "N/A",
                        "-",
                        "N/A"), null));
                }
                //Audit System: end
                this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomResourceHandler-ProcessRequestAsync", "SleepAtEntrance");
                // The delay runs before the entrance exception check, and both sit outside the
                // try. An exception thrown here therefore leaves the method with no catch, no
                // finally, no Exit entry and no Flush for the entries already cached.
                this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceHandler-ProcessRequestAsync", "ThrowExceptionAtEntrance");

                // Flag selects the closing permission entry in the finally block: 1 gives Allow, 2
                // gives Deny, 3 and 4 give Uncertain, 5 gives Breach, and 0 writes none.
                int Flag = 0;
                // The {0} slot takes the outcome phrase; for Flag 1 it becomes 'Processing of
                // asynchronious request allowed.'
                string CompletingString = "Processing of asynchronious request {0}.";
                // Set only when the default or custom implementation throws; the Allow and Deny
                // summaries append it after a blank line.
                string RequestedAPinfo = null;

                //Try execute/call implementation
                try
                {
                    // Unlike the entrance hook, this one is inside the try. An exception here is
                    // caught by the outer catch, the method returns Continue, and the finally
                    // block still logs Exit and flushes.
                    this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceHandler-ProcessRequestAsync", "ThrowExceptionInExecution");

                    #region Child Logging

                    //--------------------------- Start of Input tracing ---------------------------//
                    //Log method parameters if verbose Log4net loglevel or Audit System are activated
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && dAuditEntryCache != null))
                    {
                        //Get amount of specified parameters to log
                        if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && dAuditEntryCache != null))
                        {
                            //Methods parameters to log
                            ParametersToLog.Add("request", new Tuple<string, Type, object>(null, typeof(IRequest), request));
                        }
                    }
                    //Log parameters
                    try
                    {
                        // The request is added when the audit cache exists, or when verbose
                        // logging is on and DetailLogging is True. Because && binds tighter than
                        // ||, the inner test reads (option exists and is True) or audit active.
                        // Example: verbose off, DetailLogging False and audit active still adds
                        // it; verbose on with DetailLogging False and audit off adds nothing, so
                        // this loop runs over an empty dictionary.
                        foreach (var p in ParametersToLog.Keys)
                        {
                            if (ParametersToLog[p] != null && ParametersToLog[p].Item2 != null && ParametersToLog[p].Item2 != null)
                            {
                                // Each formatted string goes into AdditionalInformationList, which
                                // later feeds the verbose log lines, the Debug audit entries and
                                // the additional-information field of each later audit entry. A
                                // formatting failure ends the loop through the empty catch and
                                // keeps whatever was added before it.
                                AdditionalInformationList.Add(this.HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomResourceHandler-ProcessRequestAsync", ParametersToLog[p], null, true));
                            }
                        }
                    }
                    catch { }
                    //Log to Log4Net
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (var str in AdditionalInformationList)
                        {
                            // Verbose output also requires DetailLogging True, so strings gathered
                            // only because audit is active are not written to Log4Net.
                            Logger.Verbose(str);
                        }
                    }
                    //Log to Audit System
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && dAuditEntryCache != null)
                    {
                        foreach (var str in AdditionalInformationList)
                        {
                            // Writes one Debug entry per parameter string, with the formatted text
                            // as the message and no additional information.
                            dAuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "ProcessRequestAsync", this.HandlerName, str, null));
                        }
                    }
                    //--------------------------- End of Input tracing ---------------------------//
                    #endregion

                    CefReturnValue ReturnValue = CefReturnValue.Continue;
                    //-------------------------- Start of default/custom implementation -------------------------//
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomResourceHandler-ProcessRequestAsync-UseDefaultImplementation") && Config.WindowsClientConfigOptions["BrowserWindow-CustomResourceHandler-ProcessRequestAsync-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        //Log: begin
                        string ImplementationString = "Configured to use default implementation.";
                        //Log4Net
                        if (Logger.IsDebugEnabled) { Logger.Debug(ImplementationString); }
                        //Audit System: begin
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && dAuditEntryCache != null)
                        {
                            // The list is joined with blank lines into the entry's
                            // additional-information argument: two strings A and B become
                            // 'A\n\nB', and an empty list gives an empty string.
                            dAuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "ProcessRequestAsync", this.HandlerName, ImplementationString, string.Join("\n\n", AdditionalInformationList)));
                        }
                        //Audit System: end
                        //Log: end

                        //Execute
                        try
                        {
                            // Hands the request to ResourceHandler's own processing, using the
                            // text/html type set in the constructor; any exception is logged as a
                            // warning and turned into Continue below.
                            ReturnValue = base.ProcessRequestAsync(request, callback);
                        }
                        catch (Exception e)
                        {
                            RequestedAPinfo = string.Format("An Exception ocurred while executing default implementation!", e);
                            // The warning text does not include the exception details, since the
                            // format string has no placeholder for e.
                            if (Logger.IsWarnEnabled) { Logger.Warn(RequestedAPinfo); }
                            //Audit System: begin
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && dAuditEntryCache != null)
                            {
                                dAuditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", this.HandlerName, "ProcessRequestAsync", this.HandlerName, RequestedAPinfo, string.Join("\n\n", AdditionalInformationList)));
                            }
                            //Audit System: end
                            //Set status
                            ReturnValue = CefReturnValue.Continue;
                        }

                        //Log: begin
                        string finishedString = string.Format("Finished execution of default implementation. ReturnValue: {0}", ReturnValue);
                        //Log4Net
                        if (Logger.IsDebugEnabled) { Logger.Debug(finishedString); }
                        //Audit system
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && dAuditEntryCache != null)
                        {
                            // The reported ReturnValue is whatever the base returned, or Continue
                            // after a caught exception.
                            dAuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "ProcessRequestAsync", this.HandlerName, finishedString, string.Join("\n\n", AdditionalInformationList)));
                        }
                        //Log: end
                    }
                    else
                    {
                        //Log: begin
                        string ImplementationString = "Configured to use custom implementation.";
                        //Log4Net
                        if (Logger.IsDebugEnabled) { Logger.Debug(ImplementationString); }
                        //Audit System
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && dAuditEntryCache != null)
                        {
                            dAuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "ProcessRequestAsync", this.HandlerName, ImplementationString, string.Join("\n\n", AdditionalInformationList)));
                        }
                        //Log: end

                        //Execute
                        try
                        {
                            // The ReturnValue option is matched case-insensitively against
                            // Continue, ContinueAsync and Cancel, in that order. A missing option
                            // or any other text, such as 'Stop', falls through to the final else
                            // and yields Continue.
                            if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomResourceHandler-ProcessRequestAsync-ReturnValue") && Config.WindowsClientConfigOptions["BrowserWindow-CustomResourceHandler-ProcessRequestAsync-ReturnValue"].Equals("Continue", StringComparison.InvariantCultureIgnoreCase))
                            {
                                ReturnValue = CefReturnValue.Continue;

                                string returnValueInfo = "setting returnValue to 'Continue' to leave unfiltered.";
                                //Log4Net
                                if (Logger.IsInfoEnabled) { Logger.Info(returnValueInfo); }
                                //Audit system
                                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && dAuditEntryCache != null)
                                {
                                    dAuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", this.HandlerName, "ProcessRequestAsync", this.HandlerName, returnValueInfo, string.Join("\n\n", AdditionalInformationList)));
                                }
                            }
                            else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomResourceHandler-ProcessRequestAsync-ReturnValue") && Config.WindowsClientConfigOptions["BrowserWindow-CustomResourceHandler-ProcessRequestAsync-ReturnValue"].Equals("ContinueAsync", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // With ContinueAsync the handler resumes the request through the
                                // callback, since nothing else holds it.
                                ReturnValue = CefReturnValue.ContinueAsync;
                                // callback.Continue() runs before the method returns. If it
                                // throws, for instance on a null callback, the catch below sets
                                // the result back to Continue.
                                callback.Continue();

                                string returnValueInfo = "setting returnValue to 'ContinueAsync' to ???.";
                                //Log4Net
                                if (Logger.IsInfoEnabled) { Logger.Info(returnValueInfo); }
                                //Audit system
                                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && dAuditEntryCache != null)
                                {
                                    dAuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", this.HandlerName, "ProcessRequestAsync", this.HandlerName, returnValueInfo, string.Join("\n\n", AdditionalInformationList)));
                                }
                            }
                            else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomResourceHandler-ProcessRequestAsync-ReturnValue") && Config.WindowsClientConfigOptions["BrowserWindow-CustomResourceHandler-ProcessRequestAsync-ReturnValue"].Equals("Cancel", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // Cancel is the only result in this method that stops the request.
                                // The logging that follows runs after it is set, so a throw there
                                // still resets the result to Continue in the catch.
                                ReturnValue = CefReturnValue.Cancel;

                                string returnValueInfo = "setting returnValue to 'Cancel' to filter.";
                                //Log4Net
                                if (Logger.IsInfoEnabled) { Logger.Info(returnValueInfo); }
                                //Audit system
                                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && dAuditEntryCache != null)
                                {
                                    dAuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", this.HandlerName, "ProcessRequestAsync", this.HandlerName, returnValueInfo, string.Join("\n\n", AdditionalInformationList)));
                                }
                            }
                            else
                            {
                                // Reached when the option is absent or holds an unrecognized
                                // value.
                                ReturnValue = CefReturnValue.Continue;

                                string returnValueInfo = "setting returnValue to 'Continue' to leave unfiltered.";
                                //Log4Net
                                if (Logger.IsInfoEnabled) { Logger.Info(returnValueInfo); }
                                //Audit system
                                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && dAuditEntryCache != null)
                                {
                                    dAuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", this.HandlerName, "ProcessRequestAsync", this.HandlerName, returnValueInfo, string.Join("\n\n", AdditionalInformationList)));
                                }
                            }

                        }
                        catch (Exception e)
                        {
                            // Any failure inside the custom branch, including from its own logging
                            // or from callback.Continue(), ends with Continue.
                            RequestedAPinfo = string.Format("An Exception ocurred while executing custom implementation!", e);
                            //Log4Net
                            if (Logger.IsWarnEnabled) { Logger.Warn(RequestedAPinfo); }
                            //Audit System
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && dAuditEntryCache != null)
                            {
                                dAuditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", this.HandlerName, "ProcessRequestAsync", this.HandlerName, RequestedAPinfo, string.Join("\n\n", AdditionalInformationList)));
                            }
                            //Set status
                            ReturnValue = CefReturnValue.Continue;
                        }

                        //Log: begin
                        string finishedString = string.Format("Finished execution of custom implementation. ReturnValue: {0}", ReturnValue);
                        //Log4Net
                        if (Logger.IsDebugEnabled) { Logger.Debug(finishedString); }
                        //Audit System
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && dAuditEntryCache != null)
                        {
                            // The reported value is the one chosen above, or Continue after a
                            // caught exception.
                            dAuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", this.HandlerName, "ProcessRequestAsync", this.HandlerName, finishedString, string.Join("\n\n", AdditionalInformationList)));
                        }
                        //Log: end
                    }
                    //-------------------------- End of default/custom implementation -------------------------//

                    if (Logger.IsDebugEnabled) { Logger.Debug("ReturnValue: " + ReturnValue.ToString()); }
                    // Returning from inside the try still runs the finally block, with its Exit
                    // entry, Flush and exit hooks, before the caller sees the value.
                    return ReturnValue;
                }
                catch (Exception e)
                {
                    // Reached through ThrowExceptionInExecution or a failure in code outside the
                    // inner try blocks. The full exception text goes into the audit entry, while
                    // Log4Net receives the exception object.
                    var requestInfo = "An Exception occurred! Details: " + e.ToString();
                    if (Logger.IsWarnEnabled) { Logger.Warn("An Exception occurred!", e); }
                    //Audit System
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && dAuditEntryCache != null)
                    {
                        dAuditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", this.HandlerName, "ProcessRequestAsync", this.HandlerName, requestInfo, string.Join("\n\n", AdditionalInformationList)));
                    }
                    // An error caught here lets the request proceed rather than cancelling it.
                    return CefReturnValue.Continue;
                }
                finally
                {
                    //Block order counting: yes
                    if (Flag > 0)
                    {
                        // Each list entry is prefixed with a blank line, so entries A and B give
                        // '\n\nA\n\nB', ready to append to the summary sentence.
                        string additionalInformationText = "";
                        try
                        {
                            foreach (var str in AdditionalInformationList) { additionalInformationText += "\n\n" + str; }
                        }
                        catch { }
                        //Free text logging
                        if (Flag == 1)
                        {
                            // Example for Flag 1 with RequestedAPinfo set and one parameter string
                            // P: the sentence, a blank line, RequestedAPinfo, a blank line, then
                            // P.
                            string finalString = string.Format(CompletingString, "allowed.");
                            if (!string.IsNullOrEmpty(RequestedAPinfo)) { finalString += "\n\n" + RequestedAPinfo; }
                            if (!string.IsNullOrEmpty(additionalInformationText)) { finalString += additionalInformationText; }

                            //Log4Net
                            if (Logger.IsInfoEnabled) { Logger.Info(finalString); }
                            //Audit System
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && dAuditEntryCache != null)
                            {
                                dAuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Allow", this.HandlerName, "ProcessRequestAsync", this.HandlerName, finalString, string.Join("\n\n", AdditionalInformationList)));
                            }
                        }
                        else if (Flag == 2)
                        {
                            // Built the same way as for Flag 1, with Deny as the audit status.
                            string finalString = string.Format(CompletingString, "denied.");
                            if (!string.IsNullOrEmpty(RequestedAPinfo)) { finalString += "\n\n" + RequestedAPinfo; }
                            if (!string.IsNullOrEmpty(additionalInformationText)) { finalString += additionalInformationText; }

                            //Log4Net
                            if (Logger.IsInfoEnabled) { Logger.Info(finalString); }
                            //Audit System
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && dAuditEntryCache != null)
                            {
                                dAuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Deny", this.HandlerName, "ProcessRequestAsync", this.HandlerName, finalString, string.Join("\n\n", AdditionalInformationList)));
                            }
                        }
                        else if (Flag == 3)
                        {
                            //Log4Net
                            string finalString = string.Format(CompletingString, "denied, but experienced failure during execution of actions.") + additionalInformationText;
                            // Flags 3 and 4 produce the same text and the Uncertain status, and
                            // unlike 1 and 2 they do not append RequestedAPinfo.
                            if (Logger.IsInfoEnabled) { Logger.Info(finalString); }
                            //Audit System
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && dAuditEntryCache != null)
                            {
                                dAuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", this.HandlerName, "ProcessRequestAsync", this.HandlerName, finalString, string.Join("\n\n", AdditionalInformationList)));
                            }
                        }
                        else if (Flag == 4)
                        {
                            //Log4Net
                            string finalString = string.Format(CompletingString, "denied, but experienced failure during execution of actions.") + additionalInformationText;
                            if (Logger.IsInfoEnabled) { Logger.Info(finalString); }
                            //Audit System
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && dAuditEntryCache != null)
                            {
                                dAuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", this.HandlerName, "ProcessRequestAsync", this.HandlerName, finalString, string.Join("\n\n", AdditionalInformationList)));
                            }
                        }
                        else if (Flag == 5)
                        {
                            //Log4Net
                            string finalString = string.Format(CompletingString, "breached. The identified sitituation should have been avoided by other protective blockings. ") + additionalInformationText;
                            // Flag 5 records the Breach status, with the parameter strings
                            // appended in the same way.
                            if (Logger.IsInfoEnabled) { Logger.Info(finalString); }
                            //Audit System
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && dAuditEntryCache != null)
                            {
                                dAuditEntryCache.LogAuditEntry(new DAuditEntry("Permission", "Breach", this.HandlerName, "ProcessRequestAsync", this.HandlerName, finalString, string.Join("\n\n", AdditionalInformationList)));
                            }
                        }
                    }

                    //Audit System: begin
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && dAuditEntryCache != null)
                    {
                        //Create log entry
                        dAuditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", this.HandlerName, "ProcessRequestAsync", this.HandlerName, "Exit", null));
                        // Flush runs after Exit is logged, so the cache holds each entry of this
                        // call, from Entrance to Exit, when it is flushed. Because it sits in
                        // finally, it also runs after the catch has returned Continue.
                        dAuditEntryCache.Flush();
                    }
                    //Audit System: end

                    this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResourceHandler-ProcessRequestAsync", "ThrowExceptionAtExit");
                    // The exit exception hook runs first. If it throws, that exception replaces
                    // the pending return value, propagates to the caller and skips the exit delay;
                    // the Exit entry and Flush have already happened by then.
                    this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomResourceHandler-ProcessRequestAsync", "SleepAtExit");
                }
            }
        }
    }
}

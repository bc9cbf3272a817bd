/*
 * Copies a CEF response body into a memory buffer through the CefSharp IResponseFilter hooks, and
 * exposes events that pass UI and audit requests to subscribers. InitFilter creates the
 * MemoryStream field, and Filter later fills it from the incoming data and reads it back as text.
 * If InitFilter fails, that field stays null and Filter copies nothing. Both hook methods follow
 * one pattern: an optional audit cache gets Entrance and Insight entries, configured delay and
 * exception hooks run at entrance, during execution and at exit, failures become warnings, and a
 * finally block writes the Exit entry and flushes the cache.
 */
using System;
using System.IO;
using CefSharp;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers
{
    /// <summary>The outcome the filter logs in its finally block; not_determined logs nothing.</summary>
    internal enum Permission
    {
        not_determined = 0,
        allow = 1,
        deny = 2,
        /// <summary>
        /// Both execution_error and unknown_error produce the same log wording and the audit status
        /// "Uncertain"; unlike allow and deny, neither of them appends text2.
        /// </summary>
        execution_error = 3,
        unknown_error = 4,
        posible_breach = 5
    }

	/// <summary>
	/// CefSharp calls InitFilter before it passes any data to Filter. This instance keeps its
	/// buffer between those calls, so each response needs its own filter instance.
	/// </summary>
	public class CustomResponseFilter : IResponseFilter
    {
		/// <summary>
		/// Sets up nothing; the MemoryStream buffer is created only in InitFilter.
		/// </summary>
		public CustomResponseFilter()
        {
		}

        /// <summary>
        /// Buffer shared by InitFilter, which creates it, and Filter, which fills it. It stays null
        /// until InitFilter succeeds.
        /// </summary>
        MemoryStream MemoryStream;

		#region Event Handlers

		/// <summary>
		/// Static, so every filter instance writes to the same logger.
		/// </summary>
		static readonly TeltaNia.Common.Logging.IALog Logger = TeltaNia.Common.Logging.ALogManager.GetLogger(typeof(CustomResponseFilter));

        public event EventHandler<object> SetTitleTextCallback;

        /// <summary>
        /// Sends the text as the single element of an object array. When there are no subscribers,
        /// nothing happens and the text is dropped.
        /// </summary>
        void SetTitleText(string text = null)
        {
            if (SetTitleTextCallback != null)
            {
                SetTitleTextCallback(this, new object[] { text });
            }
        }

        public event EventHandler<object> SetStatusStripStatusTextCallback;

        /// <summary>
        /// Sends the payload as object[] { text, timeToWait } in that order, so handlers must
        /// unpack it by position.
        /// </summary>
        void SetStatusStripStatusText(string text = null, int timeToWait = 0)
        {
            if (SetStatusStripStatusTextCallback != null)
            {
                SetStatusStripStatusTextCallback(this, new object[] { text, timeToWait });
            }
        }

        public event EventHandler<object> SetProgressBarCallback;

        /// <summary>
        /// Shares SetProgressBarCallback with the int overload below. A handler must check whether
        /// the array holds a bool (on or off) or an int (a progress value).
        /// </summary>
        void SetProgressBar(bool progress = true)
        {
            if (SetProgressBarCallback != null)
            {
                SetProgressBarCallback(this, new object[] { progress });
            }
        }

        /// <summary>
        /// Raises the same event as the bool overload, but the single array element is an int.
        /// </summary>
        void SetProgressBar(int progress)
        {
            if (SetProgressBarCallback != null)
            {
                SetProgressBarCallback(this, new object[] { progress });
            }
        }

        public event EventHandler<object> DisplayMessageBoxCallback;

        void DisplayMessageBox(string message, string caption, System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon icon = System.Windows.Forms.MessageBoxIcon.Exclamation)
        {
            // The event fires only when both message and caption are non-empty; a null or empty
            // value in either one drops the request without a trace.
            if (DisplayMessageBoxCallback != null && !string.IsNullOrEmpty(message) && !string.IsNullOrEmpty(caption))
            {
                DisplayMessageBoxCallback(this, new object[] { message, caption, buttons, icon });
            }
        }

        public event EventHandler<object> LogToAuditSystemCallback;

        void LogToAuditSystem(string level, string status, string subSource, string module, string text)
        {
            try
            {
                // Fires only when the audit system is both enabled and activated and when level
                // and text are non-empty. status, subSource and module may be empty. Any exception
                // from building the entry or from a handler is swallowed.
                if (LogToAuditSystemCallback != null && Common.Configuration.Config.LogToAuditSystemEnabled && Common.Configuration.Config.LogToAuditSystemActivated && !string.IsNullOrEmpty(level) && !string.IsNullOrEmpty(text))
                {
                    LogToAuditSystemCallback(this, new object[] { new Common.AuditSystem.DAuditEntry(level, status, HandlerName, subSource, module, text) });
                }
            }
            catch { }
        }

        public event EventHandler<object> CloseBrowserCallback;

        void CloseBrowser()
        {
            if (CloseBrowserCallback != null)
            {
                // Passes an empty array, because closing the browser needs no arguments.
                CloseBrowserCallback(this, new object[] { });
            }
        }

        #endregion

        #region Init

        /// <summary>
        /// Used as both the source and the module name in every audit entry this class writes.
        /// </summary>
        string HandlerName = "CustomResponseFilter";

        /// <summary>
        /// A per-instance helper that runs the configured delays and exception hooks and formats
        /// the log lines.
        /// </summary>
        HelperMethods HelperMethods = new HelperMethods();

        public bool InitFilter()
        {
            using (TeltaNia.Common.Logging.Tracer.GetTracer(Logger))
            {
                // logItems maps a key to a tuple. Each tuple whose Item2 is non-null becomes one
                // line in csvLog, and csvLog then feeds the verbose log, the Debug audit entries
                // and the permission appendix.
                var logItems = new System.Collections.Generic.Dictionary<string, Tuple<string, Type, object>>() { }; var csvLog = new System.Collections.Generic.List<string>() { };
                // The audit cache exists only when both audit flags are on. Every later audit
                // write checks that it is non-null, and it collects entries until the finally
                // block flushes it.
                Common.AuditSystem.AuditEntryCache auditEntryCache = null; if (Common.Configuration.Config.LogToAuditSystemEnabled && Common.Configuration.Config.LogToAuditSystemActivated && auditEntryCache == null) { auditEntryCache = new Common.AuditSystem.AuditEntryCache(); auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Flow", "-", HandlerName, "InitFilter", HandlerName, "Entrance")); auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Insight", "-", HandlerName, "InitFilter", HandlerName, string.Format("Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}", "InitFilter", "bool InitFilter()", "BrowserWindow-CustomResponseFilter-InitFilter", "N/A", "-", "N/A"))); };
                // These entrance hooks run outside the try block. An exception here leaves the
                // method without the warning from the catch block and without the Exit entry or
                // the Flush.
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomResponseFilter-InitFilter", "SleepAtEntrance");
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResponseFilter-InitFilter", "ThrowExceptionAtEntrance");
                var permission = Permission.not_determined;
                // text1 takes an outcome phrase in its placeholder. In the allow and deny
                // branches, text2 is added after a blank line when it is set.
                string text1 = "Response Filter initialization {0}."; string text2 = null;
                try
                {
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResponseFilter-InitFilter", "ThrowExceptionInExecution");
                    if (Logger.IsVerboseEnabled || (Common.Configuration.Config.LogToAuditSystemEnabled && Common.Configuration.Config.LogToAuditSystemActivated && auditEntryCache != null)) { if (!(Common.Configuration.Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Common.Configuration.Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))) { if (Common.Configuration.Config.LogToAuditSystemEnabled && Common.Configuration.Config.LogToAuditSystemActivated) { } } };
                    try { foreach (var logItem in logItems.Keys) { if (logItems[logItem] != null && logItems[logItem].Item2 != null && logItems[logItem].Item2 != null) { csvLog.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomResponseFilter-InitFilter", logItems[logItem], null, true)); } } } catch { }
                    // Each CSV line goes to the verbose log only when verbose logging is on and
                    // the DetailLogging option equals "True", ignoring case. Any other value, or a
                    // missing option, suppresses it.
                    if (Logger.IsVerboseEnabled && Common.Configuration.Config .ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Common.Configuration.Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) { foreach (var csvItem in csvLog) { Logger.Verbose(csvItem); } }
                    // Audit Debug entries do not depend on the DetailLogging option; only the two
                    // audit flags must be on.
                    if (Common.Configuration.Config.LogToAuditSystemEnabled && Common.Configuration.Config.LogToAuditSystemActivated && auditEntryCache != null) { foreach (var csvItem in csvLog) { auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Debug", "-", HandlerName, "InitFilter", HandlerName, csvItem)); } }
                    // Creates a new, empty buffer on each successful call. Filter needs this
                    // buffer to be non-null and open before it copies anything.
                    MemoryStream = new MemoryStream();
                    return true;
                }
                catch (Exception ex)
                {
                    // Any failure is logged as a warning and sent as an audit Warn entry with
                    // csvLog joined by blank lines. Returning false leaves the buffer as it was,
                    // which is null on a first call.
                    var text = "An Exception occurred! Details: " + ex.ToString(); if (Logger.IsWarnEnabled) { Logger.Warn("An Exception occurred!", ex); } if (Common.Configuration.Config.LogToAuditSystemEnabled && Common.Configuration.Config.LogToAuditSystemActivated && auditEntryCache != null) { auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Warn", "-", HandlerName, "InitFilter", HandlerName, text, string.Join("\n\n", csvLog))); }; return false;
                }
                finally
                {
                    // The outcome is logged only when permission is no longer not_determined.
                    if (permission != Permission.not_determined)
                    {
                        // Each CSV line is prefixed with a blank line. For example, the items "a"
                        // and "b" give "\n\na\n\nb".
                        var appendix = ""; try { foreach (var item in csvLog) { appendix = appendix + "\n\n" + item; } } catch { }
                        if (permission == Permission.allow)
                        {
                            // An allowed outcome is logged at Info level and sent to the audit
                            // system with status "Allow", along with the joined CSV lines.
                            var text = string.Format(text1, "allowed."); if (!string.IsNullOrEmpty(text2)) { text = text + "\n\n" + text2; }; if (!string.IsNullOrEmpty(appendix)) { text = text + appendix; }; if (Logger.IsInfoEnabled) { Logger.Info(text); } if (Common.Configuration.Config.LogToAuditSystemEnabled && Common.Configuration.Config.LogToAuditSystemActivated && auditEntryCache != null) { auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Permission", "Allow", HandlerName, "InitFilter", HandlerName, text, string.Join("\n\n", csvLog))); }
                        }
                        else if (permission == Permission.deny)
                        {
                            // Same as the allow branch, but with the word "denied" and the audit
                            // status "Deny".
                            var text = string.Format(text1, "denied."); if (!string.IsNullOrEmpty(text2)) { text = text + "\n\n" + text2; }; if (!string.IsNullOrEmpty(appendix)) { text = text + appendix; }; if (Logger.IsInfoEnabled) { Logger.Info(text); } if (Common.Configuration.Config.LogToAuditSystemEnabled && Common.Configuration.Config.LogToAuditSystemActivated && auditEntryCache != null) { auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Permission", "Deny", HandlerName, "InitFilter", HandlerName, text, string.Join("\n\n", csvLog))); }
                        }
                        else if (permission == Permission.execution_error)
                        {
                            var text = string.Format(text1, "denied, but experienced failure during execution of actions.") + appendix; if (Logger.IsInfoEnabled) { Logger.Info(text); } if (Common.Configuration.Config.LogToAuditSystemEnabled && Common.Configuration.Config.LogToAuditSystemActivated && auditEntryCache != null) { auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Permission", "Uncertain", HandlerName, "InitFilter", HandlerName, text, string.Join("\n\n", csvLog))); }
                        }
                        else if (permission == Permission.unknown_error)
                        {
                            var text = string.Format(text1, "denied, but experienced failure during execution of actions.") + appendix; if (Logger.IsInfoEnabled) { Logger.Info(text); } if (Common.Configuration.Config.LogToAuditSystemEnabled && Common.Configuration.Config.LogToAuditSystemActivated && auditEntryCache != null) { auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Permission", "Uncertain", HandlerName, "InitFilter", HandlerName, text, string.Join("\n\n", csvLog))); }
                        }
                        else if (permission == Permission.posible_breach)
                        {
                            // A possible breach gets the audit status "Breach". Its phrase
                            // replaces the placeholder, and the appendix follows it directly.
                            var text = string.Format(text1, "breached. The identified sitituation should have been avoided by other protective blockings. ") + appendix; if (Logger.IsInfoEnabled) { Logger.Info(text); } if (Common.Configuration.Config.LogToAuditSystemEnabled && Common.Configuration.Config.LogToAuditSystemActivated && auditEntryCache != null) { auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Permission", "Breach", HandlerName, "InitFilter", HandlerName, text, string.Join("\n\n", csvLog))); }
                        }
                    }
                    // Runs in finally, so the Exit entry and the Flush happen on both the return
                    // path and the exception path.
                    if (Common.Configuration.Config.LogToAuditSystemEnabled && Common.Configuration.Config.LogToAuditSystemActivated && auditEntryCache != null) { auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Flow", "-", HandlerName, "InitFilter", HandlerName, "Exit")); auditEntryCache.Flush(); };
                    // An exception thrown here in finally replaces the pending return value, or
                    // the exception already in flight.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResponseFilter-InitFilter", "ThrowExceptionAtExit");
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomResponseFilter-InitFilter", "SleepAtExit");
                }
            }
        }

        public FilterStatus Filter(Stream dataIn, out long dataInRead, Stream dataOut, out long dataOutWritten)
        {
            using (TeltaNia.Common.Logging.Tracer.GetTracer(Logger))
            {
                var logItems = new System.Collections.Generic.Dictionary<string, Tuple<string, Type, object>>() { }; var csvLog = new System.Collections.Generic.List<string>() { };
                Common.AuditSystem.AuditEntryCache auditEntryCache = null; if (Common.Configuration.Config.LogToAuditSystemEnabled && Common.Configuration.Config.LogToAuditSystemActivated && auditEntryCache == null) { auditEntryCache = new Common.AuditSystem.AuditEntryCache(); auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Flow", "-", HandlerName, "Filter", HandlerName, "Entrance")); auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Insight", "-", HandlerName, "Filter", HandlerName, string.Format("Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}", "Filter", "FilterStatus Filter(Stream dataIn, out long dataInRead, Stream dataOut, out long dataOutWritten)", "BrowserWindow-CustomResponseFilter-Filter", "N/A", "-", "N/A"))); };
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomResponseFilter-Filter", "SleepAtEntrance");
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResponseFilter-Filter", "ThrowExceptionAtEntrance");
                var permission = Permission.not_determined;
                string text1 = "Response Filter {0}."; string text2 = null;
                // Out parameters must be assigned before any return, including the one in the
                // catch block. The counts therefore start at zero, and the catch path reports
                // zero.
                dataInRead = 0;
                // dataOut is a by-value parameter, so assigning null changes only the local
                // reference. Nothing is written to the caller's output stream, and dataOutWritten
                // stays 0 on every path.
                dataOut = null;
                dataOutWritten = 0;
                try
                {
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResponseFilter-Filter", "ThrowExceptionInExecution");
                    if (Logger.IsVerboseEnabled || (Common.Configuration.Config.LogToAuditSystemEnabled && Common.Configuration.Config.LogToAuditSystemActivated && auditEntryCache != null)) { if (!(Common.Configuration.Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Common.Configuration.Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))) { if (Common.Configuration.Config.LogToAuditSystemEnabled && Common.Configuration.Config.LogToAuditSystemActivated) { } } };
                    try { foreach (var logItem in logItems.Keys) { if (logItems[logItem] != null && logItems[logItem].Item2 != null && logItems[logItem].Item2 != null) { csvLog.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomResponseFilter-Filter", logItems[logItem], null, true)); } } } catch { }
                    if (Logger.IsVerboseEnabled && Common.Configuration.Config .ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Common.Configuration.Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) { foreach (var csvItem in csvLog) { Logger.Verbose(csvItem); } }
                    if (Common.Configuration.Config.LogToAuditSystemEnabled && Common.Configuration.Config.LogToAuditSystemActivated && auditEntryCache != null) { foreach (var csvItem in csvLog) { auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Debug", "-", HandlerName, "Filter", HandlerName, csvItem)); } }
                    // No input means the filter finishes right away with both counts at zero.
                    if (dataIn == null)
                    {
                        dataInRead = 0;
                        dataOutWritten = 0;
                        return FilterStatus.Done;
                    }
                    // Reports the whole input length as consumed, whether or not the copy below
                    // runs.
                    dataInRead = dataIn.Length;
                    // Copies only when InitFilter has created the buffer and the buffer is still
                    // open. A failed or skipped InitFilter makes this block do nothing.
                    if (dataIn != null && dataIn.CanRead && MemoryStream != null && MemoryStream.CanRead && MemoryStream.CanWrite)
                    {
                        // Rewinds the input so the copy starts at its first byte. A stream that
                        // cannot seek throws here, and the catch block turns that into
                        // FilterStatus.Error.
                        dataIn.Position = 0;
                        // CopyTo writes from the buffer's current position, which is 0 for the
                        // fresh stream that InitFilter creates.
                        dataIn.CopyTo(MemoryStream);
                        // Disposing the StreamReader also disposes the MemoryStream it wraps.
                        // After the first non-null call, CanRead is false, so later calls skip the
                        // copy but still return Done with dataInRead set to the input length.
                        using (var reader = new StreamReader(MemoryStream))
                        {
                            // Rewinds the buffer after the copy left its position at the end.
                            // Without this, the read would return an empty string.
                            MemoryStream.Position = 0;
                            // StreamReader decodes the bytes as UTF-8 unless a byte order mark
                            // indicates a different encoding.
                            string readToEnd = reader.ReadToEnd();
                        }
                    }
                    return FilterStatus.Done;
                }
                catch (Exception ex)
                {
                    // Logs the exception as a warning and an audit Warn entry. The out counts stay
                    // at the values already set, and Error is returned to CefSharp.
                    var text = "An Exception occurred! Details: " + ex.ToString(); if (Logger.IsWarnEnabled) { Logger.Warn("An Exception occurred!", ex); } if (Common.Configuration.Config.LogToAuditSystemEnabled && Common.Configuration.Config.LogToAuditSystemActivated && auditEntryCache != null) { auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Warn", "-", HandlerName, "Filter", HandlerName, text, string.Join("\n\n", csvLog))); }; return FilterStatus.Error;
                }
                finally
                {
                    // Mirrors the outcome logging in InitFilter, using the format "Response Filter
                    // {0}." and "Filter" as the sub-source.
                    if (permission != Permission.not_determined)
                    {
                        var appendix = ""; try { foreach (var item in csvLog) { appendix = appendix + "\n\n" + item; } } catch { }
                        if (permission == Permission.allow)
                        {
                            var text = string.Format(text1, "allowed."); if (!string.IsNullOrEmpty(text2)) { text = text + "\n\n" + text2; }; if (!string.IsNullOrEmpty(appendix)) { text = text + appendix; }; if (Logger.IsInfoEnabled) { Logger.Info(text); } if (Common.Configuration.Config.LogToAuditSystemEnabled && Common.Configuration.Config.LogToAuditSystemActivated && auditEntryCache != null) { auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Permission", "Allow", HandlerName, "Filter", HandlerName, text, string.Join("\n\n", csvLog))); }
                        }
                        else if (permission == Permission.deny)
                        {
                            var text = string.Format(text1, "denied."); if (!string.IsNullOrEmpty(text2)) { text = text + "\n\n" + text2; }; if (!string.IsNullOrEmpty(appendix)) { text = text + appendix; }; if (Logger.IsInfoEnabled) { Logger.Info(text); } if (Common.Configuration.Config.LogToAuditSystemEnabled && Common.Configuration.Config.LogToAuditSystemActivated && auditEntryCache != null) { auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Permission", "Deny", HandlerName, "Filter", HandlerName, text, string.Join("\n\n", csvLog))); }
                        }
                        else if (permission == Permission.execution_error)
                        {
                            var text = string.Format(text1, "denied, but experienced failure during execution of actions.") + appendix; if (Logger.IsInfoEnabled) { Logger.Info(text); } if (Common.Configuration.Config.LogToAuditSystemEnabled && Common.Configuration.Config.LogToAuditSystemActivated && auditEntryCache != null) { auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Permission", "Uncertain", HandlerName, "Filter", HandlerName, text, string.Join("\n\n", csvLog))); }
                        }
                        else if (permission == Permission.unknown_error)
                        {
                            var text = string.Format(text1, "denied, but experienced failure during execution of actions.") + appendix; if (Logger.IsInfoEnabled) { Logger.Info(text); } if (Common.Configuration.Config.LogToAuditSystemEnabled && Common.Configuration.Config.LogToAuditSystemActivated && auditEntryCache != null) { auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Permission", "Uncertain", HandlerName, "Filter", HandlerName, text, string.Join("\n\n", csvLog))); }
                        }
                        else if (permission == Permission.posible_breach)
                        {
                            var text = string.Format(text1, "breached. The identified sitituation should have been avoided by other protective blockings. ") + appendix; if (Logger.IsInfoEnabled) { Logger.Info(text); } if (Common.Configuration.Config.LogToAuditSystemEnabled && Common.Configuration.Config.LogToAuditSystemActivated && auditEntryCache != null) { auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Permission", "Breach", HandlerName, "Filter", HandlerName, text, string.Join("\n\n", csvLog))); }
                        }
                    }
                    // The Exit entry and the Flush run for every chunk Filter receives, so each
                    // call writes its own Entrance-to-Exit record.
                    if (Common.Configuration.Config.LogToAuditSystemEnabled && Common.Configuration.Config.LogToAuditSystemActivated && auditEntryCache != null) { auditEntryCache.LogAuditEntry(new Common.AuditSystem.DAuditEntry("Flow", "-", HandlerName, "Filter", HandlerName, "Exit")); auditEntryCache.Flush(); };
                    // An exception from this exit hook replaces the FilterStatus that the try or
                    // catch block returned.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomResponseFilter-Filter", "ThrowExceptionAtExit");
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomResponseFilter-Filter", "SleepAtExit");
                }
            }
        }

        #endregion

        /// <summary>
        /// Has no body, so the MemoryStream field is left as it is; only the StreamReader in Filter
        /// ever disposes it.
        /// </summary>
        public void Dispose()
        {
		}
    }
}

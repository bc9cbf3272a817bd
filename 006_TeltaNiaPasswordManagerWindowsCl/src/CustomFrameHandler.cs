/*
 * Implements CefSharp's frame lifecycle callbacks (frame attached, created, detached and main
 * frame changed) as instrumented hooks that mainly record what happened rather than change how the
 * browser behaves. Every callback follows one template: it opens a Tracer, may start a per-call
 * AuditEntryCache with Entrance and Code Insight entries, and runs the configured entry delay and
 * exception hooks. It then turns its arguments into description strings and takes a default or
 * custom branch chosen by a per-method configuration key. A finally block writes an Exit entry,
 * flushes the cache and runs the exit hooks. Calls share only the handler name, the HelperMethods
 * instance and the static logger, while static Config flags and WindowsClientConfigOptions keys
 * decide what log and audit output appears.
 */
using CefSharp;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers
{
    /// <summary>
    /// CefSharp calls the four public On... methods through IFrameHandler. Each one builds its own
    /// dictionary, string list and audit cache, so calls never see each other's data. Each method's
    /// configuration keys are built from the prefix "BrowserWindow-CustomFrameHandler-" plus the
    /// method name, so renaming a method without renaming its keys leaves its hooks reading options
    /// that no longer match.
    /// </summary>
    public class CustomFrameHandler : IFrameHandler
    {
        /// <summary>
        /// Passed as the third and the fifth argument of every DAuditEntry this class builds, so
        /// all audit records from this handler carry the same name. It is an instance field rather
        /// than a constant, but nothing in the class assigns it again.
        /// </summary>
        private string HandlerName = "CustomFrameHandler";

        /// <summary>
        /// A single instance shared by all four callbacks for the configured delays, the configured
        /// exceptions and the argument-to-string formatting. Because the field has the same name as
        /// its type, an expression such as HelperMethods.CaseUsage binds to the nested type and not
        /// to this instance.
        /// </summary>
        private HelperMethods HelperMethods = new HelperMethods();

        /// <summary>
        /// Static, so every handler instance writes to the same logger. Its IsVerboseEnabled,
        /// IsDebugEnabled, IsInfoEnabled and IsWarnEnabled flags are checked before each message,
        /// and IsVerboseEnabled also decides whether argument descriptions are gathered for the log
        /// at all.
        /// </summary>
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(CustomFrameHandler));

        #region ~~~~~~~

        /// <summary>
        /// The fields are set by their initialisers, so the constructor has nothing to add.
        /// </summary>
        public CustomFrameHandler()
        {}

        #endregion

        #region ~~~~~~~

        /// <summary>
        /// Executes when callback is to be executed; could be executed on BroswerCore thread or UI thread!
        ///
        /// A sample use-case for this would be to set or change the title caption at the parent window (that could be read by an AutoHotKey script, for example).
        /// </summary>
        public event EventHandler<object> SetTitleTextCallback;

        /// <summary>
        /// Executes when callback is to be executed; could be executed on BroswerCore thread or UI thread!
        /// </summary>
        public event EventHandler<object> SetStatusStripStatusTextCallback;

        /// <summary>
        /// Executes when callback is to be executed; could be executed on BroswerCore thread or UI thread!
        /// </summary>
        public event EventHandler<object> SetProgressBarCallback;

        /// <summary>
        /// Executes when callback is to be executed; could be executed on BroswerCore thread or UI thread!
        /// </summary>
        public event EventHandler<object> DisplayMessageBoxCallback;

        /// <summary>
        /// Executes when auditing is to be executed; could be executed on BroswerCore thread or UI thread!
        /// </summary>
        public event EventHandler<object> LogToAuditSystemCallback;

        /// <summary>
        /// Executes when callback is to be executed; could be executed on BroswerCore thread or UI thread!
        /// </summary>
        public event EventHandler<object> CloseBrowserCallback;

        /// <summary>
        /// Called to set the title text
        /// </summary>
        /// <param name="text"></param>
        private void SetTitleText(string text = null)
        {
            if (SetTitleTextCallback != null)
            {
                object[] paramArray2 = new object[]
                {
                    text
                };
                SetTitleTextCallback(this, paramArray2);
            }
        }

        /// <summary>
        /// Called to set the status strip status text
        /// </summary>
        /// <param name="text"></param>
        /// <param name="timeToWait"></param>
        private void SetStatusStripStatusText(string text = null, int timeToWait = 0)
        {
            if (SetStatusStripStatusTextCallback != null)
            {
                object[] paramArray2 = new object[]
                {
                    text
                    , timeToWait
                };
                SetStatusStripStatusTextCallback(this, paramArray2);
            }
        }

        /// <summary>
        /// Called to execute ProgressBar behavior
        /// </summary>
        /// <param name="progress"></param>
        private void SetProgressBar(bool progress = true)
        {
            if (SetProgressBarCallback != null)
            {
                object[] paramArray2 = new object[]
                {
                    progress
                };
                SetProgressBarCallback(this, paramArray2);
            }
        }

        /// <summary>
        /// Called to execute Progress Bar Percent Setting
        /// </summary>
        /// <param name="progress"></param>
        private void SetProgressBar(int progress)
        {
            if (SetProgressBarCallback != null)
            {
                object[] paramArray2 = new object[]
                {
                    progress
                };
                SetProgressBarCallback(this, paramArray2);
            }
        }

        /// <summary>
        /// Called to display a message box
        /// </summary>
        /// <param name="message"></param>
        /// <param name="caption"></param>
        /// <param name="buttons"></param>
        /// <param name="icon"></param>
        private void DisplayMessageBox(string message, string caption,
                                       MessageBoxButtons buttons = MessageBoxButtons.OK,
                                       MessageBoxIcon icon = MessageBoxIcon.Warning)
        {
            if (DisplayMessageBoxCallback != null
                && !string.IsNullOrEmpty(message)
                && !string.IsNullOrEmpty(caption))
            {
                object[] paramArray2 = new object[]
                {
                    message
                    , caption
                    , buttons
                    , icon
                };
                DisplayMessageBoxCallback(this, paramArray2);
            }
        }

        /// <summary>
        /// Called to log to the audit system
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
                if (LogToAuditSystemCallback != null
                    && Config.LogToAuditSystemEnabled
                    && Config.LogToAuditSystemActivated
                    && !string.IsNullOrEmpty(level)
                    && !string.IsNullOrEmpty(text))
                {
                    object[] paramArray2 =
                    {
                        new DAuditEntry(level, status, HandlerName, subSource, module, text, null)
                    };
                    LogToAuditSystemCallback(this, paramArray2);
                }
            }
            catch
            {
                // No matter what we do to this exception, it'll never be shown to user or client-system.
            }
        }

        /// <summary>
        /// Called to close the browser
        /// </summary>
        private void CloseBrowser()
        {
            if (CloseBrowserCallback != null)
            {
                object[] paramArray2 = new object[]
                {
                };
                CloseBrowserCallback(this, paramArray2);
            }
        }

        /// <summary>
        /// Called when a frame can begin routing commands to/from the associated renderer process
        /// </summary>
        /// <param name="chromiumWebBrowser">the webbrowser - Could convert to ChromiumWebBrowser if WinForms specific logic needs
        ///  to run, eg Invoke or BeginInvoke to marshal to the UI thread</param>
        /// <param name="browser">the browser the frame belongs to</param>
        /// <param name="frame">the frame</param>
        /// <param name="reattached">whether the frame was reattached</param>
        public void OnFrameAttached(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, bool reattached)
        {
            // The tracer is disposed once the try, catch and finally below have finished,
            // including after either return. Because the entrance hooks run outside that try, an
            // exception from them still disposes the tracer as it leaves the method.
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                // Maps a label for each argument to a tuple of (optional display label, declared
                // type, value). A new dictionary is made on every call, so the fixed keys added
                // below can use Add without raising a duplicate-key exception.
                Dictionary<string,
                  Tuple<string,
                        Type,
                  Object>> propertyInformation = new Dictionary<string,
                                                                Tuple<string,
                                                                      Type,
                                                                Object>>();

                // Filled from propertyInformation with one formatted string per argument. The same
                // list feeds the verbose log, one Debug audit entry per string, and the seventh
                // DAuditEntry argument of later entries, where it is joined with "\n\n". For
                // example, the strings "A" and "B" become "A\n\nB", and an empty list becomes "".
                List<string> propertyInformationStrings = new List<string>();

                // Stays null unless both audit flags are true when the method starts. Every later
                // audit write tests it together with those flags, so a null cache means this call
                // writes nothing to the audit system.
                AuditEntryCache auditEntryCache = null;

                #region ~~~~~~~~~~~~

                // Both Config flags must be true. This is the only place in the method that
                // creates the cache, so the Entrance and Insight entries exist exactly when the
                // rest of the call can audit.
                if (Config.LogToAuditSystemEnabled
                    && Config.LogToAuditSystemActivated
                    && auditEntryCache == null)
                {
                    // The cache is local to this call. Entries logged through it are flushed in
                    // the finally block after the Exit entry has been added.
                    auditEntryCache = new AuditEntryCache();

                    // DAuditEntry arguments in order are the level, the status ("-" when there is
                    // no permission outcome), the handler name, the subSource (here the method
                    // name), the module, the text, and a seventh argument that is null here and
                    // holds the joined argument strings in later entries.
                    auditEntryCache.LogAuditEntry(
                      new DAuditEntry(
                        "Flow",
                        "-",
                        HandlerName,
                        "OnFrameAttached",
                        HandlerName,
                        "Entrance",
                        null
                        ));

                    // Fills the six placeholders of the verbatim template, whose line breaks are
                    // kept as written, with the method name, its signature, its configuration
                    // identifier, two description lines and the return value "N/A". {2} becomes
                    // "BrowserWindow-CustomFrameHandler-OnFrameAttached", the same string that
                    // selects the hooks below.
                    auditEntryCache.LogAuditEntry(
                      new DAuditEntry(
                        "Insight",
                        "-",
                        HandlerName,
                        "OnFrameAttached",
                        HandlerName,
                        string.Format(
                                      @"Code Insight

Method Name:
{0}

Method Signature:
{1}

Method Identifier:
{2}

Method information:
{3}

{4}

Return Value:
{5}"

                          , "OnFrameAttached"
                          , "void OnFrameAttached(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, bool reattached)"
                          , "BrowserWindow-CustomFrameHandler-OnFrameAttached"
                          , @"Called when a frame can begin routing commands to/from the associated renderer process."
                          , "Any commands that were queued have now been dispatched."
                          , @"N/A"
                        )

                        , null
                        ));
                }

                #endregion

                // The delay runs before the exception hook, so a configured sleep always happens
                // before a configured throw. Both sit outside the try, so a throw here skips the
                // catch and the finally: no Exit entry is written, the cache is not flushed, the
                // exit hooks do not run, and the exception passes to CefSharp's caller.
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomFrameHandler-OnFrameAttached", "SleepAtEntrance");
                // The first argument picks this method's configuration block and the second names
                // the point in the method. Here that is "ThrowExceptionAtEntrance", as opposed to
                // "ThrowExceptionInExecution" and "ThrowExceptionAtExit" further down.
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomFrameHandler-OnFrameAttached", "ThrowExceptionAtEntrance");

                // Both are read by the finally block, which writes a Permission audit entry only
                // when useCase is positive and adds applicablePermissionConfigKey to its text when
                // that key is not empty.
                int useCase = 0;
                string applicablePermissionConfigKey = null;

                try
                {
                    // This exception hook runs inside the try, unlike the entrance hook. The outer
                    // catch therefore logs a throw from here as a Warn entry, and the finally
                    // block still writes Exit, flushes the cache and runs the exit hooks.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomFrameHandler-OnFrameAttached", "ThrowExceptionInExecution");

                    // The arguments are gathered only when someone can read them: the verbose
                    // logger is on, or this call has an audit cache. If both are off, the
                    // dictionary stays empty and every later joined string is "".
                    if (Logger.IsVerboseEnabled
                        || (
                        Config.LogToAuditSystemEnabled
                        && Config.LogToAuditSystemActivated
                        && auditEntryCache != null
                        ))
                    {
                        // Worked cases: auditing off, verbose on and DetailLogging "true" collects
                        // the arguments. Auditing off, verbose on and DetailLogging missing or
                        // "False" collects nothing. Auditing on collects the arguments whatever
                        // DetailLogging says. The existence check runs first, and because &&
                        // short-circuits, a missing key is never looked up with the indexer.
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                            && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            || (
                            Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && auditEntryCache != null
                            ))
                        {
                            // Item1 is null for the objects, and Item2 is the declared interface
                            // type (IWebBrowser), not the runtime type of the object passed in.
                            // The loop below skips only entries whose tuple or Item2 is null, so a
                            // null value is still handed to the formatter.
                            propertyInformation.Add(
                              "chromiumWebBrowser",
                              new Tuple<string, Type, Object>(
                                 null,
                                 typeof(IWebBrowser),
                                 chromiumWebBrowser
                              )
                            );

                            // Same shape as the entry above, with the declared type IBrowser.
                            propertyInformation.Add(
                              "browser",
                              new Tuple<string, Type, Object>(
                                 null,
                                 typeof(IBrowser),
                                 browser
                              )
                            );

                            // Same shape again, with the declared type IFrame.
                            propertyInformation.Add(
                              "frame",
                              new Tuple<string, Type, Object>(
                                 null,
                                 typeof(IFrame),
                                 frame
                              )
                            );

                            // The key is the literal text "reattached.ToString()", not a call. The
                            // flag is passed already converted, so true arrives as the string
                            // "True" with type string and the display label "WasReattached".
                            propertyInformation.Add(
                              "reattached.ToString()",
                              new Tuple<string, Type, Object>(
                                "WasReattached",
                                typeof(string),
                                reattached.ToString()
                              )
                            );
                        }
                    }

                    // Get Property Information

                    try
                    {
                        // Each entry that has a tuple and a type is formatted by
                        // GenerateLogStringGeneric with this method's identifier. The empty catch
                        // means a formatting exception ends the loop: the strings already added
                        // stay, the rest are dropped, and the method carries on with a partial
                        // list.
                        foreach (var propertyInformationKeys in propertyInformation.Keys)
                        {
                            if (propertyInformation[propertyInformationKeys] != null
                                && propertyInformation[propertyInformationKeys].Item2 != null)
                            {
                                propertyInformationStrings.Add(
                                  HelperMethods.GenerateLogStringGeneric(
                                    "BrowserWindow-CustomFrameHandler-OnFrameAttached"
                                    , propertyInformation[propertyInformationKeys]
                                    , null
                                    , true));
                            }
                        }
                    }
                    catch
                    {
                    }

                    // The verbose log needs both the verbose level and DetailLogging set to
                    // "True". When the arguments were collected only because auditing is on, the
                    // strings go to the audit system below but never to this logger.
                    if (Logger.IsVerboseEnabled
                        && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                        && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (var propertyInformationStringsItem in propertyInformationStrings)
                        {
                            Logger.Verbose(propertyInformationStringsItem);
                        }
                    }

                    // Writes one Debug entry per argument string, with the string as the text and
                    // no seventh argument. Three collected arguments therefore give three separate
                    // entries before the branch is chosen.
                    if (Config.LogToAuditSystemEnabled
                        && Config.LogToAuditSystemActivated
                        && auditEntryCache != null)
                    {
                        foreach (var propertyInformationStringsItem in propertyInformationStrings)
                        {
                            auditEntryCache.LogAuditEntry(
                              new DAuditEntry(
                                "Debug",
                                "-",
                                HandlerName,
                                "OnFrameAttached", HandlerName,
                                propertyInformationStringsItem,
                                null
                              ));
                        }
                    }

                    // The default branch runs only when the key exists and its value matches
                    // "True" in any letter case ("true", "TRUE"). A missing key, a null value or
                    // any other text such as "yes" or "1" selects the custom branch.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomFrameHandler-OnFrameAttached-UseDefaultImplementation")
                        && Config.WindowsClientConfigOptions["BrowserWindow-CustomFrameHandler-OnFrameAttached-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))

                    {
                        // This branch records that it was chosen and then that it finished, with
                        // no CefSharp call between the two entries. Each audit entry carries the
                        // joined argument strings as its seventh argument.
                        var temp = "Configured to use default implementation.";
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(temp);
                        }

                        if (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(
                              new DAuditEntry(
                                "Debug",
                                "-",
                                HandlerName,
                                "OnFrameAttached",
                                HandlerName,
                                temp,
                                string.Join("\n\n", propertyInformationStrings)
                              ));
                        }

                        // string.Format with no arguments returns the literal unchanged, because
                        // the text has no braces to replace.
                        temp = string.Format("Finished execution of default implementation.");
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(temp);
                        }

                        if (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(
                              new DAuditEntry(
                                "Debug",
                                "-",
                                HandlerName,
                                "OnFrameAttached",
                                HandlerName,
                                temp,
                                string.Join("\n\n", propertyInformationStrings)
                              ));
                        }
                    }
                    else
                    {
                        // The custom branch is taken whenever the default option is not set to
                        // "True", so with no configuration at all this is the path that runs.
                        var temp = "Configured to use custom implementation.";

                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(temp);
                        }

                        if (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(
                              new DAuditEntry(
                                "Debug",
                                "-",
                                HandlerName,
                                "OnFrameAttached",
                                HandlerName,
                                temp,
                                string.Join("\n\n", propertyInformationStrings)
                              ));
                        }

                        // The inner try keeps a failure in the custom work from reaching the outer
                        // catch. Its catch logs a warning, and execution then continues to the
                        // "Finished execution of custom implementation." entries as normal.
                        try
                        {
                                // This method's custom work consists of this Info message and its
                                // matching audit entry only.
                                temp = "Nothing to do.";

                                if (Logger.IsInfoEnabled)
                                {
                                    Logger.Info(temp);
                                }

                                if (Config.LogToAuditSystemEnabled
                                     && Config.LogToAuditSystemActivated
                                     && auditEntryCache != null)
                                {
                                    auditEntryCache.LogAuditEntry(
                                      new DAuditEntry(
                                        "Info",
                                        "-",
                                        HandlerName,
                                        "OnFrameAttached",
                                        HandlerName,
                                        temp,
                                        string.Join("\n\n", propertyInformationStrings)
                                      ));
                                }
                        }
                        catch (Exception e)
                        {
                            temp = string.Format("An Exception ocurred while executing custom implementation!", e);

                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(temp);
                            }

                            if (Config.LogToAuditSystemEnabled
                                  && Config.LogToAuditSystemActivated
                                  && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(
                                  new DAuditEntry(
                                    "Warn",
                                    "-",
                                    HandlerName,
                                    "OnFrameAttached",
                                    HandlerName,
                                    temp,
                                    string.Join("\n\n", propertyInformationStrings)
                                  ));
                            }
                        }


                        // Written after the inner try in both outcomes, so the audit trail shows a
                        // finish entry after either the Info entry or the Warn entry.
                        temp = string.Format("Finished execution of custom implementation.");
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(temp);
                        }

                        if (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(
                              new DAuditEntry(
                                "Debug",
                                "-",
                                HandlerName,
                                "OnFrameAttached",
                                HandlerName,
                                temp,
                                string.Join("\n\n", propertyInformationStrings)
                              ));
                        }
                    }

                    // Returning from inside the try still runs the finally block before the method
                    // exits, so Exit and Flush follow this return.
                    return;
                }
                catch (Exception e)
                {
                    // The audit text includes the full e.ToString() (type, message and stack
                    // trace), while the logger receives a short message with the exception object
                    // passed separately. The exception is not rethrown, so CefSharp's caller never
                    // sees it.
                    var temp = "An Exception occurred! Details: " + e.ToString();

                    if (Logger.IsWarnEnabled)
                    {
                        Logger.Warn("An Exception occurred!", e);
                    }

                    if (Config.LogToAuditSystemEnabled
                        && Config.LogToAuditSystemActivated
                        && auditEntryCache != null)
                    {
                        auditEntryCache.LogAuditEntry(
                          new DAuditEntry(
                            "Warn",
                            "-",
                            HandlerName,
                            "OnFrameAttached",
                            HandlerName,
                            temp,
                            string.Join("\n\n", propertyInformationStrings)
                          ));
                    }

                    // As with the return in the try, the finally block runs after this one, so a
                    // failed call still gets its Exit entry and flush.
                    return;
                }
                finally
                {

                    if (useCase > 0)
                    {
                        string propertyInformationString = "";
                        try
                        {
                            foreach (var propertyInformationEntry in propertyInformationStrings)
                            {
                                propertyInformationString +=
                                  "\n\n" + propertyInformationEntry;
                            }
                        }
                        catch { }

                        if (useCase == (int)HelperMethods.CaseUsage.Allw)
                        {
                            var temp = string.Format(
                              "Frame Attach {0}."
                              , "allowed.");

                            if (!string.IsNullOrEmpty(applicablePermissionConfigKey))
                            {
                                temp += "\n\n" + applicablePermissionConfigKey;
                            }

                            if (!string.IsNullOrEmpty(propertyInformationString))
                            {
                                temp += propertyInformationString;
                            }

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(temp);
                            }

                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(
                                  new DAuditEntry(
                                    "Permission",
                                    "Allow",
                                    HandlerName,
                                    "OnFrameAttached",
                                    HandlerName,
                                    temp,
                                    string.Join("\n\n", propertyInformationStrings)
                                  ));
                            }
                        }
                        else if (useCase == (int)HelperMethods.CaseUsage.Deny)
                        {
                            var temp =
                              string.Format(
                                        "Frame Attach {0}."
                                        , "denied.");

                            if (!string.IsNullOrEmpty(applicablePermissionConfigKey))
                            {
                                temp += "\n\n" + applicablePermissionConfigKey;
                            }

                            if (!string.IsNullOrEmpty(propertyInformationString))
                            {
                                temp += propertyInformationString;
                            }

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(temp);
                            }

                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(
                                  new DAuditEntry(
                                    "Permission",
                                    "Deny",
                                    HandlerName,
                                    "OnFrameAttached",
                                    HandlerName,
                                    temp,
                                    string.Join("\n\n", propertyInformationStrings)
                                  ));
                            }
                        }
                        else if (useCase == (int)HelperMethods.CaseUsage.DenyWithFailedActions)
                        {
                            var temp = string.Format(
                                        "Frame Attach {0}."
                                        , "denied, but experienced failure during execution of actions.")
                              + propertyInformationString;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(temp);
                            }

                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(
                                  new DAuditEntry(
                                    "Permission",
                                    "Uncertain",
                                    HandlerName,
                                    "OnFrameAttached",
                                    HandlerName,
                                    temp,
                                    string.Join("\n\n", propertyInformationStrings)
                                  ));
                            }
                        }
                        else if (useCase == (int)HelperMethods.CaseUsage.DenyWithFailedActionsAndDefaultImplementation)
                        {
                            var temp =
                              string.Format(
                                        "Frame Attach {0}."
                                        , "denied, but experienced failure during execution of actions.")
                              + propertyInformationString;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(temp);
                            }

                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(
                                  new DAuditEntry(
                                    "Permission",
                                    "Uncertain",
                                    HandlerName,
                                    "OnFrameAttached",
                                    HandlerName,
                                    temp,
                                    string.Join("\n\n", propertyInformationStrings)
                                  ));
                            }
                        }
                        else if (useCase == (int)HelperMethods.CaseUsage.Breach)
                        {
                            var temp = string.Format(
                                        "Frame Attach {0}."
                                        , "breached. The identified sitituation should have been avoided by other protective blockings. ")
                              + propertyInformationString;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(temp);
                            }

                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(
                                  new DAuditEntry(
                                    "Permission",
                                    "Breach",
                                    HandlerName,
                                    "OnFrameAttached",
                                    HandlerName,
                                    temp,
                                    string.Join("\n\n", propertyInformationStrings)
                                  ));
                            }
                        }
                    }

                    // Reached after either return, so every call that entered the try ends its
                    // audit record with an Exit Flow entry. The cache test keeps this step from
                    // running when auditing was off at the start of the call.
                    if (Config.LogToAuditSystemEnabled
                        && Config.LogToAuditSystemActivated
                        && auditEntryCache != null)
                    {
                        auditEntryCache.LogAuditEntry(
                          new DAuditEntry(
                            "Flow",
                            "-",
                            HandlerName,
                            "OnFrameAttached",
                            HandlerName,
                            "Exit",
                            null
                          ));

                        // The only flush in the method, so all entries from Entrance onward stay
                        // in the cache until this point.
                        auditEntryCache.Flush();
                    }

                    // The exit exception hook runs after the flush, so the audit entries are
                    // already flushed when it throws. A throw here leaves the finally block, skips
                    // the SleepAtExit delay and passes to the caller.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomFrameHandler-OnFrameAttached", "ThrowExceptionAtExit");
                    // A configured sleep at this point delays the return to CefSharp after every
                    // outcome of the try, including the handled exception path.
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomFrameHandler-OnFrameAttached", "SleepAtExit");
                }
            }
        }

        /// <summary>
        /// Called when a browser has recieved a new frame, we are notified of it here
        /// </summary>
        /// <param name="chromiumWebBrowser">the webbrowser - Could convert to ChromiumWebBrowser if WinForms specific logic needs
        ///  to run, eg Invoke or BeginInvoke to marshal to the UI thread</param>
        /// <param name="browser">the browser the frame belongs to</param>
        /// <param name="frame">the frame</param>
        public void OnFrameCreated(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame)
        {
            // The tracer is disposed when the method leaves, after the finally block below. An
            // exception from the entrance hooks also disposes it on the way out.
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                // Built new on each call and given the three fixed keys "chromiumWebBrowser",
                // "browser" and "frame". With no reattached flag, this method produces at most
                // three argument strings.
                Dictionary<string,
                  Tuple<string,
                        Type,
                  Object>> propertyInformation = new Dictionary<string,
                                                                Tuple<string,
                                                                      Type,
                                                                Object>>();

                // Holds the formatted argument strings; it is empty when neither verbose logging
                // nor auditing asked for them, and every later string.Join then yields "".
                List<string> propertyInformationStrings = new List<string>();

                // A null cache means this call writes no audit entries; every audit write below
                // checks it alongside the two Config flags.
                AuditEntryCache auditEntryCache = null;

                #region ~~~~~~~~~~~~

                // Both audit flags are read once here to decide whether the cache exists. Later
                // checks read them again, so if a flag turns false during the call, the remaining
                // audit entries, including Exit and the flush, are skipped.
                if (Config.LogToAuditSystemEnabled
                    && Config.LogToAuditSystemActivated
                    && auditEntryCache == null)
                {
                    // One cache per call, flushed only in the finally block.
                    auditEntryCache = new AuditEntryCache();

                    // The subSource argument is "OnFrameCreated", which lets this method's entries
                    // be told apart from those of the other three callbacks that share the same
                    // handler name.
                    auditEntryCache.LogAuditEntry(
                      new DAuditEntry(
                        "Flow",
                        "-",
                        HandlerName,
                        "OnFrameCreated",
                        HandlerName,
                        "Entrance",
                        null
                        ));

                    // The insight template gets this method's name, signature and identifier
                    // "BrowserWindow-CustomFrameHandler-OnFrameCreated", plus two lines describing
                    // when the callback fires; the return value is again "N/A" because the method
                    // returns void.
                    auditEntryCache.LogAuditEntry(
                      new DAuditEntry(
                        "Insight",
                        "-",
                        HandlerName,
                        "OnFrameCreated",
                        HandlerName,
                        string.Format(
                                      @"Code Insight

Method Name:
{0}

Method Signature:
{1}

Method Identifier:
{2}

Method information:
{3}

{4}

Return Value:
{5}"

                          , "OnFrameCreated"
                          , "void OnFrameCreated(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame)"
                          , "BrowserWindow-CustomFrameHandler-OnFrameCreated"
                          , @"Called when a new frame is created."
                          , "This will be the first notification that references <paramref name='frame'/>. Any commands that require transport to the associated renderer process (LoadRequest, SendProcessMessage, GetSource, etc.) will be queued until OnFrameAttached is called for <paramref name='frame'/>."
                          , @"N/A"
                        )

                        , null
                        ));
                }

                #endregion

                // Entry hooks for this method read the
                // "BrowserWindow-CustomFrameHandler-OnFrameCreated" block. The sleep comes first,
                // and both run outside the try, so a throw skips the catch, Exit, Flush and the
                // exit hooks.
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomFrameHandler-OnFrameCreated", "SleepAtEntrance");
                // Configuring the entrance throw for this method alone leaves the other three
                // callbacks unaffected, because the identifier argument differs per method.
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomFrameHandler-OnFrameCreated", "ThrowExceptionAtEntrance");

                // Read only by the finally block's Permission section, which stays silent while
                // useCase is zero or negative.
                int useCase = 0;
                string applicablePermissionConfigKey = null;

                try
                {
                    // A throw from this hook is handled by the outer catch below: it is logged as
                    // Warn with the full exception text, and then the finally block runs.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomFrameHandler-OnFrameCreated", "ThrowExceptionInExecution");

                    // Same gate as the other callbacks: the argument descriptions are built only
                    // for the verbose log or an active audit cache.
                    if (Logger.IsVerboseEnabled
                        || (
                        Config.LogToAuditSystemEnabled
                        && Config.LogToAuditSystemActivated
                        && auditEntryCache != null
                        ))
                    {
                        // The DetailLogging option is shared by all four callbacks, because its
                        // key has no method name in it. Setting it to "True" turns on argument
                        // detail in the verbose log for each of them at once.
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                            && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            || (
                            Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && auditEntryCache != null
                            ))
                        {
                            // Stores the declared type IWebBrowser. GenerateLogStringGeneric
                            // receives the whole tuple, so the declared type and the live object
                            // travel together.
                            propertyInformation.Add(
                              "chromiumWebBrowser",
                              new Tuple<string, Type, Object>(
                                 null,
                                 typeof(IWebBrowser),
                                 chromiumWebBrowser
                              )
                            );

                            // Stores the declared type IBrowser.
                            propertyInformation.Add(
                              "browser",
                              new Tuple<string, Type, Object>(
                                 null,
                                 typeof(IBrowser),
                                 browser
                              )
                            );

                            // Stores the declared type IFrame.
                            propertyInformation.Add(
                              "frame",
                              new Tuple<string, Type, Object>(
                                 null,
                                 typeof(IFrame),
                                 frame
                              )
                            );
                        }
                    }

                    // Get Property Information

                    try
                    {
                        // The formatting uses this method's identifier as the first argument. A
                        // formatting exception is swallowed by the empty catch, so the list may
                        // hold fewer than three strings while the call goes on normally.
                        foreach (var propertyInformationKeys in propertyInformation.Keys)
                        {
                            if (propertyInformation[propertyInformationKeys] != null
                                && propertyInformation[propertyInformationKeys].Item2 != null)
                            {
                                propertyInformationStrings.Add(
                                  HelperMethods.GenerateLogStringGeneric(
                                    "BrowserWindow-CustomFrameHandler-OnFrameCreated"
                                    , propertyInformation[propertyInformationKeys]
                                    , null
                                    , true));
                            }
                        }
                    }
                    catch
                    {
                    }

                    // The verbose output repeats each argument string as its own message, and only
                    // when DetailLogging is "True".
                    if (Logger.IsVerboseEnabled
                        && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                        && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (var propertyInformationStringsItem in propertyInformationStrings)
                        {
                            Logger.Verbose(propertyInformationStringsItem);
                        }
                    }

                    // One Debug audit entry per argument string, written before the default or
                    // custom branch is chosen.
                    if (Config.LogToAuditSystemEnabled
                        && Config.LogToAuditSystemActivated
                        && auditEntryCache != null)
                    {
                        foreach (var propertyInformationStringsItem in propertyInformationStrings)
                        {
                            auditEntryCache.LogAuditEntry(
                              new DAuditEntry(
                                "Debug",
                                "-",
                                HandlerName,
                                "OnFrameCreated", HandlerName,
                                propertyInformationStringsItem,
                                null
                              ));
                        }
                    }

                    // The key
                    // "BrowserWindow-CustomFrameHandler-OnFrameCreated-UseDefaultImplementation"
                    // must exist and equal "True" in any letter case; anything else falls through
                    // to the custom branch.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomFrameHandler-OnFrameCreated-UseDefaultImplementation")
                        && Config.WindowsClientConfigOptions["BrowserWindow-CustomFrameHandler-OnFrameCreated-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))

                    {
                        // The default branch writes a start entry and a finish entry only; every
                        // audit entry in it carries the joined argument strings.
                        var temp = "Configured to use default implementation.";
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(temp);
                        }

                        if (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(
                              new DAuditEntry(
                                "Debug",
                                "-",
                                HandlerName,
                                "OnFrameCreated",
                                HandlerName,
                                temp,
                                string.Join("\n\n", propertyInformationStrings)
                              ));
                        }

                        // The format call has no arguments and no braces, so the text is used as
                        // written.
                        temp = string.Format("Finished execution of default implementation.");
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(temp);
                        }

                        if (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(
                              new DAuditEntry(
                                "Debug",
                                "-",
                                HandlerName,
                                "OnFrameCreated",
                                HandlerName,
                                temp,
                                string.Join("\n\n", propertyInformationStrings)
                              ));
                        }
                    }
                    else
                    {
                        // Chosen whenever the default option is missing or not "True", so this is
                        // the path taken with no configuration.
                        var temp = "Configured to use custom implementation.";

                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(temp);
                        }

                        // The branch choice is itself audited at Debug level, so the audit trail
                        // shows which path ran even when the Debug logger is off.
                        if (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(
                              new DAuditEntry(
                                "Debug",
                                "-",
                                HandlerName,
                                "OnFrameCreated",
                                HandlerName,
                                temp,
                                string.Join("\n\n", propertyInformationStrings)
                              ));
                        }

                        try
                        {
                            if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomFrameHandler-OnFrameCreated-ExecuteDeleteFrame")
                                && Config.WindowsClientConfigOptions["BrowserWindow-CustomFrameHandler-OnFrameCreated-ExecuteDeleteFrame"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            {
                                Logger.Verbose("Executing 'frame.Delete()' ...");

                                Logger.Verbose("Done");

                                temp = "Executed 'frame.Delete()'.";

                                if (Logger.IsInfoEnabled)
                                {
                                    Logger.Info(temp);
                                }

                                if (Config.LogToAuditSystemEnabled
                                    && Config.LogToAuditSystemActivated
                                    && auditEntryCache != null)
                                {
                                    auditEntryCache.LogAuditEntry(
                                      new DAuditEntry(
                                        "Info",
                                        "-",
                                        HandlerName,
                                        "OnFrameCreated",
                                        HandlerName,
                                        temp,
                                        string.Join("\n\n", propertyInformationStrings)
                                      ));
                                }
                            }
                            else
                            {
                                // This is the Info outcome when the method's other option is
                                // missing or not "True".
                                temp = "Nothing to do.";

                                // The Info level gates only the logger; the audit entry below
                                // depends on the cache and flags alone.
                                if (Logger.IsInfoEnabled)
                                {
                                    Logger.Info(temp);
                                }

                                if (Config.LogToAuditSystemEnabled
                                     && Config.LogToAuditSystemActivated
                                     && auditEntryCache != null)
                                {
                                    auditEntryCache.LogAuditEntry(
                                      new DAuditEntry(
                                        "Info",
                                        "-",
                                        HandlerName,
                                        "OnFrameCreated",
                                        HandlerName,
                                        temp,
                                        string.Join("\n\n", propertyInformationStrings)
                                      ));
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            temp = string.Format("An Exception ocurred while executing custom implementation!", e);

                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(temp);
                            }

                            if (Config.LogToAuditSystemEnabled
                                  && Config.LogToAuditSystemActivated
                                  && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(
                                  new DAuditEntry(
                                    "Warn",
                                    "-",
                                    HandlerName,
                                    "OnFrameCreated",
                                    HandlerName,
                                    temp,
                                    string.Join("\n\n", propertyInformationStrings)
                                  ));
                            }
                        }


                        // Written whether or not the inner try threw, so each custom-branch run
                        // ends with this Debug entry.
                        temp = string.Format("Finished execution of custom implementation.");
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(temp);
                        }

                        if (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(
                              new DAuditEntry(
                                "Debug",
                                "-",
                                HandlerName,
                                "OnFrameCreated",
                                HandlerName,
                                temp,
                                string.Join("\n\n", propertyInformationStrings)
                              ));
                        }
                    }

                    // The finally block still runs after this return.
                    return;
                }
                catch (Exception e)
                {
                    // Keeps the whole exception text, stack trace included, for the audit entry,
                    // while the logger gets the exception object itself.
                    var temp = "An Exception occurred! Details: " + e.ToString();

                    if (Logger.IsWarnEnabled)
                    {
                        // Logging at Warn instead of rethrowing means a failure inside this
                        // callback never reaches CefSharp.
                        Logger.Warn("An Exception occurred!", e);
                    }

                    if (Config.LogToAuditSystemEnabled
                        && Config.LogToAuditSystemActivated
                        && auditEntryCache != null)
                    {
                        auditEntryCache.LogAuditEntry(
                          new DAuditEntry(
                            "Warn",
                            "-",
                            HandlerName,
                            "OnFrameCreated",
                            HandlerName,
                            temp,
                            string.Join("\n\n", propertyInformationStrings)
                          ));
                    }

                    // The finally block runs after this return as well, so Exit and Flush follow a
                    // failed call too.
                    return;
                }
                finally
                {

                    if (useCase > 0)
                    {
                        string propertyInformationString = "";
                        try
                        {
                            foreach (var propertyInformationEntry in propertyInformationStrings)
                            {
                                propertyInformationString +=
                                  "\n\n" + propertyInformationEntry;
                            }
                        }
                        catch { }

                        if (useCase == (int)HelperMethods.CaseUsage.Allw)
                        {
                            var temp = string.Format(
                              "Frame Created {0}."
                              , "allowed.");

                            if (!string.IsNullOrEmpty(applicablePermissionConfigKey))
                            {
                                temp += "\n\n" + applicablePermissionConfigKey;
                            }

                            if (!string.IsNullOrEmpty(propertyInformationString))
                            {
                                temp += propertyInformationString;
                            }

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(temp);
                            }

                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(
                                  new DAuditEntry(
                                    "Permission",
                                    "Allow",
                                    HandlerName,
                                    "OnFrameCreated",
                                    HandlerName,
                                    temp,
                                    string.Join("\n\n", propertyInformationStrings)
                                  ));
                            }
                        }
                        else if (useCase == (int)HelperMethods.CaseUsage.Deny)
                        {
                            var temp =
                              string.Format(
                                        "Frame Created {0}."
                                        , "denied.");

                            if (!string.IsNullOrEmpty(applicablePermissionConfigKey))
                            {
                                temp += "\n\n" + applicablePermissionConfigKey;
                            }

                            if (!string.IsNullOrEmpty(propertyInformationString))
                            {
                                temp += propertyInformationString;
                            }

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(temp);
                            }

                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(
                                  new DAuditEntry(
                                    "Permission",
                                    "Deny",
                                    HandlerName,
                                    "OnFrameCreated",
                                    HandlerName,
                                    temp,
                                    string.Join("\n\n", propertyInformationStrings)
                                  ));
                            }
                        }
                        else if (useCase == (int)HelperMethods.CaseUsage.DenyWithFailedActions)
                        {
                            var temp = string.Format(
                                        "Frame Created {0}."
                                        , "denied, but experienced failure during execution of actions.")
                              + propertyInformationString;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(temp);
                            }

                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(
                                  new DAuditEntry(
                                    "Permission",
                                    "Uncertain",
                                    HandlerName,
                                    "OnFrameCreated",
                                    HandlerName,
                                    temp,
                                    string.Join("\n\n", propertyInformationStrings)
                                  ));
                            }
                        }
                        else if (useCase == (int)HelperMethods.CaseUsage.DenyWithFailedActionsAndDefaultImplementation)
                        {
                            var temp =
                              string.Format(
                                        "Frame Created {0}."
                                        , "denied, but experienced failure during execution of actions.")
                              + propertyInformationString;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(temp);
                            }

                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(
                                  new DAuditEntry(
                                    "Permission",
                                    "Uncertain",
                                    HandlerName,
                                    "OnFrameCreated",
                                    HandlerName,
                                    temp,
                                    string.Join("\n\n", propertyInformationStrings)
                                  ));
                            }
                        }
                        else if (useCase == (int)HelperMethods.CaseUsage.Breach)
                        {
                            var temp = string.Format(
                                        "Frame Created {0}."
                                        , "breached. The identified sitituation should have been avoided by other protective blockings. ")
                              + propertyInformationString;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(temp);
                            }

                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(
                                  new DAuditEntry(
                                    "Permission",
                                    "Breach",
                                    HandlerName,
                                    "OnFrameCreated",
                                    HandlerName,
                                    temp,
                                    string.Join("\n\n", propertyInformationStrings)
                                  ));
                            }
                        }
                    }

                    // The last audit entry of the call. It is written only when the cache exists
                    // and both flags are still true at this point.
                    if (Config.LogToAuditSystemEnabled
                        && Config.LogToAuditSystemActivated
                        && auditEntryCache != null)
                    {
                        auditEntryCache.LogAuditEntry(
                          new DAuditEntry(
                            "Flow",
                            "-",
                            HandlerName,
                            "OnFrameCreated",
                            HandlerName,
                            "Exit",
                            null
                          ));

                        // Flushes every entry this call queued, from Entrance to Exit, in one
                        // step.
                        auditEntryCache.Flush();
                    }

                    // The throw comes after the flush and before the exit sleep, so a configured
                    // exit exception skips SleepAtExit and leaves the method.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomFrameHandler-OnFrameCreated", "ThrowExceptionAtExit");
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomFrameHandler-OnFrameCreated", "SleepAtExit");
                }
            }
        }

        /// <summary>
        /// Called when a frame loses its connection to the renderer process and will be destroyed
        /// </summary>
        /// <param name="chromiumWebBrowser">the webbrowser - Could convert to ChromiumWebBrowser if WinForms specific logic needs
        ///  to run, eg Invoke or BeginInvoke to marshal to the UI thread</param>
        /// <param name="browser">the browser the frame belongs to</param>
        /// <param name="frame">the frame</param>
        public void OnFrameDetached(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame)
        {
            // Disposed after the finally block below, or when an entrance hook throws before the
            // try is reached.
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                // Holds the same three argument labels as OnFrameCreated. The frame object is
                // added whatever its state, so its formatting depends entirely on
                // GenerateLogStringGeneric.
                Dictionary<string,
                  Tuple<string,
                        Type,
                  Object>> propertyInformation = new Dictionary<string,
                                                                Tuple<string,
                                                                      Type,
                                                                Object>>();

                // Empty unless verbose logging or auditing is active. When it is empty, every
                // "\n\n" join in this method yields "".
                List<string> propertyInformationStrings = new List<string>();

                // Null here means auditing was off when the call began, and it stays null for the
                // whole call.
                AuditEntryCache auditEntryCache = null;

                #region ~~~~~~~~~~~~

                // Both flags must be true for this call to audit; the cache is created only here.
                if (Config.LogToAuditSystemEnabled
                    && Config.LogToAuditSystemActivated
                    && auditEntryCache == null)
                {
                    // Collects this call's entries until the flush in the finally block.
                    auditEntryCache = new AuditEntryCache();

                    // The Entrance entry is always the first in this call's cache, before the
                    // Insight entry.
                    auditEntryCache.LogAuditEntry(
                      new DAuditEntry(
                        "Flow",
                        "-",
                        HandlerName,
                        "OnFrameDetached",
                        HandlerName,
                        "Entrance",
                        null
                        ));

                    // The template's {4} receives a longer description line than in the other
                    // callbacks. The template keeps its line breaks because it is a verbatim
                    // string, so the resulting text spans several lines.
                    auditEntryCache.LogAuditEntry(
                      new DAuditEntry(
                        "Insight",
                        "-",
                        HandlerName,
                        "OnFrameDetached",
                        HandlerName,
                        string.Format(
                                      @"Code Insight

Method Name:
{0}

Method Signature:
{1}

Method Identifier:
{2}

Method information:
{3}

{4}

Return Value:
{5}"

                          , "OnFrameDetached"
                          , "void OnFrameDetached(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame)"
                          , "BrowserWindow-CustomFrameHandler-OnFrameDetached"
                          , @"Called when a frame loses its connection to the renderer process and will be destroyed."
                          , "Any pending or future commands will be discarded and <see cref='IFrame.IsValid'/> will now return <c>false</c> for <paramref name='frame'/>. If called after <see cref='ILifeSpanHandler.OnBeforeClose(IWebBrowser, IBrowser)'/> during browser destruction then <see cref='IBrowser.IsValid'/> will return <c>false</c> for <paramref name='browser'/>."
                          , @"N/A"
                        )

                        , null
                        ));
                }

                #endregion

                // Sleep, then a possible throw, both outside the try. A throw here reaches the
                // caller without an Exit entry or a flush.
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomFrameHandler-OnFrameDetached", "SleepAtEntrance");
                // The throw hook is keyed by this method's identifier, so it can be turned on for
                // detach alone.
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomFrameHandler-OnFrameDetached", "ThrowExceptionAtEntrance");

                int useCase = 0;
                string applicablePermissionConfigKey = null;

                try
                {
                    // Handled by the outer catch, unlike the entrance throw, so Exit and Flush
                    // still follow.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomFrameHandler-OnFrameDetached", "ThrowExceptionInExecution");

                    // Same gate as the other callbacks: the arguments are collected only for the
                    // verbose log or an active audit cache.
                    if (Logger.IsVerboseEnabled
                        || (
                        Config.LogToAuditSystemEnabled
                        && Config.LogToAuditSystemActivated
                        && auditEntryCache != null
                        ))
                    {
                        // DetailLogging applies here as in the other callbacks, and an active
                        // audit cache collects the arguments regardless of its value.
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                            && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            || (
                            Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && auditEntryCache != null
                            ))
                        {
                            // Declared type IWebBrowser, with a null display label.
                            propertyInformation.Add(
                              "chromiumWebBrowser",
                              new Tuple<string, Type, Object>(
                                 null,
                                 typeof(IWebBrowser),
                                 chromiumWebBrowser
                              )
                            );

                            propertyInformation.Add(
                              "browser",
                              new Tuple<string, Type, Object>(
                                 null,
                                 typeof(IBrowser),
                                 browser
                              )
                            );

                            // The frame is added like any other argument; only a null tuple or a
                            // null type would cause the loop below to skip it.
                            propertyInformation.Add(
                              "frame",
                              new Tuple<string, Type, Object>(
                                 null,
                                 typeof(IFrame),
                                 frame
                              )
                            );

                        }

                    }

                    // Get Property Information

                    try
                    {
                        // Formats each collected argument with this method's identifier. An
                        // exception ends the loop quietly and keeps the strings made so far.
                        foreach (var propertyInformationKeys in propertyInformation.Keys)
                        {
                            if (propertyInformation[propertyInformationKeys] != null
                                && propertyInformation[propertyInformationKeys].Item2 != null)
                            {
                                propertyInformationStrings.Add(
                                  HelperMethods.GenerateLogStringGeneric(
                                    "BrowserWindow-CustomFrameHandler-OnFrameDetached"
                                    , propertyInformation[propertyInformationKeys]
                                    , null
                                    , true));
                            }
                        }
                    }
                    catch
                    {
                    }

                    // The verbose messages need both the verbose level and DetailLogging set to
                    // "True".
                    if (Logger.IsVerboseEnabled
                        && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                        && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (var propertyInformationStringsItem in propertyInformationStrings)
                        {
                            Logger.Verbose(propertyInformationStringsItem);
                        }
                    }

                    // One Debug audit entry per argument string, with no seventh argument.
                    if (Config.LogToAuditSystemEnabled
                        && Config.LogToAuditSystemActivated
                        && auditEntryCache != null)
                    {
                        foreach (var propertyInformationStringsItem in propertyInformationStrings)
                        {
                            auditEntryCache.LogAuditEntry(
                              new DAuditEntry(
                                "Debug",
                                "-",
                                HandlerName,
                                "OnFrameDetached", HandlerName,
                                propertyInformationStringsItem,
                                null
                              ));
                        }
                    }

                    // The key
                    // "BrowserWindow-CustomFrameHandler-OnFrameDetached-UseDefaultImplementation"
                    // selects the default branch only when it is present and equal to "True" in
                    // any letter case.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomFrameHandler-OnFrameDetached-UseDefaultImplementation")
                        && Config.WindowsClientConfigOptions["BrowserWindow-CustomFrameHandler-OnFrameDetached-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))

                    {
                        // Records the branch choice and then its finish, with no other work
                        // between them.
                        var temp = "Configured to use default implementation.";
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(temp);
                        }

                        if (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(
                              new DAuditEntry(
                                "Debug",
                                "-",
                                HandlerName,
                                "OnFrameDetached",
                                HandlerName,
                                temp,
                                string.Join("\n\n", propertyInformationStrings)
                              ));
                        }

                        // The same start/finish pair as in the other callbacks, here tagged with
                        // the subSource "OnFrameDetached".
                        temp = string.Format("Finished execution of default implementation.");
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(temp);
                        }

                        if (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(
                              new DAuditEntry(
                                "Debug",
                                "-",
                                HandlerName,
                                "OnFrameDetached",
                                HandlerName,
                                temp,
                                string.Join("\n\n", propertyInformationStrings)
                              ));
                        }
                    }
                    else
                    {
                        // Taken when the default option is absent or set to anything other than
                        // "True".
                        var temp = "Configured to use custom implementation.";

                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(temp);
                        }

                        if (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(
                              new DAuditEntry(
                                "Debug",
                                "-",
                                HandlerName,
                                "OnFrameDetached",
                                HandlerName,
                                temp,
                                string.Join("\n\n", propertyInformationStrings)
                              ));
                        }

                        // A failure in this inner try is logged as Warn and does not stop the
                        // "Finished" entry below.
                        try
                        {
                                // This method's custom work is this Info message and its audit
                                // entry.
                                temp = "Nothing to do.";

                                if (Logger.IsInfoEnabled)
                                {
                                    Logger.Info(temp);
                                }

                                if (Config.LogToAuditSystemEnabled
                                     && Config.LogToAuditSystemActivated
                                     && auditEntryCache != null)
                                {
                                    auditEntryCache.LogAuditEntry(
                                      new DAuditEntry(
                                        "Info",
                                        "-",
                                        HandlerName,
                                        "OnFrameDetached",
                                        HandlerName,
                                        temp,
                                        string.Join("\n\n", propertyInformationStrings)
                                      ));
                                }
                        }
                        catch (Exception e)
                        {
                            temp = string.Format("An Exception ocurred while executing custom implementation!", e);

                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(temp);
                            }

                            if (Config.LogToAuditSystemEnabled
                                  && Config.LogToAuditSystemActivated
                                  && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(
                                  new DAuditEntry(
                                    "Warn",
                                    "-",
                                    HandlerName,
                                    "OnFrameDetached",
                                    HandlerName,
                                    temp,
                                    string.Join("\n\n", propertyInformationStrings)
                                  ));
                            }
                        }


                        // Written after the inner try on both the success path and the warning
                        // path.
                        temp = string.Format("Finished execution of custom implementation.");
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(temp);
                        }

                        if (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(
                              new DAuditEntry(
                                "Debug",
                                "-",
                                HandlerName,
                                "OnFrameDetached",
                                HandlerName,
                                temp,
                                string.Join("\n\n", propertyInformationStrings)
                              ));
                        }
                    }

                    // The finally block runs next, writing Exit and flushing the cache.
                    return;
                }
                catch (Exception e)
                {
                    // The full exception text goes into the audit entry, and the logger receives
                    // the exception object.
                    var temp = "An Exception occurred! Details: " + e.ToString();

                    if (Logger.IsWarnEnabled)
                    {
                        Logger.Warn("An Exception occurred!", e);
                    }

                    if (Config.LogToAuditSystemEnabled
                        && Config.LogToAuditSystemActivated
                        && auditEntryCache != null)
                    {
                        auditEntryCache.LogAuditEntry(
                          new DAuditEntry(
                            "Warn",
                            "-",
                            HandlerName,
                            "OnFrameDetached",
                            HandlerName,
                            temp,
                            string.Join("\n\n", propertyInformationStrings)
                          ));
                    }

                    // The exception is not rethrown, so after the finally block the method returns
                    // normally to CefSharp.
                    return;
                }
                finally
                {

                    if (useCase > 0)
                    {
                        string propertyInformationString = "";
                        try
                        {
                            foreach (var propertyInformationEntry in propertyInformationStrings)
                            {
                                propertyInformationString +=
                                  "\n\n" + propertyInformationEntry;
                            }
                        }
                        catch { }

                        if (useCase == (int)HelperMethods.CaseUsage.Allw)
                        {
                            var temp = string.Format(
                              "Frame Detached {0}."
                              , "allowed.");

                            if (!string.IsNullOrEmpty(applicablePermissionConfigKey))
                            {
                                temp += "\n\n" + applicablePermissionConfigKey;
                            }

                            if (!string.IsNullOrEmpty(propertyInformationString))
                            {
                                temp += propertyInformationString;
                            }

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(temp);
                            }

                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(
                                  new DAuditEntry(
                                    "Permission",
                                    "Allow",
                                    HandlerName,
                                    "OnFrameDetached",
                                    HandlerName,
                                    temp,
                                    string.Join("\n\n", propertyInformationStrings)
                                  ));
                            }
                        }
                        else if (useCase == (int)HelperMethods.CaseUsage.Deny)
                        {
                            var temp =
                              string.Format(
                                        "Frame Detached {0}."
                                        , "denied.");

                            if (!string.IsNullOrEmpty(applicablePermissionConfigKey))
                            {
                                temp += "\n\n" + applicablePermissionConfigKey;
                            }

                            if (!string.IsNullOrEmpty(propertyInformationString))
                            {
                                temp += propertyInformationString;
                            }

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(temp);
                            }

                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(
                                  new DAuditEntry(
                                    "Permission",
                                    "Deny",
                                    HandlerName,
                                    "OnFrameDetached",
                                    HandlerName,
                                    temp,
                                    string.Join("\n\n", propertyInformationStrings)
                                  ));
                            }
                        }
                        else if (useCase == (int)HelperMethods.CaseUsage.DenyWithFailedActions)
                        {
                            var temp = string.Format(
                                        "Frame Detached {0}."
                                        , "denied, but experienced failure during execution of actions.")
                              + propertyInformationString;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(temp);
                            }

                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(
                                  new DAuditEntry(
                                    "Permission",
                                    "Uncertain",
                                    HandlerName,
                                    "OnFrameDetached",
                                    HandlerName,
                                    temp,
                                    string.Join("\n\n", propertyInformationStrings)
                                  ));
                            }
                        }
                        else if (useCase == (int)HelperMethods.CaseUsage.DenyWithFailedActionsAndDefaultImplementation)
                        {
                            var temp =
                              string.Format(
                                        "Frame Detached {0}."
                                        , "denied, but experienced failure during execution of actions.")
                              + propertyInformationString;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(temp);
                            }

                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(
                                  new DAuditEntry(
                                    "Permission",
                                    "Uncertain",
                                    HandlerName,
                                    "OnFrameDetached",
                                    HandlerName,
                                    temp,
                                    string.Join("\n\n", propertyInformationStrings)
                                  ));
                            }
                        }
                        else if (useCase == (int)HelperMethods.CaseUsage.Breach)
                        {
                            var temp = string.Format(
                                        "Frame Detached {0}."
                                        , "breached. The identified sitituation should have been avoided by other protective blockings. ")
                              + propertyInformationString;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(temp);
                            }

                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(
                                  new DAuditEntry(
                                    "Permission",
                                    "Breach",
                                    HandlerName,
                                    "OnFrameDetached",
                                    HandlerName,
                                    temp,
                                    string.Join("\n\n", propertyInformationStrings)
                                  ));
                            }
                        }
                    }

                    // Writes the closing Flow entry only when the cache exists and both audit
                    // flags are still true.
                    if (Config.LogToAuditSystemEnabled
                        && Config.LogToAuditSystemActivated
                        && auditEntryCache != null)
                    {
                        auditEntryCache.LogAuditEntry(
                          new DAuditEntry(
                            "Flow",
                            "-",
                            HandlerName,
                            "OnFrameDetached",
                            HandlerName,
                            "Exit",
                            null
                          ));

                        // The single flush of this call's entries.
                        auditEntryCache.Flush();
                    }

                    // A configured exit throw comes after the flush and skips the exit sleep on
                    // its way out of the finally block.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomFrameHandler-OnFrameDetached", "ThrowExceptionAtExit");
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomFrameHandler-OnFrameDetached", "SleepAtExit");
                }
            }
        }

        /// <summary>
        /// Has the same structure as the three callbacks above, but with two frame arguments. Per
        /// its Insight text, either oldFrame or newFrame can be null when a main frame is first
        /// assigned or finally removed.
        /// </summary>
        public void OnMainFrameChanged(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame oldFrame, IFrame newFrame)
        {
            // Disposed after the finally block below, or on an exception from the entrance hooks.
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                // Gets four entries, one for each argument, when the arguments are collected.
                Dictionary<string,
                  Tuple<string,
                        Type,
                  Object>> propertyInformation = new Dictionary<string,
                                                                Tuple<string,
                                                                      Type,
                                                                Object>>();

                // Can hold up to four argument strings, one more than in OnFrameCreated or
                // OnFrameDetached.
                List<string> propertyInformationStrings = new List<string>();

                // Stays null unless both audit flags are true at entry, which disables every audit
                // write for this call.
                AuditEntryCache auditEntryCache = null;

                #region ~~~~~~~~~~~~

                // The cache is created only here and only when both audit flags are true.
                if (Config.LogToAuditSystemEnabled
                    && Config.LogToAuditSystemActivated
                    && auditEntryCache == null)
                {
                    // Flushed in the finally block after the Exit entry.
                    auditEntryCache = new AuditEntryCache();

                    // The subSource argument is "OnMainFrameChanged", which separates these
                    // entries from the other callbacks' entries.
                    auditEntryCache.LogAuditEntry(
                      new DAuditEntry(
                        "Flow",
                        "-",
                        HandlerName,
                        "OnMainFrameChanged",
                        HandlerName,
                        "Entrance",
                        null
                        ));

                    // The insight template gets this method's name, signature and identifier, plus
                    // two description lines covering when the main frame changes and which frame
                    // arguments are null in each case; the return value is "N/A".
                    auditEntryCache.LogAuditEntry(
                      new DAuditEntry(
                        "Insight",
                        "-",
                        HandlerName,
                        "OnMainFrameChanged",
                        HandlerName,
                        string.Format(
                                      @"Code Insight

Method Name:
{0}

Method Signature:
{1}

Method Identifier:
{2}

Method information:
{3}

{4}

Return Value:
{5}"

                          , "OnMainFrameChanged"
                          , "void OnMainFrameChanged(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame oldFrame, IFrame newFrame)"
                          , "BrowserWindow-CustomFrameHandler-OnMainFrameChanged"
                          , @"Called when the main frame changes due to one of the following: (a) initial browser creation. (b) final browser destruction. (c) cross-origin navigation. (d) re-navigation after renderer process termination (due to crashes, etc)."
                          , "<paramref name='oldFrame'/> will be <c>null</c> and <paramref name='newFrame'/> will be non-<c>null</c> when a main frame is assigned to <paramref name='browser'/> for the first time. <paramref name='oldFrame'/> will be non-<c>null</c> and <paramref name='newFrame'/> will be <c>null</c> when a main frame is removed from <paramref name='browser'/> for the last time. Both <paramref name='oldFrame'/> and <paramref name='newFrame'/> will be non-<c>null</c>for cross-origin navigations or re-navigation after renderer process termination. This method will be called after <see cref='OnFrameCreated(IWebBrowser, IBrowser, IFrame)'/> for <paramref name='newFrame'/> and/or after <see cref='OnFrameDetached(IWebBrowser, IBrowser, IFrame)'/> for <paramref name='oldFrame'/>. If called after <see cref='ILifeSpanHandler.OnBeforeClose(IWebBrowser, IBrowser)'/> during browser destruction then <see cref='IBrowser.IsValid'/> will return <c>false</c> for <paramref name='browser'/>."
                          , @"N/A"
                        )

                        , null
                        ));
                }

                #endregion

                // Entry sleep, then a possible entry throw, both under
                // "BrowserWindow-CustomFrameHandler-OnMainFrameChanged". A throw here skips the
                // catch and finally.
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomFrameHandler-OnMainFrameChanged", "SleepAtEntrance");
                // The throw hook can be enabled for this callback alone through its own
                // configuration block.
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomFrameHandler-OnMainFrameChanged", "ThrowExceptionAtEntrance");

                int useCase = 0;
                string applicablePermissionConfigKey = null;

                try
                {
                    // A throw here is caught below, logged at Warn, and followed by Exit and
                    // Flush.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomFrameHandler-OnMainFrameChanged", "ThrowExceptionInExecution");

                    // The same verbose-or-audit gate decides whether any of the four arguments are
                    // described.
                    if (Logger.IsVerboseEnabled
                        || (
                        Config.LogToAuditSystemEnabled
                        && Config.LogToAuditSystemActivated
                        && auditEntryCache != null
                        ))
                    {
                        // DetailLogging "True", or an active audit cache, turns on collection for
                        // this call.
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                            && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            || (
                            Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && auditEntryCache != null
                            ))
                        {
                            // Declared type IWebBrowser with a null display label, the same as in
                            // the other callbacks.
                            propertyInformation.Add(
                              "chromiumWebBrowser",
                              new Tuple<string, Type, Object>(
                                 null,
                                 typeof(IWebBrowser),
                                 chromiumWebBrowser
                              )
                            );

                            propertyInformation.Add(
                              "browser",
                              new Tuple<string, Type, Object>(
                                 null,
                                 typeof(IBrowser),
                                 browser
                              )
                            );

                            // oldFrame is added even when it is null, because the loop below
                            // checks the tuple and its type, not the value. For the first main
                            // frame, the formatter therefore receives a tuple whose value is null.
                            propertyInformation.Add(
                              "oldFrame",
                              new Tuple<string, Type, Object>(
                                 null,
                                 typeof(IFrame),
                                 oldFrame
                              )
                            );

                            // The same applies to newFrame, which can be null when the main frame
                            // is removed for the last time.
                            propertyInformation.Add(
                              "newFrame",
                              new Tuple<string, Type, Object>(
                                 null,
                                 typeof(IFrame),
                                 newFrame
                              )
                            );
                        }
                    }

                    // Get Property Information

                    try
                    {
                        // Formats the collected entries with this method's identifier; a
                        // formatting exception is swallowed and keeps the strings already built.
                        foreach (var propertyInformationKeys in propertyInformation.Keys)
                        {
                            if (propertyInformation[propertyInformationKeys] != null
                                && propertyInformation[propertyInformationKeys].Item2 != null)
                            {
                                propertyInformationStrings.Add(
                                  HelperMethods.GenerateLogStringGeneric(
                                    "BrowserWindow-CustomFrameHandler-OnMainFrameChanged"
                                    , propertyInformation[propertyInformationKeys]
                                    , null
                                    , true));
                            }
                        }
                    }
                    catch
                    {
                    }

                    // The verbose log gets each argument string only when DetailLogging is "True".
                    if (Logger.IsVerboseEnabled
                        && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                        && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (var propertyInformationStringsItem in propertyInformationStrings)
                        {
                            Logger.Verbose(propertyInformationStringsItem);
                        }
                    }

                    // Writes one Debug audit entry per argument string, so a main frame change can
                    // produce up to four of them.
                    if (Config.LogToAuditSystemEnabled
                        && Config.LogToAuditSystemActivated
                        && auditEntryCache != null)
                    {
                        foreach (var propertyInformationStringsItem in propertyInformationStrings)
                        {
                            auditEntryCache.LogAuditEntry(
                              new DAuditEntry(
                                "Debug",
                                "-",
                                HandlerName,
                                "OnMainFrameChanged", HandlerName,
                                propertyInformationStringsItem,
                                null
                              ));
                        }
                    }

                    // The default branch is chosen only when this method's key exists and equals
                    // "True" in any letter case.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomFrameHandler-OnMainFrameChanged-UseDefaultImplementation")
                        && Config.WindowsClientConfigOptions["BrowserWindow-CustomFrameHandler-OnMainFrameChanged-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))

                    {
                        // Records the default choice and its finish, with nothing run between
                        // them.
                        var temp = "Configured to use default implementation.";
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(temp);
                        }

                        if (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(
                              new DAuditEntry(
                                "Debug",
                                "-",
                                HandlerName,
                                "OnMainFrameChanged",
                                HandlerName,
                                temp,
                                string.Join("\n\n", propertyInformationStrings)
                              ));
                        }

                        // The format call has no arguments, so the text stays as written.
                        temp = string.Format("Finished execution of default implementation.");
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(temp);
                        }

                        if (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(
                              new DAuditEntry(
                                "Debug",
                                "-",
                                HandlerName,
                                "OnMainFrameChanged",
                                HandlerName,
                                temp,
                                string.Join("\n\n", propertyInformationStrings)
                              ));
                        }
                    }
                    else
                    {
                        // Taken when the default option is missing or any value other than "True".
                        var temp = "Configured to use custom implementation.";

                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(temp);
                        }

                        if (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(
                              new DAuditEntry(
                                "Debug",
                                "-",
                                HandlerName,
                                "OnMainFrameChanged",
                                HandlerName,
                                temp,
                                string.Join("\n\n", propertyInformationStrings)
                              ));
                        }

                        // Exceptions in this block are logged as Warn, and the method goes on to
                        // the "Finished" entry.
                        try
                        {
                            // This method's custom work is this Info message and its audit entry.
                            temp = "Nothing to do.";

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(temp);
                            }

                            if (Config.LogToAuditSystemEnabled
                                 && Config.LogToAuditSystemActivated
                                 && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(
                                  new DAuditEntry(
                                    "Info",
                                    "-",
                                    HandlerName,
                                    "OnMainFrameChanged",
                                    HandlerName,
                                    temp,
                                    string.Join("\n\n", propertyInformationStrings)
                                  ));
                            }
                        }
                        catch (Exception e)
                        {
                            temp = string.Format("An Exception ocurred while executing custom implementation!", e);

                            if (Logger.IsWarnEnabled)
                            {
                                Logger.Warn(temp);
                            }

                            if (Config.LogToAuditSystemEnabled
                                  && Config.LogToAuditSystemActivated
                                  && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(
                                  new DAuditEntry(
                                    "Warn",
                                    "-",
                                    HandlerName,
                                    "OnMainFrameChanged",
                                    HandlerName,
                                    temp,
                                    string.Join("\n\n", propertyInformationStrings)
                                  ));
                            }
                        }


                        // Written after the inner try on both the success path and the warning
                        // path.
                        temp = string.Format("Finished execution of custom implementation.");
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(temp);
                        }

                        if (Config.LogToAuditSystemEnabled
                            && Config.LogToAuditSystemActivated
                            && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(
                              new DAuditEntry(
                                "Debug",
                                "-",
                                HandlerName,
                                "OnMainFrameChanged",
                                HandlerName,
                                temp,
                                string.Join("\n\n", propertyInformationStrings)
                              ));
                        }
                    }

                    // The finally block runs after this return.
                    return;
                }
                catch (Exception e)
                {
                    // The audit text carries the full exception text, while the logger receives
                    // the exception object.
                    var temp = "An Exception occurred! Details: " + e.ToString();

                    if (Logger.IsWarnEnabled)
                    {
                        Logger.Warn("An Exception occurred!", e);
                    }

                    if (Config.LogToAuditSystemEnabled
                        && Config.LogToAuditSystemActivated
                        && auditEntryCache != null)
                    {
                        auditEntryCache.LogAuditEntry(
                          new DAuditEntry(
                            "Warn",
                            "-",
                            HandlerName,
                            "OnMainFrameChanged",
                            HandlerName,
                            temp,
                            string.Join("\n\n", propertyInformationStrings)
                          ));
                    }

                    // After the finally block, the method returns normally, so CefSharp never sees
                    // the exception.
                    return;
                }
                finally
                {

                    if (useCase > 0)
                    {
                        string propertyInformationString = "";
                        try
                        {
                            foreach (var propertyInformationEntry in propertyInformationStrings)
                            {
                                propertyInformationString +=
                                  "\n\n" + propertyInformationEntry;
                            }
                        }
                        catch { }

                        if (useCase == (int)HelperMethods.CaseUsage.Allw)
                        {
                            var temp = string.Format(
                              "Main Frame change {0}."
                              , "allowed.");

                            if (!string.IsNullOrEmpty(applicablePermissionConfigKey))
                            {
                                temp += "\n\n" + applicablePermissionConfigKey;
                            }

                            if (!string.IsNullOrEmpty(propertyInformationString))
                            {
                                temp += propertyInformationString;
                            }

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(temp);
                            }

                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(
                                  new DAuditEntry(
                                    "Permission",
                                    "Allow",
                                    HandlerName,
                                    "OnMainFrameChanged",
                                    HandlerName,
                                    temp,
                                    string.Join("\n\n", propertyInformationStrings)
                                  ));
                            }
                        }
                        else if (useCase == (int)HelperMethods.CaseUsage.Deny)
                        {
                            var temp =
                              string.Format(
                                        "Main Frame change {0}."
                                        , "denied.");

                            if (!string.IsNullOrEmpty(applicablePermissionConfigKey))
                            {
                                temp += "\n\n" + applicablePermissionConfigKey;
                            }

                            if (!string.IsNullOrEmpty(propertyInformationString))
                            {
                                temp += propertyInformationString;
                            }

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(temp);
                            }

                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(
                                  new DAuditEntry(
                                    "Permission",
                                    "Deny",
                                    HandlerName,
                                    "OnMainFrameChanged",
                                    HandlerName,
                                    temp,
                                    string.Join("\n\n", propertyInformationStrings)
                                  ));
                            }
                        }
                        else if (useCase == (int)HelperMethods.CaseUsage.DenyWithFailedActions)
                        {
                            var temp = string.Format(
                                        "Main Frame change {0}."
                                        , "denied, but experienced failure during execution of actions.")
                              + propertyInformationString;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(temp);
                            }

                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(
                                  new DAuditEntry(
                                    "Permission",
                                    "Uncertain",
                                    HandlerName,
                                    "OnMainFrameChanged",
                                    HandlerName,
                                    temp,
                                    string.Join("\n\n", propertyInformationStrings)
                                  ));
                            }
                        }
                        else if (useCase == (int)HelperMethods.CaseUsage.DenyWithFailedActionsAndDefaultImplementation)
                        {
                            var temp =
                              string.Format(
                                        "Main Frame change {0}."
                                        , "denied, but experienced failure during execution of actions.")
                              + propertyInformationString;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(temp);
                            }

                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(
                                  new DAuditEntry(
                                    "Permission",
                                    "Uncertain",
                                    HandlerName,
                                    "OnMainFrameChanged",
                                    HandlerName,
                                    temp,
                                    string.Join("\n\n", propertyInformationStrings)
                                  ));
                            }
                        }
                        else if (useCase == (int)HelperMethods.CaseUsage.Breach)
                        {
                            var temp = string.Format(
                                        "Main Frame change {0}."
                                        , "breached. The identified sitituation should have been avoided by other protective blockings. ")
                              + propertyInformationString;

                            if (Logger.IsInfoEnabled)
                            {
                                Logger.Info(temp);
                            }

                            if (Config.LogToAuditSystemEnabled
                                && Config.LogToAuditSystemActivated
                                && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(
                                  new DAuditEntry(
                                    "Permission",
                                    "Breach",
                                    HandlerName,
                                    "OnMainFrameChanged",
                                    HandlerName,
                                    temp,
                                    string.Join("\n\n", propertyInformationStrings)
                                  ));
                            }
                        }
                    }

                    // Writes the closing Flow entry when auditing was on at entry and is still on
                    // now.
                    if (Config.LogToAuditSystemEnabled
                        && Config.LogToAuditSystemActivated
                        && auditEntryCache != null)
                    {
                        auditEntryCache.LogAuditEntry(
                          new DAuditEntry(
                            "Flow",
                            "-",
                            HandlerName,
                            "OnMainFrameChanged",
                            HandlerName,
                            "Exit",
                            null
                          ));

                        // The only flush of this call's entries.
                        auditEntryCache.Flush();
                    }

                    // A configured exit throw runs after the flush and skips the exit sleep.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomFrameHandler-OnMainFrameChanged", "ThrowExceptionAtExit");
                    // Runs last, after every outcome of the try, and delays the return to
                    // CefSharp.
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomFrameHandler-OnMainFrameChanged", "SleepAtExit");
                }
            }
        }
        #endregion
    }
}

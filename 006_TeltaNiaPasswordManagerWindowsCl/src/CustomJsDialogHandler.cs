/*
 * Intercepts CefSharp's JavaScript dialog callbacks for a browser and, per callback, either defers
 * to the CefSharp JsDialogHandler base behaviour or runs a local custom path, chosen on every call
 * by a configuration key. The four overrides share one sequence: open an AuditEntryCache when both
 * audit flags are on, run configured entry delay and throw hooks, turn the parameters into strings
 * in toLog, and run the chosen path inside a try. A finally block then writes a verdict entry, an
 * Exit entry and a flush, and runs the exit hooks. The cache, toLog and the verdict code are
 * locals, so calls share only Logger, HandlerName and HelperMethods.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CefSharp;
using CefSharp.Handler;

using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers
{
  #region ConcreteClasses

  #region CustomJsDialogHandler

  /// <summary>
  /// CefSharp's JsDialogHandler base routes IJsDialogHandler calls to the protected virtual
  /// overrides below, so overriding them is enough to take part in dialog handling. Every decision
  /// is read from Config during the call itself, so a configuration change applies to the next
  /// dialog without rebuilding the handler. The private helpers only forward data to whoever
  /// subscribed to the matching event.
  /// </summary>
  internal class CustomJsDialogHandler
    : JsDialogHandler,
      IJsDialogHandler
  {
    #region AdditionalFieldsAndProperties

    /// <summary>
    /// Static and shared by all instances. Its IsVerboseEnabled, IsDebugEnabled, IsInfoEnabled and
    /// IsWarnEnabled checks guard each write below, so messages go out only at the levels that are
    /// switched on.
    /// </summary>
    private static readonly IALog Logger = ALogManager.GetLogger(typeof(CustomJsDialogHandler));
    /// <summary>
    /// Passed as both the source and the module argument of every DAuditEntry this class creates,
    /// so all audit entries from this handler carry the same label whichever override made them.
    /// </summary>
    private string HandlerName = "CustomJsDialogHandler";
    /// <summary>
    /// One instance per handler. It supplies the configured delay and throw hooks and the
    /// parameter-to-string conversion used by all four overrides, each keyed by a
    /// "BrowserWindow-CustomJsDialogHandler-&lt;method&gt;" identifier.
    /// </summary>
    private HelperMethods HelperMethods = new HelperMethods();

    #endregion AdditionalFieldsAndProperties

    #region AdditionalEvents

    /// <summary>
    /// Each event is raised with this handler as sender and an object array as the argument.
    /// Subscribers must cast the argument to object[] and read the values by position, in the order
    /// the matching helper below builds them.
    /// </summary>
    public event EventHandler<object> SetTitleTextCallback;
    public event EventHandler<object> SetStatusStripStatusTextCallback;
    public event EventHandler<object> SetProgressBarCallback;
    public event EventHandler<object> DisplayMessageBoxCallback;
    public event EventHandler<object> LogToAuditSystemCallback;
    public event EventHandler<object> CloseBrowserCallback;

    #endregion AdditionalEvents

    #region AdditionalMethods

    /// <summary>
    /// Raises SetTitleTextCallback with a one-element payload [text]. When no text is passed, the
    /// element is null rather than the array being empty. Nothing happens when there are no
    /// subscribers.
    /// </summary>
    private void SetTitleText(string text = null)
    {
      if (SetTitleTextCallback != null)
      {
        object[] parameters = new object[] { text };

        SetTitleTextCallback(this, parameters);
      }
    }

    /// <summary>
    /// The payload is [text, timeToWait], with timeToWait boxed as an int. For example,
    /// SetStatusStripStatusText("Loading", 3000) sends ["Loading", 3000], and
    /// SetStatusStripStatusText() sends [null, 0].
    /// </summary>
    private void SetStatusStripStatusText(string text = null, int timeToWait = 0)
    {
      if (SetStatusStripStatusTextCallback != null)
      {
        object[] parameters = new object[] { text, timeToWait };

        SetStatusStripStatusTextCallback(this, parameters);
      }
    }

    /// <summary>
    /// Both SetProgressBar overloads put their value at index 0 of the payload, so a subscriber has
    /// to test the element's type. SetProgressBar() sends [true] as a bool, while
    /// SetProgressBar(50) sends [50] as an int.
    /// </summary>
    private void SetProgressBar(bool progress = true)
    {
      if (SetProgressBarCallback != null)
      {
        object[] parameters = new object[] { progress };

        SetProgressBarCallback(this, parameters);
      }
    }

    private void SetProgressBar(int progress)
    {
      if (SetProgressBarCallback != null)
      {
        object[] parameters = new object[] { progress };

        SetProgressBarCallback(this, parameters);
      }
    }

    /// <summary>
    /// The event is raised only when there are subscribers and both message and caption are
    /// non-empty. A null or "" in either one silently drops the request. The payload order is
    /// [message, caption, buttons, icon], and the defaults are OK and Exclamation.
    /// </summary>
    private void DisplayMessageBox(string message, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Exclamation)
    {
      if (DisplayMessageBoxCallback != null && !string.IsNullOrEmpty(message) && !string.IsNullOrEmpty(caption))
      {
        object[] parameters = new object[] { message, caption, buttons, icon };

        DisplayMessageBoxCallback(this, parameters);
      }
    }

    /// <summary>
    /// Forwards one DAuditEntry only when a subscriber exists and both audit configuration flags
    /// are set. The entry is built from the arguments, with HandlerName as its source.
    /// </summary>
    private void LogToAuditSystem(string level, string status, string subSource, string module, string text)
    {
      try
      {
        if (LogToAuditSystemCallback != null && Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated)
        {
          // Level and text must both be non-empty; status, subSource and module may be null. For
          // example, level "Info" with text "" sends nothing.
          if (!string.IsNullOrEmpty(level) && !string.IsNullOrEmpty(text))
          {
            DAuditEntry aE = new DAuditEntry(level, status, HandlerName, subSource, module, text);
            object[] parameters = new object[] { aE };
            LogToAuditSystemCallback(this, parameters);
          }
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Sends an empty array rather than null, so a subscriber can cast the argument to object[]
    /// without a null check.
    /// </summary>
    private void CloseBrowser()
    {
      if (CloseBrowserCallback != null)
      {
        object[] parameters = new object[] { };

        CloseBrowserCallback(this, parameters);
      }
    }

    #endregion AdditionalMethods

    #region Overrides

    /// <summary>
    /// Returns true on every path that completes, except one: the default implementation is
    /// configured, base.OnJSDialog returns false, and it does not throw. The custom path, both
    /// inner catches and the outer catch all return true. An exception from the entrance hooks, or
    /// from the exit hooks in finally, leaves the method instead.
    /// </summary>
    protected override bool OnJSDialog(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, CefJsDialogType dialogType, string messageText, string defaultPromptText, IJsDialogCallback callback, ref bool suppressMessage)
    {
      #region Documentation

      /*
      /// <summary>
      /// Called to run a JavaScript dialog.
      /// </summary>
      /// <param name="chromiumWebBrowser">The ChromiumWebBrowser instance</param>
      /// <param name="browser">The browser</param>
      /// <param name="originUrl">originUrl</param>
      /// <param name="dialogType">dialogType</param>
      /// <param name="messageText">messageText</param>
      /// <param name="defaultPromptText">defaultPromptText</param>
      /// <param name="callback">callback</param>
      /// <param name="suppressMessage">suppressMessage</param>
      /// <returns>Return true if the application will use a custom dialog or if the callback has been executed immediately.
      /// Custom dialogs may be either modal or modeless. If a custom dialog is used the application must execute <paramref name="callback" /> once the
      /// custom dialog is dismissed.</returns>
      */

      #endregion Documentation

      using (Tracer.GetTracer(Logger))
      {
        #region MethodVariables

        // Maps a parameter name to a (label, declared type, value) triple for
        // GenerateLogStringGeneric. It stays empty when neither the verbose level nor auditing
        // asks for details, and then toLog stays empty too.
        Dictionary<string, Tuple<string, Type, object>> logParameters = new Dictionary<string, Tuple<string, Type, object>>();
        List<string> toLog = new List<string>();
        // Stays null unless both audit flags are set. Every later audit write checks it for null,
        // so with auditing off the method writes only to Logger.
        AuditEntryCache auditEntries = null;
        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated)
        {
          if (auditEntries == null)
          {
            auditEntries = new AuditEntryCache();
            // The Entrance entry is added before the Insight entry, so in the cache the flow
            // marker comes first and the static method description follows it.
            auditEntries.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnJSDialog", HandlerName, "Entrance"));
            // Fills six placeholders in order: method name, signature, identifier, a summary, a
            // "-" line, and the return-value text. The result is one multi-line string stored as a
            // single Insight entry.
            string methodInsights = string.Format(@"Code Insight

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
{5}", "OnJSDialog", @"bool OnJSDialog(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, CefJsDialogType dialogType, string messageText, string defaultPromptText, IJsDialogCallback callback, ref bool suppressMessage)", @"BrowserWindow-CustomJsDialogHandler-OnJSDialog", "Called to run a JavaScript dialog.", "-", "Return true if the application will use a custom dialog or if the callback has been executed immediately. Custom dialogs may be either modal or modeless. If a custom dialog is used the application must execute |callback| once the custom dialog is dismissed.");
            auditEntries.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, "OnJSDialog", HandlerName, methodInsights));
          }
        }

        // These hooks sit before the try, so an exception from ThrowExceptionAtEntrance is not
        // caught by the catch below, and the finally block with its Exit entry and Flush never
        // runs for this call.
        HelperMethods.ConfiguredDelay("BrowserWindow-CustomJsDialogHandler-OnJSDialog", "SleepAtEntrance");
        HelperMethods.ConfiguredThrowException("BrowserWindow-CustomJsDialogHandler-OnJSDialog", "ThrowExceptionAtEntrance");

        // evaluationResult selects the verdict written in finally: 0 writes none, 1 writes Allow,
        // 2 Deny, 3 and 4 Uncertain, and 5 Breach. template takes the verdict word, for example
        // "Display of JavaScript dialog denied.". description is appended only when it is
        // non-empty.
        int evaluationResult = 0; string template = @"Display of JavaScript dialog {0}."; string description = null;

        #endregion MethodVariables

        try
        {
          // Unlike the entrance hook, this one runs inside the try. An exception here reaches the
          // outer catch, which logs a warning, sets evaluationResult to 2 and returns true, so the
          // dialog is still reported as denied.
          HelperMethods.ConfiguredThrowException("BrowserWindow-CustomJsDialogHandler-OnJSDialog", "ThrowExceptionInExecution");

          #region LogParametersForDebugging

          // Parameters are gathered when verbose logging is on and the DetailLogging option equals
          // "True" (any case), or whenever auditing is active. For example, verbose on with
          // DetailLogging "false" and auditing off leaves logParameters empty, while auditing on
          // alone fills it.
          if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null))
          {
            if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null))
            {
              // The browser objects get a null label and their interface type. The non-null type
              // in Item2 is what lets them through the filter below.
              logParameters.Add("chromiumWebBrowser", new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));
              logParameters.Add("browser", new Tuple<string, Type, object>(null, typeof(IBrowser), browser));
              // Dialog details go in the first dictionary as strings or raw values; dialogType and
              // suppressMessage are converted with ToString. suppressMessage is captured before
              // any implementation runs, so the logged value is the one CEF passed in. The second
              // dictionary is left empty.
              logParameters.Add("parameters", new Tuple<string, Type, object>(@"Parameters", typeof(Tuple<Dictionary<string, object>, Dictionary<string, object>>), new Tuple<Dictionary<string, object>, Dictionary<string, object>>
                (
                  new Dictionary<string, object>
                  {
                    { "OriginUrl", originUrl },
                    { "DialogType", dialogType.ToString() },
                    { "MessageText", messageText },
                    { "DefaultPromptText", defaultPromptText },
                    { "Selection.Height", suppressMessage.ToString() }
                  },
                  new Dictionary<string, object>
                  {}
                )));
            }
          }

          // If GenerateLogStringGeneric throws, the empty catch stops the loop. Keys not yet
          // visited are skipped, toLog keeps the strings built so far, and the dialog handling
          // continues.
          try
          {
            foreach (string key in logParameters.Keys)
            {
              if (logParameters[key] != null && logParameters[key].Item2 != null)
              {
                // Detail logging is forced on here because the decision to log details was already
                // made when logParameters was filled.
                toLog.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomJsDialogHandler-OnJSDialog", logParameters[key], detailLoggingEnabled: true));
              }
            }
          }
          catch
          {
          }

          // Writing to Logger needs verbose logging and DetailLogging set to "True". With only
          // auditing active, the strings gathered go into audit entries and never into Logger.
          if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
          {
            foreach (string entry in toLog)
            {
              Logger.Verbose(entry);
            }
          }
          
          // Each gathered string becomes its own Debug audit entry without the extra detail
          // argument. Later entries attach the whole list joined with blank lines instead.
          if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
          {
            foreach (string entry in toLog)
            {
              auditEntries.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnJSDialog", HandlerName, entry));
            }
          }

          #endregion LogParametersForDebugging

          #region LogAndExecuteDesiredImplementation

          // Starts as false. Only the default path can leave it false, by keeping base's result.
          bool returnValue = false;
          // Selects the default path only when the key exists and its value equals "True" ignoring
          // case. A missing key, or values such as "1" or "yes", select the custom path.
          if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomJsDialogHandler-ForMethodOnJSDialog-UseDefaultImplementation") && Config.WindowsClientConfigOptions["BrowserWindow-CustomJsDialogHandler-ForMethodOnJSDialog-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
          {
            #region ConfiguredToUseDefaultImplementation
            
            string logMessage = "Configured to use default implementation.";
            if (Logger.IsDebugEnabled)
            {
              Logger.Debug(logMessage);
            }
            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
            {
              // The seventh argument attaches all parameter strings joined by "\n\n" as detail. It
              // is "" when toLog is empty.
              auditEntries.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnJSDialog", HandlerName, logMessage, string.Join("\n\n", toLog)));
            }

            try
            {
              // suppressMessage is passed by ref, so any change base makes to it reaches CEF. A
              // true result marks the call for a Deny verdict. A false result leaves
              // evaluationResult at 0, and no verdict entry is written.
              returnValue = base.OnJSDialog(chromiumWebBrowser, browser, originUrl, dialogType, messageText, defaultPromptText, callback, ref suppressMessage);
              if (returnValue)
              {
                evaluationResult = 2;
              }
            }
            catch (Exception e)
            {
              // The exception object is given to string.Format, but the template has no
              // placeholder for it, so the message text is the same whatever was thrown.
              string exceptionLogMessage = string.Format(@"An Exception ocurred while executing default implementation!", e);
              if (Logger.IsWarnEnabled)
              {
                Logger.Warn(exceptionLogMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnJSDialog", HandlerName, exceptionLogMessage, string.Join("\n\n", toLog)));
              }
              // After a failure in base, the method still claims the dialog by returning true and
              // records the call as denied, rather than returning false.
              returnValue = true;
              evaluationResult = 2;
            }

            // Logs the value that will actually be returned, which after a caught exception is
            // true, not base's result.
            string infoLogMessage = string.Format(@"Finished execution of default implementation. ReturnValue: {0}", returnValue);
            if (Logger.IsDebugEnabled)
            {
              Logger.Debug(infoLogMessage);
            }
            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
            {
              auditEntries.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnJSDialog", HandlerName, infoLogMessage, string.Join("\n\n", toLog)));
            }

            #endregion ConfiguredToUseDefaultImplementation
          }
          else
          {
            #region ConfiguredToUseCustomImplementation

            // The custom path shows no dialog of its own.
            string logMessage = "Configured to use custom implementation.";
            if (Logger.IsDebugEnabled)
            {
              Logger.Debug(logMessage);
            }
            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
            {
              auditEntries.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnJSDialog", HandlerName, logMessage, string.Join("\n\n", toLog)));
            }

            try
            {
              // Returning true tells CEF that the application has taken the dialog, so CEF shows
              // no built-in alert, confirm or prompt. Setting evaluationResult to 2 makes finally
              // record the call as denied.
              returnValue = true;
              evaluationResult = 2;

              string handledLogMessage = "Setting returnValue to 'true' inform that we handled the display.";
              if (Logger.IsInfoEnabled)
              {
                Logger.Info(handledLogMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnJSDialog", HandlerName, handledLogMessage, string.Join("\n\n", toLog)));
              }
            }
            catch (Exception e)
            {
              // Mirrors the default path's catch: it logs a warning and keeps returning true with
              // a Deny verdict.
              string exceptionLogMessage = string.Format(@"An Exception ocurred while executing custom implementation!", e);
              if (Logger.IsWarnEnabled)
              {
                Logger.Warn(exceptionLogMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnJSDialog", HandlerName, exceptionLogMessage, string.Join("\n\n", toLog)));
              }
              returnValue = true;
              evaluationResult = 2;
            }

            string infoLogMessage = string.Format(@"Finished execution of custom implementation. ReturnValue: {0}", returnValue);
            if (Logger.IsDebugEnabled)
            {
              Logger.Debug(infoLogMessage);
            }
            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
            {
              auditEntries.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnJSDialog", HandlerName, infoLogMessage, string.Join("\n\n", toLog)));
            }

            #endregion ConfiguredToUseCustomImplementation
          }

          // Both branches log returnValue at Debug level and return it. The finally block still
          // runs after either return, before the caller gets the value.
          if (returnValue)
          {
            if (Logger.IsDebugEnabled)
            {
              Logger.Debug("ReturnValue: " + returnValue.ToString());
            }

            return returnValue;
          }
          else
          {
            if (Logger.IsDebugEnabled)
            {
              Logger.Debug("ReturnValue: " + returnValue.ToString());
            }

            return returnValue;
          }

          #endregion LogAndExecuteDesiredImplementation
        }
        catch (Exception e)
        {
          // The audit entry gets the full exception text from e.ToString(), while Logger gets the
          // exception object through its Warn overload.
          string exceptionLogMessage = @"An Exception occurred! Details: " + e.ToString();
          if (Logger.IsWarnEnabled)
          {
            Logger.Warn(@"An Exception occurred!", e);
          }
          if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
          {
            auditEntries.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnJSDialog", HandlerName, exceptionLogMessage, string.Join("\n\n", toLog)));
          }

          // Any exception inside the try ends as a Deny verdict with true returned, so a failure
          // never hands the dialog back to CEF's default handling.
          evaluationResult = 2;
          return true;
        }
        finally
        {
          // Runs after every return in the try and in the catch. The verdict block is skipped when
          // evaluationResult is still 0, but the Exit entry, the flush and the exit hooks below
          // still run.
          if (evaluationResult > 0)
          {
            // Each gathered string is prefixed with a blank line. For example, toLog ["A", "B"]
            // gives "\n\nA\n\nB", which is appended to the verdict text unchanged.
            string detailsString = "";
            try
            {
              foreach (string detail in toLog)
              {
                detailsString += "\n\n" + detail;
              }
            }
            catch
            {
            }
            // Allow branch: the verdict text gets description, then detailsString, each only when
            // non-empty. The result is logged at Info and stored with status "Allow".
            if (evaluationResult == 1)
            {
              string formattedLogMessage = string.Format(template, "allowed.");
              if (!string.IsNullOrEmpty(description))
              {
                formattedLogMessage += "\n\n" + description;
              }
              if (!string.IsNullOrEmpty(detailsString))
              {
                formattedLogMessage += detailsString;
              }
              if (Logger.IsInfoEnabled)
              {
                Logger.Info(formattedLogMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, "OnJSDialog", HandlerName, formattedLogMessage, string.Join("\n\n", toLog)));
              }
            }
            else if (evaluationResult == 2)
            {
              // For evaluationResult 2 with toLog ["A"], the text is "Display of JavaScript dialog
              // denied.\n\nA", stored with level "Permission" and status "Deny".
              string formattedLogMessage = string.Format(template, "denied.");
              if (!string.IsNullOrEmpty(description))
              {
                formattedLogMessage += "\n\n" + description;
              }
              if (!string.IsNullOrEmpty(detailsString))
              {
                formattedLogMessage += detailsString;
              }
              if (Logger.IsInfoEnabled)
              {
                Logger.Info(formattedLogMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, "OnJSDialog", HandlerName, formattedLogMessage, string.Join("\n\n", toLog)));
              }
            }
            else if (evaluationResult == 3)
            {
              // Codes 3 and 4 build the same text and both use status "Uncertain". Unlike codes 1
              // and 2, description is not added here.
              string logMessage = string.Format(template, "denied, but experienced failure during execution of actions.") + detailsString;
              if (Logger.IsInfoEnabled)
              {
                Logger.Info(logMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnJSDialog", HandlerName, logMessage, string.Join("\n\n", toLog)));
              }
            }
            else if (evaluationResult == 4)
            {
              string logMessage = string.Format(template, "denied, but experienced failure during execution of actions.") + detailsString;
              if (Logger.IsInfoEnabled)
              {
                Logger.Info(logMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnJSDialog", HandlerName, logMessage, string.Join("\n\n", toLog)));
              }
            }
            else if (evaluationResult == 5)
            {
              // Code 5 is stored with status "Breach". The template and detailsString are joined
              // directly, after the trailing space in the verdict text.
              string logMessage = string.Format(template, "breached. The identified sitituation should have been avoided by other protective blockings. ") + detailsString;
              if (Logger.IsInfoEnabled)
              {
                Logger.Info(logMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, "OnJSDialog", HandlerName, logMessage, string.Join("\n\n", toLog)));
              }
            }
          }

          #region LogCompletion

          // The Exit entry is added before Flush, so it is part of what is flushed. With auditing
          // off, neither step runs.
          if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
          {
            auditEntries.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnJSDialog", HandlerName, "Exit"));
            auditEntries.Flush();
          }

          #endregion LogCompletion

          // These run after the flush. If ThrowExceptionAtExit throws, that exception replaces
          // whatever value the try or catch was returning, and SleepAtExit is skipped.
          HelperMethods.ConfiguredThrowException("BrowserWindow-CustomJsDialogHandler-OnJSDialog", "ThrowExceptionAtExit");
          HelperMethods.ConfiguredDelay("BrowserWindow-CustomJsDialogHandler-OnJSDialog", "SleepAtExit");
        }
      }
    }

    /// <summary>
    /// Follows the same sequence as OnJSDialog, for the prompt shown when a page is being left or
    /// reloaded. The custom path, both catches and the outer catch return true. The default path
    /// returns base's value unless base throws.
    /// </summary>
    protected override bool OnBeforeUnloadDialog(IWebBrowser chromiumWebBrowser, IBrowser browser, string messageText, bool isReload, IJsDialogCallback callback)
    {
      #region Documentation

      /*
      /// <summary>
      /// Called to run a dialog asking the user if they want to leave a page.
      /// </summary>
      /// <param name="chromiumWebBrowser">The ChromiumWebBrowser instance</param>
      /// <param name="browser">The browser</param>
      /// <param name="messageText">messageText</param>
      /// <param name="isReload">Is the page being reloaded</param>
      /// <param name="callback">callback</param>
      /// <returns>Return false to use the default dialog implementation. Return true if the application will use a custom dialog or if the callback has been executed immediately.
      /// Custom dialogs may be either modal or modeless. If a custom dialog is used the application must execute <paramref name="callback" /> once the
      /// custom dialog is dismissed.</returns>
      */

      #endregion Documentation

      using (Tracer.GetTracer(Logger))
      {
        #region MethodVariables

        // Same per-call state as in OnJSDialog: a fresh parameter map, string list and optional
        // audit cache on each call.
        Dictionary<string, Tuple<string, Type, object>> logParameters = new Dictionary<string, Tuple<string, Type, object>>();
        List<string> toLog = new List<string>();
        AuditEntryCache auditEntries = null;
        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated)
        {
          if (auditEntries == null)
          {
            auditEntries = new AuditEntryCache();
            // Entrance and Insight entries are queued in the same order as in OnJSDialog. Here the
            // fifth placeholder carries extra return-value notes instead of "-".
            auditEntries.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnBeforeUnloadDialog", HandlerName, "Entrance"));
            string methodInsights = string.Format(@"Code Insight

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
{5}", "OnBeforeUnloadDialog", @"bool OnBeforeUnloadDialog(IWebBrowser chromiumWebBrowser, IBrowser browser, string messageText, bool isReload, IJsDialogCallback callback)", @"BrowserWindow-CustomJsDialogHandler-OnBeforeUnloadDialog", "Called to run a dialog asking the user if they want to leave a page.", @"Return false to use the default dialog implementation. Return true if the application will use a custom dialog or if the callback has been executed immediately. Custom dialogs may be either modal or modeless. If a custom dialog is used the application must execute <paramref name='callback'/> once the custom dialog is dismissed.", "Return false to use the default dialog implementation otherwise return true to handle with your own custom implementation.");
            auditEntries.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, "OnBeforeUnloadDialog", HandlerName, methodInsights));
          }
        }

        // Entrance hooks run outside the try, so a configured entrance exception escapes the
        // method without the Exit entry or the flush.
        HelperMethods.ConfiguredDelay("BrowserWindow-CustomJsDialogHandler-OnBeforeUnloadDialog", "SleepAtEntrance");
        HelperMethods.ConfiguredThrowException("BrowserWindow-CustomJsDialogHandler-OnBeforeUnloadDialog", "ThrowExceptionAtEntrance");

        // Verdict texts here read "Unload of JavaScript dialog ...". For example, code 2 would
        // give "Unload of JavaScript dialog denied.".
        int evaluationResult = 0; string template = @"Unload of JavaScript dialog {0}."; string description = null;

        #endregion MethodVariables

        try
        {
          // Caught by the outer catch, which returns true without changing evaluationResult.
          HelperMethods.ConfiguredThrowException("BrowserWindow-CustomJsDialogHandler-OnBeforeUnloadDialog", "ThrowExceptionInExecution");

          #region LogParametersForDebugging

          if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null))
          {
            if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null))
            {
              logParameters.Add("chromiumWebBrowser", new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));
              logParameters.Add("browser", new Tuple<string, Type, object>(null, typeof(IBrowser), browser));
              // Only messageText and isReload are recorded, with isReload stored as "True" or
              // "False".
              logParameters.Add("parameters", new Tuple<string, Type, object>(@"Parameters", typeof(Tuple<Dictionary<string, object>, Dictionary<string, object>>), new Tuple<Dictionary<string, object>, Dictionary<string, object>>
                (
                  new Dictionary<string, object>
                  {
                    { "MessageText", messageText },
                    { "IsReload", isReload.ToString() }
                  },
                  new Dictionary<string, object>
                  {}
                )));
            }
          }

          // Same tolerant loop as in OnJSDialog: a conversion failure stops gathering but not the
          // unload handling.
          try
          {
            foreach (string key in logParameters.Keys)
            {
              if (logParameters[key] != null && logParameters[key].Item2 != null)
              {
                toLog.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomJsDialogHandler-OnBeforeUnloadDialog", logParameters[key], detailLoggingEnabled: true));
              }
            }
          }
          catch
          {
          }
            
          // Logger output again needs both verbose logging and DetailLogging "True".
          if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
          {
            foreach (string entry in toLog)
            {
              Logger.Verbose(entry);
            }
          }
          
          if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
          {
            foreach (string entry in toLog)
            {
              auditEntries.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnBeforeUnloadDialog", HandlerName, entry));
            }
          }

          #endregion LogParametersForDebugging

          #region LogAndExecuteDesiredImplementation

          bool returnValue = false;
          // Uses its own UseDefaultImplementation key, so each override can be switched to base
          // behaviour on its own.
          if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomJsDialogHandler-ForMethodOnBeforeUnloadDialog-UseDefaultImplementation") && Config.WindowsClientConfigOptions["BrowserWindow-CustomJsDialogHandler-ForMethodOnBeforeUnloadDialog-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
          {
            #region ConfiguredToUseDefaultImplementation
            
            string logMessage = "Configured to use default implementation.";
            if (Logger.IsDebugEnabled)
            {
              Logger.Debug(logMessage);
            }
            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
            {
              auditEntries.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnBeforeUnloadDialog", HandlerName, logMessage, string.Join("\n\n", toLog)));
            }

            try
            {
              // base's result is returned unchanged. Per the method's documentation, false leaves
              // the leave-page prompt to CEF's default dialog.
              returnValue = base.OnBeforeUnloadDialog(chromiumWebBrowser, browser, messageText, isReload, callback);
            }
            catch (Exception e)
            {
              string exceptionLogMessage = string.Format(@"An Exception ocurred while executing default implementation!", e);
              if (Logger.IsWarnEnabled)
              {
                Logger.Warn(exceptionLogMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnBeforeUnloadDialog", HandlerName, exceptionLogMessage, string.Join("\n\n", toLog)));
              }
              // A failure in base is turned into true, so CEF treats the prompt as taken by the
              // application.
              returnValue = true;
            }

            string infoLogMessage = string.Format(@"Finished execution of default implementation. ReturnValue: {0}", returnValue);
            if (Logger.IsDebugEnabled)
            {
              Logger.Debug(infoLogMessage);
            }
            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
            {
              auditEntries.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnBeforeUnloadDialog", HandlerName, infoLogMessage, string.Join("\n\n", toLog)));
            }

            #endregion ConfiguredToUseDefaultImplementation
          }
          else
          {
            #region ConfiguredToUseCustomImplementation

            string logMessage = "Configured to use custom implementation.";
            if (Logger.IsDebugEnabled)
            {
              Logger.Debug(logMessage);
            }
            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
            {
              auditEntries.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnBeforeUnloadDialog", HandlerName, logMessage, string.Join("\n\n", toLog)));
            }

            try
            {
              // The custom path returns true without showing any prompt.
              returnValue = true;

              string handledLogMessage = "Setting returnValue to 'true' inform that we handled the display.";
              if (Logger.IsInfoEnabled)
              {
                Logger.Info(handledLogMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnBeforeUnloadDialog", HandlerName, handledLogMessage, string.Join("\n\n", toLog)));
              }
            }
            catch (Exception e)
            {
              string exceptionLogMessage = string.Format(@"An Exception ocurred while executing custom implementation!", e);
              if (Logger.IsWarnEnabled)
              {
                Logger.Warn(exceptionLogMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnBeforeUnloadDialog", HandlerName, exceptionLogMessage, string.Join("\n\n", toLog)));
              }
              returnValue = true;
            }

            string infoLogMessage = string.Format(@"Finished execution of custom implementation. ReturnValue: {0}", returnValue);
            if (Logger.IsDebugEnabled)
            {
              Logger.Debug(infoLogMessage);
            }
            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
            {
              auditEntries.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnBeforeUnloadDialog", HandlerName, infoLogMessage, string.Join("\n\n", toLog)));
            }

            #endregion ConfiguredToUseCustomImplementation
          }

          // Either branch logs and returns the same value, and the finally block runs afterwards.
          if (returnValue)
          {
            if (Logger.IsDebugEnabled)
            {
              Logger.Debug("ReturnValue: " + returnValue.ToString());
            }

            return returnValue;
          }
          else
          {
            if (Logger.IsDebugEnabled)
            {
              Logger.Debug("ReturnValue: " + returnValue.ToString());
            }

            return returnValue;
          }

          #endregion LogAndExecuteDesiredImplementation
        }
        catch (Exception e)
        {
          // As in OnJSDialog, the full exception text goes to the audit entry and the exception
          // object goes to Logger.
          string exceptionLogMessage = @"An Exception occurred! Details: " + e.ToString();
          if (Logger.IsWarnEnabled)
          {
            Logger.Warn(@"An Exception occurred!", e);
          }
          if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
          {
            auditEntries.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnBeforeUnloadDialog", HandlerName, exceptionLogMessage, string.Join("\n\n", toLog)));
          }

          // Any unexpected exception claims the prompt by returning true.
          return true;
        }
        finally
        {
          // Verdict mapping and text building are the same as in OnJSDialog, with the "Unload of
          // JavaScript dialog" template.
          if (evaluationResult > 0)
          {
            string detailsString = "";
            try
            {
              foreach (string detail in toLog)
              {
                detailsString += "\n\n" + detail;
              }
            }
            catch
            {
            }
            if (evaluationResult == 1)
            {
              string formattedLogMessage = string.Format(template, "allowed.");
              if (!string.IsNullOrEmpty(description))
              {
                formattedLogMessage += "\n\n" + description;
              }
              if (!string.IsNullOrEmpty(detailsString))
              {
                formattedLogMessage += detailsString;
              }
              if (Logger.IsInfoEnabled)
              {
                Logger.Info(formattedLogMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, "OnBeforeUnloadDialog", HandlerName, formattedLogMessage, string.Join("\n\n", toLog)));
              }
            }
            else if (evaluationResult == 2)
            {
              string formattedLogMessage = string.Format(template, "denied.");
              if (!string.IsNullOrEmpty(description))
              {
                formattedLogMessage += "\n\n" + description;
              }
              if (!string.IsNullOrEmpty(detailsString))
              {
                formattedLogMessage += detailsString;
              }
              if (Logger.IsInfoEnabled)
              {
                Logger.Info(formattedLogMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, "OnBeforeUnloadDialog", HandlerName, formattedLogMessage, string.Join("\n\n", toLog)));
              }
            }
            else if (evaluationResult == 3)
            {
              string logMessage = string.Format(template, "denied, but experienced failure during execution of actions.") + detailsString;
              if (Logger.IsInfoEnabled)
              {
                Logger.Info(logMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnBeforeUnloadDialog", HandlerName, logMessage, string.Join("\n\n", toLog)));
              }
            }
            else if (evaluationResult == 4)
            {
              string logMessage = string.Format(template, "denied, but experienced failure during execution of actions.") + detailsString;
              if (Logger.IsInfoEnabled)
              {
                Logger.Info(logMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnBeforeUnloadDialog", HandlerName, logMessage, string.Join("\n\n", toLog)));
              }
            }
            else if (evaluationResult == 5)
            {
              string logMessage = string.Format(template, "breached. The identified sitituation should have been avoided by other protective blockings. ") + detailsString;
              if (Logger.IsInfoEnabled)
              {
                Logger.Info(logMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, "OnBeforeUnloadDialog", HandlerName, logMessage, string.Join("\n\n", toLog)));
              }
            }
          }

          #region LogCompletion

          // Exit entry, then Flush, and only when the cache was created at entry.
          if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
          {
            auditEntries.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnBeforeUnloadDialog", HandlerName, "Exit"));
            auditEntries.Flush();
          }

          #endregion LogCompletion

          // A configured exit exception leaves the method from finally and skips SleepAtExit.
          HelperMethods.ConfiguredThrowException("BrowserWindow-CustomJsDialogHandler-OnBeforeUnloadDialog", "ThrowExceptionAtExit");
          HelperMethods.ConfiguredDelay("BrowserWindow-CustomJsDialogHandler-OnBeforeUnloadDialog", "SleepAtExit");
        }
      }
    }

    /// <summary>
    /// A void override with the same sequence. The default path calls base.OnResetDialogState; the
    /// custom path only logs "Nothing to do.". Exceptions are logged and not rethrown, except those
    /// from the entrance and exit hooks.
    /// </summary>
    protected override void OnResetDialogState(IWebBrowser chromiumWebBrowser, IBrowser browser)
    {
      #region Documentation

      /*
      /// <summary>
      /// Called to cancel any pending dialogs and reset any saved dialog state. Will be
      /// called due to events like page navigation irregardless of whether any dialogs are
      /// currently pending.
      /// </summary>
      /// <param name="chromiumWebBrowser">The ChromiumWebBrowser instance</param>
      /// <param name="browser">The browser</param>
      */

      #endregion Documentation

      using (Tracer.GetTracer(Logger))
      {
        #region MethodVariables

        Dictionary<string, Tuple<string, Type, object>> logParameters = new Dictionary<string, Tuple<string, Type, object>>();
        List<string> toLog = new List<string>();
        AuditEntryCache auditEntries = null;
        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated)
        {
          if (auditEntries == null)
          {
            auditEntries = new AuditEntryCache();
            // Entrance and Insight entries. The Insight text uses "N/A" for the return value
            // because the method returns nothing.
            auditEntries.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnResetDialogState", HandlerName, "Entrance"));
            string methodInsights = string.Format(@"Code Insight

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
{5}", "OnResetDialogState", @"void OnResetDialogState(IWebBrowser chromiumWebBrowser, IBrowser browser)", @"BrowserWindow-CustomJsDialogHandler-OnResetDialogState", @"Called to cancel any pending dialogs and reset any saved dialog state.", "Will be called due to events like page navigation irregardless of whether any dialogs are currently  pending.", "N/A");
            auditEntries.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, "OnResetDialogState", HandlerName, methodInsights));
          }
        }

        HelperMethods.ConfiguredDelay("BrowserWindow-CustomJsDialogHandler-OnResetDialogState", "SleepAtEntrance");
        HelperMethods.ConfiguredThrowException("BrowserWindow-CustomJsDialogHandler-OnResetDialogState", "ThrowExceptionAtEntrance");

        // The template here reads "Reset of JavaScript dialog {0}.".
        int evaluationResult = 0; string template = @"Reset of JavaScript dialog {0}."; string description = null;

        #endregion MethodVariables

        try
        {
          // An exception from this hook is logged by the outer catch, and the method then returns
          // normally.
          HelperMethods.ConfiguredThrowException("BrowserWindow-CustomJsDialogHandler-OnResetDialogState", "ThrowExceptionInExecution");

          #region LogParametersForDebugging

          if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null))
          {
            if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null))
            {
              // Only the two browser objects are recorded, since this callback carries no dialog
              // data.
              logParameters.Add("chromiumWebBrowser", new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));
              logParameters.Add("browser", new Tuple<string, Type, object>(null, typeof(IBrowser), browser));
            }
          }

          // Tolerant conversion loop: a failure keeps the strings built so far and moves on.
          try
          {
            foreach (string key in logParameters.Keys)
            {
              if (logParameters[key] != null && logParameters[key].Item2 != null)
              {
                toLog.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomJsDialogHandler-OnResetDialogState", logParameters[key], detailLoggingEnabled: true));
              }
            }
          }
          catch
          {
          }
            
          if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
          {
            foreach (string entry in toLog)
            {
              Logger.Verbose(entry);
            }
          }
          
          if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
          {
            foreach (string entry in toLog)
            {
              auditEntries.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnResetDialogState", HandlerName, entry));
            }
          }

          #endregion LogParametersForDebugging

          #region LogAndExecuteDesiredImplementation

          // Its own key picks the default or custom path for the reset callback.
          if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomJsDialogHandler-ForMethodOnResetDialogState-UseDefaultImplementation") && Config.WindowsClientConfigOptions["BrowserWindow-CustomJsDialogHandler-ForMethodOnResetDialogState-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
          {
            #region ConfiguredToUseDefaultImplementation
            
            string logMessage = "Configured to use default implementation.";
            if (Logger.IsDebugEnabled)
            {
              Logger.Debug(logMessage);
            }
            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
            {
              auditEntries.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnResetDialogState", HandlerName, logMessage, string.Join("\n\n", toLog)));
            }

            try
            {
              // base.OnResetDialogState receives the same browser objects. A failure there is
              // logged at Warn and does not stop the method.
              base.OnResetDialogState(chromiumWebBrowser, browser);
            }
            catch (Exception e)
            {
              string exceptionLogMessage = string.Format(@"An Exception ocurred while executing default implementation!", e);
              if (Logger.IsWarnEnabled)
              {
                Logger.Warn(exceptionLogMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnResetDialogState", HandlerName, exceptionLogMessage, string.Join("\n\n", toLog)));
              }
            }

            // There is no return value to report, so the message only marks that the default path
            // finished.
            string infoLogMessage = string.Format(@"Finished execution of default implementation.");
            if (Logger.IsDebugEnabled)
            {
              Logger.Debug(infoLogMessage);
            }
            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
            {
              auditEntries.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnResetDialogState", HandlerName, infoLogMessage, string.Join("\n\n", toLog)));
            }

            #endregion ConfiguredToUseDefaultImplementation
          }
          else
          {
            #region ConfiguredToUseCustomImplementation

            string logMessage = "Configured to use custom implementation.";
            if (Logger.IsDebugEnabled)
            {
              Logger.Debug(logMessage);
            }
            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
            {
              auditEntries.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnResetDialogState", HandlerName, logMessage, string.Join("\n\n", toLog)));
            }

            try
            {
              // The custom path keeps no dialog state of its own, so there is nothing to clear; it
              // only logs at Info and in the audit cache.
              string nothingToDoLogMessage = "Nothing to do.";
              if (Logger.IsInfoEnabled)
              {
                Logger.Info(nothingToDoLogMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnResetDialogState", HandlerName, nothingToDoLogMessage, string.Join("\n\n", toLog)));
              }
            }
            catch (Exception e)
            {
              string exceptionLogMessage = string.Format(@"An Exception ocurred while executing custom implementation!", e);
              if (Logger.IsWarnEnabled)
              {
                Logger.Warn(exceptionLogMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnResetDialogState", HandlerName, exceptionLogMessage, string.Join("\n\n", toLog)));
              }
            }

            string infoLogMessage = string.Format(@"Finished execution of custom implementation.");
            if (Logger.IsDebugEnabled)
            {
              Logger.Debug(infoLogMessage);
            }
            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
            {
              auditEntries.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnResetDialogState", HandlerName, infoLogMessage, string.Join("\n\n", toLog)));
            }

            #endregion ConfiguredToUseCustomImplementation
          }

          // Explicit return; the finally block still runs after it.
          return;

          #endregion LogAndExecuteDesiredImplementation
        }
        catch (Exception e)
        {
          string exceptionLogMessage = @"An Exception occurred! Details: " + e.ToString();
          if (Logger.IsWarnEnabled)
          {
            Logger.Warn(@"An Exception occurred!", e);
          }
          if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
          {
            auditEntries.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnResetDialogState", HandlerName, exceptionLogMessage, string.Join("\n\n", toLog)));
          }

          // After logging an unexpected exception the method returns normally, so CefSharp never
          // sees the exception.
          return;
        }
        finally
        {
          // Same verdict block as in the other overrides, using the "Reset of JavaScript dialog"
          // template.
          if (evaluationResult > 0)
          {
            string detailsString = "";
            try
            {
              foreach (string detail in toLog)
              {
                detailsString += "\n\n" + detail;
              }
            }
            catch
            {
            }
            if (evaluationResult == 1)
            {
              string formattedLogMessage = string.Format(template, "allowed.");
              if (!string.IsNullOrEmpty(description))
              {
                formattedLogMessage += "\n\n" + description;
              }
              if (!string.IsNullOrEmpty(detailsString))
              {
                formattedLogMessage += detailsString;
              }
              if (Logger.IsInfoEnabled)
              {
                Logger.Info(formattedLogMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, "OnResetDialogState", HandlerName, formattedLogMessage, string.Join("\n\n", toLog)));
              }
            }
            else if (evaluationResult == 2)
            {
              string formattedLogMessage = string.Format(template, "denied.");
              if (!string.IsNullOrEmpty(description))
              {
                formattedLogMessage += "\n\n" + description;
              }
              if (!string.IsNullOrEmpty(detailsString))
              {
                formattedLogMessage += detailsString;
              }
              if (Logger.IsInfoEnabled)
              {
                Logger.Info(formattedLogMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, "OnResetDialogState", HandlerName, formattedLogMessage, string.Join("\n\n", toLog)));
              }
            }
            else if (evaluationResult == 3)
            {
              string logMessage = string.Format(template, "denied, but experienced failure during execution of actions.") + detailsString;
              if (Logger.IsInfoEnabled)
              {
                Logger.Info(logMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnResetDialogState", HandlerName, logMessage, string.Join("\n\n", toLog)));
              }
            }
            else if (evaluationResult == 4)
            {
              string logMessage = string.Format(template, "denied, but experienced failure during execution of actions.") + detailsString;
              if (Logger.IsInfoEnabled)
              {
                Logger.Info(logMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnResetDialogState", HandlerName, logMessage, string.Join("\n\n", toLog)));
              }
            }
            else if (evaluationResult == 5)
            {
              string logMessage = string.Format(template, "breached. The identified sitituation should have been avoided by other protective blockings. ") + detailsString;
              if (Logger.IsInfoEnabled)
              {
                Logger.Info(logMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, "OnResetDialogState", HandlerName, logMessage, string.Join("\n\n", toLog)));
              }
            }
          }

          #region LogCompletion

          // Exit entry then Flush, only when auditing created the cache at entry.
          if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
          {
            auditEntries.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnResetDialogState", HandlerName, "Exit"));
            auditEntries.Flush();
          }

          #endregion LogCompletion

          // The exit throw hook runs after the flush, and SleepAtExit runs only if it does not
          // throw.
          HelperMethods.ConfiguredThrowException("BrowserWindow-CustomJsDialogHandler-OnResetDialogState", "ThrowExceptionAtExit");
          HelperMethods.ConfiguredDelay("BrowserWindow-CustomJsDialogHandler-OnResetDialogState", "SleepAtExit");
        }
      }
    }

    /// <summary>
    /// A void override with the same sequence as OnResetDialogState. The default path calls
    /// base.OnDialogClosed, the custom path only logs "Nothing to do.", and exceptions from the
    /// body are logged and not rethrown.
    /// </summary>
    protected override void OnDialogClosed(IWebBrowser chromiumWebBrowser, IBrowser browser)
    {
      #region Documentation

      /*
      /// <summary>
      /// Called when the default implementation dialog is closed.
      /// </summary>
      /// <param name="chromiumWebBrowser">The ChromiumWebBrowser instance</param>
      /// <param name="browser">The browser</param>
      */

      #endregion Documentation

      using (Tracer.GetTracer(Logger))
      {
        #region MethodVariables

        Dictionary<string, Tuple<string, Type, object>> logParameters = new Dictionary<string, Tuple<string, Type, object>>();
        List<string> toLog = new List<string>();
        AuditEntryCache auditEntries = null;
        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated)
        {
          if (auditEntries == null)
          {
            auditEntries = new AuditEntryCache();
            // Entrance and Insight entries, with "-" as the extra line and "N/A" as the
            // return-value text.
            auditEntries.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnDialogClosed", HandlerName, "Entrance"));
            string methodInsights = string.Format(@"Code Insight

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
{5}", "OnDialogClosed", @"void OnDialogClosed(IWebBrowser chromiumWebBrowser, IBrowser browser)", @"BrowserWindow-CustomJsDialogHandler-OnDialogClosed", "Called when the default implementation dialog is closed.", "-", "N/A");
            auditEntries.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, "OnDialogClosed", HandlerName, methodInsights));
          }
        }

        HelperMethods.ConfiguredDelay("BrowserWindow-CustomJsDialogHandler-OnDialogClosed", "SleepAtEntrance");
        HelperMethods.ConfiguredThrowException("BrowserWindow-CustomJsDialogHandler-OnDialogClosed", "ThrowExceptionAtEntrance");

        // The template here reads "Close of JavaScript dialog {0}.".
        int evaluationResult = 0; string template = @"Close of JavaScript dialog {0}."; string description = null;

        #endregion MethodVariables

        try
        {
          // Caught by the outer catch, which logs the exception and returns normally.
          HelperMethods.ConfiguredThrowException("BrowserWindow-CustomJsDialogHandler-OnDialogClosed", "ThrowExceptionInExecution");

          #region LogParametersForDebugging

          if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null))
          {
            if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)) || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null))
            {
              // As in OnResetDialogState, only the two browser objects are recorded.
              logParameters.Add("chromiumWebBrowser", new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));
              logParameters.Add("browser", new Tuple<string, Type, object>(null, typeof(IBrowser), browser));
            }
          }

          // A failed conversion ends the loop early but keeps the strings already in toLog.
          try
          {
            foreach (string key in logParameters.Keys)
            {
              if (logParameters[key] != null && logParameters[key].Item2 != null)
              {
                toLog.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomJsDialogHandler-OnDialogClosed", logParameters[key], detailLoggingEnabled: true));
              }
            }
          }
          catch
          {
          }
            
          if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
          {
            foreach (string entry in toLog)
            {
              Logger.Verbose(entry);
            }
          }
          
          if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
          {
            foreach (string entry in toLog)
            {
              auditEntries.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnDialogClosed", HandlerName, entry));
            }
          }

          #endregion LogParametersForDebugging

          #region LogAndExecuteDesiredImplementation

          // Its own key, so the close callback can use base behaviour while the other callbacks
          // stay custom.
          if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomJsDialogHandler-ForMethodOnDialogClosed-UseDefaultImplementation") && Config.WindowsClientConfigOptions["BrowserWindow-CustomJsDialogHandler-ForMethodOnDialogClosed-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
          {
            #region ConfiguredToUseDefaultImplementation
            
            string logMessage = "Configured to use default implementation.";
            if (Logger.IsDebugEnabled)
            {
              Logger.Debug(logMessage);
            }
            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
            {
              auditEntries.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnDialogClosed", HandlerName, logMessage, string.Join("\n\n", toLog)));
            }

            try
            {
              // A failure in base.OnDialogClosed is logged at Warn and does not stop the method.
              base.OnDialogClosed(chromiumWebBrowser, browser);
            }
            catch (Exception e)
            {
              string exceptionLogMessage = string.Format(@"An Exception ocurred while executing default implementation!", e);
              if (Logger.IsWarnEnabled)
              {
                Logger.Warn(exceptionLogMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnDialogClosed", HandlerName, exceptionLogMessage, string.Join("\n\n", toLog)));
              }
            }

            string infoLogMessage = string.Format(@"Finished execution of default implementation.");
            if (Logger.IsDebugEnabled)
            {
              Logger.Debug(infoLogMessage);
            }
            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
            {
              auditEntries.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnDialogClosed", HandlerName, infoLogMessage, string.Join("\n\n", toLog)));
            }

            #endregion ConfiguredToUseDefaultImplementation
          }
          else
          {
            #region ConfiguredToUseCustomImplementation

            string logMessage = "Configured to use custom implementation.";
            if (Logger.IsDebugEnabled)
            {
              Logger.Debug(logMessage);
            }
            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
            {
              auditEntries.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnDialogClosed", HandlerName, logMessage, string.Join("\n\n", toLog)));
            }

            try
            {
              // The custom path makes no calls on the browser; it only records that nothing was
              // done.
              string nothingToDoLogMessage = "Nothing to do.";
              if (Logger.IsInfoEnabled)
              {
                Logger.Info(nothingToDoLogMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnDialogClosed", HandlerName, nothingToDoLogMessage, string.Join("\n\n", toLog)));
              }
            }
            catch (Exception e)
            {
              string exceptionLogMessage = string.Format(@"An Exception ocurred while executing custom implementation!", e);
              if (Logger.IsWarnEnabled)
              {
                Logger.Warn(exceptionLogMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnDialogClosed", HandlerName, exceptionLogMessage, string.Join("\n\n", toLog)));
              }
            }

            string infoLogMessage = string.Format(@"Finished execution of custom implementation.");
            if (Logger.IsDebugEnabled)
            {
              Logger.Debug(infoLogMessage);
            }
            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
            {
              auditEntries.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnDialogClosed", HandlerName, infoLogMessage, string.Join("\n\n", toLog)));
            }

            #endregion ConfiguredToUseCustomImplementation
          }

          // Explicit return; the finally block runs afterwards.
          return;

          #endregion LogAndExecuteDesiredImplementation
        }
        catch (Exception e)
        {
          string exceptionLogMessage = @"An Exception occurred! Details: " + e.ToString();
          if (Logger.IsWarnEnabled)
          {
            Logger.Warn(@"An Exception occurred!", e);
          }
          if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
          {
            auditEntries.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnDialogClosed", HandlerName, exceptionLogMessage, string.Join("\n\n", toLog)));
          }

          // Returns normally after logging, so no exception from the body reaches CefSharp.
          return;
        }
        finally
        {
          // Same verdict block as in the other overrides, using the "Close of JavaScript dialog"
          // template.
          if (evaluationResult > 0)
          {
            string detailsString = "";
            try
            {
              foreach (string detail in toLog)
              {
                detailsString += "\n\n" + detail;
              }
            }
            catch
            {
            }
            if (evaluationResult == 1)
            {
              string formattedLogMessage = string.Format(template, "allowed.");
              if (!string.IsNullOrEmpty(description))
              {
                formattedLogMessage += "\n\n" + description;
              }
              if (!string.IsNullOrEmpty(detailsString))
              {
                formattedLogMessage += detailsString;
              }
              if (Logger.IsInfoEnabled)
              {
                Logger.Info(formattedLogMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Permission", "Allow", HandlerName, "OnDialogClosed", HandlerName, formattedLogMessage, string.Join("\n\n", toLog)));
              }
            }
            else if (evaluationResult == 2)
            {
              string formattedLogMessage = string.Format(template, "denied.");
              if (!string.IsNullOrEmpty(description))
              {
                formattedLogMessage += "\n\n" + description;
              }
              if (!string.IsNullOrEmpty(detailsString))
              {
                formattedLogMessage += detailsString;
              }
              if (Logger.IsInfoEnabled)
              {
                Logger.Info(formattedLogMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Permission", "Deny", HandlerName, "OnDialogClosed", HandlerName, formattedLogMessage, string.Join("\n\n", toLog)));
              }
            }
            else if (evaluationResult == 3)
            {
              string logMessage = string.Format(template, "denied, but experienced failure during execution of actions.") + detailsString;
              if (Logger.IsInfoEnabled)
              {
                Logger.Info(logMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnDialogClosed", HandlerName, logMessage, string.Join("\n\n", toLog)));
              }
            }
            else if (evaluationResult == 4)
            {
              string logMessage = string.Format(template, "denied, but experienced failure during execution of actions.") + detailsString;
              if (Logger.IsInfoEnabled)
              {
                Logger.Info(logMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Permission", "Uncertain", HandlerName, "OnDialogClosed", HandlerName, logMessage, string.Join("\n\n", toLog)));
              }
            }
            else if (evaluationResult == 5)
            {
              string logMessage = string.Format(template, "breached. The identified sitituation should have been avoided by other protective blockings. ") + detailsString;
              if (Logger.IsInfoEnabled)
              {
                Logger.Info(logMessage);
              }
              if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
              {
                auditEntries.LogAuditEntry(new DAuditEntry("Permission", "Breach", HandlerName, "OnDialogClosed", HandlerName, logMessage, string.Join("\n\n", toLog)));
              }
            }
          }

          #region LogCompletion

          // Exit entry, then Flush, guarded by the same audit checks as every other audit write.
          if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntries != null)
          {
            auditEntries.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnDialogClosed", HandlerName, "Exit"));
            auditEntries.Flush();
          }

          #endregion LogCompletion

          // Exit hooks run last. A throw here escapes the method and skips SleepAtExit.
          HelperMethods.ConfiguredThrowException("BrowserWindow-CustomJsDialogHandler-OnDialogClosed", "ThrowExceptionAtExit");
          HelperMethods.ConfiguredDelay("BrowserWindow-CustomJsDialogHandler-OnDialogClosed", "SleepAtExit");
        }
      }
    }

    #endregion Overrides
  }

  #endregion CustomJsDialogHandler

  #endregion ConcreteClasses
}

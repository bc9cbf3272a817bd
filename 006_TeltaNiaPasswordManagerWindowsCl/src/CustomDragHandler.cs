/*
 * Handles CefSharp drag callbacks for an embedded browser, choosing per callback, by
 * configuration, between the base DragHandler behavior and a custom one that cancels drags
 * entering the browser and ignores draggable-region changes. Both overrides follow the same
 * sequence: read configuration flags, optionally open an AuditEntryCache with Entrance and Insight
 * entries, run configured entrance hooks, format the arguments into log strings, run the default
 * or custom path, then in finally write an Exit entry, flush the cache and run configured exit
 * hooks. Audit state lives in locals, so nothing is shared between calls except configuration and
 * the helper instance. Six events let a host receive title, status, progress, message box, audit
 * and close requests as object arrays, raised through small private helpers.
 */
using System;
using System.Collections.Generic;
using TeltaNia.Common;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using CefSharp;
using CefSharp.Enums;
using CefSharp.Handler;
using System.Windows.Forms;


namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers
{
   /// <summary>
   /// Overrides two of DragHandler's callbacks; each call builds its own parameter map, log list
   /// and audit cache, so concurrent or repeated calls do not see each other's entries.
   /// </summary>
   internal class CustomDragHandler : DragHandler, IDragHandler
   {
      /// <summary>
      /// Common <see cref="IALog"/> object for the class <see cref="CustomDragHandler"/>.
      /// </summary>
      private static readonly IALog Logger = ALogManager.GetLogger(typeof (CustomDragHandler));

      /// <summary>
      /// Used as both the source and the module field of every DAuditEntry built here, so changing
      /// it renames this handler in all audit records.
      /// </summary>
      private string HandlerName = "CustomDragHandler";
      /// <summary>
      /// One helper per handler instance, used by both overrides; every hook call passes a method
      /// identifier such as BrowserWindow-CustomDragHandler-OnDragEnter plus a key, so hook
      /// configuration is looked up per method and per point.
      /// </summary>
      private HelperMethods HelperMethods = new HelperMethods();

      /// <summary>
      /// All host-facing events use EventHandler&lt;object&gt; with an object array as payload, so
      /// subscribers must read elements by position and cast them, e.g.
      /// SetStatusStripStatusTextCallback receives {text, timeToWait}.
      /// </summary>
      public event EventHandler<object> SetTitleTextCallback;
      public event EventHandler<object> SetStatusStripStatusTextCallback;
      public event EventHandler<object> SetProgressBarCallback;
      public event EventHandler<object> DisplayMessageBoxCallback;
      public event EventHandler<object> LogToAuditSystemCallback;
      public event EventHandler<object> CloseBrowserCallback;
      /// <summary>
      /// Raises SetTitleTextCallback with a one-element array; with no subscriber nothing happens,
      /// and a null text is passed on as null.
      /// </summary>
      private void SetTitleText(string text = null)
      {
         if(this.SetTitleTextCallback != null) {
            object[] args = { text };
            this.SetTitleTextCallback(this,args);
         }
      }
      /// <summary>
      /// Sends {text, timeToWait}; the default wait of 0 is sent as-is, so subscribers decide what
      /// zero means.
      /// </summary>
      private void SetStatusStripStatusText(string text = null,int timeToWait=0)
      {
         if(this.SetStatusStripStatusTextCallback != null) {
            object[] args = { text,timeToWait };
            this.SetStatusStripStatusTextCallback(this,args);
         }
      }
      /// <summary>
      /// Both overloads raise SetProgressBarCallback, this one with a bool and the next with an
      /// int, so a subscriber has to check the type of args[0] to tell a toggle from a value.
      /// </summary>
      private void SetProgressBar(bool progress = true)
      {
         if(this.SetProgressBarCallback != null) {
            object[] args = { progress };
            this.SetProgressBarCallback(this,args);
         }
      }
      private void SetProgressBar(int progress)
      {
         if(this.SetProgressBarCallback != null) {
            object[] args = { progress };
            this.SetProgressBarCallback(this,args);
         }
      }
      /// <summary>
      /// Raises DisplayMessageBoxCallback with {message, caption, buttons, icon}; a null or empty
      /// message or caption drops the request without notice, and the defaults are an OK button
      /// with a warning icon.
      /// </summary>
      private void DisplayMessageBox(String message,String caption,MessageBoxButtons buttons = MessageBoxButtons.OK,MessageBoxIcon icon = MessageBoxIcon.Warning)
      {
         if((this.DisplayMessageBoxCallback != null) && (!string.IsNullOrEmpty(message)) && (!string.IsNullOrEmpty(caption))) {
            object[] args = { message,caption,buttons,icon};
            this.DisplayMessageBoxCallback(this,args);
         }
      }
      /// <summary>
      /// Raises the audit event only when a subscriber exists, both audit configuration flags are
      /// set, and level and text are non-empty; status, subSource and module may be empty.
      /// </summary>
      private void LogToAuditSystem(string level,string status,string subSource,string module,string text)
      {
         // Any exception, from building the entry or from a subscriber, is swallowed, so audit
         // logging cannot break the caller.
         try {
            if((LogToAuditSystemCallback != null) && (Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (!string.IsNullOrEmpty(level)) && (!string.IsNullOrEmpty(text))) {
               // HandlerName fills the source slot and the final constructor argument is passed as
               // null.
               object[] args = { new DAuditEntry(level,status,this.HandlerName,subSource,module,text,null) };
               this.LogToAuditSystemCallback(this,args);
            }
         } catch { }
      }
      /// <summary>
      /// Sends an empty array rather than null, so subscribers always get a payload they can
      /// index-check.
      /// </summary>
      private void CloseBrowser()
      {
         if(this.CloseBrowserCallback != null) {
            object[] args = { };
            this.CloseBrowserCallback(this,args);
         }
      }

      /// <summary>
      /// Returns the base handler's result when UseDefaultImplementation is configured, otherwise
      /// true, which CefSharp treats as cancelling the drag; an exception anywhere in the main body
      /// also returns true.
      /// </summary>
      protected override bool OnDragEnter(IWebBrowser chromiumWebBrowser, IBrowser browser, IDragData dragData, DragOperationsMask mask)
      {
         // The tracer is disposed on every exit path, after the finally block below has run.
         using(Tracer tracer = Tracer.GetTracer(Logger)) {
            // pl maps argument name to (label, declared type, value); logsList holds the formatted
            // argument strings that go to the verbose log and become the detail text of later
            // audit entries.
            Dictionary<string,Tuple<string,Type,object>> pl = new Dictionary<string,Tuple<string,Type,object>>();
            List<string> logsList = new List<string>();
            AuditEntryCache logFlow = null;

            // Cache frequently used variables.
            bool detailLogging_se = (Logger.IsVerboseEnabled) && (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")) && (Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True",StringComparison.OrdinalIgnoreCase));

            // Only the text True in any casing enables the default path, e.g. 'TRUE' does but
            // 'yes' or a missing option does not, so an unconfigured client gets the custom
            // cancelling behavior.
            bool useDefaultImplementation = (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomDragHandler-MethodOnDragEnter-UseDefaultImplementation")) && (Config.WindowsClientConfigOptions["BrowserWindow-CustomDragHandler-MethodOnDragEnter-UseDefaultImplementation"].Equals("True",StringComparison.OrdinalIgnoreCase));

            // Read once per call, so a configuration change while the method runs does not alter
            // which sinks are used.
            bool logToAuditSourceExternalUi = (Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated);

            // Ask for conducting a flow log audit entry.
            if((logToAuditSourceExternalUi) && (logFlow == null)) {
               // The cache gathers this call's entries and hands them on together at Flush in the
               // finally block.
               logFlow = new AuditEntryCache();
               // Entrance.
               logFlow.LogAuditEntry(new DAuditEntry("Flow","-",this.HandlerName,"OnDragEnter",HandlerName,"Entrance",null));
               // Records the method signature and the meaning of its return value as text; it does
               // not affect behavior.
               logFlow.LogAuditEntry(new DAuditEntry("Insight","-",this.HandlerName,"OnDragEnter",HandlerName,String.Format("Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}","OnDragEnter","bool OnDragEnter(IWebBrowser chromiumWebBrowser, IBrowser browser, IDragData dragData, DragOperationsMask mask)","BrowserWindow-CustomDragHandler-OnDragEnter","Called when an external drag event enters the browser window.","-","Return false for default drag handling behavior or true to cancel the drag event."),null));
            }

            // Because logFlow is created exactly when both audit flags hold, this is true exactly
            // when logToAuditSourceExternalUi is.
            bool logToAuditSourceInternalAction = (Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (logFlow != null);

            // These entrance hooks run before the try, so an exception from them escapes the
            // method without reaching the catch, and the finally block with its Flush does not
            // run, leaving the cached Entrance and Insight entries unsent.
            this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomDragHandler-OnDragEnter","SleepAtEntrance");
            this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomDragHandler-OnDragEnter","ThrowExceptionAtEntrance");

            // Special automatic logging at exit.
            int returnValueState = 0;
            // Template for the closing verdict, filled in the finally block, e.g. 'allowed.' gives
            // 'Drag enter allowed.'.
            string returnValueMessage = "Drag enter {0}.";
            // Appended to verdicts 1 and 2 after a blank line, and only when non-empty.
            string returnValueDetail = null;

            try {

               #region ##### Main #####

               // Evaluate method arguments and compose log statements.
               this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomDragHandler-OnDragEnter","ThrowExceptionInExecution");
               // Arguments are formatted only when verbose logging or audit flow is active, and
               // added only when detail logging or audit flow is set, so verbose logging without
               // DetailLogging leaves pl and logsList empty.
               if((Logger.IsVerboseEnabled) || (logToAuditSourceExternalUi && logToAuditSourceInternalAction && logFlow != null)) {
                  if((detailLogging_se) || (logToAuditSourceInternalAction)) {
                     // Add method arguments to the parameter list.
                     pl.Add("chromiumWebBrowser",new Tuple<string,Type,Object>(null,typeof(IWebBrowser),chromiumWebBrowser));
                     pl.Add("browser",new Tuple<string,Type,Object>(null,typeof(IBrowser),browser));
                     pl.Add("dragData",new Tuple<string,Type,Object>(null,typeof(IDragData),dragData));
                     // The mask enum is logged as its ToString text under a Mask label, while the
                     // other arguments keep their objects with their declared interface types.
                     pl.Add("mask",new Tuple<string,Type,Object>("Mask",typeof(String),mask.ToString()));
                  }

                  // Iterate and log method arguments.
                  try {
                     // Entries with a null tuple or null type are skipped; a formatting failure
                     // ends the loop and keeps the strings already added.
                     foreach(string key in pl.Keys) {
                         if((pl[key] != null) && (pl[key].Item2 != null)) {
                            logsList.Add(this.HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomDragHandler-OnDragEnter",pl[key],null,true));
                        }
                     }
                  } catch { }
                  // Iterate and log log statements.
                  if((Logger.IsVerboseEnabled) && (detailLogging_se)) {
                     foreach(string logString in logsList) {
                        Logger.Verbose(logString);
                     }
                  }
                  // Each argument string becomes its own Debug audit entry, in the dictionary's
                  // enumeration order.
                  if(logToAuditSourceExternalUi && logToAuditSourceInternalAction && logFlow != null) {
                     foreach(string logString in logsList) {
                        logFlow.LogAuditEntry(new DAuditEntry("Debug","-",this.HandlerName,"OnDragEnter",HandlerName,logString,null));
                     }
                  }

               }

               // False is CefSharp's value for default drag handling; it remains the result only
               // if the default path returns false or the base call throws before assigning.
               bool returnValue = false;

               // Conduct default implementation.
               if(useDefaultImplementation) {
                  // The chosen path is reported to the logger and, with audit flow active, to the
                  // cache, so both sinks record which implementation ran.
                  string returnValueDebug = "Configured to use default implementation.";
                  if(Logger.IsDebugEnabled) {
                     Logger.Debug(returnValueDebug);
                  }
                  if(logToAuditSourceExternalUi && logToAuditSourceInternalAction && (logFlow != null)) {
                     // From here on, audit entries carry all argument strings joined by blank
                     // lines as their detail.
                     logFlow.LogAuditEntry(new DAuditEntry("Debug","-",this.HandlerName,"OnDragEnter",HandlerName,returnValueDebug,string.Join("\n\n",logsList)));
                  }
                  try {
                     // An exception from the base handler is caught and logged here, so the method
                     // continues with returnValue still false.
                     returnValue = base.OnDragEnter(chromiumWebBrowser, browser, dragData, mask);
                  } catch(Exception ex) {
                     string returnValueWarn = string.Format("An Exception ocurred while executing default implementation!",ex);
                     if(Logger.IsWarnEnabled) {
                        Logger.Warn(returnValueWarn);
                     }
                     if(logToAuditSourceExternalUi && logToAuditSourceInternalAction && logFlow != null) {
                        logFlow.LogAuditEntry(new DAuditEntry("Warn","-",this.HandlerName,"OnDragEnter",HandlerName,returnValueWarn,string.Join("\n\n",logsList)));
                     }
                  }
                  string returnValueDebug2 = string.Format("Finished execution of default implementation. ReturnValue: {0}",returnValue);
                  if(Logger.IsDebugEnabled) {
                     Logger.Debug(returnValueDebug2);
                  }
                  if(logToAuditSourceExternalUi && logToAuditSourceInternalAction && (logFlow != null)) {
                     logFlow.LogAuditEntry(new DAuditEntry("Debug","-",this.HandlerName,"OnDragEnter",HandlerName,returnValueDebug2,string.Join("\n\n",logsList)));
                  }
               } else {
                  // Reached when the option is missing or not True, which is the usual case for an
                  // unconfigured client.
                  string returnValueDebug = "Configured to use custom implementation.";
                  if(Logger.IsDebugEnabled) {
                     Logger.Debug(returnValueDebug);
                  }
                  if(logToAuditSourceExternalUi && logToAuditSourceInternalAction && (logFlow != null)) {
                     logFlow.LogAuditEntry(new DAuditEntry("Debug","-",this.HandlerName,"OnDragEnter",HandlerName,returnValueDebug,string.Join("\n\n",logsList)));
                  }
                  // Conduct custom implementation.
                  try { 
                     // True tells CefSharp to cancel this drag event instead of handling it by
                     // default.
                     returnValue = true;
                     string retrunValueInfo = "Setting returnValue to 'true' to cancel the drag event.";
                     if(Logger.IsInfoEnabled) {
                        Logger.Info(retrunValueInfo);
                     }
                     if(logToAuditSourceExternalUi && (logFlow != null)) {
                        logFlow.LogAuditEntry(new DAuditEntry("Info","-",this.HandlerName,"OnDragEnter",HandlerName,retrunValueInfo,string.Join("\n\n",logsList)));
                     }
                  } catch(Exception ex) {
                     string returnValueWarn = string.Format("An Exception ocurred while executing custom implementation!",ex);
                     if(Logger.IsWarnEnabled) {
                        Logger.Warn(returnValueWarn);
                     }
                     if(logToAuditSourceExternalUi && logToAuditSourceInternalAction && (logFlow != null)) {
                        logFlow.LogAuditEntry(new DAuditEntry("Warn","-",this.HandlerName,"OnDragEnter",HandlerName,returnValueWarn,string.Join("\n\n",logsList)));
                     }
                     // Even after a failure the custom path returns true, so the drag is still
                     // cancelled.
                     returnValue = true;
                  }
                  // Reports the final value, which is True on this path.
                  string returnValueDebug2 = string.Format("Finished execution of custom implementation. ReturnValue: {0}",returnValue);
                  if(Logger.IsDebugEnabled) {
                     Logger.Debug(returnValueDebug2);
                  }
                  if(logToAuditSourceExternalUi && logToAuditSourceInternalAction && (logFlow != null)) {
                     logFlow.LogAuditEntry(new DAuditEntry("Debug","-",this.HandlerName,"OnDragEnter",HandlerName,returnValueDebug2,string.Join("\n\n",logsList)));
                  }
               }

               // Both branches log the same Debug line and return the value; the finally block
               // still runs after either return.
               if(returnValue) {
                  if(Logger.IsDebugEnabled) {
                     Logger.Debug("ReturnValue: " + returnValue.ToString());
                  }
                  return returnValue;
               } else {
                  if(Logger.IsDebugEnabled) {
                     Logger.Debug("ReturnValue: " + returnValue.ToString());
                  }
                  return returnValue;
               }

               #endregion ##### Main ##### //

            } catch(Exception ex) {

               #region ##### Exception Handling #####

               // The audit entry gets the full exception text including the stack trace, while the
               // logger is given the exception object.
               string message = "An Exception occurred! Details: " + ex.ToString();

               if(Logger.IsWarnEnabled) {
                  Logger.Warn("An Exception occurred!",ex);
               }

               if(logToAuditSourceExternalUi && logToAuditSourceInternalAction && (logFlow != null)) {
                  logFlow.LogAuditEntry(new DAuditEntry("Warn","-",this.HandlerName,"OnDragEnter",HandlerName,message,string.Join("\n\n",logsList)));
               }

               // Any unexpected failure in the main body, including the ThrowExceptionInExecution
               // hook, cancels the drag instead of allowing it.
               return true;

               #endregion ##### Exception Handling #####

            } finally {

               #region ##### Finally #####

               // returnValueState picks a permission verdict for the closing audit entry; at 0 no
               // verdict is written.
               if(returnValueState > 0) {
                  string detail = "";
                  try {
                     // Each argument string is preceded by a blank line, e.g. strings A and B give
                     // a blank line, A, a blank line, B.
                     foreach(string s in logsList) {
                        detail = (detail + "\n\n" + s);
                     }
                  } catch { }
                  // Cases map to audit status values: 1 Allow, 2 Deny, 3 and 4 Uncertain, 5
                  // Breach; cases 3 to 5 append only the argument detail, not returnValueDetail.
                  switch(returnValueState) {
                     case 1:
                        string returnValueInfo1 = string.Format(returnValueMessage,"allowed.");
                        if(!string.IsNullOrEmpty(returnValueDetail)) {
                           returnValueInfo1 = returnValueInfo1 + "\n\n" + returnValueDetail;
                        }
                        if(!string.IsNullOrEmpty(detail)) {
                           returnValueInfo1 = returnValueInfo1 + detail;
                        }
                        if(Logger.IsInfoEnabled) {
                           Logger.Info(returnValueInfo1);
                        }
                        if(logToAuditSourceExternalUi && logToAuditSourceInternalAction && (logFlow != null)) {
                           logFlow.LogAuditEntry(new DAuditEntry("Permission","Allow",this.HandlerName,"OnDragEnter",HandlerName,returnValueInfo1,string.Join("\n\n",logsList)));
                        }
                        break;
                     case 2:
                        string returnValueInfo2 = string.Format(returnValueMessage,"denied.");
                        if(!string.IsNullOrEmpty(returnValueDetail)) {
                           returnValueInfo2 = returnValueInfo2 + "\n\n" + returnValueDetail;
                        }
                        if(!string.IsNullOrEmpty(detail)) {
                           returnValueInfo2 = returnValueInfo2 + detail;
                        }
                        if(Logger.IsInfoEnabled) {
                           Logger.Info(returnValueInfo2);
                        }
                        if(logToAuditSourceExternalUi && logToAuditSourceInternalAction && (logFlow != null)) {
                           logFlow.LogAuditEntry(new DAuditEntry("Permission","Deny",this.HandlerName,"OnDragEnter",HandlerName,returnValueInfo2,string.Join("\n\n",logsList)));
                        }
                        break;
                     case 3:
                        string returnValueInfo3 = string.Format(returnValueMessage,"denied, but experienced failure during execution of actions.") + detail;
                        if(Logger.IsInfoEnabled) {
                           Logger.Info(returnValueInfo3);
                        }
                        if(logToAuditSourceExternalUi && logToAuditSourceInternalAction && (logFlow != null)) {
                           logFlow.LogAuditEntry(new DAuditEntry("Permission","Uncertain",this.HandlerName,"OnDragEnter",HandlerName,returnValueInfo3,string.Join("\n\n",logsList)));
                        }
                        break;
                     case 4:
                        string returnValueInfo4 = string.Format(returnValueMessage,"denied, but experienced failure during execution of actions.") + detail;
                        if(Logger.IsInfoEnabled) {
                           Logger.Info(returnValueInfo4);
                        }
                        if(logToAuditSourceExternalUi && logToAuditSourceInternalAction && (logFlow != null)) {
                           logFlow.LogAuditEntry(new DAuditEntry("Permission","Uncertain",this.HandlerName,"OnDragEnter",HandlerName,returnValueInfo4,string.Join("\n\n",logsList)));
                        }
                        break;
                     case 5:
                        string returnValueInfo5 = string.Format(returnValueMessage,"breached. The identified sitituation should have been avoided by other protective blockings. ") + detail;
                        if(Logger.IsInfoEnabled) {
                           Logger.Info(returnValueInfo5);
                        }
                        if(logToAuditSourceExternalUi && logToAuditSourceInternalAction && (logFlow != null)) {
                           logFlow.LogAuditEntry(new DAuditEntry("Permission","Breach",this.HandlerName,"OnDragEnter",HandlerName,returnValueInfo5,string.Join("\n\n",logsList)));
                        }
                        break;
                  }

               }

               // Exit is cached after any verdict, so it is the last entry before Flush hands the
               // whole sequence on.
               if(logToAuditSourceExternalUi && logToAuditSourceInternalAction && (logFlow != null)) {
                  // Exit.
                  logFlow.LogAuditEntry(new DAuditEntry("Flow","-",this.HandlerName,"OnDragEnter",HandlerName,"Exit",null));
                  // Hand the cached entries on.
                  logFlow.Flush();
               }

               // These exit hooks run inside finally, so an exception from the throw hook replaces
               // the pending return value and propagates to CefSharp, and the exit delay after it
               // is then skipped.
               this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomDragHandler-OnDragEnter","ThrowExceptionAtExit");
               this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomDragHandler-OnDragEnter","SleepAtExit");

               #endregion ##### Finally #####

            }
         }
      }
      /// <summary>
      /// Forwards to the base handler when UseDefaultImplementation is configured, otherwise only
      /// logs that nothing is done; being void, its catch block logs the exception and returns
      /// normally.
      /// </summary>
      protected override void OnDraggableRegionsChanged(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IList<DraggableRegion> regions)
      {
         using(Tracer tracer = Tracer.GetTracer(Logger)) {
            Dictionary<string,Tuple<string,Type,object>> pl = new Dictionary<string,Tuple<string,Type,object>>();
            List<string> logsList = new List<string>();
            AuditEntryCache logFlow = null;

            // Cache frequently used variables.
            bool detailLogging_se = (Logger.IsVerboseEnabled) && (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")) && (Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True",StringComparison.OrdinalIgnoreCase));

            // Uses its own option key, so this callback and OnDragEnter can be switched to default
            // behavior independently.
            bool useDefaultImplementation = (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomDragHandler-MethodOnDraggableRegionsChanged-UseDefaultImplementation")) && (Config.WindowsClientConfigOptions["BrowserWindow-CustomDragHandler-MethodOnDraggableRegionsChanged-UseDefaultImplementation"].Equals("True",StringComparison.OrdinalIgnoreCase));

            bool logToAuditSourceExternalUi = (Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated);

            // Ask for conducting a flow log audit entry.
            if((logToAuditSourceExternalUi) && (logFlow == null)) {
               logFlow = new AuditEntryCache();
               // Entrance.
               logFlow.LogAuditEntry(new DAuditEntry("Flow","-",this.HandlerName,"OnDraggableRegionsChanged",HandlerName,"Entrance",null));
               // Like the OnDragEnter Insight entry, this only records the signature and notes,
               // including that an empty list signals removal of the last region.
               logFlow.LogAuditEntry(new DAuditEntry("Insight","-",this.HandlerName,"OnDraggableRegionsChanged",HandlerName,String.Format("Code Insight\n\nMethod Name:\n{0}\n\nMethod Signature:\n{1}\n\nMethod Identifier:\n{2}\n\nMethod information:\n{3}\n\n{4}\n\nReturn Value:\n{5}","OnDraggableRegionsChanged","void OnDraggableRegionsChanged(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IList<DraggableRegion> regions)","BrowserWindow-CustomDragHandler-OnDraggableRegionsChanged","Called whenever draggable regions for the browser window change.","These can be specified using the '-webkit-app-region: drag/no-drag' CSS-property. If draggable regions are never defined in a document this method will also never be called. If the last draggable region is removed from a document this method will be called with an empty IList.","N/A"),null));
            }

            bool logToAuditSourceInternalAction = (Config.LogToAuditSystemEnabled) && (Config.LogToAuditSystemActivated) && (logFlow != null);

            this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomDragHandler-OnDraggableRegionsChanged","SleepAtEntrance");
            this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomDragHandler-OnDraggableRegionsChanged","ThrowExceptionAtEntrance");

            // Special automatic logging at exit.
            int returnValueState = 0;
            // Template for the closing verdict, e.g. 'denied.' gives 'Draggable Regions changed
            // denied.'.
            string returnValueMessage = "Draggable Regions changed {0}.";
            string returnValueDetail = null;

            try {

               #region ##### Main #####

               // Evaluate method arguments and compose log statements.
               this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomDragHandler-OnDraggableRegionsChanged","ThrowExceptionInExecution");
               // Same argument rule as OnDragEnter; an empty regions list is still formatted,
               // because only null tuples or null types are skipped.
               if((Logger.IsVerboseEnabled) || (logToAuditSourceExternalUi && logToAuditSourceInternalAction && logFlow != null)) {
                  if((detailLogging_se) || (logToAuditSourceInternalAction)) {
                     // Add method arguments to the parameter list.
                     pl.Add("chromiumWebBrowser",new Tuple<string,Type,Object>(null,typeof(IWebBrowser),chromiumWebBrowser));
                     pl.Add("browser",new Tuple<string,Type,Object>(null,typeof(IBrowser),browser));
                     pl.Add("frame",new Tuple<string,Type,Object>(null,typeof(IFrame),frame));
                     // The list keeps its declared IList<DraggableRegion> type so the helper
                     // formats it as that type.
                     pl.Add("regions",new Tuple<string,Type,Object>(null,typeof(IList<DraggableRegion>),regions));
                  }

                  // Iterate and log method arguments.
                  try {
                     foreach(string key in pl.Keys) {
                         if((pl[key] != null) && (pl[key].Item2 != null)) {
                            logsList.Add(this.HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomDragHandler-OnDraggableRegionsChanged",pl[key],null,true));
                        }
                     }
                  } catch { }
                  // Iterate and log log statements.
                  if((Logger.IsVerboseEnabled) && (detailLogging_se)) {
                     foreach(string logString in logsList) {
                        Logger.Verbose(logString);
                     }
                  }
                  if(logToAuditSourceExternalUi && logToAuditSourceInternalAction && logFlow != null) {
                     foreach(string logString in logsList) {
                        logFlow.LogAuditEntry(new DAuditEntry("Debug","-",this.HandlerName,"OnDraggableRegionsChanged",HandlerName,logString,null));
                     }
                  }

               }


               // Conduct default implementation.
               if(useDefaultImplementation) {
                  // The chosen path is written to the logger and, with audit flow active, to the
                  // cache.
                  string returnValueDebug = "Configured to use default implementation.";
                  if(Logger.IsDebugEnabled) {
                     Logger.Debug(returnValueDebug);
                  }
                  if(logToAuditSourceExternalUi && logToAuditSourceInternalAction && (logFlow != null)) {
                     logFlow.LogAuditEntry(new DAuditEntry("Debug","-",this.HandlerName,"OnDraggableRegionsChanged",HandlerName,returnValueDebug,string.Join("\n\n",logsList)));
                  }
                  try {
                     // Exceptions from the base handler are logged and swallowed, so the callback
                     // finishes normally.
                     base.OnDraggableRegionsChanged(chromiumWebBrowser, browser, frame, regions);
                  } catch(Exception ex) {
                     string returnValueWarn = string.Format("An Exception ocurred while executing default implementation!",ex);
                     if(Logger.IsWarnEnabled) {
                        Logger.Warn(returnValueWarn);
                     }
                     if(logToAuditSourceExternalUi && logToAuditSourceInternalAction && logFlow != null) {
                        logFlow.LogAuditEntry(new DAuditEntry("Warn","-",this.HandlerName,"OnDraggableRegionsChanged",HandlerName,returnValueWarn,string.Join("\n\n",logsList)));
                     }
                  }
                  // No return value appears here because the callback returns void.
                  string returnValueDebug2 = string.Format("Finished execution of default implementation.");
                  if(Logger.IsDebugEnabled) {
                     Logger.Debug(returnValueDebug2);
                  }
                  if(logToAuditSourceExternalUi && logToAuditSourceInternalAction && (logFlow != null)) {
                     logFlow.LogAuditEntry(new DAuditEntry("Debug","-",this.HandlerName,"OnDraggableRegionsChanged",HandlerName,returnValueDebug2,string.Join("\n\n",logsList)));
                  }
               } else {
                  string returnValueDebug = "Configured to use custom implementation.";
                  if(Logger.IsDebugEnabled) {
                     Logger.Debug(returnValueDebug);
                  }
                  if(logToAuditSourceExternalUi && logToAuditSourceInternalAction && (logFlow != null)) {
                     logFlow.LogAuditEntry(new DAuditEntry("Debug","-",this.HandlerName,"OnDraggableRegionsChanged",HandlerName,returnValueDebug,string.Join("\n\n",logsList)));
                  }
                  // Conduct custom implementation.
                  try {
                     // The custom path leaves the regions untouched and only records that nothing
                     // was done.
                     string retrunValueInfo = "Nothing to do.";
                     if(Logger.IsInfoEnabled) {
                        Logger.Info(retrunValueInfo);
                     }
                     if(logToAuditSourceExternalUi && (logFlow != null)) {
                        logFlow.LogAuditEntry(new DAuditEntry("Info","-",this.HandlerName,"OnDraggableRegionsChanged",HandlerName,retrunValueInfo,string.Join("\n\n",logsList)));
                     }
                  } catch(Exception ex) {
                     string returnValueWarn = string.Format("An Exception ocurred while executing custom implementation!",ex);
                     if(Logger.IsWarnEnabled) {
                        Logger.Warn(returnValueWarn);
                     }
                     if(logToAuditSourceExternalUi && logToAuditSourceInternalAction && (logFlow != null)) {
                        logFlow.LogAuditEntry(new DAuditEntry("Warn","-",this.HandlerName,"OnDraggableRegionsChanged",HandlerName,returnValueWarn,string.Join("\n\n",logsList)));
                     }
                  }
                  string returnValueDebug2 = string.Format("Finished execution of custom implementation.");
                  if(Logger.IsDebugEnabled) {
                     Logger.Debug(returnValueDebug2);
                  }
                  if(logToAuditSourceExternalUi && logToAuditSourceInternalAction && (logFlow != null)) {
                     logFlow.LogAuditEntry(new DAuditEntry("Debug","-",this.HandlerName,"OnDraggableRegionsChanged",HandlerName,returnValueDebug2,string.Join("\n\n",logsList)));
                  }
               }

               #endregion ##### Main ##### //

            } catch(Exception ex) {

               #region ##### Exception Handling #####

               // With no value to return, the method falls through after logging, and the finally
               // block still writes Exit and flushes.
               string message = "An Exception occurred! Details: " + ex.ToString();

               if(Logger.IsWarnEnabled) {
                  Logger.Warn("An Exception occurred!",ex);
               }

               if(logToAuditSourceExternalUi && logToAuditSourceInternalAction && (logFlow != null)) {
                  logFlow.LogAuditEntry(new DAuditEntry("Warn","-",this.HandlerName,"OnDraggableRegionsChanged",HandlerName,message,string.Join("\n\n",logsList)));
               }

               #endregion ##### Exception Handling #####

            } finally {

               #region ##### Finally #####

               // Uses the same verdict mapping and detail building as OnDragEnter, keyed on
               // returnValueState.
               if(returnValueState > 0) {
                  string detail = "";
                  try {
                     foreach(string s in logsList) {
                        detail = (detail + "\n\n" + s);
                     }
                  } catch { }
                  switch(returnValueState) {
                     case 1:
                        string returnValueInfo1 = string.Format(returnValueMessage,"allowed.");
                        if(!string.IsNullOrEmpty(returnValueDetail)) {
                           returnValueInfo1 = returnValueInfo1 + "\n\n" + returnValueDetail;
                        }
                        if(!string.IsNullOrEmpty(detail)) {
                           returnValueInfo1 = returnValueInfo1 + detail;
                        }
                        if(Logger.IsInfoEnabled) {
                           Logger.Info(returnValueInfo1);
                        }
                        if(logToAuditSourceExternalUi && logToAuditSourceInternalAction && (logFlow != null)) {
                           logFlow.LogAuditEntry(new DAuditEntry("Permission","Allow",this.HandlerName,"OnDraggableRegionsChanged",HandlerName,returnValueInfo1,string.Join("\n\n",logsList)));
                        }
                        break;
                     case 2:
                        string returnValueInfo2 = string.Format(returnValueMessage,"denied.");
                        if(!string.IsNullOrEmpty(returnValueDetail)) {
                           returnValueInfo2 = returnValueInfo2 + "\n\n" + returnValueDetail;
                        }
                        if(!string.IsNullOrEmpty(detail)) {
                           returnValueInfo2 = returnValueInfo2 + detail;
                        }
                        if(Logger.IsInfoEnabled) {
                           Logger.Info(returnValueInfo2);
                        }
                        if(logToAuditSourceExternalUi && logToAuditSourceInternalAction && (logFlow != null)) {
                           logFlow.LogAuditEntry(new DAuditEntry("Permission","Deny",this.HandlerName,"OnDraggableRegionsChanged",HandlerName,returnValueInfo2,string.Join("\n\n",logsList)));
                        }
                        break;
                     case 3:
                        string returnValueInfo3 = string.Format(returnValueMessage,"denied, but experienced failure during execution of actions.") + detail;
                        if(Logger.IsInfoEnabled) {
                           Logger.Info(returnValueInfo3);
                        }
                        if(logToAuditSourceExternalUi && logToAuditSourceInternalAction && (logFlow != null)) {
                           logFlow.LogAuditEntry(new DAuditEntry("Permission","Uncertain",this.HandlerName,"OnDraggableRegionsChanged",HandlerName,returnValueInfo3,string.Join("\n\n",logsList)));
                        }
                        break;
                     case 4:
                        string returnValueInfo4 = string.Format(returnValueMessage,"denied, but experienced failure during execution of actions.") + detail;
                        if(Logger.IsInfoEnabled) {
                           Logger.Info(returnValueInfo4);
                        }
                        if(logToAuditSourceExternalUi && logToAuditSourceInternalAction && (logFlow != null)) {
                           logFlow.LogAuditEntry(new DAuditEntry("Permission","Uncertain",this.HandlerName,"OnDraggableRegionsChanged",HandlerName,returnValueInfo4,string.Join("\n\n",logsList)));
                        }
                        break;
                     case 5:
                        string returnValueInfo5 = string.Format(returnValueMessage,"breached. The identified sitituation should have been avoided by other protective blockings. ") + detail;
                        if(Logger.IsInfoEnabled) {
                           Logger.Info(returnValueInfo5);
                        }
                        if(logToAuditSourceExternalUi && logToAuditSourceInternalAction && (logFlow != null)) {
                           logFlow.LogAuditEntry(new DAuditEntry("Permission","Breach",this.HandlerName,"OnDraggableRegionsChanged",HandlerName,returnValueInfo5,string.Join("\n\n",logsList)));
                        }
                        break;
                  }

               }

               // Flush hands on all of this call's entries at once, from Entrance to Exit.
               if(logToAuditSourceExternalUi && logToAuditSourceInternalAction && (logFlow != null)) {
                  // Exit.
                  logFlow.LogAuditEntry(new DAuditEntry("Flow","-",this.HandlerName,"OnDraggableRegionsChanged",HandlerName,"Exit",null));
                  // Hand the cached entries on.
                  logFlow.Flush();
               }

               // As in OnDragEnter, an exception from this hook leaves the finally block and
               // reaches CefSharp, and the exit delay after it is skipped.
               this.HelperMethods.ConfiguredThrowException("BrowserWindow-CustomDragHandler-OnDraggableRegionsChanged","ThrowExceptionAtExit");
               this.HelperMethods.ConfiguredDelay("BrowserWindow-CustomDragHandler-OnDraggableRegionsChanged","SleepAtExit");

               #endregion ##### Finally #####

            }
         }
      }
   }
}

/*
 * Handles navigation, Chromium message pumping, keep-alive input and a few helpers for the browser
 * window. A navigation goes straight to the browser, or, when the queued-navigation option is on,
 * into a locked first-in-first-out list. A timer drains that list on the UI thread, one entry per
 * tick, once the browser is initialized. Each job has one handler per timer kind (Windows Forms,
 * System.Threading, System.Timers). The last two kinds marshal onto the UI thread with Invoke, and
 * the System.Timers handlers stop their timer when its stop flag is set. The helpers write audit
 * entries, list a process's children through WMI and render Chromium preferences as indented log
 * text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using CefSharp;
using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserMain
{
    internal partial class FormBrowserWindow
    {
        #region Queued browser navigation

        /// <summary>
        /// A navigation waiting for the queued-navigation timer: either a URL or a generated HTML
        /// page, and the address (alias) it is shown under.
        /// </summary>
        internal class DWebBrowserNavigationRequest
        {
            /// <summary>
            /// Holds either a URL or markup; InitiateNavigationDirect decides which by looking at
            /// the text, not by a flag.
            /// </summary>
            internal string Html { get; }
            /// <summary>
            /// Only used as the address of generated HTML and in log lines; a URL target ignores
            /// it.
            /// </summary>
            internal string Alias { get; }

            internal DWebBrowserNavigationRequest(string html, string alias)
            {
                Html = html;
                Alias = alias;
            }
        }

        /// <summary>
        /// Guards every read and write of QueuedBrowserNavigationList, which callers of
        /// InitiateNavigation fill and the UI-thread timer drains.
        /// </summary>
        private readonly object QueuedBrowserNavigationLock = new object();
        /// <summary>
        /// Kept in arrival order: new requests are appended and ProcessQueuedBrowserNavigation
        /// always takes index 0.
        /// </summary>
        private readonly List<DWebBrowserNavigationRequest> QueuedBrowserNavigationList = new List<DWebBrowserNavigationRequest>();

        /// <summary>
        /// Requests a navigation. With queued navigation enabled the request is queued and run by
        /// the queued-navigation timer on the UI thread; otherwise it is passed to the browser now.
        /// </summary>
        private void InitiateNavigation(string html, string alias, out bool navigationInitiated)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                navigationInitiated = false;
                // Queuing needs the option present, non-null and equal to "True" in any letter
                // case; "TRUE" queues, while "yes" or a missing option navigates directly.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-QueuedBrowserNavigation-Enabled")
                    && Config.WindowsClientConfigOptions["BrowserWindow-QueuedBrowserNavigation-Enabled"].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    // If the lock is not obtained within 3000 ms, the request is dropped and
                    // navigationInitiated stays false.
                    if (Monitor.TryEnter(QueuedBrowserNavigationLock, 3000))
                    {
                        try
                        {
                            QueuedBrowserNavigationList.Add(new DWebBrowserNavigationRequest(html, alias));
                            navigationInitiated = true;
                        }
                        finally
                        {
                            Monitor.Exit(QueuedBrowserNavigationLock);
                        }
                    }
                }
                else
                {
                    // In the direct path navigationInitiated reports whether the browser accepted
                    // the request; the error text stays local.
                    InitiateNavigationDirect(html, alias, out navigationInitiated, out string errorText);
                }
                tracer.Success();
            }
        }

        /// <summary>
        /// Passes a navigation to the browser: an absolute address (http, https, file,
        /// EmbeddedContent) is loaded as such, anything else is HTML shown under the alias address.
        /// </summary>
        private void InitiateNavigationDirect(string html, string alias, out bool navigationSuccess, out string errorText)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                navigationSuccess = false;
                errorText = null;
                try
                {
                    // A missing browser lands in the catch below either way, leaving
                    // navigationSuccess false and the message in errorText.
                    DalneNorAssertException.Assert(WebBrowser != null, "No browser to navigate!");
                    // Null becomes an empty string, which fails the address test and is loaded as
                    // an empty HTML page; trimming keeps leading whitespace from hiding a '<'.
                    string target = (html ?? "").Trim();
                    if (!target.StartsWith("<") && !target.Contains("\n") && Uri.TryCreate(target, UriKind.Absolute, out Uri uri))
                    {
                        Logger.DebugFormat("Navigating to '{0}' ([ALIAS: {1}])", target, alias);
                        WebBrowser.Load(target);
                    }
                    else
                    {
                        Logger.DebugFormat("Navigating to generated HTML ([HTML.Length: {0}], [ALIAS: {1}])", target.Length, alias);
                        WebBrowser.LoadHtml(target, alias);
                    }
                    // CefSharp's Load and LoadHtml start the navigation without waiting for the
                    // page, so true means the request was handed over, not that the page loaded.
                    navigationSuccess = true;
                    tracer.Success();
                }
                catch (Exception ex)
                {
                    errorText = ex.Message;
                    Logger.Error("Failed to navigate!", ex);
                }
            }
        }

        /// <summary>
        /// Runs the oldest queued navigation once the browser is initialized (UI thread).
        /// </summary>
        private void ProcessQueuedBrowserNavigation()
        {
            // Returns before touching the lock, so queued requests stay in place until a tick
            // finds the browser ready.
            if (WebBrowser == null || !WebBrowser.IsBrowserInitialized)
            {
                return;
            }
            DWebBrowserNavigationRequest request = null;
            // If the lock cannot be taken within 3000 ms, this tick does nothing and the entry
            // waits for the next tick.
            if (Monitor.TryEnter(QueuedBrowserNavigationLock, 3000))
            {
                try
                {
                    // One request per tick; three queued requests need three ticks, run in the
                    // order they were added.
                    if (QueuedBrowserNavigationList.Count > 0)
                    {
                        request = QueuedBrowserNavigationList[0];
                        QueuedBrowserNavigationList.RemoveAt(0);
                    }
                }
                finally
                {
                    Monitor.Exit(QueuedBrowserNavigationLock);
                }
            }
            // The browser call runs after the lock is released, so enqueuing threads are not held
            // up while the browser works.
            if (request != null)
            {
                InitiateNavigationDirect(request.Html, request.Alias, out bool navigationSuccess, out string errorText);
            }
        }

        private void TimerQueuedBrowserNavigation1EventProcessor(object sender, EventArgs eventArgs)
        {
            try
            {
                // A Windows Forms timer raises Tick on the UI thread, so this handler calls
                // ProcessQueuedBrowserNavigation directly without Invoke.
                DalneNorAssertException.Assert(TimerQueuedBrowserNavigationType.Equals(typeof(System.Windows.Forms.Timer)), "TimerQueuedBrowserNavigation1EventProcessor method called using wrong timer type!");
                ProcessQueuedBrowserNavigation();
            }
            catch (Exception ex)
            {
                // Every exception, including a failed assertion, is logged as a warning so none
                // escapes the timer event.
                Logger.Warn("An Exception occurred!", ex);
            }
        }

        private void TimerQueuedBrowserNavigation2EventProcessor(object stateInfo)
        {
            try
            {
                DalneNorAssertException.Assert(TimerQueuedBrowserNavigationType.Equals(typeof(System.Threading.Timer)), "TimerQueuedBrowserNavigation2EventProcessor method called using wrong timer type!");
                // System.Threading.Timer callbacks run on the thread pool; Invoke blocks this
                // thread until the UI thread has run the method.
                this.Invoke((MethodInvoker)ProcessQueuedBrowserNavigation);
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred!", ex);
            }
        }

        private void TimerQueuedBrowserNavigation3EventProcessor(object sender, ElapsedEventArgs eventArgs)
        {
            try
            {
                DalneNorAssertException.Assert(TimerQueuedBrowserNavigationType.Equals(typeof(System.Timers.Timer)), "TimerQueuedBrowserNavigation3EventProcessor method called using wrong timer type!");
                // The stop flag is checked on each tick so the timer stops itself from within its
                // own Elapsed handler.
                if (TimerQueuedBrowserNavigation3StopRequested)
                {
                    TimerQueuedBrowserNavigation3.Stop();
                    return;
                }
                // Invoke throws if the form's window handle is gone; the catch below logs that as
                // a warning.
                this.Invoke((MethodInvoker)ProcessQueuedBrowserNavigation);
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred!", ex);
            }
        }

        #endregion Queued browser navigation

        #region Message sync

        /// <summary>
        /// With the message sync enabled Chromium runs without its own message loop thread
        /// (see BrowserSettings), and its work is pumped here on the UI thread.
        /// </summary>
        private void DoMessageLoopWork()
        {
            // Ticks that arrive before Cef is initialized or after it has shut down do nothing.
            if (Cef.IsInitialized && !Cef.IsShutdown)
            {
                Cef.DoMessageLoopWork();
            }
        }

        private void TimerMessageSync1EventProcessor(object sender, EventArgs eventArgs)
        {
            try
            {
                DoMessageLoopWork();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred!", ex);
            }
        }

        private void TimerMessageSync2EventProcessor(object stateInfo)
        {
            try
            {
                // Marshals the pump onto the UI thread, as the first handler gets for free from
                // the Windows Forms timer.
                this.Invoke((MethodInvoker)DoMessageLoopWork);
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred!", ex);
            }
        }

        private void TimerMessageSync3EventProcessor(object sender, ElapsedEventArgs eventArgs)
        {
            try
            {
                // Same self-stop as the queued-navigation timer: the flag is checked before any
                // work is done.
                if (TimerMessageSync3StopRequested)
                {
                    TimerMessageSync3.Stop();
                    return;
                }
                this.Invoke((MethodInvoker)DoMessageLoopWork);
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred!", ex);
            }
        }

        #endregion Message sync

        #region Keep alive

        /// <summary>
        /// Toggles between 0 and 1 on each DoKeepAlive call, selecting which leg of the one-pixel
        /// move comes next.
        /// </summary>
        private int KeepAliveDirection;

        /// <summary>
        /// Keeps the user session (and the logon screen) alive by moving the mouse one pixel and
        /// back on alternate ticks, as the splash window does.
        /// </summary>
        private void DoKeepAlive()
        {
            try
            {
                // Trace: the first call sets 1, giving offset -1 (one pixel up-left); the next
                // sets 0, giving offset +1 (back). Two calls therefore return the pointer to its
                // start.
                KeepAliveDirection = (KeepAliveDirection == 0) ? 1 : 0;
                int offset = (KeepAliveDirection == 1) ? -1 : 1;
                WindowsApi.INPUT mouseInput = new WindowsApi.INPUT();
                mouseInput.type = WindowsApi.InputType.MOUSE;
                mouseInput.U.mi.dx = offset;
                mouseInput.U.mi.dy = offset;
                // MOVE without the absolute flag makes dx and dy relative to the current pointer
                // position.
                mouseInput.U.mi.dwFlags = WindowsApi.MOUSEEVENTF.MOVE;
                // SendInput takes the number of inputs and the byte size of one INPUT structure,
                // so the marshalled size must match the native layout.
                WindowsApi.SendInput((uint)1, ref mouseInput, Marshal.SizeOf(typeof(WindowsApi.INPUT)));
            }
            catch (Exception ex)
            {
                Logger.Error("An Exception occurred!", ex);
            }
        }

        private void TimerKeepAlive1EventProcessor(object sender, EventArgs eventArgs)
        {
            DoKeepAlive();
        }

        private void TimerKeepAlive2EventProcessor(object stateInfo)
        {
            DoKeepAlive();
        }

        private void TimerKeepAlive3EventProcessor(object sender, ElapsedEventArgs eventArgs)
        {
            // The flag is checked before any input is sent, so a stopping timer sends no final
            // move.
            if (TimerKeepAlive3StopRequested)
            {
                TimerKeepAlive3.Stop();
                return;
            }
            DoKeepAlive();
        }

        #endregion Keep alive

        #region Audit system and helpers

        /// <summary>
        /// Receives the audit entries of the browser handlers (args: [DAuditEntry]).
        /// </summary>
        private void LogToAuditSystem(object sender, object args)
        {
            try
            {
                object[] objItems = args as object[];
                // Only an object[] holding exactly one DAuditEntry is logged; any other shape is
                // ignored without a log line.
                if (objItems != null && objItems.Length == 1 && objItems[0] is DAuditEntry auditEntry)
                {
                    // Each entry gets its own cache, and Flush runs right after logging it, so
                    // nothing stays buffered between calls.
                    AuditEntryCache auditEntryCache = new AuditEntryCache();
                    auditEntryCache.LogAuditEntry(auditEntry);
                    auditEntryCache.Flush();
                }
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred!", ex);
            }
        }

        /// <summary>
        /// The processes whose parent is the given process (WMI), or null when they cannot be read.
        /// </summary>
        private static List<Process> GetChildProcesses(Process process)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    var childProcesses = new List<Process>();
                    // Also runs inside the try, so a null process or a failed WMI query yields
                    // null rather than an exception.
                    using (var searcher = new ManagementObjectSearcher($"select processId from win32_process where parentProcessId = {process.Id}"))
                    {
                        foreach (var obj in searcher.Get())
                        {
                            // Entries whose processId is null are skipped; WMI returns the id as
                            // an unsigned integer, hence Convert.ToInt32.
                            if (obj.Properties["processId"].Value is object value)
                            {
                                // GetProcessById throws if a child exits between the query and
                                // this lookup, and the whole result then becomes null.
                                childProcesses.Add(Process.GetProcessById(Convert.ToInt32(value)));
                            }
                        }
                    }
                    tracer.Success();
                    // An empty list means no children were found; null means the lookup failed,
                    // and callers have to tell the two apart.
                    return childProcesses;
                }
                catch (Exception e)
                {
                    Logger.Error("An Exception occurred!", e);
                    return null;
                }
            }
        }

        /// <summary>
        /// One preference as a log line ("key [settable]: value"), nested dictionaries and lists
        /// indented one level deeper per nesting.
        /// </summary>
        private string GenerateLoggingStringForChromiumPreferences(KeyValuePair<string, object> preference, bool canSetPreference, int level)
        {
            // Two spaces per nesting level.
            string indent = new string(' ', level * 2);
            StringBuilder sb = new StringBuilder();
            // Nested entries inherit the parent's settable flag; for example, ("a", {"b": 1}),
            // settable, level 0 renders as "a [settable]: {", then a new line "  b [settable]:
            // 1}".
            sb.Append(indent).Append(preference.Key).Append(canSetPreference ? " [settable]" : " [fixed]").Append(": ");
            if (preference.Value is IDictionary<string, object> dictionary)
            {
                sb.Append("{");
                foreach (var pair in dictionary)
                {
                    // Each nested pair starts on its own line and recurses one level deeper.
                    sb.AppendLine().Append(GenerateLoggingStringForChromiumPreferences(pair, canSetPreference, level + 1));
                }
                sb.Append("}");
            }
            else if (preference.Value is IEnumerable list && !(preference.Value is string))
            {
                // Lists stay on one line with null items printed as "null". The string check above
                // keeps strings out of this branch, since a string is enumerable as characters.
                sb.Append("[").Append(string.Join(", ", list.Cast<object>().Select(o => o?.ToString() ?? "null"))).Append("]");
            }
            else
            {
                // Scalars and null values are printed as text, with null shown as "null".
                sb.Append(preference.Value?.ToString() ?? "null");
            }
            return sb.ToString();
        }

        #endregion Audit system and helpers

        /// <summary>
        /// Object registered for page scripts as "FormJSBindingObject"; its methods are called from
        /// JavaScript in camel case (closeBrowserFromJavascript).
        /// </summary>
        public class JavaScriptBindingObject
        {
            /// <summary>
            /// Set once in the constructor; every script call is forwarded to this form.
            /// </summary>
            private readonly FormBrowserWindow Form;

            public JavaScriptBindingObject(FormBrowserWindow form)
            {
                Form = form;
            }

            public void CloseBrowserFromJavascript()
            {
                // The binding object itself is passed as sender, with null event arguments.
                Form.CloseBrowser(this, null);
            }
        }
    }
}

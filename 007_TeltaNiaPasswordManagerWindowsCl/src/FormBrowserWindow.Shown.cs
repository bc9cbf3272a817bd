/*
 * Runs the browser window's startup sequence once the form has been shown. It marks the session
 * phase and applies the topmost setting. It then starts up to four periodic timers: keep-alive,
 * message sync, queued navigation and delayed load. Each starts only when its Enabled option
 * parses as true, and each uses whichever of three .NET timer classes the matching ...Type field
 * names. When Config.SelectedService and SelectedServer are both set, it settles an execution id,
 * obtains session info, builds WebBrowserStartUrl, shows the host and posts Chromium preference
 * changes to the CEF UI thread. Finally it starts navigation, leaves it to the delayed-load
 * setting or shows a local error page, then paints and pumps messages before marking the form
 * "Shown".
 */
namespace TeltaNia.PasswordManager.WindowsClient.BrowserMain {
    using System;
    using System.Text;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;

    using CefSharp;
    using CefSharp.WinForms;

    using TeltaNia.Common.Logging;
    using TeltaNia.PasswordManager.WindowsClient.Common;
    using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;

    internal partial class FormBrowserWindow : Form {
        #region FormBrowserWindow_Shown
        /// <summary>
        /// Every step runs on the thread that raises Shown, except two kinds of work: the Chromium
        /// preference block, which is posted to the CEF UI thread, and the callbacks of the
        /// Threading and Timers timer kinds, which run on pool threads. The steps run in a fixed
        /// order, and later steps read fields set by earlier ones: executionId feeds the session
        /// info, the session info feeds WebBrowserStartUrl, and that URL drives the status strip
        /// and navigation.
        /// </summary>
        private void FormBrowserWindow_Shown(object sender, EventArgs e) {
            // The tracer is disposed when the method leaves, whether it returns or throws.
            // tracer.Success() is only reached at the very end without an exception, so the trace
            // can tell the two outcomes apart.
            using (Tracer tracer = Tracer.GetTracer(Logger)) {
                try {
                    // Set before any other step, so code run from here on already sees the
                    // in-session phase.
                    TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config.ExecutionPhase = "InSession";
                    // FormStatus becomes "Shown" only after every step below completes. If an
                    // exception is rethrown, it stays "Showing".
                    FormStatus = "Showing";

                    // A missing option, or any value other than "True" ignoring case, leaves the window not topmost.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-DisplayOptions-Window-DisplayTopMost") && TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-Window-DisplayTopMost"].Equals("True", StringComparison.OrdinalIgnoreCase)) {
                        this.TopMost = true;
                    }
                    else {
                        // Both branches assign TopMost explicitly, so any earlier value is
                        // replaced by the configured one each time this runs.
                        this.TopMost = false;
                    }

                    /* 'KeepAlive' mechanics */
                    bool boolTimerKeepAlive;
                    // The option must exist and bool.TryParse must turn it into true, in any
                    // letter case. A missing option, an unparsable string or "false" leave
                    // keep-alive off. The non-short-circuit & still gives the right result,
                    // because TryParse always assigns its out value, false on failure.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-KeepAlive-Enabled") && (bool.TryParse(TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config.WindowsClientConfigOptions["BrowserWindow-KeepAlive-Enabled"], out boolTimerKeepAlive) & boolTimerKeepAlive)) {
                        // 5000 ms is kept when the interval option is absent.
                        int intKeepAliveTimerIntervalValue = 5000;
                        // int.TryParse writes 0 to the out variable on failure, which wipes the
                        // default, so it is restored here. For example "abc" gives 0 and then
                        // 5000. A parsed value such as "10000" is used as is.
                        if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-KeepAlive-Interval") && !int.TryParse(TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config.WindowsClientConfigOptions["BrowserWindow-KeepAlive-Interval"], out intKeepAliveTimerIntervalValue)) {
                            intKeepAliveTimerIntervalValue = 5000;
                        }

                        // TimerKeepAlive1Type selects which of three timer classes carries the
                        // keep-alive. If it names none of them, no keep-alive timer is created and
                        // nothing is logged.
                        if (this.TimerKeepAlive1Type.Equals(typeof(System.Windows.Forms.Timer))) {
                            // Each timer branch has its own try, so a failure here is logged and
                            // the mechanics further down still get started.
                            try {
                                Logger.DebugFormat("{0} // Defining and starting timer 'TimerKeepAlive1'", Thread.CurrentThread.ManagedThreadId);
                                // A Windows Forms timer raises Tick on the UI thread through the
                                // message loop, so its handler runs between other UI messages
                                // rather than in parallel with them.
                                this.TimerKeepAlive1 = new System.Windows.Forms.Timer();
                                this.TimerKeepAlive1.Tick += new EventHandler(this.TimerKeepAlive1EventProcessor);
                                // The interval is set before Start, so the first Tick already uses
                                // the configured period.
                                this.TimerKeepAlive1.Interval = intKeepAliveTimerIntervalValue;
                                this.TimerKeepAlive1.Tag = 1;
                                this.TimerKeepAlive1.Start();
                            }
                            catch (Exception exception) {
                                Logger.Error(/* "LogId": "9e00b67aff4044559d3e632c49b0d488" */ "Failed to define and/or start timer 'TimerKeepAlive1'!", exception);
                            }
                        }
                        else if (this.TimerKeepAlive1Type.Equals(typeof(System.Threading.Timer))) {
                            try {
                                Logger.DebugFormat("{0} // Defining and starting timer 'TimerKeepAlive2'", Thread.CurrentThread.ManagedThreadId);
                                // The AutoResetEvent is created unsignalled and passed to every
                                // callback as its state object.
                                this.TimerKeepAlive2AutoResetEvent = new AutoResetEvent(false);
                                // A System.Threading.Timer starts as soon as it is constructed,
                                // without any Start call. Because the interval is both due time
                                // and period, the first callback comes one interval from now and
                                // then repeats at that interval on pool threads.
                                this.TimerKeepAlive2 = new System.Threading.Timer(this.TimerKeepAlive2EventProcessor, this.TimerKeepAlive2AutoResetEvent, intKeepAliveTimerIntervalValue, intKeepAliveTimerIntervalValue);
                            }
                            catch (Exception exception) {
                                Logger.Error(/* "LogId": "9bb34f8ec2464484b0abd8d4b7ef5bff" */ "Failed to define and/or start timer 'TimerKeepAlive2'!", exception);
                            }
                        }
                        else if (this.TimerKeepAlive1Type.Equals(typeof(System.Timers.Timer))) {
                            try {
                                Logger.DebugFormat("{0} // Defining and starting timer 'TimerKeepAlive3'", Thread.CurrentThread.ManagedThreadId);
                                // A System.Timers.Timer raises Elapsed on a pool thread unless a
                                // SynchronizingObject is set, and none is set here, so its handler
                                // runs off the UI thread.
                                this.TimerKeepAlive3 = new System.Timers.Timer();
                                this.TimerKeepAlive3.Interval = intKeepAliveTimerIntervalValue;
                                this.TimerKeepAlive3.Elapsed += new System.Timers.ElapsedEventHandler(this.TimerKeepAlive3EventProcessor);
                                // AutoReset true keeps Elapsed firing every interval instead of
                                // only once.
                                this.TimerKeepAlive3.AutoReset = true;
                                this.TimerKeepAlive3.Start();
                                // Cleared right after Start, so the stop-request flag begins as
                                // false for this new timer instance.
                                this.TimerKeepAlive3StopRequested = false;
                            }
                            catch (Exception exception) {
                                Logger.Error(/* "LogId": "3d9348ac27794597bf069b4e1e0e02eb" */ "Failed to define and/or start timer 'TimerKeepAlive3'!", exception);
                            }
                        }
                    }

                    /* 'MessageSync' mechanics */
                    bool boolTimerMessageSync;
                    // Enabled by the same rule as keep-alive: the option must exist and parse to
                    // true.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-MessageSync-Enabled") && (bool.TryParse(TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config.WindowsClientConfigOptions["BrowserWindow-MessageSync-Enabled"], out boolTimerMessageSync) & boolTimerMessageSync)) {
                        int intMessageSyncTimerFrequencyValue = 30; // 30 Hz
                        // A failed parse zeroes the out value, and it is reset to 30 here. The
                        // check below would also catch that zero.
                        if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-MessageSync-Frequency") && !int.TryParse(TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config.WindowsClientConfigOptions["BrowserWindow-MessageSync-Frequency"], out intMessageSyncTimerFrequencyValue)) {
                            intMessageSyncTimerFrequencyValue = 30; // 30 Hz
                        }
                        // The option is a frequency in Hz, not a period. Zero and negative values
                        // fall back to 30, which also keeps the division below from dividing by
                        // zero.
                        if (intMessageSyncTimerFrequencyValue <= 0) {
                            intMessageSyncTimerFrequencyValue = 30; // 30 Hz
                        }
                        // Integer division truncates the period: 60 Hz gives 16 ms, 7 Hz gives 142
                        // ms and 1 Hz gives 1000 ms.
                        int intMessageSyncTimerIntervalValue = 1000 / intMessageSyncTimerFrequencyValue; // transform: 1000 ms / 30 Hz = 33 ms

                        // TimerMessageSyncType picks the timer class in the same way as for
                        // keep-alive, and the three branches mirror the keep-alive ones.
                        if (this.TimerMessageSyncType.Equals(typeof(System.Windows.Forms.Timer))) {
                            try {
                                Logger.DebugFormat("{0} // Defining and starting timer 'TimerMessageSync1'", Thread.CurrentThread.ManagedThreadId);
                                // Runs on the UI thread like the Forms keep-alive timer, at the
                                // period derived from the frequency above.
                                this.TimerMessageSync1 = new System.Windows.Forms.Timer();
                                this.TimerMessageSync1.Tick += new EventHandler(this.TimerMessageSync1EventProcessor);
                                this.TimerMessageSync1.Interval = intMessageSyncTimerIntervalValue;
                                this.TimerMessageSync1.Tag = 1;
                                this.TimerMessageSync1.Start();
                            }
                            catch (Exception exception) {
                                Logger.Error(/* "LogId": "8b0f731f07f04c5cb642f1492c9faf2e" */ "Failed to define and/or start timer 'TimerMessageSync1'!", exception);
                            }
                        }
                        else if (this.TimerMessageSyncType.Equals(typeof(System.Threading.Timer))) {
                            try {
                                Logger.DebugFormat("{0} // Defining and starting timer 'TimerMessageSync2'", Thread.CurrentThread.ManagedThreadId);
                                this.TimerMessageSync2AutoResetEvent = new AutoResetEvent(false);
                                // Starts at construction, with due time equal to period as for
                                // keep-alive, and with its own AutoResetEvent as callback state.
                                this.TimerMessageSync2 = new System.Threading.Timer(this.TimerMessageSync2EventProcessor, this.TimerMessageSync2AutoResetEvent, intMessageSyncTimerIntervalValue, intMessageSyncTimerIntervalValue);
                            }
                            catch (Exception exception) {
                                Logger.Error(/* "LogId": "5b7261e69e894ca588b455a4dadeb2e0" */ "Failed to define and/or start timer 'TimerMessageSync2'!", exception);
                            }
                        }
                        else if (this.TimerMessageSyncType.Equals(typeof(System.Timers.Timer))) {
                            try {
                                Logger.DebugFormat("{0} // Defining and starting timer 'TimerMessageSync3'", Thread.CurrentThread.ManagedThreadId);
                                this.TimerMessageSync3 = new System.Timers.Timer();
                                this.TimerMessageSync3.Interval = intMessageSyncTimerIntervalValue;
                                this.TimerMessageSync3.Elapsed += new System.Timers.ElapsedEventHandler(this.TimerMessageSync3EventProcessor);
                                // Repeats every period on pool threads until stopped.
                                this.TimerMessageSync3.AutoReset = true;
                                this.TimerMessageSync3.Start();
                                this.TimerMessageSync3StopRequested = false;
                            }
                            catch (Exception exception) {
                                Logger.Error(/* "LogId": "a37c22a25ce34c20822301c2f19ecaab" */ "Failed to define and/or start timer 'TimerMessageSync3'!", exception);
                            }
                        }
                    }

                    /* 'QueuedBrowserNavigation' mechanics */
                    bool boolTimerQueuedBrowserNavigation;
                    // Queued navigation follows the same pattern with a 250 ms default interval.
                    // There is no frequency conversion, so the option is read directly in
                    // milliseconds.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-QueuedBrowserNavigation-Enabled") && (bool.TryParse(TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config.WindowsClientConfigOptions["BrowserWindow-QueuedBrowserNavigation-Enabled"], out boolTimerQueuedBrowserNavigation) & boolTimerQueuedBrowserNavigation)) {
                        int intQueuedBrowserNavigationTimerIntervalValue = 250;
                        // A failed parse writes 0, which is put back to the 250 ms default.
                        if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-QueuedBrowserNavigation-Interval") && !int.TryParse(TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config.WindowsClientConfigOptions["BrowserWindow-QueuedBrowserNavigation-Interval"], out intQueuedBrowserNavigationTimerIntervalValue)) {
                            intQueuedBrowserNavigationTimerIntervalValue = 250;
                        }

                        // TimerQueuedBrowserNavigationType chooses the class. A type outside the
                        // three leaves queued navigation without a timer.
                        if (this.TimerQueuedBrowserNavigationType.Equals(typeof(System.Windows.Forms.Timer))) {
                            try {
                                Logger.DebugFormat("{0} // Defining and starting timer 'TimerQueuedBrowserNavigation1'", Thread.CurrentThread.ManagedThreadId);
                                this.TimerQueuedBrowserNavigation1 = new System.Windows.Forms.Timer();
                                this.TimerQueuedBrowserNavigation1.Tick += new EventHandler(this.TimerQueuedBrowserNavigation1EventProcessor);
                                this.TimerQueuedBrowserNavigation1.Interval = intQueuedBrowserNavigationTimerIntervalValue;
                                this.TimerQueuedBrowserNavigation1.Tag = 1;
                                this.TimerQueuedBrowserNavigation1.Start();
                            }
                            catch (Exception exception) {
                                Logger.Error(/* "LogId": "95f9a13972e6472aa82c737a4122cc35" */ "Failed to define and/or start timer 'TimerQueuedBrowserNavigation1'!", exception);
                            }
                        }
                        else if (this.TimerQueuedBrowserNavigationType.Equals(typeof(System.Threading.Timer))) {
                            try {
                                Logger.DebugFormat("{0} // Defining and starting timer 'TimerQueuedBrowserNavigation2'", Thread.CurrentThread.ManagedThreadId);
                                this.TimerQueuedBrowserNavigation2AutoResetEvent = new AutoResetEvent(false);
                                // The timer starts at construction, first firing after one
                                // interval, with its AutoResetEvent as callback state.
                                this.TimerQueuedBrowserNavigation2 = new System.Threading.Timer(this.TimerQueuedBrowserNavigation2EventProcessor, this.TimerQueuedBrowserNavigation2AutoResetEvent, intQueuedBrowserNavigationTimerIntervalValue, intQueuedBrowserNavigationTimerIntervalValue);
                            }
                            catch (Exception exception) {
                                Logger.Error(/* "LogId": "e92e485f6b6343b7a9ca84a06c5340bf" */ "Failed to define and/or start timer 'TimerQueuedBrowserNavigation2'!", exception);
                            }
                        }
                        else if (this.TimerQueuedBrowserNavigationType.Equals(typeof(System.Timers.Timer))) {
                            try {
                                Logger.DebugFormat("{0} // Defining and starting timer 'TimerQueuedBrowserNavigation3'", Thread.CurrentThread.ManagedThreadId);
                                // Elapsed for this class runs on a pool thread, not the UI thread.
                                this.TimerQueuedBrowserNavigation3 = new System.Timers.Timer();
                                this.TimerQueuedBrowserNavigation3.Interval = intQueuedBrowserNavigationTimerIntervalValue;
                                this.TimerQueuedBrowserNavigation3.Elapsed += new System.Timers.ElapsedEventHandler(this.TimerQueuedBrowserNavigation3EventProcessor);
                                this.TimerQueuedBrowserNavigation3.AutoReset = true;
                                this.TimerQueuedBrowserNavigation3.Start();
                                this.TimerQueuedBrowserNavigation3StopRequested = false;
                            }
                            catch (Exception exception) {
                                Logger.Error(/* "LogId": "6d02160f67cd4f06a477f69a860e6f94" */ "Failed to define and/or start timer 'TimerQueuedBrowserNavigation3'!", exception);
                            }
                        }
                    }

                    /* 'DelayedLoadOnStart' mechanics */
                    bool boolTimerDelayedLoadOnStart;
                    // The delayed-load timer is enabled here through bool.TryParse. The same
                    // option is read again further down to decide whether navigation is started
                    // directly from this method.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-DelayedLoadOnStart-Enabled") && (bool.TryParse(TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config.WindowsClientConfigOptions["BrowserWindow-DelayedLoadOnStart-Enabled"], out boolTimerDelayedLoadOnStart) & boolTimerDelayedLoadOnStart)) {
                        int intDelayedLoadOnStartTimerIntervalValue = 250;
                        // A failed parse writes 0, which is reset to the 250 ms default.
                        if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-DelayedLoadOnStart-Interval") && !int.TryParse(TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config.WindowsClientConfigOptions["BrowserWindow-DelayedLoadOnStart-Interval"], out intDelayedLoadOnStartTimerIntervalValue)) {
                            intDelayedLoadOnStartTimerIntervalValue = 250;
                        }

                        // TimerDelayedLoadOnStartType chooses the timer class, as for the other
                        // mechanics.
                        if (this.TimerDelayedLoadOnStartType.Equals(typeof(System.Windows.Forms.Timer))) {
                            try {
                                Logger.DebugFormat("{0} // Defining and starting timer 'TimerDelayedLoadOnStart1'", Thread.CurrentThread.ManagedThreadId);
                                this.TimerDelayedLoadOnStart1 = new System.Windows.Forms.Timer();
                                this.TimerDelayedLoadOnStart1.Tick += new EventHandler(this.TimerDelayedLoadOnStart1EventProcessor);
                                this.TimerDelayedLoadOnStart1.Interval = intDelayedLoadOnStartTimerIntervalValue;
                                this.TimerDelayedLoadOnStart1.Tag = 1;
                                this.TimerDelayedLoadOnStart1.Start();
                            }
                            catch (Exception exception) {
                                Logger.Error(/* "LogId": "e473cdc33e4e49c99cf1d89c004188b5" */ "Failed to define and/or start timer 'TimerDelayedLoadOnStart1'!", exception);
                            }
                        }
                        else if (this.TimerDelayedLoadOnStartType.Equals(typeof(System.Threading.Timer))) {
                            try {
                                Logger.DebugFormat("{0} // Defining and starting timer 'TimerDelayedLoadOnStart2'", Thread.CurrentThread.ManagedThreadId);
                                this.TimerDelayedLoadOnStart2AutoResetEvent = new AutoResetEvent(false);
                                // Starts immediately on construction and first fires one interval
                                // later.
                                this.TimerDelayedLoadOnStart2 = new System.Threading.Timer(this.TimerDelayedLoadOnStart2EventProcessor, this.TimerDelayedLoadOnStart2AutoResetEvent, intDelayedLoadOnStartTimerIntervalValue, intDelayedLoadOnStartTimerIntervalValue);
                            }
                            catch (Exception exception) {
                                Logger.Error(/* "LogId": "30da9fe6af7a4502885a3227080eda6f" */ "Failed to define and/or start timer 'TimerDelayedLoadOnStart2'!", exception);
                            }
                        }
                        else if (this.TimerDelayedLoadOnStartType.Equals(typeof(System.Timers.Timer))) {
                            try {
                                Logger.DebugFormat("{0} // Defining and starting timer 'TimerDelayedLoadOnStart3'", Thread.CurrentThread.ManagedThreadId);
                                // Configured and started like the other Timers.Timer instances,
                                // with AutoReset on and a pool-thread Elapsed handler.
                                this.TimerDelayedLoadOnStart3 = new System.Timers.Timer();
                                this.TimerDelayedLoadOnStart3.Interval = intDelayedLoadOnStartTimerIntervalValue;
                                this.TimerDelayedLoadOnStart3.Elapsed += new System.Timers.ElapsedEventHandler(this.TimerDelayedLoadOnStart3EventProcessor);
                                this.TimerDelayedLoadOnStart3.AutoReset = true;
                                this.TimerDelayedLoadOnStart3.Start();
                                this.TimerDelayedLoadOnStart3StopRequested = false;
                            }
                            catch (Exception exception) {
                                Logger.Error(/* "LogId": "70db076d0aa64c29ae46ff36f43fde99" */ "Failed to define and/or start timer 'TimerDelayedLoadOnStart3'!", exception);
                            }
                        }
                    }

                    /* 'After-Form-Show' activities */
                    if (!(Config.SelectedService == null) && !(Config.SelectedServer == null)) {
                        Logger.Debug(/* "LogId": "eb00fb81f2644928ba8009e514ec4a86" */ "SelectedService and SelectedServer provided by SplashWindow");
                        Logger.DebugFormat(/* "LogId": "892de76abca14e96879929f288b09f27" */ "WebBrowserStartUrl will be set to '{0}'", Config.SelectedServer.Url);

                        /* Determine the 'ExecutionId' to be used within the current process-run */
                        string executionId = null;
                        {
                            Guid guidIdentifyExecutionId;
                            // Guid.TryParse accepts the common Guid text forms. The value is then
                            // rewritten by ToString() in hyphenated form and upper-cased, so
                            // braces or lower case in the option never reach later code. The
                            // stored option itself is left as given.
                            if (Config.ConfigOptionExistAndIsNotNull("WindowsClient-ExecutionId") && Guid.TryParse(Config.WindowsClientConfigOptions["WindowsClient-ExecutionId"], out guidIdentifyExecutionId)) {
                                // Config-option exists and it's initializable as a Guid -> Use specified ExecutionId, whilst standardized to an uppercase-string
                                executionId = guidIdentifyExecutionId.ToString().ToUpper();
                            }
                            else {
                                // Config-option does not exist or it's not initializable as a Guid
                                // -> Generate a new Guid and use this one for the ExecutionId, whilst standardized to an uppercase-string,
                                // and reflect this new ExecutionId in the WindowsClientConfigOptions
                                executionId = Guid.NewGuid().ToString().ToUpper();
                                // Writing the generated id back means later reads of
                                // WindowsClient-ExecutionId in this process see this same id
                                // rather than none.
                                Config.WindowsClientConfigOptions["WindowsClient-ExecutionId"] = executionId;
                            }
                        }

                        /* Set 'WindowsClientSessionInfo' related information */
                        string browserWindowWindowsClientSessionInfo = null;
                        {
                            // Unlike most checks here, this one also treats an empty value as
                            // absent. An empty option therefore leads to InitializeSession.
                            if (Config.ConfigOptionExistAndIsNotNullOrEmpty("BrowserWindow-WindowsClientSessionInfo")) {
                                // Session information was passed in via the config-option 'BrowserWindow-WindowsClientSessionInfo'
                                // and must be honored.
                                browserWindowWindowsClientSessionInfo = Config.WindowsClientConfigOptions["BrowserWindow-WindowsClientSessionInfo"];
                            }
                            else {
                                // No session information was passed in -> the WindowsClientHelper.InitializeSession-method must be
                                // triggered to initialize the session for the current ExecutionId.
                                browserWindowWindowsClientSessionInfo = new WindowsClientHelper().InitializeSession(executionId);
                            }
                        }

                        /* Modify URL */
                        this.WebBrowserStartUrl = this.ModifyUrl(Config.SelectedServer.Url, browserWindowWindowsClientSessionInfo);

                        /* StatusLabel-Handling: Server */
                        {
                            // TextLibrary supplies the format, with "Server: {0}" as the fallback.
                            // Only the host of the start URL is shown; scheme, port, path and
                            // query are dropped. new Uri throws for a relative or malformed URL,
                            // and that exception ends up in the outer catch and is rethrown.
                            string statusLabelServerInformationText = string.Format(TextLibrary.GetText("BrowserWindow-StatusBarServerInformation", "Server: {0}"), new Uri(this.WebBrowserStartUrl).Host);
                            this.SetStatusStripServerInformation(statusLabelServerInformationText);
                        }

                        /* Chromium settings adjustments */
                        try {
                            // The delegate is posted to the CEF UI thread and not awaited, so this
                            // method carries on at once. Navigation further down may begin before
                            // these preferences are applied. An exception inside the delegate
                            // stays in the returned task instead of reaching the catch below.
                            CefSharp.Cef.UIThreadTaskFactory.StartNew(delegate {
                                // Preference reads and writes go through this browser's request
                                // context, and they are made from the CEF UI thread that CEF
                                // expects for such calls.
                                var requestContext = this.WebBrowser.GetBrowser().GetHost().RequestContext;
                                IList<string> requestContextExtensions;

                                // Libraries
                                // ---------
                                // https://cefsharp.github.io/api/86.0.x/html/M_CefSharp_IRequestContext_CanSetPreference.htm
                                // https://cefsharp.github.io/api/86.0.x/html/M_CefSharp_IRequestContext_GetAllPreferences_1.htm
                                // https://cefsharp.github.io/api/86.0.x/html/M_CefSharp_IRequestContext_GetExtensions.htm
                                // https://cefsharp.github.io/api/86.0.x/html/M_CefSharp_IRequestContext_SetPreference.htm

                                // Connection to proxy
                                // ------
                                if (requestContext.HasPreference("proxy")) {
                                    // In "fixed_servers" mode Chromium sends connections through
                                    // the given proxy server string.
                                    var proxyDict = new Dictionary<string, object>();
                                    proxyDict["mode"] = "fixed_servers";
                                    // SelectedServer.Proxy is read when the delegate actually runs
                                    // on the CEF thread, not when it is posted.
                                    proxyDict["server"] = TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config.SelectedServer.Proxy;
                                    string error;

                                    // SetPreference reports refusal through its return value and
                                    // error text instead of throwing. A refusal is only logged as
                                    // a warning and startup carries on.
                                    if (requestContext.SetPreference("proxy", proxyDict, out error)) {
                                        Logger.Debug(/* "LogId": "1a7a7f820416485fa4cdd10280c113dd" */
                                        "Succeeded to set proxy.");
                                    }
                                    else {
                                        Logger.Warn(/* "LogId": "e3aef30f71ba44dfbc67f56050781db2" */
                                        $"Failed to set proxy. (Error: {error})"
                                        );
                                    }
                                }
                                else {
                                    // When the context lacks the preference, nothing is changed
                                    // and only a warning is logged.
                                    Logger.Warn(/* "LogId": "bdaf4b52fe4c474fbd71e9656855c66c" */
                                    "Failed to set proxy (preference not available)."
                                    );
                                }

                                // Handling of 'File Downloads'
                                // -----------------------------

                                if (requestContext.HasPreference("download_restrictions")) {
                                    string error;
                                    // 3 blocks all downloads. A refused setting is logged and
                                    // otherwise ignored, as with the proxy.
                                    if (requestContext.SetPreference("download_restrictions", 3, out error)) {
                                        Logger.Debug(/* "LogId": "3147f303b73548bd884c6d7c87a21396" */
                                        "Succeeded to set download_restrictions.");
                                    }
                                    else {
                                        Logger.Warn(/* "LogId": "912d93998d0c449d839ee05d11bef94f" */
                                        $"Failed to set download_restrictions. (Error: {error})");
                                    }
                                }
                                else {
                                    Logger.Warn(/* "LogId": "4b0bddbd7c744889a6ad90fd4b730291" */
                                    "Failed to set download_restrictions (preference not available).");
                                }

                                requestContext.GetExtensions(out requestContextExtensions);

                                // Log all available context preferences - "low-level chromium settings"
                                // ----------------------------------------------------------------------
                                // -> "includeDefaults=True" for all preferences, "includeDefaults=False" for user preferences only
                                {
                                    // Null in either local means its option is absent. Each is
                                    // used only to choose which dump to request.
                                    string SettingEnabled = null;
                                    string SettingShowOnlyUserPreferences = null;
                                    if (TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-LogAllChromiumPreferences")) {
                                        SettingEnabled = TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-LogAllChromiumPreferences"];
                                    }
                                    if (TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-LogUserChromiumPreferences")) {
                                        SettingShowOnlyUserPreferences = TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-LogUserChromiumPreferences"];
                                    }

                                    /* Evaluate: "logAll" / "includeDefaults" */
                                    if (TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-LogAllChromiumPreferences")
                                        && TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-LogAllChromiumPreferences"].Equals("True")
                                        || TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-LogUserChromiumPreferences")
                                        && TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-LogUserChromiumPreferences"].Equals("True")) {
                                        // This block is entered only when one of the two options
                                        // equals "True" exactly. These Equals calls are ordinal
                                        // and case-sensitive, unlike the topmost and delayed-load
                                        // checks, so "true" does not turn the dump on.
                                        IDictionary<string, object> preferencesDict = null;

                                        // If both options are "True", the full dump including
                                        // defaults wins and the user-only option has no effect.
                                        if (SettingEnabled != null && SettingEnabled.Equals("True")) {
                                            preferencesDict = requestContext.GetAllPreferences(true);
                                        }
                                        else if (SettingShowOnlyUserPreferences != null && SettingShowOnlyUserPreferences.Equals("True")) {
                                            // Passing false asks for user-set preferences only,
                                            // without Chromium's defaults.
                                            preferencesDict = requestContext.GetAllPreferences(false);
                                        }

                                        StringBuilder allRequestContextPreferences = new StringBuilder();

                                        // preferencesDict is null only if the CefSharp call
                                        // returned null. The else branch then logs a count of
                                        // zero.
                                        if (preferencesDict != null) {
                                            allRequestContextPreferences.AppendLine($"Identified {preferencesDict.Count} low-level Browser Preferences:");

                                            /* Iterate and log all preferences */
                                            foreach (var pair in preferencesDict) {
                                                // A failure on one entry, in CanSetPreference or in
                                                // the formatter, is swallowed so the rest of the
                                                // dump is still built.
                                                try {
                                                    allRequestContextPreferences.AppendLine(/* LogId: "a990af8b6c3943429281d2d2341596d2" */);
                                                    // The formatter gets the pair, whether the context
                                                    // allows that key to be set, and 1 as its third
                                                    // argument. Its output follows the line break just
                                                    // appended.
                                                    allRequestContextPreferences.Append(this.GenerateLoggingStringForChromiumPreferences(pair, requestContext.CanSetPreference(pair.Key), 1));
                                                }
                                                catch (Exception) {
                                                    // no logging activity
                                                }
                                            }
                                        }
                                        else {
                                            // The interpolated literal 0 prints "Identified 0
                                            // low-level Browser Preferences:".
                                            allRequestContextPreferences.AppendLine($"Identified {0} low-level Browser Preferences:");
                                        }

                                        // The whole dump is written as one Verbose entry rather
                                        // than one entry per preference.
                                        Logger.Verbose(allRequestContextPreferences.ToString());
                                    }
                                }
                            });
                        }
                        catch (Exception exception) {
                            // Only failures while posting the delegate land here. They are logged
                            // as a warning and the rest of startup still runs.
                            Logger.Warn(/* "LogId": "4ff1a69021d446feae7dfa36858fc334" */
                            "An Exception occurred while handling low-level chromium settings!", exception);
                        }
                    }
                    else {
                        // WebBrowserStartUrl keeps whatever value it already had. The check below
                        // then decides between navigating to it and showing the local error page.
                        Logger.Error(/* "LogId": "c934d0bd816542698d1cae779e317fbd" */
                        "SelectedService and SelectedServer not provided by SplashWindow!");
                    }

                    /* 'FormBrowserWindow_Shown' activity */
                    if (!string.IsNullOrEmpty(this.WebBrowserStartUrl)) {
                        Logger.DebugFormat(/* "LogId": "f152d17c803d454b94e03826ecffd568", */ "Initiating connection to url '{0}'...", this.WebBrowserStartUrl);

                        // The status text carries the full start URL, while the server label set
                        // above shows only its host.
                        this.StatusStripStatusText.Text = "Loading " + this.WebBrowserStartUrl + " ...";
                        this.StatusStripProgressBar.Step = 10;
                        // Step 10 followed by one PerformStep advances the bar by 10 from its
                        // current value, for example from 0 to 10 on a fresh bar.
                        this.StatusStripProgressBar.PerformStep();

                        /* Determine whether a delayed start of browser-navigation is wanted */
                        {
                            /* Only for bookkeeping purposes: Determine whether the start url was passed to the browser */
                            this.WebBrowserStartUrlPassedToBrowser = false;

                            // When this option equals "True" in any letter case, navigation is not
                            // started here and WebBrowserStartUrlPassedToBrowser stays false.
                            if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-DelayedLoadOnStart-Enabled")
                                && Config.WindowsClientConfigOptions["BrowserWindow-DelayedLoadOnStart-Enabled"].Equals("True", StringComparison.OrdinalIgnoreCase)) {
                                Logger.DebugFormat(/* "LogId": "d71e433c93814e2ab81ac14230468481", */ "Option 'DelayedLoadOnStart' is enabled. -> Don't initiate load");
                            }
                            else {
                                Logger.DebugFormat(/* "LogId": "604ff8ae1c4643c386a919aa3d8259c5", */ "Option 'DelayedLoadOnStart' is disabled. -> Initiate load.");
                                bool navigationInitiated;
                                // InitiateNavigation reports through its out parameter whether
                                // navigation was actually started. "StartupUrl" is its second
                                // argument for this call.
                                this.InitiateNavigation(this.WebBrowserStartUrl, "StartupUrl", out navigationInitiated);
                                // The flag records the call's reported result, not just that
                                // navigation was attempted.
                                this.WebBrowserStartUrlPassedToBrowser = navigationInitiated;
                            }
                        }
                    }
                    else {
                        Logger.Error(/* "LogId": "186f659a18714906a85073ede3023a95", */ "Failed to identify 'WebBrowserStartUrl'!");
                        // With no start URL, no server is contacted, and GenerateLocalHtml is
                        // asked for the "FailedToIdentifyRespondingServer" content with no extra
                        // argument.
                        this.GenerateLocalHtml("FailedToIdentifyRespondingServer", null);
                    }

                    // Update makes any pending invalidated areas of the browser control, and then
                    // of the form, paint synchronously.
                    this.WebBrowser.Update();
                    this.Update();

                    // DoEvents processes queued messages right away. Windows Forms timer Ticks
                    // started above can therefore run here, before FormStatus changes, and may
                    // observe "Showing".
                    Application.DoEvents();
                    this.FormStatus = "Shown";

                    // Reached only when every step above returned normally.
                    tracer.Success();
                }
                catch (Exception exception) {
                    // Any exception no step caught is logged and rethrown with its original stack.
                    // FormStatus stays "Showing" and tracer.Success is skipped.
                    Logger.Error(/* "LogId": "51c2d77a97ab4e829f53c4acc6dfafa2" */ "An Exception occurred!", exception);
                    throw;
                }
            }
        }
        #endregion // FormBrowserWindow_Shown
    }
}

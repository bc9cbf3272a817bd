using System;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using TeltaNia.Common.Config;
using TeltaNia.Common.HardwareAPI;
using TeltaNia.Common.Util;
using log4net;
using log4net.Core;
using log4net.Util;
using System.Security.Cryptography;
using System.Text;
using System.Security.Policy;
using System.Web;
using ConfigSource = TeltaNia.Common.Config.ConfigBase.ConfigSource;

namespace TeltaNia.Common.Logging
{
    /// <summary>
    /// Implementation of the <see cref="IALog"/> interface suitable
    /// for use with Log4Net framework
    /// </summary>
    /// <remarks>
    /// This is the implementation of the <see cref="ILog"/>
    /// interface. Applications should not use this class directly.
    /// Instead obtain the logger through <see cref="IALog"/>.
    /// </remarks>
    ///
    /// <example>
    ///     IALog cLog = ALog.GetLogger(MethodBase.GetCurrentMethod().GetType());
    ///     cLog.Verbose("Hello");
    /// </example>
    public class ALogImpl : LogImpl, IALog
    {
        /// <summary>
        /// Stacks Name Context ID
        /// </summary>
        public const string StacksNdc = "NDC";

        // -----------------------
        // ConfigurationStore
        // -----------------------
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ConfigSource zConfigurationStore;

        private ConfigSource ConfigurationStore
        {
            [DebuggerStepThrough]
            get
            {
                // An uninitialised store is mapped to Default on first read, so the getter never
                // returns Uninitialized.
                if (zConfigurationStore == ConfigSource.Uninitialized)
                {
                    zConfigurationStore = ConfigSource.Default;
                }

                return zConfigurationStore;
            }

            [DebuggerStepThrough]
            set
            {
                zConfigurationStore = value;
            }
        }

        /// <summary>
        /// Public method to set the ConfigurationStore value
        /// </summary>
        /// <param name="_ConfigurationStore"></param>
        public void SetConfigurationStore(ConfigSource _ConfigurationStore)
        {
            ConfigurationStore = _ConfigurationStore;
        }

        /// <summary>
        /// Push a " " on to the thread NDC
        /// </summary>
        public void IndentOnThread()
        {
            // Each call adds one NDC entry, so the indentation depth equals the number of calls
            // minus the unindents.
            ThreadContext.Stacks[StacksNdc].Push(" ");
        }

        /// <summary>
        /// Pop a value from the thread NDC
        /// </summary>
        public void UnIndentOnThread()
        {
            ThreadContextStack lStack = ThreadContext.Stacks[StacksNdc];

            // We don't want to pop the context stack empty!
            if (lStack.Count > 1)
            {
                lStack.Pop();
            }
        }

        /// <summary>
        /// Clear the thread NDC
        /// </summary>
        public void ClearIndentOnThread()
        {
            ThreadContext.Stacks[StacksNdc].Clear();
            // After clearing, one empty entry is pushed back, giving the base that
            // UnIndentOnThread never pops.
            ThreadContext.Stacks[StacksNdc].Push("");
        }

        /// <summary>
        /// Log an 'isError' message
        /// </summary>
        /// <param name="assertion"></param>
        /// <param name="_Message"></param>
        public void Assert(bool assertion, object _Message)
        {
            // A message is logged at Error only when the assertion is false; a true assertion
            // writes nothing.
            if (!assertion)
            {
                Logger.Log(ThisDeclaringType, log4net.Core.Level.Error, _Message, null);
            }
        }

        /// <summary>
        /// Log a Message object with the given level.
        /// </summary>
        /// <param name="_Level">Is the <see cref="Level"/> of this message as defined in <see cref="Level"/></param>
        /// <param name="_Message">Is the object to log.</param>
        /// <param name="_Exception">Is an exception tot log as well.</param>
        public void Log(Level _Level, object _Message, Exception _Exception)
        {
            if (IsEnabledFor(_Level))
            {
                // The library's own Level is checked here, including the QA signature, and log4net
                // receives its SuperLevel.
                Logger.Log(ThisDeclaringType, _Level.SuperLevel, _Message, _Exception);
            }
        }

        /// <summary>
        /// Log a Message object with the given level.
        /// </summary>
        /// <param name="_Level">Is the <see cref="Level"/> of this message as defined in <see cref="Level"/></param>
        /// <param name="_Message">Is the object to log.</param>
        public void Log(Level _Level, object _Message)
        {
            if (IsEnabledFor(_Level))
                Logger.Log(ThisDeclaringType, _Level.SuperLevel, _Message, null);
        }

        /// <summary>
        /// Gets the underlying ILogger implementation
        /// </summary>
        /// <remarks>
        /// This method will be reimplemented in this derieved class
        /// to ensure that the new Thread is named uniquely
        /// </remarks>
        public override ILogger Logger
        {
            get
            {
                // The header block, the counter reset and the aggregation reset run only when
                // NameNewThread reports true. Other calls just return the base logger.
                if (ALogUtil.NameNewThread())
                {
                    // Get the File Version (DLL) for a bit of extra context.
                    var lExecutingAssembly = Assembly.GetAssembly(GetType());
                    // When the assembly has no file version attribute, the header shows "unknown"
                    // rather than failing.
                    var lFileVersionAttribute = AssemblyInfoUtil<AssemblyFileVersionAttribute>.GetAttribute(lExecutingAssembly);
                    string lFileVersion = "unknown";
                    if (lFileVersionAttribute != null)
                    {
                        lFileVersion = lFileVersionAttribute.Version;
                    }

                    // The thread context is initialised before the header text reads the thread
                    // name, so the name shown is the one set by that step.
                    ALogUtil.InitThreadContext();

                    // The start time is in UTC with seven fractional digits (100 ns ticks), so
                    // headers from different threads can be ordered exactly.
                    string lLogEventText =
                        $"****** New Thread, name: {System.Threading.Thread.CurrentThread.Name}, process id: {Process.GetCurrentProcess().Id}, Starttime:[{DateTimeOffset.UtcNow:yyyy-MM-dd HH:mm:ss.fffffff}] (UTC), FileVersion: {lFileVersion}";

                    // Before the first log for each thread, log a little header
                    // to help the reader and what is run and holds
                    // session alive timers.
                    ThreadContext.Properties["WebEventCount"] = 0;

                    // base.Logger is used here, not this.Logger, so that writing the header does
                    // not re-enter this getter.
                    base.Logger.Log(ThisDeclaringType, log4net.Core.Level.Debug, lLogEventText, null);

                    // Reset Extended Index
                    zExtendedIndex = 0;

                    // Reset
                    AggregateLogHandler.Instance = null;
                }

                return base.Logger;
            }
        }

        /// <summary>
        /// Cheap Way so Log4Net Hierachies can be brought up without
        /// trying to create HttpContext references
        /// in <see cref="ALogRepo"/>
        /// </summary>
        /// <returns></returns>
        public string GetLogReference()
        {
            var lLogName = Logger.Name;

            // A non-empty GlobalLogReference thread property takes precedence over the thread
            // name. The thread name may be null if none was set.
            if (!string.IsNullOrEmpty(ThreadContext.Properties["GlobalLogReference"] as string))
            {
                return ThreadContext.Properties["GlobalLogReference"].ToString();
            }

            return System.Threading.Thread.CurrentThread.Name;
        }

        /// <summary>
        /// Initialize the single Aggregation log we used primarily for Web Requests...
        /// </summary>
        /// <param name="_ConfigurationStore"></param>
        /// <param name="_LogLevel"></param>
        /// <param name="_UnconditionalFlush"></param>
        /// <param name="_IsDirty"></param>
        /// <param name="_IncludeTimeInformation"></param>
        /// <param name="_Separator"></param>
        /// <param name="_SessionId"></param>
        public void InitializeLogAggregation(ConfigSource _ConfigurationStore, string _LogLevel, bool _UnconditionalFlush, bool _IsDirty, bool _IncludeTimeInformation, string _Separator, string _SessionId)
        {
            // The name "default" matches the one used by the Set* overloads that take no log name.
            AggregateLogHandler.Instance.Initialize("default", _ConfigurationStore, _LogLevel, _UnconditionalFlush, _IsDirty, _IncludeTimeInformation, _Separator, _SessionId);
        }

        /// <summary>
        /// Set up an Aggregation (named) log with the minimum parameters:
        /// </summary>
        /// <param name="_LogName"> of the log - meant to support multiple concurrent aggregation logs</param>
        /// <param name="_ConfigurationStore"></param>
        /// <param name="_LogLevel"></param>
        /// <param name="_UnconditionalFlush"></param>
        /// <param name="_IsDirty"></param>
        /// <param name="_IncludeTimeInformation"></param>
        /// <param name="_Separator"></param>
        /// <param name="_SessionId"></param>
        public void InitializeLogAggregation(string _LogName, ConfigSource _ConfigurationStore, string _LogLevel, bool _UnconditionalFlush, bool _IsDirty, bool _IncludeTimeInformation, string _Separator, string _SessionId)
        {
            AggregateLogHandler.Instance.Initialize(_LogName, _ConfigurationStore, _LogLevel, _UnconditionalFlush, _IsDirty, _IncludeTimeInformation, _Separator, _SessionId);
        }

        /// <summary>
        /// Aggregate a Key/value in a log identified by thread name
        /// </summary>
        /// <param name="_InformationId"></param>
        /// <param name="_Format"></param>
        /// <param name="_Args"></param>
        public void AggregateKey(string _InformationId, string _Format, params object[] _Args)
        {
            // Ignore the Culture of the Caller for some consistency
            var lMessage = new SystemStringFormat(CultureInfo.InvariantCulture,
                    _Format, _Args)
                .ToString();

            // A null or empty id adds an unkeyed line; otherwise the line is stored under the id.
            if (string.IsNullOrEmpty(_InformationId))
            {
                AggregateLogHandler.Instance.Add(lMessage);
            }
            else
            {
                AggregateLogHandler.Instance.Add(_InformationId, lMessage);
            }
        }

        /// <summary>
        /// Last chance to set a common configuration store before the logger is created...
        /// </summary>
        /// <param name="_ConfigurationStore"></param>
        public void SetAggregateConfigurationStore(ConfigSource _ConfigurationStore)
        {
            AggregateLogHandler.Instance.SetConfigurationStore("default", _ConfigurationStore);
        }

        /// <summary>
        /// Last chance to set a common configuration store before the logger is created...
        /// </summary>
        /// <param name="_LogName"></param>
        /// <param name="_ConfigurationStore"></param>
        public void SetAggregateConfigurationStore(string _LogName, ConfigSource _ConfigurationStore)
        {
            AggregateLogHandler.Instance.SetConfigurationStore(_LogName, _ConfigurationStore);
        }

        /// <summary>
        /// Set the Is Dirty flag of an existing log...
        /// </summary>
        /// <param name="_LogIsDirty"></param>
        public void SetAggregateLogIsDirty(bool _LogIsDirty)
        {
            AggregateLogHandler.Instance.SetLogIsDirty("default", _LogIsDirty);
        }

        /// <summary>
        /// Set the Is Dirty flag of an existing log...
        /// </summary>
        /// <param name="_LogName"></param>
        /// <param name="_LogIsDirty"></param>
        public void SetAggregateLogIsDirty(string _LogName, bool _LogIsDirty)
        {
            AggregateLogHandler.Instance.SetLogIsDirty(_LogName, _LogIsDirty);
        }

        /// <summary>
        /// Set Log Start Time...
        /// </summary>
        /// <param name="_StartTime"></param>
        public void SetAggregateStartTime(DateTime _StartTime)
        {
            AggregateLogHandler.Instance.SetStartTime("default", _StartTime);
        }

        /// <summary>
        /// Set Log Start Time...
        /// </summary>
        /// <param name="_LogName"></param>
        /// <param name="_StartTime"></param>
        public void SetAggregateStartTime(string _LogName, DateTime _StartTime)
        {
            AggregateLogHandler.Instance.SetStartTime(_LogName, _StartTime);
        }

        /// <summary>
        /// Set the Log Level for Aggregation (default) log (and the Instance)
        /// </summary>
        /// <param name="_LogLevel"></param>
        public void SetAggregateLogLevel(Level _LogLevel)
        {
            AggregateLogHandler.Instance.SetLogLevel("default", _LogLevel);
        }

        /// <summary>
        /// Set the Log Level for Aggregation (named) log (and the Instance)
        /// </summary>
        /// <param name="_LogName"></param>
        /// <param name="_LogLevel"></param>
        public void SetAggregateLogLevel(string _LogName, Level _LogLevel)
        {
            AggregateLogHandler.Instance.SetLogLevel(_LogName, _LogLevel);
        }

        /// <summary>
        /// Set the Log Level for Aggregation (default) log (and the Instance)
        /// </summary>
        /// <param name="_LogLevel"></param>
        public void SetAggregateLogLevel(string _LogLevel)
        {
            AggregateLogHandler.Instance.SetLogLevel("default", _LogLevel);
        }

        /// <summary>
        /// Set the Log Level for Aggregation (named) log (and the Instance)
        /// </summary>
        /// <param name="_LogName"></param>
        /// <param name="_LogLevel"></param>
        public void SetAggregateLogLevel(string _LogName, string _LogLevel)
        {
            AggregateLogHandler.Instance.SetLogLevel(_LogName, _LogLevel);
        }

        /// <summary>
        /// Set The Log Header for Aggregation (default) log (and of course, the Instance)
        /// </summary>
        /// <param name="_LogHeader"></param>
        public void SetAggregateLogHeader(string _LogHeader)
        {
            AggregateLogHandler.Instance.SetLogHeader("default", _LogHeader);
        }

        /// <summary>
        /// Set The Log Header for Aggregation (named) log (and of course, the Instance)
        /// </summary>
        /// <param name="_LogName"></param>
        /// <param name="_LogHeader"></param>
        public void SetAggregateLogHeader(string _LogName, string _LogHeader)
        {
            AggregateLogHandler.Instance.SetLogHeader(_LogName, _LogHeader);
        }

        /// <summary>
        /// Set the Separator for Aggregation (default) log (and the Instance)
        /// </summary>
        /// <param name="_Separator"></param>
        public void SetAggregateSeparator(string _Separator)
        {
            AggregateLogHandler.Instance.SetSeparator("default", _Separator);
        }

        /// <summary>
        /// Set the Separator for Aggregation (named) log (and the Instance)
        /// </summary>
        /// <param name="_LogName"></param>
        /// <param name="_Separator"></param>
        public void SetAggregateSeparator(string _LogName, string _Separator)
        {
            AggregateLogHandler.Instance.SetSeparator(_LogName, _Separator);
        }

        /// <summary>
        /// Set whether to Include the time (default) log (and the Instance)
        /// </summary>
        /// <param name="_IncludeTimeInformation"></param>
        public void SetAggregateIncludeTimeInformation(bool _IncludeTimeInformation)
        {
            AggregateLogHandler.Instance.SetIncludeTimeInformation("default", _IncludeTimeInformation);
        }

        /// <summary>
        /// Set whether to include time Aggregation (named) log (and the Instance)
        /// </summary>
        /// <param name="_LogName"></param>
        /// <param name="_IncludeTimeInformation"></param>
        public void SetAggregateIncludeTimeInformation(string _LogName, bool _IncludeTimeInformation)
        {
            AggregateLogHandler.Instance.SetIncludeTimeInformation(_LogName, _IncludeTimeInformation);
        }

        /// <summary>
        /// Set whether to do an unconditional flush (default) log (and the Instance)
        /// </summary>
        /// <param name="_UnconditionalFlush"></param>
        public void SetAggregateUnconditionalFlush(bool _UnconditionalFlush)
        {
            AggregateLogHandler.Instance.SetUnconditionalFlush("default", _UnconditionalFlush);
        }

        /// <summary>
        /// Set The (named) unconditional flush for Aggregation log (and of course, the Instance)
        /// </summary>
        /// <param name="_LogName"></param>
        /// <param name="_UnconditionalFlush"></param>
        public void SetAggregateUnconditionalFlush(string _LogName, bool _UnconditionalFlush)
        {
            AggregateLogHandler.Instance.SetUnconditionalFlush(_LogName, _UnconditionalFlush);
        }

        /// <summary>
        /// Add/Append a Line to the Aggregate Log...
        /// </summary>
        /// <param name="_Format"></param>
        /// <param name="_Args"></param>
        public void Aggregate(string _Format, params object[] _Args)
        {
            // Ignore the Culture of the Caller for some consistency
            var lMessage = new SystemStringFormat(CultureInfo.InvariantCulture,
                    _Format, _Args)
                .ToString();

            AggregateLogHandler.Instance.Add(lMessage);
        }

        /// <summary>
        /// Add/Append a Line to the named Aggregate Log...
        /// </summary>
        /// <param name="_LogName"></param>
        /// <param name="_Format"></param>
        /// <param name="_Args"></param>
        public void AggregateToNamedLog(string _LogName, string _Format, params object[] _Args)
        {
            // Ignore the Culture of the Caller for some consistency
            var lMessage = new SystemStringFormat(CultureInfo.InvariantCulture,
                    _Format, _Args)
                .ToString();

            AggregateLogHandler.Instance.AddToNamedLog(_LogName, lMessage);
        }

        public void AggregateInfo(string _Format, params object[] _Args)
        {
            // Unlike Aggregate, this variant adds the line only when Info is enabled for this
            // logger. The formatting cost is also skipped when it is off.
            if (IsEnabledFor(Level.Info))
            {
                // Ignore the Culture of the Caller for some consistency
                var lMessage = new SystemStringFormat(CultureInfo.InvariantCulture,
                        _Format, _Args)
                    .ToString();

                AggregateLogHandler.Instance.Add(lMessage);
            }
        }

        public void AggregateInfoToNamedLog(string _LogName, string _Format, params object[] _Args)
        {
            if (IsEnabledFor(Level.Info))
            {
                // Ignore the Culture of the Caller for some consistency
                var lMessage = new SystemStringFormat(CultureInfo.InvariantCulture,
                        _Format, _Args)
                    .ToString();

                AggregateLogHandler.Instance.AddToNamedLog(_LogName, lMessage);
            }
        }

        public void AggregateDebug(string _Format, params object[] _Args)
        {
            if (IsEnabledFor(Level.Debug))
            {
                // Ignore the Culture of the Caller for some consistency
                var lMessage = new SystemStringFormat(CultureInfo.InvariantCulture,
                        _Format, _Args)
                    .ToString();

                AggregateLogHandler.Instance.Add(lMessage);
            }
        }

        public void AggregateDebugToNamedLog(string _LogName, string _Format, params object[] _Args)
        {
            if (IsEnabledFor(Level.Debug))
            {
                // Ignore the Culture of the Caller for some consistency
                var lMessage = new SystemStringFormat(CultureInfo.InvariantCulture,
                        _Format, _Args)
                    .ToString();

                AggregateLogHandler.Instance.AddToNamedLog(_LogName, lMessage);
            }
        }

        public void AggregateVerbose(string _Format, params object[] _Args)
        {
            if (IsEnabledFor(Level.Verbose))
            {
                // Ignore the Culture of the Caller for some consistency
                var lMessage = new SystemStringFormat(CultureInfo.InvariantCulture,
                        _Format, _Args)
                    .ToString();

                AggregateLogHandler.Instance.Add(lMessage);
            }
        }

        public void AggregateVerboseToNamedLog(string _LogName, string _Format, params object[] _Args)
        {
            if (IsEnabledFor(Level.Verbose))
            {
                // Ignore the Culture of the Caller for some consistency
                var lMessage = new SystemStringFormat(CultureInfo.InvariantCulture,
                        _Format, _Args)
                    .ToString();

                AggregateLogHandler.Instance.AddToNamedLog(_LogName, lMessage);
            }
        }

        /// <summary>
        /// The request method and URL are stored under the key "URL". A null context throws on the
        /// Request access.
        /// </summary>
        public void Aggregate(HttpContext _HttpContext)
        {
            var lDetail = new SystemStringFormat(CultureInfo.InvariantCulture,
                    "{0} {1}", _HttpContext.Request.RequestType, _HttpContext.Request.Url)
                .ToString();

            AggregateLogHandler.Instance.Add("URL", lDetail);
        }

        public void AggregateToNamedLog(string _LogName, HttpContext _HttpContext)
        {
            var lDetail = new SystemStringFormat(CultureInfo.InvariantCulture,
                    "{0} {1}", _HttpContext.Request.RequestType, _HttpContext.Request.Url)
                .ToString();

            AggregateLogHandler.Instance.AddToNamedLog(_LogName, "URL", lDetail);
        }

        public void AggregateFlush(IALog _Logger)
        {
            // The external logger is set before the flush, so the output goes through the logger
            // passed in.
            AggregateLogHandler.Instance.ExternalLogger = _Logger;

            // Default Log
            AggregateLogHandler.Instance.Flush("");
        }

        public void AggregateFlush(IALog _Logger, string _LogName)
        {
            AggregateLogHandler.Instance.ExternalLogger = _Logger;

            AggregateLogHandler.Instance.Flush(_LogName);
        }

        /// <summary>
        /// This form of debug (with a label) was meant to mirror IThreadLog's form
        /// For IThreadLog Label=SPID, level may differ, and additional property info 
        /// is needed...
        /// </summary>
        /// <param name="_Label"></param>
        /// <param name="_Message"></param>
        public void Debug(string _Label, object _Message)
        {
            // There is no enabled check here, so filtering is left to log4net. The output looks
            // like "Label: 'message'".
            Logger.Log(ThisDeclaringType, Level.Debug.SuperLevel, $"{_Label}: '{_Message}'", null);
        }

        public void Trace(string _Label, object _Message)
        {
            Logger.Log(ThisDeclaringType, Level.Trace.SuperLevel, $"{_Label}: '{_Message}'", null);
        }

        /// <summary>
        /// Logs Trace Level...
        /// </summary>
        /// <param name="_Message"></param>
        public void Trace(object _Message)
        {
            Logger.Log(ThisDeclaringType, Level.Trace.SuperLevel, _Message, null);
        }

        /// <summary>
        /// Logs Trace Level...
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_Exception"></param>
        public void Trace(object _Message, Exception _Exception)
        {
            Logger.Log(ThisDeclaringType, Level.Trace.SuperLevel, _Message, _Exception);
        }

        /// <summary>
        /// Writes a formatted message at the Trace event level if
        /// Trace events are enabled.
        /// </summary>
        /// <param name="format"></param>
        /// <param name="args"></param>
        public void TraceFormat(string format, params object[] args)
        {
            // The check comes first so that no format object is built when Trace is off.
            if (IsTraceEnabled)
                Logger.Log(ThisDeclaringType, Level.Trace.SuperLevel, new SystemStringFormat(CultureInfo.InvariantCulture,
                    format, args), null);
        }

        /// <summary>
        /// Writes a formatted message at the Trace event level if
        /// Trace events are enabled.
        /// </summary>
        /// <param name="format"></param>
        /// <param name="arg0"></param>
        public void TraceFormat(string format, object arg0)
        {
            if (IsTraceEnabled)
                Logger.Log(ThisDeclaringType, Level.Trace.SuperLevel, new SystemStringFormat(CultureInfo.InvariantCulture,
                    format, new[] { arg0 }), null);
        }

        /// <summary>
        /// Writes a formatted message at the Trace event level if
        /// Trace events are enabled.
        /// </summary>
        /// <param name="format"></param>
        /// <param name="arg0"></param>
        /// <param name="arg1"></param>
        public void TraceFormat(string format, object arg0, object arg1)
        {
            if (IsTraceEnabled)
                Logger.Log(ThisDeclaringType, Level.Trace.SuperLevel, new SystemStringFormat(CultureInfo.InvariantCulture,
                    format, new[] { arg0, arg1 }), null);
        }

        /// <summary>
        /// Writes a formatted message at the Trace event level if
        /// Trace events are enabled.
        /// </summary>
        /// <param name="format"></param>
        /// <param name="arg0"></param>
        /// <param name="arg1"></param>
        /// <param name="arg2"></param>
        public void TraceFormat(string format, object arg0, object arg1, object arg2)
        {
            if (IsTraceEnabled)
                Logger.Log(ThisDeclaringType, Level.Trace.SuperLevel, new SystemStringFormat(CultureInfo.InvariantCulture,
                    format, new[] { arg0, arg1, arg2 }), null);
        }

        /// <summary>
        /// Writes a formatted message at the Trace event level if
        /// Trace events are enabled.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="format"></param>
        /// <param name="args"></param>
        public void TraceFormat(IFormatProvider provider, string format, params object[] args)
        {
            // This uses the caller's provider instead of the invariant culture used by the other
            // overloads.
            if (IsTraceEnabled)
                Logger.Log(ThisDeclaringType, Level.Trace.SuperLevel, new SystemStringFormat(provider, format, args), null);
        }

        public bool IsTraceEnabled => IsEnabledFor(Level.Trace);

        public void Finer(string _Label, object _Message)
        {
            Logger.Log(ThisDeclaringType, Level.Finer.SuperLevel, $"{_Label}: '{_Message}'", null);
        }

        /// <summary>
        /// Logs Finer Level...
        /// </summary>
        /// <param name="_Message"></param>
        public void Finer(object _Message)
        {
            Logger.Log(ThisDeclaringType, Level.Finer.SuperLevel, _Message, null);
        }

        public bool IsFinerEnabled => IsEnabledFor(Level.Finer);

        public void Verbose(string _Label, object _Message)
        {
            Logger.Log(ThisDeclaringType, Level.Verbose.SuperLevel, $"{_Label}: '{_Message}'", null);
        }

        /// <summary>
        /// Logs Verbose Level...
        /// </summary>
        /// <param name="_Message"></param>
        public void Verbose(object _Message)
        {
            Logger.Log(ThisDeclaringType, Level.Verbose.SuperLevel, _Message, null);
        }

        /// <summary>
        /// Logs Verbose Level...
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_Exception"></param>
        public void Verbose(object _Message, Exception _Exception)
        {
            Logger.Log(ThisDeclaringType, Level.Verbose.SuperLevel, _Message, _Exception);
        }

        /// <summary>
        /// Writes a formatted message at the Verbose event level if
        /// Verbose events are enabled.
        /// </summary>
        /// <param name="format"></param>
        /// <param name="args"></param>
        public void VerboseFormat(string format, params object[] args)
        {
            if (IsVerboseEnabled)
                Logger.Log(ThisDeclaringType, Level.Verbose.SuperLevel, new SystemStringFormat(CultureInfo.InvariantCulture,
                    format, args), null);
        }

        /// <summary>
        /// Writes a formatted message at the Verbose event level if
        /// Verbose events are enabled.
        /// </summary>
        /// <param name="format"></param>
        /// <param name="arg0"></param>
        public void VerboseFormat(string format, object arg0)
        {
            if (IsVerboseEnabled)
                Logger.Log(ThisDeclaringType, Level.Verbose.SuperLevel, new SystemStringFormat(CultureInfo.InvariantCulture,
                    format, new[] { arg0 }), null);
        }

        /// <summary>
        /// Writes a formatted message at the Verbose event level if
        /// Verbose events are enabled.
        /// </summary>
        /// <param name="format"></param>
        /// <param name="arg0"></param>
        /// <param name="arg1"></param>
        public void VerboseFormat(string format, object arg0, object arg1)
        {
            if (IsVerboseEnabled)
                Logger.Log(ThisDeclaringType, Level.Verbose.SuperLevel, new SystemStringFormat(CultureInfo.InvariantCulture,
                    format, new[] { arg0, arg1 }), null);
        }

        /// <summary>
        /// Writes a formatted message at the Verbose event level if
        /// Verbose events are enabled.
        /// </summary>
        /// <param name="format"></param>
        /// <param name="arg0"></param>
        /// <param name="arg1"></param>
        /// <param name="arg2"></param>
        public void VerboseFormat(string format, object arg0, object arg1, object arg2)
        {
            if (IsVerboseEnabled)
                Logger.Log(ThisDeclaringType, Level.Verbose.SuperLevel, new SystemStringFormat(CultureInfo.InvariantCulture,
                    format, new[] { arg0, arg1, arg2 }), null);
        }
        /// <summary>
        /// Writes a formatted message at the Verbose event level if
        /// Verbose events are enabled.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="format"></param>
        /// <param name="args"></param>
        public void VerboseFormat(IFormatProvider provider, string format, params object[] args)
        {
            if (IsVerboseEnabled)
                Logger.Log(ThisDeclaringType, Level.Verbose.SuperLevel, new SystemStringFormat(provider, format, args), null);
        }

        public bool IsVerboseEnabled => IsEnabledFor(Level.Verbose);

        public void WriteLog(string _RequestId, string _Message, Level _Level, Exception _Ex)
        {
            // A null message is turned into "" so that EndsWith below cannot throw.
            if (string.IsNullOrEmpty(_Message))
            {
                _Message = "";
            }

            // The exception marker is appended only when the message does not already end in a
            // newline. An empty message becomes just a newline, then "EXCEPTION:" and a newline.
            if (_Ex != null && !_Message.EndsWith(Environment.NewLine))
            {
                _Message = _Message + Environment.NewLine + "EXCEPTION:" + Environment.NewLine;
            }

            Log(_Level, _Message, _Ex);
        }

        public void WriteLog(string _RequestId, string _Message, Level _Level)
        {
            Log(_Level, _Message);
        }

        public void WriteLog(string _Message, Level _Level, Exception _Ex)
        {
            if (string.IsNullOrEmpty(_Message))
            {
                _Message = "";
            }

            if (_Ex != null && !_Message.EndsWith(Environment.NewLine))
            {
                _Message = _Message + Environment.NewLine + "EXCEPTION:" + Environment.NewLine;
            }

            Log(_Level, _Message, _Ex);
        }

        public void WriteLog(string _Message, Level _Level)
        {
            Log(_Level, _Message);
        }

        /// <summary>
        /// Default is false, even if set.
        /// </summary>
        public bool IsQaEnabled
        {
            [DebuggerStepThrough]
            get
            {
                // With the default config value "disabled" (8 characters), the check against an
                // 88-character hash fails. QA therefore stays off until a matching code is
                // configured, even if log4net is set to allow the level.
                return IsEnabledFor(Level.Qa);
            }
        }

        public void QA(string _Message)
        {
            if (IsEnabledFor(Level.Qa))
            {
                // This is reached only when the level is enabled and the daily QA code matches.
                Logger.Log(ThisDeclaringType, Level.Qa.SuperLevel, _Message, null);
            }
        }

        public void QA(string _Label, string _Message)
        {
            if (IsEnabledFor(Level.Qa))
            {
                Logger.Log(ThisDeclaringType, Level.Qa.SuperLevel, _Label + ": '" + _Message + "'", null);
            }
        }

        public void QA(string _Message, Exception _Ex)
        {
            if (IsEnabledFor(Level.Qa))
            {
                Logger.Log(ThisDeclaringType, Level.Qa.SuperLevel, _Message, _Ex);
            }
        }

        /// <summary>
        /// The constructor is internal, so instances come from the library's logger factory, not
        /// from callers.
        /// </summary>
        internal ALogImpl(ILogger logger) : base(logger)
        {
            // Base class does ALL the events...
        }

        [DebuggerStepThrough]
        public virtual bool IsEnabledFor(Level level)
        {
            // A null level returns false. Otherwise the underlying log4net level decides, and Qa
            // additionally needs a valid daily code.
            if (null != level && Logger.IsEnabledFor(level.SuperLevel))
            {
                //  Special Case Log includes just a little more...
                if (level.Equals(Level.Qa))
                {
                    // Qa is the only level whose enabled state depends on the signed code as well
                    // as the log4net configuration.
                    return IsQaSigned;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Hard Case - Must have the corrrect publicKey AND the DATE
        /// has to falls within the day specified... truth be told, this is a little
        /// more secure than other cases, but since credit card numbers aren't involved,
        /// i'm good with it...
        /// </summary>
        [DebuggerStepThrough]
        public static string ComputeQAHash(string _Source)
        {
            // The source string is encoded as UTF-16 little-endian (Encoding.Unicode) before
            // hashing. Any tool that produces the expected QA code must encode the same text the
            // same way, or the Base64 strings will never match.
            byte[] lTimestampBytes = Encoding.Unicode.GetBytes(_Source);

            SHA512CryptoServiceProvider sha256 = new SHA512CryptoServiceProvider();

            // SHA-512 yields 64 bytes, which Base64 renders as 88 characters. So a configured
            // value of any other length can never pass the comparison in QaCheckHash.
            return Convert.ToBase64String(sha256.ComputeHash(lTimestampBytes));
        }

        [DebuggerStepThrough]
        private static bool QaCheckHash(string _QaHash)
        {
            string publicKey = string.Empty;
            // Every host evidence item is scanned and the last StrongName seen supplies the key.
            // If the assembly carries no strong name, publicKey stays empty and the hash is built
            // with nothing after the second "@".
            foreach (object host in EnumHelper<Assembly>.GetEnumerable(Assembly.GetExecutingAssembly().Evidence.GetHostEnumerator()))
            {
                if (host is StrongName sn)
                {
                    publicKey = sn.PublicKey.ToString();
                }
            }

            // The hardware id is part of the hash, so a code computed on one machine fails on
            // another even on the same day.
            string lHardwareId = CPU.GetCpuID();
            // The hashed text is "<cpu id>@<UTC date yyyy-MM-dd>@<public key>". The code is
            // therefore tied to one machine and one UTC calendar day, and it changes at UTC
            // midnight, not local midnight. The invariant culture keeps the date digits and
            // separators fixed whatever the thread culture is.
            string hash = ComputeQAHash(lHardwareId + "@" + DateTime.UtcNow.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "@" + publicKey);

            // If the hash display in the find of the extracted file is this same value, we're good...
            return hash.Equals(_QaHash);
        }

        internal void Log(Type _CallerStackBoundaryDeclaringType, Level _Level, object _Message, Exception _Exception)
        {
            if (IsEnabledFor(_Level))
            {
                // The caller's type is passed as the stack boundary, so log4net location info
                // points at the caller's frame rather than at this class.
                Logger.Log(_CallerStackBoundaryDeclaringType, _Level.SuperLevel, _Message, _Exception);
            }
        }

        internal void Log(Type _CallerStackBoundaryDeclaringType, log4net.Core.Level _Level, object _Message, Exception _Exception)
        {
            if (Logger.IsEnabledFor(_Level))
            {
                // This overload takes a log4net level directly. It checks only the log4net
                // configuration, not the QA rule, and prefixes "****" to the message.
                Logger.Log(_CallerStackBoundaryDeclaringType, _Level, "****" + _Message, _Exception);
            }
        }

        /// <summary>
        /// We intend to have thread LogNames that are simply the same as the current
        /// thread mixed in with some other runtime details.  In Server Edition, modules
        /// are being "renamed" on a per request basis, since that fits into the high level
        /// goal of CF-4 modularity.
        /// 
        /// To make the Extended reference more clear, cycle through 'A' to 'Y', then '#'.
        /// </summary>
        /// <returns></returns>
        public string GetLogReferenceExtended()
        {
            // The post-increment means the first call on a thread uses 0. Calls 0..24 map to
            // 'A'..'Y' (65 is 'A', 65+24 is 'Y'), and from the 26th call on every suffix is '#'.
            // For example, a thread named "W7" gives "W7A", "W7B", ... "W7Y", "W7#", "W7#".
            int lLogLetter = zExtendedIndex++;
            char lExtendedChar = '#';
            if (lLogLetter < 25)
            {
                lExtendedChar = (char)(lLogLetter + 65);
            }
            return $"{GetLogReference()}{lExtendedChar}";
        }

        /// <summary>
        /// ThreadStatic gives each thread its own counter, starting at 0. The Logger getter sets it
        /// back to 0 when a new thread header is written.
        /// </summary>
        [ThreadStatic]
        private static int zExtendedIndex;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static bool zIsQaSigned = false;

        private static bool IsQaSigned
        {
            [DebuggerStepThrough]
            get
            {
                // The configured text is compared with the last text checked. The hash is
                // recomputed only when that text changes; otherwise the cached result is returned
                // as it stands.
                var lHashCurrent = ConfigQaSigned.Value();
                if (String.CompareOrdinal(zQaZignedLastRead,lHashCurrent) == 0)
                {
                    return zIsQaSigned;
                }
                // If things change, assume false
                zIsQaSigned = false;
                // The new text is recorded before the check runs. If QaCheckHash throws, later
                // reads see an unchanged value and return the false set just above without
                // retrying.
                zQaZignedLastRead = lHashCurrent;

                zIsQaSigned = QaCheckHash(lHashCurrent);
                return zIsQaSigned;
            }
        }

        /// <summary>
        /// This is used as the stack boundary, so location info skips the frames inside this class.
        /// </summary>
        private static readonly Type ThisDeclaringType = typeof(ALogImpl);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static readonly object ALogImplLock = new Object();


        /// <summary>
        /// This holds the QA code under the key "QASigned". Its default "disabled" can never equal
        /// a computed hash.
        /// </summary>
        public static readonly ConfigStringUpdateable ConfigQaSigned = new ConfigStringUpdateable("QASigned", "disabled", ConfigSource.Default, null);

        /// <summary>
        /// This starting value differs from the config default "disabled", so the first read of
        /// IsQaSigned always runs the hash check.
        /// </summary>
        private static string zQaZignedLastRead = "** undefined **";
    }
}

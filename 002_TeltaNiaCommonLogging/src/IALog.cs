/*
 * Extends log4net's ILog and ILoggerWrapper with aggregation, the extra Finer, Trace and Verbose
 * levels, per-thread indentation, QA output and log references. Aggregation members mostly come in
 * pairs: one form has no log name, and the other takes a log name first to target a named log.
 * InitializeLogAggregation takes together the options that the separate SetAggregate members set
 * one at a time. AggregateFlush takes an IALog argument, optionally with a log name. Aggregate
 * also accepts an ASP.NET HttpContext, which ties implementations to System.Web.
 */
using System;
using System.Web;

namespace TeltaNia.Common.Logging {
    public interface IALog : log4net.ILog, log4net.Core.ILoggerWrapper {

        /// <summary>
        /// The log level arrives here as a string, while the SetAggregateLogLevel overloads also
        /// accept a Level.
        /// </summary>
        void InitializeLogAggregation(Config.ConfigBase.ConfigSource _ConfigurationStore, string _LogLevel, bool _UnconditionalFlush, bool _IsDirty, bool _IncludeTimeInformation, string _Separator, string _SessionId);

        void InitializeLogAggregation(string _LogName, Config.ConfigBase.ConfigSource _ConfigurationStore, string _LogLevel, bool _UnconditionalFlush, bool _IsDirty, bool _IncludeTimeInformation, string _Separator, string _SessionId);

        void SetConfigurationStore(Config.ConfigBase.ConfigSource _ConfigurationStore);

        void SetAggregateConfigurationStore(Config.ConfigBase.ConfigSource _ConfigurationStore);

        void SetAggregateConfigurationStore(string _LogName, Config.ConfigBase.ConfigSource _ConfigurationStore);

        void SetAggregateLogIsDirty(bool _LogIsDirty);

        void SetAggregateLogIsDirty(string _LogName, bool _LogIsDirty);

        void SetAggregateStartTime(DateTime _StartTime);

        void SetAggregateStartTime(string _LogName, DateTime _StartTime);

        /// <summary>
        /// Level and string forms exist both with and without a log name, giving four overloads in
        /// all.
        /// </summary>
        void SetAggregateLogLevel(Level _LogLevel);

        void SetAggregateLogLevel(string _LogName, Level _LogLevel);

        void SetAggregateLogLevel(string _LogLevel);

        void SetAggregateLogLevel(string _LogName, string _LogLevel);

        void SetAggregateLogHeader(string _LogHeader);

        void SetAggregateLogHeader(string _LogName, string _LogHeader);

        void SetAggregateSeparator(string _Separator);

        void SetAggregateSeparator(string _LogName, string _Separator);

        void SetAggregateIncludeTimeInformation(bool _IncludeTimeInformation);

        void SetAggregateIncludeTimeInformation(string _LogName, bool _IncludeTimeInformation);

        void SetAggregateUnconditionalFlush(bool _UnconditionalFlush);

        void SetAggregateUnconditionalFlush(string _LogName, bool _UnconditionalFlush);

        /// <summary>
        /// These checks add to the Is…Enabled properties inherited from log4net.ILog.
        /// </summary>
        bool IsFinerEnabled { get; }

        bool IsVerboseEnabled { get; }

        bool IsTraceEnabled { get; }

        void AggregateKey(string _Key, string _Format, params object[] _Objects);

        void Aggregate(HttpContext _HttpContext);

        void Aggregate(string _Format, params object[] _Objects);

        void AggregateToNamedLog(string _LogName, string _Format, params object[] _Objects);

        void AggregateInfo(string _Format, params object[] _Objects);

        void AggregateDebug(string _Format, params object[] _Objects);

        void AggregateVerbose(string _Format, params object[] _Objects);

        void AggregateFlush(IALog _Logger);

        void AggregateFlush(IALog _Logger, string _LogName);

        void Log(Level _Level, object _Messagge);

        void Log(Level _Level, object _Messagge, Exception _Exception);

        void Assert(bool _Assertion, object _Message);

        void IndentOnThread();

        void UnIndentOnThread();

        void ClearIndentOnThread();

        /// <summary>
        /// The label overloads put a label string before the message; Debug, Finer, Trace and
        /// Verbose each have one, and QA has a string form.
        /// </summary>
        void Debug(string _Label, object _Message);

        void Finer(string _Label, object _Message);

        void Finer(object _Message);

        void Trace(string _Label, object _Message);

        void Trace(object _Message);

        /// <summary>
        /// Trace and Verbose repeat log4net's DebugFormat overload set, including the
        /// IFormatProvider form.
        /// </summary>
        void Trace(object message, Exception exception);

        void TraceFormat(string format, params object[] args);

        void TraceFormat(string format, object arg0);

        void TraceFormat(string format, object arg0, object arg1);

        void TraceFormat(string format, object arg0, object arg1, object arg2);

        void TraceFormat(IFormatProvider provider, string format, params object[] args);

        void Verbose(string _Label, object _Message);

        void Verbose(object _Message);

        void Verbose(object message, Exception exception);

        void VerboseFormat(string format, params object[] args);

        void VerboseFormat(string format, object arg0);

        void VerboseFormat(string format, object arg0, object arg1);

        void VerboseFormat(string format, object arg0, object arg1, object arg2);

        void VerboseFormat(IFormatProvider provider, string format, params object[] args);

        string GetLogReference();

        string GetLogReferenceExtended();

        /// <summary>
        /// WriteLog puts the message before the level, with an optional request id in front and an
        /// optional exception after.
        /// </summary>
        void WriteLog(string _RequestId, string _Message, Level _Level, Exception _Ex);

        void WriteLog(string _RequestId, string _Message, Level _Level);

        void WriteLog(string _Message, Level _Level, Exception _Ex);

        void WriteLog(string _Message, Level _Level);

        /// <summary>
        /// QA output has its own enabled check, alongside the inherited log4net checks.
        /// </summary>
        bool IsQaEnabled { get; }

        void QA(string _Message);

        void QA(string _Label, string _Message);

        void QA(string _Message, Exception _Ex);
    }
}

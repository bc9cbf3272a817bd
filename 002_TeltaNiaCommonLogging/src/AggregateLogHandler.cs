/*
 * Buffers log text per named log in memory and writes each log as one combined message to a logger
 * when Flush runs. Every log name is lowercased and registered by CheckLogObjects, which gives
 * each name one entry in a set of parallel dictionaries: entries, their order, level, header,
 * separator, session id and timing options. The Add methods add or replace entries and mark the
 * log dirty, while Initialize and the Set methods change per-log settings, some of them read from
 * configuration when the given value is empty. Flush formats each dirty log, sends it to
 * ExternalLogger or a static fallback logger, then clears its entries. A thread-static Instance
 * gives each thread its own handler, and disposing through IDisposable flushes every log.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Threading;
using TeltaNia.Common.Config;

namespace TeltaNia.Common.Logging
{
    /// <summary>
    /// Holds all state per lowercased log name; the instance has no locking, so it is meant to be
    /// used from one thread at a time, matching the per-thread Instance.
    /// </summary>
    public class AggregateLogHandler : IDisposable
    {
        /// <summary>
        /// Marked ThreadStatic, so each thread sees its own value; Instance creates it lazily on
        /// first access in that thread.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThreadStatic]
        private static AggregateLogHandler zAggregateLogHandlerThreadStaticInstance;
        /// <summary>
        /// Per log: number of Add calls so far, used to build generated entry keys; it is never
        /// reset by Flush.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dictionary<string, int> _zLogInformationIdCounter;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zInitialThread;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ConfigBase.ConfigSource zDefaultConfigurationStore;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Level zDefaultLogLevel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dictionary<string, ConfigBase.ConfigSource> zConfigurationStore;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dictionary<string, string> zLogWrittenName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dictionary<string, bool> zLogIsDirty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dictionary<string, Level> zLogLevel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dictionary<string, string> zLogHeader;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dictionary<string, string> zSeparator;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dictionary<string, bool> zIncludeTimeInformation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dictionary<string, DateTime> zStartTime;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dictionary<string, string> zLogWrittenSessionId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dictionary<string, bool> zUnconditionalFlush;
        /// <summary>
        /// Per log: entry keys in the order they were first added; Flush writes entries in this
        /// order.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dictionary<string, List<string>> zLogOrder;
        /// <summary>
        /// Per log: entry key (lowercased) mapped to the text to write.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dictionary<string, Dictionary<string, string>> zLogStorage;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IALog zLogger;
        /// <summary>
        /// Used by every write in Flush whenever ExternalLogger is null.
        /// </summary>
        private static readonly IALog LoggerFallback = ALogManager.GetLogger(typeof(AggregateLogHandler));

        /// <summary>
        /// Text names accepted by SetLogLevel(string); each maps to a Level there, and Default maps
        /// to DefaultLogLevel.
        /// </summary>
        private enum SupportedLogLevel : int
        {
#pragma warning disable SA1121 // Use built-in type alias
            Default = 0,
            Verbose = 1,
            Debug = 2,
            Info = 3,
            Warn = 4,
            Error = 5,
            Off = 6,
#pragma warning restore SA1121 // Use built-in type alias
        }

        /// <summary>
        /// Implemented explicitly, so disposal flushes only through an IDisposable reference such
        /// as a using statement.
        /// </summary>
        void IDisposable.Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Records the creating thread's name, which is null for an unnamed thread, and registers
        /// the "default" log so the Add overloads without a name always find their dictionaries.
        /// </summary>
        public AggregateLogHandler()
        {
            this.InitialThread = Thread.CurrentThread.Name;
            this.DefaultConfigurationStore = ConfigBase.ConfigSource.ConfigurationData;
            this.DefaultLogLevel = Level.Debug;
            this.CheckLogObjects("default");
        }

        /// <summary>
        /// Lowercases the name and, for each per-log dictionary, creates the dictionary if missing,
        /// adds a default entry if the name is new, and replaces a null entry with the default.
        /// Existing non-null values are kept, so calling it again is harmless and leaves settings,
        /// start time and buffered entries unchanged. Defaults: configuration store
        /// DefaultConfigurationStore, empty order and storage, counter 0, written name equal to the
        /// lowercased name, session "UNKNOWN", not dirty, DefaultLogLevel, empty header, separator
        /// "; ", no time information, start time now in UTC, no unconditional flush.
        /// </summary>
        internal void CheckLogObjects(string _LogName)
        {
            _LogName = _LogName.ToLower();
            if (this.ConfigurationStore == null)
            {
                this.ConfigurationStore = new Dictionary<string, ConfigBase.ConfigSource>();
            }

            if (!this.ConfigurationStore.ContainsKey(_LogName))
            {
                this.ConfigurationStore.Add(_LogName, this.DefaultConfigurationStore);
            }

            if (this.LogOrder == null)
            {
                this.LogOrder = new Dictionary<string, List<string>>();
            }

            if (!this.LogOrder.ContainsKey(_LogName))
            {
                this.LogOrder.Add(_LogName, new List<string>());
            }
            else
            {
                if (this.LogOrder[_LogName] == null)
                {
                    this.LogOrder[_LogName] = new List<string>();
                }
            }

            if (this.LogStorage == null)
            {
                this.LogStorage = new Dictionary<string, Dictionary<string, string>>();
            }

            if (!this.LogStorage.ContainsKey(_LogName))
            {
                this.LogStorage.Add(_LogName, new Dictionary<string, string>());
            }
            else
            {
                if (this.LogStorage[_LogName] == null)
                {
                    this.LogStorage[_LogName] = new Dictionary<string, string>();
                }
            }

            if (this.LogInformationIdCounter == null)
            {
                this.LogInformationIdCounter = new Dictionary<string, int>();
            }

            if (!this.LogInformationIdCounter.ContainsKey(_LogName))
            {
                this.LogInformationIdCounter.Add(_LogName, 0);
            }
            else
            {
                // A negative counter is set back to 0 so generated keys never carry a minus sign.
                if (this.LogInformationIdCounter[_LogName] < 0)
                {
                    this.LogInformationIdCounter[_LogName] = 0;
                }
            }

            if (this.LogWrittenName == null)
            {
                this.LogWrittenName = new Dictionary<string, string>();
            }

            if (!this.LogWrittenName.ContainsKey(_LogName))
            {
                this.LogWrittenName.Add(_LogName, _LogName);
            }
            else
            {
                if (this.LogWrittenName[_LogName] == null)
                {
                    this.LogWrittenName[_LogName] = _LogName;
                }
            }

            if (this.LogWrittenSessionId == null)
            {
                this.LogWrittenSessionId = new Dictionary<string, string>();
            }

            if (!this.LogWrittenSessionId.ContainsKey(_LogName))
            {
                this.LogWrittenSessionId.Add(_LogName, "UNKNOWN");
            }
            else
            {
                if (this.LogWrittenSessionId[_LogName] == null)
                {
                    this.LogWrittenSessionId[_LogName] = "UNKNOWN";
                }
            }

            if (this.LogIsDirty == null)
            {
                this.LogIsDirty = new Dictionary<string, bool>();
            }

            if (!this.LogIsDirty.ContainsKey(_LogName))
            {
                this.LogIsDirty.Add(_LogName, false);
            }

            if (this.LogLevel == null)
            {
                this.LogLevel = new Dictionary<string, Level>();
            }

            if (!this.LogLevel.ContainsKey(_LogName))
            {
                this.LogLevel.Add(_LogName, this.DefaultLogLevel);
            }
            else
            {
                if (this.LogLevel[_LogName] == null)
                {
                    this.LogLevel[_LogName] = this.DefaultLogLevel;
                }
            }

            if (this.LogHeader == null)
            {
                this.LogHeader = new Dictionary<string, string>();
            }

            if (!this.LogHeader.ContainsKey(_LogName))
            {
                this.LogHeader.Add(_LogName, string.Empty);
            }
            else
            {
                if (this.LogHeader[_LogName] == null)
                {
                    this.LogHeader[_LogName] = string.Empty;
                }
            }

            if (this.Separator == null)
            {
                this.Separator = new Dictionary<string, string>();
            }

            if (!this.Separator.ContainsKey(_LogName))
            {
                this.Separator.Add(_LogName, "; ");
            }
            else
            {
                if (this.Separator[_LogName] == null)
                {
                    this.Separator[_LogName] = "; ";
                }
            }

            if (this.IncludeTimeInformation == null)
            {
                this.IncludeTimeInformation = new Dictionary<string, bool>();
            }

            if (!this.IncludeTimeInformation.ContainsKey(_LogName))
            {
                this.IncludeTimeInformation.Add(_LogName, false);
            }

            if (this.StartTime == null)
            {
                this.StartTime = new Dictionary<string, DateTime>();
            }

            if (!this.StartTime.ContainsKey(_LogName))
            {
                // Set only when the name is first registered, so the duration written by Flush
                // counts from registration (or from SetStartTime), not from the last flush.
                this.StartTime.Add(_LogName, DateTime.UtcNow);
            }

            if (this.UnconditionalFlush == null)
            {
                this.UnconditionalFlush = new Dictionary<string, bool>();
            }

            if (!this.UnconditionalFlush.ContainsKey(_LogName))
            {
                this.UnconditionalFlush.Add(_LogName, false);
            }
        }

        /// <summary>
        /// Add current log output to internal log object. This log output will be written to backend on flush.
        /// </summary>
        /// <param name="_InformationId">Key for log information. This key will be used to locate the value for a subsequent save action. Key must be unique within the same log object. If the key is not unique, the last value assigned to the key is used.</param>
        /// <param name="_LogText">Value being logged under key.</param>
        public void Add(string _InformationId, string _LogText)
        {
            // The key is trimmed and lowercased, so " Foo" and "foo" address the same entry; a
            // null key throws at Trim.
            this.CheckLogObjects("default");
            string informationId = _InformationId.Trim();
            // A repeated key keeps its first position in LogOrder; only the stored text changes,
            // becoming the key as passed, a colon and the new text.
            if (this.LogStorage["default"].ContainsKey(informationId.ToLower()))
            {
                this.LogStorage["default"][informationId.ToLower()] = string.Format("{0}: {1}", _InformationId, _LogText);
            }
            else
            {
                this.LogOrder["default"].Add(informationId.ToLower());
                this.LogStorage["default"].Add(informationId.ToLower(), _LogText);
            }

            // The counter advances on keyed adds too, so generated keys from Add(string) can skip
            // numbers; for example Add("a","1") then Add("x") yields the key "$$internal.1".
            this.LogInformationIdCounter["default"]++;
            // Dirty tells Flush that this log has something to write.
            this.LogIsDirty["default"] = true;
        }

        /// <summary>
        /// Add current log output to internal log object. This log output will be written to backend on flush.
        /// </summary>
        /// <param name="_LogName">Alternative log name to use with current log output</param>
        /// <param name="_InformationId">Key for log information. This key will be used to locate the value for a subsequent save action. Key must be unique within the same log object. If the key is not unique, the last value assigned to the key is used.</param>
        /// <param name="_LogText">Value being logged under key.</param>
        public void AddToNamedLog(string _LogName, string _InformationId, string _LogText)
        {
            // Same rules as Add(id, text), applied to the named log, which is registered with
            // default settings if it does not exist yet; a null name throws at ToLower.
            _LogName = _LogName.ToLower();
            this.CheckLogObjects(_LogName);
            string informationId = _InformationId.Trim();
            if (this.LogStorage[_LogName].ContainsKey(informationId.ToLower()))
            {
                this.LogStorage[_LogName][informationId.ToLower()] = string.Format("{0}: {1}", _InformationId, _LogText);
            }
            else
            {
                this.LogOrder[_LogName].Add(informationId.ToLower());
                this.LogStorage[_LogName].Add(informationId.ToLower(), _LogText);
            }

            this.LogInformationIdCounter[_LogName]++;
            this.LogIsDirty[_LogName] = true;
        }

        /// <summary>
        /// Add current log to internal log object. Unique log entry key will be generated. This log output will be written to backend on flush.
        /// </summary>
        /// <param name="_LogText">Value being logged under key.</param>
        public void Add(string _LogText)
        {
            // Generates a key from the current counter and then increments it, so each call gets a
            // new key even after a Flush; the key is already lowercase, so the order list and
            // storage agree on it.
            this.CheckLogObjects("default");
            string informationId = string.Format("$$internal.{0}", this.LogInformationIdCounter["default"]++);
            this.LogOrder["default"].Add(informationId);
            this.LogStorage["default"].Add(informationId.ToLower(), _LogText);
            this.LogIsDirty["default"] = true;
        }

        /// <summary>
        /// Add current log to internal log object. Unique log entry key will be generated. This log output will be written to backend on flush.
        /// </summary>
        /// <param name="_LogName">Alternative log name to use with current log output</param>
        /// <param name="_LogText">Value being logged under key.</param>
        public void AddToNamedLog(string _LogName, string _LogText)
        {
            // Same as Add(string) but for the named log, registering it first when needed.
            _LogName = _LogName.ToLower();
            this.CheckLogObjects(_LogName);
            string informationId = string.Format("$$internal.{0}", this.LogInformationIdCounter[_LogName]++);
            this.LogOrder[_LogName].Add(informationId);
            this.LogStorage[_LogName].Add(informationId.ToLower(), _LogText);
            this.LogIsDirty[_LogName] = true;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed.")]
        public void Flush(string _LogName = "")
        {
            _LogName = _LogName.ToLower();
            if (this.LogOrder.Count > 0)
            {
                foreach (string logNameToFlush in this.LogOrder.Keys)
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(_LogName) && !_LogName.Equals(logNameToFlush))
                        {
                            continue; // Flush a specific log only.
                        }

                        Level tmpLogLevel = this.DefaultLogLevel;
                        if (this.LogLevel.ContainsKey(logNameToFlush))
                        {
                            tmpLogLevel = this.LogLevel[logNameToFlush];
                        }

                        string tmpLogWrittenName = string.Empty;
                        if (this.LogWrittenName.ContainsKey(logNameToFlush))
                        {
                            tmpLogWrittenName = this.LogWrittenName[logNameToFlush];
                        }

                        string tmpLogWrittenSessionId = string.Empty;
                        if (this.LogWrittenSessionId.ContainsKey(logNameToFlush))
                        {
                            tmpLogWrittenSessionId = this.LogWrittenSessionId[logNameToFlush];
                        }

                        string tmpLogHeader = string.Empty;
                        if (this.LogHeader.ContainsKey(logNameToFlush))
                        {
                            tmpLogHeader = this.LogHeader[logNameToFlush];
                        }

                        string tmpSeparator = string.Empty;
                        if (this.Separator.ContainsKey(logNameToFlush))
                        {
                            tmpSeparator = this.Separator[logNameToFlush];
                        }
                        // The literal token "NEWLINE" in a configured separator becomes
                        // Environment.NewLine, which selects the multi-line layout further down.
                        tmpSeparator = tmpSeparator.Replace("NEWLINE", Environment.NewLine);

                        bool tmpIncludeTimeInformation = false;
                        if (this.IncludeTimeInformation.ContainsKey(logNameToFlush))
                        {
                            tmpIncludeTimeInformation = this.IncludeTimeInformation[logNameToFlush];
                        }

                        DateTime tmpStartTime = DateTime.UtcNow;
                        if (this.StartTime.ContainsKey(logNameToFlush))
                        {
                            tmpStartTime = this.StartTime[logNameToFlush];
                        }

                        // A log whose level is Off is skipped before the dirty check, so its
                        // entries stay buffered and are not cleared.
                        if (tmpLogLevel.Equals(Level.Off))
                        {
                            continue; // No need to actually write, since log level is off.
                        }

                        if (this.LogIsDirty[logNameToFlush])
                        {
                            // Message prefix example with the default settings: "[LogName:
                            // default] [SessionId: UNKNOWN]".
                            StringBuilder wholeLog = new StringBuilder();
                            wholeLog.Append(string.Format("[LogName: {0}]", tmpLogWrittenName));
                            wholeLog.Append(string.Format(" [SessionId: {0}]", tmpLogWrittenSessionId ?? "UNKNOWN"));
                            if (tmpIncludeTimeInformation)
                            {
                                // Duration is end minus start in default TimeSpan format; a start
                                // of 12:00:00.000 and an end of 12:00:01.500 gives
                                // "00:00:01.5000000".
                                DateTime tmpEndTime = DateTime.UtcNow;
                                wholeLog.Append(
                                    string.Format(
                                        " [StartTime: {0}] [EndTime: {1}] [Duration: {2}]",
                                        tmpStartTime.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture),
                                        tmpEndTime.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture),
                                        new TimeSpan(tmpEndTime.Subtract(tmpStartTime).Ticks)));
                            }

                            if (!string.IsNullOrEmpty(tmpLogHeader))
                            {
                                wholeLog.Append(string.Format(" [LogHeader: {0}]", tmpLogHeader));
                            }
#pragma warning disable CA1310 // Specify StringComparison
                            // Layout choice: a separator containing a newline puts each entry on
                            // its own line after a line break and a leading separator; otherwise
                            // entries go inside " { " and " } " on the same line, and the braces
                            // are left out when there are no entries.
                            if (tmpSeparator.Contains(Environment.NewLine))
#pragma warning restore CA1310 // Specify StringComparison
                            {
                                wholeLog.Append(Environment.NewLine);
                                wholeLog.Append(tmpSeparator); // Initial combining character if any
                            }
                            else if (this.LogOrder[logNameToFlush].Count > 0)
                            {
                                wholeLog.Append(" { ");
                            }

                            if (this.LogOrder[logNameToFlush].Count > 0)
                            {
                                bool writeSeparator = false;
                                // The separator goes before every entry except the first. Example
                                // with separator "; ", Add("A","1") and Add("x"): the message is
                                // "[LogName: default] [SessionId: UNKNOWN] { a: 1; x }" after
                                // trimming.
                                foreach (string informationIdKey in this.LogOrder[logNameToFlush])
                                {
                                    if (writeSeparator)
                                    {
                                        wholeLog.Append(tmpSeparator);
                                    }

                                    // Generated entries are written as bare text; an empty one
                                    // adds nothing, although the separator before it is still
                                    // written.
                                    if (informationIdKey.StartsWith("$$internal.", System.StringComparison.OrdinalIgnoreCase))
                                    {
                                        if (this.LogStorage.ContainsKey(logNameToFlush))
                                        {
                                            if (this.LogStorage[logNameToFlush] != null)
                                            {
                                                if (this.LogStorage[logNameToFlush].ContainsKey(informationIdKey.ToLower()))
                                                {
                                                    if (!string.IsNullOrEmpty(this.LogStorage[logNameToFlush][informationIdKey.ToLower()]))
                                                    {
                                                        wholeLog.Append(this.LogStorage[logNameToFlush][informationIdKey.ToLower()]);
                                                    }
#pragma warning disable CA1310 // Specify StringComparison
                                                    else if (tmpSeparator.Contains(Environment.NewLine))
#pragma warning restore CA1310 // Specify StringComparison
                                                    {
                                                        wholeLog.Append(this.LogStorage[logNameToFlush][informationIdKey.ToLower()]);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (this.LogStorage.ContainsKey(logNameToFlush))
                                        {
                                            if (this.LogStorage[logNameToFlush] != null)
                                            {
                                                if (this.LogStorage[logNameToFlush].ContainsKey(informationIdKey.ToLower()))
                                                {
                                                    // Keyed entries are written as the lowercased key,
                                                    // ": " and the stored text.
                                                    wholeLog.Append(informationIdKey.ToLower()).Append(": ").Append(this.LogStorage[logNameToFlush][informationIdKey.ToLower()]);
                                                }
                                            }
                                        }
                                    }

                                    writeSeparator = true;
                                }

#pragma warning disable CA1310 // Specify StringComparison
                                if (!tmpSeparator.Contains(Environment.NewLine))
#pragma warning restore CA1310 // Specify StringComparison
                                {
                                    wholeLog.Append(" } ");
                                }
                            }

                            // Clear
                            if (this.LogStorage.ContainsKey(logNameToFlush))
                            {
                                // Entries are cleared before the write, so an exception from the
                                // logger still leaves the buffer empty and the log not dirty.
                                this.LogStorage[logNameToFlush].Clear();
                            }

                            if (this.LogOrder.ContainsKey(logNameToFlush))
                            {
                                this.LogOrder[logNameToFlush].Clear();
                            }

                            this.LogIsDirty[logNameToFlush] = false;

#pragma warning disable CA1310 // Specify StringComparison
                            // The single-line message is trimmed at the end; the multi-line one is
                            // trimmed and then ends with exactly one newline.
                            if (!tmpSeparator.Contains(Environment.NewLine))
#pragma warning restore CA1310 // Specify StringComparison
                            {
                                (this.ExternalLogger ?? LoggerFallback).Log(tmpLogLevel, wholeLog.ToString().TrimEnd());
                            }
                            else
                            {
                                (this.ExternalLogger ?? LoggerFallback).Log(tmpLogLevel, wholeLog.ToString().TrimEnd() + Environment.NewLine); // Force newline at the end.
                            }
                        }
                        else if (this.LogIsDirty != null && this.LogIsDirty.ContainsKey(logNameToFlush) && !this.LogIsDirty[logNameToFlush] && this.UnconditionalFlush != null && this.UnconditionalFlush.ContainsKey(logNameToFlush) && this.UnconditionalFlush[logNameToFlush])
                        {
                            (this.ExternalLogger ?? LoggerFallback).Log(tmpLogLevel, tmpLogHeader); // Write the header even if log is empty.
                        }
                    }
                    catch (Exception exception)
                    {
                        Console.WriteLine("Exception: " + exception.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Convenience method that sets various properties of the internal log handler and easy initialization.
        /// </summary>
        public void Initialize(string _LogName, ConfigBase.ConfigSource _ConfigurationStore, string _LogLevel, bool _UnconditionalFlush, bool _IsDirty, bool _IncludeTimeInformation, string _Separator, string _SessionId)
        {
            string logWrittenName = _LogName;
            _LogName = _LogName.ToLower();
            this.CheckLogObjects(_LogName);
            this.SetLogWrittenName(_LogName, logWrittenName);
            this.SetLogWrittenSessionId(_LogName, _SessionId);
            this.SetConfigurationStore(_LogName, _ConfigurationStore);
            this.SetLogIsDirty(_LogName, _IsDirty);
            this.SetLogLevel(_LogName, _LogLevel);
            this.SetUnconditionalFlush(_LogName, _UnconditionalFlush);
            this.SetIncludeTimeInformation(_LogName, _IncludeTimeInformation);
            this.SetSeparator(_LogName, _Separator);
        }

        /// <summary>
        /// ConfigSource.None is replaced by ConfigurationData, so a log always has a real source to
        /// read settings from.
        /// </summary>
        public void SetConfigurationStore(string _LogName, ConfigBase.ConfigSource _ConfigurationStore)
        {
            _LogName = _LogName.ToLower();
            this.CheckLogObjects(_LogName);
            if (_ConfigurationStore == ConfigBase.ConfigSource.None)
            {
                _ConfigurationStore = ConfigBase.ConfigSource.ConfigurationData;
            }

            this.ConfigurationStore[_LogName] = _ConfigurationStore;
        }

        /// <summary>
        /// An empty written name falls back to the lowercased log name.
        /// </summary>
        public void SetLogWrittenName(string _LogName, string _LogWrittenName)
        {
            _LogName = _LogName.ToLower();
            this.CheckLogObjects(_LogName);
            if (string.IsNullOrEmpty(_LogWrittenName))
            {
                _LogWrittenName = _LogName;
            }

            this.LogWrittenName[_LogName] = _LogWrittenName;
        }

        /// <summary>
        /// An empty session id falls back to the lowercased log name, not to the "UNKNOWN" set at
        /// registration.
        /// </summary>
        public void SetLogWrittenSessionId(string _LogName, string _LogWrittenSessionId)
        {
            _LogName = _LogName.ToLower();
            this.CheckLogObjects(_LogName);
            if (string.IsNullOrEmpty(_LogWrittenSessionId))
            {
                _LogWrittenSessionId = _LogName;
            }

            this.LogWrittenSessionId[_LogName] = _LogWrittenSessionId;
        }

        public void SetLogIsDirty(string _LogName, bool _LogIsDirty)
        {
            _LogName = _LogName.ToLower();
            this.CheckLogObjects(_LogName);
            this.LogIsDirty[_LogName] = _LogIsDirty;
        }

        /// <summary>
        /// Sets the start of the duration written when time information is on.
        /// </summary>
        public void SetStartTime(string _LogName, DateTime _StartTime)
        {
            _LogName = _LogName.ToLower();
            this.CheckLogObjects(_LogName);
            this.StartTime[_LogName] = _StartTime;
        }

        public void SetLogLevel(string _LogName, Level _LogLevel)
        {
            _LogName = _LogName.ToLower();
            this.CheckLogObjects(_LogName);
            this.LogLevel[_LogName] = _LogLevel;
        }

        /// <summary>
        /// An empty level is read from the log's configuration store under
        /// "LogConfiguration_AggregationLogLevel", with "Off" when the setting is absent. Parsing
        /// ignores case, so "warn" gives Level.Warn. Enum.TryParse also accepts numbers, so "3"
        /// gives Level.Info, while a number with no named value, such as "9", reaches the default
        /// branch. "Default", such numbers and any text that fails to parse all give
        /// DefaultLogLevel.
        /// </summary>
        public void SetLogLevel(string _LogName, string _LogLevel)
        {
            _LogName = _LogName.ToLower();
            this.CheckLogObjects(_LogName);
            if (string.IsNullOrEmpty(_LogLevel))
            {
                _LogLevel = new ConfigString("LogConfiguration_AggregationLogLevel", "Off", this.ConfigurationStore[_LogName], null).Value();
            }

            if (Enum.TryParse<SupportedLogLevel>(_LogLevel, true, out SupportedLogLevel logLevel))
            {
                switch (logLevel)
                {
                    case SupportedLogLevel.Verbose:
                        this.LogLevel[_LogName] = Level.Verbose;
                        break;
                    case SupportedLogLevel.Debug:
                        this.LogLevel[_LogName] = Level.Debug;
                        break;
                    case SupportedLogLevel.Info:
                        this.LogLevel[_LogName] = Level.Info;
                        break;
                    case SupportedLogLevel.Warn:
                        this.LogLevel[_LogName] = Level.Warn;
                        break;
                    case SupportedLogLevel.Error:
                        this.LogLevel[_LogName] = Level.Error;
                        break;
                    case SupportedLogLevel.Off:
                        this.LogLevel[_LogName] = Level.Off;
                        break;
                    case SupportedLogLevel.Default:
                    default:
                        this.LogLevel[_LogName] = this.DefaultLogLevel;
                        break;
                }
            }
            else
            {
                this.LogLevel[_LogName] = this.DefaultLogLevel; // When all else fails...
            }
        }

        /// <summary>
        /// Flush writes the header in brackets when it is not empty, and writes it alone when the
        /// log is clean but unconditional flush is on.
        /// </summary>
        public void SetLogHeader(string _LogName, string _LogHeader)
        {
            _LogName = _LogName.ToLower();
            this.CheckLogObjects(_LogName);
            this.LogHeader[_LogName] = _LogHeader;
        }

        /// <summary>
        /// An empty separator is read from configuration under
        /// "LogConfiguration_AggregationSeparator". The fallback is "; " for the "default" log and
        /// for names starting with "timeinfo-", and "NEWLINE  " for every other log, which gives
        /// those logs the multi-line layout with two spaces of indent.
        /// </summary>
        public void SetSeparator(string _LogName, string _LogSeparator)
        {
            _LogName = _LogName.ToLower();
            this.CheckLogObjects(_LogName);
            if (string.IsNullOrEmpty(_LogSeparator))
            {
                if (_LogName.Equals("default"))
                {
                    _LogSeparator = new ConfigString("LogConfiguration_AggregationSeparator", "; ", this.ConfigurationStore[_LogName], null).Value();
                }
                else if (_LogName.StartsWith("timeinfo-"))
                {
                    _LogSeparator = new ConfigString("LogConfiguration_AggregationSeparator", "; ", this.ConfigurationStore[_LogName], null).Value();
                }
                else
                {
                    _LogSeparator = new ConfigString("LogConfiguration_AggregationSeparator", "NEWLINE  ", this.ConfigurationStore[_LogName], null).Value();
                }
            }

            this.Separator[_LogName] = _LogSeparator;
        }

        public void SetIncludeTimeInformation(string _LogName, bool _IncludeTimeInformation)
        {
            _LogName = _LogName.ToLower();
            this.CheckLogObjects(_LogName);
            this.IncludeTimeInformation[_LogName] = _IncludeTimeInformation;
        }

        /// <summary>
        /// When set, Flush writes the header even if the log has no new entries since the last
        /// flush.
        /// </summary>
        public void SetUnconditionalFlush(string _LogName, bool _UnconditionalFlush)
        {
            _LogName = _LogName.ToLower();
            this.CheckLogObjects(_LogName);
            this.UnconditionalFlush[_LogName] = _UnconditionalFlush;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed.")]
        protected virtual void Dispose(bool _IsDisposing)
        {
            try
            {
                if (_IsDisposing)
                {
                    this.Flush();
                }
            }
            catch (Exception)
            {
                // Nothing to do.
            }
        }

        ~AggregateLogHandler()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Each thread gets its own handler, created with the "default" log on first access;
        /// assigning null makes the next read create a new one.
        /// </summary>
        internal static AggregateLogHandler Instance
        {
            get
            {
                return zAggregateLogHandlerThreadStaticInstance ?? (zAggregateLogHandlerThreadStaticInstance = new AggregateLogHandler());
            }
            set
            {
                zAggregateLogHandlerThreadStaticInstance = value;
            }
        }

        /// <summary>
        /// The setter is protected; CheckLogObjects replaces a null dictionary on its next call.
        /// </summary>
        public Dictionary<string, int> LogInformationIdCounter
        {
            [DebuggerStepThrough]
            get
            {
                return this._zLogInformationIdCounter;
            }

            [DebuggerStepThrough]
            protected set
            {
                this._zLogInformationIdCounter = value;
            }
        }

        public string InitialThread
        {
            [DebuggerStepThrough]
            get
            {
                return this.zInitialThread;
            }

            [DebuggerStepThrough]
            set
            {
                this.zInitialThread = value;
            }
        }

        /// <summary>
        /// Reads of ConfigSource.None are turned into ConfigurationData and stored, so callers
        /// never get None.
        /// </summary>
        private ConfigBase.ConfigSource DefaultConfigurationStore
        {
            [DebuggerStepThrough]
            get
            {
                if (this.zDefaultConfigurationStore == ConfigBase.ConfigSource.None)
                {
                    this.zDefaultConfigurationStore = ConfigBase.ConfigSource.ConfigurationData;
                }

                return this.zDefaultConfigurationStore;
            }

            [DebuggerStepThrough]
            set
            {
                this.zDefaultConfigurationStore = value;
            }
        }

        /// <summary>
        /// Returns Level.Debug when the stored level is null.
        /// </summary>
        public Level DefaultLogLevel
        {
            [DebuggerStepThrough]
            get
            {
                return this.zDefaultLogLevel ?? Level.Debug;
            }

            [DebuggerStepThrough]
            set
            {
                this.zDefaultLogLevel = value;
            }
        }

        internal Dictionary<string, ConfigBase.ConfigSource> ConfigurationStore
        {
            [DebuggerStepThrough]
            get
            {
                return this.zConfigurationStore;
            }

            [DebuggerStepThrough]
            set
            {
                this.zConfigurationStore = value;
            }
        }

        internal Dictionary<string, string> LogWrittenName
        {
            [DebuggerStepThrough]
            get
            {
                return this.zLogWrittenName;
            }

            [DebuggerStepThrough]
            set
            {
                this.zLogWrittenName = value;
            }
        }

        /// <summary>
        /// This getter and those of LogLevel, LogOrder and LogStorage create an empty dictionary on
        /// first read; the other per-log getters can return null until CheckLogObjects runs.
        /// </summary>
        internal Dictionary<string, bool> LogIsDirty
        {
            [DebuggerStepThrough]
            get
            {
                return this.zLogIsDirty ?? (this.zLogIsDirty = new Dictionary<string, bool>());
            }

            [DebuggerStepThrough]
            set
            {
                this.zLogIsDirty = value;
            }
        }

        internal Dictionary<string, Level> LogLevel
        {
            [DebuggerStepThrough]
            get
            {
                return this.zLogLevel ?? (this.zLogLevel = new Dictionary<string, Level>());
            }

            [DebuggerStepThrough]
            set
            {
                this.zLogLevel = value;
            }
        }

        internal Dictionary<string, string> LogHeader
        {
            [DebuggerStepThrough]
            get
            {
                return this.zLogHeader;
            }

            [DebuggerStepThrough]
            set
            {
                this.zLogHeader = value;
            }
        }

        internal Dictionary<string, string> Separator
        {
            [DebuggerStepThrough]
            get
            {
                return this.zSeparator;
            }

            [DebuggerStepThrough]
            set
            {
                this.zSeparator = value;
            }
        }

        internal Dictionary<string, bool> IncludeTimeInformation
        {
            [DebuggerStepThrough]
            get
            {
                return this.zIncludeTimeInformation;
            }

            [DebuggerStepThrough]
            set
            {
                this.zIncludeTimeInformation = value;
            }
        }

        internal Dictionary<string, DateTime> StartTime
        {
            [DebuggerStepThrough]
            get
            {
                return this.zStartTime;
            }

            [DebuggerStepThrough]
            set
            {
                this.zStartTime = value;
            }
        }

        internal Dictionary<string, string> LogWrittenSessionId
        {
            [DebuggerStepThrough]
            get
            {
                return this.zLogWrittenSessionId;
            }

            [DebuggerStepThrough]
            set
            {
                this.zLogWrittenSessionId = value;
            }
        }

        internal Dictionary<string, bool> UnconditionalFlush
        {
            [DebuggerStepThrough]
            get
            {
                return this.zUnconditionalFlush;
            }

            [DebuggerStepThrough]
            set
            {
                this.zUnconditionalFlush = value;
            }
        }

        internal Dictionary<string, List<string>> LogOrder
        {
            [DebuggerStepThrough]
            get
            {
                return this.zLogOrder ?? (this.zLogOrder = new Dictionary<string, List<string>>());
            }

            [DebuggerStepThrough]
            set
            {
                this.zLogOrder = value;
            }
        }

        internal Dictionary<string, Dictionary<string, string>> LogStorage
        {
            [DebuggerStepThrough]
            get
            {
                return this.zLogStorage ?? (this.zLogStorage = new Dictionary<string, Dictionary<string, string>>());
            }

            [DebuggerStepThrough]
            set
            {
                this.zLogStorage = value;
            }
        }

        /// <summary>
        /// When null, Flush writes through the static fallback logger for this type.
        /// </summary>
        public IALog ExternalLogger
        {
            [DebuggerStepThrough]
            get
            {
                return this.zLogger;
            }

            [DebuggerStepThrough]
            set
            {
                this.zLogger = value;
            }
        }
    }
}

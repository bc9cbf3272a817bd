using System;

namespace TeltaNia.Common.Logging {
    /// <summary>
    /// TracerFlags
    /// </summary>
    /// <remarks>
    /// Flags are not made to be inherited from a class at this time.
    /// </remarks>
    [Flags]
    public enum TracerFlags {
        /// <summary>
        /// Each flag is a single bit, so flags combine with bitwise OR; bit 0 (value 1) is never
        /// used.
        /// </summary>
        Default = 0, // No Action, Do Normal Logging
        EnableBreakoutWarning = 1 << 1, // Enable warning when debugger is launched
        /// <summary>
        /// The per-level flags below act only when the aggregate log has been enabled here at the
        /// start.
        /// </summary>
        EnableAggregateLog = 1 << 2, // When performing an Aggregation, you must enable this flag at the start of the log.
        EnableAggregateLogIfInfoLevel = 1 << 3, // Avoid having to specify log level for each log delcaration of the aggregation, but for when log level is INFO
        EnableAggregateLogIfDebugLevel = 1 << 4, // Avoid having to specify log level for each log delcaration of the aggregation, but for when log level is DEBUG
        EnableAggregateLogIfVerboseLevel = 1 << 5, // Avoid having to specify log level for each log delcaration of the aggregation, but for when log level is VERBOSE
        /// <summary>
        /// Set this flag so the aggregate is flushed even when no exception occurs.
        /// </summary>
        EnableUnconditionalAggregateFlush = 1 << 6, // Log without Worrying about Exceptions. Your Log Will Flush.
    }
}

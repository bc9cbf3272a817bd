/*
 * Times a block of code and logs an entry line "-->> source" and an exit line "<<-- source" with
 * its duration, indenting the thread's log output between the two. GetTracer takes an instance
 * from a static pool or makes a new one, and Recycle returns it to the pool when Stop runs. A
 * per-thread "break out" flag, set when a tracer stops unsuccessfully, raises entry and exit lines
 * from Level.Flow to Level.Error until Success or the next GetTracer on that thread clears it. A
 * typical sequence is GetTracer, the work, Success, then Dispose.
 */
namespace TeltaNia.Common.Logging
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Threading;

    using TeltaNia.Common.Exceptions;
    using TeltaNia.Common.Util;

    /// <summary>
    /// Simple tracer calculates execuion time and provides feedback when stop is called more than once.
    /// 
    /// A tracer object can be created once an reused (pooling) for a better garbage collection.
    /// </summary>
    public class Tracer : IDisposable
    {
        /// <summary>
        /// for test and trace only - use <code>instance.IsBreakOutActiveOnThread</code>
        /// </summary>
        protected bool IsBreakOutActiveOnThread
        {
            get
            {
                // GetNamedDataSlot allocates the slot on first use, and its data is per thread;
                // only the exact string "true" counts as set.
                LocalDataStoreSlot lSlot = Thread.GetNamedDataSlot("break out");
                if (lSlot != null)
                {
                    try
                    {
                        var lObj = Thread.GetData(lSlot);

                        if (lObj != null)
                        {
                            string lMsg = lObj as string;
                            if (lMsg != null && lMsg.Equals("true"))
                            {
                                return true;
                            }
                        }
                    }
                    catch
                    {
                        //ignore
                    }
                }
                return false;
            }
            [DebuggerStepThrough]
            set
            {
                LocalDataStoreSlot lSlot = Thread.GetNamedDataSlot("break out");
                if (lSlot != null)
                {
                    try
                    {
                        Thread.SetData(lSlot, value ? "true" : "false");
                    }
                    catch
                    {
                        //ignore
                    }
                }
            }
        }

        /// <summary>
        /// When passed to GetTracer(IALog, bool), true marks the tracer successful from the start.
        /// </summary>
        public const bool SuppressBreakoutWarning = true;

        public virtual void Dispose()
        {
            // Stops only a still-active tracer, so Dispose after an explicit Stop neither logs a
            // repeated stop nor pools the object twice.
            if (IsTracerActive)
            {
                Stop();
            }
        }

        private Tracer(string _Key)
        {
            // IsTracerActive starts false; GetTracer switches it on.
            IsSuccess = false;

            Source = _Key;
        }

        public virtual void Success()
        {
            IsSuccess = true;

            // A success on a thread in break out ends that mode, logged at Error, so following
            // tracers log at Flow again.
            if (IsBreakOutActiveOnThread)
            {
                string lMessage = string.Format("End of break out ({0})", Source);
                InstanceLogger.Log(GetType(), Level.Error, lMessage.Trim(), null);
                IsBreakOutActiveOnThread = false;
            }
        }

        public virtual void Stop(bool _Success)
        {
            IsSuccess = _Success;
            Stop();
        }

        public virtual void Stop()
        {
            try
            {
                // Without EnableBreakoutWarning every stop counts as successful, so only tracers
                // with that flag can start break out mode.
                if (!TracerFlag.HasFlag(TracerFlags.EnableBreakoutWarning))
                {
                    IsSuccess = true;
                }

                if (TracerFlag.HasFlag(TracerFlags.EnableAggregateLog))
                {
                    // With EnableAggregateLog, aggregate output is flushed before the exit line,
                    // with this tracer's source as header and its current level.
                    InstanceLogger.SetAggregateLogLevel(CurrentThreadTracerLogLevel);
                    InstanceLogger.SetAggregateLogHeader(Source);
                    InstanceLogger.AggregateFlush(InstanceLogger);
                }

                string lPrefixMessage = "";
                // Only the first failed stop logs the error; while the thread is already in break
                // out, later failures just add the prefix.
                if (!IsSuccess && !IsBreakOutActiveOnThread)
                {
                    String lSyntax = Source + ", stop without success!";
                    InstanceLogger.Log(GetType(), Level.Error, lSyntax.Trim(), null);
                    IsBreakOutActiveOnThread = true;
                }

                if (IsBreakOutActiveOnThread)
                {
                    lPrefixMessage = "******** break out! ";
                }

                var lStop = DateTime.UtcNow;
                var lDiff = lStop.Subtract(StartTime);
                double lDuration = 1.0 * lDiff.Ticks / TimeSpan.TicksPerMillisecond;
                if (lDuration > 10)
                {
                    // Example: 1,750 ms gives "1.750 s " and then floor(1750/500) = 3 stars, so
                    // "1.750 s ***". Stars stop at 20, reached from 10,000 ms. Stops of 10 ms or
                    // less show no time.
                    lPrefixMessage += (0.001 * lDuration).ToString("##,##0.000 s;;") + " ";

                    double lStarSqtPad = Math.Floor(lDuration / 500);

                    int lLength = lPrefixMessage.Length + (lStarSqtPad < 20 ? (int)lStarSqtPad : 20);
                    lPrefixMessage = lPrefixMessage.PadRight(lLength, '*');
                }

                // An inactive tracer here means Stop already ran; it logs a repeated-stop error
                // and skips the unindent, so indentation stays balanced.
                if (IsTracerActive)
                {
                    InstanceLogger.UnIndentOnThread();
                    string lMessage = "<<-- " + Source + " " + lPrefixMessage;
                    InstanceLogger.Log(GetType(), CurrentThreadTracerLogLevel, lMessage.Trim(), null);
                }
                else
                {
                    string lMessage = Source + ", repeated stop ";
                    InstanceLogger.Log(GetType(), Level.Error, lMessage.Trim(), null);
                }

                Recycle();
            }
            catch (Exception lError)
            {
            }
        }

        public TeltaNia.Common.Util.EnumWrapper<TracerFlags> TracerFlag
        {
            [DebuggerStepThrough]
            get
            {
                // Created on first read when unset.
                return zTracerFlag ?? (zTracerFlag = new EnumWrapper<TracerFlags>());
            }
            [DebuggerStepThrough]
            set
            {
                zTracerFlag = value;
            }
        }

        public static Tracer GetTracer(string _Source, IALog _Logger)
        {
            const String TRACER_SUB_LOGGER = "Tracer";

            // Drops everything up to the first dot: "Orders.Save" becomes "Save" and "A.B.C"
            // becomes "B.C". A leading dot or no dot keeps the whole text.
            int zFirstDotPos = _Source.IndexOf('.');
            string zFullMessageTruncated = (zFirstDotPos > 0) ? _Source.Substring(zFirstDotPos + 1) : _Source;
            if (_Logger != null)
            {
                _Logger.SetAggregateLogHeader(zFullMessageTruncated);
            }

            Tracer lResult = null;
            try
            {
                // The pool is shared by all threads, so it is locked with Monitor on the queue
                // itself, as in Recycle.
                Monitor.Enter(PoolOfReuseableTracers);
                if (PoolOfReuseableTracers.Count > 0)
                {
                    lResult = PoolOfReuseableTracers.Dequeue();
                    lResult.Source = zFullMessageTruncated;
                    lResult.TracerFlag = TracerFlags.Default;
                }
            }
            finally
            {
                Monitor.Exit(PoolOfReuseableTracers);
            }

            if (lResult == null)
            {
                lResult = new Tracer(zFullMessageTruncated);
            }
       
            // With a null logger the tracer keeps whatever logger it had. A pooled one keeps its
            // last owner's logger, and a new one falls back lazily to the typeof(Tracer) logger.
            if(_Logger != null)
            { 
                lResult.InstanceLogger = (ALogImpl)ALogManager.GetLogger(TRACER_SUB_LOGGER + "." + _Logger.Logger.Name);
            }

            string lPrefixMessage = "";

            // The entry line is logged while the flag is still set, so it comes out at Error with
            // "Break out cleared"; the flag is cleared right after.
            if (lResult.IsBreakOutActiveOnThread)
            {
                lPrefixMessage += "Break out cleared";
            }

            // Pooled and new tracers are inactive here, so the setter's illegal-state error does
            // not fire.
            lResult.IsTracerActive = true;
            lResult.IsSuccess = false;
            lResult.StartTime = DateTime.UtcNow;
            string lMessage = "-->> " + lResult.Source + " " + lPrefixMessage;

            lResult.InstanceLogger.Log(typeof(Tracer), lResult.CurrentThreadTracerLogLevel, lMessage.TrimEnd(), null);
            lResult.IsBreakOutActiveOnThread = false;

            // Indents after the entry line so that lines logged inside the block are nested; Stop
            // unindents before its exit line.
            lResult.InstanceLogger.IndentOnThread();

            return lResult;
        }

        public static Tracer GetTracer(string _Source, IALog _Logger, bool _Success)
        {
            Tracer lResult = GetTracer(_Source, _Logger);

            lResult.IsSuccess = _Success;
            return lResult;
        }

        public static Tracer GetTracer(string _Source, IALog _Logger, TracerFlags _TracerFlags)
        {
            Tracer lResult = GetTracer(_Source, _Logger);

            lResult.TracerFlag += _TracerFlags;

            // Sets unconditional flush on the logger when EnableUnconditionalAggregateFlush is
            // among the flags.
            if (lResult.TracerFlag.HasFlag(TracerFlags.EnableUnconditionalAggregateFlush))
            {
                lResult.InstanceLogger.SetAggregateUnconditionalFlush(true);
            }
            return lResult;
        }

        /// <summary>
        /// Should be used in this situation:
        /// 
        ///     using(Tracer.GetTracer(Logger))
        ///     {
        ///        (...)
        ///     }
        /// </summary>
        public static Tracer GetTracer(IALog _Logger)
        {
            // _Logger must not be null here, unlike in the string overloads. The inner call sets
            // the header again from the dot-truncated name.
            string lMethodName = ReflectionUtil.CallingMethodName();
            _Logger.SetAggregateLogHeader(lMethodName);
            return GetTracer(lMethodName, _Logger);
        }

        public static Tracer GetTracer(IALog _Logger, bool _SuppressBreakoutWarning)
        {
            string lMethodName = ReflectionUtil.CallingMethodName();
            _Logger.SetAggregateLogHeader(lMethodName);
            return GetTracer(lMethodName, _Logger, _SuppressBreakoutWarning);
        }

        public static Tracer GetTracer(IALog _Logger, TracerFlags _TracerFlag)
        {
            // Does not set the header itself; the inner call sets it from the dot-truncated name.
            return GetTracer(ReflectionUtil.CallingMethodName(), _Logger, _TracerFlag);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EnumWrapper<TracerFlags> zTracerFlag;

        public string Source
        {
            [DebuggerStepThrough]
            get
            {
                return zSourceField;
            }
            [DebuggerStepThrough]
            protected set
            {
                zSourceField = value;
            }
        }

        public ALogImpl InstanceLogger
        {
            [DebuggerStepThrough]
            get
            {
                return zLoggerField ?? (zLoggerField = (ALogImpl) ALogManager.GetLogger(typeof (Tracer)));
            }
            [DebuggerStepThrough]
            protected set
            {
                zLoggerField = value;
            }
        }

        public DateTime StartTime
        {
            [DebuggerStepThrough]
            get
            {
                return zStartTimeField;
            }
            [DebuggerStepThrough]
            protected set
            {
                zStartTimeField = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zSourceField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ALogImpl zLoggerField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime zStartTimeField;

        /// <summary>
        /// Shared by all threads and holds at most MaxPoolSize idle tracers; extra tracers are left
        /// to the garbage collector.
        /// </summary>
        private static readonly Queue<Tracer> PoolOfReuseableTracers = new Queue<Tracer>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private const int MaxPoolSize = 100;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly Level BreakOutLevel = Level.Error;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly Level StandardLevel = Level.Flow;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool zIsActiveField;

        protected bool IsTracerActive
        {
            [DebuggerStepThrough]
            get
            {
                return zIsActiveField;
            }
            [DebuggerStepThrough]
            set
            {
                // Setting the same state twice, such as activating an active tracer, logs an error
                // but still assigns the value.
                if (zIsActiveField == value)
                {
                    string lMessage = "Illegal active state " + value;
                    InstanceLogger.Log(GetType(), Level.Error, lMessage.Trim(), null);
                }
                zIsActiveField = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool zIsSuccessField;
        protected bool IsSuccess
        {
            [DebuggerStepThrough]
            get
            {
                return zIsSuccessField;
            }
            [DebuggerStepThrough]
            set
            {
                zIsSuccessField = value;
            }
        }

        public bool IsSuccessSetToTrue
        {
            [DebuggerStepThrough]
            get
            {
                return zIsSuccessField.Equals(true);
            }
        }

        /// <summary>
        /// Purpose: Evaluate break out mode and return loggin level
        /// </summary>
        public Level CurrentThreadTracerLogLevel
        {
            [DebuggerStepThrough]
            get
            {
                // Break out mode raises every tracer line on the thread to Error, so the lines
                // around a failure show up in logs filtered above Flow.
                if (IsBreakOutActiveOnThread)
                {
                    return Tracer.BreakOutLevel;
                }
                else
                {
                    return Tracer.StandardLevel;
                }
            }
        }

        protected virtual void Recycle()
        {
            try
            {
                // Only an active tracer is pooled, so a second Recycle or Stop cannot queue the
                // same object twice.
                if( IsTracerActive)
                {
                    IsTracerActive = false;
                    // The prefix marks a freed tracer in its Source while it waits in the pool;
                    // GetTracer overwrites it.
                    Source = "** free ** " + Source;

                    if (PoolOfReuseableTracers != null && PoolOfReuseableTracers.Count < MaxPoolSize)
                    {
                        try
                        {
                            Monitor.Enter(PoolOfReuseableTracers);
                            PoolOfReuseableTracers.Enqueue(this);
                        }
                        finally
                        {
                            Monitor.Exit(PoolOfReuseableTracers);
                        }
                    }
                }               
            }
            catch (Exception lError)
            {
            }
        }

        /// <summary>
        /// Format the object as a string.
        /// </summary>
        /// <returns>The ToString string using reflection to automatically select attributes to inlcude.</returns>
        public override string ToString()
        {
            return new ToStringSupport().ToString(this);
        }
    }
}

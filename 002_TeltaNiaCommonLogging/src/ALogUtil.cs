/*
 * Keeps log4net thread-context values and thread names in step, so that log lines from a thread
 * carry an operation, an app domain label, a reference string and a name. InitThreadContext fills
 * in missing defaults and clears the reference. UpdateLoggingReference then stores a caller's
 * reference, names an unnamed thread after it, and resets indentation and
 * AggregateLogHandler.Instance. NameNewThread numbers unnamed threads from a counter shared by all
 * threads.
 */
namespace TeltaNia.Common.Logging
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.Threading;

    using log4net;

    using TeltaNia.Common.Exceptions;
    using TeltaNia.Common.Util;

    public static class ALogUtil
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public const string TrackAliasKey = "TrackName";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public const string LogGlobalReferenceKey = "GlobalLogReference"; 

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public const string PageAliasKey = "PageName";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public const string LogReferenceSubKey = "WebEventCount";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public const string WebRequestCountKey = "WebRequestCount";

        /// <summary>
        /// ThreadStatic, so each thread has its own copy, which stays null until NameNewThread
        /// first runs on that thread.
        /// </summary>
        [ThreadStatic]
        private static string zSavedName;

        /// <summary>
        /// Not thread-static, so one counter serves every thread; it is read and written through
        /// ThreadCountField.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static ulong zThreadCountField;

        /// <summary>
        /// https://logging.apache.org/log4net/release/sdk/log4net.Util.ContextPropertiesBase-derived.html
        /// </summary>
        public static bool InitThreadContext()
        {
            // True only if at least one default below had to be written. The reference reset at
            // the end never changes the result.
            bool rInit = false;

            if (string.IsNullOrEmpty(log4net.ThreadContext.Properties["Operation"] as string))
            {
                log4net.ThreadContext.Properties["Operation"] = "Default";
                rInit = true;
            }

            if (string.IsNullOrEmpty(log4net.ThreadContext.Properties["AppDomain"] as string))
            {
                var lAppDomain = AppDomain.CurrentDomain.FriendlyName + ", " + AppDomain.CurrentDomain.Id;
                log4net.ThreadContext.Properties["AppDomain"] = lAppDomain;
                rInit = true;
            }

            if (log4net.ThreadContext.Stacks["NDC"].Count == 0)
            {
                log4net.ThreadContext.Stacks["NDC"].Push("");
                rInit = true;
            }
            // Runs on every call, so any reference that UpdateLoggingReference left on this thread
            // is dropped.
            log4net.ThreadContext.Properties[LogGlobalReferenceKey] = "";

            return rInit;
        }

        private static void UpdateLoggingReference(string _LoggingReference, IALog _Logger)
        {
            if (StringUtil.IsValid(_LoggingReference))
            {
                log4net.ThreadContext.Properties[LogGlobalReferenceKey] = _LoggingReference.Trim();

                //
                // Assigning thread names
                //
                if (string.IsNullOrEmpty(Thread.CurrentThread.Name))
                {
                    // The .NET Framework lets a thread's Name be set only once, so an existing
                    // name is kept and the reference reaches the log only through the context
                    // property above.
                    Thread.CurrentThread.Name = _LoggingReference.Trim();
                }
                else
                {
                    // The clash is traced only when the WriteErrorsToDefaultTraceLog app setting
                    // equals "True", ignoring case; otherwise it passes silently.
                    if (System.Configuration.ConfigurationManager.AppSettings != null && System.Configuration.ConfigurationManager.AppSettings["WriteErrorsToDefaultTraceLog"] != null && System.Configuration.ConfigurationManager.AppSettings["WriteErrorsToDefaultTraceLog"].Equals("True", System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        Trace.WriteLine("Thread already assigned a name '" + Thread.CurrentThread.Name + "', planned name: '" + _LoggingReference + "'");
                    }
                }
            }

            if(_Logger != null)
            {
                _Logger.ClearIndentOnThread();
            }
            AggregateLogHandler.Instance = null;
        }


        /// <summary>
        /// Unlike the string overload, a null reference here skips everything, including the indent
        /// reset and the AggregateLogHandler reset.
        /// </summary>
        public static void UpdateLoggingReference(ILoggingReference _LoggingReference, IALog _Logger)
        {
            if (_LoggingReference != null)
            {
                UpdateLoggingReference(_LoggingReference.LoggingReference, _Logger);
            }
        }

        public static ulong ThreadCountField
        {
            [DebuggerStepThrough]
            get
            {
                // Reseeds from the hash of the current UTC time text modulo 10000 until the value
                // lies in 1000..9998; a result under 1000 loops again. For example, once
                // NameNewThread raises the counter to 9999, the next read reseeds, so names stay
                // at four digits.
                while (zThreadCountField < 1000 || 9999 <= zThreadCountField)
                {
                    zThreadCountField = (ulong)( Math.Abs(DateTime.UtcNow.ToString("yyyy-MM-dd hh:mm:ss.fffff", CultureInfo.InvariantCulture).GetHashCode() % 10000));
                }
                return zThreadCountField;

            }
            [DebuggerStepThrough]
            set
            {
                zThreadCountField = value;
            }
        }


        public static bool NameNewThread()
        {
            bool rChanged = false;
            if (string.IsNullOrEmpty(Thread.CurrentThread.Name))
            {
                string lNameIt;
                // The lock makes the read, increment and write of the shared counter a single step
                // for all callers of ALogImplLock, so two threads cannot get the same number.
                lock (ALogImpl.ALogImplLock)
                {
                    lNameIt = (++ThreadCountField).ToString(CultureInfo.InvariantCulture);
                }

                Thread.CurrentThread.Name = lNameIt;
                zSavedName = lNameIt;
                rChanged = true;
            }

            // Also catches names set elsewhere, such as by UpdateLoggingReference. On a thread
            // that was named before its first call, zSavedName is null and the result is true.
            if (! string.Equals(zSavedName, Thread.CurrentThread.Name))
            {
                rChanged = true;
                zSavedName = Thread.CurrentThread.Name;
            }
            return rChanged;
        }
    }
}

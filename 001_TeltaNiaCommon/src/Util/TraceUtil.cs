/*
 * Points the default trace log at a fallback file when it has no usable location, and records
 * unhandled exceptions there when configured. CheckTrace looks for a DefaultTraceListener in
 * Trace.Listeners, creating one if none is found. When that listener's LogFileName is empty or
 * names a missing directory, it switches to "<InstallLocation>\TeltaNia\Log\<entry assembly
 * name>-System.log". Any exception during this is swallowed, which leaves the listener as it was.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using TeltaNia.Common.Config;


namespace TeltaNia.Common.Util
{
    public static class TraceUtil
    {

        public static void CheckTrace()
        {
            try
            {
                DefaultTraceListener defaultTraceListener = null;

                // Only the first DefaultTraceListener found is used; the break stops the scan
                // there.
                foreach (TraceListener l in Trace.Listeners)
                {
                    if (l is DefaultTraceListener)
                    {
                        defaultTraceListener = (DefaultTraceListener)l;
                        break;
                    }
                }
                if (defaultTraceListener == null)
                {
                    defaultTraceListener = new DefaultTraceListener();
                    defaultTraceListener.AssertUiEnabled = Environment.UserInteractive;
                }

                string traceLogFile = defaultTraceListener.LogFileName;

                bool setTraceFile = false;
                if (string.IsNullOrEmpty(traceLogFile))
                {
                    setTraceFile = true;
                }
                else //NullReferenceException bug from defaulttracelistener occurs when logfile does not exist
                {
                    FileInfo tracelogFileInfo = new FileInfo(traceLogFile);
                    if (!tracelogFileInfo.Directory.Exists)
                    {
                        setTraceFile = true;
                    }
                }
                if (setTraceFile)
                {
                    // The install location and entry assembly are read only on this path. For an
                    // entry assembly named "App", the file becomes "App-System.log" inside the
                    // TeltaNia\Log folder.
                    string dir = Path.Combine(ConfigCommon.InstallLocation.Value(), "TeltaNia\\Log");
                    string file = Assembly.GetEntryAssembly().GetName().Name + "-System.log";
                    string fullname = Path.Combine(dir, file);

                    defaultTraceListener.LogFileName = fullname;
                }
            }
            catch
            {
            }
        }

    }
}

/*
 * Handler for an unhandled exception: it calls TraceUtil.CheckTrace so the trace log path is set,
 * then writes the exception through Trace.
 */
using System;
using System.Configuration;
using System.Diagnostics;


namespace TeltaNia.Common.Util
{
    public static class UnhandledExceptionUtil
    {

        public static void LogUnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            var e = (Exception)args.ExceptionObject;
            TraceUtil.CheckTrace();
            // Logging is off unless the appSetting WriteErrorsToDefaultTraceLog is "True" in any
            // letter case; a missing key writes nothing.
            if (ConfigurationManager.AppSettings != null && ConfigurationManager.AppSettings["WriteErrorsToDefaultTraceLog"] != null
                && ConfigurationManager.AppSettings["WriteErrorsToDefaultTraceLog"].Equals("True", StringComparison.InvariantCultureIgnoreCase))
            {
                Trace.WriteLine(string.Format("Unhandled Exception! ({0})", e));
            }
        }

    }
}

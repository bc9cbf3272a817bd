// Stand-in for the self-service backend server that the Windows client calls (not the product's
// server): a plain HttpListener on 127.0.0.1 that answers the web probe, the SOAP 1.1 operation
// OpenService.asmx Service(_OperationName, _OpenServiceData) with the project's own crypto engine
// and 005 data classes, and the few pages the browser window opens. State (password resets and
// enrollments made on its pages) lives in memory for the run.
using System;
using System.Threading;

namespace TeltaNia.Backend.Stub
{
    internal static class Program
    {
        /// <summary>args: [listen prefix, default http://127.0.0.1:18080/] [users file]</summary>
        internal static int Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:18080/";
            using (var server = new BackendServer(prefix, args.Length > 1 ? args[1] : null))
            {
                server.Start();
                Console.WriteLine("Backend stand-in listening on " + prefix + " (Ctrl+C to stop)");
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
            return 0;
        }
    }
}

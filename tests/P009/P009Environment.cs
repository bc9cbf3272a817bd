using System;
using System.IO;

namespace TeltaNia.Tests.P009
{
    /// <summary>
    /// Points the Mono registry at a temp folder before 009's Config reads it, and runs 009 in an
    /// application domain of its own where a test changes the configuration that Config holds.
    /// </summary>
    internal static class P009Environment
    {
        private static bool zPrepared;

        internal static void Prepare()
        {
            if (zPrepared) return;
            zPrepared = true;
            string registry = NewTempFolder();
            Environment.SetEnvironmentVariable("HOME", registry);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
        }

        internal static string NewTempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "teltania-p009-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>Runs a P009Worker in a new domain whose programs' folder is programFolder.</summary>
        internal static void InDomain(string programFolder, Action<P009Worker> test)
        {
            Prepare();
            // The domain is left to end with the process: unloading one under Mono 6.8 now and then
            // crashes the test host.
            AppDomain domain = AppDomain.CreateDomain("P009-" + Guid.NewGuid().ToString("N"), null, new AppDomainSetup { ApplicationBase = programFolder });
            test((P009Worker)domain.CreateInstanceAndUnwrap(typeof(P009Worker).Assembly.FullName, typeof(P009Worker).FullName));
        }
    }
}

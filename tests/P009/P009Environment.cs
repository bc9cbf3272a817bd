using System;
using System.IO;
using Xunit;

namespace TeltaNia.Tests.P009
{
    /// <summary>
    /// Points HOME and MONO_REGISTRY_PATH at a temp folder (Mono heeds them only before the process
    /// first uses the registry); 009's tests only read the registry, through Config.
    /// </summary>
    internal static class P009Environment
    {
        private static bool zPrepared;

        internal static void Prepare()
        {
            if (zPrepared) return;
            zPrepared = true;
            string registry = Path.Combine(Path.GetTempPath(), "teltania-p009-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(registry);
            Environment.SetEnvironmentVariable("HOME", registry);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
        }
    }

    /// <summary>
    /// Tests that change what Config and AuditSystem hold for the whole process (the configuration,
    /// a pause of the audit system) run alone, after the tests that run in parallel, and put it back.
    /// </summary>
    [CollectionDefinition("P009 configuration changes", DisableParallelization = true)]
    public class P009ConfigurationChanges
    {
    }
}

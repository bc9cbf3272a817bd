using System;
using System.IO;
using Xunit;

namespace TeltaNia.Tests.P009
{
    /// <summary>Points the Mono registry at a temp folder before 009's Config reads it.</summary>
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
    /// Tests that change the configuration Config holds for the whole process run alone, after the
    /// tests that run in parallel, and put it back.
    /// </summary>
    [CollectionDefinition("P009 configuration changes", DisableParallelization = true)]
    public class P009ConfigurationChanges
    {
    }
}

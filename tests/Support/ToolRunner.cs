/*
 * Runs a built program under mono with each argument quoted, optional extra environment variables
 * and piped standard input, and returns its exit code with standard output followed by standard
 * error. NewTempFolder gives each caller a fresh folder under the system temp path.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace TeltaNia.Tests
{
    /// <summary>Runs one of the built programs under Mono, as its README start command does.</summary>
    public static class ToolRunner
    {
        public static string NewTempFolder()
        {
            // The "N" format writes the GUID as 32 hex digits without hyphens, so each call gets a
            // new folder name.
            string path = Path.Combine(Path.GetTempPath(), "teltania-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        public static (int ExitCode, string Output) Run(string exeName, IDictionary<string, string> environment, string input, params string[] args)
        {
            var info = new ProcessStartInfo("mono")
            {
                Arguments = "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exeName) + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")),
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            // This is set before the caller's entries, so a caller's MONO_IOMAP entry overrides
            // it.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            foreach (var pair in environment ?? new Dictionary<string, string>())
            {
                info.EnvironmentVariables[pair.Key] = pair.Value;
            }
            using (var process = Process.Start(info))
            {
                process.StandardInput.Write(input ?? "");
                // Closing input marks its end, so a program reading to the end of its input can
                // finish.
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                // Waits at most 60 seconds before killing the process.
                if (!process.WaitForExit(60000))
                {
                    process.Kill();
                }
                return (process.ExitCode, output);
            }
        }
    }
}

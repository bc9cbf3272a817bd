using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using ScriptSigner;
using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common.Util;

namespace TeltaNia.Common.Util
{
    /// <summary>
    /// Runs a VPN script through the command interpreter and waits for it. When the VPN
    /// configuration asks for it, the script must carry a valid signature (Windows Script Host's
    /// Scripting.Signer) from the certificate with the configured thumbprint, whose chain is
    /// checked with the configured revocation mode, flag and verification flags; otherwise the
    /// script is not run.
    /// </summary>
    internal class CommandLineUtility
    {
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(CommandLineUtility));

        /// <summary>
        /// Waits secondsToWait seconds at most (no limit when 0 or less) and returns the exit
        /// code; a script still running then is ended and -1 returned.
        /// </summary>
        internal int ExecuteProcessInCommandLine(FileInfo script, string arguments, int secondsToWait, VpnConfiguration vpnConfiguration)
        {
            using (Tracer.GetTracer(Logger, true))
            {
                if (vpnConfiguration != null && vpnConfiguration.VerifyFileSigningOfCommandLineScripts)
                {
                    VerifySigning(script, vpnConfiguration);
                }

                ProcessStartInfo startInfo = new ProcessStartInfo("cmd.exe", "/c \"\"" + script.FullName + "\"" + (string.IsNullOrEmpty(arguments) ? "" : " " + arguments) + "\"")
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    WorkingDirectory = script.DirectoryName
                };
                using (Process process = Process.Start(startInfo))
                {
                    if (process.WaitForExit(secondsToWait > 0 ? secondsToWait * 1000 : -1))
                    {
                        Logger.DebugFormat("Script '{0}' ended with exit code {1}.", script.FullName, process.ExitCode);
                        return process.ExitCode;
                    }
                    Logger.WarnFormat("Script '{0}' did not end within {1} seconds and is stopped.", script.FullName, secondsToWait);
                    process.Kill();
                    return -1;
                }
            }
        }

        private static void VerifySigning(FileInfo script, VpnConfiguration vpnConfiguration)
        {
            IScriptSigningControl signer = (IScriptSigningControl)Activator.CreateInstance(Type.GetTypeFromProgID("Scripting.Signer", true));
            if (!signer.VerifyFile(script.FullName, false))
            {
                throw new DalneNorAssertException(string.Format("The signature of script '{0}' is not valid!", script.FullName));
            }

            X509Certificate2 certificate = new X509Certificate2(X509Certificate.CreateFromSignedFile(script.FullName));
            if (!string.Equals(certificate.Thumbprint, (vpnConfiguration.SignerCertificateThumbprint ?? "").Replace(" ", ""), StringComparison.OrdinalIgnoreCase))
            {
                throw new DalneNorAssertException(string.Format("Script '{0}' is not signed by the configured certificate!", script.FullName));
            }

            X509Chain chain = new X509Chain();
            chain.ChainPolicy.RevocationMode = ParseOrDefault(vpnConfiguration.SignerCertificateRevocationMode, X509RevocationMode.Online);
            chain.ChainPolicy.RevocationFlag = ParseOrDefault(vpnConfiguration.SignerCertificateRevocationFlag, X509RevocationFlag.ExcludeRoot);
            chain.ChainPolicy.VerificationFlags = ParseOrDefault(vpnConfiguration.SignerCertificateVerificationFlags, X509VerificationFlags.NoFlag);
            if (!chain.Build(certificate))
            {
                throw new DalneNorAssertException(string.Format("The signer certificate of script '{0}' is not valid!", script.FullName));
            }
        }

        private static T ParseOrDefault<T>(string value, T fallback) where T : struct
        {
            T parsed;
            return !string.IsNullOrEmpty(value) && Enum.TryParse(value, true, out parsed) ? parsed : fallback;
        }
    }
}

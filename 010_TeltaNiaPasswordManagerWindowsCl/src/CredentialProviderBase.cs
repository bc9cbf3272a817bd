/*
 * Implements the Windows credential provider COM interfaces as an abstract base whose subclass
 * builds the field and credential view. The constructor configures logging from the first log
 * configuration file it finds under the registry install root. It activates the provider only when
 * every one of these holds: the client configuration enables it, the required modules are found
 * and, where configured, carry the expected Authenticode signer, the assembly runs from the
 * located path, and the host is the system LogonUI.exe. The logon UI must call SetUsageScenario
 * first, since it creates the view that the field and credential methods read. UnAdvise can close
 * or kill the client's browser processes and closes the window.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using TeltaNia.Common.Config;
using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using TeltaNia.PasswordManager.WindowsClient.CredentialProvider.Interop2;

namespace TeltaNia.PasswordManager.WindowsClient.CredentialProvider
{
    /// <summary>
    /// Derived providers only supply Initialize; every interface method is virtual. State builds up
    /// across the COM call sequence: scenario, view and window thread from SetUsageScenario, the
    /// event sink from Advise, and the user list from SetUserArray. Later calls read this state
    /// without re-checking how it was set.
    /// </summary>
    public abstract class CredentialProviderBase : ICredentialProvider, ICredentialProviderSetUserArray
    {
        /// <summary>
        /// One logger shared by all instances and the static helpers; each method opens a Tracer on
        /// it for the duration of the call.
        /// </summary>
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(CredentialProviderBase));

        /// <summary>
        /// Subject common name the signer certificate must carry. GetCommonName extracts the CN,
        /// and the comparison uses ordinal, case-sensitive Equals, so spelling, spacing and case
        /// must match exactly.
        /// </summary>
        private const string ExpectedSubjectCommonName = "TeltaNia A/S";

        /// <summary>
        /// Issuer common name, extracted and compared the same way as the subject name.
        /// </summary>
        private const string ExpectedIssuerCommonName = "Certum Extended Validation Code Signing 2021 CA";

        /// <summary>
        /// Compared with the hex string that X509Certificate2.SerialNumber returns, so digit order
        /// and letter case here must match that form exactly.
        /// </summary>
        private const string ExpectedSerialNumber = "1DC3BD36668D91732B3444DF7B8135F1";

        /// <summary>
        /// Compared with X509Certificate2.Thumbprint, the 40-hex-digit SHA-1 hash of the
        /// certificate. A module passes only when this value and the three values above all match.
        /// </summary>
        private const string ExpectedThumbprint = "10C8FFF3D6F796AB6F7A73CBCAE472AD2C27534B";

        /// <summary>
        /// False by default and set true only on the constructor's last lines, after every check
        /// has passed; each early return leaves it false. Advise tests this flag together with
        /// AuthenticodeAccepted.
        /// </summary>
        private bool Activated = false;

        /// <summary>
        /// Cleared on every failing branch of the constructor and set true together with Activated
        /// once all checks pass.
        /// </summary>
        private bool AuthenticodeAccepted = false;

        /// <summary>
        /// Thread on which the logon UI called SetUsageScenario, recorded there.
        /// </summary>
        private Thread MainThread;

        /// <summary>
        /// Created inside LaunchWindowThread's start routine, so it stays null until that thread
        /// has run. SetUsageScenario, Advise, UnAdvise and CloseLaunchWindow all test it for null
        /// before use.
        /// </summary>
        private FormLaunchWindow LaunchWindow;

        /// <summary>
        /// STA thread that creates LaunchWindow and runs its message loop; CloseLaunchWindow waits
        /// for it to end after the form closes.
        /// </summary>
        private Thread LaunchWindowThread;

        /// <summary>
        /// Built by the subclass's Initialize in SetUsageScenario, replaced on every scenario
        /// change, and then read by the field and credential methods without a null check.
        /// </summary>
        private CredentialView view;

        /// <summary>
        /// Scenario passed to SetUsageScenario and returned by GetUsage; it holds the enum's
        /// default value until that call.
        /// </summary>
        private _CREDENTIAL_PROVIDER_USAGE_SCENARIO usage;

        /// <summary>
        /// Event sink handed in by Advise and set back to null by UnAdvise.
        /// </summary>
        private ICredentialProviderEvents events;

        /// <summary>
        /// Users kept by SetUserArray in the order the array returns them; GetUserSid indexes into
        /// this list.
        /// </summary>
        private List<ICredentialProviderUser> providerUsers;

        /// <summary>
        /// Win32 call that returns the handle of the window currently in the foreground.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern IntPtr GetForegroundWindow();

        /// <summary>
        /// Supplied by the derived provider. It builds the view for the given scenario and flags.
        /// SetUsageScenario calls it on every call, and the returned view replaces the previous
        /// one.
        /// </summary>
        protected abstract CredentialView Initialize(_CREDENTIAL_PROVIDER_USAGE_SCENARIO cpus, UInt32 dwFlags);

        public event EventHandler CredentialProviderEventHandler;

        /// <summary>
        /// Runs a fixed chain of checks in order. On the first failure it returns early rather than
        /// throwing, which leaves Activated and AuthenticodeAccepted false. A failed check
        /// therefore shows up later as an inactive provider, not as a construction error.
        /// </summary>
        public CredentialProviderBase()
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                // Install root read from the registry with an empty default. When the value is
                // empty, every Path.Combine below yields a relative path, and File.Exists then
                // resolves those paths against the process's current directory.
                string installLocation = new ConfigString("InstallLocation", "", ConfigBase.ConfigSource.Registry, null).Value();

                // Becomes true once a log configuration file has been found. Each later candidate
                // block tests it first, so only the first file that exists is used.
                var logConfigSet = false;

                // Directory holding the log configuration candidates. It ends in a separator, so
                // the first candidate can append a bare file name with + rather than Path.Combine.
                var logConfigDirectoryPath = Path.Combine(installLocation, "TeltaNia\\Configuration\\PMWindowsClient\\");

                var executingAssembly = Assembly.GetExecutingAssembly();
                // A DLL loaded into another process does not get its settings through the host's
                // default configuration, so the assembly's own .config file is opened explicitly.
                // This happens only when both the DLL and its .config exist on disk.
                if (executingAssembly != null && !string.IsNullOrEmpty(executingAssembly.Location) && File.Exists(executingAssembly.Location) && File.Exists(executingAssembly.Location + ".config"))
                {
                    var executingAssemblyConfig = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = executingAssembly.Location + ".config" }, ConfigurationUserLevel.None);

                    var applicationContext = executingAssemblyConfig.AppSettings.Settings["ApplicationContext"].Value;
                    // Settings are looked up by key. LogConfigFile holds a file name relative to
                    // the log configuration directory, not a full path.
                    var logConfigFileName = executingAssemblyConfig.AppSettings.Settings["LogConfigFile"].Value;

                    // First candidate is the file named by the assembly's own config. For example,
                    // a value of client.xml is looked for as client.xml inside the log
                    // configuration directory built above.
                    if (!string.IsNullOrEmpty(logConfigFileName))
                    {
                        var logFile = new FileInfo(logConfigDirectoryPath + logConfigFileName);
                        if (logFile.Exists)
                        {
                            // The chosen file's full path is written under LogConfigFile before
                            // the logger is configured. Each fallback block below repeats this
                            // same key, the same order of steps, and the same logger name.
                            ConfigurationManager.AppSettings["LogConfigFile"] = logFile.ToString();

                            ALogManager.DalneNorConfigureLogger("PMWindowsClient");

                            logConfigSet = true;
                        }
                    }
                }

                // Second candidate, tried only when the assembly config named no file or the named
                // file does not exist.
                if (!logConfigSet)
                {
                    var logFileName = Path.Combine(logConfigDirectoryPath, "PMWindowsClientCredentialProvider.log4net.config.xml");
                    if (!string.IsNullOrEmpty(logFileName))
                    {
                        var logFile = new FileInfo(logFileName);
                        if (logFile.Exists)
                        {
                            ConfigurationManager.AppSettings["LogConfigFile"] = logFile.ToString();

                            ALogManager.DalneNorConfigureLogger("PMWindowsClient");

                            logConfigSet = true;
                        }
                    }
                }

                // Third candidate, a configuration file named for the client as a whole rather
                // than for the provider.
                if (!logConfigSet)
                {
                    var logFileName = Path.Combine(logConfigDirectoryPath, "PMWindowsClient.log4net.config.xml");
                    if (!string.IsNullOrEmpty(logFileName))
                    {
                        var logFile = new FileInfo(logFileName);
                        if (logFile.Exists)
                        {
                            ConfigurationManager.AppSettings["LogConfigFile"] = logFile.ToString();

                            ALogManager.DalneNorConfigureLogger("PMWindowsClient");

                            logConfigSet = true;
                        }
                    }
                }

                // Last candidate, the generic file name. If none of the four exists, this
                // constructor leaves logging unconfigured and goes on to the checks.
                if (!logConfigSet)
                {
                    var logFileName = Path.Combine(logConfigDirectoryPath, "log4net.config.xml");
                    if (!string.IsNullOrEmpty(logFileName))
                    {
                        var logFile = new FileInfo(logFileName);
                        if (logFile.Exists)
                        {
                            ConfigurationManager.AppSettings["LogConfigFile"] = logFile.ToString();

                            ALogManager.DalneNorConfigureLogger("PMWindowsClient");

                            logConfigSet = true;
                        }
                    }
                }

                // Activation requires a loaded client configuration that includes the
                // EnableCredentialProvider flow flag; HasFlag allows other flags to be set
                // alongside it. Without it none of the integrity checks run and both flags stay
                // false.
                if (Config.WindowsClientConfig == null || !Config.FlowControl.HasFlag(WindowsClient.Common.FlowControls.EnableCredentialProvider))
                {
                    Logger.Fatal("Initialization of the DalneNor Credential Provider failed as there was a problem loading the configuration.");

                    this.Activated = false;
                    this.AuthenticodeAccepted = false;
                    return;
                }

                // Filled in by the provider integrity block and read by the location check after
                // all integrity blocks. Every path that leaves them empty has already returned.
                var credentialProviderFileDescription = string.Empty;
                var credentialProviderFilePath = string.Empty;

                #region Integrity check of TeltaNia.PasswordManager.WindowsClient.CredentialProvider.dll (Provider module)

                {
                    // Stays false until the certificate comparison succeeds, or until
                    // configuration turns the signature check off.
                    var integrityCheckResult = false;

                    var fileDescription = "DalneNor Windows Client Credential Provider";
                    var programFilePath = string.Empty;

                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug($"Checking integrity of the {fileDescription} module...");
                    }

                    try
                    {
                        var programFileName = "TeltaNia.PasswordManager.WindowsClient.CredentialProvider.dll";

                        // Lookup order is the program directory under the install root first, then
                        // the process's current directory. The first place that holds the file
                        // supplies programFilePath.
                        var tmpProgramFilesDirectoryPath = Path.Combine(installLocation, "TeltaNia\\PMWindowsClient");

                        if (File.Exists(Path.Combine(tmpProgramFilesDirectoryPath, programFileName)))
                        {
                            var tmpWorkingDirectory = tmpProgramFilesDirectoryPath;

                            if (Logger.IsDebugEnabled)
                            {
                                Logger.Debug($"Identified WorkingDirectory: '{tmpWorkingDirectory}'");
                            }

                            programFilePath = Path.Combine(tmpWorkingDirectory, programFileName);

                            if (Logger.IsDebugEnabled)
                            {
                                Logger.Debug($"Identified ProgramFilePath: '{programFilePath}'");
                            }
                        }
                        else if (File.Exists(Path.Combine(Environment.CurrentDirectory, programFileName)))
                        {
                            var tmpWorkingDirectory = Environment.CurrentDirectory;

                            if (Logger.IsDebugEnabled)
                            {
                                Logger.Debug($"Identified WorkingDirectory: '{tmpWorkingDirectory}'");
                            }

                            programFilePath = Path.Combine(tmpWorkingDirectory, programFileName);

                            if (Logger.IsDebugEnabled)
                            {
                                Logger.Debug($"Identified ProgramFilePath: '{programFilePath}'");
                            }
                        }

                        // When neither place held the file, programFilePath is still empty and
                        // these assertions fail. A thrown assertion lands in the catch below,
                        // which logs it as fatal and ends the constructor.
                        DalneNorAssertException.Assert(!string.IsNullOrEmpty(programFilePath), $"Failed to identify the path of the '{fileDescription}' module!");
                        DalneNorAssertException.Assert(File.Exists(programFilePath), $"Failed to identify the path of the '{fileDescription}' module!");
                    }
                    catch (Exception e)
                    {
                        Logger.Fatal($"Execution of the DalneNor Windows Client failed as there was a problem identifying the '{fileDescription}' module! -> Exiting", e);
                        this.AuthenticodeAccepted = false;
                        return;
                    }

                    // The signature test for this module runs only when the option exists and
                    // equals True in any letter case. A missing option or any other value skips
                    // the test and counts the module as valid.
                    if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-CheckAuhenticodeOfCredentialProvider") && Config.WindowsClientConfigOptions["LaunchWindow-CheckAuhenticodeOfCredentialProvider"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        try
                        {
                            // CreateFromSignedFile reads the signer certificate from the file's
                            // Authenticode signature and throws for an unsigned file. The catch
                            // below turns that exception into a fatal failure.
                            var cert2 = new X509Certificate2(X509Certificate.CreateFromSignedFile(programFilePath));
                            if (cert2 != null)
                            {
                                if (Logger.IsDebugEnabled)
                                {
                                    Logger.Debug($"The {fileDescription} component is Authenticode signed.");
                                }

                                // All four values must match exactly. GetCommonName returns null
                                // for a name without CN=, and calling Equals on that null throws,
                                // which the same catch handles. For example, a subject of 'CN=Some
                                // Signer, O=Org' yields 'Some Signer', and the module fails unless
                                // that equals ExpectedSubjectCommonName.
                                if (!GetCommonName(cert2.SubjectName.Name).Equals(ExpectedSubjectCommonName) || !GetCommonName(cert2.IssuerName.Name).Equals(ExpectedIssuerCommonName) || !cert2.SerialNumber.Equals(ExpectedSerialNumber) || !cert2.Thumbprint.Equals(ExpectedThumbprint))
                                {
                                    Logger.Error($"The {fileDescription} component is not signed with the expected Authenticode certificate!");
                                }
                                else
                                {
                                    if (Logger.IsDebugEnabled)
                                    {
                                        Logger.Debug($"The {fileDescription} component is signed with the expected Authenticode certificate!");
                                    }

                                    integrityCheckResult = true;
                                }
                            }
                            else
                            {
                                Logger.Error($"The {fileDescription} component is not Authenticode signed.");
                            }
                        }
                        catch (Exception e)
                        {
                            Logger.Fatal($"Execution of the DalneNor Windows Client failed as there was a problem checking the Authenticode of the '{fileDescription}' module! -> Exiting", e);
                            this.AuthenticodeAccepted = false;
                            return;
                        }
                    }
                    else
                    {
                        integrityCheckResult = true;
                    }

                    // Reached with false when the certificate was read but at least one of the
                    // four values differed.
                    if (!integrityCheckResult)
                    {
                        Logger.Fatal($"Execution of the DalneNor Windows Client failed as there was a problem with the signature of the '{fileDescription}' module! -> Exiting");
                        this.AuthenticodeAccepted = false;
                        return;
                    }

                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug($"Done checking integrity of the {fileDescription} module. The module is valid.");
                    }

                    // Kept for the later location check, which compares this path with the path
                    // the running assembly was loaded from.
                    credentialProviderFileDescription = fileDescription;
                    credentialProviderFilePath = programFilePath;
                }

                #endregion

                #region Integrity check of TeltaNia.PasswordManager.WindowsClient.BrowserMain.exe (Browser main module)

                {
                    var integrityCheckResult = false;

                    // Repeats the provider block's steps for the browser executable: the same
                    // two-place lookup, the same four certificate values, and its own option key,
                    // spelled as written. Its located path is not kept, because only the
                    // provider's path feeds the location check.
                    var fileDescription = "DalneNor Windows Client Browser";
                    var programFilePath = string.Empty;

                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug($"Checking integrity of the {fileDescription} module...");
                    }

                    try
                    {
                        var programFileName = "TeltaNia.PasswordManager.WindowsClient.BrowserMain.exe";

                        var tmpProgramFilesDirectoryPath = Path.Combine(installLocation, "TeltaNia\\PMWindowsClient");

                        if (File.Exists(Path.Combine(tmpProgramFilesDirectoryPath, programFileName)))
                        {
                            var tmpWorkingDirectory = tmpProgramFilesDirectoryPath;

                            if (Logger.IsDebugEnabled)
                            {
                                Logger.Debug($"Identified WorkingDirectory: '{tmpWorkingDirectory}'");
                            }

                            programFilePath = Path.Combine(tmpWorkingDirectory, programFileName);

                            if (Logger.IsDebugEnabled)
                            {
                                Logger.Debug($"Identified ProgramFilePath: '{programFilePath}'");
                            }
                        }
                        else if (File.Exists(Path.Combine(Environment.CurrentDirectory, programFileName)))
                        {
                            var tmpWorkingDirectory = Environment.CurrentDirectory;

                            if (Logger.IsDebugEnabled)
                            {
                                Logger.Debug($"Identified WorkingDirectory: '{tmpWorkingDirectory}'");
                            }

                            programFilePath = Path.Combine(tmpWorkingDirectory, programFileName);

                            if (Logger.IsDebugEnabled)
                            {
                                Logger.Debug($"Identified ProgramFilePath: '{programFilePath}'");
                            }
                        }

                        // As in the provider block, a file that is in neither place fails these
                        // assertions, and the constructor ends through the catch below.
                        DalneNorAssertException.Assert(!string.IsNullOrEmpty(programFilePath), $"Failed to identify the path of the '{fileDescription}' module!");
                        DalneNorAssertException.Assert(File.Exists(programFilePath), $"Failed to identify the path of the '{fileDescription}' module!");
                    }
                    catch (Exception e)
                    {
                        Logger.Fatal($"Execution of the DalneNor Windows Client failed as there was a problem identifying the '{fileDescription}' module! -> Exiting", e);
                        this.AuthenticodeAccepted = false;
                        return;
                    }

                    // Missing option or any value other than True skips the certificate test and
                    // accepts the browser executable as located.
                    if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-CheckAuhenticodeOfBrowserMain") && Config.WindowsClientConfigOptions["LaunchWindow-CheckAuhenticodeOfBrowserMain"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        try
                        {
                            var cert2 = new X509Certificate2(X509Certificate.CreateFromSignedFile(programFilePath));
                            if (cert2 != null)
                            {
                                if (Logger.IsDebugEnabled)
                                {
                                    Logger.Debug($"The {fileDescription} component is Authenticode signed.");
                                }

                                if (!GetCommonName(cert2.SubjectName.Name).Equals(ExpectedSubjectCommonName) || !GetCommonName(cert2.IssuerName.Name).Equals(ExpectedIssuerCommonName) || !cert2.SerialNumber.Equals(ExpectedSerialNumber) || !cert2.Thumbprint.Equals(ExpectedThumbprint))
                                {
                                    Logger.Error($"The {fileDescription} component is not signed with the expected Authenticode certificate!");
                                }
                                else
                                {
                                    if (Logger.IsDebugEnabled)
                                    {
                                        Logger.Debug($"The {fileDescription} component is signed with the expected Authenticode certificate!");
                                    }

                                    integrityCheckResult = true;
                                }
                            }
                            else
                            {
                                Logger.Error($"The {fileDescription} component is not Authenticode signed.");
                            }
                        }
                        catch (Exception e)
                        {
                            Logger.Fatal($"Execution of the DalneNor Windows Client failed as there was a problem checking the Authenticode of the '{fileDescription}' module! -> Exiting", e);
                            this.AuthenticodeAccepted = false;
                            return;
                        }
                    }
                    else
                    {
                        integrityCheckResult = true;
                    }

                    // Any mismatch in the certificate values for the browser executable stops
                    // activation here.
                    if (!integrityCheckResult)
                    {
                        Logger.Fatal($"Execution of the DalneNor Windows Client failed as there was a problem with the signature of the '{fileDescription}' module! -> Exiting");
                        this.AuthenticodeAccepted = false;
                        return;
                    }

                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug($"Done checking integrity of the {fileDescription} module. The module is valid.");
                    }
                }

                #endregion

                #region Integrity check of 11 DalneNor modules (All DalneNor binaries who should run in a user session context)

                {
                    var integrityCheckResult = false;

                    // A module that cannot be located, or whose certificate cannot be read, ends
                    // the constructor. These checks run only when this block's option is True.
                    var fileDescription = "DalneNor Windows Client";

                    // With the option off or absent, the loop is skipped entirely and the block
                    // counts as passed. The located files are not even checked for existence in
                    // that case.
                    if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-CheckAuhenticodeOfAllDalneNorFiles") && Config.WindowsClientConfigOptions["LaunchWindow-CheckAuhenticodeOfAllDalneNorFiles"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        Logger.Debug("Looping DalneNor modules to check their integrity...");

                        // Eleven file names are checked in list order. The browser executable
                        // checked above appears here too, so with both options on it is tested
                        // twice.
                        foreach (var programFileName in new List<string>()
                        {
                            "TeltaNia.Common.dll",
                            "TeltaNia.Common.Logging.dll",
                            "TeltaNia.Crypto.Application.dll",
                            "TeltaNia.Crypto.Contract.dll",
                            "TeltaNia.Crypto.CryptoInterface.dll",
                            "TeltaNia.BRAVELIA.Data.dll",
                            "TeltaNia.PasswordManager.WindowsClient.BrowserCommon.dll",
                            "TeltaNia.PasswordManager.WindowsClient.BrowserMain.exe",
                            "TeltaNia.PasswordManager.WindowsClient.BrowserRenderer.exe",
                            "TeltaNia.PasswordManager.WindowsClient.Common.dll",
                            "TeltaNia.PasswordManager.WindowsClient.EnrollmentEnforcementClient.exe"
                        })
                        {
                            if (Logger.IsDebugEnabled)
                            {
                                Logger.Debug($"Checking integrity of the {programFileName} module...");
                            }

                            // Starts as null rather than empty; the assertion below rejects both.
                            var programFilePathTmp = (string)null;

                            try
                            {
                                var tmpProgramFilesDirectoryPath = Path.Combine(installLocation, "TeltaNia\\PMWindowsClient");

                                // Each listed module is located the same way as in the blocks
                                // above: the program directory under the install root first, then
                                // the current directory.
                                if (File.Exists(Path.Combine(tmpProgramFilesDirectoryPath, programFileName)))
                                {
                                    var tmpWorkingDirectory = tmpProgramFilesDirectoryPath;

                                    if (Logger.IsDebugEnabled)
                                    {
                                        Logger.Debug($"Identified WorkingDirectory: '{tmpWorkingDirectory}'");
                                    }

                                    programFilePathTmp = Path.Combine(tmpWorkingDirectory, programFileName);

                                    if (Logger.IsDebugEnabled)
                                    {
                                        Logger.Debug($"Identified ProgramFilePath: '{programFilePathTmp}'");
                                    }
                                }
                                else if (File.Exists(Path.Combine(Environment.CurrentDirectory, programFileName)))
                                {
                                    var tmpWorkingDirectory = Environment.CurrentDirectory;

                                    if (Logger.IsDebugEnabled)
                                    {
                                        Logger.Debug($"Identified WorkingDirectory: '{tmpWorkingDirectory}'");
                                    }

                                    programFilePathTmp = Path.Combine(tmpWorkingDirectory, programFileName);

                                    if (Logger.IsDebugEnabled)
                                    {
                                        Logger.Debug($"Identified ProgramFilePath: '{programFilePathTmp}'");
                                    }
                                }

                                // Unlike the single-module blocks, these assertions only run while
                                // the loop is enabled. A listed file that is missing then ends the
                                // constructor before any signature is read.
                                DalneNorAssertException.Assert(!string.IsNullOrEmpty(programFilePathTmp), $"Failed to identify the path of a '{fileDescription}' module!");
                                DalneNorAssertException.Assert(File.Exists(programFilePathTmp), $"Failed to identify the path of a '{fileDescription}' module!");
                            }
                            catch (Exception e)
                            {
                                Logger.Fatal($"Execution of the DalneNor Windows Client failed as there were problems identifying a '{fileDescription}' module! -> Exiting", e);
                                this.AuthenticodeAccepted = false;
                                return;
                            }

                            try
                            {
                                // Once the loop is enabled there is no separate switch for the
                                // certificate test; every listed file is tested. An unsigned file
                                // makes CreateFromSignedFile throw, and the catch ends the
                                // constructor.
                                var cert2 = new X509Certificate2(X509Certificate.CreateFromSignedFile(programFilePathTmp));
                                if (cert2 != null)
                                {
                                    if (Logger.IsDebugEnabled)
                                    {
                                        Logger.Debug($"The {fileDescription} component is Authenticode signed.");
                                    }

                                    if (!GetCommonName(cert2.SubjectName.Name).Equals(ExpectedSubjectCommonName) || !GetCommonName(cert2.IssuerName.Name).Equals(ExpectedIssuerCommonName) || !cert2.SerialNumber.Equals(ExpectedSerialNumber) || !cert2.Thumbprint.Equals(ExpectedThumbprint))
                                    {
                                        Logger.Error($"The {fileDescription} component is not signed with the expected Authenticode certificate!");
                                    }
                                    else
                                    {
                                        if (Logger.IsDebugEnabled)
                                        {
                                            Logger.Debug($"The {fileDescription} component is signed with the expected Authenticode certificate!");
                                        }

                                        integrityCheckResult = true;
                                    }
                                }
                                else
                                {
                                    Logger.Error($"The {fileDescription} component is not Authenticode signed.");

                                    Logger.Fatal($"Execution of the DalneNor Windows Client failed as there were problems checking the Authenticode of a '{fileDescription}' module! -> Exiting");
                                    this.AuthenticodeAccepted = false;
                                    return;
                                }
                            }
                            catch (Exception e)
                            {
                                Logger.Fatal($"Execution of the DalneNor Windows Client failed as there were problems checking the Authenticode of a '{fileDescription}' module! -> Exiting", e);
                                this.AuthenticodeAccepted = false;
                                return;
                            }

                            if (Logger.IsDebugEnabled)
                            {
                                Logger.Debug($"Done checking integrity of the {programFileName} module. The module is valid.");
                            }
                        }
                    }
                    else
                    {
                        integrityCheckResult = true;
                    }

                    // Reached with false only when the loop ran and no module's certificate
                    // matched the expected values.
                    if (!integrityCheckResult)
                    {
                        Logger.Fatal($"Execution of the DalneNor Windows Client failed as there was a problem with the signature of a '{fileDescription}' module! -> Exiting");
                        this.AuthenticodeAccepted = false;
                        return;
                    }
                }

                #endregion

                #region Check location of TeltaNia.PasswordManager.WindowsClient.CredentialProvider.dll (Provider module)

                {
                    // The running assembly must be the same file the provider block located; the
                    // comparison ignores case. For example, if the check found the DLL in the
                    // program directory but the DLL was actually loaded from a copy elsewhere, the
                    // paths differ and activation stops.
                    var astembly = Assembly.GetExecutingAssembly().Location;
                    if (!astembly.Equals(credentialProviderFilePath, StringComparison.InvariantCultureIgnoreCase))
                    {
                        Logger.Fatal($"Execution of the DalneNor Windows Client failed as there was a problem with the location of the '{credentialProviderFileDescription}' module! Details: [ExecutingAssemblyFilePath: {astembly}], [CredentialProviderProgramFilePath: {credentialProviderFilePath}]. -> Exiting");
                        this.AuthenticodeAccepted = false;
                        return;
                    }
                }

                #endregion

                #region Check location of main executor module (Will be LogonUI.exe)

                {
                    // Builds the system LogonUI.exe path from the Windows folder, for example
                    // C:\Windows\System32\LogonUI.exe. It then compares that path, ignoring case,
                    // with the current process's main module, so any other host process leaves the
                    // provider inactive.
                    var expectedMainModuleAssemblyFilePath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "System32"), "LogonUI.exe");
                    var mainModuleAssemblyFilePath = Process.GetCurrentProcess().MainModule.FileName;
                    if (!mainModuleAssemblyFilePath.Equals(expectedMainModuleAssemblyFilePath, StringComparison.InvariantCultureIgnoreCase))
                    {
                        Logger.Fatal($"Execution of the DalneNor Windows Client failed as there was a problem with the location of the executing module! Details: [MainModuleAssemblyFilePath: {mainModuleAssemblyFilePath}], [ExpectedMainModuleAssemblyFilePath: {expectedMainModuleAssemblyFilePath}]. -> Exiting");
                        this.AuthenticodeAccepted = false;
                        return;
                    }
                }

                #endregion

                // The only place both flags become true; it is reached only after every check
                // above has passed.
                this.Activated = true;
                this.AuthenticodeAccepted = true;
            }
        }

        private static void ReceiveMessages()
        {
        }

        #region ICredentialProvider

        /// <summary>
        /// The logon UI calls this before asking for fields or credentials, and it is where view
        /// gets assigned. It returns 0 (S_OK), or 0x80004005 (E_FAIL) when any step throws,
        /// including the subclass's Initialize.
        /// </summary>
        public virtual int SetUsageScenario(_CREDENTIAL_PROVIDER_USAGE_SCENARIO cpus, uint dwFlags)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    this.MainThread = Thread.CurrentThread;

                    this.usage = cpus;

                    // The view that answers the field and credential calls is made for this
                    // scenario.
                    this.view = Initialize(cpus, dwFlags);

                    // A window left from an earlier scenario has its first-display flag set again.
                    // A new window thread may still be started below for the new scenario.
                    if (this.LaunchWindow != null)
                    {
                        Logger.Debug("LaunchWindow is not NULL. -> SetFirstDisplayFlag(true)");
                        this.LaunchWindow.SetFirstDisplayFlag(true);
                    }
                    else
                    {
                        Logger.Debug("LaunchWindow is NULL.");
                    }

                    // Whether the window thread starts depends only on configuration, through
                    // IsSupportedScenario.
                    if (IsSupportedScenario(cpus))
                    {
                        Logger.Debug("The LaunchWindow feature is enabled");

                        Logger.Debug("Initializing LaunchWindow...");

                        // Creating the form on the new thread makes that thread its owner.
                        // Application.Run then keeps the thread in the form's message loop until
                        // the form is closed.
                        this.LaunchWindowThread = new Thread(new ThreadStart(() =>
                        {
                            this.LaunchWindow = new FormLaunchWindow();
                            Application.Run(this.LaunchWindow);

                            this.LaunchWindow.TopMost = true;
                        }));

                        // Windows Forms requires a single-threaded apartment, and the apartment
                        // state must be set before Start.
                        this.LaunchWindowThread.SetApartmentState(ApartmentState.STA);
                        this.LaunchWindowThread.Start();
                    }
                    else
                    {
                        Logger.Debug("The LaunchWindow feature is disabled");
                    }

                    return 0;
                }
                catch (Exception)
                {
                    return unchecked((int)0x80004005);
                }
            }
        }

        /// <summary>
        /// Decides per scenario whether the window feature applies. Logon and unlock are on unless
        /// their option equals False; all other scenarios are off unless their option equals True.
        /// For example, with no options set, CPUS_LOGON gives true and CPUS_CREDUI gives false.
        /// Every scenario gives false when the configuration is missing or lacks
        /// EnableCredentialProvider.
        /// </summary>
        internal static bool IsSupportedScenario(_CREDENTIAL_PROVIDER_USAGE_SCENARIO cpus)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                if (Config.WindowsClientConfig == null || !Config.FlowControl.HasFlag(WindowsClient.Common.FlowControls.EnableCredentialProvider))
                {
                    Logger.Error("Initialization of the DalneNor Credential Provider failed as there was a problem loading the configuration.");
                    return false;
                }

                switch (cpus)
                {
                    case _CREDENTIAL_PROVIDER_USAGE_SCENARIO.CPUS_CREDUI:
                        {
                            // Opt-in: only a True value, in any letter case, enables the feature
                            // for the credential dialog.
                            if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-FeatureEnabledForCredUi") && Config.WindowsClientConfigOptions["LaunchWindow-FeatureEnabledForCredUi"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            {
                                return true;
                            }

                            return false;
                        }

                    case _CREDENTIAL_PROVIDER_USAGE_SCENARIO.CPUS_UNLOCK_WORKSTATION:
                        {
                            // Opt-out: only an explicit False disables unlock; a missing option or
                            // any other text keeps it on.
                            if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-FeatureEnabledForUnlockWorkstation") && Config.WindowsClientConfigOptions["LaunchWindow-FeatureEnabledForUnlockWorkstation"].Equals("False", StringComparison.OrdinalIgnoreCase))
                            {
                                return false;
                            }

                            return true;
                        }

                    case _CREDENTIAL_PROVIDER_USAGE_SCENARIO.CPUS_LOGON:
                        {
                            // Logon follows the same opt-out rule as unlock.
                            if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-FeatureEnabledForLogon") && Config.WindowsClientConfigOptions["LaunchWindow-FeatureEnabledForLogon"].Equals("False", StringComparison.OrdinalIgnoreCase))
                            {
                                return false;
                            }

                            return true;
                        }

                    case _CREDENTIAL_PROVIDER_USAGE_SCENARIO.CPUS_CHANGE_PASSWORD:
                        {
                            // Change password, PLAP and the invalid scenario are all opt-in and
                            // use their own option keys.
                            if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-EnabledCredentialProviderUsageScenario-CHANGEPASSWORD") && Config.WindowsClientConfigOptions["LaunchWindow-EnabledCredentialProviderUsageScenario-CHANGEPASSWORD"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            {
                                return true;
                            }

                            return false;
                        }

                    case _CREDENTIAL_PROVIDER_USAGE_SCENARIO.CPUS_PLAP:
                        {
                            if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-FeatureEnabledForPlap") && Config.WindowsClientConfigOptions["LaunchWindow-FeatureEnabledForPlap"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            {
                                return true;
                            }

                            return false;
                        }

                    case _CREDENTIAL_PROVIDER_USAGE_SCENARIO.CPUS_INVALID:
                        {
                            if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-EnabledCredentialProviderUsageScenario-INVALID") && Config.WindowsClientConfigOptions["LaunchWindow-EnabledCredentialProviderUsageScenario-INVALID"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            {
                                return true;
                            }

                            return false;
                        }

                    default:
                        {
                            // Catches any scenario value without its own case above, opt-in under
                            // the DEFAULT key.
                            if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-EnabledCredentialProviderUsageScenario-DEFAULT") && Config.WindowsClientConfigOptions["LaunchWindow-EnabledCredentialProviderUsageScenario-DEFAULT"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            {
                                return true;
                            }

                            return false;
                        }
                }
            }
        }

        /// <summary>
        /// Declines serialized credentials passed in by the caller by returning 0x80004001
        /// (E_NOTIMPL); only the authentication package number is logged.
        /// </summary>
        public virtual int SetSerialization(ref _CREDENTIAL_PROVIDER_CREDENTIAL_SERIALIZATION pcpcs)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                Logger.Debug($"ulAuthenticationPackage: {pcpcs.ulAuthenticationPackage}");

                return unchecked((int)0x80004001);
            }
        }

        /// <summary>
        /// Stores the event sink first, then returns 1 (S_FALSE) instead of 0 when the
        /// configuration is missing or lacks EnableCredentialProvider; the sink is kept in either
        /// case. Otherwise the method returns 0.
        /// </summary>
        public virtual int Advise(ICredentialProviderEvents pcpe, ulong upAdviseContext)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                Logger.Debug($"upAdviseContext: {upAdviseContext}");

                if (pcpe != null)
                {
                    this.events = pcpe;

                    // Adds a COM reference to the sink through an IUnknown pointer obtained for
                    // it.
                    Marshal.AddRef(Marshal.GetIUnknownForObject(pcpe));
                }

                if (Config.WindowsClientConfig == null || !Config.FlowControl.HasFlag(WindowsClient.Common.FlowControls.EnableCredentialProvider))
                {
                    Logger.Error("Initialization of the DalneNor Credential Provider failed as there was a problem loading the configuration.");
                    return 1;
                }

                // The window branch needs an option whose name equals LaunchWindow-FeatureEnabled
                // exactly (case-sensitive name match through Find) and whose value is True in any
                // case. The option list is searched once to test for the option and again to read
                // its value.
                if (Config.WindowsClientConfig.Options.Find((DOption x) => x.Name.Equals("LaunchWindow-FeatureEnabled")) != null)
                {
                    if (Config.WindowsClientConfig.Options.Find((DOption x) => x.Name.Equals("LaunchWindow-FeatureEnabled")).Value.Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // LaunchWindow is assigned on its own thread after SetUsageScenario
                        // returns, so it can still be null here; that case is only logged as a
                        // warning.
                        if (this.LaunchWindow == null)
                        {
                            Logger.Debug("this.LaunchWindow == null");

                            Logger.Warn("Function Advise(..) is called without having the LaunchWindow initialized in advance!");
                        }
                        else
                        {
                            Logger.Debug("this.LaunchWindow != null");

                            // Both constructor flags must be true for this branch; a provider that
                            // failed any constructor check only logs.
                            if (this.Activated && AuthenticodeAccepted)
                            {
                                Logger.Debug("this.Activated = TRUE");

                                Logger.Debug("Calling ShowDialog() method on the LaunchWindow object...");
                                var foregroundWindow = Control.FromHandle(GetForegroundWindow());
                            }
                            else
                            {
                                Logger.Debug("this.Activated = FALSE");
                            }
                        }
                    }
                }

                return 0;
            }
        }

        /// <summary>
        /// Clears the event sink, then runs the configured process close actions, then closes the
        /// window, in that order. It returns 0 whatever the close steps did, since they log and
        /// swallow their own failures.
        /// </summary>
        public virtual int UnAdvise()
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                if (this.events != null)
                {
                    this.events = null;
                }

                CloseOrKillBrowserMainProcesses();

                if (this.LaunchWindow != null)
                {
                    Logger.Debug("LaunchWindow != null");

                    CloseLaunchWindow();
                }
                else
                {
                    Logger.Debug("LaunchWindow == null");
                }

                return 0;
            }
        }

        public virtual void ShowBrowserWindowCallbackFunc(string caller, bool hideInsteadOfClose)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
            }
        }

        /// <summary>
        /// Reports how many field descriptors the current view holds; always returns 0 (S_OK).
        /// </summary>
        public virtual int GetFieldDescriptorCount(out uint pdwCount)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                // view is assigned by SetUsageScenario, which the logon UI calls first.
                pdwCount = (uint)this.view.DescriptorCount;
                Logger.Debug($"Returning field count: {pdwCount}");

                return 0;
            }
        }

        /// <summary>
        /// Passes the caller's output pointer straight to the view, which fills in the descriptor
        /// for the index. A false result from the view becomes 0x80070057 (E_INVALIDARG).
        /// </summary>
        public virtual int GetFieldDescriptorAt(uint dwIndex, [Out] IntPtr ppcpfd)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                if (this.view.GetField((int)dwIndex, ppcpfd))
                {
                    return 0;
                }

                return unchecked((int)0x80070057);
            }
        }

        public virtual int GetCredentialCount(out uint pdwCount, out uint pdwDefault, out int pbAutoLogonWithDefault)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                pdwCount = (uint)view.CredentialCount;
                pdwCount = 1;
                // The default credential index comes from the view built for the current scenario.
                pdwDefault = (uint)view.DefaultCredential;
                // 0 tells the logon UI not to submit the default credential on its own.
                pbAutoLogonWithDefault = 0;

                return 0;
            }
        }

        /// <summary>
        /// Creates the credential object for the index through the view. The index is not
        /// range-checked here, and the method always returns 0 (S_OK).
        /// </summary>
        public virtual int GetCredentialAt(uint dwIndex, out ICredentialProviderCredential ppcpc)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                Logger.Debug($"dwIndex: {dwIndex}");

                ppcpc = this.view.CreateCredential((int)dwIndex);

                return 0;
            }
        }

        #endregion

        #region ICredentialProviderEvents

        /// <summary>
        /// Returns the scenario last passed to SetUsageScenario.
        /// </summary>
        public virtual _CREDENTIAL_PROVIDER_USAGE_SCENARIO GetUsage()
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                return this.usage;
            }
        }

        #endregion

        #region ICredentialProviderSetUserArray

        /// <summary>
        /// Replaces any earlier list with a new one on each call. For each index from 0 to count
        /// minus 1 it fetches the user, reads its provider ID and SID only for the debug log, and
        /// keeps the user object. For example, a count of 3 fetches indexes 0, 1 and 2. HRESULTs
        /// from these calls are not inspected, and the method returns 0.
        /// </summary>
        public virtual int SetUserArray(ICredentialProviderUserArray users)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                this.providerUsers = new List<ICredentialProviderUser>();

                users.GetCount(out var userCount);

                users.GetAccountOptions(out var accountOptions);

                Logger.Debug($"count: {userCount}; options: {accountOptions}");

                for (uint i = 0; i < userCount; i++)
                {
                    users.GetAt(i, out var user);

                    user.GetProviderID(out var providerId);
                    user.GetSid(out var sid);

                    this.providerUsers.Add(user);

                    Logger.Debug($"providerId: {providerId}; sid: {sid}");
                }

                return 0;
            }
        }

        #endregion

        /// <summary>
        /// Returns the SID of the user at an index into the list from SetUserArray, or null past
        /// the end. With 2 users, index 1 passes (2 &lt; 2 is false) and index 2 returns null (2
        /// &lt; 3). A negative index passes the check and reaches the list indexer. The list is
        /// null until SetUserArray has run.
        /// </summary>
        public virtual string GetUserSid(int dwIndex)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                if (this.providerUsers.Count < (dwIndex + 1))
                {
                    return null;
                }

                // The SID is read from the stored user object on every call rather than cached.
                this.providerUsers[dwIndex].GetSid(out var sid);

                return sid;
            }
        }

        /// <summary>
        /// Closes the window from whichever thread calls it. Off the window's thread it re-enters
        /// itself through Invoke. That second pass runs on the window thread, where InvokeRequired
        /// is false, and does the actual Hide and Close. The first pass then waits for the window
        /// thread to end.
        /// </summary>
        private void CloseLaunchWindow()
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                if (this.LaunchWindow != null)
                {
                    Logger.Debug("LaunchWindow != null");

                    if (this.LaunchWindow.InvokeRequired)
                    {
                        Logger.Debug("LaunchWindow-.InvokeRequired == TRUE");

                        Logger.Debug("Invoking CloseLaunchWindow() ...");

                        CloseLaunchWindowDelegate displayDelegate = new CloseLaunchWindowDelegate(this.CloseLaunchWindow);

                        // Invoke blocks until the delegate has finished on the window thread.
                        this.LaunchWindow.Invoke(displayDelegate);

                        Logger.Debug("Returned from CloseLaunchWindow() invokation.");

                        try
                        {
                            Logger.Debug("Waiting for LaunchWindow UI tread to finish");
                            var startTime = DateTime.UtcNow;
                            // Closing the form ends Application.Run on the window thread, so the
                            // thread can return. The wait is capped at 10 * 1000 ms, which is 10
                            // seconds, and the measured time is logged.
                            this.LaunchWindowThread.Join(10 * 1000);
                            var duration = DateTime.UtcNow - startTime;
                            Logger.Debug("Waiting for LaunchWindow UI tread completed (Duration: " + duration.ToString() + ")");
                        }
                        catch (Exception)
                        {
                            Logger.Debug("Waiting for LaunchWindow UI tread failed to complete within acceptable time!");
                        }
                    }
                    else
                    {
                        Logger.Debug("LaunchWindow-.InvokeRequired == FALSE");

                        Logger.Debug("Executing Close actions...");

                        // Hide, then Close, both on the owning thread, as Windows Forms requires
                        // for a control's methods.
                        this.LaunchWindow.Hide();
                        this.LaunchWindow.Close();

                        Logger.Debug("Execution of close actions completed");
                    }
                }
            }
        }

        private void ShowBrowserWindow(string caller, bool hideInsteadOfClose)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
            }
        }

        /// <summary>
        /// Runs only when LaunchWindow-CloseActions-Enabled is True. It collects SYSTEM-owned
        /// client processes in this session and splits them into browser processes started by this
        /// host and other related ones. It can then ask the browser processes to close, waits one
        /// second, and, if killing is enabled, kills each remaining process with its child tree.
        /// All failures are logged at debug level and swallowed.
        /// </summary>
        private void CloseOrKillBrowserMainProcesses()
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-CloseActions-Enabled") && Config.WindowsClientConfigOptions["LaunchWindow-CloseActions-Enabled"].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        Logger.Debug("Executing LaunchWindow-CloseActions ...");

                        // A session ID that is not above 0 fails the assertion below; the outer
                        // catch then ends the close actions without touching any process.
                        var currentSessionId = 0;
                        var currentProcess = Process.GetCurrentProcess();
                        if (currentProcess != null)
                        {
                            currentSessionId = currentProcess.SessionId;
                        }

                        DalneNorAssertException.Assert((currentSessionId > 0), "Failed to identify current SessionId!");

                        // Install root read again from the registry. Only processes whose
                        // executable path starts with its program directory are considered.
                        var installLocation = new ConfigString("InstallLocation", "", ConfigBase.ConfigSource.Registry, null).Value();
                        var programFilesDirectory = Path.Combine(installLocation, "TeltaNia\\PMWindowsClient");

                        var browserMainProcessList = new List<Process>();
                        var browserMainProcessIdList = new List<int>();

                        var possibleRelatedProcessList = new List<Process>();
                        var possibleRelatedProcessIdList = new List<int>();

                        // The WMI query is limited to the current session. The session ID is an
                        // integer, so it is placed into the WQL text directly.
                        var processSearcher = new ManagementObjectSearcher("Select SessionId, ProcessId, ParentProcessId, Name, ExecutablePath, Handle From Win32_Process Where SessionId=" + currentSessionId.ToString());
                        foreach (ManagementObject processObject in processSearcher.Get())
                        {
                            try
                            {
                                // Prefix match on the executable path, ignoring case. For example,
                                // with a program directory of C:\Apps\Client, the path
                                // C:\Apps\Client\X.exe is considered.
                                if (processObject["ExecutablePath"] != null && !string.IsNullOrEmpty(processObject["ExecutablePath"].ToString()) && processObject["ExecutablePath"].ToString().StartsWith(programFilesDirectory, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // A browser process must have this process as its parent and
                                    // an executable path ending with the browser file name. Every
                                    // other matching process goes through the related branch
                                    // below.
                                    if (processObject["ParentProcessId"] != null && !string.IsNullOrEmpty(processObject["ParentProcessId"].ToString()) && int.TryParse(processObject["ParentProcessId"].ToString(), out var parentProcessId) && parentProcessId.Equals(currentProcess.Id) && processObject["ExecutablePath"] != null && !string.IsNullOrEmpty(processObject["ExecutablePath"].ToString()) && processObject["ExecutablePath"].ToString().EndsWith("\\TeltaNia.PasswordManager.WindowsClient.BrowserMain.exe", StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        var strRet = new string[2];
                                        // GetOwner returns its results through out parameters that
                                        // WMI writes back into this two-element array: the user
                                        // name at index 0 and the domain at index 1.
                                        processObject.InvokeMethod("GetOwner", strRet);
                                        var userName = strRet[0];
                                        var userDomain = strRet[1];

                                        // Only processes owned by SYSTEM are collected; a matching
                                        // process run by any other account is left alone.
                                        if (!string.IsNullOrEmpty(userName) && userName.Equals("SYSTEM", StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            Logger.Debug($"Identified a BrowserMain process. Details: [SessionId: {processObject["SessionId"]}], [ParentProcessID: {processObject["ParentProcessId"]}], [ProcessId: {processObject["ProcessId"]}], [ProcessName: {processObject["Name"]}], [ProcessOwner: {userDomain}\\{userName}], [ExecutablePath: {processObject["ExecutablePath"]}]");
                                            // The Process object is kept so the kill pass can
                                            // later compare its name and main module with whatever
                                            // process holds the same ID at that time.
                                            var pbrowserMainProcess = Process.GetProcessById(int.Parse(processObject["ProcessId"].ToString()));
                                            if (pbrowserMainProcess != null)
                                            {
                                                Logger.Debug("Adding identified process to input list for close actions...");
                                                browserMainProcessList.Add(pbrowserMainProcess);
                                                browserMainProcessIdList.Add(pbrowserMainProcess.Id);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Processes in the program directory that are not browser
                                        // processes started by this host. They too are collected
                                        // only when owned by SYSTEM.
                                        var strRet = new string[2];
                                        processObject.InvokeMethod("GetOwner", strRet);
                                        var userName = strRet[0];
                                        var userDomain = strRet[1];

                                        if (!string.IsNullOrEmpty(userName) && userName.Equals("SYSTEM", StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            Logger.Debug($"Identified a possibly related process. Details: [SessionId: {processObject["SessionId"]}], [ParentProcessID: {processObject["ParentProcessId"]}], [ProcessId: {processObject["ProcessId"]}], [ProcessName: {processObject["Name"]}], [ProcessOwner: {userDomain}\\{userName}], [ExecutablePath: {processObject["ExecutablePath"]}]");
                                            var ppossibleRelatedProcess = Process.GetProcessById(int.Parse(processObject["ProcessId"].ToString()));
                                            if (ppossibleRelatedProcess != null)
                                            {
                                                Logger.Debug("Adding identified process to input list for close actions...");
                                                possibleRelatedProcessList.Add(ppossibleRelatedProcess);
                                                possibleRelatedProcessIdList.Add(ppossibleRelatedProcess.Id);
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                // A process that exits or fails the owner query during the scan is
                                // skipped, and the scan goes on with the next row.
                                Logger.Debug("An Exception occurred!", e);
                            }
                        }

                        // When both lists are empty this assertion fails; its message calls that
                        // normal. The outer catch logs it, and none of the close or kill steps
                        // run.
                        DalneNorAssertException.Assert(browserMainProcessList.Count > 0 || possibleRelatedProcessList.Count > 0, "Didn't identify any BrowserMain or related processes (This is a normal situation).");
                        Logger.Debug($"Found {browserMainProcessList.Count} BrowserMain processes and {possibleRelatedProcessList.Count} possible related processes");

                        // The close pass runs when CloseMainWindow is enabled and browser
                        // processes were found, or whenever plain Close is enabled. Each option is
                        // checked again per process, and the pass only acts on the browser list,
                        // never on the related list.
                        if ((browserMainProcessList.Count > 0 && Config.ConfigOptionExistAndIsNotNull("LaunchWindow-CloseActions-ExecuteProcessCloseMainWindow-Enabled") && Config.WindowsClientConfigOptions["LaunchWindow-CloseActions-ExecuteProcessCloseMainWindow-Enabled"].Equals("True", StringComparison.InvariantCultureIgnoreCase)) || (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-CloseActions-ExecuteProcessClose-Enabled") && Config.WindowsClientConfigOptions["LaunchWindow-CloseActions-ExecuteProcessClose-Enabled"].Equals("True", StringComparison.InvariantCultureIgnoreCase)))
                        {
                            Logger.Debug("Will now try to nicely close BrowserMain processes...");
                            foreach (var browserMainProcess in browserMainProcessList)
                            {
                                if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-CloseActions-ExecuteProcessCloseMainWindow-Enabled") && Config.WindowsClientConfigOptions["LaunchWindow-CloseActions-ExecuteProcessCloseMainWindow-Enabled"].Equals("True", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    try
                                    {
                                        Logger.Debug($"Calling CloseMainWindow() for BrowserMain process with ProcessId {browserMainProcess.Id}...");
                                        // CloseMainWindow posts a close message to the process's
                                        // main window and returns false when there is no main
                                        // window to close.
                                        var success = browserMainProcess.CloseMainWindow();
                                        Logger.Debug($"Done. Call returned {success}");

                                        // DoEvents processes the calling thread's pending messages
                                        // between steps.
                                        System.Windows.Forms.Application.DoEvents();
                                    }
                                    catch (Exception e)
                                    {
                                        Logger.Debug($"An Exception occurred when calling CloseMainWindow() for BrowserMain process with ProcessId {browserMainProcess.Id}.", e);
                                    }
                                }

                                if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-CloseActions-ExecuteProcessClose-Enabled") && Config.WindowsClientConfigOptions["LaunchWindow-CloseActions-ExecuteProcessClose-Enabled"].Equals("True", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    try
                                    {
                                        Logger.Debug($"Calling Close() for BrowserMain process with ProcessId {browserMainProcess.Id}...");
                                        // Process.Close releases this Process object's handle and
                                        // resources; it does not end the process.
                                        browserMainProcess.Close();
                                        Logger.Debug("Done.");

                                        System.Windows.Forms.Application.DoEvents();
                                    }
                                    catch (Exception e)
                                    {
                                        Logger.Debug($"An Exception occurred when calling Close() for BrowserMain process with ProcessId {browserMainProcess.Id}.", e);
                                    }
                                }
                            }

                            // Fixed one-second pause between the close pass and the kill pass.
                            Thread.Sleep(1000);
                        }

                        // Kill pass for browser processes, switched by its own option and skipped
                        // when none were found.
                        if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-CloseActions-ExecuteProcessKill-Enabled") && Config.WindowsClientConfigOptions["LaunchWindow-CloseActions-ExecuteProcessKill-Enabled"].Equals("True", StringComparison.InvariantCultureIgnoreCase) && browserMainProcessList.Count > 0)
                        {
                            Logger.Debug("Will now check and forcefully close BrowserMain processes...");
                            foreach (var browserMainProcess in browserMainProcessList)
                            {
                                try
                                {
                                    Logger.Debug("Checking if a registered BrowserMain process still exist.");

                                    // Reading Id from a stored object can throw; such an entry is
                                    // skipped with continue.
                                    var storedBrowserMainProcessId = 0;
                                    try
                                    {
                                        storedBrowserMainProcessId = browserMainProcess.Id;
                                    }
                                    catch (Exception e)
                                    {
                                        Logger.Debug("A stored BrowserMain process no longer exist.", e);
                                        continue;
                                    }

                                    Logger.Debug($"Checking if BrowserMain process with ProcessId {storedBrowserMainProcessId} still exist.");
                                    // GetProcessById throws when no process has that ID any more;
                                    // the enclosing catch logs this and moves on to the next
                                    // entry.
                                    var actualBrowserMainProcess = Process.GetProcessById(storedBrowserMainProcessId);
                                    Logger.Debug($"A process with ProcessId {storedBrowserMainProcessId} exist.");

                                    try
                                    {
                                        // Process IDs can be reused, so the live process must
                                        // match the stored one by name and main module path before
                                        // anything is killed. For example, if the browser exited
                                        // and its ID now belongs to another program, the names or
                                        // paths differ and nothing is killed.
                                        if (actualBrowserMainProcess != null && actualBrowserMainProcess.ProcessName.Equals(browserMainProcess.ProcessName) && actualBrowserMainProcess.MainModule != null && browserMainProcess.MainModule != null && actualBrowserMainProcess.MainModule.FileName.Equals(browserMainProcess.MainModule.FileName, StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            Logger.Debug($"A process with ProcessId {storedBrowserMainProcessId} is as the expected process.");

                                            /* This is the same process. Let us now safely close it as we will not be harming any other processes in the meanwhile. */

                                            try
                                            {
                                                Logger.Debug($"Calling KillProcessAndChildProcesses() for BrowserMain process with ProcessId {storedBrowserMainProcessId}...");
                                                KillProcessAndChildProcesses(browserMainProcess);
                                                System.Windows.Forms.Application.DoEvents();
                                            }
                                            catch (Exception e)
                                            {
                                                Logger.Debug($"An Exception occurred when calling KillProcessAndChildProcesses() for BrowserMain process with ProcessId {storedBrowserMainProcessId}.", e);
                                            }
                                        }
                                        else
                                        {
                                            Logger.Debug($"A process with ProcessId {storedBrowserMainProcessId} is different from the expected process.");
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Logger.Debug($"A process with ProcessId {storedBrowserMainProcessId} no longer exist.", e);
                                    }
                                }
                                catch (Exception e)
                                {
                                    Logger.Debug("A registered BrowserMain process no longer exist.", e);
                                }
                            }
                        }

                        // Same kill pass for the related processes, switched by the same option;
                        // it runs whether or not any browser processes were found.
                        if (Config.ConfigOptionExistAndIsNotNull("LaunchWindow-CloseActions-ExecuteProcessKill-Enabled") && Config.WindowsClientConfigOptions["LaunchWindow-CloseActions-ExecuteProcessKill-Enabled"].Equals("True", StringComparison.InvariantCultureIgnoreCase) && possibleRelatedProcessList.Count > 0)
                        {
                            Logger.Debug("Will now check and forcefully close related processes...");
                            foreach (var browserRelatedProcess in possibleRelatedProcessList)
                            {
                                try
                                {
                                    Logger.Debug("Checking if a registered related process still exist.");

                                    var storedRelatedProcessId = 0;
                                    try
                                    {
                                        storedRelatedProcessId = browserRelatedProcess.Id;
                                    }
                                    catch (Exception e)
                                    {
                                        Logger.Debug("A stored related process no longer exist.", e);
                                        continue;
                                    }

                                    Logger.Debug($"Checking if related process with ProcessId {storedRelatedProcessId} still exist.");
                                    var actualRelatedProcess = Process.GetProcessById(storedRelatedProcessId);
                                    Logger.Debug($"A process with ProcessId {storedRelatedProcessId} exist.");

                                    try
                                    {
                                        // Same identity test as for browser processes: name and
                                        // main module path must both still match the stored
                                        // object.
                                        if (actualRelatedProcess != null && actualRelatedProcess.ProcessName.Equals(browserRelatedProcess.ProcessName) && actualRelatedProcess.MainModule != null && browserRelatedProcess.MainModule != null && actualRelatedProcess.MainModule.FileName.Equals(browserRelatedProcess.MainModule.FileName, StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            Logger.Debug($"A process with ProcessId {storedRelatedProcessId} is as the expected process.");

                                            /* This is the same process. Let us now safely close it as we will not be harming any other processes in the meanwhile. */

                                            try
                                            {
                                                Logger.Debug($"Calling KillProcessAndChildProcesses() for related process with ProcessId {storedRelatedProcessId}...");
                                                KillProcessAndChildProcesses(browserRelatedProcess);
                                                System.Windows.Forms.Application.DoEvents();
                                            }
                                            catch (Exception e)
                                            {
                                                Logger.Debug($"An Exception occurred when calling KillProcessAndChildProcesses() for related process with ProcessId {storedRelatedProcessId}.", e);
                                            }
                                        }
                                        else
                                        {
                                            Logger.Debug($"A process with ProcessId {storedRelatedProcessId} is different from the expected process.");
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Logger.Debug($"A process with ProcessId {storedRelatedProcessId} no longer exist.", e);
                                    }
                                }
                                catch (Exception e)
                                {
                                    Logger.Debug("A registered related process no longer exist.", e);
                                }
                            }
                        }

                        Logger.Debug("Executing LaunchWindow-CloseActions completed");
                    }
                    catch (Exception e)
                    {
                        Logger.Debug("An Exception occurred while executing section 'LaunchWindow-CloseActions'!", e);
                    }
                }
            }
        }

        /// <summary>
        /// Lists the direct children of a process ID by matching parentProcessId in WMI;
        /// grandchildren are not included. It returns null rather than an empty list when the query
        /// or any lookup throws. For example, a child that exits between the query and
        /// GetProcessById makes the whole result null.
        /// </summary>
        private static List<Process> GetChildProcesses(int processId)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    var childProcesses = new List<Process>();

                    var query = $"select processId from win32_process where parentProcessId = {processId}";

                    using (var searcher = new ManagementObjectSearcher(query))
                    {
                        foreach (var obj in searcher.Get())
                        {
                            // The pattern match skips rows whose processId value is null.
                            if (obj.Properties["processId"].Value is object value)
                            {
                                var process = Process.GetProcessById(Convert.ToInt32(value));

                                if (process != null)
                                {
                                    childProcesses.Add(process);
                                }
                            }
                        }
                    }

                    tracer.Success();

                    return childProcesses;
                }
                catch (Exception e)
                {
                    Logger.Error("An Exception occurred!", e);

                    return null;
                }
            }
        }

        /// <summary>
        /// Same as the overload above, but takes the parent ID from a Process object.
        /// </summary>
        private static List<Process> GetChildProcesses(Process process)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    var childProcesses = new List<Process>();

                    var query = $"select processId from win32_process where parentProcessId = {process.Id}";

                    using (var searcher = new ManagementObjectSearcher(query))
                    {
                        foreach (var obj in searcher.Get())
                        {
                            if (obj.Properties["processId"].Value is object value)
                            {
                                var process2 = Process.GetProcessById(Convert.ToInt32(value));

                                if (process2 != null)
                                {
                                    childProcesses.Add(process2);
                                }
                            }
                        }
                    }

                    tracer.Success();

                    return childProcesses;
                }
                catch (Exception e)
                {
                    Logger.Error("An Exception occurred!", e);

                    return null;
                }
            }
        }

        /// <summary>
        /// Kills a process tree depth first. After confirming the ID still belongs to the same
        /// program, it finds the direct children through WMI, recurses into each, and kills the
        /// parent last. For example, for A with child B and grandchild C, the kill order is C, B,
        /// A. Each recursive call catches its own exceptions, so a child that cannot be killed does
        /// not stop the parent's loop.
        /// </summary>
        private static void KillProcessAndChildProcesses(Process process)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // Looks the ID up again and compares name and main module path, as the callers
                    // do, because the object may refer to a process that has ended and whose ID is
                    // now reused.
                    var currentProcess1 = Process.GetProcessById(process.Id);
                    if (currentProcess1 != null && currentProcess1.ProcessName.Equals(process.ProcessName) && currentProcess1.MainModule != null && process.MainModule != null && currentProcess1.MainModule.FileName.Equals(process.MainModule.FileName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        Logger.Debug("Process still exist.");

                        // Direct children of the confirmed process. The ID is an integer and is
                        // placed into the WQL text as is.
                        var processSearcher = new ManagementObjectSearcher("Select ProcessId, ParentProcessId from Win32_process Where ParentProcessId=" + process.Id.ToString());
                        foreach (ManagementObject processObject in processSearcher.Get())
                        {
                            Logger.Debug("Found child process #1");
                            // Rows without a parsable ProcessId are skipped.
                            if (processObject["ProcessId"] != null && int.TryParse(processObject["ProcessId"].ToString(), out var childProcessId))
                            {
                                Logger.Debug("Found child process #2");
                                var childProcess = Process.GetProcessById(childProcessId);
                                if (childProcess != null)
                                {
                                    Logger.Debug($"Found child process with ProcessId {childProcess.Id}");

                                    KillProcessAndChildProcesses(childProcess);
                                }
                            }
                        }

                        // Details are logged while the process can still be queried, before Kill
                        // ends it.
                        Logger.Debug($"Killing process with ProcessId {currentProcess1.Id}. Process Details: [SessionId: {currentProcess1.SessionId}], [ParentProcessID: {currentProcess1.Parent()?.Id}], [ProcessId: {currentProcess1.Id}], [ProcessName: {currentProcess1.ProcessName}], [ExecutablePath: {currentProcess1.MainModule?.FileName}]");

                        // Kill ends the process immediately, without the close message sent in the
                        // close pass.
                        currentProcess1.Kill();
                    }
                    else
                    {
                        Logger.Debug("Process not found!");
                    }

                    return;
                }
                catch (Exception e)
                {
                    Logger.Debug("An Exception occurred!", e);
                }
            }
        }

        private static void KillChildProcesses(int processId)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    var query = $"select processId from win32_process where parentProcessId = {processId}";

                    using (var searcher = new ManagementObjectSearcher(query))
                    {
                        foreach (var obj in searcher.Get())
                        {
                            if (obj.Properties["processId"].Value is object value)
                            {
                                var process = Process.GetProcessById(Convert.ToInt32(value));

                                if (process != null)
                                {
                                    KillChildProcesses(process.Id);
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Debug("An Exception occurred!", e);
                }
            }
        }

        /// <summary>
        /// Returns the first CN= value in a distinguished name; the regex takes everything after
        /// CN= up to the next comma. For example, 'CN=Signer Ltd, O=Org, C=XX' gives 'Signer Ltd'.
        /// A name without CN= gives null.
        /// </summary>
        private static string GetCommonName(string distinguishedName)
        {
            var match = System.Text.RegularExpressions.Regex.Match(distinguishedName, @"CN=([^,]+)");
            if (!match.Success)
            {
                return null;
            }

            return match.Groups[1].Value;
        }

        /// <summary>
        /// Delegate type that CloseLaunchWindow uses to hand itself to the window thread through
        /// Invoke.
        /// </summary>
        private delegate void CloseLaunchWindowDelegate();

        private delegate void CloseOrKillBrowserMainProcessesDelegate();

        private delegate void ShowBrowserWindowDelegate(string caller, bool hideInsteadOfClose);
    }
}

/*
 * Starts the enrollment enforcement client as a Windows Forms program, but only after a chain of
 * startup gates has passed. Main wires up crash logging, checks that configuration and text
 * resources are loaded and that the client is enabled, and sets the SSL/TLS protocols allowed for
 * outgoing connections from settings. It then locates required modules, optionally verifies their
 * Authenticode signatures against one expected signer certificate, and checks that the running
 * executable is the located one. Finally it validates Active Directory or Azure AD join and user
 * data. A failed gate logs and stops startup, either through Environment.Exit(-1) or by returning
 * from Main before FormMain runs. IdentifyTempDir, TestTempDir and GetConfigFile are helpers that
 * probe the file system for a writable temp folder and the configuration file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using TeltaNia.Common.Config;
using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;
using TeltaNia.Crypto.Contract.Interface;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using Microsoft.Win32;

namespace TeltaNia.PasswordManager.WindowsClient.EnrollmentEnforcementClient
{
    /// <summary>
    /// Static entry class. Main writes the domain flags and domain information into the shared
    /// Config class before FormMain is run, so that state is in place once the form exists.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Single logger for the class. Every gate writes its reason here before stopping, so the
        /// log is the only record of why startup ended.
        /// </summary>
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(Program));

        private const string CsProject = "TeltaNia.PasswordManager.WindowsClient";
        private const string CsLanguageRegistryKey = @"Software\Microsoft\Internet Explorer\International"; 
        private const string CsProxyRegistryKey = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings";
        private const string CsLanguageSubKey = "AcceptLanguage";
        private const string CsProxyFile = "FPProxy.pac";
        private const string CsDefaultProductID = "16739871-35D5-4118-B929-922007B27B42";
        /// <summary>
        /// Produced by a numeric cast so it can be tested with HasFlag and combined with
        /// ServicePointManager.SecurityProtocol in the same way as the named members used below.
        /// </summary>
        private const SecurityProtocolType CsSecurityProtocolTls13 = (SecurityProtocolType)12288;
        private static ICryptoEngine CryptoEngine;
        private static Config               cfg;
        private static bool                 LicenseIsValidForDalneNor;
        private static bool                 LicenseIsValidForOther;
        private static List<string>         LicensedServerList;
        private static List<string>         LicensedDomainList;
        private static string               LicensedProductID;
        private static string               LicensedProductName;
        private static string               LicenseOwner;
        private static DateTime             LicenseStartDate;
        private static DateTime             LicenseEndDate;

        #region Application_ThreadException()
        /// <summary>
        /// Routes Windows Forms UI-thread exceptions into the same handler as AppDomain exceptions.
        /// The exception is wrapped with IsTerminating set to false, because in CatchException mode
        /// a UI-thread exception is delivered to this event instead of ending the process. The
        /// shared handler then logs it and calls Application.Exit.
        /// </summary>
        private static void Application_ThreadException(object sender,
                                                         ThreadExceptionEventArgs e)
        {
            CurrentDomain_UnhandledException(sender,
                                             new UnhandledExceptionEventArgs(e.Exception, false));
        } 
        #endregion

        #region CurrentDomain_UnhandledException()
        /// <summary>
        /// Called when the App domain emits an <c>UnhandledException</c> event.
        /// </summary>
        /// <param name="sender">The original caller.</param>
        /// <param name="e">The <c>EventArgs</c> that contins the event data.</param>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is typed as object and need not be an Exception. The as-cast leaves
            // exc null in that case; then nothing is logged, but Application.Exit still runs.
            Exception exc = null;

            if (e.ExceptionObject != null)
            {
                exc = (e.ExceptionObject as Exception);
            }

            // Logging and exiting sit in a try with an empty catch, so a failure inside the
            // handler itself is swallowed instead of being raised from within exception handling.
            try
            {
                if (exc != null)
                {
                    Logger.Error("AppDomain_UnhandledException", exc);
                }

                // Application.Exit closes the open forms and ends the Windows Forms message loops.
                // It is called both for UI-thread exceptions (through Application_ThreadException)
                // and for AppDomain exceptions.
                Application.Exit();
            }
            catch (Exception)
            {
            }
        } 
        #endregion

        #region Main()
        /// <summary>
        /// Windows Forms needs the main thread in a single-threaded apartment. The gates in Main
        /// run in a fixed order, and later gates rely on earlier ones; for example, the location
        /// check compares against ThisExecutablePath, which only the self-check sets. Up to the
        /// location check, failures call Environment.Exit(-1). In the domain checks, failures call
        /// Application.Exit and then return. Either way, FormMain is never created.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // The tracer covers the whole of Main and is disposed when Main returns normally or
            // through one of its return statements.
            using (Tracer T = Tracer.GetTracer(Logger))
            {
                try
                {
                    // Handle unhandled exceptions.
                    Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                    // SetUnhandledExceptionMode must run before any window or control is created,
                    // which is why it comes first. The AppDomain handler receives exceptions from
                    // non-UI threads, and the ThreadException handler receives those raised inside
                    // the Windows Forms message loop.
                    AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
                    Application.ThreadException += Application_ThreadException;

                    // Make sure that the configuration has been loaded.
                    if (Config.WindowsClientConfig == null
                        ||
                        !Config.FlowControl.HasFlag(FlowControls.WindowsClientConfig))
                    {
                        // Main never loads configuration itself; it only checks the result. Both
                        // the WindowsClientConfig object and the WindowsClientConfig bit of
                        // FlowControl must be present. A config object that exists without that
                        // flag set still stops startup with exit code -1.
                        Environment.Exit(-1);
                    }

                    // Make sure that the text library has been loaded.
                    if (TextLibrary.TextDictionary == null
                        ||
                        !Config.FlowControl.HasFlag(FlowControls.TextLibrary))
                    {
                        // Same two-part test for the text library: the dictionary must exist and
                        // the TextLibrary bit of FlowControl must be set, otherwise the process
                        // exits with -1.
                        Environment.Exit(-1);
                    }

                    // Check if we are enabled. If not exit because this really shouldn't happen...
                    if (!Config.WindowsClientConfigOptions.ContainsKey("EnrollmentEnforcementClient-Enabled")
                        ||
                        !Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-Enabled"].Equals("True",
                                                                                                         StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Only the value "True" in any letter case enables the client. A missing
                        // key, or any other text such as "yes" or "1", logs this message and ends
                        // the process with exit code -1.
                        Logger.Info("The Enrollment Enforcement Client is not enabled and the program will be closed down.");
                        Environment.Exit(-1);
                    }

                    // Every protocol setting below is read through this mask, so a value can come
                    // from the registry or from user configuration. The mask is shared by all ten
                    // protocol steps.
                    ConfigBase.ConfigSource ConfigSource = ConfigBase.ConfigSource.REGISTRY |
                                                           ConfigBase.ConfigSource.USER_CONFIG;
                    // Prefix added in front of every protocol setting name. Because it is empty,
                    // each setting is looked up by its bare name, for example
                    // "ServicePointManagerSecurityProtocol_EnableTls12".
                    string HKEY_LOCAL_MACHINE_RegistryPath_Root = "";

                    // When the registry has no value this is an empty string. The module paths
                    // then combine to the relative "TeltaNia\PMWindowsClient", which resolves
                    // against the current directory.
                    string InstallLocation = new ConfigString("InstallLocation",
                                                               "",
                                                               ConfigBase.ConfigSource.REGISTRY_INSTALL,
                                                               null).Value();
                    Path.Combine(InstallLocation, "\\TeltaNia\\PMWindowsClient\\");
                    Path.Combine(InstallLocation, "\\TeltaNia\\PMWindowsClient\\");

                    // The protocol section is ten independent steps, two per protocol, each in its
                    // own try with an empty catch. A failing config read, or a protocol value the
                    // runtime refuses to set, leaves that protocol as it was and moves on. For
                    // each protocol the enable step runs before the disable step, so if both
                    // settings are true the protocol ends up removed. With nothing stored, Ssl3
                    // and Tls are removed if present and not added, while Tls11, Tls12 and Tls13
                    // are added and kept.
                    try
                    {
                        // The enable setting is only consulted when Ssl3 is currently off. If Ssl3
                        // is already on, this step changes nothing and the disable step below
                        // decides.
                        if (!ServicePointManager.SecurityProtocol.HasFlag(SecurityProtocolType.Ssl3))
                        {
                            if (new ConfigBoolean(HKEY_LOCAL_MACHINE_RegistryPath_Root +
                                                            "ServicePointManagerSecurityProtocol_EnableSsl3",
                                                            // We default to false here because this protocol is not secure.
                                                            false,
                                                            ConfigSource)
                                                            .Value())
                            {
                                // The |= adds the Ssl3 bit and keeps all the others.
                                // SecurityProtocol is process-wide, so the change applies to later
                                // ServicePointManager connections from this process.
                                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Ssl3;
                            }
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        // Runs after the enable step, so it sees Ssl3 whether it was on from the
                        // start or was just added by the step above.
                        if (ServicePointManager.SecurityProtocol.HasFlag(SecurityProtocolType.Ssl3))
                        {
                            if (new ConfigBoolean(HKEY_LOCAL_MACHINE_RegistryPath_Root +
                                                            "ServicePointManagerSecurityProtocol_DisableSsl3",
                                                            // We default to true here because this protocol is not secure.
                                                            true,
                                                            ConfigSource)
                                                            .Value())
                            {
                                // The &= ~ clears only the Ssl3 bit. Example: with Ssl3 | Tls12
                                // set, the result is Tls12 alone.
                                ServicePointManager.SecurityProtocol &= ~SecurityProtocolType.Ssl3;
                            }
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        // Same pattern as Ssl3. Tls is added only when
                        // "ServicePointManagerSecurityProtocol_EnableTls" is explicitly true,
                        // because its default is false.
                        if (!ServicePointManager.SecurityProtocol.HasFlag(SecurityProtocolType.Tls))
                        {
                            if (new ConfigBoolean(HKEY_LOCAL_MACHINE_RegistryPath_Root +
                                                            "ServicePointManagerSecurityProtocol_EnableTls",
                                                            // We default to false here because this protocol is not secure.
                                                            false,
                                                            ConfigSource)
                                                            .Value())
                            {
                                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls;
                            }
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        // With no stored value, the default of true removes Tls here, even when
                        // the process started with Tls enabled.
                        if (ServicePointManager.SecurityProtocol.HasFlag(SecurityProtocolType.Tls))
                        {
                            if (new ConfigBoolean(HKEY_LOCAL_MACHINE_RegistryPath_Root +
                                                            "ServicePointManagerSecurityProtocol_DisableTls",
                                                            // We default to true here because this protocol is not secure.
                                                            true,
                                                            ConfigSource)
                                                            .Value())
                            {
                                ServicePointManager.SecurityProtocol &= ~SecurityProtocolType.Tls;
                            }
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        // Tls11 is added unless "ServicePointManagerSecurityProtocol_EnableTls11"
                        // is explicitly false.
                        if (!ServicePointManager.SecurityProtocol.HasFlag(SecurityProtocolType.Tls11))
                        {
                            if (new ConfigBoolean(HKEY_LOCAL_MACHINE_RegistryPath_Root +
                                                            "ServicePointManagerSecurityProtocol_EnableTls11",
                                                            // We default to true here because this protocol is secure.
                                                            true,
                                                            ConfigSource)
                                                            .Value())
                            {
                                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11;
                            }
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        // Tls11 is only removed when
                        // "ServicePointManagerSecurityProtocol_DisableTls11" is explicitly true.
                        // With defaults, Tls11 stays on after the enable step.
                        if (ServicePointManager.SecurityProtocol.HasFlag(SecurityProtocolType.Tls11))
                        {
                            if (new ConfigBoolean(HKEY_LOCAL_MACHINE_RegistryPath_Root +
                                                            "ServicePointManagerSecurityProtocol_DisableTls11",
                                                            // We default to false here because we want to use this protocol.
                                                            false,
                                                            ConfigSource)
                                                            .Value())
                            {
                                ServicePointManager.SecurityProtocol &= ~SecurityProtocolType.Tls11;
                            }
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        // Tls12 is added by default and only skipped when its enable setting is
                        // explicitly false.
                        if (!ServicePointManager.SecurityProtocol.HasFlag(SecurityProtocolType.Tls12))
                        {
                            if (new ConfigBoolean(HKEY_LOCAL_MACHINE_RegistryPath_Root +
                                                            "ServicePointManagerSecurityProtocol_EnableTls12",
                                                            // We default to true here because this protocol is secure.
                                                            true,
                                                            ConfigSource)
                                                            .Value())
                            {
                                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
                            }
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        // Removes Tls12 only on an explicit true. Example: EnableTls12 true and
                        // DisableTls12 true first adds the bit above and then clears it here.
                        if (ServicePointManager.SecurityProtocol.HasFlag(SecurityProtocolType.Tls12))
                        {
                            if (new ConfigBoolean(HKEY_LOCAL_MACHINE_RegistryPath_Root +
                                                            "ServicePointManagerSecurityProtocol_DisableTls12",
                                                            // We default to false here because we want to use this protocol.
                                                            false,
                                                            ConfigSource)
                                                            .Value())
                            {
                                ServicePointManager.SecurityProtocol &= ~SecurityProtocolType.Tls12;
                            }
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        // Same add-by-default rule, using the cast constant, because the TLS 1.3
                        // bit is tested and set through CsSecurityProtocolTls13.
                        if (!ServicePointManager.SecurityProtocol.HasFlag(CsSecurityProtocolTls13))
                        {
                            if (new ConfigBoolean(HKEY_LOCAL_MACHINE_RegistryPath_Root +
                                                            "ServicePointManagerSecurityProtocol_EnableTls13",
                                                            // We default to true here because this protocol is secure.
                                                            true,
                                                            ConfigSource)
                                                            .Value())
                            {
                                ServicePointManager.SecurityProtocol |= CsSecurityProtocolTls13;
                            }
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        // Last protocol step. After it, SecurityProtocol holds whatever
                        // combination the ten steps left; with all defaults that is Tls11 | Tls12
                        // | TLS 1.3 plus any other bits that were already set.
                        if (ServicePointManager.SecurityProtocol.HasFlag(CsSecurityProtocolTls13))
                        {
                            if (new ConfigBoolean(HKEY_LOCAL_MACHINE_RegistryPath_Root +
                                                            "ServicePointManagerSecurityProtocol_DisableTls13",
                                                            // We default to false here because we want to use this protocol.
                                                            false,
                                                            ConfigSource)
                                                            .Value())
                            {
                                ServicePointManager.SecurityProtocol &= ~CsSecurityProtocolTls13;
                            }
                        }
                    }
                    catch
                    {
                    }


                    ////// Check signature that the installed DalneNor Windows Client wrapper credential-provider has not been tampered with...

                    bool   SignatureOfCredentialProviderIsValid = false;
                    // Used only in log and assert messages; the file itself is found by the file
                    // name on the next line.
                    string CredentialProviderShortName          = "DalneNor Windows Client Credential Provider";
                    // File name searched for, first under the install folder and then in the
                    // current directory.
                    string CredentialProviderFileShortName      = "TeltaNia.PasswordManager.WindowsClient.CredentialProvider.dll";
                    string CredentialProviderDefaultWorkingDirectory = Path.Combine(InstallLocation,
                                                                                    @"TeltaNia\PMWindowsClient\");
                    // Stays empty unless one of the two locations holds the file. The asserts
                    // below turn an empty value into an exception, which the catch converts into a
                    // fatal exit.
                    string CredentialProviderPath               = "";

                    // The IsDebugEnabled guard skips building the message string when debug
                    // logging is off.
                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug("Checking integrity of the " + CredentialProviderShortName + " module...");
                    }

                    // Any exception during the lookup, including a failed assert, is caught below.
                    // It is logged as fatal and the process exits with -1, so no later step runs
                    // with an unknown path.
                    try
                    {
                        // Lookup order is the install directory first, then the current directory.
                        // Example: with InstallLocation "C:\Program Files" the first candidate is
                        // "C:\Program
                        // Files\TeltaNia\PMWindowsClient\TeltaNia.PasswordManager.WindowsClient.CredentialProvider.dll".
                        string WorkingDirectoryProgramFileBase = new ConfigString("InstallLocation",
                                                                    "",
                                                                    ConfigBase.ConfigSource.REGISTRY_INSTALL,
                                                                    null).Value();
                        // With an empty InstallLocation the combined folder is relative, and
                        // File.Exists resolves it against the current directory.
                        string WorkingDirectory = Path.Combine(WorkingDirectoryProgramFileBase,
                                                               @"TeltaNia\PMWindowsClient");

                        // When both locations hold the file, the install-folder copy wins because
                        // it is tested first.
                        if (File.Exists(Path.Combine(WorkingDirectory,
                                                     CredentialProviderFileShortName)))
                        {
                            // The chosen folder only feeds the debug log and the path built on the
                            // next lines; it is not stored anywhere else.
                            string WorkingDirectoryValue = WorkingDirectory;
                            Logger.Debug("Identified WorkingDirectory: '" + WorkingDirectoryValue + "'");
                            CredentialProviderPath = Path.Combine(WorkingDirectoryValue,
                                                                  CredentialProviderFileShortName);
                            Logger.Debug("Identified ProgramFilePath: '" + CredentialProviderPath + "'");
                        }
                        else if (File.Exists(Path.Combine(Environment.CurrentDirectory,
                                                          CredentialProviderFileShortName)))
                        {
                            string WorkingDirectoryValue = Environment.CurrentDirectory;
                            Logger.Debug("Identified WorkingDirectory: '" + WorkingDirectoryValue + "'");
                            CredentialProviderPath = Path.Combine(WorkingDirectoryValue,
                                                                  CredentialProviderFileShortName);
                            Logger.Debug("Identified ProgramFilePath: '" + CredentialProviderPath + "'");
                        }

                        // Two asserts guard the result. The first fails when neither location
                        // matched; the second re-checks that the chosen path still exists.
                        DalneNorAssertException.Assert(!string.IsNullOrEmpty(CredentialProviderPath),
                                                       "Failed to identify the path of the '" + CredentialProviderShortName + "' module!");
                        DalneNorAssertException.Assert(File.Exists(CredentialProviderPath),
                                                       "Failed to identify the path of the '" + CredentialProviderShortName + "' module!");
                    }
                    catch (Exception Exc)
                    {
                        Logger.Fatal("Execution of the DalneNor Windows Client failed as there was a problem identifying the '" + CredentialProviderShortName + "' module! -> Exiting", Exc);
                        Environment.Exit(-1);
                    }

                    // Signature checking is opt-in for each module. It runs only when the option
                    // exists, is not null and equals "True" ignoring case. In any other case the
                    // module is accepted as valid without a signature check.
                    if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-CheckAuhenticodeOfCredentialProvider")
                        &&
                        Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-CheckAuhenticodeOfCredentialProvider"].Equals("True",
                                                                                                                                     StringComparison.OrdinalIgnoreCase))
                    {
                        try
                        {
                            // CreateFromSignedFile reads the signer certificate embedded in the
                            // file but does not verify the signature, which is why
                            // IsAuthenticodeSignatureValid is also called. A file with no
                            // signature makes it throw; the catch below turns that into a fatal
                            // exit.
                            X509Certificate2 PublisherCert = new X509Certificate2(
                                X509Certificate.CreateFromSignedFile(CredentialProviderPath));

                            if (PublisherCert != null)
                            {
                                // Is this AUTHENTICODE-signed.
                                if (Logger.IsDebugEnabled)
                                {
                                    Logger.Debug("The " + CredentialProviderShortName + " component is Authenticode signed.");
                                }

                                // All five conditions must hold, checked left to right with
                                // short-circuit. WinVerifyTrust must accept the file, and the
                                // subject CN, issuer CN, serial number and thumbprint must equal
                                // the expected literals exactly. The string comparisons are
                                // ordinal and case-sensitive. If GetCommonName finds no CN it
                                // returns null, and calling Equals on null throws, which ends in
                                // the fatal catch.
                                if (IsAuthenticodeSignatureValid(CredentialProviderPath)
                                    &&
                                    GetCommonName(PublisherCert.SubjectName.Name).Equals(@"TeltaNia A/S")
                                    &&
                                    GetCommonName(PublisherCert.IssuerName.Name).Equals(@"Certum Extended Validation Code Signing 2021 CA")
                                    &&
                                    PublisherCert.SerialNumber.Equals(@"1DC3BD36668D91732B3444DF7B8135F1")
                                    &&
                                    PublisherCert.Thumbprint.Equals(@"10C8FFF3D6F796AB6F7A73CBCAE472AD2C27534B")
                                    )
                                {
                                    if (Logger.IsDebugEnabled)
                                    {
                                        Logger.Debug("The " + CredentialProviderShortName + " component is signed with the expected Authenticode certificate!");
                                    }

                                    // The flag is only set on the fully matching path. A mismatch
                                    // leaves it false and logs an error, and the check after this
                                    // block then exits.
                                    SignatureOfCredentialProviderIsValid = true;
                                }
                                else
                                {
                                    Logger.Error("The " + CredentialProviderShortName + " component is not signed with the expected Authenticode certificate!");
                                }
                            }
                            else
                            {
                                // In this branch the flag stays false, and the shared check below
                                // stops the process.
                                Logger.Error("The " + CredentialProviderShortName + " component is not Authenticode signed.");
                            }
                        }
                        catch (Exception Exc)
                        {
                            // Exceptions from reading the certificate, from WinVerifyTrust
                            // marshalling, or from a null common name all end here with exit code
                            // -1.
                            Logger.Fatal("Execution of the DalneNor Windows Client failed as there was a problem checking the Authenticode of the '" + CredentialProviderShortName + "' module! -> Exiting", Exc);
                            Environment.Exit(-1);
                        }
                    }
                    else
                    {
                        // Option off: the module is treated as valid without any signature check.
                        SignatureOfCredentialProviderIsValid = true;
                    }

                    // Single exit point for a rejected signature. Both the mismatch branch and the
                    // not-signed branch fall through to here with the flag false.
                    if (!SignatureOfCredentialProviderIsValid)
                    {
                        Logger.Fatal("Execution of the DalneNor Windows Client failed as there was a problem with the signature of the '" + CredentialProviderShortName + "' module! -> Exiting");
                        Environment.Exit(-1);
                    }

                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug("Done checking integrity of the " + CredentialProviderShortName + " module. The module is valid.");
                    }


                    ////// Check signature that the installed DalneNor Windows Client wrapper Browser has not been tampered with...

                    bool   SignatureOfBrowserIsValid = false;
                    // Same locate-then-verify sequence as for the credential provider, applied to
                    // the browser executable and controlled by its own option name.
                    string BrowserShortName          = "DalneNor Windows Client Browser";
                    // Searched for in the same two places and in the same order as the credential
                    // provider.
                    string BrowserFileShortName      = "TeltaNia.PasswordManager.WindowsClient.BrowserMain.exe";
                    string BrowserDefaultWorkingDirectory = Path.Combine(InstallLocation,
                                                                         @"TeltaNia\PMWindowsClient\");
                    string BrowserPath               = "";

                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug("Checking integrity of the " + BrowserShortName + " module...");
                    }

                    try
                    {
                        // InstallLocation is read from the registry again here rather than reusing
                        // the value read at the start of Main, so each module search uses the
                        // value current at that moment.
                        string WorkingDirectoryProgramFileBase = new ConfigString("InstallLocation",
                                                                    "",
                                                                    ConfigBase.ConfigSource.REGISTRY_INSTALL,
                                                                    null).Value();
                        string WorkingDirectory = Path.Combine(WorkingDirectoryProgramFileBase,
                                                               @"TeltaNia\PMWindowsClient");

                        // Install folder first, current directory second; the first hit sets
                        // BrowserPath.
                        if (File.Exists(Path.Combine(WorkingDirectory,
                                                     BrowserFileShortName)))
                        {
                            string WorkingDirectoryValue = WorkingDirectory;
                            Logger.Debug("Identified WorkingDirectory: '" + WorkingDirectoryValue + "'");
                            BrowserPath = Path.Combine(WorkingDirectoryValue,
                                                       BrowserFileShortName);
                            Logger.Debug("Identified ProgramFilePath: '" + BrowserPath + "'");
                        }
                        else if (File.Exists(Path.Combine(Environment.CurrentDirectory,
                                                          BrowserFileShortName)))
                        {
                            string WorkingDirectoryValue = Environment.CurrentDirectory;
                            Logger.Debug("Identified WorkingDirectory: '" + WorkingDirectoryValue + "'");
                            BrowserPath = Path.Combine(WorkingDirectoryValue,
                                                       BrowserFileShortName);
                            Logger.Debug("Identified ProgramFilePath: '" + BrowserPath + "'");
                        }

                        // As above, an empty or vanished BrowserPath raises an exception that is
                        // logged as fatal before exiting.
                        DalneNorAssertException.Assert(!string.IsNullOrEmpty(BrowserPath),
                                                       "Failed to identify the path of the '" + BrowserShortName + "' module!");
                        DalneNorAssertException.Assert(File.Exists(BrowserPath),
                                                       "Failed to identify the path of the '" + BrowserShortName + "' module!");
                    }
                    catch (Exception Exc)
                    {
                        Logger.Fatal("Execution of the DalneNor Windows Client failed as there was a problem identifying the '" + BrowserShortName + "' module! -> Exiting", Exc);
                        Environment.Exit(-1);
                    }

                    // Controlled only by the BrowserMain option. The credential-provider option
                    // has no effect on this module.
                    if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-CheckAuhenticodeOfBrowserMain")
                        &&
                        Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-CheckAuhenticodeOfBrowserMain"].Equals("True",
                                                                                                                                     StringComparison.OrdinalIgnoreCase))
                    {
                        try
                        {
                            // Throws for an unsigned file, which reaches the catch below and
                            // exits.
                            X509Certificate2 PublisherCert = new X509Certificate2(
                                X509Certificate.CreateFromSignedFile(BrowserPath));

                            if (PublisherCert != null)
                            {
                                // Is this AUTHENTICODE-signed.
                                if (Logger.IsDebugEnabled)
                                {
                                    Logger.Debug("The " + BrowserShortName + " component is Authenticode signed.");
                                }

                                // Same five conditions and the same expected signer literals as
                                // for the credential provider. Any difference in case, such as a
                                // lowercase thumbprint literal, would fail the ordinal comparison.
                                if (IsAuthenticodeSignatureValid(BrowserPath)
                                    &&
                                    GetCommonName(PublisherCert.SubjectName.Name).Equals(@"TeltaNia A/S")
                                    &&
                                    GetCommonName(PublisherCert.IssuerName.Name).Equals(@"Certum Extended Validation Code Signing 2021 CA")
                                    &&
                                    PublisherCert.SerialNumber.Equals(@"1DC3BD36668D91732B3444DF7B8135F1")
                                    &&
                                    PublisherCert.Thumbprint.Equals(@"10C8FFF3D6F796AB6F7A73CBCAE472AD2C27534B")
                                    )
                                {
                                    if (Logger.IsDebugEnabled)
                                    {
                                        Logger.Debug("The " + BrowserShortName + " component is signed with the expected Authenticode certificate!");
                                    }

                                    // Only the fully matching path sets the flag; every other path
                                    // reaches the exit check below with it false.
                                    SignatureOfBrowserIsValid = true;
                                }
                                else
                                {
                                    Logger.Error("The " + BrowserShortName + " component is not signed with the expected Authenticode certificate!");
                                }
                            }
                            else
                            {
                                Logger.Error("The " + BrowserShortName + " component is not Authenticode signed.");
                            }
                        }
                        catch (Exception Exc)
                        {
                            Logger.Fatal("Execution of the DalneNor Windows Client failed as there was a problem checking the Authenticode of the '" + BrowserShortName + "' module! -> Exiting", Exc);
                            Environment.Exit(-1);
                        }
                    }
                    else
                    {
                        // Option off: the browser is accepted without a signature check.
                        SignatureOfBrowserIsValid = true;
                    }

                    // Exits with -1 when the signature check ran and did not pass.
                    if (!SignatureOfBrowserIsValid)
                    {
                        Logger.Fatal("Execution of the DalneNor Windows Client failed as there was a problem checking the signature of the '" + BrowserShortName + "' module! -> Exiting");
                        Environment.Exit(-1);
                    }

                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug("Done checking integrity of the " + BrowserShortName + " module. The module is valid.");
                    }


                    ////// Check signature that we are running the correct version of ourselves.

                    bool   SignatureOfThisExecutableIsValid = false;
                    // The third check targets this program's own executable. The path it finds is
                    // also what the location check further down compares against.
                    string ThisExecutableShortName          = "DalneNor Enrollment Enforcement Client";
                    // Must match the file name of the running program for the later location check
                    // to pass.
                    string ThisExecutableFileShortName      = "TeltaNia.PasswordManager.WindowsClient.EnrollmentEnforcementClient.exe";
                    string ThisExecutableDefaultWorkingDirectory = Path.Combine(InstallLocation,
                                                    @"TeltaNia\PMWindowsClient\");
                    string ThisExecutablePath               = "";

                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug("Checking integrity of the " + ThisExecutableShortName + " module...");
                    }

                    try
                    {
                        // Read again for the same reason as in the browser search.
                        string WorkingDirectoryProgramFileBase = new ConfigString("InstallLocation",
                                                                    "",
                                                                    ConfigBase.ConfigSource.REGISTRY_INSTALL,
                                                                    null).Value();
                        string WorkingDirectory = Path.Combine(WorkingDirectoryProgramFileBase,
                                                               @"TeltaNia\PMWindowsClient");

                        // If the install folder holds a copy, ThisExecutablePath points to that
                        // copy even when the process was started from somewhere else. That
                        // difference is what the location check catches.
                        if (File.Exists(Path.Combine(WorkingDirectory,
                                                     ThisExecutableFileShortName)))
                        {
                            string WorkingDirectoryValue = WorkingDirectory;
                            Logger.Debug("Identified WorkingDirectory: '" + WorkingDirectoryValue + "'");
                            ThisExecutablePath = Path.Combine(WorkingDirectoryValue,
                                                              ThisExecutableFileShortName);
                            Logger.Debug("Identified ProgramFilePath: '" + ThisExecutablePath + "'");
                        }
                        else if (File.Exists(Path.Combine(Environment.CurrentDirectory,
                                                          ThisExecutableFileShortName)))
                        {
                            string WorkingDirectoryValue = Environment.CurrentDirectory;
                            Logger.Debug("Identified WorkingDirectory: '" + WorkingDirectoryValue + "'");
                            ThisExecutablePath = Path.Combine(WorkingDirectoryValue,
                                                              ThisExecutableFileShortName);
                            Logger.Debug("Identified ProgramFilePath: '" + ThisExecutablePath + "'");
                        }

                        // Failing here stops startup before the location check, which could not
                        // run without a path.
                        DalneNorAssertException.Assert(!string.IsNullOrEmpty(ThisExecutablePath),
                                                       "Failed to identify the path of the '" + ThisExecutableShortName + "' module!");
                        DalneNorAssertException.Assert(File.Exists(ThisExecutablePath),
                                                       "Failed to identify the path of the '" + ThisExecutableShortName + "' module!");
                    }
                    catch (Exception Exc)
                    {
                        Logger.Fatal("Execution of the DalneNor Windows Client failed as there was a problem identifying the '" + ThisExecutableShortName + "' module! -> Exiting", Exc);
                        Environment.Exit(-1);
                    }

                    // Controlled by its own option. When it is off, the self-check is skipped but
                    // the path found above is still used by the location check.
                    if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-CheckAuhenticodeOfEnrollmentEnforcementClient")
                        &&
                        Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-CheckAuhenticodeOfEnrollmentEnforcementClient"].Equals("True",
                                                                                                                                     StringComparison.OrdinalIgnoreCase))
                    {
                        try
                        {
                            // Reads the signer certificate from the executable found above, which
                            // may differ from the running process image.
                            X509Certificate2 PublisherCert = new X509Certificate2(
                                X509Certificate.CreateFromSignedFile(ThisExecutablePath));

                            if (PublisherCert != null)
                            {
                                // Is this AUTHENTICODE-signed.
                                if (Logger.IsDebugEnabled)
                                {
                                    Logger.Debug("The " + ThisExecutableShortName + " component is Authenticode signed.");
                                }

                                // Same five signature conditions as the other two modules.
                                if (IsAuthenticodeSignatureValid(ThisExecutablePath)
                                    &&
                                    GetCommonName(PublisherCert.SubjectName.Name).Equals(@"TeltaNia A/S")
                                    &&
                                    GetCommonName(PublisherCert.IssuerName.Name).Equals(@"Certum Extended Validation Code Signing 2021 CA")
                                    &&
                                    PublisherCert.SerialNumber.Equals(@"1DC3BD36668D91732B3444DF7B8135F1")
                                    &&
                                    PublisherCert.Thumbprint.Equals(@"10C8FFF3D6F796AB6F7A73CBCAE472AD2C27534B")
                                    )
                                {
                                    if (Logger.IsDebugEnabled)
                                    {
                                        Logger.Debug("The " + ThisExecutableShortName + " component is signed with the expected Authenticode certificate!");
                                    }

                                    // Set only when all five conditions match.
                                    SignatureOfThisExecutableIsValid = true;
                                }
                                else
                                {
                                    Logger.Error("The " + ThisExecutableShortName + " component is not signed with the expected Authenticode certificate!");
                                }
                            }
                            else
                            {
                                Logger.Error("The " + ThisExecutableShortName + " component is not Authenticode signed.");
                            }
                        }
                        catch (Exception Exc)
                        {
                            Logger.Fatal("Execution of the DalneNor Windows Client failed as there was a problem checking the Authenticode of the '" + ThisExecutableShortName + "' module! -> Exiting", Exc);
                            Environment.Exit(-1);
                        }
                    }
                    else
                    {
                        // Option off: the executable is accepted without a signature check.
                        SignatureOfThisExecutableIsValid = true;
                    }

                    // Exits with -1 when this module's check ran and failed.
                    if (!SignatureOfThisExecutableIsValid)
                    {
                        Logger.Fatal("Execution of the DalneNor Windows Client failed as there was a problem checking the signature of the '" + ThisExecutableShortName + "' module! -> Exiting");
                        Environment.Exit(-1);
                    }

                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug("Done checking integrity of the " + ThisExecutableShortName + " module. The module is valid.");
                    }


                    ////// Check signature all other relevant files...

                    bool   SignatureOfRelevantFilesIsValid = false;
                    // Used only in messages. In this loop, individual files are named in the debug
                    // logs instead.
                    string RelevantFilesShortName          = "DalneNor Windows Client";
                    string RelevantFilesDefaultWorkingDirectory = Path.Combine(InstallLocation,
                                                                               @"TeltaNia\PMWindowsClient\");

                    // Unlike the three single checks, this loop accepts no failure. Each listed
                    // file must be found and must pass the same five signature conditions, or the
                    // process exits on that file. The option name is separate from the three
                    // per-module options.
                    if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-CheckAuhenticodeOfAllDalneNorFiles")
                        &&
                        Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-CheckAuhenticodeOfAllDalneNorFiles"].Equals("True",
                                                                                                                                     StringComparison.OrdinalIgnoreCase))
                    {
                        Logger.Debug("Looping DalneNor modules to check their integrity...");
                        // The list includes the browser and this executable again, so when their
                        // own options are also on, those two files are verified twice.
                        List<string> FileShortName = new List<string>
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
                                                     };

                        // Files are checked in list order, and the first failure ends the process,
                        // so files further down the list are not checked after it.
                        foreach (string CurrentFileShortName in FileShortName)
                        {
                            if (Logger.IsDebugEnabled)
                            {
                                Logger.Debug("Checking integrity of the " + CurrentFileShortName + " module...");
                            }

                            // Reset to null for each file, so a path from the previous iteration
                            // is never reused when a file is missing.
                            string CurrentFilePath = null;

                            try
                            {
                                // InstallLocation is re-read for every file in the list.
                                string WorkingDirectoryProgramFileBase = new ConfigString("InstallLocation",
                                                                            "",
                                                                            ConfigBase.ConfigSource.REGISTRY_INSTALL,
                                                                            null).Value();
                                string WorkingDirectory = Path.Combine(WorkingDirectoryProgramFileBase,
                                                                       @"TeltaNia\PMWindowsClient");

                                // Same lookup order as the single checks: install folder first,
                                // then the current directory.
                                if (File.Exists(Path.Combine(WorkingDirectory,
                                                             CurrentFileShortName)))
                                {
                                    string WorkingDirectoryValue = WorkingDirectory;
                                    Logger.Debug("Identified WorkingDirectory: '" + WorkingDirectoryValue + "'");
                                    CurrentFilePath = Path.Combine(WorkingDirectoryValue,
                                                                     CurrentFileShortName);
                                    Logger.Debug("Identified ProgramFilePath: '" + CurrentFilePath + "'");
                                }
                                else if (File.Exists(Path.Combine(Environment.CurrentDirectory,
                                                                  CurrentFileShortName)))
                                {
                                    string WorkingDirectoryValue = Environment.CurrentDirectory;
                                    Logger.Debug("Identified WorkingDirectory: '" + WorkingDirectoryValue + "'");
                                    CurrentFilePath = Path.Combine(WorkingDirectoryValue,
                                                                   CurrentFileShortName);
                                    Logger.Debug("Identified ProgramFilePath: '" + CurrentFilePath + "'");
                                }

                                // Either assert failing for any one file is fatal to the whole
                                // startup.
                                DalneNorAssertException.Assert(!string.IsNullOrEmpty(CurrentFilePath),
                                                               "Failed to identify the path of a '" + RelevantFilesShortName + "' module!");
                                DalneNorAssertException.Assert(File.Exists(CurrentFilePath),
                                                               "Failed to identify the path of a '" + RelevantFilesShortName + "' module!");
                            }
                            catch (Exception Exc)
                            {
                                Logger.Fatal("Execution of the DalneNor Windows Client failed as there were problems identifying a '" + RelevantFilesShortName + "' module! -> Exiting", Exc);
                                Environment.Exit(-1);
                            }

                            try
                            {
                                // Throws for an unsigned file, which the catch below treats as
                                // fatal.
                                X509Certificate2 PublisherCert = new X509Certificate2(
                                    X509Certificate.CreateFromSignedFile(CurrentFilePath));

                                if (PublisherCert != null)
                                {
                                    // Is this AUTHENTICODE-signed.
                                    if (Logger.IsDebugEnabled)
                                    {
                                        Logger.Debug("The " + BrowserShortName + " component is Authenticode signed.");
                                    }

                                    // Identical conditions to the single checks. Each file must
                                    // carry the same signer certificate, matched by serial number
                                    // and thumbprint.
                                    if (IsAuthenticodeSignatureValid(CurrentFilePath)
                                        &&
                                        GetCommonName(PublisherCert.SubjectName.Name).Equals(@"TeltaNia A/S")
                                        &&
                                        GetCommonName(PublisherCert.IssuerName.Name).Equals(@"Certum Extended Validation Code Signing 2021 CA")
                                        &&
                                        PublisherCert.SerialNumber.Equals(@"1DC3BD36668D91732B3444DF7B8135F1")
                                        &&
                                        PublisherCert.Thumbprint.Equals(@"10C8FFF3D6F796AB6F7A73CBCAE472AD2C27534B")
                                        )
                                    {
                                        if (Logger.IsDebugEnabled)
                                        {
                                            Logger.Debug("The " + RelevantFilesShortName + " component is signed with the expected Authenticode certificate!");
                                        }

                                        // Set after each passing file. A failing file exits inside
                                        // the loop and the list is not empty, so finishing the
                                        // loop means this is true.
                                        SignatureOfRelevantFilesIsValid = true;
                                    }
                                    else
                                    {
                                        Logger.Error("The " + BrowserShortName + " component is not signed with the expected Authenticode certificate!");
                                        Logger.Fatal("Execution of the DalneNor Windows Client failed as there were problems checking the Authenticode of a '" + RelevantFilesShortName + "' module! -> Exiting");
                                        // Exits immediately, without checking the remaining files.
                                        Environment.Exit(-1);
                                    }
                                }
                                else
                                {
                                    Logger.Error("The " + RelevantFilesShortName + " component is not Authenticode signed.");
                                    Logger.Fatal("Execution of the DalneNor Windows Client failed as there were problems checking the Authenticode of a '" + RelevantFilesShortName + "' module! -> Exiting");
                                    // Exits immediately, without checking the remaining files.
                                    Environment.Exit(-1);
                                }
                            }
                            catch (Exception Exc)
                            {
                                Logger.Fatal("Execution of the DalneNor Windows Client failed as there were problems checking the Authenticode of a '" + RelevantFilesShortName + "' module! -> Exiting", Exc);
                                // Certificate read errors and null common names end here.
                                Environment.Exit(-1);
                            }

                            if (Logger.IsDebugEnabled)
                            {
                                Logger.Debug("Done checking integrity of the " + CurrentFileShortName + " module. The module is valid.");
                            }
                        }
                    }
                    else
                    {
                        // Option off: none of the listed files are checked.
                        SignatureOfRelevantFilesIsValid = true;
                    }

                    if (!SignatureOfRelevantFilesIsValid)
                    {
                        // With the option off the flag was set just above. With it on, the loop
                        // only finishes with the flag true. This guard matches the single-module
                        // pattern.
                        Logger.Fatal("Execution of the DalneNor Windows Client failed as there was a problem with the signature of a '" + RelevantFilesShortName + "' module! -> Exiting");
                        Environment.Exit(-1);
                    }


                    ////// Check saved location of this application

                    // Check that we are running from the correct location
                    if (!Process.GetCurrentProcess().MainModule.FileName.Equals(ThisExecutablePath, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // MainModule.FileName is the full path of the running executable. It must
                        // equal, ignoring case, the path chosen during the self-check. Example:
                        // the installed copy exists and a second copy is started from another
                        // folder; ThisExecutablePath points to the installed copy, the two paths
                        // differ, and startup stops with -1.
                        Logger.Fatal("Execution of the DalneNor Windows Client failed as there was a problem with the location of the '" + ThisExecutableShortName + "' module! -> Exiting");
                        Environment.Exit(-1);
                    }


                    ////// Domain identification...

                    if (Config.WindowsClientConfigOptions["SupportedDomainType-Ad-Enabled"].Equals("True",
                                                                                                   StringComparison.OrdinalIgnoreCase))
                    {
                        // Check if we're joined to a Microsoft AD domain.
                        Config.ComputerIsInMicrosoftAdDomain = DomainInfo.IsInMicrosoftAdDomain();
                    }

                    // Each domain type is probed only when its SupportedDomainType option is
                    // "True" ignoring case. Otherwise the Config flag keeps the value it already
                    // had. These options are read with the indexer directly, without a ContainsKey
                    // test.
                    if (Config.WindowsClientConfigOptions["SupportedDomainType-AzureAd-Enabled"].Equals("True",
                                                                                                        StringComparison.OrdinalIgnoreCase))
                    {
                        // Check if we're joined to a Microsoft AzureAD domain.
                        Config.ComputerIsInMicrosoftAzureAdDomain = DomainInfo.IsInMicrosoftAzureAdDomain();
                    }

                    // Hybrid needs both probes to report a join plus the hybrid option. The flag
                    // is only ever set to true here, never cleared.
                    if (Config.ComputerIsInMicrosoftAdDomain
                        &&
                        Config.ComputerIsInMicrosoftAzureAdDomain
                        &&
                        Config.WindowsClientConfigOptions["SupportedDomainType-HybridAd-Enabled"].Equals("True",
                                                                                                         StringComparison.OrdinalIgnoreCase))
                    {
                        // Not read again within Main. The AD and Azure AD blocks below run on
                        // their own flags, so a hybrid machine passes through both.
                        Config.ComputerIsInMicrosoftHybridAdDomain = true;
                    }

                    // Reset the saved domain info.
                    Config.MicrosoftAdDomainInfo      = null;
                    // Clearing both info objects first means the null checks below reflect this
                    // run's lookups, not earlier values held in Config.
                    Config.MicrosoftAzureAdDomainInfo = null;


                    // AD path: fetch the information, then run four checks in order. Each failure
                    // logs and returns before FormMain is created.
                    if (Config.ComputerIsInMicrosoftAdDomain)
                    {
                        // Get the domain info from the AD (for this computer)
                        Config.MicrosoftAdDomainInfo = DomainInfo.GetMicrosoftAdDomainInformation(true);

                        // A null result from the lookup is treated like missing data and stops
                        // startup.
                        if (Config.MicrosoftAdDomainInfo == null)
                        {
                            // Error can't continue.
                            Logger.Error("Failed to identify domain information of the computer!");
                            Logger.Error("-> Exiting");

                            // Application.Exit runs before Application.Run, so no message loop
                            // exists yet. The return that follows is what stops Main before
                            // FormMain is created.
                            Application.Exit();
                            return;
                        }


                        // Logged without an IsDebugEnabled guard; the logger decides whether these
                        // lines are written.
                        Logger.Debug("ComputerDomainName: " + Config.MicrosoftAdDomainInfo.ComputerDomainName);
                        Logger.Debug("ComputerDomainNetbiosName: " + Config.MicrosoftAdDomainInfo.ComputerDomainNetbiosName);
                        Logger.Debug("ComputerDomainRole: " + Config.MicrosoftAdDomainInfo.ComputerDomainRole);
                        Logger.Debug("ComputerName: " + Config.MicrosoftAdDomainInfo.ComputerName);
                        Logger.Debug("ComputerOsVersion: " + Config.MicrosoftAdDomainInfo.ComputerOsVersion);
                        Logger.Debug("UserDomainName: " + Config.MicrosoftAdDomainInfo.UserDomainName);
                        Logger.Debug("UserDomainNetbiosName: " + Config.MicrosoftAdDomainInfo.UserDomainNetbiosName);
                        Logger.Debug("UserName: " + Config.MicrosoftAdDomainInfo.UserName);
                        Logger.Debug("UserPrincipalName: " + Config.MicrosoftAdDomainInfo.UserPrincipalName);


                        // Handle different scenarios


                        // If we can't get any info then there is really nothing we can do.
                        if (string.IsNullOrEmpty(Config.MicrosoftAdDomainInfo.ComputerDomainName)
                            ||
                            string.IsNullOrEmpty(Config.MicrosoftAdDomainInfo.ComputerDomainNetbiosName)
                            ||
                            string.IsNullOrEmpty(Config.MicrosoftAdDomainInfo.ComputerDomainRole)
                            ||
                            string.IsNullOrEmpty(Config.MicrosoftAdDomainInfo.ComputerName))
                        {
                            // Error can't continue.
                            Logger.Error("Failed to identify domain information of the computer!");
                            Logger.Error("-> Exiting");

                            // Reached when any one of computer domain name, NetBIOS domain name,
                            // domain role or computer name is null or empty.
                            Application.Exit();
                            return;
                        }

                        // Is the computer not joined to a domain.
                        // (this should not happen because we test for domain join at the top)
                        if (!Config.MicrosoftAdDomainInfo.ComputerDomainRole.Equals(DomainInfo.MicrosoftAdDomainRole.MemberWorkstation.ToString())&&!Config.MicrosoftAdDomainInfo.ComputerDomainRole.Equals(DomainInfo.MicrosoftAdDomainRole.MemberServer.ToString()))
                        {
                            // Error can't continue.
                            Logger.Error("The computer is not joined to a domain!");
                            Logger.Error("It seems like the computer isn't joined to a domain so there is really nothing we can do for this user.");
                            Logger.Error("-> Exiting");

                            // The role string must equal the name of MemberWorkstation or
                            // MemberServer exactly, using an ordinal, case-sensitive comparison.
                            // Any other role value stops startup here.
                            Application.Exit();
                            return;
                        }

                        // Sanity first isn't the user logged on to a different domain
                        // (not quite sure this should have support becuase the DalneNor wants to enroll/bind us as a AD-user...)
                        if (string.IsNullOrEmpty(Config.MicrosoftAdDomainInfo.UserDomainName)
                            ||
                            string.IsNullOrEmpty(Config.MicrosoftAdDomainInfo.UserDomainNetbiosName)
                            ||
                            string.IsNullOrEmpty(Config.MicrosoftAdDomainInfo.UserName))
                        {
                            Logger.Error("Failed to detect the Fully Qualified Domain of the logged on user!");
                            Logger.Error("It seems like the logged on user is not logged on to a domain so there is really nothing we can do for this user.");
                            Logger.Error("-> Exiting");

                            // The user side needs the domain name, the NetBIOS domain name and the
                            // user name. UserPrincipalName is logged but not required on this
                            // path.
                            Application.Exit();
                            return;
                        }
                    }

                    // Runs after the AD path and independently of it. A machine with both flags
                    // set must pass both sets of checks.
                    if (Config.ComputerIsInMicrosoftAzureAdDomain)
                    {
                        // Get the domain info from the AzureAD (for this computer)
                        Config.MicrosoftAzureAdDomainInfo = DomainInfo.GetMicrosoftAzureAdDomainInformation(true);

                        // A null result from the Azure AD lookup stops startup, just as on the AD
                        // path.
                        if (Config.MicrosoftAzureAdDomainInfo == null)
                        {
                            // Error can't continue.
                            Logger.Error("Failed to identify domain information of the computer!");
                            Logger.Error("-> Exiting");

                            Application.Exit();
                            return;
                        }


                        // Logged without a guard, just as in the AD block above.
                        Logger.Debug("TenantId: " + Config.MicrosoftAzureAdDomainInfo.TenantId);
                        Logger.Debug("TenantDisplayName: " + Config.MicrosoftAzureAdDomainInfo.TenantDisplayName);
                        Logger.Debug("JoinType: " + Config.MicrosoftAzureAdDomainInfo.JoinType);
                        Logger.Debug("JoinUserEmail: " + Config.MicrosoftAzureAdDomainInfo.JoinUserEmail);
                        Logger.Debug("LastSyncTime: " + Config.MicrosoftAzureAdDomainInfo.LastSyncTime);
                        Logger.Debug("DeviceCertificateThumbprint: " + Config.MicrosoftAzureAdDomainInfo.DeviceCertificateThumbprint);
                        Logger.Debug("DeviceCertificateValidFrom: " + Config.MicrosoftAzureAdDomainInfo.DeviceCertificateValidFrom);
                        Logger.Debug("DeviceCertificateValidUntil: " + Config.MicrosoftAzureAdDomainInfo.DeviceCertificateValidUntil);
                        Logger.Debug("DeviceId: " + Config.MicrosoftAzureAdDomainInfo.DeviceId);
                        Logger.Debug("DeviceDisplayName: " + Config.MicrosoftAzureAdDomainInfo.DeviceDisplayName);
                        Logger.Debug("DeviceOsVersion: " + Config.MicrosoftAzureAdDomainInfo.DeviceOsVersion);
                        Logger.Debug("UserDomainName: " + Config.MicrosoftAzureAdDomainInfo.UserDomainName);
                        Logger.Debug("UserPrincipalName: " + Config.MicrosoftAzureAdDomainInfo.UserPrincipalName);
                        Logger.Debug("UserName: " + Config.MicrosoftAzureAdDomainInfo.UserName);
                        Logger.Debug("UserEmail: " + Config.MicrosoftAzureAdDomainInfo.UserEmail);
                        Logger.Debug("UserKeyId: " + Config.MicrosoftAzureAdDomainInfo.UserKeyId);


                        // Handle different scenarios


                        // If we can't get any info then there is really nothing we can do.
                        if (string.IsNullOrEmpty(Config.MicrosoftAzureAdDomainInfo.TenantId)
                            ||
                            (string.IsNullOrEmpty(Config.MicrosoftAzureAdDomainInfo.TenantDisplayName)
                             &&
                             string.IsNullOrEmpty(Config.MicrosoftAzureAdDomainInfo.DeviceDisplayName)))
                        {
                            // Error can't continue.
                            Logger.Error("Failed to identify domain information of the computer!");
                            Logger.Error("-> Exiting");

                            // TenantId is mandatory, and one of the two display names is enough.
                            // Example: TenantId set, TenantDisplayName empty and DeviceDisplayName
                            // set passes; TenantId set with both names empty stops here.
                            Application.Exit();
                            return;
                        }

                        // Is the computer not joined to a domain.
                        // (this should not happen because we test for domain join at the top)
                        if (Config.MicrosoftAzureAdDomainInfo.JoinType.Equals(DomainInfo.MicrosoftAzureAdJoinType.Unknown.ToString()))
                        {
                            // Error can't continue.
                            Logger.Error("The computer is not joined to a domain!");
                            Logger.Error("It seems like the computer isn't joined to a domain so there is really nothing we can do for this user.");
                            Logger.Error("-> Exiting");

                            // JoinType is compared as a string with the name of the Unknown
                            // member. Any other value passes.
                            Application.Exit();
                            return;
                        }

                        // Sanity first isn't the user logged on to a different domain
                        // (not quite sure this should have support becuase the DalneNor wants to enroll/bind us as a AD-user...)
                        if (string.IsNullOrEmpty(Config.MicrosoftAzureAdDomainInfo.UserDomainName)
                            ||
                            string.IsNullOrEmpty(Config.MicrosoftAzureAdDomainInfo.UserPrincipalName)
                            ||
                            string.IsNullOrEmpty(Config.MicrosoftAzureAdDomainInfo.UserName))
                        {
                            Logger.Error("Failed to detect the Fully Qualified Domain of the logged on user!");
                            Logger.Error("It seems like the logged on user is not logged on to a domain so there is really nothing we can do for this user.");
                            Logger.Error("-> Exiting");

                            // The Azure AD user check needs UserDomainName, UserPrincipalName and
                            // UserName. Unlike the AD path, it requires the principal name instead
                            // of a NetBIOS domain name.
                            Application.Exit();
                            return;
                        }

                    }
                    ////// Done Domain identification.



                    ////// Domain identification...

                    if (Config.WindowsClientConfigOptions["SupportedDomainType-Ad-Enabled"].Equals("True",
                                                                                                   StringComparison.OrdinalIgnoreCase))
                    {
                        // Check if we're joined to a Microsoft AD domain.
                        Config.ComputerIsInMicrosoftAdDomain = DomainInfo.IsInMicrosoftAdDomain();
                    }

                    // The domain probes and checks run a second time in the same order and with
                    // the same rules. The flags again change only when their options are enabled.
                    // This pass wraps its debug output in IsDebugEnabled, so the strings are not
                    // built when debug logging is off.
                    if (Config.WindowsClientConfigOptions["SupportedDomainType-AzureAd-Enabled"].Equals("True",
                                                                                                        StringComparison.OrdinalIgnoreCase))
                    {
                        // Check if we're joined to a Microsoft AzureAD domain.
                        Config.ComputerIsInMicrosoftAzureAdDomain = DomainInfo.IsInMicrosoftAzureAdDomain();
                    }

                    // Same hybrid rule as before. A flag set earlier stays set, because nothing
                    // here assigns false.
                    if (Config.ComputerIsInMicrosoftAdDomain
                        &&
                        Config.ComputerIsInMicrosoftAzureAdDomain
                        &&
                        Config.WindowsClientConfigOptions["SupportedDomainType-HybridAd-Enabled"].Equals("True",
                                                                                                         StringComparison.OrdinalIgnoreCase))
                    {
                        // Only assigned true; the flag is never cleared in Main.
                        Config.ComputerIsInMicrosoftHybridAdDomain = true;
                    }

                    // Reset the saved domain info.
                    Config.MicrosoftAdDomainInfo      = null;
                    // Both info objects are cleared again, so this pass cannot pass on data
                    // fetched by the earlier pass.
                    Config.MicrosoftAzureAdDomainInfo = null;


                    // Fetches the AD information again and runs the same four checks as before.
                    if (Config.ComputerIsInMicrosoftAdDomain)
                    {
                        // Get the domain info from the AD (for this computer)
                        Config.MicrosoftAdDomainInfo = DomainInfo.GetMicrosoftAdDomainInformation(true);

                        // Stops startup if this second lookup returns null, even when the first
                        // lookup succeeded.
                        if (Config.MicrosoftAdDomainInfo == null)
                        {
                            // Error can't continue.
                            Logger.Error("Failed to identify domain information of the computer!");
                            Logger.Error("-> Exiting");

                            Application.Exit();
                            return;
                        }

                        // The guard skips building nine log strings when debug logging is off.
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug("ComputerDomainName: " + Config.MicrosoftAdDomainInfo.ComputerDomainName);
                            Logger.Debug("ComputerDomainNetbiosName: " + Config.MicrosoftAdDomainInfo.ComputerDomainNetbiosName);
                            Logger.Debug("ComputerDomainRole: " + Config.MicrosoftAdDomainInfo.ComputerDomainRole);
                            Logger.Debug("ComputerName: " + Config.MicrosoftAdDomainInfo.ComputerName);
                            Logger.Debug("ComputerOsVersion: " + Config.MicrosoftAdDomainInfo.ComputerOsVersion);
                            Logger.Debug("UserDomainName: " + Config.MicrosoftAdDomainInfo.UserDomainName);
                            Logger.Debug("UserDomainNetbiosName: " + Config.MicrosoftAdDomainInfo.UserDomainNetbiosName);
                            Logger.Debug("UserName: " + Config.MicrosoftAdDomainInfo.UserName);
                            Logger.Debug("UserPrincipalName: " + Config.MicrosoftAdDomainInfo.UserPrincipalName);
                        }


                        // Handle different scenarios


                        // If we can't get any info then there is really nothing we can do.
                        if (string.IsNullOrEmpty(Config.MicrosoftAdDomainInfo.ComputerDomainName)
                            ||
                            string.IsNullOrEmpty(Config.MicrosoftAdDomainInfo.ComputerDomainNetbiosName)
                            ||
                            string.IsNullOrEmpty(Config.MicrosoftAdDomainInfo.ComputerDomainRole)
                            ||
                            string.IsNullOrEmpty(Config.MicrosoftAdDomainInfo.ComputerName))
                        {
                            // Error can't continue.
                            Logger.Error("Failed to identify domain information of the computer!");
                            Logger.Error("-> Exiting");

                            Application.Exit();
                            // Same required computer fields as in the first pass.
                            return;
                        }

                        // Is the computer not joined to a domain.
                        // (this should not happen because we test for domain join at the top)
                        if (!Config.MicrosoftAdDomainInfo.ComputerDomainRole.Equals(DomainInfo.MicrosoftAdDomainRole.MemberWorkstation.ToString())&&!Config.MicrosoftAdDomainInfo.ComputerDomainRole.Equals(DomainInfo.MicrosoftAdDomainRole.MemberServer.ToString()))
                        {
                            // Error can't continue.
                            Logger.Error("The computer is not joined to a domain!");
                            Logger.Error("It seems like the computer isn't joined to a domain so there is really nothing we can do for this user.");
                            Logger.Error("-> Exiting");

                            Application.Exit();
                            // Same exact-name role test against MemberWorkstation and
                            // MemberServer.
                            return;
                        }

                        // Sanity first isn't the user logged on to a different domain
                        // (not quite sure this should have support becuase the DalneNor wants to enroll/bind us as a AD-user...)
                        if (string.IsNullOrEmpty(Config.MicrosoftAdDomainInfo.UserDomainName)
                            ||
                            string.IsNullOrEmpty(Config.MicrosoftAdDomainInfo.UserDomainNetbiosName)
                            ||
                            string.IsNullOrEmpty(Config.MicrosoftAdDomainInfo.UserName))
                        {
                            Logger.Error("Failed to detect the Fully Qualified Domain of the logged on user!");
                            Logger.Error("It seems like the logged on user is not logged on to a domain so there is really nothing we can do for this user.");
                            Logger.Error("-> Exiting");

                            Application.Exit();
                            // Same user-field requirement as in the first pass; UserPrincipalName
                            // is again optional here.
                            return;
                        }
                    }

                    // Fetches the Azure AD information again for the second pass.
                    if (Config.ComputerIsInMicrosoftAzureAdDomain)
                    {
                        // Get the domain info from the AzureAD (for this computer)
                        Config.MicrosoftAzureAdDomainInfo = DomainInfo.GetMicrosoftAzureAdDomainInformation(true);

                        // A null result stops startup with Application.Exit and return.
                        if (Config.MicrosoftAzureAdDomainInfo == null)
                        {
                            // Error can't continue.
                            Logger.Error("Failed to identify domain information of the computer!");
                            Logger.Error("-> Exiting");

                            Application.Exit();
                            return;
                        }

                        // Sixteen values are logged only when debug logging is on.
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug("TenantId: " + Config.MicrosoftAzureAdDomainInfo.TenantId);
                            Logger.Debug("TenantDisplayName: " + Config.MicrosoftAzureAdDomainInfo.TenantDisplayName);
                            Logger.Debug("JoinType: " + Config.MicrosoftAzureAdDomainInfo.JoinType);
                            Logger.Debug("JoinUserEmail: " + Config.MicrosoftAzureAdDomainInfo.JoinUserEmail);
                            Logger.Debug("LastSyncTime: " + Config.MicrosoftAzureAdDomainInfo.LastSyncTime);
                            Logger.Debug("DeviceCertificateThumbprint: " + Config.MicrosoftAzureAdDomainInfo.DeviceCertificateThumbprint);
                            Logger.Debug("DeviceCertificateValidFrom: " + Config.MicrosoftAzureAdDomainInfo.DeviceCertificateValidFrom);
                            Logger.Debug("DeviceCertificateValidUntil: " + Config.MicrosoftAzureAdDomainInfo.DeviceCertificateValidUntil);
                            Logger.Debug("DeviceId: " + Config.MicrosoftAzureAdDomainInfo.DeviceId);
                            Logger.Debug("DeviceDisplayName: " + Config.MicrosoftAzureAdDomainInfo.DeviceDisplayName);
                            Logger.Debug("DeviceOsVersion: " + Config.MicrosoftAzureAdDomainInfo.DeviceOsVersion);
                            Logger.Debug("UserDomainName: " + Config.MicrosoftAzureAdDomainInfo.UserDomainName);
                            Logger.Debug("UserPrincipalName: " + Config.MicrosoftAzureAdDomainInfo.UserPrincipalName);
                            Logger.Debug("UserName: " + Config.MicrosoftAzureAdDomainInfo.UserName);
                            Logger.Debug("UserEmail: " + Config.MicrosoftAzureAdDomainInfo.UserEmail);
                            Logger.Debug("UserKeyId: " + Config.MicrosoftAzureAdDomainInfo.UserKeyId);
                        }


                        // Handle different scenarios


                        // If we can't get any info then there is really nothing we can do.
                        if (string.IsNullOrEmpty(Config.MicrosoftAzureAdDomainInfo.TenantId)
                            ||
                               (string.IsNullOrEmpty(Config.MicrosoftAzureAdDomainInfo.TenantDisplayName)
                                &&
                                string.IsNullOrEmpty(Config.MicrosoftAzureAdDomainInfo.DeviceDisplayName)))
                        {
                            // Error can't continue.
                            Logger.Error("Failed to identify domain information of the computer!");
                            Logger.Error("-> Exiting");

                            Application.Exit();
                            // TenantId plus at least one display name is required, as in the first
                            // pass.
                            return;
                        }

                        // Is the computer not joined to a domain.
                        // (this should not happen because we test for domain join at the top)
                        if (Config.MicrosoftAzureAdDomainInfo.JoinType.Equals(DomainInfo.MicrosoftAzureAdJoinType.Unknown.ToString()))
                        {
                            // Error can't continue.
                            Logger.Error("The computer is not joined to a domain!");
                            Logger.Error("It seems like the computer isn't joined to a domain so there is really nothing we can do for this user.");
                            Logger.Error("-> Exiting");

                            Application.Exit();
                            // A JoinType equal to the Unknown name stops startup.
                            return;
                        }

                        // Sanity first isn't the user logged on to a different domain
                        // (not quite sure this should have support becuase the DalneNor wants to enroll/bind us as a AD-user...)
                        if (string.IsNullOrEmpty(Config.MicrosoftAzureAdDomainInfo.UserDomainName)
                            ||
                            string.IsNullOrEmpty(Config.MicrosoftAzureAdDomainInfo.UserPrincipalName)
                            ||
                            string.IsNullOrEmpty(Config.MicrosoftAzureAdDomainInfo.UserName))
                        {
                            Logger.Error("Failed to detect the Fully Qualified Domain of the logged on user!");
                            Logger.Error("It seems like the logged on user is not logged on to a domain so there is really nothing we can do for this user.");
                            Logger.Error("-> Exiting");

                            Application.Exit();
                            // Last domain gate. Passing it is the only way to reach the Windows
                            // Forms start-up below.
                            return;
                        }

                    }
                    ////// Done Domain identification.



                    // Standard Windows application initialization
                    Application.EnableVisualStyles();
                    // Must be called before the first window is created. False makes controls that
                    // support it render text through TextRenderer rather than the Graphics-based
                    // renderer.
                    Application.SetCompatibleTextRenderingDefault(false);

                    // Application.Run blocks in the message loop until FormMain closes. Main then
                    // returns and the tracer is disposed.
                    Application.Run(new FormMain());
                }
                catch (Exception Exc)
                {
                    // Exceptions not handled by an inner try end up here. They are logged and Main
                    // returns without an explicit exit code, so no form is shown if this happens
                    // before Application.Run.
                    Logger.Error("An Exception occurred!", Exc);
                }
            }
        } 
        #endregion

        #region IdentifyTempDir()
        /// <summary>
        /// Tries four temp-folder candidates in order: the user TEMP variable, Path.GetTempPath,
        /// the machine TEMP variable, then the process TEMP variable. The first one TestTempDir can
        /// write to wins. On success, trailing slashes are trimmed and exactly one backslash is
        /// added, so "C:\Temp\\/" becomes "C:\Temp\". On failure, false is returned and tempDir is
        /// the last candidate with a backslash appended; a null candidate gives "\" alone.
        /// </summary>
        private static bool IdentifyTempDir(out string tempDir)
        {
            using (Tracer T = Tracer.GetTracer(Logger))
            {
                // Reads the value stored for the user, not the variable of the current process;
                // the process value is only the last fallback.
                tempDir = Environment.GetEnvironmentVariable("temp",EnvironmentVariableTarget.User);
                bool tempIsOk = TestTempDir(tempDir);

                if (!tempIsOk)
                {
                    // Path.GetTempPath is the second candidate; it is only reached when the user
                    // variable is empty, missing or not writable.
                    tempDir = Path.GetTempPath();
                    tempIsOk = TestTempDir(tempDir);
                    if (!tempIsOk)
                    {
                        tempDir = Environment.GetEnvironmentVariable("temp",EnvironmentVariableTarget.Machine);
                        tempIsOk = TestTempDir(tempDir);
                        if (!tempIsOk)
                        {
                            tempDir = Environment.GetEnvironmentVariable("TEMP");
                            tempIsOk = TestTempDir(tempDir);
                        }
                    }
                }

                if (tempIsOk && tempDir != null)
                {
                    // Removes any number of trailing forward or back slashes. A drive root such as
                    // "C:\" becomes "C:" and then "C:\" after the append below.
                    while (tempDir.EndsWith("/") || tempDir.EndsWith("\\"))
                    {
                        tempDir = tempDir.Substring(0, tempDir.Length - 1);
                    }
                }

                // Runs on both success and failure, so callers always get a trailing backslash and
                // must use the return value to know whether the folder is usable.
                tempDir = tempDir + "\\";

                T.Success();
                return tempIsOk;
            }
        }
        
        /// <summary>
        /// Returns true only when the folder exists and a probe file can be opened for writing in
        /// it; the probe is deleted afterwards. Any exception keeps the result as it stood. If
        /// opening fails the result is false; if only the delete fails it is still true, because it
        /// was set inside the using block.
        /// </summary>
        private static bool TestTempDir(string tempDir)
        {
            bool result = false;
            if (!string.IsNullOrEmpty(tempDir) && Directory.Exists(tempDir))
            {
                Logger.Debug("Testing temp dir:" + tempDir);
                try
                {
                    // OpenWrite creates the probe file if it is missing, or opens an existing one
                    // without truncating it. A leftover probe from an earlier run is therefore
                    // reused rather than rejected.
                    using (FileStream fileStream = File.OpenWrite(tempDir + "\\PMWindowsClient.check"))
                    {
                        result = true;
                    }
                    // Deleted only after the using block has closed the stream, so the file is no
                    // longer held open.
                    File.Delete(tempDir + "\\PMWindowsClient.check");
                }
                catch
                {
                }
            }

            return result;
        } 
        #endregion

        #region GetConfigFile()
        /// <summary>
        /// Gets the configuration file and tests it.
        /// </summary>
        /// <param name="assembly">The assembly that this method was called from.</param>
        /// <returns>The path to the configuration file that was tested and found working.</returns>
        internal static string GetConfigFile(Assembly assembly)
        {
            // Convenience overload that passes null as the default configuration.
            return GetConfigFile(assembly, null);
        }
        #endregion

        #region GetConfigFile()
        /// <summary>
        /// Gets the configuration file and tests it.
        /// </summary>
        /// <param name="assembly">The assembly that this method was called from.</param>
        /// <param name="cfg">The default config to use if we can't find one elsewhere.</param>
        /// <returns>The path to the configuration file that was tested and found working.</returns>
        private static string GetConfigFile(Assembly assembly, Config cfg)
        {
            // The config folder is <InstallLocation>\TeltaNia\Configuration\PMWindowsClient, with
            // the assembly's own directory as fallback when that folder is missing. Example: with
            // no registry value, the default gives "C:\Program
            // Files\TeltaNia\Configuration\PMWindowsClient\PMWindowsClient.config.xml".
            using (Tracer T = Tracer.GetTracer(Logger))
            {
                string FPProgramRoot;

                // The default "C:\Program Files" applies when the registry has no InstallLocation
                // value. The ConfigString is disposed as soon as the value is read.
                using (ConfigString cfgInstallLocation = new ConfigString("InstallLocation",
                                                                          @"C:\Program Files",
                                                                          ConfigBase.ConfigSource.REGISTRY_INSTALL,
                                                                          null))
                {
                    // The root always ends in a backslash after this line; Path.Combine adds the
                    // separator between the install location and the subfolder.
                    FPProgramRoot = Path.Combine(cfgInstallLocation.Value(), @"TeltaNia") + "\\";
                }

                if (string.IsNullOrEmpty(FPProgramRoot))
                {
                    try
                    {
                        // Takes the grandparent of the assembly file. Example: an assembly at
                        // "D:\App\bin\x.dll" gives "D:\App\". Any exception leaves the root as it
                        // was.
                        FPProgramRoot = Path.GetDirectoryName(Path.GetDirectoryName(assembly.Location)) + "\\";
                    }
                    catch (Exception)
                    {
                    }
                }

                // Two Combine calls build the configuration subfolder under the root.
                string cfgPath = Path.Combine(FPProgramRoot, @"Configuration");
                cfgPath = Path.Combine(cfgPath, @"PMWindowsClient");

                // Check if the program data location exists.
                if (!Directory.Exists(cfgPath))
                {
                    // It doesn't exist so use the program location for the config file.
                    cfgPath = Path.GetDirectoryName(assembly.Location);
                }

                // The file name is fixed. Only its folder varies between the configuration folder
                // and the assembly folder.
                string cfgPathFile = Path.Combine(cfgPath, @"PMWindowsClient.config.xml");

                if (!File.Exists(cfgPathFile))
                {
                    // With no config file, Application.Exit is requested and null is returned.
                    // Callers get null rather than an exception and must check for it.
                    Application.Exit();

                    return null;
                }

                // Success.
                T.Success();

                // Success is marked on the tracer only when an existing file was found.
                return cfgPathFile;
            }
        }
        #endregion

        /// <summary>
        /// Return the common name part of a Distinguished Name
        /// </summary>
        /// <param name="distinguishedName">The Distinguished Name to search.</param>
        /// <returns>The common name.</returns>
        private static string GetCommonName(string distinguishedName)
        {
	        // Returns the value of the first "CN=" found, up to the next comma. Example:
	        // "CN=Example Signer, O=Example Org" gives "Example Signer". A name whose CN contains
	        // an escaped comma is cut at that comma. A null distinguishedName makes Regex.Match
	        // throw.
	        Match Matches = Regex.Match(distinguishedName, "CN=([^,]+)");
	        if (!Matches.Success)
            {
                // Returning null rather than an empty string makes the callers' Equals call throw.
                // Their catch blocks treat that as a fatal signature failure.
                return null;
            }

            // Group 1 is the captured text after "CN=", without the prefix.
            return Matches.Groups[1].Value;
        }

        /// <summary>
        /// Declares the native trust check. LPStruct marshalling passes a pointer to the Guid,
        /// which matches the native GUID pointer parameter. A result of 0 means the file is
        /// trusted, and any other value is a failure code.
        /// </summary>
        [DllImport("wintrust.dll")]
        private static extern int WinVerifyTrust(IntPtr hwnd,
                                                 [MarshalAs(UnmanagedType.LPStruct)] Guid pgActionID,
                                                 IntPtr pWVTData);

        /// <summary>
        /// Verifies the Authenticode signature (file hash and certificate chain) of a file using WinVerifyTrust.
        /// </summary>
        /// <param name="filePath">The file to verify.</param>
        /// <returns>True if the signature of the file is valid.</returns>
        private static bool IsAuthenticodeSignatureValid(string filePath)
        {
            // IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one, and it selects the
            // offset table for WINTRUST_DATA. On 64-bit the block is 88 bytes, with dwUIChoice at
            // 24 and pFile at 40, after four bytes of padding following dwUnionChoice at 32. On
            // 32-bit the block is 52 bytes, with pFile at 24.
            int p = IntPtr.Size;
            // Field offsets of WINTRUST_DATA (last entry is the structure size).
            int[] o = p == 8 ? new[] { 0, 8, 16, 24, 28, 32, 40, 48, 56, 64, 72, 76, 80, 88 }
                             : new[] { 0, 4, 8, 12, 16, 20, 24, 28, 32, 36, 40, 44, 48, 52 };
            // The path is copied as UTF-16 to the unmanaged heap. Its pointer stays valid until it
            // is freed in the finally block, after WinVerifyTrust has returned.
            IntPtr path     = Marshal.StringToHGlobalUni(filePath);
            // WINTRUST_FILE_INFO as four pointer-sized slots: 32 bytes on 64-bit, 16 on 32-bit.
            // The size goes in the first slot and the path in the second; the file handle and
            // known-subject slots stay zero.
            IntPtr fileInfo = Marshal.AllocHGlobal(4 * p);
            IntPtr data     = Marshal.AllocHGlobal(o[13]);
            try
            {
                // AllocHGlobal memory is not cleared, so both blocks are zeroed byte by byte.
                // Every field not written below, including the state action, must be zero; a zero
                // state action means WinVerifyTrust keeps no state that would need a second
                // closing call.
                for (int i = 0; i < 4 * p; i++) Marshal.WriteByte(fileInfo, i, 0);
                for (int i = 0; i < o[13]; i++) Marshal.WriteByte(data, i, 0);
                // cbStruct holds the byte size of the file-info block, which is 4 * IntPtr.Size.
                Marshal.WriteInt32(fileInfo, 0, 4 * p);      // cbStruct
                Marshal.WriteIntPtr(fileInfo, p, path);      // pcwszFilePath
                // cbStruct of WINTRUST_DATA comes from the last table entry, so it matches the
                // layout chosen for the process bitness.
                Marshal.WriteInt32(data, o[0], o[13]);       // cbStruct
                Marshal.WriteInt32(data, o[3], 2);           // dwUIChoice = WTD_UI_NONE
                Marshal.WriteInt32(data, o[4], 0);           // fdwRevocationChecks = WTD_REVOKE_NONE
                Marshal.WriteInt32(data, o[5], 1);           // dwUnionChoice = WTD_CHOICE_FILE
                // Links the file-info block into the union field, matching the file choice written
                // just above.
                Marshal.WriteIntPtr(data, o[6], fileInfo);   // pFile
                // Passes no window handle and the fixed action Guid. It returns true only when the
                // native result is exactly 0, so every nonzero code, including untrusted or
                // unsigned, counts as invalid.
                return WinVerifyTrust(IntPtr.Zero, new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE"), data) == 0;
            }
            finally
            {
                // All three blocks are freed whether the call returns or throws. The native call
                // keeps no pointers to them after it returns.
                Marshal.FreeHGlobal(data);
                Marshal.FreeHGlobal(fileInfo);
                Marshal.FreeHGlobal(path);
            }
        }
    }

}

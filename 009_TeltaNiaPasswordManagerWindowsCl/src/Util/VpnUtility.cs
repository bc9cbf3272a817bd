/*
 * Runs configured VPN open and close scripts from a fixed folder under the install location,
 * handing them the VPN profile and decrypted credentials through environment variables of the
 * current process. Callers assign VpnConfiguration first. Each public call then runs CommonCheck,
 * which validates the configuration, decrypts the username and password into fields, and resolves
 * the script into _script; only after that are the variables set and the script executed.
 * Decryption uses a custom crypto class loaded by reflection when two config options name it, and
 * otherwise a lazily created crypto engine. Configured pauses can run before and after each
 * script.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using TeltaNia.Common.Config;
using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;
using log4net;
using TeltaNia.Crypto.Application;
using TeltaNia.Crypto.Application.Service;
using TeltaNia.Crypto.Contract.Constants;
using TeltaNia.Crypto.Contract.Interface;
using TeltaNia.Crypto.CryptoInterface;

namespace TeltaNia.PasswordManager.WindowsClient.Common.Util
{
    /// <summary>
    /// The decrypted credentials and the resolved script are kept in instance fields, and each open
    /// or close call overwrites them.
    /// </summary>
    public sealed class VpnUtility
    {

        private static readonly IALog Logger = ALogManager.GetLogger(typeof(VpnUtility));

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICryptoEngine _cryptoEngine;
        private ICryptoEngine CryptoEngine
        {
            [DebuggerStepThrough]
            get
            {
                // Built on first access and reused afterwards. It is consulted only when no custom
                // crypto class is configured.
                return _cryptoEngine
                    ?? (_cryptoEngine = CryptoService.GetInstance(VersionCode.Version1).GetCryptoEngine(VersionCode.Version1));

            }

        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zWindowsClientVpnScriptDirectory;
        public string WindowsClientVpnScriptDirectory
        {
            [DebuggerStepThrough]
            get
            {
                // Combined from the configured install location once and cached, so a later change
                // to that setting does not move the script folder for this instance.
                return zWindowsClientVpnScriptDirectory
                    ?? (zWindowsClientVpnScriptDirectory = Path.Combine(ConfigCommon.InstallLocation.Value(), @"TeltaNia\PMWindowsClient\VPN"));
            }

        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private VpnConfiguration zVpnConfiguration;
        /// <summary>
        /// Must be assigned before OpenVpnConnection or CloseVpnConnection, because CommonCheck
        /// reads its properties directly.
        /// </summary>
        public VpnConfiguration VpnConfiguration
        {
            [DebuggerStepThrough]
            get
            {
                return zVpnConfiguration;
            }
            [DebuggerStepThrough]
            set
            {
                zVpnConfiguration = value;
            }

        }



        /// <summary>
        /// The decrypted values stay in these fields after a call returns, until the next
        /// CommonCheck overwrites them.
        /// </summary>
        [Rendering(RenderingInstruction.Hidden)]
        private string _decryptedVpnPassword;

        [Rendering(RenderingInstruction.Hidden)]
        private string _decryptedVpnUsername;
        private FileInfo _script;

        public VpnUtility()
        {
            using (Tracer.GetTracer(Logger, true))
            {
                WindowsClientHelper.Protect();
            }
        }

        /// <summary>
        /// Logs each problem and collects it into one message, so a single exception lists every
        /// missing value at once. For example, a configuration lacking both VpnProfile and
        /// VpnCloseScript yields one exception naming both. Decryption and the file lookup run only
        /// when all five configured values are non-empty.
        /// </summary>
        private void CommonCheck(string script)
        {
            using (Tracer.GetTracer(Logger, true))
            {
                Logger.Verbose(VpnConfiguration);
                bool ok = true;
                ToStringUtil bad = new ToStringUtil("VpnUtility parameter check");
                if (string.IsNullOrEmpty(VpnConfiguration.VpnUsername))
                {
                    Logger.Error("Missing VpnUsername");
                    bad.Add("Missing VpnUsername");
                    ok = false;

                }
                if (string.IsNullOrEmpty(VpnConfiguration.VpnPassword))
                {
                    Logger.Error("Missing VpnPassword");
                    bad.Add("Missing VpnPassword");
                    ok = false;

                }
                if (string.IsNullOrEmpty(VpnConfiguration.VpnProfile))
                {
                    Logger.Error("Missing VpnProfile");
                    bad.Add("Missing VpnProfile");
                    ok = false;

                }
                if (string.IsNullOrEmpty(VpnConfiguration.VpnOpenScript))
                {
                    Logger.Error("Missing VpnOpenScript");
                    bad.Add("Missing VpnOpenScript");
                    ok = false;

                }
                if (string.IsNullOrEmpty(VpnConfiguration.VpnCloseScript))
                {
                    Logger.Error("Missing VpnCloseScript");
                    bad.Add("Missing VpnCloseScript");
                    ok = false;

                }
                if (ok)
                {

                    // An empty result here also covers a failed decryption, because
                    // DecryptPreferringCustomCrypto logs its exceptions and returns an empty
                    // string instead of throwing.
                    _decryptedVpnUsername = DecryptPreferringCustomCrypto(VpnConfiguration.VpnUsername);
                    if (string.IsNullOrEmpty(_decryptedVpnUsername))
                    {
                        Logger.Error("Missing _decryptedVpnUsername");
                        bad.Add("Missing _decryptedVpnUsername");
                        ok = false;

                    }
                    _decryptedVpnPassword = DecryptPreferringCustomCrypto(VpnConfiguration.VpnPassword);
                    if (string.IsNullOrEmpty(_decryptedVpnPassword))
                    {
                        Logger.Error("Missing _decryptedVpnPassword");
                        bad.Add("Missing _decryptedVpnPassword");
                        ok = false;

                    }

                    // script is a file name relative to the VPN script folder. The resolved
                    // FileInfo is kept in _script for the public methods to execute.
                    _script = new FileInfo(Path.Combine(WindowsClientVpnScriptDirectory, script));
                    if (!_script.Exists)
                    {
                        string message = string.Format("File {0} does not exists", _script.FullName);
                        Logger.Error(message);
                        bad.Add(message);
                        ok = false;

                    }

                }
                if (!ok)
                {
                    // Thrown only after every check has run, so the message carries all problems.
                    // The public methods let it propagate before any environment variable is set
                    // or any script is run.
                    throw new DalneNorAssertException(bad.ToString());

                }

            }
        }


        #region Public Methods
        public void OpenVpnConnection()
        {

            using (Tracer.GetTracer(Logger, true))
            {
                Logger.Info("VPN Connection Opening.");
                // Must come first, because it fills _decryptedVpnUsername, _decryptedVpnPassword
                // and _script, which the steps below read.
                CommonCheck(VpnConfiguration.VpnOpenScript);
                if (VpnConfiguration.SecondsToWaitBeforeVpnOpen > 0)
                {
                    Logger.Debug("Waiting \'" + VpnConfiguration.SecondsToWaitBeforeVpnOpen.ToString() + "\' seconds before opening the VPN connection.");
                    // The setting is in seconds, so a value of 5 blocks the calling thread for
                    // 5000 ms.
                    Thread.Sleep(VpnConfiguration.SecondsToWaitBeforeVpnOpen * 1000);

                }
                // These are set on this process, so every process it starts before they are
                // cleared below inherits them, not only this script.
                Environment.SetEnvironmentVariable("VpnProfile", VpnConfiguration.VpnProfile);
                Environment.SetEnvironmentVariable("VpnUsername", _decryptedVpnUsername);
                Environment.SetEnvironmentVariable("VpnPassword", _decryptedVpnPassword);
                try
                {
                    CommandLineUtility commandLineUtility = new CommandLineUtility();
                    // Passes the configured execute timeout and the whole configuration, with null
                    // as the second argument. The script receives the profile and credentials
                    // through the environment variables set above.
                    commandLineUtility.ExecuteProcessInCommandLine(_script, null,
                                                                   VpnConfiguration.SecondsToWaitOnExecuteVpnOpen,
                                                                   VpnConfiguration);
                }
                finally
                {
                    // Runs even when script execution throws, so the credentials do not remain in
                    // this process's environment; VpnProfile is left set.
                    Environment.SetEnvironmentVariable("VpnUsername", null);
                    Environment.SetEnvironmentVariable("VpnPassword", null);
                }
                Logger.Info("VPN Connection Opened.");
                if (VpnConfiguration.SecondsToWaitAfterVpnOpen > 0)
                {
                    Logger.Debug("Waiting \'" + VpnConfiguration.SecondsToWaitAfterVpnOpen.ToString() + "\' seconds after opening the VPN connection.");
                    Thread.Sleep(VpnConfiguration.SecondsToWaitAfterVpnOpen * 1000);

                }

            }
        }

        /// <summary>
        /// Mirrors OpenVpnConnection using the close script and close timings. CommonCheck resolves
        /// the close script into _script, replacing any open script left from an earlier call.
        /// </summary>
        public void CloseVpnConnection()
        {

            using (Tracer.GetTracer(Logger, true))
            {
                Logger.Info("VPN Connection Closing.");
              CommonCheck(VpnConfiguration.VpnCloseScript);
                if (VpnConfiguration.SecondsToWaitBeforeVpnClose > 0)
                {
                    Logger.Debug("Waiting \'" + VpnConfiguration.SecondsToWaitBeforeVpnClose.ToString() + "\' seconds before opening the VPN connection.");
                    Thread.Sleep(VpnConfiguration.SecondsToWaitBeforeVpnClose * 1000);

                }
                Environment.SetEnvironmentVariable("VpnProfile", VpnConfiguration.VpnProfile);
                Environment.SetEnvironmentVariable("VpnUsername", _decryptedVpnUsername);
                Environment.SetEnvironmentVariable("VpnPassword", _decryptedVpnPassword);
                try
                {
                    CommandLineUtility commandLineUtility = new CommandLineUtility();
                    commandLineUtility.ExecuteProcessInCommandLine(_script, null,
                                                                   VpnConfiguration.SecondsToWaitOnExecuteVpnClose,
                                                                   VpnConfiguration);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("VpnUsername", null);
                    Environment.SetEnvironmentVariable("VpnPassword", null);
                }
                Logger.Info("VPN Connection Closed.");
                if (VpnConfiguration.SecondsToWaitAfterVpnClose > 0)
                {
                    Logger.Debug("Waiting \'" + VpnConfiguration.SecondsToWaitAfterVpnClose.ToString() + "\' seconds after opening the VPN connection.");
                    Thread.Sleep(VpnConfiguration.SecondsToWaitAfterVpnClose * 1000);

                }

            }
        }
        #endregion Public Methods
        /// <summary>
        /// Returns the plaintext, or an empty string when decryption fails in any way. Both
        /// CustomCryptoAssemblyName and CustomCryptoClassName must be non-empty to take the custom
        /// path; otherwise CryptoEngine is used.
        /// </summary>
        private string DecryptPreferringCustomCrypto(string _encryptedText)
        {
            string returnValue = string.Empty;
            try
            {
                ConfigString configAssemblyNameString = new ConfigString("CustomCryptoAssemblyName", "");
                ConfigString configClassNameString = new ConfigString("CustomCryptoClassName", "");
                if (!string.IsNullOrEmpty(configAssemblyNameString.Value()) && !string.IsNullOrEmpty(configClassNameString.Value()))
                {

                    // LoadFrom treats the configured value as a path to an assembly. A missing
                    // file surfaces as FileNotFoundException, which is caught below.
                    var DLL = System.Reflection.Assembly.LoadFrom(configAssemblyNameString.Value());
                    // GetType is called with throwOnError and ignoreCase both true, so an unknown
                    // name throws TypeLoadException instead of returning null, and a name that
                    // differs only in case is still found. CreateInstance below searches
                    // case-sensitively, so such a name yields null and reaches the null branch.
                    if (DLL.GetType(configClassNameString.Value(), true, true) != null)
                    {
                        object ClassObject = DLL.CreateInstance(configClassNameString.Value());
                        if (ClassObject is ICustomCrypto)
                        {
                            ICustomCrypto CustomCryptoObject = (ICustomCrypto)ClassObject;
                            Logger.Info("Successfully loaded CustomCrypto DLL.");
                            // The class is loaded and instantiated anew on every call, so
                            // decrypting the username and the password each triggers a separate
                            // load and construction.
                            returnValue = CustomCryptoObject.Decrypt(_encryptedText);

                        }
                        else
                        {
                            if(ClassObject != null)
                            {
                                throw new ApplicationException("wrong class type: " + ClassObject.GetType().ToString());
                            }
                            else
                            {
                                throw new ApplicationException("wrong class type: null");
                            }
                            
                        }

                    }
                    else
                    {
                        throw new ApplicationException("Missing " + configClassNameString.Value());
                    }
                }
                else
                {
                    returnValue = CryptoEngine.Decrypt(_encryptedText);
                }
            }
            catch (System.IO.FileNotFoundException e)
            {
                Logger.Warn("An Exception (FileNotFoundException) was caught while creating the CustomCrypto instance!", e);
            }
            catch (ArgumentNullException e)
            {
                Logger.Warn("An Exception (ArgumentNullException) was caught while creating the CustomCrypto instance!", e);
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                Logger.Warn("An Exception (TargetInvocationException) was caught while creating the CustomCrypto instance!", e);
            }
            catch (TypeLoadException e)
            {
                Logger.Warn("An Exception (TypeLoadException) was caught while creating the CustomCrypto instance!", e);
            }
            catch (Exception e)
            {
                // The ApplicationExceptions thrown above also land here, so no exception leaves
                // this method and the caller sees only the empty returnValue.
                Logger.Warn("An Exception (Exception) was caught while creating the CustomCrypto instance!", e);
            }
            return returnValue;
        }
    }
}

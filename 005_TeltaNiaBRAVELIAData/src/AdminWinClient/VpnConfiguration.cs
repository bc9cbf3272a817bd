/*
 * Holds the settings for running a VPN open script and a VPN close script: a profile, credentials,
 * wait times around each script, and optional signer-certificate checks for those scripts. It
 * converts between three forms. Implicit conversions build an instance from either of two service
 * response types. Serialize writes the fields into a fresh XML document keyed by ContainerKey, and
 * can also pass that text to an ICryptoEngine's Encrypt. DeSerialize reverses this, decrypting
 * first either through an ICustomCrypto class named in configuration or through the given engine.
 * In every conversion and serialization path the four signer fields carry values only while
 * VerifyFileSigningOfCommandLineScripts is true and are blanked or cleared otherwise; exceptions
 * while decrypting are logged and end in a null result.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using TeltaNia.Common.Logging;
using TeltaNia.Common.Config;
using TeltaNia.Common.Util;
using TeltaNia.Crypto.Contract.Constants;
using TeltaNia.Crypto.Contract.Interface;
using TeltaNia.Crypto.CryptoInterface;


namespace TeltaNia.BRAVELIA.Data.AdminWinClient
{
    public class VpnConfiguration
    {
        /// <summary>
        /// Used only by the DeSerialize overload that decrypts, to report a loaded custom crypto
        /// class and any exception it catches.
        /// </summary>
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(VpnConfiguration));

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _vpnProfile;

        /// <summary>
        /// Username and password carry the Rendering Hide marker in addition to the debugger hiding
        /// shared by every field; their properties carry it too.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), Rendering(RenderingInstruction.Hide)]
        private string _vpnUsername;

        [DebuggerBrowsable(DebuggerBrowsableState.Never), Rendering(RenderingInstruction.Hide)]
        private string _vpnPassword;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _vpnCloseScript;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _secondsToWaitBeforeVpnClose;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _secondsToWaitOnExecuteVpnClose;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _secondsToWaitAfterVpnClose;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _vpnOpenScript;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _secondsToWaitBeforeVpnOpen;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _secondsToWaitOnExecuteVpnOpen;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _secondsToWaitAfterVpnOpen;

        /// <summary>
        /// When false, the conversions, Serialize and DeSerialize keep the four signer fields below
        /// empty.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _verifyFileSigningOfCommandLineScripts;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _signerCertificateRevocationMode;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _signerCertificateRevocationFlag;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _signerCertificateVerificationFlags;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _signerCertificateThumbprint;

        public override string
            ToString()
        {
            // Formatting is handed to ToStringSupport, which receives the whole instance.
            var toStringSupport = new ToStringSupport();
            return toStringSupport.ToString(this);
        }

        /// <summary>
        /// This response type has no signing data, so the result always has verification off and
        /// every signer field set to the empty string.
        /// </summary>
        public static implicit operator VpnConfiguration(OpenService.DWindowsClientGetResetPasswordData_Down operationData)
        {
            return new VpnConfiguration
            {
                SecondsToWaitAfterVpnClose = operationData.VpnCloseWaitAfter,
                SecondsToWaitAfterVpnOpen = operationData.VpnOpenWaitAfter,
                SecondsToWaitBeforeVpnClose = operationData.VpnCloseWaitBefore,
                SecondsToWaitBeforeVpnOpen = operationData.VpnOpenWaitBefore,
                SecondsToWaitOnExecuteVpnClose = operationData.VpnCloseWaitOn,
                SecondsToWaitOnExecuteVpnOpen = operationData.VpnOpenWaitOn,
                VpnCloseScript = operationData.VpnCloseScript,
                VpnOpenScript = operationData.VpnOpenScript,
                VpnPassword = operationData.VpnPassword,
                VpnProfile = operationData.VpnProfile,
                VpnUsername = operationData.VpnUsername,
                VerifyFileSigningOfCommandLineScripts = false,
                SignerCertificateRevocationMode = "",
                SignerCertificateRevocationFlag = "",
                SignerCertificateVerificationFlags = "",
                SignerCertificateThumbprint = "",
            };
        }

        /// <summary>
        /// Same field mapping as the other conversion, but this response type carries signing
        /// settings, which are taken over conditionally below.
        /// </summary>
        public static implicit operator VpnConfiguration(OpenService.DWindowsClientGetResetPasswordData_Down2 operationData)
        {
            var tReturn = new VpnConfiguration();

            tReturn.SecondsToWaitAfterVpnClose = operationData.VpnCloseWaitAfter;
            tReturn.SecondsToWaitAfterVpnOpen = operationData.VpnOpenWaitAfter;
            tReturn.SecondsToWaitBeforeVpnClose = operationData.VpnCloseWaitBefore;
            tReturn.SecondsToWaitBeforeVpnOpen = operationData.VpnOpenWaitBefore;
            tReturn.SecondsToWaitOnExecuteVpnClose = operationData.VpnCloseWaitOn;
            tReturn.SecondsToWaitOnExecuteVpnOpen = operationData.VpnOpenWaitOn;
            tReturn.VpnCloseScript = operationData.VpnCloseScript;
            tReturn.VpnOpenScript = operationData.VpnOpenScript;
            tReturn.VpnPassword = operationData.VpnPassword;
            tReturn.VpnProfile = operationData.VpnProfile;
            tReturn.VpnUsername = operationData.VpnUsername;

            // Signer values are copied only together with a true flag; with a false flag they are
            // overwritten with empty strings, so a disabled check never carries certificate
            // settings along.
            if (operationData.VerifyFileSigningOfCommandLineScripts)
            {
                tReturn.VerifyFileSigningOfCommandLineScripts = true;
                tReturn.SignerCertificateRevocationMode = operationData.SignerCertificateRevocationMode;
                tReturn.SignerCertificateRevocationFlag = operationData.SignerCertificateRevocationFlag;
                tReturn.SignerCertificateVerificationFlags = operationData.SignerCertificateVerificationFlags;
                tReturn.SignerCertificateThumbprint = operationData.SignerCertificateThumbprint;
            }
            else
            {
                tReturn.VerifyFileSigningOfCommandLineScripts = false;
                tReturn.SignerCertificateRevocationMode = "";
                tReturn.SignerCertificateRevocationFlag = "";
                tReturn.SignerCertificateVerificationFlags = "";
                tReturn.SignerCertificateThumbprint = "";
            }

            return tReturn;
        }

        public string
            Serialize()
        {
            // Each call starts from a new, empty root element named VpnConfiguration, so the
            // output holds exactly the entries set below.
            var xpu = new XmlPropertyUtil(string.Format("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<{0} xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></{0}>", "VpnConfiguration"), false);
            xpu.Set(ContainerKey.SecondsToWaitAfterVpnClose, SecondsToWaitAfterVpnClose);
            xpu.Set(ContainerKey.SecondsToWaitAfterVpnOpen, SecondsToWaitAfterVpnOpen);
            xpu.Set(ContainerKey.SecondsToWaitBeforeVpnClose, SecondsToWaitBeforeVpnClose);
            xpu.Set(ContainerKey.SecondsToWaitBeforeVpnOpen, SecondsToWaitBeforeVpnOpen);
            xpu.Set(ContainerKey.SecondsToWaitOnExecuteVpnClose, SecondsToWaitOnExecuteVpnClose);
            xpu.Set(ContainerKey.SecondsToWaitOnExecuteVpnOpen, SecondsToWaitOnExecuteVpnOpen);
            xpu.Set(ContainerKey.VpnCloseScript, VpnCloseScript);
            xpu.Set(ContainerKey.VpnOpenScript, VpnOpenScript);
            // Password and username are set like every other field; only the overload taking an
            // ICryptoEngine passes the resulting text to Encrypt.
            xpu.Set(ContainerKey.VpnPassword, VpnPassword);
            xpu.Set(ContainerKey.VpnProfile, VpnProfile);
            xpu.Set(ContainerKey.VpnUsername, VpnUsername);
            // Mirrors the conversions: signer entries are written only when verification is on.
            if (VerifyFileSigningOfCommandLineScripts)
            {
                xpu.Set(ContainerKey.VerifyFileSigningOfCommandLineScripts, true);
                xpu.Set(ContainerKey.SignerCertificateRevocationMode, SignerCertificateRevocationMode);
                xpu.Set(ContainerKey.SignerCertificateRevocationFlag, SignerCertificateRevocationFlag);
                xpu.Set(ContainerKey.SignerCertificateVerificationFlags, SignerCertificateVerificationFlags);
                xpu.Set(ContainerKey.SignerCertificateThumbprint, SignerCertificateThumbprint);
            }
            else
            {
                // With verification off, the flag is written as false and the four signer keys are
                // cleared instead of being written as empty values.
                xpu.Set(ContainerKey.VerifyFileSigningOfCommandLineScripts, false);
                xpu.Clear(ContainerKey.SignerCertificateRevocationMode);
                xpu.Clear(ContainerKey.SignerCertificateRevocationFlag);
                xpu.Clear(ContainerKey.SignerCertificateVerificationFlags);
                xpu.Clear(ContainerKey.SignerCertificateThumbprint);
            }
            return xpu.ToString();
        }

        public string
            Serialize(ICryptoEngine _CryptoEngine)
        {
            var tSerialize = Serialize();
            // The plain XML text from Serialize goes to the engine's Encrypt along with a fixed
            // VersionCode constant; the caller receives the encrypted string.
            return _CryptoEngine.Encrypt(tSerialize, VersionCode.Version2016V1);
        }

        public static VpnConfiguration
            DeSerialize(string _SerializedObject)
        {
            var toReturn = new VpnConfiguration();
            // The eleven Get calls for the basic fields below ignore Get's return value and write
            // straight into the backing fields, bypassing the property setters.
            var xpu = new XmlPropertyUtil(_SerializedObject, false)
            {
                ThrowExceptionAtFail = false,
                TreatEmptyAsNull = false,
            };

            xpu.Get<Int32>(ContainerKey.SecondsToWaitAfterVpnClose, out toReturn._secondsToWaitAfterVpnClose);
            xpu.Get<Int32>(ContainerKey.SecondsToWaitAfterVpnOpen, out toReturn._secondsToWaitAfterVpnOpen);
            xpu.Get<Int32>(ContainerKey.SecondsToWaitBeforeVpnClose, out toReturn._secondsToWaitBeforeVpnClose);
            xpu.Get<Int32>(ContainerKey.SecondsToWaitBeforeVpnOpen, out toReturn._secondsToWaitBeforeVpnOpen);
            xpu.Get<Int32>(ContainerKey.SecondsToWaitOnExecuteVpnClose, out toReturn._secondsToWaitOnExecuteVpnClose);
            xpu.Get<Int32>(ContainerKey.SecondsToWaitOnExecuteVpnOpen, out toReturn._secondsToWaitOnExecuteVpnOpen);
            xpu.Get<String>(ContainerKey.VpnCloseScript, out toReturn._vpnCloseScript);
            xpu.Get<String>(ContainerKey.VpnOpenScript, out toReturn._vpnOpenScript);
            xpu.Get<String>(ContainerKey.VpnPassword, out toReturn._vpnPassword);
            xpu.Get<String>(ContainerKey.VpnProfile, out toReturn._vpnProfile);
            xpu.Get<String>(ContainerKey.VpnUsername, out toReturn._vpnUsername);

            // The flag is first read as text and accepted only if it equals "True" ignoring case.
            // For example, stored "true" or "TRUE" enables the signer fields, while a missing
            // entry, an empty value, or "1" falls to the else branch.
            if (xpu.Get(ContainerKey.VerifyFileSigningOfCommandLineScripts, out string tVerifyFileSigningOfCommandLineScripts)
                && !string.IsNullOrEmpty(tVerifyFileSigningOfCommandLineScripts)
                && tVerifyFileSigningOfCommandLineScripts.Equals("True", StringComparison.OrdinalIgnoreCase))
            {
                // The flag is read a second time, now as a bool, and the signer strings follow;
                // these Get calls also ignore their return values.
                xpu.Get(ContainerKey.VerifyFileSigningOfCommandLineScripts, out toReturn._verifyFileSigningOfCommandLineScripts);
                xpu.Get(ContainerKey.SignerCertificateRevocationMode, out toReturn._signerCertificateRevocationMode);
                xpu.Get(ContainerKey.SignerCertificateRevocationFlag, out toReturn._signerCertificateRevocationFlag);
                xpu.Get(ContainerKey.SignerCertificateVerificationFlags, out toReturn._signerCertificateVerificationFlags);
                xpu.Get(ContainerKey.SignerCertificateThumbprint, out toReturn._signerCertificateThumbprint);
            }
            else
            {
                // Leaves the same state that Serialize writes for disabled verification: flag
                // false and all signer strings empty.
                toReturn._verifyFileSigningOfCommandLineScripts = false;
                toReturn._signerCertificateRevocationMode = "";
                toReturn._signerCertificateRevocationFlag = "";
                toReturn._signerCertificateVerificationFlags = "";
                toReturn._signerCertificateThumbprint = "";
            }


            return toReturn;
        }

        /// <summary>
        /// Decrypts the text and then parses it with the plain DeSerialize. If the two custom
        /// crypto configuration entries are set, a class loaded from an assembly decrypts the text
        /// instead of _CryptoEngine. Returns null when nothing usable was decrypted.
        /// </summary>
        public static VpnConfiguration
            DeSerialize(string _SerializedObject, ICryptoEngine _CryptoEngine)
        {
            // Stays empty unless a decrypt call fills it; the check after the try block turns
            // empty into a null return.
            var tDecryptedSerializedObject = string.Empty;

            try
            {
                // Both configuration entries default to the empty string. The custom path is taken
                // only when both are non-empty, and in that case _CryptoEngine is not used at all.
                var customCryptoAssemblyName = new ConfigString("CustomCryptoAssemblyName", "");
                var customCryptoClassName = new ConfigString("CustomCryptoClassName", "");
                if (!string.IsNullOrEmpty(customCryptoAssemblyName.Value()) && !string.IsNullOrEmpty(customCryptoClassName.Value()))
                {
                    // LoadFrom treats the configured value as an assembly path; a missing file
                    // raises FileNotFoundException, which is caught below and leads to a null
                    // result.
                    var myDLL = Assembly.LoadFrom(customCryptoAssemblyName.Value());
                    // GetType is called with throwOnError and ignoreCase both true, so an unknown
                    // class name raises TypeLoadException, which is also caught below.
                    if (myDLL.GetType(customCryptoClassName.Value(), true, true) != null)
                    {
                        // CreateInstance receives the configured name with its default lookup. A
                        // null result, or an object that does not implement ICustomCrypto, raises
                        // the ApplicationException below, whose message names the runtime type or
                        // says null.
                        object myObject = myDLL.CreateInstance(customCryptoClassName.Value());
                        if (myObject is ICustomCrypto)
                        {
                            var customCrypto = (ICustomCrypto) myObject;
                            Logger.Info("Successfully loaded CustomCrypto DLL.");
                            tDecryptedSerializedObject = customCrypto.Decrypt(_SerializedObject);
                        }
                        else
                        {
                            throw new ApplicationException("wrong class type: " + (myObject != null ? myObject.GetType().ToString() : "null"));
                        }
                    }
                    else
                    {
                        throw new ApplicationException("Missing " + customCryptoClassName.Value());
                    }
                }
                else
                {
                    // Without custom crypto configuration, the supplied engine decrypts into the
                    // out variable.
                    _CryptoEngine.Decrypt(_SerializedObject, out tDecryptedSerializedObject);
                }
            }
            catch (System.IO.FileNotFoundException e1) { Logger.Warn("An Exception (FileNotFoundException) was caught while creating the CustomCrypto instance!", e1); }
            catch (System.ArgumentNullException e2) { Logger.Warn("An Exception (ArgumentNullException) was caught while creating the CustomCrypto instance!", e2); }
            catch (System.Reflection.TargetInvocationException e3) { Logger.Warn("An Exception (TargetInvocationException) was caught while creating the CustomCrypto instance!", e3); }
            catch (System.TypeLoadException e4) { Logger.Warn("An Exception (TypeLoadException) was caught while creating the CustomCrypto instance!", e4); }
            catch (Exception e) { Logger.Warn("An Exception (Exception) was caught while creating the CustomCrypto instance!", e); }

            // Every exception from the try block is only logged as a warning: the specific types
            // first, then any other. Execution then continues here. Null or empty text returns
            // null; otherwise the text goes to the plain DeSerialize, whose exceptions are not
            // caught here.
            if (!string.IsNullOrEmpty(tDecryptedSerializedObject))
            {
                return DeSerialize(tDecryptedSerializedObject);
            }

            return null;
        }

        /// <summary>
        /// This and the following properties only read and write their backing fields, with no
        /// checks. Setting them directly can leave signer values in place while verification is
        /// off; Serialize still clears those values on output.
        /// </summary>
        public string
            VpnProfile
        {
            [DebuggerStepThrough]
            get { return _vpnProfile; }

            [DebuggerStepThrough]
            set { _vpnProfile = value; }
        }

        [Rendering(RenderingInstruction.Hide)]
        public string
            VpnUsername
        {
            [DebuggerStepThrough]
            get { return _vpnUsername; }

            [DebuggerStepThrough]
            set { _vpnUsername = value; }
        }

        [Rendering(RenderingInstruction.Hide)]
        public string
            VpnPassword
        {
            [DebuggerStepThrough]
            get { return _vpnPassword; }

            [DebuggerStepThrough]
            set { _vpnPassword = value; }
        }

        public string
            VpnCloseScript
        {
            [DebuggerStepThrough]
            get { return _vpnCloseScript; }

            [DebuggerStepThrough]
            set { _vpnCloseScript = value; }
        }

        public int
            SecondsToWaitBeforeVpnClose
        {
            [DebuggerStepThrough]
            get { return _secondsToWaitBeforeVpnClose; }

            [DebuggerStepThrough]
            set { _secondsToWaitBeforeVpnClose = value; }
        }

        public int
            SecondsToWaitOnExecuteVpnClose
        {
            [DebuggerStepThrough]
            get { return _secondsToWaitOnExecuteVpnClose; }

            [DebuggerStepThrough]
            set { _secondsToWaitOnExecuteVpnClose = value; }
        }

        public int
            SecondsToWaitAfterVpnClose
        {
            [DebuggerStepThrough]
            get { return _secondsToWaitAfterVpnClose; }

            [DebuggerStepThrough]
            set { _secondsToWaitAfterVpnClose = value; }
        }

        public string
            VpnOpenScript
        {
            [DebuggerStepThrough]
            get { return _vpnOpenScript; }

            [DebuggerStepThrough]
            set { _vpnOpenScript = value; }
        }

        public int
            SecondsToWaitBeforeVpnOpen
        {
            [DebuggerStepThrough]
            get { return _secondsToWaitBeforeVpnOpen; }

            [DebuggerStepThrough]
            set { _secondsToWaitBeforeVpnOpen = value; }
        }

        public int
            SecondsToWaitOnExecuteVpnOpen
        {
            [DebuggerStepThrough]
            get { return _secondsToWaitOnExecuteVpnOpen; }

            [DebuggerStepThrough]
            set { _secondsToWaitOnExecuteVpnOpen = value; }
        }

        public int
            SecondsToWaitAfterVpnOpen
        {
            [DebuggerStepThrough]
            get { return _secondsToWaitAfterVpnOpen; }

            [DebuggerStepThrough]
            set { _secondsToWaitAfterVpnOpen = value; }
        }

        /// <summary>
        /// Decides whether Serialize writes or clears the four signer properties that follow.
        /// </summary>
        public bool VerifyFileSigningOfCommandLineScripts
        {
            [DebuggerStepThrough]
            get { return _verifyFileSigningOfCommandLineScripts; }

            [DebuggerStepThrough]
            set { _verifyFileSigningOfCommandLineScripts = value; }
        }

        public string SignerCertificateRevocationMode
        {
            [DebuggerStepThrough]
            get { return _signerCertificateRevocationMode; }

            [DebuggerStepThrough]
            set { _signerCertificateRevocationMode = value; }
        }

        public string SignerCertificateRevocationFlag
        {
            [DebuggerStepThrough]
            get { return _signerCertificateRevocationFlag; }

            [DebuggerStepThrough]
            set { _signerCertificateRevocationFlag = value; }
        }

        public string SignerCertificateVerificationFlags
        {
            [DebuggerStepThrough]
            get { return _signerCertificateVerificationFlags; }

            [DebuggerStepThrough]
            set { _signerCertificateVerificationFlags = value; }
        }

        public string SignerCertificateThumbprint
        {
            [DebuggerStepThrough]
            get { return _signerCertificateThumbprint; }

            [DebuggerStepThrough]
            set { _signerCertificateThumbprint = value; }
        }

        /// <summary>
        /// Serialize and both DeSerialize paths address every XML entry through these members, so
        /// each field must keep using the same member on both sides.
        /// </summary>
        private enum ContainerKey
        {
            SecondsToWaitAfterVpnClose = 1,
            SecondsToWaitAfterVpnOpen = 2,
            SecondsToWaitBeforeVpnClose = 3,
            SecondsToWaitBeforeVpnOpen = 4,
            SecondsToWaitOnExecuteVpnClose = 5,
            SecondsToWaitOnExecuteVpnOpen = 6,
            VpnCloseScript = 7,
            VpnOpenScript = 8,
            VpnPassword = 9,
            VpnProfile = 10,
            VpnUsername = 11,
            /// <summary>
            /// Always written by Serialize, as true or false; DeSerialize treats a missing or
            /// non-"True" value as false.
            /// </summary>
            VerifyFileSigningOfCommandLineScripts = 50,
            /// <summary>
            /// These four entries hold real values only when verification is on; otherwise
            /// Serialize clears them and DeSerialize does not read them.
            /// </summary>
            SignerCertificateRevocationMode = 51,
            SignerCertificateRevocationFlag = 52,
            SignerCertificateVerificationFlags = 53,
            SignerCertificateThumbprint = 54,
        }
    }
}

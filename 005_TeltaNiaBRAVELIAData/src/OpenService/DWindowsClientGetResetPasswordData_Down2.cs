/*
 * Extends the reset-password response payload with an opt-in block of script signature-checking
 * settings: a flag plus four signer certificate strings. Serialize starts from the XML the base
 * class builds under this type's element name, then adds or clears that block depending on the
 * flag, and the crypto overload encrypts the result. DeSerialize picks how OperationStatus is
 * encoded from a configured format version and fills the inherited fields. It reads the signer
 * block only when the stored flag is the text "True", and otherwise resets it to false and empty
 * strings. The decrypting overload passes the plain XML to the static DeSerialize.
 */
using TeltaNia.Common.Config;
using TeltaNia.Common.Util;
using System;

namespace TeltaNia.BRAVELIA.Data.OpenService {
    public class DWindowsClientGetResetPasswordData_Down2 : DWindowsClientGetResetPasswordData_Down {
        /// <summary>
        /// Gate for the four signer fields below: Serialize writes them only while this is true,
        /// and DeSerialize fills them only when the payload's flag reads "True".
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool zVerifyFileSigningOfCommandLineScripts;
        /// <summary>
        /// Signer setting kept as a plain string and passed through unchanged; when the flag is
        /// off, DeSerialize sets it to an empty string, not null.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        protected string zSignerCertificateRevocationMode;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        protected string zSignerCertificateRevocationFlag;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        protected string zSignerCertificateVerificationFlags;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        protected string zSignerCertificateThumbprint;

        /// <summary>
        /// Both XmlPropertyUtil switches are turned off before any Set or Clear, so the calls below
        /// run under the same settings DeSerialize uses.
        /// </summary>
        public string Serialize() {
            var fieldMap = new XmlPropertyUtil(Serialize("DWindowsClientGetResetPasswordData_Down2"));
            fieldMap.ThrowExceptionAtFail = false;
            fieldMap.TreatEmptyAsNull = false;

            // When signing is off, the flag is still written as false and the four signer keys are
            // cleared, so the output carries no leftover signer values from the base XML.
            if (VerifyFileSigningOfCommandLineScripts) {
                fieldMap.Set(ContainerKey.VerifyFileSigningOfCommandLineScripts, true);
                fieldMap.Set(ContainerKey.SignerCertificateRevocationMode, SignerCertificateRevocationMode);
                fieldMap.Set(ContainerKey.SignerCertificateRevocationFlag, SignerCertificateRevocationFlag);
                fieldMap.Set(ContainerKey.SignerCertificateVerificationFlags, SignerCertificateVerificationFlags);
                fieldMap.Set(ContainerKey.SignerCertificateThumbprint, SignerCertificateThumbprint);
            }
            else {
                fieldMap.Set(ContainerKey.VerifyFileSigningOfCommandLineScripts, false);
                fieldMap.Clear(ContainerKey.SignerCertificateRevocationMode);
                fieldMap.Clear(ContainerKey.SignerCertificateRevocationFlag);
                fieldMap.Clear(ContainerKey.SignerCertificateVerificationFlags);
                fieldMap.Clear(ContainerKey.SignerCertificateThumbprint);
            }
            return fieldMap.ToString();
        }

        /// <summary>
        /// Encrypts the output of the parameterless Serialize with the RSA version code.
        /// </summary>
        public string Serialize(TeltaNia.Crypto.Contract.Interface.ICryptoEngine _CryptoEngine, int formatVersion) {
            var serializedString = Serialize();
            return _CryptoEngine.Encrypt(serializedString, Crypto.Contract.Constants.VersionCode.RSA);
        }

        /// <summary>
        /// Builds a fresh instance from XML; the signing block at the end depends on the flag read
        /// from the same map.
        /// </summary>
        public static DWindowsClientGetResetPasswordData_Down2 DeSerialize(string _SerializedObject) {
            var retVal = new DWindowsClientGetResetPasswordData_Down2();
            var fieldMap = new XmlPropertyUtil(_SerializedObject);
            fieldMap.ThrowExceptionAtFail = false;
            fieldMap.TreatEmptyAsNull = false;

            // The format version lookup falls through three levels: the company webservices
            // database setting, then the app config setting, then 2. Each ConfigInteger also
            // carries 2 as its own default, and an exception at one level moves on to the next.
            int xmlformatversion = 2;
            try {
                xmlformatversion = new ConfigInteger("WindowsClient_GetResetPasswordDataDown_XmlFormatVersion", 2, ConfigBase.ConfigSource.DatabaseCompanyWebservices).Value();
            }
            catch {
                try {
                    xmlformatversion = new ConfigInteger("GetResetPasswordDataDown_XmlFormatVersion", 2, ConfigBase.ConfigSource.AppConfig).Value();
                }
                catch {
                    xmlformatversion = 2;
                }
            }

            // Version 1 reads OperationStatus as a typed value, while 2 or higher reads it as text
            // and parses it by member name with case ignored, so one name in any letter case maps
            // to the same member. A version of 0 or below takes neither branch and leaves
            // OperationStatus at its default.
            if (xmlformatversion == 1) {
                OperationStatus status;
                fieldMap.Get<OperationStatus>(ContainerKey.OperationStatus, out status);
                retVal.OperationStatus = status;
            }
            else if (xmlformatversion >= 2) {
                string opstatus;
                fieldMap.Get(ContainerKey.OperationStatus, out opstatus);
                retVal.OperationStatus = (OperationStatus)Enum.Parse(typeof(OperationStatus), opstatus, true);
            }

            // Inherited fields are written straight into retVal through out parameters, bypassing
            // any property setters.
            fieldMap.Get(ContainerKey.Domain, out retVal.zDomain);
            fieldMap.Get(ContainerKey.DomainControllerData, out retVal.zDomainControllerData);
            fieldMap.Get(ContainerKey.EncryptedPassword, out retVal.zEncryptedPassword);
            fieldMap.Get(ContainerKey.ImpersonationRetryCount, out retVal.zImpersonationRetryCount);
            fieldMap.Get(ContainerKey.ImpersonationWaitAfter, out retVal.zImpersonationWaitAfter);
            fieldMap.Get(ContainerKey.ImpersonationWaitBefore, out retVal.zImpersonationWaitBefore);
            fieldMap.Get(ContainerKey.ImpersonationWaitBetweenRetries, out retVal.zImpersonationWaitBetweenRetries);
            fieldMap.Get(ContainerKey.InitialTrackname, out retVal.zInitialTrackname);
            fieldMap.Get(ContainerKey.PasswordSource, out retVal.zPasswordSource);
            fieldMap.Get(ContainerKey.UserID, out retVal.zUserID);
            fieldMap.Get(ContainerKey.VpnAllowed, out retVal.zVpnAllowed);
            fieldMap.Get(ContainerKey.VpnCloseScript, out retVal.zVpnCloseScript);
            fieldMap.Get(ContainerKey.VpnCloseWaitAfter, out retVal.zVpnCloseWaitAfter);
            fieldMap.Get(ContainerKey.VpnCloseWaitBefore, out retVal.zVpnCloseWaitBefore);
            fieldMap.Get(ContainerKey.VpnCloseWaitOn, out retVal.zVpnCloseWaitOn);
            fieldMap.Get(ContainerKey.VpnEnabled, out retVal.zVpnEnabled);
            fieldMap.Get(ContainerKey.VpnLicensed, out retVal.zVpnLicensed);
            fieldMap.Get(ContainerKey.VpnOpenScript, out retVal.zVpnOpenScript);
            fieldMap.Get(ContainerKey.VpnOpenWaitAfter, out retVal.zVpnOpenWaitAfter);
            fieldMap.Get(ContainerKey.VpnOpenWaitBefore, out retVal.zVpnOpenWaitBefore);
            fieldMap.Get(ContainerKey.VpnOpenWaitOn, out retVal.zVpnOpenWaitOn);
            fieldMap.Get(ContainerKey.VpnPassword, out retVal.zVpnPassword);
            fieldMap.Get(ContainerKey.VpnProfile, out retVal.zVpnProfile);
            fieldMap.Get(ContainerKey.VpnUsername, out retVal.zVpnUsername);
            fieldMap.Get(ContainerKey.WCSessionInfoGUID, out retVal.zWCSessionInfoGUID);
            fieldMap.Get(ContainerKey.WCSessionInfoHostname, out retVal.zWCSessionInfoHostname);
            fieldMap.Get(ContainerKey.WCSessionInfoTimestamp, out retVal.zWCSessionInfoTimestamp);

            // The flag is first read as text so that only a case-insensitive "True" opens the
            // block: "true" and "TRUE" pass, while a missing key, an empty value or "1" fall to
            // the else branch. Only then is it read again as a bool, together with the four signer
            // strings.
            string verifyFileSigning;
            if (fieldMap.Get(ContainerKey.VerifyFileSigningOfCommandLineScripts, out verifyFileSigning) && !string.IsNullOrEmpty(verifyFileSigning) && verifyFileSigning.Equals("True", StringComparison.OrdinalIgnoreCase)) {
                fieldMap.Get(ContainerKey.VerifyFileSigningOfCommandLineScripts, out retVal.zVerifyFileSigningOfCommandLineScripts);
                fieldMap.Get(ContainerKey.SignerCertificateRevocationMode, out retVal.zSignerCertificateRevocationMode);
                fieldMap.Get(ContainerKey.SignerCertificateRevocationFlag, out retVal.zSignerCertificateRevocationFlag);
                fieldMap.Get(ContainerKey.SignerCertificateVerificationFlags, out retVal.zSignerCertificateVerificationFlags);
                fieldMap.Get(ContainerKey.SignerCertificateThumbprint, out retVal.zSignerCertificateThumbprint);
            }
            else {
                // Resets to false and empty strings so the signer properties never come back null
                // from this branch.
                retVal.zVerifyFileSigningOfCommandLineScripts = false;
                retVal.zSignerCertificateRevocationMode = "";
                retVal.zSignerCertificateRevocationFlag = "";
                retVal.zSignerCertificateVerificationFlags = "";
                retVal.zSignerCertificateThumbprint = "";
            }
            return retVal;
        }

        /// <summary>
        /// Decrypts the payload into plain XML and returns a new object from the static
        /// DeSerialize; the instance this is called on is left unchanged.
        /// </summary>
        public DWindowsClientGetResetPasswordData_Down2 DeSerialize(string _SerializedObject, TeltaNia.Crypto.Contract.Interface.ICryptoEngine _CryptoEngine) {
            string serializedString;
            _CryptoEngine.Decrypt(_SerializedObject, out serializedString);
            return DeSerialize(serializedString);
        }

        public bool VerifyFileSigningOfCommandLineScripts {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return this.zVerifyFileSigningOfCommandLineScripts;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                this.zVerifyFileSigningOfCommandLineScripts = value;
            }
        }

        public string SignerCertificateRevocationMode {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return this.zSignerCertificateRevocationMode;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                this.zSignerCertificateRevocationMode = value;
            }
        }

        public string SignerCertificateRevocationFlag {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return this.zSignerCertificateRevocationFlag;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                this.zSignerCertificateRevocationFlag = value;
            }
        }

        public string SignerCertificateVerificationFlags {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return this.zSignerCertificateVerificationFlags;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                this.zSignerCertificateVerificationFlags = value;
            }
        }

        public string SignerCertificateThumbprint {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return this.zSignerCertificateThumbprint;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                this.zSignerCertificateThumbprint = value;
            }
        }

        /// <summary>
        /// Leaves every field at its default; DeSerialize starts from this and overwrites what the
        /// payload supplies.
        /// </summary>
        public DWindowsClientGetResetPasswordData_Down2() {
        }
    }
}

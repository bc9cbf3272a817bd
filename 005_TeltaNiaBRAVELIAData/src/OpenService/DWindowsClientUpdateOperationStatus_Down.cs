/*
 * Carries an operation status reply for a client session: the status plus the session GUID,
 * hostname and timestamp. Serialize writes the status in a shape chosen by a configured format
 * version, and the crypto overload encrypts the XML. DeSerialize, called directly or after
 * decryption, reads the status as text and parses it by name. The OperationStatus setter rejects
 * any value that is not a defined enum member, and DeSerialize goes through that setter.
 */
using TeltaNia.Common.Config;
using TeltaNia.Common.Util;
using System;
using TeltaNia.Crypto.Contract.Interface;

namespace TeltaNia.BRAVELIA.Data.OpenService {

    public class DWindowsClientUpdateOperationStatus_Down {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private OperationStatus zOperationStatus;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zWCSessionInfoHostname;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.DateTime zWCSessionInfoTimestamp;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zWCSessionInfoGUID;

        public string Serialize() {
            var fieldMap = new XmlPropertyUtil(string.Format("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<{0} xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></{0}>", "DWindowsClientUpdateOperationStatus_Down"));
            fieldMap.ThrowExceptionAtFail = false;
            fieldMap.TreatEmptyAsNull = false;

            // The format version comes only from the company webservices database setting, with 2
            // as its default; there is no app config level here, unlike the reset-password
            // response reader.
            int xmlformatversion = new ConfigInteger("WindowsClient_UpdateOperationStatus_XmlFormatVersion", 2, ConfigBase.ConfigSource.DatabaseCompanyWebservices).Value();
            // Version 1 writes the enum as a typed value; any other number, including 0 or a
            // negative, writes the member name from ToString.
            if (xmlformatversion == 1) {
                fieldMap.Set<OperationStatus>(ContainerKey.OperationStatus, this.OperationStatus);
            }
            else {
                fieldMap.Set(ContainerKey.OperationStatus, this.OperationStatus.ToString());
            }

            fieldMap.Set(ContainerKey.WCSessionInfoGUID, WCSessionInfoGUID);
            fieldMap.Set(ContainerKey.WCSessionInfoHostname, WCSessionInfoHostname);
            fieldMap.Set(ContainerKey.WCSessionInfoTimestamp, WCSessionInfoTimestamp);
            return fieldMap.ToString();
        }

        /// <summary>
        /// Encrypts the XML with the RSA version code.
        /// </summary>
        public string Serialize(ICryptoEngine _CryptoEngine) {
            var serializedString = Serialize();
            return _CryptoEngine.Encrypt(serializedString, Crypto.Contract.Constants.VersionCode.RSA);
        }

        public static DWindowsClientUpdateOperationStatus_Down DeSerialize(string _SerializedObject) {
            var retVal = new DWindowsClientUpdateOperationStatus_Down();
            var fieldMap = new XmlPropertyUtil(_SerializedObject) { ThrowExceptionAtFail = false, TreatEmptyAsNull = false };
            // Reads the status as text whatever the format version and parses it with case
            // ignored. Enum.Parse also accepts a numeric string: "3" becomes (OperationStatus)3,
            // and if 3 is not a defined member, the setter below throws
            // ArgumentOutOfRangeException.
            string opstatus;
            fieldMap.Get(ContainerKey.OperationStatus, out opstatus);
            retVal.OperationStatus = (OperationStatus)Enum.Parse(typeof(OperationStatus), opstatus, true);
            fieldMap.Get(ContainerKey.WCSessionInfoGUID, out retVal.zWCSessionInfoGUID);
            fieldMap.Get(ContainerKey.WCSessionInfoHostname, out retVal.zWCSessionInfoHostname);
            fieldMap.Get(ContainerKey.WCSessionInfoTimestamp, out retVal.zWCSessionInfoTimestamp);
            return retVal;
        }

        public static DWindowsClientUpdateOperationStatus_Down DeSerialize(string _SerializedObject, ICryptoEngine _CryptoEngine) {
            string serializedString;
            _CryptoEngine.Decrypt(_SerializedObject, out serializedString);
            return DeSerialize(serializedString);
        }

        /// <summary>
        /// Key names shared by Serialize and DeSerialize.
        /// </summary>
        enum ContainerKey { OperationStatus, WCSessionInfoGUID, WCSessionInfoHostname, WCSessionInfoTimestamp }

        public OperationStatus OperationStatus {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return this.zOperationStatus;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                // Enum.IsDefined checks the exact value, so an out-of-range number or a
                // combination of members is rejected and the field keeps its previous value.
                if (!Enum.IsDefined(typeof(OperationStatus), value)) {
                    throw new ArgumentOutOfRangeException("value", value, "Not a legal OperationStatus");
                }

                this.zOperationStatus = value;
            }
        }

        public string WCSessionInfoHostname {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return this.zWCSessionInfoHostname;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                this.zWCSessionInfoHostname = value;
            }
        }

        public System.DateTime WCSessionInfoTimestamp {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return this.zWCSessionInfoTimestamp;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                this.zWCSessionInfoTimestamp = value;
            }
        }

        public string WCSessionInfoGUID {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return this.zWCSessionInfoGUID;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                this.zWCSessionInfoGUID = value;
            }
        }
    }
}

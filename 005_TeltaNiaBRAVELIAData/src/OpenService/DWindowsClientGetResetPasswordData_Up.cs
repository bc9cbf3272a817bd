/*
 * Carries a client's session details as XML for a get-reset-password-data request: a timestamp
 * plus thirteen strings such as hostname, domain, tenant, language, time zone, IP address and
 * location. Serialize writes each property under a ContainerKey into a freshly built root element
 * named for this type, and the crypto overload encrypts that XML. DeSerialize reads the same keys
 * back into the private fields, and its crypto overload decrypts first. Both directions use one
 * ContainerKey set, so a payload written here is read back under matching keys.
 */
using TeltaNia.Common.Util;

namespace TeltaNia.BRAVELIA.Data.OpenService {

    public class DWindowsClientGetResetPasswordData_Up {
        /// <summary>
        /// The only non-string field; if never set it holds default(DateTime), which is
        /// DateTime.MinValue, and Serialize still writes that value.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.DateTime zWCSessionInfoTimestamp;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zWCSessionInfoGUID;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zWCSessionInfoType;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zWCSessionInfoHostname;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zWCSessionInfoDomainType;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zWCSessionInfoDomain;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zWCSessionInfoFullyQualifiedDomainName;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zWCSessionInfoAzureAdTenantId;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zWCSessionInfoAzureAdTenantName;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zWCSessionInfoLanguage;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zWCSessionInfoTimeZoneName;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zWCSessionInfoTimeZone;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zWCSessionInfoIPAddress;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zWCSessionInfoGeoLocation;

        /// <summary>
        /// Starts from a literal XML document holding a declaration and an empty root element, then
        /// sets all fourteen keys in enum order. Unlike DeSerialize, it leaves ThrowExceptionAtFail
        /// and TreatEmptyAsNull at XmlPropertyUtil's defaults, so changing those defaults affects
        /// writing here but not reading.
        /// </summary>
        public string Serialize() {
            // The format string fills both the opening and the closing tag from argument {0}, so
            // the root element name always matches the type name passed in.
            var fieldMap = new XmlPropertyUtil(string.Format("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<{0} xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></{0}>", "DWindowsClientGetResetPasswordData_Up"));
            // Each value is taken through its public getter; the getters hold no logic, so these
            // are the field values as they stand, null strings included.
            fieldMap.Set(ContainerKey.WCSessionInfoTimestamp, WCSessionInfoTimestamp);
            fieldMap.Set(ContainerKey.WCSessionInfoGUID, WCSessionInfoGUID);
            fieldMap.Set(ContainerKey.WCSessionInfoType, WCSessionInfoType);
            fieldMap.Set(ContainerKey.WCSessionInfoHostname, WCSessionInfoHostname);
            fieldMap.Set(ContainerKey.WCSessionInfoDomainType, WCSessionInfoDomainType);
            fieldMap.Set(ContainerKey.WCSessionInfoDomain, WCSessionInfoDomain);
            fieldMap.Set(ContainerKey.WCSessionInfoFullyQualifiedDomainName, WCSessionInfoFullyQualifiedDomainName);
            fieldMap.Set(ContainerKey.WCSessionInfoAzureAdTenantId, WCSessionInfoAzureAdTenantId);
            fieldMap.Set(ContainerKey.WCSessionInfoAzureAdTenantName, WCSessionInfoAzureAdTenantName);
            fieldMap.Set(ContainerKey.WCSessionInfoLanguage, WCSessionInfoLanguage);
            fieldMap.Set(ContainerKey.WCSessionInfoTimeZoneName, WCSessionInfoTimeZoneName);
            fieldMap.Set(ContainerKey.WCSessionInfoTimeZone, WCSessionInfoTimeZone);
            fieldMap.Set(ContainerKey.WCSessionInfoIPAddress, WCSessionInfoIPAddress);
            fieldMap.Set(ContainerKey.WCSessionInfoGeoLocation, WCSessionInfoGeoLocation);
            return fieldMap.ToString();
        }

        /// <summary>
        /// Encrypts the output of Serialize with the RSA version code; DeSerialize with the same
        /// engine reverses it.
        /// </summary>
        public string Serialize(TeltaNia.Crypto.Contract.Interface.ICryptoEngine _CryptoEngine) {
            var serializedString = Serialize();
            return _CryptoEngine.Encrypt(serializedString, Crypto.Contract.Constants.VersionCode.RSA);
        }

        /// <summary>
        /// Reads each key straight into the matching private field through out parameters. Both
        /// ThrowExceptionAtFail and TreatEmptyAsNull are switched off in the initializer before any
        /// Get runs.
        /// </summary>
        public static DWindowsClientGetResetPasswordData_Up DeSerialize(string _SerializedObject) {
            var retVal = new DWindowsClientGetResetPasswordData_Up();
            var fieldMap = new XmlPropertyUtil(_SerializedObject) { ThrowExceptionAtFail = false, TreatEmptyAsNull = false };
            // The timestamp is read as a DateTime and the rest as strings, matching the declared
            // field types.
            fieldMap.Get(ContainerKey.WCSessionInfoTimestamp, out retVal.zWCSessionInfoTimestamp);
            fieldMap.Get(ContainerKey.WCSessionInfoGUID, out retVal.zWCSessionInfoGUID);
            fieldMap.Get(ContainerKey.WCSessionInfoType, out retVal.zWCSessionInfoType);
            fieldMap.Get(ContainerKey.WCSessionInfoHostname, out retVal.zWCSessionInfoHostname);
            fieldMap.Get(ContainerKey.WCSessionInfoDomainType, out retVal.zWCSessionInfoDomainType);
            fieldMap.Get(ContainerKey.WCSessionInfoDomain, out retVal.zWCSessionInfoDomain);
            fieldMap.Get(ContainerKey.WCSessionInfoFullyQualifiedDomainName, out retVal.zWCSessionInfoFullyQualifiedDomainName);
            fieldMap.Get(ContainerKey.WCSessionInfoAzureAdTenantId, out retVal.zWCSessionInfoAzureAdTenantId);
            fieldMap.Get(ContainerKey.WCSessionInfoAzureAdTenantName, out retVal.zWCSessionInfoAzureAdTenantName);
            fieldMap.Get(ContainerKey.WCSessionInfoLanguage, out retVal.zWCSessionInfoLanguage);
            fieldMap.Get(ContainerKey.WCSessionInfoTimeZoneName, out retVal.zWCSessionInfoTimeZoneName);
            fieldMap.Get(ContainerKey.WCSessionInfoTimeZone, out retVal.zWCSessionInfoTimeZone);
            fieldMap.Get(ContainerKey.WCSessionInfoIPAddress, out retVal.zWCSessionInfoIPAddress);
            fieldMap.Get(ContainerKey.WCSessionInfoGeoLocation, out retVal.zWCSessionInfoGeoLocation);
            return retVal;
        }

        /// <summary>
        /// Decrypts into a local string, then parses it with the plain DeSerialize; this overload
        /// is static, so no instance is needed to call it.
        /// </summary>
        public static DWindowsClientGetResetPasswordData_Up DeSerialize(string _SerializedObject, TeltaNia.Crypto.Contract.Interface.ICryptoEngine _CryptoEngine) {
            string serializedString;
            _CryptoEngine.Decrypt(_SerializedObject, out serializedString);
            return DeSerialize(serializedString);
        }

        /// <summary>
        /// Private keys used by both Set and Get. Adding a session value means adding a member
        /// here, a field and a property, and a line in each of Serialize and DeSerialize, so that
        /// both directions stay in step.
        /// </summary>
        enum ContainerKey {
            WCSessionInfoTimestamp,
            WCSessionInfoGUID,
            WCSessionInfoType,
            WCSessionInfoHostname,
            WCSessionInfoDomainType,
            WCSessionInfoDomain,
            WCSessionInfoFullyQualifiedDomainName,
            WCSessionInfoAzureAdTenantId,
            WCSessionInfoAzureAdTenantName,
            WCSessionInfoLanguage,
            WCSessionInfoTimeZoneName,
            WCSessionInfoTimeZone,
            WCSessionInfoIPAddress,
            WCSessionInfoGeoLocation
        }

        /// <summary>
        /// Plain accessors follow; none validates or converts, so any value, null strings included,
        /// is stored and later passed to Set as is.
        /// </summary>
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

        /// <summary>
        /// Kept as a string rather than a Guid, so no format check happens on set or in
        /// DeSerialize.
        /// </summary>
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

        /// <summary>
        /// Free text; unlike OperationStatus in the update response type, no enum restricts it
        /// here.
        /// </summary>
        public string WCSessionInfoType {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return this.zWCSessionInfoType;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                this.zWCSessionInfoType = value;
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

        public string WCSessionInfoDomainType {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return this.zWCSessionInfoDomainType;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                this.zWCSessionInfoDomainType = value;
            }
        }

        public string WCSessionInfoDomain {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return this.zWCSessionInfoDomain;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                this.zWCSessionInfoDomain = value;
            }
        }

        public string WCSessionInfoFullyQualifiedDomainName {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return this.zWCSessionInfoFullyQualifiedDomainName;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                this.zWCSessionInfoFullyQualifiedDomainName = value;
            }
        }

        /// <summary>
        /// Stored as text like the GUID, with no format check.
        /// </summary>
        public string WCSessionInfoAzureAdTenantId {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return this.zWCSessionInfoAzureAdTenantId;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                this.zWCSessionInfoAzureAdTenantId = value;
            }
        }

        public string WCSessionInfoAzureAdTenantName {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return this.zWCSessionInfoAzureAdTenantName;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                this.zWCSessionInfoAzureAdTenantName = value;
            }
        }

        public string WCSessionInfoLanguage {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return this.zWCSessionInfoLanguage;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                this.zWCSessionInfoLanguage = value;
            }
        }

        public string WCSessionInfoTimeZoneName {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return this.zWCSessionInfoTimeZoneName;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                this.zWCSessionInfoTimeZoneName = value;
            }
        }

        public string WCSessionInfoTimeZone {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return this.zWCSessionInfoTimeZone;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                this.zWCSessionInfoTimeZone = value;
            }
        }

        /// <summary>
        /// Held as text; no address parsing takes place in this type.
        /// </summary>
        public string WCSessionInfoIPAddress {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return this.zWCSessionInfoIPAddress;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                this.zWCSessionInfoIPAddress = value;
            }
        }

        public string WCSessionInfoGeoLocation {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return this.zWCSessionInfoGeoLocation;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                this.zWCSessionInfoGeoLocation = value;
            }
        }

        /// <summary>
        /// Leaves every field at its default; DeSerialize starts from this instance and overwrites
        /// each field with what it reads.
        /// </summary>
        public DWindowsClientGetResetPasswordData_Up() {
        }
    }
}

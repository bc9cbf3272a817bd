namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    using System;

    /// <summary>
    /// Information to be accepted by Public or Private transactions for uploading information. This data will be saved from any transaction type and should allow
    /// detailed information to be saved, but meanwhile be tampered with by the uploader.
    /// Encrypting a copy of this data is the equivalent of the CommonSessionInfo data structure that the Windows Client sends.
    /// But, the CommonSessionInfo contains more information that is deemed safe for the Windows Client to upload, with the knowledge that this information should NOT be accepted by a public
    /// service (this data container) that involves a financial institution that is subject to privacy rules.
    /// </summary>
    public class DWindowsClientSessionInfo_Up
    {
        #region Embedded Event Log Transaction Support
        /// <summary>
        /// The member names here are the element names written by Serialize and read by
        /// DeSerialize, so renaming one breaks round trips with data already stored or sent.
        /// </summary>
        private enum ContainerKey
        {
            /// <summary>
            /// Date happened
            /// </summary>
            WCSessionInfoTimestamp,
            /// <summary>
            /// GUID for this session
            /// </summary>
            WCSessionInfoGUID,
            /// <summary>
            /// Type of container
            /// </summary>
            WCSessionInfoType,
            /// <summary>
            /// Client Hostname
            /// </summary>
            WCSessionInfoHostname,
            /// <summary>
            /// Client DomainType
            /// </summary>
            WCSessionInfoDomainType,
            /// <summary>
            /// Client Host domain
            /// </summary>
            WCSessionInfoDomain,
            /// <summary>
            /// Fully Qualified Domain Name of the user, if applicable.
            /// </summary>
            WCSessionInfoFullyQualifiedDomainName,
            /// <summary>
            /// Azure AD Tenant ID
            /// </summary>
            WCSessionInfoAzureAdTenantId,
            /// <summary>
            /// Azure AD Tenant Name
            /// </summary>
            WCSessionInfoAzureAdTenantName,
            /// <summary>
            /// Client Language
            /// </summary>
            WCSessionInfoLanguage,
            /// <summary>
            /// Client time zone
            /// </summary>
            WCSessionInfoTimeZoneName,
            /// <summary>
            /// Client GMT Formula
            /// </summary>
            WCSessionInfoTimeZone,
            /// <summary>
            /// Remote IP address, if known
            /// </summary>
            WCSessionInfoIPAddress,
            /// <summary>
            /// Position vs. the property order: the enum lists TimeZoneName before TimeZone; only
            /// names are used as keys, so reordering members does not change the stored data.
            /// </summary>
            WCSessionInfoGeoLocation,
        };

        #region Serialization

        /// <summary>
        /// Serialize the object for sending elsewhere
        /// </summary>
        /// <returns>Serialized object</returns>
        public string Serialize()
        {
            // The root element is named after this class, so DeSerialize expects a document with
            // that same root; renaming the class changes the stored format.
            TeltaNia.Common.Util.XmlPropertyUtil serializedObject = new TeltaNia.Common.Util.XmlPropertyUtil(
                string.Format(
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<{0} xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></{0}>",
                    nameof(DWindowsClientSessionInfo_Up)
                    ), false)
            { ThrowExceptionAtFail = false, TreatEmptyAsNull = false };

            // Failures do not throw because ThrowExceptionAtFail is false, so a value that cannot
            // be written is silently left out.
            serializedObject.Set(ContainerKey.WCSessionInfoTimestamp, this.WCSessionInfoTimestamp);
            serializedObject.Set(ContainerKey.WCSessionInfoGUID, this.WCSessionInfoGUID);
            serializedObject.Set(ContainerKey.WCSessionInfoType, this.WCSessionInfoType);
            serializedObject.Set(ContainerKey.WCSessionInfoHostname, this.WCSessionInfoHostname);
            serializedObject.Set(ContainerKey.WCSessionInfoDomainType, this.WCSessionInfoDomainType);
            serializedObject.Set(ContainerKey.WCSessionInfoDomain, this.WCSessionInfoDomain);
            serializedObject.Set(ContainerKey.WCSessionInfoFullyQualifiedDomainName, this.WCSessionInfoFullyQualifiedDomainName);
            // These two use the backing fields directly; the getters add no logic, so the written
            // values are the same as the property values.
            serializedObject.Set(ContainerKey.WCSessionInfoAzureAdTenantId, this.zWCSessionInfoAzureAdTenantId);
            serializedObject.Set(ContainerKey.WCSessionInfoAzureAdTenantName, this.zWCSessionInfoAzureAdTenantName);
            serializedObject.Set(ContainerKey.WCSessionInfoLanguage, this.WCSessionInfoLanguage);
            serializedObject.Set(ContainerKey.WCSessionInfoTimeZoneName, this.WCSessionInfoTimeZoneName);
            serializedObject.Set(ContainerKey.WCSessionInfoTimeZone, this.WCSessionInfoTimeZone);
            serializedObject.Set(ContainerKey.WCSessionInfoIPAddress, this.WCSessionInfoIPAddress);
            serializedObject.Set(ContainerKey.WCSessionInfoGeoLocation, this.WCSessionInfoGeoLocation);

            return serializedObject.ToString();
        }

        /// <summary>
        /// Serialize the object for sending elsewhere
        /// </summary>
        /// <param name="_CryptoEngine">Crypto engine</param>
        /// <returns>Serialized object</returns>
        public string Serialize(TeltaNia.Crypto.Contract.Interface.ICryptoEngine _CryptoEngine)
        {
            // Order matters: the plain XML is built first and only the finished string is
            // encrypted, so the receiver must decrypt before parsing.
            string serialized = Serialize();

            return _CryptoEngine.Encrypt(serialized);
        }

        /// <summary>
        /// Deserialize an object to create a new instance
        /// </summary>
        /// <param name="_SerializedObject">Serialized object from other instance</param>
        /// <returns>New instance of self</returns>
        public static DWindowsClientSessionInfo_Up DeSerialize(string _SerializedObject)
        {
            // Fields not found in the input keep their defaults: null for strings and
            // DateTime.MinValue for the timestamp.
            DWindowsClientSessionInfo_Up newInst = new DWindowsClientSessionInfo_Up();

            // With ThrowExceptionAtFail false and TreatEmptyAsNull false, missing or malformed
            // elements do not stop the read and empty elements stay as empty strings rather than
            // null.
            TeltaNia.Common.Util.XmlPropertyUtil deserializedObject = new TeltaNia.Common.Util.XmlPropertyUtil(_SerializedObject, false)
            { ThrowExceptionAtFail = false, TreatEmptyAsNull = false };

            // Reads go straight into the backing fields through out parameters, which properties
            // cannot be passed as.
            deserializedObject.Get(ContainerKey.WCSessionInfoTimestamp, out newInst.zWCSessionInfoTimestamp);
            deserializedObject.Get(ContainerKey.WCSessionInfoGUID, out newInst.zWCSessionInfoGUID);
            deserializedObject.Get(ContainerKey.WCSessionInfoType, out newInst.zWCSessionInfoType);
            deserializedObject.Get(ContainerKey.WCSessionInfoHostname, out newInst.zWCSessionInfoHostname);
            deserializedObject.Get(ContainerKey.WCSessionInfoDomainType, out newInst.zWCSessionInfoDomainType);
            deserializedObject.Get(ContainerKey.WCSessionInfoDomain, out newInst.zWCSessionInfoDomain);
            deserializedObject.Get(ContainerKey.WCSessionInfoFullyQualifiedDomainName, out newInst.zWCSessionInfoFullyQualifiedDomainName);
            deserializedObject.Get(ContainerKey.WCSessionInfoAzureAdTenantId, out newInst.zWCSessionInfoAzureAdTenantId);
            deserializedObject.Get(ContainerKey.WCSessionInfoAzureAdTenantName, out newInst.zWCSessionInfoAzureAdTenantName);
            deserializedObject.Get(ContainerKey.WCSessionInfoLanguage, out newInst.zWCSessionInfoLanguage);
            deserializedObject.Get(ContainerKey.WCSessionInfoTimeZoneName, out newInst.zWCSessionInfoTimeZoneName);
            deserializedObject.Get(ContainerKey.WCSessionInfoTimeZone, out newInst.zWCSessionInfoTimeZone);
            deserializedObject.Get(ContainerKey.WCSessionInfoIPAddress, out newInst.zWCSessionInfoIPAddress);
            deserializedObject.Get(ContainerKey.WCSessionInfoGeoLocation, out newInst.zWCSessionInfoGeoLocation);

            return newInst;
        }

        /// <summary>
        /// Deserialize an object
        /// </summary>
        /// <param name="_SerializedObject">Serialized object from other instance</param>
        /// <param name="_CryptoEngine">Crypto engine</param>
        /// <returns>New instance of self</returns>
        public static DWindowsClientSessionInfo_Up DeSerialize(string _SerializedObject, TeltaNia.Crypto.Contract.Interface.ICryptoEngine _CryptoEngine)
        {
            string decryptedSerializedData;

            // The result of Decrypt is ignored; whatever it leaves in the out value is handed to
            // DeSerialize as is.
            _CryptoEngine.Decrypt(_SerializedObject, out decryptedSerializedData);

            return DeSerialize(decryptedSerializedData);
        }
        #endregion
        #endregion

        /// <summary>
        /// A value type, so an instance that never set it holds DateTime.MinValue rather than null.
        /// </summary>
        private DateTime zWCSessionInfoTimestamp;
        /// <summary>
        /// Date happened
        /// </summary>
        public DateTime WCSessionInfoTimestamp { get { return zWCSessionInfoTimestamp; } set { zWCSessionInfoTimestamp = value; } }

        private string zWCSessionInfoGUID;
        /// <summary>
        /// GUID for this session
        /// </summary>
        public string WCSessionInfoGUID { get { return zWCSessionInfoGUID; } set { zWCSessionInfoGUID = value; } }

        private string zWCSessionInfoType;
        /// <summary>
        /// Session Info Type
        /// </summary>
        public string WCSessionInfoType { get { return zWCSessionInfoType; } set { zWCSessionInfoType = value; } }

        private string zWCSessionInfoHostname;
        /// <summary>
        /// Client Hostname
        /// </summary>
        public string WCSessionInfoHostname { get { return zWCSessionInfoHostname; } set { zWCSessionInfoHostname = value; } }

        private string zWCSessionInfoDomainType;
        /// <summary>
        /// Client DomainType
        /// </summary>
        public string WCSessionInfoDomainType { get { return zWCSessionInfoDomainType; } set { zWCSessionInfoDomainType = value; } }

        private string zWCSessionInfoDomain;
        /// <summary>
        /// Client Host domain
        /// </summary>
        public string WCSessionInfoDomain { get { return zWCSessionInfoDomain; } set { zWCSessionInfoDomain = value; } }

        private string zWCSessionInfoFullyQualifiedDomainName;
        /// <summary>
        /// Fully Qualified Domain Name of the user, if applicable.
        /// </summary>
        public string WCSessionInfoFullyQualifiedDomainName { get { return zWCSessionInfoFullyQualifiedDomainName; } set { zWCSessionInfoFullyQualifiedDomainName = value; } }

        /// <summary>
        /// Unlike UserInformation elsewhere, none of these string getters substitute an empty
        /// string, so unset values read as null.
        /// </summary>
        private string zWCSessionInfoAzureAdTenantId;
        /// <summary>
        /// Azure AD tenant ID (or empty if client not on an Azure AD-joined Windows device)
        /// </summary>
        public string WCSessionInfoAzureAdTenantId { get { return zWCSessionInfoAzureAdTenantId; } set { zWCSessionInfoAzureAdTenantId = value; } }

        private string zWCSessionInfoAzureAdTenantName;
        /// <summary>
        /// Azure AD tenant name (or empty if client not on an Azure AD-joined Windows device)
        /// </summary>    
        public string WCSessionInfoAzureAdTenantName { get { return zWCSessionInfoAzureAdTenantName; } set { zWCSessionInfoAzureAdTenantName = value; } }

        private string zWCSessionInfoLanguage;
        /// <summary>
        /// Client Language
        /// </summary>
        public string WCSessionInfoLanguage { get { return zWCSessionInfoLanguage; } set { zWCSessionInfoLanguage = value; } }

        /// <summary>
        /// The enum comments call this key "GMT Formula" and TimeZoneName "time zone", the reverse
        /// of the property comments here; the serialized keys follow the enum names.
        /// </summary>
        private string zWCSessionInfoTimeZone;
        /// <summary>
        /// Client time zone
        /// </summary>
        public string WCSessionInfoTimeZone { get { return zWCSessionInfoTimeZone; } set { zWCSessionInfoTimeZone = value; } }

        private string zWCSessionInfoTimeZoneName;
        /// <summary>
        /// Client GMT Formula
        /// </summary>
        public string WCSessionInfoTimeZoneName { get { return zWCSessionInfoTimeZoneName; } set { zWCSessionInfoTimeZoneName = value; } }

        private string zWCSessionInfoIPAddress;
        /// <summary>
        /// Remote IP address, if known
        /// </summary>
        public string WCSessionInfoIPAddress { get { return zWCSessionInfoIPAddress; } set { zWCSessionInfoIPAddress = value; } }

        private string zWCSessionInfoGeoLocation;
        /// <summary>
        /// Written and read under the WCSessionInfoGeoLocation key like the other fields.
        /// </summary>
        public string WCSessionInfoGeoLocation { get { return zWCSessionInfoGeoLocation; } set { zWCSessionInfoGeoLocation = value; } }
    }
}

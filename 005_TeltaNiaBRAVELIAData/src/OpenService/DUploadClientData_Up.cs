/*
 * Holds a set of client identifiers (environment, organization, client ID, host name, domain name
 * and NetBIOS domain name) together with a client data string, and turns them into XML and back.
 * Every value is a string, so Serialize writes the properties and DeSerialize reads into the
 * fields with no conversion. The ICryptoEngine overloads encrypt the finished XML or decrypt it
 * before parsing, so the same engine setup is needed on both ends.
 */
using System.Xml.Serialization;

using TeltaNia.Common.Util;

using TeltaNia.Crypto.Contract.Interface;

namespace TeltaNia.BRAVELIA.Data.OpenService
{
    public class DUploadClientData_Up
    {
        /// <summary>
        /// One member per property; adding a property needs a member here plus matching Set and Get
        /// lines, or the value drops out of the round trip.
        /// </summary>
        private enum ContainerKey : int
        {
            EnvironmentId,
            OrganizationId,
            ClientId,
            Hostname,
            DomainName,
            NetbiosDomainName,
            ClientData
        }

	
        public string Serialize()
        {
            // The class name is filled into both the opening and closing tag, giving an empty root
            // element that the Set calls below add to.
            XmlPropertyUtil _Serializer = new XmlPropertyUtil(string.Format("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<{0} xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></{0}>", "DUploadClientData_Up"), false);

            // The deserializer sets both flags the same way, so writing and reading run under the
            // same settings.
            _Serializer.ThrowExceptionAtFail = false;
            _Serializer.TreatEmptyAsNull = false;

            // Values are read through the public properties, which return the fields unchanged,
            // nulls included.
            _Serializer.Set(ContainerKey.EnvironmentId, this.EnvironmentId);
            _Serializer.Set(ContainerKey.OrganizationId, this.OrganizationId);
            _Serializer.Set(ContainerKey.ClientId, this.ClientId);
            _Serializer.Set(ContainerKey.Hostname, this.Hostname);
            _Serializer.Set(ContainerKey.DomainName, this.DomainName);
            _Serializer.Set(ContainerKey.NetbiosDomainName, this.NetbiosDomainName);
            _Serializer.Set(ContainerKey.ClientData, this.ClientData);

            return _Serializer.ToString();
        }

        /// <summary>
        /// Encryption covers the whole XML text, root element included, not each value on its own.
        /// </summary>
        public string Serialize(ICryptoEngine _CryptoEngine)
        {
            string _SerializedProperty = this.Serialize();
            return _CryptoEngine.Encrypt(_SerializedProperty);
        }

		
        public static DUploadClientData_Up DeSerialize(string _SerializedObject)
        {
            DUploadClientData_Up _DUploadClientData_Up= new DUploadClientData_Up();

            XmlPropertyUtil _Deserializer = new XmlPropertyUtil(_SerializedObject, false);

            _Deserializer.ThrowExceptionAtFail = false;
            _Deserializer.TreatEmptyAsNull = false;

            // Each Get must assign its out argument, so after these lines every field holds what
            // Get produced, not the new instance's initial null.
            _Deserializer.Get(ContainerKey.EnvironmentId, out _DUploadClientData_Up.zEnvironmentId);
            _Deserializer.Get(ContainerKey.OrganizationId, out _DUploadClientData_Up.zOrganizationId);
            _Deserializer.Get(ContainerKey.ClientId, out _DUploadClientData_Up.zClientId);
            _Deserializer.Get(ContainerKey.Hostname, out _DUploadClientData_Up.zHostname);
            _Deserializer.Get(ContainerKey.DomainName, out _DUploadClientData_Up.zDomainName);
            _Deserializer.Get(ContainerKey.NetbiosDomainName, out _DUploadClientData_Up.zNetbiosDomainName);
            _Deserializer.Get(ContainerKey.ClientData, out _DUploadClientData_Up.zClientData);
     
            return _DUploadClientData_Up;
        }

        /// <summary>
        /// Mirror of Serialize(ICryptoEngine): decrypts first, then parses the plaintext with the
        /// same keys.
        /// </summary>
        public static DUploadClientData_Up DeSerialize(string _SerializedObject, ICryptoEngine _CryptoEngine)
        {
            string _DecryptedSerializedObject;
            // Only the out plaintext is used; the value Decrypt returns is ignored.
            _CryptoEngine.Decrypt(_SerializedObject, out _DecryptedSerializedObject);
            return DeSerialize(_DecryptedSerializedObject);
        }

        /// <summary>
        /// None of the seven setters validates; empty and null values are stored as given.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zEnvironmentId;
        public string EnvironmentId
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.zEnvironmentId; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zEnvironmentId = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zOrganizationId;
        public string OrganizationId
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.zOrganizationId; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zOrganizationId = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zClientId;
        public string ClientId
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.zClientId;  }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zClientId = value;  }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zHostname;
        public string Hostname
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.zHostname; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zHostname = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zDomainName;
        public string DomainName
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.zDomainName; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zDomainName = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zNetbiosDomainName;
        public string NetbiosDomainName
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.zNetbiosDomainName; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zNetbiosDomainName = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zClientData;
        /// <summary>
        /// ClientData is written and read like the identifying fields, as one string with no extra
        /// encoding in this class.
        /// </summary>
        public string ClientData
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.zClientData; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zClientData = value; }
        }
    }
}

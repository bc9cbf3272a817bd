/*
 * Carries an operation status and a data string as XML text, optionally encrypted. Serialize
 * starts from an empty root element named after the class, stores each field under its
 * ContainerKey and returns the XML; DeSerialize reads the same keys back into a new instance. The
 * overloads taking an ICryptoEngine only wrap these, encrypting after serializing and decrypting
 * before deserializing, so both ends need matching engines.
 */
using System;
using System.Xml.Serialization;

using TeltaNia.Common.Util;

using TeltaNia.Crypto.Contract.Interface;

namespace TeltaNia.BRAVELIA.Data.OpenService
{
    public class DUploadClientData_Down
    {
        /// <summary>
        /// Each member is the key one value is stored under; Serialize and DeSerialize must use the
        /// same members, and changing one stops XML written before from being read back under it.
        /// </summary>
        private enum ContainerKey : int
        {
            OperationStatus,
            OperationData                              
        }

	
        public string Serialize()
        {
            XmlPropertyUtil _Serializer = new XmlPropertyUtil(string.Format("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<{0} xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></{0}>", "DUploadClientData_Down"), false);

            _Serializer.ThrowExceptionAtFail = false;
            _Serializer.TreatEmptyAsNull = false;

            _Serializer.Set(ContainerKey.OperationStatus, zOperationStatus);
            _Serializer.Set(ContainerKey.OperationData, zOperationData);

            return _Serializer.ToString();
        }

        public string Serialize(ICryptoEngine _CryptoEngine)
        {
            string _SerializedProperty = this.Serialize();
            return _CryptoEngine.Encrypt(_SerializedProperty);
        }


        public static DUploadClientData_Down DeSerialize(string _SerializedObject)
        {
            DUploadClientData_Down _DUploadClientData_Down = new DUploadClientData_Down();

            XmlPropertyUtil _Deserializer = new XmlPropertyUtil(_SerializedObject, false);

            _Deserializer.ThrowExceptionAtFail = false;
            _Deserializer.TreatEmptyAsNull = false;

            string _OperationStatus;
            _Deserializer.Get(ContainerKey.OperationStatus, out _OperationStatus);
            // Parsing ignores case; a null, empty or unknown name makes Enum.Parse throw, and a
            // numeric string naming no member passes Parse but is then rejected by the property
            // setter.
            _DUploadClientData_Down.OperationStatus = (OperationStatus)Enum.Parse(typeof(OperationStatus), _OperationStatus, true);

            // The value is written straight into the field through out, bypassing the property.
            _Deserializer.Get(ContainerKey.OperationData, out _DUploadClientData_Down.zOperationData);
     
            return _DUploadClientData_Down;
        }

        public static DUploadClientData_Down DeSerialize(string _SerializedObject, ICryptoEngine _CryptoEngine)
        {
            string _DecryptedSerializedObject;
            // Decrypt's return value is not used; only the plaintext placed in the out argument is
            // deserialized.
            _CryptoEngine.Decrypt(_SerializedObject, out _DecryptedSerializedObject);
            return DeSerialize(_DecryptedSerializedObject);
        }
        

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private OperationStatus zOperationStatus;
        public OperationStatus OperationStatus
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.zOperationStatus; }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                if (!Enum.IsDefined(typeof(OperationStatus), value))
                {
                    throw new ArgumentOutOfRangeException("value", value, "Not a legal OperationStatus");
                }        
                this.zOperationStatus = value;
            }
        }


        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zOperationData;
        public string OperationData
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.zOperationData; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zOperationData = value; }
        }
    }
}

/*
 * Holds an operation status with its time and detail text, a user enrollment status, and three
 * enforcement settings that start from fixed defaults. Serialize writes six of these values to XML
 * under ContainerKey, enums as their names, and DeSerialize reads them back, parsing the two enums
 * from text; OperationStatusTime is part of neither. The ICryptoEngine overloads encrypt the
 * finished XML or decrypt it before parsing. ToString gives a one-line bracketed listing of all
 * seven values.
 */
using System;
using System.Xml.Serialization;

using TeltaNia.Common.Util;

using TeltaNia.Crypto.Contract.Interface;

namespace TeltaNia.BRAVELIA.Data.OpenService
{
    public class DUserInformation
    {
        /// <summary>
        /// Appears in ToString but has no ContainerKey, so after a round trip through Serialize and
        /// DeSerialize it holds default(DateTime).
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private DateTime zOperationStatusTime;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private OperationStatus zOperationStatus;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zOperationStatusDetail;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private UserEnrollmentStatus zUserEnrollmentStatus;
        /// <summary>
        /// The three defaults here hold only for objects built in code; DeSerialize overwrites each
        /// with whatever its Get assigns to the out argument.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int zUserEnrollmentStatusCheckInterval = 1440;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zUserEnrollmentEnforcementMethod = "Popup";
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int zUserEnrollmentEnforcementGracePeriod = 20160;

        /// <summary>
        /// A null OperationStatusDetail or enforcement method adds nothing between its brackets, as
        /// string concatenation treats null as empty; enums show their names.
        /// </summary>
        public override string ToString()
        {
            return "[OperationStatusTime: " + OperationStatusTime.ToString()
               + "] [OperationStatus: " + OperationStatus.ToString()
               + "] [OperationStatusDetail: " + OperationStatusDetail
               + "] [UserEnrollmentStatus: " + UserEnrollmentStatus.ToString()
               + "] [UserEnrollmentStatusCheckInterval: " + UserEnrollmentStatusCheckInterval.ToString()
               + "] [UserEnrollmentEnforcementMethod: " + UserEnrollmentEnforcementMethod
               + "] [UserEnrollmentEnforcementGracePeriod: " + UserEnrollmentEnforcementGracePeriod.ToString()
               + "]";
        }

        /// <summary>
        /// No member exists for OperationStatusTime; the six members match the six Set calls in
        /// Serialize and the six Get calls in DeSerialize.
        /// </summary>
        private enum ContainerKey : int
        {
            OperationStatus,
            OperationStatusDetail,
            UserEnrollmentStatus,
            UserEnrollmentStatusCheckInterval,
            UserEnrollmentEnforcementMethod,
            UserEnrollmentEnforcementGracePeriod    
        }

	
        public string Serialize()
        {
            XmlPropertyUtil _Serializer = new XmlPropertyUtil(string.Format("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<{0} xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></{0}>", "DUserInformation"), false);

            _Serializer.ThrowExceptionAtFail = false;
            _Serializer.TreatEmptyAsNull = false;

            // Both enums are stored as their names, which is what the Enum.Parse calls in
            // DeSerialize read; the two ints are passed as numbers.
            _Serializer.Set(ContainerKey.OperationStatus, this.OperationStatus.ToString());
            _Serializer.Set(ContainerKey.OperationStatusDetail, this.OperationStatusDetail);
            _Serializer.Set(ContainerKey.UserEnrollmentStatus, this.UserEnrollmentStatus.ToString());
            _Serializer.Set(ContainerKey.UserEnrollmentStatusCheckInterval, this.UserEnrollmentStatusCheckInterval);
            _Serializer.Set(ContainerKey.UserEnrollmentEnforcementMethod, this.UserEnrollmentEnforcementMethod);
            _Serializer.Set(ContainerKey.UserEnrollmentEnforcementGracePeriod, this.UserEnrollmentEnforcementGracePeriod);

            return _Serializer.ToString();
        }

        public string Serialize(ICryptoEngine _CryptoEngine)
        {
            string _SerializedProperty = this.Serialize();
            return _CryptoEngine.Encrypt(_SerializedProperty);
        }

		
        public static DUserInformation DeSerialize(string _SerializedObject)
        {
            DUserInformation _DUserInformation = new DUserInformation();

            XmlPropertyUtil _Deserializer = new XmlPropertyUtil(_SerializedObject, false);

            _Deserializer.ThrowExceptionAtFail = false;
            _Deserializer.TreatEmptyAsNull = false;


            string _OperationStatus;
            _Deserializer.Get(ContainerKey.OperationStatus, out _OperationStatus);
            // Case is ignored here; the result then goes through the property setter, so a numeric
            // string naming no member is rejected there with ArgumentOutOfRangeException, while a
            // null or unknown name makes Enum.Parse throw first.
            _DUserInformation.OperationStatus = (OperationStatus)Enum.Parse(typeof(OperationStatus), _OperationStatus, true);

            _Deserializer.Get(ContainerKey.OperationStatusDetail, out _DUserInformation.zOperationStatusDetail);

            string _UserEnrollmentStatus;
            _Deserializer.Get(ContainerKey.UserEnrollmentStatus, out _UserEnrollmentStatus);
            // This parse is case-sensitive and assigns the field directly, so the stored name must
            // match a member exactly and no IsDefined check is applied.
            _DUserInformation.zUserEnrollmentStatus = (UserEnrollmentStatus)Enum.Parse(typeof(UserEnrollmentStatus), _UserEnrollmentStatus);

            // The int fields are filled through out, so after a read they hold whatever Get
            // assigned and the 1440 and 20160 defaults do not carry over.
            _Deserializer.Get(ContainerKey.UserEnrollmentStatusCheckInterval, out _DUserInformation.zUserEnrollmentStatusCheckInterval);
            _Deserializer.Get(ContainerKey.UserEnrollmentEnforcementMethod, out _DUserInformation.zUserEnrollmentEnforcementMethod);
            _Deserializer.Get(ContainerKey.UserEnrollmentEnforcementGracePeriod, out _DUserInformation.zUserEnrollmentEnforcementGracePeriod);

            return _DUserInformation;
        }

        public static DUserInformation DeSerialize(string _SerializedObject, ICryptoEngine _CryptoEngine)
        {
            string _DecryptedSerializedObject;
            // The return value of Decrypt is ignored; only the out plaintext is parsed.
            _CryptoEngine.Decrypt(_SerializedObject, out _DecryptedSerializedObject);
            return DeSerialize(_DecryptedSerializedObject);
        }
        

        public DateTime OperationStatusTime
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.zOperationStatusTime; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zOperationStatusTime = value; }
        }
        public OperationStatus OperationStatus
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.zOperationStatus; }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                // Enum.IsDefined rejects any cast integer that names no member, so such a value
                // never reaches the field through this setter.
                if (!Enum.IsDefined(typeof(OperationStatus), value))
                {
                    throw new ArgumentOutOfRangeException("value", value, "Not a legal OperationStatus");
                }
                this.zOperationStatus = value;
            }
        }
        public string OperationStatusDetail
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.zOperationStatusDetail; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zOperationStatusDetail = value; }
        }
        /// <summary>
        /// Unlike OperationStatus, this setter stores any value, including an integer cast that
        /// names no member.
        /// </summary>
        public UserEnrollmentStatus UserEnrollmentStatus
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.zUserEnrollmentStatus; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zUserEnrollmentStatus = value; }
        }
        /// <summary>
        /// Check interval and grace period are plain ints with no range check; zero or negative
        /// values are stored and serialized as given.
        /// </summary>
        public int UserEnrollmentStatusCheckInterval
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.zUserEnrollmentStatusCheckInterval; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zUserEnrollmentStatusCheckInterval = value; }
        }
        public string UserEnrollmentEnforcementMethod
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.zUserEnrollmentEnforcementMethod; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zUserEnrollmentEnforcementMethod = value; }
        }
        public int UserEnrollmentEnforcementGracePeriod
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.zUserEnrollmentEnforcementGracePeriod; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zUserEnrollmentEnforcementGracePeriod = value; }
        }


    }
}

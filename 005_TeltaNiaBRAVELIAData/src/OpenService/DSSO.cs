/*
 * Defines three message types that carry a Windows client's session identity, each turned into an
 * XML string and back through XmlPropertyUtil. Serialize starts from an empty root element named
 * after the class, writes each keyed property under a key from the class's private ContainerKey
 * enum, and returns the XML text. The static DeSerialize reads the same keys back into a fresh
 * instance. The overloads taking an ICryptoEngine only wrap these steps: they encrypt the XML
 * after Serialize with VersionCode1, or decrypt the input before DeSerialize.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using TeltaNia.Common.Util;
using TeltaNia.Crypto.Contract.Constants;
using TeltaNia.Crypto.Contract.Interface;

namespace TeltaNia.BRAVELIA.Data.OpenService
{
    /// <summary>
    /// Carries a client operation status together with session identity: host name, domain, GUID
    /// and timestamp. Unlike the other two types, its status property accepts any value without a
    /// check.
    /// </summary>
    public class DWindowsClientUpdateOperationStatus_Up
    {
        /// <summary>
        /// Keys under which each property is stored. Serialize and DeSerialize must use the same
        /// key for a property, so a new property needs a key plus both a Set call and a Get call.
        /// </summary>
        private enum ContainerKey
        {
            WCOperationStatus = 0,
            WCSessionInfoDomain = 1,
            WCSessionInfoGuid = 2,
            WCSessionInfoHostname = 3,
            WCSessionInfoTimestamp = 4
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zWCSessionInfoHostname;
        public string WCSessionInfoHostname
        {
            [DebuggerStepThrough]
            get { return zWCSessionInfoHostname; }
            [DebuggerStepThrough]
            set { zWCSessionInfoHostname = value; }
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zWCSessionInfoDomain;
        public string WCSessionInfoDomain
        {
            [DebuggerStepThrough]
            get { return zWCSessionInfoDomain; }
            [DebuggerStepThrough]
            set { zWCSessionInfoDomain = value; }
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private DateTime zWCSessionInfoTimestamp;
        public DateTime WCSessionInfoTimestamp
        {
            [DebuggerStepThrough]
            get { return zWCSessionInfoTimestamp; }
            [DebuggerStepThrough]
            set { zWCSessionInfoTimestamp = value; }
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zWCSessionInfoGUID;
        public string WCSessionInfoGUID
        {
            [DebuggerStepThrough]
            get { return zWCSessionInfoGUID; }
            [DebuggerStepThrough]
            set { zWCSessionInfoGUID = value; }
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private WindowsClientOperationStatus zWCOperationStatus;
        public WindowsClientOperationStatus WCOperationStatus
        {
            [DebuggerStepThrough]
            get { return zWCOperationStatus; }
            [DebuggerStepThrough]
            set { zWCOperationStatus = value; }
        }


        public string Serialize()
        {
            // The root element name comes from typeof(...).Name and is formatted with the
            // invariant culture. {0} appears twice so the opening and closing tags match, e.g.
            // <DWindowsClientUpdateOperationStatus_Up
            // ...></DWindowsClientUpdateOperationStatus_Up>. Renaming the class changes the root
            // element of every message it writes.
            XmlPropertyUtil xpu =
                new XmlPropertyUtil(
                    String.Format(CultureInfo.InvariantCulture,
                                  "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<{0} " +
                                  "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" " +
                                  "xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">" +
                                  "</{0}>",
                                  typeof(DWindowsClientUpdateOperationStatus_Up).Name),
                    false);

            // Both flags are set before any Set call. DeSerialize sets them the same way, so
            // change them together.
            xpu.ThrowExceptionAtFail = false;
            xpu.TreatEmptyAsNull = false;

            // ToString writes the enum as text: its member name for a defined value, or a number
            // for an undefined one. DeSerialize parses either form back.
            xpu.Set(ContainerKey.WCOperationStatus, WCOperationStatus.ToString());
            xpu.Set(ContainerKey.WCSessionInfoDomain, WCSessionInfoDomain);
            xpu.Set(ContainerKey.WCSessionInfoGuid, WCSessionInfoGUID);
            xpu.Set(ContainerKey.WCSessionInfoHostname, WCSessionInfoHostname);
            // The timestamp goes in as a DateTime and is read back by Get straight into a DateTime
            // field.
            xpu.Set(ContainerKey.WCSessionInfoTimestamp, WCSessionInfoTimestamp);

            return xpu.ToString();
        }


        /// <summary>
        /// Serializes to XML first, then encrypts the whole string with VersionCode1. It pairs with
        /// the DeSerialize overload that takes an engine.
        /// </summary>
        public string Serialize(ICryptoEngine _CryptoEngine)
        {
            string src = Serialize();
            return _CryptoEngine.Encrypt(src, VersionCode.VersionCode1);
        }


        /// <summary>
        /// Builds a new instance from plain XML. Because it is static and inside the class, it
        /// fills the private backing fields directly through out arguments and bypasses the
        /// setters.
        /// </summary>
        public static DWindowsClientUpdateOperationStatus_Up DeSerialize(string _SerializedObject)
        {
            DWindowsClientUpdateOperationStatus_Up entity = new DWindowsClientUpdateOperationStatus_Up();
            XmlPropertyUtil xpu = new XmlPropertyUtil(_SerializedObject, false);

            xpu.ThrowExceptionAtFail = false;
            xpu.TreatEmptyAsNull = false;

            String temp;

            // The status comes back as text and is parsed ignoring case, so a name differing only
            // in case is accepted. A null temp makes Enum.Parse throw ArgumentNullException, and
            // an empty or unknown name throws ArgumentException. A numeric string such as "7"
            // parses even if 7 is not a defined member, since this property has no check.
            xpu.Get(ContainerKey.WCOperationStatus, out temp);
            entity.WCOperationStatus =
                (WindowsClientOperationStatus)Enum.Parse(typeof(WindowsClientOperationStatus), temp, true);

            // The remaining values go straight into the new entity's fields, in the same key order
            // Serialize writes them.
            xpu.Get(ContainerKey.WCSessionInfoDomain, out entity.zWCSessionInfoDomain);
            xpu.Get(ContainerKey.WCSessionInfoGuid, out entity.zWCSessionInfoGUID);
            xpu.Get(ContainerKey.WCSessionInfoHostname, out entity.zWCSessionInfoHostname);
            xpu.Get(ContainerKey.WCSessionInfoTimestamp, out entity.zWCSessionInfoTimestamp);

            return entity;
        }


        /// <summary>
        /// Decrypts with the given engine and hands the plaintext from the out parameter to the
        /// plain DeSerialize, reversing Serialize(ICryptoEngine).
        /// </summary>
        public static DWindowsClientUpdateOperationStatus_Up DeSerialize(string _SerializedObject,
                                                                         ICryptoEngine _CryptoEngine)
        {
            string target;

            _CryptoEngine.Decrypt(_SerializedObject, out target);

            return DeSerialize(target);
        }
    }


    /// <summary>
    /// Carries an operation name, a status and free-text extra data, plus session identity. Its
    /// status setter rejects values not defined in OperationStatus.
    /// </summary>
    public class DWindowsClientInteractServerSession_Up
    {
        /// <summary>
        /// The six values listed here are the only ones Serialize writes and DeSerialize reads for
        /// this type.
        /// </summary>
        private enum ContainerKey
        {
            OperationName = 0,
            OperationStatus = 1,
            OperationAdditionalData = 2,
            WCSessionInfoGUID = 3,
            WCSessionInfoHostname = 4,
            WCSessionInfoTimestamp = 5
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zOperationName;

        public string OperationName
        {
            [DebuggerStepThrough]
            get { return zOperationName; }
            [DebuggerStepThrough]
            set { zOperationName = value; }
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private OperationStatus zOperationStatus;

        public OperationStatus OperationStatus
        {
            [DebuggerStepThrough]
            get { return zOperationStatus; }
            [DebuggerStepThrough]
            set
            {
                // Enum.IsDefined rejects integer casts that match no member, e.g.
                // (OperationStatus)99 when 99 is not defined. It throws
                // ArgumentOutOfRangeException before the field changes. DeSerialize goes through
                // this setter, so a parsed numeric string meets the same check.
                if (!Enum.IsDefined(typeof(OperationStatus), value))
                    throw new ArgumentOutOfRangeException("value", value, "Not a legal OperationStatus");
                zOperationStatus = value;
            }
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zOperationAdditionalData;

        public string OperationAdditionalData
        {
            [DebuggerStepThrough]
            get { return zOperationAdditionalData; }
            [DebuggerStepThrough]
            set { zOperationAdditionalData = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zWCSessionInfoHostname;

        public string WCSessionInfoHostname
        {
            [DebuggerStepThrough]
            get { return zWCSessionInfoHostname; }
            [DebuggerStepThrough]
            set { zWCSessionInfoHostname = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zWCSessionInfoDomain;

        public string WCSessionInfoDomain
        {
            [DebuggerStepThrough]
            get { return zWCSessionInfoDomain; }
            [DebuggerStepThrough]
            set { zWCSessionInfoDomain = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private DateTime zWCSessionInfoTimestamp;

        public DateTime WCSessionInfoTimestamp
        {
            [DebuggerStepThrough]
            get { return zWCSessionInfoTimestamp; }
            [DebuggerStepThrough]
            set { zWCSessionInfoTimestamp = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zWCSessionInfoGUID;

        public string WCSessionInfoGUID
        {
            [DebuggerStepThrough]
            get { return zWCSessionInfoGUID; }
            [DebuggerStepThrough]
            set { zWCSessionInfoGUID = value; }
        }


        /// <summary>
        /// Has the same shape as the other Serialize methods here, rooted at this class's name. If
        /// OperationStatus was never assigned, the field holds 0. If 0 is not a defined member,
        /// ToString writes "0" and DeSerialize then throws in the setter.
        /// </summary>
        public string Serialize()
        {
            XmlPropertyUtil xpu =
                new XmlPropertyUtil(
                    String.Format(CultureInfo.InvariantCulture,
                                  "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<{0} " +
                                  "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" " +
                                  "xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">" +
                                  "</{0}>",
                                  typeof(DWindowsClientInteractServerSession_Up).Name),
                    false);

            xpu.ThrowExceptionAtFail = false;
            xpu.TreatEmptyAsNull = false;

            xpu.Set(ContainerKey.OperationName, OperationName);
            xpu.Set(ContainerKey.OperationStatus, OperationStatus.ToString());
            xpu.Set(ContainerKey.OperationAdditionalData, OperationAdditionalData);
            xpu.Set(ContainerKey.WCSessionInfoGUID, WCSessionInfoGUID);
            xpu.Set(ContainerKey.WCSessionInfoHostname, WCSessionInfoHostname);
            xpu.Set(ContainerKey.WCSessionInfoTimestamp, WCSessionInfoTimestamp);

            return xpu.ToString();
        }


        /// <summary>
        /// Encrypts the XML from Serialize with VersionCode1; read it back with the DeSerialize
        /// overload that takes an engine.
        /// </summary>
        public string Serialize(ICryptoEngine _CryptoEngine)
        {
            string src = Serialize();
            return _CryptoEngine.Encrypt(src, VersionCode.VersionCode1);
        }


        /// <summary>
        /// Reads the six keys into a fresh instance. String fields are filled directly, while the
        /// status passes through the validating setter after a case-insensitive Enum.Parse.
        /// </summary>
        public static DWindowsClientInteractServerSession_Up DeSerialize(string _SerializedObject)
        {
            DWindowsClientInteractServerSession_Up entity = new DWindowsClientInteractServerSession_Up();
            XmlPropertyUtil xpu = new XmlPropertyUtil(_SerializedObject, false);

            xpu.ThrowExceptionAtFail = false;
            xpu.TreatEmptyAsNull = false;

            xpu.Get(ContainerKey.OperationName, out entity.zOperationName);

            String temp;

            xpu.Get(ContainerKey.OperationStatus, out temp);
            // A null temp throws ArgumentNullException and an empty or unknown name throws
            // ArgumentException. A numeric string naming an undefined value throws
            // ArgumentOutOfRangeException from the setter. In each case the read stops before the
            // later fields are filled.
            entity.OperationStatus = (OperationStatus)Enum.Parse(typeof(OperationStatus), temp, true);

            xpu.Get(ContainerKey.OperationAdditionalData, out entity.zOperationAdditionalData);
            xpu.Get(ContainerKey.WCSessionInfoGUID, out entity.zWCSessionInfoGUID);
            xpu.Get(ContainerKey.WCSessionInfoHostname, out entity.zWCSessionInfoHostname);
            xpu.Get(ContainerKey.WCSessionInfoTimestamp, out entity.zWCSessionInfoTimestamp);

            return entity;
        }


        /// <summary>
        /// Decrypts first, then parses the plaintext from the out parameter with the plain
        /// DeSerialize.
        /// </summary>
        public static DWindowsClientInteractServerSession_Up DeSerialize(string _SerializedObject,
                                                                         ICryptoEngine _CryptoEngine)
        {
            string target;

            _CryptoEngine.Decrypt(_SerializedObject, out target);

            return DeSerialize(target);
        }
    }


    /// <summary>
    /// Has the same fields and status check as DWindowsClientInteractServerSession_Up, but its key
    /// set also covers WCSessionInfoDomain, so all seven properties are written and read.
    /// </summary>
    public class DWindowsClientInteractServerSession_Down
    {
        /// <summary>
        /// Seven keys, one per property. The numbering differs from the other session enum, where
        /// WCSessionInfoTimestamp is 5 rather than 6.
        /// </summary>
        private enum ContainerKey
        {
            OperationName = 0,
            OperationStatus = 1,
            OperationAdditionalData = 2,
            WCSessionInfoGUID = 3,
            WCSessionInfoHostname = 4,
            WCSessionInfoDomain = 5,
            WCSessionInfoTimestamp = 6
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zOperationName;

        public string OperationName
        {
            [DebuggerStepThrough]
            get { return zOperationName; }
            [DebuggerStepThrough]
            set { zOperationName = value; }
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private OperationStatus zOperationStatus;

        public OperationStatus OperationStatus
        {
            [DebuggerStepThrough]
            get { return zOperationStatus; }
            [DebuggerStepThrough]
            set
            {
                // As in the other session class, an undefined value throws
                // ArgumentOutOfRangeException and leaves the old value in place.
                if (!Enum.IsDefined(typeof(OperationStatus), value))
                    throw new ArgumentOutOfRangeException("value", value, "Not a legal OperationStatus");
                zOperationStatus = value;
            }
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zOperationAdditionalData;

        public string OperationAdditionalData
        {
            [DebuggerStepThrough]
            get { return zOperationAdditionalData; }
            [DebuggerStepThrough]
            set { zOperationAdditionalData = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zWCSessionInfoHostname;

        public string WCSessionInfoHostname
        {
            [DebuggerStepThrough]
            get { return zWCSessionInfoHostname; }
            [DebuggerStepThrough]
            set { zWCSessionInfoHostname = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zWCSessionInfoDomain;

        public string WCSessionInfoDomain
        {
            [DebuggerStepThrough]
            get { return zWCSessionInfoDomain; }
            [DebuggerStepThrough]
            set { zWCSessionInfoDomain = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private DateTime zWCSessionInfoTimestamp;

        public DateTime WCSessionInfoTimestamp
        {
            [DebuggerStepThrough]
            get { return zWCSessionInfoTimestamp; }
            [DebuggerStepThrough]
            set { zWCSessionInfoTimestamp = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zWCSessionInfoGUID;

        public string WCSessionInfoGUID
        {
            [DebuggerStepThrough]
            get { return zWCSessionInfoGUID; }
            [DebuggerStepThrough]
            set { zWCSessionInfoGUID = value; }
        }


        public string Serialize()
        {
            XmlPropertyUtil xpu =
                new XmlPropertyUtil(
                    String.Format(CultureInfo.InvariantCulture,
                                  "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<{0} " +
                                  "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" " +
                                  "xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">" +
                                  "</{0}>",
                                  typeof(DWindowsClientInteractServerSession_Down).Name),
                    false);

            xpu.ThrowExceptionAtFail = false;
            xpu.TreatEmptyAsNull = false;

            xpu.Set(ContainerKey.OperationName, OperationName);
            xpu.Set(ContainerKey.OperationStatus, OperationStatus.ToString());
            xpu.Set(ContainerKey.OperationAdditionalData, OperationAdditionalData);
            xpu.Set(ContainerKey.WCSessionInfoGUID, WCSessionInfoGUID);
            xpu.Set(ContainerKey.WCSessionInfoHostname, WCSessionInfoHostname);
            // The domain is written between host name and timestamp, in the same order DeSerialize
            // reads it.
            xpu.Set(ContainerKey.WCSessionInfoDomain, WCSessionInfoDomain);
            xpu.Set(ContainerKey.WCSessionInfoTimestamp, WCSessionInfoTimestamp);

            return xpu.ToString();
        }


        public string Serialize(ICryptoEngine _CryptoEngine)
        {
            string src = Serialize();
            return _CryptoEngine.Encrypt(src, VersionCode.VersionCode1);
        }


        /// <summary>
        /// Reads the same values as the other session DeSerialize, plus the domain. A bad status
        /// throws from Enum.Parse or the setter before the later fields are read.
        /// </summary>
        public static DWindowsClientInteractServerSession_Down DeSerialize(string _SerializedObject)
        {
            DWindowsClientInteractServerSession_Down entity =
                new DWindowsClientInteractServerSession_Down();

            XmlPropertyUtil xpu = new XmlPropertyUtil(_SerializedObject, false);

            xpu.ThrowExceptionAtFail = false;
            xpu.TreatEmptyAsNull = false;

            xpu.Get(ContainerKey.OperationName, out entity.zOperationName);

            String temp;

            xpu.Get(ContainerKey.OperationStatus, out temp);
            entity.OperationStatus = (OperationStatus)Enum.Parse(typeof(OperationStatus), temp, true);

            xpu.Get(ContainerKey.OperationAdditionalData, out entity.zOperationAdditionalData);
            xpu.Get(ContainerKey.WCSessionInfoGUID, out entity.zWCSessionInfoGUID);
            xpu.Get(ContainerKey.WCSessionInfoHostname, out entity.zWCSessionInfoHostname);
            xpu.Get(ContainerKey.WCSessionInfoDomain, out entity.zWCSessionInfoDomain);
            xpu.Get(ContainerKey.WCSessionInfoTimestamp, out entity.zWCSessionInfoTimestamp);

            return entity;
        }


        /// <summary>
        /// Decrypts with the given engine, then parses the plaintext from the out parameter with
        /// the plain DeSerialize.
        /// </summary>
        public static DWindowsClientInteractServerSession_Down DeSerialize(string _SerializedObject,
                                                                           ICryptoEngine _CryptoEngine)
        {
            string target;

            _CryptoEngine.Decrypt(_SerializedObject, out target);

            return DeSerialize(target);
        }
    }
}

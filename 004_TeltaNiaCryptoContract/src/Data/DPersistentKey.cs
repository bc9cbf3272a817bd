/*
 * Holds the metadata of one stored crypto key and turns it to and from XML with XmlSerializer. The
 * organization, user context, description, creation date, encryption level and crypto
 * specification are written as elements in the fixed Order 1 to 6. HoldsKey, PhysicalFileName and
 * DisplayText are XmlIgnore. As a result, a deserialized key has HoldsKey false and
 * PhysicalFileName null. Setting OrganizationID or UserContextID clears PhysicalFileName, so a
 * file name must be assigned after those two. Equality and hashing use only the six serialized
 * fields.
 */
namespace TeltaNia.Crypto.Contract.Data
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Xml.Serialization;
    using TeltaNia.Common.Exceptions;
    using TeltaNia.Common.Util;
    using TeltaNia.Crypto.Contract.Constants;

    public class DPersistentKey : ICloneable
    {
       /// <summary>
       /// The backing fields are hidden from the debugger's variable view. XmlSerializer only reads
       /// and writes the public properties below.
       /// </summary>
       [DebuggerBrowsable(DebuggerBrowsableState.Never)]
       private DCryptoSpecification pCryptoSpecification;

       [DebuggerBrowsable(DebuggerBrowsableState.Never)]
       private string pOrganizationID;

       [DebuggerBrowsable(DebuggerBrowsableState.Never)]
       private string pUserContextID;

       [DebuggerBrowsable(DebuggerBrowsableState.Never)]
       private string pDescription;

       [DebuggerBrowsable(DebuggerBrowsableState.Never)]
       private DateTime pCreationDate;

       [DebuggerBrowsable(DebuggerBrowsableState.Never)]
       private bool pHoldsKey;

       [DebuggerBrowsable(DebuggerBrowsableState.Never)]
       private ConstantsCrypto.EEncryptionLevel pEncryptionLevel;

       [DebuggerBrowsable(DebuggerBrowsableState.Never)]
       private string pPhysicalFileName;

       /// <summary>
       /// Builds the copy through the copy constructor, so the copy gets its own clone of
       /// CryptoSpecification rather than sharing it.
       /// </summary>
       public object Clone()
       {
          return new DPersistentKey(this);
       }

       public static DPersistentKey DeserializeFromXmlString(string _xml)
       {
          // Input is checked with StringUtil.IsValid before any parsing. Malformed XML surfaces
          // from Deserialize as an InvalidOperationException.
          DalneNorAssertException.Assert(StringUtil.IsValid(_xml), "Missing xml");

          var serializer = new XmlSerializer(typeof(DPersistentKey));
          var reader = new StringReader(_xml);
          // During reading, the OrganizationID and UserContextID setters run, and the ignored
          // properties keep their defaults.
          var result = (DPersistentKey)serializer.Deserialize(reader);
          reader.Close();
          return result;
       }

       public string SerializeToXmlString()
       {
          var serializer = new XmlSerializer(typeof(DPersistentKey));
          var writer = new StringWriterUTF8();
          // Serialize reads CryptoSpecification through its lazy getter, so a key without a
          // specification is written with an empty one instead of omitting the element.
          serializer.Serialize(writer, this);
          var result = writer.ToString();
          writer.Close();
          return result;
       }

       public DPersistentKey()
       {
       }

       /// <summary>
       /// _Master must not be null. Its CryptoSpecification is cloned rather than shared, while
       /// strings and value fields are copied directly.
       /// </summary>
       public DPersistentKey(DPersistentKey _Master)
          : this()
       {
          CreationDate = _Master.CreationDate;
          CryptoSpecification = (DCryptoSpecification)_Master.CryptoSpecification.Clone();
          Description = _Master.Description;
          UserContextID = _Master.UserContextID;
          EncryptionLevel = _Master.EncryptionLevel;
          HoldsKey = _Master.HoldsKey;
          OrganizationID = _Master.OrganizationID;
          // PhysicalFileName is copied last because the OrganizationID and UserContextID setters
          // above reset it to null. Moved earlier, the copy would lose the master's file name.
          PhysicalFileName = _Master.PhysicalFileName;
       }

       /// <summary>
       /// The getter creates an empty specification on first read, even after the property was set
       /// to null, so it never returns null.
       /// </summary>
       [XmlElement(ElementName = "cryptospecification", Order = 6)]
       public DCryptoSpecification CryptoSpecification
       {
          [DebuggerStepThrough]
          get
          {
             if (pCryptoSpecification == null)
             {
                pCryptoSpecification = new DCryptoSpecification();
             }
             return pCryptoSpecification;
          }
          [DebuggerStepThrough]
          set
          {
             pCryptoSpecification = value;
          }
       }

       [XmlElement(ElementName = "organizationid", Order = 1)]
       public string OrganizationID
       {
          [DebuggerStepThrough]
          get
          {
             return pOrganizationID;
          }
          [DebuggerStepThrough]
          set
          {
             pOrganizationID = value;
             // A new organization invalidates any file name already derived for the key, and the
             // caller must set it again afterwards.
             PhysicalFileName = null;
          }
       }

       [XmlElement(ElementName = "domainid", Order = 2)]
       public string UserContextID
       {
          [DebuggerStepThrough]
          get
          {
             return pUserContextID;
          }
          [DebuggerStepThrough]
          set
          {
             pUserContextID = value;
             // Like OrganizationID, a change of user context clears PhysicalFileName.
             PhysicalFileName = null;
          }
       }

       [XmlElement(ElementName = "description", Order = 3)]
       public string Description
       {
          [DebuggerStepThrough]
          get
          {
             return pDescription;
          }
          [DebuggerStepThrough]
          set
          {
             pDescription = value;
          }
       }

       [XmlIgnore]
       public string DisplayText
       {
          [DebuggerStepThrough]
          get
          {
             // Example: Description "Main key" with HoldsKey true gives "Main key (+)". A null
             // Description gives " (+)", because concatenating null adds nothing.
             return pDescription + (HoldsKey ? " (+)" : " (-)");
          }
       }

       [XmlElement(ElementName = "creationdate", DataType = "dateTime", Order = 4)]
       public DateTime CreationDate
       {
          [DebuggerStepThrough]
          get
          {
             return pCreationDate;
          }
          [DebuggerStepThrough]
          set
          {
             pCreationDate = value;
          }
       }

       /// <summary>
       /// Not serialized, so this flag is always false after DeserializeFromXmlString and is
       /// meaningful only when set at runtime.
       /// </summary>
       [XmlIgnore]
       public bool HoldsKey
       {
          [DebuggerStepThrough]
          get
          {
             return pHoldsKey;
          }
          [DebuggerStepThrough]
          set
          {
             pHoldsKey = value;
          }
       }

       [XmlElement(ElementName = "encryptionlevel", Order = 5)]
       public ConstantsCrypto.EEncryptionLevel EncryptionLevel
       {
          [DebuggerStepThrough]
          get
          {
             return pEncryptionLevel;
          }
          [DebuggerStepThrough]
          set
          {
             pEncryptionLevel = value;
          }
       }

       [XmlIgnore]
       public string PhysicalFileName
       {
          [DebuggerStepThrough]
          get
          {
             return pPhysicalFileName;
          }
          [DebuggerStepThrough]
          set
          {
             pPhysicalFileName = value;
          }
       }

       public override string ToString()
       {
          var result = new ToStringUtil(typeof(DPersistentKey));
          result.Add("CreationDate", CreationDate);
          result.Add(CryptoSpecification);
          result.Add("Description", Description);
          result.Add("DisplayText", DisplayText);
          result.Add("UserContextID", UserContextID);
          result.Add("EncryptionLevel", EncryptionLevel);
          result.Add("HoldsKey", HoldsKey);
          result.Add("OrganizationID", OrganizationID);
          result.Add("PhysicalFileName", PhysicalFileName);
          return result.ToString();
       }

       /// <summary>
       /// HoldsKey and PhysicalFileName are left out, so a key read back from XML can equal the
       /// object it was written from.
       /// </summary>
       public override bool Equals(object obj)
       {
          var result = false;
          if (obj is DPersistentKey)
          {
             var that = (DPersistentKey)obj;
             result = true;
             result = result && Object.Equals(this.CreationDate, that.CreationDate);
             result = result && Object.Equals(this.CryptoSpecification, that.CryptoSpecification);
             result = result && Object.Equals(this.Description, that.Description);
             result = result && Object.Equals(this.UserContextID, that.UserContextID);
             result = result && Object.Equals(this.EncryptionLevel, that.EncryptionLevel);
             result = result && Object.Equals(this.OrganizationID, that.OrganizationID);
          }
          return result;
       }

       /// <summary>
       /// XORs the hashes of the same six fields that Equals compares, keeping hashing in step with
       /// equality. The leading 0 does not change the value.
       /// </summary>
       public override int GetHashCode()
       {
          return 0 ^
                 CompareUtil.GetHashCode(this.CreationDate) ^
                 CompareUtil.GetHashCode(this.CryptoSpecification) ^
                 CompareUtil.GetHashCode(this.Description) ^
                 CompareUtil.GetHashCode(this.UserContextID) ^
                 CompareUtil.GetHashCode(this.EncryptionLevel) ^
                 CompareUtil.GetHashCode(this.OrganizationID);
       }

    }
}

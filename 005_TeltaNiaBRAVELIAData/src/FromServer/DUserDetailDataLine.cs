/*
 * Holds a single key/value line of user detail data, with both parts stored as plain strings in
 * the XML attributes Key and Value. Unlike the item classes with list values, the value is kept
 * exactly as assigned, with no Base64 encoding.
 */
using System.Diagnostics;
using System.Xml.Serialization;

using TeltaNia.Crypto.Contract.Interface;
using TeltaNia.Common.Util;

namespace TeltaNia.BRAVELIA.Data.FromServer
{
  [System.Serializable]
  [XmlTypeAttribute(TypeName = "UserDetailDataLine")]
  public class DUserDetailDataLine : BaseSerializableData<DUserDetailDataLine>, IBaseSerializableData
  {
    #region Properties
    string m_key;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [XmlAttribute(AttributeName = "Key")]
    public string Key
    {
      [DebuggerStepThrough]
      get
      {
        return m_key;
      }
      [DebuggerStepThrough]
      set
      {
        m_key = value;
      }
    }

    string m_value;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [XmlAttribute(AttributeName = "Value")]
    public string Value
    {
      [DebuggerStepThrough]
      get
      {
        return m_value;
      }
      [DebuggerStepThrough]
      set
      {
        m_value = value;
      }
    }

    #endregion Properties


    #region	--- Constructors ---

    /// <summary>
    /// for XmlSerializer
    /// </summary>
    public DUserDetailDataLine()
    {
      // Both start as empty strings, so a fresh line writes Key and Value attributes instead of
      // omitting them.
      Key = "";
      Value = "";
    }


    public DUserDetailDataLine(string _key,
                               string _value)
    {
      // Arguments are stored as given; null is accepted and leaves that attribute null.
      Key = _key;
      Value = _value;
    }
    #endregion	--- Constructors ---
  }
}

/*
 * Wraps a list of DUserHighlightsData groups, taking its outer fields and serialization from
 * BasicDataOutFS<DUserHighlightsDataFS>.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;

using TeltaNia.Crypto.Contract.Interface;

namespace TeltaNia.BRAVELIA.Data.FromServer
{
  [System.Serializable]
  [XmlTypeAttribute(TypeName="UserHighlightsDataFS")]
  public class DUserHighlightsDataFS : BasicDataOutFS<DUserHighlightsDataFS>, IBasicDataOutFS, IBaseSerializableData
  {
    #region Properties
    /// <summary>
    /// No constructor creates this list, so it is null until assigned or deserialized; each group
    /// is written as a sibling UserHighlightsData element.
    /// </summary>
    List<DUserHighlightsData> m_userHighlightsData;

    /// <summary>
    /// User highlights data
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [XmlElement("UserHighlightsData")]
    public List<DUserHighlightsData> UserHighlightsData
    {
      [DebuggerStepThrough]
      get
      {
        return m_userHighlightsData;
      }
      [DebuggerStepThrough]
      set
      {
        m_userHighlightsData = value;
      }
    }
    #endregion Properties


    /// <summary>
    /// Explicit implementation, so calls made through IBaseSerializableData go to the base class
    /// Serialize with the same crypto engine.
    /// </summary>
    string IBaseSerializableData.Serialize(ICryptoEngine _CryptoEngine)
    {
      return base.Serialize(_CryptoEngine);
    }
  }
}

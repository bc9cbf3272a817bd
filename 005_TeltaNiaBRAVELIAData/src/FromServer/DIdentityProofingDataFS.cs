/*
 * Wraps a list of DIdentityProofingData groups, taking its outer fields and serialization from
 * BasicDataOutFS<DIdentityProofingDataFS>.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;

using TeltaNia.Crypto.Contract.Interface;

namespace TeltaNia.BRAVELIA.Data.FromServer
{
  [System.Serializable]
  [XmlTypeAttribute(TypeName="IdentityProofingDataFS")]
  public class DIdentityProofingDataFS : BasicDataOutFS<DIdentityProofingDataFS>, IBasicDataOutFS, IBaseSerializableData
  {
    #region Properties
    /// <summary>
    /// No constructor creates this list, so it is null until assigned or deserialized; XmlElement
    /// writes each group as a sibling IdentityProofingData element with no wrapper.
    /// </summary>
    List<DIdentityProofingData> m_identityProofingData;

    /// <summary>
    /// Identity proofing data
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [XmlElement("IdentityProofingData")]
    public List<DIdentityProofingData> IdentityProofingData
    {
      [DebuggerStepThrough]
      get
      {
        return m_identityProofingData;
      }
      [DebuggerStepThrough]
      set
      {
        m_identityProofingData = value;
      }
    }
    #endregion Properties


    /// <summary>
    /// Explicit implementation, so calls made through IBaseSerializableData reach the base class
    /// Serialize with the same crypto engine.
    /// </summary>
    string IBaseSerializableData.Serialize(ICryptoEngine _CryptoEngine)
    {
      return base.Serialize(_CryptoEngine);
    }
  }
}

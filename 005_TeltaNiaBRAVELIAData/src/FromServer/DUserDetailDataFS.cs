/*
 * Wraps a list of DUserDetailData records, getting its other fields and serialization from
 * BasicDataOutFS<DUserDetailDataFS>.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;

using TeltaNia.Crypto.Contract.Interface;

namespace TeltaNia.BRAVELIA.Data.FromServer
{
  [System.Serializable]
  [XmlTypeAttribute(TypeName = "UserDetailDataFS")]
  public class DUserDetailDataFS : BasicDataOutFS<DUserDetailDataFS>, IBasicDataOutFS
  {
    #region Properties
    /// <summary>
    /// XmlElement writes each record as a sibling UserDetailData element with no wrapping element.
    /// </summary>
    List<DUserDetailData> m_userDetailData;

    /// <summary>
    /// User detail data
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [XmlElement("UserDetailData")]
    public List<DUserDetailData> UserDetailData
    {
      [DebuggerStepThrough]
      get
      {
        return m_userDetailData;
      }
      [DebuggerStepThrough]
      set
      {
        m_userDetailData = value;
      }
    }
    #endregion Properties

    /// <summary>
    /// Creating the list here lets callers add records straight away without checking for null.
    /// </summary>
    public DUserDetailDataFS()
    {
      UserDetailData = new List<DUserDetailData>();
    }
  }
}

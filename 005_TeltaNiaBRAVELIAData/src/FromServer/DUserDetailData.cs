/*
 * Holds one user's detail record for XML. Organization id, user context id and user id are written
 * as attributes. A list of DUserDetailDataLine key/value lines is written as repeated DataList
 * elements. Serialization is inherited from BaseSerializableData<DUserDetailData>.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;

using TeltaNia.Crypto.Contract.Interface;
using TeltaNia.Common.Util;

namespace TeltaNia.BRAVELIA.Data.FromServer
{
  [System.Serializable]
  [XmlTypeAttribute(TypeName = "UserDetailData")]
  public class DUserDetailData : BaseSerializableData<DUserDetailData>, IBaseSerializableData
  {
    #region Properties
    /// <summary>
    /// No constructor sets OrganizationId or UserContextId, so they stay null unless assigned or
    /// read from XML, and XmlSerializer omits null attributes.
    /// </summary>
    string m_organizationId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [XmlAttribute(AttributeName = "OrganizationId")]
    public string OrganizationId
    {
      [DebuggerStepThrough]
      get
      {
        return m_organizationId;
      }
      [DebuggerStepThrough]
      set
      {
        m_organizationId = value;
      }
    }

    string m_userContextId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [XmlAttribute(AttributeName = "UserContextId")]
    public string UserContextId
    {
      [DebuggerStepThrough]
      get
      {
        return m_userContextId;
      }
      [DebuggerStepThrough]
      set
      {
        m_userContextId = value;
      }
    }

    string m_userId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [XmlAttribute(AttributeName = "UserId")]
    public string UserId
    {
      [DebuggerStepThrough]
      get
      {
        return m_userId;
      }
      [DebuggerStepThrough]
      set
      {
        m_userId = value;
      }
    }

    /// <summary>
    /// Each line becomes its own DataList element with no wrapper, because XmlElement is applied to
    /// the list itself.
    /// </summary>
    List<DUserDetailDataLine> m_dataList;
    /// <summary>
    /// Identity data information items
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [XmlElement(ElementName = "DataList")]
    public List<DUserDetailDataLine> DataList
    {
      [DebuggerStepThrough]
      get
      {
        return m_dataList;
      }
      [DebuggerStepThrough]
      set
      {
        m_dataList = value;
      }
    }

    #endregion Properties


    #region	--- Constructors ---

    /// <summary>
    /// for XmlSerializer
    /// </summary>
    public DUserDetailData()
    {
      // An empty UserId and an empty list give XmlSerializer and callers a usable object without
      // null checks on these two members.
      UserId = "";
      DataList = new List<DUserDetailDataLine>();
    }


    /// <summary>
    /// The given list is kept by reference, not copied; passing null leaves DataList null.
    /// </summary>
    public DUserDetailData(string _userId,
                           List<DUserDetailDataLine> _dataList)
    {
      UserId=_userId;
      DataList = _dataList;
    }
    #endregion	--- Constructors ---
  }
}

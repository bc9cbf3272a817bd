/*
 * Holds one group of identity proofing data for XML exchange. Six scalar fields are written as XML
 * attributes: position, interaction mode, necessity, priority, main group id and group id. Two
 * lists of DIdentityProofingDataItem are written as child elements. Serialization itself comes
 * from the BaseSerializableData<DIdentityProofingData> base class. Every constructor sets
 * Position, GroupId and DataList, while InteractionMode, Necessity, Priority, MainGroupId and
 * ConfigurationList keep their default of null or 0 until assigned or filled by deserialization.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;

using TeltaNia.Crypto.Contract.Interface;
using TeltaNia.Common.Util;

namespace TeltaNia.BRAVELIA.Data.FromServer
{
  [System.Serializable]
  [XmlTypeAttribute(TypeName="IdentityProofingData")]
  public class DIdentityProofingData : BaseSerializableData<DIdentityProofingData>, IBaseSerializableData
  {
    #region Properties
    /// <summary>
    /// Backing field for Position; it is 0 both by default and in the two constructors that take no
    /// position.
    /// </summary>
    private int m_position;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [XmlAttribute(AttributeName="Position")]
    public int Position
    {
      [DebuggerStepThrough]
      get
      {
        return m_position;
      }
      [DebuggerStepThrough]
      set
      {
        m_position = value;
      }
    }

    /// <summary>
    /// InteractionMode and Necessity are free strings here; the class checks no allowed values and
    /// leaves them null unless set.
    /// </summary>
    string m_interactionMode;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [XmlAttribute(AttributeName="InteractionMode")]
    public string InteractionMode
    {
      [DebuggerStepThrough]
      get
      {
        return m_interactionMode;
      }
      [DebuggerStepThrough]
      set
      {
        m_interactionMode = value;
      }
    }

    string m_necessity;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [XmlAttribute(AttributeName="Necessity")]
    public string Necessity
    {
      [DebuggerStepThrough]
      get
      {
        return m_necessity;
      }
      [DebuggerStepThrough]
      set
      {
        m_necessity = value;
      }
    }

    int m_priority;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [XmlAttribute(AttributeName="Priority")]
    public int Priority
    {
      [DebuggerStepThrough]
      get
      {
        return m_priority;
      }
      [DebuggerStepThrough]
      set
      {
        m_priority = value;
      }
    }

    string m_mainGroupId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [XmlAttribute(AttributeName="MainGroupId")]
    public string MainGroupId
    {
      [DebuggerStepThrough]
      get
      {
        return m_mainGroupId;
      }
      [DebuggerStepThrough]
      set
      {
        m_mainGroupId = value;
      }
    }

    string m_groupId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [XmlAttribute(AttributeName="GroupId")]
    public string GroupId
    {
      [DebuggerStepThrough]
      get
      {
        return m_groupId;
      }
      [DebuggerStepThrough]
      set
      {
        m_groupId = value;
      }
    }

    /// <summary>
    /// Because XmlElement is applied to a list, XmlSerializer writes each item as its own sibling
    /// DataList element with no wrapping element, and an empty list writes nothing.
    /// </summary>
    List<DIdentityProofingDataItem> m_dataList;

    /// <summary>
    /// Identity data information items
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [XmlElement(ElementName="DataList")]
    public List<DIdentityProofingDataItem> DataList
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

    /// <summary>
    /// No constructor assigns this list, so it is null on a new object and code that reads it must
    /// handle null.
    /// </summary>
    List<DIdentityProofingDataItem> m_configurationList;

    /// <summary>
    /// Configuration data
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [XmlElement(ElementName="ConfigurationList")]
    public List<DIdentityProofingDataItem> ConfigurationList
    {
      [DebuggerStepThrough]
      get
      {
        return m_configurationList;
      }
      [DebuggerStepThrough]
      set
      {
        m_configurationList = value;
      }
    }

    #endregion Properties


    #region	--- Constructors ---

    /// <summary>
    /// for XmlSerializer
    /// </summary>
    public DIdentityProofingData()
    {
      // XmlSerializer requires a public parameterless constructor; starting DataList as an empty
      // list lets callers add items without a null check.
      Position = 0;
      GroupId = "";
      DataList = new List<DIdentityProofingDataItem>();
    }


    /// <summary>
    /// Position is fixed at 0, and the given list is kept by reference, so later changes the caller
    /// makes to it show up here and a null argument leaves DataList null.
    /// </summary>
    public DIdentityProofingData(string _groupId,
                                 List<DIdentityProofingDataItem> _dataList)
    {
      Position  = 0;
      GroupId  = _groupId;
      DataList = _dataList;
    }


    /// <summary>
    /// Same as the two-argument form, but with an explicit position.
    /// </summary>
    public DIdentityProofingData(int    _position,
                                 string _groupId,
                                 List<DIdentityProofingDataItem> _dataList)
    {
      Position = _position;
      GroupId  = _groupId;
      DataList = _dataList;
    }
    #endregion	--- Constructors ---
  }
}

/*
 * Holds one group of user highlights for XML exchange. Position, priority, main group id and group
 * id are written as attributes, and two lists of DUserHighlightsDataItem as repeated elements. It
 * has the same shape and constructors as DIdentityProofingData, minus InteractionMode and
 * Necessity. Serialization is inherited from BaseSerializableData<DUserHighlightsData>. No
 * constructor sets Priority, MainGroupId or ConfigurationList, so they stay 0 or null until
 * assigned or deserialized.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;

using TeltaNia.Crypto.Contract.Interface;
using TeltaNia.Common.Util;

namespace TeltaNia.BRAVELIA.Data.FromServer
{
  [System.Serializable]
  [XmlTypeAttribute(TypeName="UserHighlightsData")]
  public class DUserHighlightsData : BaseSerializableData<DUserHighlightsData>, IBaseSerializableData
  {
    #region Properties
    /// <summary>
    /// Backing field for Position; it stays 0 in the constructors that take no position argument.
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
    /// Priority is kept as given; this class neither checks its range nor orders anything by it.
    /// </summary>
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
    /// Each item is written as its own sibling DataList element, since XmlElement is applied
    /// directly to the list.
    /// </summary>
    List<DUserHighlightsDataItem> m_dataList;

    /// <summary>
    /// Identity data information items
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [XmlElement(ElementName="DataList")]
    public List<DUserHighlightsDataItem> DataList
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
    /// Null on a new object because no constructor assigns it, so readers must handle null.
    /// </summary>
    List<DUserHighlightsDataItem> m_configurationList;

    /// <summary>
    /// Configuration data
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [XmlElement(ElementName="ConfigurationList")]
    public List<DUserHighlightsDataItem> ConfigurationList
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
    public DUserHighlightsData()
    {
      // Parameterless constructor required by XmlSerializer; DataList starts empty so items can be
      // added without a null check.
      Position = 0;
      GroupId = "";
      DataList = new List<DUserHighlightsDataItem>();
    }


    /// <summary>
    /// Position is set to 0 and the caller's list is kept by reference, so a null argument leaves
    /// DataList null.
    /// </summary>
    public DUserHighlightsData(string _groupId,
                               List<DUserHighlightsDataItem> _dataList)
    {
      Position  = 0;
      GroupId  = _groupId;
      DataList = _dataList;
    }


    /// <summary>
    /// Same as the two-argument form, but with an explicit position.
    /// </summary>
    public DUserHighlightsData(int    _position,
                               string _groupId,
                               List<DUserHighlightsDataItem> _dataList)
    {
      Position = _position;
      GroupId  = _groupId;
      DataList = _dataList;
    }
    #endregion	--- Constructors ---
  }
}

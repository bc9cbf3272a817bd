/*
 * Describes nested key/value data for XML serialization. A DKeyValueDataFS holds several
 * DKeyValueData groups, and each group has a DataId and a list of DKeyValueDataLine key/value
 * pairs. The XmlType, XmlAttribute and XmlElement attributes fix the element and attribute names
 * in the XML.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using TeltaNia.Crypto.Contract.Interface;

namespace TeltaNia.BRAVELIA.Data.FromServer
{
  [System.Serializable]
  [XmlType("KeyValueData")]
  public class DKeyValueData : BaseSerializableData<DKeyValueData>, IBaseSerializableData
  {
    [XmlAttribute("DataId")]
    public string DataId { get; set; }
    /// <summary>
    /// XmlElement on a list writes each line as a repeated DataList element directly under the
    /// parent, with no wrapping collection element.
    /// </summary>
    [XmlElement("DataList")]
    public List<DKeyValueDataLine> DataList { get; set; }

    /// <summary>
    /// XmlSerializer needs this parameterless constructor to create instances, and it starts with
    /// an empty id and list so neither member is null.
    /// </summary>
    public DKeyValueData()
    {
      DataId = "";
      DataList = new List<DKeyValueDataLine>();
    }

    /// <summary>
    /// Keeps a reference to the caller's list rather than a copy, and a null id or list is stored
    /// as given.
    /// </summary>
    public DKeyValueData(string _userId, List<DKeyValueDataLine> _dataList)
    {
      DataId = _userId;
      DataList = _dataList;
    }
  }

  [System.Serializable]
  [XmlType("KeyValueDataLine")]
  public class DKeyValueDataLine : BaseSerializableData<DKeyValueDataLine>, IBaseSerializableData
  {
    [XmlAttribute("Key")]
    public string Key { get; set; }
    [XmlAttribute("Value")]
    public string Value { get; set; }

    /// <summary>
    /// Empty strings rather than null, so XmlSerializer writes both attributes instead of omitting
    /// them.
    /// </summary>
    public DKeyValueDataLine()
    {
      Key = "";
      Value = "";
    }

    public DKeyValueDataLine(string _key, string _value)
    {
      Key = _key;
      Value = _value;
    }
  }

  [System.Serializable]
  [XmlType("KeyValueDataFS")]
  public class DKeyValueDataFS : BaseSerializableData<DKeyValueDataFS>, IBaseSerializableData
  {
    /// <summary>
    /// Each group is written as a repeated KeyValueData element, again without a wrapping element.
    /// </summary>
    [XmlElement("KeyValueData")]
    public List<DKeyValueData> KeyValueData { get; set; }

    public DKeyValueDataFS()
    {
      KeyValueData = new List<DKeyValueData>();
    }
  }
}

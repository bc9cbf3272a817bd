/*
 * Pairs a key with a list of string values for one highlights entry; the Value setter
 * Base64-encodes each value before storing it.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using TeltaNia.Common.Util;

namespace TeltaNia.BRAVELIA.Data.FromServer
{
	[System.Serializable]
	[XmlTypeAttribute(TypeName="UserHighlightsDataItem")]
	public class DUserHighlightsDataItem
	{
    #region Properties
    /// <summary>
		/// Identity property name
		/// </summary>
    [XmlAttribute(AttributeName="Key")]
    public string Key { get; set; }
    /// <summary>
		/// Identity property data
		/// </summary>
		private List<string> _value;
    /// <summary>
    /// Null or empty input stores a new empty list; otherwise each string, with null taken as "",
    /// is encoded into a new list. The getter returns the encoded form, so writing back a value
    /// read from Value encodes it twice; ["x", null] is stored as two encoded strings.
    /// </summary>
    [XmlAttribute(AttributeName = "Value")]
    public List<string> Value
    {
      set {
        List<string> enc_data = null;
        if (value != null && value.Count > 0)
        {
          enc_data = new List<string>();
          foreach (string v in value) { enc_data.Add(Base64.EncodeBase64(v ?? "")); }
          _value = enc_data;
        } else { _value = new List<string>(); }
      }
      get { return _value; }
    }

    #endregion Properties

		#region	--- Constructors ---

		/// <summary>
		/// for XmlSerializer
		/// </summary>
		public DUserHighlightsDataItem()
		{
			Key   = "";
			// Goes through the setter, so Value starts as an empty list rather than null.
			Value = null;
    }

		public DUserHighlightsDataItem(string       _key,
                                   List<string> _value)
		{
			Key   = _key;
			Value = _value;
		}
		#endregion	--- Constructors ---
	}
}

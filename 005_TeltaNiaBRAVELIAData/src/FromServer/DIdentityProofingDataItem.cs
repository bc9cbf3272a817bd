/*
 * Pairs a key with a list of string values for one identity proofing entry, where the Value setter
 * stores each value Base64-encoded rather than as given.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using TeltaNia.Common.Util;

namespace TeltaNia.BRAVELIA.Data.FromServer
{
	[System.Serializable]
	[XmlTypeAttribute(TypeName="IdentityProofingDataItem")]
	public class DIdentityProofingDataItem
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
    /// Null or empty input stores a new empty list; otherwise each string, with null treated as "",
    /// goes through Base64.EncodeBase64 into a new list. The getter returns the encoded list, so
    /// assigning a value read from Value encodes it a second time. For ["a", null] the stored list
    /// holds two encoded entries, the second being the encoding of "".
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
		public DIdentityProofingDataItem()
		{
			Key   = "";
			// Passing null goes through the setter, so Value starts as an empty list, not null.
			Value = null;
    }

		public DIdentityProofingDataItem(string       _key,
                                     List<string> _value)
		{
			Key   = _key;
			Value = _value;
		}
		#endregion	--- Constructors ---
	}
}

/*
 * Response that adds a list of UserContextData pairs and a DefaultUserContextId string to the
 * shared BasicDataOutFS fields, serialized under the UserContextDataFS XML type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;
using TeltaNia.Crypto.Contract.Interface;

namespace TeltaNia.BRAVELIA.Data.FromServer {

	[Serializable]
	[XmlType(TypeName = "UserContextDataFS")]
	public class DUserContextDataFS : BasicDataOutFS<DUserContextDataFS>, IBasicDataOutFS, IBaseSerializableData {

		private List<DUserContextData> zUserContextData;
	    private string zDefaultUserContextId;

        /// <summary>
        /// Each pair is written as a repeated UserContextData element with no wrapper. The list
        /// stays null until it is assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [XmlElement("UserContextData")]
        public List<DUserContextData> UserContextData {
			[DebuggerStepThrough] get { return zUserContextData; }
			[DebuggerStepThrough] set { zUserContextData = value; }
		}

	    /// <summary>
	    /// Written as a child element, not an attribute. Nothing here checks it against the keys in
	    /// the list.
	    /// </summary>
	    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
	    [XmlElement("DefaultUserContextId")]
	    public string DefaultUserContextId {
	        [DebuggerStepThrough] get { return zDefaultUserContextId; }
	        [DebuggerStepThrough] set { zDefaultUserContextId = value; }
	    }

		/// <summary>
		/// Calls made through the IBaseSerializableData interface run the inherited Serialize.
		/// </summary>
		string IBaseSerializableData.Serialize(ICryptoEngine _CryptoEngine) {
			return base.Serialize(_CryptoEngine);
		}
	}
}

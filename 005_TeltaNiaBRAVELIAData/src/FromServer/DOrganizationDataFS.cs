/*
 * Response that adds a list of OrganizationData pairs and a DefaultOrganizationId string to the
 * shared BasicDataOutFS fields, serialized under the OrganizationDataFS XML type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;
using TeltaNia.Crypto.Contract.Interface;

namespace TeltaNia.BRAVELIA.Data.FromServer {

	[Serializable]
	[XmlType(TypeName = "OrganizationDataFS")]
	public class DOrganizationDataFS : BasicDataOutFS<DOrganizationDataFS>, IBasicDataOutFS, IBaseSerializableData {

		private List<DOrganizationData> zOrganizationData;
	    private string zDefaultOrganizationId;

        /// <summary>
        /// Each pair is written as a repeated OrganizationData element with no wrapper. The list
        /// stays null until it is assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [XmlElement("OrganizationData")]
        public List<DOrganizationData> OrganizationData {
			[DebuggerStepThrough] get { return zOrganizationData; }
			[DebuggerStepThrough] set { zOrganizationData = value; }
		}

	    /// <summary>
	    /// Written as a child element, not an attribute. Nothing here checks it against the keys in
	    /// the list.
	    /// </summary>
	    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
	    [XmlElement("DefaultOrganizationId")]
	    public string DefaultOrganizationId {
	        [DebuggerStepThrough] get { return zDefaultOrganizationId; }
	        [DebuggerStepThrough] set { zDefaultOrganizationId = value; }
	    }

		/// <summary>
		/// Calls made through the IBaseSerializableData interface run the inherited Serialize.
		/// </summary>
		string IBaseSerializableData.Serialize(ICryptoEngine _CryptoEngine) {
			return base.Serialize(_CryptoEngine);
		}
	}
}

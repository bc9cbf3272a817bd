/*
 * Response that adds a list of ConfigurationData pairs to the shared BasicDataOutFS fields and
 * serializes under the ConfigurationDataFS XML type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;
using TeltaNia.Crypto.Contract.Interface;

namespace TeltaNia.BRAVELIA.Data.FromServer {

	[Serializable]
	[XmlType(TypeName = "ConfigurationDataFS")]
	public class DConfigurationDataFS : BasicDataOutFS<DConfigurationDataFS>, IBasicDataOutFS, IBaseSerializableData {

		private List<DConfigurationData> zConfigurationData;

		/// <summary>
		/// Each pair is written as a repeated ConfigurationData element with no wrapping element.
		/// The list stays null until it is assigned.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[XmlElement("ConfigurationData")]
		public List<DConfigurationData> ConfigurationData {
			[DebuggerStepThrough] get { return zConfigurationData; }
			[DebuggerStepThrough] set { zConfigurationData = value; }
		}

		/// <summary>
		/// Calls made through the IBaseSerializableData interface run the inherited Serialize.
		/// </summary>
		string IBaseSerializableData.Serialize(ICryptoEngine _CryptoEngine) {
			return base.Serialize(_CryptoEngine);
		}
	}
}

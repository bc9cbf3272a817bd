/*
 * Response that adds a list of ActionData pairs to the shared BasicDataOutFS fields and serializes
 * under the ActionDataFS XML type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;
using TeltaNia.Crypto.Contract.Interface;

namespace TeltaNia.BRAVELIA.Data.FromServer {

	[Serializable]
	[XmlType(TypeName = "ActionDataFS")]
	public class DActionDataFS : BasicDataOutFS<DActionDataFS>, IBasicDataOutFS, IBaseSerializableData {

		private List<DActionData> zActionData;

		/// <summary>
		/// XmlElement writes each pair as a repeated ActionData element with no wrapping element.
		/// Unlike the base properties, the list stays null until it is assigned.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[XmlElement("ActionData")]
		public List<DActionData> ActionData {
			[DebuggerStepThrough] get { return zActionData; }
			[DebuggerStepThrough] set { zActionData = value; }
		}

		/// <summary>
		/// Calls made through the IBaseSerializableData interface run the inherited Serialize.
		/// </summary>
		string IBaseSerializableData.Serialize(ICryptoEngine _CryptoEngine) {
			return base.Serialize(_CryptoEngine);
		}
	}
}

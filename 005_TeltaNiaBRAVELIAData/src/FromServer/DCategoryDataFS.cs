/*
 * Response that adds a list of CategoryData pairs to the shared BasicDataOutFS fields and
 * serializes under the CategoryDataFS XML type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;
using TeltaNia.Crypto.Contract.Interface;

namespace TeltaNia.BRAVELIA.Data.FromServer {

	[Serializable]
	[XmlType(TypeName = "CategoryDataFS")]
	public class DCategoryDataFS : BasicDataOutFS<DCategoryDataFS>, IBasicDataOutFS, IBaseSerializableData {

		private List<DCategoryData> zCategoryData;

		/// <summary>
		/// Each pair is written as a repeated CategoryData element with no wrapping element. The
		/// list stays null until it is assigned.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[XmlElement("CategoryData")]
		public List<DCategoryData> CategoryData {
			[DebuggerStepThrough] get { return zCategoryData; }
			[DebuggerStepThrough] set { zCategoryData = value; }
		}

		/// <summary>
		/// Calls made through the IBaseSerializableData interface run the inherited Serialize.
		/// </summary>
		string IBaseSerializableData.Serialize(ICryptoEngine _CryptoEngine) {
			return base.Serialize(_CryptoEngine);
		}
	}
}

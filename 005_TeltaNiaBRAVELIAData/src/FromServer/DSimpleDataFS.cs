/*
 * Response that adds two string lists, KeyData and ValueData, to the shared BasicDataOutFS fields
 * and serializes under the SimpleDataFS XML type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;
using TeltaNia.Crypto.Contract.Interface;

namespace TeltaNia.BRAVELIA.Data.FromServer {

	[Serializable]
	[XmlType(TypeName="SimpleDataFS")]
	public class DSimpleDataFS : BasicDataOutFS<DSimpleDataFS>, IBasicDataOutFS, IBaseSerializableData {

		/// <summary>
		/// Both lists start as null, and nothing in this class ties their lengths together.
		/// </summary>
		private List<string> zKeyData;
		private List<string> zValueData;

		/// <summary>
		/// Each string is written as its own KeyData element, and ValueData works the same way,
		/// with no wrapping element.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[XmlElement("KeyData")]
		public List<string> KeyData {
			[DebuggerStepThrough] get { return zKeyData; }
			[DebuggerStepThrough] set { zKeyData = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[XmlElement("ValueData")]
		public List<string> ValueData {
			[DebuggerStepThrough] get { return zValueData; }
			[DebuggerStepThrough] set { zValueData = value; }
		}

		string IBaseSerializableData.Serialize(ICryptoEngine _CryptoEngine) {
			return base.Serialize(_CryptoEngine);
		}
	}
}

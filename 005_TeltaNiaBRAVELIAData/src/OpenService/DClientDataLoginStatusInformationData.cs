/*
 * Wraps an array of DClientDataLoginStatusInformation entries for serialization through
 * BaseSerializableData.
 */
using System.Diagnostics;
using TeltaNia.Common.Util;

namespace TeltaNia.BRAVELIA.Data.OpenService
{
	/// <summary>
	/// The type DClientDataLoginStatusInformationData contains an array of DClientDataLoginStatusInformation objects.
	/// </summary>
	public class DClientDataLoginStatusInformationData : BaseSerializableData<DClientDataLoginStatusInformationData>, IBaseSerializableData
	{
		#region Members

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DClientDataLoginStatusInformation[] zClientDataLoginStatusInformationArray;
		#endregion

		#region Properties

		/// <summary>
		/// Never returns null: a null field is replaced by a new empty array that is stored, so
		/// after setting null a read yields a length-0 array that stays assigned.
		/// </summary>
		public DClientDataLoginStatusInformation[] ClientDataLoginStatusInformationArray { [DebuggerStepThrough] get { return this.zClientDataLoginStatusInformationArray ?? (zClientDataLoginStatusInformationArray = new DClientDataLoginStatusInformation[0]); } [DebuggerStepThrough] set { this.zClientDataLoginStatusInformationArray = value; } }

		#endregion Properties
	}
}

/*
 * Wraps an array of DClientDataWebBrowsingInformation records so a batch can pass through
 * BaseSerializableData as one object.
 */
using System.Diagnostics;
using TeltaNia.Common.Util;

namespace TeltaNia.BRAVELIA.Data.OpenService
{
	/// <summary>
	/// The type DClientDataWebBrowsingInformationData contains an array of DClientDataWebBrowsingInformation objects.
	/// </summary>
	/// <seealso cref="TeltaNia.BRAVELIA.Data.OpenService.DClientDataWebBrowsingInformation"/>
	public class DClientDataWebBrowsingInformationData : BaseSerializableData<DClientDataWebBrowsingInformationData>, IBaseSerializableData
	{
		#region Members

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DClientDataWebBrowsingInformation[] zClientDataWebBrowsingInformationArray;

		#endregion Members

		#region Properties

		/// <summary>
		/// The getter never gives null: when the field is null it stores and returns a new empty
		/// array, so callers can loop or read Length without a check.
		/// </summary>
		public DClientDataWebBrowsingInformation[] ClientDataWebBrowsingInformationArray { [DebuggerStepThrough] get { return this.zClientDataWebBrowsingInformationArray ?? (zClientDataWebBrowsingInformationArray = new DClientDataWebBrowsingInformation[0]); } [DebuggerStepThrough] set { this.zClientDataWebBrowsingInformationArray = value; } }

		#endregion Properties
	}
}

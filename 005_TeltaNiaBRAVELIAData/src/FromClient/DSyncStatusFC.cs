/*
 * Client request carrying only the ID of a password sync request; serialization support comes from
 * BaseSerializableData, given this class as its type argument.
 */
using System.Diagnostics;

namespace TeltaNia.BRAVELIA.Data.FromClient
{
	public class DSyncStatusFC : BaseSerializableData<DSyncStatusFC>, IBaseSerializableData
	{
		#region Members

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string zPasswordSyncRequestId;

		#endregion Members

		#region Properties

		public string PasswordSyncRequestId { [DebuggerStepThrough] get { return this.zPasswordSyncRequestId; } [DebuggerStepThrough] set { this.zPasswordSyncRequestId = value; } }

		#endregion Properties
	}
}

/*
 * Server response on the sync status of one password sync request: the request ID, an overall
 * TopSyncStatus, a list of SyncStatusLineFS rows and a regional setting string. It derives from
 * BasicDataOutFS with itself as type argument, so shared output behaviour comes from that base
 * class.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using TeltaNia.Crypto.Contract.Interface;

namespace TeltaNia.BRAVELIA.Data.FromServer
{
	/// <summary>
	/// The type DSyncStatusFS provide all fields about sync status by syncListByPasswordSyncRequestId method.
	/// </summary>
	public class DSyncStatusFS : BasicDataOutFS<DSyncStatusFS>, IBasicDataOutFS, IBaseSerializableData
	{
		#region Methods

		#region IBaseSerializableData Members

		string IBaseSerializableData.Serialize(ICryptoEngine _CryptoEngine) {
			throw new Exception ("The method or operation is not implemented.");
		}

		#endregion

		#endregion Methods

		#region Members

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string zPasswordSyncRequestId;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private TopSyncStatus zTopSyncStatus;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<SyncStatusLineFS> zSyncStatusLineList;
		/// <summary>
		/// Kept as a raw string; this class neither parses nor checks it.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _RegionalSettingString;

		#endregion Members

		#region Properties

		public string PasswordSyncRequestId { [DebuggerStepThrough] get { return this.zPasswordSyncRequestId; } [DebuggerStepThrough] set { this.zPasswordSyncRequestId = value; } }

		public TopSyncStatus TopSyncStatus { [DebuggerStepThrough] get { return this.zTopSyncStatus; } [DebuggerStepThrough] set { this.zTopSyncStatus = value; } }

		/// <summary>
		/// Null until assigned; the getter returns the stored list itself, so adding rows through
		/// it changes this response.
		/// </summary>
		public List<SyncStatusLineFS> SyncStatusLineList { [DebuggerStepThrough] get { return this.zSyncStatusLineList; } [DebuggerStepThrough] set { this.zSyncStatusLineList = value; } }

		public string RegionalSettingString { [DebuggerStepThrough] get { return this._RegionalSettingString; } [DebuggerStepThrough] set { this._RegionalSettingString = value; } }

		#endregion Properties
	}
}

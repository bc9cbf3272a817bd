/*
 * One row of a sync status result: target name and type, the account, a TransactionStatus, a
 * detail message and error code, and the retry count with its maximum, with ToString rendered by
 * ToStringSupport.
 */
using System.Diagnostics;
using TeltaNia.Common.Util;

namespace TeltaNia.BRAVELIA.Data.FromServer
{
	public class SyncStatusLineFS
	{
		#region Methods

		public override string ToString()
		{
			return new ToStringSupport().ToString(this);
		}

		#endregion Methods

		#region Members

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string zTargetName;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string zTargetType;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string zAccount;
		/// <summary>
		/// Status holds the TransactionStatus value as assigned; no other field here is derived
		/// from it.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private TransactionStatus zStatus;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string zDetailMsg;
		/// <summary>
		/// Error code is kept as a string, null until set; the class does not relate it to Status.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string zErrorCode;
		/// <summary>
		/// RetryCount and RetryCountMax are plain ints that default to 0; the setters store any
		/// value, so keeping the count within the maximum is up to whoever fills the row.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int zRetryCount;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int zRetryCountMax;

		#endregion Members

		#region Properties

		public string TargetName { [DebuggerStepThrough] get { return this.zTargetName; } [DebuggerStepThrough] set { this.zTargetName = value; } }

		public string TargetType { [DebuggerStepThrough] get { return this.zTargetType; } [DebuggerStepThrough] set { this.zTargetType = value; } }

		public string Account { [DebuggerStepThrough] get { return this.zAccount; } [DebuggerStepThrough] set { this.zAccount = value; } }

		public TransactionStatus Status { [DebuggerStepThrough] get { return this.zStatus; } [DebuggerStepThrough] set { this.zStatus = value; } }

		public string DetailMsg { [DebuggerStepThrough] get { return this.zDetailMsg; } [DebuggerStepThrough] set { this.zDetailMsg = value; } }

		public string ErrorCode { [DebuggerStepThrough] get { return this.zErrorCode; } [DebuggerStepThrough] set { this.zErrorCode = value; } }

		public int RetryCount { [DebuggerStepThrough] get { return this.zRetryCount; } [DebuggerStepThrough] set { this.zRetryCount = value; } }

		public int RetryCountMax { [DebuggerStepThrough] get { return this.zRetryCountMax; } [DebuggerStepThrough] set { this.zRetryCountMax = value; } }

		#endregion Properties
	}
}

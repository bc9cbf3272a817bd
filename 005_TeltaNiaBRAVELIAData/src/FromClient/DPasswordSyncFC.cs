/*
 * Holds a client request that selects sync target lines by integer line ID and carries an
 * ExecuteOnPrimary flag; ToString renders the object through ToStringSupport.
 */
using System.Collections.Generic;
using System.Diagnostics;
using TeltaNia.Common.Util;

namespace TeltaNia.BRAVELIA.Data.FromClient
{
	public class DPasswordSyncFC
	{
		#region Members

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<int> zLineIdList;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _zExecuteOnPrimary;

		#endregion Members

		#region Methods

		public override string ToString()
		{
			return new ToStringSupport().ToString(this);
		}

		#endregion Methods

		#region Properties

		/// <summary>
		/// Null until assigned; the setter keeps the caller's list reference, so later changes to
		/// that list show here.
		/// </summary>
		public List<int> LineIdList { [DebuggerStepThrough] get { return this.zLineIdList; } [DebuggerStepThrough] set { this.zLineIdList = value; } }

		public bool ExecuteOnPrimary { [DebuggerStepThrough] get { return this._zExecuteOnPrimary; } [DebuggerStepThrough] set { this._zExecuteOnPrimary = value; } }

		#endregion Properties
	}
}

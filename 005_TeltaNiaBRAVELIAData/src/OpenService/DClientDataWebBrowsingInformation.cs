/*
 * Plain record of one web browsing event: a timestamp, a time status index, domain and user names,
 * browser product name and version, the web site and free additional data, serializable through
 * BaseSerializableData. Every member is a field-backed property with no checks or derived values.
 */
using System;
using System.Diagnostics;
using TeltaNia.Common.Util;

namespace TeltaNia.BRAVELIA.Data.OpenService
{
	/// <summary>
	/// The type DClientDataWebBrowsingInformation contains information about the web browsing activity.
	/// </summary>
	public class DClientDataWebBrowsingInformation : BaseSerializableData<DClientDataWebBrowsingInformation>, IBaseSerializableData
	{
		#region Members

		/// <summary>
		/// DateTime is a value type, so Time reads DateTime.MinValue until set, and an assigned
		/// value keeps its own DateTimeKind.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime zTime;
		/// <summary>
		/// Held as text, not a number; nothing here parses or checks it.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string zTimeStatusIndex;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string zDomainName;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string zUsername;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string zWebBrowserProductName;
		/// <summary>
		/// The browser version is a string, so any comparison of versions is textual, where 10
		/// sorts before 9.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string zWebBrowserProductVersion;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string zWebSite;
		/// <summary>
		/// Unlike the array in the wrapper class, these string fields have no lazy default and read
		/// null until set.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string zAdditionalData;

		#endregion Members

		#region Properties

		public DateTime Time { [DebuggerStepThrough] get { return this.zTime; } [DebuggerStepThrough] set { this.zTime = value; } }

		public string TimeStatusIndex { [DebuggerStepThrough] get { return this.zTimeStatusIndex; } [DebuggerStepThrough] set { this.zTimeStatusIndex = value; } }

		public string DomainName { [DebuggerStepThrough] get { return this.zDomainName; } [DebuggerStepThrough] set { this.zDomainName = value; } }

		public string Username { [DebuggerStepThrough] get { return this.zUsername; } [DebuggerStepThrough] set { this.zUsername = value; } }

		public string WebBrowserProductName { [DebuggerStepThrough] get { return this.zWebBrowserProductName; } [DebuggerStepThrough] set { this.zWebBrowserProductName = value; } }

		public string WebBrowserProductVersion { [DebuggerStepThrough] get { return this.zWebBrowserProductVersion; } [DebuggerStepThrough] set { this.zWebBrowserProductVersion = value; } }

		public string WebSite { [DebuggerStepThrough] get { return this.zWebSite; } [DebuggerStepThrough] set { this.zWebSite = value; } }

		public string AdditionalData { [DebuggerStepThrough] get { return this.zAdditionalData; } [DebuggerStepThrough] set { this.zAdditionalData = value; } }

		#endregion Properties
	}
}

/*
 * Holds the data for an authenticator-registration exchange in four classes, each passing its own
 * type to BaseSerializableData<T> and calling no other code. PreFC holds a retry flag, PreFS a
 * configuration string and FC an operation string, while FS has no members of its own. Both string
 * getters swap null for string.Empty on read and store it, so they never return null.
 */
using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;

// ReSharper disable All

namespace TeltaNia.BRAVELIA.Data.PMWebService {
	#region DPmwsTOTPAuthenticatorRegistrationPreFC
	public class DPmwsTOTPAuthenticatorRegistrationPreFC : BaseSerializableData<DPmwsTOTPAuthenticatorRegistrationPreFC> {
		#region members
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool zIsRetry;
		#endregion
		#region properties
		/// <summary>
		/// IsRetry reads false until set.
		/// </summary>
		public bool IsRetry {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zIsRetry; }
			[System.Diagnostics.DebuggerStepThrough]
			set { zIsRetry = value; }
		}
		#endregion
	}
	#endregion

	#region DPmwsTOTPAuthenticatorRegistrationPreFS
	public class DPmwsTOTPAuthenticatorRegistrationPreFS : BaseSerializableData<DPmwsTOTPAuthenticatorRegistrationPreFS> {
		#region members
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string zConfigurationData;
		#endregion
		#region properties
		/// <summary>
		/// For example, after ConfigurationData = null, the next read returns "" and leaves the
		/// field holding that empty string.
		/// </summary>
		public string ConfigurationData {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zConfigurationData ?? (zConfigurationData = string.Empty); }
			[System.Diagnostics.DebuggerStepThrough]
			set { zConfigurationData = value; }
		}
		#endregion
	}
	#endregion

	#region DPmwsTOTPAuthenticatorRegistrationFC
	public class DPmwsTOTPAuthenticatorRegistrationFC : BaseSerializableData<DPmwsTOTPAuthenticatorRegistrationFC> {
		#region members
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string zOperationData;
		#endregion

		#region properties
		public string OperationData {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zOperationData ?? (zOperationData = string.Empty); }
			[System.Diagnostics.DebuggerStepThrough]
			set { zOperationData = value; }
		}
		#endregion
	}
	#endregion

	#region DPmwsTOTPAuthenticatorRegistrationFS
	/// <summary>
	/// Has no members of its own.
	/// </summary>
	public class DPmwsTOTPAuthenticatorRegistrationFS : BaseSerializableData<DPmwsTOTPAuthenticatorRegistrationFS> {}
	#endregion

}

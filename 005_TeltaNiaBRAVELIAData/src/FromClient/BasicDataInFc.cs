using System.Diagnostics;
using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Interfaces;
using TeltaNia.Common.Util;
using TeltaNia.BRAVELIA.Data.PMWebService;

namespace TeltaNia.BRAVELIA.Data.FromClient
{
	/// <summary>
	/// The type BasicDataInFc is the base class for all InFC data objects.
	/// </summary>
	/// <typeparam name="T">The type argument specifies the real type of the InFC data object.</typeparam>
	public class BasicDataInFc<T> : BaseSerializableData<T>, IBasicDataInFc, IIdentityUser, IIdentityUserContext, IIdentityOrganization
		where T : IBasicDataInFc, IBaseSerializableData, new()
	{
		#region Methods

		public override string ToString()
		{
			// ToString reflects over every property, including CASessionID and CACode, so the
			// output exposes session data wherever it is logged.
			ToStringSupport zzSupport = new ToStringSupport();
			return zzSupport.ToString(this);
		}

		public bool Equals(IIdentityUser _OtherUser)
		{
			// A null argument returns false, unlike DSyncTargetFS, which throws; this instance's
			// own null OrganizationID still throws.
			bool cb = false;
			if (_OtherUser != null) {
				if (this.OrganizationID.Equals(_OtherUser.OrganizationID) &&
					this.UserContextID.Equals(_OtherUser.UserContextID) &&
					this.UserID.Equals(_OtherUser.UserID))
				{
					cb = true;
				}
			}
			return cb;
		}

		public bool Equals(IIdentityUserContext _OtherUserContext)
		{
			bool cb = false;
			if (_OtherUserContext != null) {
				if (this.OrganizationID.Equals(_OtherUserContext.OrganizationID) &&
					this.UserContextID.Equals(_OtherUserContext.UserContextID))
				{
					cb = true;
				}
			}
			return cb;
		}

		public bool Equals(IIdentityOrganization _OtherOrganization)
		{
			bool cb = false;
			if (_OtherOrganization != null) {
				if (this.OrganizationID.Equals(_OtherOrganization.OrganizationID)) {
					cb = true;
				}
			}
			return cb;
		}

		/// <summary>
		/// Asserts (assert pattern) that all elements of the provided user identity are valid (non null, non empty).
		/// </summary>
		/// <param name="_UserIdentity">The user identity to check</param>
		public static void Assert(IIdentityUser _UserIdentity)
		{
			// Asserts run in order, so the first missing part names the failure; empty strings
			// fail the same as null through StringUtil.IsValid.
			DalneNorAssertException.Assert(_UserIdentity != null, "Missing UserIdentity");
			DalneNorAssertException.Assert(StringUtil.IsValid(_UserIdentity.OrganizationID), "Missing UserIdentity.OrganizationID");
			DalneNorAssertException.Assert(StringUtil.IsValid(_UserIdentity.UserContextID), "Missing UserIdentity.UserContextID");
			DalneNorAssertException.Assert(StringUtil.IsValid(_UserIdentity.UserID), "Missing UserIdentity.UserID");
		}

		#endregion Methods

		#region Members

		/// <summary>
		/// Session ID in communicate with PM server. The session ID are required for password manipulation operations.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string zCASessionID;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string zCACode;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string zCAIPAddress;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string zBIPAddress;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ClientType zClientType;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string zClientLanguage;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string zLoggingReference;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? zLoggingReferenceSub;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string zLoggingUserOperation;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool zIsRetryCall;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private AdditionalDataType zAdditionalDataType;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string zAdditionalData;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string zOrganizationID;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string zUserContextID;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string zUserID;

		#endregion Members

		#region Properties

		/// <summary>
		/// Gets or sets session ID in communicate with PM server. The session ID are required for password manipulation operations.
		/// </summary>
		/// <value>Session ID in communicate with PM server. The session ID are required for password manipulation operations.</value>
		public string CASessionID { [DebuggerStepThrough] get { return this.zCASessionID; } [DebuggerStepThrough] set { this.zCASessionID = value; } }

		/// <summary>
		/// Gets or sets the CA code.
		/// </summary>
		/// <value>The CA code.</value>
		public string CACode { [DebuggerStepThrough] get { return this.zCACode; } [DebuggerStepThrough] set { this.zCACode = value; } }

		/// <summary>
		/// Gets or sets the CA IP address.
		/// </summary>
		/// <value>The CA IP address.</value>
		public string CAIPAddress { [DebuggerStepThrough] get { return this.zCAIPAddress; } [DebuggerStepThrough] set { this.zCAIPAddress = value; } }

		public string BIPAddress { [DebuggerStepThrough] get { return this.zBIPAddress; } [DebuggerStepThrough] set { this.zBIPAddress = value; } }

		public ClientType ClientType { [DebuggerStepThrough] get { return this.zClientType; } [DebuggerStepThrough] set { this.zClientType = value; } }

		public string ClientLanguage { [DebuggerStepThrough] get { return this.zClientLanguage; } [DebuggerStepThrough] set { this.zClientLanguage = value; } }

		public string LoggingReference { [DebuggerStepThrough] get { return this.zLoggingReference; } [DebuggerStepThrough] set { this.zLoggingReference = value; } }

		public int? LoggingReferenceSub { [DebuggerStepThrough] get { return this.zLoggingReferenceSub; } [DebuggerStepThrough] set { this.zLoggingReferenceSub = value; } }

		public string LoggingUserOperation { [DebuggerStepThrough] get { return this.zLoggingUserOperation; } [DebuggerStepThrough] set { this.zLoggingUserOperation = value; } }

		/// <summary>
		/// Boolean indicate if it is a retry method call after a failed call.
		/// </summary>
		/// <value>Boolean value.</value>
		public bool IsRetryCall { [DebuggerStepThrough] get { return this.zIsRetryCall; } [DebuggerStepThrough] set { this.zIsRetryCall = value; } }

		/// <summary>
		/// AdditionalDataType indicates the type of AdditionalData and will be verified.
		/// </summary>
		/// <value>The AdditionalDataType indicates the type of AdditionalData and will be verified.</value>
		public AdditionalDataType AdditionalDataType { [DebuggerStepThrough] get { return this.zAdditionalDataType; } [DebuggerStepThrough] set { this.zAdditionalDataType = value; } }

		/// <summary>
		/// AdditionalData provide which user is going to do this action.
		/// </summary>
		/// <value>The AdditionalData provide which user is going to do this action.</value>
		public string AdditionalData { [DebuggerStepThrough] get { return this.zAdditionalData; } [DebuggerStepThrough] set { this.zAdditionalData = value; } }

		#endregion Properties

		#region IIdentityOrganization Members
		/// <summary>
		/// Gets or sets the id of the user's organization
		/// </summary>
		public string OrganizationID { [DebuggerStepThrough] get { return this.zOrganizationID; } [DebuggerStepThrough] set { this.zOrganizationID = value; } }
		#endregion

		#region IIdentityUserContext Members

		public string UserContextID { [DebuggerStepThrough] get { return this.zUserContextID; } [DebuggerStepThrough] set { this.zUserContextID = value; } }
		#endregion

		#region IIdentityUser Members

		public string UserID { [DebuggerStepThrough] get { return this.zUserID; } [DebuggerStepThrough] set { this.zUserID = value; } }

		#endregion
	}
}

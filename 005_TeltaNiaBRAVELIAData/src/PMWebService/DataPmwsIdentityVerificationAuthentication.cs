/*
 * Provides two serializable payload types that each expose a single OperationData string; neither
 * adds state beyond it.
 */
namespace TeltaNia.BRAVELIA.Data.PMWebService
{
	public class DPmwsIdentityVerificationAuthenticationFC : BaseSerializableData<DPmwsIdentityVerificationAuthenticationFC>, IBaseSerializableData
	{
		private string zOperationData;

		public string OperationData
		{
			// Assigning null is allowed, but the next read stores and returns string.Empty in its
			// place, so no caller ever reads null here.
			get { return zOperationData ?? (zOperationData = string.Empty); }
			set { zOperationData = value; }
		}
	}

	public class DPmwsIdentityVerificationAuthenticationFS : BaseSerializableData<DPmwsIdentityVerificationAuthenticationFS>, IBaseSerializableData
	{
		private string zOperationData;

		public string OperationData
		{
			get { return zOperationData ?? (zOperationData = string.Empty); }
			set { zOperationData = value; }
		}
	}
}

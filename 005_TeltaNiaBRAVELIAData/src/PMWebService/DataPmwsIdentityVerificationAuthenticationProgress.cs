/*
 * Holds one OperationData string in each of two serializable payload types that derive from
 * BaseSerializableData over themselves.
 */
namespace TeltaNia.BRAVELIA.Data.PMWebService
{
	public class DPmwsIdentityVerificationAuthenticationProgressFC : BaseSerializableData<DPmwsIdentityVerificationAuthenticationProgressFC>, IBaseSerializableData
	{
		private string zOperationData;

		public string OperationData
		{
			// On a null field the null-coalescing assignment stores string.Empty before returning
			// it, so this getter never returns null.
			get { return zOperationData ?? (zOperationData = string.Empty); }
			set { zOperationData = value; }
		}
	}

	public class DPmwsIdentityVerificationAuthenticationProgressFS : BaseSerializableData<DPmwsIdentityVerificationAuthenticationProgressFS>, IBaseSerializableData
	{
		private string zOperationData;

		public string OperationData
		{
			get { return zOperationData ?? (zOperationData = string.Empty); }
			set { zOperationData = value; }
		}
	}
}

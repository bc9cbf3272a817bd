/*
 * Declares two serializable payload types, each holding one OperationData string and nothing else.
 */
namespace TeltaNia.BRAVELIA.Data.PMWebService
{
	public class DPmwsIdentityVerificationFC : BaseSerializableData<DPmwsIdentityVerificationFC>, IBaseSerializableData
	{
		private string zOperationData;

		public string OperationData
		{
			// Null becomes an empty string, which is stored, so this getter never yields null.
			get { return zOperationData ?? (zOperationData = string.Empty); }
			set { zOperationData = value; }
		}
	}

	public class DPmwsIdentityVerificationFS : BaseSerializableData<DPmwsIdentityVerificationFS>, IBaseSerializableData
	{
		private string zOperationData;

		public string OperationData
		{
			get { return zOperationData ?? (zOperationData = string.Empty); }
			set { zOperationData = value; }
		}
	}
}

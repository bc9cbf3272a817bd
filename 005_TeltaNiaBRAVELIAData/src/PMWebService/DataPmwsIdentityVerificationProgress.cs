/*
 * Declares two serializable payload types, each carrying a single OperationData string and no
 * other fields.
 */
namespace TeltaNia.BRAVELIA.Data.PMWebService
{
	public class DPmwsIdentityVerificationProgressFC : BaseSerializableData<DPmwsIdentityVerificationProgressFC>, IBaseSerializableData
	{
		private string zOperationData;

		public string OperationData
		{
			// The first read of a null field stores string.Empty, so this getter never hands out
			// null.
			get { return zOperationData ?? (zOperationData = string.Empty); }
			set { zOperationData = value; }
		}
	}

	public class DPmwsIdentityVerificationProgressFS : BaseSerializableData<DPmwsIdentityVerificationProgressFS>, IBaseSerializableData
	{
		private string zOperationData;

		public string OperationData
		{
			get { return zOperationData ?? (zOperationData = string.Empty); }
			set { zOperationData = value; }
		}
	}
}

/*
 * Wraps one OperationData string in each of two serializable payload types.
 */
namespace TeltaNia.BRAVELIA.Data.PMWebService
{
	public class DPmwsMitIDRegistrationProgressFC : BaseSerializableData<DPmwsMitIDRegistrationProgressFC>, IBaseSerializableData
	{
		private string zOperationData;

		public string OperationData
		{
			// When the field is null, string.Empty is stored and returned, so null never leaves
			// this getter.
			get { return zOperationData ?? (zOperationData = string.Empty); }
			set { zOperationData = value; }
		}
	}

	public class DPmwsMitIDRegistrationProgressFS : BaseSerializableData<DPmwsMitIDRegistrationProgressFS>, IBaseSerializableData
	{
		private string zOperationData;

		public string OperationData
		{
			get { return zOperationData ?? (zOperationData = string.Empty); }
			set { zOperationData = value; }
		}
	}
}

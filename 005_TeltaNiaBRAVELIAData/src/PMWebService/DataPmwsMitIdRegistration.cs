/*
 * Provides two serializable payload types that each carry only an OperationData string.
 */
namespace TeltaNia.BRAVELIA.Data.PMWebService
{
	public class DPmwsMitIDRegistrationFC : BaseSerializableData<DPmwsMitIDRegistrationFC>, IBaseSerializableData
	{
		private string zOperationData;

		public string OperationData
		{
			// A null field gets string.Empty assigned on first read, so the getter never returns
			// null.
			get { return zOperationData ?? (zOperationData = string.Empty); }
			set { zOperationData = value; }
		}
	}

	public class DPmwsMitIDRegistrationFS : BaseSerializableData<DPmwsMitIDRegistrationFS>, IBaseSerializableData
	{
		private string zOperationData;

		public string OperationData
		{
			get { return zOperationData ?? (zOperationData = string.Empty); }
			set { zOperationData = value; }
		}
	}
}

/*
 * Carries a single OperationData string in each of two serializable payload types.
 */
namespace TeltaNia.BRAVELIA.Data.PMWebService
{
	public class DPmwsSAMLAuthenticationProgressFC : BaseSerializableData<DPmwsSAMLAuthenticationProgressFC>, IBaseSerializableData
	{
		private string zOperationData;

		public string OperationData
		{
			// The first read of a null field stores string.Empty, so the getter never returns
			// null.
			get { return zOperationData ?? (zOperationData = string.Empty); }
			set { zOperationData = value; }
		}
	}

	public class DPmwsSAMLAuthenticationProgressFS : BaseSerializableData<DPmwsSAMLAuthenticationProgressFS>, IBaseSerializableData
	{
		private string zOperationData;

		public string OperationData
		{
			get { return zOperationData ?? (zOperationData = string.Empty); }
			set { zOperationData = value; }
		}
	}
}

/*
 * Declares two serializable payload types that each wrap a single OperationData string.
 */
namespace TeltaNia.BRAVELIA.Data.PMWebService
{
	public class DPmwsSAMLRegistrationProgressFC : BaseSerializableData<DPmwsSAMLRegistrationProgressFC>, IBaseSerializableData
	{
		private string zOperationData;

		public string OperationData
		{
			// When the field is null, the getter stores string.Empty and returns it, so it never
			// returns null.
			get { return zOperationData ?? (zOperationData = string.Empty); }
			set { zOperationData = value; }
		}
	}

	public class DPmwsSAMLRegistrationProgressFS : BaseSerializableData<DPmwsSAMLRegistrationProgressFS>, IBaseSerializableData
	{
		private string zOperationData;

		public string OperationData
		{
			get { return zOperationData ?? (zOperationData = string.Empty); }
			set { zOperationData = value; }
		}
	}
}

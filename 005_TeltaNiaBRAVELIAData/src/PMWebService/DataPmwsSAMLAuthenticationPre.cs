/*
 * Declares two serializable payload types: the first has only an OperationData string, while the
 * second adds a ConfigurationData string.
 */
namespace TeltaNia.BRAVELIA.Data.PMWebService
{
	public class DPmwsSAMLAuthenticationPreFC : BaseSerializableData<DPmwsSAMLAuthenticationPreFC>, IBaseSerializableData
	{
		private string zOperationData;

		public string OperationData
		{
			get { return zOperationData ?? (zOperationData = string.Empty); }
			set { zOperationData = value; }
		}
	}

	public class DPmwsSAMLAuthenticationPreFS : BaseSerializableData<DPmwsSAMLAuthenticationPreFS>, IBaseSerializableData
	{
		private string zConfigurationData;
		private string zOperationData;

		public string ConfigurationData
		{
			// Yields an empty string for null but leaves the field null, unlike the OperationData
			// getter, which writes the empty string back.
			get { return zConfigurationData ?? ""; }
			set { zConfigurationData = value; }
		}

		public string OperationData
		{
			get { return zOperationData ?? (zOperationData = string.Empty); }
			set { zOperationData = value; }
		}
	}
}

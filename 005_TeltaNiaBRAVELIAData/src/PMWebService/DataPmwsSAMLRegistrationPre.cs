/*
 * Defines two serializable payload types: one carries an OperationData string, and the other
 * carries both ConfigurationData and OperationData strings.
 */
namespace TeltaNia.BRAVELIA.Data.PMWebService
{
	public class DPmwsSAMLRegistrationPreFC : BaseSerializableData<DPmwsSAMLRegistrationPreFC>, IBaseSerializableData
	{
		private string zOperationData;

		public string OperationData
		{
			get { return zOperationData ?? (zOperationData = string.Empty); }
			set { zOperationData = value; }
		}
	}

	public class DPmwsSAMLRegistrationPreFS : BaseSerializableData<DPmwsSAMLRegistrationPreFS>, IBaseSerializableData
	{
		private string zConfigurationData;
		private string zOperationData;

		public string ConfigurationData
		{
			// Returns an empty string while the field is null but never assigns it, so the field
			// keeps null until a value is set.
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

/*
 * Declares two serializable payload types: one carries only an OperationData string, and the other
 * carries ConfigurationData alongside OperationData.
 */
namespace TeltaNia.BRAVELIA.Data.PMWebService
{
	public class DPmwsMitIDRegistrationPreFC : BaseSerializableData<DPmwsMitIDRegistrationPreFC>, IBaseSerializableData
	{
		private string zOperationData;

		public string OperationData
		{
			get { return zOperationData ?? (zOperationData = string.Empty); }
			set { zOperationData = value; }
		}
	}

	public class DPmwsMitIDRegistrationPreFS : BaseSerializableData<DPmwsMitIDRegistrationPreFS>, IBaseSerializableData
	{
		private string zConfigurationData;
		private string zOperationData;

		public string ConfigurationData
		{
			// Gives back an empty string for null without assigning it, so the field stays null,
			// whereas OperationData stores its empty string.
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

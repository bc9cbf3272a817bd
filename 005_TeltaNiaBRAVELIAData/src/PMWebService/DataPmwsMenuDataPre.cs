/*
 * Pairs a payload that holds only a retry flag with one that holds only a ConfigurationData
 * string.
 */
namespace TeltaNia.BRAVELIA.Data.PMWebService
{
	public class DPmwsMenuDataPreFC : BaseSerializableData<DPmwsMenuDataPreFC>, IBaseSerializableData
	{
		private bool zIsRetry;

		public bool IsRetry
		{
			get { return zIsRetry; }
			set { zIsRetry = value; }
		}
	}

	public class DPmwsMenuDataPreFS : BaseSerializableData<DPmwsMenuDataPreFS>, IBaseSerializableData
	{
		private string zConfigurationData;

		public string ConfigurationData
		{
			// A null field is replaced by string.Empty and stored, so the getter never yields
			// null.
			get { return zConfigurationData ?? (zConfigurationData = string.Empty); }
			set { zConfigurationData = value; }
		}
	}
}

/*
 * Defines two serializable payload types that each carry a single OperationData string and no
 * other state of their own.
 */
namespace TeltaNia.BRAVELIA.Data.PMWebService
{
	public class DPmwsDuoSecurityAPIAuthenticationProgressFC : BaseSerializableData<DPmwsDuoSecurityAPIAuthenticationProgressFC>, IBaseSerializableData
	{
		private string zOperationData;

		public string OperationData
		{
			// A null field, including one left by setting null, is replaced by string.Empty and
			// stored on read, so this getter never returns null.
			get { return zOperationData ?? (zOperationData = string.Empty); }
			set { zOperationData = value; }
		}
	}

	public class DPmwsDuoSecurityAPIAuthenticationProgressFS : BaseSerializableData<DPmwsDuoSecurityAPIAuthenticationProgressFS>, IBaseSerializableData
	{
		private string zOperationData;

		public string OperationData
		{
			get { return zOperationData ?? (zOperationData = string.Empty); }
			set { zOperationData = value; }
		}
	}
}

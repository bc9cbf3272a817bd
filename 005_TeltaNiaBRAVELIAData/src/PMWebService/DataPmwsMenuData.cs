/*
 * Declares two serializable payload types: the first carries one OperationData string, and the
 * second declares no members of its own beyond what its base class supplies.
 */
namespace TeltaNia.BRAVELIA.Data.PMWebService
{
	public class DPmwsMenuDataFC : BaseSerializableData<DPmwsMenuDataFC>, IBaseSerializableData
	{
		private string zOperationData;

		public string OperationData
		{
			get { return zOperationData ?? (zOperationData = string.Empty); }
			set { zOperationData = value; }
		}
	}

	public class DPmwsMenuDataFS : BaseSerializableData<DPmwsMenuDataFS>, IBaseSerializableData
	{
	}
}

/*
 * Defines two serializable payload types: the first pairs a retry flag with an OperationData
 * string, the second holds only an OperationData string.
 */
namespace TeltaNia.BRAVELIA.Data.PMWebService
{
	public class DPmwsIdentityVerificationPreFC : BaseSerializableData<DPmwsIdentityVerificationPreFC>, IBaseSerializableData
	{
		/// <summary>
		/// Starts as false, the bool default, until a caller sets it.
		/// </summary>
		private bool zIsRetry;
		private string zOperationData;

		public bool IsRetry
		{
			get { return zIsRetry; }
			set { zIsRetry = value; }
		}

		public string OperationData
		{
			// A null field is replaced by string.Empty and stored, so reads always see a non-null
			// string.
			get { return zOperationData ?? (zOperationData = string.Empty); }
			set { zOperationData = value; }
		}
	}

	public class DPmwsIdentityVerificationPreFS : BaseSerializableData<DPmwsIdentityVerificationPreFS>, IBaseSerializableData
	{
		private string zOperationData;

		public string OperationData
		{
			get { return zOperationData ?? (zOperationData = string.Empty); }
			set { zOperationData = value; }
		}
	}
}

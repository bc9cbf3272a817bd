/*
 * Carries one OperationData string in each of two serializable payload types, and both derive from
 * BaseSerializableData typed on themselves.
 */
namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    public class DPmwsMitIDAuthenticationFC : BaseSerializableData<DPmwsMitIDAuthenticationFC>, IBaseSerializableData
    {
        private string zOperationData;

        public string OperationData
        {
            // Reading while the field is null stores string.Empty in it and returns that, so null
            // set earlier comes back as an empty string.
            get { return zOperationData ?? (zOperationData = string.Empty); }
            set { zOperationData = value; }
        }
    }

    public class DPmwsMitIDAuthenticationFS : BaseSerializableData<DPmwsMitIDAuthenticationFS>, IBaseSerializableData
    {
        private string zOperationData;

        public string OperationData
        {
            get { return zOperationData ?? (zOperationData = string.Empty); }
            set { zOperationData = value; }
        }
    }
}

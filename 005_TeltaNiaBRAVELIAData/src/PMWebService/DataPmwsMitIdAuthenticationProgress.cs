/*
 * Declares two serializable payload types, each wrapping a single OperationData string with no
 * other state.
 */
namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    public class DPmwsMitIDAuthenticationProgressFC : BaseSerializableData<DPmwsMitIDAuthenticationProgressFC>, IBaseSerializableData
    {
        private string zOperationData;

        public string OperationData
        {
            // Null in the field is turned into string.Empty and written back on read, so callers
            // never receive null from this property.
            get { return zOperationData ?? (zOperationData = string.Empty); }
            set { zOperationData = value; }
        }
    }

    public class DPmwsMitIDAuthenticationProgressFS : BaseSerializableData<DPmwsMitIDAuthenticationProgressFS>, IBaseSerializableData
    {
        private string zOperationData;

        public string OperationData
        {
            get { return zOperationData ?? (zOperationData = string.Empty); }
            set { zOperationData = value; }
        }
    }
}

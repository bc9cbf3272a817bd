/*
 * Provides two serializable payload types, each holding one OperationData string and no further
 * state of its own.
 */
namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    public class DPmwsSAMLRegistrationFC : BaseSerializableData<DPmwsSAMLRegistrationFC>, IBaseSerializableData
    {
        private string zOperationData;

        public string OperationData
        {
            // Null is replaced by string.Empty, which is then kept in the field, so every read
            // after that sees the empty string.
            get { return zOperationData ?? (zOperationData = string.Empty); }
            set { zOperationData = value; }
        }
    }

    public class DPmwsSAMLRegistrationFS : BaseSerializableData<DPmwsSAMLRegistrationFS>, IBaseSerializableData
    {
        private string zOperationData;

        public string OperationData
        {
            get { return zOperationData ?? (zOperationData = string.Empty); }
            set { zOperationData = value; }
        }
    }
}

/*
 * Defines two serializable payload types, each exposing a single OperationData string and deriving
 * from BaseSerializableData over itself.
 */
namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    public class DPmwsSAMLAuthenticationFC : BaseSerializableData<DPmwsSAMLAuthenticationFC>, IBaseSerializableData
    {
        private string zOperationData;

        public string OperationData
        {
            // A null field, from construction or from setting null, is replaced by string.Empty
            // and stored on read.
            get { return zOperationData ?? (zOperationData = string.Empty); }
            set { zOperationData = value; }
        }
    }

    public class DPmwsSAMLAuthenticationFS : BaseSerializableData<DPmwsSAMLAuthenticationFS>, IBaseSerializableData
    {
        private string zOperationData;

        public string OperationData
        {
            get { return zOperationData ?? (zOperationData = string.Empty); }
            set { zOperationData = value; }
        }
    }
}

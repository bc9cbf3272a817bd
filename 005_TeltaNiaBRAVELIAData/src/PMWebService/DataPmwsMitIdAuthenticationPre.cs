/*
 * Defines two serializable payload types: the first holds only an OperationData string, and the
 * second holds both a ConfigurationData and an OperationData string.
 */
namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    public class DPmwsMitIDAuthenticationPreFC : BaseSerializableData<DPmwsMitIDAuthenticationPreFC>, IBaseSerializableData
    {
        private string zOperationData;

        public string OperationData
        {
            get { return zOperationData ?? (zOperationData = string.Empty); }
            set { zOperationData = value; }
        }
    }

    public class DPmwsMitIDAuthenticationPreFS : BaseSerializableData<DPmwsMitIDAuthenticationPreFS>, IBaseSerializableData
    {
        private string zConfigurationData;
        private string zOperationData;

        public string ConfigurationData
        {
            // Returns an empty string for a null field but, unlike OperationData below, does not
            // store it, so the field itself stays null until a value is set.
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

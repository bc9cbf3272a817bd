/*
 * Wraps one OperationData string in each of two serializable payload types, and both pass their
 * own type as the generic argument of BaseSerializableData.
 */
namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    public class DPmwsDuoSecurityAPIAuthenticationFC : BaseSerializableData<DPmwsDuoSecurityAPIAuthenticationFC>, IBaseSerializableData
    {
        private string zOperationData;

        public string OperationData
        {
            // Reading a null field writes string.Empty back into it, so after the first read both
            // the property and the field hold an empty string instead of null.
            get { return zOperationData ?? (zOperationData = string.Empty); }
            set { zOperationData = value; }
        }
    }

    public class DPmwsDuoSecurityAPIAuthenticationFS : BaseSerializableData<DPmwsDuoSecurityAPIAuthenticationFS>, IBaseSerializableData
    {
        private string zOperationData;

        public string OperationData
        {
            get { return zOperationData ?? (zOperationData = string.Empty); }
            set { zOperationData = value; }
        }
    }
}

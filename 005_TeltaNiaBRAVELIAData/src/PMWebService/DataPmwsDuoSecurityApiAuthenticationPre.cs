/*
 * Declares two serializable payload types: the first carries a retry flag together with an
 * OperationData string, while the second carries only an OperationData string.
 */
namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    public class DPmwsDuoSecurityAPIAuthenticationPreFC : BaseSerializableData<DPmwsDuoSecurityAPIAuthenticationPreFC>, IBaseSerializableData
    {
        /// <summary>
        /// Stays at the bool default of false unless a caller sets it.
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
            // Null is swapped for string.Empty and kept in the field on first read, so callers can
            // use the value without a null check.
            get { return zOperationData ?? (zOperationData = string.Empty); }
            set { zOperationData = value; }
        }
    }

    public class DPmwsDuoSecurityAPIAuthenticationPreFS : BaseSerializableData<DPmwsDuoSecurityAPIAuthenticationPreFS>, IBaseSerializableData
    {
        private string zOperationData;

        public string OperationData
        {
            get { return zOperationData ?? (zOperationData = string.Empty); }
            set { zOperationData = value; }
        }
    }
}

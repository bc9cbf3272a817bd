
namespace TeltaNia.BRAVELIA.Data.PMWebService {
    /// <summary>
    /// This class represents the Front-channel response data to the PMWS preauthentication service.
    /// </summary>
    public class DPmwsSmartCardAuthenticationPreFC : BaseSerializableData<DPmwsSmartCardAuthenticationPreFC> {
        /// <summary>
        /// Holds false until set, so a new instance always reports a first attempt rather than a
        /// retry.
        /// </summary>
        private bool zIsRetry;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is retry.
        /// </summary>
        ///
        /// <value>
        /// <c>true</c> if this instance is retry; otherwise, <c>false</c>.
        /// </value>
        public bool IsRetry {
            get {
                return zIsRetry;
            }
            set {
                zIsRetry = value;
            }
        }

        private string zOperationData;
        /// <summary>
        /// <para>Gets or sets the operation data used during preauth.</para>
        /// <para>Default: empty</para>
        /// </summary>
        /// <value>
        /// The operation data.
        /// </value>
        public string OperationData {
            get {
                // A null field is replaced by an empty string on first read and kept, so callers
                // never see null even after the setter is given null.
                return zOperationData ?? (zOperationData = string.Empty);
            }
            set {
                zOperationData = value;
            }
        }
    }
}

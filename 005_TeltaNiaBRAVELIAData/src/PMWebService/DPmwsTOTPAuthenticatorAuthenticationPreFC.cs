
namespace TeltaNia.BRAVELIA.Data.PMWebService {
    /// <summary>
    /// This class represents the Front-channel response data to the PMWS preauthentication service.
    /// </summary>
    public class DPmwsTOTPAuthenticatorAuthenticationPreFC : BaseSerializableData<DPmwsTOTPAuthenticatorAuthenticationPreFC> {

        /// <summary>
        /// Holds false until set, so a new instance counts as a first attempt; this class carries
        /// no operation data.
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
    }
}

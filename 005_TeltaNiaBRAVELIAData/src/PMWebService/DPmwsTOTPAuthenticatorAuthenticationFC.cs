namespace TeltaNia.BRAVELIA.Data.PMWebService {

    /// <summary>
    /// Carries only the operation data string, which reads as empty rather than null.
    /// </summary>
    public class DPmwsTOTPAuthenticatorAuthenticationFC : BaseSerializableData<DPmwsTOTPAuthenticatorAuthenticationFC> {
        private string zOperationData;
        /// <summary>
        /// <para>Gets or sets the operation data.</para>
        /// <para>Default: empty</para>
        /// </summary>
        /// <value>
        /// The operation data.
        /// </value>
        public string OperationData {
            get {
                // Null becomes an empty string on first read and is then kept.
                return zOperationData ?? (zOperationData = string.Empty);
            }
            set {
                zOperationData = value;
            }
        }
    }
}

namespace TeltaNia.BRAVELIA.Data.PMWebService {

    /// <summary>
    /// This class represents the Front-channel response data to the PMWS preauthentication service.
    /// </summary>
    public class DPmwsTOTPAuthenticatorAuthenticationPreFS : BaseSerializableData<DPmwsTOTPAuthenticatorAuthenticationPreFS> {
        /// <summary>
        /// This string may be null, but the getter turns null into an empty string.
        /// </summary>
        private string zConfigurationData;
        /// <summary>
        /// <para>Gets or sets the configuration data used during preauth.</para>
        /// <para>Default: empty</para>
        /// </summary>
        /// <value>
        /// The configuration data.
        /// </value>
        public string ConfigurationData {
            get {
                // The empty string is stored on first read, so callers never get null back from
                // this getter.
                return zConfigurationData ?? (zConfigurationData = string.Empty);
            }
            set {
                zConfigurationData = value;
            }
        }
    }
}

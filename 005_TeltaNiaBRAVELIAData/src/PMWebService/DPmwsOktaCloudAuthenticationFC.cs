namespace TeltaNia.BRAVELIA.Data.PMWebService {

    /// <summary>
    /// Carries only the operation data string, which reads as empty rather than null.
    /// </summary>
    public class DPmwsOktaCloudAuthenticationFC : BaseSerializableData<DPmwsOktaCloudAuthenticationFC> {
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
                // Null becomes an empty string on first read, and that empty string is then stored
                // in the field.
                return zOperationData ?? (zOperationData = string.Empty);
            }
            set {
                zOperationData = value;
            }
        }
    }
}

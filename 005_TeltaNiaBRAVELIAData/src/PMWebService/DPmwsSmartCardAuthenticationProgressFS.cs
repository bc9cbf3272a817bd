namespace TeltaNia.BRAVELIA.Data.PMWebService {

    public class DPmwsSmartCardAuthenticationProgressFS : BaseSerializableData<DPmwsSmartCardAuthenticationProgressFS> {
        /// <summary>
        /// This string may be null, but the getter turns null into an empty string.
        /// </summary>
        private string zOperationData;
        /// <summary>
        /// <para>Gets or sets the operation data that should be used during AuthFC.</para>
        /// <para>Default: empty</para>
        /// </summary>
        /// <value>
        /// The operation data.
        /// </value>
        public string OperationData {
            get {
                // Lazily stores an empty string, so the getter never returns null even after the
                // setter is given null.
                return zOperationData ?? (zOperationData = string.Empty);
            }
            set {
                zOperationData = value;
            }
        }
    }
}

namespace TeltaNia.BRAVELIA.Data.PMWebService {

    /// <summary>
    /// The Pin is an auto-property with no default, so unlike the other strings here it can read
    /// back as null.
    /// </summary>
    public class DPmwsSmsPinAuthenticationFC : BaseSerializableData<DPmwsSmsPinAuthenticationFC> {
        /// <summary>
        /// Gets or sets the pin.
        /// </summary>
        ///
        /// <value>
        /// The pin.
        /// </value>
        public string Pin { get; set; }

    }
}

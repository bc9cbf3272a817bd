namespace TeltaNia.BRAVELIA.Data.PMWebService {
    using System.Collections.Generic;

    /// <summary>
    /// This class represents the Front-channel response data to the PMWS preauthentication service.
    /// </summary>
    public class DPmwsSmsPinAuthenticationPreFS : BaseSerializableData<DPmwsSmsPinAuthenticationPreFS> {
        private List<string> zSuccesfullDestinations;
        /// <summary>
        /// Gets or sets the destinations.
        /// </summary>
        ///
        /// <value>
        /// The destinations.
        /// </value>
        public List<string> SuccesfullDestinations {
            get {
                // The getter creates and keeps an empty list when none is set, so items added to
                // the returned list persist; an empty list means no destination was recorded.
                return zSuccesfullDestinations ?? (zSuccesfullDestinations = new List<string>());
            }
            set {
                zSuccesfullDestinations = value;
            }
        }
    }
}

using System.Collections.Generic;

namespace TeltaNia.BRAVELIA.Data.PMWebService {
    /// <summary>
    /// This class represents the Front-channel response data to the PMWS preauthentication service.
    /// </summary>
    public class DPmwsSmsPinAuthenticationPreFC : BaseSerializableData<DPmwsSmsPinAuthenticationPreFC> {
        private List<string> zTargetDestinations;
        /// <summary>
        /// Gets or sets the destinations.
        /// </summary>
        ///
        /// <value>
        /// The destinations.
        /// </value>
        public List<string> TargetDestinations {
            get {
                // The getter creates and keeps an empty list when none is set, so items added to
                // the returned list stay on this object.
                return zTargetDestinations ?? (zTargetDestinations = new List<string>());
            }
            set {
                zTargetDestinations = value;
            }
        }

        private string zReferenceId;
        /// <summary>
        /// Gets or sets the reference identifier.
        /// </summary>
        ///
        /// <value>
        /// The reference identifier.
        /// </value>
        public string ReferenceId {
            get {
                // A null value reads back as an empty string, so callers can compare it without a
                // null check.
                return zReferenceId ?? (zReferenceId = string.Empty);
            }
            set {
                zReferenceId = value;
            }
        }
    }
}

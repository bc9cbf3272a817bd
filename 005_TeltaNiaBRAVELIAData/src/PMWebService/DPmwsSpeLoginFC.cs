
/*
 * Carries machine-or-domain, user id and user name strings through BaseSerializableData, with no
 * defaults on any of the three.
 */
namespace TeltaNia.BRAVELIA.Data.PMWebService {
    /// <summary>
    /// This class represents the Front-channel response data to the PMWS preauthentication service.
    /// </summary>
    public class DPmwsSpeLoginFC : BaseSerializableData<DPmwsSpeLoginFC> {
        private string zMachineOrDomain;
        private string zUserId;
        private string zUserName;

        /// <summary>
        /// Unlike the lazy empty-string getters of the other types in this namespace, these getters
        /// return null until a value is set.
        /// </summary>
        public string MachineOrDomain {
            get {
                return zMachineOrDomain;
            }
            set {
                zMachineOrDomain = value;
            }
        }

        public string UserId {
            get {
                return zUserId;
            }
            set {
                zUserId = value;
            }
        }

        public string UserName {
            get {
                return zUserName;
            }
            set {
                zUserName = value;
            }
        }
    }
}

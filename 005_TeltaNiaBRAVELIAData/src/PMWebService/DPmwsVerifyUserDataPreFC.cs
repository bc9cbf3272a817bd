
namespace TeltaNia.BRAVELIA.Data.PMWebService {
    /// <summary>
    /// This class represents the Front-channel response data to the PMWS preauthentication service.
    /// </summary>
    public class DPmwsVerifyUserDataPreFc : BaseSerializableData<DPmwsVerifyUserDataPreFc> {

        /// <summary>
        /// The field has no initializer, so its value is the enum's zero member, whichever that is.
        /// </summary>
        private FieldReference zFieldReference;
        /// <summary>
        /// <para>Gets or sets the field reference.</para>
        /// <para>Default: UserGivenName</para>
        /// </summary>
        /// <value>
        /// The field reference.
        /// </value>
        public FieldReference FieldReference {
            get {
                return zFieldReference;
            }
            set {
                zFieldReference = value;
            }
        }


        /// <summary>
        /// Has no default, so the getter returns null until a value is set.
        /// </summary>
        private string zUserData;
        /// <summary>
        /// <para>Gets or sets the user data to verify.</para>
        /// </summary>
        /// <value>
        /// The user data.
        /// </value>
        public string UserData {
            get {
                return zUserData;
            }
            set {
                zUserData = value;
            }
        }

        /// <summary>
        /// Unlike the body and SMS texts below, the subject has no fallback and stays null until a
        /// value is set.
        /// </summary>
        private string _zLocalizedEmailSubject;
        /// <summary>
        /// <para>Gets or sets the localized email subject.</para>
        /// </summary>
        /// <value>
        /// The localized email subject.
        /// </value>
        public string LocalizedEmailSubject {
            get {
                return _zLocalizedEmailSubject;
            }
            set {
                _zLocalizedEmailSubject = value;
            }
        }

        private string zLocalizedEmailBody;

        /// <summary>
        /// <para>Gets or sets the localized email body.</para>
        /// <para>Default: "Verification Code: {0}"</para>
        /// <para>{0} = Challenge code</para>
        /// </summary>
        /// <value>
        /// The localized email body.
        /// </value>
        public string LocalizedEmailBody {
            get {
                // When the body is null, the getter stores and returns a default template in which
                // {0} is replaced by the challenge code. For example, with code 123456 the text
                // reads "Verification Code: 123456".
                return zLocalizedEmailBody ?? (zLocalizedEmailBody = "Verification Code: {0}");
            }
            set {
                zLocalizedEmailBody = value;
            }
        }

        private string zLocalizedSmsSubject;
        /// <summary>
        /// <para>Gets or sets the localized SMS subject.</para>
        /// <para>Default: "Verification Code: {0}"</para>
        /// <para>{0} = Challenge code</para>
        /// </summary>
        /// <value>
        /// The localized SMS subject.
        /// </value>
        public string LocalizedSmsSubject {
            get {
                // The same default template is used for the SMS subject when none is set, and it
                // is then stored in the field.
                return zLocalizedSmsSubject ?? (zLocalizedSmsSubject = "Verification Code: {0}");
            }
            set {
                zLocalizedSmsSubject = value;
            }
        }

        /// <summary>
        /// The explicit null here is the same as having no initializer, since the getter supplies
        /// the default on first read.
        /// </summary>
        private string zLocalizedSmsBody = null;
        /// <summary>
        /// <para>Gets or sets the localized SMS body.</para>
        /// <para>Default: "Verification Code: {0}"</para>
        /// <para>{0} = Challenge code</para>
        /// </summary>
        /// <value>
        /// The localized SMS body.
        /// </value>
        public string LocalizedSmsBody {
            get {
                // When the SMS body is null, the getter falls back to the same "{0}" template and
                // stores it.
                return zLocalizedSmsBody ?? (zLocalizedSmsBody = "Verification Code: {0}");
            }
            set {
                zLocalizedSmsBody = value;
            }
        }
    }
}

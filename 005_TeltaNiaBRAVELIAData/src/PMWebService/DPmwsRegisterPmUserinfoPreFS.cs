namespace TeltaNia.BRAVELIA.Data.PMWebService {
    using TeltaNia.Common.Util;

    /// <summary>
    /// This class represents the Front-channel response data to the PMWS preauthentication service.
    /// </summary>
    public class DPmwsRegisterPmUserinfoPreFS : BaseSerializableData<DPmwsRegisterPmUserinfoPreFS> {
        /// <summary>
        /// The explicit null initializer changes nothing, because the getter turns null into an
        /// empty string.
        /// </summary>
        private string zUserInformation = null;
        /// <summary>
        /// <para>Gets or sets the user information.</para>
        /// <para>Default: empty</para>
        /// </summary>
        /// <value>
        /// The user information.
        /// </value>
        public string UserInformation {
            get {
                // The empty string is stored on first read, so UserInformation never reads back as
                // null.
                return zUserInformation ?? (zUserInformation = string.Empty);
            }
            set {
                zUserInformation = value;
            }
        }

        private EnumWrapper<FieldReference> zPassedUserFields;
        /// <summary>
        /// <para>Gets or sets the passed user fields.</para>
        /// <para>Default: empty</para>
        /// </summary>
        /// <value>
        /// The passed user fields.
        /// </value>
        public EnumWrapper<FieldReference> PassedUserFields {
            get {
                // The getter creates and keeps an empty wrapper when none is set, so callers can
                // change the returned instance and the change stays on this object.
                return zPassedUserFields ?? (zPassedUserFields = new EnumWrapper<FieldReference>());
            }
            set {
                zPassedUserFields = value;
            }
        }

        /// <summary>
        /// The field name differs from the property name, but this field is the one that backs
        /// VisibleFields.
        /// </summary>
        private EnumWrapper<FieldReference> zRequestedFields;
        /// <summary>
        /// <para>Gets or sets the visible fields on register user info page.</para>
        /// <para>Default: empty</para>
        /// </summary>
        /// <value>
        /// The visible fields.
        /// </value>
        public EnumWrapper<FieldReference> VisibleFields {
            get {
                // The getter creates and keeps an empty wrapper when none is set, so the visible
                // fields never read back as null.
                return zRequestedFields ?? (zRequestedFields = new EnumWrapper<FieldReference>());
            }
            set {
                zRequestedFields = value;
            }
        }

        private EnumWrapper<FieldReference> zMandatoryFields;
        /// <summary>
        /// Gets or sets the mandatory fields.
        /// </summary>
        /// <value>The mandatory fields.</value>
        public EnumWrapper<FieldReference> MandatoryFields {
            get {
                // The getter creates and keeps an empty wrapper when none is set, so callers can
                // change the returned instance and the change stays on this object.
                return zMandatoryFields ?? (zMandatoryFields = new EnumWrapper<FieldReference>());
            }
            set {
                zMandatoryFields = value;
            }
        }

        private EnumWrapper<FieldReference> zReadOnlyFields;
        /// <summary>
        /// Gets or sets the read only fields.
        /// </summary>
        /// <value>The read only fields.</value>
        public EnumWrapper<FieldReference> ReadOnlyFields {
            get {
                // The getter creates and keeps an empty wrapper when none is set, so callers can
                // change the returned instance and the change stays on this object.
                return zReadOnlyFields ?? (zReadOnlyFields = new EnumWrapper<FieldReference>());
            }
            set {
                zReadOnlyFields = value;
            }
        }
    }
}

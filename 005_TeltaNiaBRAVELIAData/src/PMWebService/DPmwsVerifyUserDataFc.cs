namespace TeltaNia.BRAVELIA.Data.PMWebService {
    using TeltaNia.Common.Util;

    /// <summary>
    /// This class represents request data to the PMWS authentication service.
    /// </summary>
    public class DPmwsVerifyUserDataFc : BaseSerializableData<DPmwsVerifyUserDataFc> {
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
        /// The backing field and the property are both marked Hide, so the rendering layer keeps
        /// the encrypted challenge out of view.
        /// </summary>
        [Rendering(RenderingInstruction.Hide)]
        private string _ChallengeCodeEncrypted;
        /// <summary>
        /// <para>Gets or sets the challenge code encrypted.</para>
        /// </summary>
        /// <value>
        /// The challenge code encrypted.
        /// </value>
        [Rendering(RenderingInstruction.Hide)]
        public string ChallengeCodeEncrypted {
            // This getter returns null until a value is set.
            get {
                return _ChallengeCodeEncrypted;
            }
            set {
                _ChallengeCodeEncrypted = value;
            }
        }        
    }
}

namespace TeltaNia.BRAVELIA.Data.PMWebService {
    using TeltaNia.Common.Serializer;
    using TeltaNia.Common.Serializer.Type;

    /// <summary>
    /// Has no members, so it carries only what the base class serializes.
    /// </summary>
    public class DPmwsTOTPAuthenticatorAuthenticationFS : BaseSerializableData<DPmwsTOTPAuthenticatorAuthenticationFS> {

    }
}

/*
 * Declares a serializable type that adds no members to its base.
 */
namespace TeltaNia.BRAVELIA.Data.PMWebService {

    public class DPmwsTOTPAuthenticatorAuthenticationFS : BaseSerializableData<DPmwsTOTPAuthenticatorAuthenticationFS> {

    }
}

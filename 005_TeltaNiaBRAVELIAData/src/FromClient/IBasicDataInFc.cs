/*
 * Declares the common fields a client sends with a request, on top of the three identity
 * interfaces it extends. These are a retry marker, additional data and its type, addresses,
 * session IDs, language, client type and logging references. LoggingReferenceSub is nullable, so
 * an absent sub-reference is distinct from zero.
 */
namespace TeltaNia.BRAVELIA.Data.FromClient
{
    using TeltaNia.Common.Interfaces;
    using TeltaNia.BRAVELIA.Data;

    public interface IBasicDataInFc : IIdentityUser, IIdentityUserContext, IIdentityOrganization
    {
        bool IsRetryCall { get; set; }

        string AdditionalData { get; set; }

        TeltaNia.BRAVELIA.Data.PMWebService.AdditionalDataType AdditionalDataType { get; set; }

        string BIPAddress { get; set; }

        string CACode { get; set; }

        string CAIPAddress { get; set; }

        string CASessionID { get; set; }

        string ClientLanguage { get; set; }

        TeltaNia.BRAVELIA.Data.PMWebService.ClientType ClientType { get; set; }

        string LoggingReference { get; set; }

        int? LoggingReferenceSub { get; set; }

        string LoggingUserOperation { get; set; }
    }
}

/*
 * Adds a settable identity ID to an organization ID.
 */
namespace TeltaNia.Common.Interfaces
{
    public interface IIdentityIdentity : IIdentityOrganization
    {
        string IdentityID { get; set; }

        bool Equals(IIdentityIdentity _OtherIdentity);
    }
}

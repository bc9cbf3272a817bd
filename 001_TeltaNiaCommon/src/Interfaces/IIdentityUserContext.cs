/*
 * Settable user context ID scoped under an organization ID.
 */
namespace TeltaNia.Common.Interfaces
{
    public interface IIdentityUserContext : IIdentityOrganization
    {
        string UserContextID { get; set; }

        bool Equals(IIdentityUserContext _OtherUserContext);
    }
}

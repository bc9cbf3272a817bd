/*
 * User key made of user, user context and organization IDs, all settable.
 */
namespace TeltaNia.Common.Interfaces
{
    public interface IIdentityUser : IIdentityUserContext, IIdentityOrganization 
    {
        string UserID { get; set; }

        bool Equals(IIdentityUser _OtherUser);
    }
}

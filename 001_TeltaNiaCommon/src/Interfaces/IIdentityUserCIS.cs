/*
 * A user key that also reports a read-only user context type.
 */
namespace TeltaNia.Common.Interfaces
{
    public interface IIdentityUserCIS : IIdentityUser
    {
        string UserContextType { get; }

        bool Equals(IIdentityUserCIS _other);
    }
}

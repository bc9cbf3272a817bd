/*
 * Root identity key: a settable organization ID with typed equality.
 */
namespace TeltaNia.Common.Interfaces
{
    public interface IIdentityOrganization
    {
        string OrganizationID { get; set; }

        bool Equals(IIdentityOrganization _OtherOrganization);
        string ToString();
    }
}

/*
 * Read-only password policy tied by ID to an organization and to a password policy profile. It has
 * a name, description, status, an integer Position, type, extra data and three timestamps.
 */
using System;

namespace TeltaNia.Common.Interfaces
{
    public interface IPasswordPolicy
    {
        string OrganizationID { get; }
        string PasswordPolicyProfileID { get; }

        string ID { get; }
        string Name { get; }
        string Description { get; }

        string Status { get; }
        int Position { get; }
        string Type { get; }

        string AdditionalData { get; }

        DateTime TimeCreated { get; }
        DateTime TimeUpdated { get; }
        DateTime TimeRead { get; }

        bool Equals(INotification _OtherPasswordPolicy);
        string ToString();
    }
}

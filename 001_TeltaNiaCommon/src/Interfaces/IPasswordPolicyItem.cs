/*
 * One item of a password policy, keyed by organization, profile and policy IDs, so it sits beneath
 * a policy. Apart from those keys it has the same fields as IPasswordPolicy.
 */
using System;

namespace TeltaNia.Common.Interfaces
{
    public interface IPasswordPolicyItem
    {
        string OrganizationID { get; }
        string PasswordPolicyProfileID { get; }
        string PasswordPolicyID { get; }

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

        bool Equals(INotification _OtherPasswordPolicyItem);
        string ToString();
    }
}

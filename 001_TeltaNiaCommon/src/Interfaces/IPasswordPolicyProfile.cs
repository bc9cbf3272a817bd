/*
 * Top of the profile, policy and item chain: a named profile within an organization with a
 * description, status, extra data, three timestamps and a list of target type strings.
 */
using System;
using System.Collections.Generic;

namespace TeltaNia.Common.Interfaces
{
    public interface IPasswordPolicyProfile
    {
        string OrganizationID { get; }

        string ID { get; }
        string Name { get; }
        string Description { get; }

        List<string> TargetTypeList { get; }

        string Status { get; }
        string AdditionalData { get; }

        DateTime TimeCreated { get; }
        DateTime TimeUpdated { get; }
        DateTime TimeRead { get; }

        bool Equals(INotification _OtherPasswordPolicyProfile);
        string ToString();
    }
}

/*
 * Read-only group scoped to an organization and a user context, with short and long names, a type,
 * and a RemoteID kept apart from ID.
 */
using System;

namespace TeltaNia.Common.Interfaces
{
    public interface IGroup
    {
        string ID { get; }

        string OrganizationID { get; }
        string UserContextID { get; }

        string Name { get; }
        string LongName { get; }
        string Type { get; }

        string RemoteID { get; }

        DateTime TimeCreated { get; }
        DateTime TimeUpdated { get; }

        /// <summary>
        /// The typed equality compares only against another IGroup.
        /// </summary>
        bool Equals(IGroup _OtherGroup);
        string ToString();
    }
}

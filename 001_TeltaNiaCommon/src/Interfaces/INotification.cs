/*
 * Read-only notification record naming its organization, user context and identity. It carries
 * status, type, source, priority, payload data, retry settings and five timestamps.
 */
using System;

namespace TeltaNia.Common.Interfaces
{
    public interface INotification
    {
        string NotificationID { get; }

        string OrganizationID { get; }
        string OrganizationName { get; }

        string UserContextID { get; }
        string UserContextName { get; }
        string UserContextType { get; }

        string IdentityID { get; }
        string IdentityName { get; }

        string Status { get; }
        string Type { get; }

        string Source { get; }
        string SourceID { get; }

        string Priority { get; }
        string NotificationData { get; }

        /// <summary>
        /// Retry count, maximum and interval are shorts, so each can be at most 32767.
        /// </summary>
        short RetryCount { get; }
        short RetryCountMax { get; }
        short RetryInterval { get; }

        DateTime TimeCreated { get; }
        DateTime TimeUpdated { get; }

        DateTime TimeRead { get; }
        DateTime TimeExecution { get; }
        DateTime TimeExpire { get; }

        bool Equals(INotification _OtherNotification);
        string ToString();
    }
}

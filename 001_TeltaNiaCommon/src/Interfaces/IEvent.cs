/*
 * Read-only view of a logged event. It names the organization, user context, identity and user it
 * concerns, each by ID and by name. It also carries where the event came from, its class,
 * category, severity and type, and creation, update and occurrence times.
 */
using System;

namespace TeltaNia.Common.Interfaces {
    public interface IEvent {
        string ID { get; }
        /// <summary>
        /// EventID is an integer kept alongside the string ID, so an event has two separate
        /// identifiers.
        /// </summary>
        int EventID { get; }

        string OrganizationID { get; }
        string UserContextID { get; }
        string IdentityID { get; }
        string UserID { get; }

        string RemoteIP { get; }
        string SessionID { get; }

        string Message { get; }

        string EventClass { get; }
        string Category { get; }

        string EnvironmentID { get; }
        string OriginID { get; }
        string OriginHostname { get; }
        string OriginIP { get; }

        string OrganizationName { get; }
        string UserContextName { get; }
        string IdentityName { get; }
        string UserName { get; }

        string Severity { get; }
        string Source { get; }
        string Type { get; }

        DateTime TimeCreated { get; }
        DateTime TimeUpdated { get; }
        DateTime TimeOccurred { get; }

        string AdditionalData { get; }
        string ComponentName { get; }

        string ProfileType { get; }
        string ProfileID { get; }
        string ProfileName { get; }

        bool Equals(IEvent _OtherEvent);
        /// <summary>
        /// Any class already satisfies this through object.ToString, so declaring it here does not
        /// force an override.
        /// </summary>
        string ToString();
    }
}

/*
 * Read-only target record within an organization, carrying a string value, name, category, type,
 * extra data and timestamps.
 */
using System;

namespace TeltaNia.Common.Interfaces {
    public interface IGenericTarget {
        string ID { get; }

        string OrganizationID { get; }

        /// <summary>
        /// String here is a property name, not the type.
        /// </summary>
        string String { get; }
        string Name { get; }

        string Category { get; }

        string Type { get; }
        
        string AdditionalData { get; }
        DateTime TimeCreated { get; }
        DateTime TimeUpdated { get; }

        bool Equals(IGenericTarget _OtherGenericTarget);
        string ToString();
    }
}

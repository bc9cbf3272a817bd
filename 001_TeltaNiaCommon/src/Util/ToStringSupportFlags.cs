using System;

namespace TeltaNia.Common.Util
{
    /// <summary>
    /// Which members ToStringSupport renders.
    /// </summary>
    public static class ToStringSupportFlags
    {
        /// <summary>Members declared by the type itself, inherited from its bases, or both.</summary>
        [Flags]
        public enum Inheritance { None = 0, Declared = 1, Inherited = 2, All = Declared | Inherited }

        /// <summary>Instance members, static members, or both.</summary>
        [Flags]
        public enum Kind { None = 0, Instance = 1, Static = 2, All = Instance | Static }

        /// <summary>Properties, fields, or both.</summary>
        [Flags]
        public enum PF { None = 0, Properties = 1, Fields = 2, All = Properties | Fields }

        /// <summary>Public members, non-public members, or both.</summary>
        [Flags]
        public enum Scope { None = 0, Public = 1, Private = 2, All = Public | Private }
    }
}

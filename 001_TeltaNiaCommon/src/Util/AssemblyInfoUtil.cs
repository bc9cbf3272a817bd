using System;
using System.Reflection;

namespace TeltaNia.Common.Util
{
    /// <summary>
    /// Reads an assembly-level attribute, e.g. AssemblyInfoUtil&lt;AssemblyFileVersionAttribute&gt;.GetAttribute(assembly).
    /// </summary>
    public static class AssemblyInfoUtil<T> where T : Attribute
    {
        /// <summary>
        /// The attribute, or null when the assembly (or the attribute) is missing.
        /// </summary>
        public static T GetAttribute(Assembly _Assembly)
        {
            return _Assembly == null ? null : (T)Attribute.GetCustomAttribute(_Assembly, typeof(T), false);
        }
    }
}

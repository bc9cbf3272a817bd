/*
 * Renders any object by reflection: the four flag properties become BindingFlags, the matching
 * readable properties and fields are gathered, and each member's Rendering mark decides whether it
 * is skipped, masked or read. Each value read, or the mask, is handed with the member name to
 * ToStringUtil, whose ToString gives the result. A getter that throws does not stop the rendering;
 * its exception type name stands in for the value.
 */
using System;
using System.Linq;
using System.Reflection;

namespace TeltaNia.Common.Util
{
    /// <summary>
    /// Renders an object as "TypeName: {Member: value, ...}" from its members (by default the
    /// public instance properties and fields, inherited ones included). A member marked with
    /// [Rendering] Hide, Hidden or Suppress is left out; any other mark except PlainText alone
    /// masks the value.
    /// </summary>
    public class ToStringSupport
    {
        public const string Mask = "********";

        /// <summary>
        /// A mark is omitted when it shares any bit with Hide or Suppress, so a combined mark that
        /// includes either is left out, not masked.
        /// </summary>
        private const RenderingInstruction Omitted = RenderingInstruction.Hide | RenderingInstruction.Suppress;

        public ToStringSupportFlags.Inheritance Inheritance { get; set; } = ToStringSupportFlags.Inheritance.All;
        public ToStringSupportFlags.Kind Kind { get; set; } = ToStringSupportFlags.Kind.Instance;
        public ToStringSupportFlags.PF PF { get; set; } = ToStringSupportFlags.PF.All;
        public ToStringSupportFlags.Scope Scope { get; set; } = ToStringSupportFlags.Scope.Public;

        public string ToString(object _Object)
        {
            if (_Object == null)
            {
                return string.Empty;
            }

            Type type = _Object.GetType();
            BindingFlags flags = BindingFlags.Default;
            if ((Scope & ToStringSupportFlags.Scope.Public) != 0) flags |= BindingFlags.Public;
            if ((Scope & ToStringSupportFlags.Scope.Private) != 0) flags |= BindingFlags.NonPublic;
            if ((Kind & ToStringSupportFlags.Kind.Instance) != 0) flags |= BindingFlags.Instance;
            // FlattenHierarchy lets public and protected static members of base classes appear;
            // without it only the type's own statics are returned.
            if ((Kind & ToStringSupportFlags.Kind.Static) != 0) flags |= BindingFlags.Static | BindingFlags.FlattenHierarchy;
            // Example: Inheritance = Inherited sets no DeclaredOnly here, and the Declared check
            // below then drops the type's own members, leaving only base members; Declared alone
            // sets DeclaredOnly; None sets DeclaredOnly and also filters, leaving nothing.
            if ((Inheritance & ToStringSupportFlags.Inheritance.Inherited) == 0) flags |= BindingFlags.DeclaredOnly;

            var members = Enumerable.Empty<MemberInfo>();
            if ((PF & ToStringSupportFlags.PF.Properties) != 0)
            {
                // Indexers are left out because GetValue would need index arguments, and
                // write-only properties because there is no getter to call.
                members = members.Concat(type.GetProperties(flags).Where(p => p.CanRead && p.GetIndexParameters().Length == 0));
            }
            if ((PF & ToStringSupportFlags.PF.Fields) != 0)
            {
                // Compiler-made backing fields ("<Name>k__BackingField") repeat their property.
                members = members.Concat(type.GetFields(flags).Where(f => !f.Name.StartsWith("<")));
            }
            if ((Inheritance & ToStringSupportFlags.Inheritance.Declared) == 0)
            {
                members = members.Where(m => m.DeclaringType != type);
            }

            ToStringUtil result = new ToStringUtil(type);
            foreach (MemberInfo member in members)
            {
                // With inherit true, a mark on the base declaration of an overridden member also
                // applies.
                RenderingAttribute rendering = (RenderingAttribute)Attribute.GetCustomAttribute(member, typeof(RenderingAttribute), true);
                RenderingInstruction instruction = rendering == null ? RenderingInstruction.Undefined : rendering.Instruction;

                if ((instruction & Omitted) != 0)
                {
                    continue;
                }

                object value;
                // Masking is decided before any getter runs, so a masked property's getter is
                // never called.
                if (instruction != RenderingInstruction.Undefined && instruction != RenderingInstruction.PlainText)
                {
                    value = Mask;
                }
                else
                {
                    try
                    {
                        value = member is PropertyInfo
                            ? ((PropertyInfo)member).GetValue(member.IsStatic() ? null : _Object, null)
                            : ((FieldInfo)member).GetValue(member.IsStatic() ? null : _Object);
                    }
                    catch (TargetInvocationException ex)
                    {
                        // Only exceptions thrown inside the getter arrive wrapped in
                        // TargetInvocationException; e.g. a getter throwing
                        // InvalidOperationException renders as "<InvalidOperationException>".
                        value = "<" + ex.InnerException?.GetType().Name + ">";
                    }
                }

                result.Add(member.Name, value);
            }

            return result.ToString();
        }
    }

    internal static class MemberInfoStaticExtension
    {
        /// <summary>
        /// A property counts as static when its getter, public or not, is static; a property
        /// without a getter counts as instance.
        /// </summary>
        internal static bool IsStatic(this MemberInfo _Member)
        {
            return _Member is PropertyInfo
                ? ((PropertyInfo)_Member).GetGetMethod(true)?.IsStatic == true
                : ((FieldInfo)_Member).IsStatic;
        }
    }
}

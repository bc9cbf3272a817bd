using System;

namespace TeltaNia.Common.Util
{
    /// <summary>
    /// Tells ToStringSupport how to render a field or property, e.g. [Rendering(RenderingInstruction.Hide)].
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class RenderingAttribute : Attribute
    {
        public RenderingAttribute(RenderingInstruction _Instruction)
        {
            Instruction = _Instruction;
        }

        public RenderingInstruction Instruction { get; private set; }
    }
}

/*
 * Serializable data object on the generic base with no members of its own.
 */
namespace TeltaNia.BRAVELIA.Data.Addon
{
    using System;

    [Serializable]
    public class DPGPPasswordReset2FC : BaseSerializableData<DPGPPasswordReset2FC>
    {
    }
}

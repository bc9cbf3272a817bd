/*
 * Enabled and Visible use bits 16 and 32, the same as in PasswordSyncTargetLineType; Selected is
 * 256.
 */
namespace TeltaNia.BRAVELIA.Data
{
    using System;

    [Serializable, Flags]
    public enum PrimaryTargetOperation
    {
        None = 0,
        Enabled = (1 << 4),
        Visible = (1 << 5),
        Selected = (1 << 8)
    }
}

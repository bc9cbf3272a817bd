/*
 * Bit flags at 4, 8, 16, 32, 512 and 1024; for example, Header | Enabled | Visible is 52.
 */
namespace TeltaNia.BRAVELIA.Data
{
    using System;

    [Serializable, Flags]
    public enum PasswordSyncTargetLineType
    {
        None = 0,
        Header = (1 << 2),
        Row = (1 << 3),
        Enabled = (1 << 4),
        Visible = (1 << 5),
        Detached = (1 << 9),
        PrimaryTarget = (1 << 10)
    }
}

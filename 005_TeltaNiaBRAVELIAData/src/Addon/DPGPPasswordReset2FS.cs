/*
 * Data object derived from BasicDataOutFS with no members of its own.
 */
namespace TeltaNia.BRAVELIA.Data.Addon
{
    using TeltaNia.BRAVELIA.Data.FromServer;
    using System;

    [Serializable]
    public class DPGPPasswordReset2FS : BasicDataOutFS<DPGPPasswordReset2FS>
    {
    }
}

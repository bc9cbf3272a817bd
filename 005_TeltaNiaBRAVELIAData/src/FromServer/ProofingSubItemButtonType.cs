/*
 * Implicit values 0 and 1, so Manual is the default zero value.
 */
namespace TeltaNia.BRAVELIA.Data.FromServer
{
    using System;

    [Serializable]
    public enum ProofingSubItemButtonType
    {
        Manual,
        Auto
    }
}

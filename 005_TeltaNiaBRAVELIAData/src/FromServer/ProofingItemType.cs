/*
 * Implicit values 0 to 2, so Optional is the default zero value.
 */
namespace TeltaNia.BRAVELIA.Data.FromServer
{
    using System;

    [Serializable]
    public enum ProofingItemType
    {
        Optional,
        Mandatory,
        System
    }
}

/*
 * Implicit values 0 to 14, in alphabetical order after UNDEFINED. Inserting a new member
 * alphabetically would renumber every member after it.
 */
namespace TeltaNia.BRAVELIA.Data.FromServer
{
    using System;

    [Serializable]
    public enum TransactionStatus
    {
        UNDEFINED,
        ABORTED,
        CANCELED,
        CANDIDATE,
        DEFINED,
        DUPLICATE,
        EXECUTING,
        EXPIRED,
        FAILED,
        INITIALIZING,
        INVALID,
        PREEXPIRED,
        REPLACED,
        SUCCESS,
        WAITING
    }
}

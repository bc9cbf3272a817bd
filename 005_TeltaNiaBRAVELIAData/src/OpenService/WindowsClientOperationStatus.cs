/*
 * Implicit values 0 to 3, with Undefined as the default zero value.
 */
namespace TeltaNia.BRAVELIA.Data.OpenService
{
    using System;

    [Serializable]
    public enum WindowsClientOperationStatus
    {
        Undefined,
        Success,
        Failure,
        ActionDisabled
    }
}

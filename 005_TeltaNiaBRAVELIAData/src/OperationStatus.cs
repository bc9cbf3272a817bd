namespace TeltaNia.BRAVELIA.Data
{
    using System;

    /// <summary>
    /// Values are implicit, from 0 to 10. Reordering or inserting members changes the numbers
    /// already exchanged.
    /// </summary>
    [Serializable]
    public enum OperationStatus
    {
        Undefined,
        Success,
        Fail_Retry,
        Fail_Abort,
        Fail_Restart,
        Fail_Fatal,
        FailedUnknownError,
        ExpectedSystemError,
        UnexpectedSystemError,
        ErrorUser,
        Failure
    }
}

/*
 * Implicit values 0 to 8. Some names match UserEnrollmentStatus but carry different numbers; for
 * example, UserIsEnrolled is 3 here and 4 there.
 */
namespace TeltaNia.BRAVELIA.Data
{
    using System;

    [Serializable]
    public enum OperationStatusDetails
    {
        Undefined,
        UserRepositoryNotFound,
        UserNotFound,
        UserIsEnrolled,
        UserIsLocked,
        UserMustEnroll,
        UserCanEnroll,
        UserMustReEnroll,
        UserCanReEnroll
    }
}

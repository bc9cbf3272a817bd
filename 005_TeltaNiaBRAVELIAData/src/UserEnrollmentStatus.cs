namespace TeltaNia.BRAVELIA.Data
{
    using System;

    /// <summary>
    /// Implicit values run from 0 to 13. Members must be added at the end to keep existing numbers.
    /// </summary>
    [Serializable]
    public enum UserEnrollmentStatus
    {
        Undefined,
        UserRepositoryNotFound,
        UserNotFound,
        UserIsNotEnrolled,
        UserIsEnrolled,
        UserIsLocked,
        UserCannotEnroll,
        UserCanEnroll,
        UserCanReEnroll,
        UserShallEnroll,
        UserShallReEnroll,
        UserMustEnroll,
        UserMustReEnroll,
        EnrollmentEnforcementIsDisabled
    }
}

namespace TeltaNia.BRAVELIA.Data
{
    using System;

    /// <summary>
    /// Implicit values run from 0 to 21; NotSet and NotEnrolled are second names of Undefined and
    /// UserIsNotEnrolled. Members must be added at the end to keep existing numbers.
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
        EnrollmentEnforcementIsDisabled,
        Default,
        AwaitingEnrollmentViaWindowsGrace,
        AwaitingEnrollmentViaWindowsStrong,
        AwaitingEnrollmentViaWebServiceGrace,
        UserIsExpired,
        UserIsSuspended,
        UserCannotReEnroll,
        UserIsGuest,
        NotSet = Undefined,
        NotEnrolled = UserIsNotEnrolled
    }
}

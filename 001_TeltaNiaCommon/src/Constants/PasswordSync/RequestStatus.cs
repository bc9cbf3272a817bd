/*
 * Sync request states, implicitly numbered in alphabetical order: CANCELED is zero, WAITING is
 * nine.
 */
namespace TeltaNia.Common.Constants.PasswordSync
{
    public enum RequestStatus
    {
        CANCELED,
        DEFINED,
        EXPIRED,
        INITIALIZING,
        INVALID,
        OTHER,
        PROCESSED,
        PROCESSING,
        VALIDATED,
        WAITING
    }
}

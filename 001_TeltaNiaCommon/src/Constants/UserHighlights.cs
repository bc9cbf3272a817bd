/*
 * Declares two enums for user highlights. One lists problem categories for a user who cannot log
 * in. The other lists highlight types: problem categories and their history, account creation and
 * status, login counts and times, enrollment status, self-service history, device relations and
 * patterns. Neither enum has an Undefined member, so each defaults to its first member.
 */
namespace TeltaNia.Common.Constants
{
    public enum UserHighlightsProblemCategory
    {
        ProblemCategoryUserCannotLogin,
        ProblemCategoryUserCannotLoginPasswordInvalid,
        ProblemCategoryUserCannotLoginPasswordExpired,
        ProblemCategoryUserCannotLoginPasswordLocked,
        ProblemCategoryUserCannotLoginPasswordDisabled,
        ProblemCategoryUserCannotLoginAccountLocked,
        ProblemCategoryUserCannotLoginAccountDisabled
    }
    /// <summary>
    /// Values run implicitly from ProblemCategory at 0 to LocationPattern at 28. Success login
    /// counts take 9 to 14 and failure counts take 15 to 20, in the same period order, so matching
    /// periods differ by 6.
    /// </summary>
    public enum UserHighlightsType
    {
        ProblemCategory,
        ProblemCategorySpecific,
        ProblemCategoryHistoryOfAssisted,
        ProblemCategoryHistoryOfSelfService,
        ProblemCategorySpecificHistory,
        ProblemCategorySpecificHistoryOfAssisted,
        ProblemCategorySpecificHistoryOfSelfService,
        ADUserCreateTime,
        ADUserStatus,
        ADLoginCountSuccessDuringTime,
        ADLoginCountSuccessDuringLastYear,
        ADLoginCountSuccessDuringLastQuater,
        ADLoginCountSuccessDuringLastMonth,
        ADLoginCountSuccessDuringLastWeek,
        ADLoginCountSuccessDuringLastDay,
        ADLoginCountFailureDuringTime,
        ADLoginCountFailureDuringLastYear,
        ADLoginCountFailureDuringLastQuater,
        ADLoginCountFailureDuringLastMonth,
        ADLoginCountFailureDuringLastWeek,
        ADLoginCountFailureDuringLastDay,
        ADLoginTimeSuccess,
        ADLoginTimeFailure,
        EnrollmentStatusShort,
        EnrollmentStatusDetailed,
        SelfServiceHistory,
        DeviceRelations,
        LoginPattern,
        LocationPattern,
    }
}

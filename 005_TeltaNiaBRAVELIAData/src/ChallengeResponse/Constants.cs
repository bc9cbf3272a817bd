/*
 * Collects the element names used for a challenge configuration: root tags, header tags such as
 * MaxRetryCount and PresentationType, and detail tags such as AnswerLengthMin and StorageMode.
 * Because they are const strings, each value is compiled into every caller, so a change here takes
 * effect in other assemblies only after those are rebuilt.
 */
namespace TeltaNia.BRAVELIA.Data.ChallengeResponse
{
    public static class Constants
    {
        public const string CrcRootTag = "ChallengeConfiguration";
        public const string CrcRootCrudTag = "DCrudConfigurationHeader";
        public const string CrcHeaderDescriptionTag = "Description";
        public const string CrcHeaderHidePassedChallengesTag = "HidePassedChallenges";
        public const string CrcHeaderTypeListTag = "TypeList";
        public const string CrcHeaderMaxRetryCountTag = "MaxRetryCount";
        public const string CrcHeaderPresentationTypeTag = "PresentationType";
        public const string CrcHeaderFixedCountSizeTag = "FixedCountSize";
        public const string CrcHeaderRandomOrderTag = "RandomOrder";
        public const string CrcHeaderRetryOptionTag = "RetryOption";
        /// <summary>
        /// CrcDetailRootTag and CrDetailChallengeTypeTag both hold "ChallengeType", just as the
        /// header and detail RetryOption tags share "RetryOption". A lookup by name alone cannot
        /// tell either pair apart.
        /// </summary>
        public const string CrcDetailRootTag = "ChallengeType";
        public const string CrDetailChallengeTypeTag = "ChallengeType";
        public const string CrDetailChallengeCountAuthenticationTag = "ChallengeCountAuthentication";
        public const string CrDetailChallengeCountRegistrationTag = "ChallengeCountRegistration";
        public const string CrDetailGroupTag = "Group";
        public const string CrDetailValidationTypeTag = "ValidationType";
        public const string CrDetailErrorCountTypeTag = "ErrorCountType";
        public const string CrDetailAnswerLengthMaxTag = "AnswerLengthMax";
        public const string CrDetailAnswerLengthMinTag = "AnswerLengthMin";
        public const string CrDetailRetryCountMaxTag = "RetryCountMax";
        public const string CrDetailAnswerModifierTag = "AnswerModifier";
        public const string CrDetailRetryOptionTag = "RetryOption";
        public const string CrDetailStorageModeTag = "StorageMode";
        public const string CrDetailIgnoreCaseTag = "IgnoreCase";
        public const string CrcDetailAllowDisplayOfDataOnReEnrollmentTag = "AllowDisplayOfDataOnReEnrollment";
        public const string CrcDetailAllowDisplayOfClearTextAnswersTag = "AllowDisplayOfClearTextAnswers";
    }
}

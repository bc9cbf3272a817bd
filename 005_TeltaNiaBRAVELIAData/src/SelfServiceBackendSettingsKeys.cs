/*
 * Implicit values 0 to 4. Two member names match the AllowDisplayOf detail tags in
 * ChallengeResponse.Constants.
 */
namespace TeltaNia.BRAVELIA.Data
{
    using System;

    [Serializable]
    public enum SelfServiceBackendSettingsKeys
    {
        AllowDisplayOfClearTextAnswers,
        AllowDisplayOfDataOnReEnrollment,
        EnabledSelfServiceClientOperations,
        EnabledAuthentications,
        EnabledHelpDeskClientOperations
    }
}

/*
 * Explicit values 0 to 3, with Default at zero. Unlike AnswerModifier, these are not flags and are
 * not meant to be combined.
 */
namespace TeltaNia.BRAVELIA.Data.ChallengeResponse
{
    using System;

    [Serializable]
    public enum QuestionModifier
    {
        Default = 0,
        Cleartext = 1,
        Encrypted = 2,
        Key = 3
    }
}

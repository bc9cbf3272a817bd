/*
 * The flag values 1, 2 and 4 can be combined; for example, Hashed | IgnoreCase is 6.
 */
namespace TeltaNia.BRAVELIA.Data.ChallengeResponse
{
    using System;

    [Serializable, Flags]
    public enum AnswerModifier
    {
        Undefined = 0,
        Encrypted = 1,
        Hashed = 2,
        IgnoreCase = 4
    }
}

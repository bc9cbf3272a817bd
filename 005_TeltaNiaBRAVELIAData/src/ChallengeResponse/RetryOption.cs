/*
 * Implicit values 0 to 2, with Undefined as the default zero value.
 */
namespace TeltaNia.BRAVELIA.Data.ChallengeResponse
{
    using System;

    [Serializable]
    public enum RetryOption
    {
        Undefined,
        Individual,
        Screen
    }
}

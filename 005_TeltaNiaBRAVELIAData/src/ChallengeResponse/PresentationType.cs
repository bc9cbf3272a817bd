/*
 * The explicit values 0 to 3 are fixed, so reordering the members keeps their numbers.
 */
namespace TeltaNia.BRAVELIA.Data.ChallengeResponse
{
    using System;

    [Serializable]
    public enum PresentationType
    {
        Default = 0,
        ChallengeType = 1,
        Group = 2,
        FixedCount = 3
    }
}

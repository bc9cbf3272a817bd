/*
 * Challenge types are numbered in steps of 100, starting at 100, while Undefined stays at zero.
 */
namespace TeltaNia.BRAVELIA.Data.ChallengeResponse
{
    using System;

    [Serializable]
    public enum ChallengeType
    {
        Undefined,
        Private = 100,
        SemiPrivate = 200,
        UserSpecific = 300,
        Imported = 400,
        CodeCard = 500
    }
}

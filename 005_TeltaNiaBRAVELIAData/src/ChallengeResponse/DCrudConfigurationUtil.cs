/*
 * Declares an empty public class with no members in the challenge-response namespace.
 */
using TeltaNia.Common.Logging;

namespace TeltaNia.BRAVELIA.Data.ChallengeResponse
{
    public class DCrudConfigurationUtil
    {
    }
}

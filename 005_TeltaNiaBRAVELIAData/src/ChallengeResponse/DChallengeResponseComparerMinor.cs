/*
 * Orders Challenge objects by their MinorSort strings with an ordinal, character-code comparison
 * rather than a culture-aware one.
 */
using System;
using System.Collections.Generic;
using TeltaNia.BRAVELIA.Data.PMWebService;

namespace TeltaNia.BRAVELIA.Data.ChallengeResponse
{
    public class DChallengeResponseComparerMinor : IComparer<Challenge>
    {
        public int Compare(Challenge x, Challenge y)
        {
            // A null MinorSort sorts before any string; a null Challenge argument throws
            // NullReferenceException.
            return String.CompareOrdinal(x.MinorSort, y.MinorSort);
        }
    }
}

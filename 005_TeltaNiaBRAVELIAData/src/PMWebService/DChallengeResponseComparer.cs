/*
 * Orders challenges by MajorSort, using MinorSort only to break ties. Both are compared ordinally,
 * and a null key sorts before any string.
 */
using System;
using System.Collections.Generic;
using TeltaNia.Common.Util;

namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    public class DChallengeResponseComparer : IComparer<Challenge>
    {
        public int Compare(Challenge x, Challenge y)
        {
            int result = String.CompareOrdinal(x.MajorSort, y.MajorSort);
            if (result == 0)
            {
                result = String.CompareOrdinal(x.MinorSort, y.MinorSort);
            }
            return result;
        }
    }
}

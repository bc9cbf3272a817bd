/*
 * Tests bit flags: 6 & 2 equals 2, so that gives true; 6 & 10 gives 2, not 10, so that gives
 * false.
 */
namespace TeltaNia.BRAVELIA.Data
{
    public static class EnumHelper
    {
        public static bool IsSubset(int set, int subset)
        {
            return (set & subset) == subset;
        }

    }
}

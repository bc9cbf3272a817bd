/*
 * Names three mobile-number sources for SMS PINs; Undefined is 0.
 */
namespace TeltaNia.Common.Constants
{
    public enum SmsPinSources
    {
        Undefined,
        UserContextMobileAttribute,
        UserInformationPrimaryMobile,
        UserInformationSecondaryMobile
    }
}

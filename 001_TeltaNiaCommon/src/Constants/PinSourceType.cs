/*
 * Names four PIN source kinds, with Undefined as the default 0.
 */
namespace TeltaNia.Common.Constants
{
    public enum PinSourceType
    {
        Undefined,
        HelpDeskSmsPinSources,
        HelpDeskEmailPinSources,
        SmsPinSources,
        EmailPinSources
    }
}

/*
 * Profile on/off switch; explicit numbering makes the zero default ENABLED rather than DISABLED.
 */
namespace TeltaNia.Common.Constants.Monitoring
{
    public enum MonitoringProfileStatus
    {
        ENABLED = 0,
        DISABLED = 1,
    }
}

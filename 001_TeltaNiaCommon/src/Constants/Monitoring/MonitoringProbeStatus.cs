/*
 * Probe on/off switch with explicit values; an unset field defaults to ENABLED, not DISABLED.
 */
namespace TeltaNia.Common.Constants.Monitoring
{
    public enum MonitoringProbeStatus
    {
        ENABLED = 0,
        DISABLED = 1,
    }
}

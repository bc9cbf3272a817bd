/*
 * Two agent states with explicit values; ENABLED is zero, so default(MonitoringAgentStatus) reads
 * as enabled.
 */
namespace TeltaNia.Common.Constants.Monitoring
{
    public enum MonitoringAgentStatus
    {
        ENABLED = 0,
        DISABLED = 1,
    }
}

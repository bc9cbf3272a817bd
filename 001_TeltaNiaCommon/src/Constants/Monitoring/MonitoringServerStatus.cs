/*
 * Server on/off switch; ENABLED = 0, so default(MonitoringServerStatus) means enabled.
 */
namespace TeltaNia.Common.Constants.Monitoring
{
    public enum MonitoringServerStatus
    {
        ENABLED = 0,
        DISABLED = 1,
    }
}

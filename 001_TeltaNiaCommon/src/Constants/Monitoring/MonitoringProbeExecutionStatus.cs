/*
 * States of one probe run with explicit values; WAITING is zero and so the default.
 */
namespace TeltaNia.Common.Constants.Monitoring
{
    public enum MonitoringProbeExecutionStatus
    {
        WAITING = 0,
        RUNNING = 1,
        SUCCEEDED = 2,
        FAILED = 3,
    }
}

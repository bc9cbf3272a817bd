/*
 * Exposes a read-only logging reference string from an implementing object.
 */
namespace TeltaNia.Common.Logging {
    public interface ILoggingReference {

        string LoggingReference { get; }
    }
}

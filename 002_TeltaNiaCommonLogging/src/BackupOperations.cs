/*
 * Lists the backup actions that LogConfigTopAPI.BackupOperation passes to
 * LogConfigRepository.Backup.
 */
using TeltaNia.Common.Logging.Configuration;
using TeltaNia.Common.Util;
using TeltaNia.Common.Exceptions;

namespace TeltaNia.Common.Logging {
    public enum BackupOperations {
        Create,
        Restore,
        Delete
    }
}

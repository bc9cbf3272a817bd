/*
 * Applies one logging setting to every configuration file that a LogConfigRepository lists under a
 * root directory. Each public method loops over GetConfigurationNameList and edits one file at a
 * time. Some methods read the file as an XmlDocument and call Update on the repository; others
 * open the combined root path through LogConfigSimpleAPI and call its Update. An
 * ApplicationException on one file is logged and the loop moves on, so a call can leave some files
 * changed and others not. Root level changes come in pairs: SetRootLogLevel stores the prior level
 * before overwriting it, and RestoreRootLogLevel puts it back.
 */
using System;
using System.Xml;

using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Util;

namespace TeltaNia.Common.Logging.Configuration {
    public class LogConfigTopAPI {

        /// <summary>
        /// Shared by all instances and used here only to record the per-file failures that the
        /// loops swallow.
        /// </summary>
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(LogConfigTopAPI));

        /// <summary>
        /// The repository built here is the only state; every method reads its file list and root
        /// from it on each call.
        /// </summary>
        public LogConfigTopAPI(string _RepositoryRoot) {
            LogConfigRepository = new LogConfigRepository(_RepositoryRoot);
        }

        public void SetRootLogLevel(Level _LogLevel) {
            DefaultRootLogLevelSave(_LogLevel);
        }

        public void RestoreRootLogLevel() {
            DefaultRootLogLevelRestore();
        }

        /// <summary>
        /// Appender names are matched case-insensitively with the invariant culture, so 'File' and
        /// 'FILE' both match. The file is written inside the inner loop once per matching name, so
        /// two differently cased copies in one file cause two writes. Files with no match are read
        /// but never written.
        /// </summary>
        public void EnableAppender(string _AppenderName, bool _Value) {
            foreach (string eachPath in LogConfigRepository.GetConfigurationNameList()) {
                try {
                    XmlDocument eachConfiguration = LogConfigRepository.Read(eachPath);
                    foreach (string eachAppenderName in AppenderAPI.GetAppenderNameList(eachConfiguration)) {
                        if (eachAppenderName.Equals(_AppenderName, StringComparison.InvariantCultureIgnoreCase)) {
                            AppenderAPI.Read(eachConfiguration, eachAppenderName).EnableAtRoot = _Value;
                            LogConfigRepository.Update(eachConfiguration);
                        }
                    }
                } catch (ApplicationException _Ex) {
                    Logger.Error(string.Format("Unable to update '{0}'", eachPath), _Ex);
                }
            }
        }

        /// <summary>
        /// The assertion rejects a missing directory before any file is touched; after that,
        /// per-file failures are only logged.
        /// </summary>
        public void SetLogDirectory(string _Directory) {
            DalneNorAssertException.Assert(StringUtil.IsValid(_Directory), "Missing Directory");
            foreach (string eachPath in LogConfigRepository.GetConfigurationNameList()) {
                try {
                    LogConfigSimpleAPI eachConfig = new LogConfigSimpleAPI(System.IO.Path.Combine(LogConfigRepository.RepositoryRoot, eachPath));
                    eachConfig.SetLogDirectory(_Directory);
                    eachConfig.Update();
                } catch (ApplicationException _Ex) {
                    Logger.Error(string.Format("Unable to update '{0}'", eachPath), _Ex);
                }
            }
        }

        /// <summary>
        /// Same per-file pattern as SetLogDirectory, with the size assigned through
        /// LogConfigSimpleAPI.MaximumFileSize.
        /// </summary>
        public void SetMaximumFileSize(ulong _MaximumFileSize) {
            foreach (string eachPath in LogConfigRepository.GetConfigurationNameList()) {
                try {
                    LogConfigSimpleAPI eachConfiguration = new LogConfigSimpleAPI(System.IO.Path.Combine(LogConfigRepository.RepositoryRoot, eachPath));
                    eachConfiguration.MaximumFileSize = _MaximumFileSize;
                    eachConfiguration.Update();
                } catch (ApplicationException _Ex) {
                    Logger.Error(string.Format("Unable to update '{0}'", eachPath), _Ex);
                }
            }
        }

        /// <summary>
        /// Same per-file pattern, setting MaxSizeRollBackups on each file.
        /// </summary>
        public void SetMaxSizeRollBackups(uint _MaxSizeRollBackups) {
            foreach (string eachPath in LogConfigRepository.GetConfigurationNameList()) {
                try {
                    LogConfigSimpleAPI eachConfiguration = new LogConfigSimpleAPI(System.IO.Path.Combine(LogConfigRepository.RepositoryRoot, eachPath));
                    eachConfiguration.MaxSizeRollBackups = _MaxSizeRollBackups;
                    eachConfiguration.Update();
                } catch (ApplicationException _Ex) {
                    Logger.Error(string.Format("Unable to update '{0}'", eachPath), _Ex);
                }
            }
        }

        /// <summary>
        /// Files with nothing to back up raise DalneNorNotFoundException and are skipped; the call
        /// fails only when no file at all was handled.
        /// </summary>
        public void BackupOperation(BackupOperations _Operation) {
            // Counts the files where Backup succeeded. For example, with three files where two
            // raise DalneNorNotFoundException, the count is 1 and the call returns normally. Any
            // other exception is not caught, so it stops the loop and leaves later files
            // unprocessed.
            int backupCount = 0;
            foreach (string eachPath in LogConfigRepository.GetConfigurationNameList()) {
                try {
                    LogConfigRepository.Backup(eachPath, _Operation);
                    backupCount++;
                } catch (DalneNorNotFoundException) {
                    // Expected for some configurations
                }
            }
            // Also reached when the repository lists no files at all.
            if (backupCount == 0) {
                throw new DalneNorNotFoundException("No Configuration Backup");
            }
        }

        /// <summary>
        /// The current level is saved into RootDefaultLogLevel only when nothing is stored yet, so
        /// repeated calls keep the first original. For example, starting at INFO, setting DEBUG
        /// then WARN leaves INFO saved for the restore.
        /// </summary>
        protected void DefaultRootLogLevelSave(Level _NewRootLogLevel) {
            foreach (string eachPath in LogConfigRepository.GetConfigurationNameList()) {
                try {
                    XmlDocument eachConfiguration = LogConfigRepository.Read(eachPath);
                    RootLogger rootLogger = RootLogger.Read(eachConfiguration);
                    rootLogger.CreateMode = true;
                    if (rootLogger.RootDefaultLogLevel == null) {
                        rootLogger.RootDefaultLogLevel = rootLogger.Level;
                    }
                    rootLogger.Level = _NewRootLogLevel;
                    LogConfigRepository.Update(eachConfiguration);
                } catch (ApplicationException _Ex) {
                    Logger.Error(string.Format("Unable to update '{0}'", eachPath), _Ex);
                }
            }
        }

        /// <summary>
        /// Files with no saved default are not written. For the rest, the saved level goes back
        /// into Level and the slot is cleared, so a second restore changes nothing.
        /// </summary>
        protected void DefaultRootLogLevelRestore() {
            foreach (string eachPath in LogConfigRepository.GetConfigurationNameList()) {
                try {
                    XmlDocument eachConfiguration = LogConfigRepository.Read(eachPath);
                    RootLogger rootLogger = RootLogger.Read(eachConfiguration);
                    rootLogger.CreateMode = true;
                    if (rootLogger.RootDefaultLogLevel != null) {
                        rootLogger.Level = rootLogger.RootDefaultLogLevel;
                        rootLogger.RootDefaultLogLevel = null;
                        LogConfigRepository.Update(eachConfiguration);
                    }
                } catch (ApplicationException _Ex) {
                    Logger.Error(string.Format("Unable to update '{0}'", eachPath), _Ex);
                }
            }
        }

        /// <summary>
        /// The protected setter lets subclasses replace the repository; every method reads this
        /// property anew on each call.
        /// </summary>
        public LogConfigRepository LogConfigRepository { get; protected set; }
    }
}

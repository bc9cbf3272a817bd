/*
 * Manages log4net XML configuration files kept one per subdirectory of a root folder, where the
 * subdirectory name is the configuration name. The constructor scans the direct subdirectories for
 * ConfigFileName and indexes the files by case-insensitive KeyHelper keys. Read, Update, Create
 * and Delete then act on those files, and Backup keeps a copy named ConfigFileNameBackup beside
 * each one. Update saves to whichever configuration Read last selected, so a Read must come before
 * it.
 */
namespace TeltaNia.Common.Logging
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Xml;

    using TeltaNia.Common.Exceptions;
    using TeltaNia.Common.Util;

    public class LogConfigRepository
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string RepositoryRootField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string CurrentConfigurationNameField;

        /// <summary>
        /// Keyed by configuration name, compared ignoring case; the value is the config file inside
        /// that configuration's directory.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected Dictionary<KeyHelper, FileInfo> ConfigurationFileListField;

        public LogConfigRepository(string _RepositoryRoot)
        {
            // The list is built once here; directories or files added later are not seen, except
            // those written by Create, which adds them to the list.
            ConfigurationFileList = new Dictionary<KeyHelper, FileInfo>();
            RepositoryRoot = _RepositoryRoot;

            DalneNorAssertException.Assert(StringUtil.IsValid(RepositoryRoot), "Missing RepositoryRoot");

            // A missing root leaves the list empty instead of failing.
            var lDir = new DirectoryInfo(RepositoryRoot);
            if (lDir.Exists)
            {
                var lDirList = lDir.GetDirectories();
                foreach (var lDirInfo in lDirList)
                {
                    try
                    {
                        // Only files named exactly ConfigFileName directly inside each
                        // subdirectory count. Subdirectories without one are left out, and deeper
                        // levels are not searched.
                        var lConfigurationFileList = lDirInfo.GetFiles(ConfigFileName, SearchOption.TopDirectoryOnly);
                        foreach (var lFileInfo in lConfigurationFileList)
                        {
                            ConfigurationFileList.Add(new KeyHelper(lDirInfo.Name), lFileInfo);
                        }
                    }
                    catch (UnauthorizedAccessException lError)
                    {
                        // ignore folder
                    }
                }
            }
        }

        /// <summary>
        /// Names come back in the case they had on disk or in Create, not as later callers typed
        /// them.
        /// </summary>
        public List<string> GetConfigurationNameList()
        {
            return KeyHelper.ToStringList(ConfigurationFileList);
        }

        public XmlDocument Read(string _ConfigurationName)
        {
            DalneNorAssertException.Assert(ConfigurationFileList.ContainsKey(new KeyHelper(_ConfigurationName)), "Not a valid Configurationr");
            // Set before loading, so a failing Load still leaves this name as the target of the
            // next Update.
            CurrentConfigurationName = _ConfigurationName;
            
            var lDoc = new XmlDocument();
            var lFilename = ConfigurationFileList[new KeyHelper(CurrentConfigurationName)].FullName;
            // Keeps the file's original spacing, so Update and Backup write it back without
            // reformatting.
            lDoc.PreserveWhitespace = true;
            lDoc.Load(lFilename);
            return lDoc;
        }

        public void Update(XmlDocument _Configuration)
        {
            // The target is the last name passed to Read, or to Backup with Create, which calls
            // Read. Before any Read there is no current name.
            var lFilename = ConfigurationFileList[new KeyHelper(CurrentConfigurationName)].FullName;
            _Configuration.Save(lFilename);
        }

        public void Create(string _ConfigurationName, XmlDocument _Configuration)
        {
            // Needs a new name, an existing directory of that name under the root, and no config
            // file in that directory yet; this method never creates the directory.
            DalneNorAssertException.Assert(! ConfigurationFileList.ContainsKey(new KeyHelper(_ConfigurationName)), "ConfigurationName Exists");
            string lDir = Path.Combine(RepositoryRoot, _ConfigurationName);
            DalneNorAssertException.Assert(new DirectoryInfo(lDir).Exists, string.Format("Missing Directory: '{0}'", lDir));

            string lFilename = Path.Combine(lDir, ConfigFileName);
            DalneNorAssertException.Assert(! new FileInfo(lFilename).Exists, string.Format("Existing Filename: '{0}'", lFilename));

            _Configuration.Save(lFilename);
            ConfigurationFileList.Add(new KeyHelper(_ConfigurationName), new FileInfo(lFilename));
        }

        public void Delete(string _ConfigurationName)
        {
            DalneNorAssertException.Assert(ConfigurationFileList.ContainsKey(new KeyHelper(_ConfigurationName)), "Not a valid Configurationr");
            // The file is deleted from disk first, then its entry; the backup file in the same
            // directory stays.
            ConfigurationFileList[new KeyHelper(_ConfigurationName)].Delete();
            ConfigurationFileList.Remove(new KeyHelper(_ConfigurationName));
        }

        public void Backup(string _ConfigurationName, BackupOperations _Operation)
        {
            var lFileInfo = BackupFileInfo(_ConfigurationName);

            switch (_Operation)
            {
                // Any old backup is deleted and replaced with the current file. Because this goes
                // through Read, it also changes CurrentConfigurationName.
                case BackupOperations.Create:
                    if (lFileInfo.Exists)
                    {
                        lFileInfo.Delete();
                    }
                    Read(_ConfigurationName).Save(lFileInfo.FullName);
                    break;

                // The backup file is kept after a restore, so it can be restored again.
                case BackupOperations.Restore:
                    if (lFileInfo.Exists)
                    {
                        var lDoc = new XmlDocument();
                        lDoc.PreserveWhitespace = true;
                        lDoc.Load(lFileInfo.FullName);

                        // Delete removes the name from the list and Create adds it back with the
                        // restored file.
                        Delete(_ConfigurationName);
                        Create(_ConfigurationName, lDoc);
                    }
                    else
                    {
                        throw new DalneNorNotFoundException(string.Format("No backup configuration: '{0}'", lFileInfo.FullName));
                    }
                    break;

                case BackupOperations.Delete:
                    if (lFileInfo.Exists)
                    {
                        lFileInfo.Delete();
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// For an unknown name this fails the BackupFileInfo assertion rather than returning false.
        /// </summary>
        public bool BackupExists(string _ConfigurationName)
        {
            var lFileInfo = BackupFileInfo(_ConfigurationName);
            return lFileInfo.Exists;
        }

        protected FileInfo BackupFileInfo(string _ConfigurationName)
        {
            DalneNorAssertException.Assert(ConfigurationFileList.ContainsKey(new KeyHelper(_ConfigurationName)), "Not a valid Configurationr");
            var lDir = ConfigurationFileList[new KeyHelper(_ConfigurationName)].Directory.FullName;
            return new FileInfo(Path.Combine(lDir, ConfigFileNameBackup));
        }

        public string RepositoryRoot
        {
            [DebuggerStepThrough]
            get
            {
                return RepositoryRootField;
            }
            [DebuggerStepThrough]
            protected set
            {
                RepositoryRootField = value;
            }
        }

        public string CurrentConfigurationName
        {
            [DebuggerStepThrough]
            get
            {
                return CurrentConfigurationNameField;
            }
            [DebuggerStepThrough]
            protected set
            {
                CurrentConfigurationNameField = value;
            }
        }

        private Dictionary<KeyHelper, FileInfo> ConfigurationFileList
        {
            [DebuggerStepThrough]
            get
            {
                return ConfigurationFileListField;
            }
            [DebuggerStepThrough]
            set
            {
                ConfigurationFileListField = value;
            }
        }

        #region local/lambda class(es)

        public const string ConfigFileName = "log4net.config.xml";

        public const string ConfigFileNameBackup = "log4net.config.backup.xml";

        /// <summary>
        /// Dictionary key that wraps a configuration name, so that names differing only in case are
        /// one key.
        /// </summary>
        protected class KeyHelper
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string ValueField;

            public KeyHelper(string _Value)
            {
                Value = _Value;
            }

            public override bool Equals(Object obj)
            {
                // Also accepts a plain string, compared the same way; every dictionary lookup in
                // this class passes a KeyHelper.
                if (obj is string)
                {
                    return Value.Equals((string)obj, StringComparison.InvariantCultureIgnoreCase);
                }
                else
                {
                    return (obj as KeyHelper) != null && Value.Equals(((KeyHelper)obj).Value, StringComparison.InvariantCultureIgnoreCase);
                }
            }

            /// <summary>
            /// Hashes the lower-case form so that "Prod" and "PROD", which Equals treats as equal,
            /// land in the same bucket.
            /// </summary>
            public override int GetHashCode()
            {
                return Value.ToLower().GetHashCode();
            }

            public override String ToString()
            {
                return Value;
            }

            #region Utility methods

            /// <summary>
            /// Builds the name list in the dictionary's key order.
            /// </summary>
            public static List<string> ToStringList(Dictionary<KeyHelper, FileInfo> _List)
            {
                var lResult = new List<string>(_List.Count);
                foreach (var lItem in _List.Keys)
                {
                    lResult.Add(lItem.Value);
                }
                return lResult;
            }

            #endregion Utility methods

            public string Value
            {
                [DebuggerStepThrough]
                get
                {
                    return ValueField;
                }
                [DebuggerStepThrough]
                set
                {
                    ValueField = value;
                }
            }
        }

        #endregion local/lambda class(es)
    }
}

/*
 * Loads one named logging configuration from a repository on first use and lets callers read or
 * change a few of its settings: root level, maximum file size, number of roll backups, log
 * directory and log file name. The parent of the given directory becomes the repository root, and
 * the directory's own name selects the configuration. Every accessor calls Init first, so the
 * XmlDocument is loaded once and then shared by all of them. Setters apply to every appender
 * listed, while getters read only the first. Update hands the document to the repository and
 * clears the loaded flag, so the next access reloads it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

using TeltaNia.Common.Logging.Util;
using TeltaNia.Common.Exceptions;

namespace TeltaNia.Common.Logging.Configuration
{
public class LogConfigSimpleAPI
{

    #region Properties (7) 

    public string ConfigDirectory
    {
        [DebuggerStepThrough]
        get {
            return _configDirectoryField;
        }
        [DebuggerStepThrough]
        protected set {
            _configDirectoryField = value;
        }
    }

    public bool IsInitialized
    {
        [DebuggerStepThrough]
        get {
            return _isInitializedField;
        }
        [DebuggerStepThrough]
        protected set {
            _isInitializedField = value;
        }
    }

    public Level RootLogLevel
    {
        [DebuggerStepThrough]
        get
        {
            Init();
            RootLogger logger = RootLogger.Read(Configuration);
            return logger.Level;
        }
        [DebuggerStepThrough]
        set
        {
            Init();
            RootLogger logger = RootLogger.Read(Configuration);
            logger.Level = value;
        }
    }
    public ulong MaximumFileSize
    {
        [DebuggerStepThrough]
        get
        {
            Init();
            //only retrieve size from the first log file
            string element = AppenderAPI.GetAppenderNameList(Configuration)[0];
            // The stored size text, for example "10MB", is reduced to its digits "10" before
            // parsing, so any unit suffix is dropped rather than applied. Text with no digits
            // makes Parse throw.
            return ulong.Parse(ExtractNumbers(AppenderAPI.Read(Configuration, element).MaximumFileSize));
        }
        set
        {
            Init();
            foreach(string appender in AppenderAPI.GetAppenderNameList(Configuration))
            {
               // The same formatted size is written to every appender, so appenders with different
               // limits end up equal.
               AppenderAPI.Read(Configuration, appender).MaximumFileSize = Util.Util.LogFileMaxSizeFormat(value);
            }
        }
    }
    public uint MaxSizeRollBackups
    {
        [DebuggerStepThrough]
        get
        {
            Init();
            //only retrieve size from the first log file
            string element = AppenderAPI.GetAppenderNameList(Configuration)[0];
            return AppenderAPI.Read(Configuration, element).MaxSizeRollBackups;

        }
        [DebuggerStepThrough]
        set
        {
            Init();
            foreach(string appender in AppenderAPI.GetAppenderNameList(Configuration))
            {
               AppenderAPI.Read(Configuration,appender).MaxSizeRollBackups = value;
            }
        }
    }

    /// <summary>
    /// Set only by Init, from the parent of ConfigDirectory.
    /// </summary>
    protected LogConfigRepository ConfigRepository
    {
        [DebuggerStepThrough]
        get {
            return this._configRepositoryField;
        }
        [DebuggerStepThrough]
        set {
            this._configRepositoryField = value;
        }
    }

    /// <summary>
    /// Assigned only by Init and shared by every accessor until Update clears the loaded flag.
    /// </summary>
    protected XmlDocument Configuration
    {
        [DebuggerStepThrough]
        get {
            return _configuration;
        }
        [DebuggerStepThrough]
        private set {
            _configuration = value;
        }
    }

    #endregion Properties 

    #region Constructors (1) 

    /// <summary>
    /// Only stores the path; nothing touches the disk until the first member that calls Init.
    /// </summary>
    public LogConfigSimpleAPI(string configDirectory)
    {
         ConfigDirectory = configDirectory;
    }

    #endregion Constructors 

    #region Methods (4) 

    // Public Methods (3) 

    public void SetLogDirectory(string logDirectory)
    {
        Init();

        AppenderAPI appenderApi;
        string filename;
        string filepath;   
        // Each appender keeps its own file name and only its directory is replaced, e.g.
        // "C:\old\app.log" with "D:\logs" becomes "D:\logs\app.log".
        foreach (string element in AppenderAPI.GetAppenderNameList(Configuration))
        {
            appenderApi = AppenderAPI.Read(Configuration, element);
            filename = Path.GetFileName(appenderApi.Filename);
            if (filename != null)
            {
                filepath = Path.Combine(logDirectory, filename);
                appenderApi.Filename = filepath;
            }
        }
    }

    public void SetLogFilename(string newLogFilename)
    {
         Init();

        // Passes false because Init has already run just above.
        string oldFilename = GetLogFilename(false);
        foreach (string element in AppenderAPI.GetAppenderNameList(Configuration))
        {
            AppenderAPI appenderApi = AppenderAPI.Read(Configuration, element);
            // Only the first appender whose file equals the old name is renamed. A null old name
            // matches nothing, so nothing changes.
            if(appenderApi.Filename.Equals(oldFilename))
            {
                appenderApi.Filename = newLogFilename;
                break;
            }
        }
    }

    public void Update()
    {
        ConfigRepository.Update(Configuration);
        // Clearing the flag makes the next accessor reload the configuration from the repository
        // instead of reusing the cached document.
        IsInitialized = false;
    }

    // Protected Methods (1) 

    protected void Init()
    {
        if (!IsInitialized)
        {
            DirectoryInfo configDir = new DirectoryInfo(ConfigDirectory);

            DalneNorAssertException.Assert(configDir.Exists, "Missing Config Directory");

            DirectoryInfo baseConfig = configDir.Parent;
            // A root directory has no parent, so in that case the repository from an earlier call,
            // if any, stays in use.
            if (baseConfig != null)
                ConfigRepository = new LogConfigRepository(baseConfig.FullName);

            DalneNorAssertException.Assert(ConfigRepository.GetConfigurationNameList().Contains(configDir.Name),
                "Missing Configuration");
            Configuration = ConfigRepository.Read(configDir.Name);

            DalneNorAssertException.Assert(Configuration != null, "Invalid Configuration");
            // Set last, so a failed assertion leaves the flag false and the next access retries
            // the whole load.
            IsInitialized = true;
        }
    }

    #endregion Methods 

    #region Fields (4) 
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _configDirectoryField;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _isInitializedField;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private LogConfigRepository _configRepositoryField;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private XmlDocument _configuration;
    #endregion Fields 

    public static string ExtractNumbers(string expr)
    {
       // Splitting on each non-digit leaves runs of digits and empty strings, and joining them
       // concatenates all digits, so "1.5MB" becomes "15".
       return string.Join(null, Regex.Split(expr, "[^\\d]"));
    }

    /// <summary>
    /// Retrieves the location of the Log file which is the first Appender element
    /// </summary>
    public string GetLogFilename()
    {
         return GetLogFilename(true);
    }

    /// <summary>
    /// Retrieves the location of the Log file which is the first Appender element
    /// </summary>
    private string GetLogFilename(bool doInit)
    {
        if(doInit) 
          Init();

        string logFilename = null;
        // Walks the root's appender references rather than all appenders. Both branches break, so
        // only the first reference is checked, and null is returned when there are none or when
        // its file name is empty.
        foreach (string element in AppenderAPI.GetRootAppenderRefList(Configuration))
        {
            AppenderAPI appenderApi = AppenderAPI.Read(Configuration, element);
            if (string.IsNullOrEmpty(appenderApi.Filename))
            {
                break;
            }
            logFilename = appenderApi.Filename;
            break;
        }    

        return logFilename;
    }
}
}

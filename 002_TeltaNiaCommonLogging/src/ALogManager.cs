using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using TeltaNia.Common.Config;
using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Util;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout; 

namespace TeltaNia.Common.Logging
{
    /// <summary>
    /// This is a facade for log4net logging API.
    /// </summary>
    public class ALogManager
    {
        /// <summary>
        /// Prevents unnecessary Configuration of log4net.
        /// </summary>
        private static bool IsConfigured;

        /// <summary>
        /// Suggested key word for appsetting defining the configuration file name.
        /// </summary>
        public const string Keyword_LogConfigFile = "LogConfigFile";
        /// <summary>
        /// Suggested key word for appsetting defining the application context.
        /// </summary>
        public const string Keyword_ApplicationContext = "ApplicationContext";
        /// <summary>
        /// Suggested key word for appsetting defining the log file name.
        /// </summary>
        public const string Keyword_LogFileName = "LogFileName";
        /// <summary>
        /// Suggested key word for appsetting defining the log file directory.
        /// </summary>
        public const string Keyword_LogDirectoryName = "LogDirectoryName";
        /// <summary>
        /// Suggested key word for appsetting defining log level.
        /// </summary>
        public const string Keyword_Loglevel = "LogLevel";
        /// <summary>
        /// Suggested key word for appsetting defining custom log header.
        /// </summary>
        public const string Keyword_Header = "Header";
        /// <summary>
        /// Suggested key word for appsetting defining conversion pattern.
        /// </summary>
        public const string Keyword_ConversionPattern = "ConversionPattern";
        /// <summary>
        /// Suggested key word for appsetting defining MaxFileSize for log file.
        /// </summary>
        public const string Keyword_LogMaxSize = "LogMaxSize";
        /// <summary>
        /// Suggested key word for appsetting defining maximum log files.
        /// There will be only one active log file.
        /// </summary>
        public const string Keyword_LogMaxBackupFiles = "LogMaxBackupFiles";        
        // do not create instances of this class, use the static methods
        private ALogManager() { }
        
        /// <summary>
        /// Provides dalnenor specific configuration of logger.
        /// </summary>
        public static void DalneNorConfigureLogger()
        {
            // An empty fallback skips the context comparison below, so an already configured
            // logger stays as it is.
            DalneNorConfigureLogger("");
        }

        /// <summary>
        /// Provides dalnenor specific configuration of logger.
        /// </summary>
        /// <param name="fallbackApplicationContext">Fallback application context, if applicable.</param>
        public static void DalneNorConfigureLogger(string fallbackApplicationContext)
        {
            // Check if the AppSetting ApplicationContext is different, which implies different log configuration.
            if (!string.IsNullOrEmpty(fallbackApplicationContext))
            {
                // This forces reconfiguration when the ApplicationContext setting is absent, or
                // non-empty and different from the fallback. An empty setting keeps the current
                // configuration.
                if ((ConfigurationManager.AppSettings[Keyword_ApplicationContext] == null) || ((ConfigurationManager.AppSettings[Keyword_ApplicationContext] != null) && (!string.IsNullOrEmpty(ConfigurationManager.AppSettings[Keyword_ApplicationContext])) && (!ConfigurationManager.AppSettings[Keyword_ApplicationContext].Equals(fallbackApplicationContext))))
                {
                    ALogManager.IsConfigured = false;
                }
            }

            //Checks for default trace settings
            bool logRequired = false;
            // The trace listener for the default trace file is added at most once per listener
            // collection. Without this check, every configuration call would add another listener
            // for the same file.
            if (Trace.Listeners != null && Trace.Listeners.Count > 0)
            {
                foreach (object item in Trace.Listeners)
                {
                    DefaultTraceListener listener = item as DefaultTraceListener;
                    if (listener != null && !string.IsNullOrEmpty(listener.LogFileName) && listener.LogFileName.Equals(ConfigCommon.InstallLocation.Value() + @"\TeltaNia\Log\DalneNor-DefaultTrace.log"))
                    {
                        logRequired = true;
                    }
                }
            }
            if(!logRequired)
            {
                DefaultTraceListener logFile = new DefaultTraceListener();
                logFile.LogFileName = ConfigCommon.InstallLocation.Value() + @"\TeltaNia\Log\DalneNor-DefaultTrace.log";
                Trace.Listeners.Add(logFile);
            }
            // IsConfigured is read here without the lock. Both Configure methods check it again
            // under the lock. The thread that holds the lock is configuring already: the first use
            // of its logger starts AggregateLogHandler, whose own logger must not configure again
            // (a second appender for the same file).
            if (!ALogManager.IsConfigured && !Monitor.IsEntered(Lock))
            {
                try
                {
                    // Lookup order for the config file: the LogConfigFile app setting, then the
                    // PMLogConfigFile environment variable, then the default name
                    // "log4net.config.xml".
                    string sLogConfigFileName = ConfigurationManager.AppSettings[Keyword_LogConfigFile];

                    // Due to historical source code, this must be tolerated.
                    if (string.IsNullOrEmpty(sLogConfigFileName))
                    {
                        try
                        {
                            sLogConfigFileName = Environment.GetEnvironmentVariable("PMLogConfigFile");
                        }
                        catch
                        {
                        }
                    }

                    // Checking for log configuration file for log4net
                    if (string.IsNullOrEmpty(sLogConfigFileName))
                    {
                        //set default log4net configfile
                        sLogConfigFileName = "log4net.config.xml";
                        // The default file name is resolved first under the ApplicationContext
                        // folder, then under the fallback context folder. Otherwise it stays
                        // relative to the current directory.
                        string sApplicationContext = ConfigurationManager.AppSettings[Keyword_ApplicationContext];

                        // with appcontext
                        if ((!string.IsNullOrEmpty(sApplicationContext)) &&
                            (Directory.Exists(ConfigCommon.InstallLocation.Value() + @"\TeltaNia\Configuration\" + sApplicationContext)) &&
                            (File.Exists(ConfigCommon.InstallLocation.Value() + @"\TeltaNia\Configuration\" + sApplicationContext + @"\" + sLogConfigFileName)))
                        {
                            sLogConfigFileName = ConfigCommon.InstallLocation.Value() + @"\TeltaNia\Configuration\" + sApplicationContext + @"\" + sLogConfigFileName;
                        }
                        // with fallback appcontext
                        else if ((!string.IsNullOrEmpty(fallbackApplicationContext)) &&
                                (Directory.Exists(ConfigCommon.InstallLocation.Value() + @"\TeltaNia\Configuration\" + fallbackApplicationContext)) &&
                                (File.Exists(ConfigCommon.InstallLocation.Value() + @"\TeltaNia\Configuration\" + fallbackApplicationContext + @"\" + sLogConfigFileName)))
                        {
                            sLogConfigFileName = ConfigCommon.InstallLocation.Value() + @"\TeltaNia\Configuration\" + fallbackApplicationContext + @"\" + sLogConfigFileName;
                        }

                        // If no XML file is found, the built-in rolling-file setup in Configure()
                        // is used.
                        if (File.Exists(sLogConfigFileName))
                        {
                            Configure(new FileInfo(sLogConfigFileName));
                        }
                        else if (File.Exists(Environment.CurrentDirectory + @"\DalneNor.log4net.config.xml"))
                        {
                            Configure(new FileInfo(Environment.CurrentDirectory + @"\DalneNor.log4net.config.xml"));
                        }
                        else
                        {
                            Configure();
                        }
                        
                    }
                    else if (sLogConfigFileName.Contains(@"\") && File.Exists(sLogConfigFileName))
                    {
                        Configure(new FileInfo(sLogConfigFileName));
                    }
                    else
                    {
                        // This branch can only be reached with a non-empty name, so the assert
                        // guards against StringUtil.IsValid rejecting values that are non-empty,
                        // such as whitespace.
                        DalneNorAssertException.Assert(StringUtil.IsValid(sLogConfigFileName),
                            string.Format("Missing Application setting '{0}'", ALogManager.Keyword_LogConfigFile));


                        string sApplicationContext = ConfigurationManager.AppSettings[ALogManager.Keyword_ApplicationContext];

                        if (!string.IsNullOrEmpty(sApplicationContext) && Directory.Exists(ConfigCommon.InstallLocation.Value() + @"\TeltaNia\Configuration\" + sApplicationContext) && File.Exists(ConfigCommon.InstallLocation.Value() + @"\TeltaNia\Configuration\" + sApplicationContext + @"\" + sLogConfigFileName))
                        {
                            sLogConfigFileName = ConfigCommon.InstallLocation.Value() + @"\TeltaNia\Configuration\" + sApplicationContext + @"\" + sLogConfigFileName;
                        }
                        else if (!string.IsNullOrEmpty(fallbackApplicationContext) && Directory.Exists(ConfigCommon.InstallLocation.Value() + @"\TeltaNia\Configuration\" + fallbackApplicationContext) && File.Exists(ConfigCommon.InstallLocation.Value() + @"\TeltaNia\Configuration\" + fallbackApplicationContext + @"\" + sLogConfigFileName))
                        {
                            sLogConfigFileName = ConfigCommon.InstallLocation.Value() + @"\TeltaNia\Configuration\" + fallbackApplicationContext + @"\" + sLogConfigFileName;
                        }
                        else if (string.IsNullOrEmpty(sApplicationContext) && string.IsNullOrEmpty(fallbackApplicationContext))
                        {
                            //Allow legacy tolerance.
                            string sApplicationContextEx = Environment.GetEnvironmentVariable("PMApplicationContext");
                            if ((StringUtil.IsValid(sApplicationContextEx)) && Directory.Exists(ConfigCommon.InstallLocation.Value() + @"\TeltaNia\Configuration\" + sApplicationContextEx) && File.Exists(ConfigCommon.InstallLocation.Value() + @"\TeltaNia\Configuration\" + sApplicationContextEx + @"\" + sLogConfigFileName))
                            {
                                sApplicationContext = sApplicationContextEx;
                                sLogConfigFileName = ConfigCommon.InstallLocation.Value() + @"\TeltaNia\Configuration\" + sApplicationContext + @"\" + sLogConfigFileName;
                            }
                        }

                        if (File.Exists(sLogConfigFileName))
                        {
                            Configure(new FileInfo(sLogConfigFileName));
                        }
                        else
                        {
                            Configure();
                        }
                    };
                }
                catch (DalneNorException f)
                {
                    // Failures are traced to the default trace file before rethrowing, because
                    // log4net may not be usable yet.
                    Trace.Write(DateTime.UtcNow.ToString() + f.Message + Environment.NewLine + string.Format("{0}", new StackTrace(true)));
                    throw;
                }
                catch (ArgumentException a)
                {
                    Trace.Write(DateTime.UtcNow.ToString() + a.Message + Environment.NewLine + string.Format("{0}", new StackTrace(true)));
                    throw;
                }
            }
        }

        /// <summary>
        /// Provides dalnenor specific configuration of logger with default arguments.
        /// </summary>
        protected static void Configure()
        {
            // Builds a size-rolling file appender on the root logger from app settings. Each part
            // of the file name falls through a chain of sources until one yields a value. Under the
            // lock, so that two threads logging first at once do not both add an appender.
            lock (Lock)
            if (!ALogManager.IsConfigured)
            {
                // Computed file name consists of:
                string sPath = string.Empty; // path to log file
                string sFile = string.Empty; // file name of log file
                string sExtension = string.Empty; // trailing extension of log file

                //
                // file name:
                //
                // 1: from appsetting
                if (string.IsNullOrEmpty(sFile))
                {
                    try
                    {
                        string sLogFileName = ConfigurationManager.AppSettings[ALogManager.Keyword_LogFileName];
                        if (StringUtil.IsValid(sLogFileName))
                        {
                            // Directory and extension are taken from the same source as the name,
                            // but the LogDirectoryName setting below overrides the directory.
                            sFile = Path.GetFileNameWithoutExtension(sLogFileName);
                            sPath = Path.GetDirectoryName(sLogFileName);
                            sExtension = Path.GetExtension(sLogFileName);
                        }
                    }
                    catch
                    {
                    }
                }

                // 2: from legacy environment variable
                if (string.IsNullOrEmpty(sFile))
                {
                    try
                    {
                        string sLogFileName = Environment.GetEnvironmentVariable("PMLogFileName", EnvironmentVariableTarget.Process);
                        if (StringUtil.IsValid(sLogFileName))
                        {
                            sFile = Path.GetFileNameWithoutExtension(sLogFileName);
                            sPath = Path.GetDirectoryName(sLogFileName);
                            sExtension = Path.GetExtension(sLogFileName);
                        }
                    }
                    catch
                    {
                    }
                }

                // 3: from default trace listener
                if (string.IsNullOrEmpty(sFile))
                {
                    try
                    {
                        DefaultTraceListener oDefaultTraceListener = Trace.Listeners["Default"] as DefaultTraceListener;
                        if ((oDefaultTraceListener != null) && (!string.IsNullOrEmpty(oDefaultTraceListener.LogFileName)))
                        {
                            string sLogFileName = oDefaultTraceListener.LogFileName;
                            sFile = Path.GetFileNameWithoutExtension(sLogFileName);
                            sPath = Path.GetDirectoryName(sLogFileName);
                            sExtension = Path.GetExtension(sLogFileName);
                        }
                    }
                    catch
                    {
                    }
                }

                // 4: from entry assembly
                if (string.IsNullOrEmpty(sFile))
                {
                    try
                    {
                        Assembly assembly = Assembly.GetEntryAssembly();
                        if (assembly != null)
                        {
                            // For web hosts GetEntryAssembly is usually null, so the app pool id
                            // step below applies there.
                            sFile = Path.GetFileNameWithoutExtension(assembly.ManifestModule.Name);
                            sPath = Path.GetDirectoryName(assembly.Location);
                        }
                    }
                    catch
                    {
                    }
                }

                // 5: from environment variable
                if (string.IsNullOrEmpty(sFile))
                {
                    try
                    {
                        string sAppPoolID = Environment.GetEnvironmentVariable("APP_POOL_ID");
                        if (!string.IsNullOrEmpty(sAppPoolID))
                        {
                            sFile = Path.GetFileNameWithoutExtension(sAppPoolID);
                        }
                    }
                    catch
                    {
                    }
                }
                // 6: default
                if (string.IsNullOrEmpty(sFile))
                {
                    // Because sExtension is still empty, ".log" is added below. ChangeExtension
                    // replaces ".log" with ".log", so the file ends up as
                    // DalneNor-DefaultTrace.log.
                    sFile = "DalneNor-DefaultTrace.log";
                }

                //
                // path:
                //
                // 1. from appsetting
                try
                {
                    string sLogDirectoryName = ConfigurationManager.AppSettings[ALogManager.Keyword_LogDirectoryName];
                    if (StringUtil.IsValid(sLogDirectoryName))
                    {
                        sLogDirectoryName = sLogDirectoryName.Trim();
                        if (StringUtil.IsValid(sLogDirectoryName))
                        {
                            // A value such as "%LOGDIR%" is read as the name of an environment
                            // variable. The user scope is tried first, then the machine scope. The
                            // process scope is not consulted.
                            if (sLogDirectoryName.StartsWith("%") && sLogDirectoryName.EndsWith("%"))
                            {
                                sLogDirectoryName = sLogDirectoryName.Remove(0, 1);
                                sLogDirectoryName = sLogDirectoryName.Remove(sLogDirectoryName.Length - 1);
                                try
                                {
                                    sPath = Environment.GetEnvironmentVariable(sLogDirectoryName, EnvironmentVariableTarget.User);
                                }
                                catch
                                {
                                }
                                if (string.IsNullOrEmpty(sPath))
                                {
                                    try
                                    {
                                        sPath = Environment.GetEnvironmentVariable(sLogDirectoryName, EnvironmentVariableTarget.Machine);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            else
                            {
                                sPath = sLogDirectoryName;
                            }
                        }
                    }
                }
                catch
                {
                }

                // 2. default: current directory
                if (string.IsNullOrEmpty(sPath))
                {
                    sPath = System.Environment.CurrentDirectory;
                }

                //
                // extension:
                //
                if (string.IsNullOrEmpty(sExtension))
                {
                    sExtension = ".log";
                }

                // assemble file name with path and extension.
                string sLogFileFullName = Path.Combine(sPath, sFile);
                // ChangeExtension replaces any dot suffix in sFile. For example, a name "app.v2"
                // from an app pool id becomes "app.log".
                sLogFileFullName = Path.ChangeExtension(sLogFileFullName, sExtension);

                // MaxFileSize:
                //  should only be used during development with a small number of max log file (2..10), 
                //  but should never be set on in production environment.

                // Try to read Keyword_LogMaxSize, eigher as x or xM or x.MB
                string sLogMaxSize = ConfigurationManager.AppSettings[ALogManager.Keyword_LogMaxSize];
                
                string sExtension1 = "M";
                long nnMaxFileSize = 10;
                
                if (!string.IsNullOrEmpty(sLogMaxSize))
                {
                    // A unit letter at index 0 leaves nOffset at 0, so the whole string goes to
                    // the unit-less parse below. That parse fails and the size falls back to 10 M.
                    int nOffset = sLogMaxSize.IndexOfAny(new char[] {'u', 'U', 'k', 'K', 'm', 'M', 'g', 'G'});
                    if (nOffset > 0)
                    {
                        sExtension1 = sLogMaxSize.Substring(nOffset, 1);
                        sLogMaxSize = sLogMaxSize.Substring(0, nOffset);

                        if (!long.TryParse(sLogMaxSize, out nnMaxFileSize))
                        {
                            nnMaxFileSize = 10;
                            sExtension1 = "M";
                        }
                    }
                    else
                    {
                        // A unit-less number of 1000 or more is taken as bytes, and anything
                        // smaller as megabytes. So "500" becomes 500 MB and "50000" becomes 50000
                        // bytes.
                        if (long.TryParse(sLogMaxSize, out nnMaxFileSize))
                        {
                            // no unit value given, see watch out for possible confusion of kbytes, mbytes, etc...
                            if (nnMaxFileSize >= 1000)
                            {
                                // assume that uncommented values are given in bytes...
                                sExtension1 = "U";
                            }
                            else
                            {
                                // assume that uncommented values of less than 1000 are given in mbytes...
                                sExtension1 = "M";
                            }
                        }
                        else
                        {
                            nnMaxFileSize = 10;
                            sExtension1 = "M";
                        }
                    }
                }

                // interpret size unit and calculate maximum file size in bytes minus 1k, that is maximum size value to be accepted.
                if ("G".Equals(sExtension1, StringComparison.InvariantCultureIgnoreCase))
                {
                    // gigabytes
                    nnMaxFileSize = (nnMaxFileSize * 1000 * 1000 * 1024) - 1024;
                }
                else if ("M".Equals(sExtension1, StringComparison.InvariantCultureIgnoreCase))
                {
                    // megabytes
                    nnMaxFileSize = (nnMaxFileSize * 1000 * 1024) - 1024;
                }
                else if ("K".Equals(sExtension1, StringComparison.InvariantCultureIgnoreCase))
                {
                    // kilobytes
                    nnMaxFileSize = (nnMaxFileSize * 1024) - 1024;
                }
                // Anything under 1 KB, including 0, negative values, or 1 K (1024 - 1024 = 0), is
                // replaced by 9999 * 1024 = 10238976 bytes.
                if (nnMaxFileSize < 1024)
                {
                    nnMaxFileSize = 9999 * 1024; // if no sane argument is provided, the file is limited to 9999 KB.
                }
                long MaxFileSize = nnMaxFileSize;


                // Number of log files
                int maxSizeRollBackups; // default, NOT recommended in production/alpha_production
                // A missing or non-numeric setting gives 9 backups.
                if (!int.TryParse(ConfigurationManager.AppSettings[ALogManager.Keyword_LogMaxBackupFiles], out maxSizeRollBackups))
                {
                    maxSizeRollBackups = 9;
                }


                // conversion pattern
                PatternLayout patternLayout = new PatternLayout();
                if (string.IsNullOrEmpty(ConfigurationManager.AppSettings[ALogManager.Keyword_Header]))
                {
                    patternLayout.Header = "Th.ID  Level Date     Time                     Logger-Method,Line:'message'" + Environment.NewLine;
                }
                else
                {
                    patternLayout.Header = ConfigurationManager.AppSettings[ALogManager.Keyword_Header] + Environment.NewLine;
                }

                // %-8thread pads the thread name, which UpdateLogger sets to the session log
                // reference, so lines from one session can be grepped together.
                patternLayout.ConversionPattern = string.IsNullOrEmpty(ConfigurationManager.AppSettings[ALogManager.Keyword_ConversionPattern]) ?  "%utcdate{yyyy-MM-dd HH:mm:ss.fff}  L%-8thread  %-6level  %ndc  %logger{9}-%M: %message%newline" : ConfigurationManager.AppSettings[ALogManager.Keyword_ConversionPattern];
                
                patternLayout.ActivateOptions();

                // configure the logger
                RollingFileAppender oRollingFileAppender = new RollingFileAppender();
                // use existing log file instead of replacing
                oRollingFileAppender.AppendToFile = true;
                // must have descending count direction for right alphabetical display order in Windows Explorer: TeltaNia.log,TeltaNia.1.log, TeltaNia.2.log
                oRollingFileAppender.CountDirection = -1;
                // set log file name
                oRollingFileAppender.File = sLogFileFullName;
                // do not buffer logging output
                oRollingFileAppender.ImmediateFlush = true;
                // set conversion pattern
                oRollingFileAppender.Layout = patternLayout;
                // more accurate behavior as log file is opened one at a time, but less performance.
                oRollingFileAppender.LockingModel = new FileAppender.MinimalLock();
                // specify maximum log file size in bytes
                oRollingFileAppender.MaxFileSize = MaxFileSize;
                // maximum number of log files
                oRollingFileAppender.MaxSizeRollBackups = maxSizeRollBackups;
                // only roll over when size is exceeded, do not additionally roll over by day, week or month.
                oRollingFileAppender.RollingStyle = RollingFileAppender.RollingMode.Size;
                // file name not to be static
                oRollingFileAppender.StaticLogFileName = false;
                // finalize settings
                oRollingFileAppender.ActivateOptions();

                // set up the logger
                Assembly assembly1 = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Assembly;
                Type type = typeof(ALogManager);
                // The appender is attached to the root of the hierarchy, so every logger in this
                // repository writes to it. It replaces the root's appenders, as an XML configuration
                // does, so that a repeated setup does not write every line once more.
                IALog logger = ALogManager.WrapLogger(log4net.Core.LoggerManager.GetLogger(assembly1, type));
                log4net.Repository.Hierarchy.Logger oHierarchyLogger = (log4net.Repository.Hierarchy.Logger)logger.Logger;
                // The hierarchy is marked as configured, so log4net does not treat it as
                // unconfigured without an XML config.
                oHierarchyLogger.Hierarchy.Configured = true;
                oHierarchyLogger.Hierarchy.Root.RemoveAllAppenders();
                oHierarchyLogger.Hierarchy.Root.AddAppender(oRollingFileAppender);
                
                // evaluate log level
                log4net.Core.Level level = null;
                string sLogLevel = ConfigurationManager.AppSettings[ALogManager.Keyword_Loglevel];
                if (StringUtil.IsValid(sLogLevel))
                {
                    try
                    {
                        // An unknown level name gives null from LevelMap, and the code then falls
                        // back to Info.
                        level = log4net.LogManager.GetRepository().LevelMap[sLogLevel];
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // PMLogLevel is read only when the LogLevel app setting is absent or invalid,
                    // not when it names an unknown level.
                    sLogLevel = Environment.GetEnvironmentVariable("PMLogLevel");
                    if (StringUtil.IsValid(sLogLevel))
                    {
                        try
                        {
                            level = log4net.LogManager.GetRepository().LevelMap[sLogLevel];
                        }
                        catch
                        {
                        }
                    }
                }
                if (level == null)
                {
                    level = log4net.Core.Level.Info;
                }
                oHierarchyLogger.Hierarchy.Root.Level = level;

                // The defaults are set only on a thread without an Operation yet, so an existing
                // operation context and NDC stack are kept.
                if (string.IsNullOrEmpty(ThreadContext.Properties["Operation"] as string))
                {
                    ThreadContext.Properties["Operation"] = "Default";
                    ThreadContext.Stacks["NDC"].Clear();
                }

                // finally:
                logger.Debug("Logger successfully Setup (2)");
                // The flag is set last. If an exception is thrown before this point, the next call
                // retries the whole setup.
                ALogManager.IsConfigured = true;
            }
        }

        /// <summary>
        /// Configures the logger with the supplied xml configuration file.
        /// </summary>
        /// <param name="_ConfigFile" type="System.IO.FileInfo">
        ///    <para>
        /// The XML file containing the log4net settings. Must not be null (Nothing in Visual Basic).
        ///    </para>
        /// </param>
        /// <exception cref="System.ApplicationException">
        /// Logging configuration file not found.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// Logging configuration file is null.
        /// </exception>
        public static void Configure(FileInfo _ConfigFile)
        {
            // The lock serialises file-based configuration. ConfigureAndWatch also reloads the
            // file when it changes.
            lock (Lock)
            {
                if (!ALogManager.IsConfigured)
                {
                    if (_ConfigFile == null)
                    {
                        throw new ArgumentException("null value", "_ConfigFile");
                    }

                    if (!_ConfigFile.Exists)
                    {
                        throw new ApplicationException(string.Format(
                            "log4net configuration file not found: '{0}'", _ConfigFile.FullName));
                    }

                    // configure log4net to enable logging
                    log4net.Config.XmlConfigurator.ConfigureAndWatch(_ConfigFile);

                    // IsConfigured is set before NameNewThread and InitThreadContext. If those
                    // log, DalneNorConfigureLogger sees the flag and does not re-enter Configure.
                    ALogManager.IsConfigured = true;
                    //important to be called before any call to Thread.CurrentThread.Name
                    ALogUtil.NameNewThread();
                    ALogUtil.InitThreadContext();

                    GetLogger(typeof(ALogManager)).Debug("Logger successfully Setup (1)");
                }
                else
                {
                    // A second call is only logged as a warning. The existing configuration is
                    // kept even if a different file is passed.
                    GetLogger(typeof(ALogManager)).Warn("Repeated Configuration of Logger");
                }
            }
        }

        /// <summary>
        /// Wraps the logger.
        /// </summary>
        /// <param name="logger">Logger</param>
        /// <returns>Wrapped logger.</returns>
        private static IALog WrapLogger(ILogger logger)
        {
            // The WrapperMap returns the same wrapper for the same logger, creating it through
            // WrapperCreationHandler only once.
            return (IALog)s_wrapperMap.GetWrapper(logger);
        }

        /// <summary>
        /// Wraps the loggers.
        /// </summary>
        /// <param name="loggers">Loggers.</param>
        /// <returns>Wrapped loggers.</returns>
        private static IALog[] WrapLoggers(ILogger[] loggers)
        {
            IALog[] results = new IALog[loggers.Length];
            for (int i = 0; i < loggers.Length; i++)
            {
                results[i] = WrapLogger(loggers[i]);
            }
            return results;
        }

        /// <summary>
        /// This function is called whenever LogManager needs to instantiate a new logger wrapper.
        /// </summary>
        /// <param name="logger"></param>
        /// <returns>An ILoggerWrapper implementation</returns>
        private static ILoggerWrapper WrapperCreationHandler(ILogger logger)
        {
            return new ALogImpl(logger);
        }

        //
        // Used to map logger objects back to the correct wrapper.
        //
        private static readonly WrapperMap s_wrapperMap = new WrapperMap(new log4net.Core.WrapperCreationHandler(WrapperCreationHandler));
        /// <summary>
        /// Serialises both Configure methods.
        /// </summary>
        private static readonly object Lock = new object();

        /// <summary>
        /// Retrieves a named logger if it exists.
        /// </summary>
        /// <param name="name">The name of the logger to retrieve.</param>
        /// <returns>The logger with the name specified.</returns>
        public static IALog Exists(Assembly assembly, string name)
        {
            DalneNorConfigureLogger();
            // If no such logger exists, log4net returns null, and what the wrapper map does with
            // null is decided by WrapperMap.
            return WrapLogger(log4net.Core.LoggerManager.Exists(assembly, name));
        }

        /// <summary>
        /// Retrieves a named logger if it exists.
        /// </summary>
        /// <param name="name">The name of the logger to retrieve.</param>
        /// <returns>The logger with the name specified.</returns>
        public static IALog Exists(string domain, string name)
        {
            DalneNorConfigureLogger();
            return WrapLogger(log4net.Core.LoggerManager.Exists(domain, name));
        }

        /// <summary>
        /// Retrieves a named logger if it exists.
        /// </summary>
        /// <param name="name">The name of the logger to retrieve.</param>
        /// <returns>The logger with the name specified.</returns>
        public static IALog Exists(string name)
        {
            // GetCallingAssembly is resolved in this method, so this call must not be moved into a
            // helper. Inlining by the JIT can also change which assembly is returned.
            return Exists(Assembly.GetCallingAssembly(), name);
        }

        /// <summary>
        /// Returns all the currently defined loggers.
        /// </summary>
        /// <returns>All the defined loggers.</returns>
        /// <remarks>
        /// <para>
        /// The root logger is <b>not</b> included in the returned array.
        /// </para>
        /// </remarks>
        public static IALog[] GetCurrentLoggers(Assembly assembly)
        {
            DalneNorConfigureLogger();
            return WrapLoggers(log4net.Core.LoggerManager.GetCurrentLoggers(assembly));
        }

        /// <summary>
        /// Returns all the currently defined loggers.
        /// </summary>
        /// <param name="domain">Application domain to which logger belongs.</param>
        /// <returns>All the defined loggers.</returns>
        /// <remarks>
        /// <para>
        /// The root logger is <b>not</b> included in the returned array.
        /// </para>
        /// </remarks>
        public static IALog[] GetCurrentLoggers(string domain)
        {
            DalneNorConfigureLogger();
            return WrapLoggers(log4net.Core.LoggerManager.GetCurrentLoggers(domain));
        }

        /// <summary>
        /// Returns all the currently defined loggers.
        /// </summary>
        /// <returns>All the defined loggers.</returns>
        /// <remarks>
        /// <para>
        /// The root logger is <b>not</b> included in the returned array.
        /// </para>
        /// </remarks>
        public static IALog[] GetCurrentLoggers()
        {
            return GetCurrentLoggers(Assembly.GetCallingAssembly());
        }

        /// <summary>
        /// Retrieves or creates a named logger.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Retrieves a logger named as the <paramref name="name"/>
        /// parameter. If the named logger already exists, then the
        /// existing instance will be returned. Otherwise, a new instance is
        /// created.
        /// </para>
        /// <para>By default, loggers do not have a set level but inherit
        /// it from the hierarchy. This is one of the central features of 
        /// log4net.
        /// </para>
        /// </remarks>
        /// <param name="name">The name of the logger to retrieve.</param>
        /// <returns>The logger with the name specified.</returns>
        public static IALog GetLogger(string name)
        {
            return GetLogger(System.Reflection.Assembly.GetCallingAssembly(), name);
        }

        /// <summary>
        /// Retrieves or creates a named logger.
        /// </summary>
        /// <param name="domain">Application domain to which logger belongs.</param>
        /// <param name="name">The name of the logger to retrieve.</param>
        /// <returns>The logger with the name specified.</returns>
        public static IALog GetLogger(string domain, string name)
        {
            // Every getter configures logging first, so the first logger request triggers the
            // whole setup.
            DalneNorConfigureLogger();
            return WrapLogger(log4net.Core.LoggerManager.GetLogger(domain, name));
        }


        /// <summary>
        /// Retrieves or creates a named logger.
        /// </summary>
        /// <param name="name">The name of the logger to retrieve.</param>
        /// <returns>The logger with the name specified.</returns>
        public static IALog GetLogger(Assembly assembly, string name)
        {
            DalneNorConfigureLogger();
            return WrapLogger(log4net.Core.LoggerManager.GetLogger(assembly, name));
        }

        /// <summary>
        /// Retrieves or creates a named logger.
        /// </summary>
        /// <param name="name">The name of the logger to retrieve.</param>
        /// <param name="fallbackApplicationContext">Fallback application context.</param>
        /// <returns>The logger with the name specified.</returns>
        public static IALog GetLogger(Assembly assembly, string name, string fallbackApplicationContext)
        {
            DalneNorConfigureLogger(fallbackApplicationContext);
            return WrapLogger(log4net.Core.LoggerManager.GetLogger(assembly, name));
        }

        /// <summary>
        /// Retrieves or creates a named logger.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Retrieves a logger named corresponding to the fully qualified 
        /// type name of the supplied <paramref name="type"/> parameter.
        /// </para>
        /// </remarks>
        /// <param name="type">The <see cref="System.Type"/> of which the
        /// fullname will be used as the name of of the logger to retrieve.</param>
        /// <returns>The logger with the name specified.</returns>
        public static IALog GetLogger(Type type)
        {
            return GetLogger(System.Reflection.Assembly.GetCallingAssembly(), type.FullName);
        }

        /// <summary>
        /// Retrieves or creates a named logger.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Retrieves a logger named corresponding to the fully qualified 
        /// type name of the supplied <paramref name="type"/> parameter.
        /// </para>
        /// </remarks>
        /// <param name="type">The <see cref="System.Type"/> of which the
        /// fullname will be used as the name of of the logger to retrieve.</param>
        /// <param name="level">The <see cref="Level"/> default log level at which the
        /// aggregate log is evaluated.</param>
        /// <returns>The logger with the name specified.</returns>
        public static IALog GetLogger(Type type, Level level)
        {
            IALog logger = GetLogger(System.Reflection.Assembly.GetCallingAssembly(), type.FullName);
            // The aggregate log level is set on the returned wrapper, which the map shares with
            // every caller of the same logger name.
            logger.SetAggregateLogLevel(level);
            return logger;
        }

        /// <summary>
        /// Retrieves or creates a named logger.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Retrieves a logger named corresponding to the fully qualified 
        /// type name of the supplied <paramref name="type"/> parameter.
        /// </para>
        /// </remarks>
        /// <param name="type">The <see cref="System.Type"/> of which the
        /// fullname will be used as the name of of the logger to retrieve.</param>
        /// <param name="name">The name of the logger.</param>
        /// <param name="fallbackApplicationContext">Fallback application context.</param>
        /// <returns>The logger with the name specified.</returns>
        public static IALog GetLogger(Type type, string name, string fallbackApplicationContext)
        {
            // The name parameter is ignored here, and the logger is named after type.FullName.
            return GetLogger(System.Reflection.Assembly.GetCallingAssembly(), type.FullName, fallbackApplicationContext);
        }

        /// <summary>
        /// Retrieves or creates a named logger.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Retrieves a logger named corresponding to the fully qualified 
        /// type name of the supplied <paramref name="type"/> parameter.
        /// </para>
        /// </remarks>
        /// <param name="type">The <see cref="System.Type"/> of which the
        /// fullname will be used as the name of of the logger to retrieve.</param>
        /// <returns>The logger with the name specified.</returns>
        public static IALog GetLogger(string domain, Type type)
        {
            DalneNorConfigureLogger();
            return WrapLogger(log4net.Core.LoggerManager.GetLogger(domain, type));
        }


        /// <summary>
        /// Retrieves or creates a named logger.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Retrieves a logger named corresponding to the fully qualified 
        /// type name of the supplied <paramref name="type"/> parameter.
        /// </para>
        /// </remarks>
        /// <param name="type">The <see cref="System.Type"/> of which the
        /// fullname will be used as the name of of the logger to retrieve.</param>
        /// <returns>The logger with the name specified.</returns>
        public static IALog GetLogger(Assembly assembly, Type type)
        {
            DalneNorConfigureLogger();
            return WrapLogger(log4net.Core.LoggerManager.GetLogger(assembly, type));
        }

        /// <summary>
        /// Retrieves or creates a named logger.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Retrieves a logger named corresponding to the fully qualified 
        /// type name of the supplied <paramref name="type"/> parameter.
        /// </para>
        /// </remarks>
        /// <param name="type">The <see cref="System.Type"/> of which the
        /// fullname will be used as the name of of the logger to retrieve.</param>
        /// <param name="fallbackApplicationContext">Fallback application context.</param>
        /// <returns>The logger with the name specified.</returns>
        public static IALog GetLogger(Assembly assembly, Type type,
            string fallbackApplicationContext)
        {
            DalneNorConfigureLogger(fallbackApplicationContext);
            return WrapLogger(log4net.Core.LoggerManager.GetLogger(assembly, type));
        }
    }
}

/*
 * Describes one configuration item by its name, a default value and a source, and looks the value
 * up again on every call. Value asks ValueNoDefault, which keeps only the low twelve bits of
 * Source and picks a reader: appSettings, a value under a fixed HKEY_LOCAL_MACHINE subkey, or the
 * design-time default in the CommonConfig settings. Some registry sources fall back to
 * CommonConfig when the registry lookup misses. When the chosen reader returns null, Value
 * substitutes the default that matches ValueType. GetSourceType and GetRegistryKeyName classify
 * the same Source without reading anything, and nothing is cached, so a changed registry value or
 * Source shows on the next call.
 */
using Microsoft.Win32;
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Web.Configuration;
using System.Xml.Serialization;

namespace TeltaNia.Common.Config
{
    /// <summary>
    /// Derived classes choose the kind of default through the constructor they call. That
    /// constructor also sets ValueType, which Value later uses to pick which default replaces a
    /// failed lookup.
    /// </summary>
    [CLSCompliant(true)]
    public abstract class ConfigBase : IDisposable
    {
        #region Enums

        /// <summary>
        /// This enumerates the different sources from whence we can retrieve configuration values.
        /// </summary>
        /// <remarks>
        /// The implication of this data type is 
        /// 1) The values are defined as ints instead of string so their meaning can stay the same if
        /// plaintext descriptions change.  Databases referencing these will not break.
        /// 2) The order in which they occur is not significant, it is only important the the numbers
        /// occupied by the values never change.  (New values can not use an existing numeric key.)
        /// 3)  (And this is the important part.)  Since we will be using(re-using) them is location-constant
        /// referencing implementations, this list can never be ordered alphabetically or even in definition-friendly
        /// order, (like groups of fifty.)  Any new ConfigSource must use the next available integer value.  The one
        /// possible exception may be to prefix small leading integers to fix an existing alphebetization order.
        /// </remarks>
        [CLSCompliant(true)]
        public enum ConfigSource { Undefined = 0, WebConfig = 1, RegistryBase, RegistryPasswordManager, CommonConfig, RegistryLicense,
            /// <summary>
            /// Members without an explicit number count on from the one before: RegistryLicense is
            /// 5, Installation 10, RegistryWindowsClient 19 and RegistryDomainService 28.
            /// RegistryMonitoringService then jumps to 90, and RegistryInformationVault follows it
            /// at 91.
            /// </summary>
            RegistryInfrastructureGateway, RegistryDiscoveryService, RegistryADAM, RegistryNotificationService, Installation,
            RegistryPasswordSyncServer, RegistryAdministrationClient, RegistryStatisticsService, RegistryPasswordSyncServerDispatcherService,
            RegistryPasswordSyncServerExecuterService, RegistryPasswordInterceptor, RegistryPasswordFilter, RegistryUserRegistrationWS,
            RegistryWindowsClient, RegistryEnrollmentService, RegistryNotificationQueueService, RegistryWindowsClientSecurity,
            RegistryPasswordManagerMonitoringData,RegistryPasswordManagerMonitoringDataCounters, RegistryDataCollectionService,
            RegistrySQL, RegistryCrypto, RegistryDomainService,RegistryMonitoringService = 90,RegistryInformationVault, RegistryTools =99, RegistryOther = 100,
            /// <summary>
            /// Other names that callers use for the sources above (one source, two names): no
            /// source at all, the item's own default, the application's configuration file, the
            /// installation key and the Windows client key.
            /// </summary>
            Uninitialized = Undefined, None = Undefined, DEFAULT_VALUE = Undefined, DevDefault = Undefined,
            Default = WebConfig, AppConfig = WebConfig, ConfigFile = WebConfig, ApplicationConfigurationAccepted = WebConfig, SourceFlag_002_ConfigFile = WebConfig,
            /// <summary>
            /// Because these names share a number with a real source, a switch cannot tell them
            /// apart. Any, ConfigFilesAndRegistry and the other names equal to
            /// RegistryWindowsClient read only the Windows Client key, and Registry and Machine
            /// read only the Installation key.
            /// </summary>
            Registry = Installation, REGISTRY_INSTALL = Installation, Machine = Installation,
            REGISTRY = RegistryWindowsClient, MachineRegistry = RegistryWindowsClient, RegistryAccepted = RegistryWindowsClient,
            ApplicationConfigurationOverridedByRegistry = RegistryWindowsClient, SourceFlag_001_Registry = RegistryWindowsClient,
            ConfigFilesAndRegistry = RegistryWindowsClient, BothNonCriticalAndCritical = RegistryWindowsClient, Any = RegistryWindowsClient,
            /// <summary>
            /// Sources that ConfigBase cannot read (server configuration data, database, agent
            /// parameters, command line, user profile, resources) are single bits from 0x1000 up.
            /// Alone they give the default value like Undefined; combined with a readable source
            /// (e.g. Machine | Resource) ValueNoDefault reads that source.
            /// </summary>
            ConfigurationData = 0x1000, DatabaseCompanyWebservices = 0x2000, AgentParameter = 0x4000, SourceFlag_016_CommandLine = 0x8000,
            USER_CONFIG = 0x10000, Local = 0x20000, Roaming = 0x40000, Resource = 0x80000
           }
        /// <summary>
        /// This is the coarse kind that GetSourceType reports. Settings is pinned to 4, so the
        /// number 3 has no name.
        /// </summary>
        public enum SourceType { Default, Registry, WebConfig, Settings = 4 }
        #endregion

        #region Constants
        public const string OrgNone = "00000000-0000-0000-0000-000000000000";
        /// <summary>
        /// These are paths under HKEY_LOCAL_MACHINE. GetRegistryValue and KeyExists open them
        /// through Registry.LocalMachine.
        /// </summary>
        public const string TELTANIA_SUBKEY_BASE = @"SOFTWARE\TeltaNia";
        public const string TELTANIA_SUBKEY_MAIN = @"SOFTWARE\TeltaNia\Password Manager";
        public const string  TELTANIA_SUPKEY_LICENSE = @"SOFTWARE\TeltaNia\license";
        public const string TELTANIA_SUBKEY_DISCOVERY_SERVICE = @"SOFTWARE\TeltaNia\Discovery Service";
        public const string TELTANIA_SUBKEY_ENROLLMENT_SERVICE = @"SOFTWARE\TeltaNia\Enrollment Service";
        public const string TELTANIA_SUBKEY_INFRASTRUCTURE_GATEWAY = @"SOFTWARE\TeltaNia\InfrastructureGateway";
        /// <summary>
        /// ADAM and SQL are subkeys of the Password Manager key. RegistryKey.GetValue reads only
        /// the opened key's own values, so their values are not found through
        /// RegistryPasswordManager.
        /// </summary>
        public const string TELTANIA_SUBKEY_ADAM = @"SOFTWARE\TeltaNia\Password Manager\ADAM";
        public const string TELTANIA_SUBKEY_SQL = @"SOFTWARE\TeltaNia\Password Manager\SQL";
        public const string TELTANIA_SUBKEY_CRYPTOCONFIGURATION = @"SOFTWARE\TeltaNia\Crypto";
        public const string TELTANIA_SUBKEY_NOTIFICATION_SERVICE = @"SOFTWARE\TeltaNia\Notification Service";
        public const string TELTANIA_SUBKEY_NOTIFICATION_QUEUE_SERVICE = @"SOFTWARE\TeltaNia\Notification Queue Service";
        public const string TELTANIA_SUBKEY_ADMINISTRATION_CLIENT = @"SOFTWARE\TeltaNia\Administration Client";
        public const string TELTANIA_SUBKEY_PASSWORD_SYNC_SERVER = @"SOFTWARE\TeltaNia\Password Sync Server";
        /// <summary>
        /// This is the same path as TELTANIA_SUBKEY_PASSWORD_SYNC_SERVER, so the server, dispatcher
        /// and executer sources all read one shared key. A value set for one is seen by all three.
        /// </summary>
        public const string TELTANIA_SUBKEY_PASSWORD_SYNC_SERVER_DISPATCHER_SERVICE = @"SOFTWARE\TeltaNia\Password Sync Server";
        public const string TELTANIA_SUBKEY_PASSWORD_SYNC_SERVER_EXECUTER_SERVICE = @"SOFTWARE\TeltaNia\Password Sync Server";
        public const string TELTANIA_SUBKEY_STATISTICS_SERVICE = @"SOFTWARE\TeltaNia\Statistics Service";
        public const string TELTANIA_SUBKEY_PASSWORD_SYNC_INTERCEPTOR = @"SOFTWARE\TeltaNia\Password Interceptor";
        public const string TELTANIA_SUBKEY_PASSWORD_FILTER_INTERCEPTOR = @"SOFTWARE\TeltaNia\Password Filter";
        public const string TELTANIA_SUBKEY_USER_REGISTRATION_WS = @"SOFTWARE\TeltaNia\User Registration WS";
        public const string TELTANIA_SUBKEY_WINDOWS_CLIENT = @"SOFTWARE\TeltaNia\Windows Client";
        public const string TELTANIA_SUBKEY_WINDOWS_CLIENT_SECURITY = @"SOFTWARE\TeltaNia\Windows Client\Security";
        public const string TELTANIA_SUBKEY_MONITORING_SERVICE = @"SOFTWARE\TeltaNia\Monitoring Service";        
        public const string TELTANIA_SUBKEY_PASSWORDMANAGER_MONITORINGDATA = @"SOFTWARE\TeltaNia\Password Manager\Monitoring Data";
        public const string TELTANIA_SUBKEY_PASSWORDMANAGER_MONITORINGDATA_COUNTERS = @"SOFTWARE\TeltaNia\Password Manager\Monitoring Data\Counters";
        public const string TELTANIA_SUBKEY_INSTALLATION = @"SOFTWARE\TeltaNia\Installation";
        public const string TELTANIA_SUBKEY_DATA_COLLECTION_SERVICE = @"SOFTWARE\TeltaNia\Data Collection Service";
        public const string TELTANIA_SUBKEY_INFORMATION_VAULT = @"SOFTWARE\TeltaNia\Information Vault";
        public const string TELTANIA_SUBKEY_DOMAIN_SERVICE = @"SOFTWARE\TeltaNia\Domain Service";
        public const string TELTANIA_SUBKEY_TOOLS = @"SOFTWARE\TeltaNia\Tools";
        public const string SUBKEY_OTHER = "";
        #endregion

        #region Class Member Variables
        /// <summary>
        /// This counter is static, so one count is shared by every item. GetRegistryValue lowers it
        /// on the first registry miss, and after that later misses skip the extra base-key check.
        /// </summary>
        private static int CountDownOnlyShowNErrors = 1;
        #endregion

        #region Constructors

        /// <summary>
        /// With this constructor ValueType stays null and Source stays Undefined (0). Value
        /// therefore takes the string path, and ValueNoDefault returns DefaultValueString unless a
        /// derived class sets these properties.
        /// </summary>
        protected ConfigBase()
        {
        }

        /// <summary>
        /// The source defaults to WebConfig, so the value is looked up as appSettings[valueName].
        /// </summary>
        protected ConfigBase(string valueName, string _defaultValue)
        {
            ValueName = valueName;
            ValueType = "string";
            DefaultValueString = _defaultValue;
            Source = ConfigSource.WebConfig;
            ExtraInfo = null;
        }

        /// <summary>
        /// _extraInfo is read only by the RegistryOther source, which uses it as the registry path.
        /// </summary>
        protected ConfigBase(string valueName, string _defaultValue, ConfigSource _source, string _extraInfo = null)
        {
            ValueName = valueName;
            ValueType = "string";
            DefaultValueString = _defaultValue;
            Source = _source;
            ExtraInfo = _extraInfo;
        }

        /// <summary>
        /// DefaultValueString stays null here. ValueNoDefault's default branch returns it as null,
        /// and Value then puts DefaultValueInteger in its place.
        /// </summary>
        protected ConfigBase(string valueName, int _defaultValue)
        {
            ValueName = valueName;
            ValueType = "integer";
            DefaultValueInteger = _defaultValue;
            Source = ConfigSource.WebConfig;
            ExtraInfo = null;
        }

        protected ConfigBase(string valueName, int _defaultValue, ConfigSource _source, string _extraInfo = null)
        {
            ValueName = valueName;
            ValueType = "integer";
            DefaultValueInteger = _defaultValue;
            Source = _source;
            ExtraInfo = _extraInfo;
        }

        /// <summary>
        /// Value returns DefaultValueDateTime when the lookup misses; see Value.
        /// </summary>
        protected ConfigBase(string valueName, DateTime _defaultValue)
        {
            ValueName = valueName;
            ValueType = "datetime";
            DefaultValueDateTime = _defaultValue;
            Source = ConfigSource.WebConfig;
            ExtraInfo = null;
        }

        protected ConfigBase(string valueName, DateTime _defaultValue, ConfigSource _source, string _extraInfo = null)
        {
            ValueName = valueName;
            ValueType = "datetime";
            DefaultValueDateTime = _defaultValue;
            Source = _source;
            ExtraInfo = _extraInfo;
        }
        #endregion

        #region Destructor/Clean up
        /// <summary>
        /// Dispose releases no handles, because registry keys are closed inside each lookup. It
        /// only clears the name and the string default, and any lookup after it runs with both set
        /// to null.
        /// </summary>
        public void Dispose()
        {
            ValueName = null;
            DefaultValueString = null;
        }
        #endregion

        #region Methods

        /// <summary>
        /// This calls ConfigBase.Value directly, not a derived method that hides it. A
        /// ConfigBoolean("X", true) whose lookup misses therefore prints "X=True", the stored
        /// default text.
        /// </summary>
        [DebuggerStepThrough]
        public override string ToString()
        {
            return ValueName + "=" + Value();
        }

        /// <summary>
        /// The result is null when the chosen reader finds nothing. The exception is the default
        /// branch, which hands back DefaultValueString itself, so for an Undefined source the
        /// string default counts as a found value.
        /// </summary>
        [DebuggerStepThrough]
        public object ValueNoDefault()
        {
            object result = null;

            // Masking with 0xFFF drops the flag bits from 0x1000 up. Machine | Resource is 0xA |
            // 0x80000 = 0x8000A, and masking leaves 0xA = 10, so the Installation key is read.
            // Resource alone masks to 0 and falls to the default branch.
            switch ((ConfigSource)((int)Source & 0xFFF))
            {
                case ConfigSource.WebConfig:
                    result = GetWebConfigValue(ValueName);
                    break;

                // This source and the next five (PasswordManager, License, InfrastructureGateway,
                // DiscoveryService, EnrollmentService) fall back to the CommonConfig settings
                // default when the registry has no value. The registry sources further down return
                // null on a miss.
                case ConfigSource.RegistryBase:
                    result = GetRegistryValue(TELTANIA_SUBKEY_BASE, ValueName);
                    if (result == null)
                    {
                        result = GetCommonConfig(ValueName);
                    }
                    break;
                case ConfigSource.RegistryPasswordManager:
                    result = GetRegistryValue(TELTANIA_SUBKEY_MAIN, ValueName);
                    if (result == null)
                    {
                        result = GetCommonConfig(ValueName);
                    }
                    break;
                case ConfigSource.RegistryLicense :
                    result = GetRegistryValue(TELTANIA_SUPKEY_LICENSE, ValueName);
                    if (result == null)
                    {
                        result = GetCommonConfig(ValueName);
                    }
                    break;
                case ConfigSource.RegistryInfrastructureGateway:
                    result = GetRegistryValue(TELTANIA_SUBKEY_INFRASTRUCTURE_GATEWAY, ValueName);
                    if (result == null)
                    {
                        result = GetCommonConfig(ValueName);
                    }
                    break;
                case ConfigSource.RegistryDiscoveryService:
                    result = GetRegistryValue(TELTANIA_SUBKEY_DISCOVERY_SERVICE, ValueName);
                    if (result == null)
                    {
                        result = GetCommonConfig(ValueName);
                    }
                    break;

                case ConfigSource.RegistryEnrollmentService:
                    result = GetRegistryValue(TELTANIA_SUBKEY_ENROLLMENT_SERVICE, ValueName);
                    if (result == null)
                    {
                        result = GetCommonConfig(ValueName);
                    }
                    break;
                // This reads the settings default only and never touches the registry.
                case ConfigSource.CommonConfig:
                    result = GetCommonConfig(ValueName);
                    break;
                // From here on a registry miss yields null, and Value then supplies the typed
                // default.
                case ConfigSource.RegistryADAM:
                    result = GetRegistryValue(TELTANIA_SUBKEY_ADAM, ValueName);
                    break;
                case ConfigSource.RegistrySQL:
                    result = GetRegistryValue(TELTANIA_SUBKEY_SQL, ValueName);
                    break;
                case ConfigSource.RegistryCrypto:
                    result = GetRegistryValue(TELTANIA_SUBKEY_CRYPTOCONFIGURATION, ValueName);
                    break;

                case ConfigSource.RegistryNotificationService:
                    result = GetRegistryValue(TELTANIA_SUBKEY_NOTIFICATION_SERVICE, ValueName);
                    break;
                case ConfigSource.RegistryNotificationQueueService:
                    result = GetRegistryValue(TELTANIA_SUBKEY_NOTIFICATION_QUEUE_SERVICE, ValueName);
                    break;
                case ConfigSource.RegistryStatisticsService:
                    result = GetRegistryValue(TELTANIA_SUBKEY_STATISTICS_SERVICE, ValueName);
                    break;
                case ConfigSource.Installation:
                    result = GetRegistryValue(TELTANIA_SUBKEY_INSTALLATION, ValueName);
                    break;
                case ConfigSource.RegistryAdministrationClient:
                    result = GetRegistryValue(TELTANIA_SUBKEY_ADMINISTRATION_CLIENT, ValueName);
                    break;
                case ConfigSource.RegistryPasswordSyncServer:
                    result = GetRegistryValue(TELTANIA_SUBKEY_PASSWORD_SYNC_SERVER, ValueName);
                    break;
                case ConfigSource.RegistryPasswordSyncServerDispatcherService:
                    result = GetRegistryValue(TELTANIA_SUBKEY_PASSWORD_SYNC_SERVER_DISPATCHER_SERVICE, ValueName);
                    break;
                case ConfigSource.RegistryPasswordSyncServerExecuterService:
                    result = GetRegistryValue(TELTANIA_SUBKEY_PASSWORD_SYNC_SERVER_EXECUTER_SERVICE, ValueName);
                    break;
                case ConfigSource.RegistryPasswordInterceptor:
                    result = GetRegistryValue(TELTANIA_SUBKEY_PASSWORD_SYNC_INTERCEPTOR, ValueName);
                    break;
                case ConfigSource.RegistryPasswordFilter:
                    result = GetRegistryValue(TELTANIA_SUBKEY_PASSWORD_FILTER_INTERCEPTOR, ValueName);
                    break;
                case ConfigSource.RegistryUserRegistrationWS:
                    result = GetRegistryValue(TELTANIA_SUBKEY_USER_REGISTRATION_WS, ValueName);
                    break;
                case ConfigSource.RegistryWindowsClient:
                    result = GetRegistryValue(TELTANIA_SUBKEY_WINDOWS_CLIENT, ValueName);
                    break;
                case ConfigSource.RegistryWindowsClientSecurity:
                    result = GetRegistryValue(TELTANIA_SUBKEY_WINDOWS_CLIENT_SECURITY, ValueName);
                    break;
                case ConfigSource.RegistryMonitoringService:
                    result = GetRegistryValue(TELTANIA_SUBKEY_MONITORING_SERVICE, ValueName);
                    break;
                case ConfigSource.RegistryPasswordManagerMonitoringData:
                    result = GetRegistryValue(TELTANIA_SUBKEY_PASSWORDMANAGER_MONITORINGDATA, ValueName);
                    break;
                case ConfigSource.RegistryPasswordManagerMonitoringDataCounters:
                    result = GetRegistryValue(TELTANIA_SUBKEY_PASSWORDMANAGER_MONITORINGDATA_COUNTERS, ValueName);
                    break;
                case ConfigSource.RegistryDataCollectionService:
                    result = GetRegistryValue(TELTANIA_SUBKEY_DATA_COLLECTION_SERVICE, ValueName);
                    break;
                case ConfigSource.RegistryInformationVault:
                    result = GetRegistryValue(TELTANIA_SUBKEY_INFORMATION_VAULT, ValueName);
                    break;
                case ConfigSource.RegistryDomainService:
                    result = GetRegistryValue(TELTANIA_SUBKEY_DOMAIN_SERVICE, ValueName);
                    break;
                case ConfigSource.RegistryTools:
                    result = GetRegistryValue(TELTANIA_SUBKEY_TOOLS, ValueName);
                    break;
                // The key path comes from ExtraInfo, which the constructors leave null unless a
                // caller passes one. An item built with this source needs a subkey path there.
                case ConfigSource.RegistryOther:
                    result = GetRegistryValue(ExtraInfo, ValueName);
                    break;
                // This branch catches Undefined, sources made only of flag bits, and any number
                // not listed above, such as 29.
                default:
                    result = DefaultValueString;
                    break;
            }

            return result;
        }

        /// <summary>
        /// The lookup result is never converted. ValueType only decides which default stands in for
        /// null, and an unrecognised ValueType is treated like "string".
        /// </summary>
        public object Value()
        {
            if (string.IsNullOrEmpty(ValueType) || ValueType.Equals("string"))
            {
                return ValueNoDefault() ?? DefaultValueString;
            }
            else if (ValueType.Equals("integer"))
            {
                // Suppose an integer item's appSettings entry is "30". Value returns the string
                // "30", not the int 30. A registry DWORD comes back from GetValue as an int, and a
                // miss returns the boxed DefaultValueInteger.
                return ValueNoDefault() ?? DefaultValueInteger;
            }
            else if (ValueType.Equals("datetime"))
            {
                return ValueNoDefault() ?? DefaultValueDateTime;
            }
            else
            {
                return ValueNoDefault() ?? DefaultValueString;
            }
        }

        /// <summary>
        /// This is true only when the lookup yields a non-empty string. A registry DWORD or binary
        /// value is present but not a string, so it reports false. An Undefined source with a
        /// non-empty string default reports true, because the default branch returns that default.
        /// </summary>
        public bool HasValue()
        {
            return !string.IsNullOrEmpty(ValueNoDefault() as string);
        }

        /// <summary>
        /// A missing key gives null from the NameValueCollection indexer. That null lets Value fall
        /// back to the default. The method is virtual, so a derived class can supply its own
        /// reader.
        /// </summary>
        protected virtual string GetWebConfigValue(string _key)
        {
            return WebConfigurationManager.AppSettings[_key];
        }

        /// <summary>
        /// The subkey is opened read-only under HKEY_LOCAL_MACHINE. If the key is missing, regkey
        /// is null, and if the value is missing, GetValue returns null; either way the caller gets
        /// null and no exception.
        /// </summary>
        protected virtual object GetRegistryValue(string _KeyName, string _ValueName)
        {
            object result = null;

            using (RegistryKey regkey = Registry.LocalMachine.OpenSubKey(_KeyName))
            {
                if (regkey != null)
                {
                    result = regkey.GetValue(_ValueName);
                    regkey.Close();
                }
            }
            // Only the first miss in the process, counting all items, enters this block. It lowers
            // the shared counter to zero and opens the base key once. The miss itself still
            // returns null.
            if (result == null && CountDownOnlyShowNErrors > 0)
            {
                CountDownOnlyShowNErrors--;

                // NOTE: We don't throw an error if the value isn't there, because we have default values
                // in this case which may be ok to use if no other better value is available.

                bool exists = false;
                using (RegistryKey regkey = Registry.LocalMachine.OpenSubKey(TELTANIA_SUBKEY_BASE))
                {
                    exists = regkey != null;
                    if (exists)
                    {
                        regkey.Close();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// This reads the setting's design-time DefaultValue from CommonConfig.Default.Properties,
        /// not a value the user may have saved. A missing name, or a property type other than
        /// string or StringCollection, yields null.
        /// </summary>
        protected virtual string GetCommonConfig(string _key)
        {
            string result = null;

            SettingsProperty setting = CommonConfig.Default.Properties[_key];
            // A StringCollection default is stored as XML text, so it is deserialized before its
            // items are joined.
            if (setting != null && setting.PropertyType.Equals(typeof(StringCollection)))
            {
                // this setting is a string-array, so process it as a string array
                XmlSerializer serializer = new XmlSerializer(typeof(StringCollection));
                string serializedDefaultValue = setting.DefaultValue as string;
                if (serializedDefaultValue != null)
                {
                    StringCollection arraySetting;
                    using (StringReader sr = new StringReader(serializedDefaultValue))
                    {
                        arraySetting = (StringCollection)serializer.Deserialize(sr);
                        sr.Close();
                    }

                    // The items are joined with ';' as the separator: "a", "b", "c" becomes
                    // "a;b;c". An empty collection leaves result null. Items that themselves
                    // contain ';' are not escaped.
                    int arrayCount = arraySetting.Count;
                    for (int i = 0; i < arrayCount; i++)
                    {
                        if (result == null)
                        {
                            result = arraySetting[i];
                        }
                        else
                        {
                            result += ";" + arraySetting[i];
                        }
                    }

                    arraySetting.Clear();
                }
            }

            // A string-typed property returns its default text as it is. The check cannot match a
            // StringCollection, so it never overwrites the joined result above.
            if (setting != null && setting.PropertyType.Equals(typeof(string)))
            {
                result = setting.DefaultValue as string;
            }

            return result;
        }

        /// <summary>
        /// This tests only whether the HKEY_LOCAL_MACHINE subkey can be opened for reading. It does
        /// not check for any value inside it.
        /// </summary>
        protected static bool KeyExists(string _KeyName)
        {
            using (RegistryKey regkey = Registry.LocalMachine.OpenSubKey(_KeyName))
            {
                bool result = regkey != null;
                if (regkey != null)
                {
                    regkey.Close();
                }
                return result;
            }
        }

        /// <summary>
        /// This maps Source to Registry, WebConfig, Settings or Default without reading any value.
        /// </summary>
        public SourceType GetSourceType()
        {
            SourceType result = SourceType.Default;

            // Unlike ValueNoDefault, this switch does not mask Source. Machine | Resource
            // therefore lands in default and reports Default, and so do RegistryOther and
            // Undefined.
            switch (Source)
            {
                case ConfigSource.WebConfig:
                    result = SourceType.WebConfig;
                    break;

                case ConfigSource.RegistryBase:
                    result = SourceType.Registry;
                    break;
                case ConfigSource.RegistryPasswordManager:
                    result = SourceType.Registry;
                    break;
                case ConfigSource.CommonConfig:
                    result = SourceType.Settings;
                    break;

                case ConfigSource.RegistryLicense :
                    result = SourceType.Registry;
                    break;
                case ConfigSource.RegistryInfrastructureGateway:
                    result = SourceType.Registry;
                    break;
                case ConfigSource.RegistryDiscoveryService:
                    result = SourceType.Registry;
                    break;
                case ConfigSource.RegistryEnrollmentService:
                    result = SourceType.Registry;
                    break;
                case ConfigSource.RegistryADAM:
                    result = SourceType.Registry;
                    break;
                case ConfigSource.RegistrySQL:
                    result = SourceType.Registry;
                    break;
                case ConfigSource.RegistryCrypto:
                    result = SourceType.Registry;
                    break;
                case ConfigSource.RegistryNotificationService:
                    result = SourceType.Registry;
                    break;
                case ConfigSource.RegistryNotificationQueueService:
                    result = SourceType.Registry;
                    break;
                case ConfigSource.Installation:
                    result = SourceType.Registry;
                    break;
                case ConfigSource.RegistryPasswordSyncServer:
                    result = SourceType.Registry;
                    break;
                case ConfigSource.RegistryAdministrationClient:
                    result = SourceType.Registry;
                    break;
                case ConfigSource.RegistryStatisticsService:
                    result = SourceType.Registry;
                    break;
                case ConfigSource.RegistryPasswordSyncServerDispatcherService:
                    result = SourceType.Registry;
                    break;
                case ConfigSource.RegistryPasswordSyncServerExecuterService:
                    result = SourceType.Registry;
                    break;
                case ConfigSource.RegistryPasswordInterceptor:
                    result = SourceType.Registry;
                    break;
                case ConfigSource.RegistryPasswordFilter:
                    result = SourceType.Registry;
                    break;
                case ConfigSource.RegistryWindowsClient:
                    result = SourceType.Registry;
                    break;
                case ConfigSource.RegistryWindowsClientSecurity:
                    result = SourceType.Registry;
                    break;
                case ConfigSource.RegistryMonitoringService:
                    result = SourceType.Registry;
                    break;
                case ConfigSource.RegistryPasswordManagerMonitoringData:
                    result = SourceType.Registry;
                    break;
                case ConfigSource.RegistryPasswordManagerMonitoringDataCounters:
                    result = SourceType.Registry;
                    break;
                case ConfigSource.RegistryDataCollectionService:
                    result = SourceType.Registry;
                    break;
                case ConfigSource.RegistryInformationVault:
                    result = SourceType.Registry;
                    break;
                case ConfigSource.RegistryUserRegistrationWS:
                    result = SourceType.Registry;
                    break;
                case ConfigSource.RegistryDomainService:
                    result = SourceType.Registry;
                    break;
                case ConfigSource.RegistryTools:
                    result = SourceType.Registry;
                    break;
                default:
                    result = SourceType.Default;
                    break;
            }

            return result;
        }

        /// <summary>
        /// This returns the HKEY_LOCAL_MACHINE path that ValueNoDefault would open for this Source,
        /// or null when the source is not a fixed registry key.
        /// </summary>
        public string GetRegistryKeyName()
        {
            string result = null;

            // Source is used unmasked here, so combined flag values give null. RegistryOther also
            // gives null, even though ValueNoDefault reads the key named by ExtraInfo.
            switch (Source)
            {
                case ConfigSource.WebConfig:
                    result = null;   // WebConfig is not considered a Registry
                    break;
                case ConfigSource.RegistryBase:
                    result = TELTANIA_SUBKEY_BASE;
                    break;
                case ConfigSource.RegistryPasswordManager:
                    result = TELTANIA_SUBKEY_MAIN;
                    break;
                case ConfigSource.CommonConfig:
                    result = null;   // CommonConfig is not considered a Registry
                    break;
                case ConfigSource.RegistryLicense :
                    result = TELTANIA_SUPKEY_LICENSE;
                    break;
                case ConfigSource.RegistryInfrastructureGateway:
                    result = TELTANIA_SUBKEY_INFRASTRUCTURE_GATEWAY;
                    break;
                case ConfigSource.RegistryDiscoveryService:
                    result = TELTANIA_SUBKEY_DISCOVERY_SERVICE;
                    break;
                case ConfigSource.RegistryEnrollmentService:
                    result = TELTANIA_SUBKEY_ENROLLMENT_SERVICE;
                    break;
                case ConfigSource.RegistryADAM:
                    result = TELTANIA_SUBKEY_ADAM;
                    break;
                case ConfigSource.RegistrySQL:
                    result = TELTANIA_SUBKEY_SQL;
                    break;
                case ConfigSource.RegistryCrypto:
                    result = TELTANIA_SUBKEY_CRYPTOCONFIGURATION;
                    break;
                case ConfigSource.RegistryNotificationService:
                    result = TELTANIA_SUBKEY_NOTIFICATION_SERVICE;
                    break;
                case ConfigSource.RegistryNotificationQueueService:
                    result = TELTANIA_SUBKEY_NOTIFICATION_QUEUE_SERVICE;
                    break;
                case ConfigSource.Installation:
                    result = TELTANIA_SUBKEY_INSTALLATION;
                    break;
                case ConfigSource.RegistryPasswordSyncServer:
                    result = TELTANIA_SUBKEY_PASSWORD_SYNC_SERVER;
                    break;
                case ConfigSource.RegistryAdministrationClient:
                    result = TELTANIA_SUBKEY_ADMINISTRATION_CLIENT;
                    break;
                case ConfigSource.RegistryStatisticsService:
                    result = TELTANIA_SUBKEY_STATISTICS_SERVICE;
                    break;
                case ConfigSource.RegistryPasswordSyncServerDispatcherService:
                    result = TELTANIA_SUBKEY_PASSWORD_SYNC_SERVER_DISPATCHER_SERVICE;
                    break;
                case ConfigSource.RegistryPasswordSyncServerExecuterService:
                    result = TELTANIA_SUBKEY_PASSWORD_SYNC_SERVER_EXECUTER_SERVICE;
                    break;
                case ConfigSource.RegistryPasswordInterceptor:
                    result = TELTANIA_SUBKEY_PASSWORD_SYNC_INTERCEPTOR;
                    break;
                case ConfigSource.RegistryPasswordFilter:
                    result = TELTANIA_SUBKEY_PASSWORD_FILTER_INTERCEPTOR;
                    break;
                case ConfigSource.RegistryUserRegistrationWS:
                    result = TELTANIA_SUBKEY_USER_REGISTRATION_WS;
                    break;
                case ConfigSource.RegistryWindowsClient:
                    result = TELTANIA_SUBKEY_WINDOWS_CLIENT;
                    break;
                case ConfigSource.RegistryWindowsClientSecurity:
                    result = TELTANIA_SUBKEY_WINDOWS_CLIENT_SECURITY;
                    break;
                case ConfigSource.RegistryMonitoringService:
                    result = TELTANIA_SUBKEY_MONITORING_SERVICE;
                    break;
                case ConfigSource.RegistryPasswordManagerMonitoringData:
                    result = TELTANIA_SUBKEY_PASSWORDMANAGER_MONITORINGDATA;
                    break;
                case ConfigSource.RegistryPasswordManagerMonitoringDataCounters:
                    result = TELTANIA_SUBKEY_PASSWORDMANAGER_MONITORINGDATA_COUNTERS;
                    break;
                case ConfigSource.RegistryDataCollectionService:
                    result = TELTANIA_SUBKEY_DATA_COLLECTION_SERVICE;
                    break;
                case ConfigSource.RegistryInformationVault:
                    result = TELTANIA_SUBKEY_INFORMATION_VAULT;
                    break;
                case ConfigSource.RegistryDomainService:
                    result = TELTANIA_SUBKEY_DOMAIN_SERVICE;
                    break;
                case ConfigSource.RegistryTools:
                    result = TELTANIA_SUBKEY_TOOLS;
                    break;
                default:
                    result = null;  // Invalid configuration source
                    break;
            }

            return result;
        }

        /// <summary>
        /// This maps a client type name to the registry prefix for that client's values. For
        /// example, "WebHelpdesk" with bAddUnderscore true gives "HelpDeskClient_", and "Default"
        /// gives "SelfServiceClient".
        /// </summary>
        public static string IdentifyClientTypeRegistryPrefix(string sClientType, bool bAddUnderscore = false)
        {
            string result = null;
            string suffix = bAddUnderscore ? "_" : "";

            if (!string.IsNullOrEmpty(sClientType))
            {
                // The string switch compares with exact case, so "webhelpdesk" falls to default
                // and yields "".
                switch (sClientType)
                {
                    case "WebAdministration":
                    case "WebAdministrationClient":
                        result = "AdministrationClient" + suffix;
                        break;

                    case "WebHelpdesk":
                    case "WebHelpdeskClient":
                        result = "HelpDeskClient" + suffix;
                        break;

                    case "WebServiceProvider":
                    case "WebServiceProviderClient":
                        result = "ServiceProviderClient" + suffix;
                        break;

                    case "WebIdentityVerification":
                    case "WebIdentityVerificationClient":
                        result = "IdentityVerificationClient" + suffix;
                        break;

                    case "WebStandard":
                    case "WebSelfService":
                    case "WebSelfServiceClient":
                    case "Default":
                        result = "SelfServiceClient" + suffix;
                        break;

                    default:
                        result = "";
                        break;
                }
            }

            // Null or empty input never enters the switch and leaves result null, so the caller
            // still gets "" rather than null.
            return result ?? "";
        }

        #endregion

        #region Properties

        /// <summary>
        /// This one name serves as the appSettings key, the registry value name and the
        /// CommonConfig property name, depending on Source.
        /// </summary>
        public string ValueName { get; protected set; }

        /// <summary>
        /// Value only recognises "string", "integer" and "datetime" here; every other text takes the string
        /// path.
        /// </summary>
        public string ValueType { get; set; }

        /// <summary>
        /// Besides serving as the string fallback in Value, this is returned directly by
        /// ValueNoDefault's default branch.
        /// </summary>
        public string DefaultValueString { get; set; }

        public int DefaultValueInteger { get; set; }

        public DateTime DefaultValueDateTime { get; set; }

        /// <summary>
        /// The setter is public, and every lookup reads Source again. Changing it after
        /// construction redirects the next Value call.
        /// </summary>
        public ConfigSource Source { get; set; }

        /// <summary>
        /// Only the RegistryOther source reads this, as the subkey path under HKEY_LOCAL_MACHINE.
        /// </summary>
        public string ExtraInfo { get; protected set; }
        #endregion
    }
}

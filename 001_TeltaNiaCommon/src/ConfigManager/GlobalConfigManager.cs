/*
 * Keeps a thread-safe, in-memory, two-level cache of configuration items, keyed first by
 * organization id and then by configuration key, with one fixed organization id string used as the
 * global scope. GetConfig first looks in the cache, organization scope before global scope, and
 * accepts an entry only while it has not expired and, when a positive lifetime is passed, only if
 * it was updated within that many minutes. On a miss it reads bool, DateTime, int or string values
 * from the configuration source and stores each result with SetConfig as Found or NotFound. After
 * storing a Found value it calls itself once in cache-only mode to read that item back. Items are
 * stored as GlobalConfigItem of their source type, and TryConvertConfigItem adapts them to the
 * requested type, including nullable forms.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;

namespace TeltaNia.Common.ConfigManager
{
    /// <summary>
    /// Provides central place to store configuration in memory, organized by organizationId
    /// </summary>
    public static class GlobalConfigManager
    {
        /// <summary>
        /// Outer key is the organization id and inner key the configuration key; inner values are
        /// GlobalConfigItem&lt;X&gt; for the type X they were stored with, held as object so one
        /// dictionary can mix item types.
        /// </summary>
        private static readonly ConcurrentDictionary<string, ConcurrentDictionary<string, object>> ConfigCache 
            = new ConcurrentDictionary<string, ConcurrentDictionary<string, object>>();

        /// <summary>
        /// Static initializers run in textual order during type initialization, so ConfigCache
        /// exists first and these four settings are read from RegistryBase once rather than on
        /// every call. When this one is false, GetConfig skips the cache lookup and returns values
        /// read from the source directly instead of storing them and reading them back.
        /// </summary>
        internal static bool GlobalConfigManagerEnabled 
            = new Config.ConfigBoolean("GlobalConfigManager_Enabled", true, Config.ConfigBase.ConfigSource.RegistryBase).Value();

        /// <summary>
        /// Minutes an item with status Found lives until its TimeExpire, 15 by default;
        /// GlobalConfigItem reads this in its constructor and in UpdateValue.
        /// </summary>
        internal static int GlobalConfigManagerLifetimeForConfigured 
            = new Config.ConfigInteger("GlobalConfigManager_LifetimeForConfigured", 15, Config.ConfigBase.ConfigSource.RegistryBase).Value();

        /// <summary>
        /// Minutes for items with any status other than Found, mainly NotFound; 15 by default.
        /// </summary>
        internal static int GlobalConfigManagerLifetimeForNotConfigured 
            = new Config.ConfigInteger("GlobalConfigManager_LifetimeForNotConfigured", 15, Config.ConfigBase.ConfigSource.RegistryBase).Value();

        /// <summary>
        /// When true, exceptions caught here and in GlobalConfigItem's nullable conversions are
        /// written with Trace.WriteLine; it is false by default, so such failures leave no trace.
        /// </summary>
        internal static bool GlobalConfigManagerLogExceptions 
            = new Config.ConfigBoolean("GlobalConfigManager_LogExceptions", false, Config.ConfigBase.ConfigSource.RegistryBase).Value();

        /// <summary>
        /// Typed configuration retrieval with value-only return
        /// This method is just a helper version for calling GetConfig and then checking if item is found
        /// </summary>
        public static T GetConfigValue<T>(string configKey, T defaultValue, Config.ConfigBase.ConfigSource source,
            string organizationId = "00000000-0000-0000-0000-000000000000", int lifetime = 0, bool useConfigCache = true, bool useConfigCacheOnly = false)
        {
            // Defaults to the global organization id, a lifetime of 0 (accept any unexpired entry)
            // and cache use. GetConfig returns true on every path that does not throw, and a
            // not-found item already carries defaultValue, so the result is either the configured
            // value or defaultValue.
            var foundGlobalConfigItem = GetConfig(
                    configKey,
                    defaultValue,
                    source,
                    organizationId,
                    lifetime,
                    useConfigCache,
                    useConfigCacheOnly,
                    out var globalConfigItem
                );

            return foundGlobalConfigItem 
                ? globalConfigItem.Value 
                : defaultValue;
        }

        /// <summary>
        /// Typed configuration retrieval to object cache, configuration is cached based on type auto detection
        /// </summary>
        public static bool GetConfig<T>(string configKey, T defaultValue, Config.ConfigBase.ConfigSource source,
            string organizationId, int lifetime, bool useConfigCache, bool useConfigCacheOnly,
            out GlobalConfigItem<T> configItem)
        {
            // The result is true whenever no exception escapes, including when it falls back to
            // defaultValue with status NotFound, so callers must check configItem.Status to tell a
            // found value from a default; false comes only from the catch block. A lifetime above
            // 0 requires a cached entry updated within that many minutes, while 0 or less accepts
            // any unexpired entry. useConfigCache false skips cache reads, and useConfigCacheOnly
            // true skips the source while the manager is enabled.
            configItem = null;
            try
            {
                // Null or empty organization ids become the global id, which also skips the
                // organization-specific cache lookup below.
                organizationId = !string.IsNullOrEmpty(organizationId)
                    ? organizationId
                    : "00000000-0000-0000-0000-000000000000";
                // Set when a still-valid cached NotFound entry exists for that scope; the source
                // phase then skips reading that scope again, so a known-missing key costs no
                // source read until its entry expires or stops matching.
                bool specificContextNotConfigured = false;
                bool globalContextNotConfigured = false;
                if (GlobalConfigManagerEnabled && useConfigCache)
                {
                    // bypass ConfigCache if useConfigCache is set to false
                    /// organization specific
                    if (organizationId != "00000000-0000-0000-0000-000000000000")
                    {
                        if (ConfigCache.TryGetValue(organizationId, out var orgConfigCache))
                        {
                            if (orgConfigCache.TryGetValue(configKey, out var actualOrgConfigItem))
                            {
                                if (TryConvertConfigItem<T>(actualOrgConfigItem, out var orgConfigItem))
                                {
                                    // Three cases: within the caller's lifetime, no caller
                                    // lifetime, or expired. Example with lifetime 5: an unexpired
                                    // entry updated 3 minutes ago is used. One updated 7 minutes
                                    // ago matches none of the branches, stays in the cache and is
                                    // read from the source again, after which SetConfig updates it
                                    // in place.
                                    if (orgConfigItem.TimeExpire > DateTime.UtcNow && lifetime > 0
                                                                                    && orgConfigItem.TimeUpdated.AddMinutes(lifetime) > DateTime.UtcNow)
                                    {
                                        /// lifetime in call is still valid for org specific config
                                        if (orgConfigItem.Status == ConfigItemStatus.Found)
                                        {
                                            // Accessed updates read time, expiry and read count on
                                            // the item returned by TryConvertConfigItem, which is
                                            // a new object built from the cached one. A Found
                                            // entry ends the lookup; Expired or Error entries fall
                                            // through to the global cache and the source.
                                            orgConfigItem.Accessed();
                                            configItem = orgConfigItem;
                                            return true;
                                        }
                                        // A valid NotFound entry does not end the lookup: the
                                        // global scope may still hold a value, so only the
                                        // organization-specific source read is suppressed.
                                        if (orgConfigItem.Status == ConfigItemStatus.NotFound)
                                        {
                                            orgConfigItem.Accessed();
                                            specificContextNotConfigured = true;
                                        }
                                    }
                                    else if (orgConfigItem.TimeExpire > DateTime.UtcNow && lifetime <= 0)
                                    {
                                        /// config lifetime is still valid and the config state is accepted as is and config value is returned
                                        if (orgConfigItem.Status == ConfigItemStatus.Found)
                                        {
                                            // With lifetime 0 or less, expiry alone decides, so an
                                            // entry updated an hour ago is still returned if its
                                            // TimeExpire lies in the future.
                                            orgConfigItem.Accessed();
                                            configItem = orgConfigItem;
                                            return true;
                                        }
                                        if (orgConfigItem.Status == ConfigItemStatus.NotFound)
                                        {
                                            orgConfigItem.Accessed();
                                            specificContextNotConfigured = true;
                                        }

                                    }
                                    else if (orgConfigItem.TimeExpire < DateTime.UtcNow)
                                    {
                                        // Only entries already past TimeExpire are removed, so the
                                        // source read below re-creates the key as a fresh item.
                                        RemoveConfig<T>(organizationId, configKey);
                                        /// continue to call specific configuration and if not found then set value to false
                                    }
                                }
                            }
                        }
                    }

                    /// global
                    if (ConfigCache.TryGetValue("00000000-0000-0000-0000-000000000000", out var globalConfigCache))
                    {
                        // The global scope is checked for every call that has not returned yet,
                        // including organization callers whose own entry was missing, expired or
                        // NotFound, and it follows the same three rules.
                        if (globalConfigCache.TryGetValue(configKey, out var actualGlobalConfigItem))
                        {
                            if (TryConvertConfigItem<T>(actualGlobalConfigItem, out var globConfigItem))
                            {
                                if (globConfigItem.TimeExpire > DateTime.UtcNow && lifetime > 0
                                                                                && globConfigItem.TimeUpdated.AddMinutes(lifetime) > DateTime.UtcNow)
                                {
                                    /// lifetime in call is still valid for global config
                                    if (globConfigItem.Status == ConfigItemStatus.Found)
                                    {
                                        globConfigItem.Accessed();
                                        configItem = globConfigItem;
                                        return true;
                                    }
                                    // A valid global NotFound entry suppresses the global source
                                    // read below, just as the specific flag does for the
                                    // organization scope.
                                    if (globConfigItem.Status == ConfigItemStatus.NotFound)
                                    {
                                        globConfigItem.Accessed();
                                        globalContextNotConfigured = true;
                                    }
                                }
                                else if (globConfigItem.TimeExpire > DateTime.UtcNow && lifetime <= 0)
                                {
                                    /// config lifetime is still valid and the config state is accepted as is and config value is returned
                                    if (globConfigItem.Status == ConfigItemStatus.Found)
                                    {
                                        globConfigItem.Accessed();
                                        configItem = globConfigItem;
                                        return true;
                                    }
                                    if (globConfigItem.Status == ConfigItemStatus.NotFound)
                                    {
                                        globConfigItem.Accessed();
                                        globalContextNotConfigured = true;
                                    }
                                }
                                else if (globConfigItem.TimeExpire < DateTime.UtcNow)
                                {
                                    // Same cleanup for an expired global entry.
                                    RemoveConfig<T>("00000000-0000-0000-0000-000000000000", configKey);
                                }
                            }
                        }
                    }
                }
                // bypass 
                if (!GlobalConfigManagerEnabled || !useConfigCacheOnly)
                {
                    // Nullable types are reduced to their underlying type, so typeof(int?) yields
                    // Int32 and is read like int; the switch then picks the reader by type name.
                    // This phase runs when the manager is disabled or the caller allows source
                    // reads.
                    var typing = typeof(T);
                    var type = Nullable.GetUnderlyingType(typing) ?? typing;
                    switch (type.Name)
                    {
                        case "Boolean":
                            {
                                /// specific
                                if (!specificContextNotConfigured)
                                {
                                    // Organization values are read under the composed key
                                    // configKey_organizationId but are cached under the plain
                                    // configKey in that organization's bucket. For example,
                                    // Timeout with organization abc reads Timeout_abc. For a
                                    // global caller, the composed key carries the global id.
                                    var specificConfigValueStr = new Config.ConfigBoolean(
                                        string.Concat(configKey, "_", organizationId), false, source).ValueNoDefault();
                                    // Only a non-null result that parses as bool counts as found;
                                    // other text, such as yes, is treated as not configured.
                                    if (specificConfigValueStr != null && bool.TryParse(specificConfigValueStr.ToString(), out var specificConfigValue))
                                    {
                                        if (GlobalConfigManagerEnabled)
                                        {
                                            /// if config manager is enabled then update configuration and return from there
                                            SetConfig(organizationId, configKey, specificConfigValue, ConfigItemStatus.Found, lifetime);
                                            // Stores the value and then calls itself with
                                            // useConfigCache and useConfigCacheOnly set to true.
                                            // With the manager enabled, that call skips this
                                            // source phase, so it recurses at most once and
                                            // returns the stored item converted to T, for example
                                            // to bool? when T is bool?.
                                            if (GetConfig<T>(configKey, defaultValue, source, organizationId, lifetime, true, true, out var configItemFromConfig))
                                            {
                                                configItem = configItemFromConfig;
                                                return true;
                                            }
                                        }
                                        else
                                        {
                                            // With the manager disabled nothing is cached; the
                                            // parsed bool is boxed and unboxed as T, which also
                                            // works for bool?.
                                            configItem = new GlobalConfigItem<T>((T)(object)specificConfigValue, ConfigItemStatus.Found);
                                            return true;
                                        }
                                    }
                                    else
                                    {
                                        /// if config item was not set or conversion to Boolean was not successful then config item is set to false
                                        if (GlobalConfigManagerEnabled)
                                        {
                                            // Records the miss as a bool item so that later calls
                                            // set specificContextNotConfigured and skip this
                                            // source read while the entry stays valid.
                                            SetConfig(organizationId, configKey, false, ConfigItemStatus.NotFound, 0);
                                        }
                                    }
                                }

                                /// global
                                if (!globalContextNotConfigured)
                                {
                                    // Global values are read under the bare configKey and cached
                                    // in the global bucket, which is also where the organization
                                    // lookup falls back to.
                                    var globalConfigValueStr = new Config.ConfigBoolean(
                                        configKey ?? "", false, source).ValueNoDefault();
                                    if (globalConfigValueStr != null && bool.TryParse(globalConfigValueStr.ToString(), out var globalConfigValue))
                                    {
                                        if (GlobalConfigManagerEnabled)
                                        {
                                            /// if config manager is enabled then update configuration and return from there
                                            SetConfig("00000000-0000-0000-0000-000000000000", configKey, globalConfigValue, ConfigItemStatus.Found, lifetime);
                                            // Read-back of the just-stored global entry through
                                            // the cache only, as for the organization scope.
                                            if (GetConfig<T>(configKey, defaultValue, source, "00000000-0000-0000-0000-000000000000", lifetime, true, true, out var globConfigItemFromConfig))
                                            {
                                                configItem = globConfigItemFromConfig;
                                                return true;
                                            }
                                        }
                                        else
                                        {
                                            configItem = new GlobalConfigItem<T>((T)(object)globalConfigValue, ConfigItemStatus.Found);
                                            return true;
                                        }
                                    }
                                    else
                                    {
                                        /// if config item was not set or conversion to Boolean was not successful then config item is set to false
                                        SetConfig("00000000-0000-0000-0000-000000000000", configKey, false, ConfigItemStatus.NotFound, lifetime);
                                    }
                                }

                                /// default                                
                                configItem = new GlobalConfigItem<T>(defaultValue, ConfigItemStatus.NotFound);
                                // Nothing was found in either scope, so the caller gets
                                // defaultValue with NotFound and the method still reports true.
                                return true;
                            }
                        // Same flow as Boolean, with DateTime.MinValue stored for misses. Stored
                        // items are GlobalConfigItem<DateTime>, so cached reads pass through
                        // ConvertFromDateTime.
                        case "DateTime":
                            {
                                /// specific
                                if (!specificContextNotConfigured)
                                {
                                    var specificConfigValueStr = new Config.ConfigDateTime(
                                        string.Concat(configKey, "_", organizationId), DateTime.MinValue, source).ValueNoDefault();
                                    // DateTime.TryParse uses the current culture, so which text is
                                    // accepted as a date depends on the machine's culture
                                    // settings.
                                    if (specificConfigValueStr != null && DateTime.TryParse(specificConfigValueStr.ToString(), out var specificConfigValue))
                                    {
                                        if (GlobalConfigManagerEnabled)
                                        {
                                            /// if config manager is enabled then update configuration and return from there
                                            SetConfig(organizationId, configKey, specificConfigValue, ConfigItemStatus.Found, lifetime);
                                            if (GetConfig<T>(configKey, defaultValue, source, organizationId, lifetime, true, true, out var configItemFromConfig))
                                            {
                                                configItem = configItemFromConfig;
                                                return true;
                                            }
                                        }
                                        else
                                        {
                                            // With caching disabled the parsed DateTime is
                                            // returned as is, without the UTC-to-local reparse
                                            // that cached reads go through.
                                            configItem = new GlobalConfigItem<T>((T)(object)specificConfigValue, ConfigItemStatus.Found);
                                            return true;
                                        }
                                    }
                                    else
                                    {
                                        /// if config item was not set or conversion to DateTime was not successful then config item is set to minimum value
                                        SetConfig(organizationId, configKey, DateTime.MinValue, ConfigItemStatus.NotFound, 0);
                                    }
                                }

                                /// global
                                if (!globalContextNotConfigured)
                                {
                                    var globalConfigValueStr = new Config.ConfigDateTime(
                                        configKey ?? "", DateTime.MinValue, source).ValueNoDefault();
                                    if (globalConfigValueStr != null && DateTime.TryParse(globalConfigValueStr.ToString(), out var globalConfigValue))
                                    {
                                        if (GlobalConfigManagerEnabled)
                                        {
                                            /// if config manager is enabled then update configuration and return from there
                                            SetConfig("00000000-0000-0000-0000-000000000000", configKey, globalConfigValue, ConfigItemStatus.Found, lifetime);
                                            if (GetConfig<T>(configKey, defaultValue, source, "00000000-0000-0000-0000-000000000000", lifetime, true, true, out var globConfigItemFromConfig))
                                            {
                                                configItem = globConfigItemFromConfig;
                                                return true;
                                            }
                                        }
                                        else
                                        {
                                            configItem = new GlobalConfigItem<T>((T)(object)globalConfigValue, ConfigItemStatus.Found);
                                            return true;
                                        }
                                    }
                                    else
                                    {
                                        /// if config item was not set or conversion to DateTime was not successful then config item is set to minimum value
                                        SetConfig("00000000-0000-0000-0000-000000000000", configKey, DateTime.MinValue, ConfigItemStatus.NotFound, lifetime);
                                    }
                                }

                                /// default                                
                                configItem = new GlobalConfigItem<T>(defaultValue, ConfigItemStatus.NotFound);
                                return true;
                            }
                        // Same flow for integers, with Int32.MinValue stored for misses.
                        case "Int32":
                            {
                                /// specific
                                if (!specificContextNotConfigured)
                                {
                                    var specificConfigValueStr = new Config.ConfigInteger(
                                        string.Concat(configKey, "_", organizationId), Int32.MinValue, source).ValueNoDefault();
                                    // Text outside the int range, such as 2147483648, fails
                                    // Int32.TryParse and is handled as not configured, like
                                    // missing text.
                                    if (specificConfigValueStr != null && Int32.TryParse(specificConfigValueStr.ToString(), out var specificConfigValue))
                                    {
                                        if (GlobalConfigManagerEnabled)
                                        {
                                            /// if config manager is enabled then update configuration and return from there
                                            SetConfig(organizationId, configKey, specificConfigValue, ConfigItemStatus.Found, lifetime);
                                            if (GetConfig<T>(configKey, defaultValue, source, organizationId, lifetime, true, true, out var configItemFromConfig))
                                            {
                                                configItem = configItemFromConfig;
                                                return true;
                                            }
                                        }
                                        else
                                        {
                                            configItem = new GlobalConfigItem<T>((T)(object)specificConfigValue, ConfigItemStatus.Found);
                                            return true;
                                        }
                                    }
                                    else
                                    {
                                        /// if config item was not set or conversion to Int32 was not successful then config item is set to minimum value
                                        SetConfig(organizationId, configKey, Int32.MinValue, ConfigItemStatus.NotFound, 0);
                                    }
                                }

                                /// global
                                if (!globalContextNotConfigured)
                                {
                                    var globalConfigValueStr = new Config.ConfigInteger(
                                        configKey ?? "", Int32.MinValue, source).ValueNoDefault();
                                    if (globalConfigValueStr != null && Int32.TryParse(globalConfigValueStr.ToString(), out var globalConfigValue))
                                    {
                                        if (GlobalConfigManagerEnabled)
                                        {
                                            /// if config manager is enabled then update configuration and return from there
                                            SetConfig("00000000-0000-0000-0000-000000000000", configKey, globalConfigValue, ConfigItemStatus.Found, lifetime);
                                            if (GetConfig<T>(configKey, defaultValue, source, "00000000-0000-0000-0000-000000000000", lifetime, true, true, out var globConfigItemFromConfig))
                                            {
                                                configItem = globConfigItemFromConfig;
                                                return true;
                                            }
                                        }
                                        else
                                        {
                                            configItem = new GlobalConfigItem<T>((T)(object)globalConfigValue, ConfigItemStatus.Found);
                                            return true;
                                        }
                                    }
                                    else
                                    {
                                        /// if config item was not set or conversion to Int32 was not successful then config item is set to minimum value
                                        SetConfig("00000000-0000-0000-0000-000000000000", configKey, Int32.MinValue, ConfigItemStatus.NotFound, lifetime);
                                    }
                                }

                                /// default                                
                                configItem = new GlobalConfigItem<T>(defaultValue, ConfigItemStatus.NotFound);
                                return true;
                            }
                        // Strings need no parsing: any non-null source value counts as found, and
                        // a miss stores a null string item with status NotFound.
                        case "String":
                            {
                                /// specific
                                if (!specificContextNotConfigured)
                                {
                                    var specificConfigValueStr = new Config.ConfigString(
                                        string.Concat(configKey, "_", organizationId), null, source).ValueNoDefault();
                                    if (specificConfigValueStr != null)
                                    {
                                        if (GlobalConfigManagerEnabled)
                                        {
                                            /// if config manager is enabled then update configuration and return from there
                                            SetConfig(organizationId, configKey, specificConfigValueStr.ToString(), ConfigItemStatus.Found, lifetime);
                                            // The read-back goes through ConvertFromString, so a
                                            // value that starts with "Nullable<String>:" is
                                            // returned without those first 17 characters.
                                            if (GetConfig<T>(configKey, defaultValue, source, organizationId, lifetime, true, true, out var configItemFromConfig))
                                            {
                                                configItem = configItemFromConfig;
                                                return true;
                                            }
                                        }
                                        else
                                        {
                                            // With caching disabled, the source text is returned
                                            // unchanged, so no marker prefix is stripped.
                                            configItem = new GlobalConfigItem<T>((T)(object)specificConfigValueStr.ToString(), ConfigItemStatus.Found);
                                            return true;
                                        }
                                    }
                                    else
                                    {
                                        /// if config item were set but not configured then config item is set to null
                                        SetConfig(organizationId, configKey, (string)null, ConfigItemStatus.NotFound, 0);
                                    }
                                }

                                /// global
                                if (!globalContextNotConfigured)
                                {
                                    var globalConfigValueStr = new Config.ConfigString(
                                        configKey ?? "", null, source).ValueNoDefault();
                                    if (globalConfigValueStr != null)
                                    {
                                        if (GlobalConfigManagerEnabled)
                                        {
                                            /// if config manager is enabled then update configuration and return from there
                                            SetConfig("00000000-0000-0000-0000-000000000000", configKey, globalConfigValueStr.ToString(), ConfigItemStatus.Found, lifetime);
                                            if (GetConfig<T>(configKey, defaultValue, source, "00000000-0000-0000-0000-000000000000", lifetime, true, true, out var globConfigItemFromConfig))
                                            {
                                                configItem = globConfigItemFromConfig;
                                                return true;
                                            }
                                        }
                                        else
                                        {
                                            configItem = new GlobalConfigItem<T>((T)(object)globalConfigValueStr.ToString(), ConfigItemStatus.Found);
                                            return true;
                                        }
                                    }
                                    else 
                                    {
                                        /// if config item were set but not configured then config item is set to null
                                        SetConfig("00000000-0000-0000-0000-000000000000", configKey, (string)null, ConfigItemStatus.NotFound, lifetime);
                                    }
                                }

                                /// default                                
                                configItem = new GlobalConfigItem<T>(defaultValue, ConfigItemStatus.NotFound);
                                return true;
                            }
                        // Any other type, such as long or an enum, is never read from the source
                        // or cached; the caller gets defaultValue with NotFound.
                        default:
                            {
                                /// default                                
                                configItem = new GlobalConfigItem<T>(defaultValue, ConfigItemStatus.NotFound);
                                return true;
                            }
                    }
                }
                
                /// default                                
                configItem = new GlobalConfigItem<T>(defaultValue, ConfigItemStatus.NotFound);
                // Reached when the manager is enabled and the call is cache-only without a usable
                // cached Found entry, which includes the recursive read-back calls if their entry
                // has already gone.
                return true;
            }
            catch (Exception ex)
            {
                // Any exception ends up here, for example InvalidCastException from SetConfig when
                // the key already holds an item of another type, such as a bool item when int is
                // requested.
                if (GlobalConfigManagerLogExceptions)
                {
                    Trace.WriteLine(string.Format("An Exception occurred in method 'GetConfig<T>(....)'! Details: {0}", ex));
                }

                // The out item is still set, so callers that ignore the result get defaultValue
                // instead of null.
                configItem = new GlobalConfigItem<T>(defaultValue, ConfigItemStatus.NotFound);
            }
            return false;
        }

        /// <summary>
        /// Typed configuration store
        /// It does not go beyond object cache
        /// </summary>
        public static void SetConfig<T>(
            string organizationId, string configKey, T value, ConfigItemStatus status, int lifetime = 0)
        {
            // Writes only to the in-memory cache, never to the configuration source; null or empty
            // organization ids go to the global bucket.
            organizationId = !string.IsNullOrEmpty(organizationId)
                ? organizationId
                : "00000000-0000-0000-0000-000000000000";
            lifetime = lifetime > 0
                ? lifetime
                : status.Equals(ConfigItemStatus.Found)
                    ? GlobalConfigManagerLifetimeForConfigured
                    : GlobalConfigManagerLifetimeForNotConfigured;
            // ConcurrentDictionary.GetOrAdd may run the factory more than once when calls race,
            // but only one dictionary is kept for the organization.
            var orgConfigCache = ConfigCache.GetOrAdd(organizationId, // adds new dictionary with organizationId key if not exist
                _ => new ConcurrentDictionary<string, object>());
            // A new key gets a fresh item whose Lifetime and TimeExpire follow its status. An
            // existing key is updated in place through UpdateValue, keeping TimeCreated and its
            // counters. The cast throws InvalidCastException if the key already holds an item of
            // another type, for example a bool item written as int.
            orgConfigCache.AddOrUpdate(configKey,
                _ => new GlobalConfigItem<T>(value, status),
                (_, existingConfigItem) =>
                {
                    var existingConfigItemTyped = (GlobalConfigItem<T>) existingConfigItem;
                    existingConfigItemTyped.UpdateValue(value, status);
                    return existingConfigItemTyped;
                });
        }

        /// <summary>
        /// Removes one key from one organization bucket; a missing key is a no-op, and a missing
        /// organization bucket is first created empty by GetOrAdd.
        /// </summary>
        public static void RemoveConfig<T>(string organizationId, string configKey)
        {
            organizationId = !string.IsNullOrEmpty(organizationId)
                ? organizationId
                : "00000000-0000-0000-0000-000000000000";
            var orgConfigCache = ConfigCache.GetOrAdd(organizationId, // adds new dictionary with organizationId key if not exist
                _ => new ConcurrentDictionary<string, object>());
            orgConfigCache.TryRemove(configKey, out _);
        }

        /// <remarks>
        /// use reflection to create dynamic type for handling configuration values
        /// </remarks>
        internal static bool TryConvertConfigItem<T>(object actualConfigItem,
            out GlobalConfigItem<T> requestedConfigItem)
        {
            // The stored type is taken from the item's generic argument, and conversion is
            // attempted only when T equals it or T is Nullable of it. For example, a stored
            // GlobalConfigItem<int> requested as int? goes to ConvertToIntegerNullable, while the
            // same item requested as long yields false and GetConfig treats it as a miss.
            requestedConfigItem = null;
            try
            {
                var typeRequested = typeof(T);
                // A null item or a non-generic object throws here, and the catch block turns that
                // into false.
                var typeActual = actualConfigItem.GetType().GetGenericArguments()[0];
                if (typeRequested == typeActual
                    || (typeRequested.IsGenericType && typeRequested.GetGenericTypeDefinition() == typeof(Nullable<>) && Nullable.GetUnderlyingType(typeRequested) == typeActual)
                    || (!typeActual.IsGenericType && typeActual == Nullable.GetUnderlyingType(typeRequested)))
                {
                    // Dispatch is by the stored type's name; within each case the requested type's
                    // name separates a direct copy from wrapping into the nullable form.
                    switch (typeActual.Name)
                    {
                        case ("Boolean"):
                            {
                                if (typeRequested.Name == "Boolean")
                                {
                                    var actualConfigItemTyped = (GlobalConfigItem<bool>)actualConfigItem;
                                    requestedConfigItem = GlobalConfigItem<T>.ConvertFromBoolean(actualConfigItemTyped);
                                    return true;
                                }
                                else if (typeRequested.Name == "Nullable`1")
                                {
                                    var actualConfigItemTyped = (GlobalConfigItem<bool>)actualConfigItem;
                                    requestedConfigItem = GlobalConfigItem<T>.ConvertToBooleanNullable(actualConfigItemTyped);
                                    return true;
                                }
                                break;
                            }
                        case ("DateTime"):
                            {
                                if (typeRequested.Name == "DateTime")
                                {
                                    var actualConfigItemTyped = (GlobalConfigItem<DateTime>)actualConfigItem;
                                    // DateTime reads go through ConvertFromDateTime, which can
                                    // rewrite a UTC value inside the cached item to local time
                                    // before copying it.
                                    requestedConfigItem = GlobalConfigItem<T>.ConvertFromDateTime(actualConfigItemTyped);
                                    return true;
                                }
                                else if (typeRequested.Name == "Nullable`1")
                                {
                                    var actualConfigItemTyped = (GlobalConfigItem<DateTime>)actualConfigItem;
                                    requestedConfigItem = GlobalConfigItem<T>.ConvertToDateTimeNullable(actualConfigItemTyped);
                                    return true;
                                }
                                break;
                            }
                        case ("Int32"):
                            {
                                if (typeRequested.Name == "Int32")
                                {
                                    var actualConfigItemTyped = (GlobalConfigItem<int>)actualConfigItem;
                                    requestedConfigItem = GlobalConfigItem<T>.ConvertFromInteger(actualConfigItemTyped);
                                    return true;
                                }
                                else if (typeRequested.Name == "Nullable`1")
                                {
                                    var actualConfigItemTyped = (GlobalConfigItem<int>)actualConfigItem;
                                    requestedConfigItem = GlobalConfigItem<T>.ConvertToIntegerNullable(actualConfigItemTyped);
                                    return true;
                                }
                                break;
                            }

                        case ("String"):
                            {
                                if (typeRequested.Name == "String")
                                {
                                    var actualConfigItemTyped = (GlobalConfigItem<string>)actualConfigItem;
                                    // A string request always passes through ConvertFromString, so
                                    // a leading "Nullable<String>:" marker is removed from what
                                    // callers see.
                                    requestedConfigItem = GlobalConfigItem<T>.ConvertFromString(actualConfigItemTyped);
                                    return true;
                                }
                                else if (typeRequested.Name == "Nullable`1")
                                {
                                    var actualConfigItemTyped = (GlobalConfigItem<string>)actualConfigItem;
                                    requestedConfigItem = GlobalConfigItem<T>.ConvertToStringNullable(actualConfigItemTyped);
                                    return true;
                                }
                                break;
                            }
                        case ("Nullable"):
                            {
                                switch (typeActual.Name)
                                {
                                    case "Boolean":
                                        {
                                            var actualConfigItemTyped = (GlobalConfigItem<bool?>)actualConfigItem;
                                            requestedConfigItem = GlobalConfigItem<T>.ConvertFromBooleanNullable(actualConfigItemTyped);
                                            return true;
                                        }
                                    case "DateTime":
                                        {
                                            var actualConfigItemTyped = (GlobalConfigItem<DateTime?>)actualConfigItem;
                                            requestedConfigItem = GlobalConfigItem<T>.ConvertFromDateTimeNullable(actualConfigItemTyped);
                                            return true;
                                        }
                                    case "Int32":
                                        {
                                            var actualConfigItemTyped = (GlobalConfigItem<int?>)actualConfigItem;
                                            requestedConfigItem = GlobalConfigItem<T>.ConvertFromIntegerNullable(actualConfigItemTyped);
                                            return true;
                                        }
                                    case "String":
                                        {
                                            var actualConfigItemTyped = (GlobalConfigItem<string>)actualConfigItem;
                                            requestedConfigItem = GlobalConfigItem<T>.ConvertFromString(actualConfigItemTyped);
                                            return true;
                                        }
                                }
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                // Invalid casts and the ArgumentException from the nullable conversions end here,
                // and the method reports false with requestedConfigItem left null.
                if (GlobalConfigManagerLogExceptions) 
                {
                    Trace.WriteLine(string.Format("An Exception occurred in method 'TryConvertConfigItem<T>(....)'! Details: {0}", ex));
                }
                return false;
            }
            // No supported type pair matched; for example, a stored GlobalConfigItem<double>
            // requested as double passes the type check but has no case in the switch.
            return false;
        }
    }
}

/*
 * Wraps one cached configuration value of type T together with its lookup status, UTC timestamps,
 * expiry and read and update counters, and converts items between a stored type and a requested
 * type. The constructor and UpdateValue take the item's Lifetime in minutes from
 * GlobalConfigManager's static settings: the configured lifetime for Found and the not-configured
 * lifetime for any other status. Both then set TimeExpire to now plus that lifetime. Accessed
 * pushes TimeExpire forward on each read of the object it is called on. The static Convert methods
 * are called by GlobalConfigManager.TryConvertConfigItem to build a new GlobalConfigItem<T> from
 * an item stored under a related type, copying every timestamp and counter from the source item.
 */
using System;
using System.Diagnostics;

namespace TeltaNia.Common.ConfigManager
{
    /// <summary>
    /// Provides wrapper object for configuration item to introspect on performance
    /// </summary>
    /// <typeparam name="T">type of config value</typeparam>
    public class GlobalConfigItem<T> : IGlobalConfigItem
    {
        public T Value { get; set; } // note that this property has public access even if the interface IGlobalConfigItem defines explicit setter 
        /// <summary>
        /// Untyped access for IGlobalConfigItem; the setter casts the object to T, so assigning a
        /// value of another type throws InvalidCastException.
        /// </summary>
        object IGlobalConfigItem.Value { get => Value; set => Value = (T)value; }
        public ConfigItemStatus Status { get; set; }
        public DateTime TimeCreated { get; set; }
        public DateTime TimeUpdated { get; set; }
        public DateTime TimeRead { get; set; }
        /// <summary>
        /// Absolute UTC time after which GlobalConfigManager.GetConfig treats the item as expired
        /// and removes it from the cache; recomputed by the constructor, UpdateValue and Accessed.
        /// </summary>
        public DateTime TimeExpire { get; set; }
        /// <summary>
        /// Minutes added to the current time to get TimeExpire; the lifetime argument of GetConfig
        /// is separate and is checked against TimeUpdated instead.
        /// </summary>
        public int Lifetime { get; set; }
        public int CountRead { get; set; }
        public int CountUpdate { get; set; }

        public GlobalConfigItem(T value, ConfigItemStatus status)
        {
            Value = value;
            Status = status;
            TimeCreated = DateTime.UtcNow;
            TimeUpdated = DateTime.UtcNow;
            TimeRead = DateTime.UtcNow;
            // Example with both settings at their default of 15: an item created at 10:00 with
            // status Found gets Lifetime 15 and TimeExpire 10:15; NotFound, Expired and Error all
            // take the not-configured lifetime.
            Lifetime = status == ConfigItemStatus.Found 
                ? GlobalConfigManager.GlobalConfigManagerLifetimeForConfigured
                : GlobalConfigManager.GlobalConfigManagerLifetimeForNotConfigured;
            TimeExpire = DateTime.UtcNow.AddMinutes(Lifetime);
            CountRead = 0;
            CountUpdate = 0;
        }

        /// <summary>
        /// Replaces value and status in place and recomputes Lifetime and TimeExpire from the new
        /// status; TimeCreated, TimeRead and CountRead are kept, so the counters accumulate across
        /// updates. GlobalConfigManager.SetConfig calls this when the key already exists in the
        /// cache.
        /// </summary>
        public void UpdateValue(T value, ConfigItemStatus status)
        {
            Value = value;
            Status = status;
            TimeUpdated = DateTime.UtcNow;
            Lifetime = status == ConfigItemStatus.Found 
                ? GlobalConfigManager.GlobalConfigManagerLifetimeForConfigured 
                : GlobalConfigManager.GlobalConfigManagerLifetimeForNotConfigured;
            TimeExpire = DateTime.UtcNow.AddMinutes(Lifetime);
            CountUpdate++;
        }

        /// <summary>
        /// Each read sets TimeExpire to now plus Lifetime and counts the read; for example,
        /// Lifetime 15 read at 10:20 moves expiry to 10:35. TimeUpdated is not touched, so
        /// GetConfig's freshness check by lifetime still measures from the last update.
        /// </summary>
        public void Accessed()
        {
            TimeRead = DateTime.UtcNow;
            TimeExpire = DateTime.UtcNow.AddMinutes(Lifetime);
            CountRead++;
        }

        /// <remarks>
        /// possible casting to nullable boolean type
        /// </remarks>
        internal static GlobalConfigItem<T> ConvertToBooleanNullable(GlobalConfigItem<bool> actualConfigItemTyped)
        {
            // Unboxes the boxed bool as T, which also works when T is bool? because a boxed bool
            // unboxes directly to Nullable<bool>. The object initializer runs after the
            // constructor, so the copied TimeExpire and Lifetime replace the values the
            // constructor just computed.
            return new GlobalConfigItem<T>((T)(object)actualConfigItemTyped.Value, actualConfigItemTyped.Status)
            {    
                TimeExpire = actualConfigItemTyped.TimeExpire,
                Lifetime = actualConfigItemTyped.Lifetime,
                TimeCreated = actualConfigItemTyped.TimeCreated,
                TimeRead = actualConfigItemTyped.TimeRead,
                TimeUpdated = actualConfigItemTyped.TimeUpdated,
                CountRead = actualConfigItemTyped.CountRead,
                CountUpdate = actualConfigItemTyped.CountUpdate,
            };
        }
        /// <summary>
        /// Copy for a bool item requested as bool; the result is a separate object from the cached
        /// item, with the same value, status, timestamps and counters.
        /// </summary>
        internal static GlobalConfigItem<T> ConvertFromBoolean(GlobalConfigItem<bool> requestedConfigItemTyped)
        {
            return new GlobalConfigItem<T>((T)(object)requestedConfigItemTyped.Value, requestedConfigItemTyped.Status)
            {    
                TimeExpire = requestedConfigItemTyped.TimeExpire,
                Lifetime = requestedConfigItemTyped.Lifetime,
                TimeCreated = requestedConfigItemTyped.TimeCreated,
                TimeRead = requestedConfigItemTyped.TimeRead,
                TimeUpdated = requestedConfigItemTyped.TimeUpdated,
                CountRead = requestedConfigItemTyped.CountRead,
                CountUpdate = requestedConfigItemTyped.CountUpdate,
            };
        }

        /// <remarks>
        /// possible casting to nullable DateTime type
        /// </remarks>
        internal static GlobalConfigItem<T> ConvertToDateTimeNullable(GlobalConfigItem<DateTime> actualConfigItemTyped)
        {
            // Unboxes the DateTime as T, which succeeds for T of DateTime? as well as DateTime;
            // metadata is copied as in the other Convert methods.
            return new GlobalConfigItem<T>((T)(object)actualConfigItemTyped.Value, actualConfigItemTyped.Status)
            {    
                TimeExpire = actualConfigItemTyped.TimeExpire,
                Lifetime = actualConfigItemTyped.Lifetime,
                TimeCreated = actualConfigItemTyped.TimeCreated,
                TimeRead = actualConfigItemTyped.TimeRead,
                TimeUpdated = actualConfigItemTyped.TimeUpdated,
                CountRead = actualConfigItemTyped.CountRead,
                CountUpdate = actualConfigItemTyped.CountUpdate,
            };
        }
        /// <summary>
        /// Unlike the other Convert methods, this one can change the source item itself before
        /// building the copy.
        /// </summary>
        internal static GlobalConfigItem<T> ConvertFromDateTime(GlobalConfigItem<DateTime> requestedConfigItemTyped)
        {
            /// workaround for keeping the cached configuration item as DateTimeKind.Utc when value in KeyValueStore is used 
            /// otherwise value would have been converted to valid DateTimeKind.Local in DateTime.TryParse
            if (requestedConfigItemTyped.Value.Kind == DateTimeKind.Utc && DateTime.TryParse(requestedConfigItemTyped.Value.ToString("o"), out var value))
            {
                // For a UTC value, formatting with "o" and parsing back with DateTime.TryParse and
                // default styles gives the same instant as a Local-kind value in local time. It is
                // written into the source item, so its Kind is Local afterwards and this reparse
                // runs only once for that item.
                requestedConfigItemTyped.Value = value; // value is in local only provide proper property
            }

            return new GlobalConfigItem<T>((T)(object)requestedConfigItemTyped.Value, requestedConfigItemTyped.Status)
            {    
                TimeExpire = requestedConfigItemTyped.TimeExpire,
                Lifetime = requestedConfigItemTyped.Lifetime,
                TimeCreated = requestedConfigItemTyped.TimeCreated,
                TimeRead = requestedConfigItemTyped.TimeRead,
                TimeUpdated = requestedConfigItemTyped.TimeUpdated,
                CountRead = requestedConfigItemTyped.CountRead,
                CountUpdate = requestedConfigItemTyped.CountUpdate,
            };
        }

        /// <remarks>
        /// possible casting to nullable integer type
        /// </remarks>
        internal static GlobalConfigItem<T> ConvertToIntegerNullable(GlobalConfigItem<int> actualConfigItemTyped)
        {
            // Unboxes the int as T, valid for int and int?; for example, a stored 30 becomes a
            // GlobalConfigItem<int?> with value 30 and the same timestamps.
            return new GlobalConfigItem<T>((T)(object)actualConfigItemTyped.Value, actualConfigItemTyped.Status)
            {    
                TimeExpire = actualConfigItemTyped.TimeExpire,
                Lifetime = actualConfigItemTyped.Lifetime,
                TimeCreated = actualConfigItemTyped.TimeCreated,
                TimeRead = actualConfigItemTyped.TimeRead,
                TimeUpdated = actualConfigItemTyped.TimeUpdated,
                CountRead = actualConfigItemTyped.CountRead,
                CountUpdate = actualConfigItemTyped.CountUpdate,
            };
        }
        /// <summary>
        /// Plain int copy; carrying TimeExpire and TimeUpdated over keeps GetConfig's expiry checks
        /// on the copy identical to the stored item.
        /// </summary>
        internal static GlobalConfigItem<T> ConvertFromInteger(GlobalConfigItem<int> requestedConfigItemTyped)
        {
            return new GlobalConfigItem<T>((T)(object)requestedConfigItemTyped.Value, requestedConfigItemTyped.Status)
            {    
                TimeExpire = requestedConfigItemTyped.TimeExpire,
                Lifetime = requestedConfigItemTyped.Lifetime,
                TimeCreated = requestedConfigItemTyped.TimeCreated,
                TimeRead = requestedConfigItemTyped.TimeRead,
                TimeUpdated = requestedConfigItemTyped.TimeUpdated,
                CountRead = requestedConfigItemTyped.CountRead,
                CountUpdate = requestedConfigItemTyped.CountUpdate,
            };
        }

        /// <summary>
        /// Prefixes the stored string with the 17-character marker "Nullable&lt;String&gt;:" that
        /// ConvertFromString strips again; a null value produces the marker alone, since string
        /// interpolation writes nothing for null.
        /// </summary>
        internal static GlobalConfigItem<T> ConvertToStringNullable(GlobalConfigItem<string> actualConfigItemTyped)
        {
            /// adding strong-typed prefix-only wrapper string for nullable strings
            return new GlobalConfigItem<T>((T)Convert.ChangeType($"Nullable<String>:{actualConfigItemTyped.Value}", typeof(string)), actualConfigItemTyped.Status)
            {    
                TimeExpire = actualConfigItemTyped.TimeExpire,
                Lifetime = actualConfigItemTyped.Lifetime,
                TimeCreated = actualConfigItemTyped.TimeCreated,
                TimeRead = actualConfigItemTyped.TimeRead,
                TimeUpdated = actualConfigItemTyped.TimeUpdated,
                CountRead = actualConfigItemTyped.CountRead,
                CountUpdate = actualConfigItemTyped.CountUpdate,
            };
        }

        /// <summary>
        /// A stored null bool? cannot become a plain bool, so it raises ArgumentException, traces
        /// it when GlobalConfigManagerLogExceptions is set and rethrows it. TryConvertConfigItem
        /// catches the rethrown exception and reports the conversion as failed.
        /// </summary>
        internal static GlobalConfigItem<T> ConvertFromBooleanNullable(GlobalConfigItem<bool?> actualConfigItemTyped)
        {
            var booleanNullableValue = actualConfigItemTyped.Value;
            if (!booleanNullableValue.HasValue)
            {
                // Throwing inside the try gives the exception a stack trace before it is logged,
                // and the bare throw keeps that trace when rethrowing.
                try { throw new ArgumentException($"Boolean? config item value was Null conversion type to Boolean is not possible"); }
                catch (Exception ex)
                {
                    if (GlobalConfigManager.GlobalConfigManagerLogExceptions)
                    {
                        Trace.WriteLine(string.Format("An Exception occurred in method 'ConvertFromBooleanNullable<T>(....)'! Details: {0}", ex));
                    }
                    throw;
                }
            }
            // A bool? that has a value boxes as a plain bool, so Convert.ChangeType returns that
            // boxed bool and the cast unboxes it to T.
            return new GlobalConfigItem<T>((T)Convert.ChangeType(booleanNullableValue, typeof(bool)), actualConfigItemTyped.Status)
            {    
                TimeExpire = actualConfigItemTyped.TimeExpire,
                Lifetime = actualConfigItemTyped.Lifetime,
                TimeCreated = actualConfigItemTyped.TimeCreated,
                TimeRead = actualConfigItemTyped.TimeRead,
                TimeUpdated = actualConfigItemTyped.TimeUpdated,
                CountRead = actualConfigItemTyped.CountRead,
                CountUpdate = actualConfigItemTyped.CountUpdate,
            };
        }

        /// <summary>
        /// Same rule as the bool? version: a null DateTime? throws ArgumentException after optional
        /// tracing, and a present value is unwrapped through Convert.ChangeType.
        /// </summary>
        internal static GlobalConfigItem<T> ConvertFromDateTimeNullable(GlobalConfigItem<DateTime?> actualConfigItemTyped)
        {
            var dateTimeNullableValue = actualConfigItemTyped.Value;
            if (!dateTimeNullableValue.HasValue)
            {
                try { throw new ArgumentException($"DateTime? config item value was Null conversion type to DateTime is not possible"); }
                catch (Exception ex)
                {
                    if (GlobalConfigManager.GlobalConfigManagerLogExceptions)
                    {
                        Trace.WriteLine(string.Format("An Exception occurred in method 'ConvertFromDateTimeNullable<T>(....)'! Details: {0}", ex));
                    }
                    throw;
                }
            }
            return new GlobalConfigItem<T>((T)Convert.ChangeType(dateTimeNullableValue, typeof(DateTime)), actualConfigItemTyped.Status)
            {    
                TimeExpire = actualConfigItemTyped.TimeExpire,
                Lifetime = actualConfigItemTyped.Lifetime,
                TimeCreated = actualConfigItemTyped.TimeCreated,
                TimeRead = actualConfigItemTyped.TimeRead,
                TimeUpdated = actualConfigItemTyped.TimeUpdated,
                CountRead = actualConfigItemTyped.CountRead,
                CountUpdate = actualConfigItemTyped.CountUpdate,
            };
        }

        /// <summary>
        /// Same rule for int?: a stored null never becomes 0 but throws ArgumentException, while a
        /// present value such as 42 is copied as 42.
        /// </summary>
        internal static GlobalConfigItem<T> ConvertFromIntegerNullable(GlobalConfigItem<int?> actualConfigItemTyped)
        {
            var integerNullableValue = actualConfigItemTyped.Value;
            if (!integerNullableValue.HasValue)
            {
                try { throw new ArgumentException($"Int? config item value was Null conversion type to Int is not possible"); }
                catch (Exception ex)
                {
                    if (GlobalConfigManager.GlobalConfigManagerLogExceptions)
                    {
                        Trace.WriteLine(string.Format("An Exception occurred in method 'ConvertFromIntegerNullable<T>(....)'! Details: {0}", ex));
                    }
                    throw;
                }
            }
            return new GlobalConfigItem<T>((T)Convert.ChangeType(integerNullableValue, typeof(int)), actualConfigItemTyped.Status)
            {    
                TimeExpire = actualConfigItemTyped.TimeExpire,
                Lifetime = actualConfigItemTyped.Lifetime,
                TimeCreated = actualConfigItemTyped.TimeCreated,
                TimeRead = actualConfigItemTyped.TimeRead,
                TimeUpdated = actualConfigItemTyped.TimeUpdated,
                CountRead = actualConfigItemTyped.CountRead,
                CountUpdate = actualConfigItemTyped.CountUpdate,
            };
        }

        /// <summary>
        /// Strips the marker added by ConvertToStringNullable: "Nullable&lt;String&gt;:abc" becomes
        /// "abc" by removing the first 17 characters, and a string without the marker has zero
        /// characters removed. A null value stays null, because the null-conditional calls yield
        /// null and Convert.ChangeType returns null when the target is string.
        /// </summary>
        internal static GlobalConfigItem<T> ConvertFromString(GlobalConfigItem<string> actualConfigItemTyped)
        {
            /// remove prefix-only wrapper string for nullable strings
            var isNullable = actualConfigItemTyped.Value?.StartsWith("Nullable<String>:");
            return new GlobalConfigItem<T>((T)Convert.ChangeType(actualConfigItemTyped.Value?.Remove(0, isNullable.GetValueOrDefault() ? 17 : 0), typeof(string)), actualConfigItemTyped.Status)
            {    
                TimeExpire = actualConfigItemTyped.TimeExpire,
                Lifetime = actualConfigItemTyped.Lifetime,
                TimeCreated = actualConfigItemTyped.TimeCreated,
                TimeRead = actualConfigItemTyped.TimeRead,
                TimeUpdated = actualConfigItemTyped.TimeUpdated,
                CountRead = actualConfigItemTyped.CountRead,
                CountUpdate = actualConfigItemTyped.CountUpdate,
            };
        }
    }
}

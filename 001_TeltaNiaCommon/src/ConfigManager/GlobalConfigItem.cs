/*
 * Holds one cached configuration value of type T along with its status, its creation, update and
 * read times, an expiry time and read and update counters. When an item is created or updated, it
 * takes its lifetime in minutes from GlobalConfigManager. The configured lifetime is used when the
 * status is Found, and the not-configured lifetime otherwise. Expiry is set that many minutes past
 * the current UTC time, or to DateTime.MaxValue when the lifetime is zero or less. The static
 * converters rebuild an item under another element type with every bookkeeping field copied
 * unchanged.
 */
using System;

namespace TeltaNia.Common.ConfigManager {
    public class GlobalConfigItem<T>: IGlobalConfigItem {

        #region "Object Interface Implementation Properties and Methods"

        /// <summary>
        /// Lets callers handle items without knowing T; the setter's cast throws
        /// InvalidCastException for an object of another type, and NullReferenceException for null
        /// when T is a non-nullable value type.
        /// </summary>
        object IGlobalConfigItem.Value {
            get { return this.Value; }
            set { this.Value = (T)value; }
        }

        #endregion

        #region "Instance Properties"

        public T Value { get; set; }
        public ConfigItemStatus Status { get; set; }
        public DateTime TimeCreated { get; set; }
        public DateTime TimeUpdated { get; set; }
        public DateTime TimeRead { get; set; }
        public DateTime TimeExpire { get; set; }
        /// <summary>
        /// Minutes, as used by AddMinutes; a value of zero or less means the item gets
        /// DateTime.MaxValue as its expiry.
        /// </summary>
        public int Lifetime { get; set; }
        public int CountRead { get; set; }
        public int CountUpdate { get; set; }

        #endregion

        #region "New Item Creation"

        /// <summary>
        /// Example: a Found item created at 10:00 UTC with a configured lifetime of 30 gets
        /// TimeExpire 10:30. TimeUpdated and TimeRead keep default(DateTime) until UpdateValue or
        /// Accessed set them.
        /// </summary>
        internal GlobalConfigItem(T value, ConfigItemStatus status) {
            System.DateTime timeCreated = System.DateTime.UtcNow;
            this.Value = value;
            this.Status = status;
            this.TimeCreated = timeCreated;
            this.Lifetime = status.Equals(ConfigItemStatus.Found) ? GlobalConfigManager.GlobalConfigManagerLifetimeForConfigured : GlobalConfigManager.GlobalConfigManagerLifetimeForNotConfigured;
            this.TimeExpire = (this.Lifetime > 0) ? timeCreated.AddMinutes(Lifetime) : System.DateTime.MaxValue;
            this.CountRead = 0;
            this.CountUpdate = 0;
        }

        /// <summary>
        /// Restores a full state without recomputing lifetime or expiry, so a converted item keeps
        /// the timing of its source.
        /// </summary>
        internal GlobalConfigItem(T value, ConfigItemStatus status, System.DateTime timeCreated, System.DateTime timeUpdated, System.DateTime timeRead,
                                  System.DateTime timeExpire, int lifetime, int countRead, int countUpdate) {
            this.Value = value;
            this.Status = status;
            this.TimeCreated = timeCreated;
            this.TimeUpdated = timeUpdated;
            this.TimeRead = timeRead;
            this.TimeExpire = timeExpire;
            this.Lifetime = lifetime;
            this.CountRead = countRead;
            this.CountUpdate = countUpdate;
        }

        /// <summary>
        /// Expiry is measured from the update time, not the creation time, so each update starts a
        /// fresh lifetime. The lifetime is chosen again from the new status, so an item can move
        /// between the two lifetimes. TimeCreated and CountRead are left as they were.
        /// </summary>
        internal void UpdateValue(T newValue, ConfigItemStatus status) {
            System.DateTime timeUpdated = System.DateTime.UtcNow;
            this.Value = newValue;
            this.Status = status;
            this.TimeUpdated = timeUpdated;
            this.Lifetime = status.Equals(ConfigItemStatus.Found) ? GlobalConfigManager.GlobalConfigManagerLifetimeForConfigured : GlobalConfigManager.GlobalConfigManagerLifetimeForNotConfigured;
            this.TimeExpire = (this.Lifetime > 0) ? timeUpdated.AddMinutes(Lifetime) : System.DateTime.MaxValue;
            this.CountUpdate++;
        }

        /// <summary>
        /// Changes only the read statistics; TimeExpire is not touched, so reading an item does not
        /// extend its life.
        /// </summary>
        internal void Accessed() {
            this.CountRead++;
            this.TimeRead = System.DateTime.UtcNow;
        }

        #endregion

        #region "Methods to Convert to Nullable and to Base Types and Between Them - START"

        /// <summary>
        /// Casting through object boxes the value and then unboxes it as T, which succeeds only
        /// when T is bool or bool?; any other T throws InvalidCastException.
        /// </summary>
        internal static GlobalConfigItem<T> ConvertToBooleanNullable(GlobalConfigItem<bool> item) {
            if (item == null) return null;
            return new GlobalConfigItem<T>((T)(object)item.Value, 
                                            item.Status, item.TimeCreated, item.TimeUpdated, item.TimeRead, 
                                            item.TimeExpire, item.Lifetime, item.CountRead, item.CountUpdate);
        }
            
        internal static GlobalConfigItem<T> ConvertFromBoolean(GlobalConfigItem<bool> item) {
            if (item == null) return null;
            return new GlobalConfigItem<T>((T)(object)item.Value,
                                           item.Status, item.TimeCreated, item.TimeUpdated, item.TimeRead,
                                           item.TimeExpire, item.Lifetime, item.CountRead, item.CountUpdate);
        }

        /// <summary>
        /// GetValueOrDefault turns a null value into false, so the bool result cannot tell an unset
        /// value from false.
        /// </summary>
        internal static GlobalConfigItem<T> ConvertFromBooleanNullable(GlobalConfigItem<bool?> item) {
            if (item == null) return null;
            return new GlobalConfigItem<T>((T)(object)((bool?)item.Value).GetValueOrDefault(), 
                                           item.Status, item.TimeCreated, item.TimeUpdated, item.TimeRead,
                                           item.TimeExpire, item.Lifetime, item.CountRead, item.CountUpdate);
        }

        /// <summary>
        /// Same boxing cast as the Boolean converters; T has to be DateTime or DateTime?.
        /// </summary>
        internal static GlobalConfigItem<T> ConvertToDateTimeNullable(GlobalConfigItem<DateTime> item) {
            if (item == null) return null;
            return new GlobalConfigItem<T>((T)(object)item.Value, 
                                           item.Status, item.TimeCreated, item.TimeUpdated, item.TimeRead,
                                           item.TimeExpire, item.Lifetime, item.CountRead, item.CountUpdate);
        }

        internal static GlobalConfigItem<T> ConvertFromDateTime(GlobalConfigItem<DateTime> item) {
            if (item == null) return null;
            return new GlobalConfigItem<T>((T)(object)item.Value, 
                                           item.Status, item.TimeCreated, item.TimeUpdated, item.TimeRead,
                                           item.TimeExpire, item.Lifetime, item.CountRead, item.CountUpdate);
        }

        /// <summary>
        /// A null DateTime? becomes default(DateTime), that is DateTime.MinValue.
        /// </summary>
        internal static GlobalConfigItem<T> ConvertFromDateTimeNullable(GlobalConfigItem<DateTime?> item) {
            if (item == null) return null;
            return new GlobalConfigItem<T>((T)(object)((DateTime?)item.Value).GetValueOrDefault(), 
                                           item.Status, item.TimeCreated, item.TimeUpdated, item.TimeRead,
                                           item.TimeExpire, item.Lifetime, item.CountRead, item.CountUpdate);
        }

        /// <summary>
        /// T has to be int or int? for the unboxing cast to succeed.
        /// </summary>
        internal static GlobalConfigItem<T> ConvertToIntegerNullable(GlobalConfigItem<int> item) {
            if (item == null) return null;
            return new GlobalConfigItem<T>((T)(object)item.Value, 
                                           item.Status, item.TimeCreated, item.TimeUpdated, item.TimeRead,
                                           item.TimeExpire, item.Lifetime, item.CountRead, item.CountUpdate);
        }

        internal static GlobalConfigItem<T> ConvertFromInteger(GlobalConfigItem<int> item) {
            if (item == null) return null;
            return new GlobalConfigItem<T>((T)(object)item.Value, 
                                           item.Status, item.TimeCreated, item.TimeUpdated, item.TimeRead,
                                           item.TimeExpire, item.Lifetime, item.CountRead, item.CountUpdate);
        }

        /// <summary>
        /// A null int? becomes 0, so a missing number and a configured zero look the same
        /// afterwards.
        /// </summary>
        internal static GlobalConfigItem<T> ConvertFromIntegerNullable(GlobalConfigItem<int?> item) {
            if (item == null) return null;
            return new GlobalConfigItem<T>((T)(object)((int?)item.Value).GetValueOrDefault(), 
                                           item.Status, item.TimeCreated, item.TimeUpdated, item.TimeRead,
                                           item.TimeExpire, item.Lifetime, item.CountRead, item.CountUpdate);
        }

        /// <summary>
        /// String is a reference type, so this converter and ConvertFromString perform the same
        /// cast, and a null Value stays null.
        /// </summary>
        internal static GlobalConfigItem<T> ConvertToStringNullable(GlobalConfigItem<string> item) {
            if (item == null) return null;
            return new GlobalConfigItem<T>((T)(object)item.Value,
                                           item.Status, item.TimeCreated, item.TimeUpdated, item.TimeRead,
                                           item.TimeExpire, item.Lifetime, item.CountRead, item.CountUpdate);
        }

        /// <summary>
        /// Works only when T is string; for any other T the cast throws, except that a null Value
        /// passes for any T that can hold null.
        /// </summary>
        internal static GlobalConfigItem<T> ConvertFromString(GlobalConfigItem<string> item) {
            if (item == null) return null;
            return new GlobalConfigItem<T>((T)(object)item.Value,
                                           item.Status, item.TimeCreated, item.TimeUpdated, item.TimeRead,
                                           item.TimeExpire, item.Lifetime, item.CountRead, item.CountUpdate);
        }

        #endregion

    }
}

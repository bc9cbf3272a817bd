using System;

namespace TeltaNia.Common.Config {
    /// <summary>
    /// Read only configuration with System.DateTime value type.
    /// </summary>
    [CLSCompliant(true)]
    public class ConfigDateTime: ConfigBase {

        /// <summary>
        /// Returns a value.
        /// </summary>
        public DateTime Value() {

            // A null setting returns the default value.
            object objectValue = base.Value();
            if (objectValue == null) return DefaultValueDateTime;
            else if (objectValue is DateTime) return (DateTime)objectValue;
            else if (objectValue is string) return (((string)objectValue != string.Empty) ? DateTime.Parse((string)objectValue) : DefaultValueDateTime);
            else if (objectValue is int) return new DateTime((int)objectValue);
            else return DateTime.Parse(objectValue.ToString());

        }

        /// <summary>
        /// Initialize an instance with a configuration name and a default return value.
        /// </summary>
        public ConfigDateTime(string _valueName, DateTime _defaultValue) : base(_valueName, _defaultValue) { }

        /// <summary>
        /// Initialize an instance with a configuration name, a default return value and a source configuration location.
        /// </summary>
        public ConfigDateTime(string _valueName, DateTime _defaultValue, ConfigSource _source, string _extraInfo = null) : base(_valueName, _defaultValue, _source, _extraInfo) { }

    }

}

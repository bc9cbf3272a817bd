/*
 * Exposes a string setting that never returns null. A null value becomes string.Empty, and
 * non-string values are converted with ToString.
 */
namespace TeltaNia.Common.Config
{
    [System.CLSCompliant(true)]
    public class ConfigString : ConfigBase
    {
        public string Value()
        {
            object _val = base.Value();
            if (_val == null)
            {
                return string.Empty;
            }
            else if (_val is string)
            {
                return (string)_val;
            }
            else
            {
                return _val.ToString();
            }
        }

        public ConfigString(string _valueName)
            : base(_valueName, null) { }

        public ConfigString(string _valueName, string _defaultValue)
            : base(_valueName, _defaultValue) { }

        /// <summary>
        /// Without a source argument, the source defaults to ConfigSource.WebConfig. Calls with
        /// only a name, or a name and a default, bind to the more specific constructors above
        /// instead.
        /// </summary>
        public ConfigString(string _valueName, string _defaultValue = null, ConfigSource defaultConfigSource = ConfigSource.WebConfig, string _extraInfo = null)
            : base(_valueName, _defaultValue, defaultConfigSource, _extraInfo) { }
    }
}

/*
 * Reads an updateable string setting, converting non-string values with ToString.
 */
namespace TeltaNia.Common.Config
{
    public class ConfigStringUpdateable : CommonUpdateableBase
    {
        public string Value()
        {
            object _val = base.Value();
            // Unlike ConfigString, a null underlying value comes back as null rather than
            // string.Empty, so callers must handle null.
            if (_val == null || _val is string)
            {
                return (string)_val;
            }
            else
            {
                return _val.ToString();
            }
        }

        public ConfigStringUpdateable(string _valueName, string _defaultValue)
            : base(_valueName, _defaultValue) { }

        public ConfigStringUpdateable(string _valueName, string _defaultValue, ConfigBase.ConfigSource _source, string _extraInfo = null)
            : base(_valueName, _defaultValue, _source, _extraInfo) { }
    }
}

/*
 * Reads an integer setting from whatever base.Value returns, whether a string, a boxed int, or any
 * other object whose text parses as an int.
 */
namespace TeltaNia.Common.Config
{
    [System.CLSCompliant(true)]
    public class ConfigInteger : ConfigBase
    {
        public int Value()
        {
            var _val = base.Value();
            if (_val is string)
            {
                // An empty string falls back to DefaultValueInteger. Any other string must parse,
                // or int.Parse throws FormatException or OverflowException.
                return string.IsNullOrEmpty((string)_val) == false ? int.Parse((string)_val) : DefaultValueInteger;
            }
            else if (_val is int)
            {
                return (int)_val;
            }
            else
            {
                return int.Parse(_val.ToString());
            }
        }

        public ConfigInteger(string _valueName, int _defaultValue)
            : base(_valueName, _defaultValue) { }

        public ConfigInteger(string _valueName, int _defaultValue, ConfigSource _source, string _extraInfo = null)
            : base(_valueName, _defaultValue, _source, _extraInfo) { }
    }
}

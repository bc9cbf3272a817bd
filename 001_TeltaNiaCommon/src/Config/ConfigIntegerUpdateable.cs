/*
 * Reads an updateable integer setting by unboxing whatever base.Value returns.
 */
namespace TeltaNia.Common.Config
{
    public class ConfigIntegerUpdateable : CommonUpdateableBase
    {
        public int Value()
        {
            var _val = base.Value();
            // The cast succeeds only for a boxed int. A string or null throws here, unlike the
            // parsing in ConfigInteger.
            return (int)_val;
        }

        public ConfigIntegerUpdateable(string _valueName, int _defaultValue)
            : base(_valueName, _defaultValue) { }

        public ConfigIntegerUpdateable(string _valueName, int _defaultValue, ConfigBase.ConfigSource _source, string _extraInfo = null)
            : base(_valueName, _defaultValue, _source, _extraInfo) { }
    }
}

/*
 * Wraps a date-time configuration value. Update serializes a non-null DateTime to an XML string
 * tagged with the DateTime type code and hands it to UpdateRegistry. Value reads the stored string
 * back through the roundtrip deserializer.
 */
using TeltaNia.Common.Util;
using System;

namespace TeltaNia.Common.Config
{
    public class ConfigDateTimeUpdateable : CommonUpdateableBase
    {
        public ConfigDateTimeUpdateable(string _valueName, string _defaultValue)
            : base(_valueName, _defaultValue) { }

        public ConfigDateTimeUpdateable(string _valueName, string _defaultValue, ConfigBase.ConfigSource _source, string _extraInfo = null)
            : base(_valueName, _defaultValue, _source, _extraInfo) { }

        public void Update(DateTime? _Value)
        {
            if (_Value.HasValue == true)
            {
                var str = FirstClassSerializeToXml.SerializeToXml(TypeCode.DateTime.ToString(), _Value.Value);
                UpdateRegistry(str);
            }
            else
            {
                // A null argument passes null to UpdateRegistry instead of serializing anything.
                UpdateRegistry(null);
            }
        }

        public DateTime? Value()
        {
            return FirstClassSerializeToXml.DeserializeXmlToDateTimeRoundtrip((string)base.Value());
        }
    }
}

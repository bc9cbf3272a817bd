namespace TeltaNia.Common.Config
{
    /// <summary>
    /// Adds no members of its own; storage and update handling all come from CommonUpdateableBase.
    /// </summary>
    public class ConfigBooleanUpdateable : CommonUpdateableBase
    {
        /// <summary>
        /// The default is passed as a string, not a bool.
        /// </summary>
        public ConfigBooleanUpdateable(string _valueName, string _defaultValue) : base(_valueName, _defaultValue)
        {
        }

        public ConfigBooleanUpdateable(string _valueName, string _defaultValue, ConfigBase.ConfigSource _source, string _organizationId = null, string _extraInfo = null) : base(_valueName, _defaultValue, _source, _extraInfo)
        {
        }
    }
}

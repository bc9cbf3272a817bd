using System.Configuration;

namespace TeltaNia.Common.Config
{
    /// <summary>
    /// The settings class whose declared defaults ConfigBase falls back to (GetCommonConfig) for
    /// the base, Password Manager, license, gateway, discovery and enrollment registry sources.
    /// It declares no settings of its own, so those sources fall back to each item's own default.
    /// </summary>
    internal sealed class CommonConfig : ApplicationSettingsBase
    {
        private static readonly CommonConfig defaultInstance = (CommonConfig)Synchronized(new CommonConfig());

        public static CommonConfig Default
        {
            get { return defaultInstance; }
        }
    }
}

using Microsoft.Win32;
using System;
using System.Configuration;

namespace TeltaNia.Common.Config
{
    /// <summary>
    /// A configuration value that can also be written back to its source: the registry key of a
    /// registry source (the ExtraInfo path for RegistryOther, under HKEY_LOCAL_MACHINE like the
    /// reads), otherwise the application's configuration file (appSettings).
    /// </summary>
    public abstract class CommonUpdateableBase : ConfigBase
    {
        protected CommonUpdateableBase(string _valueName, string _defaultValue)
            : base(_valueName, _defaultValue) { }

        protected CommonUpdateableBase(string _valueName, string _defaultValue, ConfigSource _source, string _extraInfo = null)
            : base(_valueName, _defaultValue, _source, _extraInfo) { }

        protected CommonUpdateableBase(string _valueName, int _defaultValue)
            : base(_valueName, _defaultValue) { }

        protected CommonUpdateableBase(string _valueName, int _defaultValue, ConfigSource _source, string _extraInfo = null)
            : base(_valueName, _defaultValue, _source, _extraInfo) { }

        /// <summary>
        /// Stores the text as the new value; null removes the stored value, so reads fall back to
        /// the default again.
        /// </summary>
        public void Update(string _Value)
        {
            UpdateRegistry(_Value);
        }

        /// <summary>
        /// Reads the application's configuration file as it is now, so a value written by Update
        /// is seen at once (the cached appSettings are not reloaded on every runtime).
        /// </summary>
        protected override string GetWebConfigValue(string _key)
        {
            KeyValueConfigurationElement setting = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings[_key];
            return setting != null ? setting.Value : base.GetWebConfigValue(_key);
        }

        protected void UpdateRegistry(object _Value)
        {
            string keyName = Source == ConfigSource.RegistryOther ? ExtraInfo : GetRegistryKeyName();

            if (keyName != null)
            {
                using (RegistryKey regkey = Registry.LocalMachine.CreateSubKey(keyName))
                {
                    if (_Value == null)
                    {
                        regkey.DeleteValue(ValueName, false);
                    }
                    else
                    {
                        regkey.SetValue(ValueName, _Value);
                    }
                }
            }
            else
            {
                System.Configuration.Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                configuration.AppSettings.Settings.Remove(ValueName);
                if (_Value != null)
                {
                    configuration.AppSettings.Settings.Add(ValueName, Convert.ToString(_Value));
                }
                configuration.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
            }
        }
    }
}

/*
 * Reads a yes/no setting through ConfigBase and turns the object it gets back into a bool. The
 * default is stored as the text "True" or "False", so a miss returns a string that goes through
 * bool.Parse.
 */
using System;
using System.Diagnostics;
using System.Web;
using System.Xml.Serialization;

namespace TeltaNia.Common.Config
{
    /// <summary>
    /// Retrieve a yes/no configuration value from the configured source,
    /// falling back to the given default.
    /// </summary>
    [CLSCompliant(true)]
    [DebuggerStepThrough]
    public class ConfigBoolean : ConfigBase
    {
        #region Methods

        /// <summary>
        /// This hides ConfigBase.Value rather than overriding it. bool.Parse throws FormatException
        /// for text such as "1" or "yes". A registry DWORD arrives as an int, where nonzero means
        /// true, and any other type yields false.
        /// </summary>
        public bool Value()
        {
            object retval = base.Value();
            if (retval is bool)
            {
                return (bool)retval;
            }
            else if (retval is string)
            {
                return bool.Parse((string)retval);
            }
            else if (retval is int)
            {
                return (int)retval != 0;
            }
            return false;
        }
        #endregion

        #region Constructors

        public ConfigBoolean(string _valueName, bool _defaultValue)
            : base(_valueName, _defaultValue ? "True" : "False")
        {
        }

        public ConfigBoolean(string key, bool defaultValue, ConfigSource source, string _extraInfo = null)
            : base(key, defaultValue ? "True" : "False", source, _extraInfo)
        {
        }
        #endregion
    }
}

using System;
using System.Configuration;      // ConfigurationManager
using System.Diagnostics;        // Trace

using TeltaNia.Common.Exceptions;
namespace TeltaNia.BRAVELIA.Data
{
    /// <summary>
    /// Parse never throws on an unknown name; it falls back to None, so None also means
    /// unparseable.
    /// </summary>
    public static class PasswordSyncTargetLineTypeHelper
    {
        /// <summary>
        /// Converts the string representation of the name or numeric value of one or more enumerated
        ///  constants to an equivalent enumerated object.
        ///  A return value indicates whether the operation succeeded.
        /// </summary>
        public static PasswordSyncTargetLineType Parse(string _LineTypeName)
        {
            try
            {
                // Case-insensitive; numeric strings are accepted too, even values that are not
                // defined members. A null name throws ArgumentNullException, which is caught here
                // since it derives from ArgumentException.
                return (PasswordSyncTargetLineType)Enum.Parse(typeof(PasswordSyncTargetLineType), _LineTypeName, true);
            }
            catch (ArgumentException)
            {
                // Tracing happens only when the app setting is exactly True, in any case; a
                // missing setting means the failure stays silent.
                if ((ConfigurationManager.AppSettings != null) &&
                    (ConfigurationManager.AppSettings["WriteErrorsToDefaultTraceLog"] != null) &&
                    (ConfigurationManager.AppSettings["WriteErrorsToDefaultTraceLog"].Equals("True", StringComparison.InvariantCultureIgnoreCase)))
                {
                    Trace.WriteLine("Unable to parse PasswordSyncTargetLineType: '" + _LineTypeName + "'");
                }
                return PasswordSyncTargetLineType.None;
            }
        }

        /// <summary>
        /// Tricks because sql is unable to convert "Primary"(1)  to an int 
        /// and does 
        /// "SortOrder" != "Primary" (strings, true)
        /// </summary>
        public static string SortValue(PasswordSyncTargetLineType _Value)
        {
            // The offset of 1000 keeps every value a numeric string, so a value of 1 sorts as
            // 1001.
            return (1000 + (int)_Value).ToString();
        }

    }   // End Of Class
}       // End Of Namespace

using System;
using System.Diagnostics;
using System.Configuration;

using TeltaNia.Common.Exceptions;

namespace TeltaNia.BRAVELIA.Data
{
    /// <summary>
    /// Unknown or null names give None instead of an exception.
    /// </summary>
    public static class PrimaryTargetOperationHelper
    {
        /// <summary>
        /// Converts the string representation of the name or numeric value of one or more enumerated
        ///  constants to an equivalent enumerated object.
        ///  A return value indicates whether the operation succeeded.
        /// </summary>
        public static PrimaryTargetOperation Parse(string _PrimaryTargetOperation)
        {
            try
            {
                // Case-insensitive, and numeric strings are accepted even when undefined.
                return (PrimaryTargetOperation)Enum.Parse(typeof(PrimaryTargetOperation), _PrimaryTargetOperation, true);
            }
            catch (ArgumentException)
            {
                // The trace line is written only when WriteErrorsToDefaultTraceLog is True,
                // ignoring case.
                if ((ConfigurationManager.AppSettings != null) &&
                    (ConfigurationManager.AppSettings["WriteErrorsToDefaultTraceLog"] != null) &&
                    (ConfigurationManager.AppSettings["WriteErrorsToDefaultTraceLog"].Equals("True", StringComparison.InvariantCultureIgnoreCase)))
                {
                    Trace.WriteLine("Unable to parse PrimaryTargetOperation: '" + _PrimaryTargetOperation + "'");
                }
                return PrimaryTargetOperation.None;
            }
        }

    }   // End Of Class
}       // End Of Namespace

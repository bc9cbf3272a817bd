using System;
using System.Configuration;      // ConfigurationManager
using System.Diagnostics;        // Trace

using TeltaNia.Common.Exceptions;


namespace TeltaNia.BRAVELIA.Data
{
    public class UserEnrollmentStatusHelper
    {
        /// <summary>
        /// Converts the string representation of the name or numeric value of one or more enumerated 
        ///  constants to an equivalent enumerated object.
        /// </summary>
        public static UserEnrollmentStatus Parse(string _UserEnrollmentStatusName)
        {
            UserEnrollmentStatus returnMe = UserEnrollmentStatus.Undefined;
            // Exact, case-sensitive match only; any other name returns Undefined. Null throws from
            // IsDefined.
            if (Enum.IsDefined(typeof(UserEnrollmentStatus), _UserEnrollmentStatusName) == true)
            {
                returnMe = (UserEnrollmentStatus)Enum.Parse(typeof(UserEnrollmentStatus), _UserEnrollmentStatusName);
            }
            else
            {
                // Tracing is off unless WriteErrorsToDefaultTraceLog is True.
                if ((ConfigurationManager.AppSettings != null) &&
                    (ConfigurationManager.AppSettings["WriteErrorsToDefaultTraceLog"] != null) &&
                    (ConfigurationManager.AppSettings["WriteErrorsToDefaultTraceLog"].Equals("True", StringComparison.InvariantCultureIgnoreCase)))
                {
                    Trace.WriteLine("Unable to parse UserEnrollmentStatus: '" + _UserEnrollmentStatusName + "'");
                }
            }
            return returnMe;
        }

    }   // End Of Class
}       // End Of Namespace

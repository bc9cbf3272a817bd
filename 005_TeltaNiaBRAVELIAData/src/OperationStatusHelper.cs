/*
 * Converts between OperationStatus values and their names. Parse returns Undefined for any string
 * that is not a defined name. It writes a trace line about the failure only when the app setting
 * WriteErrorsToDefaultTraceLog equals "True", in any letter case. ToString maps six members to
 * fixed names and leaves every other value to the enum's own ToString.
 */
using System;
using System.Diagnostics;
using System.Configuration;      // ConfigurationManager

using TeltaNia.BRAVELIA.Data;
using TeltaNia.Common.Exceptions;

namespace TeltaNia.BRAVELIA.Data
{
    public class OperationStatusHelper
    {
        /// <summary>
        /// Converts the string representation of the name or numeric value of one or more enumerated
        ///  constants to an equivalent enumerated object.
        ///  A return value indicates whether the operation succeeded.
        /// </summary>
        public static OperationStatus Parse(string _OperationStatusName)
        {
            OperationStatus returnMe = OperationStatus.Undefined;
            // Enum.IsDefined with a string matches member names exactly, case included. So
            // "success", or a numeric string such as "1", is not matched and yields Undefined. A
            // null argument makes IsDefined throw ArgumentNullException.
            if (Enum.IsDefined(typeof(OperationStatus), _OperationStatusName) == true)
            {
                returnMe = (OperationStatus)Enum.Parse(typeof(OperationStatus), _OperationStatusName, true);
            }
            else
            {
                // Each condition guards the next, so a missing settings collection or a missing
                // key skips the comparison and leaves tracing off instead of failing.
                if ((ConfigurationManager.AppSettings != null) &&
                    (ConfigurationManager.AppSettings["WriteErrorsToDefaultTraceLog"] != null) &&
                    (ConfigurationManager.AppSettings["WriteErrorsToDefaultTraceLog"].Equals("True", StringComparison.InvariantCultureIgnoreCase)))
                {
                    Trace.WriteLine("Unable to parse OperationStatus: '" + _OperationStatusName + "'");
                }
            }
            return returnMe;
        }

        public static string ToString(OperationStatus operationStatus)
        {
            string returnMe;
            switch (operationStatus)
            {
                case OperationStatus.Undefined:
                    returnMe = "Undefined";
                    break;
                case OperationStatus.Success:
                    returnMe = "Success";
                    break;
                case OperationStatus.Fail_Retry:
                    returnMe = "Fail_Retry";
                    break;
                case OperationStatus.Fail_Restart:
                    returnMe = "Fail_Restart";
                    break;
                case OperationStatus.Fail_Fatal:
                    returnMe = "Fail_Fatal";
                    break;
                case OperationStatus.Fail_Abort:
                    returnMe = "Fail_Abort";
                    break;

                default:
                    // Any other member comes back by its name; a value with no member, such as
                    // (OperationStatus)99, comes back as "99".
                    returnMe = operationStatus.ToString();
                    break;
            }

            return returnMe;
        }


    }   // End Of Class
}       // End Of Namespace

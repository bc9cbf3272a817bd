using System;
using System.Diagnostics;
using System.Configuration;      // ConfigurationManager

using TeltaNia.BRAVELIA.Data;
using TeltaNia.Common.Exceptions;


namespace TeltaNia.BRAVELIA.Data
{
    public class OperationStatusDetailsHelper
    {
        /// <summary>
        /// Converts the string representation of the name or numeric value of one or more enumerated
        ///  constants to an equivalent enumerated object.
        ///  
        /// </summary>
        public static OperationStatusDetails Parse(string _OperationStatusDetailsName)
        {
            OperationStatusDetails returnMe = OperationStatusDetails.Undefined;
            // The name must match a defined member exactly; anything else, including different
            // case, gives Undefined. A null name throws.
            if (Enum.IsDefined(typeof(OperationStatusDetails), _OperationStatusDetailsName) == true)
            {
                returnMe = (OperationStatusDetails)Enum.Parse(typeof(OperationStatusDetails), _OperationStatusDetailsName);
            }
            else
            {
                // The trace line is written only when the app setting is True.
                if ((ConfigurationManager.AppSettings != null) &&
                    (ConfigurationManager.AppSettings["WriteErrorsToDefaultTraceLog"] != null) &&
                    (ConfigurationManager.AppSettings["WriteErrorsToDefaultTraceLog"].Equals("True", StringComparison.InvariantCultureIgnoreCase)))
                {
                    Trace.WriteLine("Unable to parse OperationStatusDetails: '" + _OperationStatusDetailsName + "'");
                }
            }
            return returnMe;
        }

    }   // End Of Class
}       // End Of Namespace

using System;

using TeltaNia.Common.Exceptions;

namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    public static class AdditionalDataTypeHelper
    {
        /// <summary>
        /// Converts the string representation of the name or numeric value of one or more enumerated
        ///  constants to an equivalent enumerated object.
        /// </summary>
        public static AdditionalDataType Parse(string _AdditionalDataTypeName)
        {
            // Unknown names fall back to Default silently, with no trace. A null name throws from
            // IsDefined.
            AdditionalDataType returnMe = AdditionalDataType.Default;
            if (Enum.IsDefined(typeof(AdditionalDataType), _AdditionalDataTypeName))
            {
                returnMe = (AdditionalDataType)Enum.Parse(typeof(AdditionalDataType), _AdditionalDataTypeName);
            }
            return returnMe;
        }

    }   // End Of Class
}       // End Of Namespace

/*
 * Carries one OperationData string. BaseSerializableData, with this class as T, makes it
 * serializable to XML, encryptable and storable in the session.
 */
using System;
using System.Diagnostics;

using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Util;


namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    public class DPmwsDuoSecurityAuthenticationFC : BaseSerializableData<DPmwsDuoSecurityAuthenticationFC>, IBaseSerializableData
    {
        public DPmwsDuoSecurityAuthenticationFC()
        {
        }
        
        /// <summary>
        /// Null is never returned: the first read of a null field stores and returns an empty
        /// string.
        /// </summary>
        public String OperationData
        {
            [DebuggerStepThrough]
            get { return zOperationData ?? (zOperationData = String.Empty); }
            [DebuggerStepThrough]
            set { zOperationData = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String zOperationData;
    }   // End Of Class
}       // End Of Namespace

/*
 * Carries one OperationData string. Serialization, encryption and session storage come from
 * BaseSerializableData, with this class as T.
 */
using System;
using System.Diagnostics;

using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Util;


namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    public class DPmwsDuoSecurityAuthenticationProgressFS : BaseSerializableData<DPmwsDuoSecurityAuthenticationProgressFS>, IBaseSerializableData
    {
        public DPmwsDuoSecurityAuthenticationProgressFS()
        {
        }

        /// <summary>
        /// Reading a null field stores and returns an empty string, so the XML always has the
        /// element.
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

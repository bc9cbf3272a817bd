/*
 * Holds a retry flag and an OperationData string. BaseSerializableData, given this class as T,
 * handles XML serialization, encryption and the session key.
 */
using System;
using System.Diagnostics;

using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Util;


namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    public class DPmwsDuoSecurityAuthenticationProgressFC : BaseSerializableData<DPmwsDuoSecurityAuthenticationProgressFC>, IBaseSerializableData
    {
        public DPmwsDuoSecurityAuthenticationProgressFC()
        {
        }


        /// <summary>
        /// Defaults to false; being a public read/write property, it is written to and read from
        /// the XML.
        /// </summary>
        public bool IsRetry
        {
            [DebuggerStepThrough]
            get { return zIsRetry; }
            [DebuggerStepThrough]
            set { zIsRetry = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool zIsRetry;


        /// <summary>
        /// A null field is swapped for an empty string on read and kept, so no caller receives
        /// null.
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

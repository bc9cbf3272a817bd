/*
 * Carries a retry flag and an OperationData string. BaseSerializableData, with this class as T,
 * serializes both to XML, optionally encrypted, and keeps the object in the session.
 */
using System;
using System.Diagnostics;

using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Util;


namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    public class DPmwsDuoSecurityAuthenticationPreFC : BaseSerializableData<DPmwsDuoSecurityAuthenticationPreFC>, IBaseSerializableData
    {
        public DPmwsDuoSecurityAuthenticationPreFC()
        {
        }


        /// <summary>
        /// Starts as false; as a public read/write property it goes into the XML and comes back on
        /// deserialization.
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
        /// A null field reads as an empty string, which is then stored, so this never yields null.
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

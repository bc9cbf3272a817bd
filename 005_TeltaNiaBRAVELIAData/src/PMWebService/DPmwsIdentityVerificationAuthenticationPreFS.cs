/*
 * Holds a single OperationData string. BaseSerializableData, with this class as T, provides the
 * XML round trip, encryption and the session key.
 */
using System;
using System.Diagnostics;

using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Util;


namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    public class DPmwsIdentityVerificationAuthenticationPreFS : BaseSerializableData<DPmwsIdentityVerificationAuthenticationPreFS>, IBaseSerializableData
    {
        public DPmwsIdentityVerificationAuthenticationPreFS()
        {
        }
        /// <summary>
        /// The getter stores an empty string in place of null on first read, so callers never get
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

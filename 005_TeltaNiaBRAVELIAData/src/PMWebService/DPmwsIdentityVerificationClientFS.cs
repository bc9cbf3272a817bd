/*
 * Holds a single OperationData string. Serialization, encryption and session storage come from
 * BaseSerializableData, with this class passed as T.
 */
using System;
using System.Diagnostics;

using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Util;


namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    public class DPmwsIdentityVerificationClientFS : BaseSerializableData<DPmwsIdentityVerificationClientFS>, IBaseSerializableData
    {
        public DPmwsIdentityVerificationClientFS()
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

/*
 * Carries one OperationData string. XML serialization, encryption and the session key come from
 * BaseSerializableData, with this class as T.
 */
using System;
using System.Diagnostics;

using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Util;


namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    public class DPmwsIdentityVerificationClientPreFS : BaseSerializableData<DPmwsIdentityVerificationClientPreFS>, IBaseSerializableData
    {
        public DPmwsIdentityVerificationClientPreFS()
        {
        }
        /// <summary>
        /// The getter swaps a null field for an empty string and keeps it, so callers and the XML
        /// see "".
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

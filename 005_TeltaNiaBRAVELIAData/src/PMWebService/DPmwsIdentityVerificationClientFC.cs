/*
 * Carries one OperationData string. BaseSerializableData, given this class as T, serializes it,
 * encrypts it and keys it in the session.
 */
using System;
using System.Diagnostics;

using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Util;


namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    public class DPmwsIdentityVerificationClientFC : BaseSerializableData<DPmwsIdentityVerificationClientFC>, IBaseSerializableData
    {
        public DPmwsIdentityVerificationClientFC()
        {
        }
        /// <summary>
        /// A null field becomes an empty string on read and is kept, so the XML holds an empty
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

/*
 * Holds a single OperationData string. BaseSerializableData, given this class as T, provides
 * serialization, encryption and session storage.
 */
using System;
using System.Diagnostics;

using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Util;


namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    public class DPmwsIdentityVerificationClientProgressFC : BaseSerializableData<DPmwsIdentityVerificationClientProgressFC>, IBaseSerializableData
    {
        public DPmwsIdentityVerificationClientProgressFC()
        {
        }
        /// <summary>
        /// The first read of a null field stores an empty string, so null never leaves this
        /// property.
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

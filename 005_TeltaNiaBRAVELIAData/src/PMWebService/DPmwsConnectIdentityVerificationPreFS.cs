/*
 * Carries one OperationData string. Serialization, encryption and the session key all come from
 * BaseSerializableData, with this class as T.
 */
using System;
using System.Diagnostics;

using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Util;


namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    public class DPmwsConnectIdentityVerificationPreFS : BaseSerializableData<DPmwsConnectIdentityVerificationPreFS>, IBaseSerializableData
    {
        public DPmwsConnectIdentityVerificationPreFS()
        {
        }
        /// <summary>
        /// Reading a null field stores an empty string in its place, so the XML holds an empty
        /// element, not a missing one.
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

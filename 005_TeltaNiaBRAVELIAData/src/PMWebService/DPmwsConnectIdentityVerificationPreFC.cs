/*
 * Holds a retry flag and an OperationData string. BaseSerializableData, with this class as T,
 * serializes both as XML, optionally encrypted, and stores the object in the session.
 */
using System;
using System.Diagnostics;

using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Util;


namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    public class DPmwsConnectIdentityVerificationPreFC : BaseSerializableData<DPmwsConnectIdentityVerificationPreFC>, IBaseSerializableData
    {
        public DPmwsConnectIdentityVerificationPreFC()
        {
        }

        /// <summary>
        /// Defaults to false; as a public read/write property it is written to the XML and restored
        /// from it.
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
        /// A null field is replaced by an empty string on read and kept, so this never returns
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

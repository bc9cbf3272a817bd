/*
 * Holds a single OperationData string. Serialization, encryption and the session key come from
 * BaseSerializableData, with this class as its own T.
 */
using System;
using System.Diagnostics;

using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Util;


namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    public class DPmwsConnectIdentityVerificationProgressFS : BaseSerializableData<DPmwsConnectIdentityVerificationProgressFS>, IBaseSerializableData
    {
        public DPmwsConnectIdentityVerificationProgressFS()
        {
        }
        /// <summary>
        /// A null field becomes an empty string on the first read and stays so; setting null again
        /// repeats that.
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

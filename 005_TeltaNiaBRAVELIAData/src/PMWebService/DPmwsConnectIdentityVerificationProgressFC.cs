/*
 * Carries one OperationData string. BaseSerializableData, given this class as T, turns it into XML
 * or encrypted text and keeps it in the session.
 */
using System;
using System.Diagnostics;

using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Util;


namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    public class DPmwsConnectIdentityVerificationProgressFC : BaseSerializableData<DPmwsConnectIdentityVerificationProgressFC>, IBaseSerializableData
    {
        public DPmwsConnectIdentityVerificationProgressFC()
        {
        }
        /// <summary>
        /// The getter swaps a null field for an empty string and keeps it, so null never leaves
        /// this property.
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

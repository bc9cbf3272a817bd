/*
 * Carries a retry flag and an OperationData string. Both are serialized as XML through
 * BaseSerializableData, with this class as T, and may be encrypted or kept in the session.
 */
using System;
using System.Diagnostics;

using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Util;


namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    public class DPmwsIdentityVerificationAuthenticationPreFC : BaseSerializableData<DPmwsIdentityVerificationAuthenticationPreFC>, IBaseSerializableData
    {
        public DPmwsIdentityVerificationAuthenticationPreFC()
        {
        }

        /// <summary>
        /// Defaults to false; as a public read/write property it travels in the XML along with
        /// OperationData.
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
        /// A null field comes back as an empty string, which is stored, so this never yields null.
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

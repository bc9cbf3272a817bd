/*
 * Carries one OperationData string. Passing this class as T to BaseSerializableData makes the XML
 * round trip and the session key follow it.
 */
using System;
using System.Diagnostics;

using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Util;


namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    public class DPmwsIdentityVerificationClientProgressFS : BaseSerializableData<DPmwsIdentityVerificationClientProgressFS>, IBaseSerializableData
    {
        public DPmwsIdentityVerificationClientProgressFS()
        {
        }
        /// <summary>
        /// A null field is replaced by an empty string on read and kept; setting null again repeats
        /// that.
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

/*
 * Holds a single OperationData string. Passing this class as T lets BaseSerializableData serialize
 * it, encrypt it and key it in the session.
 */
using System;
using System.Diagnostics;

using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Util;


namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    public class DPmwsDuoSecurityAuthenticationFS : BaseSerializableData<DPmwsDuoSecurityAuthenticationFS>, IBaseSerializableData
    {
        public DPmwsDuoSecurityAuthenticationFS()
        {
        }

        /// <summary>
        /// The getter replaces a null field with an empty string and keeps it, so the XML gets an
        /// empty element.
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

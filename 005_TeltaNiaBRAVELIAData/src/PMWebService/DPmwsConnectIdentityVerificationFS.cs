/*
 * Holds a single OperationData string. Serialization and session storage come from
 * BaseSerializableData with this class as T, and XmlSerializer needs the public parameterless
 * constructor.
 */
using System;
using System.Diagnostics;

using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Util;


namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    public class DPmwsConnectIdentityVerificationFS : BaseSerializableData<DPmwsConnectIdentityVerificationFS>, IBaseSerializableData
    {
        public DPmwsConnectIdentityVerificationFS()
        {
        }
        /// <summary>
        /// The first read of a null field stores and returns an empty string, so the XML gets an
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

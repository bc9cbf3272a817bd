/*
 * Carries two strings, ConfigurationData and OperationData, both serialized through
 * BaseSerializableData with this class as T. Both getters hand back an empty string in place of
 * null.
 */
using System;
using System.Diagnostics;

using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Util;


namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    public class DPmwsDuoSecurityAuthenticationPreFS : BaseSerializableData<DPmwsDuoSecurityAuthenticationPreFS>, IBaseSerializableData
    {
        public DPmwsDuoSecurityAuthenticationPreFS()
        {
        }


        /// <summary>
        /// The first read of a null field stores an empty string, so callers and the XML see "" and
        /// never null.
        /// </summary>
        public String ConfigurationData
        {
            [DebuggerStepThrough]
            get { return zConfigurationData ?? (zConfigurationData = String.Empty); }
            [DebuggerStepThrough]
            set { zConfigurationData = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String zConfigurationData;

        /// <summary>
        /// The same empty-string rule applies as for ConfigurationData: a null field is replaced on
        /// read and kept.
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

/*
 * Response that adds three strings (status, status detail and status text) and an array of
 * IdentityVerificationAssignedUserData to the shared BasicDataOutFS fields. Unlike the sibling
 * response types, it has no Serializable or XmlType attribute, and none of its own members set an
 * XML name.
 */
using System;
using System.Diagnostics;
using TeltaNia.Crypto.Contract.Interface;
using TeltaNia.Common.Logging;

// ReSharper disable InconsistentNaming

namespace TeltaNia.BRAVELIA.Data.FromServer {
    public class DIdentityVerificationAssignedUserDataFS : BasicDataOutFS<DIdentityVerificationAssignedUserDataFS>,
        IBasicDataOutFS, IBaseSerializableData {

        /// <summary>
        /// These fields and the array start as null. Their properties create no default value and
        /// check nothing, so callers must handle null.
        /// </summary>
        private string zStatus;
        private string zStatusDetail;
        private string zStatusText;

        private IdentityVerificationAssignedUserData[] zAssignedUsers;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string Status {
            [DebuggerStepThrough] get { return zStatus; }
            [DebuggerStepThrough] set { zStatus = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string StatusDetail {
            [DebuggerStepThrough] get { return zStatusDetail; }
            [DebuggerStepThrough] set { zStatusDetail = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string StatusText {
            [DebuggerStepThrough] get { return zStatusText; }
            [DebuggerStepThrough] set { zStatusText = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IdentityVerificationAssignedUserData[] AssignedUsers {
            [DebuggerStepThrough] get { return zAssignedUsers; }
            [DebuggerStepThrough] set { zAssignedUsers = value; }
        }

        string IBaseSerializableData.Serialize(ICryptoEngine _CryptoEngine) {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}

/*
 * Holds a user name, a recovery key id and an extra data string, and derives from
 * BaseSerializableData over its own type. None of its getters returns null.
 */
using TeltaNia.BRAVELIA.Data.FromClient;
using System.Diagnostics;
using System.Security.Cryptography;

namespace TeltaNia.BRAVELIA.Data.Addon
{
    public class DBitLockerGetRecoveryKeyPreFC : BaseSerializableData<DBitLockerGetRecoveryKeyPreFC>, IBaseSerializableData
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zUsername;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zRecoveryKeyId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zAdditionalData;

        /// <summary>
        /// Username and RecoveryKeyId map null or empty to string.Empty on each read without
        /// writing to their fields. AdditionalData, in contrast, stores string.Empty into
        /// zAdditionalData the first time it reads null.
        /// </summary>
        public string Username { get => string.IsNullOrEmpty(zUsername) ? string.Empty : zUsername; set => zUsername = value; }
        public string RecoveryKeyId { get => string.IsNullOrEmpty(zRecoveryKeyId) ? string.Empty : zRecoveryKeyId; set => zRecoveryKeyId = value; }
        public string AdditionalData { get => zAdditionalData ?? (zAdditionalData = string.Empty); set => zAdditionalData = value; }
    }
}

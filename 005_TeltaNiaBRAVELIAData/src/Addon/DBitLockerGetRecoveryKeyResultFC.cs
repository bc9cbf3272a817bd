/*
 * Holds a user name, a recovery key id and an extra data string, and derives from
 * BaseSerializableData over its own type. No getter returns null.
 */
using TeltaNia.BRAVELIA.Data.FromClient;
using System.Diagnostics;
using System.Security.Cryptography;

namespace TeltaNia.BRAVELIA.Data.Addon
{
    public class DBitLockerGetRecoveryKeyResultFC : BaseSerializableData<DBitLockerGetRecoveryKeyResultFC>, IBaseSerializableData
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zUsername;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zRecoveryKeyId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zAdditionalData;

        public string Username { get => zUsername ?? (zUsername = string.Empty); set => zUsername = value; }
        /// <summary>
        /// Username and AdditionalData write string.Empty back into their fields when they read
        /// null. RecoveryKeyId only returns string.Empty and leaves zRecoveryKeyId as it was.
        /// </summary>
        public string RecoveryKeyId { get => string.IsNullOrEmpty(zRecoveryKeyId) ? string.Empty : zRecoveryKeyId; set => zRecoveryKeyId = value; }
        public string AdditionalData { get => zAdditionalData ?? (zAdditionalData = string.Empty); set => zAdditionalData = value; }
    }
}

/*
 * Holds a user name, a recovery key id and an extra data string, and derives from
 * BaseSerializableData over its own type. Its members and getter behaviour match
 * DBitLockerGetRecoveryKeyPreFC.
 */
using System.Diagnostics;
using System.Security.Cryptography;

namespace TeltaNia.BRAVELIA.Data.Addon
{
    public class DBitLockerGetRecoveryKeyResultPreFC : BaseSerializableData<DBitLockerGetRecoveryKeyResultPreFC>, IBaseSerializableData
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zUsername;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zRecoveryKeyId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zAdditionalData;

        /// <summary>
        /// Username and RecoveryKeyId return string.Empty for null or empty fields without storing
        /// it. Only AdditionalData writes string.Empty into its field.
        /// </summary>
        public string Username { get => string.IsNullOrEmpty(zUsername) ? string.Empty : zUsername; set => zUsername = value; }
        public string RecoveryKeyId { get => string.IsNullOrEmpty(zRecoveryKeyId) ? string.Empty : zRecoveryKeyId; set => zRecoveryKeyId = value; }
        public string AdditionalData { get => zAdditionalData ?? (zAdditionalData = string.Empty); set => zAdditionalData = value; }
    }
}

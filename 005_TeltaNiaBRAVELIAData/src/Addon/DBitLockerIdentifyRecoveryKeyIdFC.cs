/*
 * Holds a recovery key id and an extra data string, and derives from BaseSerializableData over its
 * own type. RecoveryKeyId reads null or empty as string.Empty without changing its field, while
 * AdditionalData stores string.Empty on its first null read.
 */
using System.Diagnostics;
using System.Security.Cryptography;

namespace TeltaNia.BRAVELIA.Data.Addon
{
    public class DBitLockerIdentifyRecoveryKeyIdFC : BaseSerializableData<DBitLockerIdentifyRecoveryKeyIdFC>, IBaseSerializableData
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zRecoveryKeyId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zAdditionalData;

        public string RecoveryKeyId { get => string.IsNullOrEmpty(zRecoveryKeyId) ? string.Empty : zRecoveryKeyId; set => zRecoveryKeyId = value; }
        public string AdditionalData { get => zAdditionalData ?? (zAdditionalData = string.Empty); set => zAdditionalData = value; }
    }
}

/*
 * Holds a user name and an extra data string, and derives from BaseSerializableData over its own
 * type. Username maps null or empty to string.Empty on each read without storing it, while
 * AdditionalData stores string.Empty into its field on the first null read.
 */
using System.Diagnostics;
using System.Security.Cryptography;

namespace TeltaNia.BRAVELIA.Data.Addon
{
    public class DBitLockerIdentifyRecoveryKeyIdPreFC : BaseSerializableData<DBitLockerIdentifyRecoveryKeyIdPreFC>, IBaseSerializableData
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zUsername;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zAdditionalData;

        public string Username { get => string.IsNullOrEmpty(zUsername) ? string.Empty : zUsername; set => zUsername = value; }
        public string AdditionalData { get => zAdditionalData ?? (zAdditionalData = string.Empty); set => zAdditionalData = value; }
    }
}

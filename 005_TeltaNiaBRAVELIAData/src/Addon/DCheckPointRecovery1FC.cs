/*
 * Holds a user name and an SMS flag, and derives from BaseSerializableData over its own type.
 * Username reads null or empty as string.Empty without storing it, and SendSms defaults to false.
 */
using System.Diagnostics;
using System.Reflection.Emit;
using System.Security.Cryptography;

namespace TeltaNia.BRAVELIA.Data.Addon
{
    public class DCheckPointRecovery1FC : BaseSerializableData<DCheckPointRecovery1FC>, IBaseSerializableData
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _username;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _sendSms;

        public string Username { get => string.IsNullOrEmpty(_username) ? string.Empty : _username; set => _username = value; }
        public bool SendSms { get => _sendSms; set => _sendSms = value; }
    }
}

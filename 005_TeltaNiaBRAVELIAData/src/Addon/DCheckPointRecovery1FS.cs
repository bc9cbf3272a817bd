/*
 * Carries a reply holding just an error code, and derives from BasicDataOutFS over its own type.
 * ErrorCode stores string.Empty into a null field on first read, so it never returns null.
 */
using TeltaNia.BRAVELIA.Data.FromServer;
using System.Diagnostics;
using System.Security.Cryptography;

namespace TeltaNia.BRAVELIA.Data.Addon
{
    public class DCheckPointRecovery1FS : BasicDataOutFS <DCheckPointRecovery1FS>, IBasicDataOutFS
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zErrorCode;

        public string ErrorCode { get => zErrorCode ?? (zErrorCode = string.Empty); set => zErrorCode = value; }
    }
}

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace TeltaNia.Common.Util
{
    /// <summary>
    /// Runs the code inside a using block as the given user: the constructor logs the user on
    /// interactively (so Windows caches the credentials) and impersonates; Dispose ends it. A
    /// failed logon throws a Win32Exception.
    /// </summary>
    internal sealed class Impersonation : IDisposable
    {
        private IntPtr zToken = IntPtr.Zero;
        private WindowsImpersonationContext zContext;

        internal Impersonation(string userName, string domain, string password)
        {
            if (!Advapi32Native.LogonUser(userName, domain, password, (int)Advapi32Native.LogonType.Interactive,
                    (int)Advapi32Native.LogonProvider.LOGON32_PROVIDER_DEFAULT, ref zToken))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            zContext = WindowsIdentity.Impersonate(zToken);
        }

        public void Dispose()
        {
            if (zContext != null)
            {
                zContext.Undo();
                zContext.Dispose();
                zContext = null;
            }
            if (zToken != IntPtr.Zero)
            {
                Advapi32Native.CloseHandle(zToken);
                zToken = IntPtr.Zero;
            }
        }
    }
}

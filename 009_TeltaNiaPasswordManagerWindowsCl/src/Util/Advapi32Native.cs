/*
 * Declares the native calls for checking a user name and password. LogonUser yields a token handle
 * that CloseHandle releases, and the enums supply its int arguments.
 */
using System;
using System.Runtime.InteropServices;

namespace TeltaNia.Common.Util
{
    /// <summary>
    /// advapi32/kernel32 declarations for logging a user on with a password.
    /// </summary>
    internal static class Advapi32Native
    {
        /// <summary>
        /// These values are passed to LogonUser as int, so they must keep their numbers.
        /// </summary>
        internal enum LogonType
        {
            Interactive = 2,
            Network = 3,
            Batch = 4,
            Service = 5,
            Unlock = 7,
            NetworkCleartext = 8,
            NewCredentials = 9
        }

        internal enum LogonProvider
        {
            LOGON32_PROVIDER_DEFAULT = 0,
            LOGON32_PROVIDER_WINNT35 = 1,
            LOGON32_PROVIDER_WINNT40 = 2,
            LOGON32_PROVIDER_WINNT50 = 3
        }

        /// <summary>
        /// Because SetLastError is set, the failure code after a false return can be read with
        /// Marshal.GetLastWin32Error. Any token written to phToken has to be released later with
        /// CloseHandle.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        internal static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, ref IntPtr phToken);

        [DllImport("kernel32.dll")]
        internal static extern uint GetLastError();

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool CloseHandle(IntPtr handle);
    }
}

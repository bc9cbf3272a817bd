/*
 * Mirrors the Win32 PROFILEINFO structure for interop, marshalling each string field as an LPTStr
 * character pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace TeltaNia.PasswordManager.WindowsClient.Common.Util {
    /// <summary>
    /// Struct fields are laid out sequentially by default, so their order must match the native
    /// layout.
    /// </summary>
    public struct ProfileInfo {
        public int dwSize;
        public int dwFlags;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string lpUserName;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string lpProfilePath;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string lpDefaultPath;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string lpServerName;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string lpPolicyPath;
        public IntPtr hProfile;
    }
}

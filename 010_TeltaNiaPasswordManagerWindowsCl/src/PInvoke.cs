namespace TeltaNia.PasswordManager.WindowsClient.CredentialProvider
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The LSA calls (secur32.dll) that look up an authentication package.
    /// </summary>
    internal static class PInvoke
    {
        /// <summary>
        /// The LSA_STRING structure: an ANSI string with its length in bytes, without the
        /// terminating zero.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct LSA_STRING
        {
            public ushort Length;
            public ushort MaximumLength;
            public IntPtr Buffer;
        }

        [DllImport("secur32.dll", SetLastError = false)]
        public static extern uint LsaConnectUntrusted(out IntPtr lsaHandle);

        [DllImport("secur32.dll", SetLastError = false)]
        public static extern uint LsaLookupAuthenticationPackage(IntPtr lsaHandle, ref LSA_STRING packageName, out uint authenticationPackage);

        [DllImport("secur32.dll", SetLastError = false)]
        public static extern uint LsaDeregisterLogonProcess(IntPtr lsaHandle);

        /// <summary>
        /// Holds an LSA_STRING over unmanaged memory that is freed on Dispose.
        /// </summary>
        public sealed class LsaStringWrapper : IDisposable
        {
            public LSA_STRING _string;

            public LsaStringWrapper(string value)
            {
                _string.Buffer = Marshal.StringToHGlobalAnsi(value);
                _string.Length = (ushort)value.Length;
                _string.MaximumLength = (ushort)(value.Length + 1);
            }

            public void Dispose()
            {
                if (_string.Buffer != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(_string.Buffer);
                    _string.Buffer = IntPtr.Zero;
                }
            }
        }
    }
}

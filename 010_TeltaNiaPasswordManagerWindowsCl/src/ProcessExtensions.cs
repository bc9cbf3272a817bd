/*
 * Finds the process that started a given one by asking ntdll for the process's basic information
 * and opening the process whose ID is stored there as the parent.
 */
namespace TeltaNia.PasswordManager.WindowsClient.CredentialProvider
{
    using System;
    using System.Diagnostics;
    using System.Runtime.InteropServices;

    internal static class ProcessExtensions
    {
        /// <summary>
        /// Every field is pointer-sized, so Marshal.SizeOf matches the native structure in both
        /// 32-bit and 64-bit processes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct PROCESS_BASIC_INFORMATION
        {
            public IntPtr ExitStatus;
            public IntPtr PebBaseAddress;
            public IntPtr AffinityMask;
            public IntPtr BasePriority;
            public IntPtr UniqueProcessId;
            public IntPtr InheritedFromUniqueProcessId;
        }

        [DllImport("ntdll.dll")]
        private static extern int NtQueryInformationProcess(IntPtr processHandle, int processInformationClass, ref PROCESS_BASIC_INFORMATION processInformation, int processInformationLength, out int returnLength);

        /// <summary>
        /// Returns the process that started this one, or null when it can't be read or has
        /// already exited.
        /// </summary>
        public static Process Parent(this Process process)
        {
            // Reading process.Handle throws for an exited process or for one this process may not
            // open; those failures, like any other, end in null.
            try
            {
                var information = new PROCESS_BASIC_INFORMATION();
                // Class 0 is ProcessBasicInformation.
                if (NtQueryInformationProcess(process.Handle, 0, ref information, Marshal.SizeOf(information), out _) != 0)
                {
                    // A nonzero NTSTATUS means the query failed.
                    return null;
                }

                // GetProcessById throws when no process with the parent's ID is running, which the
                // catch turns into null.
                return Process.GetProcessById(information.InheritedFromUniqueProcessId.ToInt32());
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}

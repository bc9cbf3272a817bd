/*
 * Declares the Windows MoveFileEx function and its flag values for calls from managed code.
 * CharSet.Unicode passes paths as UTF-16 to the wide version. The [Flags] attribute lets the
 * values be combined with the | operator.
 */
namespace TeltaNia.InstallerTools.FileDeleteFromProgramFiles
{
    using System;
    using System.Runtime.InteropServices;

    [Flags]
    enum MoveFileFlags
    {
        MOVEFILE_REPLACE_EXISTING = 0x00000001,
        MOVEFILE_COPY_ALLOWED = 0x00000002,
        MOVEFILE_DELAY_UNTIL_REBOOT = 0x00000004,
        MOVEFILE_WRITE_THROUGH = 0x00000008,
        MOVEFILE_CREATE_HARDLINK = 0x00000010,
        MOVEFILE_FAIL_IF_NOT_TRACKABLE = 0x00000020
    }

    public static class NativeMethods
    {
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        static internal extern bool MoveFileEx(string lpExistingFileName, string lpNewFileName, MoveFileFlags dwFlags);
    }
}

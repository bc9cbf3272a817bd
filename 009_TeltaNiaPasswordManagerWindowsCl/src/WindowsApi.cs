/*
 * Gathers the native calls and structures the Windows client uses for DPI awareness, display
 * modes, synthesized input, cursor position, thread desktops and UI language, and wraps a few of
 * them. Each language wrapper runs its kernel32 call through LanguageOrUICulture, which falls back
 * to the current UI culture's LCID when the library or entry point is missing. SetResolution reads
 * the current mode through EnumDisplaySettings, which sets dmSize first, then changes only the
 * pixel size and applies the result.
 */
using System;
using System.Runtime.InteropServices;

namespace TeltaNia.PasswordManager.WindowsClient.Common
{
    /// <summary>
    /// The user32, kernel32 and shcore declarations the client's windows and the text library
    /// use: DPI awareness, display modes, input simulation, cursor, desktop name and UI language.
    /// </summary>
    internal static class WindowsApi
    {
        /// <summary>
        /// The index that makes GetUserObjectInformation return the object's name, such as the name
        /// of the desktop that GetThreadDesktop gives for GetCurrentThreadId.
        /// </summary>
        internal const int UOI_NAME = 2;
        /// <summary>
        /// As the mode number, -1 makes EnumDisplaySettings return the mode in use instead of an
        /// entry of the mode list.
        /// </summary>
        private const int ENUM_CURRENT_SETTINGS = -1;
        /// <summary>
        /// These dmFields bits tell ChangeDisplaySettings which members to apply; SetResolution
        /// sets both, so 0x00080000 | 0x00100000 = 0x00180000.
        /// </summary>
        private const int DM_PELSWIDTH = 0x00080000;
        private const int DM_PELSHEIGHT = 0x00100000;

        internal enum DPI_AWARENESS
        {
            DPI_AWARENESS_INVALID = -1,
            DPI_AWARENESS_UNAWARE = 0,
            DPI_AWARENESS_SYSTEM_AWARE = 1,
            DPI_AWARENESS_PER_MONITOR_AWARE = 2
        }

        /// <summary>
        /// The type tag tells SendInput which member of InputUnion to read: 0 reads mi, 1 reads ki.
        /// </summary>
        internal enum InputType : uint
        {
            MOUSE = 0,
            KEYBOARD = 1,
            HARDWARE = 2
        }

        /// <summary>
        /// The flags combine: a left click in place is LEFTDOWN | LEFTUP = 0x0006, and with
        /// ABSOLUTE the dx and dy are read as screen coordinates normalized to 0..65535.
        /// </summary>
        [Flags]
        internal enum MOUSEEVENTF : uint
        {
            MOVE = 0x0001,
            LEFTDOWN = 0x0002,
            LEFTUP = 0x0004,
            RIGHTDOWN = 0x0008,
            RIGHTUP = 0x0010,
            ABSOLUTE = 0x8000
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct POINT
        {
            public int X;
            public int Y;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct MOUSEINPUT
        {
            public int dx;
            public int dy;
            public int mouseData;
            public MOUSEEVENTF dwFlags;
            public uint time;
            public UIntPtr dwExtraInfo;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct KEYBDINPUT
        {
            public ushort wVk;
            public ushort wScan;
            public uint dwFlags;
            public uint time;
            public UIntPtr dwExtraInfo;
        }

        /// <summary>
        /// Both members start at offset 0, so the union takes the size of the larger one and INPUT
        /// keeps the native size, which SendInput checks against cbSize.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        internal struct InputUnion
        {
            [FieldOffset(0)] public MOUSEINPUT mi;
            [FieldOffset(0)] public KEYBDINPUT ki;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct INPUT
        {
            public InputType type;
            public InputUnion U;
        }

        /// <summary>
        /// The ANSI DEVMODE layout: member order and widths must match the native one, since any
        /// shift moves every later field; the four ints after dmFields are the display variant of
        /// the native union.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal struct DEVICEMODE
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string dmDeviceName;
            public short dmSpecVersion;
            public short dmDriverVersion;
            public short dmSize;
            public short dmDriverExtra;
            public int dmFields;
            public int dmPositionX;
            public int dmPositionY;
            public int dmDisplayOrientation;
            public int dmDisplayFixedOutput;
            public short dmColor;
            public short dmDuplex;
            public short dmYResolution;
            public short dmTTOption;
            public short dmCollate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string dmFormName;
            public short dmLogPixels;
            public int dmBitsPerPel;
            public int dmPelsWidth;
            public int dmPelsHeight;
            public int dmDisplayFlags;
            public int dmDisplayFrequency;
            public int dmICMMethod;
            public int dmICMIntent;
            public int dmMediaType;
            public int dmDitherType;
            public int dmReserved1;
            public int dmReserved2;
            public int dmPanningWidth;
            public int dmPanningHeight;
        }

        [DllImport("shcore.dll")]
        internal static extern int GetProcessDpiAwareness(IntPtr hprocess, out DPI_AWARENESS value);

        /// <summary>
        /// The A entry points take ANSI strings and the ANSI structure, matching CharSet.Ansi on
        /// DEVICEMODE.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "EnumDisplaySettingsA", CharSet = CharSet.Ansi)]
        private static extern bool EnumDisplaySettingsNative(string deviceName, int modeNum, ref DEVICEMODE devMode);

        [DllImport("user32.dll", EntryPoint = "ChangeDisplaySettingsA", CharSet = CharSet.Ansi)]
        private static extern int ChangeDisplaySettings(ref DEVICEMODE devMode, int flags);

        [DllImport("user32.dll")]
        internal static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Returns false when nLength is too small, with the needed byte count in lpnLengthNeeded.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        internal static extern bool GetUserObjectInformation(IntPtr hObj, int nIndex, IntPtr pvInfo, int nLength, ref int lpnLengthNeeded);

        [DllImport("user32.dll")]
        internal static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// One INPUT is passed by ref, so nInputs is 1 and cbSize is Marshal.SizeOf of INPUT; the
        /// result counts the inputs inserted, 0 when blocked or failed.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        internal static extern uint SendInput(uint nInputs, ref INPUT pInputs, int cbSize);

        [DllImport("user32.dll")]
        internal static extern bool GetCursorPos(out POINT lpPoint);

        [DllImport("user32.dll")]
        internal static extern bool SetCursorPos(int x, int y);

        [DllImport("user32.dll")]
        internal static extern IntPtr GetThreadDesktop(uint dwThreadId);

        [DllImport("kernel32.dll")]
        internal static extern uint GetCurrentThreadId();

        [DllImport("kernel32.dll", EntryPoint = "GetThreadLocale")]
        private static extern ushort GetThreadLocaleNative();

        [DllImport("kernel32.dll", EntryPoint = "GetSystemDefaultUILanguage")]
        private static extern ushort GetSystemDefaultUILanguageNative();

        [DllImport("kernel32.dll", EntryPoint = "GetUserDefaultUILanguage")]
        private static extern ushort GetUserDefaultUILanguageNative();

        // Where kernel32 is absent (Mono), the language calls answer the current UI culture's LCID.
        internal static ushort GetThreadLocale()
        {
            return LanguageOrUICulture(GetThreadLocaleNative);
        }

        internal static ushort GetSystemDefaultUILanguage()
        {
            return LanguageOrUICulture(GetSystemDefaultUILanguageNative);
        }

        internal static ushort GetUserDefaultUILanguage()
        {
            return LanguageOrUICulture(GetUserDefaultUILanguageNative);
        }

        /// <summary>
        /// Only a missing DLL or entry point falls back; any other exception reaches the caller.
        /// The cast keeps the LCID's low 16 bits, its language ID: 0x00010407 becomes 0x0407.
        /// </summary>
        private static ushort LanguageOrUICulture(Func<ushort> language)
        {
            try
            {
                return language();
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return (ushort)System.Globalization.CultureInfo.CurrentUICulture.LCID;
            }
        }

        /// <summary>
        /// Enumerates the display modes; false past the last mode. dmSize is set as the call needs.
        /// </summary>
        internal static bool EnumDisplaySettings(string deviceName, int modeNum, ref DEVICEMODE devMode)
        {
            // Marshal.SizeOf gives the unmanaged size of DEVICEMODE, which the call reads from
            // dmSize to know which layout it was handed.
            devMode.dmSize = (short)Marshal.SizeOf(typeof(DEVICEMODE));
            return EnumDisplaySettingsNative(deviceName, modeNum, ref devMode);
        }

        /// <summary>
        /// Switches the primary display to the given width and height, keeping its other settings.
        /// </summary>
        internal static void SetResolution(int width, int height)
        {
            DEVICEMODE devMode = new DEVICEMODE();
            // When the current mode cannot be read, nothing is changed.
            if (EnumDisplaySettings(null, ENUM_CURRENT_SETTINGS, ref devMode))
            {
                devMode.dmPelsWidth = width;
                devMode.dmPelsHeight = height;
                // Only width and height are flagged, so just those two members of the copied mode
                // apply; for 1280 by 1024, dmPelsWidth 1280 and dmPelsHeight 1024 go in with the
                // 0x00180000 mask.
                devMode.dmFields = DM_PELSWIDTH | DM_PELSHEIGHT;
                // Flags 0 switches the mode dynamically for now, without storing it in the
                // registry.
                ChangeDisplaySettings(ref devMode, 0);
            }
        }
    }
}

// Stand-in for CefSharp (no registry serves it here): the enums that the project's browser handlers read and pass on.
using System;

namespace CefSharp
{
    public enum CefReturnValue { Cancel = 0, Continue = 1, ContinueAsync = 2 }

    public enum CefErrorCode
    {
        None = 0, Failed = -2, Aborted = -3, FileNotFound = -6, TimedOut = -7,
        ConnectionRefused = -102, NameNotResolved = -105, UnknownUrlScheme = -302,
        TooManyRedirects = -310, ContentDecodingFailed = -330,
        CertCommonNameInvalid = -200, CertAuthorityInvalid = -202
    }

    [Flags]
    public enum TransitionType : uint
    {
        LinkClicked = 0, Explicit = 1, Reload = 8,
        ForwardBack = 0x01000000, ServerRedirect = 0x80000000
    }

    public enum ResourceType
    {
        MainFrame = 0, Stylesheet = 2, Script, Image
    }

    [Flags]
    public enum UrlRequestFlags { }

    public enum UrlRequestStatus { Success = 1, Canceled = 3, Failed }

    public enum FilterStatus { Done = 1, Error }

    [Flags]
    public enum MediaAccessPermissionType { None = 0, AudioCapture = 1, VideoCapture = 2, DesktopAudioCapture = 4, DesktopVideoCapture = 8 }

    [Flags]
    public enum PermissionRequestType : uint
    {
        Notifications = 8192
    }

    public enum PermissionRequestResult { Accept = 0, Deny, Dismiss, Ignore }

    public enum CefMenuCommand
    {
        Back = 100, Forward = 101, Reload = 102,
        Print = 131, ViewSource = 132
    }

    [Flags]
    public enum CefEventFlags : uint
    {
        None = 0, ShiftDown = 2, ControlDown = 4, AltDown = 8
    }

    public enum CefFileDialogMode { }

    public enum CefFocusSource { FocusSourceSystem = 1 }

    public enum CefJsDialogType { Alert = 0 }

    public enum CefTerminationStatus { }

    public enum WindowOpenDisposition
    {
        NewPopup = 5
    }

    public enum KeyType { RawKeyDown = 0 }

    /// <summary>
    /// LogSeverity has no named members in this stub, unlike CefSharp's, so every value is the zero
    /// default. The same holds for the other empty enums here.
    /// </summary>
    public enum LogSeverity { }

    [Flags]
    public enum ContextMenuType { Page = 1 }

    [Flags]
    public enum ContextMenuMediaState { }

    [Flags]
    public enum ContextMenuEditState { }
}

namespace CefSharp.Enums
{
    [Flags]
    public enum DragOperationsMask : uint { Every = uint.MaxValue }

    public enum CursorType { }

    public enum ChannelLayout { }

    [Flags]
    public enum CertStatus { CommonNameInvalid = 1, AuthorityInvalid = 4 }
}

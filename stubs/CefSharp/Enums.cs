// Stand-in for CefSharp (no registry serves it here): the enums that the project's browser handlers read and pass on.
using System;

namespace CefSharp
{
    public enum CefReturnValue { Cancel = 0, Continue = 1, ContinueAsync = 2 }

    public enum CefErrorCode
    {
        None = 0, Failed = -2, Aborted = -3, InvalidArgument = -4, FileNotFound = -6, TimedOut = -7,
        ConnectionRefused = -102, NameNotResolved = -105, InvalidUrl = -300, UnknownUrlScheme = -302,
        InvalidResponse = -320, BlockedByResponse = -27, TooManyRedirects = -310, ContentDecodingFailed = -330,
        CertCommonNameInvalid = -200, CertDateInvalid = -201, CertAuthorityInvalid = -202
    }

    [Flags]
    public enum TransitionType : uint
    {
        LinkClicked = 0, Explicit = 1, AutoSubFrame = 3, ManualSubFrame = 4, FormSubmit = 7, Reload = 8,
        ForwardBack = 0x01000000, ClientRedirect = 0x40000000, ServerRedirect = 0x80000000
    }

    public enum ResourceType
    {
        MainFrame = 0, SubFrame, Stylesheet, Script, Image, FontResource, SubResource, Object, Media,
        Worker, SharedWorker, Prefetch, Favicon, Xhr, Ping, ServiceWorker, CspReport, PluginResource
    }

    [Flags]
    public enum UrlRequestFlags { None = 0, SkipCache = 1, OnlyFromCache = 2, DisableCache = 4, AllowStoredCredentials = 8, ReportUploadProgress = 16, NoDownloadData = 32, NoRetryOn5XX = 64, StopOnRedirect = 128 }

    public enum UrlRequestStatus { Unknown = 0, Success, IoPending, Canceled, Failed }

    public enum FilterStatus { NeedMoreData, Done, Error }

    [Flags]
    public enum MediaAccessPermissionType { None = 0, AudioCapture = 1, VideoCapture = 2, DesktopAudioCapture = 4, DesktopVideoCapture = 8 }

    [Flags]
    public enum PermissionRequestType : uint
    {
        None = 0, AccessibilityEvents = 1, ArSession = 2, CameraPanTiltZoom = 4, CameraStream = 8, Clipboard = 16,
        DiskQuota = 64, LocalFonts = 128, Geolocation = 256, IdleDetection = 512, MicStream = 1024, MidiSysex = 2048,
        MultipleDownloads = 4096, Notifications = 8192, ProtectedMediaIdentifier = 16384, RegisterProtocolHandler = 32768,
        StorageAccess = 65536, VrSession = 131072, WindowManagement = 262144
    }

    public enum PermissionRequestResult { Accept = 0, Deny, Dismiss, Ignore }

    public enum CefMenuCommand
    {
        NotFound = -1, Back = 100, Forward = 101, Reload = 102, ReloadNoCache = 103, StopLoad = 104,
        Undo = 110, Redo = 111, Cut = 112, Copy = 113, Paste = 114, Delete = 115, SelectAll = 116,
        Find = 130, Print = 131, ViewSource = 132, CustomFirst = 220, CustomLast = 250
    }

    [Flags]
    public enum CefEventFlags : uint
    {
        None = 0, CapsLockOn = 1, ShiftDown = 2, ControlDown = 4, AltDown = 8, LeftMouseButton = 16,
        MiddleMouseButton = 32, RightMouseButton = 64, CommandDown = 128, NumLockOn = 256, IsKeyPad = 512,
        IsLeft = 1024, IsRight = 2048, AltGrDown = 4096
    }

    public enum CefFileDialogMode { Open = 0, OpenMultiple, OpenFolder, Save }

    public enum CefFocusSource { FocusSourceNavigation = 0, FocusSourceSystem }

    public enum CefJsDialogType { Alert = 0, Confirm, Prompt }

    public enum CefTerminationStatus { AbnormalTermination = 0, ProcessWasKilled, ProcessCrashed, OutOfMemory }

    public enum WindowOpenDisposition
    {
        Unknown = 0, CurrentTab, SingletonTab, NewForegroundTab, NewBackgroundTab, NewPopup, NewWindow,
        SaveToDisk, OffTheRecord, IgnoreAction
    }

    public enum KeyType { RawKeyDown = 0, KeyDown, KeyUp, Char }

    public enum LogSeverity { Default = 0, Verbose = 1, Info = 2, Warning = 3, Error = 4, Fatal = 5, Disable = 99 }

    [Flags]
    public enum ContextMenuType { None = 0, Page = 1, Frame = 2, Link = 4, Media = 8, Selection = 16, Editable = 32 }

    [Flags]
    public enum ContextMenuMediaState { None = 0, Error = 1, Paused = 2, Muted = 4, Loop = 8, CanSave = 16, HasAudio = 32, CanToggleControls = 64, Controls = 128, CanPrint = 256, CanRotate = 512 }

    [Flags]
    public enum ContextMenuEditState { None = 0, CanUndo = 1, CanRedo = 2, CanCut = 4, CanCopy = 8, CanPaste = 16, CanDelete = 32, CanSelectAll = 64, CanTranslate = 128 }

    public enum MenuItemType { None = 0, Command, Check, Radio, Separator, SubMenu }
}

namespace CefSharp.Enums
{
    [Flags]
    public enum DragOperationsMask : uint { None = 0, Copy = 1, Link = 2, Generic = 4, Private = 8, Move = 16, Delete = 32, Every = uint.MaxValue }

    public enum CursorType { Pointer = 0, Cross, Hand, IBeam, Wait, Help, Custom = 42 }

    public enum ChannelLayout { LayoutNone = 0, LayoutUnsupported = 1, LayoutMono = 2, LayoutStereo = 3 }

    [Flags]
    public enum CertStatus { None = 0, CommonNameInvalid = 1, DateInvalid = 2, AuthorityInvalid = 4, Revoked = 64, Invalid = 128 }
}

// Stand-in for CefSharp (no registry serves it here): event args and plain data classes handed to the project's handlers.
using System;
using CefSharp.Enums;

namespace CefSharp
{
    public class LoadErrorEventArgs : EventArgs
    {
        public LoadErrorEventArgs(IBrowser browser, IFrame frame, CefErrorCode errorCode, string errorText, string failedUrl)
        { Browser = browser; Frame = frame; ErrorCode = errorCode; ErrorText = errorText; FailedUrl = failedUrl; }
        public IBrowser Browser { get; private set; }
        public IFrame Frame { get; private set; }
        public CefErrorCode ErrorCode { get; private set; }
        public string ErrorText { get; private set; }
        public string FailedUrl { get; private set; }
    }

    public class LoadingStateChangedEventArgs : EventArgs
    {
        public LoadingStateChangedEventArgs(IBrowser browser, bool canGoBack, bool canGoForward, bool isLoading)
        { Browser = browser; CanGoBack = canGoBack; CanGoForward = canGoForward; IsLoading = isLoading; CanReload = !isLoading; }
        public IBrowser Browser { get; private set; }
        public bool CanGoBack { get; private set; }
        public bool CanGoForward { get; private set; }
        public bool IsLoading { get; private set; }
        public bool CanReload { get; private set; }
    }

    public class FrameLoadStartEventArgs : EventArgs
    {
        public FrameLoadStartEventArgs(IFrame frame, TransitionType transitionType)
        { Frame = frame; Url = frame?.Url; TransitionType = transitionType; }
        public IFrame Frame { get; private set; }
        public string Url { get; private set; }
        public TransitionType TransitionType { get; private set; }
    }

    public class FrameLoadEndEventArgs : EventArgs
    {
        public FrameLoadEndEventArgs(IFrame frame, int httpStatusCode)
        { Frame = frame; Url = frame?.Url; HttpStatusCode = httpStatusCode; }
        public IFrame Frame { get; private set; }
        public string Url { get; private set; }
        public int HttpStatusCode { get; private set; }
    }

    public class AddressChangedEventArgs : EventArgs
    {
        public AddressChangedEventArgs(IBrowser browser, string address) { Browser = browser; Address = address; }
        public IBrowser Browser { get; private set; }
        public string Address { get; private set; }
    }

    public class TitleChangedEventArgs : EventArgs
    {
        public TitleChangedEventArgs(string title) { Title = title; }
        public string Title { get; private set; }
    }

    public class StatusMessageEventArgs : EventArgs
    {
        /// <summary>
        /// Unlike CefSharp's, which takes the browser and the message, no constructor sets Value
        /// here, so an instance always holds null.
        /// </summary>
        public string Value { get; private set; }
    }

    public class ConsoleMessageEventArgs : EventArgs
    {
        /// <summary>
        /// Unlike CefSharp's, this class has no constructor, so these stay at their defaults: null
        /// text, line zero and the zero LogSeverity.
        /// </summary>
        public LogSeverity Level { get; private set; }
        public string Message { get; private set; }
        public string Source { get; private set; }
        public int Line { get; private set; }
    }

    public class DownloadItem
    {
        public bool IsValid { get; set; }
        public bool IsInProgress { get; set; }
        public bool IsComplete { get; set; }
        public bool IsCancelled { get; set; }
        public long CurrentSpeed { get; set; }
        public int PercentComplete { get; set; }
        public long TotalBytes { get; set; }
        public long ReceivedBytes { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public string FullPath { get; set; }
        public int Id { get; set; }
        public string Url { get; set; }
        public string OriginalUrl { get; set; }
        public string SuggestedFileName { get; set; }
        public string ContentDisposition { get; set; }
        public string MimeType { get; set; }
    }

    public class JavascriptException
    {
        public string Message { get; set; }
        public string StackTrace { get; set; }
    }

    public class JavascriptBindingSettings
    {
        public bool JavascriptBindingApiEnabled { get; set; } = true;
        public string JavascriptBindingApiGlobalObjectName { get; set; }
        public bool LegacyBindingEnabled { get; set; }
        public bool AlwaysInterceptAsynchronously { get; set; }
    }

    /// <summary>
    /// Empty here. CefSharp's BindingOptions carries camel-case naming and binder settings.
    /// </summary>
    public class BindingOptions { }
}

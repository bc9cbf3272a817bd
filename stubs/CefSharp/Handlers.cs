// Stand-in for CefSharp (no registry serves it here): the handler base classes in CefSharp.Handler that the project's
// handlers derive from. Each implements its interface and forwards to a protected virtual method whose body is the
// browser's default decision, so an override that calls base gets the default. The methods the stand-in browser
// never calls are in no interface: they are there for the project's overrides.
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using CefSharp.Enums;
using CefSharp.Structs;

namespace CefSharp.Handler
{
    public class RequestHandler : IRequestHandler
    {
        bool IRequestHandler.OnBeforeBrowse(IWebBrowser w, IBrowser b, IFrame f, IRequest r, bool userGesture, bool isRedirect) => OnBeforeBrowse(w, b, f, r, userGesture, isRedirect);
        protected virtual bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect) => false;

        /// <summary>
        /// CefSharp calls this when a link is to open in another tab or window, and true cancels
        /// that navigation. Outside the interface here, an override's answer never takes effect.
        /// </summary>
        protected virtual bool OnOpenUrlFromTab(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string targetUrl, WindowOpenDisposition targetDisposition, bool userGesture) => false;

        IResourceRequestHandler IRequestHandler.GetResourceRequestHandler(IWebBrowser w, IBrowser b, IFrame f, IRequest r, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling)
            => GetResourceRequestHandler(w, b, f, r, isNavigation, isDownload, requestInitiator, ref disableDefaultHandling);
        protected virtual IResourceRequestHandler GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling) => null;

        bool IRequestHandler.GetAuthCredentials(IWebBrowser w, IBrowser b, string originUrl, bool isProxy, string host, int port, string realm, string scheme, IAuthCallback callback) => GetAuthCredentials(w, b, originUrl, isProxy, host, port, realm, scheme, callback);
        protected virtual bool GetAuthCredentials(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, bool isProxy, string host, int port, string realm, string scheme, IAuthCallback callback) => false;

        bool IRequestHandler.OnCertificateError(IWebBrowser w, IBrowser b, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback) => OnCertificateError(w, b, errorCode, requestUrl, sslInfo, callback);
        protected virtual bool OnCertificateError(IWebBrowser chromiumWebBrowser, IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback) => false;

        /// <summary>
        /// CefSharp asks this when a server requests a client certificate. No request here reaches
        /// it, so a certificate an override picks is never used.
        /// </summary>
        protected virtual bool OnSelectClientCertificate(IWebBrowser chromiumWebBrowser, IBrowser browser, bool isProxy, string host, int port, X509Certificate2Collection certificates, ISelectClientCertificateCallback callback) => false;

        void IRequestHandler.OnRenderViewReady(IWebBrowser w, IBrowser b) => OnRenderViewReady(w, b);
        protected virtual void OnRenderViewReady(IWebBrowser chromiumWebBrowser, IBrowser browser) { }

        /// <summary>
        /// In CefSharp this reports a crashed or killed render process. Nothing here calls it.
        /// </summary>
        protected virtual void OnRenderProcessTerminated(IWebBrowser chromiumWebBrowser, IBrowser browser, CefTerminationStatus status) { }

        void IRequestHandler.OnDocumentAvailableInMainFrame(IWebBrowser w, IBrowser b) => OnDocumentAvailableInMainFrame(w, b);
        protected virtual void OnDocumentAvailableInMainFrame(IWebBrowser chromiumWebBrowser, IBrowser browser) { }
    }

    public class ResourceRequestHandler : IResourceRequestHandler
    {
        /// <summary>
        /// CefSharp consults the returned filter before cookies are sent or saved. This stub never
        /// asks, so a filter returned by an override is ignored.
        /// </summary>
        protected virtual ICookieAccessFilter GetCookieAccessFilter(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request) => null;

        CefReturnValue IResourceRequestHandler.OnBeforeResourceLoad(IWebBrowser w, IBrowser b, IFrame f, IRequest r, IRequestCallback callback) => OnBeforeResourceLoad(w, b, f, r, callback);
        protected virtual CefReturnValue OnBeforeResourceLoad(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback) => CefReturnValue.Continue;

        IResourceHandler IResourceRequestHandler.GetResourceHandler(IWebBrowser w, IBrowser b, IFrame f, IRequest r) => GetResourceHandler(w, b, f, r);
        protected virtual IResourceHandler GetResourceHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request) => null;

        void IResourceRequestHandler.OnResourceRedirect(IWebBrowser w, IBrowser b, IFrame f, IRequest r, IResponse response, ref string newUrl) => OnResourceRedirect(w, b, f, r, response, ref newUrl);
        protected virtual void OnResourceRedirect(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response, ref string newUrl) { }

        bool IResourceRequestHandler.OnResourceResponse(IWebBrowser w, IBrowser b, IFrame f, IRequest r, IResponse response) => OnResourceResponse(w, b, f, r, response);
        protected virtual bool OnResourceResponse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response) => false;

        IResponseFilter IResourceRequestHandler.GetResourceResponseFilter(IWebBrowser w, IBrowser b, IFrame f, IRequest r, IResponse response) => GetResourceResponseFilter(w, b, f, r, response);
        protected virtual IResponseFilter GetResourceResponseFilter(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response) => null;

        void IResourceRequestHandler.OnResourceLoadComplete(IWebBrowser w, IBrowser b, IFrame f, IRequest r, IResponse response, UrlRequestStatus status, long receivedContentLength) => OnResourceLoadComplete(w, b, f, r, response, status, receivedContentLength);
        protected virtual void OnResourceLoadComplete(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response, UrlRequestStatus status, long receivedContentLength) { }

        bool IResourceRequestHandler.OnProtocolExecution(IWebBrowser w, IBrowser b, IFrame f, IRequest r) => OnProtocolExecution(w, b, f, r);
        protected virtual bool OnProtocolExecution(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request) => false;

        void IDisposable.Dispose() => Dispose();
        protected virtual void Dispose() { }
    }

    public class LifeSpanHandler : ILifeSpanHandler
    {
        bool ILifeSpanHandler.OnBeforePopup(IWebBrowser w, IBrowser b, IFrame f, string targetUrl, string targetFrameName, WindowOpenDisposition d, bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings, ref bool noJavascriptAccess, out IWebBrowser newBrowser)
            => OnBeforePopup(w, b, f, targetUrl, targetFrameName, d, userGesture, popupFeatures, windowInfo, browserSettings, ref noJavascriptAccess, out newBrowser);
        protected virtual bool OnBeforePopup(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string targetUrl, string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings, ref bool noJavascriptAccess, out IWebBrowser newBrowser)
        { newBrowser = null; return false; }

        void ILifeSpanHandler.OnAfterCreated(IWebBrowser w, IBrowser b) => OnAfterCreated(w, b);
        protected virtual void OnAfterCreated(IWebBrowser chromiumWebBrowser, IBrowser browser) { }

        bool ILifeSpanHandler.DoClose(IWebBrowser w, IBrowser b) => DoClose(w, b);
        protected virtual bool DoClose(IWebBrowser chromiumWebBrowser, IBrowser browser) => false;

        void ILifeSpanHandler.OnBeforeClose(IWebBrowser w, IBrowser b) => OnBeforeClose(w, b);
        protected virtual void OnBeforeClose(IWebBrowser chromiumWebBrowser, IBrowser browser) { }
    }

    public class LoadHandler : ILoadHandler
    {
        void ILoadHandler.OnLoadingStateChange(IWebBrowser w, LoadingStateChangedEventArgs a) => OnLoadingStateChange(w, a);
        protected virtual void OnLoadingStateChange(IWebBrowser chromiumWebBrowser, LoadingStateChangedEventArgs loadingStateChangedArgs) { }
        void ILoadHandler.OnFrameLoadStart(IWebBrowser w, FrameLoadStartEventArgs a) => OnFrameLoadStart(w, a);
        protected virtual void OnFrameLoadStart(IWebBrowser chromiumWebBrowser, FrameLoadStartEventArgs frameLoadStartArgs) { }
        void ILoadHandler.OnFrameLoadEnd(IWebBrowser w, FrameLoadEndEventArgs a) => OnFrameLoadEnd(w, a);
        protected virtual void OnFrameLoadEnd(IWebBrowser chromiumWebBrowser, FrameLoadEndEventArgs frameLoadEndArgs) { }
        void ILoadHandler.OnLoadError(IWebBrowser w, LoadErrorEventArgs a) => OnLoadError(w, a);
        protected virtual void OnLoadError(IWebBrowser chromiumWebBrowser, LoadErrorEventArgs loadErrorArgs) { }
    }

    public class DisplayHandler : IDisplayHandler
    {
        void IDisplayHandler.OnAddressChanged(IWebBrowser w, AddressChangedEventArgs a) => OnAddressChanged(w, a);
        protected virtual void OnAddressChanged(IWebBrowser chromiumWebBrowser, AddressChangedEventArgs addressChangedArgs) { }
        /// <summary>
        /// The auto-resize, cursor, favicon, fullscreen, tooltip, status and console methods left
        /// out of the interface here are IDisplayHandler members in CefSharp, which calls them as
        /// the page changes. This stub never does, so overrides of them do not run.
        /// </summary>
        protected virtual bool OnAutoResize(IWebBrowser chromiumWebBrowser, IBrowser browser, Size newSize) => false;
        protected virtual bool OnCursorChange(IWebBrowser chromiumWebBrowser, IBrowser browser, IntPtr cursor, CursorType type, CursorInfo customCursorInfo) => false;
        void IDisplayHandler.OnTitleChanged(IWebBrowser w, TitleChangedEventArgs a) => OnTitleChanged(w, a);
        protected virtual void OnTitleChanged(IWebBrowser chromiumWebBrowser, TitleChangedEventArgs titleChangedArgs) { }
        protected virtual void OnFaviconUrlChange(IWebBrowser chromiumWebBrowser, IBrowser browser, IList<string> urls) { }
        protected virtual void OnFullscreenModeChange(IWebBrowser chromiumWebBrowser, IBrowser browser, bool fullscreen) { }
        void IDisplayHandler.OnLoadingProgressChange(IWebBrowser w, IBrowser b, double progress) => OnLoadingProgressChange(w, b, progress);
        protected virtual void OnLoadingProgressChange(IWebBrowser chromiumWebBrowser, IBrowser browser, double progress) { }
        protected virtual bool OnTooltipChanged(IWebBrowser chromiumWebBrowser, ref string text) => false;
        protected virtual void OnStatusMessage(IWebBrowser chromiumWebBrowser, StatusMessageEventArgs statusMessageArgs) { }
        protected virtual bool OnConsoleMessage(IWebBrowser chromiumWebBrowser, ConsoleMessageEventArgs consoleMessageArgs) => false;
    }

    public class DownloadHandler : IDownloadHandler
    {
        bool IDownloadHandler.CanDownload(IWebBrowser w, IBrowser b, string url, string requestMethod) => CanDownload(w, b, url, requestMethod);
        protected virtual bool CanDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, string url, string requestMethod) => true;
        void IDownloadHandler.OnBeforeDownload(IWebBrowser w, IBrowser b, DownloadItem item, IBeforeDownloadCallback callback) => OnBeforeDownload(w, b, item, callback);
        protected virtual void OnBeforeDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback) { }
        void IDownloadHandler.OnDownloadUpdated(IWebBrowser w, IBrowser b, DownloadItem item, IDownloadItemCallback callback) => OnDownloadUpdated(w, b, item, callback);
        protected virtual void OnDownloadUpdated(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IDownloadItemCallback callback) { }
    }

    public class DialogHandler : IDialogHandler
    {
        bool IDialogHandler.OnFileDialog(IWebBrowser w, IBrowser b, CefFileDialogMode mode, string title, string defaultFilePath, List<string> acceptFilters, IFileDialogCallback callback) => OnFileDialog(w, b, mode, title, defaultFilePath, acceptFilters, callback);
        protected virtual bool OnFileDialog(IWebBrowser chromiumWebBrowser, IBrowser browser, CefFileDialogMode mode, string title, string defaultFilePath, List<string> acceptFilters, IFileDialogCallback callback) => false;
    }

    public class JsDialogHandler : IJsDialogHandler
    {
        bool IJsDialogHandler.OnJSDialog(IWebBrowser w, IBrowser b, string originUrl, CefJsDialogType dialogType, string messageText, string defaultPromptText, IJsDialogCallback callback, ref bool suppressMessage)
            => OnJSDialog(w, b, originUrl, dialogType, messageText, defaultPromptText, callback, ref suppressMessage);
        protected virtual bool OnJSDialog(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, CefJsDialogType dialogType, string messageText, string defaultPromptText, IJsDialogCallback callback, ref bool suppressMessage) => false;
        /// <summary>
        /// OnBeforeUnloadDialog and OnResetDialogState are IJsDialogHandler members in CefSharp.
        /// Here a page's beforeunload prompt never reaches an override.
        /// </summary>
        protected virtual bool OnBeforeUnloadDialog(IWebBrowser chromiumWebBrowser, IBrowser browser, string messageText, bool isReload, IJsDialogCallback callback) => false;
        protected virtual void OnResetDialogState(IWebBrowser chromiumWebBrowser, IBrowser browser) { }
        void IJsDialogHandler.OnDialogClosed(IWebBrowser w, IBrowser b) => OnDialogClosed(w, b);
        protected virtual void OnDialogClosed(IWebBrowser chromiumWebBrowser, IBrowser browser) { }
    }

    public class ContextMenuHandler : IContextMenuHandler
    {
        void IContextMenuHandler.OnBeforeContextMenu(IWebBrowser w, IBrowser b, IFrame f, IContextMenuParams p, IMenuModel model) => OnBeforeContextMenu(w, b, f, p, model);
        protected virtual void OnBeforeContextMenu(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model) { }
        bool IContextMenuHandler.OnContextMenuCommand(IWebBrowser w, IBrowser b, IFrame f, IContextMenuParams p, CefMenuCommand commandId, CefEventFlags eventFlags) => OnContextMenuCommand(w, b, f, p, commandId, eventFlags);
        protected virtual bool OnContextMenuCommand(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags) => false;
        void IContextMenuHandler.OnContextMenuDismissed(IWebBrowser w, IBrowser b, IFrame f) => OnContextMenuDismissed(w, b, f);
        protected virtual void OnContextMenuDismissed(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame) { }
        bool IContextMenuHandler.RunContextMenu(IWebBrowser w, IBrowser b, IFrame f, IContextMenuParams p, IMenuModel model, IRunContextMenuCallback callback) => RunContextMenu(w, b, f, p, model, callback);
        protected virtual bool RunContextMenu(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback) => false;
    }

    public class PermissionHandler : IPermissionHandler
    {
        bool IPermissionHandler.OnRequestMediaAccessPermission(IWebBrowser w, IBrowser b, IFrame f, string requestingOrigin, MediaAccessPermissionType requestedPermissions, IMediaAccessCallback callback) => OnRequestMediaAccessPermission(w, b, f, requestingOrigin, requestedPermissions, callback);
        protected virtual bool OnRequestMediaAccessPermission(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string requestingOrigin, MediaAccessPermissionType requestedPermissions, IMediaAccessCallback callback) => false;
        bool IPermissionHandler.OnShowPermissionPrompt(IWebBrowser w, IBrowser b, ulong promptId, string requestingOrigin, PermissionRequestType requestedPermissions, IPermissionPromptCallback callback) => OnShowPermissionPrompt(w, b, promptId, requestingOrigin, requestedPermissions, callback);
        protected virtual bool OnShowPermissionPrompt(IWebBrowser chromiumWebBrowser, IBrowser browser, ulong promptId, string requestingOrigin, PermissionRequestType requestedPermissions, IPermissionPromptCallback callback) => false;
        void IPermissionHandler.OnDismissPermissionPrompt(IWebBrowser w, IBrowser b, ulong promptId, PermissionRequestResult result) => OnDismissPermissionPrompt(w, b, promptId, result);
        protected virtual void OnDismissPermissionPrompt(IWebBrowser chromiumWebBrowser, IBrowser browser, ulong promptId, PermissionRequestResult result) { }
    }

    public class KeyboardHandler : IKeyboardHandler
    {
        bool IKeyboardHandler.OnPreKeyEvent(IWebBrowser w, IBrowser b, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey, ref bool isKeyboardShortcut) => OnPreKeyEvent(w, b, type, windowsKeyCode, nativeKeyCode, modifiers, isSystemKey, ref isKeyboardShortcut);
        protected virtual bool OnPreKeyEvent(IWebBrowser chromiumWebBrowser, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey, ref bool isKeyboardShortcut) => false;
        bool IKeyboardHandler.OnKeyEvent(IWebBrowser w, IBrowser b, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey) => OnKeyEvent(w, b, type, windowsKeyCode, nativeKeyCode, modifiers, isSystemKey);
        protected virtual bool OnKeyEvent(IWebBrowser chromiumWebBrowser, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey) => false;
    }

    public class FocusHandler : IFocusHandler
    {
        void IFocusHandler.OnGotFocus(IWebBrowser w, IBrowser b) => OnGotFocus(w, b);
        protected virtual void OnGotFocus(IWebBrowser chromiumWebBrowser, IBrowser browser) { }
        bool IFocusHandler.OnSetFocus(IWebBrowser w, IBrowser b, CefFocusSource source) => OnSetFocus(w, b, source);
        protected virtual bool OnSetFocus(IWebBrowser chromiumWebBrowser, IBrowser browser, CefFocusSource source) => false;
        /// <summary>
        /// CefSharp calls OnTakeFocus when focus is about to leave the browser, for example by
        /// tabbing past the last element. This stub never does.
        /// </summary>
        protected virtual void OnTakeFocus(IWebBrowser chromiumWebBrowser, IBrowser browser, bool next) { }
    }

    public class DragHandler : IDragHandler
    {
        bool IDragHandler.OnDragEnter(IWebBrowser w, IBrowser b, IDragData dragData, DragOperationsMask mask) => OnDragEnter(w, b, dragData, mask);
        protected virtual bool OnDragEnter(IWebBrowser chromiumWebBrowser, IBrowser browser, IDragData dragData, DragOperationsMask mask) => false;
        /// <summary>
        /// Never raised here, unlike in CefSharp, which reports the page's draggable app-region
        /// areas.
        /// </summary>
        protected virtual void OnDraggableRegionsChanged(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IList<DraggableRegion> regions) { }
    }

    public class FindHandler : IFindHandler
    {
        /// <summary>
        /// OnFindResult is not reached through IFindHandler here, so a search never reports its
        /// match count. CefSharp calls it with the count and the active match.
        /// </summary>
        protected virtual void OnFindResult(IWebBrowser chromiumWebBrowser, IBrowser browser, int identifier, int count, Rect selectionRect, int activeMatchOrdinal, bool finalUpdate) { }
    }

    public class AudioHandler : IAudioHandler
    {
        /// <summary>
        /// CefSharp calls GetAudioParameters before an audio stream starts and cancels the stream
        /// when it returns false. This stub raises none of the audio methods, so none of these
        /// overrides run.
        /// </summary>
        protected virtual bool GetAudioParameters(IWebBrowser chromiumWebBrowser, IBrowser browser, ref AudioParameters parameters) => false;
        protected virtual void OnAudioStreamStarted(IWebBrowser chromiumWebBrowser, IBrowser browser, AudioParameters parameters, int channels) { }
        protected virtual void OnAudioStreamPacket(IWebBrowser chromiumWebBrowser, IBrowser browser, IntPtr data, int noOfFrames, long pts) { }
        protected virtual void OnAudioStreamStopped(IWebBrowser chromiumWebBrowser, IBrowser browser) { }
        protected virtual void OnAudioStreamError(IWebBrowser chromiumWebBrowser, IBrowser browser, string errorMessage) { }
        public void Dispose() { Dispose(true); }
        protected virtual void Dispose(bool disposing) { }
    }
}

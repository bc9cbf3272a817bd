// Stand-in for CefSharp (no registry serves it here): the interfaces that the project's handlers implement,
// receive and read, written from those callers. The stand-in browser (WinForms/ChromiumWebBrowser.cs) calls them.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using CefSharp.Enums;
using CefSharp.Structs;

namespace CefSharp
{
    // ---- the browser, its host and frames ----
    public interface IChromiumWebBrowserBase : IDisposable
    {
        string Address { get; }
        bool IsBrowserInitialized { get; }
        bool IsLoading { get; }
        bool CanGoBack { get; }
        bool CanGoForward { get; }
        bool IsDisposed { get; }
        IRequestContext RequestContext { get; }
        void Load(string url);
        IBrowser GetBrowser();
        IRequestContext GetRequestContext();
        Task<double> GetZoomLevelAsync();
    }

    public interface IWebBrowser : IChromiumWebBrowserBase
    {
        IResourceRequestHandlerFactory ResourceRequestHandlerFactory { get; set; }
    }

    public interface IBrowser : IDisposable
    {
        int Identifier { get; }
        bool HasDocument { get; }
        bool IsLoading { get; }
        bool IsPopup { get; }
        bool IsValid { get; }
        bool IsDisposed { get; }
        bool CanGoBack { get; }
        bool CanGoForward { get; }
        IFrame MainFrame { get; }
        IFrame FocusedFrame { get; }
        IBrowserHost GetHost();
    }

    public interface IBrowserHost : IDisposable
    {
        /// <summary>
        /// Only RequestContext is declared, while CefSharp's IBrowserHost also covers zoom, focus,
        /// printing, find, dev tools and input events, so calls to those members will not compile
        /// against this stub.
        /// </summary>
        IRequestContext RequestContext { get; }
    }

    public interface IRequestContext
    {
        /// <summary>
        /// CefSharp's IRequestContext also provides scheme handler registration, cookie managers
        /// and more; only the preference and extension members are declared here.
        /// </summary>
        bool HasPreference(string name);
        IDictionary<string, object> GetAllPreferences(bool includeDefaults);
        bool CanSetPreference(string name);
        bool SetPreference(string name, object value, out string error);
        void GetExtensions(out IList<string> extensionIds);
    }

    public interface IFrame : IDisposable
    {
        long Identifier { get; }
        string Name { get; }
        string Url { get; }
        bool IsValid { get; }
        bool IsMain { get; }
        bool IsFocused { get; }
        bool IsDisposed { get; }
        IFrame Parent { get; }
        void LoadUrl(string url);
        Task<string> GetSourceAsync();
    }

    public interface IRequest
    {
        ulong Identifier { get; }
        string Url { get; set; }
        string Method { get; set; }
        string ReferrerUrl { get; }
        ResourceType ResourceType { get; }
        TransitionType TransitionType { get; }
        UrlRequestFlags Flags { get; set; }
        NameValueCollection Headers { get; set; }
        bool IsDisposed { get; }
        void SetHeaderByName(string name, string value, bool overwrite);
    }

    public interface IResponse
    {
        int StatusCode { get; set; }
        string StatusText { get; set; }
        string MimeType { get; set; }
        string Charset { get; set; }
        CefErrorCode ErrorCode { get; set; }
        NameValueCollection Headers { get; set; }
    }

    // ---- callbacks ----
    public interface ICallback : IDisposable { void Continue(); }
    public interface IRequestCallback : IDisposable { bool IsDisposed { get; } void Continue(bool allow); void Cancel(); }
    public interface IAuthCallback : IDisposable { bool IsDisposed { get; } void Continue(string username, string password); void Cancel(); }
    /// <summary>
    /// No Continue method is declared, unlike CefSharp's IJsDialogCallback, whose Continue answers
    /// the dialog with a success flag and optional user input.
    /// </summary>
    public interface IJsDialogCallback : IDisposable { bool IsDisposed { get; } }
    public interface IFileDialogCallback : IDisposable { bool IsDisposed { get; } void Cancel(); }
    public interface IBeforeDownloadCallback : IDisposable { bool IsDisposed { get; } void Continue(string downloadPath, bool showDialog); }
    public interface IDownloadItemCallback : IDisposable { bool IsDisposed { get; } void Cancel(); void Pause(); void Resume(); }
    public interface IRunContextMenuCallback : IDisposable { bool IsDisposed { get; } void Cancel(); }
    public interface IMediaAccessCallback : IDisposable { void Continue(MediaAccessPermissionType allowedPermissions); void Cancel(); }
    public interface IPermissionPromptCallback : IDisposable { void Continue(PermissionRequestResult result); }
    public interface ISelectClientCertificateCallback : IDisposable { bool IsDisposed { get; } void Select(X509Certificate2 selectedCert); }

    // ---- data handed to handlers ----
    public interface IContextMenuParams : IDisposable
    {
        int XCoord { get; }
        int YCoord { get; }
        ContextMenuType TypeFlags { get; }
        string LinkUrl { get; }
        string UnfilteredLinkUrl { get; }
        string SourceUrl { get; }
        bool HasImageContents { get; }
        string PageUrl { get; }
        string FrameUrl { get; }
        string FrameCharset { get; }
        string SelectionText { get; }
        ContextMenuMediaState MediaStateFlags { get; }
        ContextMenuEditState EditStateFlags { get; }
        bool IsEditable { get; }
        bool IsSpellCheckEnabled { get; }
        bool IsCustomMenu { get; }
    }

    /// <summary>
    /// Only Count and Clear exist here; CefSharp's IMenuModel also adds, removes and queries items,
    /// so context-menu code can do no more than empty the menu through this interface.
    /// </summary>
    public interface IMenuModel
    {
        int Count { get; }
        bool Clear();
    }

    public interface IDragData : IDisposable
    {
        bool IsDisposed { get; }
        bool IsLink { get; }
        bool IsFragment { get; }
        bool IsFile { get; }
        string LinkUrl { get; }
        string LinkTitle { get; }
        string LinkMetaData { get; }
        string FragmentText { get; }
        string FragmentHtml { get; }
        string FragmentBaseUrl { get; }
        string FileName { get; }
        IList<string> FileNames { get; }
        bool HasImage { get; }
        object Image { get; }
        Point ImageHotspot { get; }
    }

    public interface IPopupFeatures
    {
        int? X { get; }
        int? Y { get; }
        int? Width { get; }
        int? Height { get; }
        bool IsPopup { get; }
    }

    public interface IWindowInfo : IDisposable
    {
        int X { get; set; }
        int Y { get; set; }
        int Width { get; set; }
        int Height { get; set; }
        uint Style { get; set; }
        uint ExStyle { get; set; }
        string WindowName { get; set; }
        bool WindowlessRenderingEnabled { get; set; }
    }

    public interface IBrowserSettings : IDisposable { }

    public interface ISslInfo { CertStatus CertStatus { get; } X509Certificate2 X509Certificate { get; } }

    public interface IDomNode
    {
        string TagName { get; }
        IReadOnlyCollection<string> AttributeNames { get; }
    }

    public interface ICookieAccessFilter { }

    public interface IResponseFilter : IDisposable
    {
        bool InitFilter();
        FilterStatus Filter(Stream dataIn, out long dataInRead, Stream dataOut, out long dataOutWritten);
    }

    /// <summary>Serves one request in place of the network (stand-in shape: the browser calls Open, GetResponseHeaders and Read).</summary>
    public interface IResourceHandler : IDisposable
    {
        bool Open(IRequest request, out bool handleRequest, ICallback callback);
        void GetResponseHeaders(IResponse response, out long responseLength, out string redirectUrl);
        bool Read(Stream dataOut, out int bytesRead);
    }

    public interface ISchemeHandlerFactory
    {
        IResourceHandler Create(IBrowser browser, IFrame frame, string schemeName, IRequest request);
    }

    public interface IJavascriptObjectRepository : IDisposable
    {
        JavascriptBindingSettings Settings { get; }
        void Register(string name, object objectToBind, bool isAsync = false, BindingOptions options = null);
    }

    // ---- handler interfaces (the browser calls these; CefSharp.Handler base classes forward to protected virtuals) ----
    public interface IRequestHandler
    {
        /// <summary>
        /// CefSharp's IRequestHandler also declares OnOpenUrlFromTab, OnSelectClientCertificate and
        /// OnRenderProcessTerminated, among others; only these six are declared here.
        /// </summary>
        bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect);
        IResourceRequestHandler GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling);
        bool GetAuthCredentials(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, bool isProxy, string host, int port, string realm, string scheme, IAuthCallback callback);
        bool OnCertificateError(IWebBrowser chromiumWebBrowser, IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback);
        void OnRenderViewReady(IWebBrowser chromiumWebBrowser, IBrowser browser);
        void OnDocumentAvailableInMainFrame(IWebBrowser chromiumWebBrowser, IBrowser browser);
    }

    public interface IResourceRequestHandler : IDisposable
    {
        CefReturnValue OnBeforeResourceLoad(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback);
        IResourceHandler GetResourceHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request);
        void OnResourceRedirect(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response, ref string newUrl);
        bool OnResourceResponse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response);
        IResponseFilter GetResourceResponseFilter(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response);
        void OnResourceLoadComplete(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response, UrlRequestStatus status, long receivedContentLength);
        bool OnProtocolExecution(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request);
    }

    public interface IResourceRequestHandlerFactory
    {
        bool HasHandlers { get; }
        IResourceRequestHandler GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling);
    }

    public interface ILifeSpanHandler
    {
        bool OnBeforePopup(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string targetUrl, string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings, ref bool noJavascriptAccess, out IWebBrowser newBrowser);
        void OnAfterCreated(IWebBrowser chromiumWebBrowser, IBrowser browser);
        bool DoClose(IWebBrowser chromiumWebBrowser, IBrowser browser);
        void OnBeforeClose(IWebBrowser chromiumWebBrowser, IBrowser browser);
    }

    public interface ILoadHandler
    {
        void OnLoadingStateChange(IWebBrowser chromiumWebBrowser, LoadingStateChangedEventArgs loadingStateChangedArgs);
        void OnFrameLoadStart(IWebBrowser chromiumWebBrowser, FrameLoadStartEventArgs frameLoadStartArgs);
        void OnFrameLoadEnd(IWebBrowser chromiumWebBrowser, FrameLoadEndEventArgs frameLoadEndArgs);
        void OnLoadError(IWebBrowser chromiumWebBrowser, LoadErrorEventArgs loadErrorArgs);
    }

    public interface IDisplayHandler
    {
        /// <summary>
        /// CefSharp's IDisplayHandler also declares console-message, status, tooltip, favicon,
        /// fullscreen, auto-resize and cursor callbacks; this stub declares only address, title and
        /// progress.
        /// </summary>
        void OnAddressChanged(IWebBrowser chromiumWebBrowser, AddressChangedEventArgs addressChangedArgs);
        void OnTitleChanged(IWebBrowser chromiumWebBrowser, TitleChangedEventArgs titleChangedArgs);
        void OnLoadingProgressChange(IWebBrowser chromiumWebBrowser, IBrowser browser, double progress);
    }

    public interface IDownloadHandler
    {
        bool CanDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, string url, string requestMethod);
        void OnBeforeDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback);
        void OnDownloadUpdated(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IDownloadItemCallback callback);
    }

    public interface IDialogHandler
    {
        bool OnFileDialog(IWebBrowser chromiumWebBrowser, IBrowser browser, CefFileDialogMode mode, string title, string defaultFilePath, List<string> acceptFilters, IFileDialogCallback callback);
    }

    public interface IJsDialogHandler
    {
        /// <summary>
        /// CefSharp's IJsDialogHandler also declares OnBeforeUnloadDialog and OnResetDialogState,
        /// which this stub omits.
        /// </summary>
        bool OnJSDialog(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, CefJsDialogType dialogType, string messageText, string defaultPromptText, IJsDialogCallback callback, ref bool suppressMessage);
        void OnDialogClosed(IWebBrowser chromiumWebBrowser, IBrowser browser);
    }

    public interface IContextMenuHandler
    {
        void OnBeforeContextMenu(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model);
        bool OnContextMenuCommand(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags);
        void OnContextMenuDismissed(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame);
        bool RunContextMenu(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback);
    }

    public interface IPermissionHandler
    {
        bool OnRequestMediaAccessPermission(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string requestingOrigin, MediaAccessPermissionType requestedPermissions, IMediaAccessCallback callback);
        bool OnShowPermissionPrompt(IWebBrowser chromiumWebBrowser, IBrowser browser, ulong promptId, string requestingOrigin, PermissionRequestType requestedPermissions, IPermissionPromptCallback callback);
        void OnDismissPermissionPrompt(IWebBrowser chromiumWebBrowser, IBrowser browser, ulong promptId, PermissionRequestResult result);
    }

    public interface IKeyboardHandler
    {
        bool OnPreKeyEvent(IWebBrowser chromiumWebBrowser, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey, ref bool isKeyboardShortcut);
        bool OnKeyEvent(IWebBrowser chromiumWebBrowser, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey);
    }

    public interface IFocusHandler
    {
        /// <summary>
        /// CefSharp's IFocusHandler also declares OnTakeFocus; this stub declares only these two.
        /// </summary>
        void OnGotFocus(IWebBrowser chromiumWebBrowser, IBrowser browser);
        bool OnSetFocus(IWebBrowser chromiumWebBrowser, IBrowser browser, CefFocusSource source);
    }

    public interface IDragHandler
    {
        /// <summary>
        /// CefSharp's IDragHandler also declares OnDraggableRegionsChanged; only OnDragEnter is
        /// declared here.
        /// </summary>
        bool OnDragEnter(IWebBrowser chromiumWebBrowser, IBrowser browser, IDragData dragData, DragOperationsMask mask);
    }

    /// <summary>
    /// No members here, unlike CefSharp's IFindHandler, which declares OnFindResult for
    /// find-in-page results.
    /// </summary>
    public interface IFindHandler
    {
    }

    /// <summary>
    /// No members here, unlike CefSharp's IAudioHandler, which declares callbacks for audio stream
    /// parameters, start, packets, stop and errors.
    /// </summary>
    public interface IAudioHandler : IDisposable
    {
    }

    public interface IFrameHandler
    {
        void OnFrameAttached(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, bool reattached);
        void OnFrameCreated(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame);
        void OnFrameDetached(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame);
        void OnMainFrameChanged(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame oldFrame, IFrame newFrame);
    }

    public interface IRenderProcessMessageHandler
    {
        void OnContextCreated(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame);
        void OnContextReleased(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame);
    }
}

namespace CefSharp.RenderProcess
{
    /// <summary>A V8 context in the render process. The stand-in runs no JavaScript engine, so no implementation ships here.</summary>
    public interface IV8Context : IDisposable
    {
        bool Execute(string code, string scriptUrl, int startLine, out V8Exception exception);
    }

    public interface IRenderProcessHandler
    {
        void OnWebKitInitialized();
        void OnContextCreated(IBrowser browser, IFrame frame, IV8Context context);
        void OnContextReleased(IBrowser browser, IFrame frame, IV8Context context);
    }

    public class V8Exception
    {
        public V8Exception(string message) { Message = message; }
        public string Message { get; private set; }
    }
}

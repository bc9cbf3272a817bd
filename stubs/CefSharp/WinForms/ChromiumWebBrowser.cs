// Stand-in for CefSharp.WinForms.ChromiumWebBrowser (no registry serves CefSharp here, and no Chromium runs).
// A plain WinForms Control that draws nothing and runs no JavaScript. It loads a URL by fetching it over HTTP (or from
// a registered scheme factory, a resource handler, about:blank or file://) and calls the registered handlers in the
// order the browser does: request handler (OnBeforeBrowse, GetResourceRequestHandler), resource request handler
// (OnBeforeResourceLoad, GetResourceHandler, OnResourceRedirect, OnResourceResponse, GetResourceResponseFilter,
// OnResourceLoadComplete), download handler for attachments, load handler and display handler (loading state,
// address, load start, title, load end, load error), life span and frame handlers. Page-side requests that only a
// script or a user could make (popup, JS dialog, permission prompt, media access, drag, file dialog, context menu)
// come in through the methods in the region "Page and user actions".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CefSharp.Enums;
using CefSharp.Internals;

namespace CefSharp.WinForms
{
    public class LoadUrlAsyncResponse
    {
        public LoadUrlAsyncResponse(CefErrorCode errorCode) { ErrorCode = errorCode; }
        public CefErrorCode ErrorCode { get; private set; }
        public bool Success => ErrorCode == CefErrorCode.None;
    }

    public class ChromiumWebBrowser : Control, IWebBrowser
    {
        private readonly SemaphoreSlim navigationLock = new SemaphoreSlim(1, 1);
        private readonly List<string> history = new List<string>();
        private int historyIndex = -1;
        private readonly Internals.RequestContext requestContext = new Internals.RequestContext();
        private Browser browser;
        private string initialAddress;

        public ChromiumWebBrowser() : this(null) { }

        public ChromiumWebBrowser(string address)
        {
            initialAddress = address;
            JavascriptObjectRepository = new Internals.JavascriptObjectRepository();
            lock (Cef.Browsers) Cef.Browsers.Add(this);
        }

        #region Handlers
        public IRequestHandler RequestHandler { get; set; }
        public IResourceRequestHandlerFactory ResourceRequestHandlerFactory { get; set; }
        public ILifeSpanHandler LifeSpanHandler { get; set; }
        public ILoadHandler LoadHandler { get; set; }
        public IDisplayHandler DisplayHandler { get; set; }
        public IDownloadHandler DownloadHandler { get; set; }
        public IDialogHandler DialogHandler { get; set; }
        public IJsDialogHandler JsDialogHandler { get; set; }
        public IContextMenuHandler MenuHandler { get; set; }
        public IPermissionHandler PermissionHandler { get; set; }
        public IKeyboardHandler KeyboardHandler { get; set; }
        public IFocusHandler FocusHandler { get; set; }
        public IDragHandler DragHandler { get; set; }
        public IFindHandler FindHandler { get; set; }
        public IAudioHandler AudioHandler { get; set; }
        public IFrameHandler FrameHandler { get; set; }
        public IRenderProcessMessageHandler RenderProcessMessageHandler { get; set; }
        #endregion

        #region State and events
        public bool ActivateBrowserOnCreation { get; set; }
        public string Address { get; private set; }
        public string Title { get; private set; }
        public bool IsBrowserInitialized => browser != null;
        public bool IsLoading { get; private set; }
        public bool CanGoBack { get { lock (history) return historyIndex > 0; } }
        public bool CanGoForward { get { lock (history) return historyIndex >= 0 && historyIndex < history.Count - 1; } }
        public IRequestContext RequestContext => requestContext;
        public IJavascriptObjectRepository JavascriptObjectRepository { get; private set; }

        public event EventHandler IsBrowserInitializedChanged;
        public event EventHandler<LoadErrorEventArgs> LoadError;
        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;
        #endregion

        #region Browser life span
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            CreateBrowser();
            var address = initialAddress;
            initialAddress = null;
            if (!string.IsNullOrEmpty(address)) Load(address);
        }

        private void CreateBrowser()
        {
            lock (requestContext)
            {
                if (browser != null) return;
                browser = new Browser(new BrowserHost(requestContext), false);
                browser.MainFrameImpl.Navigate = url => Load(url);
            }
            var frame = browser.MainFrame;
            Call(() => IsBrowserInitializedChanged?.Invoke(this, EventArgs.Empty));
            Call(() => LifeSpanHandler?.OnAfterCreated(this, browser));
            Call(() => FrameHandler?.OnFrameCreated(this, browser, frame));
            Call(() => FrameHandler?.OnFrameAttached(this, browser, frame, false));
            Call(() => FrameHandler?.OnMainFrameChanged(this, browser, null, frame));
            Call(() => RequestHandler?.OnRenderViewReady(this, browser));
        }

        private void CloseBrowser()
        {
            var b = browser;
            if (b == null || b.IsDisposed) return;
            bool handled = false;
            Call(() => handled = LifeSpanHandler != null && LifeSpanHandler.DoClose(this, b));
            Call(() => FrameHandler?.OnFrameDetached(this, b, b.MainFrame));
            Call(() => LifeSpanHandler?.OnBeforeClose(this, b));
            b.Dispose();
            lock (Cef.Browsers) Cef.Browsers.Remove(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                CloseBrowser();
                lock (Cef.Browsers) Cef.Browsers.Remove(this);
            }
            base.Dispose(disposing);
        }

        public IBrowser GetBrowser() => browser;
        public IRequestContext GetRequestContext() => requestContext;
        /// <summary>
        /// GetZoomLevelAsync always gives 0.0 in this stub, unlike CefSharp, which reports the
        /// browser's current zoom level.
        /// </summary>
        public Task<double> GetZoomLevelAsync() => Task.FromResult(0.0);
        /// <summary>The stand-in runs no JavaScript engine: the script is not run.</summary>
        public void ExecuteScriptAsync(string script) { }
        #endregion

        #region Navigation
        public void Load(string url) { LoadUrlAsync(url); }

        /// <summary>Loads the URL on a worker thread, as the browser does; the task ends when loading has finished.</summary>
        public Task<LoadUrlAsyncResponse> LoadUrlAsync(string url) => Task.Run(() => Navigate(url, TransitionType.Explicit, false, true));

        public void Back() { Task.Run(() => MoveInHistory(-1)); }
        public void Forward() { Task.Run(() => MoveInHistory(1)); }
        /// <summary>
        /// The ignoreCache argument is ignored in this stub, which keeps no cache; in CefSharp,
        /// Reload(true) reloads without using the cache.
        /// </summary>
        public void Reload(bool ignoreCache = false) { var a = Address; if (a != null) Task.Run(() => Navigate(a, TransitionType.Reload, false, false)); }
        /// <summary>
        /// Stop does nothing in this stub, unlike CefSharp, where it stops the load in progress;
        /// here a running Navigate always goes on to its end.
        /// </summary>
        public void Stop() { }

        private LoadUrlAsyncResponse MoveInHistory(int step)
        {
            string url;
            lock (history)
            {
                var index = historyIndex + step;
                if (index < 0 || index >= history.Count) return new LoadUrlAsyncResponse(CefErrorCode.Failed);
                historyIndex = index;
                url = history[index];
            }
            return Navigate(url, TransitionType.ForwardBack, false, false);
        }

        private LoadUrlAsyncResponse Navigate(string url, TransitionType transition, bool userGesture, bool addToHistory)
        {
            navigationLock.Wait();
            try
            {
                CreateBrowser();
                var frame = browser.MainFrameImpl;
                var request = new Request(url, "GET", ResourceType.MainFrame, transition, frame.Url);

                bool cancel = false;
                Call(() => cancel = RequestHandler != null && RequestHandler.OnBeforeBrowse(this, browser, frame, request, userGesture, false));
                if (cancel)
                {
                    RaiseLoadError(frame, CefErrorCode.Aborted, "ERR_ABORTED", url);
                    return new LoadUrlAsyncResponse(CefErrorCode.Aborted);
                }

                SetLoading(true);
                try
                {
                    var result = Fetch(frame, request, true, userGesture);
                    if (result.IsDownload) return new LoadUrlAsyncResponse(CefErrorCode.Aborted);
                    if (result.Error != CefErrorCode.None)
                    {
                        RaiseLoadError(frame, result.Error, result.ErrorText, url);
                        return new LoadUrlAsyncResponse(result.Error);
                    }

                    // commit
                    if (browser.HasDocument) Call(() => RenderProcessMessageHandler?.OnContextReleased(this, browser, frame));
                    frame.Url = result.Url;
                    Address = result.Url;
                    if (addToHistory)
                    {
                        lock (history)
                        {
                            if (historyIndex < history.Count - 1) history.RemoveRange(historyIndex + 1, history.Count - historyIndex - 1);
                            history.Add(result.Url);
                            historyIndex = history.Count - 1;
                        }
                    }
                    browser.CanGoBack = CanGoBack; browser.CanGoForward = CanGoForward;
                    var addressArgs = new AddressChangedEventArgs(browser, result.Url);
                    Call(() => DisplayHandler?.OnAddressChanged(this, addressArgs));
                    var startArgs = new FrameLoadStartEventArgs(frame, transition);
                    Call(() => LoadHandler?.OnFrameLoadStart(this, startArgs));

                    frame.Source = result.Text;
                    browser.HasDocument = true;
                    Call(() => RenderProcessMessageHandler?.OnContextCreated(this, browser, frame));
                    Call(() => RequestHandler?.OnDocumentAvailableInMainFrame(this, browser));
                    // Progress is reported only as 0.5 here and as 1.0 after the subresources,
                    // unlike Chromium, which reports it as the page's resources arrive.
                    Call(() => DisplayHandler?.OnLoadingProgressChange(this, browser, 0.5));

                    var title = TitleOf(result);
                    if (title != Title)
                    {
                        Title = title;
                        var titleArgs = new TitleChangedEventArgs(title);
                        Call(() => DisplayHandler?.OnTitleChanged(this, titleArgs));
                    }

                    // Only img, script and stylesheet link tags with a quoted, non-data URL are
                    // fetched in this stub, one after another, and their bodies are dropped;
                    // Chromium also loads what scripts and stylesheets ask for and runs the
                    // scripts.
                    foreach (var sub in SubResources(result))
                    {
                        Fetch(frame, new Request(sub.Item1, "GET", sub.Item2, TransitionType.LinkClicked, result.Url), false, false);
                    }

                    Call(() => DisplayHandler?.OnLoadingProgressChange(this, browser, 1.0));
                    var endArgs = new FrameLoadEndEventArgs(frame, result.Response?.StatusCode ?? 0);
                    Call(() => LoadHandler?.OnFrameLoadEnd(this, endArgs));
                    return new LoadUrlAsyncResponse(CefErrorCode.None);
                }
                finally
                {
                    SetLoading(false);
                }
            }
            finally
            {
                navigationLock.Release();
            }
        }

        private void SetLoading(bool loading)
        {
            IsLoading = loading;
            browser.IsLoading = loading;
            var args = new LoadingStateChangedEventArgs(browser, CanGoBack, CanGoForward, loading);
            Call(() => LoadHandler?.OnLoadingStateChange(this, args));
            Call(() => LoadingStateChanged?.Invoke(this, args));
        }

        private void RaiseLoadError(IFrame frame, CefErrorCode code, string text, string url)
        {
            var args = new LoadErrorEventArgs(browser, frame, code, text, url);
            Call(() => LoadHandler?.OnLoadError(this, args));
            Call(() => LoadError?.Invoke(this, args));
        }

        private static string TitleOf(FetchResult result)
        {
            var m = Regex.Match(result.Text ?? "", @"<title[^>]*>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value.Trim()) : result.Url;
        }

        private static IEnumerable<Tuple<string, ResourceType>> SubResources(FetchResult result)
        {
            var list = new List<Tuple<string, ResourceType>>();
            if (string.IsNullOrEmpty(result.Text) || result.Response?.MimeType == null || !result.Response.MimeType.StartsWith("text/html", StringComparison.OrdinalIgnoreCase)) return list;
            Uri.TryCreate(result.Url, UriKind.Absolute, out Uri baseUri);
            foreach (Match tag in Regex.Matches(result.Text, @"<(img|script|link)\b[^>]*>", RegexOptions.IgnoreCase))
            {
                var name = tag.Groups[1].Value.ToLowerInvariant();
                var attr = name == "link" ? "href" : "src";
                if (name == "link" && !Regex.IsMatch(tag.Value, @"\brel\s*=\s*[""']?stylesheet", RegexOptions.IgnoreCase)) continue;
                var value = Regex.Match(tag.Value, @"\b" + attr + @"\s*=\s*[""']([^""']+)[""']", RegexOptions.IgnoreCase);
                if (!value.Success || value.Groups[1].Value.StartsWith("data:", StringComparison.OrdinalIgnoreCase)) continue;
                Uri target;
                if (baseUri != null ? !Uri.TryCreate(baseUri, WebUtility.HtmlDecode(value.Groups[1].Value), out target) : !Uri.TryCreate(value.Groups[1].Value, UriKind.Absolute, out target)) continue;
                list.Add(Tuple.Create(target.AbsoluteUri, name == "img" ? ResourceType.Image : name == "script" ? ResourceType.Script : ResourceType.Stylesheet));
            }
            return list;
        }
        #endregion

        #region Fetching one request through the handlers
        private sealed class FetchResult
        {
            public CefErrorCode Error;
            public string ErrorText;
            public string Url;
            public IResponse Response;
            public byte[] Body = new byte[0];
            public bool IsDownload;
            public string Text => Body == null ? "" : Encoding.UTF8.GetString(Body);
        }

        private FetchResult Fail(CefErrorCode code, string url, IResponse response = null)
            => new FetchResult() { Error = code, ErrorText = "ERR_" + code.ToString().ToUpperInvariant(), Url = url, Response = response };

        private FetchResult Fetch(IFrame frame, IRequest request, bool isNavigation, bool userGesture)
        {
            bool disableDefaultHandling = false;
            IResourceRequestHandler handler = null;
            Call(() => handler = RequestHandler?.GetResourceRequestHandler(this, browser, frame, request, isNavigation, false, frame.Url, ref disableDefaultHandling));
            if (handler == null && ResourceRequestHandlerFactory != null && ResourceRequestHandlerFactory.HasHandlers)
            {
                Call(() => handler = ResourceRequestHandlerFactory.GetResourceRequestHandler(this, browser, frame, request, isNavigation, false, frame.Url, ref disableDefaultHandling));
            }
            var response = new Response();
            try
            {
                for (int attempt = 0; attempt < 20; attempt++)
                {
                    if (handler != null)
                    {
                        var callback = new Callback();
                        var decision = CefReturnValue.Cancel;
                        Call(() => decision = handler.OnBeforeResourceLoad(this, browser, frame, request, callback));
                        bool go = decision == CefReturnValue.Continue || (decision == CefReturnValue.ContinueAsync && callback.Wait());
                        if (!go)
                        {
                            response.ErrorCode = CefErrorCode.Aborted;
                            Call(() => handler.OnResourceLoadComplete(this, browser, frame, request, response, UrlRequestStatus.Canceled, 0));
                            return Fail(CefErrorCode.Aborted, request.Url, response);
                        }
                    }

                    response = new Response();
                    byte[] body;
                    string redirectUrl;
                    var error = Load(frame, request, handler, response, out body, out redirectUrl);
                    if (error != CefErrorCode.None)
                    {
                        response.ErrorCode = error;
                        if (handler != null) Call(() => handler.OnResourceLoadComplete(this, browser, frame, request, response, error == CefErrorCode.Aborted ? UrlRequestStatus.Canceled : UrlRequestStatus.Failed, 0));
                        return Fail(error, request.Url, response);
                    }

                    if (!string.IsNullOrEmpty(redirectUrl))
                    {
                        var newUrl = redirectUrl;
                        if (handler != null) Call(() => handler.OnResourceRedirect(this, browser, frame, request, response, ref newUrl));
                        var redirected = new Request(newUrl, request.Method, request.ResourceType, request.TransitionType | TransitionType.ServerRedirect, request.ReferrerUrl) { Headers = request.Headers };
                        if (isNavigation)
                        {
                            bool cancel = false;
                            Call(() => cancel = RequestHandler != null && RequestHandler.OnBeforeBrowse(this, browser, frame, redirected, userGesture, true));
                            if (cancel) return Fail(CefErrorCode.Aborted, newUrl, response);
                        }
                        request = redirected;
                        continue;
                    }

                    if (handler != null)
                    {
                        bool restart = false;
                        var current = request;
                        Call(() => restart = handler.OnResourceResponse(this, browser, frame, current, response));
                        if (restart) continue;

                        IResponseFilter filter = null;
                        Call(() => filter = handler.GetResourceResponseFilter(this, browser, frame, current, response));
                        if (filter != null)
                        {
                            if (!RunFilter(filter, ref body))
                            {
                                response.ErrorCode = CefErrorCode.ContentDecodingFailed;
                                Call(() => handler.OnResourceLoadComplete(this, browser, frame, current, response, UrlRequestStatus.Failed, 0));
                                return Fail(CefErrorCode.ContentDecodingFailed, current.Url, response);
                            }
                        }
                    }

                    if (isNavigation && IsAttachment(response))
                    {
                        Download(request, response, body);
                        if (handler != null) Call(() => handler.OnResourceLoadComplete(this, browser, frame, request, response, UrlRequestStatus.Success, body.Length));
                        return new FetchResult() { Url = request.Url, Response = response, Body = body, IsDownload = true };
                    }

                    if (handler != null) { var current = request; var length = body.Length; Call(() => handler.OnResourceLoadComplete(this, browser, frame, current, response, UrlRequestStatus.Success, length)); }
                    return new FetchResult() { Url = request.Url, Response = response, Body = body };
                }
                return Fail(CefErrorCode.TooManyRedirects, request.Url, response);
            }
            finally
            {
                if (handler != null) Call(() => handler.Dispose());
            }
        }

        /// <summary>Reads the response: a resource handler, a registered scheme factory, about:, file: or HTTP(S).</summary>
        private CefErrorCode Load(IFrame frame, IRequest request, IResourceRequestHandler handler, IResponse response, out byte[] body, out string redirectUrl)
        {
            body = new byte[0];
            redirectUrl = null;
            var scheme = request.Url.Contains(":") ? request.Url.Substring(0, request.Url.IndexOf(':')) : "";

            IResourceHandler resourceHandler = null;
            if (handler != null) Call(() => resourceHandler = handler.GetResourceHandler(this, browser, frame, request));
            if (resourceHandler == null)
            {
                var factory = Cef.GetSchemeHandlerFactory(scheme);
                if (factory != null) Call(() => resourceHandler = factory.Create(browser, frame, scheme, request));
            }
            if (resourceHandler != null)
            {
                try { return ReadFromHandler(resourceHandler, request, response, out body, out redirectUrl); }
                finally { resourceHandler.Dispose(); }
            }

            if (scheme.Equals("about", StringComparison.OrdinalIgnoreCase))
            {
                response.StatusCode = 200; response.StatusText = "OK"; response.MimeType = "text/html";
                return CefErrorCode.None;
            }
            if (scheme.Equals("file", StringComparison.OrdinalIgnoreCase))
            {
                var path = new Uri(request.Url).LocalPath;
                if (!File.Exists(path)) return CefErrorCode.FileNotFound;
                body = File.ReadAllBytes(path);
                response.StatusCode = 200; response.StatusText = "OK";
                response.MimeType = Cef.GetMimeType(Path.GetExtension(path)) ?? "application/octet-stream";
                return CefErrorCode.None;
            }
            if (scheme.Equals("http", StringComparison.OrdinalIgnoreCase) || scheme.Equals("https", StringComparison.OrdinalIgnoreCase))
            {
                return FetchHttp(request, response, out body, out redirectUrl);
            }
            bool handled = false;
            // This stub drops the result of OnProtocolExecution and always fails the load with
            // UnknownUrlScheme; in CefSharp, returning true lets the operating system's protocol
            // handler open the URL.
            if (handler != null) Call(() => handled = handler.OnProtocolExecution(this, browser, frame, request));
            return CefErrorCode.UnknownUrlScheme;
        }

        private static CefErrorCode ReadFromHandler(IResourceHandler resourceHandler, IRequest request, IResponse response, out byte[] body, out string redirectUrl)
        {
            body = new byte[0];
            redirectUrl = null;
            var callback = new Callback();
            bool handleRequest;
            if (!resourceHandler.Open(request, out handleRequest, callback)) return CefErrorCode.Aborted;
            if (!handleRequest && !callback.Wait()) return CefErrorCode.Aborted;
            long length;
            resourceHandler.GetResponseHeaders(response, out length, out redirectUrl);
            using (var data = new MemoryStream())
            {
                int read;
                while (resourceHandler.Read(data, out read) && read > 0) { }
                body = data.ToArray();
            }
            return CefErrorCode.None;
        }

        private CefErrorCode FetchHttp(IRequest request, IResponse response, out byte[] body, out string redirectUrl)
        {
            body = new byte[0];
            redirectUrl = null;
            var uri = new Uri(request.Url);
            string authorization = null;
            for (int attempt = 0; attempt < 2; attempt++)
            {
                var web = (HttpWebRequest)WebRequest.Create(uri);
                web.Method = request.Method ?? "GET";
                web.AllowAutoRedirect = false;
                web.Timeout = 30000;
                web.Proxy = ProxyFor(uri);
                var userAgent = request.Headers["User-Agent"];
                if (!string.IsNullOrEmpty(userAgent)) web.UserAgent = userAgent;
                if (!string.IsNullOrEmpty(request.ReferrerUrl) && Uri.IsWellFormedUriString(request.ReferrerUrl, UriKind.Absolute)) web.Referer = request.ReferrerUrl;
                foreach (string key in request.Headers.AllKeys)
                {
                    if (key.Equals("User-Agent", StringComparison.OrdinalIgnoreCase) || key.Equals("Referer", StringComparison.OrdinalIgnoreCase)) continue;
                    if (key.Equals("Accept", StringComparison.OrdinalIgnoreCase)) { web.Accept = request.Headers[key]; continue; }
                    if (key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) { web.ContentType = request.Headers[key]; continue; }
                    try { web.Headers[key] = request.Headers[key]; } catch (ArgumentException) { }
                }
                if (authorization != null) web.Headers[HttpRequestHeader.Authorization] = authorization;
                var certificateError = CefErrorCode.None;
                web.ServerCertificateValidationCallback = (sender, certificate, chain, errors) =>
                {
                    if (errors == SslPolicyErrors.None) return true;
                    // Any certificate error other than a name mismatch is reported as
                    // CertAuthorityInvalid in this stub, while Chromium has other codes too, such
                    // as CertDateInvalid for an expired certificate.
                    certificateError = (errors & SslPolicyErrors.RemoteCertificateNameMismatch) != 0 ? CefErrorCode.CertCommonNameInvalid : CefErrorCode.CertAuthorityInvalid;
                    var callback = new Callback();
                    bool handled = false;
                    var status = certificateError == CefErrorCode.CertCommonNameInvalid ? CertStatus.CommonNameInvalid : CertStatus.AuthorityInvalid;
                    var sslInfo = new SslInfo(status, certificate == null ? null : new X509Certificate2(certificate));
                    Call(() => handled = RequestHandler != null && RequestHandler.OnCertificateError(this, browser, certificateError, request.Url, sslInfo, callback));
                    var allow = handled && callback.Wait() && callback.Values.Length > 0 && (bool)callback.Values[0];
                    if (allow) certificateError = CefErrorCode.None;
                    return allow;
                };

                HttpWebResponse web2;
                try
                {
                    web2 = (HttpWebResponse)web.GetResponse();
                }
                catch (WebException ex) when (ex.Response is HttpWebResponse)
                {
                    web2 = (HttpWebResponse)ex.Response;
                }
                catch (WebException ex)
                {
                    if (certificateError != CefErrorCode.None) return certificateError;
                    switch (ex.Status)
                    {
                        case WebExceptionStatus.NameResolutionFailure: return CefErrorCode.NameNotResolved;
                        case WebExceptionStatus.ConnectFailure: return CefErrorCode.ConnectionRefused;
                        case WebExceptionStatus.Timeout: return CefErrorCode.TimedOut;
                        default: return CefErrorCode.Failed;
                    }
                }

                using (web2)
                {
                    response.StatusCode = (int)web2.StatusCode;
                    response.StatusText = web2.StatusDescription;
                    var contentType = web2.ContentType ?? "";
                    response.MimeType = contentType.Split(';')[0].Trim();
                    var charset = Regex.Match(contentType, @"charset=([^;]+)", RegexOptions.IgnoreCase);
                    response.Charset = charset.Success ? charset.Groups[1].Value.Trim() : null;
                    response.Headers = new System.Collections.Specialized.NameValueCollection(web2.Headers);
                    using (var stream = web2.GetResponseStream())
                    using (var data = new MemoryStream())
                    {
                        stream?.CopyTo(data);
                        body = data.ToArray();
                    }
                    var code = (int)web2.StatusCode;
                    if (code >= 300 && code < 400 && !string.IsNullOrEmpty(web2.Headers[HttpResponseHeader.Location]))
                    {
                        redirectUrl = new Uri(uri, web2.Headers[HttpResponseHeader.Location]).AbsoluteUri;
                        return CefErrorCode.None;
                    }
                    if (code == 401 && authorization == null)
                    {
                        // Only a Basic challenge reaches GetAuthCredentials in this stub, only
                        // once per request and with isProxy always false; Chromium also asks the
                        // handler for other schemes such as Digest and for proxy challenges (407).
                        var challenge = Regex.Match(web2.Headers[HttpResponseHeader.WwwAuthenticate] ?? "", @"^\s*Basic\s*(?:realm=""([^""]*)"")?", RegexOptions.IgnoreCase);
                        if (challenge.Success)
                        {
                            var callback = new Callback();
                            bool handled = false;
                            Call(() => handled = RequestHandler != null && RequestHandler.GetAuthCredentials(this, browser, uri.GetLeftPart(UriPartial.Authority), false, uri.Host, uri.Port, challenge.Groups[1].Value, "basic", callback));
                            if (handled && callback.Wait() && callback.Values.Length == 2)
                            {
                                authorization = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(callback.Values[0] + ":" + callback.Values[1]));
                                continue;
                            }
                        }
                    }
                    return CefErrorCode.None;
                }
            }
            return CefErrorCode.None;
        }

        private IWebProxy ProxyFor(Uri uri)
        {
            var proxy = requestContext.GetPreference("proxy") as IDictionary<string, object>;
            if (proxy != null && Equals(proxy.TryGetValue("mode", out var mode) ? mode : null, "fixed_servers")
                && proxy.TryGetValue("server", out var server) && !string.IsNullOrEmpty(server as string))
            {
                return new WebProxy((string)server) { BypassProxyOnLocal = false };
            }
            return uri.IsLoopback ? null : WebRequest.DefaultWebProxy;
        }

        /// <summary>Passes the body through the response filter; false when the filter reports an error.</summary>
        private static bool RunFilter(IResponseFilter filter, ref byte[] body)
        {
            try
            {
                if (!filter.InitFilter()) return true;
                var output = new MemoryStream();
                long offset = 0;
                for (int round = 0; round < 100000; round++)
                {
                    var remaining = body.Length - offset;
                    var dataIn = remaining > 0 ? new MemoryStream(body, (int)offset, (int)Math.Min(remaining, 65536), false) : null;
                    var dataOut = new MemoryStream(new byte[65536], 0, 65536, true, true);
                    long read, written;
                    var status = filter.Filter(dataIn, out read, dataOut, out written);
                    if (status == FilterStatus.Error) return false;
                    if (written > 0) output.Write(dataOut.GetBuffer(), 0, (int)Math.Min(written, 65536));
                    offset += Math.Max(0, Math.Min(read, remaining));
                    if (status == FilterStatus.Done && offset >= body.Length) break;
                    if (dataIn == null && status == FilterStatus.Done) break;
                }
                body = output.ToArray();
                return true;
            }
            finally
            {
                filter.Dispose();
            }
        }

        private static bool IsAttachment(IResponse response)
        {
            var disposition = response.Headers?["Content-Disposition"];
            return disposition != null && disposition.TrimStart().StartsWith("attachment", StringComparison.OrdinalIgnoreCase);
        }

        private void Download(IRequest request, IResponse response, byte[] body)
        {
            var disposition = response.Headers?["Content-Disposition"] ?? "";
            var name = Regex.Match(disposition, @"filename=""?([^"";]+)""?", RegexOptions.IgnoreCase);
            var item = new DownloadItem()
            {
                IsValid = true, IsInProgress = true, Id = (int)request.Identifier, Url = request.Url, OriginalUrl = request.Url,
                SuggestedFileName = name.Success ? name.Groups[1].Value : Path.GetFileName(new Uri(request.Url).LocalPath),
                ContentDisposition = disposition, MimeType = response.MimeType, TotalBytes = body.Length, StartTime = DateTime.Now
            };
            bool allowed = true;
            Call(() => allowed = DownloadHandler == null || DownloadHandler.CanDownload(this, browser, request.Url, request.Method));
            if (Equals(requestContext.GetPreference("download_restrictions"), 3)) allowed = false;
            if (!allowed) return;
            var before = new Callback();
            Call(() => DownloadHandler?.OnBeforeDownload(this, browser, item, before));
            var update = new Callback();
            if (before.Answered && before.Continued)
            {
                // Without a path the download goes to the default folder under its suggested name.
                var path = before.Values[0] as string;
                // An empty path saves the file in the temp folder in this stub, not in the default
                // downloads folder that CEF uses.
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), item.SuggestedFileName);
                File.WriteAllBytes(path, body);
                item.FullPath = path; item.ReceivedBytes = body.Length; item.PercentComplete = 100;
                item.IsInProgress = false; item.IsComplete = true; item.EndTime = DateTime.Now;
            }
            else
            {
                item.IsInProgress = false; item.IsCancelled = true; item.EndTime = DateTime.Now;
            }
            // OnDownloadUpdated is called only once here, after the whole body is written or the
            // download is cancelled; CefSharp calls it repeatedly as bytes arrive.
            Call(() => DownloadHandler?.OnDownloadUpdated(this, browser, item, update));
        }
        #endregion

        #region Page and user actions (what a page's script or the user asks for; the stand-in has no script engine)
        /// <summary>A right click on the page: returns true when a context menu is shown (the handler may empty or take it).</summary>
        public bool ShowContextMenu(int x, int y)
        {
            CreateBrowser();
            var frame = browser.MainFrame;
            var parameters = new ContextMenuParams() { XCoord = x, YCoord = y, PageUrl = Address, FrameUrl = Address };
            var model = new MenuModel();
            model.AddItem(CefMenuCommand.Back, "Back");
            model.AddItem(CefMenuCommand.Forward, "Forward");
            model.AddItem(CefMenuCommand.Reload, "Reload");
            model.AddSeparator();
            model.AddItem(CefMenuCommand.Print, "Print");
            model.AddItem(CefMenuCommand.ViewSource, "View source");
            Call(() => MenuHandler?.OnBeforeContextMenu(this, browser, frame, parameters, model));
            if (model.Count == 0) return false;
            var callback = new Callback();
            bool handled = false;
            Call(() => handled = MenuHandler != null && MenuHandler.RunContextMenu(this, browser, frame, parameters, model, callback));
            if (handled && callback.Answered && callback.Continued)
            {
                var command = (CefMenuCommand)callback.Values[0];
                Call(() => MenuHandler?.OnContextMenuCommand(this, browser, frame, parameters, command, CefEventFlags.None));
            }
            Call(() => MenuHandler?.OnContextMenuDismissed(this, browser, frame));
            return true;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Right) ShowContextMenu(e.X, e.Y);
        }

        /// <summary>A page opens a popup (window.open or a link with a target): returns true when the popup may be created.</summary>
        public bool OpenPopup(string targetUrl, string targetFrameName = "_blank", bool userGesture = true)
        {
            CreateBrowser();
            bool cancel = false;
            bool noJavascriptAccess = false;
            IWebBrowser newBrowser = null;
            var features = new PopupFeatures() { IsPopup = true };
            var windowInfo = new WindowInfo() { WindowName = targetFrameName };
            Call(() => cancel = LifeSpanHandler != null && LifeSpanHandler.OnBeforePopup(this, browser, browser.MainFrame, targetUrl, targetFrameName, WindowOpenDisposition.NewPopup, userGesture, features, windowInfo, new BrowserSettings(), ref noJavascriptAccess, out newBrowser));
            // When the handler leaves newBrowser null, this stub opens no popup at all, while
            // CefSharp lets Chromium create its own popup window.
            if (!cancel) newBrowser?.Load(targetUrl);
            return !cancel;
        }

        /// <summary>A page calls alert/confirm/prompt: returns true when the handler handled or suppressed it, false when the default dialog would show.
        /// A handler that answers the callback later leaves the dialog pending (success false).</summary>
        public bool ShowJsDialog(CefJsDialogType dialogType, string messageText, string defaultPromptText, out bool success, out string userInput)
        {
            CreateBrowser();
            success = false; userInput = null;
            var callback = new Callback();
            bool suppress = false, handled = false;
            Call(() => handled = JsDialogHandler != null && JsDialogHandler.OnJSDialog(this, browser, Address, dialogType, messageText, defaultPromptText, callback, ref suppress));
            if (handled && callback.Answered && callback.Continued)
            {
                success = callback.Values.Length > 0 && (bool)callback.Values[0];
                userInput = callback.Values.Length > 1 ? callback.Values[1] as string : null;
                Call(() => JsDialogHandler?.OnDialogClosed(this, browser));
            }
            return handled || suppress;
        }

        /// <summary>A page asks for camera/microphone/screen: returns what was granted.</summary>
        public MediaAccessPermissionType RequestMediaAccess(MediaAccessPermissionType requested)
        {
            CreateBrowser();
            var callback = new Callback();
            bool handled = false;
            Call(() => handled = PermissionHandler != null && PermissionHandler.OnRequestMediaAccessPermission(this, browser, browser.MainFrame, Address, requested, callback));
            return handled && callback.Answered && callback.Continued && callback.Values.Length > 0 ? (MediaAccessPermissionType)callback.Values[0] : MediaAccessPermissionType.None;
        }

        /// <summary>A page asks for a permission (notifications, geolocation, ...): returns the prompt's result.</summary>
        public PermissionRequestResult ShowPermissionPrompt(PermissionRequestType requested)
        {
            CreateBrowser();
            var callback = new Callback();
            bool handled = false;
            var promptId = (ulong)Environment.TickCount;
            Call(() => handled = PermissionHandler != null && PermissionHandler.OnShowPermissionPrompt(this, browser, promptId, Address, requested, callback));
            var result = handled && callback.Answered && callback.Continued && callback.Values.Length > 0 ? (PermissionRequestResult)callback.Values[0] : PermissionRequestResult.Ignore;
            Call(() => PermissionHandler?.OnDismissPermissionPrompt(this, browser, promptId, result));
            return result;
        }

        /// <summary>Something is dragged onto the page: returns true when the drop is refused.</summary>
        public bool DragEnter(IDragData dragData, DragOperationsMask mask = DragOperationsMask.Every)
        {
            CreateBrowser();
            bool cancel = false;
            Call(() => cancel = DragHandler != null && DragHandler.OnDragEnter(this, browser, dragData, mask));
            return cancel;
        }

        /// <summary>A page opens a file chooser: returns the chosen paths, or null when cancelled or left to the (absent) default dialog.</summary>
        public List<string> ShowFileDialog(CefFileDialogMode mode, string title, string defaultFilePath, List<string> acceptFilters)
        {
            CreateBrowser();
            var callback = new Callback();
            bool handled = false;
            Call(() => handled = DialogHandler != null && DialogHandler.OnFileDialog(this, browser, mode, title, defaultFilePath, acceptFilters ?? new List<string>(), callback));
            return handled && callback.Answered && callback.Continued && callback.Values.Length > 0 ? callback.Values[0] as List<string> : null;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (browser == null) return;
            bool cancel = false;
            Call(() => cancel = FocusHandler != null && FocusHandler.OnSetFocus(this, browser, CefFocusSource.FocusSourceSystem));
            if (!cancel) Call(() => FocusHandler?.OnGotFocus(this, browser));
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (browser != null && KeyboardHandler != null)
            {
                bool shortcut = false, handled = false;
                var modifiers = (e.Shift ? CefEventFlags.ShiftDown : 0) | (e.Control ? CefEventFlags.ControlDown : 0) | (e.Alt ? CefEventFlags.AltDown : 0);
                // Only a RawKeyDown with native key code 0 reaches the handler in this stub;
                // CefSharp also passes KeyUp and Char events and the native key code.
                Call(() => handled = KeyboardHandler.OnPreKeyEvent(this, browser, KeyType.RawKeyDown, e.KeyValue, 0, modifiers, e.Alt, ref shortcut));
                if (!handled) Call(() => handled = KeyboardHandler.OnKeyEvent(this, browser, KeyType.RawKeyDown, e.KeyValue, 0, modifiers, e.Alt));
                if (handled) { e.Handled = true; return; }
            }
            base.OnKeyDown(e);
        }
        #endregion

        /// <summary>Handlers run on the browser's threads; an exception in one is reported and does not stop the browser.</summary>
        private static void Call(Action action)
        {
            try { action(); }
            catch (Exception ex) { System.Diagnostics.Trace.WriteLine("CefSharp stand-in: handler failed: " + ex); }
        }
    }
}

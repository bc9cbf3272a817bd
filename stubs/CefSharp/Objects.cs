// Stand-in for CefSharp (no registry serves it here): the plain objects the stand-in browser hands to the project's
// handlers (browser, host, frame, request, response, callbacks, menu model, ...). They hold state; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using CefSharp.Enums;
using CefSharp.Structs;

namespace CefSharp.Internals
{
    /// <summary>The browser behind a ChromiumWebBrowser control.</summary>
    public sealed class Browser : IBrowser
    {
        private static int nextId;
        internal Browser(IBrowserHost host, bool isPopup)
        {
            Identifier = Interlocked.Increment(ref nextId);
            Host = host;
            IsPopup = isPopup;
            MainFrame = new Frame(this, null, "", true);
        }
        internal IBrowserHost Host;
        internal Frame MainFrameImpl => (Frame)MainFrame;
        public int Identifier { get; private set; }
        public bool HasDocument { get; internal set; }
        public bool IsLoading { get; internal set; }
        public bool IsPopup { get; private set; }
        public bool IsValid => !IsDisposed;
        public bool IsDisposed { get; private set; }
        public bool CanGoBack { get; internal set; }
        public bool CanGoForward { get; internal set; }
        public IFrame MainFrame { get; internal set; }
        /// <summary>
        /// This is always the main frame here, whereas CefSharp's FocusedFrame is whichever frame
        /// has focus, which can be a child frame.
        /// </summary>
        public IFrame FocusedFrame => MainFrame;
        public IBrowserHost GetHost() => Host;
        public void Dispose() { IsDisposed = true; }
        public override string ToString() => $"Browser {Identifier}";
    }

    public sealed class BrowserHost : IBrowserHost
    {
        internal BrowserHost(IRequestContext requestContext) { RequestContext = requestContext; }
        public IRequestContext RequestContext { get; private set; }
        public void Dispose() { }
    }

    public sealed class Frame : IFrame
    {
        private static long nextId;
        private readonly Browser browser;
        internal Frame(Browser browser, IFrame parent, string name, bool isMain)
        {
            this.browser = browser; Parent = parent; Name = name; IsMain = isMain;
            Identifier = Interlocked.Increment(ref nextId);
        }
        internal Action<string> Navigate;
        internal string Source = "";
        public long Identifier { get; private set; }
        public string Name { get; private set; }
        public string Url { get; internal set; } = "";
        public bool IsValid => !IsDisposed && !browser.IsDisposed;
        public bool IsMain { get; private set; }
        /// <summary>
        /// A frame counts as focused exactly when it is the main frame, so child frames never
        /// report focus, unlike in CefSharp.
        /// </summary>
        public bool IsFocused => IsMain;
        public bool IsDisposed { get; private set; }
        public IFrame Parent { get; private set; }
        public void LoadUrl(string url) => Navigate?.Invoke(url);
        /// <summary>
        /// This returns whatever string was last stored in Source (empty by default), rather than
        /// fetching the loaded document's markup as CefSharp does.
        /// </summary>
        public Task<string> GetSourceAsync() => Task.FromResult(Source);
        public void Dispose() { IsDisposed = true; }
        public override string ToString() => $"Frame {Identifier} ({Url})";
    }

    public sealed class Request : IRequest
    {
        private static long nextId;
        public Request(string url, string method, ResourceType resourceType, TransitionType transitionType, string referrerUrl)
        {
            Identifier = (ulong)Interlocked.Increment(ref nextId);
            Url = url; Method = method; ResourceType = resourceType; TransitionType = transitionType; ReferrerUrl = referrerUrl;
        }
        public ulong Identifier { get; private set; }
        public string Url { get; set; }
        public string Method { get; set; }
        public string ReferrerUrl { get; private set; }
        public ResourceType ResourceType { get; private set; }
        public TransitionType TransitionType { get; private set; }
        public UrlRequestFlags Flags { get; set; }
        public NameValueCollection Headers { get; set; } = new NameValueCollection();
        public bool IsDisposed { get; private set; }
        public void SetHeaderByName(string name, string value, bool overwrite)
        {
            if (overwrite || Headers[name] == null) Headers[name] = value;
        }
        public override string ToString() => $"{Method} {Url}";
    }

    public sealed class Response : IResponse
    {
        public int StatusCode { get; set; }
        public string StatusText { get; set; }
        public string MimeType { get; set; }
        public string Charset { get; set; }
        public CefErrorCode ErrorCode { get; set; }
        public NameValueCollection Headers { get; set; } = new NameValueCollection();
    }

    /// <summary>One callback object for every callback interface: it records how the handler answered and wakes the waiting browser.</summary>
    public sealed class Callback : ICallback, IRequestCallback, IAuthCallback, IJsDialogCallback, IFileDialogCallback,
        IBeforeDownloadCallback, IDownloadItemCallback, IRunContextMenuCallback, IMediaAccessCallback,
        IPermissionPromptCallback, ISelectClientCertificateCallback
    {
        private readonly ManualResetEventSlim answered = new ManualResetEventSlim(false);
        public bool IsDisposed { get; private set; }
        public bool Answered => answered.IsSet;
        public bool Continued { get; private set; }
        public object[] Values { get; private set; } = new object[0];

        private void Answer(bool continued, params object[] values)
        {
            if (answered.IsSet) return;
            Continued = continued; Values = values;
            answered.Set();
        }
        /// <summary>Waits for the handler's answer; a callback disposed unanswered counts as cancelled.</summary>
        public bool Wait(int milliseconds = 30000) => answered.Wait(milliseconds) && Continued;

        public void Continue() => Answer(true);
        public void Cancel() => Answer(false);
        public void Continue(bool allow) => Answer(allow, allow);
        public void Continue(string username, string password) => Answer(true, username, password);
        public void Continue(string downloadPath, bool showDialog) => Answer(true, downloadPath, showDialog);
        /// <summary>
        /// Pause and Resume do nothing in this stub, where CefSharp pauses or resumes the download.
        /// </summary>
        public void Pause() { }
        public void Resume() { }
        public void Continue(MediaAccessPermissionType allowedPermissions) => Answer(true, allowedPermissions);
        public void Continue(PermissionRequestResult result) => Answer(true, result);
        /// <summary>
        /// A null certificate is recorded as not continued, so Wait returns false; in CefSharp,
        /// Select(null) proceeds without a client certificate.
        /// </summary>
        public void Select(X509Certificate2 selectedCert) => Answer(selectedCert != null, selectedCert);
        public void Dispose() { IsDisposed = true; Answer(false); }
    }

    public sealed class MenuModel : IMenuModel
    {
        private readonly List<KeyValuePair<CefMenuCommand, string>> items = new List<KeyValuePair<CefMenuCommand, string>>();
        public int Count => items.Count;
        public bool Clear() { items.Clear(); return true; }
        public bool AddItem(CefMenuCommand commandId, string label) { items.Add(new KeyValuePair<CefMenuCommand, string>(commandId, label)); return true; }
        public bool AddSeparator() => AddItem((CefMenuCommand)(-1), "-");
    }

    public sealed class ContextMenuParams : IContextMenuParams
    {
        public int XCoord { get; set; }
        public int YCoord { get; set; }
        public ContextMenuType TypeFlags { get; set; } = ContextMenuType.Page;
        public string LinkUrl { get; set; }
        public string UnfilteredLinkUrl { get; set; }
        public string SourceUrl { get; set; }
        public bool HasImageContents { get; set; }
        public string PageUrl { get; set; }
        public string FrameUrl { get; set; }
        public string FrameCharset { get; set; }
        public string SelectionText { get; set; }
        public ContextMenuMediaState MediaStateFlags { get; set; }
        public ContextMenuEditState EditStateFlags { get; set; }
        public bool IsEditable { get; set; }
        public bool IsSpellCheckEnabled { get; set; }
        public bool IsCustomMenu { get; set; }
        public void Dispose() { }
    }

    public sealed class PopupFeatures : IPopupFeatures
    {
        public int? X { get; set; }
        public int? Y { get; set; }
        public int? Width { get; set; }
        public int? Height { get; set; }
        public bool IsPopup { get; set; }
    }

    public sealed class BrowserSettings : IBrowserSettings { public void Dispose() { } }

    public sealed class SslInfo : ISslInfo
    {
        public SslInfo(CertStatus status, X509Certificate2 certificate) { CertStatus = status; X509Certificate = certificate; }
        public CertStatus CertStatus { get; private set; }
        public X509Certificate2 X509Certificate { get; private set; }
    }

    public sealed class RequestContext : IRequestContext
    {
        private readonly Dictionary<string, object> preferences = new Dictionary<string, object>()
        {
            { "proxy", new Dictionary<string, object>() { { "mode", "system" } } },
            { "download_restrictions", 0 },
        };
        public bool HasPreference(string name) { lock (preferences) return preferences.ContainsKey(name); }
        public object GetPreference(string name) { lock (preferences) return preferences.TryGetValue(name, out var v) ? v : null; }
        /// <summary>
        /// includeDefaults is ignored, and the result is a shallow copy of the stored entries, so
        /// nested dictionaries such as proxy are shared with this object.
        /// </summary>
        public IDictionary<string, object> GetAllPreferences(bool includeDefaults) { lock (preferences) return new Dictionary<string, object>(preferences); }
        /// <summary>
        /// This is always true here; CefSharp returns false for preferences that cannot be changed,
        /// and its SetPreference rejects unknown names and mismatched value types, whereas this one
        /// stores any value under any non-empty name.
        /// </summary>
        public bool CanSetPreference(string name) => true;
        public bool SetPreference(string name, object value, out string error)
        {
            error = null;
            if (string.IsNullOrEmpty(name)) { error = "Invalid preference name"; return false; }
            lock (preferences) preferences[name] = value;
            return true;
        }
        public void GetExtensions(out IList<string> extensionIds) { extensionIds = new List<string>(); }
    }

    public sealed class JavascriptObjectRepository : IJavascriptObjectRepository
    {
        private readonly Dictionary<string, object> objects = new Dictionary<string, object>();
        public JavascriptBindingSettings Settings { get; } = new JavascriptBindingSettings();
        /// <summary>
        /// isAsync and options are ignored; the object is only stored under its name.
        /// </summary>
        public void Register(string name, object objectToBind, bool isAsync = false, BindingOptions options = null)
        {
            if (objects.ContainsKey(name)) throw new ArgumentException("Object already bound with name: " + name, nameof(name));
            objects.Add(name, objectToBind);
        }
        public void Dispose() { objects.Clear(); }
    }
}

namespace CefSharp
{
    /// <summary>The window a popup would be created in.</summary>
    public class WindowInfo : IWindowInfo
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public uint Style { get; set; }
        public uint ExStyle { get; set; }
        public string WindowName { get; set; }
        public bool WindowlessRenderingEnabled { get; set; }
        public void Dispose() { }
    }

    /// <summary>What is dragged onto the browser.</summary>
    public class DragData : IDragData
    {
        public bool IsDisposed { get; private set; }
        public bool IsLink { get; set; }
        public bool IsFragment { get; set; }
        public bool IsFile { get; set; }
        public string LinkUrl { get; set; }
        public string LinkTitle { get; set; }
        public string LinkMetaData { get; set; }
        public string FragmentText { get; set; }
        public string FragmentHtml { get; set; }
        public string FragmentBaseUrl { get; set; }
        public string FileName { get; set; }
        public IList<string> FileNames { get; set; } = new List<string>();
        public bool HasImage { get; set; }
        public object Image { get; set; }
        public Point ImageHotspot { get; set; }
        public void Dispose() { IsDisposed = true; }
    }
}

// Stand-in for CefSharp (no registry serves it here): ResourceHandler (serves a response from a stream) and
// ResourceRequestHandlerFactory (serves registered URLs from memory), as the project's handlers derive from them.
using System;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.IO;
using CefSharp.Handler;

namespace CefSharp
{
    public class ResourceHandler : IResourceHandler
    {
        public const string DefaultMimeType = "text/html";

        public ResourceHandler(string mimeType = DefaultMimeType, Stream stream = null, bool autoDisposeStream = false)
        {
            MimeType = mimeType; Stream = stream; AutoDisposeStream = autoDisposeStream;
            StatusCode = 200; StatusText = "OK"; Headers = new NameValueCollection();
        }

        public string MimeType { get; set; }
        public Stream Stream { get; set; }
        public int StatusCode { get; set; }
        public string StatusText { get; set; }
        public NameValueCollection Headers { get; private set; }
        public bool AutoDisposeStream { get; set; }

        /// <summary>Sets up the response; return Continue when ready, ContinueAsync and call callback.Continue later, or Cancel.</summary>
        public virtual CefReturnValue ProcessRequestAsync(IRequest request, ICallback callback) => CefReturnValue.Continue;

        public static ResourceHandler FromByteArray(byte[] data, string mimeType = DefaultMimeType)
            => new ResourceHandler(mimeType, new MemoryStream(data ?? new byte[0]), true);

        bool IResourceHandler.Open(IRequest request, out bool handleRequest, ICallback callback)
        {
            var result = ProcessRequestAsync(request, callback);
            handleRequest = result != CefReturnValue.ContinueAsync;
            return result != CefReturnValue.Cancel;
        }

        void IResourceHandler.GetResponseHeaders(IResponse response, out long responseLength, out string redirectUrl)
        {
            redirectUrl = null;
            response.MimeType = MimeType;
            response.StatusCode = StatusCode;
            response.StatusText = StatusText;
            response.Headers = Headers;
            if (Stream != null && Stream.CanSeek) Stream.Position = 0;
            responseLength = Stream != null && Stream.CanSeek ? Stream.Length : -1;
        }

        bool IResourceHandler.Read(Stream dataOut, out int bytesRead)
        {
            bytesRead = 0;
            if (Stream == null) return false;
            var buffer = new byte[65536];
            bytesRead = Stream.Read(buffer, 0, buffer.Length);
            if (bytesRead > 0) dataOut.Write(buffer, 0, bytesRead);
            return bytesRead > 0;
        }

        public void Dispose()
        {
            if (AutoDisposeStream) Stream?.Dispose();
        }
    }

    public class ResourceRequestHandlerFactoryItem
    {
        public ResourceRequestHandlerFactoryItem(byte[] data, string mimeType, bool oneTimeUse) { Data = data; MimeType = mimeType; OneTimeUse = oneTimeUse; }
        public byte[] Data { get; private set; }
        public string MimeType { get; private set; }
        public bool OneTimeUse { get; private set; }
    }

    public class ResourceRequestHandlerFactory : IResourceRequestHandlerFactory
    {
        protected ConcurrentDictionary<string, ResourceRequestHandlerFactoryItem> Handlers { get; private set; }

        public ResourceRequestHandlerFactory()
        {
            Handlers = new ConcurrentDictionary<string, ResourceRequestHandlerFactoryItem>(StringComparer.OrdinalIgnoreCase);
        }

        public virtual bool RegisterHandler(string url, byte[] data, string mimeType = ResourceHandler.DefaultMimeType, bool oneTimeUse = false)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri)) return false;
            var entry = new ResourceRequestHandlerFactoryItem(data, mimeType, oneTimeUse);
            Handlers.AddOrUpdate(uri.AbsoluteUri, entry, (k, v) => entry);
            return true;
        }

        public virtual bool UnregisterHandler(string url) => Handlers.TryRemove(url, out _);

        bool IResourceRequestHandlerFactory.HasHandlers => Handlers.Count > 0;

        IResourceRequestHandler IResourceRequestHandlerFactory.GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling)
            => GetResourceRequestHandler(chromiumWebBrowser, browser, frame, request, isNavigation, isDownload, requestInitiator, ref disableDefaultHandling);

        protected virtual IResourceRequestHandler GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling)
        {
            if (!Uri.TryCreate(request.Url, UriKind.Absolute, out Uri uri) || !Handlers.TryGetValue(uri.AbsoluteUri, out var entry)) return null;
            if (entry.OneTimeUse) Handlers.TryRemove(uri.AbsoluteUri, out _);
            return new InMemoryResourceRequestHandler(entry);
        }

        private sealed class InMemoryResourceRequestHandler : ResourceRequestHandler
        {
            private readonly ResourceRequestHandlerFactoryItem entry;
            public InMemoryResourceRequestHandler(ResourceRequestHandlerFactoryItem entry) { this.entry = entry; }
            protected override IResourceHandler GetResourceHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request)
                => ResourceHandler.FromByteArray(entry.Data, entry.MimeType);
        }
    }

}

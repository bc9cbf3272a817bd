// Stand-in for CefSharp (no registry serves it here): extension methods on the browser that BrowserMain calls.
using System.Text;

namespace CefSharp
{
    public static class WebBrowserExtensions
    {
        /// <summary>Registers the html for the url with the browser's ResourceRequestHandlerFactory (one-time use) and loads the url.</summary>
        public static bool LoadHtml(this IWebBrowser browser, string html, string url)
        {
            var factory = browser.ResourceRequestHandlerFactory as ResourceRequestHandlerFactory;
            if (factory == null) return false;
            if (!factory.RegisterHandler(url, Encoding.UTF8.GetBytes(html ?? ""), ResourceHandler.DefaultMimeType, true)) return false;
            browser.Load(url);
            return true;
        }
    }
}

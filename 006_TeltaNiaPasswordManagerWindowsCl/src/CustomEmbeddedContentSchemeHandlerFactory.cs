/*
 * Gives CEF a new handler for each request on this scheme, so the response fields set for one
 * request are not shared with another.
 */
using CefSharp;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers
{
    public class CustomEmbeddedContentSchemeHandlerFactory : ISchemeHandlerFactory
    {
        public const string SchemeName = "EmbeddedContent";
        
        public IResourceHandler Create(IBrowser browser, IFrame frame, string schemeName, IRequest request)
        {
            return new CustomEmbeddedContentSchemeHandler();
        }
    }
}

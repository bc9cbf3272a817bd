using CefSharp;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.PasswordManager.WindowsClient.Common.CefSharpHelpers;
using TeltaNia.PasswordManager.WindowsClient.PasswordManagerCachingService;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.BrowseRestriction
{
    internal partial class BrowseRestrictionEngine
    {
        /// <summary>
        /// One logger shared by every engine instance and all partial files of this class, named
        /// after this type.
        /// </summary>
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(BrowseRestrictionEngine));
    }
}

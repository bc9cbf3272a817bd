/*
 * Tests the client's browser jobs with an in-process browser from Browsers.Create and a local Site
 * that records the paths and user agents it receives. Each test first sets the process-wide
 * configuration through Browsers.Configure, plus any option strings, and only then creates the
 * browser or engine. It then loads URLs and checks the outcome, the status texts and what the site
 * saw. The second class drives BrowseRestrictionEngine directly from a table of rule lists and
 * URLs.
 */
using System.Collections.Generic;
using System.IO;
using CefSharp;
using CefSharp.BrowserSubprocess;
using CefSharp.RenderProcess;
using TeltaNia.PasswordManager.WindowsClient.BrowserCommon.BrowseRestriction;
using TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using Xunit;

namespace TeltaNia.Tests.P006
{
    /// <summary>
    /// Both classes share the P006 collection, so they never run alongside each other while the
    /// shared configuration is being changed.
    /// </summary>
    [Collection("P006")]
    public class BrowserJobsTests
    {
        [Fact]
        public void Navigation_IsAllowedOnTheClientPath_AndDeniedElsewhereWithTheStatusText()
        {
            Browsers.Configure(Browsers.ClientPathOnly());
            var status = new List<string>();
            using (var site = new Site())
            using (var web = Browsers.Create(status))
            {
                var allowed = web.LoadUrlAsync(site.Root + "/DalneNorClient/start.html").Result;
                Assert.True(allowed.Success);
                Assert.Equal("start.html", web.Title);

                var denied = web.LoadUrlAsync(site.Root + "/elsewhere/page.html").Result;
                Assert.Equal(CefErrorCode.Aborted, denied.ErrorCode);
                // A refused navigation leaves the browser on the page it had already loaded.
                Assert.Equal(site.Root + "/DalneNorClient/start.html", web.Address);
                Assert.Contains($"Navigation to url '{site.Root}/elsewhere/page.html' rejected by BrowseRestriction configuration!", status);
                // The site never saw the denied path, so the restriction acts before the request
                // is sent.
                Assert.DoesNotContain("/elsewhere/page.html", site.Requested);
            }
        }

        [Fact]
        public void ResourceLoad_IsCancelled_AndADeniedResponseIsEmptied()
        {
            var rules = Browsers.ClientPathOnly();
            // The rule goes in at index 0, ahead of the client-path rules, because the first
            // matching enabled rule decides. It matches the response MIME type rather than the
            // URL.
            rules.Insert(0, new DBrowseRestriction() { Status = "Enabled", Type = "deny", ResponseMimeTypeMatchMethod = "regexp", ResponseMimeTypeMatchValue = "^text/plain$" });
            Browsers.Configure(rules, "BrowserWindow-CustomResourceRequestHandler-OnResourceResponse-UseDefaultImplementation=True");
            using (var site = new Site())
            using (var web = Browsers.Create(new List<string>()))
            {
                Assert.True(web.LoadUrlAsync(site.Root + "/DalneNorClient/page.html").Result.Success);
                // The site never receives /other/pic.png, so a resource outside the client path is
                // cancelled before its request goes out.
                Assert.DoesNotContain("/other/pic.png", site.Requested);

                // notes.txt passes the request-phase rules and reaches the site.
                Assert.True(web.LoadUrlAsync(site.Root + "/DalneNorClient/notes.txt").Result.Success);
                Assert.Contains("/DalneNorClient/notes.txt", site.Requested);
                // Its text/plain response hits the deny rule, so the frame's source comes back as
                // an empty string.
                Assert.Equal("", web.GetBrowser().MainFrame.GetSourceAsync().Result);
            }
        }

        [Fact]
        public void UserAgentSwitching_SendsThePrimaryUserAgentForAUrlMatchingThePrimaryPattern()
        {
            // The primary pattern is a regular expression, so the escaped dot matches only a
            // literal start.html at the end of the URL.
            Browsers.Configure(Browsers.ClientPathOnly(), "BrowserWindow-UserAgentSwitching-Enabled=True", "BrowserWindow-UserAgentSwitching-PrimaryUrlPattern=/start\\.html$");
            Config.UserAgentStringPrimary = "Primary/1.0";
            Config.UserAgentStringSecondary = "Secondary/1.0";
            using (var site = new Site())
            using (var web = Browsers.Create(new List<string>()))
            {
                Assert.True(web.LoadUrlAsync(site.Root + "/DalneNorClient/start.html").Result.Success);
                // The first request the site recorded must carry the primary user agent.
                Assert.Equal("Primary/1.0", site.UserAgents[0]);
            }
        }

        [Fact]
        public void PopupsDownloadsContextMenuJsDialogsAndPermissionPrompts_AreRefused()
        {
            // The download handler is set to continue, yet the file below must still not appear.
            Browsers.Configure(Browsers.ClientPathOnly(), "BrowserWindow-CustomDownloadHandler-OnBeforeDownload-ExecuteCallbackContinue=True");
            using (var site = new Site())
            using (var web = Browsers.Create(new List<string>()))
            {
                Assert.True(web.LoadUrlAsync(site.Root + "/DalneNorClient/start.html").Result.Success);

                Assert.False(web.OpenPopup(site.Root + "/DalneNorClient/popup.html"));

                // A fresh GUID in the name keeps a file left from another run from deciding the
                // assertion.
                var file = Path.Combine(Path.GetTempPath(), "p006-" + System.Guid.NewGuid().ToString("N") + ".bin");
                // Wait is used rather than reading Success, since a download need not end as a
                // successful page load.
                web.LoadUrlAsync(site.Root + "/DalneNorClient/" + Path.GetFileName(file)).Wait();
                Assert.False(File.Exists(file));

                Assert.False(web.ShowContextMenu(10, 10));

                bool success; string input;
                // The dialog counts as handled (true) but reports success as false, so the page
                // sees it as not confirmed.
                Assert.True(web.ShowJsDialog(CefJsDialogType.Alert, "hello", null, out success, out input));
                Assert.False(success);

                Assert.Equal(PermissionRequestResult.Deny, web.ShowPermissionPrompt(PermissionRequestType.Notifications));
                Assert.Equal(MediaAccessPermissionType.None, web.RequestMediaAccess(MediaAccessPermissionType.AudioCapture));
            }
        }

        [Fact]
        public void EmbeddedContentPage_IsServedFromAConfigValue()
        {
            const string html = "<html><head><title>Embedded</title></head><body>start</body></html>";
            // The option's value is the page itself; the embedded URL names that option after the
            // semicolon.
            Browsers.Configure(Browsers.ClientPathOnly(), "P006-StartPage=" + html);
            using (var web = Browsers.Create(new List<string>()))
            {
                Assert.True(web.LoadUrlAsync("EmbeddedContent://text/html;P006-StartPage").Result.Success);
                Assert.Equal(html, web.GetBrowser().MainFrame.GetSourceAsync().Result);
                Assert.Equal("Embedded", web.Title);

                // A name with no configured value makes the load fail.
                Assert.False(web.LoadUrlAsync("EmbeddedContent://text/html;P006-Missing").Result.Success);
            }
        }

        [Fact]
        public void EmbeddedContentImage_IsServedFromAPackagedResource()
        {
            Browsers.Configure(Browsers.ClientPathOnly());
            using (var web = Browsers.Create(new List<string>()))
            {
                Assert.True(web.LoadUrlAsync("EmbeddedContent://image/png;Symbols_DarkBlue_White_Lock_Key_128x128").Result.Success);
                // A PNG begins with byte 0x89 and then "PNG". That first byte is not valid UTF-8,
                // so the page source shows it as U+FFFD.
                Assert.StartsWith("\uFFFDPNG", web.GetBrowser().MainFrame.GetSourceAsync().Result);
            }
        }

        [Fact]
        public void RenderHandler_RemovesAConfiguredFunctionFromANewContext()
        {
            Browsers.Configure(Browsers.ClientPathOnly(),
                "BrowserWindow-CustomRenderProcessHandler-OnContextCreated-DeleteJavascriptFunctions-Enabled=True",
                "BrowserWindow-CustomRenderProcessHandler-OnContextCreated-DeleteJavascriptFunctions-FunctionList=print;window.open");
            var context = new V8Context();
            var handler = new CustomRenderProcessHandler();
            // Main must return 0 with this handler before the handler is called directly below.
            Assert.Equal(0, new WcfBrowserSubprocessExecutable().Main(new string[0], handler));

            // Browser and frame are passed as null; only the V8 context is used here.
            handler.OnContextCreated(null, null, context);

            Assert.DoesNotContain("print", context.Globals);
            Assert.DoesNotContain("open", context.Globals);
            // alert is not listed, so it stays, showing that only the configured names are
            // removed.
            Assert.Contains("alert", context.Globals);
        }
    }

    [Collection("P006")]
    public class BrowseRestrictionEngineTests
    {
        /// <summary>
        /// Builds a request-URL rule that is enabled, case-sensitive and has no phase unless told
        /// otherwise.
        /// </summary>
        private static DBrowseRestriction R(string type, string method, string pattern, bool ignoreCase = false, string status = "Enabled", string phase = null)
            => new DBrowseRestriction() { Status = status, Type = type, Phase = phase, RequestUrlMatchMethod = method, RequestUrlMatchValue = pattern, RequestUrlMatchOptionIgnoreCase = ignoreCase };

        public static IEnumerable<object[]> Cases => new List<object[]>()
        {
            // rules, url, completes, allowed, deciding rule
            new object[] { new DBrowseRestriction[0], "http://a/x", true, true, 0 },
            new object[] { new[] { R("allow", "regexp", "^http://a/") }, "http://b/x", true, false, 0 },
            new object[] { new[] { R("deny", "regexp", "/x$"), R("allow", "regexp", "^http://a/") }, "http://a/x", true, false, 1 },
            new object[] { new[] { R("allow", "regexp", "^http://a/"), R("deny", "regexp", "/x$") }, "http://a/x", true, true, 1 },
            new object[] { new[] { R("deny", "nregexp", "^http://a/"), R("allow", "regexp", ".*") }, "http://a/x", true, true, 2 },
            new object[] { new[] { R("allow", "regexp", "^HTTP://A/") }, "http://a/x", true, false, 0 },
            new object[] { new[] { R("allow", "regexp", "^HTTP://A/", true) }, "http://a/x", true, true, 1 },
            new object[] { new[] { R("deny", "regexp", ".*", status: "Disabled"), R("allow", "regexp", ".*") }, "http://a/x", true, true, 2 },
            new object[] { new[] { R("deny", "regexp", ".*", phase: "Response"), R("allow", "regexp", ".*") }, "http://a/x", true, true, 2 },
            new object[] { new[] { R("allow", "contains", "a") }, "http://a/x", false, false, 102 },
            new object[] { new[] { R("allow", "regexp", "([") }, "http://a/x", false, false, 102 },
        };

        [Theory]
        [MemberData(nameof(Cases))]
        public void Execute_DecidesByTheFirstMatchingEnabledRestriction(DBrowseRestriction[] rules, string url, bool completes, bool allowed, int status)
        {
            Browsers.Configure(new List<DBrowseRestriction>(rules));
            // A plain GET for a main frame, as an explicit navigation would make.
            var request = new CefSharp.Internals.Request(url, "GET", ResourceType.MainFrame, TransitionType.Explicit, null);
            AuditEntryCache cache = null;
            // The phase argument "Request" is why the Response-phase rule in the table is skipped.
            var engine = new BrowseRestrictionEngine("Test", "OnBeforeBrowse", "BrowserWindow-Test-OnBeforeBrowse", "Request", "Navigate", ref cache, request: request);

            // Only completion, the decision and the deciding rule are checked; the text and
            // reporting outputs are ignored.
            Assert.Equal(completes, engine.Execute(out bool isAllowed, out int decidedBy, out string text, out int reportingType, out string reportingText));
            Assert.Equal(allowed, isAllowed);
            Assert.Equal(status, decidedBy);
        }
    }
}

/*
 * Support for the browser tests: Site serves small pages on a free loopback port from a background
 * thread and records each path and user agent. Browsers writes the static client configuration and
 * builds a ChromiumWebBrowser with the project's handlers attached, as BrowserMain does. Configure
 * must run before a browser is created, because the handlers read the options and restrictions it
 * sets. P006Collection runs these tests one after another because that configuration is shared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CefSharp;
using CefSharp.WinForms;
using TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using Xunit;

namespace TeltaNia.Tests.P006
{
    /// <summary>Config is static: the P006 tests run one after another.</summary>
    [CollectionDefinition("P006", DisableParallelization = true)]
    public class P006Collection { }

    /// <summary>A small web site on 127.0.0.1 that records what was requested.</summary>
    internal sealed class Site : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        internal readonly List<string> Requested = new List<string>();
        internal readonly List<string> UserAgents = new List<string>();
        internal readonly string Root;

        internal Site()
        {
            // Binding to port 0 lets the system pick a free port. The probe is stopped at once so
            // HttpListener can listen on that same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Root = $"http://127.0.0.1:{port}";
            listener.Prefixes.Add(Root + "/");
            listener.Start();
            // A background thread, so a listener still running does not keep the test process
            // alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                // GetContext throws once Dispose closes the listener, and returning then ends the
                // thread.
                try { context = listener.GetContext(); } catch { return; }
                var path = context.Request.Url.AbsolutePath;
                // Both lists are guarded by the lock on Requested, so a reader that takes the same
                // lock sees each path with its user agent.
                lock (Requested) { Requested.Add(path); UserAgents.Add(context.Request.UserAgent); }
                // The last path segment becomes the title, for example /a/b/page.html gives
                // "page.html". Each HTML page embeds /other/pic.png, so a browser loading one page
                // also requests that path.
                var name = path.Substring(path.LastIndexOf('/') + 1);
                string body = $"<html><head><title>{name}</title></head><body><img src=\"/other/pic.png\"></body></html>";
                context.Response.ContentType = "text/html";
                // Names ending in .txt get plain text and names ending in .bin get an attachment
                // header, which lets tests reach display and download handling; any other name
                // gets the HTML page.
                if (name.EndsWith(".txt")) { body = "plain text"; context.Response.ContentType = "text/plain"; }
                if (name.EndsWith(".bin")) { body = "data"; context.Response.ContentType = "application/octet-stream"; context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + name + "\""); }
                var bytes = Encoding.UTF8.GetBytes(body);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose() { listener.Close(); }
    }

    internal static class Browsers
    {
        /// <summary>Sets the browse restrictions and the options the handlers read.</summary>
        internal static void Configure(List<DBrowseRestriction> restrictions, params string[] options)
        {
            // The assignments after ReadConfiguration replace the client config, the options and
            // the audit flag that it loaded.
            Config.ReadConfiguration();
            Config.WindowsClientConfig = new DWindowsClientConfig() { Options = new List<DOption>(), BrowseRestrictions = restrictions };
            // Each option is "name=value", split at the first '=', so "a=b=c" gives name "a" and
            // value "b=c". An option with no '=' makes Substring throw, since IndexOf returns -1,
            // and a repeated name makes ToDictionary throw.
            Config.WindowsClientConfigOptions = options.ToDictionary(o => o.Substring(0, o.IndexOf('=')), o => o.Substring(o.IndexOf('=') + 1));
            Config.LogToAuditSystemEnabled = false;
        }

        /// <summary>
        /// Every rule is enabled for any scope and matched ignoring case with the ECMAScript
        /// variant; the behavior is "hidden" unless given.
        /// </summary>
        internal static DBrowseRestriction Rule(string type, string method, string pattern, string behavior = "hidden")
            => new DBrowseRestriction() { Status = "Enabled", Scope = "*", Type = type, Behavior = behavior, RequestUrlMatchMethod = method, RequestUrlMatchValue = pattern, RequestUrlMatchOptionIgnoreCase = true, RequestUrlMatchOptionRegExpVariant = "ECMAScript" };

        /// <summary>The client path allowed, everything else denied visibly (the shape of Config's sample rules).</summary>
        internal static List<DBrowseRestriction> ClientPathOnly()
            => new List<DBrowseRestriction>() { Rule("allow", "regexp", ".*/DalneNorClient/.*|^EmbeddedContent://.*"), Rule("deny", "nregexp", ".*/DalneNorClient/.*|^EmbeddedContent://.*", "visible") };

        /// <summary>A browser with the 006 handlers registered as BrowserMain registers them; status texts are collected.</summary>
        internal static ChromiumWebBrowser Create(List<string> statusTexts)
        {
            // Cef can be initialized only once per process, so later browsers reuse the first
            // settings, including the embedded content scheme registered here.
            if (!Cef.IsInitialized)
            {
                var settings = new CefSettings();
                settings.RegisterScheme(new CefCustomScheme() { SchemeName = CustomEmbeddedContentSchemeHandlerFactory.SchemeName, SchemeHandlerFactory = new CustomEmbeddedContentSchemeHandlerFactory() });
                Cef.Initialize(settings);
            }
            var web = new ChromiumWebBrowser();
            var requestHandler = new CustomRequestHandler();
            // The event argument is an object array whose first element is the status text. The
            // list is locked because the event may be raised off the test thread.
            requestHandler.SetStatusStripStatusTextCallback += (s, e) => { lock (statusTexts) statusTexts.Add((string)((object[])e)[0]); };
            web.RequestHandler = requestHandler;
            web.ResourceRequestHandlerFactory = new CustomResourceRequestHandlerFactory();
            web.LifeSpanHandler = new CustomLifeSpanHandler();
            web.LoadHandler = new CustomLoadHandler();
            web.DisplayHandler = new CustomDisplayHandler();
            web.DownloadHandler = new CustomDownloadHandler();
            web.JsDialogHandler = new CustomJsDialogHandler();
            web.MenuHandler = new CustomContextMenuHandler();
            web.PermissionHandler = new CustomPermissionHandler();
            return web;
        }
    }
}

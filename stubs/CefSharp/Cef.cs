// Stand-in for CefSharp (no registry serves it here): Cef (global start/stop, schemes, mime types) and CefSettings.
// No Chromium is started: Initialize records the settings and the scheme factories the stand-in browser serves.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace CefSharp
{
    public static class Cef
    {
        private static readonly Dictionary<string, string> mimeTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "html", "text/html" }, { "htm", "text/html" }, { "txt", "text/plain" }, { "css", "text/css" },
            { "js", "text/javascript" }, { "json", "application/json" }, { "xml", "text/xml" }, { "png", "image/png" },
            { "jpg", "image/jpeg" }, { "jpeg", "image/jpeg" }, { "gif", "image/gif" }, { "svg", "image/svg+xml" },
            { "ico", "image/x-icon" }, { "pdf", "application/pdf" }, { "bmp", "image/bmp" }, { "woff", "font/woff" },
            { "woff2", "font/woff2" }
        };

        internal static CefSettingsBase Settings { get; private set; }
        internal static readonly List<IWebBrowser> Browsers = new List<IWebBrowser>();

        public static bool IsInitialized { get; private set; }
        public static bool IsShutdown { get; private set; }
        /// <summary>
        /// Tasks from this factory run on the thread pool here, not on CEF's UI thread as in
        /// CefSharp, so queued code gets no thread affinity.
        /// </summary>
        public static TaskFactory UIThreadTaskFactory { get; } = new TaskFactory(TaskScheduler.Default);

        public static bool Initialize(CefSettingsBase settings)
        {
            if (IsInitialized) throw new InvalidOperationException("Cef can only be initialized once per process.");
            Settings = settings ?? new CefSharp.WinForms.CefSettings();
            IsInitialized = true;
            return true;
        }

        /// <summary>The scheme factory registered for a scheme name, or null.</summary>
        internal static ISchemeHandlerFactory GetSchemeHandlerFactory(string schemeName)
        {
            var settings = Settings;
            if (settings == null || string.IsNullOrEmpty(schemeName)) return null;
            foreach (var scheme in settings.CefCustomSchemes)
            {
                if (string.Equals(scheme.SchemeName, schemeName, StringComparison.OrdinalIgnoreCase)) return scheme.SchemeHandlerFactory;
            }
            return null;
        }

        /// <summary>
        /// Only the seventeen table extensions are known, with or without a leading dot and in any
        /// case. CEF's own list is far larger, so other extensions give null here.
        /// </summary>
        public static string GetMimeType(string extension)
        {
            if (extension == null) return null;
            return mimeTypes.TryGetValue(extension.TrimStart('.'), out var mime) ? mime : null;
        }

        public static void WaitForBrowsersToClose(int timeoutInMilliseconds = 0)
        {
            var until = DateTime.UtcNow.AddMilliseconds(timeoutInMilliseconds > 0 ? timeoutInMilliseconds : 5000);
            while (DateTime.UtcNow < until) { lock (Browsers) { if (Browsers.Count == 0) return; } System.Threading.Thread.Sleep(50); }
        }

        public static void Shutdown()
        {
            lock (Browsers) Browsers.Clear();
            IsShutdown = true;
            IsInitialized = false;
        }

        /// <summary>The stand-in has no message loop of its own: nothing to pump.</summary>
        public static void DoMessageLoopWork() { }
    }

    /// <summary>Chromium command line switches.</summary>
    public class CommandLineArgDictionary : Dictionary<string, string>
    {
        public CommandLineArgDictionary() : base(StringComparer.OrdinalIgnoreCase) { }
        /// <summary>
        /// Adding a switch twice keeps the last value instead of throwing as Dictionary.Add does.
        /// </summary>
        public new void Add(string name, string value) { this[name] = value; }
    }

    public class CefCustomScheme
    {
        public string SchemeName { get; set; }
        public ISchemeHandlerFactory SchemeHandlerFactory { get; set; }
    }

    public abstract class CefSettingsBase
    {
        internal readonly List<CefCustomScheme> CefCustomSchemes = new List<CefCustomScheme>();
        public CommandLineArgDictionary CefCommandLineArgs { get; } = new CommandLineArgDictionary();
        public string AcceptLanguageList { get; set; }
        public string BrowserSubprocessPath { get; set; } = "CefSharp.BrowserSubprocess.exe";
        public string CookieableSchemesList { get; set; }
        public bool CookieableSchemesExcludeDefaults { get; set; }
        public bool MultiThreadedMessageLoop { get; set; } = true;
        public bool PersistSessionCookies { get; set; }
        public bool PersistUserPreferences { get; set; }
        public int RemoteDebuggingPort { get; set; }
        public string UserAgentProduct { get; set; }

        public void RegisterScheme(CefCustomScheme scheme)
        {
            if (scheme == null) throw new ArgumentNullException(nameof(scheme));
            CefCustomSchemes.Add(scheme);
        }
    }

}

namespace CefSharp.WinForms
{
    public class CefSettings : CefSharp.CefSettingsBase { }
}

/*
 * Builds CefSettings from the client's configuration options and starts Chromium with them, once
 * per process. Option reads a raw value, null when absent, and IsTrue turns one into a boolean;
 * most settings are copied only when set, so missing options keep CefSharp's defaults. Command
 * line arguments are adjusted in a fixed order: optional clear, add list, remove list, then the
 * certificate-error switch. The embedded-content scheme is registered on the settings before
 * Cef.Initialize consumes them.
 */
using System;
using System.IO;
using CefSharp;
using CefSharp.WinForms;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserMain
{
    /// <summary>
    /// Initializes Chromium once per process from the BrowserWindow-CefSettings-* options and
    /// registers the EmbeddedContent scheme that the browser window's local pages use.
    /// </summary>
    internal static class BrowserSettings
    {
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(BrowserSettings));

        private static string Option(string name)
        {
            return Config.ConfigOptionExistAndIsNotNull(name) ? Config.WindowsClientConfigOptions[name] : null;
        }

        private static bool IsTrue(string name)
        {
            // Only a case-insensitive "True" counts; a missing option, "1" or "yes" all give
            // false.
            return "True".Equals(Option(name), StringComparison.OrdinalIgnoreCase);
        }

        internal static void InitializeChromium()
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                // Chromium can be initialized only once per process, so a repeated call returns at
                // once and tracer.Success is not reached.
                if (Cef.IsInitialized)
                {
                    return;
                }

                CefSettings settings = new CefSettings();

                if (!string.IsNullOrEmpty(Option("BrowserWindow-CefSettings-BrowserSubprocessPath")))
                {
                    // A relative path is resolved against the application's base directory;
                    // Path.Combine keeps an absolute value unchanged.
                    settings.BrowserSubprocessPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Option("BrowserWindow-CefSettings-BrowserSubprocessPath"));
                }
                // The message sync timer of the browser window pumps Chromium's work when enabled.
                settings.MultiThreadedMessageLoop = !IsTrue("BrowserWindow-MessageSync-Enabled");
                if (!string.IsNullOrEmpty(Option("BrowserWindow-CefSettings-AcceptLanguageList")))
                {
                    settings.AcceptLanguageList = Option("BrowserWindow-CefSettings-AcceptLanguageList");
                }
                settings.PersistSessionCookies = IsTrue("BrowserWindow-CefSettings-PersistSessionCookies");
                settings.PersistUserPreferences = IsTrue("BrowserWindow-CefSettings-PersistUserPreferences");
                // TryParse fails on a missing or non-numeric value, which leaves CefSharp's
                // default port.
                if (int.TryParse(Option("BrowserWindow-CefSettings-RemoteDebuggingPort"), out int remoteDebuggingPort))
                {
                    settings.RemoteDebuggingPort = remoteDebuggingPort;
                }
                if (!string.IsNullOrEmpty(Option("BrowserWindow-CefSettings-UserAgentProduct")))
                {
                    settings.UserAgentProduct = Option("BrowserWindow-CefSettings-UserAgentProduct");
                }
                // Unlike the options above, an empty string is applied here; only a missing option
                // keeps the default list, and the exclude-defaults flag is read only together with
                // a list.
                if (Option("BrowserWindow-CefSettings-CookieableSchemesList") != null)
                {
                    settings.CookieableSchemesList = Option("BrowserWindow-CefSettings-CookieableSchemesList");
                    settings.CookieableSchemesExcludeDefaults = IsTrue("BrowserWindow-CefSettings-CookieableSchemesExcludeDefaults");
                }

                // Command line arguments: cleared, then the add list applied and the remove list
                // taken out (one argument per line, "name" or "name=value").
                if (!IsTrue("BrowserWindow-CefSettings-CommandLineArgsDisabled"))
                {
                    if (IsTrue("BrowserWindow-CefSettings-CommandLineArgs-Clear"))
                    {
                        settings.CefCommandLineArgs.Clear();
                    }
                    foreach (string line in (Option("BrowserWindow-CefSettings-CommandLineArgs-AddList") ?? "").Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        // Splitting into at most two parts keeps any further '=' in the value;
                        // e.g. "lang=de" gives name "lang" and value "de", while "disable-gpu"
                        // gets value "1".
                        string[] argument = line.Trim().Split(new[] { '=' }, 2);
                        if (argument[0].Length > 0)
                        {
                            // Removing first replaces an argument already present, since Add on
                            // the dictionary fails for a duplicate name.
                            settings.CefCommandLineArgs.Remove(argument[0]);
                            settings.CefCommandLineArgs.Add(argument[0], argument.Length > 1 ? argument[1] : "1");
                        }
                    }
                    // Runs after the add list, so a name on both lists ends up removed.
                    foreach (string line in (Option("BrowserWindow-CefSettings-CommandLineArgs-RemoveList") ?? "").Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        settings.CefCommandLineArgs.Remove(line.Trim());
                    }
                }
                // Applied outside the disabled check and after both lists, so this switch is set
                // even when command line arguments are disabled or listed for removal.
                if (IsTrue("BrowserWindow-CefSettings-IgnoreCertificateErrors"))
                {
                    settings.CefCommandLineArgs.Remove("ignore-certificate-errors");
                    settings.CefCommandLineArgs.Add("ignore-certificate-errors", "1");
                }

                settings.RegisterScheme(new CefCustomScheme
                {
                    SchemeName = CustomEmbeddedContentSchemeHandlerFactory.SchemeName,
                    SchemeHandlerFactory = new CustomEmbeddedContentSchemeHandlerFactory()
                });

                // A failed initialization is only logged; the method returns normally, giving
                // callers no exception or value that reports it.
                if (!Cef.Initialize(settings))
                {
                    Logger.Error("Failed to initialize Chromium!");
                    return;
                }
                tracer.Success();
            }
        }
    }
}

using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using TeltaNia.Backend.Stub;
using TeltaNia.BRAVELIA.Data.PMWebService;
using TeltaNia.Common.Constants.TrackManagement;
using TeltaNia.Common.Util;
using TeltaNia.Crypto.Contract.Interface;
using TeltaNia.PasswordManager.WindowsClient.BrowserMain;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using Xunit;

namespace TeltaNia.Tests.P007
{
    /// <summary>Config and the WinForms message loop are process-wide: P007/P008 run alone, one test at a time.</summary>
    [CollectionDefinition("P007", DisableParallelization = true)]
    public class P007Collection
    {
    }

    /// <summary>
    /// BrowserMain's jobs through its own classes, against the backend stand-in on a port of its own
    /// (the shipped config's servers are pointed at it). Config is static, so the tests run in one
    /// collection, one at a time.
    /// </summary>
    [Collection("P007")]
    public class BrowserMainTests
    {
        private const string Prefix = "http://127.0.0.1:18187/";
        private const string SessionInfo = "U2Vzc2lvbkluZm8=";

        private static void PointServersAt(string prefix)
        {
            string port = new Uri(prefix).Port.ToString();
            foreach (var restriction in Config.WindowsClientConfig.BrowseRestrictions)
            {
                restriction.RequestUrlMatchValue = restriction.RequestUrlMatchValue?.Replace(":18080", ":" + port);
            }
            foreach (var service in Config.WindowsClientConfig.Services)
            {
                foreach (var server in service.Servers)
                {
                    server.Url = new Uri(new Uri(prefix), new Uri(server.Url).PathAndQuery).ToString();
                }
                foreach (var condition in service.Conditions ?? Enumerable.Empty<DCondition>())
                {
                    if (!string.IsNullOrEmpty(condition.Url))
                    {
                        condition.Url = new Uri(new Uri(prefix), new Uri(condition.Url).PathAndQuery).ToString();
                    }
                }
            }
        }

        private static DialogResult RunSplash(string phase, out FormSplashWindow splash)
        {
            Config.ExecutionPhase = phase;
            splash = new FormSplashWindow();
            return splash.ShowDialog();
        }

        private static void ResetSelection()
        {
            Config.SelectedService = null;
            Config.SelectedServer = null;
            Config.ServerAndProxySelectionThreadIsRunning = false;
            Config.ServerAndProxySelectionThreadHasCompleted = false;
            Config.FlowControl -= FlowControls.ServerAndProxySelectionThreadIsCompletedFailedTryAgain_SendKeepAlive;
            Base64Engine.HandToServerProbe(new Base64Engine().GetTransparentProxy());
        }

        [Theory]
        [InlineData(new[] { "LogonUI" }, true, "KioskMode", TrackIdX.Undefined)]
        [InlineData(new[] { "EnforcementClient", "InitiateTrackWithEnrollUser" }, true, "LoginMode", TrackIdX.TRACK_ENROLL_USER)]
        [InlineData(new[] { "EnforcementClient", "None" }, true, "LoginMode", TrackIdX.Undefined)]
        [InlineData(new[] { "Explorer" }, false, null, TrackIdX.Undefined)]
        public void Start_MapsTheCallersArgument(string[] args, bool accepted, string mode, TrackIdX track)
        {
            Config.ExecutionMode = null;
            Assert.Equal(accepted, Program.ApplyCommandLineArguments(args));
            Assert.Equal(mode, Config.ExecutionMode);
            Assert.Equal(track, Config.RequestedTrack);
            if (accepted)
            {
                Assert.Equal(args[0], Config.CallerProgram);
            }
        }

        /// <summary>
        /// The splash starts its work after the configured start delay, or at once when the delay is off; a
        /// splash that never starts it is hidden after a minute, which ends it with Cancel.
        /// </summary>
        [Theory]
        [InlineData("True")]
        [InlineData("False")]
        public void Splash_SelectsTheAnsweringServer_AndEndsWithOk(string startWorkWithDelay)
        {
            using (var backend = new BackendServer(Prefix))
            using (var watchdog = new System.Windows.Forms.Timer { Interval = 60000 })
            {
                backend.Start();
                PointServersAt(Prefix);
                ResetSelection();
                Program.ApplyCommandLineArguments(new[] { "LogonUI" });
                Config.WindowsClientConfigOptions["SplashWindow-StartWorkWithDelayEnabled"] = startWorkWithDelay;
                watchdog.Tick += (s, e) => Application.OpenForms.OfType<FormSplashWindow>().FirstOrDefault()?.Hide();
                watchdog.Start();
                try
                {
                    Assert.Equal(DialogResult.OK, RunSplash("InitializeSession", out FormSplashWindow splash));
                    Assert.StartsWith(Prefix, Config.SelectedServer.Url);
                    Assert.Equal("", splash.ErrorMessage);
                }
                finally
                {
                    Config.WindowsClientConfigOptions["SplashWindow-StartWorkWithDelayEnabled"] = "True";
                }
            }
        }

        [Fact]
        public void Splash_EndsWithItsError_WhenNoServerAnswers()
        {
            PointServersAt("http://127.0.0.1:18188/");
            ResetSelection();
            Program.ApplyCommandLineArguments(new[] { "LogonUI" });

            Assert.Equal(DialogResult.Abort, RunSplash("InitializeSession", out FormSplashWindow splash));
            Assert.Null(Config.SelectedServer);
            Assert.False(string.IsNullOrEmpty(splash.ErrorMessage));
        }

        /// <summary>
        /// The splash probes as the SplashWindow caller, so a condition's proxy is used: the test's listener, as the
        /// proxy, answers the probe. The server has a name, since a proxy is never used for a loopback address; a probe
        /// sent elsewhere ends on the closed port through the default proxy, so the name is never looked up.
        /// </summary>
        [Fact]
        public void Splash_ProbesThroughTheConfiguredProxy()
        {
            var proxy = new TcpListener(IPAddress.Loopback, 0);
            proxy.Start();
            string requestLine = null;
            Task.Run(() =>
            {
                using (var client = proxy.AcceptTcpClient())
                using (var stream = client.GetStream())
                {
                    requestLine = new StreamReader(stream).ReadLine();
                    byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                    stream.Write(answer, 0, answer.Length);
                }
            });
            IWebProxy defaultProxy = WebRequest.DefaultWebProxy;
            DCondition condition = Config.WindowsClientConfig.Services[0].Conditions[0];
            try
            {
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:18188/");
                PointServersAt("http://server.test:18188/");
                condition.Proxy = "http://127.0.0.1:" + ((IPEndPoint)proxy.LocalEndpoint).Port + "/";
                ResetSelection();
                Program.ApplyCommandLineArguments(new[] { "LogonUI" });

                Assert.Equal(DialogResult.OK, RunSplash("InitializeSession", out _));
                Assert.StartsWith("GET http://server.test:18188/DalneNorClient/Default.aspx?wSInf=", requestLine);
            }
            finally
            {
                WebRequest.DefaultWebProxy = defaultProxy;
                condition.Proxy = null;
                proxy.Stop();
            }
        }

        /// <summary>
        /// Runs the browser window after a successful splash and calls step on each timer tick
        /// (UI thread) until it answers true or 30 seconds pass.
        /// </summary>
        private static void RunBrowserWindow(Func<FormBrowserWindow, bool> step, params string[] args)
        {
            PointServersAt(Prefix);
            ResetSelection();
            Program.ApplyCommandLineArguments(args.Length > 0 ? args : new[] { "LogonUI" });
            Assert.Equal(DialogResult.OK, RunSplash("InitializeSession", out _));
            Config.WindowsClientConfigOptions["BrowserWindow-WindowsClientSessionInfo"] = SessionInfo;
            Config.WindowsClientConfigOptions["BrowserWindow-KeepAlive-Enabled"] = "False";

            using (var window = new FormBrowserWindow())
            {
                var timer = new System.Windows.Forms.Timer { Interval = 250 };
                DateTime end = DateTime.UtcNow.AddSeconds(30);
                timer.Tick += (s, e) =>
                {
                    if (step(window) || DateTime.UtcNow > end)
                    {
                        timer.Stop();
                        Application.ExitThread();
                    }
                };
                window.Shown += (s, e) => timer.Start();
                window.Show();
                Application.Run();
            }
        }

        private static bool AtStartPage(FormBrowserWindow window)
        {
            return window.WebBrowser?.Address != null && window.WebBrowser.Address.Contains("wSInf=") && !window.WebBrowser.IsLoading;
        }

        /// <summary>
        /// The browser window's first navigation goes to the selected server, or to its
        /// InitiateTrack.aspx with the track the caller asked for, with the session package wSInf
        /// (here passed in through BrowserWindow-WindowsClientSessionInfo, as a caller may). The arguments of
        /// a server address that carries some follow the track's.
        /// </summary>
        [Theory]
        [InlineData("LogonUI", null, "Default.aspx?wSInf=")]
        [InlineData("EnforcementClient", "InitiateTrackWithEnrollUser", "InitiateTrack.aspx?CurrentTrackID=TRACK_ENROLL_USER&wSInf=")]
        [InlineData("EnforcementClient", "InitiateTrackWithEnrollUser", "InitiateTrack.aspx?CurrentTrackID=TRACK_ENROLL_USER&Lang=en&wSInf=", "?Lang=en")]
        public void BrowserWindow_FirstNavigation_CarriesTheSessionPackage(string caller, string variant, string page, string serverPage = "Default.aspx")
        {
            DServer server = Config.WindowsClientConfig.Services[0].Servers[0];
            string shipped = server.Url;
            server.Url = new Uri(new Uri(shipped), serverPage).ToString();
            try
            {
                using (var backend = new BackendServer(Prefix))
                {
                    backend.Start();
                    string address = null;
                    RunBrowserWindow(window => AtStartPage(window) && (address = window.WebBrowser.Address) != null, caller, variant);

                    Assert.Equal(Prefix + "DalneNorClient/" + page + SessionInfo, address);
                }
            }
            finally
            {
                server.Url = shipped;
            }
        }

        /// <summary>A page outside the browse restriction is refused and the window stays where it was.</summary>
        [Fact]
        public void BrowserWindow_RefusesADeniedAddress()
        {
            using (var backend = new BackendServer(Prefix))
            {
                backend.Start();
                string before = null, after = null;
                Task<CefSharp.WinForms.LoadUrlAsyncResponse> denied = null;
                RunBrowserWindow(window =>
                {
                    if (denied == null && AtStartPage(window))
                    {
                        before = window.WebBrowser.Address;
                        denied = window.WebBrowser.LoadUrlAsync("http://www.example.com/");
                    }
                    after = window.WebBrowser?.Address;
                    return denied != null && denied.IsCompleted;
                });

                Assert.Equal(CefSharp.CefErrorCode.Aborted, denied.Result.ErrorCode);
                Assert.Equal(before, after);
            }
        }

        /// <summary>
        /// Closing reopens the splash in the FinalizeSession phase: it runs the finalization and
        /// closes with OK, telling a session that could not be finalized (none was initialized) by its error message.
        /// </summary>
        [Fact]
        public void Splash_FinalizeSession_EndsWithOk_AndReportsAFailedFinalization()
        {
            Config.WindowsClientConfigOptions["BrowserWindow-WindowsClientSessionInfo"] = "";
            Config.FinalizeSessionThreadHasCompleted = false;
            Config.FlowControl -= FlowControls.FinalizeSessionCompleted;

            Assert.Equal(DialogResult.OK, RunSplash("FinalizeSession", out FormSplashWindow splash));
            Assert.True(Config.FlowControl.HasFlag(FlowControls.UserSessionIsEnding));
            Assert.False(Config.FlowControl.HasFlag(FlowControls.FinalizeSessionCompleted));
            Assert.False(string.IsNullOrEmpty(splash.ErrorMessage));
        }

        /// <summary>
        /// FinalizeSession asks the backend for the session's reset result (behind the crypto gate, with one test
        /// engine on both sides, and with the domain membership that Windows would report): no reset for the session
        /// sets PasswordNotReset.
        /// </summary>
        [Fact]
        public void FinalizeSession_ReadsTheBackendsResetResult()
        {
            var engine = (ICryptoEngine)new Base64Engine().GetTransparentProxy();
            using (var backend = new BackendServer(Prefix, null, engine))
            {
                backend.Start();
                PointServersAt(Prefix);
                Config.SelectedService = Config.WindowsClientConfig.Services[0];
                Config.SelectedServer = Config.SelectedService.Servers[0];
                Config.ComputerIsInMicrosoftAdDomain = true;
                Config.MicrosoftAdDomainInfo = new DomainInfo.MicrosoftAdDomainInfo { ComputerName = "PC1", ComputerDomainName = "lab.local", ComputerDomainNetbiosName = "LAB" };
                Config.WindowsClientConfigOptions["UpdatePasswordCache"] = "True";
                Config.WindowsClientConfigOptions["UseFullVpnConnection"] = "False";
                Config.FlowControl -= FlowControls.PasswordNotReset;
                string session = new DWindowsClientSessionInfo_Up { WCSessionInfoGUID = Guid.NewGuid().ToString() }.Serialize();
                Config.WindowsClientConfigOptions["BrowserWindow-WindowsClientSessionInfo"] = Base64.EncodeBase64(engine.Encrypt(session));
                var helper = new WindowsClientHelper();
                typeof(WindowsClientHelper).GetField("_cryptoEngine", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(helper, engine);

                Assert.True(helper.FinalizeSession(text => { }));
                Assert.True(Config.FlowControl.HasFlag(FlowControls.PasswordNotReset));
            }
        }
    }
}

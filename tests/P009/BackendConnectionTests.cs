/*
 * Tests the client's backend connection against HTTP servers on the loopback address: server
 * selection through the web probe, a SOAP call through OpenService, and loading the configuration
 * only when it passes its schema. The tests change state that Config holds for the whole process,
 * and the engine handed to the server probe. Each test saves the shipped values first, restores
 * them in a finally block, and asserts only afterwards. A failed assertion therefore cannot leave
 * the test configuration in place. The class's collection disables parallel runs, so no other test
 * sees the temporary state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using TeltaNia.PasswordManager.WindowsClient.Common.OpenService;
using TeltaNia.PasswordManager.WindowsClient.Common.ServerSelection;
using Xunit;

namespace TeltaNia.Tests.P009
{
    /// <summary>Server selection and the OpenService client against servers on this machine.</summary>
    [Collection("P009 configuration changes")]
    public class BackendConnectionTests
    {
        static BackendConnectionTests()
        {
            // Prepare returns at once if another class already called it, so the environment is
            // set only once per process.
            P009Environment.Prepare();
        }

        [Fact]
        public void SelectionSkipsAServerThatFailsAndTakesTheFirstThatAnswersTheWebProbe()
        {
            // The server answers 200 only to a request with a PMWebProbe header equal to "TRUE"
            // and 404 to anything else, so a server counts as answering only through the web
            // probe.
            using (var server = new LoopbackServer((headers, body) =>
                headers.TryGetValue("PMWebProbe", out string probe) && probe == "TRUE" ? (200, "text/html", "ok") : (404, "text/html", "")))
            {
                // FreePort releases the port it found, so a connection here is refused; listing
                // this URL first makes selection pass over a failing server.
                string failing = "http://127.0.0.1:" + LoopbackServer.FreePort() + "/DalneNorClient/Default.aspx";
                string answering = server.BaseUrl + "DalneNorClient/Default.aspx";
                // A second URL that would also answer; selecting it instead of the answering one
                // fails the final assertion, which shows selection stops at the first server that
                // answers.
                string second = server.BaseUrl + "Other/Default.aspx";
                List<DService> shipped = Config.WindowsClientConfig.Services;
                DService shippedService = Config.SelectedService;
                DServer shippedServer = Config.SelectedServer;
                string selected;
                // HandToServerProbe returns the engine it replaces, so the finally block can hand
                // that engine back.
                object shippedEngine = Base64Engine.HandToServerProbe(new Base64Engine().GetTransparentProxy());
                try
                {
                    Config.SelectedService = null;
                    Config.SelectedServer = null;
                    // one service without conditions, so its servers are probed in order
                    Config.WindowsClientConfig.Services = new List<DService>
                    {
                        new DService { Servers = new[] { failing, answering, second }.Select(url => new DServer { Url = url, Timeout = 5000 }).ToList() }
                    };
                    // Process must report success; the selected URL is read here because the
                    // finally block puts the shipped selection back.
                    Assert.True(new ServerAndProxySelection().Process("SplashWindow", Guid.NewGuid().ToString(), null));
                    selected = Config.SelectedServer.Url;
                }
                finally
                {
                    Config.WindowsClientConfig.Services = shipped;
                    Config.SelectedService = shippedService;
                    Config.SelectedServer = shippedServer;
                    Base64Engine.HandToServerProbe(shippedEngine);
                }
                Assert.Equal(answering, selected);
            }
        }

        [Fact]
        public void ServiceCallSendsTheOperationAndItsDataAndReturnsTheAnswer()
        {
            // The client encrypts the data and decrypts the answer with 003's engine, which this
            // unsigned build refuses ("Unavailable"); the call itself is tested behind that gate.
            using (var server = new LoopbackServer((headers, body) => (200, "text/xml; charset=utf-8",
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                "<ServiceResponse xmlns=\"http://teltania.com/PasswordManager30\"><ServiceResult>answer to " +
                (body.Contains("<_OperationName>WindowsClientGetResetPasswordData</_OperationName>") && body.Contains("<_OpenServiceData>cipher</_OpenServiceData>") ? "request" : "nothing") +
                "</ServiceResult></ServiceResponse></soap:Body></soap:Envelope>")))
            using (var openService = new OpenService { Url = server.BaseUrl + "DalneNorClient/OpenService.asmx" })
            {
                // The server answers "answer to request" only if the body holds both the operation
                // name and the data in their elements, and "nothing" otherwise; the result shows
                // OpenService sent both and parsed ServiceResult.
                Assert.Equal("answer to request", openService.Service("WindowsClientGetResetPasswordData", "cipher"));
                // LastHeaders keeps the headers of the latest request; the SOAPAction value
                // includes its quotes.
                Assert.Equal("\"http://teltania.com/PasswordManager30/Service\"", server.LastHeaders["SOAPAction"]);
            }
        }

        [Theory]
        [InlineData("<Option Name=\"DefaultLocale\" Value=\"en\" />", true)]
        [InlineData("<Option Name=\"DefaultLocale\" Valu=\"en\" />", false)]
        public void AConfigurationIsLoadedOnlyWhenItPassesItsSchema(string defaultLocaleOption, bool loads)
        {
            // The theory swaps the shipped DefaultLocale option for a valid one ("Value") or one
            // with a misspelled attribute ("Valu"); only the valid one may load.
            string configFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TeltaNia", "Configuration", "PMWindowsClient", "PMWindowsClient.Config.xml");
            string shipped = File.ReadAllText(configFile);
            bool loaded;
            try
            {
                File.WriteAllText(configFile, shipped.Replace("<Option Name=\"DefaultLocale\" Value=\"en\" />", defaultLocaleOption));
                Config.ReadConfiguration(forceRead: true);
                // Loading counts only if the configuration object exists and the
                // ConfigurationLoaded flag is set.
                loaded = Config.WindowsClientConfig != null && Config.FlowControl.HasFlag(FlowControls.ConfigurationLoaded);
            }
            finally
            {
                // The shipped file is written back and reread so later tests see the shipped
                // configuration.
                File.WriteAllText(configFile, shipped);
                Config.ReadConfiguration(forceRead: true);
            }
            Assert.Equal(loads, loaded);
        }
    }
}

using System;
using System.IO;
using TeltaNia.PasswordManager.WindowsClient.Common.OpenService;
using Xunit;

namespace TeltaNia.Tests.P009
{
    /// <summary>Server selection and the OpenService client against servers on this machine.</summary>
    public class BackendConnectionTests
    {
        [Fact]
        public void SelectionSkipsAServerThatFailsAndTakesTheFirstThatAnswersTheWebProbe()
        {
            using (var server = new LoopbackServer((request, body) =>
                request.Headers["PMWebProbe"] == "TRUE" ? (200, "text/html", "ok") : (404, "text/html", "")))
            {
                string failing = "http://127.0.0.1:" + LoopbackServer.FreePort() + "/DalneNorClient/Default.aspx";
                string answering = server.BaseUrl + "DalneNorClient/Default.aspx";
                string second = server.BaseUrl + "Other/Default.aspx";
                string selected = null;
                P009Environment.InDomain(AppDomain.CurrentDomain.BaseDirectory, worker => selected = worker.SelectServer(failing, answering, second));
                Assert.Equal(answering, selected);
            }
        }

        [Fact]
        public void ServiceCallSendsTheOperationAndItsDataAndReturnsTheAnswer()
        {
            // The client encrypts the data and decrypts the answer with 003's engine, which this
            // unsigned build refuses ("Unavailable"); the call itself is tested behind that gate.
            using (var server = new LoopbackServer((request, body) => (200, "text/xml; charset=utf-8",
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                "<ServiceResponse xmlns=\"http://teltania.com/PasswordManager30\"><ServiceResult>answer to " +
                (body.Contains("<_OperationName>WindowsClientGetResetPasswordData</_OperationName>") && body.Contains("<_OpenServiceData>cipher</_OpenServiceData>") ? "request" : "nothing") +
                "</ServiceResult></ServiceResponse></soap:Body></soap:Envelope>")))
            using (var openService = new OpenService { Url = server.BaseUrl + "DalneNorClient/OpenService.asmx" })
            {
                Assert.Equal("answer to request", openService.Service("WindowsClientGetResetPasswordData", "cipher"));
                Assert.Equal("\"http://teltania.com/PasswordManager30/Service\"", server.LastHeaders["SOAPAction"]);
            }
        }

        [Theory]
        [InlineData("<Option Name=\"DefaultLocale\" Value=\"en\" />", true)]
        [InlineData("<Option Name=\"DefaultLocale\" Valu=\"en\" />", false)]
        public void AConfigurationIsLoadedOnlyWhenItPassesItsSchema(string defaultLocaleOption, bool loads)
        {
            string programFolder = P009Environment.NewTempFolder();
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
            {
                File.Copy(file, Path.Combine(programFolder, Path.GetFileName(file)));
            }
            string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TeltaNia", "Configuration", "PMWindowsClient");
            string configFolder = Path.Combine(programFolder, "TeltaNia", "Configuration", "PMWindowsClient");
            Directory.CreateDirectory(configFolder);
            File.Copy(Path.Combine(shipped, "PMWindowsClient.Config.xsd"), Path.Combine(configFolder, "PMWindowsClient.Config.xsd"));
            File.WriteAllText(Path.Combine(configFolder, "PMWindowsClient.Config.xml"),
                File.ReadAllText(Path.Combine(shipped, "PMWindowsClient.Config.xml")).Replace("<Option Name=\"DefaultLocale\" Value=\"en\" />", defaultLocaleOption));

            bool loaded = !loads;
            P009Environment.InDomain(programFolder, worker => loaded = worker.ConfigurationLoaded());
            Assert.Equal(loads, loaded);
        }
    }
}

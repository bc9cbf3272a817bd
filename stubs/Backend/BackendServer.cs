// Stand-in for the self-service backend server (not the product's server): request routing, the
// SOAP 1.1 OpenService endpoint and the pages. The Windows client encrypts each OpenService request
// with the project's crypto engine; this stand-in decrypts it with the same engine, computes the
// answer from what the request holds and the resets/enrollments made on its pages, and encrypts
// the 005 answer class the client deserializes.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using TeltaNia.BRAVELIA.Data;
using TeltaNia.BRAVELIA.Data.OpenService;
using TeltaNia.Common.Constants.WindowsClient;
using TeltaNia.Common.Util;
using TeltaNia.Crypto.Application.Service;
using TeltaNia.Crypto.Contract.Interface;

namespace TeltaNia.Backend.Stub
{
    public sealed class BackendServer : IDisposable
    {
        internal const string SoapNamespace = "http://teltania.com/PasswordManager30";

        /// <summary>A password reset made on the reset page, kept per client session GUID.</summary>
        internal sealed class ResetRecord
        {
            internal string UserID;
            internal string Domain;
            internal string EncryptedPassword;
        }

        private readonly HttpListener Listener = new HttpListener();
        private ICryptoEngine zCryptoEngine;
        /// <summary>The project's crypto engine, created on first use (its key store lives on the machine).</summary>
        private ICryptoEngine CryptoEngine => zCryptoEngine ?? (zCryptoEngine = CryptoService.GetInstance().GetCryptoEngine());
        private Thread ListenerThread;

        internal readonly ConcurrentDictionary<string, ResetRecord> Resets = new ConcurrentDictionary<string, ResetRecord>(StringComparer.OrdinalIgnoreCase);
        /// <summary>The enrollment state of a user as GetUserInformation answers it.</summary>
        public sealed class UserRecord
        {
            public UserEnrollmentStatus Status;
            public string EnforcementMethod;
            public int CheckInterval;
            public int GracePeriod;
        }

        /// <summary>Users known to the stand-in (users file, SetUser, the enroll page).</summary>
        internal readonly ConcurrentDictionary<string, UserRecord> Users = new ConcurrentDictionary<string, UserRecord>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// prefix: the address to listen on (e.g. http://127.0.0.1:18080/). usersFile: optional, one
        /// user per line "UserID;UserEnrollmentStatus;EnforcementMethod;CheckIntervalMinutes;GracePeriodDays".
        /// engine: the crypto engine to use instead of the project's default one (optional).
        /// </summary>
        public BackendServer(string prefix, string usersFile = null, ICryptoEngine engine = null)
        {
            zCryptoEngine = engine;
            Listener.Prefixes.Add(prefix);
            if (!string.IsNullOrEmpty(usersFile) && File.Exists(usersFile))
            {
                foreach (string line in File.ReadAllLines(usersFile))
                {
                    string[] f = line.Split(';');
                    if (f.Length >= 5 && !line.TrimStart().StartsWith("#"))
                    {
                        SetUser(f[0].Trim(), (UserEnrollmentStatus)Enum.Parse(typeof(UserEnrollmentStatus), f[1].Trim(), true), f[2].Trim(), int.Parse(f[3]), int.Parse(f[4]));
                    }
                }
            }
        }

        public void SetUser(string userId, UserEnrollmentStatus status, string enforcementMethod, int checkInterval, int gracePeriod)
        {
            Users[userId] = new UserRecord { Status = status, EnforcementMethod = enforcementMethod, CheckInterval = checkInterval, GracePeriod = gracePeriod };
        }

        public void Start()
        {
            Listener.Start();
            ListenerThread = new Thread(Serve) { IsBackground = true, Name = "BackendStandIn" };
            ListenerThread.Start();
        }

        public void Dispose()
        {
            try { Listener.Stop(); Listener.Close(); } catch (Exception) { }
        }

        private void Serve()
        {
            while (Listener.IsListening)
            {
                HttpListenerContext context;
                try { context = Listener.GetContext(); }
                catch (Exception) { return; }
                try { Handle(context); }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    TryWrite(context.Response, 500, "text/plain", ex.Message);
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath;
            Console.WriteLine("{0} {1}", request.HttpMethod, request.Url);

            if ("TRUE".Equals(request.Headers["PMWebProbe"], StringComparison.OrdinalIgnoreCase))
            {
                TryWrite(context.Response, 200, "text/plain", "OK");
            }
            else if (path.EndsWith("/OpenService.asmx", StringComparison.OrdinalIgnoreCase) && request.HttpMethod == "POST")
            {
                string body;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
                string answer;
                try
                {
                    answer = AnswerSoap(body);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    TryWrite(context.Response, 500, "text/xml; charset=utf-8", "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault><faultcode>soap:Server</faultcode><faultstring>"
                        + System.Security.SecurityElement.Escape(ex.Message) + "</faultstring></soap:Fault></soap:Body></soap:Envelope>");
                    return;
                }
                TryWrite(context.Response, 200, "text/xml; charset=utf-8", answer);
            }
            else
            {
                string page = Pages.Render(this, path, request.Url.Query, out int status);
                TryWrite(context.Response, status, "text/html; charset=utf-8", page);
            }
        }

        private static void TryWrite(HttpListenerResponse response, int status, string contentType, string text)
        {
            try
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                response.StatusCode = status;
                response.ContentType = contentType;
                response.ContentLength64 = data.Length;
                response.OutputStream.Write(data, 0, data.Length);
                response.OutputStream.Close();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// SOAP 1.1 document/literal wrapped: Service(_OperationName, _OpenServiceData) answers
        /// ServiceResponse/ServiceResult, as the client proxy (009 OpenService/Reference.cs) expects.
        /// </summary>
        internal string AnswerSoap(string envelope)
        {
            var document = new XmlDocument();
            document.LoadXml(envelope);
            var ns = new XmlNamespaceManager(document.NameTable);
            ns.AddNamespace("t", SoapNamespace);
            string operationName = document.SelectSingleNode("//t:Service/t:_OperationName", ns)?.InnerText;
            string data = document.SelectSingleNode("//t:Service/t:_OpenServiceData", ns)?.InnerText;

            string result = CryptoEngine.Encrypt(Service(operationName, CryptoEngine.Decrypt(data)));

            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                 + "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">"
                 + "<soap:Body><ServiceResponse xmlns=\"" + SoapNamespace + "\"><ServiceResult>" + System.Security.SecurityElement.Escape(result) + "</ServiceResult></ServiceResponse></soap:Body></soap:Envelope>";
        }

        /// <summary>
        /// The plain-text answer (a serialized 005 class) to one decrypted request.
        /// </summary>
        internal string Service(string operationName, string request)
        {
            Operation operation = (Operation)Enum.Parse(typeof(Operation), operationName, true);
            switch (operation)
            {
                case Operation.WindowsClientGetResetPasswordData:
                {
                    var up = DWindowsClientGetResetPasswordData_Up.DeSerialize(request);
                    var down = new DWindowsClientGetResetPasswordData_Down();
                    down.OperationStatus = OperationStatus.Success;
                    down.WCSessionInfoGUID = up.WCSessionInfoGUID;
                    down.WCSessionInfoHostname = up.WCSessionInfoHostname;
                    if (up.WCSessionInfoGUID != null && Resets.TryGetValue(up.WCSessionInfoGUID, out ResetRecord reset))
                    {
                        down.PasswordSource = PasswordSource.ResetPasswordV2.ToString();
                        down.UserID = reset.UserID;
                        down.Domain = reset.Domain;
                        down.EncryptedPassword = reset.EncryptedPassword;
                    }
                    else
                    {
                        down.PasswordSource = PasswordSource.Undefined.ToString();
                    }
                    return down.Serialize();
                }
                case Operation.WindowsClientInteractServerSession:
                case Operation.WindowsClientInteractFrontendServerSession:
                {
                    var xml = new XmlDocument();
                    xml.LoadXml(request);
                    var down = new DWindowsClientInteractServerSession_Down();
                    down.OperationName = operationName;
                    down.OperationStatus = OperationStatus.Success;
                    down.WCSessionInfoGUID = FirstText(xml, "WCSessionInfoGUID");
                    down.WCSessionInfoHostname = FirstText(xml, "WCSessionInfoHostname");
                    down.WCSessionInfoDomain = FirstText(xml, "WCSessionInfoDomain");
                    down.WCSessionInfoTimestamp = DateTime.Now;
                    return down.Serialize();
                }
                case Operation.WindowsClientUpdateOperationStatus:
                {
                    var xml = new XmlDocument();
                    xml.LoadXml(request);
                    var down = new DWindowsClientUpdateOperationStatus_Down();
                    down.OperationStatus = OperationStatus.Success;
                    down.WCSessionInfoGUID = FirstText(xml, "WCSessionInfoGUID");
                    down.WCSessionInfoHostname = FirstText(xml, "WCSessionInfoHostname");
                    down.WCSessionInfoTimestamp = DateTime.Now;
                    return down.Serialize();
                }
                case Operation.GetUserInformation:
                {
                    var user = DUserIdentification.DeSerialize(request);
                    var info = new DUserInformation();
                    info.OperationStatus = OperationStatus.Success;
                    if (user.UserID != null && Users.TryGetValue(user.UserID, out UserRecord record))
                    {
                        info.UserEnrollmentStatus = record.Status;
                        info.UserEnrollmentEnforcementMethod = record.EnforcementMethod;
                        info.UserEnrollmentStatusCheckInterval = record.CheckInterval;
                        info.UserEnrollmentEnforcementGracePeriod = record.GracePeriod;
                    }
                    else
                    {
                        // A user the stand-in does not know is reported as such, with no enforcement.
                        info.UserEnrollmentStatus = UserEnrollmentStatus.UserNotFound;
                        info.UserEnrollmentEnforcementMethod = "None";
                    }
                    return info.Serialize();
                }
                default:
                    throw new NotSupportedException("The backend stand-in does not serve operation '" + operationName + "'.");
            }
        }

        private static string FirstText(XmlDocument xml, string localName)
        {
            XmlNodeList nodes = xml.GetElementsByTagName(localName);
            return nodes.Count > 0 ? nodes[0].InnerText : null;
        }

        /// <summary>
        /// Reads the client's session package (wSInf: Base64 of the encrypted
        /// DWindowsClientSessionInfo_Up), or null when it cannot be read.
        /// </summary>
        public TeltaNia.BRAVELIA.Data.PMWebService.DWindowsClientSessionInfo_Up ReadSessionInfo(string wSInf)
        {
            try
            {
                if (string.IsNullOrEmpty(wSInf)) return null;
                string cipher = Base64.IsBase64String(wSInf) ? Base64.DecodeBase64(wSInf) : wSInf;
                return TeltaNia.BRAVELIA.Data.PMWebService.DWindowsClientSessionInfo_Up.DeSerialize(CryptoEngine.Decrypt(cipher));
            }
            catch (Exception)
            {
                return null;
            }
        }

        internal string EncryptPassword(string password)
        {
            return CryptoEngine.Encrypt(password);
        }
    }
}

using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace TeltaNia.Tests.P009
{
    /// <summary>An HTTP listener on 127.0.0.1 that records each request and answers it with the given function.</summary>
    internal sealed class LoopbackServer : IDisposable
    {
        private readonly HttpListener zListener = new HttpListener();
        internal readonly string BaseUrl;
        internal string LastBody;
        internal WebHeaderCollection LastHeaders;

        internal LoopbackServer(Func<HttpListenerRequest, string, (int Status, string ContentType, string Body)> answer)
        {
            BaseUrl = "http://127.0.0.1:" + FreePort() + "/";
            zListener.Prefixes.Add(BaseUrl);
            zListener.Start();
            new Thread(() =>
            {
                while (zListener.IsListening)
                {
                    try
                    {
                        HttpListenerContext context = zListener.GetContext();
                        string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                        LastBody = body;
                        LastHeaders = (WebHeaderCollection)context.Request.Headers;
                        var (status, contentType, text) = answer(context.Request, body);
                        byte[] bytes = Encoding.UTF8.GetBytes(text ?? "");
                        context.Response.StatusCode = status;
                        context.Response.ContentType = contentType;
                        context.Response.ContentLength64 = bytes.Length;
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        context.Response.Close();
                    }
                    catch (Exception)
                    {
                    }
                }
            }) { IsBackground = true }.Start();
        }

        internal static int FreePort()
        {
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }

        public void Dispose()
        {
            zListener.Close();
        }
    }
}

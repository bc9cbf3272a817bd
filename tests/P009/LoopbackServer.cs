/*
 * Serves HTTP on a loopback port the system assigns, handling one connection at a time on a
 * background thread. For each request it reads the request line and headers, reads exactly
 * Content-Length bytes of body, and stores the headers in LastHeaders. It then writes the reply
 * from the answer function, marked Connection: close. Dispose stops the listener, which makes the
 * waiting AcceptTcpClient throw and ends the loop. It then waits up to five seconds for the
 * thread. FreePort gives tests a port where nothing listens.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace TeltaNia.Tests.P009
{
    /// <summary>
    /// A plain HTTP/1.1 server on 127.0.0.1 (one request per connection) that answers each request
    /// with the given function of its headers and body.
    /// </summary>
    internal sealed class LoopbackServer : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, read back in the constructor to build BaseUrl.
        /// </summary>
        private readonly TcpListener zListener = new TcpListener(IPAddress.Loopback, 0);
        private readonly Thread zThread;
        internal readonly string BaseUrl;
        /// <summary>
        /// Written on the server thread and read by tests after their request has completed; only
        /// the latest request's headers are kept.
        /// </summary>
        internal Dictionary<string, string> LastHeaders;

        internal LoopbackServer(Func<Dictionary<string, string>, string, (int Status, string ContentType, string Body)> answer)
        {
            // The listener must be started before LocalEndpoint reports the bound port.
            zListener.Start();
            BaseUrl = "http://127.0.0.1:" + ((IPEndPoint)zListener.LocalEndpoint).Port + "/";
            zThread = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        using (TcpClient client = zListener.AcceptTcpClient())
                        using (NetworkStream stream = client.GetStream())
                        {
                            // Case-insensitive, so lookups such as "Content-Length" or
                            // "SOAPAction" match however the client capitalises them.
                            var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                            // The request line is read and dropped; method and path never reach
                            // the answer function.
                            string line = ReadLine(stream);
                            while (!string.IsNullOrEmpty(line = ReadLine(stream)))
                            {
                                int colon = line.IndexOf(':');
                                headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                            }
                            // Without a Content-Length header the body is empty.
                            byte[] body = new byte[headers.TryGetValue("Content-Length", out string length) ? int.Parse(length) : 0];
                            // Read may return fewer bytes than asked, so the loop runs until the
                            // whole body is in.
                            for (int read = 0; read < body.Length;)
                            {
                                read += stream.Read(body, read, body.Length - read);
                            }
                            LastHeaders = headers;
                            var (status, contentType, text) = answer(headers, Encoding.UTF8.GetString(body));
                            // A null body text becomes empty content with Content-Length 0.
                            byte[] content = Encoding.UTF8.GetBytes(text ?? "");
                            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + " X\r\nContent-Type: " + contentType + "\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
                            stream.Write(head, 0, head.Length);
                            stream.Write(content, 0, content.Length);
                        }
                    }
                }
                catch (Exception)
                {
                    // the listener was stopped
                }
            }) { IsBackground = true };
            zThread.Start();
        }

        private static string ReadLine(Stream stream)
        {
            var line = new StringBuilder();
            // Reading byte by byte keeps body bytes from being consumed with the headers; CR is
            // dropped, LF ends the line, and end of stream returns what was read so far.
            for (int b = stream.ReadByte(); b >= 0 && b != '\n'; b = stream.ReadByte())
            {
                if (b != '\r') line.Append((char)b);
            }
            return line.ToString();
        }

        /// <summary>A port on which nothing listens.</summary>
        internal static int FreePort()
        {
            // Binds to port 0, reads the port the system assigned and releases it again.
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }

        public void Dispose()
        {
            zListener.Stop();
            // The wait is bounded so a stuck thread cannot hang disposal; it is a background
            // thread and will not keep the process alive.
            zThread.Join(5000);
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Cylerel.Tests
{
    /// <summary>
    /// An HttpListener on 127.0.0.1 that records each request and answers through a handler.
    /// </summary>
    internal sealed class LoopbackServer : IDisposable
    {
        internal sealed class Request
        {
            public string Method, Path, Body;
            public WebHeaderCollection Headers;
        }

        private readonly HttpListener listener = new HttpListener();
        public readonly List<Request> Requests = new List<Request>();
        public string Url { get; }

        public LoopbackServer(Action<Request, HttpListenerResponse> handler)
        {
            // HttpListener prefixes must end in "/", so the URL is built with a trailing slash.
            Url = "http://127.0.0.1:" + FreePort() + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    // Once the listener is closed, GetContextAsync throws and the loop returns.
                    try { context = await listener.GetContextAsync(); }
                    catch (Exception) { return; }
                    var request = new Request
                    {
                        Method = context.Request.HttpMethod,
                        Path = context.Request.Url.AbsolutePath,
                        Headers = (WebHeaderCollection)context.Request.Headers,
                        Body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd()
                    };
                    // Adds under a lock on the list itself, because the loop runs on a thread-pool
                    // thread.
                    lock (Requests) Requests.Add(request);
                    handler(request, context.Response);
                    // Closing after the handler sends what Write put into the response and lets
                    // the client's call complete.
                    context.Response.Close();
                }
            });
        }

        public static int FreePort()
        {
            // Port 0 lets the OS choose a free port. The probe is then stopped so the HttpListener
            // can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public static void Write(HttpListenerResponse response, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        public void Dispose() => listener.Close();
    }
}

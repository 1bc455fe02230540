/*
 * Hosts ASP.NET Web API on a bare HttpListener. Main reads the listen prefix from app settings,
 * starts the listener and then blocks forever. Start maps routes of the form
 * api/{controller}/{action}, wraps an HttpServer in an HttpMessageInvoker and runs an accept loop
 * on the thread pool. Serve turns each listener request into an HttpRequestMessage, sends it
 * through the Web API pipeline, and copies the status, headers and body back onto the listener
 * response before closing it.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;

namespace Cylerel.KsbbLocalServerWin7
{
    /// <summary>
    /// 本地服务：在 App.config 的 ListenUrl 上以 HttpListener 承载 Web API
    /// </summary>
    public class Program
    {
        static void Main()
        {
            string url = ConfigurationManager.AppSettings["ListenUrl"];
            using (Start(url))
            {
                Console.WriteLine("Listening on " + url);
                // Blocks forever so the using block never disposes the listener while the
                // background loop is accepting requests.
                Thread.Sleep(Timeout.Infinite);
            }
        }

        internal static HttpListener Start(string url)
        {
            var config = new HttpConfiguration();
            config.Routes.MapHttpRoute("DefaultApi", "api/{controller}/{action}");
            var invoker = new HttpMessageInvoker(new HttpServer(config));
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    // GetContextAsync throws once the listener is stopped or closed, and the loop
                    // ends there.
                    try { context = await listener.GetContextAsync(); }
                    catch (Exception) { break; }
                    // Not awaited, so requests are served concurrently and the loop goes straight
                    // back to accepting.
                    _ = Serve(invoker, context);
                }
            });
            return listener;
        }

        private static async Task Serve(HttpMessageInvoker invoker, HttpListenerContext context)
        {
            HttpListenerRequest req = context.Request;
            using (var request = new HttpRequestMessage(new HttpMethod(req.HttpMethod), req.Url))
            {
                if (req.HasEntityBody)
                    request.Content = new StreamContent(req.InputStream);
                foreach (string name in req.Headers.AllKeys)
                {
                    string[] values = req.Headers.GetValues(name);
                    // Content headers such as Content-Type are refused by the request header
                    // collection, so they go onto the content instead; when there is no body they
                    // are dropped.
                    if (!request.Headers.TryAddWithoutValidation(name, values))
                        request.Content?.Headers.TryAddWithoutValidation(name, values);
                }
                HttpListenerResponse res = context.Response;
                using (HttpResponseMessage response = await invoker.SendAsync(request, CancellationToken.None))
                {
                    res.StatusCode = (int)response.StatusCode;
                    var headers = response.Content == null ? response.Headers : response.Headers.Concat(response.Content.Headers);
                    // Content-Length is not copied, so the listener response frames the body
                    // written below by itself.
                    foreach (var header in headers.Where(h => h.Key != "Content-Length"))
                        res.Headers.Add(header.Key, string.Join(",", header.Value));
                    if (response.Content != null)
                        await response.Content.CopyToAsync(res.OutputStream);
                }
                res.Close();
            }
        }
    }
}

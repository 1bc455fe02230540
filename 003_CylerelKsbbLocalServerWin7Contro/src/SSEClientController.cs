/*
 * A Web API POST action that forwards a request described by the posted model to another URL,
 * asking for a server-sent event stream. It builds that request from the model's method, URL,
 * headers, form fields and local file paths. It sends the request, then reads the response line by
 * line until the stream ends, discarding each line. Any exception becomes a 500 error response
 * carrying the exception message.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web.Http;
using Cylerel.KsbbLocalServerWin7.Models;
using HttpClient = System.Net.Http.HttpClient;

namespace Cylerel.KsbbLocalServerWin7.Controllers
{
    /// <summary>
    /// The template takes both controller and action from the path, so this action is reached at
    /// api/SSEClient/SSEClient.
    /// </summary>
    [RouteAttribute("api/{controller}/{action}")]
    public class SSEClientController : ApiController
    {
        [HttpPost]
        public async Task SSEClient([FromBody] SSEClientModel model)
        {
            try
            {
               
                // Upper-casing lets the caller send "post" or "Post" and still get the POST
                // method.
                HttpMethod httpMethod = new HttpMethod(model.Method.ToUpper());
                using (HttpClient client = new HttpClient())
                {
                    // This sets TLS 1.2 on the process-wide ServicePointManager, so it applies to
                    // other connections in the process too.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    using (HttpRequestMessage request = new HttpRequestMessage(httpMethod, model.Url))
                    {
                        // 设置请求头部，以表明接受的是事件流格式  
                        request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("text/event-stream"));

                        // 添加请求头部
                        foreach (var item in model.Headers)
                        {
                            // HttpRequestHeaders.Add rejects content headers such as Content-Type,
                            // so passing one here ends in a 500 response.
                            request.Headers.Add(item.Key, item.Value);
                        }

                        MultipartFormDataContent batchContent = new MultipartFormDataContent();
                        // The multipart body is attached even when there are no fields or files,
                        // so every forwarded request carries one.
                        request.Content = batchContent;
                        if (model.Datas != null && model.Datas.Count > 0)
                        {
                            foreach (var data in model.Datas)
                            {
                                // Each value goes through ToString, so non-string values are sent
                                // as their text form.
                                StringContent stringContent = new StringContent(data.Value.ToString());
                                batchContent.Add(stringContent, data.Key);
                            }
                        }

                        if (model.Files != null && model.Files.Count > 0)
                        {
                            foreach (string file in model.Files)
                            {
                                FileStream fileStream = File.OpenRead(file);
                                StreamContent streamContent = new StreamContent(fileStream);
                                streamContent.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                                // Every file part shares the form name from Para, and each takes
                                // its file name from the last segment of its path.
                                streamContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                                {
                                    Name = model.Para,
                                    FileName = Path.GetFileName(file)
                                };

                                batchContent.Add(streamContent);
                            }
                        }

                       


                        //读取数据
                        using (HttpResponseMessage response = await client.SendAsync(request))
                        {
                            // A non-success status throws here, and the catch below turns that
                            // exception into a 500 response.
                            response.EnsureSuccessStatusCode(); // 确保响应状态码表示成功
                            if (response.IsSuccessStatusCode)
                            {
                                using (Stream stream = await response.Content.ReadAsStreamAsync())
                                {
                                    using (StreamReader reader = new StreamReader(stream))
                                    {
                                        while (!reader.EndOfStream)
                                        {
                                            // Lines are read and discarded, so the action finishes
                                            // only when the upstream server closes the stream.
                                            await reader.ReadLineAsync();
                                        }
                                    }
                                }
                            }
                        }
                        
                    }  
                } 
            }
            catch (Exception ex)
            {
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message));
            }
        }
    }

}

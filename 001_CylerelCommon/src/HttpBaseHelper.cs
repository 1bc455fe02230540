/*
 * Wraps one HttpClient per instance for GET, JSON POST, file download and multipart upload calls,
 * returning response text, a saved file's name, or nothing for SaveFileAsync. Each instance method
 * first copies the caller's headers into the client's default headers and then sends the request.
 * A non-2xx status throws through EnsureSuccessStatusCode, and the catch turns any
 * HttpRequestException into a logged error with a null result. Because the default headers live on
 * the shared client, headers from earlier calls are still sent on later ones. The static SendData
 * works on its own: it builds a throwaway client per call, adds its own authorization headers and
 * catches every exception raised while sending.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Sunny.UI;

namespace Cylerel.Common
{
    internal class HttpBaseHelper
    {

        /// <summary>
        /// Shared by every instance method for the life of the object, so its DefaultRequestHeaders
        /// accumulate across calls and its Timeout applies to each request.
        /// </summary>
        private readonly HttpClient _httpClient;

        /// <summary>
        /// 构造方法
        /// </summary>
        internal HttpBaseHelper()
        {
            // Sets the process-wide ServicePointManager protocol to TLS 1.2, which affects
            // connections made through ServicePointManager across the process and not just this
            // client; the other constructors leave the setting as it is.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            _httpClient = new HttpClient();
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="handler">消息处理对象</param>
        /// <param name="timeOut">超时时间</param>
        internal HttpBaseHelper(HttpMessageHandler handler, TimeSpan? timeOut)
        {
            _httpClient = new HttpClient(handler);
            // Without a value the client keeps HttpClient's default timeout of 100 seconds; a
            // timed-out request surfaces as TaskCanceledException, which the methods below do not
            // catch.
            if (timeOut.HasValue)
                _httpClient.Timeout = timeOut.Value;
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="handler">处理对象</param>
        /// <param name="timeOut">操作时间</param>
        internal HttpBaseHelper(HttpClientHandler handler, TimeSpan? timeOut)
        {
            _httpClient = new HttpClient(handler);
            if (timeOut.HasValue)
                _httpClient.Timeout = timeOut.Value;
        }

        /// <summary>
        ///  获取请求数据
        /// </summary>
        /// <param name="url">请求地址</param>
        /// <param name="headers">头部信息</param>
        internal async Task<string> GetAsync(string url, Dictionary<string, string> headers)
        {
            try
            {
                // A key already present keeps its first value, so a different value for the same
                // key on a later call has no effect; new keys are added and then sent on every
                // later request from this instance.
                headers.ForEach(h =>
                {
                    if (!_httpClient.DefaultRequestHeaders.Contains(h.Key))
                        _httpClient.DefaultRequestHeaders.Add(h.Key, h.Value);
                });

                // ResponseHeadersRead lets the call return as soon as the headers arrive;
                // ReadAsStringAsync then reads the whole body.
                HttpResponseMessage response = await _httpClient.GetAsync(url, HttpCompletionOption.ResponseHeadersRead);
                // A non-2xx status throws HttpRequestException here, and the catch below turns it
                // into a logged error and a null return.
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsStringAsync();

            }
            catch (HttpRequestException e)
            {
                LogHelper.Instance.Error(e);
                return null;
            }
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="url">路径</param>
        /// <param name="headers">头部信息</param>
        /// <param name="fileName">文件名称不带扩展名</param>
        /// <returns>下载之后的结果</returns>
        internal Task<string> DownFile(string url, Dictionary<string, string> headers, string fileName)
        {
            // Runs entirely on the calling thread by blocking on each async call, then returns an
            // already completed task that holds the saved file's name, or null after an
            // HttpRequestException.
            try
            {
                headers.ForEach(h =>
                {
                    if (!_httpClient.DefaultRequestHeaders.Contains(h.Key))
                        _httpClient.DefaultRequestHeaders.Add(h.Key, h.Value);
                });             

                var response = _httpClient.GetAsync(url, HttpCompletionOption.ResponseHeadersRead).GetAwaiter().GetResult();
                response.EnsureSuccessStatusCode();


                // Path.GetExtension yields null only when there is no Content-Disposition file
                // name, and only then is the URL's extension used; for example a header file name
                // "report.pdf" turns fileName "out" into "out.pdf". Quotes are trimmed first
                // because the header value may carry them.
                string ext = Path.GetExtension(response.Content.Headers.ContentDisposition?.FileName?.Trim('\"'))??Path.GetExtension(url);

                fileName = fileName + ext;

                // File.Create creates or overwrites the file and resolves a relative name against
                // the current directory; IO errors here are not caught and reach the caller.
                using (FileStream fs = File.Create(fileName))
                {
                    response.Content.CopyToAsync(fs).GetAwaiter().GetResult();
                }
                

            }
            catch (HttpRequestException e)
            {
                LogHelper.Instance.Error(e);
                // For HTTP errors a null result is the only failure signal the caller gets.
                fileName = null;
            }

            return Task.FromResult(fileName);
        }

      


        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="url">路径</param>
        /// <param name="headers">头部信息</param>
        /// <param name="fileName">文件名称不带扩展名</param>
        /// <returns>下载之后的结果</returns>
        internal async Task<string> DownFileAsync(string url, Dictionary<string, string> headers, string fileName)
        {
            // Same steps as DownFile, but each step is awaited instead of blocked on, so the
            // calling thread is free while the headers and body arrive.
            try
            {

                headers.ForEach(h =>
                {
                    if (!_httpClient.DefaultRequestHeaders.Contains(h.Key))
                        _httpClient.DefaultRequestHeaders.Add(h.Key, h.Value);
                });

                HttpResponseMessage response = await _httpClient.GetAsync(url, HttpCompletionOption.ResponseHeadersRead);
                response.EnsureSuccessStatusCode();


                string ext = Path.GetExtension(response.Content.Headers.ContentDisposition?.FileName?.Trim('\"')) ?? Path.GetExtension(url);

                fileName = fileName + ext;

                using (FileStream fileStream = File.Create(fileName))
                {
                    // The body is streamed straight into the file instead of being buffered in
                    // memory, which ResponseHeadersRead makes possible.
                    await response.Content.CopyToAsync(fileStream);
                }

            }
            catch (HttpRequestException e)
            {
                LogHelper.Instance.Error(e);
                fileName = null;
            }

            return fileName;
        }


        /// <summary>
        /// 提交数据
        /// </summary>
        /// <param name="url">请求地址</param>
        /// <param name="data">数据字符串</param>
        /// <param name="headers">头部信息</param>
        internal async Task<string> PostAsync(string url, string data, Dictionary<string, string> headers)
        {
            try
            {
                // The body is always labelled application/json in UTF-8, whatever data holds; null
                // data makes StringContent throw ArgumentNullException, which is not caught here.
                StringContent requestContent = new StringContent(data, Encoding.UTF8, "application/json");

                headers.ForEach(h => {
                    if (!_httpClient.DefaultRequestHeaders.Contains(h.Key))
                        _httpClient.DefaultRequestHeaders.Add(h.Key, h.Value); });
                // Unlike the GET methods this uses the default completion option, so the whole
                // response is buffered before the status check.
                HttpResponseMessage response = await _httpClient.PostAsync(url, requestContent);
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsStringAsync();
            }
            catch (HttpRequestException e)
            {
                LogHelper.Instance.Error(e);
                return null;
            }
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="url">请求地址</param>
        /// <param name="headers">头部信息</param>
        /// <param name="filePaths">文件组</param>
        internal async Task<string> UploadFilesAsync(string url, Dictionary<string, string> headers, string[] filePaths, string paraName)
        {
            // Every opened stream is kept here so the finally block can close all of them,
            // including those opened before a later File.OpenRead fails.
            List<FileStream> fileStreams = new List<FileStream>();

            try
            {
                headers.ForEach(h =>
                {
                    if (!_httpClient.DefaultRequestHeaders.Contains(h.Key))
                        _httpClient.DefaultRequestHeaders.Add(h.Key, h.Value);
                });

                MultipartFormDataContent multipartFormData = new MultipartFormDataContent();

                filePaths.ForEach(filepath =>
                {
                    // A missing or locked file throws an IO exception that is not caught; it
                    // propagates after the finally block runs.
                    FileStream fileStream = File.OpenRead(filepath);
                    fileStreams.Add(fileStream);

                    StreamContent streamContent = new StreamContent(fileStream);
                    streamContent.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                    // Every part uses the same form field name paraName and sends only the file's
                    // name as FileName, without its directory.
                    streamContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                    {
                        Name = paraName,
                        FileName = Path.GetFileName(filepath)
                    };
                    multipartFormData.Add(streamContent);
                });

                var response = await _httpClient.PostAsync(url, multipartFormData);
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsStringAsync();
            }
            catch (HttpRequestException e)
            {
                LogHelper.Instance.Error(e);
                return null;
            }
            finally
            {
                // Runs on success, on failure and on early return alike, after the request has
                // finished reading the streams.
                fileStreams.ForEach(stream =>
                {
                    stream.Close();
                });
            }
        }

        /// <summary>
        /// 上传流对象
        /// </summary>
        /// <param name="url">请求地址</param>
        /// <param name="headers">头部信息</param>
        /// <param name="streamDics">文件名及对应的流对象</param>
        internal async Task<string> UploadFilesAsync(string url, Dictionary<string, string> headers, Dictionary<string, Stream> streamDics, string paraName)
        {
            try
            {
                headers.ForEach(h =>
                {
                    if (!_httpClient.DefaultRequestHeaders.Contains(h.Key))
                        _httpClient.DefaultRequestHeaders.Add(h.Key, h.Value);
                });

                MultipartFormDataContent multipartFormData = new MultipartFormDataContent();

                // The caller keeps ownership of these streams and they are not closed here. Each
                // one is read from its current position, so a stream already read to its end
                // uploads no data.
                streamDics.ForEach(dic =>
                {
                    StreamContent streamContent = new StreamContent(dic.Value);
                    streamContent.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                    streamContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                    {
                        Name = paraName,
                        FileName = dic.Key
                    };
                    multipartFormData.Add(streamContent);
                });

                var response = await _httpClient.PostAsync(url, multipartFormData);

                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsStringAsync();
            }
            catch (HttpRequestException e)
            {
                LogHelper.Instance.Error(e);
                return null;
            }
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="method">方法</param>
        /// <param name="url">链接</param>
        /// <param name="data">数据</param>
        /// <param name="mediaType">类型</param>
        internal static string SendData(HttpMethod method, string url, string data = "", string mediaType = "application/json")
        {
            // An empty string, not null, is returned for a failed status or any exception, so
            // callers cannot tell an empty body from a failure.
            string result = "";
            try
            {
                // A new client is created for each call and disposed at the end; the instance
                // field and its default headers are not used here.
                using (var client = new HttpClient())
                {
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;


                    using (var request = new HttpRequestMessage(method, url))
                    {

                        // Both values are read from ParametersBaseHelper when the call is made, so
                        // each request picks up their current values.
                        request.Headers.Add("Authorization", ParametersBaseHelper.Token);
                        request.Headers.Add("deviceCode", ParametersBaseHelper.DeviceCode);
                        // With empty data the request carries no body and no content type.
                        if (!string.IsNullOrEmpty(data))
                        {
                            request.Content = new StringContent(data, Encoding.UTF8, mediaType);
                        }
                        // .Result blocks the calling thread until the response arrives; a failure
                        // comes wrapped in AggregateException and lands in the catch below.
                        using (var response = client.SendAsync(request).Result)
                        {
                            // A non-success status is not logged and leaves result empty.
                            if (response.IsSuccessStatusCode)
                            {
                                result = response.Content.ReadAsStringAsync().Result;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Writes the URL, the request data and the full exception text together in one log
                // entry.
                LogHelper.Instance.Error(string.Format("【URL：{0}】\r\n【data：{1}】】\r\n【ex：{2}】", url, data, ex.ToString()));
            }

            return result;
        }



        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="url">路径</param>
        /// <param name="headers">头部信息</param>
        /// <param name="data">数据</param>
        /// <param name="fileName">全路径</param>
        internal async Task SaveFileAsync(string url, Dictionary<string, string> headers, string data, string fileName)
        {
            try
            {

                // Posts data as JSON and writes the response body to fileName exactly as given,
                // with no extension added.
                StringContent requestContent = new StringContent(data, Encoding.UTF8, "application/json");

                headers.ForEach(h =>
                {
                    if (!_httpClient.DefaultRequestHeaders.Contains(h.Key))
                        _httpClient.DefaultRequestHeaders.Add(h.Key, h.Value);
                });
                HttpResponseMessage response = await _httpClient.PostAsync(url, requestContent);

                response.EnsureSuccessStatusCode();
                // FileMode.Create truncates any existing file; PostAsync has already buffered the
                // response, so this copies from memory.
                using (Stream contentStream = await response.Content.ReadAsStreamAsync())
                using (FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    await contentStream.CopyToAsync(fileStream);
                }

            }
            catch (HttpRequestException e)
            {
                // After an HTTP error the task still completes normally, so the caller learns of
                // the failure only through the log.
                LogHelper.Instance.Error(e);
            }
        }
    }
}

/*
 * Tests HttpBaseHelper against a LoopbackServer whose handler answers 500 for paths under /fail,
 * adds an attachment Content-Disposition for /report, and otherwise echoes the method and path in
 * the body. The tests check the headers and bodies that reach the server, null or empty results on
 * failure, lines appended to log.txt, the extension chosen for downloaded files, multipart
 * uploads, and the Authorization and deviceCode headers that SendData sends. Each test instance
 * owns a server on a free port and a temporary folder, and Dispose releases both.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Cylerel.Common;
using Xunit;

namespace Cylerel.Tests
{
    public class HttpBaseHelperTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "cylerel-http-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Same location as LogHelper's log file, so the tests can read what it appends.
        /// </summary>
        private static readonly string logPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt");
        private readonly LoopbackServer server = new LoopbackServer((request, response) =>
        {
            // Failing paths still get a body, so the helper must judge success by the status code.
            if (request.Path.StartsWith("/fail"))
                response.StatusCode = 500;
            if (request.Path == "/report")
                response.AddHeader("Content-Disposition", "attachment; filename=\"report.pdf\"");
            LoopbackServer.Write(response, "reply to " + request.Method + " " + request.Path);
        });

        public HttpBaseHelperTests() => Directory.CreateDirectory(folder);

        public void Dispose()
        {
            server.Dispose();
            Directory.Delete(folder, true);
        }

        private static Dictionary<string, string> Headers() => new Dictionary<string, string> { { "X-Client", "ksbb" } };

        /// <summary>
        /// A missing log reads as empty, so the before-and-after comparison also works when no log
        /// exists yet.
        /// </summary>
        private static string ReadLog() => File.Exists(logPath) ? File.ReadAllText(logPath) : "";

        [Fact]
        public async Task GetAndPost_SendHeadersAndReturnTheBody()
        {
            Assert.Equal("reply to GET /items", await new HttpBaseHelper().GetAsync(server.Url + "items", Headers()));
            // Every test builds its own server, so Requests[0] is the first request of this test,
            // and later indexes follow arrival order.
            Assert.Equal("ksbb", server.Requests[0].Headers["X-Client"]);

            Assert.Equal("reply to POST /save", await new HttpBaseHelper().PostAsync(server.Url + "save", "{\"a\":1}", Headers()));
            Assert.Equal("{\"a\":1}", server.Requests[1].Body);
            Assert.StartsWith("application/json", server.Requests[1].Headers["Content-Type"]);
            Assert.Equal("ksbb", server.Requests[1].Headers["X-Client"]);
        }

        [Fact]
        public async Task ErrorStatus_GivesNullAndALogLine()
        {
            string before = ReadLog();
            Assert.Null(await new HttpBaseHelper().GetAsync(server.Url + "fail/get", Headers()));
            Assert.Null(await new HttpBaseHelper().PostAsync(server.Url + "fail/post", "{}", Headers()));
            // Substring(before.Length) keeps only the text these two failing calls appended.
            string added = ReadLog().Substring(before.Length);
            Assert.Contains("[ERROR]", added);
            Assert.Contains("500", added);
        }

        [Fact]
        public async Task DownFile_TakesTheExtensionFromContentDispositionElseTheUrl()
        {
            string named = Path.Combine(folder, "named");
            // The filename report.pdf in Content-Disposition supplies ".pdf", because the URL path
            // /report has no extension.
            Assert.Equal(named + ".pdf", await new HttpBaseHelper().DownFile(server.Url + "report", Headers(), named));
            Assert.Equal("reply to GET /report", File.ReadAllText(named + ".pdf"));

            string plain = Path.Combine(folder, "plain");
            // Without that header, the extension comes from the URL: notes.txt gives ".txt".
            Assert.Equal(plain + ".txt", await new HttpBaseHelper().DownFile(server.Url + "notes.txt", Headers(), plain));
            Assert.Equal("reply to GET /notes.txt", File.ReadAllText(plain + ".txt"));

            // A 500 reply gives null.
            Assert.Null(await new HttpBaseHelper().DownFile(server.Url + "fail/notes.txt", Headers(), Path.Combine(folder, "failed")));
        }

        [Fact]
        public async Task DownFileAsync_TakesTheExtensionFromContentDispositionElseTheUrl()
        {
            string named = Path.Combine(folder, "named");
            Assert.Equal(named + ".pdf", await new HttpBaseHelper().DownFileAsync(server.Url + "report", Headers(), named));
            Assert.Equal("reply to GET /report", File.ReadAllText(named + ".pdf"));

            string plain = Path.Combine(folder, "plain");
            Assert.Equal(plain + ".docx", await new HttpBaseHelper().DownFileAsync(server.Url + "sample.docx", Headers(), plain));
            Assert.Equal("reply to GET /sample.docx", File.ReadAllText(plain + ".docx"));

            Assert.Null(await new HttpBaseHelper().DownFileAsync(server.Url + "fail/sample.docx", Headers(), Path.Combine(folder, "failed")));
        }

        [Fact]
        public async Task UploadFiles_SendsEachFileAsAPartNamedParaName()
        {
            string first = Path.Combine(folder, "a.txt"), second = Path.Combine(folder, "b.txt");
            File.WriteAllText(first, "first file");
            File.WriteAllText(second, "second file");
            var helper = new HttpBaseHelper();
            // Both files are sent as parts named "files". The assertions expect unquoted name and
            // filename values in the part headers.
            Assert.Equal("reply to POST /upload", await helper.UploadFilesAsync(server.Url + "upload", Headers(), new[] { first, second }, "files"));
            string body = server.Requests[0].Body;
            Assert.Contains("name=files; filename=a.txt", body);
            Assert.Contains("first file", body);
            Assert.Contains("name=files; filename=b.txt", body);
            Assert.Contains("second file", body);
            Assert.Equal("ksbb", server.Requests[0].Headers["X-Client"]);

            // This overload takes file names mapped to open streams instead of paths on disk.
            var streams = new Dictionary<string, Stream> { { "c.txt", new MemoryStream(Encoding.UTF8.GetBytes("stream file")) } };
            Assert.Equal("reply to POST /upload", await helper.UploadFilesAsync(server.Url + "upload", Headers(), streams, "doc"));
            Assert.Contains("name=doc; filename=c.txt", server.Requests[1].Body);
            Assert.Contains("stream file", server.Requests[1].Body);
            Assert.Equal("ksbb", server.Requests[1].Headers["X-Client"]);
        }

        [Fact]
        public void SendData_SendsTokenAndDeviceCode_AndGivesEmptyWithoutThem()
        {
            // SendData is static and takes its headers from the static ParametersBaseHelper
            // values.
            ParametersBaseHelper.Token = "Bearer t0k3n";
            ParametersBaseHelper.DeviceCode = "device-7";
            Assert.Equal("reply to PUT /send", HttpBaseHelper.SendData(HttpMethod.Put, server.Url + "send", "{\"b\":2}"));
            Assert.Equal("Bearer t0k3n", server.Requests[0].Headers["Authorization"]);
            Assert.Equal("device-7", server.Requests[0].Headers["deviceCode"]);
            Assert.Equal("{\"b\":2}", server.Requests[0].Body);

            // Unlike GetAsync, a failed SendData returns an empty string instead of null.
            Assert.Equal("", HttpBaseHelper.SendData(HttpMethod.Get, server.Url + "fail/send"));

            ParametersBaseHelper.Token = null;
            string before = ReadLog();
            // With Token null, SendData returns an empty string, and the log line contains the URL
            // inside 【URL：…】 brackets.
            Assert.Equal("", HttpBaseHelper.SendData(HttpMethod.Get, server.Url + "send"));
            Assert.Contains("【URL：" + server.Url + "send】", ReadLog().Substring(before.Length));
        }

        [Fact]
        public async Task SaveFileAsync_WritesTheResponseToTheFile()
        {
            string target = Path.Combine(folder, "saved.bin");
            var helper = new HttpBaseHelper();
            // SaveFileAsync posts the JSON body and writes the reply bytes to the target file.
            await helper.SaveFileAsync(server.Url + "export", Headers(), "{\"id\":5}", target);
            Assert.Equal("reply to POST /export", File.ReadAllText(target));
            Assert.Equal("{\"id\":5}", server.Requests[0].Body);

            await helper.SaveFileAsync(server.Url + "export", Headers(), "{}", target);
            Assert.Equal("ksbb", server.Requests[1].Headers["X-Client"]);
            // A missing target directory is not handled inside the helper; the
            // DirectoryNotFoundException reaches the caller.
            await Assert.ThrowsAsync<DirectoryNotFoundException>(() => helper.SaveFileAsync(server.Url + "export", Headers(), "{}", Path.Combine(folder, "missing", "saved.bin")));
        }
    }
}

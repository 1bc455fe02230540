/*
 * Integration tests that start the local relay server on a free loopback port, post a JSON request
 * description to its SSEClient endpoint, and check what the server forwards upstream and how it
 * answers. A fake upstream records each request it receives so the test can inspect the method,
 * path, headers and body. xUnit builds a new instance for each test, so each test starts its own
 * server, and Dispose closes it.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Cylerel.KsbbLocalServerWin7;
using Xunit;

namespace Cylerel.Tests
{
    public class ServerTests : IDisposable
    {
        private readonly string serverUrl = "http://localhost:" + LoopbackServer.FreePort() + "/";
        private readonly HttpListener localServer;

        public ServerTests() => localServer = Program.Start(serverUrl);

        public void Dispose() => localServer.Close();

        private async Task<HttpResponseMessage> Relay(string body)
        {
            using (var client = new HttpClient())
                return await client.PostAsync(serverUrl + "api/SSEClient/SSEClient", new StringContent(body, Encoding.UTF8, "application/json"));
        }

        [Fact]
        public async Task Relay_SendsEverythingTheBodyNames_AndAnswersAfterTheStreamEnds()
        {
            bool streamEnded = false;
            using (var upstream = new LoopbackServer((request, response) =>
            {
                response.ContentType = "text/event-stream";
                LoopbackServer.Write(response, "data: one\n\n");
                response.OutputStream.Flush();
                // The pause between the two events makes the stream last a while, so an answer
                // sent too early would arrive before the second event.
                Thread.Sleep(300);
                LoopbackServer.Write(response, "data: two\n\n");
                // The flag is set only after the last event is written, so asserting it below
                // shows the relay answered after the whole stream was written.
                streamEnded = true;
            }))
            {
                string file = Path.Combine(Path.GetTempPath(), "sse-" + Guid.NewGuid().ToString("N") + ".txt");
                File.WriteAllText(file, "attached text");
                // The backslashes in the path are doubled so the path stays a valid JSON string on
                // Windows.
                string body = "{\"Method\":\"post\",\"Url\":\"" + upstream.Url + "chat\",\"Headers\":{\"X-Token\":\"abc\"}," +
                              "\"Datas\":{\"question\":\"你好\",\"count\":3},\"Files\":[\"" + file.Replace("\\", "\\\\") + "\"],\"Para\":\"upload\"}";

                HttpResponseMessage response = await Relay(body);

                Assert.Equal(HttpStatusCode.NoContent, response.StatusCode);
                Assert.True(streamEnded);
                var sent = upstream.Requests[0];
                Assert.Equal("POST", sent.Method);
                Assert.Equal("/chat", sent.Path);
                Assert.Equal("text/event-stream", sent.Headers["Accept"]);
                Assert.Equal("abc", sent.Headers["X-Token"]);
                Assert.StartsWith("multipart/form-data", sent.Headers["Content-Type"]);
                // Each Datas entry becomes a multipart field, and the number 3 arrives as the text
                // "3".
                Assert.Contains("name=question\r\n\r\n你好\r\n", sent.Body);
                Assert.Contains("name=count\r\n\r\n3\r\n", sent.Body);
                Assert.Contains("name=upload; filename=" + Path.GetFileName(file), sent.Body);
                Assert.Contains("attached text", sent.Body);
            }
        }

        [Fact]
        public async Task Relay_ToAnUnreachableUpstream_IsAnsweredWithAnError()
        {
            // No upstream is started on this freshly chosen port, so the relay's connection should
            // fail.
            string body = "{\"Method\":\"post\",\"Url\":\"http://127.0.0.1:" + LoopbackServer.FreePort() + "/gone\",\"Headers\":{}}";
            HttpResponseMessage response = await Relay(body);
            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
        }
    }
}

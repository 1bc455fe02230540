/*
 * Tests how the model classes read server JSON through Newtonsoft.Json and what their computed
 * properties return: reply envelopes, menu trees, material menus, performance records, ApiResult
 * serialisation, picture compression labels, parts of file paths, paragraph display text and
 * watermark font settings.
 */
using System.Drawing;
using Cylerel.Models;
using Cylerel.Models.Models;
using Newtonsoft.Json;
using Xunit;

namespace Cylerel.Tests
{
    public class ModelsTests
    {
        [Fact]
        public void ServerReplies_ReadIntoTheModels()
        {
            var reply = JsonConvert.DeserializeObject<PublicModel>(
                "{\"code\":200,\"msg\":\"ok\",\"data\":{\"serverBaseurl\":\"http://localhost/api\",\"companyId\":\"c1\",\"deviceCode\":\"d1\",\"debugMode\":1,\"UrlJsonArray\":\"[{\\\"Model\\\":\\\"1\\\"}]\"}}");
            Assert.Equal(200, reply.code);
            Assert.Equal("http://localhost/api", reply.data.serverBaseurl);
            Assert.Equal(1, reply.data.debugMode);
            Assert.Equal("[{\"Model\":\"1\"}]", reply.data.UrlJsonArray);

            var menu = JsonConvert.DeserializeObject<MenuConfig>(
                "{\"code\":0,\"data\":[{\"id\":\"1\",\"name\":\"root\",\"children\":[{\"id\":\"2\",\"parendId\":\"1\",\"name\":\"leaf\"}]}]}");
            xMenu leaf = menu.data[0].children[0];
            Assert.Equal("1", leaf.parendId);
            Assert.Equal("leaf", leaf.name);
            // A node without children, and a reply without data, both give empty lists rather than
            // null.
            Assert.Empty(leaf.children);
            Assert.Empty(JsonConvert.DeserializeObject<MenuConfig>("{\"code\":0}").data);

            // The JSON names code, msg and data map onto Code, Message and Data.
            var backend = JsonConvert.DeserializeObject<BackendGeneralResponseModel>("{\"code\":500,\"msg\":\"bad\",\"data\":{\"x\":1}}");
            Assert.Equal(500, backend.Code);
            Assert.Equal("bad", backend.Message);
            Assert.NotNull(backend.Data);

            var material = JsonConvert.DeserializeObject<MaterialLibraryClientMenusModel>(
                "{\"arraySort\":3,\"configJson\":\"{}\",\"dataTreeId\":\"t\",\"id\":\"m\",\"name\":\"n\",\"parentId\":\"p\"}");
            Assert.Equal(3, material.ArraySort);
            Assert.Equal("p", material.ParentId);
        }

        [Fact]
        public void InsertPerformanceRecord_ReadsItsJsonNames()
        {
            var record = JsonConvert.DeserializeObject<InsertPerformanceRecord>(
                "{\"title\":\"业绩\",\"isgeneratetable\":true,\"tablerc\":[[\"a\",\"b\"]],\"isinsertfile\":true," +
                "\"fidList\":[{\"title\":\"合同\",\"fids\":[{\"fid\":\"f1\",\"fname\":\"合同.pdf\",\"ftype\":\"pdf\"}]}],\"addTitle\":false}");
            Assert.Equal("业绩", record.Title);
            Assert.True(record.IsGenerateTable);
            Assert.Equal("b", record.TableRowOrCol[0][1]);
            Assert.Equal("合同.pdf", record.FidList[0].Fids[0].Fname);
            Assert.False(record.AddTitle);
            Assert.Null(record.InsetFileTitle);
        }

        [Fact]
        public void ApiResult_SerializesStatusMessageAndData()
        {
            // Fail serialises data as an empty string, not null; Success uses the message 获取成功.
            Assert.Equal("{\"status\":true,\"message\":\"获取成功\",\"data\":[1,2]}", JsonConvert.SerializeObject(ApiResult.Success(new[] { 1, 2 })));
            Assert.Equal("{\"status\":false,\"message\":\"失败\",\"data\":\"\"}", JsonConvert.SerializeObject(ApiResult.Fail("失败")));
        }

        [Fact]
        public void PictureCompressModel_ZoomSizeAndType()
        {
            // Zoom yields one of three labels, and these width-and-height pairs give enlarge,
            // shrink and none.
            Assert.Equal("放大", new PictureCompressModel { ScaleWidth = 120, ScaleHeight = 50 }.Zoom);
            Assert.Equal("缩小", new PictureCompressModel { ScaleWidth = 100, ScaleHeight = 80 }.Zoom);
            Assert.Equal("无", new PictureCompressModel { ScaleWidth = 100, ScaleHeight = 100 }.Zoom);

            // 1536 bytes, which is 1.5 KB, shows as "2KB", while 1572864 bytes shows as "1.5MB".
            // KB comes out as a whole number and MB keeps one decimal place.
            Assert.Equal("2KB", new PictureCompressModel { ImgByteData = new byte[1536] }.Size);
            Assert.Equal("1.5MB", new PictureCompressModel { ImgByteData = new byte[1572864] }.Size);
            // Type is taken from the last dot, so a.b.png gives ".png".
            Assert.Equal(".png", new PictureCompressModel { ImgName = "a.b.png" }.Type);
        }

        [Fact]
        public void FileInfos_DeriveNamesAndFoldersFromThePath()
        {
            // FilePath supplies both the file name and the folder with its trailing slash.
            // StartPage defaults to 1.
            var file = new InsertFileInfo { FilePath = "/docs/a.pdf" };
            Assert.Equal("a.pdf", file.FileName);
            Assert.Equal("/docs/", file.SavePath);
            Assert.Equal(1, file.StartPage);

            var pdf = new InsertPDFInfo("/docs/b.pdf");
            // Setting PDFFilePath after construction changes PDFName too.
            pdf.PDFFilePath = "/docs/c.pdf";
            Assert.Equal("c.pdf", pdf.PDFName);

            // ShowText joins ListString and Text without a space.
            Assert.Equal("1.1Scope", new ParagraphInfo { ListString = "1.1", Text = "Scope" }.ShowText);
        }

        [Fact]
        public void WaterMarkInfo_StyleFontAndBrush()
        {
            // FontBold and FontItalic combine as flags of FontStyle.
            Assert.Equal(FontStyle.Regular, new WaterMarkInfo().WaterMarkStyle);
            Assert.Equal(FontStyle.Bold, new WaterMarkInfo { FontBold = true }.WaterMarkStyle);
            Assert.Equal(FontStyle.Italic, new WaterMarkInfo { FontItalic = true }.WaterMarkStyle);
            Assert.Equal(FontStyle.Bold | FontStyle.Italic, new WaterMarkInfo { FontBold = true, FontItalic = true }.WaterMarkStyle);

            using (Font font = new WaterMarkInfo { FontBold = true }.WaterMarkFont)
            {
                // The watermark font is 76, measured in pixels.
                Assert.Equal(76f, font.Size);
                Assert.Equal(GraphicsUnit.Pixel, font.Unit);
                Assert.True(font.Bold);
            }
            using (SolidBrush brush = new WaterMarkInfo { FontColor = "#102030" }.Brush)
                Assert.Equal(Color.FromArgb(0x10, 0x20, 0x30).ToArgb(), brush.Color.ToArgb());
        }
    }
}

using System.Collections.Generic;
using System.IO;

namespace Cylerel.Models.Models
{
    /// <summary>
    /// 插入PDF文件信息 类
    /// </summary>
    public class InsertPDFInfo
    {
        /// <summary>
        /// The path is the only required value; the name is always derived from it.
        /// </summary>
        public InsertPDFInfo(string pdfFilePath)
        {
            this.PDFFilePath = pdfFilePath;
        }
        /// <summary>
        /// 插入文件 编号
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 文件ID
        /// </summary>
        public string FileId { get; set; }
        /// <summary>
        /// PDF 名称
        /// </summary>
        public string PDFName
        {
            get
            {
                // Recomputed on each read, so changing PDFFilePath changes the name too.
                return Path.GetFileName(this.PDFFilePath);
            }
        }
        /// <summary>
        /// PDF 文件路径
        /// </summary>
        public string PDFFilePath { get; set; }
        /// <summary>
        /// PDF 总页数
        /// </summary>
        public int PDFCount { get; set; }
        /// <summary>
        /// PDF 转图片路径
        /// </summary>
        public string SaveImgPath { get; set; }
        /// <summary>
        /// Starts empty so page images can be appended without a null check.
        /// </summary>
        public List<string> PDFToImgs { get; set; } = new List<string>();
    }
}

using System.IO;

namespace Cylerel.Models.Models
{
    /// <summary>
    /// 插入文件信息类
    /// </summary>
    public class InsertFileInfo
    {
        /// <summary>
        /// 插入文件 编号
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 文件ID
        /// </summary>
        public string FileId { get; set; }
        /// <summary>
        /// 插入文件 存储路径
        /// </summary>
        public string FilePath { get; set; }
        /// <summary>
        /// 插入文件 名称
        /// </summary>
        public string FileName
        {
            get
            {
                // Takes the last part of FilePath, e.g. "C:\docs\a.pdf" gives "a.pdf".
                return Path.GetFileName(this.FilePath);
            }
        }
        /// <summary>
        /// 插入文件 所在文件夹
        /// </summary>
        public string SavePath
        {
            get
            {
                // Cuts the name off the end of the path; "C:\docs\a.pdf" gives "C:\docs\".
                return this.FilePath.Substring(0, this.FilePath.Length - this.FileName.Length);
            }
        }
        /// <summary>
        /// 插入文件 总页数
        /// </summary>
        public int PageCount { get; set; }
        /// <summary>
        /// 插入文件 开始页码
        /// </summary>
        public int StartPage { get; set; } = 1;
        /// <summary>
        /// 插入文件 结束页码
        /// </summary>
        public int EndPage { get; set; }
    }
}

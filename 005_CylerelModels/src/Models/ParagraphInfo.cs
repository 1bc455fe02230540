using Aspose.Words;
using System.Collections.Generic;

namespace Cylerel.Models.Models
{
    /// <summary>
    /// 段落信息类
    /// </summary>
    public class ParagraphInfo
    {
        /// <summary>
        /// 段落文字
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// 段落文字
        /// </summary>
        public string ShowText
        {
            get
            {
                // Numbering goes before the text; a null ListString just adds nothing, e.g. "1.1"
                // and "Scope" give "1.1Scope".
                return this.ListString + this.Text;
            }
        }
        /// <summary>
        /// 自动编号
        /// </summary>
        public string ListString { get; set; }
        /// <summary>
        /// 大纲级别
        /// </summary>
        public OutlineLevel OutlineLevel { get; set; }
        /// <summary>
        /// 所属第几行
        /// </summary>
        public int Index { get; set; }
        /// <summary>
        /// 第几个
        /// </summary>
        public int ShowCount { get; set; }
        /// <summary>
        /// 子段落
        /// </summary>
        public List<ParagraphInfo> ChildParagraph { get; set; } = new List<ParagraphInfo>();
    }
}

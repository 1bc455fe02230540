using Newtonsoft.Json;
using System.Collections.Generic;
using System.Drawing;

namespace Cylerel.Models.Models
{
    /// <summary>
    /// 图片数据模型
    /// </summary>
    public class PictureDataModel
    {
        /// <summary>
        /// Id 随机值
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// FileId
        /// </summary>
        public string FileId { get; set; }
        /// <summary>
        /// 图片数据  目标文件中所有图片的集合
        /// </summary>
        [JsonIgnore]
        public byte[] ImgByteData { get; set; }
        /// <summary>
        /// pictureData = 图片数据
        /// </summary>
        public PictureData pictureData { get; set; } = new PictureData();
        /// <summary>
        /// 当遇到多个图片的时候，返回符合指定条件的图片集合。
        /// </summary>
        public List<PictureDataModel> pictureDataMore { get; set; } = new List<PictureDataModel>();
    }
    /// <summary>
    /// 图片数据
    /// </summary>
    public class PictureData
    {
        /// <summary>
        /// 图片默认高度
        /// </summary>
        public int IHeight { get; set; }
        /// <summary>
        /// 图片默认宽度
        /// </summary>
        public int IWidth { get; set; }
        /// <summary>
        /// 图片高度
        /// </summary>
        public int Height { get; set; }
        /// <summary>
        /// 图片宽度
        /// </summary>
        public int Width { get; set; }
        /// <summary>
        /// 图片大小
        /// </summary>
        public string Size { get; set; }
        /// <summary>
        /// 图片大小
        /// </summary>
        public int ByteCount { get; set; }
        /// <summary>
        /// 缩放比例
        /// </summary>
        public string Zoom { get; set; }
        /// <summary>
        /// 高度缩放比例
        /// </summary>
        public float ZoomHeight { get; set; }
        /// <summary>
        /// 宽度缩放比例
        /// </summary>
        public float ZoomWidth { get; set; }
        /// <summary>
        /// 图片类型
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// 图片Base64
        /// </summary>
        public string Pic { get; set; }
        /// <summary>
        /// 预览图片
        /// </summary>
        public string ShowPic { get; set; }
        /// <summary>
        /// 图片位于文档的第几张图片
        /// </summary>
        public int Index { get; set; }
        /// <summary>
        /// 占位符 0文本 1 图片 
        /// </summary>
        public int Sign { get; set; }
        /// <summary>
        /// 图片位于文档的第几张图片
        /// </summary>
        public int ImageIndex { get; set; }
        /// <summary>
        /// 形状类型
        /// </summary>
        public string ShapeType { get; set; }
        /// <summary>
        /// 外表类型编号 InlineStory（1） or Paragraph(2)
        /// </summary>
        public int Start { get; set; }
        /// <summary>
        /// Group = true
        /// </summary>
        public int GroupItem { get; set; }
        /// <summary>
        /// 替代文本
        /// </summary>
        public string AlternativeText { get; set; }
        /// <summary>
        /// 消息
        /// </summary>
        public string Message { get; set; }
    }
}

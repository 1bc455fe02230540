using Newtonsoft.Json;
using System;
using System.IO;

namespace Cylerel.Models.Models
{
    /// <summary>
    /// Byte data and the shape object are excluded from JSON, so serializing this sends only
    /// metadata and Base64.
    /// </summary>
    public class PictureCompressModel
    {
        /// <summary>
        /// 图片ID
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 图片数据
        /// </summary>
        [JsonIgnore]
        public byte[] ImgByteData { get; set; }
        /// <summary>
        /// 图片默认高度
        /// </summary>
        public float IHeight { get; set; }
        /// <summary>
        /// 图片默认宽度
        /// </summary>
        public float IWidth { get; set; }
        /// <summary>
        /// 图片高度
        /// </summary>
        public float Height { get; set; }
        /// <summary>
        /// 图片宽度
        /// </summary>
        public float Width { get; set; }
        /// <summary>
        /// 宽度缩放比例
        /// </summary>
        public float ScaleWidth { get; set; }
        /// <summary>
        /// 高度缩放比例
        /// </summary>
        public float ScaleHeight { get; set; }
        /// <summary>
        /// 缩放比例
        /// </summary>
        public string Zoom
        {
            get
            {
                // Scales are percentages where 100 means unchanged; any side above 100 counts as
                // enlarged even if the other shrank.
                if (ScaleWidth > 100 || ScaleHeight > 100)
                {
                    return "放大";
                }
                else if ((ScaleHeight < 100 && ScaleWidth < 100) || (ScaleHeight < 100 && ScaleWidth == 100) || (ScaleHeight == 100 && ScaleWidth < 100))
                {
                    return "缩小";
                }
                else
                {
                    // Only both sides exactly 100 lands here.
                    return "无";
                }
            }
        }
        /// <summary>
        /// 图片大小
        /// </summary>
        public string Size
        {
            get
            {
                // ImgByteData must be set before reading Size, otherwise this throws.
                double sizeKB = (double)this.ImgByteData.Length / 1024;
                if (sizeKB < 1024)
                {
                    // Below one megabyte the size is whole kilobytes, e.g. 1536 bytes gives "2KB".
                    return Math.Round(sizeKB,0).ToString() + "KB";
                }
                sizeKB = (double)this.ImgByteData.Length / 1024/1024;
                // From 1024 KB on it is megabytes to one decimal, e.g. 1572864 bytes gives
                // "1.5MB".
                return Math.Round(sizeKB, 1).ToString() + "MB";
            }
        }
        /// <summary>
        /// 图片名称
        /// </summary>
        public string ImgName { get; set; }
        /// <summary>
        /// 图片类型
        /// </summary>
        public string Type
        {
            get
            {
                // Returns the extension with its dot, e.g. ".png"; empty when ImgName has none.
                return Path.GetExtension(ImgName);
            }
        }
        /// <summary>
        /// 图片Base64
        /// </summary>
        public string ImgBase64 { get; set; }
        /// <summary>
        /// 图片位于文档的第几张图片
        /// </summary>
        public int ImgIndex { get; set; }
        /// <summary>
        /// 形状类型
        /// </summary>
        public int ShapeType { get; set; }
        /// <summary>
        /// 占位符 0文本 1 图片
        /// </summary>
        public int Sign { get; set; }
        /// <summary>
        /// 替代文本
        /// </summary>
        public string AlternativeText { get; set; }
        /// <summary>
        /// 图片信息
        /// </summary>
        [JsonIgnore]
        public object Shape { get; set; }
        /// <summary>
        /// 压缩图片的历史对象
        /// </summary>
        public PictureCompressModel HistoryCompresImg { get; set; }
    }
}

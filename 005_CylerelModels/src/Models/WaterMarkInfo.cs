using Newtonsoft.Json;
using System.Drawing;

namespace Cylerel.Models.Models
{
    /// <summary> 
    /// 水印信息 类
    /// </summary>
    public class WaterMarkInfo
    {
        /// <summary>
        /// 日期格式化样式
        /// </summary>
        public string DateFormat { get; set; } = "yyyy-MM-dd";
        /// <summary>
        /// 日期类型
        /// </summary>
        public int DateType { get; set; } = 0;
        /// <summary>
        /// 字体加粗
        /// </summary>
        public bool FontBold { get; set; } = false;
        /// <summary>
        /// 字体倾斜
        /// </summary>
        public bool FontItalic { get; set; } = false;
        /// <summary>
        /// 是否添加日期
        /// </summary>
        public bool IsAddDate { get; set; } = false;
        /// <summary>
        /// 不透明度
        /// </summary>
        public double Opacity { get; set; }




        /// <summary>
        /// 字体库
        /// </summary>
        public string FontName { get; set; } = "宋体";
        /// <summary>
        /// 文字大小(单位：DP)
        /// </summary>
        public int FontSize { get; set; } = 16;
        /// <summary>
        /// 文字颜色16进制
        /// </summary>
        public string FontColor { get; set; } = "#333333";
        /// <summary>
        /// 字体样式
        /// </summary>
        [JsonIgnore]
        public FontStyle WaterMarkStyle
        {
            get
            {
                // Both flags together combine the two styles with a bitwise or.
                if (FontBold && FontItalic)
                    return FontStyle.Bold | FontStyle.Italic;
                if (FontBold)
                    return FontStyle.Bold;
                if (FontItalic)
                    return FontStyle.Italic;
                return FontStyle.Regular;
            }
        }
        /// <summary>
        /// 字体
        /// </summary>
        [JsonIgnore]
        public Font WaterMarkFont
        {
            get
            {
                // Size is in pixels at FontSize times 4.8, cut to an int; the default 16 gives 76
                // pixels.
                return new Font(FontName, (int)(FontSize * 4.8), WaterMarkStyle, GraphicsUnit.Pixel);
            }
        }
        /// <summary>
        /// 字体颜色
        /// </summary>
        [JsonIgnore]
        public SolidBrush Brush
        {
            get
            {
                // FontColor must be an HTML colour like "#333333"; a bad value throws here. Each
                // read makes a new brush for the caller to dispose.
                return new SolidBrush(ColorTranslator.FromHtml(FontColor));
            }
        }
        /// <summary>
        /// 偏移横坐标值（单位DP）
        /// </summary>
        public int Left { get; set; } = 10;
        /// <summary>
        /// 水印文字
        /// </summary>
        public string Text { get; set; } = "水印默认文字";
        /// <summary>
        /// 旋转角度
        /// </summary>
        public int RotateAngle { get; set; } = 45;
        /// <summary>
        /// 偏移纵向坐标值（单位DP）
        /// </summary>
        public int Top { get; set; } = 10;
        /// <summary>
        /// 文档中是否只有一张【替换图纸】中
        /// </summary>
        public bool IsSingle { get; set; } = true;
        /// <summary>
        /// 是否重复
        /// </summary>
        public bool IsRepeat { get; set; } = true;
    }
}

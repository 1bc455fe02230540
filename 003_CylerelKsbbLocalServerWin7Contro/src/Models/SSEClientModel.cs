using System.Collections.Generic;

namespace Cylerel.KsbbLocalServerWin7.Models
{
    /// <summary>
    /// 事件流请求参数
    /// </summary>
    public class SSEClientModel
    {
        /// <summary>
        /// 请求方法
        /// </summary>
        public string Method { get; set; }
        /// <summary>
        /// 请求地址
        /// </summary>
        public string Url { get; set; }
        /// <summary>
        /// 请求头部
        /// </summary>
        public Dictionary<string, string> Headers { get; set; }
        /// <summary>
        /// 表单字段
        /// </summary>
        public Dictionary<string, object> Datas { get; set; }
        /// <summary>
        /// 上传文件路径
        /// </summary>
        public List<string> Files { get; set; }
        /// <summary>
        /// 文件的表单名称
        /// </summary>
        public string Para { get; set; }
    }
}

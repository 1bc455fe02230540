/*
 * Holds replies shaped as code, data and msg: PublicModel carries one settings object, and
 * MenuConfig carries menu nodes that nest through their children lists into a tree. Property names
 * serve as the JSON keys as written, since no attributes rename them.
 */
using System.Collections.Generic;

namespace Cylerel.Models
{
    public class PublicModel
    {
        public int code { get; set; }
        public Data data { get; set; }
        public string msg { get; set; }
    }
    public class Data
    {
        public string demoServerBaseUrl { get; set; }
        public string frontBaseUrl { get; set; }
        public string serverBaseurl { get; set; }
        public string companyId { get; set; }
        public string deviceCode { get; set; }
        public string id { get; set; }
        /// <summary>
        /// 0：考场模式
        /// 1：正式模式
        /// </summary>
        public int debugMode { get; set; }
        /// <summary>
        /// URL settings arrive as one string and are not parsed here.
        /// </summary>
        public string UrlJsonArray { get; set; }
    }

    public class MenuConfig
    {
        public int code { get; set; }
        public string msg { get; set; }
        /// <summary>
        /// A reply that omits data leaves this an empty list rather than null.
        /// </summary>
        public List<xMenu> data { get; set; } = new List<xMenu>();
    }
    public class xMenu
    {
        public string id { get; set; }
        /// <summary>
        /// The key is spelled parendId, so the JSON must use that spelling to fill it.
        /// </summary>
        public string parendId { get; set; }
        public string name { get; set; }
        public string url { get; set; }
        public string code { get; set; }
        public string arraySort { get; set; }
        public string ico { get; set; }
        public string level { get; set; }
        public string redirectUrl { get; set; }
        public string routeUrl { get; set; }
        public string basicsId { get; set; }
        /// <summary>
        /// 区域类型
        /// </summary>
        public string category { get; set; }
        /// <summary>
        /// 标签启用
        /// </summary>
        public string enableLabel { get; set; }
        /// <summary>
        /// 素材类型
        /// </summary>
        public string type { get; set; }
        /// <summary>
        /// 版式
        /// </summary>
        public string orientation { get; set; }
        /// <summary>
        /// Starts empty, so walking the tree needs no null check unless the JSON sends null.
        /// </summary>
        public List<xMenu> children { get; set; } = new List<xMenu>();
    }
    /// <summary>
    /// 访问Api地址配置方法
    /// </summary>
    public class UrlConfig
    {
        /// <summary>
        /// 状态
        /// </summary>
        public string Model { get; set; }
        /// <summary>
        /// 地址
        /// </summary>
        public string Url { get; set; }
    }
}

/*
 * Reads installer settings from attributes in an XML file whose root is config, and finds logo.png
 * beside the program.
 */
using System;
using System.IO;
using System.Xml;

namespace Install_Setup
{
    public class XMLhelper
    {
        public static string GetXMLInformation(string xmlpath,string node)
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.Load(xmlpath);
            // Each call reloads the file. The value comes from the first child element of config
            // that has attributes, and an empty string is returned only when no such element
            // exists.
            XmlNode xn = xmldoc.SelectSingleNode("config");
            XmlNodeList xnl = xn.ChildNodes;
            foreach (XmlNode xn1 in xnl)
            {
                // Comments and text inside config are skipped; only elements are read.
                if (xn1 is XmlElement xe && xe.HasAttributes)
                {
                    return xe.Attributes[node].Value;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 程序目录下 logo.png 的路径，文件不存在时返回 "false"
        /// </summary>
        public static string GetXMLlogo()
        {
            string logoPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logo.png");
            return File.Exists(logoPath) ? logoPath : "false";
        }
    }
}

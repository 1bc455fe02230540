/*
 * Edits an ini file in place at the static iniPath, which callers must set before calling.
 * SetIniValue reads every line in the system default encoding, finds the section or appends it,
 * then replaces the matching key line or inserts a new one, and rewrites the whole file.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Install_Setup
{
    /// <summary>
    /// ini 配置文件读写
    /// </summary>
    public class IniHelper
    {
        /// <summary>
        /// ini 文件路径
        /// </summary>
        public static string iniPath;

        /// <summary>
        /// 写入或修改指定节下的键值，文件或节不存在时创建
        /// </summary>
        public static void SetIniValue(string section, string key, string value)
        {
            var lines = new List<string>(File.Exists(iniPath) ? File.ReadAllLines(iniPath, Encoding.Default) : new string[0]);
            int sectionIndex = lines.FindIndex(l => l.Trim().Equals("[" + section + "]", System.StringComparison.OrdinalIgnoreCase));
            if (sectionIndex < 0)
            {
                lines.Add("[" + section + "]");
                sectionIndex = lines.Count - 1;
            }
            int insertAt = sectionIndex + 1;
            // Scans only up to the next line starting with '['. insertAt follows the last
            // non-blank line, so a new key goes before any blank lines that separate sections.
            for (int i = sectionIndex + 1; i < lines.Count && !lines[i].TrimStart().StartsWith("["); i++)
            {
                string line = lines[i];
                int eq = line.IndexOf('=');
                // eq > 0 skips lines with no '=' or a leading '='. Keys match case-insensitively,
                // but the key is rewritten as passed in.
                if (eq > 0 && line.Substring(0, eq).Trim().Equals(key, System.StringComparison.OrdinalIgnoreCase))
                {
                    lines[i] = key + "=" + value;
                    File.WriteAllLines(iniPath, lines, Encoding.Default);
                    return;
                }
                if (line.Trim().Length > 0)
                    insertAt = i + 1;
            }
            lines.Insert(insertAt, key + "=" + value);
            File.WriteAllLines(iniPath, lines, Encoding.Default);
        }
    }
}

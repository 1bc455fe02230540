/*
 * Appends error lines, each prefixed with a millisecond timestamp and " [ERROR] ", to log.txt in
 * the application base directory, through one shared instance. A static lock serialises the
 * appends so that concurrent callers in the process do not interleave partial lines.
 */
using System;
using System.IO;

namespace Cylerel.Common
{
    /// <summary>
    /// 日志帮助类：每条记录带时间追加到程序目录下的 log.txt
    /// </summary>
    internal class LogHelper
    {
        internal static readonly LogHelper Instance = new LogHelper();

        private static readonly object locker = new object();

        private readonly string logPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt");

        internal void Error(Exception ex)
        {
            Error(ex.ToString());
        }

        internal void Error(string message)
        {
            lock (locker)
            {
                File.AppendAllText(logPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [ERROR] " + message + Environment.NewLine);
            }
        }
    }
}

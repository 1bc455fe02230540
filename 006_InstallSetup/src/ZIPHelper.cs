/*
 * Extracts a zip archive held in memory into a folder, and creates that folder and any entry
 * subfolders as needed.
 */
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.IO;

namespace Install_Setup
{
	/// <summary>
	/// 文件解压缩帮助类
	/// </summary>
	public class ZIPHelper
	{
		/// <summary>
		/// 文件解压
		/// </summary>
        /// <param name="zipByte">压缩包文件字节流</param>
        /// <param name="UnzipPath">解压至此路径</param>
        /// <param name="bufferSize">缓冲区大小 默认1M</param>
		public static void Extract(byte[] zipByte, string UnzipPath, int bufferSize = 1024 * 1024)
		{
			if (!Directory.Exists(UnzipPath))
			{
				Directory.CreateDirectory(UnzipPath);
			}
			// One buffer is reused for every file copied.
			byte[] tempBuffer = new byte[bufferSize];

			using (MemoryStream ms = new MemoryStream(zipByte))
			using (ZipInputStream zipStream = new ZipInputStream(ms))
			{
				ZipEntry zipEntry = zipStream.GetNextEntry();
				while (zipEntry != null)
				{
					// The path is made full so the containment check compares real locations.
					var filename = Path.GetFullPath(Path.Combine(UnzipPath, zipEntry.Name));
					// An entry that would land outside the target folder, through .. or an absolute
					// name, is refused.
					if (!filename.StartsWith(Path.GetFullPath(UnzipPath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
						throw new IOException("压缩包条目超出解压目录：" + zipEntry.Name);
					if (zipEntry.IsDirectory)
					{
						Directory.CreateDirectory(filename);
					}
					else if (zipEntry.Name != String.Empty)
					{
						// Parent folders are created because an archive may list a file before its
						// folder entry.
						Directory.CreateDirectory(Path.GetDirectoryName(filename));
						using (FileStream writer = File.Create(filename))
						{
							// ZipInputStream yields only the current entry's data, so the copy
							// stops at its end and GetNextEntry moves on to the next entry.
							StreamUtils.Copy(zipStream, writer, tempBuffer);
						}
					}
					zipEntry = zipStream.GetNextEntry();
				}
			}
		}
	}
}

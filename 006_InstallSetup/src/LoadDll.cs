/*
 * Writes the SharpZipLib assembly embedded in this program out as ICSharpCode.SharpZipLib.dll in
 * the current working directory, and ignores any failure to write it.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using System.Windows;
using System.Windows.Forms;

namespace Install_Setup
{
	//内置资源文件
	public class LoadDll
{
	public static void LoadResourceDll()
	{
		String dllName = "ICSharpCode.SharpZipLib";
		// The embedded resource name is the assembly name, a dot and the file name.
		String resourceName = Assembly.GetExecutingAssembly().GetName().Name + "." + dllName + ".dll";
		using (System.IO.Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName)){
			byte[] block = new byte[stream.Length];
			try{
				stream.Read(block, 0, block.Length);
				File.WriteAllBytes(dllName + ".dll", block);
			}catch (Exception){}
	}

	}
}}

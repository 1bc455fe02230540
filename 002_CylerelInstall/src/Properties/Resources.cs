/*
 * Loads two PNG images embedded in the executing assembly as bitmaps. Every property read builds a
 * new Bitmap from the manifest resource named by the assembly name, a dot and the file name.
 */
using System.Drawing;
using System.Reflection;

namespace Cylerel.Install.Properties
{
    /// <summary>
    /// 引导窗口用来写菜单名称的图片，嵌入在程序集中
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap WordLine => Load("WordLine.png");

        internal static Bitmap WPSLine => Load("WPSLine.png");

        private static Bitmap Load(string name)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            return new Bitmap(assembly.GetManifestResourceStream(assembly.GetName().Name + "." + name));
        }
    }
}

/*
 * Wraps registry access relative to the static BaseKey, which is HKEY_LOCAL_MACHINE unless
 * changed. An existence check opens the parent key and looks the child up among its direct subkey
 * names. Folder creation checks first and reports whether it created anything. Value writes and
 * tree deletes catch every exception and return false instead of throwing.
 */
using Microsoft.Win32;
using System;
using System.Linq;

namespace Install_Setup
{
    /// <summary>
    /// Windows下注册表操作
    /// </summary>
    public class RegKey
    {
        /// <summary>
        /// 操作的注册表根键，默认 HKEY_LOCAL_MACHINE
        /// </summary>
        public static RegistryKey BaseKey { get; set; } = Registry.LocalMachine;

        /// <summary>
        /// 如果不存在就创建文件夹
        /// </summary>
        /// <param name="path">指定在HKEY_LOCAL_MACHINE目录下创建</param>
        /// <param name="createName">需要创建的文件夹名</param>
        /// <returns></returns>

        public static bool CreateRegistryFolder(string path, string createName)
        {
            RegistryKey rki;

            //判断是否存在文件夹，不存在则创建文件夹
            if (!IsRegistryFolderExist(path, createName))
            {
                // Path and name are joined directly, so path must end with a backslash, as every
                // caller in Setup does. CreateSubKey also creates any missing parents.
                rki = BaseKey.CreateSubKey(path + createName);
                rki.Close();
                return true;
            }
            else
            {
                // False means the subkey already existed and was left untouched.
                return false;
            }
        }

        /// <summary>
        /// 判断该注册表是否存在
        /// </summary>
        /// <param name="path">指定在HKEY_LOCAL_MACHINE目录下查找</param>
        /// <param name="testName">需要查找的文件夹名</param>
        /// <returns></returns>
        public static bool IsRegistryFolderExist(string path, string testName)
        {
            // A missing parent key gives null and counts as not found.
            RegistryKey registryKey = BaseKey.OpenSubKey(path);
            if (registryKey == null)
            {
                return false;
            }
            else
            {
                // Only the direct children of path are listed.
                string[] registryKeys = registryKey.GetSubKeyNames();
                registryKey.Close();
                //判断是否存在文件夹
                if (!registryKeys.Contains(testName))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// 通过路径创建或覆盖换注册表键
        /// </summary>
        /// <param name="path">指定在注册表目录</param>
        /// <param name="name">需要创建的注册表名</param>
        /// <param name="value">需要创建的注册表的值</param>
        /// <param name="type">需要创建的注册表类型</param>
        /// <returns>返回一个bool值成功或失败</returns>
        public static bool CreateOrSetRegistryKey(string path, string name, string value, RegistryValueKind type)
        {
            try
            {
                // CreateSubKey opens an existing key for writing or creates the full path, so the
                // key need not exist first.
                using (RegistryKey myKey = BaseKey.CreateSubKey(path))
                {
                    myKey.SetValue(name, value, type);
                }
                return true;
            }
            catch (Exception)
            {
                // Any failure, such as denied access, is reported only as false.
                return false;
            }
        }

        /// <summary>
        /// 删除注册表文件夹
        /// </summary>
        /// <param name="path">指定在注册表目录</param>
        /// <param name="delname">删除的文件名</param>
        /// <returns></returns>
        public static bool DelRegistryFolder(string path, string delname)
        {
            try
            {
                using (RegistryKey rk = BaseKey.OpenSubKey(path, true))
                {
                    // DeleteSubKeyTree removes the key together with every subkey below it. A
                    // missing parent leaves rk null, and the exception that follows ends in false
                    // like any other.
                    rk.DeleteSubKeyTree(delname);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}

/*
 * Encrypts text to Base64 with DES and reverses it, both methods sharing default key and IV
 * strings; text, key and IV all become bytes through Encoding.Default, so a value decrypts only
 * with the key, IV and encoding that produced it.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Cylerel.Models;
using Microsoft.Win32;


namespace Cylerel.Common
{
    /// <summary>
    /// DES帮助类
    /// </summary>
    public abstract class DesHelper
    {
        /// <summary>
        /// DES 加密
        /// </summary>
        /// <param name="txt">待加密字符串</param>
        /// <param name="key">加密秘钥</param>
        /// <param name="val">加密向量</param>
        /// <returns>加密后的字符串</returns>
        internal static string DESEncryption(string txt, string key = "DESKEY00", string val = "DESIV000")
        {
            try
            {
                var buffer = System.Text.Encoding.Default.GetBytes(txt);
                var encrypt = new System.Security.Cryptography.DESCryptoServiceProvider();
                // DES needs an 8-byte key and IV; a key or IV that encodes to any other length
                // makes the setter throw, which the catch turns into an empty string.
                encrypt.Key = System.Text.Encoding.Default.GetBytes(key);
                encrypt.IV = System.Text.Encoding.Default.GetBytes(val);
                using (ICryptoTransform encryptor = encrypt.CreateEncryptor())
                {
                    return Convert.ToBase64String(encryptor.TransformFinalBlock(buffer, 0, buffer.Length));
                }
            }
            catch { return string.Empty; }
        }
        /// <summary>
        /// DES 解密
        /// </summary>
        /// <param name="txt">待解密的字符串</param>
        /// <param name="key">解密的秘钥</param>
        /// <param name="val">解密的向量</param>
        /// <returns>解密后的字符串</returns>
        internal static string DESDecrypt(string txt, string key = "DESKEY00", string val = "DESIV000")
        {
            try
            {
                using (var decrypt = new System.Security.Cryptography.DESCryptoServiceProvider())
                {
                    // Input that is not valid Base64, or ciphertext that fails the padding check,
                    // throws and yields string.Empty, indistinguishable from decrypting an empty
                    // plaintext.
                    byte[] buffer = Convert.FromBase64String(txt);
                    decrypt.Key = System.Text.Encoding.Default.GetBytes(key);
                    decrypt.IV = System.Text.Encoding.Default.GetBytes(val);
                    return System.Text.Encoding.Default.GetString(decrypt.CreateDecryptor().TransformFinalBlock(buffer, 0, buffer.Length));
                }
            }
            catch { return string.Empty; }
        }

    }
}

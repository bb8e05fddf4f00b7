/*
 * Encrypts UTF-8 text with DES under a fixed key and IV and returns Base64; Decrypt reverses both
 * steps through the same Transform helper.
 */
using System;
using System.Security.Cryptography;
using System.Text;
namespace WelroNia
{
    /// <summary>
    /// DES加解密 (text in, Base64 text out)
    /// </summary>
    public class DESEncrypt
    {
        /// <summary>
        /// Both strings are 8 ASCII characters, which gives the 8-byte key and block size that DES
        /// requires.
        /// </summary>
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("WeNi2018");
        private static readonly byte[] IV = Encoding.ASCII.GetBytes("FenveNo1");

        public static string Encrypt(string text)
        {
            return Convert.ToBase64String(Transform(Encoding.UTF8.GetBytes(text), true));
        }

        public static string Decrypt(string text)
        {
            return Encoding.UTF8.GetString(Transform(Convert.FromBase64String(text), false));
        }

        private static byte[] Transform(byte[] data, bool encrypt)
        {
            using (DES des = DES.Create())
            using (ICryptoTransform transform = encrypt ? des.CreateEncryptor(Key, IV) : des.CreateDecryptor(Key, IV))
            {
                // The whole buffer goes through in one call, in DES.Create's default CBC mode with
                // PKCS7 padding, which is added on encrypt and stripped on decrypt.
                return transform.TransformFinalBlock(data, 0, data.Length);
            }
        }
    }
}

/*
 * DES-encrypts and decrypts strings. Both methods use the UTF-16 bytes of the key string as both
 * the DES key and the IV, so the key must come to exactly 8 bytes, which is four characters.
 * ToEncrypt returns the ciphertext of the text's UTF-16 bytes as Base64. ToDecrypt reverses each
 * step, so it only recovers strings that ToEncrypt produced with the same key.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace RalriNia.Tool
{
    public class Encrypt
    {
        /// <summary> 
        /// DES加密 
        /// </summary> 
        /// <param name="encryptKey">密钥</param> 
        /// <param name="str">待加密字符串</param> 
        /// <returns></returns> 
        internal string ToEncrypt(string encryptKey, string str)
        {
            try
            {
                byte[] key = System.Text.Encoding.Unicode.GetBytes(encryptKey);
                byte[] data = System.Text.Encoding.Unicode.GetBytes(str);
                MemoryStream mStream = new MemoryStream();
                CryptoStream cStream = new CryptoStream(mStream, new DESCryptoServiceProvider().CreateEncryptor(key, key), CryptoStreamMode.Write);
                cStream.Write(data, 0, data.Length);
                // FlushFinalBlock pads and writes the last block; reading mStream before it would
                // lose the trailing bytes.
                cStream.FlushFinalBlock();
                byte[] result = mStream.ToArray();
                cStream.Close();
                mStream.Close();
                return Convert.ToBase64String(result);
            }
            catch (CryptographicException ce)
            {
                // Only the message survives, and the original type and stack trace are dropped;
                // other exception types propagate unwrapped.
                throw new Exception(ce.Message);
            }
        }

        /// <summary> 
        /// DES解密 
        /// </summary> 
        /// <param name="encryptKey">密钥</param> 
        /// <param name="str">待解密字符串</param> 
        /// <returns></returns> 
        internal string ToDecrypt(string encryptKey, string str)
        {
            try
            {
                byte[] key = System.Text.Encoding.Unicode.GetBytes(encryptKey);
                // Invalid Base64 throws FormatException, which the catch below does not wrap.
                byte[] data = Convert.FromBase64String(str);
                MemoryStream mStream = new MemoryStream(data);
                CryptoStream cStream = new CryptoStream(mStream, new DESCryptoServiceProvider().CreateDecryptor(key, key), CryptoStreamMode.Read);
                byte[] tmp = new byte[200];
                MemoryStream msTR = new MemoryStream();
                int i = 0;
                // Decrypted bytes are read in 200-byte chunks until Read returns 0; padding is
                // checked at the end, where a wrong key usually fails.
                while ((i = cStream.Read(tmp, 0, tmp.Length)) > 0)
                {
                    msTR.Write(tmp, 0, i);
                }
                string result = System.Text.Encoding.Unicode.GetString(msTR.ToArray());
                return result;
            }
            catch (CryptographicException ce)
            {
                throw new Exception(ce.Message);
            }
        }
    }
}

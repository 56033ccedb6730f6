// Stand-in for the maker's BaseUtilsNew (not served by any registry): DES decryption with
// System.Security.Cryptography (CBC, PKCS7 padding). The text is the cipher bytes written as
// hexadecimal; the key and the IV are both the first 8 bytes of the key's UTF-8 bytes; the plain
// text comes back as UTF-8.
using System;
using System.Security.Cryptography;
using System.Text;

namespace BaseUtilsNew
{
    public class Security
    {
    }

    public static class DES
    {
        public static string DesDecrypt(string text, string key)
        {
            byte[] cipher = new byte[text.Length / 2];
            for (int i = 0; i < cipher.Length; i++)
            {
                cipher[i] = Convert.ToByte(text.Substring(i * 2, 2), 16);
            }
            byte[] keyBytes = new byte[8];
            Array.Copy(Encoding.UTF8.GetBytes(key), keyBytes, 8);
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            using (ICryptoTransform decryptor = des.CreateDecryptor(keyBytes, keyBytes))
            {
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }
    }
}

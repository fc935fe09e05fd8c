using System;
using System.Configuration;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace DataLayer
{
    /// <summary>
    /// The tokens shared with the web front end: AES (CBC, PKCS7) under the key of the setting EncryptionKey (its
    /// UTF-8 bytes, 16, 24 or 32 of them), which is its IV too, in Base64.
    /// </summary>
    public static class Security
    {
        public static string EncryptForAngular(string plainText)
        {
            using (Aes aes = Create())
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                byte[] plain = Encoding.UTF8.GetBytes(plainText);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public static string DecryptForAngular(string cipherText)
        {
            using (Aes aes = Create())
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
            {
                byte[] cipher = Convert.FromBase64String(cipherText);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }

        private static Aes Create()
        {
            byte[] key = Encoding.UTF8.GetBytes(ConfigurationManager.AppSettings["EncryptionKey"]);
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = key;
            aes.IV = key.Take(16).ToArray();
            return aes;
        }
    }
}

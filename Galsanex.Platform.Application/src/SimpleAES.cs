/*
 * Encrypts text with AES to Base64 and decrypts it back. The constructor derives a key and IV from
 * a configured pass phrase. Both methods reuse that pair, so instances built from the same setting
 * read each other's output.
 */
using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Encrypts stored secrets (email account passwords) with AES to Base64 text and back. The key
    /// and IV are derived from the appSetting "SimpleAESKey" (or a default pass phrase).
    /// </summary>
    public class SimpleAES
    {
        private static readonly byte[] Salt = Encoding.UTF8.GetBytes("Galsanex.Platform.Application.SimpleAES");
        private readonly byte[] key;
        private readonly byte[] vector;

        public SimpleAES()
        {
            // Changing this setting, or the default, makes text encrypted under the old phrase
            // undecryptable.
            var phrase = ConfigurationManager.AppSettings["SimpleAESKey"] ?? "Galsanex.Platform.Application";
            using (var derive = new Rfc2898DeriveBytes(phrase, Salt, 1000))
            {
                // Key and IV come from one derived byte stream: the first 32 bytes, then the next
                // 16. Reordering these calls changes both.
                key = derive.GetBytes(32);
                vector = derive.GetBytes(16);
            }
        }

        public string EncryptToString(string TextValue)
        {
            using (var aes = Aes.Create())
            using (var encryptor = aes.CreateEncryptor(key, vector))
            {
                var bytes = Encoding.UTF8.GetBytes(TextValue);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        public string DecryptString(string EncryptedString)
        {
            using (var aes = Aes.Create())
            using (var decryptor = aes.CreateDecryptor(key, vector))
            {
                // Input that is not valid Base64 throws FormatException here.
                var bytes = Convert.FromBase64String(EncryptedString);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }
    }
}

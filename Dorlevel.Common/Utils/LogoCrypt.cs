using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Dorlevel.Utils
{
    /// <summary>
    /// The cipher of the video service's token protocol, shared by the client and the service:
    /// AES with a key both ends derive from the same phrase; the text travels as Base64 of the IV
    /// followed by the encrypted UTF-8 bytes.
    /// </summary>
    public class LogoCrypt
    {
        private static readonly byte[] fKey;

        static LogoCrypt()
        {
            using (var sha = SHA256.Create())
                fKey = sha.ComputeHash(Encoding.UTF8.GetBytes("Dorlevel video service token"));
        }

        public string Encrypt(string pText)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = fKey;
                aes.GenerateIV();
                using (var ms = new MemoryStream())
                {
                    ms.Write(aes.IV, 0, aes.IV.Length);
                    using (var cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] data = Encoding.UTF8.GetBytes(pText);
                        cs.Write(data, 0, data.Length);
                    }
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
        }

        public string Decrypt(string pText)
        {
            byte[] data = Convert.FromBase64String(pText);
            using (var aes = Aes.Create())
            {
                aes.Key = fKey;
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (var ms = new MemoryStream(data, iv.Length, data.Length - iv.Length))
                using (var cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Read))
                using (var reader = new StreamReader(cs, Encoding.UTF8))
                    return reader.ReadToEnd();
            }
        }
    }
}

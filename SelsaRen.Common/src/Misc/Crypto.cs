using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SelsaRen.Common.Misc
{
    /// <summary>
    /// Encrypts the passwords that projects and options store. The key is derived from the machine
    /// and user names, so a stored password only decrypts for the same user on the same machine.
    /// </summary>
    public static class Crypto
    {
        private static readonly byte[] s_salt = Encoding.UTF8.GetBytes("SelsaRen.Common.Misc.Crypto");

        /// <summary>Returns Base64 text of the IV followed by the AES cipher text; null or empty stays empty.</summary>
        public static string Encrypt(string text)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            using (Aes aes = CreateAes())
            {
                aes.GenerateIV();
                using (var output = new MemoryStream())
                {
                    output.Write(aes.IV, 0, aes.IV.Length);
                    using (var crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] bytes = Encoding.UTF8.GetBytes(text);
                        crypto.Write(bytes, 0, bytes.Length);
                    }
                    return Convert.ToBase64String(output.ToArray());
                }
            }
        }

        /// <summary>The reverse of <see cref="Encrypt"/>; text that does not decrypt gives an empty string.</summary>
        public static string Decrypt(string text)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            try
            {
                byte[] data = Convert.FromBase64String(text);
                using (Aes aes = CreateAes())
                {
                    byte[] iv = new byte[aes.BlockSize / 8];
                    Array.Copy(data, iv, iv.Length);
                    aes.IV = iv;
                    using (var input = new MemoryStream(data, iv.Length, data.Length - iv.Length))
                    using (var crypto = new CryptoStream(input, aes.CreateDecryptor(), CryptoStreamMode.Read))
                    using (var reader = new StreamReader(crypto, Encoding.UTF8))
                        return reader.ReadToEnd();
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is CryptographicException || ex is ArgumentException)
            {
                return string.Empty;
            }
        }

        private static Aes CreateAes()
        {
            Aes aes = Aes.Create();
            using (var key = new Rfc2898DeriveBytes(Environment.MachineName + "\\" + Environment.UserName, s_salt, 1000))
                aes.Key = key.GetBytes(32);
            return aes;
        }
    }
}

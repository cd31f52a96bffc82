using System;
using System.Security.Cryptography;
using System.Text;

namespace ALLATRO.Sdk.SecurityHelper
{
    /// <summary>
    /// Encrypts text with AES, the key derived from the password and salt with PBKDF2. The result is
    /// Base64 of a fresh IV followed by the ciphertext.
    /// </summary>
    public class DataEncryption
    {
        private const int Iterations = 10000;
        private readonly byte[] key;

        public DataEncryption(string password, string saltKey)
        {
            key = Rfc2898DeriveBytes.Pbkdf2(password, Encoding.UTF8.GetBytes(saltKey), Iterations, HashAlgorithmName.SHA256, 32);
        }

        public string Encrypt(string plainText)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), aes.IV);
                byte[] result = new byte[aes.IV.Length + cipher.Length];
                aes.IV.CopyTo(result, 0);
                cipher.CopyTo(result, aes.IV.Length);
                return Convert.ToBase64String(result);
            }
        }

        public string Decrypt(string encryptedText)
        {
            byte[] data = Convert.FromBase64String(encryptedText);
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                int ivLength = aes.BlockSize / 8;
                byte[] plain = aes.DecryptCbc(data.AsSpan(ivLength), data.AsSpan(0, ivLength));
                return Encoding.UTF8.GetString(plain);
            }
        }
    }
}

/*
 * Turns the values ProfileData saves into Base64 text and back. The constructor derives one key
 * per instance, Encrypt writes the IV that Aes.Create generates in front of the ciphertext, and
 * Decrypt reads that many bytes back off the front before decrypting the rest.
 */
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
            using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, Encoding.UTF8.GetBytes(saltKey), Iterations, HashAlgorithmName.SHA256))
            {
                // 32 bytes gives an AES-256 key; deriving it once in the constructor means the
                // 10000 iterations are paid only at construction.
                key = pbkdf2.GetBytes(32);
            }
        }

        public string Encrypt(string plainText)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                byte[] plain = Encoding.UTF8.GetBytes(plainText);
                byte[] cipher;
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                }
                // The IV is 16 bytes for AES's 128-bit block; for example, a 5-byte text pads to
                // one 16-byte block, so 32 bytes go to Base64.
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
                // Reads the same 16-byte IV length that Encrypt wrote.
                int ivLength = aes.BlockSize / 8;
                byte[] iv = new byte[ivLength];
                Array.Copy(data, iv, ivLength);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    // Text that is not Base64 throws at FromBase64String, and a wrong key or
                    // altered text can fail the padding check and throw.
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, ivLength, data.Length - ivLength));
                }
            }
        }
    }
}

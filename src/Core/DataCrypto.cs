/*
 * Encrypts and decrypts text with AES under one fixed key, derived once from a constant string and
 * shared by both directions. Encrypt puts a fresh random IV in front of the ciphertext and
 * Base64-encodes the whole buffer. Decrypt decodes it, takes the first block-size bytes back as
 * the IV and decrypts the rest, so the two methods depend on that layout.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace RallaLia.DiceBreaker.Core
{
    // AES with a key of the game; the text is Base64, so it never starts with '{'.
    public static class DataCrypto
    {
        /// <summary>
        /// SHA-256 yields 32 bytes, which gives AES a 256-bit key.
        /// </summary>
        private static readonly byte[] Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("RallaLia.DiceBreaker.Save"));

        public static string Encrypt(string s)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                // A new IV on every call makes equal inputs encrypt to different outputs, which is
                // why the IV must be stored with the data.
                aes.GenerateIV();
                using (MemoryStream stream = new MemoryStream())
                {
                    stream.Write(aes.IV, 0, aes.IV.Length);
                    // Disposing the CryptoStream writes the final padded block into stream, so
                    // ToArray must come after this block closes.
                    using (CryptoStream crypto = new CryptoStream(stream, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] bytes = Encoding.UTF8.GetBytes(s);
                        crypto.Write(bytes, 0, bytes.Length);
                    }
                    return Convert.ToBase64String(stream.ToArray());
                }
            }
        }

        public static string Decrypt(string s)
        {
            byte[] data = Convert.FromBase64String(s);
            using (Aes aes = Aes.Create())
            {
                // BlockSize is in bits; AES uses 128, so the IV is 16 bytes.
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.Key = Key;
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    // Text that is not valid Base64, or ciphertext whose padding does not check
                    // out under this key, throws instead of returning a string.
                    byte[] bytes = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(bytes);
                }
            }
        }
    }
}

/*
 * Encrypts a string to AES bytes and decrypts it back, using a key and IV supplied by the caller.
 * Both methods reject null or empty input, then run the text through a CryptoStream over a
 * MemoryStream.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace FOG.Project.ProjectManagement
{
    /// <summary>
    /// Provides basic (AES algorithm) for storing secure, weak encrypted data
    /// </summary>
    internal class FogWeakCipherManager
    {
        #region Public weak cipher methods

        /// <summary>
        /// Empty text is rejected just like null, with ArgumentNullException. The key must be a
        /// valid AES size (16, 24 or 32 bytes) and the IV 16 bytes, or the property setters below
        /// throw.
        /// </summary>
        public static byte[] EncryptStringToBytes(string plainText, byte[] key, byte[] iVector)
        {
            if (plainText == null || plainText.Length <= 0)
            {
                throw new ArgumentNullException("plainText");
            }
            if (key == null || key.Length <= 0)
            {
                throw new ArgumentNullException("key");
            }
            if (iVector == null || iVector.Length <= 0)
            {
                throw new ArgumentNullException("iVector");
            }

            byte[] encrypted;
            using (Aes aesAlg = Aes.Create())
            {
                aesAlg.Key = key;
                aesAlg.IV = iVector;

                // Aes.Create defaults to CBC mode with PKCS7 padding, and StreamWriter writes
                // UTF-8, so a five-character ASCII string gives one 16-byte block.
                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                using (var ms = new MemoryStream())
                {
                    using (var csEncrypt = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                    {
                        using (var swEncrypt = new StreamWriter(csEncrypt))
                        {
                            swEncrypt.Write(plainText);
                        }
                        // Read after the writer is disposed, because disposing it flushes the
                        // final padded block through the CryptoStream; ToArray still works on the
                        // closed MemoryStream.
                        encrypted = ms.ToArray();
                    }
                }
            }
            return encrypted;
        }

        /// <summary>
        /// Needs the same key and IV used to encrypt. A wrong key usually fails the padding check
        /// with a CryptographicException instead of returning text.
        /// </summary>
        public static string DecryptStringFromBytes(byte[] cipherText, byte[] key, byte[] iVector)
        {
            if (cipherText == null || cipherText.Length <= 0)
            {
                throw new ArgumentNullException("cipherText");
            }
            if (key == null || key.Length <= 0)
            {
                throw new ArgumentNullException("key");
            }
            if (iVector == null || iVector.Length <= 0)
            {
                throw new ArgumentNullException("iVector");
            }

            string plaintext;
            using (var aesAlg = Aes.Create())
            {
                if (aesAlg == null) throw new Exception("Can't instantiate algorithm");
                aesAlg.Key = key;
                aesAlg.IV = iVector;

                ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                using (var ms = new MemoryStream(cipherText))
                {
                    using (var csDecrypt = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
                    {
                        using (var srDecrypt = new StreamReader(csDecrypt))
                        {
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }
            return plaintext;
        }
        #endregion
    }
}

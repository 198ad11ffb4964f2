/*
 * Encrypts a string to AES bytes and back, deriving both the key and the IV from a password. Each
 * call hashes the UTF-8 password with SHA-256 and splits the 32-byte digest into a 16-byte key and
 * a 16-byte IV. Decrypt therefore rebuilds the same pair from the password alone, and no IV is
 * stored with the ciphertext.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace FOG.Common.Utilities
{
    public class PasswordBasedAesCrypto
    {
        /// <summary>
        /// 16 bytes gives a 128-bit AES key and also matches the 16-byte AES block size needed for
        /// the IV, so the two halves use the whole SHA-256 digest.
        /// </summary>
        private const int KEY_SIZE = 16;
        public byte[] Encrypt(string password, string input)
        {
            SHA256CryptoServiceProvider sha = new SHA256CryptoServiceProvider();
            byte[] key = sha.ComputeHash(Encoding.UTF8.GetBytes(password));
            byte[] keyOnly = new byte[KEY_SIZE];
            byte[] ivOnly = new byte[KEY_SIZE];
            System.Buffer.BlockCopy(key, 0, keyOnly, 0, KEY_SIZE);
            System.Buffer.BlockCopy(key, KEY_SIZE, ivOnly, 0, KEY_SIZE);

            using (ICryptoTransform encryptor = new AesCryptoServiceProvider().CreateEncryptor(
                keyOnly, ivOnly))
            using (MemoryStream ms = new MemoryStream())
            {
                // The CryptoStream must be disposed before ms.ToArray, because disposing it writes
                // the final padded block.
                using (CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                {
                    byte[] textBytes = Encoding.UTF8.GetBytes(input);
                    cs.Write(textBytes, 0, textBytes.Length);
                }
                return ms.ToArray();
            }
        }

        public string Decrypt(string password, byte[] encryptedBytes)
        {
            SHA256CryptoServiceProvider sha = new SHA256CryptoServiceProvider();
            byte[] key = sha.ComputeHash(Encoding.UTF8.GetBytes(password));
            byte[] keyOnly = new byte[KEY_SIZE];
            byte[] ivOnly = new byte[KEY_SIZE];
            System.Buffer.BlockCopy(key, 0, keyOnly, 0, KEY_SIZE);
            System.Buffer.BlockCopy(key, KEY_SIZE, ivOnly, 0, KEY_SIZE);

            using (ICryptoTransform encryptor = new AesCryptoServiceProvider().CreateDecryptor(
                keyOnly, ivOnly))
            using (MemoryStream ms = new MemoryStream(encryptedBytes))
            using (MemoryStream resultStream = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Read))
                {
                    // Reading through the decryptor to the end removes the padding, and only then
                    // are the bytes decoded as UTF-8.
                    cs.CopyTo(resultStream);
                }
                return Encoding.UTF8.GetString(resultStream.ToArray());
            }
        }
    }
}

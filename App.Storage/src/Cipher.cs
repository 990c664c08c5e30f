using System;
using System.IO;
using System.Security.Cryptography;

namespace App.Storage
{
    /// <summary>
    /// Cipher parameters with the random source to use with them; also encrypts a byte array
    /// under a key (AES in CBC mode with a random IV stored before the data).
    /// </summary>
    internal sealed class Cipher : ICipherParameters
    {
        private readonly object parameters;
        private readonly ByteSink random;

        public Cipher()
        {
        }

        public Cipher(object parameters, ByteSink random)
        {
            this.parameters = parameters;
            this.random = random;
        }

        public object Parameters
        {
            get { return parameters; }
        }

        public ByteSink Random
        {
            get { return random; }
        }

        public byte[] Encrypt(byte[] data, byte[] key)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                aes.GenerateIV();
                using (var output = new MemoryStream())
                {
                    output.Write(aes.IV, 0, aes.IV.Length);
                    using (var stream = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                        stream.Write(data, 0, data.Length);
                    return output.ToArray();
                }
            }
        }

        public byte[] Decrypt(byte[] data, byte[] key)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (var transform = aes.CreateDecryptor())
                    return transform.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
            }
        }
    }
}

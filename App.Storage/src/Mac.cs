using System;
using System.Security.Cryptography;

namespace App.Storage
{
    /// <summary>
    /// A SHA-256 digest fed in pieces.
    /// </summary>
    internal sealed class Mac
    {
        private HashAlgorithm hash = SHA256.Create();

        public int DigestSize
        {
            get { return hash.HashSize / 8; }
        }

        public void BlockUpdate(byte[] input, int offset, int length)
        {
            hash.TransformBlock(input, offset, length, null, 0);
        }

        /// <summary>Writes the digest at output[offset] and starts a new one.</summary>
        public int DoFinal(byte[] output, int offset)
        {
            hash.TransformFinalBlock(new byte[0], 0, 0);
            byte[] result = hash.Hash;
            Array.Copy(result, 0, output, offset, Math.Min(result.Length, output.Length - offset));
            hash.Dispose();
            hash = SHA256.Create();
            return result.Length;
        }
    }
}

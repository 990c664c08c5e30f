using System.Security.Cryptography;

namespace App.Storage
{
    /// <summary>
    /// Source of random bytes (the framework's cryptographic generator); SeededRandom replays
    /// fixed bytes instead.
    /// </summary>
    internal class ByteSink
    {
        private readonly RandomNumberGenerator generator = RandomNumberGenerator.Create();

        public void GetBytes(byte[] bytes)
        {
            NextBytes(bytes);
        }

        public virtual void NextBytes(byte[] bytes)
        {
            generator.GetBytes(bytes);
        }

        public virtual void NextBytes(byte[] bytes, int offset, int length)
        {
            byte[] part = new byte[length];
            generator.GetBytes(part);
            System.Array.Copy(part, 0, bytes, offset, length);
        }
    }
}

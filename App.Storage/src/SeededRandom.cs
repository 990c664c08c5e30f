/*
 * Supplies bytes by replaying one fixed buffer built from concatenated seeds, advancing a position
 * shared by both NextBytes overloads so each call continues where the previous one stopped.
 */
using System;
using System.IO;

namespace App.Storage
{
    internal sealed class SeededRandom : ByteSink
    {
        private byte[] data;
        private int position;

        private SeededRandom(byte[] @bytes)
        {
            this.data = @bytes;
        }

        /// <summary>
        /// Seeds are joined in argument order, so parts a and b are replayed as all of a followed
        /// by all of b.
        /// </summary>
        public static SeededRandom CreateFromParts(params byte[][] seeds)
        {
            int read;

            var ms = new MemoryStream();
            for (read = 0; read < seeds.Length; read++)
            {
                var seed = seeds[read];
                try
                {
                    ms.Write(seed, 0, seed.Length);
                }
                catch (System.IO.IOException)
                {
                    throw new InvalidOperationException(StringResolver.tuz(ConstantsHelper.occ(44993), ResourceTables.GetIntAt(1083)));
                }
            }

            return new SeededRandom(ms.ToArray());
        }
        public override void NextBytes(byte[] @bytes)
        {
            // Nothing wraps or refills the buffer, so reading past the end of data makes
            // Array.Copy throw, and position moves only after a copy succeeds.
            Array.Copy(data, position, @bytes, 0, @bytes.Length);
            position += @bytes.Length;
        }
        public override void NextBytes(byte[] @bytes, int offset, int length)
        {
            Array.Copy(data, position, @bytes, offset, length);
            position += length;
        }
    }
}

using System;
using System.IO;

namespace App.Storage
{
    /// <summary>
    /// An ASN.1 value that writes its own DER encoding, and the reader of such encodings.
    /// </summary>
    internal abstract class Descriptor2 : Node2
    {
        public override Descriptor2 Build()
        {
            return this;
        }

        public override Descriptor2 GetParts()
        {
            return this;
        }

        public override Descriptor2 BuildDescriptor()
        {
            return this;
        }

        /// <summary>Writes the DER encoding of this value.</summary>
        internal abstract void LoadSection(IWriter writer);

        /// <summary>Reads one DER value from the start of the bytes.</summary>
        public static Descriptor2 FromBytes(byte[] data)
        {
            int offset = 0;
            return Read(data, ref offset);
        }

        private static Descriptor2 Read(byte[] data, ref int offset)
        {
            int tag = data[offset++];
            int length = data[offset++];
            if (length > 0x7F)
            {
                int count = length & 0x7F;
                length = 0;
                for (int i = 0; i < count; i++)
                    length = (length << 8) | data[offset++];
            }
            if (length < 0 || offset + length > data.Length)
                throw new IOException("Corrupted ASN.1 stream.");
            byte[] body = new byte[length];
            Array.Copy(data, offset, body, 0, length);
            offset += length;
            switch (tag)
            {
                case 0x02:
                    return new NameToken(body);
                case 0x03:
                    byte[] bits = new byte[Math.Max(0, body.Length - 1)];
                    Array.Copy(body, 1, bits, 0, bits.Length);
                    return new Header(bits, true);
                case 0x04:
                    return new Header(body);
                case 0x05:
                    return new Header(null);
                case 0x06:
                    return Algorithm.FromContents(body);
                case 0x30:
                case 0x31:
                    var items = new Collection();
                    for (int pos = 0; pos < body.Length; )
                        items.Add(Read(body, ref pos));
                    return tag == 0x30 ? (Descriptor2)new Reader(items) : new Settings(items);
            }
            if ((tag & 0xA0) == 0xA0)
            {
                int at = 0;
                return new ChunkReader(true, tag & 0x1F, body.Length == 0 ? null : Read(body, ref at));
            }
            throw new IOException("Unknown ASN.1 tag " + tag + ".");
        }
    }
}

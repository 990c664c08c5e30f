using System.IO;

namespace App.Storage
{
    /// <summary>
    /// Writes ASN.1 values in DER form to a stream (a MemoryStream unless one is given).
    /// </summary>
    internal class IWriter : FilterStream
    {
        public IWriter() : base(new MemoryStream())
        {
        }

        public IWriter(Stream stream) : base(stream)
        {
        }

        public virtual void WriteObject(object obj)
        {
            if (obj == null)
            {
                WriteNull();
                return;
            }
            ((Node2)obj).Build().LoadSection(this);
        }

        public void WriteNull()
        {
            WriteByte(0x05);
            WriteByte(0);
        }

        public void WriteLength(int length)
        {
            if (length > 0x7F)
            {
                int size = 1;
                for (int v = length; (v >>= 8) != 0; )
                    size++;
                WriteByte((byte)(size | 0x80));
                for (int i = (size - 1) * 8; i >= 0; i -= 8)
                    WriteByte((byte)(length >> i));
            }
            else
            {
                WriteByte((byte)length);
            }
        }

        /// <summary>Writes an identifier octet: the class/constructed flags with the tag number.</summary>
        public void WriteTag(int flags, int tagNo)
        {
            WriteByte((byte)(flags | tagNo));
        }

        public void WriteEncoded(int tag, byte[] bytes)
        {
            WriteByte((byte)tag);
            WriteLength(bytes.Length);
            Write(bytes, 0, bytes.Length);
        }

        public void WriteEncoded(int flags, int tagNo, byte[] bytes)
        {
            WriteTag(flags, tagNo);
            WriteLength(bytes.Length);
            Write(bytes, 0, bytes.Length);
        }
    }
}

using System.IO;

namespace App.Storage
{
    /// <summary>
    /// A stream that passes every call on to the stream it wraps.
    /// </summary>
    internal class FilterStream : Stream
    {
        protected readonly Stream s;

        public FilterStream(Stream stream)
        {
            s = stream;
        }

        public Stream Inner
        {
            get { return s; }
        }

        public override bool CanRead { get { return s.CanRead; } }
        public override bool CanSeek { get { return s.CanSeek; } }
        public override bool CanWrite { get { return s.CanWrite; } }
        public override long Length { get { return s.Length; } }

        public override long Position
        {
            get { return s.Position; }
            set { s.Position = value; }
        }

        public override void Flush()
        {
            s.Flush();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return s.Read(buffer, offset, count);
        }

        public override int ReadByte()
        {
            return s.ReadByte();
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return s.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            s.SetLength(value);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            s.Write(buffer, offset, count);
        }

        public override void WriteByte(byte value)
        {
            s.WriteByte(value);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                s.Dispose();
            base.Dispose(disposing);
        }
    }
}

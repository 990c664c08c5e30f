using System;
using System.IO;
using App.Storage;
using Xunit;

namespace NorneZo.Tests
{
    /// <summary>
    /// The library's streams, readers and text documents keep what is written to them.
    /// </summary>
    public class StreamTests
    {
        private static StorageStream Open(int size)
        {
            return new StorageStream(MappedFileStream.OpenPath("NorneZo.Tests." + Guid.NewGuid().ToString("N"), size));
        }

        /// <summary>
        /// A stream that hands out one byte per read, as pipes and sockets may.
        /// </summary>
        private class Trickle : MemoryStream
        {
            public Trickle(byte[] bytes) : base(bytes) { }
            public override int Read(byte[] buffer, int offset, int count) { return base.Read(buffer, offset, Math.Min(count, 1)); }
        }

        [Fact]
        public void StorageStreamReadsAndWritesOnFromItsPosition()
        {
            using (StorageStream stream = Open(16))
            {
                stream.Write(new byte[] { 1, 2 }, 0, 2);
                stream.Write(new byte[] { 3, 4 }, 0, 2);
                Assert.Equal(4, stream.Position);
                stream.Position = 6;
                stream.Write(new byte[] { 7 }, 0, 1);
                stream.Seek(0, SeekOrigin.Begin);
                byte[] first = new byte[2], second = new byte[5];
                Assert.Equal(2, stream.Read(first, 0, 2));
                Assert.Equal(5, stream.Read(second, 0, 5));

                Assert.Equal(new byte[] { 1, 2 }, first);
                Assert.Equal(new byte[] { 3, 4, 0, 0, 7 }, second);
                Assert.Equal(9, stream.Read(new byte[16], 0, 16));
                Assert.Equal(0, stream.Read(new byte[16], 0, 16));
            }
        }

        [Fact]
        public void StorageStreamRefusesAWritePastItsEnd()
        {
            using (StorageStream stream = Open(4))
            {
                stream.Position = 2;
                Assert.Throws<ArgumentOutOfRangeException>(() => stream.Write(new byte[] { 1, 2, 3, 4 }, 0, 4));
            }
        }

        [Fact]
        public void BigEndianReaderReadsWholeOrReportsTheEnd()
        {
            Assert.Equal(new byte[] { 1, 2, 3 }, new BigEndianReader(new Trickle(new byte[] { 1, 2, 3 })).ReadBytes(3));
            Assert.Throws<EndOfStreamException>(() => new BigEndianReader(new MemoryStream(new byte[] { 1, 2, 3 })).ReadBytes(5));
            byte[] number = { 1, 2, 3, 4, 5, 6, 7, 8 };
            Assert.Equal(new BigEndianReader(new MemoryStream(number)).ReadInt32(), new BigEndianReader(new Trickle(number)).ReadInt32());
        }

        [Fact]
        public void BufferedBinaryWriterRefusesAValueTooWideForItsForms()
        {
            var memory = new MemoryStream();

            Assert.Throws<ArgumentOutOfRangeException>(() => new BufferedBinaryWriter(memory).WriteUInt32(uint.MaxValue));
            Assert.Equal(0, memory.Length);
        }

        [Fact]
        public void IniDocumentTextReadsBackItsSections()
        {
            var copy = new IniDocument(new IniDocument("[main]\n;note\na=1\nb=2").Text);

            Assert.Equal("main", copy.Sections[0].Name);
            Assert.Equal(3, copy.Sections[0].Keys.Count);
            Assert.Equal("2", copy.GetValue("main", "b"));
        }
    }
}

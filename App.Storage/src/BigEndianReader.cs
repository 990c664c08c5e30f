/*
 * Reads values bit by bit from a stream, with most sizes and masks taken from ResourceTables
 * entries. A partial byte can stay in buffer[0], with bitPosition counting how much of it has been
 * used. Each typed reader first calls FillBuffer to pull enough bytes into the buffer after that
 * partial byte. If bitPosition is zero it then combines buffered bytes directly; otherwise it goes
 * through ReadBits. ReadBits consumes the bits and moves any partly used byte back to buffer[0].
 * String and byte-array reads take a ReadVariableUInt32 length prefix and check it with
 * EnsureAvailable before reading the data.
 */
namespace App.Storage
{
    using System;
    using System.IO;
    using System.Text;

    internal sealed class BigEndianReader : IDisposable
    {
        // Fields
        private Stream baseStream;
        private Encoding encoding;
        private bool leaveOpen;
        private byte[] buffer;
        /// <summary>
        /// Number of bits of the held partial byte already consumed; zero means reads start on a
        /// fresh byte and the typed readers take their direct paths.
        /// </summary>
        private int bitPosition;

        // Properties
        public Stream BaseStream
        {
            get
            {
                return this.baseStream;
            }
        }

        // Methods
        public BigEndianReader(Stream stream) : this(stream, Encoding.UTF8, ResourceTables.GetIntAt(0) != 0)
        {
        }

        public BigEndianReader(Stream stream, Encoding encoding, bool leaveOpen)
        {
            if (stream == null)
            {
                throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(36669), ResourceTables.GetIntAt(1262)));
            }
            if (encoding == null)
            {
                throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(36685), ResourceTables.GetIntAt(1263)));
            }
            this.baseStream = stream;
            this.encoding = encoding;
            // The buffer size comes from a table entry and has to hold the widest read plus the
            // partial byte kept at buffer[0].
            this.buffer = new byte[ResourceTables.GetIntAt(52)];
            this.leaveOpen = leaveOpen;
        }

        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The field is cleared before Close, so a second Dispose finds null and does not
                // close the stream again.
                Stream stream = this.baseStream;
                this.baseStream = null;
                if (stream != null && !this.leaveOpen)
                {
                    stream.Close();
                }
            }
            this.baseStream = null;
            this.encoding = null;
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
            // The disposing flag passed here is also computed from a table entry rather than
            // fixed.
            Dispose(ResourceTables.GetIntAt(1) != 0);
        }

        internal static void ThrowEndOfStream()
        {
            throw new EndOfStreamException(StringResolver.tuz(ConstantsHelper.occ(36692), ResourceTables.GetIntAt(1019)));
        }

        internal void ResetBuffer()
        {
            // Only clears bitPosition; the bits left in buffer[0] are dropped, and the next read
            // starts on the next byte of the stream.
            this.bitPosition = ResourceTables.GetIntAt(0);
        }

        public bool ReadBoolean()
        {
            FillBuffer(ResourceTables.GetIntAt(1));
            return ReadBits(ResourceTables.GetIntAt(1)) > ResourceTables.GetIntAt(0);
        }

        public long ReadSizedInteger(int bitCount)
        {
            // bitCount must be above the lower table entry and at most the upper one; anything
            // else throws before any byte is read.
            if (bitCount <= ResourceTables.GetIntAt(0) || bitCount > ResourceTables.GetIntAt(142))
            {
                throw new ArgumentOutOfRangeException(StringResolver.tuz(ConstantsHelper.occ(36773), ResourceTables.GetIntAt(662)));
            }
            FillBuffer(bitCount);
            return ReadBits(bitCount);
        }

        public byte ReadByte()
        {
            FillBuffer(ResourceTables.GetIntAt(6));
            // With bitPosition at zero, FillBuffer has just read fresh bytes into the start of the
            // buffer, so the byte can be returned as it is.
            if (this.bitPosition != 0)
            {
                return (byte)ReadBits(ResourceTables.GetIntAt(6));
            }
            return this.buffer[ResourceTables.GetIntAt(0)];
        }

        public byte[] ReadBytes(int count)
        {
            // Zero needs no stream access; a negative count fails at the array allocation below.
            if (count == 0)
            {
                return new byte[ResourceTables.GetIntAt(0)];
            }
            byte[] result = new byte[count];
            // When byte-aligned, the bytes come straight from the stream, read on until all have
            // come; a stream that ends first throws. Otherwise each byte straddles the partial
            // byte and has to go through the bit path one byte at a time.
            if (this.bitPosition == 0)
            {
                int read = ResourceTables.GetIntAt(0);
                while (read < count)
                {
                    int got = baseStream.Read(result, read, count - read);
                    if (got <= 0)
                    {
                        ThrowEndOfStream();
                    }
                    read += got;
                }
                return result;
            }
            // Each byte is assembled from the tail of the partial byte and the head of the next
            // one, so bitPosition stays the same after every iteration.
            for (int index = ResourceTables.GetIntAt(0); index < count; index += ResourceTables.GetIntAt(1))
            {
                FillBuffer(ResourceTables.GetIntAt(6));
                result[index] = (byte)ReadBits(ResourceTables.GetIntAt(6));
            }
            return result;
        }

        public int ReadInt32()
        {
            FillBuffer(ResourceTables.GetIntAt(45));
            if (this.bitPosition != 0)
            {
                return (int)ReadBits(ResourceTables.GetIntAt(45));
            }
            // Joins four buffered bytes, each shifted by its own table amount, into one int; the
            // direct path applies only when nothing was left over from a bit-level read.
            return this.buffer[ResourceTables.GetIntAt(14)] | this.buffer[ResourceTables.GetIntAt(4)] << ResourceTables.GetIntAt(6) | this.buffer[ResourceTables.GetIntAt(1)] << ResourceTables.GetIntAt(21) | this.buffer[ResourceTables.GetIntAt(0)] << ResourceTables.GetIntAt(27);
        }

        public long ReadInt64()
        {
            FillBuffer(ResourceTables.GetIntAt(142));
            if (this.bitPosition != 0)
            {
                return ReadBits(ResourceTables.GetIntAt(142));
            }
            // The eight-byte value is built as two 32-bit halves; this half is kept as uint so the
            // OR with the shifted upper half below does not sign-extend into it.
            uint low = this.buffer[ResourceTables.GetIntAt(79)] | (uint)this.buffer[ResourceTables.GetIntAt(42)] << ResourceTables.GetIntAt(6) | (uint)this.buffer[ResourceTables.GetIntAt(13)] << ResourceTables.GetIntAt(21) | (uint)this.buffer[ResourceTables.GetIntAt(5)] << ResourceTables.GetIntAt(27);
            return (long)(this.buffer[ResourceTables.GetIntAt(14)] | this.buffer[ResourceTables.GetIntAt(4)] << ResourceTables.GetIntAt(6) | this.buffer[ResourceTables.GetIntAt(1)] << ResourceTables.GetIntAt(21) | this.buffer[ResourceTables.GetIntAt(0)] << ResourceTables.GetIntAt(27)) << ResourceTables.GetIntAt(45) | low;
        }

        public ushort ReadUInt16()
        {
            FillBuffer(ResourceTables.GetIntAt(21));
            if (this.bitPosition != 0)
            {
                return (ushort)ReadBits(ResourceTables.GetIntAt(21));
            }
            return (ushort)(this.buffer[ResourceTables.GetIntAt(1)] | this.buffer[ResourceTables.GetIntAt(0)] << ResourceTables.GetIntAt(6));
        }

        public string ReadString()
        {
            // The uint prefix is cast to int, so a prefix above int.MaxValue becomes negative and
            // EnsureAvailable turns it into an EndOfStreamException.
            int length = (int)ReadVariableUInt32();
            if (length == 0)
            {
                return string.Empty;
            }
            this.EnsureAvailable(length);
            byte[] bytes = ReadBytes(length);
            // The bytes are decoded with the encoding given to the constructor, UTF-8 when the
            // one-argument constructor was used.
            return encoding.GetString(bytes, ResourceTables.GetIntAt(0), bytes.Length);
        }

        public DateTime ReadDate()
        {
            // The 16-bit value packs the day in the masked low bits, the month in a shifted and
            // masked field, and the year in the top bits plus a table offset. An invalid day or
            // month makes the DateTime constructor throw ArgumentOutOfRangeException.
            ushort value = ReadUInt16();
            int day = value & ResourceTables.GetIntAt(26);
            int month = (value >> ResourceTables.GetIntAt(13)) & ResourceTables.GetIntAt(74);
            return new DateTime((value >> ResourceTables.GetIntAt(59)) + ResourceTables.GetIntAt(41), month, day);
        }

        public DateTime ReadDateTime()
        {
            // The year is a separate variable-length value before the packed month and day; the
            // result always has a midnight time part.
            uint year = ReadVariableUInt32();
            ushort value = ReadUInt16();
            int day = value & ResourceTables.GetIntAt(26);
            int month = (value >> ResourceTables.GetIntAt(13)) & ResourceTables.GetIntAt(74);
            return new DateTime((int)year, month, day);
        }

        public uint ReadVariableUInt32()
        {
            // The first byte's flag bits select the width. If the first mask finds them clear, the
            // byte is the value. If only the second mask finds them clear, its masked bits are
            // joined with one more byte. Otherwise they are joined with three more bytes.
            byte first = ReadByte();
            if ((first & ResourceTables.GetIntAt(69)) == 0)
            {
                return first;
            }
            if ((first & ResourceTables.GetIntAt(142)) == 0)
            {
                return (uint)((first & ResourceTables.GetIntAt(1264)) << ResourceTables.GetIntAt(6) | ReadByte());
            }
            return (uint)((first & ResourceTables.GetIntAt(1265)) << ResourceTables.GetIntAt(27)) | (uint)ReadByte() << ResourceTables.GetIntAt(21) | (uint)ReadByte() << ResourceTables.GetIntAt(6) | ReadByte();
        }

        public byte[] ReadByteArray()
        {
            int length = (int)ReadVariableUInt32();
            // A zero prefix, or one that became negative in the int cast, gives an empty array
            // without reading further.
            if (length <= ResourceTables.GetIntAt(0))
            {
                return new byte[ResourceTables.GetIntAt(0)];
            }
            // For lengths above this table threshold, any pending partial byte is dropped.
            // ReadBytes then takes its byte-aligned path and reads straight from the stream.
            if (length > ResourceTables.GetIntAt(28))
            {
                ResetBuffer();
            }
            this.EnsureAvailable(length);
            return ReadBytes(length);
        }

        private void EnsureAvailable(int length)
        {
            // Only seekable streams can be checked ahead of time against the remaining length; for
            // other streams a shortage shows up when the read itself hits end of stream.
            if (length < 0 || (this.baseStream.CanSeek && length > this.baseStream.Length - this.baseStream.Position))
            {
                ThrowEndOfStream();
            }
        }

        private void FillBuffer(int bitCount)
        {
            bool hasPartialByte = (uint)this.bitPosition > (uint)ResourceTables.GetIntAt(0);
            // With no partial byte, nothing counts as available, so every read pulls fresh bytes
            // into the buffer starting at index 0.
            int available = hasPartialByte ? ResourceTables.GetIntAt(6) - this.bitPosition : ResourceTables.GetIntAt(0);
            if (bitCount <= available)
            {
                return;
            }
            int missing = bitCount - available;
            // Rounds the missing bit count up to whole bytes. Any remainder adds one more byte, so
            // a request that is one bit over a whole number of bytes reads a whole extra byte.
            int byteCount = missing / ResourceTables.GetIntAt(6) + (missing % ResourceTables.GetIntAt(6) != 0 ? ResourceTables.GetIntAt(1) : ResourceTables.GetIntAt(0));
            // The partial byte sits at buffer[0], so new bytes go after it; without one they start
            // at buffer[0].
            int offset = hasPartialByte ? ResourceTables.GetIntAt(1) : ResourceTables.GetIntAt(0);
            // A short read is followed by another for the rest; only a stream that ends before
            // enough bits arrived throws.
            while (byteCount > 0)
            {
                int got = baseStream.Read(buffer, offset, byteCount);
                if (got <= 0)
                {
                    BigEndianReader.ThrowEndOfStream();
                }
                offset += got;
                byteCount -= got;
            }
        }

        private long ReadBits(int bitCount)
        {
            int available = ResourceTables.GetIntAt(6) - this.bitPosition;
            // The strict comparison sends a request that uses up exactly the rest of the partial
            // byte to the longer path below, which sets bitPosition back to zero.
            if (bitCount < available)
            {
                long value = ExtractBits(ResourceTables.GetIntAt(0), bitPosition, bitCount);
                this.bitPosition += bitCount;
                return value;
            }
            // Takes every remaining bit of the current byte as the high part of the result; later
            // bytes are shifted in below it.
            long result = ExtractBits(ResourceTables.GetIntAt(0), bitPosition, available);
            int remaining = bitCount - available;
            this.bitPosition = ResourceTables.GetIntAt(0);
            if (remaining == 0)
            {
                return result;
            }
            int fullBytes = remaining / ResourceTables.GetIntAt(6);
            int index = ResourceTables.GetIntAt(0);
            // Whole bytes come from buffer[1] onward, because buffer[0] held the byte whose tail
            // was just taken.
            while (index < fullBytes)
            {
                result = result << ResourceTables.GetIntAt(6);
                result |= this.buffer[index + ResourceTables.GetIntAt(1)];
                index += ResourceTables.GetIntAt(1);
            }
            this.bitPosition = remaining % ResourceTables.GetIntAt(6);
            if (this.bitPosition <= ResourceTables.GetIntAt(0))
            {
                return result;
            }
            result = result << (this.bitPosition & ResourceTables.GetIntAt(143));
            index += ResourceTables.GetIntAt(1);
            // Takes the leftover high bits of the following byte as the lowest bits of the result;
            // bitPosition now records how many of them were used.
            result |= (byte)ExtractBits(index, ResourceTables.GetIntAt(0), bitPosition);
            // Copies that partly read byte to buffer[0], where the next FillBuffer and ReadBits
            // expect the partial byte to be.
            this.buffer[ResourceTables.GetIntAt(0)] = this.buffer[index];
            return result;
        }

        private int ExtractBits(int index, int bitOffset, int bitCount)
        {
            int shift = ResourceTables.GetIntAt(6) - bitCount;
            // Shifts the byte right so the requested bits end up at the bottom, then masks off
            // everything above bitCount bits; both shift amounts are first masked with a table
            // entry.
            return this.buffer[index] >> (shift - bitOffset & ResourceTables.GetIntAt(26)) & ResourceTables.GetIntAt(28) >> (shift & ResourceTables.GetIntAt(26));
        }

        internal static int MapStatusCode(int code)
        {
            // Translates one set of codes into another through values computed from table entries.
            // The first branch tries two offset switches, and the later branches test for single
            // values. Any code that matches nothing gets the same result as case 1 of the first
            // switch.
            if (code <= ~(-ResourceTables.GetIntAt(1266) + ResourceTables.GetIntAt(1267)) - ResourceTables.GetIntAt(1268))
            {
                switch (code - (-(ResourceTables.GetIntAt(1273) + ResourceTables.GetIntAt(1274)) ^ ResourceTables.GetIntAt(1275)))
                {
                    case 0:
                        return (~-ResourceTables.GetIntAt(1292) ^ ResourceTables.GetIntAt(1293)) + ResourceTables.GetIntAt(1294);

                    case 1:
                        return -ResourceTables.GetIntAt(1300) - ResourceTables.GetIntAt(1301);

                    case 2:
                        return ~(ResourceTables.GetIntAt(1287) ^ ResourceTables.GetIntAt(1287));
                }
                switch (code - ((ResourceTables.GetIntAt(1269) ^ ResourceTables.GetIntAt(1270) ^ ResourceTables.GetIntAt(1271)) + ResourceTables.GetIntAt(1272)))
                {
                    case 0:
                        return ResourceTables.GetIntAt(1282) - ResourceTables.GetIntAt(1283) + ResourceTables.GetIntAt(1284) ^ ResourceTables.GetIntAt(1285) ^ ResourceTables.GetIntAt(1286);

                    case 2:
                        return -ResourceTables.GetIntAt(1288) - ResourceTables.GetIntAt(1289) + ResourceTables.GetIntAt(1290) - ResourceTables.GetIntAt(1291);

                    case 4:
                        return ~ResourceTables.GetIntAt(1295);
                }
                return -ResourceTables.GetIntAt(1300) - ResourceTables.GetIntAt(1301);
            }
            if (code == ~(ResourceTables.GetIntAt(1276) - ResourceTables.GetIntAt(1277)) + ResourceTables.GetIntAt(1278) << ResourceTables.GetIntAt(42) >> ResourceTables.GetIntAt(79))
            {
                return (ResourceTables.GetIntAt(1298) << ResourceTables.GetIntAt(1)) + ResourceTables.GetIntAt(1299);
            }
            if (code == -(-ResourceTables.GetIntAt(1279) + ResourceTables.GetIntAt(1280) - ResourceTables.GetIntAt(1281) << ResourceTables.GetIntAt(1)))
            {
                return ResourceTables.GetIntAt(1296) - ResourceTables.GetIntAt(1297);
            }
            return -ResourceTables.GetIntAt(1300) - ResourceTables.GetIntAt(1301);
        }
    }
}

/*
 * Writes primitive values to a stream in a format that mixes whole bytes with packed bit fields. A
 * partial byte waits in the shared buffer, and bitCount tells how many of its bits are filled.
 * While bitCount is zero, byte-sized writes go straight to the stream; otherwise every value, even
 * a whole byte or integer, goes through WriteBitsCore so it lands right after the pending bits.
 * Strings and byte arrays carry a WriteUInt32 length prefix, and dates are packed around a short.
 * Flush emits the pending byte, and Dispose flushes before closing the stream unless told to leave
 * it open.
 */
using System;
using System.IO;
using System.Text;
namespace App.Storage
{
    internal sealed class BufferedBinaryWriter : IDisposable
    {
        private Stream stream;
        private Encoding encoding;
        private bool leaveOpen;
        /// <summary>
        /// One array serves both as the holder of the pending partial byte and as scratch space for
        /// multi-byte writes, so its length bounds the slot indices the writers below use.
        /// </summary>
        private byte[] buffer;
        /// <summary>
        /// Number of bits already filled in the pending slot; zero means the writer is byte-aligned
        /// and the fast paths apply.
        /// </summary>
        private int bitCount;

        /// <summary>
        /// Defaults to UTF-8, and whether the stream stays open comes from a table entry instead of
        /// the caller.
        /// </summary>
        public BufferedBinaryWriter(Stream stream) : this(stream, Encoding.UTF8, ResourceTables.GetIntAt(0) != 0)
        {
        }

        public BufferedBinaryWriter(Stream stream, Encoding encoding, bool leaveOpen)
        {
            if (stream == null)
            {
                throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(36669), ResourceTables.GetIntAt(1262)));
            }
            if (encoding == null)
            {
                throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(36685), ResourceTables.GetIntAt(1263)));
            }
            this.stream = stream;
            this.encoding = encoding;
            this.leaveOpen = leaveOpen;
            this.buffer = new byte[ResourceTables.GetIntAt(52)];
        }

        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Flushing first lets a trailing partial byte reach the stream before it may be
                // closed; afterwards stream and encoding are null, so no further write can follow.
                this.Flush();
                Stream stream = this.stream;
                if (stream != null && !this.leaveOpen)
                {
                    stream.Dispose();
                }
            }
            this.stream = null;
            this.encoding = null;
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
            this.Dispose(true);
        }

        public void Flush()
        {
            // With no pending bits there is nothing to emit, so repeated Flush calls write nothing
            // extra.
            if (this.bitCount == 0)
            {
                return;
            }
            // The pending byte goes out whole; its unfilled low bits are whatever the slot held
            // since its last reset, and the reset below readies it for the next bit write.
            this.stream.WriteByte(this.buffer[ResourceTables.GetIntAt(0)]);
            this.bitCount = ResourceTables.GetIntAt(0);
            this.buffer[ResourceTables.GetIntAt(0)] = (byte)ResourceTables.GetIntAt(0);
        }

        public void WriteBoolean(bool value)
        {
            // A boolean always takes the bit path, even when aligned, unlike WriteByte, so
            // successive flags share bytes.
            this.WriteBitsCore(value ? ResourceTables.GetIntAt(1) : ResourceTables.GetIntAt(0), ResourceTables.GetIntAt(1));
        }

        public void WriteBits(long value, int numBits)
        {
            // The width is checked against a table bound here; WriteBitsCore itself does no
            // checking and relies on its callers.
            if (numBits <= ResourceTables.GetIntAt(0) || numBits > ResourceTables.GetIntAt(142))
            {
                throw new ArgumentOutOfRangeException(StringResolver.tuz(ConstantsHelper.occ(36773), ResourceTables.GetIntAt(662)));
            }
            this.WriteBitsCore(value, numBits);
        }

        public void WriteByte(byte value)
        {
            // Aligned: the byte goes straight to the stream, skipping the buffer.
            if (this.bitCount == 0)
            {
                this.stream.WriteByte(value);
                return;
            }
            this.WriteBitsCore(value, ResourceTables.GetIntAt(6));
        }

        public void WriteBytes(byte[] buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(5187), ResourceTables.GetIntAt(489)));
            }
            if (this.bitCount == 0)
            {
                // Aligned arrays go out in one bulk Write; unaligned ones are shifted in byte by
                // byte through the bit path so they follow the pending bits.
                this.stream.Write(buffer, ResourceTables.GetIntAt(0), buffer.Length);
                return;
            }
            for (int index = 0; index < buffer.Length; index += ResourceTables.GetIntAt(1))
            {
                this.WriteBitsCore(buffer[index], ResourceTables.GetIntAt(6));
            }
        }

        public void WriteInt16(short value)
        {
            // Unaligned values go through the bit path so their bits follow the pending ones;
            // aligned values are split into the scratch buffer and sent with one Write.
            if (this.bitCount != 0)
            {
                this.WriteBitsCore(value, ResourceTables.GetIntAt(21));
                return;
            }
            this.buffer[ResourceTables.GetIntAt(4)] = (byte)value;
            this.buffer[ResourceTables.GetIntAt(1)] = (byte)(value >> ResourceTables.GetIntAt(6));
            this.stream.Write(this.buffer, ResourceTables.GetIntAt(1), ResourceTables.GetIntAt(4));
        }

        public void WriteInt32(int value)
        {
            // Same split as WriteInt16: bit path when unaligned, otherwise four shifted bytes
            // through the scratch buffer and one Write.
            if (this.bitCount != 0)
            {
                this.WriteBitsCore(value, ResourceTables.GetIntAt(45));
                return;
            }
            this.buffer[ResourceTables.GetIntAt(5)] = (byte)value;
            this.buffer[ResourceTables.GetIntAt(14)] = (byte)(value >> ResourceTables.GetIntAt(6));
            this.buffer[ResourceTables.GetIntAt(4)] = (byte)(value >> ResourceTables.GetIntAt(21));
            this.buffer[ResourceTables.GetIntAt(1)] = (byte)(value >> ResourceTables.GetIntAt(27));
            this.stream.Write(this.buffer, ResourceTables.GetIntAt(1), ResourceTables.GetIntAt(5));
        }

        public void WriteInt64(long value)
        {
            // Same scheme again, with eight shifted bytes on the aligned path.
            if (this.bitCount != 0)
            {
                this.WriteBitsCore(value, ResourceTables.GetIntAt(142));
                return;
            }
            this.buffer[ResourceTables.GetIntAt(6)] = (byte)value;
            this.buffer[ResourceTables.GetIntAt(79)] = (byte)(value >> ResourceTables.GetIntAt(6));
            this.buffer[ResourceTables.GetIntAt(42)] = (byte)(value >> ResourceTables.GetIntAt(21));
            this.buffer[ResourceTables.GetIntAt(13)] = (byte)(value >> ResourceTables.GetIntAt(27));
            this.buffer[ResourceTables.GetIntAt(5)] = (byte)(value >> ResourceTables.GetIntAt(45));
            this.buffer[ResourceTables.GetIntAt(14)] = (byte)(value >> ResourceTables.GetIntAt(254));
            this.buffer[ResourceTables.GetIntAt(4)] = (byte)(value >> ResourceTables.GetIntAt(43));
            this.buffer[ResourceTables.GetIntAt(1)] = (byte)(value >> ResourceTables.GetIntAt(139));
            this.stream.Write(this.buffer, ResourceTables.GetIntAt(1), ResourceTables.GetIntAt(6));
        }

        public void WriteString(string value)
        {
            // Null is written exactly like an empty string, so a reader gets an empty value back
            // and cannot tell the two apart.
            byte[] bytes = value == null ? new byte[ResourceTables.GetIntAt(0)] : encoding.GetBytes(value);
            this.WriteUInt32((uint)bytes.Length);
            // Each byte goes through WriteByte, which writes directly when aligned and shifts
            // through the bit path otherwise.
            for (int index = 0; index < bytes.Length; index += ResourceTables.GetIntAt(1))
            {
                this.WriteByte(bytes[index]);
            }
        }

        /// <summary>
        /// Uses one, two or four bytes depending on the value. The first byte carries a tag in its
        /// high bits that tells the reader which form follows; a value too wide for the four-byte
        /// form throws.
        /// </summary>
        public void WriteUInt32(uint value)
        {
            // Values under the first threshold take the one-byte form and carry no tag.
            if (value < (uint)ResourceTables.GetIntAt(69))
            {
                this.WriteByte((byte)value);
                return;
            }
            if (value < (uint)ResourceTables.GetIntAt(1302))
            {
                // The value's high part shares the first byte with the tag, and the masked low
                // part follows.
                this.WriteByte((byte)(ResourceTables.GetIntAt(69) | (int)(value >> ResourceTables.GetIntAt(6))));
                this.WriteByte((byte)((int)value & ResourceTables.GetIntAt(28)));
                return;
            }
            // The reader keeps only the first byte's bits under its mask; a value with more would
            // run into the tag and read back as another value, so it is refused.
            if (((value >> ResourceTables.GetIntAt(27)) & ~(uint)ResourceTables.GetIntAt(1265)) != 0)
            {
                throw new ArgumentOutOfRangeException(StringResolver.tuz(ConstantsHelper.occ(5270), ResourceTables.GetIntAt(491)));
            }
            // The four-byte form sets its own tag on the first byte, then writes the three lower
            // parts, each masked to a byte.
            this.WriteByte((byte)((int)(value >> ResourceTables.GetIntAt(27)) | ResourceTables.GetIntAt(300)));
            this.WriteByte((byte)((int)(value >> ResourceTables.GetIntAt(21)) & ResourceTables.GetIntAt(28)));
            this.WriteByte((byte)((int)(value >> ResourceTables.GetIntAt(6)) & ResourceTables.GetIntAt(28)));
            this.WriteByte((byte)((int)value & ResourceTables.GetIntAt(28)));
        }

        public void WriteLengthPrefixedBytes(byte[] value)
        {
            // A null array is written as an empty one: a zero length and no payload.
            int length = value == null ? ResourceTables.GetIntAt(0) : value.Length;
            this.WriteUInt32((uint)length);
            if (length > ResourceTables.GetIntAt(0))
            {
                // Longer arrays flush first so the pending bits are padded out and WriteBytes can
                // take its bulk aligned path; shorter ones are shifted in after the prefix even if
                // unaligned.
                if (length > ResourceTables.GetIntAt(28))
                {
                    this.Flush();
                }
                this.WriteBytes(value);
            }
        }

        public void WriteDateTime(DateTime value)
        {
            // The year is stored as an offset from a table base and clamped between zero and a
            // table maximum, so out-of-range years are silently saved as the nearest bound.
            int year = value.Year - ResourceTables.GetIntAt(41);
            if (year < ResourceTables.GetIntAt(0))
            {
                year = 0;
            }
            else if (year > ResourceTables.GetIntAt(287))
            {
                year = ResourceTables.GetIntAt(287);
            }
            // Day sits in the low bits, with year and month ORed above it at table-given shifts;
            // the result is truncated to a short.
            int packed = value.Day;
            packed |= year << ResourceTables.GetIntAt(59);
            packed |= value.Month << ResourceTables.GetIntAt(13);
            this.WriteInt16((short)packed);
        }

        public void WriteDateTimeCompact(DateTime value)
        {
            // Unlike WriteDateTime, the full year goes first as a variable-length value, so no
            // clamping is done and only day and month are packed into the short.
            this.WriteUInt32((uint)value.Year);
            int packed = value.Day;
            packed |= value.Month << ResourceTables.GetIntAt(13);
            this.WriteInt16((short)packed);
        }

        private void WriteBitsCore(long value, int numBits)
        {
            // Bits still open in the pending slot.
            int free = ResourceTables.GetIntAt(6) - this.bitCount;
            // The new field fits without filling the slot: mask it to numBits, shift it just below
            // the bits already there, and OR it in.
            if (numBits < free)
            {
                int mask = ResourceTables.GetIntAt(28) >> (ResourceTables.GetIntAt(6) - numBits & ResourceTables.GetIntAt(26));
                this.buffer[ResourceTables.GetIntAt(0)] = (byte)(this.buffer[ResourceTables.GetIntAt(0)] | (byte)((value & mask) << (free - numBits & ResourceTables.GetIntAt(143))));
                this.bitCount += numBits;
                return;
            }
            // Otherwise the top free bits of the value complete the pending slot, and remaining
            // counts the lower bits still to place.
            int remaining = numBits - free;
            this.buffer[ResourceTables.GetIntAt(0)] |= (byte)(value >> (remaining & ResourceTables.GetIntAt(143)) & ResourceTables.GetIntAt(28) >> (this.bitCount & ResourceTables.GetIntAt(26)));
            this.bitCount = ResourceTables.GetIntAt(0);
            // The field exactly filled the slot, so it is emitted and reset with nothing left
            // over.
            if (remaining == 0)
            {
                this.stream.WriteByte(this.buffer[ResourceTables.GetIntAt(0)]);
                this.buffer[ResourceTables.GetIntAt(0)] = (byte)ResourceTables.GetIntAt(0);
                return;
            }
            // Whole bytes of the remaining bits are cut from the top down into the slots after the
            // pending one, so the value is stored most significant bits first.
            int fullBytes = remaining / ResourceTables.GetIntAt(6);
            int index = ResourceTables.GetIntAt(1);
            while (index <= fullBytes)
            {
                remaining -= ResourceTables.GetIntAt(6);
                this.buffer[index] = (byte)(value >> (remaining & ResourceTables.GetIntAt(143)));
                index += ResourceTables.GetIntAt(1);
            }
            // The completed pending slot and all full bytes go out together in one Write of index
            // bytes.
            this.stream.Write(this.buffer, ResourceTables.GetIntAt(0), index);
            // Leftover low bits are shifted to the top of the pending slot, where the next write
            // continues below them; with none left the slot is reset.
            this.bitCount = remaining % ResourceTables.GetIntAt(6);
            if (this.bitCount > ResourceTables.GetIntAt(0))
            {
                value = value << (ResourceTables.GetIntAt(6) - this.bitCount & ResourceTables.GetIntAt(143));
                this.buffer[ResourceTables.GetIntAt(0)] = (byte)value;
            }
            else
            {
                this.buffer[ResourceTables.GetIntAt(0)] = (byte)ResourceTables.GetIntAt(0);
            }
        }
    }
}

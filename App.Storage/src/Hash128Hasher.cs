/*
 * Computes a seeded 128-bit hash of a byte range and exposes it as 16 bytes or as a Guid.
 * ComputeHash checks the range, then HashCore resets both 64-bit lanes from the seed. It folds
 * each 16-byte block into the lanes, folds in any 1 to 15 leftover bytes, and mixes in the length.
 * It then cross-adds and finalizes the lanes. The lanes live in instance fields, so ToByteArray
 * returns whatever the last ComputeHash produced, and all zeros before any call. Rotation counts,
 * multipliers and mixing constants all come from ResourceTables.
 */
namespace App.Storage {
    using System;

    internal sealed class Hash128Hasher {
        /// <summary>
        /// Only 32 bits wide, yet it starts both 64-bit lanes, so every hash with the same seed
        /// begins from identical lanes.
        /// </summary>
        private uint seed;
        private ulong state1;
        private ulong state2;

        /// <summary>
        /// Draws the seed from System.Random, so two instances built this way will usually hash the
        /// same input differently; use the int overload for repeatable results.
        /// </summary>
        public Hash128Hasher() {
            Random random = new Random();
            byte[] buffer = new byte[4];
            random.NextBytes(buffer);
            this.seed = (uint) BitConverter.ToUInt32(buffer, 0);
        }

        public Hash128Hasher(int seed) {
            // A negative seed keeps its bit pattern through the cast, so -1 becomes 0xFFFFFFFF.
            this.seed = (uint) seed;
        }

        /// <summary>
        /// Static initializers run once per type, so every instance shares these two multipliers.
        /// </summary>
        private static ulong multiplier1 = (ulong) ResourceTables.GetLongAt(2);
        private static ulong multiplier2 = (ulong) ResourceTables.GetLongAt(3);

        /// <summary>
        /// Lane 1 fills bytes 0-7 and lane 2 fills bytes 8-15, each in BitConverter's machine byte
        /// order, so the bytes differ between little- and big-endian hosts.
        /// </summary>
        public byte[] ToByteArray {
            get {
                byte[] result = new byte[16];
                Array.Copy(BitConverter.GetBytes(state1), 0, result, 0, 8);
                Array.Copy(BitConverter.GetBytes(state2), 0, result, 8, 8);
                return result;
            }
        }

        public byte[] ComputeHash(byte[] data, int offset, int count) {
            if (data == null) {
                throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(5187), ResourceTables.GetIntAt(489)));
            }
            if (offset < 0) {
                throw new ArgumentOutOfRangeException("offset");
            }
            if (count < 0 || count > data.Length) {
                throw new ArgumentOutOfRangeException("count");
            }
            // Checks offset + count <= data.Length by subtraction so the sum cannot overflow; with
            // Length 10, count 4 and offset 7, 10 - 4 = 6 < 7 and it throws.
            if (data.Length - count < offset) {
                throw new ArgumentOutOfRangeException("count");
            }
            // HashCore overwrites both lanes, so an instance can be reused and each result depends
            // only on this call's input and the seed.
            HashCore(data, offset, count);
            return ToByteArray;
        }

        public Guid ToGuid() {
            // Guid(byte[]) needs exactly 16 bytes, which ToByteArray always supplies.
            return new Guid(ToByteArray);
        }

        private void HashCore(byte[] data, int offset, int length) {
            // Length 37 gives 2 full blocks covering bytes 0-31, and 37 & 15 = 5 leftover bytes
            // handled by the switch.
            int blocks = length / 16;
            this.state1 = this.seed;
            this.state2 = this.seed;
            // Each block feeds its first 8 bytes to lane 1 and its next 8 to lane 2, and each lane
            // adds in the other, so the order of blocks changes the result. The multiplies wrap
            // modulo 2^64 in C#'s default unchecked context.
            for (int i = 0; i < blocks; i++) {
                ulong firstBlock = HashBits.ReadUInt64(data, offset + 8 * (2 * i));
                ulong secondBlock = HashBits.ReadUInt64(data, offset + 8 * (2 * i + 1));

                firstBlock *= multiplier1;
                firstBlock = HashBits.RotateLeft64(firstBlock, ResourceTables.GetIntAt(26));
                firstBlock *= multiplier2;
                this.state1 ^= firstBlock;
                this.state1 = HashBits.RotateLeft64(state1, ResourceTables.GetIntAt(60));
                this.state1 += this.state2;
                this.state1 = this.state1 * (ulong) ResourceTables.GetIntAt(13) + (ulong) ResourceTables.GetIntAt(1152);

                secondBlock *= multiplier2;
                secondBlock = HashBits.RotateLeft64(secondBlock, ResourceTables.GetIntAt(105));
                secondBlock *= multiplier1;
                this.state2 ^= secondBlock;
                this.state2 = HashBits.RotateLeft64(state2, ResourceTables.GetIntAt(26));
                this.state2 += this.state1;
                this.state2 = this.state2 * (ulong) ResourceTables.GetIntAt(13) + (ulong) ResourceTables.GetIntAt(1153);
            }

            // The tail starts right after the last full block. With offset 3 and length 37, it
            // starts at index 35.
            int tail = offset + blocks * 16;
            ulong first = 0;
            ulong second = 0;
            // Each case falls through to the next lower one, so leftover bytes are assembled
            // little-endian. Bytes 8-14 of the tail go to the second word, which is folded into
            // lane 2 at case 9. Bytes 0-7 go to the first word, folded into lane 1 at case 1. A
            // zero-length tail matches no case and skips this step.
            switch (length & 15) {
                case 15:
                    second ^= (ulong) data[tail + 14] << 48;
                    goto case 14;
                case 14:
                    second ^= (ulong) data[tail + 13] << 40;
                    goto case 13;
                case 13:
                    second ^= (ulong) data[tail + 12] << 32;
                    goto case 12;
                case 12:
                    second ^= (ulong) data[tail + 11] << 24;
                    goto case 11;
                case 11:
                    second ^= (ulong) data[tail + 10] << 16;
                    goto case 10;
                case 10:
                    second ^= (ulong) data[tail + 9] << 8;
                    goto case 9;
                case 9:
                    second ^= data[tail + 8];
                    second *= multiplier2;
                    second = HashBits.RotateLeft64(second, ResourceTables.GetIntAt(105));
                    second *= multiplier1;
                    this.state2 ^= second;
                    goto case 8;
                case 8:
                    first ^= (ulong) data[tail + 7] << 56;
                    goto case 7;
                case 7:
                    first ^= (ulong) data[tail + 6] << 48;
                    goto case 6;
                case 6:
                    first ^= (ulong) data[tail + 5] << 40;
                    goto case 5;
                case 5:
                    first ^= (ulong) data[tail + 4] << 32;
                    goto case 4;
                case 4:
                    first ^= (ulong) data[tail + 3] << 24;
                    goto case 3;
                case 3:
                    first ^= (ulong) data[tail + 2] << 16;
                    goto case 2;
                case 2:
                    first ^= (ulong) data[tail + 1] << 8;
                    goto case 1;
                case 1:
                    first ^= data[tail];
                    first *= multiplier1;
                    first = HashBits.RotateLeft64(first, ResourceTables.GetIntAt(26));
                    first *= multiplier2;
                    this.state1 ^= first;
                    break;
            }

            // Mixing in the length makes inputs that differ only by trailing zero bytes hash
            // differently, since zero tail bytes leave the words unchanged.
            this.state1 ^= (ulong) length;
            this.state2 ^= (ulong) length;
            // The cross-adds before and after MixFinal make each output lane depend on both lanes.
            this.state1 += this.state2;
            this.state2 += this.state1;
            this.state1 = Hash128Hasher.MixFinal(state1);
            this.state2 = Hash128Hasher.MixFinal(state2);
            this.state1 += this.state2;
            this.state2 += this.state1;
        }

        /// <summary>
        /// Alternates a right xor-shift with multiplication by a table constant, three shifts and
        /// two multiplies, to spread high bits into low bits.
        /// </summary>
        private static ulong MixFinal(ulong value) {
            value ^= value >> ResourceTables.GetIntAt(105);
            value *= (ulong) ResourceTables.GetLongAt(0);
            value ^= value >> ResourceTables.GetIntAt(105);
            value *= (ulong) ResourceTables.GetLongAt(1);
            value ^= value >> ResourceTables.GetIntAt(105);
            return value;
        }

        /// <summary>
        /// Compares value with a limit and a few specific values, all computed from ResourceTables,
        /// and returns a table-derived result for each match. Values that match nothing, on either
        /// side of the limit, get the same fallback expression.
        /// </summary>
        internal static int SignOf(int value) {
            int limit = ResourceTables.GetIntAt(1154) << ResourceTables.GetIntAt(14) >> ResourceTables.GetIntAt(5);
            if (value <= limit) {
                if (value == ((ResourceTables.GetIntAt(1155) + ResourceTables.GetIntAt(1156) ^ ResourceTables.GetIntAt(1157)) - ResourceTables.GetIntAt(1158) ^ ResourceTables.GetIntAt(1159))) {
                    return (~ResourceTables.GetIntAt(1173) + ResourceTables.GetIntAt(1174) ^ ResourceTables.GetIntAt(1175)) - ResourceTables.GetIntAt(1176);
                }
                switch (value - (-(ResourceTables.GetIntAt(1160) - ResourceTables.GetIntAt(1161)) + ResourceTables.GetIntAt(1162) + ResourceTables.GetIntAt(1163))) {
                    case 0:
                        return ~((ResourceTables.GetIntAt(1169) ^ ResourceTables.GetIntAt(1170)) - ResourceTables.GetIntAt(1171) + ResourceTables.GetIntAt(1172));
                    case 3:
                        return ~-ResourceTables.GetIntAt(486);
                    case 4:
                        return -~(~ResourceTables.GetIntAt(1180) >> ResourceTables.GetIntAt(14));
                }
                return (ResourceTables.GetIntAt(1185) ^ ResourceTables.GetIntAt(1186)) >> ResourceTables.GetIntAt(42);
            }
            if (value == (~(ResourceTables.GetIntAt(1164) << ResourceTables.GetIntAt(1)) ^ ResourceTables.GetIntAt(1165)) + ResourceTables.GetIntAt(1166)) {
                return -(ResourceTables.GetIntAt(1181) ^ ResourceTables.GetIntAt(1182)) - ResourceTables.GetIntAt(1183) + ResourceTables.GetIntAt(1184);
            }
            if (value == ~-(~ResourceTables.GetIntAt(1167) + ResourceTables.GetIntAt(1168))) {
                return -((ResourceTables.GetIntAt(1177) >> ResourceTables.GetIntAt(14)) - ResourceTables.GetIntAt(1178)) + ResourceTables.GetIntAt(1179);
            }
            return (ResourceTables.GetIntAt(1185) ^ ResourceTables.GetIntAt(1186)) >> ResourceTables.GetIntAt(42);
        }
    }

    internal static class HashBits {
        public static ulong RotateLeft64(ulong value, int count) {
            // Both shift amounts are masked with the same table value, and the right shift uses a
            // table value minus count, so any int count is reduced before shifting.
            return value << (count & ResourceTables.GetIntAt(143)) | value >> (ResourceTables.GetIntAt(142) - count & ResourceTables.GetIntAt(143));
        }

        public static ulong ReadUInt64(byte[] data, int offset) {
            // Reads 8 bytes in the host's byte order and throws if fewer than 8 remain after
            // offset.
            return BitConverter.ToUInt64(data, offset);
        }
    }
}

/*
 * Converts between byte arrays and text by packing bytes into a 32-bit group value and writing
 * that value as a fixed-width run of digits in a table-given radix, offset from a base character.
 * EncodeToString fills each group byte by byte, writes a single shorthand character for an
 * all-zero full group, and trims the digits of a short final group. DecodeFromString reverses this
 * by accumulating each digit times its entry in Weights with overflow checks, padding a short
 * final group before writing only the bytes it carries. Encode and Decode are the CodecBase entry
 * points and forward to these two.
 */
using System;
using System.IO;
using System.Text;

namespace App.Storage
{
    internal sealed class Base32Codec : CodecBase
    {
        /// <summary>
        /// Per-position multipliers for one text group, filled once by the static constructor; its
        /// length is the number of digits per group, and DecodeFromString indexes it by how many
        /// digits of the current group it has read.
        /// </summary>
        private static readonly uint[] Weights;

        /// <summary>
        /// The weight of each character of a group: the radix to the power of the positions after
        /// it, so the last character counts once.
        /// </summary>
        static Base32Codec()
        {
            Weights = new uint[ResourceTables.GetIntAt(13)];
            uint weight = 1;
            for (int i = Weights.Length - 1; i >= 0; i--)
            {
                Weights[i] = weight;
                // The multiply is unchecked so that the value computed after the first position,
                // which is never stored, may wrap without throwing.
                weight = unchecked(weight * (uint)ResourceTables.GetIntAt(170));
            }
        }

        public override string Encode(byte[] data)
        {
            return EncodeToString(data);
        }

        public override byte[] Decode(string text)
        {
            return DecodeFromString(text);
        }

        /// <summary>
        /// Returns true only when every character passes IsCodeChar, so the empty string yields
        /// true; it does not check that the length forms whole groups, so DecodeFromString can
        /// still reject a string accepted here.
        /// </summary>
        public static bool IsValid(string @string)
        {
            if (@string == null)
            {
                throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(5173), ResourceTables.GetIntAt(488)));
            }

            for (var index = 0; index < @string.Length; index++)
            {
                if (!Base32Codec.IsCodeChar(@string[index]))
                {
                    return false;
                }
            }

            return true;
        }

        public string EncodeToString(byte[] @bytes)
        {
            if (@bytes == null)
            {
                throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(40991), ResourceTables.GetIntAt(1084)));
            }

            // The capacity is the input length scaled by the ratio of digits per group to bytes
            // per group, an estimate of the output size.
            StringBuilder sb = new StringBuilder(@bytes.Length * ResourceTables.GetIntAt(13) / ResourceTables.GetIntAt(5));

            uint buf = 0;
            var next = 0;
            for (var read = 0; read < @bytes.Length; read++)
            {
                var @byte = @bytes[read];
                // Each byte is placed into buf from the high end downward: the shift starts at a
                // table value for the first byte and drops by a fixed step for each later byte.
                buf |= (uint)@byte << ((ResourceTables.GetIntAt(27) - next * ResourceTables.GetIntAt(6)) & ResourceTables.GetIntAt(26));
                next++;

                if (next == ResourceTables.GetIntAt(5))
                {
                    // Only a full group can reach this branch, so the shorthand character is never
                    // written for a partial tail, even when that tail is zero.
                    if (buf == 0)
                    {
                        sb.Append((char)ResourceTables.GetIntAt(108));
                    }
                    else
                    {
                        Base32Codec.AppendBlock(sb, buf, 0);
                    }

                    next = 0;
                    buf = 0;
                }
            }

            // A short tail leaves its unfilled low bytes at zero and tells AppendBlock how many
            // bytes are missing, so that many trailing digits are cut.
            if (next > 0)
            {
                Base32Codec.AppendBlock(sb, buf, ResourceTables.GetIntAt(5) - next);
            }

            return sb.ToString();
        }

        public byte[] DecodeFromString(string hash)
        {
            if (hash == null)
            {
                throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(5173), ResourceTables.GetIntAt(488)));
            }

            MemoryStream os = new MemoryStream(hash.Length * ResourceTables.GetIntAt(5) / ResourceTables.GetIntAt(13));
            try
            {
                var next = 0;
                uint buf = 0;

                for (var read = 0; read < hash.Length; read++)
                {
                    var @char = hash[read];

                    // The shorthand character counts only at a group boundary, where it writes a
                    // whole zero group; anywhere else it goes through the range check below like
                    // any other character.
                    if (@char == ResourceTables.GetIntAt(108) && next == 0)
                    {
                        Base32Codec.WriteBlock(os, buf, 0);
                        continue;
                    }

                    if (@char < ResourceTables.GetIntAt(105) || @char > ResourceTables.GetIntAt(380))
                    {
                        throw new FormatException(StringResolver.tuz(ConstantsHelper.occ(41007), ResourceTables.GetIntAt(1085)));
                    }

                    try
                    {
                        // Each digit adds its distance from the base character times the weight of
                        // its position; checked arithmetic turns a group value above 32 bits into
                        // a FormatException instead of a silent wrap.
                        buf = checked(buf + (uint)((long)Weights[next] * (@char - ResourceTables.GetIntAt(105))));
                    }
                    catch (OverflowException ex)
                    {
                        throw new FormatException(StringResolver.tuz(ConstantsHelper.occ(41044), ResourceTables.GetIntAt(1086)), ex);
                    }

                    next++;

                    if (next == ResourceTables.GetIntAt(13))
                    {
                        Base32Codec.WriteBlock(os, buf, 0);
                        next = 0;
                        buf = 0;
                    }
                }

                // One leftover digit cannot carry a whole byte, so it is rejected.
                if (next == 1)
                {
                    throw new FormatException(StringResolver.tuz(ConstantsHelper.occ(41105), ResourceTables.GetIntAt(1087)));
                }

                if (next > 1)
                {
                    // Each missing position is filled with a fixed digit value, again under
                    // overflow checks, and WriteBlock is then told how many digits were missing so
                    // it writes only the bytes the present digits carry.
                    for (var shift = next; shift < ResourceTables.GetIntAt(13); shift++)
                    {
                        try
                        {
                            buf = checked(buf + unchecked((uint)ResourceTables.GetIntAt(102)) * Weights[shift]);
                        }
                        catch (OverflowException ex)
                        {
                            throw new FormatException(StringResolver.tuz(ConstantsHelper.occ(41282), ResourceTables.GetIntAt(1088)), ex);
                        }
                    }

                    Base32Codec.WriteBlock(os, buf, ResourceTables.GetIntAt(13) - next);
                }

                return os.ToArray();
            }
            finally
            {
                if (os != null)
                {
                    os.Dispose();
                }
            }
        }

        public bool IsAlphabetChar(char @char)
        {
            return Base32Codec.IsCodeChar(@char);
        }

        private static bool IsCodeChar(char @char)
        {
            if (@char < ResourceTables.GetIntAt(105) || @char > ResourceTables.GetIntAt(380))
            {
                return @char == ResourceTables.GetIntAt(108);
            }

            return true;
        }

        private static void AppendBlock(StringBuilder @to, uint @in, int @as)
        {
            var @out = new char[ResourceTables.GetIntAt(13)];

            var index = ResourceTables.GetIntAt(5);
            while (index >= 0)
            {
                @out[index] = (char)((int)(@in % (uint)ResourceTables.GetIntAt(170)) + ResourceTables.GetIntAt(105));
                @in = @in / (uint)ResourceTables.GetIntAt(170);
                index--;
            }

            if (@as != 0)
            {
                Array.Resize(ref @out, ResourceTables.GetIntAt(13) - @as);
            }

            @to.Append(@out);
        }

        private static void WriteBlock(Stream @to, uint @in, int @as)
        {
            @to.WriteByte((byte)(@in >> ResourceTables.GetIntAt(27)));
            if (@as == ResourceTables.GetIntAt(14))
            {
                return;
            }

            @to.WriteByte((byte)((int)(@in >> ResourceTables.GetIntAt(21)) & ResourceTables.GetIntAt(28)));
            if (@as == ResourceTables.GetIntAt(4))
            {
                return;
            }

            @to.WriteByte((byte)((int)(@in >> ResourceTables.GetIntAt(6)) & ResourceTables.GetIntAt(28)));
            if (@as == 1)
            {
                return;
            }

            @to.WriteByte((byte)((int)@in & ResourceTables.GetIntAt(28)));
        }
    }
}

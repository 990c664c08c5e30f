/*
 * Converts between byte arrays and strings in which each byte becomes two characters. Encode
 * splits a byte into a shifted high part and a masked low part and maps each part to a character.
 * Decode reads the characters in strided groups, maps them back through IndexInBase64Space and
 * recombines each group with a shift and OR. IsCharValid accepts exactly the character ranges that
 * decoding accepts.
 */
using System;
using System.Text;

namespace App.Storage
{
    internal sealed class TextCodec : CodecBase
    {
        /// <summary>
        /// Shared instance for callers; TryDecode does not use it and builds its own.
        /// </summary>
        public static readonly TextCodec Default = new TextCodec();

        public static bool TryDecode(string s, out Byte[] result)
		{
            bool succeeded = false;
            // If Decode throws, for a null s or a character outside the accepted ranges, the
            // exception is swallowed, result stays null and the fallback value below is returned.
            result = null;

			try
			{
                TextCodec codec = new TextCodec();
                result = codec.Decode(s);
                succeeded = ResourceTables.GetIntAt(1) != 0;
                return succeeded;
			}
			catch (Exception)
			{
			}
			return ResourceTables.GetIntAt(0) != 0;
		}

        public Byte[] Decode(string s)
        {
            if (s == null)
                throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.GetString(5173), ResourceTables.GetIntAt(488)));

            // Output length comes only from the input length, before padding.
            int result_length = (s.Length + ResourceTables.GetIntAt(1)) / ResourceTables.GetIntAt(4);
            // Padding with a fixed character makes the string exactly result_length strides long,
            // the same stride the loop steps by.
            s = s.PadRight(result_length * ResourceTables.GetIntAt(4), (char)ResourceTables.GetIntAt(43));

            Byte[] result = new Byte[result_length];

            for (int index = ResourceTables.GetIntAt(0); index < s.Length; index += ResourceTables.GetIntAt(4))
            {
                int high = IndexInBase64Space(s[index]);
                int low = IndexInBase64Space(s[index + ResourceTables.GetIntAt(1)]);
                // The first character of the group supplies the shifted high part and the next one
                // the low part.
                result[index / ResourceTables.GetIntAt(4)] = (byte)(high << ResourceTables.GetIntAt(5) | low);
            }
            return result;
        }

		public string Encode(byte[] bs)
		{
			if (bs == null)
				throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.GetString(5187), ResourceTables.GetIntAt(489)));

			// Pre-sized to the output length, since each byte appends two characters.
			StringBuilder result = new StringBuilder(bs.Length * ResourceTables.GetIntAt(4));

			for (int index = ResourceTables.GetIntAt(0); index < bs.Length; index += ResourceTables.GetIntAt(1))
			{
				byte b = bs[index];
				result.Append(ConvertInBase64Space((byte)(b >> ResourceTables.GetIntAt(5))));
				result.Append(ConvertInBase64Space((byte)(b & ResourceTables.GetIntAt(74))));
			}
			return result.ToString();
		}

        public bool IsCharValid(char c)
        {
            return IsInBase64Space(c);
        }

        private static Int32 IndexInBase64Space(Char c)
        {
            int value = c;
            // Characters are accepted in three ranges, each with its own offset; any other
            // character throws, so Decode fails on it.
            if (value < ResourceTables.GetIntAt(285) && value > ResourceTables.GetIntAt(142))
                return value - ResourceTables.GetIntAt(114);
            if (value < ResourceTables.GetIntAt(36) && value > ResourceTables.GetIntAt(161))
                return value - ResourceTables.GetIntAt(43);
            if (value < ResourceTables.GetIntAt(226) && value > ResourceTables.GetIntAt(201))
                return value - ResourceTables.GetIntAt(88);
            throw new InvalidOperationException(StringResolver.Resolve(ConstantsHelper.GetString(5228), ResourceTables.GetIntAt(490)));
        }

        private static char ConvertInBase64Space(byte b)
        {
			// The threshold picks one of two offsets, and these match two of the subtractions in
			// IndexInBase64Space, so decoding reverses this mapping.
			if (b < ResourceTables.GetIntAt(52)) {
				return (char)(b + ResourceTables.GetIntAt(43));
			}
			return (char)(b + ResourceTables.GetIntAt(114));
        }

        private static bool IsInBase64Space(char c)
        {
            // The bounds match IndexInBase64Space, so IsCharValid agrees with what Decode can map.
            if (c < ResourceTables.GetIntAt(285) && c > ResourceTables.GetIntAt(142))
                return ResourceTables.GetIntAt(1) != 0;
            if (c < ResourceTables.GetIntAt(36) && c > ResourceTables.GetIntAt(161))
                return ResourceTables.GetIntAt(1) != 0;
            if (c < ResourceTables.GetIntAt(226) && c > ResourceTables.GetIntAt(201))
                return ResourceTables.GetIntAt(1) != 0;
            return ResourceTables.GetIntAt(0) != 0;
        }
    }
}

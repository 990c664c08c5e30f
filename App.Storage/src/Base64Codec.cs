/*
 * Classifies characters against three character ranges, with bounds taken from ResourceTables
 * lookups. It also maps between characters and small integer values, using per-range offsets from
 * the same tables. IsValidBase64 and IsBase64Char both delegate to IsAlphabetChar, so they accept
 * exactly the same set. ToValue repeats IsAlphabetChar's three range tests, while ToChar picks one
 * of two offsets by comparing the value against two table thresholds in turn.
 */
using System;

namespace App.Storage
{
    internal sealed class Base64Codec : CodecBase
    {
        public static bool IsValidBase64(string value)
        {
            // A null string throws, while an empty string skips the loop and returns true.
            if (value == null)
            {
                throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.Fetch(5173), ResourceTables.GetIntAt(488)));
            }
            for (int i = 0; i < value.Length; i++)
            {
                // Stops at the first rejected character, so the result is true only when every
                // character lies inside one of the ranges.
                if (!IsAlphabetChar(value[i]))
                {
                    return false;
                }
            }
            return true;
        }

        public bool IsBase64Char(char c)
        {
            return IsAlphabetChar(c);
        }

        private static int ToValue(char c)
        {
            int code = c;
            // Both bounds of each range are exclusive, and each range subtracts its own table
            // offset. A character outside all three ranges throws instead of returning a sentinel
            // value.
            if (code < ResourceTables.GetIntAt(37) && code > ResourceTables.GetIntAt(142))
            {
                return code - ResourceTables.GetIntAt(131);
            }
            if (code < ResourceTables.GetIntAt(139) && code > ResourceTables.GetIntAt(44))
            {
                return code - ResourceTables.GetIntAt(27);
            }
            if (code < ResourceTables.GetIntAt(286) && code > ResourceTables.GetIntAt(201))
            {
                return code - ResourceTables.GetIntAt(55);
            }
            throw new InvalidOperationException(StringResolver.Resolve(ConstantsHelper.Fetch(42496), ResourceTables.GetIntAt(1137)));
        }

        private static char ToChar(byte value)
        {
            // Thresholds are tested in order, so a value below the first uses the first offset and
            // only larger values reach the second. Anything at or above the second threshold
            // throws.
            if (value < ResourceTables.GetIntAt(58))
            {
                return (char)(value + ResourceTables.GetIntAt(131));
            }
            if (value < ResourceTables.GetIntAt(45))
            {
                return (char)(value + ResourceTables.GetIntAt(27));
            }
            throw new InvalidOperationException(StringResolver.Resolve(ConstantsHelper.Fetch(42496), ResourceTables.GetIntAt(1137)));
        }

        private static bool IsAlphabetChar(char c)
        {
            if (c < ResourceTables.GetIntAt(37) && c > ResourceTables.GetIntAt(142))
            {
                return true;
            }
            if (c < ResourceTables.GetIntAt(139) && c > ResourceTables.GetIntAt(44))
            {
                return true;
            }
            if (c < ResourceTables.GetIntAt(286) && c > ResourceTables.GetIntAt(201))
            {
                return true;
            }
            return false;
        }

        public Base64Codec()
        {
        }
    }
}

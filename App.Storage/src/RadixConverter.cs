/*
 * Converts integers to and from positional strings in which each character's index in digits is
 * its digit value and digits.Length is the radix. Formatting builds the most significant digit
 * first by inserting each remainder at the front. Parsing accumulates left to right with checked
 * arithmetic and reports overflow or unknown characters by returning false.
 */
using System;
using System.Text;

namespace App.Storage
{
    internal static class RadixConverter
    {
        public static string ToRadixString(int value, string digits)
        {
            // A negative int is reinterpreted as a large ulong, so -1 becomes ulong.MaxValue,
            // which TryParseRadix with an int result maps back to -1.
            return ToRadixString((ulong)value, digits);
        }

        public static string ToRadixString(ulong value, string digits)
        {
            ulong radix = (ulong)digits.Length;
            StringBuilder builder = new StringBuilder();
            // The do-while makes zero print as digits[0]. Example with "01" and 10: the remainders
            // are 0, 1, 0, 1, giving "1010".
            do
            {
                ulong digit = value % radix;
                builder.Insert(0, digits[(int)digit].ToString());
                value = (value - digit) / radix;
            }
            while (value > 0);
            return builder.ToString();
        }

        public static bool TryParseRadix(string value, string digits, out int result)
        {
            ulong parsed;
            result = 0;
            if (!TryParseRadix(value, digits, out parsed))
            {
                return false;
            }
            // The unchecked cast keeps only the low 32 bits, which lets negative values written by
            // the int overload round-trip.
            result = (int)parsed;
            return true;
        }

        public static bool TryParseRadix(string value, string digits, out ulong result)
        {
            ulong radix = (ulong)digits.Length;
            result = 0;
            for (int i = 0; i < value.Length; i++)
            {
                // IndexOf returns the first match, so a repeated digit character parses as its
                // earliest position. An empty value returns true with result 0. Example: "1010"
                // with "01" accumulates 1, 2, 5, 10.
                int digit = digits.IndexOf(value[i]);
                if (digit < 0)
                {
                    return false;
                }
                try
                {
                    result = checked(result * radix);
                    result = checked(result + (uint)digit);
                }
                catch (OverflowException)
                {
                    return false;
                }
            }
            return true;
        }
    }
}

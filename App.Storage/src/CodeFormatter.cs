/*
 * Converts between an integer code and a three-field dotted text form. FormatCode and
 * FormatCodeDecimal split a value using divisors read from ResourceTables. ParseCode multiplies
 * the fields back by the same table values. NormalizeCode cleans user input, sends it either to
 * ParseCode or to plain number parsing with an optional suffix, and formats the result through
 * FormatCodeDecimal.
 */
namespace App.Storage
{
    using NorneZo;
    using System;
    using System.Management;
    using System.Net.NetworkInformation;

    internal static class CodeFormatter
    {
        /// <summary>
        /// Integer division truncates, so each field is a whole number. The second and third fields
        /// are reduced modulo the same table value.
        /// </summary>
        public static string FormatCode(int code) => 
            string.Format("{0}.{1}.{2}", code / ResourceTables.GetIntAt(34), (code / ResourceTables.GetIntAt(35)) % ResourceTables.GetIntAt(35), code % ResourceTables.GetIntAt(35));

        /// <summary>
        /// Decimal division keeps fractions, so the first two fields are truncated explicitly. The
        /// last field is a plain remainder and keeps any fraction of the input.
        /// </summary>
        public static string FormatCodeDecimal(decimal code) => 
            string.Format("{0}.{1}.{2}", decimal.Truncate(code / ResourceTables.GetIntAt(34)), decimal.Truncate((code / ResourceTables.GetIntAt(35)) % ResourceTables.GetIntAt(35)), code % ResourceTables.GetIntAt(35));

        public static uint ParseCode(string text)
        {
            uint num = 0;
            // Null text, a non-numeric part and an overflow all land in the empty catch, which
            // returns num as accumulated so far.
            try
            {
                string[] parts = text.Split(new char[] { (char) ResourceTables.GetIntAt(36) });
                // Only text with the expected number of parts, whose later parts are within the
                // table bound, is converted; anything else returns 0.
                if ((parts.Length == ResourceTables.GetIntAt(14))
                    && (int.Parse(parts[1]) <= ResourceTables.GetIntAt(32))
                    && (int.Parse(parts[ResourceTables.GetIntAt(4)]) <= ResourceTables.GetIntAt(32)))
                {
                    // The sums are checked, so a first part too large for a code throws and the
                    // result stays 0 instead of wrapping.
                    checked
                    {
                        num += uint.Parse(parts[0]) * (uint) ResourceTables.GetIntAt(34);
                        num += uint.Parse(parts[1]) * (uint) ResourceTables.GetIntAt(35);
                        num += uint.Parse(parts[ResourceTables.GetIntAt(4)]);
                    }
                }
            }
            catch
            {
            }
            return num;
        }

        public static string NormalizeCode(string text)
        {
            decimal value = 0m;
            // Trimming and lowercasing let " 12R " match the "r" suffix test. Null becomes empty
            // and formats as zero.
            text = (text == null) ? string.Empty : text.Trim().ToLowerInvariant();
            if (text.Length > 0)
            {
                if (text.IndexOf((char) ResourceTables.GetIntAt(36), 0) >= 0)
                {
                    value = ParseCode(text);
                }
                else
                {
                    int suffixLength = 1;
                    int multiplier = 1;
                    string unit = text.Substring(text.Length - 1, 1);
                    if (unit == "[d]")
                    {
                        multiplier = ResourceTables.GetIntAt(34);
                    }
                    else if (unit == "[i]")
                    {
                        multiplier = ResourceTables.GetIntAt(35);
                    }
                    else if (unit != "r")
                    {
                        // When the last character matches none of the compared units, suffixLength
                        // becomes 0 and the whole text is parsed, so "5" gives 5 × 1.
                        suffixLength = 0;
                    }
                    // A failed TryParse leaves value at 0. With "12r" the suffix is stripped and
                    // 12 is parsed.
                    decimal.TryParse(text.Substring(0, text.Length - suffixLength), out value);
                    value = value * multiplier;
                }
            }
            // Math.Max clamps negative input such as "-3" to zero before formatting.
            return FormatCodeDecimal(Math.Max(decimal.Zero, value));
        }
    }
}

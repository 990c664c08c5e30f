/*
 * Extension helpers for lenient conversion and low-level data handling. The Parse*OrDefault
 * methods and the enum converters return a caller-given fallback instead of throwing, and the XML
 * readers return an empty string for missing or empty nodes. The bit and byte helpers read, set
 * and pack integers with shift amounts, masks and sizes taken from ResourceTables. ParseKeyValues
 * splits a delimited string into a dictionary.
 */
namespace App.Storage
{
    using NorneZo;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq.Expressions;
    using System.Management;
    using System.Net.NetworkInformation;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Security.Principal;
    using System.Windows.Forms;
    using System.Xml.Linq;

    internal static class ConversionExtensions
    {
        /// <summary>
        /// TryParse uses the current culture. "abc", null and out-of-range text all return
        /// defaultValue.
        /// </summary>
        public static int ParseIntOrDefault(this string text, int defaultValue = 0)
        {
            int num;
            return (int.TryParse(text, out num) ? num : defaultValue);
        }

        /// <summary>
        /// Adding ±0.5 before the truncating cast rounds half away from zero: 1.25 with 1 digit
        /// gives 12.5 + 0.5 = 13, and -1.25 gives -13.
        /// </summary>
        public static int ScaleToInt(this double value, int digits) => 
            ((int) ((value * Math.Pow(10.0, (double) digits)) + ((value >= 0.0) ? 0.5 : -0.5)));

        /// <summary>
        /// Uses the same rounding as ScaleToInt but returns a 64-bit result.
        /// </summary>
        public static long ScaleToLong(this double value, int digits) => 
            ((long) ((value * Math.Pow(10.0, (double) digits)) + ((value >= 0.0) ? 0.5 : -0.5)));

        public static double ParseDoubleOrDefault(this string text, double defaultValue = 0.0)
        {
            double num;
            return (double.TryParse(text, out num) ? num : defaultValue);
        }

        public static decimal ParseDecimalOrDefault(this string text, decimal defaultValue = 0m)
        {
            decimal num;
            return (decimal.TryParse(text, out num) ? num : defaultValue);
        }

        public static bool ParseBoolOrDefault(this string text, bool defaultValue = false)
        {
            bool flag;
            return (bool.TryParse(text, out flag) ? flag : defaultValue);
        }

        /// <summary>
        /// Text whose length differs from the table value returns a DateTime of 0 ticks without
        /// parsing, and a null string throws on the Length read. The exact format uses the
        /// invariant culture, so '/' stands for a slash.
        /// </summary>
        public static DateTime ParseDateTime(this string text)
        {
            DateTime result;
            return ((text.Length != ResourceTables.GetIntAt(25)) ? new DateTime(0L) : (DateTime.TryParseExact(text, "yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out result) ? result : new DateTime(0L)));
        }

        /// <summary>
        /// Enum.ToObject does not check that the value is a defined member, so an undefined number
        /// is returned as is. The catch covers a T that is not an enum type.
        /// </summary>
        public static T ToEnumOrDefault<T>(this int value, T defaultValue)
        {
            try
            {
                return (T) Enum.ToObject(typeof(T), value);
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Matching is case-insensitive, and null, empty or unknown names fall back to
        /// defaultValue. Enum.Parse also accepts numeric text.
        /// </summary>
        public static T ConvertOrDefault<T>(this string text, T defaultValue)
        {
            try
            {
                return (T) Enum.Parse(typeof(T), text, true);
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// A missing element and one with empty text both give string.Empty, so callers never
        /// receive null.
        /// </summary>
        public static string GetElementValue(this XElement parent, string name)
        {
            XElement element = parent.Element(name);
            return (((element != null) && !string.IsNullOrEmpty(element.Value)) ? element.Value : string.Empty);
        }

        public static string GetAttributeValue(this XElement parent, string name)
        {
            XAttribute attribute = parent.Attribute(name);
            return (((attribute != null) && !string.IsNullOrEmpty(attribute.Value)) ? attribute.Value.ToString() : string.Empty);
        }

        /// <summary>
        /// Bounds given in reverse order are swapped first, so 5 with bounds 10 and 1 is tested
        /// against 1..10 and returns true. With inclusive false, 10 tested against 1..10 returns
        /// false.
        /// </summary>
        public static bool IsWithinRange<T>(this T value, T lower, T upper, bool inclusive = true) where T : IComparable
        {
            if (lower.CompareTo(upper) > 0)
            {
                T local = lower;
                lower = upper;
                upper = local;
            }
            if (inclusive)
            {
                return ((lower.CompareTo(value) <= 0) && (value.CompareTo(upper) <= 0));
            }
            return ((lower.CompareTo(value) < 0) && (value.CompareTo(upper) < 0));
        }

        /// <summary>
        /// Serializes value into memory and reads it back. Rewinding the stream to position 0 is
        /// required before Deserialize, and Serialize throws if the type is not marked
        /// serializable.
        /// </summary>
        public static T DeepClone<T>(this T value)
        {
            object clone = null;
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, value);
                stream.Position = 0L;
                clone = formatter.Deserialize(stream);
            }
            return (T) clone;
        }

        public static void Apply<T>(this T value, Action<T> action)
        {
            action(value);
        }

        /// <summary>
        /// The bit index is reduced by a bitwise AND with a table value before the shift.
        /// </summary>
        public static bool IsBitSet16(this ushort value, int bit) => 
            ((value & (1 << (bit & ResourceTables.GetIntAt(26)))) != 0);

        public static bool IsBitSet32(this uint value, int bit) => 
            ((value & (1u << (bit & ResourceTables.GetIntAt(26)))) != 0u);

        /// <summary>
        /// The inverted mask clears the target bit and the OR writes the new state, so other bits
        /// are kept and setting an already-set bit changes nothing.
        /// </summary>
        public static ushort WithBit16(this ushort value, bool state, int bit)
        {
            ushort bitValue = (ushort) ((state ? 1 : 0) << (bit & ResourceTables.GetIntAt(26)));
            ushort mask = (ushort) ~(1 << (bit & ResourceTables.GetIntAt(26)));
            return (ushort) ((value & mask) | bitValue);
        }

        public static uint WithBit32(this uint value, bool state, int bit)
        {
            uint bitValue = (uint) ((state ? 1 : 0) << (bit & ResourceTables.GetIntAt(26)));
            uint mask = (uint) ~(1 << (bit & ResourceTables.GetIntAt(26)));
            return (value & mask) | bitValue;
        }

        /// <summary>
        /// Each char is cast to byte, keeping only its low 8 bits, so 'A' gives 65 and U+20AC gives
        /// 0xAC.
        /// </summary>
        public static byte[] ToByteArray(this string text)
        {
            List<byte> bytes = new List<byte>();
            for (int i = 0; i < text.Length; i++)
            {
                bytes.Add((byte) text[i]);
            }
            return bytes.ToArray();
        }

        /// <summary>
        /// The byte at offset enters unshifted and each following byte is shifted left by a table
        /// value. Reading past the end of data throws IndexOutOfRangeException.
        /// </summary>
        public static ushort ReadUInt16(this byte[] data, int offset) => 
            (ushort) (((ushort) data[offset]) + ((ushort) (data[offset + 1] << ResourceTables.GetIntAt(6))));

        public static uint ReadUInt32(this byte[] data, int offset) => 
            ((uint) data[offset]) + (((uint) data[offset + 1]) << ResourceTables.GetIntAt(6)) + (((uint) data[offset + ResourceTables.GetIntAt(4)]) << ResourceTables.GetIntAt(21)) + (((uint) data[offset + ResourceTables.GetIntAt(14)]) << ResourceTables.GetIntAt(27));

        public static short ReadInt16(this byte[] data, int offset) => 
            ((short) (((short) data[offset]) + ((short) (data[offset + 1] << ResourceTables.GetIntAt(6)))));

        /// <summary>
        /// Each byte becomes the char with the same code, so bytes above 127 map to Latin-1 code
        /// points. offset + length must stay within data.
        /// </summary>
        public static string ReadAscii(this byte[] data, int offset, int length)
        {
            string text = string.Empty;
            for (int i = 0; i < length; i++)
            {
                char c = (char) data[offset + i];
                text = text + c.ToString();
            }
            return text;
        }

        /// <summary>
        /// Each output byte is the value masked by a table constant and shifted down, using the
        /// same shift table entries as ReadUInt32.
        /// </summary>
        public static byte[] PackUInt32(this uint value, int size)
        {
            byte[] bytes = new byte[ResourceTables.GetIntAt(5)];
            bytes[0] = (byte) (value & (uint) ResourceTables.GetIntAt(28));
            bytes[1] = (byte) ((value & (uint) ResourceTables.GetIntAt(29)) >> ResourceTables.GetIntAt(6));
            bytes[ResourceTables.GetIntAt(4)] = (byte) ((value & (uint) ResourceTables.GetIntAt(30)) >> ResourceTables.GetIntAt(21));
            bytes[ResourceTables.GetIntAt(14)] = (byte) ((value & (uint) ResourceTables.GetIntAt(31)) >> ResourceTables.GetIntAt(27));
            return bytes;
        }

        public static byte[] PackUInt16(this ushort value, int size)
        {
            byte[] bytes = new byte[ResourceTables.GetIntAt(4)];
            bytes[0] = (byte) (value & ResourceTables.GetIntAt(28));
            bytes[1] = (byte) ((value & ResourceTables.GetIntAt(29)) >> ResourceTables.GetIntAt(6));
            return bytes;
        }

        /// <summary>
        /// The two bytes are reinterpreted with BitConverter.ToInt16, which follows the machine's
        /// byte order.
        /// </summary>
        public static short PackInt32ToInt16(this int value)
        {
            byte[] bytes = new byte[ResourceTables.GetIntAt(4)];
            bytes[0] = (byte) (value & ResourceTables.GetIntAt(28));
            bytes[1] = (byte) ((value & ResourceTables.GetIntAt(29)) >> ResourceTables.GetIntAt(6));
            return BitConverter.ToInt16(bytes, 0);
        }

        /// <summary>
        /// Null or empty text returns an empty dictionary.
        /// </summary>
        public static Dictionary<string, string> ParseKeyValues(this string text)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(text))
            {
                return dictionary;
            }
            string[] entries = text.Split(new char[] { (char) ResourceTables.GetIntAt(32) });
            for (int i = 0; i < entries.Length; i++)
            {
                string[] pair = entries[i].Split(new char[] { (char) ResourceTables.GetIntAt(33) });
                // Entries with too few parts or an empty key are skipped, and parts beyond the
                // second are ignored. A repeated key makes Dictionary.Add throw ArgumentException.
                if ((pair.Length >= ResourceTables.GetIntAt(4)) && !string.IsNullOrEmpty(pair[0]))
                {
                    dictionary.Add(pair[0], pair[1]);
                }
            }
            return dictionary;
        }
    }
}

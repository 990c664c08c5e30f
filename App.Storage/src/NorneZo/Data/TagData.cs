/*
 * Holds one tag's settings (device, address, data type, array length, display format, flags) and
 * the helpers used on them. Word sizes come from the data type and are multiplied by the array
 * length. Address strings are checked for a trailing bit number and parsed from hex, binary or
 * decimal notation. A static routine computes bit offsets for array elements.
 */
namespace NorneZo.Data
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using NorneZo.Properties;

    [Serializable]
    internal class TagData
    {
        public int TagId { get; set; }
        public string Device { get; set; }
        public string Address { get; set; }
        public TagDataType DataType { get; set; }
        /// <summary>
        /// Maps to and from the localized labels from GetFormatLabels; any text other than the
        /// hexadecimal label sets Decimal.
        /// </summary>
        public string DisplayFormatString
        {
            get { return this.DisplayFormat == TagDataDisplayFormat.HexadecimalReadable ? GetFormatLabels()[1] : GetFormatLabels()[0]; }
            set { this.DisplayFormat = value == GetFormatLabels()[1] ? TagDataDisplayFormat.HexadecimalReadable : TagDataDisplayFormat.Decimal; }
        }

        public int NumberOfArray 
        {
            get 
            {
                return this.numberOfArray;
            }

            // Values below 1, including zero and negatives, are stored as 1, so TotalWordCount
            // never multiplies by zero or a negative count.
            set
            {
                numberOfArray = value;
                if (numberOfArray < 1)
                {
                    numberOfArray = 1;
                }
            } 
        }

        public bool IsMonitor { get; set; }
        public bool IsNotify { get; set; }
        public string TagName { get; set; }
        public string Comment { get; set; }
        public int WordCount
        {
            get
            {
                return GetTypeCategory(this.DataType);
            }
        }

        /// <summary>
        /// For example, an Int32 tag with three elements gives 2 * 3 = 6 words; a type that
        /// GetTypeCategory does not list gives 0.
        /// </summary>
        public int TotalWordCount { get { return WordCount * numberOfArray; } }

        public TagDataDisplayFormat DisplayFormat { get; set; } = TagDataDisplayFormat.Decimal;

        private int numberOfArray = 1;

        /// <summary>
        /// Returns the size in 16-bit words: one for 16-bit and smaller types, two for 32-bit, four
        /// for 64-bit, and 0 for anything else.
        /// </summary>
        public static int GetTypeCategory(TagDataType type)
        {
            switch (type)
            {
                case TagDataType.Int16:
                case TagDataType.UInt16:
                case TagDataType.Boolean:
                case TagDataType.Byte:
                    return 1;
                case TagDataType.Int32:
                case TagDataType.UInt32:
                case TagDataType.Float:
                    return 2;
                case TagDataType.Int64:
                case TagDataType.UInt64:
                case TagDataType.Double:
                    return 4;
                default:
                    return 0;
            }
        }

        public static string[] GetFormatLabels()
        {
            string[] formats = new string[2];
            formats[0] = Resources.TagForm.Decimal;
            formats[1] = Resources.TagForm.Hex;
            return formats;
        }

        /// <summary>
        /// Splits the start into whole bytes plus a bit remainder, adds the element's offset, then
        /// carries every 16 bits into the byte count. For example, bitPosition 20, index 3,
        /// index_length 4: byte_num 2, temp_buf 16, temp_arr 3, buf 0, result 24.
        /// </summary>
        public static int ComputeAddressOffset(int bitPosition, int index, int index_length)
        {

            var byte_num = bitPosition / 8;
            var temp_buf = (bitPosition % 8) + (index * index_length);
            var temp_arr = byte_num + (temp_buf / 16);
            var buf = temp_buf % 16;
            return (temp_arr * 8) + buf;
        }

        public static bool IsValidAddress(string tagAddress)
        {
            int bitNumber;
            int remainLength = tagAddress.Length;

            // An empty address is rejected first; it has no bit number to read.
            if (remainLength == 0)
            {
                return false;
            }

            // Rejects addresses ending in "G.D" plus digits; the regex has no start anchor, so any
            // such ending matches.
            if (Regex.IsMatch(tagAddress, @"G\.D\d+$"))
            {
                return false;
            }

            // The {0} quantifier matches zero dots, so this rejects a "G" directly followed by
            // digits at the end.
            if (Regex.IsMatch(tagAddress, @"G\.{0}\d+$"))
            {
                return false;
            }

            // The bit number is read from the last two characters, or from the whole string when
            // it is one character long; "X10" passes, "X1A" and "X-5" fail.
            int start = tagAddress.Length - 2;

            if (start < 0)
            {
                if (!int.TryParse(tagAddress, out bitNumber)) return false;
            }
            else
            {
                if (!int.TryParse(tagAddress.Substring(start, 2), out bitNumber)) return false;
            }

            if (bitNumber < 0 || bitNumber > 15)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A trailing 'H' parses the rest as hex ("1AH" gives 26), a trailing 'B' as binary ("101B"
        /// gives 5), anything else as decimal; any parse failure returns 0.
        /// </summary>
        public int ParseBitNumber()
        {
            int addressHead;

            char lastChar = this.Address.Last();
            const char CHAR_HEX = 'H';
            const char CHAR_BIN = 'B';

            if (lastChar == CHAR_HEX)
            {
                bool isSuccess = int.TryParse(this.Address.Substring(0, this.Address.Length - 1), NumberStyles.HexNumber, null, out addressHead);
                if (!isSuccess) addressHead = 0;
                return addressHead;
            }

            if (lastChar == CHAR_BIN)
            {
                try
                {
                    addressHead = Convert.ToInt32(this.Address.Substring(0, this.Address.Length - 1), 2);
                }
                catch (Exception)
                {
                    addressHead = 0;
                }
                return addressHead;
            }

            {
                bool isSuccess = int.TryParse(this.Address, out addressHead);
                if (!isSuccess) addressHead = 0;

                return addressHead;
            }
        }

        /// <summary>
        /// NumberOfArray goes through its setter, so the copy keeps the same clamped value.
        /// </summary>
        public TagData Clone()
        {
            TagData newTag = new TagData();
            newTag.TagId = this.TagId;
            newTag.Address = this.Address;
            newTag.Comment = this.Comment;
            newTag.DataType = this.DataType;
            newTag.DisplayFormat = this.DisplayFormat;
            newTag.Device = this.Device;
            newTag.IsMonitor = this.IsMonitor;
            newTag.IsNotify = IsNotify;
            newTag.TagName = this.TagName;
            newTag.NumberOfArray = this.NumberOfArray;
            return newTag;
        }
    }
}

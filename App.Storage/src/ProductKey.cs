/*
 * Builds a key string made of the Name prefix followed by bytes that source writes into a buffer,
 * formatted per Encoding and cut to Length characters. The constructors check the prefix and
 * length, create the byte source and default to Standard encoding. ProtectValue is a separate
 * static helper that regroups text through TextWrapper and upper-cases it.
 */
namespace App.Storage {
    #region Using Directives
    using System;
    using System.Text;
    #endregion
    #region ProductKey

    sealed class ProductKey {
        string key;
        int length;
        ByteSink source;
        KeyEncoding encoding;
        public string Name { get { return key; } set {
                if (value == null)
                    throw new ArgumentNullException(Res.EmptyLicense);
                key = value;
            } }
        public int Length { get { return length; } set {
                if (value <= 0)
                    throw new ArgumentOutOfRangeException(Res.EmptyLicense, "Length");
                length = value;
            } }
        public KeyEncoding Encoding { get { return encoding; } set { encoding = value; } }
        public ProductKey(string key, int length) {
            if (key == null)
                throw new ArgumentNullException("key");
            // Checked before the Length setter runs, so a zero or negative length surfaces here as
            // NotSupportedException rather than the setter's ArgumentOutOfRangeException.
            if (length<=0)
                throw new NotSupportedException("Not Supported");
            Name = key;
            source = new ByteSink();
            encoding = KeyEncoding.Standard;
            Length = length;
        }
        public ProductKey(string key) : this(key, ResourceTables.GetIntAt(6)) {}
        public ProductKey() : this(Res.LicenseKind) {}
        /// <summary>
        /// Separators in key are removed and reinserted every length characters; a length of 0
        /// returns the stripped key ungrouped, and a negative one throws.
        /// </summary>
        public static string ProtectValue(string key, int length) {
            return TextWrapper.WrapText(key, length).ToUpper();
        }
        public string ToEncodedString() {
            // Integer division drops the remainder, so the +1 adds a spare byte to keep the buffer
            // large enough when length is not a multiple of the divisor.
            byte[] bytes = new byte[length / ResourceTables.GetIntAt(4) + 1];
            StringBuilder builder = new StringBuilder();
            builder.Append(key);
            source.GetBytes(bytes);
            switch (encoding) {
                case KeyEncoding.Standard:
                    builder.Append(ToString(bytes));
                    break;
                case KeyEncoding.Compact:
                    builder.Append(ToString_v2(bytes));
                    break;
                case KeyEncoding.Base64:
                    Base64Codec codec = new Base64Codec();
                    builder.Append(codec.Encode(bytes));
                    break;
                default:
                    throw new NotSupportedException("Unsupported key encoding.");
            }
            // The prefix counts toward length: a Name longer than length is truncated, and if
            // prefix plus encoded bytes come up shorter than length this call throws
            // ArgumentOutOfRangeException.
            return builder.ToString(0, length);
        }
        /// <summary>
        /// Each byte is formatted through the same template and the results are concatenated in
        /// buffer order.
        /// </summary>
        static string ToString(byte[] bytes) {
            StringBuilder builder = new StringBuilder(bytes.Length * ResourceTables.GetIntAt(4));
            for (int i = 0; i < bytes.Length; i++)
                builder.AppendFormat(Res.ToStringTemplate, bytes[i]);
            return builder.ToString();
        }
        static string ToString_v2(byte[] bytes) {
            StringBuilder builder = new StringBuilder(bytes.Length * ResourceTables.GetIntAt(4));
            for (int i = 0; i < bytes.Length; i++)
                builder.AppendFormat(Res.ToStringTemplate_v2, bytes[i]);
            return builder.ToString();
        }
    }
    #endregion
}

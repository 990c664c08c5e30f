/*
 * Reformats text into fixed-size groups. Every existing separator character is stripped first,
 * then one separator is placed between consecutive chunks of groupLength characters.
 */
namespace App.Storage {
    #region Using Directives
    using System;
    using System.Text;
    #endregion
    #region TextWrapper

    static class TextWrapper {
        public static string WrapText(string text, int groupLength) {
            if (text == null)
                throw new ArgumentNullException("text");
            if (groupLength < 0)
                throw new NotSupportedException("Invalid group length.");
            char separator = (char)ResourceTables.GetIntAt(61);
            string[] parts = text.Split(new char[] { separator });
            text = String.Join(String.Empty, parts);
            // Zero means no grouping: the separator-free text is returned as is.
            if (groupLength == 0)
                return text;
            StringBuilder builder = new StringBuilder();
            int position = 0;
            int textLength = text.Length;
            while (position < textLength) {
                if (position != 0)
                    builder.Append(separator);
                // The last chunk may be shorter; for "ABCDEFG" with groupLength 3 the chunks are
                // "ABC", "DEF", "G".
                if (position + groupLength < textLength)
                    builder.Append(text.Substring(position, groupLength));
                else
                    builder.Append(text.Substring(position, textLength - position));
                position += groupLength;
            }
            return builder.ToString();
        }
    }
    #endregion
}

using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace App.Storage
{
    /// <summary>
    /// Writes values as the text TextParser2 reads back: property lists, lists, quoted strings
    /// and numbers, with the same delimiter characters the parser looks for.
    /// </summary>
    internal sealed class CodeWriter
    {
        private readonly StringBuilder text = new StringBuilder();

        public void Write(object value)
        {
            PropertyList list = value as PropertyList;
            KeyValueNode pair = value as KeyValueNode;
            ListNode items = value as ListNode;
            if (value == null)
            {
                text.Append("null");
            }
            else if (list != null)
            {
                text.Append((char)ResourceTables.GetIntAt(286));
                for (int i = 0; i < list.Count; i++)
                {
                    if (i > 0)
                        text.Append((char)ResourceTables.GetIntAt(218));
                    Write(list[i]);
                }
                text.Append((char)ResourceTables.GetIntAt(289));
            }
            else if (pair != null)
            {
                WriteString(pair.Name);
                text.Append((char)ResourceTables.GetIntAt(36));
                Write(pair.Value);
            }
            else if (items != null)
            {
                Write(items.Items);
            }
            else if (value is string || value is Type)
            {
                WriteString(value.ToString());
            }
            else if (IsNumber(value))
            {
                text.Append(((IFormattable)value).ToString(null, CultureInfo.InvariantCulture));
            }
            else if (value is IEnumerable)
            {
                text.Append((char)ResourceTables.GetIntAt(37));
                bool first = true;
                foreach (object item in (IEnumerable)value)
                {
                    if (!first)
                        text.Append((char)ResourceTables.GetIntAt(218));
                    Write(item);
                    first = false;
                }
                text.Append((char)ResourceTables.GetIntAt(38));
            }
            else
            {
                WriteString(value.ToString());
            }
        }

        /// <summary>Numbers are written bare, so the parser reads them back as numbers.</summary>
        private static bool IsNumber(object value)
        {
            TypeCode code = Type.GetTypeCode(value.GetType());
            return code >= TypeCode.SByte && code <= TypeCode.Decimal;
        }

        /// <summary>Quotes the text; the quote, the escape marker and control characters are escaped.</summary>
        private void WriteString(string value)
        {
            char quote = (char)ResourceTables.GetIntAt(236), escape = (char)ResourceTables.GetIntAt(112);
            text.Append(quote);
            foreach (char c in value)
            {
                if (c == quote || c == escape || c < ' ')
                    text.Append(escape).Append((char)ResourceTables.GetIntAt(380)).Append(((int)c).ToString("X" + ResourceTables.GetIntAt(5), CultureInfo.InvariantCulture));
                else
                    text.Append(c);
            }
            text.Append(quote);
        }

        public override string ToString()
        {
            return text.ToString();
        }
    }
}

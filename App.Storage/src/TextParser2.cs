/*
 * Parses a text expression into a Node tree in one pass over the characters, with a stack of open
 * containers and a "current" node that receives values. Property lists push themselves when
 * opened, while lists push their parent instead, so closing either one pops back to the right
 * level. Unquoted text builds up in a buffer and is flushed by separators and closers through
 * ConvertValue. Quoted strings are read by ReadQuotedString, which handles escapes. Position
 * records the deepest stack depth reached.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace App.Storage
{
    internal sealed class TextParser2
    {
        /// <summary>
        /// Holds the maximum stack depth seen. ParseExpression only ever raises it and never resets
        /// it, so across several calls it keeps the largest depth from any of them.
        /// </summary>
        private int position;

        public TextParser2()
        {
        }

        public int Position
        {
            get
            {
                return this.position;
            }
            set
            {
                this.position = value;
            }
        }

        /// <summary>
        /// Whitespace outside quotes is skipped everywhere, so unquoted tokens cannot contain
        /// spaces. The stack must be empty at the end, and the node that is current at that point
        /// is returned.
        /// </summary>
        public Node ParseExpression(string text)
        {
            // Set true after a quoted string and cleared by any unquoted character, so a buffer
            // counts as quoted only when nothing unquoted followed the string.
            bool quoted = false;
            Stack<Node> stack = new Stack<Node>();
            StringBuilder buffer = new StringBuilder();
            int index;
            Node current = null;

            for (index = 0; index < text.Length; index++)
            {
                char c = text[index];
                if (char.IsWhiteSpace(c))
                {
                    continue;
                }

                if (c == ResourceTables.GetIntAt(286))
                {
                    // The property list is pushed itself, which lets its closer pop it and check
                    // that it really is a PropertyList.
                    PropertyList propertyList = new PropertyList();
                    stack.Push(propertyList);
                    if (current != null)
                    {
                        if (current.IsAtomic)
                        {
                            throw new FormatException(string.Format(CultureInfo.InvariantCulture, "{0} ({1})", StringResolver.tuz(ConstantsHelper.occ(20065), ResourceTables.GetIntAt(837)), index));
                        }
                        current.Add(propertyList);
                    }
                    buffer.Length = 0;
                    current = propertyList;
                    // Position is raised only when the stack has just grown, so it ends up as the
                    // deepest nesting level reached.
                    if (stack.Count > Position)
                    {
                        Position = stack.Count;
                    }
                }
                else if (c == ResourceTables.GetIntAt(37))
                {
                    ListNode list = new ListNode();
                    if (current != null)
                    {
                        current.Add(list);
                        // For a nested list the parent is pushed rather than the list, so the
                        // list's closer pops straight back to the parent. A top-level list pushes
                        // itself so the stack is not empty while the list is open.
                        stack.Push(current);
                    }
                    else if (stack.Count == 0)
                    {
                        // For example, with "[1,2]" the list is pushed here. The separator adds 1,
                        // the closer adds 2 and pops the list, and with the stack empty the list
                        // is returned.
                        stack.Push(list);
                    }
                    else
                    {
                        throw new FormatException(string.Format(CultureInfo.InvariantCulture, "{0} ({1})", StringResolver.tuz(ConstantsHelper.occ(20169), ResourceTables.GetIntAt(838)), index));
                    }
                    buffer.Length = 0;
                    current = list;
                    if (stack.Count > Position)
                    {
                        Position = stack.Count;
                    }
                }
                else if (c == ResourceTables.GetIntAt(289))
                {
                    if (stack.Count == 0)
                    {
                        throw new FormatException(string.Format(CultureInfo.InvariantCulture, "{0} ({1})", StringResolver.tuz(ConstantsHelper.occ(20236), ResourceTables.GetIntAt(839)), index));
                    }
                    // A non-empty buffer at the closer is the pending value of a key; a key that
                    // has neither a buffered value nor an assigned one is rejected.
                    KeyValueNode keyValue = current as KeyValueNode;
                    if (buffer.Length != 0)
                    {
                        if (keyValue == null)
                        {
                            throw new FormatException(string.Format(CultureInfo.InvariantCulture, "{0} ({1})", string.Format(StringResolver.tuz(ConstantsHelper.occ(20260), ResourceTables.GetIntAt(840)), buffer), index));
                        }
                        keyValue.Value = TextParser2.ConvertValue(buffer, quoted);
                    }
                    else if (keyValue != null && keyValue.Value == null)
                    {
                        throw new FormatException(string.Format(CultureInfo.InvariantCulture, "{0} ({1})", StringResolver.tuz(ConstantsHelper.occ(20321), ResourceTables.GetIntAt(841)), index));
                    }
                    // What is popped must be the property list pushed at its opener; getting
                    // anything else means the closers are mismatched.
                    current = stack.Pop() as PropertyList;
                    if (current == null)
                    {
                        throw new FormatException(string.Format(CultureInfo.InvariantCulture, "{0} ({1})", StringResolver.tuz(ConstantsHelper.occ(20065), ResourceTables.GetIntAt(837)), index));
                    }
                    buffer.Length = 0;
                }
                else if (c == ResourceTables.GetIntAt(38))
                {
                    if (stack.Count == 0)
                    {
                        throw new FormatException(StringResolver.tuz(ConstantsHelper.occ(20236), ResourceTables.GetIntAt(839)));
                    }
                    if (current is ListNode && buffer.Length != 0)
                    {
                        current.Add(TextParser2.ConvertValue(buffer, quoted));
                    }
                    // Pops whatever the list's opener pushed, which is the parent for a nested
                    // list and the list itself at top level.
                    current = stack.Pop();
                    buffer.Length = 0;
                }
                else if (c == ResourceTables.GetIntAt(36))
                {
                    if (buffer.Length == 0)
                    {
                        throw new FormatException(string.Format(CultureInfo.InvariantCulture, "{0} ({1})", StringResolver.tuz(ConstantsHelper.occ(20169), ResourceTables.GetIntAt(838)), index));
                    }
                    // A key must be purely a quoted string, because any unquoted character after
                    // the quote clears the quoted flag.
                    if (!quoted)
                    {
                        throw new FormatException(string.Format(CultureInfo.InvariantCulture, "{0} ({1})", string.Format(StringResolver.tuz(ConstantsHelper.occ(20386), ResourceTables.GetIntAt(842)), buffer), index));
                    }
                    string key = buffer.ToString();
                    buffer.Length = 0;
                    KeyValueNode keyValue = new KeyValueNode(key, null);
                    PropertyList propertyList = current as PropertyList;
                    if (!(current is PropertyList))
                    {
                        throw new FormatException(string.Format(CultureInfo.InvariantCulture, "{0} ({1})", StringResolver.tuz(ConstantsHelper.occ(16401), ResourceTables.GetIntAt(843)), index));
                    }
                    propertyList.Add(keyValue);
                    // The KeyValueNode becomes current so the next value, scalar or container, is
                    // attached to it.
                    current = keyValue;
                }
                else if (c == ResourceTables.GetIntAt(236))
                {
                    quoted = true;
                    // The returned index points at the closing quote, so the loop's increment
                    // moves past it.
                    index = TextParser2.ReadQuotedString(buffer, index, text);
                    if (current == null)
                    {
                        continue;
                    }
                    if ((current is ListNode) || (current is KeyValueNode))
                    {
                        current.Add(TextParser2.ConvertValue(buffer, quoted));
                        buffer.Length = 0;
                    }
                    // After a quoted value has filled a key, or after a key has been read into a
                    // property list, control goes back to the container at the top of the stack.
                    // Lists stay current so they can gather more items.
                    if (!(current is ListNode))
                    {
                        current = stack.Peek();
                    }
                }
                else if (c == ResourceTables.GetIntAt(218))
                {
                    bool returnToParent = false;
                    if (buffer.Length > 0)
                    {
                        if (current == null || current.IsAtomic)
                        {
                            throw new FormatException(string.Format(CultureInfo.InvariantCulture, "{0} ({1})", StringResolver.tuz(ConstantsHelper.occ(16495), ResourceTables.GetIntAt(844)), index));
                        }
                        current.Add(TextParser2.ConvertValue(buffer, quoted));
                        buffer.Length = 0;
                    }
                    // Outside a list, a separator ends the current key/value pair and goes back to
                    // the enclosing container on the stack.
                    if (!(current is ListNode))
                    {
                        returnToParent = true;
                    }
                    if (returnToParent)
                    {
                        if (stack.Count == 0)
                        {
                            throw new FormatException(string.Format(CultureInfo.InvariantCulture, "{0} ({1})", StringResolver.tuz(ConstantsHelper.occ(16539), ResourceTables.GetIntAt(845)), index));
                        }
                        current = stack.Peek();
                    }
                }
                else
                {
                    // Any character without a structural role builds up as unquoted text, which
                    // ConvertValue types later.
                    buffer.Append(text[index]);
                    quoted = false;
                }
            }

            if (stack.Count != 0)
            {
                throw new FormatException(string.Format(CultureInfo.InvariantCulture, "{0} ({1})", StringResolver.tuz(ConstantsHelper.occ(16586), ResourceTables.GetIntAt(846)), index));
            }
            return current;
        }

        /// <summary>
        /// Quoted text always stays a string. Otherwise the narrowest type that parses wins, using
        /// the invariant culture: "42" gives int 42, "3000000000" overflows int and gives long,
        /// "1.5" gives double, and text like "abc" stays a string.
        /// </summary>
        private static object ConvertValue(StringBuilder buffer, bool quoted)
        {
            int intValue = 0;
            long longValue = 0;
            double doubleValue = 0;
            string text = buffer.ToString();
            if (quoted)
            {
                return text;
            }
            if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out intValue))
            {
                return intValue;
            }
            if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out longValue))
            {
                return longValue;
            }
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue))
            {
                return doubleValue;
            }
            return text;
        }

        /// <summary>
        /// Starts just after the opening quote at start and appends the decoded characters to
        /// buffer. It returns the index of the closing quote, or throws if the text ends first.
        /// </summary>
        private static int ReadQuotedString(StringBuilder buffer, int start, string text)
        {
            int index;
            for (index = start + 1; index < text.Length; index++)
            {
                char c = text[index];
                if (c == ResourceTables.GetIntAt(112))
                {
                    index++;
                    // A marker that ends the text leaves the string unterminated.
                    if (index >= text.Length)
                    {
                        break;
                    }
                    c = text[index];
                    // This escape form reads a fixed count of characters after the marker as a
                    // numeric code and appends it as one char; the index then skips past those
                    // characters.
                    if (c == ResourceTables.GetIntAt(380))
                    {
                        string hex = text.Substring(index + 1, ResourceTables.GetIntAt(5));
                        buffer.Append((char)int.Parse(hex, (NumberStyles)ResourceTables.GetIntAt(150), CultureInfo.InvariantCulture));
                        index += ResourceTables.GetIntAt(5);
                    }
                    else
                    {
                        // Any other escaped character is appended literally, which lets the quote
                        // and marker characters appear inside a string.
                        buffer.Append(c);
                    }
                }
                else if (c == ResourceTables.GetIntAt(236))
                {
                    return index;
                }
                else
                {
                    buffer.Append(c);
                }
            }
            throw new FormatException(string.Format(CultureInfo.InvariantCulture, "{0} ({1})", StringResolver.tuz(ConstantsHelper.occ(16632), ResourceTables.GetIntAt(847)), index));
        }
    }
}

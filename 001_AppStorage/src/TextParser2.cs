using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace App.Storage
{
    /// <summary>
    /// Single-pass parser that turns the text into a node tree, one character at a time; quoted
    /// text is handed to ReadQuotedString, and every malformed construct throws with the character
    /// index where it was found.
    /// </summary>
    internal sealed class TextParser2
    {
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
        /// Returns the last current node, which can be null when no container was opened; any
        /// container still on the stack at the end is an error.
        /// </summary>
        public Node ParseExpression(string text)
        {
            // Set by a quoted string and cleared by any bare character, so only text read purely
            // from quotes skips the number conversion.
            bool quoted = false;
            Stack<Node> stack = SingletonHolder172.wna();
            StringBuilder buffer = BuilderFactory.pio();
            int index;
            Node current = null;

            for (index = 0; index < LengthOf.ont(text); index++)
            {
                char c = CharAccessor.pgs(text, index);
                // Characters matching this test are dropped here, but never inside quotes, because
                // ReadQuotedString consumes quoted text before the loop sees it.
                if (SingletonHolder173.wnc(c))
                {
                    continue;
                }

                if (c == ResourceTables.GetIntAt(286))
                {
                    PropertyList propertyList = InstanceHolder359.vnc();
                    SingletonHolder174.wne(stack, propertyList);
                    // A new property list is attached to the enclosing node, unless that node is
                    // of the kind rejected below.
                    if (current != null)
                    {
                        if (SingletonHolder175.wng(current))
                        {
                            throw SingletonHolder176.wni(StringResolver.tuz(ConstantsHelper.occ(20065), ResourceTables.GetIntAt(837)), index);
                        }
                        SingletonHolder146.wla(current, propertyList);
                    }
                    // Clear the buffer so stray text before the opener does not leak into the
                    // first value.
                    SingletonHolder177.wnk(buffer, 0);
                    current = propertyList;
                    // Raise the recorded depth whenever the stack grows past it, so the deepest
                    // nesting seen is kept.
                    if (SingletonHolder178.wnm(stack) > SingletonHolder180.wnq(this))
                    {
                        SingletonHolder179.wno(this, SingletonHolder178.wnm(stack));
                    }
                }
                else if (c == ResourceTables.GetIntAt(37))
                {
                    ListNode list = SingletonHolder181.wns();
                    // Inside a node, the parent is pushed rather than the list, so the list's
                    // closer returns to that parent; only a top-level list pushes itself.
                    if (current != null)
                    {
                        SingletonHolder146.wla(current, list);
                        SingletonHolder174.wne(stack, current);
                    }
                    else if (SingletonHolder178.wnm(stack) == 0)
                    {
                        SingletonHolder174.wne(stack, list);
                    }
                    else
                    {
                        throw SingletonHolder176.wni(StringResolver.tuz(ConstantsHelper.occ(20169), ResourceTables.GetIntAt(838)), index);
                    }
                    SingletonHolder177.wnk(buffer, 0);
                    current = list;
                    if (SingletonHolder178.wnm(stack) > SingletonHolder180.wnq(this))
                    {
                        SingletonHolder179.wno(this, SingletonHolder178.wnm(stack));
                    }
                }
                else if (c == ResourceTables.GetIntAt(289))
                {
                    // Pending text becomes the value of the open key; a key left with neither text
                    // nor a value is rejected.
                    if (SingletonHolder178.wnm(stack) == 0)
                    {
                        throw SingletonHolder176.wni(StringResolver.tuz(ConstantsHelper.occ(20236), ResourceTables.GetIntAt(839)), index);
                    }
                    KeyValueNode keyValue = current as KeyValueNode;
                    if (SingletonHolder182.wnu(buffer) != 0)
                    {
                        if (keyValue == null)
                        {
                            throw SingletonHolder176.wni(Formatter2.oxa(StringResolver.tuz(ConstantsHelper.occ(20260), ResourceTables.GetIntAt(840)), buffer), index);
                        }
                        InstanceHolder373.voe(keyValue, SingletonHolder183.wnw(buffer, quoted));
                    }
                    else if (keyValue != null && InstanceHolder371.voa(keyValue) == null)
                    {
                        throw SingletonHolder176.wni(StringResolver.tuz(ConstantsHelper.occ(20321), ResourceTables.GetIntAt(841)), index);
                    }
                    // The node taken from the stack must be a property list, otherwise the closer
                    // does not match its opener.
                    current = SingletonHolder184.wny(stack) as PropertyList;
                    if (current == null)
                    {
                        throw SingletonHolder176.wni(StringResolver.tuz(ConstantsHelper.occ(20065), ResourceTables.GetIntAt(837)), index);
                    }
                    SingletonHolder177.wnk(buffer, 0);
                }
                else if (c == ResourceTables.GetIntAt(38))
                {
                    if (SingletonHolder178.wnm(stack) == 0)
                    {
                        throw SingletonHolder185.woa(StringResolver.tuz(ConstantsHelper.occ(20236), ResourceTables.GetIntAt(839)));
                    }
                    // Trailing text before a list closer is added as the last item only when the
                    // current node is a list.
                    if (current is ListNode && SingletonHolder182.wnu(buffer) != 0)
                    {
                        SingletonHolder146.wla(current, SingletonHolder183.wnw(buffer, quoted));
                    }
                    current = SingletonHolder184.wny(stack);
                    SingletonHolder177.wnk(buffer, 0);
                }
                else if (c == ResourceTables.GetIntAt(36))
                {
                    // A key must be non-empty, must come from quotes, and may only appear directly
                    // inside a property list.
                    if (SingletonHolder182.wnu(buffer) == 0)
                    {
                        throw SingletonHolder176.wni(StringResolver.tuz(ConstantsHelper.occ(20169), ResourceTables.GetIntAt(838)), index);
                    }
                    if (!quoted)
                    {
                        throw SingletonHolder176.wni(Formatter2.oxa(StringResolver.tuz(ConstantsHelper.occ(20386), ResourceTables.GetIntAt(842)), buffer), index);
                    }
                    string key = BuilderResult.pge(buffer);
                    SingletonHolder177.wnk(buffer, 0);
                    // The key starts with a null value and stays current until its value arrives.
                    KeyValueNode keyValue = InstanceHolder507.vym(key, null);
                    PropertyList propertyList = current as PropertyList;
                    if (!(current is PropertyList))
                    {
                        throw SingletonHolder176.wni(StringResolver.tuz(ConstantsHelper.occ(16401), ResourceTables.GetIntAt(843)), index);
                    }
                    InstanceHolder511.vyu(propertyList, keyValue);
                    current = keyValue;
                }
                else if (c == ResourceTables.GetIntAt(236))
                {
                    quoted = true;
                    // ReadQuotedString returns the index of the closing quote, so the loop
                    // increment moves past it.
                    index = SingletonHolder186.woc(buffer, index, text);
                    // With no current node, the quoted text stays buffered rather than being
                    // attached.
                    if (current == null)
                    {
                        continue;
                    }
                    if (SingletonHolder187.woe(current) || SingletonHolder188.wog(current))
                    {
                        SingletonHolder146.wla(current, SingletonHolder183.wnw(buffer, quoted));
                        SingletonHolder177.wnk(buffer, 0);
                    }
                    // Unless the current node is of the first kind tested above, go back to the
                    // node from the stack.
                    if (!SingletonHolder187.woe(current))
                    {
                        current = SingletonHolder189.woi(stack);
                    }
                }
                else if (c == ResourceTables.GetIntAt(218))
                {
                    bool returnToParent = false;
                    if (SingletonHolder182.wnu(buffer) > 0)
                    {
                        // Text before a separator needs a node that can take a value.
                        if (current == null || SingletonHolder175.wng(current))
                        {
                            throw SingletonHolder176.wni(StringResolver.tuz(ConstantsHelper.occ(16495), ResourceTables.GetIntAt(844)), index);
                        }
                        SingletonHolder146.wla(current, SingletonHolder183.wnw(buffer, quoted));
                        SingletonHolder177.wnk(buffer, 0);
                    }
                    if (!SingletonHolder187.woe(current))
                    {
                        returnToParent = true;
                    }
                    if (returnToParent)
                    {
                        if (SingletonHolder178.wnm(stack) == 0)
                        {
                            throw SingletonHolder176.wni(StringResolver.tuz(ConstantsHelper.occ(16539), ResourceTables.GetIntAt(845)), index);
                        }
                        current = SingletonHolder189.woi(stack);
                    }
                }
                else
                {
                    // A bare character after quoted text clears the flag, so the combined text is
                    // converted as unquoted.
                    CharAppender.pty(buffer, CharAccessor.pgs(text, index));
                    quoted = false;
                }
            }

            // Here index equals the text length, so the error points just past the end.
            if (SingletonHolder178.wnm(stack) != 0)
            {
                throw SingletonHolder176.wni(StringResolver.tuz(ConstantsHelper.occ(16586), ResourceTables.GetIntAt(846)), index);
            }
            return current;
        }

        /// <summary>
        /// Unquoted text is tried as int, then long, then double, and otherwise kept as a string.
        /// For example, "42" gives an int, "3000000000" is above the int maximum of 2147483647 and
        /// gives a long, and "1.5" gives a double.
        /// </summary>
        internal static object ConvertValue(StringBuilder buffer, bool quoted)
        {
            int intValue = 0;
            long longValue = 0;
            double doubleValue = 0;
            string text = BuilderResult.pge(buffer);
            if (quoted)
            {
                return text;
            }
            if (TryParseHelper.pfc(text, ref intValue))
            {
                return intValue;
            }
            if (SingletonHolder190.wok(text, ref longValue))
            {
                return longValue;
            }
            if (aod.pfg(text, ref doubleValue))
            {
                return doubleValue;
            }
            return text;
        }

        /// <summary>
        /// Start is the index of the opening quote. Returns the index of the closing quote, and
        /// throws with index equal to the text length when none is found.
        /// </summary>
        internal static int ReadQuotedString(StringBuilder buffer, int start, string text)
        {
            int index;
            for (index = start + 1; index < LengthOf.ont(text); index++)
            {
                char c = CharAccessor.pgs(text, index);
                if (c == ResourceTables.GetIntAt(112))
                {
                    // After an escape marker, the next character is taken literally unless it
                    // introduces a hex code.
                    index++;
                    // A marker that ends the text leaves the string unterminated.
                    if (index >= LengthOf.ont(text))
                    {
                        break;
                    }
                    c = CharAccessor.pgs(text, index);
                    if (c == ResourceTables.GetIntAt(380))
                    {
                        string hex = StringSlicer.phw(text, index + 1, ResourceTables.GetIntAt(5));
                        CharAppender.pty(buffer, (char)SingletonHolder191.wom(hex, (NumberStyles)ResourceTables.GetIntAt(150)));
                        // Skip the hex digits just read, so the loop increment lands on the
                        // character after them.
                        index += ResourceTables.GetIntAt(5);
                    }
                    else
                    {
                        CharAppender.pty(buffer, c);
                    }
                }
                else if (c == ResourceTables.GetIntAt(236))
                {
                    return index;
                }
                else
                {
                    CharAppender.pty(buffer, c);
                }
            }
            throw SingletonHolder176.wni(StringResolver.tuz(ConstantsHelper.occ(16632), ResourceTables.GetIntAt(847)), index);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace App.Storage
{
	// The settings text parser (TextParser2) and the settings actions.

	internal static class SingletonHolder172
	{
		internal static Stack<Node> wna() { return new Stack<Node>(); }
	}

	internal static class BuilderFactory
	{
		internal static StringBuilder pio() { return new StringBuilder(); }

		internal static StringBuilder Create() { return new StringBuilder(); }
	}

	internal static class SingletonHolder173
	{
		internal static bool wnc(char c) { return char.IsWhiteSpace(c); }

		internal static bool IsAllowed(char c) { return System.Xml.XmlConvert.IsXmlChar(c); }
	}

	internal static class InstanceHolder359
	{
		internal static PropertyList vnc() { return new PropertyList(); }
		internal static PropertyList Create() { return new PropertyList(); }
	}

	internal static class SingletonHolder174
	{
		internal static void wne(Stack<Node> stack, Node node) { stack.Push(node); }
	}

	internal static class SingletonHolder175
	{
		internal static bool wng(Node node) { return node.IsAtomic; }
	}

	internal static class SingletonHolder176
	{
		internal static FormatException wni(string message, int index) { return new FormatException(string.Format(CultureInfo.InvariantCulture, "{0} ({1})", message, index)); }
	}

	internal static class SingletonHolder185
	{
		internal static FormatException woa(string message) { return new FormatException(message); }
	}

	internal static class SingletonHolder146
	{
		internal static void wla(Node node, object value) { node.Add(value); }
	}

	internal static class SingletonHolder177
	{
		internal static void wnk(StringBuilder builder, int length) { builder.Length = length; }
	}

	internal static class SingletonHolder178
	{
		internal static int wnm(Stack<Node> stack) { return stack.Count; }
	}

	internal static class SingletonHolder179
	{
		internal static void wno(TextParser2 parser, int depth) { parser.Position = depth; }
	}

	internal static class SingletonHolder180
	{
		internal static int wnq(TextParser2 parser) { return parser.Position; }
	}

	internal static class SingletonHolder181
	{
		internal static ListNode wns() { return new ListNode(); }
	}

	internal static class SingletonHolder182
	{
		internal static int wnu(StringBuilder builder) { return builder.Length; }
	}

	internal static class SingletonHolder183
	{
		internal static object wnw(StringBuilder buffer, bool quoted) { return TextParser2.ConvertValue(buffer, quoted); }
	}

	internal static class SingletonHolder184
	{
		internal static Node wny(Stack<Node> stack) { return stack.Pop(); }
	}

	internal static class SingletonHolder186
	{
		internal static int woc(StringBuilder buffer, int start, string text) { return TextParser2.ReadQuotedString(buffer, start, text); }
	}

	internal static class SingletonHolder187
	{
		internal static bool woe(Node node) { return node is ListNode; }
	}

	internal static class SingletonHolder188
	{
		internal static bool wog(Node node) { return node is KeyValueNode; }
	}

	internal static class SingletonHolder189
	{
		internal static Node woi(Stack<Node> stack) { return stack.Peek(); }
	}

	internal static class InstanceHolder371
	{
		internal static object voa(KeyValueNode node) { return node.Value; }
	}

	internal static class InstanceHolder373
	{
		internal static void voe(KeyValueNode node, object value) { node.Value = value; }
	}

	internal static class InstanceHolder507
	{
		internal static KeyValueNode vym(string key, object value) { return new KeyValueNode(key, value); }
	}

	internal static class InstanceHolder511
	{
		internal static void vyu(PropertyList list, KeyValueNode node) { list.Add(node); }
	}

	internal static class TryParseHelper
	{
		internal static bool pfc(string text, ref int value) { return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value); }
	}

	internal static class SingletonHolder190
	{
		internal static bool wok(string text, ref long value) { return long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value); }
	}

	internal static class aod
	{
		internal static bool pfg(string text, ref double value) { return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value); }
	}

	internal static class StringSlicer
	{
		internal static string phw(string text, int start, int length) { return text.Substring(start, length); }

		internal static string Slice(string text, int start, int length) { return text.Substring(start, length); }
	}

	internal static class SingletonHolder191
	{
		internal static int wom(string text, NumberStyles style) { return int.Parse(text, style, CultureInfo.InvariantCulture); }
	}

	internal static class CharAccessor
	{
		internal static char pgs(string text, int index) { return text[index]; }

		internal static char GetAt(string text, int index) { return text[index]; }
	}

	internal static class CharAppender
	{
		internal static void pty(StringBuilder builder, char c) { builder.Append(c); }
	}

	internal static class InstanceHolder276
	{
		internal static void vgs(ReportOptions options, int retryCount) { options.RetryCount = retryCount; }
	}
}

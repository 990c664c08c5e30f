namespace App.Storage
{
	internal static class LengthOf
	{
		internal static int Get(string text) { return text.Length; }

		internal static int ont(string text) { return text.Length; }
	}

	internal static class Escaper
	{
		internal static char[] ToChars(string text) { return text.ToCharArray(); }

		internal static string[] Wrap(string text) { return new[] { text }; }
	}

	internal static class CharText
	{
		internal static string FromChars(char[] chars) { return new string(chars); }

		internal static string ToText(ref char c) { return c.ToString(); }
	}
}

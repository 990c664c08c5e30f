namespace App.Storage
{
	/// <summary>
	/// Second stage of the hidden-string lookup. The hidden texts are not part of the source, so
	/// every name of it returns the string it is given unchanged; the key is ignored.
	/// </summary>
	internal static class StringResolver
	{
		internal static string tuz(string text, int key) { return text; }

		internal static string Resolve(string text, int key) { return tuz(text, key); }
	}
}

namespace App.Storage
{
	internal static class LengthOf
	{
		internal static int Get(string text) { return text.Length; }

		internal static int ont(string text) { return text.Length; }
	}
}

namespace App.Storage
{
	/// <summary>
	/// Lookup of the program's hidden strings by key. The texts are kept in resources that are not
	/// part of the source, so every name of the lookup returns the placeholder "S" + key: the same
	/// key gives the same placeholder everywhere.
	/// </summary>
	internal static class ConstantsHelper
	{
		internal static string occ(int key) { return "S" + key; }

		internal static string GetString(int key) { return occ(key); }

		internal static string GetStringAt(int key) { return occ(key); }

		internal static string Lookup(int key) { return occ(key); }

		internal static string Get(int key) { return occ(key); }

		internal static string GetEntry(int key) { return occ(key); }

		internal static string Fetch(int key) { return occ(key); }
	}
}

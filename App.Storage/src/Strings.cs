namespace App.Storage
{
	/// <summary>
	/// Texts of the script host. A keyed text is hidden and returns its key as placeholder; the
	/// named ones are format strings filled by their callers.
	/// </summary>
	internal static class Strings
	{
		internal const string CompileErrors = "The script has compile errors.";

		internal const string InvokeMethodException = "Calling {0} threw an exception.";

		internal const string CalledStackTrace = "Stack trace: {0}";

		internal const string InvokeMethodFailed = "Calling {0} failed: {1}";

		internal static string GetString(string key) { return key; }
	}
}

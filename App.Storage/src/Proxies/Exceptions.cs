/*
 * Wraps a message string in a new InvalidOperationException or ArgumentException and returns it
 * without throwing, so callers must throw the result themselves.
 */
using System;

namespace App.Storage
{
	// Exception factories the library files call.

	internal static class InstanceHolder036
	{
		internal static InvalidOperationException uof(string message) { return new InvalidOperationException(message); }

		internal static ArgumentException CreateArgumentException(string message) { return new ArgumentException(message); }
	}

	internal static class amx
	{
		/// <summary>
		/// Builds the same exception type from the message as uof does.
		/// </summary>
		internal static InvalidOperationException pcw(string message) { return new InvalidOperationException(message); }
	}
}

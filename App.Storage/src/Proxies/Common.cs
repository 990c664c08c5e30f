using System;
using System.IO;
using System.Text;

namespace App.Storage
{
	internal static class BuilderResult
	{
		internal static string pge(object value) { return value.ToString(); }
	}

	internal static class EncodingSource
	{
		internal static Encoding pcy() { return Encoding.UTF8; }
	}

	internal static class ExceptionMessageBuilder
	{
		internal static string owi(Exception exception) { return exception.Message; }

		internal static string GetMessage(Exception exception) { return exception.Message; }

		internal static string Build(Exception exception) { return exception.Message; }
	}

	internal static class FileChecker
	{
		internal static bool Exists(string path) { return File.Exists(path); }
	}

	internal static class Formatter2
	{
		internal static string oxa(string format, object arg) { return string.Format(format, arg); }
	}

	internal static class NameFormatter
	{
		internal static string oxc(string a, string b) { return string.Concat(a, b); }

		internal static string Concat(string a, string b) { return string.Concat(a, b); }
	}

	internal static class NameMatcher
	{
		internal static bool rnb(string a, string b) { return string.Equals(a, b); }
	}

	internal static class ala
	{
		internal static bool ozc(string text, string part) { return text.Contains(part); }
	}


	internal static class aso
	{
		internal static int poc(string text, int fallback) { return text.ParseIntOrDefault(fallback); }
	}

	internal static class amo
	{
		internal static string pce() { return Messages.Caption; }
	}

	internal static partial class ExceptionFactory
	{
		internal static ArgumentNullException tvb(string paramName) { return new ArgumentNullException(paramName); }

		internal static ArgumentNullException CreateArgumentNull(string paramName) { return new ArgumentNullException(paramName); }
	}

	internal static class NumberConverter
	{
		internal static int ToInt32(System.Numerics.BigInteger value) { return (int)value; }
	}

	internal static class StringCharConverter
	{
		internal static string phs(string text) { return text.Trim(); }
	}

	internal static class StringBuilderWriter
	{
		internal static StringBuilder qoo(StringBuilder builder, string text) { return builder.Append(text); }
	}
}

using App.Storage;

namespace NorneZo.Scripting.ExtensionMethod
{
    internal static class StringExtensions
    {
        public static bool HasStringValue(this string text)
        {
            return !string.IsNullOrEmpty(text);
        }

        /// <summary>
        /// Text that is not an integer throws, so a bad value in a file is reported.
        /// </summary>
        public static int ToInt(this string text)
        {
            return int.Parse(text);
        }

        public static int ToInt(this string text, int defaultValue)
        {
            return text.ParseIntOrDefault(defaultValue);
        }
    }
}

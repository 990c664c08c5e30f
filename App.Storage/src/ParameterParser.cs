using System;
using System.Collections.Generic;
using NorneZo.Scripting.ExtensionMethod;

namespace App.Storage
{
    /// <summary>
    /// Reads back the parameter text SettingsDialog.JoinParameters writes: pairs formatted with
    /// the pair format and joined with the pair separator.
    /// </summary>
    internal static class ParameterParser
    {
        public static Dictionary<string, string> Parse(string text)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(text))
            {
                return values;
            }
            // What the pair format puts between name and value.
            string separator = string.Format(ConstantsHelper.GetString(13445), string.Empty, string.Empty);
            foreach (string pair in text.Split(new string[] { ConstantsHelper.GetString(11733) }, StringSplitOptions.RemoveEmptyEntries))
            {
                int index = pair.IndexOf(separator, StringComparison.Ordinal);
                if (index > 0)
                {
                    values[pair.Substring(0, index)] = pair.Substring(index + separator.Length);
                }
            }
            return values;
        }
    }

    internal static class NumberParser
    {
        public static int ToInt(string text, int defaultValue)
        {
            return text.ToInt(defaultValue);
        }
    }
}

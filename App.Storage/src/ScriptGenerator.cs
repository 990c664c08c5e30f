using System.Collections.Generic;
using App.Storage;
using NorneZo.Data;

namespace NorneZo
{
    /// <summary>
    /// Turns the texts of an array tag's elements back into the tag's value.
    /// </summary>
    internal static class ScriptGenerator
    {
        public static bool getTagValue(TagData tag, List<string> values, TagDataType type, out object value, bool useDefaults)
        {
            return TagValueConverter.TryParseTagValues(type, values.ToArray(), tag.DisplayFormat, out value, useDefaults);
        }
    }
}

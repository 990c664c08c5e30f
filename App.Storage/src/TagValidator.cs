using System.Collections.Generic;
using NorneZo.Data;

namespace App.Storage
{
    /// <summary>
    /// Checks a tag list by the repository's rules (ids, names, addresses, sizes). The message
    /// names the list.
    /// </summary>
    internal static class TagValidator
    {
        public static bool Validate(string name, List<TagData> tags, out string result)
        {
            bool valid = new TagRepository(tags).Validate(out result);
            if (!valid && !string.IsNullOrEmpty(name))
            {
                result = string.Concat(name, ": ", result);
            }
            return valid;
        }
    }
}

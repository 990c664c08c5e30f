using System.ComponentModel;
using NorneZo.Data;

namespace App.Storage
{
    internal static class TagCollectionProvider
    {
        public static BindingList<TagData> GetTags(TagRepository repository) => repository.Tags;
    }
}

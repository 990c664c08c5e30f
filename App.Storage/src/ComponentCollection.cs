using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace App.Storage
{
    /// <summary>
    /// Components keyed by the string read from each item. KeyedCollection throws when an item with
    /// an existing key is added, so keys must be unique.
    /// </summary>
    internal sealed class ComponentCollection : KeyedCollection<string, Observable>
    {
        internal IDictionary<string, Observable> Lookup { get { return Dictionary; } }

        public Observable FindByName(string name)
        {
            Observable result = null;
            IDictionary<string, Observable> dictionary = Lookup;
            // The lookup dictionary may be null, for example while the collection is empty. In
            // that case, or when the name is absent, this returns null instead of throwing like
            // the indexer.
            if (dictionary == null)
            {
                return null;
            }
            if (Lookup.TryGetValue(name, out result))
            {
                return result;
            }
            return null;
        }

        protected override string GetKeyForItem(Observable item)
        {
            return item.Name;
        }
    }
}

using System.Collections.Generic;

namespace App.Storage
{
    /// <summary>
    /// The elements of an ASN.1 SEQUENCE or SET while it is being built.
    /// </summary>
    internal class Collection : List<Node2>
    {
        public Collection()
        {
        }

        public Collection(IEnumerable<Node2> items) : base(items)
        {
        }
    }
}

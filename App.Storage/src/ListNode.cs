using System.Collections.Generic;

namespace App.Storage
{
    /// <summary>
    /// An ordered list of values in a parsed settings tree.
    /// </summary>
    internal sealed class ListNode : Node
    {
        private readonly List<object> items = new List<object>();

        public List<object> Items
        {
            get { return items; }
        }

        public override bool IsAtomic
        {
            get { return false; }
        }

        public override void Add(object value)
        {
            items.Add(value);
        }
    }
}

namespace App.Storage
{
    /// <summary>
    /// A node of a parsed settings tree: a property list, a list, or a key with its value.
    /// </summary>
    internal abstract class Node
    {
        public abstract bool IsAtomic { get; }

        /// <summary>Adds a child value to the node.</summary>
        public abstract void Add(object value);
    }
}

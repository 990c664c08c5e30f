namespace App.Storage
{
    internal sealed class EntryNode : EntryBase
    {
        /// <summary>
        /// Both id and owner go to EntryBase unchanged; nothing is checked here.
        /// </summary>
        public EntryNode(int id, Collection owner)
            : base(id, owner)
        {
            // This is an empty constructor.
        }
    }
}

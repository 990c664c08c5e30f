namespace App.Storage
{
    /// <summary>
    /// An application-tagged ASN.1 value holding a constructed list of elements.
    /// </summary>
    internal class EntryBase : Descriptor2
    {
        private readonly int id;
        private readonly Collection owner;

        public EntryBase(int id, Collection owner)
        {
            this.id = id;
            this.owner = owner;
        }

        internal override void LoadSection(IWriter writer)
        {
            using (var body = new IWriter())
            {
                foreach (Node2 item in owner)
                    body.WriteObject(item);
                writer.WriteEncoded(0x60, id, ((System.IO.MemoryStream)body.Inner).ToArray());
            }
        }
    }
}

using System.Collections;

namespace App.Storage
{
    /// <summary>
    /// An ASN.1 SEQUENCE: its elements in order.
    /// </summary>
    internal class Reader : Descriptor2, IEnumerable
    {
        private readonly Collection items;

        public Reader(Collection items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public Node2 this[int index]
        {
            get { return items[index]; }
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        protected virtual int Tag
        {
            get { return 0x30; }
        }

        internal override void LoadSection(IWriter writer)
        {
            using (var body = new IWriter())
            {
                foreach (Node2 item in items)
                    body.WriteObject(item);
                writer.WriteEncoded(Tag, ((System.IO.MemoryStream)body.Inner).ToArray());
            }
        }
    }
}

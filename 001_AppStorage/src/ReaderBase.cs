namespace App.Storage
{
    /// <summary>
    /// A context-tagged ASN.1 value: tag number mvh, explicit flag mvi and the tagged value mvj.
    /// </summary>
    internal abstract class ReaderBase : Descriptor2
    {
        internal readonly int mvh;
        internal readonly bool mvi;
        internal readonly Node2 mvj;

        protected ReaderBase(int tag, Node2 value) : this(true, tag, value)
        {
        }

        protected ReaderBase(bool isExplicit, int tag, Node2 value)
        {
            mvh = tag;
            mvi = isExplicit;
            mvj = value;
        }

        public bool IsEmpty
        {
            get { return mvj == null; }
        }
    }
}

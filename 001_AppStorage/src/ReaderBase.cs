namespace App.Storage
{
    /// <summary>
    /// A context-tagged ASN.1 value: tag number TagNumber, explicit flag IsExplicit and the tagged value mvj.
    /// </summary>
    internal abstract class ReaderBase : Descriptor2
    {
        internal readonly int TagNumber;
        internal readonly bool IsExplicit;
        internal readonly Node2 mvj;

        protected ReaderBase(int tag, Node2 value) : this(true, tag, value)
        {
        }

        protected ReaderBase(bool isExplicit, int tag, Node2 value)
        {
            TagNumber = tag;
            IsExplicit = isExplicit;
            mvj = value;
        }

        public bool IsEmpty
        {
            get { return mvj == null; }
        }
    }
}

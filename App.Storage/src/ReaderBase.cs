namespace App.Storage
{
    /// <summary>
    /// A context-tagged ASN.1 value: its TagNumber, the IsExplicit flag and the tagged Value.
    /// </summary>
    internal abstract class ReaderBase : Descriptor2
    {
        internal readonly int TagNumber;
        internal readonly bool IsExplicit;
        internal readonly Node2 Value;

        protected ReaderBase(int tag, Node2 value) : this(true, tag, value)
        {
        }

        protected ReaderBase(bool isExplicit, int tag, Node2 value)
        {
            TagNumber = tag;
            IsExplicit = isExplicit;
            Value = value;
        }

        public bool IsEmpty
        {
            get { return Value == null; }
        }
    }
}

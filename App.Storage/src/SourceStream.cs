namespace App.Storage
{
    /// <summary>
    /// Base of public and private key values; tells which of the two a key is.
    /// </summary>
    internal abstract class SourceStream
    {
        private readonly bool isPrivate;

        protected SourceStream(bool isPrivate)
        {
            this.isPrivate = isPrivate;
        }

        public bool IsPrivate
        {
            get { return isPrivate; }
        }

        public override bool Equals(object obj)
        {
            SourceStream other = obj as SourceStream;
            return other != null && other.isPrivate == isPrivate;
        }

        public override int GetHashCode()
        {
            return isPrivate ? 1 : 0;
        }
    }
}

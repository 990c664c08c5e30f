namespace App.Storage
{
    /// <summary>
    /// The group parameters a TaggedValue key belongs to: prime P, subgroup order Q, generator G.
    /// </summary>
    internal sealed class KeyValue
    {
        public KeyValue(EntityName p, EntityName q, EntityName g)
        {
            P = p;
            Q = q;
            G = g;
        }

        public EntityName P { get; private set; }
        public EntityName Q { get; private set; }
        public EntityName G { get; private set; }

        public override bool Equals(object obj)
        {
            KeyValue other = obj as KeyValue;
            return other != null && P.Equals(other.P) && Q.Equals(other.Q) && G.Equals(other.G);
        }

        public override int GetHashCode()
        {
            return P.GetHashCode() ^ Q.GetHashCode() ^ G.GetHashCode();
        }
    }
}

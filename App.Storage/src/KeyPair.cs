namespace App.Storage
{
    /// <summary>
    /// Two texts that belong together, compared by both: a record's two names in EntryCache, the
    /// two encoded halves of a generated key in SecureChannel.
    /// </summary>
    internal struct KeyPair
    {
        public string First;

        public string Second;

        public KeyPair(string first, string second)
        {
            First = first;
            Second = second;
        }
    }
}

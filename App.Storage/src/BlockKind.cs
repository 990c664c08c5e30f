namespace App.Storage
{
    /// <summary>
    /// Kind of a decoded key block; a public and a private block of one pair have the same kind.
    /// </summary>
    internal enum BlockKind
    {
        Default
    }
}

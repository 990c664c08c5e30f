namespace App.Storage
{
    /// <summary>
    /// Base of the licence items (Document, Folder, Observable) whose reads are reported to their
    /// entries.
    /// </summary>
    internal abstract class ChangeArgs
    {
    }
}

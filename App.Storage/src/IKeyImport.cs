namespace App.Storage
{
    /// <summary>
    /// Marks a key that can be loaded from key text.
    /// </summary>
    internal interface IKeyImport
    {
    }
}

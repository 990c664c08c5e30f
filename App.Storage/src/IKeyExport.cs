namespace App.Storage
{
    /// <summary>
    /// Marks a key that can be exported as a blob.
    /// </summary>
    internal interface IKeyExport
    {
    }
}

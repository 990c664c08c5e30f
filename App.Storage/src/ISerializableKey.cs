namespace App.Storage
{
    /// <summary>
    /// Marks a key that can be saved to a file or stream.
    /// </summary>
    internal interface ISerializableKey
    {
    }
}

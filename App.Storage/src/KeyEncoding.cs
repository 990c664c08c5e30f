namespace App.Storage
{
    /// <summary>
    /// Text form of a product key.
    /// </summary>
    internal enum KeyEncoding
    {
        Standard,
        Compact,
        Base64
    }
}

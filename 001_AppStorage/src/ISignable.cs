namespace App.Storage
{
    /// <summary>
    /// A signed document holding licences (SignedPayload, XmlStore).
    /// </summary>
    internal interface ISignable
    {
    }
}

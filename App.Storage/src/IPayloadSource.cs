namespace App.Storage
{
    /// <summary>
    /// A document that gives its content as text in a named format.
    /// </summary>
    internal interface IPayloadSource
    {
        string ProtectText(string format);
    }
}

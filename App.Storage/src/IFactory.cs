namespace App.Storage
{
    /// <summary>
    /// Creates the signable document of a licence type. BuilderExtensions calls kdv by name.
    /// </summary>
    internal interface IFactory
    {
        ISignable kdv();
    }
}

namespace App.Storage
{
    internal interface IEncryptorProvider
    {
        IEncryptor GetEncryptor();
    }
}

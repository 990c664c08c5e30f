namespace App.Storage
{
    internal interface IDecryptorProvider
    {
        IDecryptor GetDecryptor();
    }
}

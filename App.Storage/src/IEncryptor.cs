namespace App.Storage
{
    internal interface IEncryptor
    {
        string Encrypt(string text);
    }
}

namespace App.Storage
{
    internal interface IDecryptor
    {
        string Decrypt(string text);
    }
}

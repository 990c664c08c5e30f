namespace App.Storage
{
    /// <summary>
    /// A key that can sign data and check a signature (RsaKey, XmlSignature, SignedDocument).
    /// </summary>
    internal interface AsymmetricKey
    {
        byte[] Encrypt(byte[] data);

        bool Verify(byte[] data, byte[] signature);
    }
}

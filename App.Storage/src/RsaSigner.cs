using System;
using System.Security.Cryptography;

namespace App.Storage
{
    /// <summary>
    /// Signs data with an RSA private key and checks a signature with the public key (PKCS #1
    /// v1.5 over the digest of the data, through the framework's RSA).
    /// </summary>
    internal sealed class RsaSigner
    {
        private readonly Mac digest;
        private RSA rsa;

        public RsaSigner(Mac digest)
        {
            this.digest = digest;
        }

        public void Init(bool forSigning, RsaPublicKey key)
        {
            if (forSigning && !key.IsPrivate)
                throw new CryptographicException("Signing needs a private key.");
            rsa = RSA.Create();
            rsa.ImportParameters(key.ToParameters());
        }

        public void BlockUpdate(byte[] data, int offset, int length)
        {
            digest.BlockUpdate(data, offset, length);
        }

        private byte[] Hash()
        {
            byte[] hash = new byte[digest.DigestSize];
            digest.DoFinal(hash, 0);
            return hash;
        }

        public byte[] GenerateSignature()
        {
            return rsa.SignHash(Hash(), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        }

        public bool VerifySignature(byte[] signature)
        {
            return rsa.VerifyHash(Hash(), signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        }
    }
}

using System.Security.Cryptography;

namespace App.Storage
{
    /// <summary>
    /// Generates a key pair: an elliptic curve pair on the curve of ResolvedReference parameters,
    /// otherwise an RSA pair of the requested strength (through the framework's RSA).
    /// </summary>
    internal sealed class KeyContext
    {
        private SinkReference parameters;

        public void Init(SinkReference parameters)
        {
            this.parameters = parameters;
        }

        /// <summary>The public key is the first part of the pair, the private key the second.</summary>
        public EndpointPair GenerateKeyPair()
        {
            ResolvedReference curve = parameters as ResolvedReference;
            if (curve == null)
            {
                using (var rsa = new RSACryptoServiceProvider(parameters.Strength))
                {
                    rsa.PersistKeyInCsp = false;
                    return new EndpointPair(new RsaPublicKey(rsa), new RsaPrivateKey(rsa.ExportParameters(true)));
                }
            }
            Credential domain = curve.Handle;
            System.Numerics.BigInteger d = Hasher.NextScalar(parameters.Random, domain.Domain.Value);
            CertificateInfo q = domain.Subject.Multiply(d);
            return new EndpointPair(new ProviderReference(q, domain), new ModelReference(new EntityName(d), domain));
        }
    }
}

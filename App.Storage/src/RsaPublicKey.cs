using System.Security.Cryptography;

namespace App.Storage
{
    /// <summary>
    /// An RSA key value: the modulus with the public (or, for a private key, the private)
    /// exponent.
    /// </summary>
    internal class RsaPublicKey : SourceStream
    {
        private readonly EntityName modulus;
        private readonly EntityName exponent;

        public RsaPublicKey(bool isPrivate, EntityName modulus, EntityName exponent) : base(isPrivate)
        {
            this.modulus = modulus;
            this.exponent = exponent;
        }

        /// <summary>The public half of a framework RSA key.</summary>
        public RsaPublicKey(RSA rsa) : this(rsa.ExportParameters(false))
        {
        }

        private RsaPublicKey(RSAParameters parameters) : this(false, new EntityName(parameters.Modulus), new EntityName(parameters.Exponent))
        {
        }

        public EntityName Modulus
        {
            get { return modulus; }
        }

        public EntityName Exponent
        {
            get { return exponent; }
        }

        /// <summary>The key as framework parameters.</summary>
        public virtual RSAParameters ToParameters()
        {
            return new RSAParameters { Modulus = modulus.ToByteArrayUnsigned(), Exponent = exponent.ToByteArrayUnsigned() };
        }

        public override bool Equals(object obj)
        {
            RsaPublicKey other = obj as RsaPublicKey;
            return other != null && other.IsPrivate == IsPrivate && modulus.Equals(other.modulus) && exponent.Equals(other.exponent);
        }

        public override int GetHashCode()
        {
            return modulus.GetHashCode() ^ exponent.GetHashCode() ^ base.GetHashCode();
        }
    }
}

using System;

namespace App.Storage
{
    /// <summary>
    /// An IDecodedBlock read from the bytes of a public key (a point encoding) or of a private
    /// key (the private scalar), on the named curve of its kind.
    /// </summary>
    internal sealed class KeyBlock : IDecodedBlock
    {
        private readonly BlockKind kind;
        private readonly Credential domain;
        private readonly byte[] seed;

        public KeyBlock(BlockKind kind) : this(kind, new byte[0])
        {
        }

        private KeyBlock(BlockKind kind, byte[] seed)
        {
            this.kind = kind;
            this.domain = Registry2.GetValue(FieldKeys2.NameKey);
            this.seed = seed;
        }

        public static KeyBlock FromPublicKey(byte[] publicKey)
        {
            return new KeyBlock(BlockKind.Default, publicKey);
        }

        /// <summary>The seed of a private key is the encoding of its public point.</summary>
        public static KeyBlock FromPrivateKey(byte[] privateKey)
        {
            var block = new KeyBlock(BlockKind.Default);
            return new KeyBlock(BlockKind.Default, block.domain.Subject.Multiply(new EntityName(privateKey).Value).GetEncoded());
        }

        public BlockKind Kind { get { return kind; } }

        public Credential Domain { get { return domain; } }

        public byte[] Seed { get { return seed; } }

        public string Value
        {
            get
            {
                var random = SeededRandom.CreateFromParts(seed);
                System.Numerics.BigInteger n = domain.Domain.Value;
                CertificateInfo point = domain.Subject.Multiply(Hasher.NextScalar(random, n));
                return Convert.ToBase64String(new EntityName(point.X.Value % n).ToByteArrayUnsigned());
            }
        }
    }
}

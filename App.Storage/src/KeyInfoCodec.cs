using System;

namespace App.Storage
{
    /// <summary>
    /// The standard ASN.1 wrappers of keys: SubjectPublicKeyInfo for public keys and
    /// PrivateKeyInfo (Envelope2) for private keys, for RSA and elliptic curve keys.
    /// </summary>
    internal static class KeyInfoCodec
    {
        private static Reader Sequence(params Node2[] items)
        {
            return new Reader(new Collection(items));
        }

        private static NameToken Number(EntityName value)
        {
            return new NameToken(value);
        }

        public static Node2 PublicKeyInfo(SourceStream key)
        {
            RsaPublicKey rsa = key as RsaPublicKey;
            if (rsa != null)
                return Sequence(new Context(yo.nkx, new Header(null)), new Header(Sequence(Number(rsa.Modulus), Number(rsa.Exponent)).GetEncoded(), true));
            ProviderReference ec = (ProviderReference)key;
            return Sequence(new Context(wh.ndf, ec.Descriptor), new Header(ec.Provider.GetEncoded(), true));
        }

        public static Envelope2 PrivateKeyInfo(SourceStream key)
        {
            RsaPrivateKey rsa = key as RsaPrivateKey;
            if (rsa != null)
                return new Envelope2(new Context(yo.nkx, new Header(null)), Sequence(Number(new EntityName(0)), Number(rsa.Modulus), Number(rsa.PublicExponent), Number(rsa.Exponent), Number(rsa.P), Number(rsa.Q), Number(rsa.DP), Number(rsa.DQ), Number(rsa.QInv)));
            ModelReference ec = (ModelReference)key;
            return new Envelope2(new Context(wh.ndf, ec.Descriptor), Sequence(Number(new EntityName(1)), new Header(ec.Store.ToByteArrayUnsigned())));
        }

        /// <summary>Reads an RSA SubjectPublicKeyInfo.</summary>
        public static SourceStream ReadPublicKey(byte[] encoded)
        {
            Reader info = (Reader)Descriptor2.FromBytes(encoded);
            Context algorithm = Context.FromObject(info[0]);
            if (!algorithm.Algorithm.Equals(yo.nkx))
                throw new ArgumentException("Unsupported key algorithm " + algorithm.Algorithm + ".");
            Reader key = (Reader)Descriptor2.FromBytes(((Header)info[1]).Octets);
            return new RsaPublicKey(false, ((NameToken)key[0]).Value, ((NameToken)key[1]).Value);
        }
    }
}

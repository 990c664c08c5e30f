using System;
using System.Security.Cryptography;

namespace App.Storage
{
    /// <summary>
    /// An RSA private key with its CRT values; Exponent is the private exponent.
    /// </summary>
    internal sealed class RsaPrivateKey : RsaPublicKey
    {
        public RsaPrivateKey(EntityName modulus, EntityName publicExponent, EntityName privateExponent, EntityName p, EntityName q, EntityName dP, EntityName dQ, EntityName qInv)
            : base(true, modulus, privateExponent)
        {
            PublicExponent = publicExponent;
            P = p;
            Q = q;
            DP = dP;
            DQ = dQ;
            QInv = qInv;
        }

        public RsaPrivateKey(RSAParameters k)
            : this(new EntityName(k.Modulus), new EntityName(k.Exponent), new EntityName(k.D), new EntityName(k.P), new EntityName(k.Q), new EntityName(k.DP), new EntityName(k.DQ), new EntityName(k.InverseQ))
        {
        }

        public EntityName PublicExponent { get; private set; }
        public EntityName P { get; private set; }
        public EntityName Q { get; private set; }
        public EntityName DP { get; private set; }
        public EntityName DQ { get; private set; }
        public EntityName QInv { get; private set; }

        /// <summary>The framework wants every CRT value at half the modulus length.</summary>
        public override RSAParameters ToParameters()
        {
            int size = Modulus.ToByteArrayUnsigned().Length, half = (size + 1) / 2;
            return new RSAParameters
            {
                Modulus = Pad(Modulus, size),
                Exponent = PublicExponent.ToByteArrayUnsigned(),
                D = Pad(Exponent, size),
                P = Pad(P, half),
                Q = Pad(Q, half),
                DP = Pad(DP, half),
                DQ = Pad(DQ, half),
                InverseQ = Pad(QInv, half)
            };
        }

        private static byte[] Pad(EntityName value, int length)
        {
            byte[] bytes = value.ToByteArrayUnsigned();
            if (bytes.Length >= length)
                return bytes;
            byte[] padded = new byte[length];
            Array.Copy(bytes, 0, padded, length - bytes.Length, bytes.Length);
            return padded;
        }
    }
}

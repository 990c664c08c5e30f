using System;
using System.Numerics;

namespace App.Storage
{
    /// <summary>
    /// An elliptic curve y^2 = x^3 + a*x + b over the prime field of order q.
    /// </summary>
    internal class ByteSource2
    {
        private readonly EntityName q;
        private readonly EntityName a;
        private readonly EntityName b;

        public ByteSource2(EntityName q, EntityName a, EntityName b)
        {
            this.q = q;
            this.a = a;
            this.b = b;
        }

        public EntityName Q { get { return q; } }
        public EntityName A { get { return a; } }
        public EntityName B { get { return b; } }

        public CertificateInfo Infinity
        {
            get { return new CertificateInfo(this, null, null); }
        }

        /// <summary>Byte length of one field element.</summary>
        public int FieldSize
        {
            get { return (q.BitLength + 7) / 8; }
        }

        public CertificateInfo CreatePoint(EntityName x, EntityName y)
        {
            return new CertificateInfo(this, x, y);
        }

        /// <summary>
        /// Reads a point in the uncompressed (04 x y) or compressed (02/03 x) form; a single zero
        /// byte is the point at infinity.
        /// </summary>
        public CertificateInfo DecodePoint(byte[] encoded)
        {
            int size = FieldSize;
            if (encoded.Length == 1 && encoded[0] == 0)
                return Infinity;
            if (encoded[0] == 4 && encoded.Length == 2 * size + 1)
            {
                byte[] xb = new byte[size], yb = new byte[size];
                Array.Copy(encoded, 1, xb, 0, size);
                Array.Copy(encoded, 1 + size, yb, 0, size);
                CertificateInfo point = CreatePoint(new EntityName(xb), new EntityName(yb));
                if (!point.IsOnCurve)
                    throw new ArgumentException("Point is not on the curve.");
                return point;
            }
            if ((encoded[0] == 2 || encoded[0] == 3) && encoded.Length == size + 1)
            {
                byte[] xb = new byte[size];
                Array.Copy(encoded, 1, xb, 0, size);
                BigInteger p = q.Value;
                BigInteger x = new EntityName(xb).Value;
                BigInteger rhs = Mod(x * x * x + a.Value * x + b.Value, p);
                BigInteger y = SquareRoot(rhs, p);
                if ((int)(y % 2) != (encoded[0] & 1))
                    y = p - y;
                return CreatePoint(new EntityName(x), new EntityName(y));
            }
            throw new ArgumentException("Invalid point encoding.");
        }

        internal static BigInteger Mod(BigInteger value, BigInteger p)
        {
            BigInteger r = value % p;
            return r.Sign < 0 ? r + p : r;
        }

        /// <summary>Square root modulo p (Tonelli-Shanks).</summary>
        private static BigInteger SquareRoot(BigInteger n, BigInteger p)
        {
            if (n.IsZero)
                return n;
            if (BigInteger.ModPow(n, (p - 1) / 2, p) != 1)
                throw new ArgumentException("Invalid point compression.");
            if (p % 4 == 3)
                return BigInteger.ModPow(n, (p + 1) / 4, p);
            BigInteger s = p - 1;
            int e = 0;
            while (s.IsEven) { s /= 2; e++; }
            BigInteger z = 2;
            while (BigInteger.ModPow(z, (p - 1) / 2, p) != p - 1)
                z++;
            BigInteger x = BigInteger.ModPow(n, (s + 1) / 2, p), b = BigInteger.ModPow(n, s, p), g = BigInteger.ModPow(z, s, p);
            int r = e;
            while (b != 1)
            {
                int m = 0;
                for (BigInteger t = b; t != 1; t = t * t % p)
                    m++;
                BigInteger gs = BigInteger.ModPow(g, BigInteger.Pow(2, r - m - 1), p);
                x = x * gs % p;
                g = gs * gs % p;
                b = b * g % p;
                r = m;
            }
            return x;
        }

        public override bool Equals(object obj)
        {
            ByteSource2 other = obj as ByteSource2;
            return other != null && q.Equals(other.q) && a.Equals(other.a) && b.Equals(other.b);
        }

        public override int GetHashCode()
        {
            return q.GetHashCode() ^ a.GetHashCode() ^ b.GetHashCode();
        }
    }
}

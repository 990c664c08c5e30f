using System;
using System.Numerics;

namespace App.Storage
{
    /// <summary>
    /// A point on a ByteSource2 curve in affine coordinates; null coordinates are the point at
    /// infinity.
    /// </summary>
    internal sealed class CertificateInfo
    {
        private readonly ByteSource2 curve;
        private readonly EntityName x;
        private readonly EntityName y;

        public CertificateInfo(ByteSource2 curve, EntityName x, EntityName y)
        {
            this.curve = curve;
            this.x = x;
            this.y = y;
        }

        public EntityName X { get { return x; } }

        public bool IsInfinity
        {
            get { return x == null; }
        }

        public bool IsOnCurve
        {
            get
            {
                if (IsInfinity)
                    return true;
                BigInteger p = curve.Q.Value, xv = x.Value, yv = y.Value;
                return ByteSource2.Mod(yv * yv - (xv * xv * xv + curve.A.Value * xv + curve.B.Value), p).IsZero;
            }
        }

        public CertificateInfo Add(CertificateInfo other)
        {
            if (IsInfinity)
                return other;
            if (other.IsInfinity)
                return this;
            BigInteger p = curve.Q.Value;
            if (x.Value == other.x.Value)
                return y.Value == other.y.Value ? Twice() : curve.Infinity;
            BigInteger l = ByteSource2.Mod((other.y.Value - y.Value) * BigInteger.ModPow(ByteSource2.Mod(other.x.Value - x.Value, p), p - 2, p), p);
            return Make(l, other.x.Value);
        }

        public CertificateInfo Twice()
        {
            if (IsInfinity || y.Value.IsZero)
                return curve.Infinity;
            BigInteger p = curve.Q.Value, xv = x.Value;
            BigInteger l = ByteSource2.Mod((3 * xv * xv + curve.A.Value) * BigInteger.ModPow(ByteSource2.Mod(2 * y.Value, p), p - 2, p), p);
            return Make(l, xv);
        }

        private CertificateInfo Make(BigInteger l, BigInteger x2)
        {
            BigInteger p = curve.Q.Value;
            BigInteger x3 = ByteSource2.Mod(l * l - x.Value - x2, p);
            BigInteger y3 = ByteSource2.Mod(l * (x.Value - x3) - y.Value, p);
            return new CertificateInfo(curve, new EntityName(x3), new EntityName(y3));
        }

        public CertificateInfo Multiply(BigInteger k)
        {
            CertificateInfo result = curve.Infinity;
            CertificateInfo addend = this;
            for (BigInteger n = k; n > 0; n >>= 1)
            {
                if (!n.IsEven)
                    result = result.Add(addend);
                addend = addend.Twice();
            }
            return result;
        }

        /// <summary>Uncompressed encoding: 04, x, y, each coordinate padded to the field size.</summary>
        public byte[] GetEncoded()
        {
            if (IsInfinity)
                return new byte[1];
            int size = curve.FieldSize;
            byte[] result = new byte[2 * size + 1];
            result[0] = 4;
            byte[] xb = x.ToByteArrayUnsigned(), yb = y.ToByteArrayUnsigned();
            Array.Copy(xb, 0, result, 1 + size - xb.Length, xb.Length);
            Array.Copy(yb, 0, result, 1 + 2 * size - yb.Length, yb.Length);
            return result;
        }

        public override bool Equals(object obj)
        {
            CertificateInfo other = obj as CertificateInfo;
            if (other == null)
                return false;
            if (IsInfinity || other.IsInfinity)
                return IsInfinity && other.IsInfinity;
            return x.Equals(other.x) && y.Equals(other.y) && curve.Equals(other.curve);
        }

        public override int GetHashCode()
        {
            return IsInfinity ? 0 : x.GetHashCode() ^ y.GetHashCode();
        }
    }
}

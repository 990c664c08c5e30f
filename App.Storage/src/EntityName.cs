using System;
using System.Globalization;
using System.Numerics;

namespace App.Storage
{
    /// <summary>
    /// A non-negative big integer (System.Numerics.BigInteger) as used by the key and curve code:
    /// moduli, exponents, curve orders and point coordinates.
    /// </summary>
    internal sealed class EntityName
    {
        /// <summary>The default cofactor of a curve: one.</summary>
        public static readonly EntityName DefaultCofactor = new EntityName(BigInteger.One);
        public static readonly EntityName Primary = DefaultCofactor;
        public static readonly EntityName Secondary = new EntityName(new BigInteger(2));

        private readonly BigInteger value;

        public EntityName(BigInteger value)
        {
            this.value = value;
        }

        /// <summary>Reads an unsigned big-endian magnitude.</summary>
        public EntityName(byte[] magnitude)
        {
            byte[] little = new byte[magnitude.Length + 1];
            for (int i = 0; i < magnitude.Length; i++)
                little[i] = magnitude[magnitude.Length - 1 - i];
            value = new BigInteger(little);
        }

        /// <summary>Parses text in the given radix (2 to 36).</summary>
        public static EntityName Parse(string text, int radix)
        {
            if (radix == 10)
                return new EntityName(BigInteger.Parse(text, CultureInfo.InvariantCulture));
            BigInteger result = BigInteger.Zero;
            foreach (char c in text)
            {
                int digit = Char.IsDigit(c) ? c - '0' : Char.ToUpperInvariant(c) - 'A' + 10;
                if (digit < 0 || digit >= radix || (!Char.IsLetterOrDigit(c)))
                    throw new FormatException(c.ToString());
                result = result * radix + digit;
            }
            return new EntityName(result);
        }

        public BigInteger Value
        {
            get { return value; }
        }

        public static implicit operator BigInteger(EntityName name)
        {
            return name.value;
        }

        public int BitLength
        {
            get
            {
                int bits = 0;
                for (BigInteger v = BigInteger.Abs(value); v > 0; v >>= 1)
                    bits++;
                return bits;
            }
        }

        /// <summary>Big-endian magnitude without a sign byte.</summary>
        public byte[] ToByteArrayUnsigned()
        {
            byte[] little = BigInteger.Abs(value).ToByteArray();
            int length = little.Length;
            while (length > 1 && little[length - 1] == 0)
                length--;
            byte[] big = new byte[length];
            for (int i = 0; i < length; i++)
                big[i] = little[length - 1 - i];
            return big;
        }

        public override bool Equals(object obj)
        {
            EntityName other = obj as EntityName;
            return other != null && other.value == value;
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }

        public override string ToString()
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}

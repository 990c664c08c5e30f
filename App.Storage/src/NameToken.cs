using System;
using System.Numerics;

namespace App.Storage
{
    /// <summary>
    /// An ASN.1 INTEGER.
    /// </summary>
    internal sealed class NameToken : Descriptor2
    {
        private readonly EntityName value;

        public NameToken(EntityName value)
        {
            this.value = value;
        }

        /// <summary>Reads the two's complement big-endian contents.</summary>
        public NameToken(byte[] contents)
        {
            byte[] little = (byte[])contents.Clone();
            Array.Reverse(little);
            value = new EntityName(new BigInteger(little));
        }

        public EntityName Value
        {
            get { return value; }
        }

        internal override void LoadSection(IWriter writer)
        {
            byte[] bytes = value.Value.ToByteArray();
            Array.Reverse(bytes);
            writer.WriteEncoded(0x02, bytes);
        }

        public override bool Equals(object obj)
        {
            NameToken other = obj as NameToken;
            return other != null && other.value.Equals(value);
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }
    }
}

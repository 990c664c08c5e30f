namespace App.Storage
{
    /// <summary>
    /// An ASN.1 OCTET STRING, or a BIT STRING of whole bytes, or NULL when it holds no bytes.
    /// </summary>
    internal sealed class Header : Descriptor2
    {
        private readonly byte[] octets;
        private readonly bool isBitString;

        public Header(byte[] octets, bool isBitString = false)
        {
            this.octets = octets;
            this.isBitString = isBitString;
        }

        public byte[] Octets
        {
            get { return octets; }
        }

        internal override void LoadSection(IWriter writer)
        {
            if (octets == null)
            {
                writer.WriteNull();
            }
            else if (isBitString)
            {
                byte[] body = new byte[octets.Length + 1];
                octets.CopyTo(body, 1);
                writer.WriteEncoded(0x03, body);
            }
            else
            {
                writer.WriteEncoded(0x04, octets);
            }
        }
    }
}

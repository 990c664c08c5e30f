namespace App.Storage
{
    /// <summary>
    /// The parameters of a named curve: the curve, its base point, the order of the point, the
    /// cofactor and an optional seed.
    /// </summary>
    internal sealed class CacheEntryRecord
    {
        public CacheEntryRecord(ByteSource2 curve, CertificateInfo point, EntityName order, EntityName cofactor, byte[] seed = null)
        {
            Curve = curve;
            Point = point;
            Order = order;
            Cofactor = cofactor;
            Seed = seed;
        }

        public ByteSource2 Curve { get; private set; }
        public CertificateInfo Point { get; private set; }
        public EntityName Order { get; private set; }
        public EntityName Cofactor { get; private set; }
        public byte[] Seed { get; private set; }
    }
}

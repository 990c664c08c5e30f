namespace App.Storage
{
    /// <summary>
    /// A named curve built from its three parameters (ProviderRegistry descriptors, Registry2).
    /// </summary>
    internal sealed class ResourceSource : ByteSource2
    {
        public ResourceSource(EntityName q, EntityName a, EntityName b) : base(q, a, b)
        {
        }
    }
}

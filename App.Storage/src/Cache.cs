namespace App.Storage
{
    /// <summary>
    /// The resolver NameResolver reads licence documents with: it has no outer source, so the items
    /// a licence names come from the licences already loaded (ManifestResolver's shared resolution).
    /// </summary>
    internal static class Cache
    {
        internal static ManifestResolver Get()
        {
            return new ScopeResolver(null, string.Empty);
        }
    }
}

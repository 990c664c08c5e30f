namespace App.Storage
{
    /// <summary>
    /// Outer source a resolver asks first for a named item; ManifestResolver supplies these members
    /// to the adapters that implement it.
    /// </summary>
    internal interface LicenseSource
    {
        Observable ResolveFallbackElement(string name);

        AsymmetricKey ResolveFallbackDocument(string name);

        Document ResolveAttribute(string name);

        Folder ResolveValue(string name);
    }
}

namespace App.Storage
{
    /// <summary>
    /// Resolves a named element within a namespace.
    /// </summary>
    internal interface ConfigContext
    {
        Observable ResolveElement(string name, string space);
    }
}

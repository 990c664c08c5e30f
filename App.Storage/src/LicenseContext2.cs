using System;

namespace App.Storage
{
    /// <summary>
    /// Where a licence provider keeps the key it found for a type and asks for services, as
    /// System.ComponentModel.LicenseContext does. CacheProviderBase and ServiceContext implement it.
    /// </summary>
    internal interface LicenseContext2
    {
        string ResolveName(Type type);

        void StoreName(Type type, string key);

        object ResolveValue(Type type);
    }
}

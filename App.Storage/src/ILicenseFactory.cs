using System;

namespace App.Storage
{
    /// <summary>
    /// Storage behind a CacheProviderBase: how long a stored key stays fresh (null: always).
    /// </summary>
    internal interface ILicenseFactory
    {
        TimeSpan? RefreshInterval { get; }
    }
}

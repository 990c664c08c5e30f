using System;

namespace App.Storage
{
    /// <summary>
    /// A licence provider: gives the licence of a type (and instance) in a context, or null.
    /// </summary>
    internal interface LicenseProviderBase2
    {
        License3 GetLicense(LicenseContext2 context, Type type, object instance);
    }
}

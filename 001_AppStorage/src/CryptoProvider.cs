namespace App.Storage
{
    /// <summary>
    /// Source of the machine's hardware values a licence key is bound to; HardwareInfo is the one
    /// the library registers, and LicenseKeyEncoder fetches it from ServiceCache.
    /// </summary>
    internal abstract class CryptoProvider
    {
    }
}

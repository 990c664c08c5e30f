namespace App.Storage
{
    /// <summary>
    /// Source of the machine's hardware values a licence key is bound to; HardwareInfo is the one
    /// the library registers, and LicenseKeyEncoder fetches it from ServiceCache.
    /// </summary>
    internal abstract class CryptoProvider
    {
        /// <summary>
        /// The machine's values a key is bound to, as one text.
        /// </summary>
        public abstract string Fingerprint { get; }
    }
}

namespace App.Storage
{
    /// <summary>
    /// Ties a License2 to the code that keeps it checked.
    /// </summary>
    internal sealed class LicenseController
    {
        public LicenseController(License2 license)
        {
            License = license;
        }

        public License2 License { get; }
    }
}

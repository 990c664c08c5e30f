using System.ComponentModel;

namespace App.Storage
{
    /// <summary>
    /// The library's process-wide services (LicenseLoader, CryptoProvider, ReportService, the
    /// factories) and the licence context its checks run in.
    /// </summary>
    internal sealed class ServiceCache : System.ComponentModel.Design.ServiceContainer
    {
        public static readonly ServiceCache Instance = new ServiceCache();

        private ServiceCache()
        {
            AddService(typeof(CryptoProvider), HardwareInfo.Instance);
        }

        private LicenseContext2 context;

        /// <summary>
        /// The context of the running program, made on first use.
        /// </summary>
        public LicenseContext2 Context
        {
            get { return context ?? (context = new ServiceContext(LicenseManager.CurrentContext)); }
            set { context = value; }
        }
    }
}

using System.Collections.Generic;
using System.Linq;

namespace App.Storage
{
    /// <summary>
    /// Resolves the items a licence names (limits, keys, features, modules). The base finds
    /// nothing; the adapters override what their owner can supply.
    /// </summary>
    internal abstract class ManifestResolver : LicenseSource
    {
        public virtual Observable ResolveFallbackElement(string name)
        {
            return null;
        }

        public virtual AsymmetricKey ResolveFallbackDocument(string name)
        {
            return null;
        }

        public virtual Document ResolveAttribute(string name)
        {
            return null;
        }

        public virtual Folder ResolveValue(string name)
        {
            return null;
        }

        /// <summary>
        /// Shared resolution: the items of that name among the licences the registered
        /// LicenseLoader has loaded so far, first found wins; nothing without a loader.
        /// </summary>
        internal static Document SharedAttribute(string name)
        {
            return LoadedLicenses().SelectMany(license => license.Features ?? Enumerable.Empty<Document>()).FirstOrDefault(item => item.Name == name);
        }

        internal static Folder SharedValue(string name)
        {
            return LoadedLicenses().SelectMany(license => license.Modules ?? Enumerable.Empty<Folder>()).FirstOrDefault(item => item.Name == name);
        }

        internal static Observable SharedElement(string name)
        {
            return LoadedLicenses().SelectMany(license => license.Limits ?? Enumerable.Empty<Observable>()).FirstOrDefault(item => item.Name == name);
        }

        /// <summary>
        /// Licences carry no keys, so a key is shared only as the one registered in ServiceCache.
        /// </summary>
        internal static AsymmetricKey SharedDocument(string name)
        {
            return ServiceCache.Instance.GetService(typeof(AsymmetricKey)) as AsymmetricKey;
        }

        private static IEnumerable<License3> LoadedLicenses()
        {
            LicenseLoader loader = ServiceCache.Instance.GetService(typeof(LicenseLoader)) as LicenseLoader;
            if (loader == null)
            {
                return Enumerable.Empty<License3>();
            }
            return loader.EntryValues.Select(state => state.License).Where(license => license != null);
        }
    }
}

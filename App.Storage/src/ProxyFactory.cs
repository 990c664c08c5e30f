using System;

namespace App.Storage
{
    internal sealed class ProxyFactory : LicenseResolver2
    {
        /// <summary>
        /// Steps through a state loop that stores the context in a fresh cache and looks up a
        /// LicenseLoader service. Without a loader, the license is loaded from the cache under this
        /// resolver's own name. With one, loading goes through the cached path.
        /// </summary>
        public override License3 ResolveLicense(string name, LicenseContext2 context, Type type, object instance)
        {
            LicenseLoader loader = null;
            ResourceCache cache = new ResourceCache();
            int state = ResourceTables.GetIntAt(326);
            while (true)
            {
                switch ((state ^ ResourceTables.GetIntAt(394)) - ResourceTables.GetIntAt(409))
                {
                    case 0:
                        loader = (LicenseLoader)ServiceCache.Instance.GetService(Type.GetTypeFromHandle(typeof(LicenseLoader).TypeHandle));
                        state = ResourceTables.GetIntAt(129);
                        break;
                    case 1:
                        if (loader == null)
                        {
                            cache.Source = ResolverContext;
                            return cache.LoadResource(name, type, instance);
                        }
                        state = ResourceTables.GetIntAt(62);
                        break;
                    case 2:
                        cache.Storage = context;
                        state = ResourceTables.GetIntAt(273);
                        break;
                    case 3:
                        return LoadCached(cache, loader, name, type, instance);
                    default:
                        state = ResourceTables.GetIntAt(326);
                        break;
                }
            }
        }

        /// <summary>
        /// The cache name combines the resolver name with the loader's key, so each loader and name
        /// pair is looked up separately. Only a non-null license is stored back.
        /// </summary>
        private License3 LoadCached(ResourceCache cache, LicenseLoader loader, string name, Type type, object instance)
        {
            string key = loader.ComputeHash(name);
            cache.Source = new ScopeResolver(ResolverContext, key);
            try
            {
                License3 license = cache.LoadResource(name, type, instance);
                if (license != null)
                {
                    loader.AddEntry(key, license);
                }
                return license;
            }
            catch (Exception exception)
            {
                // The loader is told about the failure before the exception is rethrown. A bare
                // throw keeps the original stack trace.
                loader.AddError(key, exception);
                throw;
            }
        }
    }
}

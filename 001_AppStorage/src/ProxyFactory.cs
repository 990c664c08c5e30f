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
            ResourceCache cache = CacheFactory.Create();
            int state = ConstantSource2.Next(ResourceTables.GetIntAt(326));
            while (true)
            {
                switch ((state ^ ResourceTables.GetIntAt(394)) - ResourceTables.GetIntAt(409))
                {
                    case 0:
                        loader = (LicenseLoader)ServiceLocator.Resolve(ServiceCache.Instance, TypeHandleHelper.ToType(typeof(LicenseLoader).TypeHandle));
                        state = ResourceTables.GetIntAt(129);
                        break;
                    case 1:
                        if (loader == null)
                        {
                            CacheNameWriter.Write(cache, ResolverNameReader.Read(this));
                            return CacheLicenseLoader.Load(cache, name, type, instance);
                        }
                        state = ResourceTables.GetIntAt(62);
                        break;
                    case 2:
                        CacheContextWriter.Write(cache, context);
                        state = Digits.Next(ResourceTables.GetIntAt(273));
                        break;
                    case 3:
                        return CachedLicenseLoader.Load(this, cache, loader, name, type, instance);
                    default:
                        state = ConstantSource2.Next(ResourceTables.GetIntAt(326));
                        break;
                }
            }
        }

        /// <summary>
        /// The cache name combines the resolver name with the loader's key, so each loader and name
        /// pair is looked up separately. Only a non-null license is stored back.
        /// </summary>
        internal License3 LoadCached(ResourceCache cache, LicenseLoader loader, string name, Type type, object instance)
        {
            string key = LoaderKeyBuilder.Build(loader, name);
            CacheNameWriter.Write(cache, NameCombiner.Combine(ResolverNameReader.Read(this), key));
            try
            {
                License3 license = CacheLicenseLoader.Load(cache, name, type, instance);
                if (license != null)
                {
                    LoaderStore.Store(loader, key, license);
                }
                return license;
            }
            catch (Exception exception)
            {
                // The loader is told about the failure before the exception is rethrown. A bare
                // throw keeps the original stack trace.
                LoaderFailure.Report(loader, key, exception);
                throw;
            }
        }
    }
}

/*
 * Answers whether a type is licensed and hands out or disposes the licence, delegating most checks
 * to LicenseLookup.tzd with a flag that picks throwing or quiet failure. ValidateRecursive checks
 * a type itself: it finds the type's provider through two lock-guarded, lazily created
 * dictionaries, asks it for a licence, then repeats for each base type. Methods that only answer
 * yes or no dispose the licence at once, while RequireLicense and TryGetLicense hand it to the
 * caller.
 */
using System;
using System.Collections.Generic;

namespace App.Storage
{
    internal sealed class LicenseCache
    {
        /// <summary>
        /// Maps each provider's runtime type to its one instance, so every licensed type naming
        /// that provider class shares it.
        /// </summary>
        private static volatile Dictionary<Type, object> providersByInstanceType;

        /// <summary>
        /// Maps a licensed type to its provider; StoreProvider fills both maps together.
        /// </summary>
        private static volatile Dictionary<Type, LicenseProviderBase2> providersByType;

        /// <summary>
        /// Guards creation, reads and writes of both dictionaries.
        /// </summary>
        private static object syncRoot = new object();

        public static LicenseContext2 CurrentContext
        {
            // Looked up again on every read; nothing is cached here.
            get { return ContextSource.tyz(ServiceCache.Instance); }
        }

        public static void CacheProvider(Type type, LicenseProviderBase2 provider)
        {
            ProviderStore.tzb(type, provider);
        }

        public static void EnsureLicensed(Type type)
        {
            License3 license = null;
            if (!LicenseLookup.tzd(type, null, true, ref license))
            {
                throw NotLicensedExceptions.tzf(type);
            }
            // Only the yes/no answer is wanted, so a licence that holds resources is released at
            // once.
            var disposable = (object)license as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        public static License3 RequireLicense(Type type, object instance)
        {
            License3 license = null;
            if (!LicenseLookup.tzd(type, instance, true, ref license))
            {
                throw LicenseFailureFactory.tzh(type, instance);
            }
            // The licence is returned undisposed; disposing it is the caller's job.
            return license;
        }

        public static bool IsLicensedType(Type type)
        {
            License3 license = null;
            // Passes false where EnsureLicensed passes true, and returns the result instead of
            // throwing.
            var result = LicenseLookup.tzd(type, null, false, ref license);
            var disposable = (object)license as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
            return result;
        }

        public static bool HasLicense(Type type)
        {
            License3 license = null;
            var result = LicenseLookup.tzd(type, null, false, ref license);
            var disposable = (object)license as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
            return result;
        }

        public static bool TryGetLicense(Type type, object instance, out License3 license)
        {
            license = null;
            return LicenseLookup.tzd(type, instance, false, ref license);
        }

        internal static bool ResolveLicense(Type type, object instance, bool allowExceptions, out License3 license)
        {
            license = null;
            // Goes to LicenseResolver.tzl instead of LicenseLookup, using the context from
            // LicenseEnvironment.tzj.
            return LicenseResolver.tzl(LicenseEnvironment.tzj(), type, instance, allowExceptions, ref license);
        }

        // cache helpers
        private static LicenseProviderBase2 GetInstanceProvider(Type type)
        {
            lock (syncRoot)
            {
                // Either map stays null until the first StoreProvider, so a lookup before then
                // just returns null.
                if (providersByInstanceType != null)
                {
                    object provider;
                    if (providersByInstanceType.TryGetValue(type, out provider))
                    {
                        return (LicenseProviderBase2)provider;
                    }
                }
            }
            return null;
        }

        internal static void StoreProvider(Type type, LicenseProviderBase2 provider)
        {
            lock (syncRoot)
            {
                if (providersByType == null)
                {
                    providersByType = new Dictionary<Type, LicenseProviderBase2>();
                }
                var providers = providersByType;
                // A null provider is stored too, but GetProvider returns null for it just as for a
                // missing key.
                providers[type] = provider;
                if (provider != null)
                {
                    if (providersByInstanceType == null)
                    {
                        providersByInstanceType = new Dictionary<Type, object>();
                    }
                    providersByInstanceType[provider.GetType()] = provider;
                }
            }
        }

        private static LicenseProviderBase2 GetProvider(Type type)
        {
            lock (syncRoot)
            {
                if (providersByType != null)
                {
                    LicenseProviderBase2 provider;
                    if (providersByType.TryGetValue(type, out provider))
                    {
                        return provider;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The type's provider (named by its LicenseProviderAttribute, one shared instance per
        /// provider type) must give a licence, and so must each base type that names one. A type
        /// without a provider needs no licence.
        /// </summary>
        internal static bool ValidateRecursive(LicenseContext2 context, Type type, object instance, bool allowExceptions, out License3 license)
        {
            license = null;
            LicenseProviderBase2 provider = GetProvider(type);
            if (provider == null)
            {
                // inherit is false, so only this type's own attribute counts; base types are
                // checked by the recursion below.
                var attribute = (System.ComponentModel.LicenseProviderAttribute)Attribute.GetCustomAttribute(type, typeof(System.ComponentModel.LicenseProviderAttribute), false);
                Type providerType = attribute != null ? attribute.LicenseProvider : null;
                if (providerType != null)
                {
                    // Reuses the shared instance of the provider class if one exists; otherwise
                    // Activator builds one with its public parameterless constructor.
                    provider = GetInstanceProvider(providerType) ?? (LicenseProviderBase2)Activator.CreateInstance(providerType);
                    StoreProvider(type, provider);
                }
            }
            if (provider != null)
            {
                try
                {
                    license = provider.GetLicense(context, type, instance);
                }
                catch (Exception) when (!allowExceptions)
                {
                    // Without allowExceptions a failing provider counts as no licence.
                    license = null;
                }
                // With allowExceptions the provider's exception has already passed up unchanged,
                // and a null licence throws LicenseException here; the quiet path returns false
                // instead.
                if (license == null)
                {
                    if (allowExceptions)
                    {
                        throw new System.ComponentModel.LicenseException(type, instance);
                    }
                    return false;
                }
            }
            // Each base type up to but not including object is checked with a null instance. For C
            // : B : A where only B names a provider, B's provider must return a licence, and C's
            // result is true with license null.
            Type baseType = type.BaseType;
            if (baseType != null && baseType != typeof(object))
            {
                License3 baseLicense;
                bool valid = ValidateRecursive(context, baseType, null, allowExceptions, out baseLicense);
                (baseLicense as IDisposable)?.Dispose();
                // A base licence is disposed at once, so only this type's own licence reaches the
                // caller; if a base fails, that licence is disposed too and the result is false.
                if (!valid)
                {
                    (license as IDisposable)?.Dispose();
                    license = null;
                    return false;
                }
            }
            return true;
        }
    }
}

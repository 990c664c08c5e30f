/*
 * Resolves a provider for a type from a BindToAttribute declared on that type, caches the outcome
 * per type, and asks that provider to create an Observable. ResolveObject checks the per-type
 * cache first, and a type cached with a null provider is not examined again. Otherwise it reads
 * the attribute and reuses a provider already created for the same provider type, or creates a new
 * one with Activator.CreateInstance. It then records the result through CacheProvider, which
 * lazily creates both static dictionaries on first write.
 */
using System;
using System.Collections.Generic;

namespace App.Storage
{
    internal sealed class TypeCache
    {
        /// <summary>
        /// Maps a target type to its provider, or to null when none was found, so a failed lookup
        /// is remembered.
        /// </summary>
        private static Dictionary<Type, object> providersByType;
        /// <summary>
        /// Maps a provider's runtime type to its instance so target types bound to the same
        /// provider type share one object.
        /// </summary>
        private static Dictionary<Type, ProviderBase> providersByProviderType;

        private static ProviderBase GetCachedProvider(Type type)
        {
            if (providersByType != null)
            {
                object provider;
                // TryGetValue leaves provider null when the key is absent, so a missing entry and
                // a cached null both return null; IsCached tells them apart.
                providersByType.TryGetValue(type, out provider);
                return (ProviderBase)provider;
            }
            return null;
        }

        private static bool IsCached(Type type)
        {
            if (providersByType != null)
            {
                return providersByType.ContainsKey(type);
            }
            return false;
        }

        private static ProviderBase GetSharedProvider(Type providerType)
        {
            if (providersByProviderType != null)
            {
                ProviderBase provider;
                providersByProviderType.TryGetValue(providerType, out provider);
                return provider;
            }
            return null;
        }

        private static void CacheProvider(Type type, ProviderBase provider)
        {
            if (providersByType == null)
            {
                providersByType = new Dictionary<Type, object>();
            }
            // Stored even when provider is null, which marks the type as already resolved with no
            // provider.
            providersByType[type] = provider;
            if (provider == null)
            {
                return;
            }
            if (providersByProviderType == null)
            {
                providersByProviderType = new Dictionary<Type, ProviderBase>();
            }
            // Keyed by the instance's runtime type, while lookups use the attribute's
            // ResolvedType; a shared instance is found when these are the same type.
            providersByProviderType[provider.GetType()] = provider;
        }

        public static Observable ResolveObject(string name, LicenseContext2 context, Type type, object instance)
        {
            ProviderBase provider = GetCachedProvider(type);
            if (provider == null)
            {
                // The type was already checked and found to have no provider, so the attribute is
                // not read again.
                if (IsCached(type))
                {
                    return null;
                }
                // Passing false ignores inherited attributes, so only an attribute declared on the
                // type itself counts.
                BindToAttribute attribute = (BindToAttribute)Attribute.GetCustomAttribute(type, typeof(BindToAttribute), false);
                if (attribute != null)
                {
                    Type providerType = attribute.ResolvedType;
                    provider = GetSharedProvider(providerType);
                    // ResolvedType is null when the attribute holds neither a type nor a
                    // resolvable name; provider then stays null and that null is cached.
                    if (provider == null && providerType != null)
                    {
                        // The cast throws InvalidCastException if the created object is not a
                        // ProviderBase.
                        provider = (ProviderBase)Activator.CreateInstance(providerType);
                    }
                }
                CacheProvider(type, provider);
            }
            if (provider != null)
            {
                return provider.CreateObject(name, type, instance);
            }
            return null;
        }

        public TypeCache() { }
    }

    internal abstract class ProviderBase
    {
        public abstract Observable CreateObject(string name, Type type, object instance);
        protected ProviderBase() : base() { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class BindToAttribute : Attribute
    {
        private Type boundType;
        private string boundName;

        public Type ResolvedType
        {
            get
            {
                // A Type given to the constructor wins; otherwise the name is resolved again on
                // each read and yields null if it can't be found.
                if (boundType == null && boundName != null)
                {
                    return Type.GetType(boundName);
                }
                return boundType;
            }
        }

        public Type BoundType { get { return boundType; } }

        public string BoundName { get { return boundName; } }

        public BindToAttribute() : base() { }

        public BindToAttribute(Type type) : base() { boundType = type; }

        public BindToAttribute(string typeName) : base() { boundName = typeName; }

        public override bool Equals(object obj)
        {
            BindToAttribute other = obj as BindToAttribute;
            if (other == null)
            {
                return false;
            }
            Type otherType = other.ResolvedType;
            // Reference equality also covers both sides being null, so two attributes with no
            // resolvable type compare equal.
            if (otherType == this.ResolvedType)
            {
                return true;
            }
            if (otherType != null && otherType.Equals(this.ResolvedType))
            {
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}

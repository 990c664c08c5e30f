/*
 * Resolves attributes, values, elements and documents by key for a named scope. Each lookup asks
 * the LicenseSource first and falls back to ManifestResolver's shared lookups when the source is
 * null or returns null. Three of the four lookups register this resolver on the result they
 * return. HandleNotification forwards notifications to the LicenseLoader service with the scope
 * name appended, gated by the flag that Activate and Deactivate toggle.
 */
using System.Collections.Generic;

namespace App.Storage
{
    internal sealed class ScopeResolver : ManifestResolver, Entry
    {
        /// <summary>
        /// May be null, in which case every lookup goes straight to the shared fallback.
        /// </summary>
        private LicenseSource context;
        private string name;
        /// <summary>
        /// Starts false, so notifications are forwarded until Activate is called.
        /// </summary>
        private bool activated;

        public string Name
        {
            get { return name; }
        }

        public ScopeResolver(LicenseSource context, string name)
        {
            this.context = context;
            this.name = name;
        }

        public override Document ResolveAttribute(string key)
        {
            // Read once into a local so the null check and the call use the same reference.
            LicenseSource source = context;
            Document result = null;
            if (source != null)
            {
                result = source.ResolveAttribute(key);
            }
            if (result == null)
            {
                result = ManifestResolver.SharedAttribute(key);
            }
            // Registers this resolver on the result, whether it came from the context or the
            // shared lookup, and is skipped when both return null.
            result?.AddEntry(this);
            return result;
        }

        public override Folder ResolveValue(string key)
        {
            LicenseSource source = context;
            Folder result = null;
            if (source != null)
            {
                result = source.ResolveValue(key);
            }
            if (result == null)
            {
                result = ManifestResolver.SharedValue(key);
            }
            result?.AddEntry(this);
            return result;
        }

        public override Observable ResolveFallbackElement(string key)
        {
            LicenseSource source = context;
            Observable result = null;
            if (source != null)
            {
                result = source.ResolveFallbackElement(key);
            }
            if (result == null)
            {
                result = ManifestResolver.SharedElement(key);
            }
            if (result != null)
            {
                result.AddListener(this);
            }
            return result;
        }

        public override AsymmetricKey ResolveFallbackDocument(string key)
        {
            LicenseSource source = context;
            AsymmetricKey result = null;
            if (source != null)
            {
                result = source.ResolveFallbackDocument(key);
            }
            // Unlike the other three lookups, a document result is returned without registering
            // this resolver.
            if (result != null)
            {
                return result;
            }
            return ManifestResolver.SharedDocument(key);
        }

        public void Activate()
        {
            activated = true;
        }

        public void Deactivate()
        {
            activated = false;
        }

        public void HandleNotification(ChangeArgs e, params object[] o)
        {
            // An activated scope ignores notifications, and only a deactivated one forwards them.
            if (activated)
            {
                return;
            }
            LicenseLoader loader = (LicenseLoader)ServiceCache.Instance.GetService(System.Type.GetTypeFromHandle(typeof(LicenseLoader).TypeHandle));
            if (loader == null)
            {
                // Without a registered LicenseLoader the notification is dropped.
                return;
            }
            List<object> args = new List<object>(o);
            // Name becomes the last argument, so arguments (a, b) reach the loader as (a, b,
            // Name).
            args.Add(Name);
            loader.HandleNotification(e, args.ToArray());
        }
    }
}

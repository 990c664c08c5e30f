/*
 * Resolves a named, signed license record into the first item that passes checks against a
 * context. Resolve loads a BinaryRecord through a ServiceBinding, picks a key (the Fallback
 * property first, else the record's own key), verifies the record's signature, applies the key,
 * then tries each item the filter keeps for the requested type against Store. ServiceBinding sends
 * lookups for elements and keys first to Provider and then to the StateChanged or ErrorRaised
 * events, whose handlers can supply the value. TryResolve wraps Resolve and reports only success
 * or failure.
 */
namespace App.Storage
{
    using System;
    using System.Collections.Generic;

    internal class ServiceContainer : IResourceHost, IBinarySerializable
    {
        private LicenseSource provider;
        private AsymmetricKey fallback;
        private LicenseContext2 store;

        public event EventHandler<MessageEventArgs> StateChanged;

        protected virtual void OnStateChanged(MessageEventArgs e)
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // handler list even if a subscriber detaches between them.
            EventHandler<MessageEventArgs> handler = this.StateChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        internal void RaiseStateChanged(MessageEventArgs e)
        {
            this.OnStateChanged(e);
        }

        public event EventHandler<ChangedEventArgs> ErrorRaised;

        protected virtual void OnErrorRaised(ChangedEventArgs e)
        {
            EventHandler<ChangedEventArgs> handler = this.ErrorRaised;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        internal void RaiseErrorRaised(ChangedEventArgs e)
        {
            this.OnErrorRaised(e);
        }

        public LicenseSource Provider
        {
            get
            {
                return this.provider;
            }
            set
            {
                this.provider = value;
            }
        }

        public AsymmetricKey Fallback
        {
            get
            {
                return this.fallback;
            }
            set
            {
                this.fallback = value;
            }
        }

        public LicenseContext2 Store
        {
            get
            {
                // The shared ServiceCache context is fetched lazily and cached. Assigning null
                // resets the field, so the next read fetches the shared context again.
                return this.store ?? (this.store = ServiceCache.Instance.Context);
            }
            set
            {
                this.store = value;
            }
        }

        /// <summary>
        /// Every exception from Resolve, including the null-name check, becomes false, so the
        /// failure reason is lost; call Resolve to get it.
        /// </summary>
        public bool TryResolve(string name, Type type = null, object state = null)
        {
            try
            {
                return Resolve(name, type, state) != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public License4 Resolve(string name, Type type = null, object state = null)
        {
            if (name == null)
            {
                throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.Get(7923), ResourceTables.GetIntAt(253)));
            }
            // The binding is the ManifestResolver whose fallback methods below consult this
            // container's Provider and then its events, carrying type and state with it.
            BinaryRecord record = new BinaryRecord(new ServiceBinding(this, type, state));
            record.Load(name);
            // An explicitly set Fallback key takes precedence over the key carried in the record;
            // with neither available, the Cancelled result is thrown.
            AsymmetricKey key = Fallback;
            if (key == null)
            {
                key = record.Key;
            }
            if (key == null)
            {
                throw ResultCatalog.Cancelled.Unwrap(null);
            }
            // The record's key, which may be null, is stored in the backing field, so a later
            // Resolve on this container verifies with it ahead of that record's own key.
            this.fallback = record.Key;
            // The data must match its signature under the chosen key before any item is tried; a
            // mismatch throws the Timeout result.
            if (!key.Verify(record.Data, record.Signature))
            {
                throw ResultCatalog.Timeout.Unwrap(null);
            }
            LicenseResolver2.ApplyLicenseBlob(key, type);
            LicenseContext2 context = Store;
            List<OperationResult> failures = new List<OperationResult>();
            // Items are tried in filter order, and the first with an OK result from ResolveSafely
            // is returned at once. The finally block disposes the enumerator on that early return
            // as well.
            IEnumerator<License3> enumerator = FilteredSequence.Filter(record.Items, type).GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    License4 license = (License4)enumerator.Current;
                    OperationResult result = LicenseResolver2.ResolveSafely(license, context, type, state);
                    if (result.IsOk())
                    {
                        return license;
                    }
                    failures.Add(result);
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    enumerator.Dispose();
                }
            }
            // One failure is rethrown as is, and several are merged by CombineErrors; for example,
            // items A and B both failing give one combined error. Zero failures means the filter
            // kept no items, which yields Failed.
            if (failures.Count == 1)
            {
                throw failures[0].Unwrap(null);
            }
            if (failures.Count > 1)
            {
                throw LicenseResolver2.CombineErrors(failures);
            }
            throw ResultCatalog.Failed.Unwrap(null);
        }

        /// <summary>
        /// Holds the container plus the caller's type and state. Both overrides ask Provider first
        /// and raise an event only when Provider is null or returns null.
        /// </summary>
        internal sealed class ServiceBinding : ManifestResolver
        {
            private ServiceContainer container;
            private Type type;
            private object state;

            public ServiceBinding(ServiceContainer container, Type type, object state)
            {
                if (container == null)
                {
                    throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.Get(23758), ResourceTables.GetIntAt(906)));
                }
                this.container = container;
                this.type = type;
                this.state = state;
            }

            public override Observable ResolveFallbackElement(string name)
            {
                Observable result = null;
                LicenseSource source = container.Provider;
                if (source != null)
                {
                    result = source.ResolveFallbackElement(name);
                }
                if (result != null)
                {
                    return result;
                }
                // StateChanged handlers may set Payload on the args; with no subscribers or no
                // handler setting it, the returned value is whatever the new args already held.
                MessageEventArgs args = new MessageEventArgs(name);
                container.RaiseStateChanged(args);
                return args.Payload;
            }

            public override AsymmetricKey ResolveFallbackDocument(string name)
            {
                AsymmetricKey result = null;
                LicenseSource source = container.Provider;
                if (source != null)
                {
                    result = source.ResolveFallbackDocument(name);
                }
                if (result != null)
                {
                    return result;
                }
                // Same fallback as ResolveFallbackElement, but through the error notification.
                ChangedEventArgs args = new ChangedEventArgs(name);
                // With no ErrorRaised subscribers, the result is whatever Result the new args
                // already carry.
                container.RaiseErrorRaised(args);
                return args.Result;
            }
        }
    }
}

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
            // Copying to a local first means an unsubscribe between the null test and the call
            // cannot cause a null dereference.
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
                // Created on first read when unset; assigning null makes the next read create a
                // new one.
                return this.store ?? (this.store = ContextSource.Create(ServiceCache.Instance));
            }
            set
            {
                this.store = value;
            }
        }

        /// <summary>
        /// Any exception is turned into false; true only when resolution returns a non-null result.
        /// </summary>
        public bool TryResolve(string name, Type type = null, object state = null)
        {
            try
            {
                return SingletonHolder358.Invoke(this, name, type, state) != null;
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
                throw ExceptionFactory.Create(StringResolver.Resolve(ConstantsHelper.Get(7923), ResourceTables.GetIntAt(253)));
            }
            BinaryRecord record = SingletonHolder360.Invoke(SingletonHolder359.Invoke(this, type, state));
            SingletonHolder361.Invoke(record, name);
            // The container's own key takes precedence; the record's key is used only when none
            // comes from here.
            AsymmetricKey key = SingletonHolder362.Invoke(this);
            if (key == null)
            {
                key = SingletonHolder363.Invoke(record);
            }
            if (key == null)
            {
                throw SingletonHolder364.Invoke(ResultCatalog.Cancelled, null);
            }
            // Fallback is overwritten with the record's key on every call that gets this far, even
            // when a different key was used.
            this.fallback = SingletonHolder363.Invoke(record);
            // The record must verify against the chosen key before any candidate is tried.
            if (!SingletonHolder368.Invoke(key, SingletonHolder366.Invoke(record), SingletonHolder367.Invoke(record)))
            {
                throw SingletonHolder364.Invoke(ResultCatalog.Timeout, null);
            }
            SingletonHolder365.Invoke(key, type);
            LicenseContext2 context = SingletonHolder369.Invoke(this);
            List<OperationResult> failures = new List<OperationResult>();
            // Candidates are tried in order and the first one that passes is returned; the rest
            // are not checked.
            IEnumerator<License3> enumerator = SingletonHolder373.Invoke(SingletonHolder372.Invoke(SingletonHolder371.Invoke(record), type));
            try
            {
                while (enumerator.MoveNext())
                {
                    // The cast throws if a candidate is not a License4.
                    License4 license = (License4)enumerator.Current;
                    OperationResult result = SingletonHolder375.Invoke(license, context, type, state);
                    if (SingletonHolder376.Invoke(result))
                    {
                        return license;
                    }
                    failures.Add(result);
                }
            }
            finally
            {
                // Disposal runs on every exit, including the early return of a passing license.
                if (enumerator != null)
                {
                    enumerator.Dispose();
                }
            }
            // One failure is thrown as is, several are thrown together, and no candidates at all
            // give Failed.
            if (failures.Count == 1)
            {
                throw SingletonHolder364.Invoke(failures[0], null);
            }
            if (failures.Count > 1)
            {
                throw SingletonHolder380.Invoke(failures);
            }
            throw SingletonHolder364.Invoke(ResultCatalog.Failed, null);
        }

        internal sealed class ServiceBinding : ManifestResolver
        {
            private ServiceContainer container;
            private Type type;
            private object state;

            public ServiceBinding(ServiceContainer container, Type type, object state)
            {
                if (container == null)
                {
                    throw ExceptionFactory.Create(StringResolver.Resolve(ConstantsHelper.Get(23758), ResourceTables.GetIntAt(906)));
                }
                this.container = container;
                // Type and state may be null; only the container is required.
                this.type = type;
                this.state = state;
            }

            public override Observable ResolveFallbackElement(string name)
            {
                Observable result = null;
                LicenseSource source = SingletonHolder381.Invoke(this.container);
                if (source != null)
                {
                    result = SingletonHolder103.Invoke(source, name);
                }
                // Reached with null when there is no provider or the provider has nothing for this
                // name.
                if (result != null)
                {
                    return result;
                }
                // The container is notified with the name, and whatever the args hold afterwards
                // is returned, so a handler can supply the value.
                MessageEventArgs args = SingletonHolder382.Invoke(name);
                SingletonHolder383.Invoke(this.container, args);
                return SingletonHolder384.Invoke(args);
            }

            public override AsymmetricKey ResolveFallbackDocument(string name)
            {
                AsymmetricKey result = null;
                LicenseSource source = SingletonHolder381.Invoke(this.container);
                if (source != null)
                {
                    result = SingletonHolder106.Invoke(source, name);
                }
                if (result != null)
                {
                    return result;
                }
                // Same fallback as ResolveFallbackElement, but through the error notification.
                ChangedEventArgs args = SingletonHolder385.Invoke(name);
                SingletonHolder386.Invoke(this.container, args);
                return SingletonHolder387.Invoke(args);
            }
        }
    }
}

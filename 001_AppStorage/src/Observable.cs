using System;
using System.Collections.Generic;
using System.IO;

namespace App.Storage
{
    /// <summary>
    /// Base for components that carry a timestamp and a list of listeners. The list is created in
    /// the constructor, so it is not null for any instance built through it.
    /// </summary>
    internal abstract class Observable : ChangeArgs
    {
        private string label;

        private DateTime? timestamp;

        private List<Entry> listeners;

        public abstract string Name { get; }

        public virtual IEnumerable<Entry> Listeners
        {
            get
            {
                return listeners;
            }
        }

        public virtual string Label
        {
            get
            {
                return label;
            }
            set
            {
                label = value;
            }
        }

        /// <summary>
        /// Reading the timestamp is not side-effect free. It raises a notification carrying this
        /// item's key and a resolved string before the value is returned.
        /// </summary>
        public virtual DateTime? Timestamp
        {
            get
            {
                Observable self = this;
                object[] args = new object[ResourceTables.GetIntAt(4)];
                args[0] = InstanceHolder431.Read(this);
                args[1] = StringResolver.Resolve(ConstantsHelper.Lookup(47604), ResourceTables.GetIntAt(1187));
                SingletonHolder345.Raise(self, args);
                return timestamp;
            }
            set
            {
                timestamp = value;
            }
        }

        protected Observable()
        {
            listeners = ListenerListFactory.Create();
        }

        /// <summary>
        /// Returns 0 when no timestamp is set, when nothing is flagged, or when the store cannot be
        /// read. In those cases an IOException is treated as no finding, while other exceptions
        /// propagate.
        /// </summary>
        public virtual CandidateSet Resolve(LicenseContext2 context, Type type, object instance)
        {
            if (!InstanceHolder513.HasValue(ref timestamp))
            {
                return (CandidateSet)0;
            }
            ReportService service = (ReportService)ValueFallback.Resolve(context, TypeHandleHelper.ToType(typeof(ReportService).TypeHandle));
            string source = string.Empty;
            if (service != null)
            {
                source = InstanceHolder345.Read(service);
            }
            string path = Formatter.Format(source, InstanceHolder431.Read(this), InstanceHolder430.Read(this));
            // A null path becomes empty text, so Open is never called with null.
            if (path == null)
            {
                path = string.Empty;
            }
            try
            {
                EncryptedStore store = SingletonHolder418.Open(path);
                if (SingletonHolder315.Read(context) != null && SingletonHolder419.Check(SingletonHolder315.Read(context)))
                {
                    ReportService current = (ReportService)ValueFallback.Resolve(context, TypeHandleHelper.ToType(typeof(ReportService).TypeHandle));
                    if (current != null && InstanceHolder391.Check(current))
                    {
                        return (CandidateSet)ResourceTables.GetIntAt(4);
                    }
                }
                // Compares this object's timestamp against the one saved in the store. A positive
                // check yields the same flagged value as the context check above.
                if (DateOrderChecker.Check(InstanceHolder522.GetValue(ref timestamp), StoreTimestamp.Read(store)))
                {
                    return (CandidateSet)ResourceTables.GetIntAt(4);
                }
            }
            catch (IOException)
            {
            }
            return (CandidateSet)0;
        }

        /// <summary>
        /// Settings a limit writes along with itself (XmlStore). A limit that has none returns
        /// null; one that is a ConfigObject itself is written as such.
        /// </summary>
        public virtual ConfigObject GetConfig()
        {
            return null;
        }

        public virtual void AddListener(Entry listener)
        {
            // Null listeners are rejected on both add and remove. Notify therefore never receives
            // a null entry through these methods.
            if (listener == null)
            {
                throw ExceptionFactory.Create(StringResolver.Resolve(ConstantsHelper.Lookup(47637), ResourceTables.GetIntAt(1188)));
            }
            ListenerListAdd.Apply(listeners, listener);
        }

        public virtual void RemoveListener(Entry listener)
        {
            if (listener == null)
            {
                throw ExceptionFactory.Create(StringResolver.Resolve(ConstantsHelper.Lookup(47637), ResourceTables.GetIntAt(1188)));
            }
            ListenerListRemove.Apply(listeners, listener);
        }

        /// <summary>
        /// Listeners are called in the order they were added. Adding or removing one from inside a
        /// callback changes the list and makes the enumerator throw.
        /// </summary>
        public virtual void Notify(params object[] args)
        {
            List<Entry>.Enumerator enumerator = ListenerListEnumerator.Begin(listeners);
            try
            {
                while (ListenerEnumeratorMove.Next(ref enumerator))
                {
                    Entry listener = ListenerEnumeratorCurrent.Get(ref enumerator);
                    SingletonHolder111.Invoke(listener, this, args);
                }
            }
            finally
            {
                enumerator.Dispose();
            }
        }
    }
}

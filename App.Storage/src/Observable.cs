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
                args[0] = Name;
                args[1] = StringResolver.Resolve(ConstantsHelper.Lookup(47604), ResourceTables.GetIntAt(1187));
                self.Notify(args);
                return timestamp;
            }
            set
            {
                timestamp = value;
            }
        }

        protected Observable()
        {
            listeners = new List<Entry>();
        }

        /// <summary>
        /// Returns 0 when no timestamp is set, when nothing is flagged, or when the store cannot be
        /// read. In those cases an IOException is treated as no finding, while other exceptions
        /// propagate.
        /// </summary>
        public virtual CandidateSet Resolve(LicenseContext2 context, Type type, object instance)
        {
            if (!timestamp.HasValue)
            {
                return (CandidateSet)0;
            }
            ReportService service = (ReportService)context.ResolveValue(Type.GetTypeFromHandle(typeof(ReportService).TypeHandle));
            string source = string.Empty;
            if (service != null)
            {
                source = service.StorePath;
            }
            string path = string.Concat(source, Name, Label);
            // A null path becomes empty text, so Open is never called with null.
            if (path == null)
            {
                path = string.Empty;
            }
            try
            {
                EncryptedStore store = new EncryptedStore(path);
                if (context.ResolveValue(typeof(ReportService)) != null && (context.ResolveValue(typeof(ReportService)) is ReportService))
                {
                    ReportService current = (ReportService)context.ResolveValue(Type.GetTypeFromHandle(typeof(ReportService).TypeHandle));
                    if (current != null && current.Revoked)
                    {
                        return (CandidateSet)ResourceTables.GetIntAt(4);
                    }
                }
                // Compares this object's timestamp against the one saved in the store. A positive
                // check yields the same flagged value as the context check above.
                if (timestamp.Value < store.Modified)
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
                throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.Lookup(47637), ResourceTables.GetIntAt(1188)));
            }
            listeners.Add(listener);
        }

        public virtual void RemoveListener(Entry listener)
        {
            if (listener == null)
            {
                throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.Lookup(47637), ResourceTables.GetIntAt(1188)));
            }
            listeners.Remove(listener);
        }

        /// <summary>
        /// Listeners are called in the order they were added. Adding or removing one from inside a
        /// callback changes the list and makes the enumerator throw.
        /// </summary>
        public virtual void Notify(params object[] args)
        {
            List<Entry>.Enumerator enumerator = listeners.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    Entry listener = enumerator.Current;
                    listener.HandleNotification(this, args);
                }
            }
            finally
            {
                enumerator.Dispose();
            }
        }
    }
}

/*
 * Maps types to cached name keys under a lock, records when each key was stored, and resolves
 * service values from the shared ServiceCache first and then along the Parent chain. StoreName
 * fills the key and timestamp tables that ResolveName and IsCacheStale read, and Storage supplies
 * the refresh interval that decides staleness.
 */
using System;

namespace App.Storage
{
  internal abstract partial class CacheProviderBase : LicenseContext2, ICacheNameResolver
  {
    private LicenseContext2 _parent;

    private object _syncRoot = new object();

    private System.Collections.Generic.Dictionary<Type, string> _keys = new System.Collections.Generic.Dictionary<Type, string>();

    private System.Collections.Generic.Dictionary<Type, DateTime> _trackings = new System.Collections.Generic.Dictionary<Type, DateTime>();

    private ILicenseFactory _storage;

    public LicenseContext2 Parent { get => _parent; set => _parent = value; }

    public ILicenseFactory Storage { get => _storage; set => _storage = value; }

    public abstract string ProviderName { get; }

    /// <summary>
    /// Returns null when IdentifyType rejects the type or when no key has been stored for it.
    /// </summary>
    public virtual string ResolveName(Type type)
    {
      if (type == null)
        throw new ArgumentNullException("type");

      lock (_syncRoot)
      {
        if (this.IdentifyType(type))
        {
          if (_keys.TryGetValue(type, out string key))
            return key;
        }
      }

      return null;
    }

    public virtual void StoreName(Type type, string key)
    {
      if (type == null)
        throw new ArgumentNullException("type");

      lock (_syncRoot)
      {
        // The indexer overwrites any earlier key for the same type and restarts its timestamp.
        _keys[type] = key;
        _trackings[type] = DateTime.Now;
      }
    }

    public virtual object ResolveValue(Type type)
    {
      object value = ServiceCache.Instance.GetService(type);
      if (value != null)
        return value;

      LicenseContext2 parent = Parent;
      if (parent != null)
        return parent.ResolveValue(type);

      return null;
    }

    /// <summary>
    /// A type stored at time T with a five-minute RefreshInterval counts as stale once the clock
    /// passes T plus five minutes. A missing storage, a missing interval or an untracked type gives
    /// false.
    /// </summary>
    protected virtual bool IsCacheStale(Type type)
    {
      ILicenseFactory storage = Storage;
      if (storage == null)
        return false;

      TimeSpan? interval = storage.RefreshInterval;
      if (!interval.HasValue)
        return false;

      if (_trackings.TryGetValue(type, out DateTime tracked))
      {
        interval = storage.RefreshInterval;
        return tracked.Add(interval.Value) < DateTime.Now;
      }

      return false;
    }
  }
}

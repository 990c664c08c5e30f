using System;

namespace App.Storage
{
  internal abstract partial class CacheProviderBase
  {
    /// <summary>
    /// True when this provider keeps keys for the type; ResolveName answers only for those.
    /// </summary>
    protected abstract bool IdentifyType(Type type);
  }
}

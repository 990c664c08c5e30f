using System;
using System.ComponentModel;

namespace App.Storage
{
    /// <summary>
    /// A System.ComponentModel.LicenseContext seen as a LicenseContext2. Services the wrapped
    /// context lacks come from Parent, or from ServiceCache when there is none.
    /// </summary>
    internal sealed class ServiceContext : LicenseContext2
    {
        private readonly LicenseContext context;

        public ServiceContext(LicenseContext context)
        {
            if (context == null)
                throw new ArgumentNullException("context");
            this.context = context;
        }

        public LicenseContext2 Parent { get; set; }

        public string ResolveName(Type type)
        {
            return context.GetSavedLicenseKey(type, null);
        }

        public void StoreName(Type type, string key)
        {
            context.SetSavedLicenseKey(type, key);
        }

        public object ResolveValue(Type type)
        {
            return context.GetService(type) ?? (Parent != null ? Parent.ResolveValue(type) : ServiceCache.Instance.GetService(type));
        }
    }
}

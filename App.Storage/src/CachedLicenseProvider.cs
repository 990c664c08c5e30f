using System;

namespace App.Storage
{
    internal class CachedLicenseProvider : LicenseProviderBase
    {
        private LicenseResolver2 resolver;
        public CachedLicenseProvider()
        {
        }
        public override License3 GetLicense(LicenseContext2 context, Type type, object instance)
        {
            License3 license = null;
            try
            {
                string text = InstanceHolder091.GetSavedLicenseKey(context, type);
                bool flag;
                if (text != null)
                {
                    flag = false;
                }
                else
                {
                    flag = true;
                }
                if (!flag)
                {
                    license = CreateCachedInstanceCall.Invoke(this, text, context, type, instance);
                }
                bool flag2;
                if (license != null)
                {
                    flag2 = false;
                }
                else
                {
                    flag2 = true;
                }
                if (flag2)
                {
                    text = ResolveLicenseKeyCall.Invoke(this, type, instance);
                    bool flag3;
                    if (text != null)
                    {
                        flag3 = false;
                    }
                    else
                    {
                        flag3 = true;
                    }
                    if (!flag3)
                    {
                        license = CreateCachedInstanceCall.Invoke(this, text, context, type, instance);
                    }
                }
                bool flag4;
                if (license != null)
                {
                    flag4 = false;
                }
                else
                {
                    flag4 = true;
                }
                if (!flag4)
                {
                    InstanceHolder095.SaveLicenseKey(context, type, text);
                }
            }
            catch (Exception ex)
            {
                bool flag5;
                if (ex is CodedException)
                {
                    flag5 = false;
                }
                else
                {
                    flag5 = true;
                }
                if (!flag5)
                {
                    throw;
                }
                throw InstanceHolder096.CreateLicenseException(type, instance, ExceptionMessageBuilder.GetMessage(ex), ex);
            }
            return license;
        }
        protected internal virtual License3 CreateInstance(string licenseKey, LicenseContext2 context, Type type, object instance)
        {
            return InstanceHolder098.CreateLicense(GetResolverCall.Invoke(this, licenseKey), licenseKey, context, type, instance);
        }
        protected internal virtual string GetLicenseKey(Type type, object instance)
        {
            return SingletonHolder332.GetLicenseKey(SingletonHolder331.GetInstance(), TypeAssemblyHelper.GetAssembly(type));
        }
        internal string ResolveLicenseKey(Type type, object instance)
        {
            try
            {
                return GetLicenseKeyCall.Invoke(this, type, instance);
            }
            catch (Exception innerException)
            {
                throw SingletonHolder334.CreateException(StringResolver.Resolve(ConstantsHelper.GetEntry(23409), ResourceTables.GetIntAt(898)), innerException);
            }
        }
        internal LicenseResolver2 GetResolver(string licenseKey)
        {
            LicenseResolver2 current = this.resolver;
            bool flag;
            if (current != null)
            {
                flag = false;
            }
            else
            {
                flag = true;
            }
            if (flag)
            {
                this.resolver = InstanceHolder100.CreateResolver(licenseKey);
            }
            return this.resolver;
        }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;

namespace App.Storage
{
    internal class EmbeddedLicenseProvider2 : LicenseProviderBase
    {
        private LicenseSource source;
        private static string[] licenseKeys;
        private static string defaultLicenseFile;
        private static string defaultLicenseKey;
        public static string[] LicenseKeys
        {
            get
            {
                return EmbeddedLicenseProvider2.licenseKeys;
            }
            set
            {
                EmbeddedLicenseProvider2.licenseKeys = value;
            }
        }
        public static string DefaultLicenseFile
        {
            get
            {
                return EmbeddedLicenseProvider2.defaultLicenseFile;
            }
            set
            {
                EmbeddedLicenseProvider2.defaultLicenseFile = value;
            }
        }
        public static string DefaultLicenseKey
        {
            get
            {
                return EmbeddedLicenseProvider2.defaultLicenseKey;
            }
            set
            {
                EmbeddedLicenseProvider2.defaultLicenseKey = value;
            }
        }
        public LicenseSource Source
        {
            get
            {
                return this.source;
            }
            set
            {
                this.source = value;
            }
        }
        public EmbeddedLicenseProvider2()
        {
        }
        public EmbeddedLicenseProvider2(LicenseSource source)
        {
            bool flag;
            if (source != null)
            {
                flag = false;
            }
            else
            {
                flag = true;
            }
            if (flag)
            {
                throw ExceptionFactory.CreateArgumentNull(StringResolver.Resolve(ConstantsHelper.GetEntry(4998), ResourceTables.GetIntAt(478)));
            }
            this.source = source;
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
                    license = CreateInstanceCall.Invoke(this, text, context, type, instance);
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
                    Stream stream = OpenLicenseStreamCall.Invoke(this, context, type);
                    try
                    {
                        text = TextReaderFacade.ReadToEnd(InstanceHolder094.CreateReader(stream));
                    }
                    finally
                    {
                        bool flag3;
                        if (stream != null)
                        {
                            flag3 = false;
                        }
                        else
                        {
                            flag3 = true;
                        }
                        if (!flag3)
                        {
                            DisposeHelper.Dispose(stream);
                        }
                    }
                    bool flag4;
                    if (text != null)
                    {
                        flag4 = false;
                    }
                    else
                    {
                        flag4 = true;
                    }
                    if (!flag4)
                    {
                        license = CreateInstanceCall.Invoke(this, text, context, type, instance);
                    }
                }
                bool flag5;
                if (license != null)
                {
                    flag5 = false;
                }
                else
                {
                    flag5 = true;
                }
                if (!flag5)
                {
                    InstanceHolder095.SaveLicenseKey(context, type, text);
                }
            }
            catch (Exception ex)
            {
                bool flag6;
                if (ex is CodedException)
                {
                    flag6 = false;
                }
                else
                {
                    flag6 = true;
                }
                if (!flag6)
                {
                    throw;
                }
                throw InstanceHolder096.CreateLicenseException(type, instance, ExceptionMessageBuilder.GetMessage(ex), ex);
            }
            return license;
        }
        protected internal virtual License3 CreateInstance(string licenseKey, LicenseContext2 context, Type type, object instance)
        {
            LicenseResolver2 resolver = InstanceHolder100.CreateResolver(licenseKey);
            if (ProviderSourceCall.Invoke(this) != null)
            {
                InstanceHolder102.AttachSource(resolver, ProviderSourceCall.Invoke(this));
            }
            return InstanceHolder098.CreateLicense(resolver, licenseKey, context, type, instance);
        }
        internal Stream OpenLicenseStream(LicenseContext2 context, Type type)
        {
            Stream stream = InstanceHolder103.GetManifestResourceStream(TypeAssemblyHelper.GetAssembly(type), NameFormatter.Concat(TypeNameHelper.GetFullName(type), StringResolver.Resolve(ConstantsHelper.GetEntry(5036), ResourceTables.GetIntAt(479))));
            if (stream != null)
            {
                return stream;
            }
            string text = DefaultLicenseFileCall.Invoke();
            if (LicenseFileExistsCall.Invoke(this, text))
            {
                return FileStreamFactory.Open(text, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            string text2 = DefaultLicenseKeyCall.Invoke();
            if (text2 != null && !BoolConverter.IsNullOrEmpty(text2))
            {
                string path = InstanceHolder107.GetFullPath(text2);
                if (LicenseFileExistsCall.Invoke(this, path))
                {
                    return FileStreamFactory.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
            }
            AppDomainSetup setup = InstanceHolder109.GetSetupInformation(InstanceHolder108.GetCurrentDomain());
            if (setup != null && LicenseFileExistsCall.Invoke(this, InstanceHolder110.GetLicenseFile(setup)))
            {
                return FileStreamFactory.Open(InstanceHolder110.GetLicenseFile(setup), FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            List<string> list = ListPool.Create();
            if (LicenseKeysCall.Invoke() != null)
            {
                ListAppender2.AddRange(list, LicenseKeysCall.Invoke());
            }
            if (context != null)
            {
                ITypeResolutionService typeResolutionService = (ITypeResolutionService)ValueFallback.GetService(context, TypeHandleHelper.GetTypeFromHandle(typeof(ITypeResolutionService).TypeHandle));
                if (typeResolutionService != null)
                {
                    string text3 = InstanceHolder112.GetPathOfAssembly(typeResolutionService, AssemblyLocator.GetName(TypeAssemblyHelper.GetAssembly(type)));
                    if (text3 != null && LengthOf.Get(text3) > 0)
                    {
                        ListAddHelper.Add(list, DirectoryHelper.GetDirectoryName(text3));
                    }
                }
            }
            string text4 = InstanceHolder114.GetFullyQualifiedName(InstanceHolder113.GetModule(type));
            if (text4 != null)
            {
                string directory = DirectoryHelper.GetDirectoryName(text4);
                if (directory != null && LengthOf.Get(directory) > 0)
                {
                    ListAddHelper.Add(list, directory);
                }
            }
            Exception ex = null;
            string text5 = BytesResolver.GetSimpleName(AssemblyLocator.GetName(TypeAssemblyHelper.GetAssembly(type)));
            foreach (string current in list)
            {
                try
                {
                    string text6 = PathBuilder.Combine(current, text5);
                    for (int i = 0; i <= 1; i++)
                    {
                        if (i == 0)
                        {
                            text6 = NameFormatter.Concat(text6, StringResolver.Resolve(ConstantsHelper.GetEntry(5036), ResourceTables.GetIntAt(479)));
                        }
                        else
                        {
                            text6 = NameFormatter.Concat(text6, StringResolver.Resolve(ConstantsHelper.GetEntry(42325), ResourceTables.GetIntAt(1104)));
                        }
                        if (LicenseFileExistsCall.Invoke(this, text6))
                        {
                            return FileStreamFactory.Open(text6, FileMode.Open, FileAccess.Read, FileShare.Read);
                        }
                    }
                }
                catch (Exception ex2)
                {
                    ex = ex2;
                }
            }
            throw InstanceHolder115.CreateLicenseException(StringResolver.Resolve(ConstantsHelper.GetEntry(5119), ResourceTables.GetIntAt(485)), ex);
        }
        internal bool LicenseFileExists(string path)
        {
            if (BoolConverter.IsNullOrEmpty(path))
            {
                return false;
            }
            if (FileChecker.Exists(path))
            {
                return true;
            }
            return false;
        }
    }
}

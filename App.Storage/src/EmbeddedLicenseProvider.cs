using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Reflection;

namespace App.Storage
{
	internal class EmbeddedLicenseProvider : LicenseProviderBase2
	{
        private LicenseSource source;
        /// <summary>
        /// These settings are static, so every provider instance in the AppDomain shares them.
        /// </summary>
        private static string[] licenseKeys;
        private static string licenseKey;
        private static string licenseFile;
        
        public static string[] LicenseKeys
        {
            get
            {
                return licenseKeys;
            }
            set
            {
                licenseKeys = value;
            }
        }
        public static string LicenseKey
        {
            get
            {
                return licenseKey;
            }
            set
            {
                licenseKey = value;
            }
        }
        public static string LicenseFile
        {
            get
            {
                return licenseFile;
            }
            set
            {
                licenseFile = value;
            }
        }
        public LicenseSource Source
        {
            get
            {
                return source;
            }
            set
            {
                source = value;
            }
        }

        public event EventHandler<NoticeEventArgs> LicenseChanged;

        public EmbeddedLicenseProvider()
        {
        }
        public EmbeddedLicenseProvider(LicenseSource source)
        {
            if (source == null)
            {
                throw new InvalidOperationException("립㥬姮氰爲欴漶漸洺渼圾听㙀㥂搤ുॆ");
            }

            this.source = source;
        }
        public virtual License3 GetLicense(LicenseContext2 context, Type type, object instance)
        {
            License3 licenseResult = null;
            try
            {
                string licFileName = context.ResolveName(type);
                if (licFileName != null)
                {
                    licenseResult = this.CreateLicense(licFileName, context, type, instance);
                }

                if (licenseResult == null)
                {
                    // FindLicenseStream never returns null; when nothing is found it throws
                    // FileNotFoundException, which the catch below turns into a LicenseException.
                    using(Stream stream2 = this.FindLicenseStream(context, type))
                    {
	                    licFileName = new StreamReader(stream2).ReadToEnd();
	                }
	                if (licFileName != null)
	                {
	                    licenseResult = this.CreateLicense(licFileName, context, type, instance);
	                }
                }

                if (licenseResult != null)
                {
                    // Only text that produced a license is saved, so a rejected key is not cached
                    // and the search runs again next time.
                    context.StoreName(type, licFileName);
                }
                return licenseResult;
            }
            catch (Exception exc)
            {
                // CodedException passes through unchanged; every other failure is wrapped with the
                // component type and instance.
                if (exc is CodedException)
                {
                    throw;
                }
                throw new LicenseException(type, instance, ExceptionMessageBuilder.Build(exc), exc);
            }
        }
        protected virtual License3 CreateLicense(string key, LicenseContext2 context, Type type, object instance)
        {
            return this.ResolveLicense(key).ResolveLicense(key, context, type, instance);
        }
        protected virtual void FireLicenseChanged(NoticeEventArgs args)
        {
            // The handler is copied first so an unsubscribe between the check and the call cannot
            // leave it null.
            EventHandler<NoticeEventArgs> handler = this.LicenseChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        private LicenseResolver2 ResolveLicense(string key)
        {
            LicenseResolver2 license = LicenseResolver2.CreateFor(key);
            // Without a Source the resolver keeps its own default.
            if (this.Source != null)
            {
                license.ResolverContext = this.Source;
            }
            return license;
        }
        /// <summary>
        /// Search order, first usable source wins: embedded resource, LicenseFile, LicenseKey as a
        /// path, the AppDomain license file, then LicenseKeys directories, the designer-reported
        /// assembly directory and the assembly's own directory.
        /// </summary>
        private Stream FindLicenseStream(LicenseContext2 context, Type type)
        {
            Stream licenseStream = type.Assembly.GetManifestResourceStream(type.FullName + "클㡧涩洫渭漯₱叓吕圷弼漾㙀㡂㱤搦捦昹捪㙬㡮ക横ഺ纼귾䙀");
            if (licenseStream != null)
            {
                return licenseStream;
            }

            string configuredFile = LicenseFile;
            if (this.IsUsableLicenseFile(configuredFile))
            {
                return File.Open(configuredFile, FileMode.Open, FileAccess.Read, FileShare.Read);
            }

            string configuredKey = LicenseKey;
            if (configuredKey != null && !String.IsNullOrWhiteSpace(configuredKey))
            {
                // A relative key is resolved against the process's current directory.
                string keyPath = Path.GetFullPath(configuredKey);
                if (this.IsUsableLicenseFile(keyPath))
                {
                    return File.Open(keyPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
            }

            AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;
            if (setup != null)
            {
                if (this.IsUsableLicenseFile(setup.LicenseFile))
                {
                    return File.Open(setup.LicenseFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
            }

            List<String> searchPaths = new List<String>();
            if (LicenseKeys != null)
            {
                searchPaths.AddRange(LicenseKeys);
            }
            if (context != null)
            {
                ITypeResolutionService service = (ITypeResolutionService) context.ResolveValue(typeof(ITypeResolutionService));
                if (service != null)
                {
                    string path = service.GetPathOfAssembly(type.Assembly.GetName());
                    if ((path != null) && (path.Length > 0))
                    {
                        searchPaths.Add(Path.GetDirectoryName(path));
                    }
                }
            }

            string assemblyLocation = type.Assembly.Location;
            if (assemblyLocation != null)
            {
                string p = Path.GetDirectoryName(assemblyLocation);
                if (p != null)
                {
                    if (p.Length > 0)
                    {
                        searchPaths.Add(p);
                    }
                }
            }

            Exception lastError = null;
            string assemblyName = type.Assembly.GetName().Name;
            // A bad directory does not stop the search. Only the last error is kept, as the inner
            // exception.
            foreach(string path in searchPaths)
            {
                try
                {
                    // For example, directory C:\App and assembly Foo give C:\App\Foo followed by
                    // each suffix in turn.
                    string licenseInPath = Path.Combine(path, assemblyName);
                    string[] extensions = new string[] { "클㡧涩洫渭漯₱叓吕圷弼漾㙀㡂㱤搦捦昹捪㙬㡮ക横ഺ纼귾䙀", "클㡧涩洫渭漯₱叓吕圷弼漾媀栂爄欆栈洊昌搎樐ऒ", "클㡧涩洫渭漯₱叓吕圷弼漾昀栂爄樆欈栊洌渎爐搒純欖弘沚昜缞" };
                    for (int i = 0; i < extensions.Length; i++)
                    {
                        string candidate = licenseInPath + extensions[i];
                        if (this.IsUsableLicenseFile(candidate))
                        {
                            return File.Open(candidate, FileMode.Open, FileAccess.Read, FileShare.Read);
                        }
                    }
                }
                catch (Exception exc)
                {
                    lastError = exc;
                }
            }
            throw new FileNotFoundException("「摆樉洫渭昭皉搋渉猋㱌搎纐䙒簔Ⱞ瀠搢爤湦漨簪瀬攮洰氲渴Ꞷ缹漻熽廿簡䡃䙅簇䡉", lastError);
        }
        private bool IsUsableLicenseFile(string path)
        {
            if (String.IsNullOrEmpty(path))
                return false;
            
            if (!File.Exists(path))
                return false;

            // Listeners hear about each existing candidate before it is opened and can set Flagged
            // to skip it. One lookup may therefore raise several events.
            NoticeEventArgs o = new NoticeEventArgs(path);
            this.FireLicenseChanged(o);

            if (o.Flagged)
                return false;
            
            return true;
        }
    }
}

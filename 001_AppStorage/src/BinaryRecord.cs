using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace App.Storage
{
    /// <summary>
    /// A licence document as read from XML text or from a file: its licences, the key it names
    /// and its signature. The items a licence names (key, limits, features, modules) are resolved
    /// through the ManifestResolver of the caller. The signed data is the document without its
    /// Signature element, as UTF-8.
    /// </summary>
    internal sealed class BinaryRecord
    {
        private readonly ManifestResolver resolver;

        private List<License3> items = new List<License3>();

        private int supportedVersion = int.MaxValue;

        public BinaryRecord(ManifestResolver resolver)
        {
            if (resolver == null)
                throw new ArgumentNullException("resolver");
            this.resolver = resolver;
        }

        public IList<License3> Items
        {
            get { return items; }
        }

        public AsymmetricKey Key { get; private set; }

        public byte[] Data { get; private set; }

        public byte[] Signature { get; private set; }

        /// <summary>
        /// The document as loaded, its signature included.
        /// </summary>
        public XDocument Document { get; private set; }

        public bool IsSigned
        {
            get { return Signature != null; }
        }

        /// <summary>
        /// The text last loaded; setting it loads the document.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { Load(value); }
        }

        private string name;

        /// <summary>
        /// The newest document version this reader takes; a newer document is refused.
        /// </summary>
        public void SetBufferSize(int version)
        {
            supportedVersion = version;
        }

        /// <summary>
        /// Loads XML text, or the file it names when the text is not XML.
        /// </summary>
        public void Load(string source)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            string text = source.TrimStart().StartsWith("<", StringComparison.Ordinal) ? source : File.ReadAllText(source);
            Document = XDocument.Parse(text);
            XElement root = new XElement(Document.Root);
            int version = (int?)root.Attribute("Version") ?? 0;
            if (version > supportedVersion)
                throw new InvalidDataException(string.Format(CultureInfo.InvariantCulture, "The licence document has version {0}; this reader takes up to {1}.", version, supportedVersion));

            XElement signature = root.Element("Signature");
            Signature = signature != null ? Convert.FromBase64String(signature.Value.Trim()) : null;
            signature?.Remove();
            Data = Encoding.UTF8.GetBytes(root.ToString(SaveOptions.DisableFormatting));

            string keyName = (string)root.Attribute("Key");
            Key = keyName != null ? resolver.ResolveFallbackDocument(keyName) : null;
            items = root.Elements().Where(e => e.Name.LocalName == "License" || e.Name.LocalName == "License2").Select(ReadLicense).ToList();
            name = source;
        }

        private License3 ReadLicense(XElement element)
        {
            string key = (string)element.Attribute("Key") ?? string.Empty;
            License3 license = element.Name.LocalName == "License2" ? (License3)new License2(key) : new License4(key);
            license.UserName = (string)element.Element("UserName");
            license.CompanyName = (string)element.Element("CompanyName");
            license.ActivationDate = ReadDate(element, "ActivationDate");
            license.ExpirationDate = ReadDate(element, "ExpirationDate");
            license.LastValidated = ReadDate(element, "LastValidated");
            Fill(license.Keys, element, "Key", n => n);
            Fill(license.Notes, element, "Note", n => n);
            Fill(license.Features, element, "Feature", resolver.ResolveAttribute);
            Fill(license.Modules, element, "Module", resolver.ResolveValue);
            Fill(license.Limits, element, "Limit", resolver.ResolveFallbackElement);
            return license;
        }

        private static DateTime? ReadDate(XElement element, string name)
        {
            XElement date = element.Element(name);
            return date != null ? DateTime.Parse(date.Value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind) : (DateTime?)null;
        }

        /// <summary>
        /// Adds each named item the resolver knows; a name it does not know is refused.
        /// </summary>
        private static void Fill<T>(ICollection<T> target, XElement element, string name, Func<string, T> resolve) where T : class
        {
            foreach (XElement item in element.Elements(name))
            {
                T value = resolve(item.Value);
                if (value == null)
                    throw new InvalidDataException(string.Format(CultureInfo.InvariantCulture, "The licence names the unknown {0} '{1}'.", name, item.Value));
                if (target == null)
                    throw new InvalidDataException(string.Format(CultureInfo.InvariantCulture, "This licence takes no {0}.", name));
                target.Add(value);
            }
        }
    }
}

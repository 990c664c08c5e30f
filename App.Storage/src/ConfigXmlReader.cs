using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace App.Storage
{
    /// <summary>
    /// Reads back the licence document XmlStore writes, under the same names XmlStore.Text gives:
    /// its licences, the key its signature names (resolved through the caller's ManifestResolver)
    /// and the signature value (Data). Document is the document without its signature, as signed.
    /// </summary>
    internal sealed class ConfigXmlReader
    {
        private readonly ManifestResolver resolver;

        public ConfigXmlReader(ManifestResolver resolver)
        {
            if (resolver == null)
            {
                throw new ArgumentNullException(XmlStore.Text(23758, 906));
            }
            this.resolver = resolver;
        }

        public IList<License3> Items { get; private set; }

        public XDocument Document { get; private set; }

        public AsymmetricKey Key { get; private set; }

        public byte[] Data { get; private set; }

        public void Read(string xml)
        {
            if (xml == null)
            {
                throw new ArgumentNullException(XmlStore.Text(25763, 535));
            }
            XDocument document = XDocument.Parse(xml);
            XElement signature = document.Root.Element(XmlStore.Text(43503, 1051));
            if (signature != null)
            {
                signature.Remove();
                // The key is only named here; its material written beside it is not taken in.
                XElement keyElement = signature.Element(XmlStore.Text(43507, 1052));
                this.Key = keyElement != null ? this.resolver.ResolveFallbackDocument((string)keyElement.Attribute(XmlStore.Text(32017, 621))) : null;
                XElement value = signature.Element(XmlStore.Text(43543, 675));
                this.Data = value != null ? Convert.FromBase64String(value.Value) : null;
            }
            this.Items = document.Root.Elements(XmlStore.Text(43753, 1056)).Select(this.ReadItem).ToList();
            this.Document = document;
        }

        private License3 ReadItem(XElement element)
        {
            License3 item = new License4();
            item.CompanyName = (string)element.Attribute(XmlStore.Text(43767, 637));
            item.LastValidated = ReadDate(element, XmlStore.Text(30053, 668));
            item.ActivationDate = ReadDate(element, XmlStore.Text(30031, 666));
            item.ExpirationDate = ReadDate(element, XmlStore.Text(43788, 688));
            item.UserName = (string)element.Attribute(XmlStore.Text(7961, 255));

            foreach (XElement keyElement in element.Elements(XmlStore.Text(43832, 1057)))
            {
                Cookie cookie = new Cookie((string)keyElement.Attribute(XmlStore.Text(32017, 621)));
                cookie.Domain = (string)keyElement.Attribute(XmlStore.Text(30168, 672));
                cookie.Path = (string)keyElement.Attribute(XmlStore.Text(43843, 1058));
                cookie.Flags = (string)keyElement.Attribute(XmlStore.Text(43881, 1059));
                item.Keys.Add(cookie.ToString());
            }

            XElement editionElement = element.Element(XmlStore.Text(43906, 1060));
            if (editionElement != null)
            {
                PackageManifest edition = new PackageManifest();
                edition.Url = (string)editionElement.Attribute(XmlStore.Text(43767, 637));
                edition.Name = (string)editionElement.Attribute(XmlStore.Text(32017, 621));
                edition.Channel = (string)editionElement.Attribute(XmlStore.Text(43941, 1061));
                edition.Publisher = (string)editionElement.Attribute(XmlStore.Text(30089, 669));
                edition.Vendor = (string)editionElement.Attribute(XmlStore.Text(30103, 670));
                edition.Digest = ReadBytes(editionElement, XmlStore.Text(24127, 863));
                item.ProductEdition = edition;
            }

            XElement restrictionsElement = element.Element(XmlStore.Text(43967, 1062));
            if (restrictionsElement != null)
            {
                PackageInfo restrictions = new PackageInfo();
                restrictions.Author = (string)restrictionsElement.Attribute(XmlStore.Text(43767, 637));
                restrictions.Name = (string)restrictionsElement.Attribute(XmlStore.Text(32017, 621));
                restrictions.Homepage = (string)restrictionsElement.Attribute(XmlStore.Text(30168, 672));
                restrictions.Copyright = (string)restrictionsElement.Attribute(XmlStore.Text(43941, 1061));
                restrictions.License = (string)restrictionsElement.Attribute(XmlStore.Text(43973, 1063));
                restrictions.Summary = (string)restrictionsElement.Element(XmlStore.Text(30997, 602));
                item.Restrictions = restrictions;
            }

            foreach (XElement note in element.Elements(XmlStore.Text(44009, 1064)).Elements(XmlStore.Text(44046, 644)))
            {
                item.Notes.Add(note.Value);
            }

            // A limit is the resolver's, found by its name; one it does not know is refused.
            foreach (XElement limitElement in element.Elements(XmlStore.Text(44050, 1065)).Elements(XmlStore.Text(43372, 1045)))
            {
                string name = (string)limitElement.Attribute(XmlStore.Text(7961, 255));
                Observable limit = this.resolver.ResolveFallbackElement(name);
                if (limit == null)
                {
                    throw new XmlException(name);
                }
                string label = (string)limitElement.Attribute(XmlStore.Text(43767, 637));
                if (!string.IsNullOrEmpty(label))
                {
                    limit.Label = label;
                }
                DateTime? limitDate = ReadDate(limitElement, XmlStore.Text(30031, 666));
                if (limitDate.HasValue)
                {
                    limit.Timestamp = limitDate;
                }
                ConfigObject config = limit as ConfigObject ?? limit.GetConfig();
                if (config != null)
                {
                    using (XmlReader reader = limitElement.CreateReader())
                    {
                        config.ReadFrom(reader);
                    }
                }
                item.Limits.Add(limit);
            }

            foreach (XElement documentElement in element.Elements(XmlStore.Text(44105, 1066)).Elements(XmlStore.Text(44112, 1067)))
            {
                Document entry = new Document((string)documentElement.Attribute(XmlStore.Text(32017, 621)));
                entry.Title = (string)documentElement.Attribute(XmlStore.Text(43767, 637));
                entry.Timestamp = ReadDate(documentElement, XmlStore.Text(30031, 666));
                entry.Key = (string)documentElement.Element(XmlStore.Text(30997, 602));
                entry.Preview = ReadBytes(documentElement, XmlStore.Text(44158, 1068));
                entry.Content = ReadBytes(documentElement, XmlStore.Text(24127, 863));
                item.Features.Add(entry);
            }

            foreach (XElement moduleElement in element.Elements(XmlStore.Text(44144, 1069)).Elements(XmlStore.Text(44189, 1070)))
            {
                Folder module = new Folder((string)moduleElement.Attribute(XmlStore.Text(32017, 621)));
                module.Title = (string)moduleElement.Attribute(XmlStore.Text(43767, 637));
                if (!string.IsNullOrWhiteSpace(moduleElement.Value))
                {
                    module.Key = moduleElement.Value;
                }
                item.Modules.Add(module);
            }
            return item;
        }

        /// <summary>
        /// XmlStore writes dates with DateTime.ToString(), so they are read in the same culture.
        /// </summary>
        private static DateTime? ReadDate(XElement element, string name)
        {
            XAttribute date = element.Attribute(name);
            return date != null ? DateTime.Parse(date.Value) : (DateTime?)null;
        }

        private static byte[] ReadBytes(XElement element, string name)
        {
            XElement data = element.Element(name);
            return data != null ? Convert.FromBase64String(data.Value) : null;
        }
    }
}

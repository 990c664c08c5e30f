using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace App.Storage
{
    internal class XmlStore : ISignable, IResourceHost, IBinarySerializable, IPayloadSource
    {
        private AsymmetricKey parent;
        private List<License3> items;
        private byte[] data;
        private XDocument document;

        public XmlStore(AsymmetricKey parent)
        {
            if (parent == null)
            {
                throw new ArgumentNullException(Text(20834, 993));
            }
            this.Parent = parent;
            this.InitializeItems();
        }

        public XmlStore()
        {
            this.InitializeItems();
        }

        public event EventHandler<MessageEventArgs> Changed;

        public event EventHandler<ChangedEventArgs> Updated;

        public AsymmetricKey Parent
        {
            get
            {
                return this.parent;
            }
            set
            {
                this.parent = value;
            }
        }

        public bool HasData
        {
            get
            {
                return this.data != null && this.data.Length > 0;
            }
        }

        AsymmetricKey ISignable.Key
        {
            get { return this.Parent; }
            set { this.Parent = value; }
        }

        void ISignable.Sign()
        {
            this.LoadFromParent();
        }

        bool ISignable.CanSign()
        {
            return this.parent != null && !ReferenceEquals(this.parent, this);
        }

        void ISignable.LoadFromStream(Stream stream)
        {
            this.LoadXml(stream);
        }

        void ISignable.SaveToStream(Stream stream)
        {
            this.SaveXml(stream);
        }

        void ISignable.AddCertificate(License3 certificate)
        {
            this.SetItem(certificate);
        }

        string IPayloadSource.ProtectText(string format)
        {
            return this.ToXmlString(format);
        }

        internal static string Text(int id, int key)
        {
            return StringResolver.tuz(ConstantsHelper.occ(id), ResourceTables.GetIntAt(key));
        }

        private void InitializeItems()
        {
            this.items = new List<License3>();
        }

        public string ToXmlString(string format)
        {
            if (string.Equals(format, Text(43475, 1050), StringComparison.InvariantCultureIgnoreCase))
            {
                return this.ToXmlString(false);
            }
            return this.ToXmlString(true);
        }

        public void Parse(string xml)
        {
            if (xml == null)
            {
                throw new ArgumentNullException(Text(7923, 253));
            }
            this.ReadXml(xml);
        }

        private void RaiseChanged(MessageEventArgs e)
        {
            EventHandler<MessageEventArgs> eventHandler = this.Changed;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        internal void OnChanged(MessageEventArgs e)
        {
            this.RaiseChanged(e);
        }

        private void RaiseUpdated(ChangedEventArgs e)
        {
            EventHandler<ChangedEventArgs> eventHandler = this.Updated;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        internal void OnUpdated(ChangedEventArgs e)
        {
            this.RaiseUpdated(e);
        }

        public string ToXmlString(bool indent = true)
        {
            this.document = this.BuildDocument(true);
            return this.document.ToString(indent ? SaveOptions.None : SaveOptions.DisableFormatting);
        }

        public IEnumerable<License3> GetItems()
        {
            return this.items;
        }

        public void SetXml(string xml)
        {
            if (xml == null)
            {
                throw new ArgumentNullException(Text(25763, 535));
            }
            this.ReadXml(xml);
        }

        public void LoadXml(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException(Text(4830, 444));
            }
            using (StreamReader streamReader = new StreamReader(stream))
            {
                string xml = streamReader.ReadToEnd();
                this.ReadXml(xml);
            }
        }

        public void LoadXmlFile(string filePath)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException(Text(4811, 443));
            }
            using (StreamReader streamReader = new StreamReader(filePath))
            {
                string xml = streamReader.ReadToEnd();
                this.ReadXml(xml);
            }
        }

        public void SaveXml(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException(Text(4830, 444));
            }
            this.document = this.BuildDocument(true);
            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
            xmlWriterSettings.Indent = true;
            xmlWriterSettings.Encoding = Encoding.UTF8;
            using (XmlWriter xmlWriter = XmlWriter.Create(stream, xmlWriterSettings))
            {
                this.document.Save(xmlWriter);
            }
        }

        public void SaveXmlFile(string filePath)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException(Text(4811, 443));
            }
            this.document = this.BuildDocument(true);
            this.document.Save(filePath);
        }

        public void SetItem(License3 item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(Text(7923, 253));
            }
            int index = this.IndexOf(item);
            if (index != -1)
            {
                this.items.RemoveAt(index);
            }
            this.items.Add(item);
        }

        public bool RemoveItem(License3 item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(Text(7923, 253));
            }
            int index = this.IndexOf(item);
            if (index == -1)
            {
                return false;
            }
            this.items.RemoveAt(index);
            return true;
        }

        public void LoadFromParent()
        {
            AsymmetricKey key = this.GetParent();
            this.document = this.BuildDocument(false);
            XmlSignature signature = key as XmlSignature;
            if (signature != null)
            {
                signature.LoadXml(this.document.ToString());
                signature.CreateSignatureElement();
                this.data = signature.SignatureValue;
                return;
            }
            XmlBinarySerializer serializer = new XmlBinarySerializer();
            this.data = key.Encrypt(serializer.Serialize(this.document));
        }

        public bool Verify()
        {
            AsymmetricKey key = this.GetParent();
            XDocument current = this.GetDocument();
            XmlSignature signature = key as XmlSignature;
            if (signature != null)
            {
                return signature.VerifySignature();
            }
            byte[] signatureData = this.GetData();
            XmlBinarySerializer serializer = new XmlBinarySerializer();
            return key.Verify(serializer.Serialize(current), signatureData);
        }

        private XElement CreateSignatureElement()
        {
            if (this.parent == null)
            {
                return null;
            }
            XmlSignature signature = this.parent as XmlSignature;
            if (signature != null)
            {
                if (string.IsNullOrWhiteSpace(signature.XmlString))
                {
                    return null;
                }
                return XElement.Parse(signature.XmlString);
            }
            if (this.data == null)
            {
                return null;
            }
            XElement element = new XElement(Text(43503, 1051));
            XElement keyElement = new XElement(Text(43507, 1052), new XAttribute(Text(32017, 621), this.parent.GetType().Name));
            element.Add(keyElement);
            using (XmlWriter writer = element.CreateWriter())
            {
                WriteKey(this.parent, writer);
            }
            element.Add(new XElement(Text(43543, 675), Convert.ToBase64String(this.data)));
            return element;
        }

        private static void WriteKey(AsymmetricKey key, XmlWriter writer)
        {
            ConfigObject config = key as ConfigObject;
            if (config != null)
            {
                config.WriteTo(writer);
            }
        }

        private XDocument BuildDocument(bool includeSignature)
        {
            XNamespace xNamespace = XNamespace.Get(Text(43592, 1053));
            XDocument xDocument = new XDocument(
                new XElement(Text(43724, 1054), new XAttribute(XNamespace.Xmlns + Text(43735, 1055), xNamespace)));
            foreach (License3 item in this.items)
            {
                XElement content = this.CreateItemElement(xDocument, item);
                xDocument.Root.Add(content);
            }
            if (includeSignature)
            {
                XElement signatureElement = this.CreateSignatureElement();
                if (signatureElement != null)
                {
                    xDocument.Root.Add(signatureElement);
                }
            }
            return xDocument;
        }

        private XElement CreateItemElement(XDocument owner, License3 item)
        {
            XElement element = new XElement(Text(43753, 1056));
            if (!string.IsNullOrEmpty(item.CompanyName))
            {
                element.Add(new XAttribute(Text(43767, 637), item.CompanyName));
            }
            DateTime? lastValidated = item.LastValidated;
            if (lastValidated.HasValue)
            {
                element.Add(new XAttribute(Text(30053, 668), lastValidated.Value.ToString()));
            }
            DateTime? activationDate = item.ActivationDate;
            if (activationDate.HasValue)
            {
                element.Add(new XAttribute(Text(30031, 666), activationDate.Value.ToString()));
            }
            DateTime? expirationDate = item.ExpirationDate;
            if (expirationDate.HasValue)
            {
                element.Add(new XAttribute(Text(43788, 688), expirationDate.Value.ToString()));
            }
            if (!string.IsNullOrEmpty(item.UserName))
            {
                element.Add(new XAttribute(Text(7961, 255), item.UserName));
            }

            foreach (string key in item.Keys)
            {
                Cookie cookie = Cookie.Parse(key);
                XElement keyElement = new XElement(Text(43832, 1057));
                keyElement.Add(new XAttribute(Text(32017, 621), cookie.Name));
                if (cookie.Domain != null)
                {
                    keyElement.Add(new XAttribute(Text(30168, 672), cookie.Domain));
                }
                if (cookie.Path != null)
                {
                    keyElement.Add(new XAttribute(Text(43843, 1058), cookie.Path));
                }
                if (cookie.Flags != null)
                {
                    keyElement.Add(new XAttribute(Text(43881, 1059), cookie.Flags));
                }
                element.Add(keyElement);
            }

            PackageManifest edition = item.ProductEdition;
            if (edition != null)
            {
                XElement editionElement = new XElement(Text(43906, 1060));
                if (!string.IsNullOrEmpty(edition.Url))
                {
                    editionElement.Add(new XAttribute(Text(43767, 637), edition.Url));
                }
                if (!string.IsNullOrEmpty(edition.Name))
                {
                    editionElement.Add(new XAttribute(Text(32017, 621), edition.Name));
                }
                if (!string.IsNullOrEmpty(edition.Channel))
                {
                    editionElement.Add(new XAttribute(Text(43941, 1061), edition.Channel));
                }
                if (!string.IsNullOrEmpty(edition.Publisher))
                {
                    editionElement.Add(new XAttribute(Text(30089, 669), edition.Publisher));
                }
                if (!string.IsNullOrEmpty(edition.Vendor))
                {
                    editionElement.Add(new XAttribute(Text(30103, 670), edition.Vendor));
                }
                if (!DataHelpers.IsNullOrEmptyArray(edition.Digest))
                {
                    editionElement.Add(new XElement(Text(24127, 863), Convert.ToBase64String(edition.Digest)));
                }
                element.Add(editionElement);
            }

            PackageInfo restrictions = item.Restrictions;
            if (restrictions != null)
            {
                XElement restrictionsElement = new XElement(Text(43967, 1062));
                if (!string.IsNullOrEmpty(restrictions.Author))
                {
                    restrictionsElement.Add(new XAttribute(Text(43767, 637), restrictions.Author));
                }
                if (!string.IsNullOrEmpty(restrictions.Name))
                {
                    restrictionsElement.Add(new XAttribute(Text(32017, 621), restrictions.Name));
                }
                if (!string.IsNullOrEmpty(restrictions.Homepage))
                {
                    restrictionsElement.Add(new XAttribute(Text(30168, 672), restrictions.Homepage));
                }
                if (!string.IsNullOrEmpty(restrictions.Copyright))
                {
                    restrictionsElement.Add(new XAttribute(Text(43941, 1061), restrictions.Copyright));
                }
                if (!string.IsNullOrEmpty(restrictions.License))
                {
                    restrictionsElement.Add(new XAttribute(Text(43973, 1063), restrictions.License));
                }
                if (!string.IsNullOrEmpty(restrictions.Summary))
                {
                    restrictionsElement.Add(new XElement(Text(30997, 602), restrictions.Summary));
                }
                element.Add(restrictionsElement);
            }

            if (item.Notes.Count > 0)
            {
                XElement notesElement = new XElement(Text(44009, 1064));
                element.Add(notesElement);
                foreach (string note in item.Notes)
                {
                    if (!string.IsNullOrEmpty(note))
                    {
                        notesElement.Add(new XElement(Text(44046, 644), note));
                    }
                }
            }

            ICollection<Observable> limits = item.Limits;
            if (limits.Count > 0)
            {
                XElement limitsElement = new XElement(Text(44050, 1065));
                using (XmlWriter writer = limitsElement.CreateWriter())
                {
                    foreach (Observable limit in limits)
                    {
                        writer.WriteStartElement(Text(43372, 1045));
                        writer.WriteAttributeString(Text(7961, 255), limit.Name);
                        if (!string.IsNullOrEmpty(limit.Label))
                        {
                            writer.WriteAttributeString(Text(43767, 637), limit.Label);
                        }
                        DateTime? limitDate = limit.Timestamp;
                        if (limitDate.HasValue)
                        {
                            writer.WriteAttributeString(Text(30031, 666), limitDate.Value.ToString());
                        }
                        this.WriteLimit(limit, writer);
                        writer.WriteEndElement();
                    }
                }
                XNamespace prefixNamespace = owner.Root.GetNamespaceOfPrefix(Text(43735, 1055));
                foreach (XElement child in limitsElement.Elements())
                {
                    XAttribute attribute = child.Attribute(Text(7961, 255));
                    List<XAttribute> attributes = child.Attributes().ToList();
                    attributes.Insert(0, new XAttribute(prefixNamespace + Text(7961, 255), attribute.Value));
                    child.ReplaceAttributes(attributes);
                }
                element.Add(limitsElement);
            }

            ICollection<Document> documents = item.Features;
            if (documents.Count > 0)
            {
                XElement documentsElement = new XElement(Text(44105, 1066));
                foreach (Document entry in documents)
                {
                    if (!string.IsNullOrEmpty(entry.Name))
                    {
                        XElement documentElement = new XElement(Text(44112, 1067));
                        if (!string.IsNullOrEmpty(entry.Title))
                        {
                            documentElement.Add(new XAttribute(Text(43767, 637), entry.Title));
                        }
                        documentElement.Add(new XAttribute(Text(32017, 621), entry.Name));
                        DateTime? documentDate = entry.Timestamp;
                        if (documentDate.HasValue)
                        {
                            documentElement.Add(new XAttribute(Text(30031, 666), documentDate.Value.ToString()));
                        }
                        if (!string.IsNullOrEmpty(entry.Key))
                        {
                            documentElement.Add(new XElement(Text(30997, 602), entry.Key));
                        }
                        if (!DataHelpers.IsNullOrEmptyArray(entry.Preview))
                        {
                            documentElement.Add(new XElement(Text(44158, 1068), Convert.ToBase64String(entry.Preview)));
                        }
                        if (!DataHelpers.IsNullOrEmptyArray(entry.Content))
                        {
                            documentElement.Add(new XElement(Text(24127, 863), Convert.ToBase64String(entry.Content)));
                        }
                        documentsElement.Add(documentElement);
                    }
                }
                if (documentsElement.Elements().Count() > 0)
                {
                    element.Add(documentsElement);
                }
            }

            ICollection<Folder> modules = item.Modules;
            if (modules.Count > 0)
            {
                XElement modulesElement = new XElement(Text(44144, 1069));
                foreach (Folder module in modules)
                {
                    if (!string.IsNullOrEmpty(module.Name))
                    {
                        XElement moduleElement = new XElement(Text(44189, 1070));
                        if (!string.IsNullOrEmpty(module.Title))
                        {
                            moduleElement.Add(new XAttribute(Text(43767, 637), module.Title));
                        }
                        moduleElement.Add(new XAttribute(Text(32017, 621), module.Name));
                        if (!string.IsNullOrWhiteSpace(module.Key))
                        {
                            moduleElement.Value = module.Key;
                        }
                        modulesElement.Add(moduleElement);
                    }
                }
                if (modulesElement.Elements().Count() > 0)
                {
                    element.Add(modulesElement);
                }
            }
            return element;
        }

        private void WriteLimit(Observable limit, XmlWriter writer)
        {
            ConfigObject config = limit as ConfigObject;
            if (config == null)
            {
                config = limit.GetConfig();
            }
            if (config != null)
            {
                config.WriteTo(writer);
            }
        }

        private void ReadXml(string xml)
        {
            ConfigXmlReader reader = new ConfigXmlReader(new XmlStoreAdapter(this));
            reader.Read(xml);
            this.items = reader.Items.ToList();
            this.document = reader.Document;
            if (this.parent == null)
            {
                this.parent = reader.Key;
            }
            this.data = reader.Data;
        }

        private int IndexOf(License3 item)
        {
            if (item == null)
            {
                return -1;
            }
            int index = this.items.IndexOf(item);
            if (index != -1)
            {
                return index;
            }
            if (item.CompanyName == null)
            {
                return index;
            }
            for (int i = 0; i < this.items.Count; i++)
            {
                if (string.Equals(this.items[i].CompanyName, item.CompanyName))
                {
                    return i;
                }
            }
            return index;
        }

        private AsymmetricKey GetParent()
        {
            if (this.parent == null)
            {
                throw new InvalidOperationException(Text(21071, 265));
            }
            return this.parent;
        }

        private byte[] GetData()
        {
            if (!this.HasData)
            {
                throw new InvalidOperationException(Text(44205, 890));
            }
            return this.data;
        }

        private XDocument GetDocument()
        {
            if (this.document == null)
            {
                throw new InvalidOperationException(Text(44315, 1071));
            }
            return this.document;
        }

        internal sealed class XmlStoreAdapter : ManifestResolver, ConfigContext, LicenseSource, IResourceLocator, IResourceProvider
        {
            private XmlStore store;

            public XmlStoreAdapter(XmlStore store)
            {
                if (store == null)
                {
                    throw new ArgumentNullException(Text(23758, 906));
                }
                this.store = store;
            }

            public Observable ResolveElement(string name, string type)
            {
                return this.ResolveFallbackElement(name);
            }

            public override Observable ResolveFallbackElement(string name)
            {
                MessageEventArgs args = new MessageEventArgs(name);
                this.store.OnChanged(args);
                return args.Payload;
            }

            public override AsymmetricKey ResolveFallbackDocument(string name)
            {
                ChangedEventArgs args = new ChangedEventArgs(name);
                this.store.OnUpdated(args);
                return args.Result;
            }
        }
    }
}

/*
 * Holds one project's connection settings and tag list and maps them to and from an XML document
 * whose root is named XmlName.Root. LoadFile parses a file and hands the root to ReadXml, which
 * updates Settings in place and rebuilds Tags from Tag children through TagItem2. SaveFile builds
 * a fresh root, has WriteXml append the settings, a nested ServerSettings element and one Tag
 * element per item, and saves it. CreateDefault and the copy constructor give deep copies of
 * Settings and Tags.
 */
using NorneZo.Scripting.Data;
using NorneZo.Scripting.ExtensionMethod;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace App.Storage
{
    /// <summary>
    /// タグ設定
    /// </summary>
    internal class ProjectConfig
    {
        public const string PortSettingsElement = "PortSettings";
        public const string PortNameElement = "PortName";
        public const string LibNameElement = "LibName";
        public const string TypeElement = "Type";
        public const string ParameterElement = "Parameter";
        public const string OptionElement = "Option";
        public const string TagCountElement = "TagCount";
        public const string TagElement = "Tag";
        public const string MonitorIntervalElement = "MonitorInterval";
        public const string ServerSettingsElement = "ServerSettings";
        public const string AddressElement = "Address";
        public const string PortElement = "Port";

        /// <summary>
        /// 通信ポート
        /// </summary>
        public TagDefinition Settings
        {
            // ReadXml overwrites only fields whose element is present, so settings missing from a
            // file keep their earlier values.
            get;
            set;
        }

        /// <summary>
        /// タグ設定一覧
        /// </summary>
        public List<TagItem2> Tags
        {
            // LoadFile and ReadXml clear and refill this same list object, so references taken
            // earlier see the reloaded tags.
            get;
            set;
        }

        /// <summary>
        /// 名前
        /// </summary>
        public string Name
        {
            // Name and Filter are not read or written by the XML methods here; only the copy
            // constructor carries them over.
            get;
            set;
        }

        /// <summary>
        /// フィルタ
        /// </summary>
        public string Filter
        {
            get;
            set;
        }

        /// <summary>
        /// 現在のタグ設定
        /// </summary>
        public static ProjectConfig Current
        {
            // Created once at type initialization, and with no setter it cannot be replaced, so
            // callers load into this instance.
            get;
        } = new ProjectConfig();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ProjectConfig()
        {
            Settings = new TagDefinition();
            Tags = new List<TagItem2>();
        }

        /// <summary>
        /// コピーコンストラクタ
        /// </summary>
        /// <param name="config">複製元</param>
        public ProjectConfig(ProjectConfig config)
        {
            // CreateDefault copies Settings and the tags but leaves Name and Filter unset, which
            // is why they are assigned here afterwards.
            var clone = config.CreateDefault();
            Settings = clone.Settings;
            Tags = clone.Tags;
            Name = config.Name;
            Filter = config.Filter;
        }

        /// <summary>
        /// 複製
        /// </summary>
        /// <returns>複製</returns>
        public ProjectConfig CreateDefault()
        {
            var clone = new ProjectConfig();
            clone.Tags = new List<TagItem2>();

            // Each tag is copied through TagItem2.Clone, which gives the copy its own TagItem2
            // holding TagData.Clone(), so the copy's list does not share items with this one.
            clone.Settings = this.Settings.Clone();
            foreach (var tag in this.Tags)
            {
                clone.Tags.Add(tag.Clone());
            }

            return clone;
        }

        /// <summary>
        /// タグコンフィグ XML ファイルを開く
        /// </summary>
        /// <param name="xmlFilename">XMLファイル名</param>
        public void LoadFile(string xmlFilename)
        {
            // Tags is emptied before the existence check, so a missing file yields an empty tag
            // list while Settings keep their previous values, and no error is raised.
            var tags = Tags;
            tags.Clear();

            if (!File.Exists(xmlFilename))
            {
                return;
            }

            try
            {
                // DTDs in the file are ignored, and with no resolver no external entities or
                // documents are fetched while parsing.
                var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                XDocument xDoc;
                using (var reader = XmlReader.Create(xmlFilename, settings))
                {
                    // The reader is disposed as soon as the document is loaded, so the file is not
                    // held open while ReadXml runs.
                    xDoc = XDocument.Load(reader);
                }

                var element = xDoc.Element(XmlName.Root);
                // A root with another name is rejected with a message naming the expected root and
                // the file; Tags, already cleared, stays empty.
                if (element == null)
                {
                    throw new Exception(string.Format(StringResources.Error_TagXmlRootElementNotFound, XmlName.Root, xmlFilename));
                }

                this.ReadXml(element);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// XMLエレメントをマップする
        /// </summary>
        /// <param name="element">XMLエレメント</param>
        public void ReadXml(XElement element)
        {
            var tagDataList = Tags;
            tagDataList.Clear();

            {
                // Each block reads one optional child: Element returns the first child with that
                // name or null, and null leaves the setting untouched.
                var x = element.Element(XmlName.PortName);
                if (x != null)
                {
                    Settings.DeviceName = x.Value;
                }
            }

            {
                var x = element.Element(XmlName.LibName);
                if (x != null)
                {
                    Settings.LibName = x.Value;
                }
            }

            {
                var x = element.Element(XmlName.Type);
                if (x != null)
                {
                    // ToInt's result is cast straight to TagKind, so for example <Type>3</Type>
                    // stores (TagKind)3.
                    Settings.Kind = (TagDefinition.TagKind)x.Value.ToInt(0);
                }
            }

            {
                var x = element.Element(XmlName.Parameter);
                if (x != null)
                {
                    Settings.Parameter = x.Value;
                }
            }

            {
                var x = element.Element(XmlName.Option);
                if (x != null)
                {
                    Settings.Option = x.Value;
                }
            }

            {
                var x = element.Element(XmlName.MonitorInterval);
                if (x != null)
                {
                    Settings.MonitorInterval = x.Value.ToInt(ResourceTables.GetIntAt(19));
                }
            }

            // Only direct Tag children are read, in document order, each into a fresh TagItem2 so
            // any field it lacks keeps that constructor's default.
            foreach (var tagElement in element.Elements(XmlName.Tag))
            {
                var tagData = new TagItem2();
                tagData.ReadXml(tagElement);
                Tags.Add(tagData);
            }

            // Address and Port sit inside a nested ServerSettings element, the layout WriteXml
            // produces; without it both keep their current values.
            var serverElement = element.Element(XmlName.ServerSettings);
            if (serverElement != null)
            {
                var address = serverElement.Element(XmlName.Address);
                if (address != null)
                {
                    Settings.Address = address.Value;
                }

                var port = serverElement.Element(XmlName.Port);
                if (port != null)
                {
                    Settings.Port = port.Value;
                }
            }
        }

        /// <summary>
        /// タグコンフィグXMLファイルを保存する
        /// </summary>
        /// <param name="xmlFilename">XMLファイル名</param>
        public void SaveFile(string xmlFilename)
        {
            var xDoc = new XDocument();

            try
            {
                // The document is rebuilt each time, and XDocument.Save replaces any existing file
                // at that path.
                var root = new XElement(XmlName.Root);

                WriteXml(root);

                xDoc.Add(root);
                xDoc.Save(xmlFilename);
            }
            catch (Exception e)
            {
                // The full exception text is shown to the user, then the exception is rethrown so
                // callers still see the save fail.
                System.Windows.Forms.MessageBox.Show(e.ToString(), StringResources.Message_Error, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                throw;
            }
        }

        /// <summary>
        /// XMLエレメントへマップする
        /// </summary>
        /// <param name="element">マップ先エレメント</param>
        public void WriteXml(XElement element)
        {
            // Kind is written as its integer so that ReadXml's ToInt and cast restore it.
            element.Add(new XElement(XmlName.PortName, Settings.DeviceName));
            element.Add(new XElement(XmlName.LibName, Settings.LibName));
            element.Add(new XElement(XmlName.Type, (int)Settings.Kind));
            element.Add(new XElement(XmlName.Parameter, Settings.Parameter));
            element.Add(new XElement(XmlName.Option, Settings.Option));
            element.Add(new XElement(XmlName.MonitorInterval, Settings.MonitorInterval));

            var serverElement = new XElement(XmlName.ServerSettings);
            element.Add(serverElement);
            serverElement.Add(new XElement(XmlName.Address, Settings.Address));
            serverElement.Add(new XElement(XmlName.Port, Settings.Port));

            // Children are appended to element; writing twice into one element duplicates them, and
            // ReadXml then uses only the first settings element of each name but every Tag.
            foreach (var tag in Tags)
            {
                // Each tag gets its own Tag wrapper filled by TagItem2.WriteXml, which yields the
                // Tag elements ReadXml iterates on load.
                var tagElement = new XElement(XmlName.Tag);
                tag.WriteXml(tagElement);

                element.Add(tagElement);
            }
        }
    }
}

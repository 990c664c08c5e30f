using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using IxdeTec.Common.Utils;

namespace App.Storage
{
    /// <summary>
    /// The add-ins found in the add-ins directory, one XML file each, keyed by file name.
    /// </summary>
    internal class AddinRegistry
    {
        public Dictionary<string, AddinData> Addins { get; private set; }

        /// <summary>
        /// The dictionary is replaced before anything is read, so after a failed load it holds
        /// the add-ins read up to the failure.
        /// </summary>
        public void Load()
        {
            Addins = new Dictionary<string, AddinData>();
            string directory = Path.Combine(ExecutingLocation.GetDirectory(), DirectoryLocator.GetAddinsDirectory());
            if (!Directory.Exists(directory))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(directory, "*.xml"))
            {
                Addins[Path.GetFileNameWithoutExtension(file)] = AddinData.Load(file);
            }
        }
    }

    /// <summary>
    /// One add-in: its expression presets, each for the tag kinds named in Kinds.
    /// </summary>
    internal class AddinData
    {
        public Preset[] Presets { get; set; }

        public static AddinData Load(string path)
        {
            XElement root = XDocument.Load(path).Root;
            return new AddinData
            {
                Presets = root.Elements("Preset").Select(x => new Preset { Kinds = (string)x.Attribute("Kinds") ?? string.Empty, Expression = x.Value }).ToArray()
            };
        }

        internal class Preset
        {
            public string Kinds { get; set; }
            public string Expression { get; set; }
        }
    }
}

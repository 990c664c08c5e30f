using System.Text;
using System.Xml.Linq;

namespace App.Storage
{
    /// <summary>
    /// The bytes of an XML document that XmlStore signs and verifies: its text without
    /// formatting, as UTF-8.
    /// </summary>
    internal sealed class XmlBinarySerializer
    {
        public byte[] Serialize(XDocument document)
        {
            return Encoding.UTF8.GetBytes(document.ToString(SaveOptions.DisableFormatting));
        }
    }
}

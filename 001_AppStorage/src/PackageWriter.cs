using System.Collections.Generic;
using System.IO;
using System.Text;

namespace App.Storage
{
    /// <summary>
    /// Lays out the bytes SignedPayload signs and writes: each block length-prefixed, in the order
    /// the payload writes them.
    /// </summary>
    internal sealed class PackageWriter
    {
        private readonly MemoryStream stream = new MemoryStream();

        private readonly BinaryWriter writer;

        public PackageWriter()
        {
            writer = new BinaryWriter(stream, Encoding.UTF8);
        }

        public void WriteBlock(byte[] data)
        {
            writer.Write(data != null ? data.Length : -1);
            if (data != null)
                writer.Write(data);
        }

        public void WriteFlag(bool value)
        {
            writer.Write(value);
        }

        /// <summary>
        /// Each licence by its key and company name, in list order.
        /// </summary>
        public void WriteLicenses(ICollection<License3> licenses)
        {
            writer.Write(licenses.Count);
            foreach (License3 license in licenses)
            {
                writer.Write(license.LicenseKey ?? string.Empty);
                writer.Write(license.CompanyName ?? string.Empty);
            }
        }

        public byte[] ToArray()
        {
            writer.Flush();
            return stream.ToArray();
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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

        private long signatureStart = -1, signatureEnd;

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

        /// <summary>
        /// The signature block, which Data leaves out.
        /// </summary>
        public void WriteSignature(byte[] signature)
        {
            signatureStart = stream.Position;
            WriteBlock(signature);
            signatureEnd = stream.Position;
        }

        public void WriteFlag(bool value)
        {
            writer.Write(value);
        }

        /// <summary>
        /// Each licence by its key, company name and the dates the checks read, in list order.
        /// </summary>
        public void WriteLicenses(ICollection<License3> licenses)
        {
            writer.Write(licenses.Count);
            foreach (License3 license in licenses)
            {
                writer.Write(license.LicenseKey ?? string.Empty);
                writer.Write(license.CompanyName ?? string.Empty);
                WriteDate(license.ActivationDate);
                WriteDate(license.ExpirationDate);
            }
        }

        private void WriteDate(DateTime? date)
        {
            writer.Write(date.HasValue);
            if (date.HasValue)
                writer.Write(date.Value.ToBinary());
        }

        public byte[] ToArray()
        {
            writer.Flush();
            return stream.ToArray();
        }

        /// <summary>
        /// What is signed: the bytes without the signature block, as BinaryRecord.Data reads them.
        /// </summary>
        public byte[] Data
        {
            get
            {
                byte[] bytes = ToArray();
                return signatureStart < 0 ? bytes : bytes.Take((int)signatureStart).Concat(bytes.Skip((int)signatureEnd)).ToArray();
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace App.Storage
{
    /// <summary>
    /// A signed payload as SignedPayload writes it (its text, or a file holding it): Base64 or
    /// Base32 text of the PackageWriter blocks content, signature, signer flag and licences (key,
    /// company name, activation and expiry dates).
    /// Data is what was signed: the same bytes without the signature block. The payload names no
    /// key, so Key is the one the caller's ManifestResolver gives without a name.
    /// </summary>
    internal sealed class BinaryRecord
    {
        private readonly ManifestResolver resolver;

        private List<License3> items = new List<License3>();

        private int bufferSize = -1;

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

        public byte[] Content { get; private set; }

        public byte[] Data { get; private set; }

        public byte[] Signature { get; private set; }

        public bool IsSigned
        {
            get { return Signature != null; }
        }

        /// <summary>
        /// The text last loaded; setting it loads the payload.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { Load(value); }
        }

        private string name;

        /// <summary>
        /// The content length the payload must have (SignedPayload's buffer); a payload whose
        /// content differs is refused.
        /// </summary>
        public void SetBufferSize(int size)
        {
            bufferSize = size;
        }

        /// <summary>
        /// Loads the payload text, or the file it names.
        /// </summary>
        public void Load(string source)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            string text = (File.Exists(source) ? File.ReadAllText(source) : source).Trim();
            try
            {
                Read(new Base64Codec().Decode(text));
            }
            catch (Exception)
            {
                Read(new Base32Codec().Decode(text));
            }
            name = source;
        }

        private void Read(byte[] payload)
        {
            using (BinaryReader reader = new BinaryReader(new MemoryStream(payload), Encoding.UTF8))
            {
                byte[] content = ReadBlock(reader);
                if (bufferSize >= 0 && (content == null || content.Length != bufferSize))
                    throw new InvalidDataException(string.Format(CultureInfo.InvariantCulture, "The payload's content is not {0} bytes long.", bufferSize));
                int signatureStart = (int)reader.BaseStream.Position;
                byte[] signature = ReadBlock(reader);
                int signatureEnd = (int)reader.BaseStream.Position;
                reader.ReadBoolean();
                List<License3> licenses = new List<License3>();
                for (int count = reader.ReadInt32(); count > 0; count--)
                {
                    License3 license = new License4(reader.ReadString());
                    license.CompanyName = reader.ReadString();
                    license.ActivationDate = ReadDate(reader);
                    license.ExpirationDate = ReadDate(reader);
                    licenses.Add(license);
                }
                if (reader.BaseStream.Position != payload.Length)
                    throw new InvalidDataException("The payload has bytes after its licences.");

                Data = payload.Take(signatureStart).Concat(payload.Skip(signatureEnd)).ToArray();
                Content = content;
                Signature = signature;
                items = licenses;
                Key = resolver.ResolveFallbackDocument(null);
            }
        }

        private static DateTime? ReadDate(BinaryReader reader)
        {
            return reader.ReadBoolean() ? DateTime.FromBinary(reader.ReadInt64()) : (DateTime?)null;
        }

        private static byte[] ReadBlock(BinaryReader reader)
        {
            int length = reader.ReadInt32();
            return length >= 0 ? reader.ReadBytes(length) : null;
        }
    }
}

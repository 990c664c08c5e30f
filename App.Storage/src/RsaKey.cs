using System;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Xml;

namespace App.Storage
{
    /// <summary>
    /// Represents an RSA public key or key pair.
    /// </summary>
    internal sealed class RsaKey : AsymmetricKey, ConfigObject, IKeyImport, IKeyExport, ISerializableKey
    {
        private int m_RSAKeySize;
        private KeyPairData m_Key;
        private bool m_UseOaepPadding;

        /// <summary>
        /// Gets or sets the RSA key size in bits.
        /// </summary>
        public int KeySize
        {
            get { return m_RSAKeySize; }
            set
            {
                // Changing the size does not affect a loaded key; it is used by the next
                // GenerateKeyPair.
                if (value < 2048)
                {
                    throw new ArgumentOutOfRangeException(null, "Legacy key size must be greater than or equal to 2048.");
                }
                m_RSAKeySize = value;
            }
        }

        /// <summary>
        /// Gets or sets whether or not OAEP padding is used.
        /// </summary>
        public bool UseOaepPadding
        {
            get { return m_UseOaepPadding; }
            set { m_UseOaepPadding = value; }
        }

        /// <summary>
        /// Gets whether or not a public key is present.
        /// </summary>
        public bool HasPublicKey
        {
            get { return m_Key?.PublicKey != null; }
        }

        /// <summary>
        /// Gets whether or not a private key is present.
        /// </summary>
        public bool HasPrivateKey
        {
            get { return m_Key?.PrivateKey != null; }
        }

        /// <summary>
        /// Gets or sets the key as a binary blob. The private key is exported when present.
        /// </summary>
        public byte[] Blob
        {
            // Exports the private key when present, otherwise the public key.
            get { return ToKeyBlob(); }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("A key must be provided.");
                }

                // Every import failure is replaced by one exception, and the original cause is not
                // kept.
                try
                {
                    ImportKeyBlob(value);
                }
                catch (Exception)
                {
                    throw new InvalidOperationException(StringResolver.Resolve(ConstantsHelper.GetString(5369), ResourceTables.GetIntAt(493)));
                }
            }
        }

        public static RsaKey FromXmlString(string xml)
        {
            RsaKey key = new RsaKey();
            RsaKeyXml.Import(key, xml);
            return key;
        }

        /// <summary>
        /// Creates a public key from a binary key blob.
        /// </summary>
        public static RsaKey FromBlob(byte[] key)
        {
            if (key == null)
            {
                throw new ArgumentNullException("A key must be provided.");
            }
            KeyBlob blob = new KeyBlob(key);
            // Only the public half is built, so the result never has a private key.
            return new RsaKey(new KeyPairData(new RsaPublicKey(false, SignedInteger.FromMagnitude(1, blob.KeyBody), SignedInteger.FromMagnitude(1, blob.KeyTail))));
        }

        public RsaKey(System.Security.Cryptography.RSA key)
        {
            ImportRsa(key);
        }

        public RsaKey(System.Security.Cryptography.RSA key, bool useOaepPadding)
        {
            ImportRsa(key);
            UseOaepPadding = useOaepPadding;
        }

        /// <summary>
        /// No key material is created here; m_Key stays null until GenerateKeyPair or an import.
        /// Zero is accepted because only negative sizes are rejected.
        /// </summary>
        public RsaKey(int blockSizeInBits)
        {
            if (blockSizeInBits < 0)
            {
                throw new ArgumentOutOfRangeException(null, "Legacy key size must be greater than or equal to 2048.");
            }

            m_RSAKeySize = blockSizeInBits;
            UseOaepPadding = true;
        }

        public RsaKey()
            : this(ResourceTables.GetIntAt(293))
        {
        }

        internal RsaKey(KeyPairData key)
        {
            if (key == null)
            {
                throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.GetString(5473), ResourceTables.GetIntAt(496)));
            }
            m_Key = key;
            // The size is derived from the key's modulus rather than given by the caller.
            m_RSAKeySize = key.ToParameters();
        }

        /// <summary>
        /// Gets the name of the key algorithm.
        /// </summary>
        public string KeyAlgorithmName
        {
            get { return StringResolver.Resolve(ConstantsHelper.GetString(5492), ResourceTables.GetIntAt(497)); }
        }

        /// <summary>
        /// Creates a new RSA key pair of <see cref="KeySize"/> bits.
        /// </summary>
        public void GenerateKeyPair()
        {
            var generator = new KeyContext();
            var parameters = KeyGenerationParameters.Create(
                new EntityName(ResourceTables.GetIntAt(14)),
                new ByteSink(),
                m_RSAKeySize,
                ResourceTables.GetIntAt(159));
            generator.Init(parameters);
            // Replaces any existing key, including one that was imported.
            m_Key = new KeyPairData(generator.GenerateKeyPair());
        }

        public byte[] Encrypt(byte[] data)
        {
            if (data == null)
                throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.GetString(5518), ResourceTables.GetIntAt(498)));
            // Requires the private key; a public-only key throws before any work is done.
            if (m_Key == null || m_Key.PrivateKey == null)
                throw new CryptographicException(StringResolver.Resolve(ConstantsHelper.GetString(4437), ResourceTables.GetIntAt(439)));

            var signer = new RsaSigner(new Mac());
            signer.Init(true, m_Key.PrivateKey);
            signer.BlockUpdate(data, 0, data.Length);
            return signer.GenerateSignature();
        }

        /// <summary>
        /// Verifies a signature over the data with the public key.
        /// </summary>
        /// <param name="data">A plaintext payload.</param>
        /// <param name="signature">A signed message.</param>
        /// <returns><c>true</c> if verified, otherwise <c>false</c>.</returns>
        public bool Verify(byte[] data, byte[] signature)
        {
            if (data == null)
                throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.GetString(5518), ResourceTables.GetIntAt(498)));
            if (signature == null)
                throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.GetString(5533), ResourceTables.GetIntAt(499)));
            // Only the public key is needed, so public-only instances can verify.
            if (m_Key == null || m_Key.PublicKey == null)
                throw new CryptographicException(StringResolver.Resolve(ConstantsHelper.GetString(4603), ResourceTables.GetIntAt(440)));

            var signer = new RsaSigner(new Mac());
            signer.Init(false, m_Key.PublicKey);
            signer.BlockUpdate(data, 0, data.Length);
            return signer.VerifySignature(signature);
        }

        /// <summary>
        /// Reads the key from an XML or binary reader.
        /// </summary>
        void ConfigObject.ReadFrom(object value)
        {
            // Readers of any other type are ignored without error.
            System.Xml.XmlReader xmlReader = value as System.Xml.XmlReader;
            if (xmlReader != null)
            {
                Deserialize((System.Xml.XmlReader)value);
                return;
            }
            if (value is System.IO.BinaryReader)
            {
                Deserialize((System.IO.BinaryReader)value);
            }
        }

        private void Deserialize(System.IO.BinaryReader r)
        {
            // A length of zero or less imports nothing and keeps any existing key.
            int length = r.ReadInt32();
            if (length > 0)
            {
                byte[] key = r.ReadBytes(length);
                // Replaces the whole key, dropping any private part held before.
                ImportPublicKey(key);
            }
        }

        /// <summary>
        /// This consumes the reader to its end. Every Key element found replaces the key, so the
        /// last one wins.
        /// </summary>
        private void Deserialize(System.Xml.XmlReader r)
        {
            while (r.Read())
            {
                if (System.Xml.XmlNodeType.Element != r.NodeType)
                {
                    continue;
                }
                if ("Key" != r.Name)
                {
                    continue;
                }
                byte[] key = Convert.FromBase64String(r.ReadString());
                ImportPublicKey(key);
            }
        }

        /// <summary>
        /// Writes the public key to an XML or binary writer.
        /// </summary>
        void ConfigObject.WriteTo(object value)
        {
            System.Xml.XmlWriter writer = value as System.Xml.XmlWriter;
            if (writer != null)
            {
                Serialize((System.Xml.XmlWriter)value);
                return;
            }
            if (value is System.IO.BinaryWriter)
            {
                Serialize((System.IO.BinaryWriter)value);
            }
        }

        /// <summary>
        /// Only the public key is persisted, never the private part. A missing key is written as
        /// length 0, which the reader skips, so reading it back leaves the current key untouched.
        /// </summary>
        private void Serialize(System.IO.BinaryWriter w)
        {
            if (!HasPublicKey)
            {
                w.Write((int)0);
                return;
            }

            byte[] key = ToKeyBlob(true);
            w.Write((int)key.Length);
            w.Write(key);
        }

        /// <summary>
        /// When there is no public key, nothing is written, and reading it back leaves the key
        /// unchanged.
        /// </summary>
        private void Serialize(System.Xml.XmlWriter w)
        {
            if (HasPublicKey)
            {
                byte[] key = ToKeyBlob(true);
                w.WriteElementString("Key", Convert.ToBase64String(key));
            }
        }

        /// <summary>
        /// Writes the key in PEM format to a file.
        /// </summary>
        public void SaveToFile(string path, bool publicOnly)
        {
            if (path == null)
            {
                throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.GetString(4811), ResourceTables.GetIntAt(443)));
            }
            if (path.Length == 0)
            {
                throw new InvalidOperationException(StringResolver.Resolve(ConstantsHelper.GetString(5583), ResourceTables.GetIntAt(502)));
            }

            using (StreamWriter writer = new StreamWriter(path))
            {
                WritePem(writer, publicOnly);
            }
        }

        /// <summary>
        /// Writes the key in PEM format to a stream.
        /// </summary>
        public void Save(Stream stream, bool publicOnly)
        {
            if (stream == null)
            {
                throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.GetString(4830), ResourceTables.GetIntAt(444)));
            }

            // Disposing the writer also closes the caller's stream.
            using (StreamWriter writer = new StreamWriter(stream))
            {
                WritePem(writer, publicOnly);
            }
        }

        private void WritePem(TextWriter writer, bool publicOnly)
        {
            var pemWriter = new KeyTextWriter(writer);
            // With publicOnly false the private part is written.
            if (publicOnly)
            {
                pemWriter.Write(new Envelope(m_Key.PublicKey));
                return;
            }
            pemWriter.Write(new Envelope(m_Key.PrivateKey));
        }

        public XmlSignature ToXml()
        {
            return new XmlSignature(ToRsa());
        }

        /// <summary>
        /// Exports the public key or the private key as a base64 string.
        /// </summary>
        public string ToBase64(bool publicOnly)
        {
            return Convert.ToBase64String(ToKeyBlob(publicOnly));
        }

        /// <summary>
        /// Imports a key from a base64 string.
        /// </summary>
        public void ImportBase64(string value)
        {
            if (value == null)
                throw new ArgumentNullException("A key must be provided.");

            try
            {
                var key = Convert.FromBase64String(value);
                ImportKeyBlob(key);
            }
            catch (Exception)
            {
                throw new CryptographicException(StringResolver.Resolve(ConstantsHelper.GetString(5676), ResourceTables.GetIntAt(504)));
            }
        }

        /// <summary>
        /// Imports a .NET framework RSA key.
        /// </summary>
        /// <param name="key">A RSA key.</param>
        public void ImportRsa(System.Security.Cryptography.RSA key)
        {
            if (key == null)
            {
                throw new ArgumentNullException("RSA key is malformed.");
            }
            // If the first conversion throws CryptographicException, the second is tried. Any
            // other exception propagates and leaves m_Key unchanged.
            try
            {
                m_Key = new KeyPairData(new EndpointPair(new RsaPublicKey(key), new RsaPrivateKey(key.ExportParameters(true))));
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
                m_Key = new KeyPairData(new RsaPublicKey(key));
            }
            // The size is taken from the RSA object rather than derived from the converted key.
            m_RSAKeySize = key.KeySize;
        }

        /// <summary>
        /// Converts the key to a .NET framework RSA instance.
        /// </summary>
        public System.Security.Cryptography.RSA ToRsa()
        {
            // Prefers the private key, so the returned object can sign when one is held.
            EnsureKey();
            if (m_Key.PrivateKey != null)
            {
                return RsaFactory.FromPrivateKey(m_Key.PrivateKey);
            }
            return RsaFactory.FromPublicKey(m_Key.PublicKey);
        }

        /// <summary>
        /// Loads a key from a PFX file.
        /// </summary>
        public static RsaKey FromPfxFile(string path, System.Security.SecureString password = null)
        {
            if (path == null)
            {
                throw new ArgumentNullException("Path cannot be null.");
            }

            // The loader is disposed only after the key has been built from it.
            using (var loader = new PfxCertificateLoader())
            {
                return new RsaKey(loader.AcquireRsaProvider(null, path, password));
            }
        }

        /// <summary>
        /// Loads a key from a certificate.
        /// </summary>
        public static RsaKey FromCertificate(string certificate)
        {
            if (certificate == null)
            {
                throw new ArgumentNullException("Path cannot be null.");
            }

            using (var loader = new PfxCertificateLoader())
            {
                return new RsaKey(loader.AcquireRsaProvider(certificate, null, null));
            }
        }

        /// <summary>
        /// The private form is tried first so that a blob holding a private key keeps it. Any
        /// failure there is discarded and the blob is read again as a public key, so a malformed
        /// blob surfaces as the public-key error.
        /// </summary>
        private void ImportKeyBlob(byte[] value)
        {
            try
            {
                ImportPrivateKey(value);
            }
            catch (Exception)
            {
                ImportPublicKey(value);
            }
        }

        private void ImportPublicKey(byte[] value)
        {
            RsaPublicKey publicKey = (RsaPublicKey)KeyInfoCodec.ReadPublicKey(value);
            m_Key = new KeyPairData(publicKey);
            m_RSAKeySize = m_Key.ToParameters();
        }

        private void ImportPrivateKey(byte[] value)
        {
            Reader sequence = (Reader)Descriptor2.FromBytes(value);
            // The sequence must have exactly the expected number of elements; otherwise this
            // throws, and ImportKeyBlob then retries the same bytes as a public key.
            if (sequence.Count != ResourceTables.GetIntAt(59))
            {
                throw new CryptographicException(StringResolver.Resolve(ConstantsHelper.GetString(5763), ResourceTables.GetIntAt(508)));
            }
            var keyParameters = sequence;

            // The public key is rebuilt from the first two sequence values, the same two that
            // start the private key, so both halves always match.
            SourceStream publicKey = new RsaPublicKey(false, ((NameToken)keyParameters[1]).Value, ((NameToken)keyParameters[2]).Value);
            SourceStream privateKey = new RsaPrivateKey(((NameToken)keyParameters[1]).Value, ((NameToken)keyParameters[2]).Value, ((NameToken)keyParameters[3]).Value, ((NameToken)keyParameters[4]).Value, ((NameToken)keyParameters[5]).Value, ((NameToken)keyParameters[6]).Value, ((NameToken)keyParameters[7]).Value, ((NameToken)keyParameters[8]).Value);

            m_Key = new KeyPairData(new EndpointPair(publicKey, privateKey));
            m_RSAKeySize = m_Key.ToParameters();
        }

        private void EnsureKey()
        {
            if (m_Key == null || m_Key.PublicKey == null)
            {
                throw new CryptographicException(StringResolver.Resolve(ConstantsHelper.GetString(5829), ResourceTables.GetIntAt(509)));
            }
        }

        /// <summary>
        /// Unlike the parameterless overload, asking for the private form without a private key
        /// throws instead of falling back to the public form.
        /// </summary>
        private byte[] ToKeyBlob(bool publicOnly)
        {
            EnsureKey();
            if (publicOnly)
            {
                return KeyInfoCodec.PublicKeyInfo(m_Key.PublicKey).GetEncoded();
            }
            if (m_Key.PrivateKey == null)
            {
                throw new CryptographicException(StringResolver.Resolve(ConstantsHelper.GetString(5863), ResourceTables.GetIntAt(510)));
            }
            return KeyInfoCodec.PrivateKeyInfo(m_Key.PrivateKey).Owner.GetEncoded();
        }

        /// <summary>
        /// Falls back to the public key, so this succeeds for public-only instances.
        /// </summary>
        private byte[] ToKeyBlob()
        {
            EnsureKey();
            if (m_Key.PrivateKey != null)
            {
                return KeyInfoCodec.PrivateKeyInfo(m_Key.PrivateKey).Owner.GetEncoded();
            }
            return KeyInfoCodec.PublicKeyInfo(m_Key.PublicKey).GetEncoded();
        }

        /// <summary>
        /// Maps five slot numbers to fixed negative values; every other slot gives -1.
        /// </summary>
        internal static int ResolveSlot(int slot)
        {
            switch (slot)
            {
                case 145:
                    return -17;
                case 147:
                    return -18;
                case 148:
                    return -23;
                case 150:
                    return -241;
                case 151:
                    return -20;
                default:
                    return -1;
            }
        }

        internal sealed class KeyPairData
        {
            public RsaPublicKey PublicKey;
            public RsaPrivateKey PrivateKey;

            public KeyPairData(EndpointPair keyPair)
            {
                PublicKey = (RsaPublicKey)keyPair.Primary;
                PrivateKey = (RsaPrivateKey)keyPair.Secondary;
            }

            /// <summary>
            /// The public half is derived from the private key's two public values, so PublicKey is
            /// never null here.
            /// </summary>
            public KeyPairData(RsaPrivateKey key)
            {
                PublicKey = new RsaPublicKey(false, key.Modulus, key.PublicExponent);
                PrivateKey = key;
            }

            /// <summary>
            /// PrivateKey stays null, which HasPrivateKey and ToRsa rely on.
            /// </summary>
            public KeyPairData(RsaPublicKey key)
            {
                PublicKey = key;
            }

            /// <summary>
            /// Prefers the private key's modulus when present. If neither key is set, null is
            /// passed on.
            /// </summary>
            public int ToParameters()
            {
                EntityName modulus = null;
                if (PrivateKey != null)
                {
                    modulus = PrivateKey.Modulus;
                }
                else if (PublicKey != null)
                {
                    modulus = PublicKey.Modulus;
                }
                return modulus.BitLength;
            }
        }
    }
}

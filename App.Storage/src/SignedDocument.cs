using System;
using System.IO;
using System.Xml;

namespace App.Storage
{
	/// <summary>
	/// Holds a key channel built from a decoded block, plus a title, subject and enabled flag. It
	/// can be read from and written to XML or binary.
	/// </summary>
	internal sealed class SignedDocument : AsymmetricKey, ConfigObject, IKeyImport, ISerializableKey
	{
		private string title;

		private string subject;

		private SecureChannel channel;

		private bool enabled;

		/// <summary>
		/// At least one key is required. If both are given, their kinds must match, and the private
		/// block is the one used to build the document.
		/// </summary>
		public static SignedDocument Open(string publicKey, string privateKey = null)
		{
			bool noPublicKey = string.IsNullOrEmpty(publicKey);
			// An empty public key with a null private key fails here. An empty but non-null
			// private key gets past this check and fails at the next one.
			if (noPublicKey && privateKey == null)
			{
				throw new InvalidOperationException(StringResolver.Resolve(ConstantsHelper.Get(4222), ResourceTables.GetIntAt(435)));
			}
			bool noPrivateKey = string.IsNullOrEmpty(privateKey);
			if (noPublicKey & noPrivateKey)
			{
				throw new InvalidOperationException(StringResolver.Resolve(ConstantsHelper.Get(4274), ResourceTables.GetIntAt(436)));
			}
			Base64Codec codec = new Base64Codec();
			IDecodedBlock publicBlock = null;
			if (!noPublicKey)
			{
				publicBlock = KeyBlock.FromPublicKey(codec.Decode(publicKey));
			}
			IDecodedBlock privateBlock = null;
			if (!noPrivateKey)
			{
				privateBlock = KeyBlock.FromPrivateKey(codec.Decode(privateKey));
			}
			// A pair whose blocks report different kinds is rejected rather than silently mixed.
			if (privateBlock != null && publicBlock != null && privateBlock.Kind != publicBlock.Kind)
			{
				throw new InvalidOperationException(StringResolver.Resolve(ConstantsHelper.Get(4360), ResourceTables.GetIntAt(437)));
			}
			SignedDocument document = new SignedDocument(privateBlock != null ? privateBlock : publicBlock);
			// The raw key strings are stored as given, including null or empty.
			document.Title = publicKey;
			document.Subject = privateKey;
			return document;
		}

		public BlockKind Certificate
		{
			get
			{
				return channel.Source.Kind;
			}
		}

		public string Title
		{
			get
			{
				return title;
			}
			internal set
			{
				title = value;
			}
		}

		public string Subject
		{
			get
			{
				return subject;
			}
			internal set
			{
				subject = value;
			}
		}

		public bool Enabled
		{
			get
			{
				return enabled;
			}
			set
			{
				enabled = value;
			}
		}

		internal SecureChannel Data
		{
			get
			{
				return channel;
			}
		}

		public SignedDocument() : this(default(BlockKind))
		{
		}

		public SignedDocument(BlockKind kind)
		{
			channel = new SecureChannel(new KeyBlock(kind));
			Enabled = true;
		}

		private SignedDocument(IDecodedBlock block)
		{
			channel = new SecureChannel(block);
			Enabled = true;
		}

		public string FormatName
		{
			get
			{
				return StringResolver.Resolve(ConstantsHelper.Get(4421), ResourceTables.GetIntAt(438));
			}
		}

		/// <summary>
		/// Overwrites both subject and title from the channel. This replaces the key text that
		/// ApplyKey stores as the title.
		/// </summary>
		public void LoadMetadata()
		{
			KeyPair pair = channel.BuildKeyPair();
			subject = pair.First;
			title = pair.Second;
		}

		public byte[] Encrypt(byte[] data)
		{
			string key = Subject;
			// The key string must be non-empty. Otherwise an error is raised before the channel is
			// used.
			if (string.IsNullOrEmpty(key))
			{
				throw new InvalidOperationException(StringResolver.Resolve(ConstantsHelper.Get(4437), ResourceTables.GetIntAt(439)));
			}
			return channel.Decrypt(key, data);
		}

		public bool Verify(byte[] data, byte[] signature)
		{
			string key = Title;
			if (string.IsNullOrEmpty(key))
			{
				throw new InvalidOperationException(StringResolver.Resolve(ConstantsHelper.Get(4603), ResourceTables.GetIntAt(440)));
			}
			return channel.VerifySignature(key, data, signature);
		}

		/// <summary>
		/// Only XmlReader and BinaryReader are handled. Any other source, including null, does
		/// nothing.
		/// </summary>
		void ConfigObject.ReadFrom(object source)
		{
			XmlReader reader = source as XmlReader;
			if (reader != null)
			{
				ReadXml((XmlReader)source);
				return;
			}
			if (source is BinaryReader)
			{
				ReadBinary((BinaryReader)source);
			}
		}

		private void ReadBinary(BinaryReader reader)
		{
			string value = reader.ReadString();
			// A zero-length value leaves the document unchanged, which matches the empty string
			// WriteBinary writes.
			if (value.Length > 0)
			{
				ApplyKey(value);
			}
		}

		private void ReadXml(XmlReader reader)
		{
			while (reader.Read())
			{
				if (reader.NodeType != XmlNodeType.Element)
				{
					continue;
				}
				// On the key element the reader advances once, and the value at that position is
				// applied as the key. Elements other than the key and subject elements are
				// skipped.
				if (string.Equals(reader.Name, StringResolver.Resolve(ConstantsHelper.Get(4742), ResourceTables.GetIntAt(441))))
				{
					if (reader.Read())
					{
						string value = reader.Value;
						ApplyKey(value);
					}
				}
				else if (string.Equals(reader.Name, StringResolver.Resolve(ConstantsHelper.Get(4778), ResourceTables.GetIntAt(442))) && reader.Read())
				{
					subject = reader.Value;
				}
			}
		}

		void ConfigObject.WriteTo(object target)
		{
			XmlWriter writer = target as XmlWriter;
			if (writer != null)
			{
				WriteXml((XmlWriter)target);
				return;
			}
			if (target is BinaryWriter)
			{
				WriteBinary((BinaryWriter)target);
			}
		}

		private void WriteBinary(BinaryWriter writer)
		{
			// Exactly one string is always written, possibly empty, so ReadBinary always has
			// something to read.
			if (!string.IsNullOrEmpty(Title))
			{
				string key = Title;
				writer.Write(key);
				return;
			}
			writer.Write(string.Empty);
		}

		private void WriteXml(XmlWriter writer)
		{
			if (!(!string.IsNullOrEmpty(Title)))
			{
				return;
			}
			string key = Title;
			// The element name matches the one ReadXml looks for, so a written key can be read
			// back.
			if (!string.IsNullOrEmpty(key))
			{
				writer.WriteElementString(StringResolver.Resolve(ConstantsHelper.Get(4742), ResourceTables.GetIntAt(441)), key);
			}
		}

		public void SaveAs(string path, bool publicOnly)
		{
			if (path == null)
			{
				throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.Get(4811), ResourceTables.GetIntAt(443)));
			}
			StreamWriter writer = new StreamWriter(path);
			try
			{
				WriteKey(writer, publicOnly);
			}
			finally
			{
				if (writer != null)
				{
					// Disposal runs even if writing throws. A StreamWriter also disposes its
					// underlying stream unless it was created to leave it open.
					writer.Dispose();
				}
			}
		}

		public void Save(Stream stream, bool publicOnly)
		{
			if (stream == null)
			{
				throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.Get(4830), ResourceTables.GetIntAt(444)));
			}
			StreamWriter writer = new StreamWriter(stream);
			try
			{
				WriteKey(writer, publicOnly);
			}
			finally
			{
				if (writer != null)
				{
					writer.Dispose();
				}
			}
		}

		/// <summary>
		/// The publicOnly path writes data built from the other key string together with the
		/// channel's block. Each path throws if its own key string is empty.
		/// </summary>
		private void WriteKey(TextWriter writer, bool publicOnly)
		{
			KeyTextWriter keyWriter = new KeyTextWriter(writer);
			if (publicOnly)
			{
				if (string.IsNullOrEmpty(Title))
				{
					throw new InvalidOperationException(StringResolver.Resolve(ConstantsHelper.Get(4843), ResourceTables.GetIntAt(445)));
				}
				Base64Codec codec = new Base64Codec();
				IDecodedBlock block = Data.Source;
				ProviderReference reference = new ProviderReference(block.Domain.Issuer.DecodePoint(codec.Decode(Title)), block.Domain);
				keyWriter.Write(new Envelope(reference));
				return;
			}
			if (string.IsNullOrEmpty(Subject))
			{
				throw new InvalidOperationException(StringResolver.Resolve(ConstantsHelper.Get(4909), ResourceTables.GetIntAt(446)));
			}
			Base64Codec privateCodec = new Base64Codec();
			IDecodedBlock privateBlock = Data.Source;
			ModelReference model = new ModelReference(new EntityName(privateCodec.Decode(Subject)), privateBlock.Domain);
			keyWriter.Write(new Envelope(model));
		}

		private void ApplyKey(string key)
		{
			Base64Codec codec = new Base64Codec();
			// The raw key text becomes the title until LoadMetadata replaces it.
			title = key;
			channel = new SecureChannel(KeyBlock.FromPublicKey(codec.Decode(key)));
		}
	}
}

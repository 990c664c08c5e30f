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
			bool noPublicKey = BoolConverter.IsNullOrEmpty(publicKey);
			// An empty public key with a null private key fails here. An empty but non-null
			// private key gets past this check and fails at the next one.
			if (noPublicKey && privateKey == null)
			{
				throw InstanceHolder036.Invoke(StringResolver.Resolve(ConstantsHelper.Get(4222), ResourceTables.GetIntAt(435)));
			}
			bool noPrivateKey = BoolConverter.IsNullOrEmpty(privateKey);
			if (noPublicKey & noPrivateKey)
			{
				throw InstanceHolder036.Invoke(StringResolver.Resolve(ConstantsHelper.Get(4274), ResourceTables.GetIntAt(436)));
			}
			Base64Codec codec = InstanceHolder037.Invoke();
			IDecodedBlock publicBlock = null;
			if (!noPublicKey)
			{
				publicBlock = InstanceHolder039.Invoke(InstanceHolder038.Invoke(codec, publicKey));
			}
			IDecodedBlock privateBlock = null;
			if (!noPrivateKey)
			{
				privateBlock = InstanceHolder040.Invoke(InstanceHolder038.Invoke(codec, privateKey));
			}
			// A pair whose blocks report different kinds is rejected rather than silently mixed.
			if (privateBlock != null && publicBlock != null && InstanceHolder041.Invoke(privateBlock) != InstanceHolder041.Invoke(publicBlock))
			{
				throw InstanceHolder036.Invoke(StringResolver.Resolve(ConstantsHelper.Get(4360), ResourceTables.GetIntAt(437)));
			}
			SignedDocument document = InstanceHolder042.Invoke(privateBlock != null ? privateBlock : publicBlock);
			// The raw key strings are stored as given, including null or empty.
			InstanceHolder043.Invoke(document, publicKey);
			InstanceHolder044.Invoke(document, privateKey);
			return document;
		}

		public BlockKind Certificate
		{
			get
			{
				return InstanceHolder041.Invoke(InstanceHolder045.Invoke(channel));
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
			channel = InstanceHolder047.Invoke(InstanceHolder046.Invoke(kind));
			InstanceHolder048.Invoke(this, true);
		}

		internal SignedDocument(IDecodedBlock block)
		{
			channel = InstanceHolder047.Invoke(block);
			InstanceHolder048.Invoke(this, true);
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
			KeyPair pair = InstanceHolder049.Invoke(channel);
			subject = pair.First;
			title = pair.Second;
		}

		public byte[] Encrypt(byte[] data)
		{
			string key = InstanceHolder050.Invoke(this);
			// The key string must be non-empty. Otherwise an error is raised before the channel is
			// used.
			if (BoolConverter.IsNullOrEmpty(key))
			{
				throw ErrorFactory.Create(StringResolver.Resolve(ConstantsHelper.Get(4437), ResourceTables.GetIntAt(439)));
			}
			return InstanceHolder051.Invoke(channel, key, data);
		}

		public bool Verify(byte[] data, byte[] signature)
		{
			string key = InstanceHolder052.Invoke(this);
			if (BoolConverter.IsNullOrEmpty(key))
			{
				throw ErrorFactory.Create(StringResolver.Resolve(ConstantsHelper.Get(4603), ResourceTables.GetIntAt(440)));
			}
			return InstanceHolder053.Invoke(channel, key, data, signature);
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
				InstanceHolder054.Invoke(this, (XmlReader)source);
				return;
			}
			if (source is BinaryReader)
			{
				InstanceHolder055.Invoke(this, (BinaryReader)source);
			}
		}

		internal void ReadBinary(BinaryReader reader)
		{
			string value = InstanceHolder056.Invoke(reader);
			// A zero-length value leaves the document unchanged, which matches the empty string
			// WriteBinary writes.
			if (LengthOf.Get(value) > 0)
			{
				InstanceHolder057.Invoke(this, value);
			}
		}

		internal void ReadXml(XmlReader reader)
		{
			while (InstanceHolder060.Invoke(reader))
			{
				if (InstanceHolder058.Invoke(reader) != XmlNodeType.Element)
				{
					continue;
				}
				// On the key element the reader advances once, and the value at that position is
				// applied as the key. Elements other than the key and subject elements are
				// skipped.
				if (BooleanHelper.AreEqual(InstanceHolder059.Invoke(reader), StringResolver.Resolve(ConstantsHelper.Get(4742), ResourceTables.GetIntAt(441))))
				{
					if (InstanceHolder060.Invoke(reader))
					{
						string value = InstanceHolder061.Invoke(reader);
						InstanceHolder057.Invoke(this, value);
					}
				}
				else if (BooleanHelper.AreEqual(InstanceHolder059.Invoke(reader), StringResolver.Resolve(ConstantsHelper.Get(4778), ResourceTables.GetIntAt(442))) && InstanceHolder060.Invoke(reader))
				{
					subject = InstanceHolder061.Invoke(reader);
				}
			}
		}

		void ConfigObject.WriteTo(object target)
		{
			XmlWriter writer = target as XmlWriter;
			if (writer != null)
			{
				InstanceHolder062.Invoke(this, (XmlWriter)target);
				return;
			}
			if (target is BinaryWriter)
			{
				InstanceHolder063.Invoke(this, (BinaryWriter)target);
			}
		}

		internal void WriteBinary(BinaryWriter writer)
		{
			// Exactly one string is always written, possibly empty, so ReadBinary always has
			// something to read.
			if (InstanceHolder064.Invoke(this))
			{
				string key = InstanceHolder052.Invoke(this);
				InstanceHolder065.Invoke(writer, key);
				return;
			}
			InstanceHolder065.Invoke(writer, string.Empty);
		}

		internal void WriteXml(XmlWriter writer)
		{
			if (!InstanceHolder064.Invoke(this))
			{
				return;
			}
			string key = InstanceHolder052.Invoke(this);
			// The element name matches the one ReadXml looks for, so a written key can be read
			// back.
			if (!InstanceHolder066.Invoke(key))
			{
				InstanceHolder067.Invoke(writer, StringResolver.Resolve(ConstantsHelper.Get(4742), ResourceTables.GetIntAt(441)), key);
			}
		}

		public void SaveAs(string path, bool publicOnly)
		{
			if (path == null)
			{
				throw ExceptionFactory.Create(StringResolver.Resolve(ConstantsHelper.Get(4811), ResourceTables.GetIntAt(443)));
			}
			StreamWriter writer = InstanceHolder068.Invoke(path);
			try
			{
				InstanceHolder069.Invoke(this, writer, publicOnly);
			}
			finally
			{
				if (writer != null)
				{
					// Disposal runs even if writing throws. A StreamWriter also disposes its
					// underlying stream unless it was created to leave it open.
					DisposeHelper.Dispose(writer);
				}
			}
		}

		public void Save(Stream stream, bool publicOnly)
		{
			if (stream == null)
			{
				throw ExceptionFactory.Create(StringResolver.Resolve(ConstantsHelper.Get(4830), ResourceTables.GetIntAt(444)));
			}
			StreamWriter writer = InstanceHolder070.Invoke(stream);
			try
			{
				InstanceHolder069.Invoke(this, writer, publicOnly);
			}
			finally
			{
				if (writer != null)
				{
					DisposeHelper.Dispose(writer);
				}
			}
		}

		/// <summary>
		/// The publicOnly path writes data built from the other key string together with the
		/// channel's block. Each path throws if its own key string is empty.
		/// </summary>
		internal void WriteKey(TextWriter writer, bool publicOnly)
		{
			KeyTextWriter keyWriter = InstanceHolder071.Invoke(writer);
			if (publicOnly)
			{
				if (BoolConverter.IsNullOrEmpty(InstanceHolder052.Invoke(this)))
				{
					throw ErrorFactory.Create(StringResolver.Resolve(ConstantsHelper.Get(4843), ResourceTables.GetIntAt(445)));
				}
				Base64Codec codec = InstanceHolder037.Invoke();
				IDecodedBlock block = InstanceHolder045.Invoke(InstanceHolder077.Invoke(this));
				ProviderReference reference = InstanceHolder076.Invoke(InstanceHolder074.Invoke(InstanceHolder073.Invoke(block), InstanceHolder038.Invoke(codec, InstanceHolder052.Invoke(this))), InstanceHolder075.Invoke(block));
				InstanceHolder079.Invoke(keyWriter, InstanceHolder078.Invoke(reference));
				return;
			}
			if (BoolConverter.IsNullOrEmpty(InstanceHolder050.Invoke(this)))
			{
				throw ErrorFactory.Create(StringResolver.Resolve(ConstantsHelper.Get(4909), ResourceTables.GetIntAt(446)));
			}
			Base64Codec privateCodec = InstanceHolder037.Invoke();
			IDecodedBlock privateBlock = InstanceHolder045.Invoke(InstanceHolder077.Invoke(this));
			ModelReference model = InstanceHolder081.Invoke(InstanceHolder080.Invoke(InstanceHolder038.Invoke(privateCodec, InstanceHolder050.Invoke(this))), InstanceHolder075.Invoke(privateBlock));
			InstanceHolder079.Invoke(keyWriter, InstanceHolder078.Invoke(model));
		}

		internal void ApplyKey(string key)
		{
			Base64Codec codec = InstanceHolder037.Invoke();
			// The raw key text becomes the title until LoadMetadata replaces it.
			title = key;
			channel = InstanceHolder047.Invoke(InstanceHolder039.Invoke(InstanceHolder038.Invoke(codec, key)));
		}
	}
}

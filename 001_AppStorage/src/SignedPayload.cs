using System;
using System.IO;
using System.Collections.Generic;

namespace App.Storage
{		
	internal sealed class SignedPayload: ISignable, IResourceHost, IBinarySerializable, IPayloadSource
	{
		private List<License3> certificates;
		private AsymmetricKey key;
		private Signer signer;
		internal byte[] content;
		private byte[] signature;
		private byte[] signingData;

		public event EventHandler<MessageEventArgs> Signing;
		public event EventHandler<ChangedEventArgs> Signed;

		public Signer Signer
		{
			get { return signer; }
			set { signer = value; }
		}

		public AsymmetricKey Key
		{
			get { return key; }
			set { key = value; }
		}

		public SignedPayload()
		{
			Initialize(null);
		}

		public SignedPayload(AsymmetricKey initialKey)
		{
			if (initialKey == null)
			{
				throw ExceptionFactory.tvb(StringResolver.tuz(ConstantsHelper.occ(20834), ResourceTables.GetIntAt(993)));
			}
			Initialize(initialKey);
		}

		private void Initialize(AsymmetricKey initialKey)
		{
			certificates = new List<License3>();
			// The default content length comes from License4.FormatVersion and is later passed to
			// the record when loading.
			content = new byte[License4.FormatVersion];
			key = initialKey;
			signer = null;
		}

		public string ProtectText(string format)
		{
			return SignText(format);
		}

		private void OnSigning(MessageEventArgs args)
		{
			// Copying to a local means an unsubscribe between the check and the call cannot cause
			// a null invocation.
			EventHandler<MessageEventArgs> handler = Signing;
			if (handler != null)
			{
				handler(this, args);
			}
		}

		internal void RaiseSigning(MessageEventArgs args)
		{
			OnSigning(args);
		}

		private void OnSigned(ChangedEventArgs args)
		{
			EventHandler<ChangedEventArgs> handler = Signed;
			if (handler != null)
			{
				handler(this, args);
			}
		}

		internal void RaiseSigned(ChangedEventArgs args)
		{
			OnSigned(args);
		}

		public string SignText(string format)
		{
			if (format == null)
			{
				throw ExceptionFactory.tvb(StringResolver.tuz(ConstantsHelper.occ(20879), ResourceTables.GetIntAt(994)));
			}
			// An empty format is not an error and gives the same text as ToString.
			if (format == string.Empty)
			{
				return ToString();
			}
			CodecBase codec = null;
			string normalized = SingletonHolder492.xlq(format);
			if (normalized == StringResolver.tuz(ConstantsHelper.occ(20804), ResourceTables.GetIntAt(992)))
			{
				codec = InstanceHolder037.uoh();
			}
			else if (normalized == StringResolver.tuz(ConstantsHelper.occ(20788), ResourceTables.GetIntAt(991)))
			{
				codec = SingletonHolder493.xls();
			}
			else
			{
				// Any format other than the two recognised names throws.
				throw InstanceHolder036.uof(StringResolver.tuz(ConstantsHelper.occ(20888), ResourceTables.GetIntAt(995)));
			}
			byte[] payload = GetPayload();
			return SingletonHolder394.xec(codec, payload);
		}

		public override string ToString()
		{
			byte[] payload = GetPayload();
			// A result of 1 selects the xls codec. Any other value uses the uoh codec.
			if ((int)SingletonHolder495.xlw(this) == 1)
			{
				return SingletonHolder496.xly(SingletonHolder493.xls(), payload);
			}
			return SingletonHolder497.xma(InstanceHolder037.uoh(), payload);
		}

		public IEnumerable<License3> GetCertificates()
		{
			return certificates;
		}

		public void LoadFromStream(Stream stream)
		{
			if (stream == null)
			{
				throw ExceptionFactory.tvb(StringResolver.tuz(ConstantsHelper.occ(4830), ResourceTables.GetIntAt(444)));
			}
			// Disposing the reader also closes the caller's stream, so the stream cannot be reused
			// afterwards.
			using (StreamReader reader = new StreamReader(stream))
			{
				LoadFrom(reader);
			}
		}

		public void LoadFrom(TextReader reader)
		{
			if (reader == null)
			{
				throw ExceptionFactory.tvb(StringResolver.tuz(ConstantsHelper.occ(20942), ResourceTables.GetIntAt(996)));
			}
			string text = reader.ReadToEnd();
			BinaryRecord record = SingletonHolder360.xbm(SingletonHolder501.xmi(this));
			// The record is read with the current content length, so SetBufferSize must come
			// before loading.
			SingletonHolder499.xme(record, content.Length);
			SingletonHolder361.xbo(record, text);
			certificates = SingletonHolder500.xmg(SingletonHolder371.xci(record));
			// A key that is already set wins over the one stored in the record.
			if (key == null)
			{
				key = SingletonHolder363.xbs(record);
			}
			content = record.Content;
			signingData = SingletonHolder366.xby(record);
			signature = SingletonHolder482.xkw(record);
		}

		public void LoadFromPath(string path)
		{
			BinaryRecord record = SingletonHolder360.xbm(SingletonHolder501.xmi(this));
			SingletonHolder499.xme(record, content.Length);
			SingletonHolder361.xbo(record, path);
			certificates = SingletonHolder500.xmg(SingletonHolder371.xci(record));
			if (key == null)
			{
				key = SingletonHolder363.xbs(record);
			}
			content = record.Content;
			signingData = SingletonHolder366.xby(record);
			signature = SingletonHolder482.xkw(record);
		}

		public void SaveToStream(Stream stream)
		{
			if (stream == null)
			{
				throw ExceptionFactory.tvb(StringResolver.tuz(ConstantsHelper.occ(4830), ResourceTables.GetIntAt(444)));
			}
			// Disposing the writer closes the caller's stream as well.
			using (StreamWriter writer = new StreamWriter(stream))
			{
				SaveTo(writer);
			}
		}

		public void SaveTo(TextWriter writer)
		{
			if (writer == null)
			{
				throw ExceptionFactory.tvb(StringResolver.tuz(ConstantsHelper.occ(25865), ResourceTables.GetIntAt(537)));
			}
			writer.Write(ToString());
		}

		public void SetBufferSize(int size)
		{
			if (size < 0)
			{
				throw InstanceHolder125.uvb(StringResolver.tuz(ConstantsHelper.occ(20955), ResourceTables.GetIntAt(997)));
			}
			// Zero is allowed and gives an empty, zero-filled buffer.
			content = new byte[size];
			signingData = null;
		}

		public void SetContent(byte[] data)
		{
			if (data == null)
			{
				throw ExceptionFactory.tvb(StringResolver.tuz(ConstantsHelper.occ(20974), ResourceTables.GetIntAt(998)));
			}
			// The array is kept by reference, so later edits by the caller change the content.
			content = data;
			signingData = null;
		}

		public void AddCertificate(License3 certificate)
		{
			if (certificate == null)
			{
				throw ExceptionFactory.tvb(StringResolver.tuz(ConstantsHelper.occ(7923), ResourceTables.GetIntAt(253)));
			}
			// A match is replaced in place and keeps its position, so duplicates are never
			// appended.
			int index = IndexOfCertificate(certificate);
			if (index != -1)
			{
				certificates[index] = certificate;
			}
			else
			{
				certificates.Add(certificate);
			}
			// Any certificate change makes the current signature stale, so both it and the cached
			// signing data are dropped.
			ResetSignature();
		}

		public bool RemoveCertificate(License3 certificate)
		{
			if (certificate == null)
			{
				throw ExceptionFactory.tvb(StringResolver.tuz(ConstantsHelper.occ(7923), ResourceTables.GetIntAt(253)));
			}
			int index = IndexOfCertificate(certificate);
			if (index == -1)
			{
				return false;
			}
			certificates.RemoveAt(index);
			ResetSignature();
			return true;
		}

		public void Sign()
		{
			// Throws before any signing data is built when no key is set.
			AsymmetricKey signingKey = GetKey();
			byte[] data = GetSigningData();
			try
			{
				signature = SingletonHolder510.xna(signingKey, data);
			}
			catch (Exception ex)
			{
				// Every signing failure is rethrown as one exception type, with the cause kept as
				// the inner exception.
				throw SingletonHolder050.wdq(StringResolver.tuz(ConstantsHelper.occ(20989), ResourceTables.GetIntAt(999)), ex);
			}
		}

		public bool Verify()
		{
			AsymmetricKey signingKey = GetKey();
			byte[] data = GetSigningData();
			return SingletonHolder368.xcc(signingKey, data, signature);
		}

		bool ISignable.CanSign()
		{
			return key != null && !ReferenceEquals(key, this);
		}

		private AsymmetricKey GetKey()
		{
			if (key == null)
			{
				throw amx.pcw(StringResolver.tuz(ConstantsHelper.occ(21071), ResourceTables.GetIntAt(265)));
			}
			return key;
		}

		private void ResetSignature()
		{
			signingData = null;
			signature = null;
		}

		/// <summary>
		/// Matches first by list equality, then by equal tvv values. A certificate whose tvv is
		/// null is matched only by equality.
		/// </summary>
		private int IndexOfCertificate(License3 certificate)
		{
			if (certificate == null)
			{
				return -1;
			}
			int index = certificates.IndexOf(certificate);
			if (index != -1)
			{
				return index;
			}
			if (CompanyNameReader.tvv(certificate) == null)
			{
				return index;
			}
			for (int i = 0; i < certificates.Count; i++)
			{
				if (CompanyNameReader.tvv(certificates[i]) == CompanyNameReader.tvv(certificate))
				{
					return i;
				}
			}
			return index;
		}

		private byte[] GetSigningData()
		{
			// This is a cache. It is cleared when the content or certificates change and replaced
			// on load, so a loaded package verifies against its stored signing data.
			if (signingData != null)
			{
				return signingData;
			}
			// The write order (content, then xno(this), then certificates) fixes the bytes that
			// get signed, so changing it makes existing signatures fail to verify.
			PackageWriter writer = SingletonHolder511.xnk();
			SingletonHolder512.xnm(writer, content);
			SingletonHolder514.xnq(writer, SingletonHolder513.xno(this));
			SingletonHolder510.xni(writer, certificates);
			signingData = SingletonHolder515.xns(writer);
			return signingData;
		}

		private byte[] GetPayload()
		{
			PackageWriter writer = SingletonHolder511.xnk();
			SingletonHolder512.xnm(writer, content);
			// Unlike the signing data, the payload puts the signature between content and the
			// xno(this) block.
			SingletonHolder516.xnu(writer, signature);
			SingletonHolder514.xnq(writer, SingletonHolder513.xno(this));
			SingletonHolder510.xni(writer, certificates);
			signingData = SingletonHolder515.xns(writer);
			return SingletonHolder517.xnw(writer);
		}
	
		/// <summary>
		/// Routes manifest lookups to the owner's events, and handlers supply the result through
		/// the event args.
		/// </summary>
		internal sealed class PayloadResolver: ManifestResolver, ConfigContext, LicenseSource, IResourceLocator, IResourceProvider
		{
			private SignedPayload owner;

			public PayloadResolver(SignedPayload payload)
			{
				if (payload == null)
				{
					throw ExceptionFactory.tvb(StringResolver.tuz(ConstantsHelper.occ(23758), ResourceTables.GetIntAt(906)));
				}
				this.owner = payload;
			}

			public Observable ResolveElement(string name, string space)
			{
				// The namespace is ignored, so lookup is by name only.
				return ResolveFallbackElement(name);
			}

			public override Observable ResolveFallbackElement(string name)
			{
				MessageEventArgs args = SingletonHolder382.xde(name);
				owner.RaiseSigning(args);
				return SingletonHolder384.xdi(args);
			}

			public override AsymmetricKey ResolveFallbackDocument(string name)
			{
				ChangedEventArgs args = SingletonHolder385.xdk(name);
				owner.RaiseSigned(args);
				return SingletonHolder387.xdo(args);
			}
		}
	}
}

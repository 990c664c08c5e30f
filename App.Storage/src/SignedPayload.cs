/*
 * Holds a content byte block and a list of License3 certificates, signs them with an
 * AsymmetricKey, and reads or writes the whole package as Base64 or Base32 text. The bytes that
 * get signed come from PackageWriter (content, a flag for whether Signer is set, then the
 * certificates) and are cached in signingData until content or certificates change. Loading goes
 * through BinaryRecord, which receives a nested PayloadResolver. The resolver turns its lookups
 * into Signing and Signed events, so subscribers supply elements and keys. Sign and Verify need a
 * key, either given to the constructor or taken from a loaded record.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace App.Storage
{		
	internal sealed class SignedPayload: ISignable, IResourceHost, IBinarySerializable, IPayloadSource
	{
		private List<License3> certificates;
		private AsymmetricKey key;
		private Signer signer;
		/// <summary>
		/// Starts with length License4.FormatVersion; its first byte decides which codec ToString
		/// uses.
		/// </summary>
		internal byte[] content;
		private byte[] signature;
		/// <summary>
		/// Cached bytes that Sign and Verify operate on; null means GetSigningData rebuilds them on
		/// the next call.
		/// </summary>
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
				// A null key is rejected here; the parameterless constructor is the way to start
				// without a key.
				throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(20834), ResourceTables.GetIntAt(993)));
			}
			Initialize(initialKey);
		}

		private void Initialize(AsymmetricKey initialKey)
		{
			certificates = new List<License3>();
			// LoadFrom and LoadFromPath pass this length to BinaryRecord.SetBufferSize, so it must
			// be set before any load.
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
				throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(20879), ResourceTables.GetIntAt(994)));
			}
			if (format == string.Empty)
			{
				// An empty format falls back to ToString, which picks the codec from the first
				// content byte.
				return ToString();
			}
			CodecBase codec = null;
			// Trimming and upper-casing make the match ignore case and surrounding spaces; any
			// value matching neither name throws below.
			string normalized = format.Trim().ToUpperInvariant();
			if (normalized == StringResolver.tuz(ConstantsHelper.occ(20804), ResourceTables.GetIntAt(992)))
			{
				codec = new Base64Codec();
			}
			else if (normalized == StringResolver.tuz(ConstantsHelper.occ(20788), ResourceTables.GetIntAt(991)))
			{
				codec = new Base32Codec();
			}
			else
			{
				throw new InvalidOperationException(StringResolver.tuz(ConstantsHelper.occ(20888), ResourceTables.GetIntAt(995)));
			}
			byte[] payload = GetPayload();
			return codec.Encode(payload);
		}

		public override string ToString()
		{
			byte[] payload = GetPayload();
			// An empty content array counts as 0 and gives Base64; for example, content[0] == 1
			// selects Base32, and content[0] == 2 selects Base64.
			if ((content.Length > 0 ? content[0] : 0) == 1)
			{
				return new Base32Codec().Encode(payload);
			}
			return new Base64Codec().Encode(payload);
		}

		public IEnumerable<License3> GetCertificates()
		{
			return certificates;
		}

		public void LoadFromStream(Stream stream)
		{
			if (stream == null)
			{
				throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(4830), ResourceTables.GetIntAt(444)));
			}
			// Disposing the reader also closes the caller's stream.
			using (StreamReader reader = new StreamReader(stream))
			{
				LoadFrom(reader);
			}
		}

		public void LoadFrom(TextReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(20942), ResourceTables.GetIntAt(996)));
			}
			string text = reader.ReadToEnd();
			BinaryRecord record = new BinaryRecord(new PayloadResolver(this));
			record.SetBufferSize(content.Length);
			record.Load(text);
			// Takes a copy of the record's items. The record's key is used only when none is set,
			// so a key given to the constructor wins over the loaded one.
			certificates = new List<License3>(record.Items);
			if (key == null)
			{
				key = record.Key;
			}
			content = record.Content;
			signingData = record.Data;
			signature = record.Signature;
		}

		public void LoadFromPath(string path)
		{
			BinaryRecord record = new BinaryRecord(new PayloadResolver(this));
			record.SetBufferSize(content.Length);
			record.Load(path);
			certificates = new List<License3>(record.Items);
			if (key == null)
			{
				key = record.Key;
			}
			content = record.Content;
			signingData = record.Data;
			signature = record.Signature;
		}

		public void SaveToStream(Stream stream)
		{
			if (stream == null)
			{
				throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(4830), ResourceTables.GetIntAt(444)));
			}
			// Disposing the writer flushes the text and closes the caller's stream.
			using (StreamWriter writer = new StreamWriter(stream))
			{
				SaveTo(writer);
			}
		}

		public void SaveTo(TextWriter writer)
		{
			if (writer == null)
			{
				throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(25865), ResourceTables.GetIntAt(537)));
			}
			writer.Write(ToString());
		}

		public void SetBufferSize(int size)
		{
			if (size < 0)
			{
				throw new ArgumentOutOfRangeException(StringResolver.tuz(ConstantsHelper.occ(20955), ResourceTables.GetIntAt(997)));
			}
			// The new array is zero-filled, and size 0 is accepted. Only the cached signing data
			// is cleared; the old signature stays until Sign runs again.
			content = new byte[size];
			signingData = null;
		}

		public void SetContent(byte[] data)
		{
			if (data == null)
			{
				throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(20974), ResourceTables.GetIntAt(998)));
			}
			content = data;
			signingData = null;
		}

		public void AddCertificate(License3 certificate)
		{
			if (certificate == null)
			{
				throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(7923), ResourceTables.GetIntAt(253)));
			}
			// An entry that is equal or has the same CompanyName is replaced in place, otherwise
			// the certificate is appended. Either way the signature is dropped, because the signed
			// bytes include the certificates.
			int index = IndexOfCertificate(certificate);
			if (index != -1)
			{
				certificates[index] = certificate;
			}
			else
			{
				certificates.Add(certificate);
			}
			ResetSignature();
		}

		public bool RemoveCertificate(License3 certificate)
		{
			if (certificate == null)
			{
				throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(7923), ResourceTables.GetIntAt(253)));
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
			AsymmetricKey signingKey = GetKey();
			byte[] data = GetSigningData();
			try
			{
				// Encrypt over the signing data yields the signature. Any failure is rethrown as a
				// CryptographicException that keeps the original as its inner exception.
				signature = signingKey.Encrypt(data);
			}
			catch (Exception ex)
			{
				throw new CryptographicException(StringResolver.tuz(ConstantsHelper.occ(20989), ResourceTables.GetIntAt(999)), ex);
			}
		}

		public bool Verify()
		{
			AsymmetricKey signingKey = GetKey();
			byte[] data = GetSigningData();
			return signingKey.Verify(data, signature);
		}

		bool ISignable.CanSign()
		{
			// Signing is possible only when a key is set and that key is not this object itself.
			return key != null && !ReferenceEquals(key, this);
		}

		private AsymmetricKey GetKey()
		{
			if (key == null)
			{
				throw new InvalidOperationException(StringResolver.tuz(ConstantsHelper.occ(21071), ResourceTables.GetIntAt(265)));
			}
			return key;
		}

		private void ResetSignature()
		{
			signingData = null;
			signature = null;
		}

		/// <summary>
		/// Looks for list equality first, then falls back to the first entry with the same non-null
		/// CompanyName, and returns -1 when neither matches.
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
			if (certificate.CompanyName == null)
			{
				return index;
			}
			for (int i = 0; i < certificates.Count; i++)
			{
				if (certificates[i].CompanyName == certificate.CompanyName)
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
			PackageWriter writer = new PackageWriter();
			writer.WriteBlock(content);
			// The order content, flag, certificates must match what Verify expects, since a change
			// in order alters the signed bytes.
			writer.WriteFlag(Signer != null);
			writer.WriteLicenses(certificates);
			signingData = writer.Data;
			return signingData;
		}

		private byte[] GetPayload()
		{
			PackageWriter writer = new PackageWriter();
			writer.WriteBlock(content);
			// The payload writes the same pieces as the signing data, with the signature inserted
			// between the content and the flag.
			writer.WriteSignature(signature);
			writer.WriteFlag(Signer != null);
			writer.WriteLicenses(certificates);
			signingData = writer.Data;
			return writer.ToArray();
		}
	
		/// <summary>
		/// Lets BinaryRecord resolve names during a load by asking the owning payload's event
		/// subscribers.
		/// </summary>
		internal sealed class PayloadResolver: ManifestResolver, ConfigContext, LicenseSource, IResourceLocator, IResourceProvider
		{
			private SignedPayload owner;

			public PayloadResolver(SignedPayload payload)
			{
				if (payload == null)
				{
					throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(23758), ResourceTables.GetIntAt(906)));
				}
				this.owner = payload;
			}

			public Observable ResolveElement(string name, string space)
			{
				return ResolveFallbackElement(name);
			}

			public override Observable ResolveFallbackElement(string name)
			{
				// Raises Signing with the name; a handler answers by setting Payload, which stays
				// at whatever MessageEventArgs sets it to when no handler is attached.
				MessageEventArgs args = new MessageEventArgs(name);
				owner.RaiseSigning(args);
				return args.Payload;
			}

			public override AsymmetricKey ResolveFallbackDocument(string name)
			{
				// Raises Signed so a subscriber can supply a key for the name through Result.
				ChangedEventArgs args = new ChangedEventArgs(name);
				owner.RaiseSigned(args);
				return args.Result;
			}
		}
	}
}

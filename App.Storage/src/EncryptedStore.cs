/*
 * Keeps an encrypted record of a creation time, a last-modified time and a revision count in
 * isolated storage, in a file whose name is built from the caller's name. The constructor loads
 * the record: an existing file is decrypted and read, then Touch raises the revision and checks
 * the timestamps, and Save encrypts and rewrites the file. A missing file gets a fresh header
 * written. ReadHeader and Save build their DES provider from the same file name, so a record can
 * only be read back under the name it was saved with.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Security.Cryptography;

namespace App.Storage
{
	internal sealed class EncryptedStore
	{
		internal sealed class StoreHeader
		{
			public DateTime Created;

			public DateTime Modified;

			public int Revision;

			public StoreHeader()
			{
				// Both timestamps are set from a single call, so a new header starts with Created
				// equal to Modified.
				Created = (this.Modified = TimestampProvider.txl());
			}
		}

		/// <summary>
		/// This starts as the fresh header made in the constructor and is replaced only when a
		/// stored file is read.
		/// </summary>
		private EncryptedStore.StoreHeader header;

		/// <summary>
		/// This is set when a stored file exists but reading it fails with anything other than an
		/// IOException.
		/// </summary>
		private bool isCorrupt;

		/// <summary>
		/// This is set by Touch when the stored timestamps run backwards or when the current time
		/// fails the comparison against either stored timestamp.
		/// </summary>
		private bool clockTampered;

		public DateTime Created
		{
			get
			{
				return this.header.Created;
			}
		}

		public DateTime Modified
		{
			get
			{
				return this.header.Modified;
			}
		}

		public int Revision
		{
			get
			{
				return this.header.Revision;
			}
		}

		public EncryptedStore(string name)
		{
			if (name == null)
			{
				throw ExceptionFactory.tvb(StringResolver.tuz(ConstantsHelper.occ(33084), ResourceTables.GetIntAt(1311)));
			}
			// The header must exist before Load runs, because Load saves it as it is when no file
			// is found.
			header = new StoreHeader();
			this.Load(name);
		}

		private void Load(string name)
		{
			string filename = Formatter2.oxa(StringResolver.tuz(ConstantsHelper.occ(33095), ResourceTables.GetIntAt(1312)), fme.zbi(name));
			IsolatedStorageFile isolatedStorageFile = ftf.zpi();
			try
			{
				bool exists = InstanceHolder458.vus(fth.zpm(ftg.zpk(isolatedStorageFile, StringResolver.tuz(ConstantsHelper.occ(17351), ResourceTables.GetIntAt(861)))), filename);
				if (exists)
				{
					try
					{
						header = this.ReadHeader(filename, isolatedStorageFile);
					}
					catch (IOException)
					{
						// I/O errors go to the caller. Any other failure while decrypting or
						// parsing marks the store corrupt and returns before Touch and Save, so
						// the file is left unwritten.
						throw;
					}
					catch (Exception)
					{
						isCorrupt = true;
						return;
					}
				}
				// This is reached both for a readable existing file and for a missing one, so
				// every successful load writes the record back with a higher revision.
				this.Touch();
				this.Save(filename, isolatedStorageFile);
			}
			finally
			{
				if (isolatedStorageFile != null)
				{
					DisposeHelper.pbw(isolatedStorageFile);
				}
			}
		}

		private void Touch()
		{
			// The revision rises even when a check below fails and Modified is left unchanged, and
			// Load still saves that result.
			header.Revision++;
			if (fmi.zbq(ref header.Created) > fmi.zbq(ref header.Modified))
			{
				clockTampered = true;
				return;
			}
			DateTime dateTime = TimestampProvider.txl();
			if (TimestampFormatter.tyj(header.Created, dateTime) || TimestampFormatter.tyj(header.Modified, dateTime))
			{
				clockTampered = true;
				return;
			}
			header.Modified = dateTime;
		}

		private DESCryptoServiceProvider CreateCryptoProvider(string name)
		{
			DESCryptoServiceProvider result = ftl.zpu();
			// The key length comes from the provider's first legal key size, scaled by a table
			// value.
			int keyLength = ftn.zpy(ftm.zpw(result)[0]) / ResourceTables.GetIntAt(6);
			byte[] array = Encoder.qpu(fto.zqa(), name);
			// Array.Resize pads with zero bytes or truncates. For example, a 3-byte result resized
			// to 5 gains two trailing zero bytes.
			Array.Resize(ref array, keyLength);
			ftp.zqc(result, array);
			for (int i = 0; i < array.Length; i++)
			{
				// Element 0 is rewritten on the first pass, so every later element subtracts a
				// multiple of the new array[0], not the original. The cast keeps only the low 8
				// bits.
				array[i] = (byte)(ResourceTables.GetIntAt(4) * array[i] - ResourceTables.GetIntAt(13) * array[0]);
			}
			ftq.zqe(result, array);
			return result;
		}

		private void Save(string name, IsolatedStorageFile storage)
		{
			DESCryptoServiceProvider provider = this.CreateCryptoProvider(name);
			IsolatedStorageFileStream isolatedStorageFileStream = fts.zqi(name, FileMode.Create, FileAccess.ReadWrite, storage);
			try
			{
				CryptoStream cryptoStream = ftu.zqm(isolatedStorageFileStream, ftt.zqk(provider), CryptoStreamMode.Write);
				try
				{
					BinaryWriter writer = ewv.xwq(cryptoStream);
					// The field order here must match ReadHeader: Created, Modified, then
					// Revision.
					ftw.zqq(writer, ftv.zqo(ref header.Created));
					ftw.zqq(writer, ftv.zqo(ref header.Modified));
					InstanceHolder164.uyb(writer, header.Revision);
				}
				finally
				{
					// The crypto stream is released in this inner finally, before the file stream
					// it writes into.
					if (cryptoStream != null)
					{
						DisposeHelper.pbw(cryptoStream);
					}
				}
			}
			finally
			{
				if (isolatedStorageFileStream != null)
				{
					DisposeHelper.pbw(isolatedStorageFileStream);
				}
			}
		}

		private StoreHeader ReadHeader(string name, IsolatedStorageFile storage)
		{
			StoreHeader result = new StoreHeader();
			DESCryptoServiceProvider provider = this.CreateCryptoProvider(name);
			IsolatedStorageFileStream isolatedStorageFileStream = fts.zqi(name, FileMode.Open, FileAccess.Read, storage);
			try
			{
				CryptoStream cryptoStream = ftu.zqm(isolatedStorageFileStream, ftx.zqs(provider), CryptoStreamMode.Read);
				try
				{
					BinaryReader reader = SingletonHolder440.xhq(cryptoStream);
					result.Created = ftz.zqw(fty.zqu(reader));
					result.Modified = ftz.zqw(fty.zqu(reader));
					result.Revision = InstanceHolder154.uxh(reader);
				}
				finally
				{
					if (cryptoStream != null)
					{
						DisposeHelper.pbw(cryptoStream);
					}
				}
			}
			finally
			{
				if (isolatedStorageFileStream != null)
				{
					DisposeHelper.pbw(isolatedStorageFileStream);
				}
			}
			return result;
		}
	}
}

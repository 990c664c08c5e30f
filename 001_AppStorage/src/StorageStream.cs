using System;
using System.IO;

namespace App.Storage
{
	internal sealed class StorageStream : Stream
	{
		private MappedFileStream store;

		private long position;

		private long origin;

		private bool isOpen;

		private bool canRead;

		private bool canWrite;

		public override long Position
		{
			get
			{
				return this.position;
			}
			set
			{
				this.EnsureOpen();
				if (value < 0L)
				{
					throw InstanceHolder125.uvb(StringResolver.tuz(ConstantsHelper.occ(5270), ResourceTables.GetIntAt(491)));
				}
				fsi.zno(this.store, value);
				this.position = value;
			}
		}

		public override long Length
		{
			get
			{
				this.EnsureOpen();
				return fsl.znu(this.store);
			}
		}

		public override bool CanRead
		{
			get
			{
				return this.isOpen && this.canRead;
			}
		}

		public override bool CanWrite
		{
			get
			{
				return this.isOpen && this.canWrite;
			}
		}

		public override bool CanSeek
		{
			get
			{
				return this.isOpen;
			}
		}

		public StorageStream(MappedFileStream stream)
		{
			if (stream == null)
			{
				throw ExceptionFactory.tvb(StringResolver.tuz(ConstantsHelper.occ(32875), ResourceTables.GetIntAt(1306)));
			}
			this.Initialize(stream);
		}

		private void Initialize(MappedFileStream stream)
		{
			this.store = stream;
			this.isOpen = true;
			this.canRead = (fsn.zny(stream) & ResourceTables.GetIntAt(5)) > 0;
			this.canWrite = (fsn.zny(stream) & ResourceTables.GetIntAt(4)) > 0;
			this.position = fsk.zns(this.store);
			this.origin = this.position;
		}

		public override void Flush()
		{
			this.EnsureOpen();
			fso.zoa(this.store);
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			this.EnsureOpen();
			if (buffer == null)
			{
				throw ExceptionFactory.tvb(StringResolver.tuz(ConstantsHelper.occ(5187), ResourceTables.GetIntAt(489)));
			}
			if (offset < 0)
			{
				throw InstanceHolder125.uvb(StringResolver.tuz(ConstantsHelper.occ(32862), ResourceTables.GetIntAt(1305)));
			}
			if (count < 0 || buffer.Length - offset < count)
			{
				throw InstanceHolder125.uvb(StringResolver.tuz(ConstantsHelper.occ(36773), ResourceTables.GetIntAt(662)));
			}
			int read = fsp.zoc(this.store, this.position, buffer, offset, count);
			this.position += read;
			return read;
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			this.EnsureOpen();
			if (!this.canWrite)
			{
				throw InstanceHolder036.uof(StringResolver.tuz(ConstantsHelper.occ(32904), ResourceTables.GetIntAt(1307)));
			}
			if (buffer == null)
			{
				throw ExceptionFactory.tvb(StringResolver.tuz(ConstantsHelper.occ(5187), ResourceTables.GetIntAt(489)));
			}
			if (offset < 0)
			{
				throw InstanceHolder125.uvb(StringResolver.tuz(ConstantsHelper.occ(32862), ResourceTables.GetIntAt(1305)));
			}
			if (count < 0 || buffer.Length - offset < count)
			{
				throw InstanceHolder125.uvb(StringResolver.tuz(ConstantsHelper.occ(36773), ResourceTables.GetIntAt(662)));
			}
			fsq.zoe(this.store, this.position, buffer, offset, count);
			this.position += count;
		}

		public int ReadStruct<T>(long offset, out T value) where T : struct
		{
			this.EnsureOpen();
			if (offset < 0L)
			{
				throw InstanceHolder125.uvb(StringResolver.tuz(ConstantsHelper.occ(32862), ResourceTables.GetIntAt(1305)));
			}
			int size = TypeIdResolver.oil(TypeHandleHelper.oij(typeof(T).TypeHandle));
			if (fsl.znu(this.store) - offset < size)
			{
				throw InstanceHolder125.uvb(StringResolver.tuz(ConstantsHelper.occ(36773), ResourceTables.GetIntAt(662)));
			}
			IntPtr buffer = HandleAllocator.pne(size);
			try
			{
				fsr.zog(this.store, offset, buffer, size);
				value = (T)ObjectCaster.oip(buffer, TypeHandleHelper.oij(typeof(T).TypeHandle));
			}
			finally
			{
				NativeMemoryReleaser.pno(buffer);
			}
			return size;
		}

		public void WriteStruct<T>(long offset, ref T value) where T : struct
		{
			this.EnsureOpen();
			if (!this.canWrite)
			{
				throw InstanceHolder036.uof(StringResolver.tuz(ConstantsHelper.occ(32904), ResourceTables.GetIntAt(1307)));
			}
			if (offset < 0L)
			{
				throw InstanceHolder125.uvb(StringResolver.tuz(ConstantsHelper.occ(32862), ResourceTables.GetIntAt(1305)));
			}
			int size = TypeIdResolver.oil(TypeHandleHelper.oij(typeof(T).TypeHandle));
			if (fsl.znu(this.store) - offset < size)
			{
				throw InstanceHolder125.uvb(StringResolver.tuz(ConstantsHelper.occ(36773), ResourceTables.GetIntAt(662)));
			}
			IntPtr buffer = HandleAllocator.pne(size);
			try
			{
				ProcessInfoSetter.png(value, buffer, true);
				fss.zoi(this.store, offset, buffer, size);
			}
			finally
			{
				NativeMemoryReleaser.pno(buffer);
			}
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			this.EnsureOpen();
			long newPosition;
			switch (origin)
			{
			case SeekOrigin.Begin:
				if (offset < 0L)
				{
					ThrowSeekBeforeBegin();
				}
				newPosition = this.origin + offset;
				break;
			case SeekOrigin.Current:
				if (offset + this.position < this.origin)
				{
					ThrowSeekBeforeBegin();
				}
				newPosition = this.position + offset;
				break;
			case SeekOrigin.End:
				if (fsl.znu(this.store) + offset < this.origin)
				{
					ThrowSeekBeforeBegin();
				}
				newPosition = fsl.znu(this.store) + offset;
				break;
			default:
				throw InstanceHolder036.uof(StringResolver.tuz(ConstantsHelper.occ(32975), ResourceTables.GetIntAt(1308)));
			}
			fsi.zno(this.store, newPosition);
			this.position = newPosition;
			return newPosition;
		}

		public override void SetLength(long value)
		{
			this.EnsureOpen();
			bool leaveOpen = fsu.zom(this.store);
			FileStream fileStream = fsy.zou(this.store);
			fsx.zos(this.store, true);
			fsz.zow(this.store);
			fta.zoy(fileStream, value);
			this.store = fsv.zoo(fileStream, leaveOpen);
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				this.isOpen = false;
				if (disposing && this.store != null)
				{
					fsz.zow(this.store);
					this.store = null;
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		private void EnsureOpen()
		{
			if (!this.isOpen)
			{
				throw ftc.zpc(StringResolver.tuz(ConstantsHelper.occ(32984), ResourceTables.GetIntAt(1309)));
			}
		}

		private static void ThrowSeekBeforeBegin()
		{
			throw SingletonHolder202.wpi(StringResolver.tuz(ConstantsHelper.occ(33015), ResourceTables.GetIntAt(1310)));
		}
	}
}

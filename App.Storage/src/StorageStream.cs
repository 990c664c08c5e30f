/*
 * Adapts a MappedFileStream to the Stream API. It keeps its own cursor in position and passes that
 * cursor to the store on each ReadBytes and WriteBytes call. The store position at construction
 * becomes origin, which is the lowest point Seek may reach, and Seek with Begin counts from it.
 * ReadStruct and WriteStruct marshal value types through an unmanaged buffer at an explicit offset
 * without moving the cursor. SetLength resizes the underlying FileStream and swaps in a new
 * mapping. Reads, writes, seeks, flushes, length queries and position changes all throw after
 * Dispose.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace App.Storage
{
	internal sealed class StorageStream : Stream
	{
		private MappedFileStream store;

		/// <summary>
		/// Read and Write pass this cursor as the offset instead of relying on store's own
		/// position.
		/// </summary>
		private long position;

		/// <summary>
		/// This is the store position captured in Initialize. Seek refuses to move below it.
		/// </summary>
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
					throw new ArgumentOutOfRangeException(StringResolver.tuz(ConstantsHelper.occ(5270), ResourceTables.GetIntAt(491)));
				}
				// The setter takes an absolute store position and does not add origin, unlike Seek
				// with SeekOrigin.Begin.
				store.Position = value;
				this.position = value;
			}
		}

		public override long Length
		{
			get
			{
				this.EnsureOpen();
				return store.Length;
			}
		}

		public override bool CanRead
		{
			get
			{
				// This and CanWrite report false after Dispose, because Dispose clears isOpen.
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
				throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(32875), ResourceTables.GetIntAt(1306)));
			}
			this.Initialize(stream);
		}

		private void Initialize(MappedFileStream stream)
		{
			this.store = stream;
			this.isOpen = true;
			// Read and write permission each come from a separate bit of the store's Access mask,
			// tested for being set.
			this.canRead = (stream.Access & ResourceTables.GetIntAt(5)) > 0;
			this.canWrite = (stream.Access & ResourceTables.GetIntAt(4)) > 0;
			this.position = store.Position;
			this.origin = this.position;
		}

		public override void Flush()
		{
			this.EnsureOpen();
			store.Flush();
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			this.EnsureOpen();
			if (buffer == null)
			{
				throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(5187), ResourceTables.GetIntAt(489)));
			}
			if (offset < 0)
			{
				throw new ArgumentOutOfRangeException(StringResolver.tuz(ConstantsHelper.occ(32862), ResourceTables.GetIntAt(1305)));
			}
			// The subtraction form avoids overflowing offset + count. For example, a 10-byte
			// buffer with offset 8 allows a count of at most 2.
			if (count < 0 || buffer.Length - offset < count)
			{
				throw new ArgumentOutOfRangeException(StringResolver.tuz(ConstantsHelper.occ(36773), ResourceTables.GetIntAt(662)));
			}
			int read = store.ReadBytes(position, buffer, offset, count);
			// The cursor advances by the count ReadBytes returns, not by the requested count.
			this.position += read;
			return read;
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			this.EnsureOpen();
			if (!this.canWrite)
			{
				throw new InvalidOperationException(StringResolver.tuz(ConstantsHelper.occ(32904), ResourceTables.GetIntAt(1307)));
			}
			if (buffer == null)
			{
				throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(5187), ResourceTables.GetIntAt(489)));
			}
			if (offset < 0)
			{
				throw new ArgumentOutOfRangeException(StringResolver.tuz(ConstantsHelper.occ(32862), ResourceTables.GetIntAt(1305)));
			}
			if (count < 0 || buffer.Length - offset < count)
			{
				throw new ArgumentOutOfRangeException(StringResolver.tuz(ConstantsHelper.occ(36773), ResourceTables.GetIntAt(662)));
			}
			store.WriteBytes(position, buffer, offset, count);
			// The cursor advances by the full count, since WriteBytes returns no byte count.
			this.position += count;
		}

		public int ReadStruct<T>(long offset, out T value) where T : struct
		{
			this.EnsureOpen();
			if (offset < 0L)
			{
				throw new ArgumentOutOfRangeException(StringResolver.tuz(ConstantsHelper.occ(32862), ResourceTables.GetIntAt(1305)));
			}
			// The struct's unmanaged size sets both the bounds check and the buffer size, and it
			// is returned to the caller.
			int size = Marshal.SizeOf(Type.GetTypeFromHandle(typeof(T).TypeHandle));
			// The whole struct must fit before the end of the store. For example, with Length 100
			// and offset 96, an 8-byte struct fails because 4 < 8.
			if (store.Length - offset < size)
			{
				throw new ArgumentOutOfRangeException(StringResolver.tuz(ConstantsHelper.occ(36773), ResourceTables.GetIntAt(662)));
			}
			IntPtr buffer = Marshal.AllocHGlobal(size);
			try
			{
				store.ReadPointer(offset, buffer, size);
				value = (T)Marshal.PtrToStructure(buffer, Type.GetTypeFromHandle(typeof(T).TypeHandle));
			}
			finally
			{
				// The unmanaged buffer is freed even when the read or the conversion throws.
				Marshal.FreeHGlobal(buffer);
			}
			return size;
		}

		public void WriteStruct<T>(long offset, ref T value) where T : struct
		{
			this.EnsureOpen();
			if (!this.canWrite)
			{
				throw new InvalidOperationException(StringResolver.tuz(ConstantsHelper.occ(32904), ResourceTables.GetIntAt(1307)));
			}
			if (offset < 0L)
			{
				throw new ArgumentOutOfRangeException(StringResolver.tuz(ConstantsHelper.occ(32862), ResourceTables.GetIntAt(1305)));
			}
			int size = Marshal.SizeOf(Type.GetTypeFromHandle(typeof(T).TypeHandle));
			if (store.Length - offset < size)
			{
				throw new ArgumentOutOfRangeException(StringResolver.tuz(ConstantsHelper.occ(36773), ResourceTables.GetIntAt(662)));
			}
			IntPtr buffer = Marshal.AllocHGlobal(size);
			try
			{
				Marshal.StructureToPtr(value, buffer, true);
				// The marshalled bytes are copied to the store at the explicit offset, leaving
				// position unchanged.
				store.WritePointer(offset, buffer, size);
			}
			finally
			{
				Marshal.FreeHGlobal(buffer);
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
				// Begin is counted from origin. For example, with origin 10, Seek(4, Begin) moves
				// to 14.
				newPosition = this.origin + offset;
				break;
			case SeekOrigin.Current:
				// With origin 10 and position 15, Seek(-6, Current) would land on 9, which is
				// below origin, so it throws.
				if (offset + this.position < this.origin)
				{
					ThrowSeekBeforeBegin();
				}
				newPosition = this.position + offset;
				break;
			case SeekOrigin.End:
				// An End seek may move past the end, but never below origin.
				if (store.Length + offset < this.origin)
				{
					ThrowSeekBeforeBegin();
				}
				newPosition = store.Length + offset;
				break;
			default:
				throw new InvalidOperationException(StringResolver.tuz(ConstantsHelper.occ(32975), ResourceTables.GetIntAt(1308)));
			}
			// The store and the local cursor are updated together so later Read and Write calls,
			// which use the local cursor, match store.Position.
			store.Position = newPosition;
			this.position = newPosition;
			return newPosition;
		}

		public override void SetLength(long value)
		{
			this.EnsureOpen();
			bool leaveOpen = store.LeaveOpen;
			FileStream fileStream = store.BaseStream;
			// Forcing LeaveOpen keeps the FileStream usable after the old mapping is disposed, so
			// the file can be resized and mapped again.
			store.LeaveOpen = true;
			store.Dispose();
			fileStream.SetLength(value);
			// The new mapping gets the caller's original leave-open setting. The local position
			// and origin are not changed.
			this.store = new MappedFileStream(fileStream, leaveOpen);
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				// isOpen is cleared before store is disposed, so later calls fail in EnsureOpen
				// even if that dispose throws.
				this.isOpen = false;
				if (disposing && this.store != null)
				{
					store.Dispose();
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
				throw new ObjectDisposedException((string)null, StringResolver.tuz(ConstantsHelper.occ(32984), ResourceTables.GetIntAt(1309)));
			}
		}

		private static void ThrowSeekBeforeBegin()
		{
			throw new IOException(StringResolver.tuz(ConstantsHelper.occ(33015), ResourceTables.GetIntAt(1310)));
		}
	}
}

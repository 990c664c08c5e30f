/*
 * Wraps a Windows file mapping, either over a given FileStream or over a named mapping backed by
 * the paging file, and reads or writes bytes at absolute positions through one mapped view that
 * moves as needed. Constructors call CreateMapping for the handle and length, then
 * InitializeGranularity, then MapView; MapView needs both the handle and the granularity, so this
 * order matters. Every read and write goes through EnsureMapped, which remaps the view when the
 * requested range lies outside it. The shared state is the mapping handle, view pointer, view
 * offset and size, and length. Dispose unmaps the view, closes the handle and closes the
 * FileStream unless LeaveOpen is set.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using System.Threading;

namespace App.Storage
{
	internal sealed class MappedFileStream : IDisposable
	{
		/// <summary>
		/// The path is passed on as the mapping name, so no disk file is opened; the options come
		/// from the resource table.
		/// </summary>
		public static MappedFileStream OpenPath(string path, long maximumSize)
		{
			return new MappedFileStream(path, ResourceTables.GetIntAt(4), maximumSize);
		}

		/// <summary>
		/// A handle of -1 that is not owned makes CreateFileMapping back the mapping with the
		/// system paging file, so maximumSize alone fixes the length. The first view starts at 0
		/// and spans one allocation granularity.
		/// </summary>
		public MappedFileStream(string name, int options, long maximumSize)
		{
			if (name == null)
			{
				throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(32017), ResourceTables.GetIntAt(621)));
			}
			this.CreateMapping(new SafeFileHandle(new IntPtr(-1L), false), options, name, maximumSize);
			this.InitializeGranularity();
			this.MapView(0L, this.allocationGranularity);
		}

		public MappedFileStream(FileStream fileStream, bool leaveOpen) : this(fileStream, null, leaveOpen)
		{
		}

		/// <summary>
		/// A zero-length stream is rejected before any mapping is made. A writable stream adds a
		/// second flag to the options. The mapping length is the file length at construction, and
		/// the first view begins at the stream's current position.
		/// </summary>
		public MappedFileStream(FileStream fileStream, string name, bool leaveOpen)
		{
			if (fileStream == null)
			{
				throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(20662), ResourceTables.GetIntAt(988)));
			}
			long fileLength = fileStream.Length;
			if (fileLength == 0L)
			{
				throw new ArgumentException(StringResolver.tuz(ConstantsHelper.occ(36789), ResourceTables.GetIntAt(1303)), StringResolver.tuz(ConstantsHelper.occ(20662), ResourceTables.GetIntAt(988)));
			}
			int options = ResourceTables.GetIntAt(5);
			if (fileStream.CanWrite)
			{
				options |= ResourceTables.GetIntAt(4);
			}
			this.fileStream = fileStream;
			this.CreateMapping(fileStream.SafeFileHandle, options, name, this.fileStream.Length);
			this.InitializeGranularity();
			this.leaveOpen = leaveOpen;
			this.MapView(fileStream.Position, this.allocationGranularity);
		}

		public FileStream BaseStream
		{
			get
			{
				return this.fileStream;
			}
		}

		public int Access
		{
			get
			{
				return this.access;
			}
		}

		public bool LeaveOpen
		{
			get
			{
				return this.leaveOpen;
			}
			set
			{
				this.leaveOpen = value;
			}
		}

		/// <summary>
		/// The getter returns the view start, which is aligned down. For example, with a
		/// granularity of 65536, setting 70000 maps from 65536, and Position then reads 65536. The
		/// setter remaps using the current view size.
		/// </summary>
		public long Position
		{
			get
			{
				return this.viewOffset;
			}
			set
			{
				if (value < 0L || value >= this.length)
				{
					throw new ArgumentOutOfRangeException(StringResolver.tuz(ConstantsHelper.occ(5270), ResourceTables.GetIntAt(491)));
				}
				if (this.viewOffset == value)
				{
					return;
				}
				this.MapView(value, this.viewSize);
			}
		}

		public long Length
		{
			get
			{
				return this.length;
			}
		}

		/// <summary>
		/// AlignDown and AlignUp use bit masks, so they rely on this granularity being a power of
		/// two, as the system reports it.
		/// </summary>
		private void InitializeGranularity()
		{
			NativeMethods2.SystemInformation info = default(NativeMethods2.SystemInformation);
			GetSystemInfo(ref info);
			this.allocationGranularity = info.AllocationGranularity;
		}

		public void WriteBytes(long position, byte[] buffer, int offset, int count)
		{
			// The mapping cannot grow, so a write that does not fit is refused rather than cut.
			if (this.length - position < count)
			{
				throw new ArgumentOutOfRangeException(StringResolver.tuz(ConstantsHelper.occ(36773), ResourceTables.GetIntAt(662)));
			}
			// EnsureMapped gives the offset of position inside the current view, remapping first
			// if needed, and may replace count with the size MapView returns.
			int address = this.EnsureMapped(position, ref count);
			this.WriteAt(address, buffer, offset, count);
		}

		/// <summary>
		/// Copies from the view into unmanaged memory; the only bound check is the one MapView
		/// makes when a remap happens.
		/// </summary>
		public void ReadPointer(long position, IntPtr buffer, int count)
		{
			int address = this.EnsureMapped(position, ref count);
			NativeMethods2.RtlMoveMemory(buffer, new IntPtr(viewPointer.ToInt64() + address), (uint)count);
		}

		public int ReadBytes(long position, byte[] buffer, int offset, int count)
		{
			int address = this.EnsureMapped(position, ref count);
			return this.ReadAt(address, buffer, offset, count);
		}

		public int WritePointer(long position, IntPtr buffer, int count)
		{
			int address = this.EnsureMapped(position, ref count);
			NativeMethods2.RtlMoveMemory(new IntPtr(viewPointer.ToInt64() + address), buffer, (uint)count);
			return count;
		}

		/// <summary>
		/// Passing a size of zero to FlushViewOfFile flushes the whole current view, not the whole
		/// mapping.
		/// </summary>
		public void Flush()
		{
			this.FlushView();
		}

		/// <summary>
		/// The stream is closed only when disposing and LeaveOpen is false. The mapping is released
		/// on every call.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (disposing && this.fileStream != null && !this.leaveOpen)
			{
				fileStream.Close();
			}
			this.CloseMapping();
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void WriteAt(int address, byte[] buffer, int offset, int count)
		{
			Marshal.Copy(buffer, offset, new IntPtr(this.viewPointer.ToInt64() + address), count);
		}

		private int ReadAt(int address, byte[] buffer, int offset, int count)
		{
			Marshal.Copy(new IntPtr(this.viewPointer.ToInt64() + address), buffer, offset, count);
			return count;
		}

		private void CreateMapping(SafeFileHandle file, int options, string name, long maximumSize)
		{
			this.access = options;
			this.mapName = (name != null) ? name : string.Empty;
			this.length = maximumSize;
			// The protection depends on whether the options include the write flag.
			int protection = ((options & ResourceTables.GetIntAt(4)) == ResourceTables.GetIntAt(4)) ? ResourceTables.GetIntAt(5) : ResourceTables.GetIntAt(4);
			// maximumSize is split into a high part, shifted by a table value, and its low 32
			// bits, as the native call expects.
			uint sizeHigh = (uint)(maximumSize >> ResourceTables.GetIntAt(45));
			uint sizeLow = (uint)(maximumSize & 4294967295L);
			int delay = ResourceTables.GetIntAt(52);
			int attempts = ResourceTables.GetIntAt(52);
			// Creation is tried first. On one specific error, an existing mapping of that name is
			// opened instead. On another specific error, the loop sleeps, multiplies the delay by
			// a table factor, and retries until attempts run out. Any other error throws an
			// IOException with the system message.
			if (delay == 0 || attempts-- > 0)
			{
				for (;;)
				{
					this.mappingHandle = CreateFileMapping(file, IntPtr.Zero, protection, sizeHigh, sizeLow, name);
					if (this.mappingHandle != IntPtr.Zero)
					{
						break;
					}
					int error = Marshal.GetLastWin32Error();
					if (error != ResourceTables.GetIntAt(13))
					{
						throw new IOException(NativeMethods2.GetErrorMessage(error), NativeMethods2.ApplyErrorFacility(error));
					}
					this.mappingHandle = OpenFileMapping(options, false, name);
					if (this.mappingHandle != IntPtr.Zero)
					{
						break;
					}
					error = Marshal.GetLastWin32Error();
					if (error != ResourceTables.GetIntAt(4))
					{
						throw new IOException(NativeMethods2.GetErrorMessage(error), NativeMethods2.ApplyErrorFacility(error));
					}
					Thread.Sleep(delay);
					delay *= ResourceTables.GetIntAt(4);
					if (attempts-- <= 0)
					{
						break;
					}
				}
			}
			// This is reached when the loop ends or is skipped without a handle.
			if (this.mappingHandle == IntPtr.Zero)
			{
				Marshal.GetLastWin32Error();
				throw new InvalidOperationException(StringResolver.tuz(ConstantsHelper.occ(36853), ResourceTables.GetIntAt(1304)));
			}
		}

		/// <summary>
		/// The view start is aligned down to the granularity, and the length is rounded up. For
		/// example, with length 100000, position 70000, size 10: start is 65536, delta is 4464, and
		/// AlignUp(4474) is 65536, which exceeds the 34464 available. So the view is clamped to
		/// 34464, and 30000 is returned, the bytes from position to the end.
		/// </summary>
		private int MapView(long position, int size)
		{
			if (position > this.length)
			{
				throw new ArgumentOutOfRangeException(StringResolver.tuz(ConstantsHelper.occ(32862), ResourceTables.GetIntAt(1305)));
			}
			if (size < 0)
			{
				throw new ArgumentOutOfRangeException(StringResolver.tuz(ConstantsHelper.occ(36773), ResourceTables.GetIntAt(662)));
			}
			if (this.mappingHandle == IntPtr.Zero)
			{
				throw new ObjectDisposedException(null);
			}
			// The old view is released first, so if the new map fails no view remains and
			// viewPointer is zero.
			this.UnmapView();
			long start = this.AlignDown(position, this.allocationGranularity);
			long available = this.length - start;
			int delta = (int)(position - start);
			int viewLength = (int)this.AlignUp(size + delta, this.allocationGranularity);
			if (viewLength > available)
			{
				viewLength = (int)available;
				size = viewLength - delta;
			}
			uint offsetHigh = (uint)(start >> ResourceTables.GetIntAt(45));
			uint offsetLow = (uint)(start & 4294967295L);
			this.viewPointer = MapViewOfFile(this.mappingHandle, this.access, offsetHigh, offsetLow, new IntPtr(viewLength));
			if (this.viewPointer == IntPtr.Zero)
			{
				int error = Marshal.GetLastWin32Error();
				throw new IOException(NativeMethods2.GetErrorMessage(error), NativeMethods2.ApplyErrorFacility(error));
			}
			this.viewOffset = start;
			this.viewSize = viewLength;
			return size;
		}

		/// <summary>
		/// Offset and size are reset to zero, so EnsureMapped will remap on almost any later
		/// request.
		/// </summary>
		private void UnmapView()
		{
			if (this.viewPointer == IntPtr.Zero)
			{
				return;
			}
			if (!UnmapViewOfFile(this.viewPointer))
			{
				int error = Marshal.GetLastWin32Error();
				throw new IOException(NativeMethods2.GetErrorMessage(error), NativeMethods2.ApplyErrorFacility(error));
			}
			this.viewPointer = IntPtr.Zero;
			this.viewOffset = 0L;
			this.viewSize = 0;
		}

		private void FlushView()
		{
			if (!FlushViewOfFile(this.viewPointer, new IntPtr(0L)))
			{
				int error = Marshal.GetLastWin32Error();
				throw new IOException(NativeMethods2.GetErrorMessage(error), NativeMethods2.ApplyErrorFacility(error));
			}
		}

		/// <summary>
		/// The handle is zeroed after closing, so a second call returns early.
		/// </summary>
		private void CloseMapping()
		{
			this.UnmapView();
			if (this.mappingHandle == IntPtr.Zero)
			{
				return;
			}
			if (!CloseHandle(this.mappingHandle))
			{
				int error = Marshal.GetLastWin32Error();
				throw new IOException(NativeMethods2.GetErrorMessage(error), NativeMethods2.ApplyErrorFacility(error));
			}
			this.mappingHandle = IntPtr.Zero;
		}

		/// <summary>
		/// For example, with a view at 65536 of size 131072, a request at 100000 for 100 bytes is
		/// inside the view; it returns 34464 with no remap.
		/// </summary>
		private int EnsureMapped(long address, ref int count)
		{
			if (address < this.viewOffset || address + (long)count > this.viewOffset + (long)this.viewSize)
			{
				count = this.MapView(address, count);
			}
			return (int)(address - this.viewOffset);
		}

		/// <summary>
		/// This clears the low bits, so 70000 with 65536 gives 65536. AlignUp rounds 4474 up to
		/// 65536.
		/// </summary>
		private long AlignDown(long address, int size)
		{
			return address & ~(long)((long)size - 1L);
		}

		private long AlignUp(long b, int size)
		{
			return b + (long)size - 1L & ~(long)((long)size - 1L);
		}

		[DllImport("kernel32.dll")]
		private static extern void GetSystemInfo(ref NativeMethods2.SystemInformation info);

		[DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
		private static extern IntPtr CreateFileMapping(SafeFileHandle file, IntPtr attributes, int protection, uint maximumSizeHigh, uint maximumSizeLow, string name);

		[DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
		private static extern IntPtr OpenFileMapping(int desiredAccess, bool inheritHandle, string name);

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern IntPtr MapViewOfFile(IntPtr mapping, int desiredAccess, uint offsetHigh, uint offsetLow, IntPtr bytesToMap);

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern bool UnmapViewOfFile(IntPtr baseAddress);

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern bool FlushViewOfFile(IntPtr baseAddress, IntPtr bytesToFlush);

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern bool CloseHandle(IntPtr handle);

		/// <summary>
		/// The file offset of the view's first byte, always aligned to the granularity.
		/// </summary>
		private long viewOffset;

		private int viewSize;

		/// <summary>
		/// The mapping size, fixed at creation, which bounds Position, MapView and WriteBytes.
		/// </summary>
		private long length;

		private int allocationGranularity;

		private IntPtr viewPointer;

		private FileStream fileStream;

		private string mapName;

		private IntPtr mappingHandle;

		/// <summary>
		/// These options are passed to both OpenFileMapping and MapViewOfFile.
		/// </summary>
		private int access;

		private bool leaveOpen;
	}
}

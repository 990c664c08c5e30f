using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace App.Storage
{
	// Forwards called by LicenseState, MutexGuardedValue, MappedFileStream, StorageStream and Class1.

	internal static class InstanceHolder410
	{
		internal static string GetIdentity(Process process) { return process.ProcessName; }

		internal static string Read(Process process) { return process.ProcessName; }
	}

	internal static class StringHelper2
	{
		internal static string GetKey(Assembly assembly) { return assembly.FullName; }

		internal static string Describe(Assembly assembly) { return assembly.FullName; }
	}

	internal static class KeyGuidConverter
	{
		internal static Guid Convert(string key) { using (MD5 md5 = MD5.Create()) return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(key))); }
	}

	internal static class KeyDataConverter
	{
		internal static AssemblyName Convert(string key) { return new AssemblyName(key); }
	}

	internal static class BytesResolver
	{
		internal static string Resolve(AssemblyName name) { return name.Name; }

		internal static string GetSimpleName(AssemblyName name) { return name.Name; }
	}

	internal static class InstanceHolder108
	{
		internal static AppDomain GetValue() { return AppDomain.CurrentDomain; }

		internal static AppDomain GetCurrentDomain() { return AppDomain.CurrentDomain; }
	}

	internal static class FallbackIdConverter
	{
		internal static string Convert(AppDomain domain) { return domain.FriendlyName; }
	}

	internal static class StoreRegistry
	{
		internal static MappedFileStream zqy(string name, long size) { return MappedFileStream.OpenPath(name, size); }
	}

	internal static class StoreFactory
	{
		internal static StorageStream zra(MappedFileStream file) { return new StorageStream(file); }
	}

	internal static class StoreDisposer
	{
		internal static void zrc(StorageStream stream) { stream.Dispose(); }
	}

	internal static class MutexFactory
	{
		internal static Mutex pbg(bool initiallyOwned, string name) { return new Mutex(initiallyOwned, name); }
	}

	internal static class MutexDisposer
	{
		internal static void zre(Mutex mutex) { mutex.Close(); }
	}

	internal static class MutexLocker
	{
		internal static bool qdm(Mutex mutex) { return mutex.WaitOne(); }
	}

	internal static class MutexUnlocker
	{
		internal static void pcq(Mutex mutex) { mutex.ReleaseMutex(); }
	}

	internal static class frj
	{
		internal static ArgumentException zlq(string paramName, string message) { return new ArgumentException(message, paramName); }
	}

	internal static class frk
	{
		internal static bool zls(FileStream stream) { return stream.CanWrite; }
	}

	internal static class dcd
	{
		internal static long uhh(FileStream stream) { return stream.Position; }
	}

	internal static class frr
	{
		internal static void zmg(IntPtr source, IntPtr destination, uint count) { NativeMethods2.RtlMoveMemory(destination, source, count); }
	}

	internal static class StreamCloser
	{
		internal static void ron(Stream stream) { stream.Close(); }
	}

	internal static class frx
	{
		internal static string zms(int error) { return NativeMethods2.GetErrorMessage(error); }
	}

	internal static class fry
	{
		internal static int zmu(int error) { return NativeMethods2.ApplyErrorFacility(error); }
	}

	internal static class frz
	{
		internal static IOException zmw(string message, int hresult) { return new IOException(message, hresult); }
	}

	internal static class cpy
	{
		internal static void tiw(int milliseconds) { Thread.Sleep(milliseconds); }
	}

	internal static class ThrowHelper
	{
		internal static ObjectDisposedException oqx() { return new ObjectDisposedException(null); }
	}

	internal static class fsi
	{
		internal static void zno(MappedFileStream store, long position) { store.Position = position; }
	}

	internal static class fsk
	{
		internal static long zns(MappedFileStream store) { return store.Position; }
	}

	internal static class fsl
	{
		internal static long znu(MappedFileStream store) { return store.Length; }
	}

	internal static class fsn
	{
		internal static int zny(MappedFileStream store) { return store.Access; }
	}

	internal static class fso
	{
		internal static void zoa(MappedFileStream store) { store.Flush(); }
	}

	internal static class fsp
	{
		internal static int zoc(MappedFileStream store, long position, byte[] buffer, int offset, int count) { return store.ReadBytes(position, buffer, offset, count); }
	}

	internal static class fsq
	{
		internal static void zoe(MappedFileStream store, long position, byte[] buffer, int offset, int count) { store.WriteBytes(position, buffer, offset, count); }
	}

	internal static class fsr
	{
		internal static void zog(MappedFileStream store, long position, IntPtr buffer, int count) { store.ReadPointer(position, buffer, count); }
	}

	internal static class fss
	{
		internal static int zoi(MappedFileStream store, long position, IntPtr buffer, int count) { return store.WritePointer(position, buffer, count); }
	}

	internal static class fsu
	{
		internal static bool zom(MappedFileStream store) { return store.LeaveOpen; }
	}

	internal static class fsv
	{
		internal static MappedFileStream zoo(FileStream stream, bool leaveOpen) { return new MappedFileStream(stream, leaveOpen); }
	}

	internal static class fsx
	{
		internal static void zos(MappedFileStream store, bool leaveOpen) { store.LeaveOpen = leaveOpen; }
	}

	internal static class fsy
	{
		internal static FileStream zou(MappedFileStream store) { return store.BaseStream; }
	}

	internal static class fsz
	{
		internal static void zow(MappedFileStream store) { store.Dispose(); }
	}

	internal static class fta
	{
		internal static void zoy(FileStream stream, long length) { stream.SetLength(length); }
	}

	internal static class ftc
	{
		internal static ObjectDisposedException zpc(string message) { return new ObjectDisposedException((string)null, message); }
	}

	internal static class SingletonHolder202
	{
		internal static IOException wpi(string message) { return new IOException(message); }

		internal static IOException CreateException(string message) { return new IOException(message); }
	}

	internal static class TypeIdResolver
	{
		internal static int oil(Type type) { return Marshal.SizeOf(type); }
	}

	internal static class HandleAllocator
	{
		internal static IntPtr pne(int size) { return Marshal.AllocHGlobal(size); }
	}

	internal static class NativeMemoryReleaser
	{
		internal static void pno(IntPtr buffer) { Marshal.FreeHGlobal(buffer); }
	}

	internal static class ObjectCaster
	{
		internal static object oip(IntPtr buffer, Type type) { return Marshal.PtrToStructure(buffer, type); }
	}

	internal static class ProcessInfoSetter
	{
		internal static void png(object value, IntPtr buffer, bool deleteOld) { Marshal.StructureToPtr(value, buffer, deleteOld); }
	}

	internal static class AssemblyLocator
	{
		internal static Assembly pac() { return Assembly.GetEntryAssembly(); }

		internal static AssemblyName GetName(Assembly assembly) { return assembly.GetName(); }
	}

	internal static class alf
	{
		internal static Assembly ozm() { return Assembly.GetExecutingAssembly(); }
	}

	internal static class SingletonHolder233
	{
		internal static string wrs(AssemblyFileVersionAttribute attribute) { return attribute.Version; }
	}

	internal static class fos
	{
		internal static string zgi(AssemblyInformationalVersionAttribute attribute) { return attribute.InformationalVersion; }
	}

	internal static class SingletonHolder320
	{
		internal static string[] wyk(string className, string[] fields) { return WmiQueries.QueryValues(className, fields); }
	}

	internal static class InstanceHolder357
	{
		internal static IEnumerable<Dictionary<string, object>> vmy(string className) { return WmiQueries.QueryRecords(className); }
	}

	internal static class fow
	{
		internal static long zgq() { return Environment.WorkingSet; }
	}

	internal static class InstanceHolder471
	{
		internal static long vvs(Process process) { return process.WorkingSet64; }

		internal static long Read(Process process) { return process.WorkingSet64; }
	}

	internal static class SingletonHolder040
	{
		internal static Dictionary<string, object> wcw() { return new Dictionary<string, object>(); }
	}

	internal static class TimestampProvider
	{
		internal static DateTime GetTime() { return DateTime.Now; }

		internal static DateTime txl() { return DateTime.Now; }

		internal static DateTime GetNow() { return DateTime.Now; }
	}

	internal static class TypeHandleHelper
	{
		internal static Type oij(RuntimeTypeHandle handle) { return Type.GetTypeFromHandle(handle); }

		internal static Type ToType(RuntimeTypeHandle handle) { return Type.GetTypeFromHandle(handle); }

		internal static Type GetTypeFromHandle(RuntimeTypeHandle handle) { return Type.GetTypeFromHandle(handle); }
	}
}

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
	// Forwards called by LicenseState, MutexGuardedValue, HardwareInfo and the licence providers.

	internal static class InstanceHolder410
	{
		internal static string GetIdentity(Process process) { return process.ProcessName; }
	}

	internal static class StringHelper2
	{
		internal static string GetKey(Assembly assembly) { return assembly.FullName; }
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
	}

	internal static class SingletonHolder040
	{
		internal static Dictionary<string, object> wcw() { return new Dictionary<string, object>(); }
	}

	internal static class TimestampProvider
	{
		internal static DateTime GetTime() { return DateTime.Now; }

		internal static DateTime txl() { return DateTime.Now; }
	}

	internal static class TypeHandleHelper
	{
		internal static Type oij(RuntimeTypeHandle handle) { return Type.GetTypeFromHandle(handle); }

		internal static Type GetTypeFromHandle(RuntimeTypeHandle handle) { return Type.GetTypeFromHandle(handle); }
	}
}

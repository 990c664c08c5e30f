using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace App.Storage
{
	internal static class flo
	{
		internal static void zac(License4 license, string licenseKey, Type type, object instance) { license.PreserveData(licenseKey, type, instance); }
	}

	internal static class Finalization
	{
		internal static void tux(object value) { GC.SuppressFinalize(value); }
	}

	internal static class cvu
	{
		internal static ICollection<Folder> tup() { return new List<Folder>(); }
	}

	internal static class cvw
	{
		internal static ICollection<Document> tut() { return new List<Document>(); }
	}

	internal static class cvv
	{
		internal static ComponentCollection tur() { return new ComponentCollection(); }
	}

	internal static class ListPool
	{
		internal static List<string> rcm() { return new List<string>(); }

		internal static List<string> Create() { return new List<string>(); }
	}

	internal static class fbv
	{
		internal static Observable ygq(ComponentCollection collection, string name) { return collection.FindByName(name); }
	}

	internal static class SingletonHolder376
	{
		internal static bool xcs(OperationResult result) { return result.IsOk(); }
	}

	internal static class SingletonHolder364
	{
		internal static Exception xbu(OperationResult result, Exception inner) { return result.Unwrap(inner); }
	}

	internal static class ContextSource
	{
		internal static LicenseContext2 tyz(ServiceCache cache) { return cache.Context; }
	}

	internal static class ProviderStore
	{
		internal static void tzb(Type type, LicenseProviderBase2 provider) { LicenseCache.StoreProvider(type, provider); }
	}

	internal static class LicenseLookup
	{
		internal static bool tzd(Type type, object instance, bool allowExceptions, ref License3 license) { return LicenseCache.ResolveLicense(type, instance, allowExceptions, out license); }
	}

	internal static class NotLicensedExceptions
	{
		internal static LicenseException tzf(Type type) { return new LicenseException(type); }
	}

	internal static class LicenseFailureFactory
	{
		internal static LicenseException tzh(Type type, object instance) { return new LicenseException(type, instance); }
	}

	internal static class LicenseEnvironment
	{
		internal static LicenseContext2 tzj() { return LicenseCache.CurrentContext; }
	}

	internal static class LicenseResolver
	{
		internal static bool tzl(LicenseContext2 context, Type type, object instance, bool allowExceptions, ref License3 license) { return LicenseCache.ValidateRecursive(context, type, instance, allowExceptions, out license); }
	}

	internal static class ContextWrapper
	{
		internal static ServiceContext uat(LicenseContext context) { return new ServiceContext(context); }
	}

	internal static class ContextRegistrar
	{
		internal static void uav(ServiceContext context, LicenseContext2 parent) { context.Parent = parent; }
	}

	internal static class LicenseProviderInvoker
	{
		internal static License3 uax(LicenseProviderBase provider, LicenseContext2 context, Type type, object instance) { return provider.GetLicense(context, type, instance); }
	}

	internal static class LicenseWrapper
	{
		internal static LicenseWrapper2 uaz(License3 license) { return new LicenseWrapper2(license); }
	}

	internal static class LicenseExceptionBuilder
	{
		internal static LicenseException ubb(Type type, object instance, string message, Exception inner) { return new LicenseException(type, instance, message, inner); }
	}

	internal static class fme
	{
		internal static string zbi(string name) { using (MD5 md5 = MD5.Create()) return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(name))).Replace("-", string.Empty); }
	}

	internal static class ftf
	{
		internal static IsolatedStorageFile zpi() { return IsolatedStorageFile.GetUserStoreForAssembly(); }
	}

	internal static class ftg
	{
		internal static string[] zpk(IsolatedStorageFile storage, string searchPattern) { return storage.GetFileNames(searchPattern); }
	}

	internal static class fth
	{
		internal static ICollection<string> zpm(string[] names) { return names; }
	}

	internal static class InstanceHolder458
	{
		internal static bool vus(ICollection<string> names, string name) { return names.Contains(name); }
	}

	internal static class fmi
	{
		internal static long zbq(ref DateTime value) { return value.Ticks; }
	}

	internal static class TimestampFormatter
	{
		internal static bool tyj(DateTime a, DateTime b) { return a > b; }
	}

	internal static class ftl
	{
		internal static DESCryptoServiceProvider zpu() { return new DESCryptoServiceProvider(); }
	}

	internal static class ftm
	{
		internal static KeySizes[] zpw(SymmetricAlgorithm algorithm) { return algorithm.LegalKeySizes; }
	}

	internal static class ftn
	{
		internal static int zpy(KeySizes sizes) { return sizes.MaxSize; }
	}

	internal static class fto
	{
		internal static Encoding zqa() { return Encoding.UTF8; }
	}

	internal static class ftp
	{
		internal static void zqc(SymmetricAlgorithm algorithm, byte[] key) { algorithm.Key = key; }
	}

	internal static class ftq
	{
		internal static void zqe(SymmetricAlgorithm algorithm, byte[] iv) { algorithm.IV = iv; }
	}

	internal static class fts
	{
		internal static IsolatedStorageFileStream zqi(string path, FileMode mode, FileAccess access, IsolatedStorageFile storage) { return new IsolatedStorageFileStream(path, mode, access, storage); }
	}

	internal static class ftt
	{
		internal static ICryptoTransform zqk(SymmetricAlgorithm algorithm) { return algorithm.CreateEncryptor(); }
	}

	internal static class ftx
	{
		internal static ICryptoTransform zqs(SymmetricAlgorithm algorithm) { return algorithm.CreateDecryptor(); }
	}

	internal static class ftu
	{
		internal static CryptoStream zqm(Stream stream, ICryptoTransform transform, CryptoStreamMode mode) { return new CryptoStream(stream, transform, mode); }
	}

	internal static class ewv
	{
		internal static BinaryWriter xwq(Stream stream) { return new BinaryWriter(stream); }
	}

	internal static class SingletonHolder440
	{
		internal static BinaryReader xhq(Stream stream) { return new BinaryReader(stream); }
	}

	internal static class ftv
	{
		internal static long zqo(ref DateTime value) { return value.ToBinary(); }
	}

	internal static class ftw
	{
		internal static void zqq(BinaryWriter writer, long value) { writer.Write(value); }
	}

	internal static class fty
	{
		internal static long zqu(BinaryReader reader) { return reader.ReadInt64(); }
	}

	internal static class ftz
	{
		internal static DateTime zqw(long value) { return DateTime.FromBinary(value); }
	}

	internal static class InstanceHolder164
	{
		internal static void uyb(BinaryWriter writer, int value) { writer.Write(value); }
	}

	internal static class InstanceHolder154
	{
		internal static int uxh(BinaryReader reader) { return reader.ReadInt32(); }
	}

	internal static class InstanceHolder513
	{
		internal static bool vyy(ref DateTime? value) { return value.HasValue; }
	}

	internal static class InstanceHolder522
	{
		internal static DateTime vzq(ref DateTime? value) { return value.Value; }
	}

	internal static class ValueFallback
	{
		internal static object txt(LicenseContext2 context, Type type) { return context.ResolveValue(type); }

		internal static object GetService(LicenseContext2 context, Type type) { return context.ResolveValue(type); }
	}

	internal static class InstanceHolder391
	{
		internal static bool vpo(ReportService service) { return service.Revoked; }
	}

	internal static class SingletonHolder418
	{
		internal static EncryptedStore xfy(string name) { return new EncryptedStore(name); }
	}

	internal static class SingletonHolder315
	{
		internal static object wya(LicenseContext2 context) { return context.ResolveValue(typeof(ReportService)); }
	}

	internal static class SingletonHolder419
	{
		internal static bool xga(object service) { return service is ReportService; }
	}

	internal static class InstanceHolder091
	{
		internal static string GetSavedLicenseKey(LicenseContext2 context, Type type) { return context.ResolveName(type); }
	}

	internal static class InstanceHolder095
	{
		internal static void SaveLicenseKey(LicenseContext2 context, Type type, string key) { context.StoreName(type, key); }
	}

	internal static class CreateCachedInstanceCall
	{
		internal static License3 Invoke(CachedLicenseProvider provider, string licenseKey, LicenseContext2 context, Type type, object instance) { return provider.CreateInstance(licenseKey, context, type, instance); }
	}

	internal static class ResolveLicenseKeyCall
	{
		internal static string Invoke(CachedLicenseProvider provider, Type type, object instance) { return provider.ResolveLicenseKey(type, instance); }
	}

	internal static class GetLicenseKeyCall
	{
		internal static string Invoke(CachedLicenseProvider provider, Type type, object instance) { return provider.GetLicenseKey(type, instance); }
	}

	internal static class GetResolverCall
	{
		internal static LicenseResolver2 Invoke(CachedLicenseProvider provider, string licenseKey) { return provider.GetResolver(licenseKey); }
	}

	internal static class InstanceHolder096
	{
		internal static LicenseException CreateLicenseException(Type type, object instance, string message, Exception inner) { return new LicenseException(type, instance, message, inner); }
	}

	internal static class InstanceHolder115
	{
		internal static FileNotFoundException CreateLicenseException(string message, Exception inner) { return new FileNotFoundException(message, inner); }
	}

	internal static class InstanceHolder098
	{
		internal static License3 CreateLicense(LicenseResolver2 resolver, string licenseKey, LicenseContext2 context, Type type, object instance) { return resolver.ResolveLicense(licenseKey, context, type, instance); }
	}

	internal static class InstanceHolder100
	{
		internal static LicenseResolver2 CreateResolver(string licenseKey) { return LicenseResolver2.CreateFor(licenseKey); }
	}

	internal static class SingletonHolder331
	{
		internal static AppDomain GetInstance() { return AppDomain.CurrentDomain; }
	}

	internal static class SingletonHolder332
	{
		internal static string GetLicenseKey(AppDomain domain, Assembly assembly) { return domain.GetData(assembly.GetName().Name) as string; }
	}

	internal static class TypeAssemblyHelper
	{
		internal static Assembly GetAssembly(Type type) { return type.Assembly; }
	}

	internal static class SingletonHolder334
	{
		internal static CodedException CreateException(string message, Exception inner) { return new CodedException(message, inner); }
	}

	internal static class fkq
	{
		internal static bool yyg(string servant) { return LicenseResolver2.IsValidLicenseKey(servant); }
	}

	internal static class fkr
	{
		internal static LicenseResolver2 yyi() { return new DefaultLicenseResolver(); }
	}

	internal static class fks
	{
		internal static LicenseResolver2 yyk() { return new ProxyFactory(); }
	}

	internal static class ccp
	{
		internal static bool sie(string text, string value) { return text.EndsWith(value, StringComparison.Ordinal); }
	}

	internal static class fkt
	{
		internal static OperationResult yym(License3 license, LicenseContext2 host, Type owner, object target) { return LicenseResolver2.ResolveCore(license, host, owner, target); }
	}

	internal static class fku
	{
		internal static OperationResult yyo(Exception error) { return OperationResult.FromError(error); }
	}

	internal static class fkv
	{
		internal static void yyq(OperationResult result, string description) { result.Description = description; }
	}

	internal static class CompanyNameReader
	{
		internal static string tvv(License3 license) { return license.CompanyName; }
	}

	internal static class ActivationDateReader
	{
		internal static DateTime? tvj(License3 license) { return license.ActivationDate; }
	}

	internal static class LicenseNotesReader
	{
		internal static ICollection<string> tvh(License3 license) { return license.Notes; }
	}

	internal static class LicenseLimitsReader
	{
		internal static ICollection<Observable> twn(License3 license) { return license.Limits; }
	}

	internal static class fkw
	{
		internal static DateTime yys(EncryptedStore store) { return store.Created; }
	}

	internal static class NullCheck
	{
		internal static bool yni(object a, object b) { return a == b; }
	}

	internal static class TypeChecker
	{
		internal static bool txb(Type a, Type b) { return a == b; }
	}

	internal static class evy
	{
		internal static int xuw(ICollection<string> items) { return items.Count; }
	}

	internal static class fkx
	{
		internal static string yyu(Type type) { return LicenseResolver2.GetTypeName(type); }
	}

	internal static class SingletonHolder273
	{
		internal static IEnumerator<string> wuu(IEnumerable<string> items) { return items.GetEnumerator(); }
	}

	internal static class SingletonHolder274
	{
		internal static string wuw(IEnumerator<string> enumerator) { return enumerator.Current; }
	}

	internal static class eym
	{
		internal static bool xzy(string a, string b, StringComparison comparison) { return string.Equals(a, b, comparison); }
	}

	internal static class InstanceHolder426
	{
		internal static IEnumerator<Observable> vsg(IEnumerable<Observable> items) { return items.GetEnumerator(); }
	}

	internal static class InstanceHolder427
	{
		internal static Observable vsi(IEnumerator<Observable> enumerator) { return enumerator.Current; }
	}

	internal static class SingletonHolder484
	{
		internal static CandidateSet xla(Observable limit, LicenseContext2 context, Type type, object instance) { return limit.Resolve(context, type, instance); }
	}

	internal static class SingletonHolder485
	{
		internal static OperationResult xlc(Observable limit, CandidateSet candidates) { return OperationResult.FromSource(limit, candidates); }
	}

	internal static class fky
	{
		internal static TypeDescriptionProvider yyw(Type type) { return TypeDescriptor.GetProvider(type); }
	}

	internal static class fkz
	{
		internal static ICustomTypeDescriptor yyy(TypeDescriptionProvider provider, Type type) { return provider.GetTypeDescriptor(type); }
	}

	internal static class fla
	{
		internal static string yza(ICustomTypeDescriptor descriptor) { return descriptor.GetClassName(); }
	}

	internal static class flb
	{
		internal static List<ErrorInfo> yzc() { return new List<ErrorInfo>(); }
	}

	internal static class flc
	{
		internal static List<OperationResult>.Enumerator yze(List<OperationResult> results) { return results.GetEnumerator(); }
	}

	internal static class flg
	{
		internal static bool yzm(ref List<OperationResult>.Enumerator enumerator) { return enumerator.MoveNext(); }
	}

	internal static class fld
	{
		internal static OperationResult yzg(ref List<OperationResult>.Enumerator enumerator) { return enumerator.Current; }
	}

	internal static class fle
	{
		internal static ErrorInfo yzi(OperationResult result) { return result.BuildReport(); }
	}

	internal static class flf
	{
		internal static void yzk(List<ErrorInfo> errors, ErrorInfo error) { errors.Add(error); }
	}

	internal static class flh
	{
		internal static ItemSequence yzo(List<ErrorInfo> errors) { return new ItemSequence(errors); }
	}

	internal static class flj
	{
		internal static byte[] yzs(Type type) { return LicenseResolver2.GetTypeBlob(type); }
	}

	internal static class fll
	{
		internal static byte[] yzw(Type type) { return type.Assembly.GetName().GetPublicKey(); }
	}

	internal static class flm
	{
		internal static byte[] yzy(byte[] data) { using (SHA1 sha = SHA1.Create()) return sha.ComputeHash(data); }
	}

	internal static class fln
	{
		internal static byte[] zaa(byte[] hash) { return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Reverse(System.Linq.Enumerable.Skip(hash, hash.Length - 8))); }
	}

	internal static class ServiceLocator
	{
		internal static object txp(ServiceCache cache, Type type) { return cache.GetService(type); }

		internal static object GetService(ServiceCache cache, Type type) { return cache.GetService(type); }
	}

	internal static class flq
	{
		internal static ServiceContainer zag() { return new ServiceContainer(); }
	}

	internal static class flr
	{
		internal static void zai(ServiceContainer container, LicenseContext2 store) { container.Store = store; }
	}

	internal static class flu
	{
		internal static void zao(ServiceContainer container, LicenseSource provider) { container.Provider = provider; }
	}

	internal static class flt
	{
		internal static LicenseSource zam(LicenseResolver2 resolver) { return resolver.ResolverContext; }
	}

	internal static class flv
	{
		internal static License4 zaq(ServiceContainer container, string name, Type type, object instance) { return container.Resolve(name, type, instance); }
	}

	internal static class flx
	{
		internal static ScopeResolver zau(LicenseSource source, string name) { return new ScopeResolver(source, name); }
	}

	internal static class flw
	{
		internal static string zas(LicenseLoader loader, string token) { return loader.ComputeHash(token); }
	}

	internal static class fly
	{
		internal static void zaw(LicenseLoader loader, string key, License3 license) { loader.AddEntry(key, license); }
	}

	internal static class flz
	{
		internal static void zay(LicenseLoader loader, string key, Exception error) { loader.AddError(key, error); }
	}



	internal static class Compression
	{
		internal static byte[] Compress(byte[] data) { using (var output = new MemoryStream()) { using (var deflate = new System.IO.Compression.DeflateStream(output, System.IO.Compression.CompressionMode.Compress)) deflate.Write(data, 0, data.Length); return output.ToArray(); } }

		internal static byte[] Decompress(byte[] data) { using (var output = new MemoryStream()) { using (var deflate = new System.IO.Compression.DeflateStream(new MemoryStream(data), System.IO.Compression.CompressionMode.Decompress)) deflate.CopyTo(output); return output.ToArray(); } }
	}

	internal static class CreateInstanceCall
	{
		internal static License3 Invoke(EmbeddedLicenseProvider2 provider, string licenseKey, LicenseContext2 context, Type type, object instance) { return provider.CreateInstance(licenseKey, context, type, instance); }
	}

	internal static class OpenLicenseStreamCall
	{
		internal static Stream Invoke(EmbeddedLicenseProvider2 provider, LicenseContext2 context, Type type) { return provider.OpenLicenseStream(context, type); }
	}

	internal static class TextReaderFacade
	{
		internal static string ReadToEnd(TextReader reader) { return reader.ReadToEnd(); }
	}

	internal static class InstanceHolder094
	{
		internal static StreamReader CreateReader(Stream stream) { return new StreamReader(stream); }
	}

	internal static class ProviderSourceCall
	{
		internal static LicenseSource Invoke(EmbeddedLicenseProvider2 provider) { return provider.Source; }
	}

	internal static class InstanceHolder102
	{
		internal static void AttachSource(LicenseResolver2 resolver, LicenseSource source) { resolver.ResolverContext = source; }
	}

	internal static class TypeNameHelper
	{
		internal static string GetFullName(Type type) { return type.FullName; }
	}

	internal static class DefaultLicenseFileCall
	{
		internal static string Invoke() { return EmbeddedLicenseProvider2.DefaultLicenseFile; }
	}

	internal static class DefaultLicenseKeyCall
	{
		internal static string Invoke() { return EmbeddedLicenseProvider2.DefaultLicenseKey; }
	}

	internal static class LicenseKeysCall
	{
		internal static string[] Invoke() { return EmbeddedLicenseProvider2.LicenseKeys; }
	}

	internal static class LicenseFileExistsCall
	{
		internal static bool Invoke(EmbeddedLicenseProvider2 provider, string path) { return provider.LicenseFileExists(path); }
	}

	internal static class FileStreamFactory
	{
		internal static FileStream Open(string path, FileMode mode, FileAccess access, FileShare share) { return File.Open(path, mode, access, share); }
	}

	internal static class InstanceHolder107
	{
		internal static string GetFullPath(string path) { return Path.GetFullPath(path); }
	}

	internal static class InstanceHolder109
	{
		internal static AppDomainSetup GetSetupInformation(AppDomain domain) { return domain.SetupInformation; }
	}

	internal static class InstanceHolder110
	{
		internal static string GetLicenseFile(AppDomainSetup setup) { return setup.LicenseFile; }
	}

	internal static class ListAppender2
	{
		internal static void AddRange(List<string> list, IEnumerable<string> items) { list.AddRange(items); }
	}

	internal static class InstanceHolder112
	{
		internal static string GetPathOfAssembly(System.ComponentModel.Design.ITypeResolutionService service, AssemblyName name) { return service.GetPathOfAssembly(name); }
	}

	internal static class DirectoryHelper
	{
		internal static string GetDirectoryName(string path) { return Path.GetDirectoryName(path); }
	}

	internal static class InstanceHolder113
	{
		internal static Module GetModule(Type type) { return type.Module; }
	}

	internal static class InstanceHolder114
	{
		internal static string GetFullyQualifiedName(Module module) { return module.FullyQualifiedName; }
	}

	internal static class PathBuilder
	{
		internal static string Combine(string a, string b) { return Path.Combine(a, b); }
	}

	internal static class fli
	{
		internal static bool yzq(IKeyExport target) { return flk.Registered.TryGetValue(target, out _); }
	}

	internal static class flk
	{
		internal static readonly System.Runtime.CompilerServices.ConditionalWeakTable<IKeyExport, byte[]> Registered = new System.Runtime.CompilerServices.ConditionalWeakTable<IKeyExport, byte[]>();

		internal static void yzu(IKeyExport target, byte[] data) { Registered.Add(target, data); }
	}

	internal static class AssemblyCookie
	{
		internal static Cookie FromName(AssemblyName name) { return new Cookie(name.Name, name.Version != null ? name.Version.ToString() : null); }
	}

	internal static class ObjectCopier
	{
		internal static Observable RequireValue(Observable value) { if (value == null) throw new ArgumentNullException("value"); return value; }
	}

	internal static class SetAlgorithmCall
	{
		internal static void Invoke(LicenseKeyEncoder encoder, KeyAlgorithm algorithm) { encoder.Algorithm = algorithm; }
	}

	internal static class SetKeyBytesCall
	{
		internal static void Invoke(LicenseKeyEncoder encoder, byte[] keyBytes) { encoder.KeyBytes = keyBytes; }
	}

	internal static class GetAlgorithmCall
	{
		internal static KeyAlgorithm Invoke(LicenseKeyEncoder encoder) { return encoder.Algorithm; }
	}

	internal static class GetKeyBytesCall
	{
		internal static byte[] Invoke(LicenseKeyEncoder encoder) { return encoder.KeyBytes; }
	}

	internal static class FormatKeyCall
	{
		internal static string Invoke(string key, int groupLength) { return ProductKey.ProtectValue(key, groupLength); }
	}

	internal static class EncodeKeyCall
	{
		internal static string Invoke(LicenseKeyEncoder encoder, KeyAlgorithm algorithm, byte[] keyBytes) { return encoder.EncodeKey(algorithm, keyBytes); }
	}

	internal static class CryptoProviderCall
	{
		internal static CryptoProvider Invoke() { return LicenseKeyEncoder.GetCryptoProvider(); }
	}

	internal static class ParseAlgorithmCall
	{
		internal static KeyAlgorithm Invoke(string key) { return LicenseKeyEncoder.ParseAlgorithm(key); }
	}

	internal static class ParseKeyBytesCall
	{
		internal static byte[] Invoke(string key) { return LicenseKeyEncoder.ParseKeyBytes(key); }
	}

	internal static class DeriveKeyCall
	{
		internal static byte[] Invoke(CryptoProvider provider, KeyAlgorithm algorithm, byte[] keyBytes) { return LicenseKeyEncoder.DeriveKey(provider, algorithm, keyBytes); }
	}

	internal static class VerifyKeyCall
	{
		internal static bool Invoke(string key, byte[] code, byte[] keyBytes) { return LicenseKeyEncoder.VerifyKey(key, code, keyBytes); }
	}

	internal static class ComposeKeyCall
	{
		internal static string Invoke(int algorithm, byte[] code, byte[] keyBytes) { return LicenseKeyEncoder.ComposeKey(algorithm, code, keyBytes); }
	}

	internal static class ServiceErrorFactory
	{
		internal static InvalidOperationException Create(string message) { return new InvalidOperationException(message); }
	}
}

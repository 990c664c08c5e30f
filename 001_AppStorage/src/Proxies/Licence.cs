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
	// Forwards the licence files call.

	internal static class SingletonHolder111
	{
		internal static void wii(Entry entry, ChangeArgs notification, object[] args) { entry.HandleNotification(notification, args); }

		internal static void Invoke(Entry entry, ChangeArgs notification, object[] args) { entry.HandleNotification(notification, args); }
	}

	internal static class cxs
	{
		internal static string tyl(ErrorCode code) { return ErrorMessages.DescribeCode(code); }
	}

	internal static class DictionaryAccessor
	{
		internal static IDictionary<string, Observable> Get(ComponentCollection collection) { return collection.Lookup; }
	}

	internal static class DictionaryLookup
	{
		internal static bool TryGet(IDictionary<string, Observable> dictionary, string key, ref Observable value) { return dictionary.TryGetValue(key, out value); }
	}

	internal static class InstanceHolder431
	{
		internal static string Read(Observable item) { return item.Name; }

		internal static string vsq(Observable item) { return item.Name; }
	}

	internal static class InstanceHolder430
	{
		internal static string Read(Observable item) { return item.Label; }

		internal static string vso(Observable item) { return item.Label; }
	}

	internal static class fei
	{
		internal static ISignable ylq() { return new XmlStore(); }
	}

	internal static class SingletonHolder353
	{
		internal static ISignable Invoke() { return new SignedPayload(); }
	}

	internal static class TextPadder
	{
		internal static string Pad(string text, int totalWidth, char paddingChar) { return text.PadRight(totalWidth, paddingChar); }
	}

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
		internal static bool Check(OperationResult result) { return result.IsOk(); }

		internal static bool xcs(OperationResult result) { return result.IsOk(); }

		internal static bool Invoke(OperationResult result) { return result.IsOk(); }
	}

	internal static class SingletonHolder364
	{
		internal static Exception CreateException(OperationResult result, Exception inner) { return result.Unwrap(inner); }

		internal static Exception xbu(OperationResult result, Exception inner) { return result.Unwrap(inner); }

		internal static Exception Invoke(OperationResult result, Exception inner) { return result.Unwrap(inner); }
	}

	internal static class ContextSource
	{
		internal static LicenseContext2 tyz(ServiceCache cache) { return cache.Context; }

		internal static LicenseContext2 Create(ServiceCache cache) { return cache.Context; }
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

		internal static bool Compare(DateTime a, DateTime b) { return a < b; }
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
		internal static bool HasValue(ref DateTime? value) { return value.HasValue; }

		internal static bool vyy(ref DateTime? value) { return value.HasValue; }
	}

	internal static class InstanceHolder522
	{
		internal static DateTime GetValue(ref DateTime? value) { return value.Value; }

		internal static DateTime vzq(ref DateTime? value) { return value.Value; }
	}

	internal static class ValueFallback
	{
		internal static object Resolve(LicenseContext2 context, Type type) { return context.ResolveValue(type); }

		internal static object txt(LicenseContext2 context, Type type) { return context.ResolveValue(type); }

		internal static object GetService(LicenseContext2 context, Type type) { return context.ResolveValue(type); }
	}

	internal static class InstanceHolder345
	{
		internal static string Read(ReportService service) { return service.StorePath; }
	}

	internal static class InstanceHolder391
	{
		internal static bool Check(ReportService service) { return service.Revoked; }

		internal static bool vpo(ReportService service) { return service.Revoked; }
	}

	internal static class SingletonHolder418
	{
		internal static EncryptedStore Open(string name) { return new EncryptedStore(name); }

		internal static EncryptedStore xfy(string name) { return new EncryptedStore(name); }
	}

	internal static class SingletonHolder315
	{
		internal static object Read(LicenseContext2 context) { return context.ResolveValue(typeof(ReportService)); }

		internal static object wya(LicenseContext2 context) { return context.ResolveValue(typeof(ReportService)); }
	}

	internal static class SingletonHolder419
	{
		internal static bool Check(object service) { return service is ReportService; }

		internal static bool xga(object service) { return service is ReportService; }
	}

	internal static class DateOrderChecker
	{
		internal static bool Check(DateTime a, DateTime b) { return a < b; }
	}

	internal static class StoreTimestamp
	{
		internal static DateTime Read(EncryptedStore store) { return store.Modified; }
	}

	internal static class SingletonHolder345
	{
		internal static void Raise(Observable item, object[] args) { item.Notify(args); }
	}

	internal static class ListenerListFactory
	{
		internal static List<Entry> Create() { return new List<Entry>(); }
	}

	internal static class ListenerListAdd
	{
		internal static void Apply(List<Entry> list, Entry entry) { list.Add(entry); }
	}

	internal static class ListenerListRemove
	{
		internal static bool Apply(List<Entry> list, Entry entry) { return list.Remove(entry); }
	}

	internal static class ListenerListEnumerator
	{
		internal static List<Entry>.Enumerator Begin(List<Entry> list) { return list.GetEnumerator(); }
	}

	internal static class ListenerEnumeratorMove
	{
		internal static bool Next(ref List<Entry>.Enumerator enumerator) { return enumerator.MoveNext(); }
	}

	internal static class ListenerEnumeratorCurrent
	{
		internal static Entry Get(ref List<Entry>.Enumerator enumerator) { return enumerator.Current; }
	}

	internal static class ResultMessageWriter
	{
		internal static void Write(OperationResult result, string message) { result.Message = message; }
	}

	internal static class ResultDetailsWriter
	{
		internal static void Write(OperationResult result, string details) { result.Details = details; }
	}

	internal static class ResultErrorWriter
	{
		internal static void Write(OperationResult result, Exception error) { result.Error = error; }
	}

	internal static class ResultMessageReader
	{
		internal static string Read(OperationResult result) { return result.Message; }
	}

	internal static class ResultDescriptionReader
	{
		internal static string Read(OperationResult result, string fallback) { return result.description ?? fallback; }
	}

	internal static class ResultDetailsReader
	{
		internal static string Read(OperationResult result) { return result.Details; }
	}

	internal static class ResultErrorReader
	{
		internal static Exception Read(OperationResult result) { return result.Error; }
	}

	internal static class ResultReportReader
	{
		internal static ErrorInfo Read(OperationResult result) { return result.BuildReport(); }
	}

	internal static class ResultExceptionFactory
	{
		internal static CodedException Create(ErrorInfo report, Exception inner) { return new CodedException(report.Message, inner); }
	}

	internal static class ErrorInfoFactory
	{
		internal static ErrorInfo Create(string message, string description) { return new ErrorInfo(message, description); }
	}

	internal static class ErrorInfoDetailsWriter
	{
		internal static void Write(ErrorInfo info, string details) { info.Details = details; }
	}

	internal static class TimestampReader
	{
		internal static TimeSpan? GetInterval(ILicenseFactory storage) { return storage.RefreshInterval; }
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

	internal static class LicenseKeysReader
	{
		internal static ICollection<string> tvf(License3 license) { return license.Keys; }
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

		internal static bool AreEqual(Type a, Type b) { return a == b; }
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

		internal static object Resolve(ServiceCache cache, Type type) { return cache.GetService(type); }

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

	internal static class CacheFactory
	{
		internal static ResourceCache Create() { return new ResourceCache(); }
	}

	internal static class ConstantSource2
	{
		internal static int Next(int state) { return state; }
	}

	internal static class Digits
	{
		internal static int Next(int state) { return state; }
	}

	internal static class CacheNameWriter
	{
		internal static void Write(ResourceCache cache, LicenseSource source) { cache.Source = source; }
	}

	internal static class ResolverNameReader
	{
		internal static LicenseSource Read(LicenseResolver2 resolver) { return resolver.ResolverContext; }
	}

	internal static class CacheLicenseLoader
	{
		internal static License2 Load(ResourceCache cache, string name, Type type, object instance) { return cache.LoadResource(name, type, instance); }
	}

	internal static class CacheContextWriter
	{
		internal static void Write(ResourceCache cache, LicenseContext2 context) { cache.Storage = context; }
	}

	internal static class CachedLicenseLoader
	{
		internal static License3 Load(ProxyFactory factory, ResourceCache cache, LicenseLoader loader, string name, Type type, object instance) { return factory.LoadCached(cache, loader, name, type, instance); }
	}

	internal static class LoaderKeyBuilder
	{
		internal static string Build(LicenseLoader loader, string name) { return loader.ComputeHash(name); }
	}

	internal static class NameCombiner
	{
		internal static ScopeResolver Combine(LicenseSource source, string name) { return new ScopeResolver(source, name); }
	}

	internal static class LoaderStore
	{
		internal static void Store(LicenseLoader loader, string key, License3 license) { loader.AddEntry(key, license); }
	}

	internal static class LoaderFailure
	{
		internal static void Report(LicenseLoader loader, string key, Exception error) { loader.AddError(key, error); }
	}

	internal static class SingletonHolder097
	{
		internal static Document whg(LicenseSource source, string name) { return source.ResolveAttribute(name); }
	}

	internal static class SingletonHolder100
	{
		internal static Folder whm(LicenseSource source, string name) { return source.ResolveValue(name); }
	}

	internal static class SingletonHolder103
	{
		internal static Observable whs(LicenseSource source, string name) { return source.ResolveFallbackElement(name); }

		internal static Observable Invoke(LicenseSource source, string name) { return source.ResolveFallbackElement(name); }
	}

	internal static class SingletonHolder106
	{
		internal static AsymmetricKey why(LicenseSource source, string name) { return source.ResolveFallbackDocument(name); }

		internal static AsymmetricKey Invoke(LicenseSource source, string name) { return source.ResolveFallbackDocument(name); }
	}

	internal static class SingletonHolder098
	{
		internal static Document whi(ManifestResolver resolver, string name) { return ManifestResolver.SharedAttribute(name); }
	}

	internal static class SingletonHolder101
	{
		internal static Folder who(ManifestResolver resolver, string name) { return ManifestResolver.SharedValue(name); }
	}

	internal static class SingletonHolder104
	{
		internal static Observable whu(ManifestResolver resolver, string name) { return ManifestResolver.SharedElement(name); }
	}

	internal static class SingletonHolder522
	{
		internal static Observable xny(ManifestResolver resolver, string name) { return ManifestResolver.SharedElement(name); }
	}

	internal static class SingletonHolder107
	{
		internal static AsymmetricKey wia(ScopeResolver resolver, string name) { return ManifestResolver.SharedDocument(name); }
	}

	internal static class SingletonHolder099
	{
		internal static void whk(Document item, Entry entry) { item?.AddEntry(entry); }
	}

	internal static class SingletonHolder102
	{
		internal static void whq(Folder item, Entry entry) { item?.AddEntry(entry); }
	}

	internal static class SingletonHolder105
	{
		internal static void whw(Observable item, Entry entry) { item.AddListener(entry); }
	}

	internal static class SingletonHolder109
	{
		internal static List<object> wie(object[] args) { return new List<object>(args); }
	}

	internal static class bbq
	{
		internal static void qgg(List<object> list, object item) { list.Add(item); }
	}

	internal static class SingletonHolder108
	{
		internal static string wic(ScopeResolver resolver) { return resolver.Name; }
	}

	internal static class SingletonHolder110
	{
		internal static object[] wig(List<object> list) { return list.ToArray(); }
	}

	internal static class SingletonHolder024
	{
		internal static SessionState wbq() { return new SessionState(); }
	}

	internal static class SingletonHolder026
	{
		internal static void wbu(SessionState state, License3 license) { state.License = license; }
	}

	internal static class SingletonHolder027
	{
		internal static void wbw(SessionState state, Exception error) { state.Error = error; }
	}

	internal static class InstanceHolder454
	{
		internal static IDictionary<KeyPair, TimedRecord> vuk(SessionState state) { return state.Modules; }
	}

	internal static class InstanceHolder444
	{
		internal static IDictionary<KeyPair, TimedRecord> vtq(SessionState state) { return state.Features; }
	}

	internal static class InstanceHolder434
	{
		internal static IDictionary<KeyPair, TimedRecord> vsw(SessionState state) { return state.Limits; }
	}

	internal static class SingletonHolder032
	{
		internal static bool wcg(IDictionary<KeyPair, TimedRecord> records, KeyPair key, ref TimedRecord record) { return records.TryGetValue(key, out record); }
	}

	internal static class SingletonHolder033
	{
		internal static void wci(IDictionary<KeyPair, TimedRecord> records, KeyPair key, TimedRecord record) { records[key] = record; }
	}

	internal static class SingletonHolder034
	{
		internal static TimedRecord wck(string first, string second) { return new TimedRecord(first, second); }
	}

	internal static class SingletonHolder035
	{
		internal static void wcm(TimedRecord record) { record.Touch(); }
	}

	internal static class InstanceHolder165
	{
		internal static string uyd(byte[] hash) { return BitConverter.ToString(hash).Replace("-", string.Empty); }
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

		internal static void rlx(List<string> list, IEnumerable<string> items) { list.AddRange(items); }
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

	internal static class SingletonHolder358
	{
		internal static License4 Invoke(ServiceContainer container, string name, Type type, object state) { return container.Resolve(name, type, state); }
	}

	internal static class SingletonHolder359
	{
		internal static ManifestResolver Invoke(ServiceContainer container, Type type, object state) { return new ServiceContainer.ServiceBinding(container, type, state); }
	}

	internal static class SingletonHolder360
	{
		internal static BinaryRecord Invoke(ManifestResolver resolver) { return new BinaryRecord(resolver); }

		internal static BinaryRecord xbm(ManifestResolver resolver) { return new BinaryRecord(resolver); }
	}

	internal static class SingletonHolder361
	{
		internal static void Invoke(BinaryRecord record, string source) { record.Load(source); }

		internal static void xbo(BinaryRecord record, string source) { record.Load(source); }
	}

	internal static class SingletonHolder362
	{
		internal static AsymmetricKey Invoke(ServiceContainer container) { return container.Fallback; }
	}

	internal static class SingletonHolder363
	{
		internal static AsymmetricKey Invoke(BinaryRecord record) { return record.Key; }

		internal static AsymmetricKey xbs(BinaryRecord record) { return record.Key; }
	}

	internal static class SingletonHolder366
	{
		internal static byte[] Invoke(BinaryRecord record) { return record.Data; }

		internal static byte[] xby(BinaryRecord record) { return record.Data; }
	}

	internal static class SingletonHolder367
	{
		internal static byte[] Invoke(BinaryRecord record) { return record.Signature; }
	}

	internal static class SingletonHolder482
	{
		internal static byte[] xkw(BinaryRecord record) { return record.Signature; }
	}

	internal static class SingletonHolder368
	{
		internal static bool Invoke(AsymmetricKey key, byte[] data, byte[] signature) { return key.Verify(data, signature); }

		internal static bool xcc(AsymmetricKey key, byte[] data, byte[] signature) { return key.Verify(data, signature); }
	}

	internal static class SingletonHolder365
	{
		internal static void Invoke(AsymmetricKey key, Type type) { LicenseResolver2.ApplyLicenseBlob(key, type); }

		internal static void xbw(AsymmetricKey key, Type type) { LicenseResolver2.ApplyLicenseBlob(key, type); }
	}

	internal static class SingletonHolder369
	{
		internal static LicenseContext2 Invoke(ServiceContainer container) { return container.Store; }
	}

	internal static class SingletonHolder371
	{
		internal static IEnumerable<License3> Invoke(BinaryRecord record) { return record.Items; }

		internal static IEnumerable<License3> xci(BinaryRecord record) { return record.Items; }
	}

	internal static class fea
	{
		internal static IEnumerable<License3> yla(ConfigXmlReader reader) { return reader.Items; }
	}

	internal static class SingletonHolder372
	{
		internal static IEnumerable<License3> Invoke(IEnumerable<License3> licenses, Type type) { return FilteredSequence.Filter(licenses, type); }

		internal static IEnumerable<License3> xck(IEnumerable<License3> licenses, Type type) { return FilteredSequence.Filter(licenses, type); }
	}

	internal static class SingletonHolder373
	{
		internal static IEnumerator<License3> Invoke(IEnumerable<License3> licenses) { return licenses.GetEnumerator(); }
	}

	internal static class SingletonHolder375
	{
		internal static OperationResult Invoke(License3 license, LicenseContext2 context, Type type, object state) { return LicenseResolver2.ResolveSafely(license, context, type, state); }

		internal static OperationResult xcq(License3 license, LicenseContext2 context, Type type, object state) { return LicenseResolver2.ResolveSafely(license, context, type, state); }
	}

	internal static class SingletonHolder380
	{
		internal static Exception Invoke(List<OperationResult> failures) { return LicenseResolver2.CombineErrors(failures); }

		internal static Exception xda(List<OperationResult> failures) { return LicenseResolver2.CombineErrors(failures); }
	}

	internal static class SingletonHolder381
	{
		internal static LicenseSource Invoke(ServiceContainer container) { return container.Provider; }
	}

	internal static class SingletonHolder382
	{
		internal static MessageEventArgs Invoke(string name) { return new MessageEventArgs(name); }

		internal static MessageEventArgs xde(string name) { return new MessageEventArgs(name); }
	}

	internal static class SingletonHolder383
	{
		internal static void Invoke(ServiceContainer container, MessageEventArgs args) { container.RaiseStateChanged(args); }
	}

	internal static class SingletonHolder384
	{
		internal static Observable Invoke(MessageEventArgs args) { return args.Payload; }

		internal static Observable xdi(MessageEventArgs args) { return args.Payload; }
	}

	internal static class SingletonHolder385
	{
		internal static ChangedEventArgs Invoke(string name) { return new ChangedEventArgs(name); }

		internal static ChangedEventArgs xdk(string name) { return new ChangedEventArgs(name); }
	}

	internal static class SingletonHolder386
	{
		internal static void Invoke(ServiceContainer container, ChangedEventArgs args) { container.RaiseErrorRaised(args); }
	}

	internal static class SingletonHolder387
	{
		internal static AsymmetricKey Invoke(ChangedEventArgs args) { return args.Result; }

		internal static AsymmetricKey xdo(ChangedEventArgs args) { return args.Result; }
	}

	internal static class fdz
	{
		internal static ConfigXmlReader yky(ManifestResolver resolver) { return new ConfigXmlReader(resolver); }
	}

	internal static class fec
	{
		internal static void yle(ConfigXmlReader reader, string xml) { reader.Read(xml); }
	}

	internal static class fed
	{
		internal static AsymmetricKey ylg(ConfigXmlReader reader) { return reader.Key; }
	}

	internal static class fee
	{
		internal static byte[] yli(ConfigXmlReader reader) { return reader.Data; }
	}

	internal static class fcs
	{
		internal static Encoding yik() { return Encoding.UTF8; }
	}

	internal static class ffb
	{
		internal static byte[] ync(Encoding encoding, string text) { return encoding.GetBytes(text); }
	}

	internal static class fff
	{
		internal static LicenseContext2 ynk(ResourceCache cache) { return cache.Storage; }
	}

	internal static class ffg
	{
		internal static Observable ynm(string name, LicenseContext2 context, Type type, object instance) { return TypeCache.ResolveObject(name, context, type, instance); }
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

	internal static class RandomFactory
	{
		internal static Random zdu() { return new Random(); }
	}

	internal static class ByteSinkWriter
	{
		internal static void yco(Random random, byte[] buffer) { random.NextBytes(buffer); }

		internal static void Write(ByteSink sink, byte[] buffer) { sink.GetBytes(buffer); }
	}

	internal static class ByteArrayUInt32Reader
	{
		internal static uint zcq(byte[] buffer, int offset) { return BitConverter.ToUInt32(buffer, offset); }
	}

	internal static class UInt64Converter
	{
		internal static byte[] zds(ulong value) { return BitConverter.GetBytes(value); }
	}

	internal static class InvalidStateFactory
	{
		internal static ArgumentOutOfRangeException zdw() { return new ArgumentOutOfRangeException("offset"); }
	}

	internal static class OutOfRangeFactory
	{
		internal static ArgumentOutOfRangeException zdy() { return new ArgumentOutOfRangeException("count"); }
	}

	internal static class ByteCopier
	{
		internal static void zea(Hash128Hasher hasher, byte[] data, int offset, int count) { hasher.HashCore(data, offset, count); }
	}

	internal static class HashResultConverter
	{
		internal static byte[] zec(Hash128Hasher hasher) { return hasher.ToByteArray; }
	}

	internal static class UInt64Reader
	{
		internal static ulong zee(byte[] data, int offset) { return HashBits.ReadUInt64(data, offset); }
	}

	internal static class BitRotator
	{
		internal static ulong zeg(ulong value, int count) { return HashBits.RotateLeft64(value, count); }
	}

	internal static class Mixer
	{
		internal static ulong zei(ulong value) { return Hash128Hasher.MixFinal(value); }
	}

	internal static class CookieFormatter
	{
		internal static string Format(Cookie cookie) { return cookie.Header; }
	}

	internal static class CookieCreator
	{
		internal static Cookie Create() { return new Cookie(); }
	}

	internal static class Splitter
	{
		internal static string[] Split(string text, char[] separators) { return text.Split(separators); }
	}

	internal static class CookieNameWriter
	{
		internal static void Write(Cookie cookie, string name) { cookie.Name = name; }
	}

	internal static class SingletonHolder492
	{
		internal static string Convert(string key) { return key.Trim(); }

		internal static string xlq(string format) { return format.Trim().ToUpperInvariant(); }
	}

	internal static class FirstAttributeWriter
	{
		internal static void Write(Cookie cookie, string value) { cookie.Path = value; }
	}

	internal static class SecondAttributeWriter
	{
		internal static void Write(Cookie cookie, string value) { cookie.Domain = value; }
	}

	internal static class ThirdAttributeWriter
	{
		internal static void Write(Cookie cookie, string value) { cookie.Flags = value; }
	}

	internal static class fej
	{
		internal static IEnumerable<License3> yls(IEnumerable<License3> items, Type type) { return new FilteredSequence(items, type); }
	}

	internal static class fek
	{
		internal static Assembly ylu(Type type) { return type.Assembly; }
	}

	internal static class fel
	{
		internal static AssemblyName ylw(Assembly assembly) { return assembly.GetName(); }
	}

	internal static class fem
	{
		internal static Cookie yly(AssemblyName name) { return new Cookie(name.Name, name.Version != null ? name.Version.ToString() : null); }
	}

	internal static class fet
	{
		internal static bool ymm(FilteredSequence sequence, License3 item) { return sequence.Matches(item); }
	}

	internal static class feo
	{
		internal static IEnumerator<License3> ymc(FilteredSequence sequence) { return sequence.GetEnumerator(); }
	}

	internal static class SingletonHolder237
	{
		internal static Cookie wsa(string text) { return Cookie.Parse(text); }
	}

	internal static class SingletonHolder347
	{
		internal static bool xam(string a, string b, StringComparison comparison) { return string.Equals(a, b, comparison); }

		internal static bool AreEqual(string a, string b, StringComparison comparison) { return string.Equals(a, b, comparison); }
	}

	internal static class exx
	{
		internal static string xyu(Cookie cookie) { return cookie.Name; }
	}

	internal static class exw
	{
		internal static string xys(Cookie cookie) { return cookie.Domain; }
	}

	internal static class exu
	{
		internal static string xyo(Cookie cookie) { return cookie.Path; }
	}

	internal static class ezv
	{
		internal static bool ycq(string text) { return text.IndexOfAny(new[] { '*', '?' }) >= 0; }
	}

	internal static class ezw
	{
		internal static System.Text.RegularExpressions.Regex ycs(string pattern) { return new System.Text.RegularExpressions.Regex("^" + System.Text.RegularExpressions.Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$", System.Text.RegularExpressions.RegexOptions.IgnoreCase); }
	}

	internal static class fep
	{
		internal static bool yme(System.Text.RegularExpressions.Regex pattern, string text) { return pattern.IsMatch(text); }
	}

	internal static class feq
	{
		internal static bool ymg(string text, ref VersionSpec version) { return VersionSpec.TryParse(text, out version); }
	}

	internal static class fer
	{
		internal static bool ymi(VersionSpec version, string text) { return version.MatchesVersion(text); }
	}

	internal static class SingletonHolder493
	{
		internal static Base32Codec xls() { return new Base32Codec(); }
	}

	internal static class SingletonHolder394
	{
		internal static string xec(CodecBase codec, byte[] data) { return codec.Encode(data); }
	}

	internal static class SingletonHolder495
	{
		internal static int xlw(SignedPayload payload) { return payload.content.Length > 0 ? payload.content[0] : 0; }
	}

	internal static class SingletonHolder496
	{
		internal static string xly(CodecBase codec, byte[] data) { return codec.Encode(data); }
	}

	internal static class SingletonHolder497
	{
		internal static string xma(CodecBase codec, byte[] data) { return codec.Encode(data); }
	}

	internal static class SingletonHolder501
	{
		internal static ManifestResolver xmi(SignedPayload payload) { return new SignedPayload.PayloadResolver(payload); }
	}

	internal static class SingletonHolder499
	{
		internal static void xme(BinaryRecord record, int version) { record.SetBufferSize(version); }
	}

	internal static class SingletonHolder500
	{
		internal static List<License3> xmg(IEnumerable<License3> licenses) { return new List<License3>(licenses); }
	}

	internal static class SingletonHolder510
	{
		internal static byte[] xna(AsymmetricKey key, byte[] data) { return key.Encrypt(data); }

		internal static void xni(PackageWriter writer, List<License3> licenses) { writer.WriteLicenses(licenses); }
	}

	internal static class SingletonHolder050
	{
		internal static CryptographicException wdq(string message, Exception inner) { return new CryptographicException(message, inner); }
	}

	internal static class SingletonHolder511
	{
		internal static PackageWriter xnk() { return new PackageWriter(); }
	}

	internal static class SingletonHolder512
	{
		internal static void xnm(PackageWriter writer, byte[] content) { writer.WriteBlock(content); }
	}

	internal static class SingletonHolder513
	{
		internal static Signer xno(SignedPayload payload) { return payload.Signer; }
	}

	internal static class SingletonHolder514
	{
		internal static void xnq(PackageWriter writer, Signer signer) { writer.WriteFlag(signer != null); }
	}

	internal static class SingletonHolder515
	{
		internal static byte[] xns(PackageWriter writer) { return writer.Data; }
	}

	internal static class SingletonHolder516
	{
		internal static void xnu(PackageWriter writer, byte[] signature) { writer.WriteSignature(signature); }
	}

	internal static class SingletonHolder517
	{
		internal static byte[] xnw(PackageWriter writer) { return writer.ToArray(); }
	}

	internal static class HexCharSource
	{
		internal static char ToChar(int value, bool lowerCase) { return DataHelpers.ToHexChar(value, lowerCase); }
	}

	internal static class CharArrayText
	{
		internal static string Create(char[] chars) { return new string(chars); }
	}

	internal static class InstanceHolder155
	{
		internal static byte[] Read(BinaryReader reader, int count) { return reader.ReadBytes(count); }
	}

	internal static class StreamErrorFactory
	{
		internal static EndOfStreamException Create(string message) { return new EndOfStreamException(message); }
	}

	internal static class ByteArrayTransform
	{
		internal static void Apply(byte[] data) { Array.Reverse(data); }
	}

	internal static class ArrayCloner
	{
		internal static object Clone(Array array) { return array.Clone(); }
	}

	internal static class InstanceHolder163
	{
		internal static void Write(BinaryWriter writer, byte[] data) { writer.Write(data); }
	}

	internal static class PropertyCounter
	{
		internal static int Count(List<string> items) { return items.Count; }

		internal static int shs(List<string> items) { return items.Count; }
	}

	internal static class ListEnumeratorSource
	{
		internal static List<string>.Enumerator GetEnumerator(List<string> list) { return list.GetEnumerator(); }
	}

	internal static class ListEnumeratorStep
	{
		internal static bool MoveNext(ref List<string>.Enumerator enumerator) { return enumerator.MoveNext(); }
	}

	internal static class ListEnumeratorCurrent
	{
		internal static string Get(ref List<string>.Enumerator enumerator) { return enumerator.Current; }
	}

	internal static class PatternInspector
	{
		internal static bool IsPattern(string pattern) { return Regex.Escape(pattern) != pattern; }
	}

	internal static class RegexBuilder
	{
		internal static Regex Create(string pattern) { return new Regex(pattern); }
	}

	internal static class RegexOptionsBuilder
	{
		internal static Regex Create(string pattern, RegexOptions options) { return new Regex(pattern, options); }
	}

	internal static class RegexMatcher
	{
		internal static bool IsMatch(Regex regex, string value) { return regex.IsMatch(value); }
	}

	internal static class GuidBuilder
	{
		internal static Guid FromHasher(Hash128Hasher hasher) { return hasher.ToGuid(); }
	}

	internal static class LeadingCharTest
	{
		internal static bool Check(string text, int index) { return char.IsLower(text, index); }
	}

	internal static class SecondCharTest
	{
		internal static bool Check(string text, int index) { return char.IsUpper(text, index); }
	}

	internal static class CharConverter
	{
		internal static char Convert(char c) { return char.ToLowerInvariant(c); }
	}

	internal static class InstanceActivator
	{
		internal static object Create(Type type, object[] args) { return Activator.CreateInstance(type, args); }
	}

	internal static class InstanceActivatorWithArgs
	{
		internal static object Create(Type type, object[] args) { return Activator.CreateInstance(type, args); }
	}

	internal static class AttributeLookup
	{
		internal static Attribute Get(Type type, Type attributeType, bool inherit) { return Attribute.GetCustomAttribute(type, attributeType, inherit); }
	}

	internal static class TypeResolver
	{
		internal static Guid Resolve(Type type) { return type.GUID; }
	}

	internal static class GuidBytes
	{
		internal static byte[] Get(Guid guid) { return guid.ToByteArray(); }
	}

	internal static class SingletonHolder229
	{
		internal static bool AreEqual(Assembly a, Assembly b) { return a == b; }
	}

	internal static class PublicKeyReader
	{
		internal static byte[] Read(AssemblyName name) { return name.GetPublicKey(); }
	}

	internal static class KeyValidator
	{
		internal static bool IsValid(byte[] key) { return DataHelpers.HasKeyLength(key); }
	}

	internal static class XmlNameFactory
	{
		internal static XName Create(string name) { return XName.Get(name); }
	}

	internal static class XmlElementLookup
	{
		internal static XElement Find(XElement element, XName name) { return element.Element(name); }
	}

	internal static class XmlElementValue
	{
		internal static string Get(XElement element) { return element.Value; }
	}

	internal static class XmlElementBytes
	{
		internal static byte[] Get(XElement element) { return element.GetBase64Content(); }
	}

	internal static class InstanceHolder158
	{
		internal static byte[] Decode(string content) { return Convert.FromBase64String(content); }
	}

	internal static class XmlAttributeLookup
	{
		internal static XAttribute Find(XElement element, XName name) { return element.Attribute(name); }
	}

	internal static class XmlAttributeValue
	{
		internal static string Get(XAttribute attribute) { return attribute.Value; }
	}

	internal static class DateParser
	{
		internal static DateTime Parse(string text, IFormatProvider provider, DateTimeStyles styles) { return DateTime.Parse(text, provider, styles); }
	}

	internal static class DateFormatter
	{
		internal static string Format(DateTime date, string format) { return date.ToString(format, CultureInfo.InvariantCulture); }
	}

	internal static class ExceptionTypeReader
	{
		internal static Type Read(Exception exception) { return exception.GetType(); }
	}

	internal static class TypeNameReader
	{
		internal static string GetName(Type type) { return type.FullName; }
	}

	internal static class ExceptionMessageReader
	{
		internal static string Read(Exception exception) { return exception.Message; }
	}

	internal static class StackTraceReader
	{
		internal static string Read(Exception exception) { return exception.StackTrace; }
	}

	internal static class LineSplitter
	{
		internal static string[] Split(string text) { return text == null ? null : text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries); }
	}

	internal static class InnerExceptionReader
	{
		internal static Exception Read(Exception exception) { return exception.InnerException; }
	}

	internal static class InstanceHolder402
	{
		internal static List<Node> Create() { return new List<Node>(); }
	}

	internal static class InstanceHolder406
	{
		internal static void Add(List<Node> list, Node node) { list.Add(node); }
	}

	internal static class InstanceHolder355
	{
		internal static PropertyList Build(Exception exception, bool includeInnerExceptions, bool includeStackTrace) { return DataHelpers.BuildErrorReport(exception, includeInnerExceptions, includeStackTrace); }
	}

	internal static class NodeListConverter
	{
		internal static Node[] ToArray(List<Node> list) { return list.ToArray(); }
	}

	internal static class TextSplitter
	{
		internal static string[] Split(string text, string[] separators, StringSplitOptions options) { return text.Split(separators, options); }
	}

	internal static class AssemblyVersionReader
	{
		internal static Version Read(Assembly assembly) { return assembly.GetName().Version; }
	}

	internal static class AssemblyLocationReader
	{
		internal static string Read(Assembly assembly) { return assembly.Location; }
	}

	internal static class VersionInfoLoader
	{
		internal static FileVersionInfo Load(string path) { return FileVersionInfo.GetVersionInfo(path); }
	}

	internal static class FileVersionReader
	{
		internal static string Read(FileVersionInfo info) { return info.FileVersion; }
	}

	internal static class AssemblyDetailReader
	{
		internal static string Read(Assembly assembly) { return assembly.CodeBase; }
	}

	internal static class ProcessReader1
	{
		internal static int Read(Process process) { return process.Id; }
	}

	internal static class InstanceHolder473
	{
		internal static DateTime Read(Process process) { return process.StartTime; }
	}

	internal static class ProcessReader2
	{
		internal static long Read(Process process) { return process.PeakWorkingSet64; }
	}

	internal static class InstanceHolder472
	{
		internal static long Read(Process process) { return process.PrivateMemorySize64; }
	}

	internal static class ProcessReader3
	{
		internal static long Read(Process process) { return process.VirtualMemorySize64; }
	}

	internal static class ProcessReader4
	{
		internal static TimeSpan Read(Process process) { return process.TotalProcessorTime; }
	}

	internal static class ProcessReader5
	{
		internal static TimeSpan Read(Process process) { return process.UserProcessorTime; }
	}

	internal static class ProcessReader6
	{
		internal static int Read(Process process) { return process.HandleCount; }
	}

	internal static class ProcessReader7
	{
		internal static int Read(Process process) { return process.Threads.Count; }
	}

	internal static class InstanceHolder349
	{
		internal static void Add(PropertyList list, string name, object value) { list.AddPair(name, value); }

		internal static void vmi(PropertyList list, string name, object value) { list.AddPair(name, value); }
	}

	internal static class InstanceHolder347
	{
		internal static void Add(PropertyList list, string name, string value) { list.AddString(name, value); }

		internal static void vme(PropertyList list, string name, string value) { list.AddString(name, value); }
	}

	internal static class InstanceHolder400
	{
		internal static void vqg(PropertyList list, string name, object value) { list.AddValue(name, value); }
	}

	internal static class InstanceHolder344
	{
		internal static PropertyList vly(QueryActionBase action) { return action.Host; }
	}

	internal static class InstanceHolder386
	{
		internal static void vpe(QueryActionBase action, Exception error) { action.LogException(error); }
	}

	internal static class InstanceHolder412
	{
		internal static IEnumerable<SessionState> vre(LicenseLoader loader) { return loader.EntryValues; }
	}

	internal static class InstanceHolder416
	{
		internal static License3 vrm(SessionState session) { return session.License; }
	}

	internal static class EditionReader
	{
		internal static PackageManifest twd(License3 license) { return license.ProductEdition; }
	}

	internal static class LastValidatedReader
	{
		internal static DateTime? tvz(License3 license) { return license.LastValidated; }
	}

	internal static class UserNameReader
	{
		internal static string twp(License3 license) { return license.UserName; }
	}

	internal static class RestrictionsReader
	{
		internal static PackageInfo twj(License3 license) { return license.Restrictions; }
	}

	internal static class ElementLookup
	{
		internal static ICollection<Document> tvr(License3 license) { return license.Features; }
	}

	internal static class LicenseModulesReader
	{
		internal static ICollection<Folder> tvt(License3 license) { return license.Modules; }
	}

	internal static class InstanceHolder417
	{
		internal static string vro(PackageManifest manifest) { return manifest.Name; }
	}

	internal static class InstanceHolder418
	{
		internal static string vrq(PackageManifest manifest) { return manifest.Publisher; }
	}

	internal static class InstanceHolder419
	{
		internal static string vrs(PackageManifest manifest) { return manifest.Vendor; }
	}

	internal static class InstanceHolder420
	{
		internal static string vru(PackageManifest manifest) { return manifest.Channel; }
	}

	internal static class InstanceHolder421
	{
		internal static string vrw(PackageInfo info) { return info.Summary; }
	}

	internal static class InstanceHolder422
	{
		internal static string vry(PackageInfo info) { return info.Name; }
	}

	internal static class InstanceHolder423
	{
		internal static string vsa(PackageInfo info) { return info.Homepage; }
	}

	internal static class InstanceHolder424
	{
		internal static List<string> vsc(ImportOptions options) { return options.Filters; }
	}

	internal static class InstanceHolder433
	{
		internal static bool vsu(ImportOptions options) { return options.Verbose; }
	}

	internal static class InstanceHolder453
	{
		internal static bool vui(ImportOptions options) { return options.Recursive; }
	}

	internal static class InstanceHolder428
	{
		internal static IEnumerable<Entry> vsk(Observable limit) { return limit.Listeners; }
	}

	internal static class InstanceHolder440
	{
		internal static IEnumerable<Entry> vti(Document document) { return document.Entries; }
	}

	internal static class InstanceHolder448
	{
		internal static IEnumerable<Entry> vty(Folder module) { return module.Entries; }
	}

	internal static class InstanceHolder429
	{
		internal static void vsm(ElementWriter writer, IEnumerable<Entry> entries) { writer.ApplyResolvers(entries); }
	}

	internal static class InstanceHolder436
	{
		internal static void vta(ElementWriter writer, IEnumerable<Entry> entries) { writer.ReleaseResolvers(entries); }
	}

	internal static class InstanceHolder468
	{
		internal static void vvm(ScopeResolver resolver) { resolver.Activate(); }
	}

	internal static class InstanceHolder469
	{
		internal static void vvo(ScopeResolver resolver) { resolver.Deactivate(); }
	}

	internal static class InstanceHolder432
	{
		internal static DateTime? vss(Observable limit) { return limit.Timestamp; }
	}

	internal static class InstanceHolder441
	{
		internal static string vtk(Document document) { return document.Title; }
	}

	internal static class InstanceHolder442
	{
		internal static string vtm(Document document) { return document.Name; }
	}

	internal static class InstanceHolder443
	{
		internal static DateTime? vto(Document document) { return document.Timestamp; }
	}

	internal static class InstanceHolder449
	{
		internal static string vua(Folder module) { return module.Title; }
	}

	internal static class InstanceHolder450
	{
		internal static string vuc(Folder module) { return module.Name; }
	}

	internal static class InstanceHolder451
	{
		internal static string vue(Folder module) { return module.Key; }
	}

	internal static class InstanceHolder452
	{
		internal static string vug(string text, int maxLength) { return DataHelpers.Truncate(text, maxLength); }
	}

	internal static class InstanceHolder461
	{
		internal static string vuy(TimedRecord record) { return record.First; }
	}

	internal static class InstanceHolder462
	{
		internal static string vva(TimedRecord record) { return record.Second; }
	}

	internal static class InstanceHolder463
	{
		internal static int vvc(TimedRecord record) { return record.Count; }
	}

	internal static class InstanceHolder464
	{
		internal static DateTime vve(TimedRecord record) { return record.FirstUsed; }
	}

	internal static class InstanceHolder465
	{
		internal static DateTime vvg(TimedRecord record) { return record.LastUsed; }
	}

	internal static class ObjectCopier
	{
		internal static Observable RequireValue(Observable value) { if (value == null) throw new ArgumentNullException("value"); return value; }
	}

	internal static class SingletonHolder239
	{
		internal static string wse(string text, int maxLength) { return DataHelpers.Truncate(text, maxLength); }
	}

	internal static class SingletonHolder256
	{
		internal static void wtm(Document document, string key) { document.Key = key; }
	}

	internal static class SingletonHolder283
	{
		internal static string wvo(IPayloadSource source, string format) { return source.ProtectText(format); }
	}

	internal static class SingletonHolder298
	{
		internal static void wws(Observable item, string label) { item.Label = label; }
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

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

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
		internal static LicenseException CreateLicenseException(Type type, object instance, string message, Exception inner) { return new LicenseException(type, instance, message, inner); }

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
		internal static AsymmetricKey wia(ScopeResolver resolver, string name) { return null; }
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
		internal static IEnumerable<License3> yla(BinaryRecord record) { return record.Items; }
	}

	internal static class SingletonHolder372
	{
		internal static IEnumerable<License3> Invoke(IEnumerable<License3> licenses, Type type) { return licenses; }

		internal static IEnumerable<License3> xck(IEnumerable<License3> licenses, Type type) { return licenses; }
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
		internal static BinaryRecord yky(ManifestResolver resolver) { return new BinaryRecord(resolver); }
	}

	internal static class fec
	{
		internal static void yle(BinaryRecord record, string source) { record.Load(source); }
	}

	internal static class fed
	{
		internal static AsymmetricKey ylg(BinaryRecord record) { return record.Key; }
	}

	internal static class fee
	{
		internal static byte[] yli(BinaryRecord record) { return record.Signature; }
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
}

using System;
using System.Collections;
using System.IO;

namespace App.Storage
{
	// Object identifiers, named curves and ASN.1 values (TuxedoLibrary, KeyTable, FieldKeys2,
	// Registry2, Credential, ReferenceBase, Envelope, Envelope2, the ASN.1 nodes and the kernel).

	internal static class SingletonHolder4692
	{
		internal static Algorithm Create(string id) { return new Algorithm(id); }
		internal static Algorithm Intern(string id) { return Algorithm.Intern(id); }
	}

	internal static class KeyPath
	{
		internal static string Branch(Algorithm parent, string segment) { return parent.Branch(segment); }
	}

	internal static class ElementPath
	{
		internal static string Append(Algorithm parent, string segment) { return parent.Branch(segment); }
	}

	internal static class InstanceHolder210
	{
		internal static EntityName Symbol(string text, int radix) { return EntityName.Parse(text, radix); }
	}

	internal static class InstanceHolder211
	{
		internal static byte[] Symbol(string hex) { byte[] bytes = new byte[hex.Length / 2]; for (int i = 0; i < bytes.Length; i++) bytes[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16); return bytes; }
	}


	internal static class InstanceHolder208
	{
		internal static EntityName CreateName(string hex) { return EntityName.Parse(hex, 16); }
	}

	internal static class InstanceHolder213
	{
		internal static ResourceSource Sequence(EntityName q, EntityName a, EntityName b) { return new ResourceSource(q, a, b); }
		internal static ResourceSource Open(EntityName q, EntityName a, EntityName b) { return new ResourceSource(q, a, b); }
	}

	internal static class InstanceHolder074
	{
		internal static CertificateInfo Repeat(ByteSource2 curve, byte[] encoded) { return curve.DecodePoint(encoded); }
		internal static CertificateInfo Invoke(ByteSource2 curve, byte[] encoded) { return curve.DecodePoint(encoded); }
		internal static CertificateInfo urd(ByteSource2 curve, byte[] encoded) { return curve.DecodePoint(encoded); }
	}

	internal static class SingletonHolder4852
	{
		internal static CacheEntryRecord Build(ByteSource2 curve, CertificateInfo point, EntityName order, EntityName cofactor) { return new CacheEntryRecord(curve, point, order, cofactor); }
	}

	internal static class InstanceHolder212
	{
		internal static Credential CreateCredential(ByteSource2 curve, CertificateInfo point, EntityName order) { return new Credential(curve, point, order); }
	}

	internal static class EntryLookup
	{
		internal static CertificateInfo Find(ByteSource2 curve, EntityName x, EntityName y, bool compressed) { return curve.CreatePoint(x, y); }
	}

	internal static class SingletonHolder0632
	{
		internal static IDictionary CreateTable() { return new Hashtable(); }
	}

	internal static class SingletonHolder212
	{
		internal static void Put(IDictionary table, object key, object value) { table[key] = value; }
	}

	internal static class SingletonHolder213
	{
		internal static object Get(IDictionary table, object key) { return table[key]; }
	}

	internal static class SingletonHolder005
	{
		internal static int wae(object value) { return value == null ? 0 : value.GetHashCode(); }
		internal static int GetHash(object value) { return value == null ? 0 : value.GetHashCode(); }

		internal static int Create(string text) { return text.GetHashCode(); }
	}

	internal static class SingletonHolder0862
	{
		internal static byte[] aaxu(byte[] data) { return data == null ? null : (byte[])data.Clone(); }
	}

	internal static class SingletonHolder0872
	{
		internal static bool aaxw(Credential a, Credential b) { return a.FieldsEqual(b); }
	}

	internal static class SingletonHolder0882
	{
		internal static bool aaxy(byte[] a, byte[] b) { return ArrayEquality.rxb(a, b); }
	}

	internal static class SingletonHolder0892
	{
		internal static int aaya(byte[] data) { int hash = data == null ? 0 : data.Length; if (data != null) foreach (byte b in data) hash = hash * 31 + b; return hash; }
	}

	internal static class SingletonHolder0922
	{
		internal static string Normalize(string name) { return name.ToUpperInvariant(); }
	}

	internal static class SingletonHolder0932
	{
		internal static Credential GetKey(Algorithm key) { return Registry2.GetValue(key); }
	}

	internal static class CacheEntryLookup
	{
		internal static CacheEntryRecord Find(Algorithm key) { return ProviderRegistry.Find(key); }
	}

	internal static class CredentialFactory
	{
		internal static Credential Create(ByteSource2 curve, CertificateInfo point, EntityName order, EntityName cofactor, byte[] seed) { return new Credential(curve, point, order, cofactor, seed); }
	}

	internal static class InstanceHolder214
	{
		internal static ByteSource2 Get(CacheEntryRecord record) { return record.Curve; }
	}

	internal static class InstanceHolder215
	{
		internal static CertificateInfo Get(CacheEntryRecord record) { return record.Point; }
	}

	internal static class InstanceHolder216
	{
		internal static EntityName Get(CacheEntryRecord record) { return record.Order; }
	}

	internal static class InstanceHolder217
	{
		internal static EntityName Get(CacheEntryRecord record) { return record.Cofactor; }
	}

	internal static class CacheEntryFields
	{
		internal static byte[] Get(CacheEntryRecord record) { return record.Seed; }
	}

	internal static class ExplicitEquality
	{
		internal static bool AreEqual(SourceStream a, SourceStream b) { return a.IsPrivate == b.IsPrivate; }
		internal static bool Compare(SourceStream a, SourceStream b) { return a.IsPrivate == b.IsPrivate; }
	}

	internal static class SingletonHolder0512
	{
		internal static Descriptor2 CreateSequence(Node2[] parts) { return new Reader(new Collection(parts)); }
	}

	internal static class SingletonHolder4652
	{
		internal static NameToken FromInt(int value) { return new NameToken(new EntityName(value)); }
		internal static NameToken CreateNumber(int value) { return new NameToken(new EntityName(value)); }
	}

	internal static class SingletonHolder2232
	{
		internal static Collection CreateCollection(Node2[] items) { return new Collection(items); }
	}

	internal static class SingletonHolder2252
	{
		internal static void Append(Collection collection, Node2[] items) { collection.AddRange(items); }
		internal static void AddRange(Collection collection, Node2[] items) { collection.AddRange(items); }
	}

	internal static class SingletonHolder3892
	{
		internal static Descriptor2 ToDescriptor(Collection collection) { return new Reader(collection); }
		internal static Descriptor2 CreateDescriptor(Collection collection) { return new Reader(collection); }
	}

	internal static class SingletonHolder192
	{
		internal static bool woo(SourceStream key) { return key.IsPrivate; }
	}

	internal static class SingletonHolder226
	{
		internal static ArgumentException wre(string message, string paramName) { return new ArgumentException(message, paramName); }
	}

	internal static class CredentialEncoder
	{
		internal static EntityName Encode(Credential credential) { return credential.Domain; }
	}

	internal static class InstanceHolder202
	{
		internal static int Wrap(EntityName value) { return value.BitLength; }
		internal static int Invoke(EntityName value) { return value.BitLength; }
	}

	internal static class SingletonHolder3352
	{
		internal static bool abqy(ReaderBase tagged) { return tagged.IsEmpty; }
	}

	internal static class SingletonHolder3442
	{
		internal static void abrq(IWriter writer, int flags, int tagNo, byte[] bytes) { writer.WriteEncoded(flags, tagNo, bytes); }
	}

	internal static class SingletonHolder3362
	{
		internal static void abra(IWriter writer, int flags, int tagNo) { writer.WriteTag(flags, tagNo); }
	}

	internal static class BufferCopier
	{
		internal static void ubz(Stream stream, byte[] buffer, int offset, int count) { stream.Write(buffer, offset, count); }
	}

	internal static class InstanceHolder194
	{
		internal static byte[] vaj(Node2 value) { return value.GetEncoded(); }
		internal static byte[] Invoke(Node2 value) { return value.GetEncoded(); }
	}



	internal static class ReaderFactory
	{
		internal static Reader Create(object obj) { return obj as Reader ?? (Reader)Descriptor2.FromBytes((byte[])obj); }
	}

	internal static class SingletonHolder2792
	{
		internal static IEnumerator GetEnumerator(Reader reader) { return reader.GetEnumerator(); }
	}

	internal static class EnumeratorMoveHelper
	{
		internal static bool MoveNext(IEnumerator enumerator) { return enumerator.MoveNext(); }
		internal static bool qau(IEnumerator enumerator) { return enumerator.MoveNext(); }
	}

	internal static class EnumeratorHelper
	{
		internal static object GetCurrent(IEnumerator enumerator) { return enumerator.Current; }
	}

	internal static class SingletonHolder0542
	{
		internal static EntityName GetValue(NameToken token) { return token.Value; }
	}

	internal static class SingletonHolder4762
	{
		internal static Context GetContext(object obj) { return Context.FromObject(obj); }
	}

	internal static class HeaderConverter
	{
		internal static Descriptor2 GetObject(Header header) { return Descriptor2.FromBytes(header.Octets); }
	}

	internal static class InstanceHolder180
	{
		internal static Descriptor2 GetDescriptor(Descriptor2 value) { return value; }
		internal static Descriptor2 Invoke(byte[] encoded) { return Descriptor2.FromBytes(encoded); }
	}

	internal static class SingletonHolder3102
	{
		internal static Settings GetSettings(ReaderBase tagged, bool isExplicit) { return tagged.mvj as Settings ?? new Settings(new Collection(new Node2[] { tagged.mvj })); }
	}

	internal static class SingletonHolder2992
	{
		internal static ReaderBase CreateTagged(bool isExplicit, int tagNo, Node2 value) { return new ChunkReader(isExplicit, tagNo, value); }
	}

	internal static class ObjectEquality
	{
		internal static bool Compare(TaggedValue a, TaggedValue b) { return a.MatchesKey(b); }
	}

	internal static class KeyEquality
	{
		internal static bool Compare(KeyValue a, KeyValue b) { return object.Equals(a, b); }
	}

	internal static class SequenceEquality
	{
		internal static bool Compare(ExplicitTagged a, ExplicitTagged b) { return a.MatchesPayload(b); }
	}

	internal static class SetEquality
	{
		internal static bool Compare(ImplicitTagged a, ImplicitTagged b) { return a.MatchesContent(b); }
	}

	internal static class SingletonHolder0732
	{
		internal static int GetHash(SourceStream key) { return key.IsPrivate ? 1 : 0; }
	}

	internal static class SingletonHolder0752
	{
		internal static int GetHash(TaggedValue value) { return SingletonHolder005.GetHash(value.Key) ^ SingletonHolder0732.GetHash(value); }
	}

	internal static class SingletonHolder217
	{
		internal static Descriptor2 Convert(Node2 node) { return node.Build(); }
	}

	internal static class SingletonHolder2712
	{
		internal static void WriteNull(IWriter writer) { writer.WriteNull(); }
	}

	internal static class SingletonHolder2722
	{
		internal static void Write(Descriptor2 value, IWriter writer) { value.LoadSection(writer); }
	}

	internal static class ByteReader
	{
		internal static int ReadByte(FilterStream stream) { return stream.Inner.ReadByte(); }

		internal static ulong omp(byte[] data, int offset) { return BitConverter.ToUInt64(data, offset); }
	}

	internal static class BufferReader
	{
		internal static int Read(FilterStream stream, byte[] buffer, int offset, int count) { return stream.Inner.Read(buffer, offset, count); }
	}

	internal static class MessageResource
	{
		internal static string InvalidScriptSerializeSettingFormat { get { return "The serialized key has an invalid format."; } }
	}
}

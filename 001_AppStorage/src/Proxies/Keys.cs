using System;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml;

namespace App.Storage
{
	// Keys, signatures and their text forms (SignedDocument, SecureChannel, SignatureVerifier,
	// RsaKey, XmlSignature, Envelope, SeededRandom, PfxCertificateLoader).

	internal static class InstanceHolder037
	{
		internal static Base64Codec Invoke() { return new Base64Codec(); }
		internal static Base64Codec uoh() { return new Base64Codec(); }
	}

	internal static class InstanceHolder038
	{
		internal static byte[] Invoke(CodecBase codec, string text) { return codec.Decode(text); }
		internal static byte[] uoj(CodecBase codec, string text) { return codec.Decode(text); }
	}

	internal static class InstanceHolder039
	{
		internal static IDecodedBlock Invoke(byte[] publicKey) { return KeyBlock.FromPublicKey(publicKey); }
	}

	internal static class InstanceHolder040
	{
		internal static IDecodedBlock Invoke(byte[] privateKey) { return KeyBlock.FromPrivateKey(privateKey); }
	}

	internal static class InstanceHolder041
	{
		internal static BlockKind Invoke(IDecodedBlock block) { return block.Kind; }
	}

	internal static class InstanceHolder042
	{
		internal static SignedDocument Invoke(IDecodedBlock block) { return new SignedDocument(block); }
	}

	internal static class InstanceHolder043
	{
		internal static void Invoke(SignedDocument document, string publicKey) { document.Title = publicKey; }
	}

	internal static class InstanceHolder044
	{
		internal static void Invoke(SignedDocument document, string privateKey) { document.Subject = privateKey; }
	}

	internal static class InstanceHolder045
	{
		internal static IDecodedBlock Invoke(SecureChannel channel) { return channel.Source; }
	}

	internal static class InstanceHolder046
	{
		internal static IDecodedBlock Invoke(BlockKind kind) { return new KeyBlock(kind); }
	}

	internal static class InstanceHolder047
	{
		internal static SecureChannel Invoke(IDecodedBlock block) { return new SecureChannel(block); }
	}

	internal static class InstanceHolder048
	{
		internal static void Invoke(SignedDocument document, bool enabled) { document.Enabled = enabled; }
	}

	internal static class InstanceHolder049
	{
		internal static KeyPair Invoke(SecureChannel channel) { return channel.BuildKeyPair(); }
	}

	internal static class InstanceHolder050
	{
		internal static string Invoke(SignedDocument document) { return document.Subject; }
	}

	internal static class InstanceHolder051
	{
		internal static byte[] Invoke(SecureChannel channel, string privateKey, byte[] data) { return channel.Decrypt(privateKey, data); }
	}

	internal static class InstanceHolder052
	{
		internal static string Invoke(SignedDocument document) { return document.Title; }
	}

	internal static class InstanceHolder053
	{
		internal static bool Invoke(SecureChannel channel, string publicKey, byte[] data, byte[] signature) { return channel.VerifySignature(publicKey, data, signature); }
	}

	internal static class InstanceHolder054
	{
		internal static void Invoke(SignedDocument document, XmlReader reader) { document.ReadXml(reader); }
	}

	internal static class InstanceHolder055
	{
		internal static void Invoke(SignedDocument document, BinaryReader reader) { document.ReadBinary(reader); }
	}

	internal static class InstanceHolder056
	{
		internal static string Invoke(BinaryReader reader) { return reader.ReadString(); }
	}

	internal static class InstanceHolder057
	{
		internal static void Invoke(SignedDocument document, string key) { document.ApplyKey(key); }
	}

	internal static class InstanceHolder058
	{
		internal static XmlNodeType Invoke(XmlReader reader) { return reader.NodeType; }
	}

	internal static class InstanceHolder059
	{
		internal static string Invoke(XmlReader reader) { return reader.Name; }
	}

	internal static class InstanceHolder060
	{
		internal static bool Invoke(XmlReader reader) { return reader.Read(); }
	}

	internal static class InstanceHolder061
	{
		internal static string Invoke(XmlReader reader) { return reader.Value; }
	}

	internal static class InstanceHolder062
	{
		internal static void Invoke(SignedDocument document, XmlWriter writer) { document.WriteXml(writer); }
	}

	internal static class InstanceHolder063
	{
		internal static void Invoke(SignedDocument document, BinaryWriter writer) { document.WriteBinary(writer); }
	}

	internal static class InstanceHolder064
	{
		internal static bool Invoke(SignedDocument document) { return !string.IsNullOrEmpty(document.Title); }
	}

	internal static class InstanceHolder065
	{
		internal static void Invoke(BinaryWriter writer, string value) { writer.Write(value); }
	}

	internal static class InstanceHolder066
	{
		internal static bool Invoke(string value) { return string.IsNullOrEmpty(value); }
	}

	internal static class InstanceHolder067
	{
		internal static void Invoke(XmlWriter writer, string name, string value) { writer.WriteElementString(name, value); }
	}

	internal static class InstanceHolder068
	{
		internal static StreamWriter Invoke(string path) { return new StreamWriter(path); }
	}

	internal static class InstanceHolder069
	{
		internal static void Invoke(SignedDocument document, TextWriter writer, bool publicOnly) { document.WriteKey(writer, publicOnly); }
	}

	internal static class InstanceHolder070
	{
		internal static StreamWriter Invoke(Stream stream) { return new StreamWriter(stream); }
	}

	internal static class InstanceHolder071
	{
		internal static KeyTextWriter Invoke(TextWriter writer) { return new KeyTextWriter(writer); }
	}

	internal static class InstanceHolder073
	{
		internal static ByteSource2 Invoke(IDecodedBlock block) { return block.Domain.Issuer; }
		internal static ByteSource2 urb(IDecodedBlock block) { return block.Domain.Issuer; }
	}

	internal static class InstanceHolder075
	{
		internal static Credential Invoke(IDecodedBlock block) { return block.Domain; }
		internal static Credential urf(IDecodedBlock block) { return block.Domain; }
	}

	internal static class InstanceHolder076
	{
		internal static ProviderReference Invoke(CertificateInfo point, Credential domain) { return new ProviderReference(point, domain); }
		internal static ProviderReference urh(CertificateInfo point, Credential domain) { return new ProviderReference(point, domain); }
	}

	internal static class InstanceHolder077
	{
		internal static SecureChannel Invoke(SignedDocument document) { return document.Data; }
	}

	internal static class InstanceHolder078
	{
		internal static PayloadBase Invoke(SourceStream key) { return new Envelope(key); }
	}

	internal static class KeyEncoder
	{
		internal static PayloadBase Encode(SourceStream key) { return new Envelope(key); }
	}

	internal static class InstanceHolder079
	{
		internal static void Invoke(KeyTextWriter writer, PayloadBase source) { writer.Write(source); }
	}

	internal static class InstanceHolder080
	{
		internal static EntityName Invoke(byte[] magnitude) { return new EntityName(magnitude); }
		internal static EntityName urp(byte[] magnitude) { return new EntityName(magnitude); }
	}

	internal static class InstanceHolder081
	{
		internal static ModelReference Invoke(EntityName value, Credential domain) { return new ModelReference(value, domain); }
		internal static ModelReference urr(EntityName value, Credential domain) { return new ModelReference(value, domain); }
	}

	internal static class InstanceHolder082
	{
		internal static Hasher Invoke() { return new Hasher(); }
		internal static Hasher urt() { return new Hasher(); }
	}

	internal static class InstanceHolder083
	{
		internal static void Invoke(Hasher hasher, bool forSigning, object parameters) { hasher.Init(forSigning, parameters); }
		internal static void urv(Hasher hasher, bool forSigning, object parameters) { hasher.Init(forSigning, parameters); }
	}

	internal static class InstanceHolder084
	{
		internal static Mac Invoke() { return new Mac(); }
		internal static Mac urx() { return new Mac(); }
	}

	internal static class InstanceHolder085
	{
		internal static void Invoke(Mac mac, byte[] data, int offset, int length) { mac.BlockUpdate(data, offset, length); }
		internal static void urz(Mac mac, byte[] data, int offset, int length) { mac.BlockUpdate(data, offset, length); }
	}

	internal static class InstanceHolder086
	{
		internal static int Invoke(Mac mac, byte[] output, int offset) { return mac.DoFinal(output, offset); }
		internal static int usb(Mac mac, byte[] output, int offset) { return mac.DoFinal(output, offset); }
	}

	internal static class InstanceHolder087
	{
		internal static string Invoke(IDecodedBlock block) { return block.Value; }
		internal static string usd(IDecodedBlock block) { return block.Value; }
	}

	internal static class InstanceHolder088
	{
		internal static bool Invoke(Hasher hasher, byte[] digest, EntityName r, EntityName s) { return hasher.VerifySignature(digest, r, s); }
		internal static bool usf(Hasher hasher, byte[] digest, EntityName r, EntityName s) { return hasher.VerifySignature(digest, r, s); }
	}

	internal static class InstanceHolder144
	{
		internal static ByteSink Invoke() { return new ByteSink(); }
		internal static ByteSink uwn() { return new ByteSink(); }

		internal static ByteSink Get() { return new ByteSink(); }
	}

	internal static class SingletonHolder060
	{
		internal static string wek(CodecBase codec, byte[] data) { return codec.Encode(data); }
	}

	internal static class SingletonHolder309
	{
		internal static EntityName wxo(ModelReference key) { return key.Store; }
	}

	internal static class SingletonHolder310
	{
		internal static byte[] wxq(EntityName value) { return value.ToByteArrayUnsigned(); }
	}

	internal static class SingletonHolder311
	{
		internal static CertificateInfo wxs(ProviderReference key) { return key.Provider; }
	}

	internal static class SingletonHolder312
	{
		internal static byte[] wxu(CertificateInfo point) { return point.GetEncoded(); }
	}

	internal static class fil
	{
		internal static KeyContext ytw() { return new KeyContext(); }
	}

	internal static class fim
	{
		internal static ResolvedReference yty(Credential domain, ByteSink random) { return new ResolvedReference(domain, random); }
	}

	internal static class fin
	{
		internal static void yua(KeyContext context, SinkReference parameters) { context.Init(parameters); }
	}

	internal static class fio
	{
		internal static EndpointPair yuc(KeyContext context) { return context.GenerateKeyPair(); }
	}

	internal static class fip
	{
		internal static byte[] yue(IDecodedBlock block) { return block.Seed; }
	}

	internal static class fiq
	{
		internal static ByteSink yug(byte[][] seeds) { return SeededRandom.CreateFromParts(seeds); }
	}

	internal static class fir
	{
		internal static EntityName[] yui(Hasher hasher, byte[] digest) { return hasher.GenerateSignature(digest); }
	}

	internal static class fis
	{
		internal static Cipher yuk(ModelReference key, ByteSink random) { return new Cipher(key, random); }
	}

	internal static class fit
	{
		internal static SeededRandom yum(byte[] data) { return new SeededRandom(data); }
	}

	internal static class StreamAllocator
	{
		internal static MemoryStream pgg() { return new MemoryStream(); }
	}

	internal static class StreamReader2
	{
		internal static byte[] ubn(MemoryStream stream) { return stream.ToArray(); }
	}

	internal static class ArrayCopier
	{
		internal static void pte(Array source, int sourceIndex, Array target, int targetIndex, int length) { Array.Copy(source, sourceIndex, target, targetIndex, length); }
	}

	internal static class InstanceHolder198
	{
		internal static SourceStream Invoke(EndpointPair pair) { return pair.Primary; }
		internal static SourceStream vas(EndpointPair pair) { return pair.Primary; }
	}

	internal static class InstanceHolder199
	{
		internal static SourceStream Invoke(EndpointPair pair) { return pair.Secondary; }
		internal static SourceStream vau(EndpointPair pair) { return pair.Secondary; }
	}

	internal static class ErrorFactory
	{
		internal static InvalidOperationException Create(string message) { return new InvalidOperationException(message); }
	}

	internal static class CryptoExceptionFactory
	{
		internal static CryptographicException Create(string message) { return new CryptographicException(message); }
	}

	internal static class BoolConverter
	{
		internal static bool IsNullOrEmpty(string value) { return string.IsNullOrEmpty(value); }

		internal static bool oys(string value) { return string.IsNullOrEmpty(value); }

		internal static bool Check(string value) { return string.IsNullOrEmpty(value); }

		internal static bool IsEmpty(string value) { return string.IsNullOrEmpty(value); }
	}

	internal static class DisposeHelper
	{
		internal static void Dispose(IDisposable value) { value.Dispose(); }
		internal static void pbw(IDisposable value) { value.Dispose(); }
	}

	// RsaKey

	internal static class InstanceHolder129
	{
		internal static void Invoke(RsaKey key, string xml) { using (var rsa = new RSACryptoServiceProvider()) { rsa.PersistKeyInCsp = false; rsa.FromXmlString(xml); key.ImportRsa(rsa); } }
	}

	internal static class InstanceHolder130
	{
		internal static KeyBlob Invoke(byte[] data) { return new KeyBlob(data); }
	}

	internal static class InstanceHolder131
	{
		internal static byte[] Invoke(KeyBlob blob) { return blob.KeyBody; }
	}

	internal static class InstanceHolder133
	{
		internal static byte[] Invoke(KeyBlob blob) { return blob.KeyTail; }
	}

	internal static class InstanceHolder132
	{
		internal static EntityName Invoke(int sign, byte[] magnitude) { EntityName value = new EntityName(magnitude); return sign < 0 ? new EntityName(-value.Value) : value; }
	}

	internal static class InstanceHolder134
	{
		internal static RsaPublicKey Invoke(bool isPrivate, EntityName modulus, EntityName exponent) { return new RsaPublicKey(isPrivate, modulus, exponent); }
	}

	internal static class InstanceHolder140
	{
		internal static KeyContext Invoke() { return new KeyContext(); }
	}

	internal static class InstanceHolder143
	{
		internal static EntityName Invoke(int value) { return new EntityName(value); }
	}

	internal static class InstanceHolder145
	{
		internal static SinkReference Invoke(EntityName publicExponent, ByteSink random, int strength, int certainty) { return new SinkReference(random, strength); }
	}

	internal static class InstanceHolder146
	{
		internal static void Invoke(KeyContext generator, SinkReference parameters) { generator.Init(parameters); }
	}

	internal static class InstanceHolder141
	{
		internal static EndpointPair Invoke(KeyContext generator) { return generator.GenerateKeyPair(); }
	}

	internal static class InstanceHolder147
	{
		internal static RsaSigner Invoke(Mac digest) { return new RsaSigner(digest); }
	}

	internal static class InstanceHolder148
	{
		internal static void Invoke(RsaSigner signer, bool forSigning, RsaPublicKey key) { signer.Init(forSigning, key); }
	}

	internal static class InstanceHolder149
	{
		internal static void Invoke(RsaSigner signer, byte[] data, int offset, int length) { signer.BlockUpdate(data, offset, length); }
	}

	internal static class InstanceHolder150
	{
		internal static byte[] Invoke(RsaSigner signer) { return signer.GenerateSignature(); }
	}

	internal static class InstanceHolder151
	{
		internal static bool Invoke(RsaSigner signer, byte[] signature) { return signer.VerifySignature(signature); }
	}

	internal static class InstanceHolder167
	{
		internal static RSA Invoke(RsaKey key) { return key.ToRsa(); }
	}

	internal static class InstanceHolder168
	{
		internal static XmlSignature Invoke(RSA rsa) { return new XmlSignature(rsa); }
	}

	internal static class InstanceHolder169
	{
		internal static EndpointPair Invoke(RSA rsa) { return new EndpointPair(new RsaPublicKey(rsa), new RsaPrivateKey(rsa.ExportParameters(true))); }
	}

	internal static class InstanceHolder170
	{
		internal static RsaPublicKey Invoke(RSA rsa) { return new RsaPublicKey(rsa); }
	}

	internal static class InstanceHolder173
	{
		internal static RSA Invoke(RsaPrivateKey key) { RSA rsa = RSA.Create(); rsa.ImportParameters(key.ToParameters()); return rsa; }
	}

	internal static class InstanceHolder174
	{
		internal static RSA Invoke(RsaPublicKey key) { RSA rsa = RSA.Create(); rsa.ImportParameters(key.ToParameters()); return rsa; }
	}

	internal static class InstanceHolder176
	{
		internal static RSA Invoke(PfxCertificateLoader loader, string path, string keyContainer, SecureString password) { return loader.AcquireRsaProvider(keyContainer, path, password); }
	}

	internal static class InstanceHolder177
	{
		internal static RsaKey Invoke(RSA rsa) { return new RsaKey(rsa); }
	}

	internal static class InstanceHolder179
	{
		internal static SourceStream Invoke(byte[] encoded) { return KeyInfoCodec.ReadPublicKey(encoded); }
	}

	internal static class InstanceHolder181
	{
		internal static int Invoke(Reader sequence) { return sequence.Count; }
	}

	internal static class InstanceHolder182
	{
		internal static Reader Invoke(Reader sequence) { return sequence; }
	}

	internal static class InstanceHolder183
	{
		internal static EntityName Invoke(Reader key) { return ((NameToken)key[1]).Value; }
	}

	internal static class InstanceHolder184
	{
		internal static EntityName Invoke(Reader key) { return ((NameToken)key[2]).Value; }
	}

	internal static class InstanceHolder185
	{
		internal static EntityName Invoke(Reader key) { return ((NameToken)key[3]).Value; }
	}

	internal static class InstanceHolder186
	{
		internal static EntityName Invoke(Reader key) { return ((NameToken)key[4]).Value; }
	}

	internal static class InstanceHolder187
	{
		internal static EntityName Invoke(Reader key) { return ((NameToken)key[5]).Value; }
	}

	internal static class InstanceHolder188
	{
		internal static EntityName Invoke(Reader key) { return ((NameToken)key[6]).Value; }
	}

	internal static class InstanceHolder189
	{
		internal static EntityName Invoke(Reader key) { return ((NameToken)key[7]).Value; }
	}

	internal static class InstanceHolder190
	{
		internal static EntityName Invoke(Reader key) { return ((NameToken)key[8]).Value; }
	}

	internal static class InstanceHolder191
	{
		internal static RsaPrivateKey Invoke(EntityName modulus, EntityName publicExponent, EntityName privateExponent, EntityName p, EntityName q, EntityName dP, EntityName dQ, EntityName qInv) { return new RsaPrivateKey(modulus, publicExponent, privateExponent, p, q, dP, dQ, qInv); }
	}

	internal static class InstanceHolder192
	{
		internal static EndpointPair Invoke(SourceStream publicKey, SourceStream privateKey) { return new EndpointPair(publicKey, privateKey); }
	}

	internal static class InstanceHolder193
	{
		internal static Node2 Invoke(SourceStream key) { return KeyInfoCodec.PublicKeyInfo(key); }
		internal static Node2 vah(SourceStream key) { return KeyInfoCodec.PublicKeyInfo(key); }
	}

	internal static class InstanceHolder195
	{
		internal static Envelope2 Invoke(SourceStream key) { return KeyInfoCodec.PrivateKeyInfo(key); }
		internal static Envelope2 val(SourceStream key) { return KeyInfoCodec.PrivateKeyInfo(key); }
	}

	internal static class InstanceHolder196
	{
		internal static Descriptor2 Invoke(Envelope2 envelope) { return envelope.Owner; }
		internal static Descriptor2 van(Envelope2 envelope) { return envelope.Owner; }
	}

	internal static class InstanceHolder197
	{
		internal static byte[] Invoke(Descriptor2 value) { return value.GetEncoded(); }
		internal static byte[] vap(Descriptor2 value) { return value.GetEncoded(); }
	}

	internal static class InstanceHolder200
	{
		internal static EntityName Invoke(RsaPublicKey key) { return key.Modulus; }
	}

	internal static class InstanceHolder201
	{
		internal static EntityName Invoke(RsaPrivateKey key) { return key.PublicExponent; }
	}

	// Envelope

	internal static class SingletonHolder193
	{
		internal static byte[] woq(Envelope envelope, SourceStream key, ref string extension) { return envelope.ReadData(key, out extension); }
	}

	internal static class SingletonHolder194
	{
		internal static Result wos(string name, byte[] data) { return new Result(name, data); }
	}

	internal static class SingletonHolder195
	{
		internal static Context wou(Envelope2 envelope) { return envelope.Source; }
	}

	internal static class SingletonHolder196
	{
		internal static Algorithm wow(Context context) { return context.Algorithm; }
	}

	internal static class HashResolver
	{
		internal static Type pea(object value) { return value.GetType(); }
	}

	internal static class anf
	{
		internal static string pdk(Type type) { return type.FullName; }
	}

	/// <summary>Object identifier of RSA keys.</summary>
	internal static class yo
	{
		internal static readonly Algorithm nkx = new Algorithm("1.2.840.113549.1.1.1");
	}

	/// <summary>Object identifier of elliptic curve public keys.</summary>
	internal static class wh
	{
		internal static readonly Algorithm ndf = new Algorithm("1.2.840.10045.2.1");
	}

	// PfxCertificateLoader

	internal static class CspProxy
	{
		internal static RSACryptoServiceProvider CreateFromPFX(string path) { return PfxCertificateLoader.LoadFromPfx(path); }
		internal static RSACryptoServiceProvider CreateFromStore(string subject) { return PfxCertificateLoader.LoadFromStore(subject); }
	}
}

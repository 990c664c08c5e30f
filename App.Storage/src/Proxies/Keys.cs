using System;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml;

namespace App.Storage
{
	// Keys, signatures and their text forms (SecureChannel, SignatureVerifier, RsaKey, XmlSignature,
	// Envelope, the licence providers and resolvers).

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

	internal static class KeyEncoder
	{
		internal static PayloadBase Encode(SourceStream key) { return new Envelope(key); }
	}

	internal static class InstanceHolder080
	{
		internal static EntityName Invoke(byte[] magnitude) { return new EntityName(magnitude); }
		internal static EntityName urp(byte[] magnitude) { return new EntityName(magnitude); }
	}

	internal static class InstanceHolder081
	{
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
		internal static ByteSink uwn() { return new ByteSink(); }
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

	internal static class InstanceHolder198
	{
		internal static SourceStream vas(EndpointPair pair) { return pair.Primary; }
	}

	internal static class InstanceHolder199
	{
		internal static SourceStream vau(EndpointPair pair) { return pair.Secondary; }
	}

	internal static class BoolConverter
	{
		internal static bool IsNullOrEmpty(string value) { return string.IsNullOrEmpty(value); }

		internal static bool oys(string value) { return string.IsNullOrEmpty(value); }
	}

	internal static class DisposeHelper
	{
		internal static void Dispose(IDisposable value) { value.Dispose(); }
		internal static void pbw(IDisposable value) { value.Dispose(); }
	}

	// RsaKey

	internal static class RsaKeyXml
	{
		internal static void Import(RsaKey key, string xml) { using (var rsa = new RSACryptoServiceProvider()) { rsa.PersistKeyInCsp = false; rsa.FromXmlString(xml); key.ImportRsa(rsa); } }
	}

	internal static class SignedInteger
	{
		internal static EntityName FromMagnitude(int sign, byte[] magnitude) { EntityName value = new EntityName(magnitude); return sign < 0 ? new EntityName(-value.Value) : value; }
	}

	internal static class KeyGenerationParameters
	{
		internal static SinkReference Create(EntityName publicExponent, ByteSink random, int strength, int certainty) { return new SinkReference(random, strength); }
	}

	internal static class InstanceHolder169
	{
		internal static EndpointPair Invoke(RSA rsa) { return new EndpointPair(new RsaPublicKey(rsa), new RsaPrivateKey(rsa.ExportParameters(true))); }
	}

	internal static class RsaFactory
	{
		internal static RSA FromPrivateKey(RsaPrivateKey key) { RSA rsa = RSA.Create(); rsa.ImportParameters(key.ToParameters()); return rsa; }

		internal static RSA FromPublicKey(RsaPublicKey key) { RSA rsa = RSA.Create(); rsa.ImportParameters(key.ToParameters()); return rsa; }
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
}

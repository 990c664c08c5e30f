using System;
using System.IO;
using System.Text;

namespace App.Storage
{
	// Base32Codec, TextExtensions and CipherStream.

	internal static class fiu
	{
		internal static bool yuo(char c) { return Base32Codec.IsCodeChar(c); }
	}

	internal static class fiv
	{
		internal static void yuq(StringBuilder builder, uint block, int cut) { Base32Codec.AppendBlock(builder, block, cut); }
	}

	internal static class fiw
	{
		internal static MemoryStream yus(int capacity) { return new MemoryStream(capacity); }
	}

	internal static class fix
	{
		internal static void yuu(Stream stream, uint block, int cut) { Base32Codec.WriteBlock(stream, block, cut); }
	}

	internal static class fiy
	{
		internal static FormatException yuw(string message) { return new FormatException(message); }
	}

	internal static class fiz
	{
		internal static FormatException yuy(string message, Exception inner) { return new FormatException(message, inner); }
	}

	internal static class fja
	{
		internal static void yva(StringBuilder builder, char[] chars) { builder.Append(chars); }
	}

	internal static class dcg
	{
		internal static void uhn(Stream stream, byte value) { stream.WriteByte(value); }
	}

	internal static class InstanceHolder122
	{
		internal static StringBuilder uuv(int capacity) { return new StringBuilder(capacity); }
	}

	internal static class Encoder
	{
		internal static byte[] GetBytes(Encoding encoding, string text) { return encoding.GetBytes(text); }
		internal static byte[] qpu(Encoding encoding, string text) { return encoding.GetBytes(text); }
	}

	internal static class SingletonHolder037
	{
		internal static Hash128Hasher Invoke(int seed) { return new Hash128Hasher(seed); }

		internal static Hash128Hasher wcq(int seed) { return new Hash128Hasher(seed); }

		internal static Hash128Hasher Create(int seed) { return new Hash128Hasher(seed); }
	}

	internal static class SingletonHolder038
	{
		internal static byte[] Invoke(Hash128Hasher hasher, byte[] data, int offset, int count) { return hasher.ComputeHash(data, offset, count); }

		internal static byte[] wcs(Hash128Hasher hasher, byte[] data, int offset, int count) { return hasher.ComputeHash(data, offset, count); }

		internal static byte[] Update(Hash128Hasher hasher, byte[] data, int offset, int count) { return hasher.ComputeHash(data, offset, count); }
	}

	internal static class SingletonHolder039
	{
		internal static byte[] Invoke(Hash128Hasher hasher) { return hasher.ToByteArray; }

		internal static byte[] wcu(Hash128Hasher hasher) { return hasher.ToByteArray; }
	}

	internal static class SingletonHolder058
	{
		internal static Cipher Invoke() { return new Cipher(); }
	}

	internal static class SingletonHolder349
	{
		internal static string Invoke(Cipher cipher, string text, byte[] key) { return Convert.ToBase64String(cipher.Encrypt(Encoding.UTF8.GetBytes(text), key)); }
	}

	internal static class SingletonHolder350
	{
		internal static string Invoke(Cipher cipher, string text, byte[] key, CodecBase codec) { return codec.Encode(cipher.Encrypt(Encoding.UTF8.GetBytes(text), key)); }
	}

	internal static class SingletonHolder351
	{
		internal static string Invoke(Cipher cipher, string text, byte[] key) { return Encoding.UTF8.GetString(cipher.Decrypt(Convert.FromBase64String(text), key)); }
	}

	internal static class SingletonHolder352
	{
		internal static string Invoke(Cipher cipher, string text, byte[] key, CodecBase codec) { return Encoding.UTF8.GetString(cipher.Decrypt(codec.Decode(text), key)); }
	}

	internal static class ggw
	{
		internal static string aaqo(IBlockCipher cipher) { return cipher.AlgorithmName; }
	}

	internal static class ggx
	{
		internal static ICipherParameters aaqq(Cipher parameters) { return (ICipherParameters)parameters.Parameters; }
	}

	internal static class ggy
	{
		internal static void aaqs(CipherStreamBase stream) { stream.Clear(); }
	}

	internal static class ggz
	{
		internal static void aaqu(IBlockCipher cipher, bool forEncryption, ICipherParameters parameters) { cipher.Init(forEncryption, parameters); }
	}

	internal static class gha
	{
		internal static int aaqw(IBlockCipher cipher) { return cipher.GetBlockSize(); }
	}

	internal static class ghb
	{
		internal static ArgumentException aaqy(string message) { return new ArgumentException(message); }
	}

	internal static class SingletonHolder0012
	{
		internal static int aara(IBlockCipher cipher, byte[] input, int inOff, byte[] output, int outOff) { return cipher.ProcessBlock(input, inOff, output, outOff); }
	}

	internal static class SingletonHolder0022
	{
		internal static int aarc(CipherStreamBase stream, int length) { return stream.RoundDownToBlock(length); }
	}

	internal static class SingletonHolder0032
	{
		internal static int aare(CipherStreamBase stream, byte input, byte[] output, int outOff) { return stream.ProcessByte(input, output, outOff); }
	}

	internal static class SingletonHolder0042
	{
		internal static int aarg(CipherStreamBase stream, byte[] input, int inOff, int length, byte[] output, int outOff) { return stream.TransformBlock(input, inOff, length, output, outOff); }
	}

	internal static class SingletonHolder0052
	{
		internal static int aari(CipherStreamBase stream) { return stream.__nc1f947181590251bdde34357(); }
	}

	internal static class SingletonHolder0062
	{
		internal static int aark(CipherStreamBase stream, int length) { return stream.OffsetFrom(length); }
	}

	internal static class SingletonHolder0072
	{
		internal static int aarm(CipherStreamBase stream, byte[] output, int outOff) { return stream.FlushBlockInto(output, outOff); }
	}

	internal static class SingletonHolder0082
	{
		internal static bool aaro(IBlockCipher cipher) { return cipher.IsPartialBlockOkay; }
	}

	internal static class SingletonHolder0092
	{
		internal static void aarq(IBlockCipher cipher) { cipher.Reset(); }
	}

	internal static class fvf
	{
		internal static void zti(byte[] data, int offset, int length) { Array.Clear(data, offset, length); }
	}
}

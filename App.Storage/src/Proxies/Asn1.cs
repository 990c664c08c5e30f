using System;
using System.Collections;
using System.IO;

namespace App.Storage
{
	internal static class HexBytes
	{
		internal static byte[] Parse(string hex) { byte[] bytes = new byte[hex.Length / 2]; for (int i = 0; i < bytes.Length; i++) bytes[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16); return bytes; }
	}

	internal static class InstanceHolder074
	{
		internal static CertificateInfo Invoke(ByteSource2 curve, byte[] encoded) { return curve.DecodePoint(encoded); }
		internal static CertificateInfo urd(ByteSource2 curve, byte[] encoded) { return curve.DecodePoint(encoded); }
	}


	internal static class ByteArrayHash
	{
		internal static int Compute(byte[] data) { int hash = data == null ? 0 : data.Length; if (data != null) foreach (byte b in data) hash = hash * 31 + b; return hash; }
	}

	internal static class EnumeratorMoveHelper
	{
		internal static bool qau(IEnumerator enumerator) { return enumerator.MoveNext(); }
	}


	internal static class MessageResource
	{
		internal static string InvalidScriptSerializeSettingFormat { get { return "The serialized key has an invalid format."; } }
	}
}

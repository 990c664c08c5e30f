using System;
using System.IO;
using System.Text;

namespace App.Storage
{
	internal static class Encoder
	{
		internal static byte[] qpu(Encoding encoding, string text) { return encoding.GetBytes(text); }
	}
}

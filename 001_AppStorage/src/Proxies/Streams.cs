using System;
using System.IO;
using System.Text;

namespace App.Storage
{
	// BigEndianReader and BufferedBinaryWriter.


	internal static class DisposeHelper2
	{
		internal static void zjw(BigEndianReader reader, bool disposing) { reader.Dispose(disposing); }
	}

	internal static class EndOfStreamExceptions
	{
		internal static EndOfStreamException zjy(string message) { return new EndOfStreamException(message); }
	}

	internal static class PositionChecker
	{
		internal static void zka(BigEndianReader reader, int bitCount) { reader.FillBuffer(bitCount); }
	}

	internal static class BufferedReader
	{
		internal static long zkc(BigEndianReader reader, int bitCount) { return reader.ReadBits(bitCount); }
	}

	internal static class ArrayCopier2
	{
		internal static int rod(Stream stream, byte[] buffer, int offset, int count) { return stream.Read(buffer, offset, count); }
	}

	internal static class UInt32Source
	{
		internal static uint zke(BigEndianReader reader) { return reader.ReadVariableUInt32(); }
	}

	internal static class UInt16Source
	{
		internal static ushort zki(BigEndianReader reader) { return reader.ReadUInt16(); }
	}

	internal static class ByteSource
	{
		internal static byte zkk(BigEndianReader reader) { return reader.ReadByte(); }
	}

	internal static class ByteArrayReader
	{
		internal static byte[] zkg(BigEndianReader reader, int count) { return reader.ReadBytes(count); }
	}

	internal static class ByteSkipper
	{
		internal static void zkm(BigEndianReader reader) { reader.ResetBuffer(); }
	}

	internal static class BufferErrorHandler
	{
		internal static void zko() { BigEndianReader.ThrowEndOfStream(); }
	}

	internal static class SingletonHolder395
	{
		internal static string xee(Encoding encoding, byte[] bytes, int index, int count) { return encoding.GetString(bytes, index, count); }
	}

	internal static class fqw
	{
		internal static int zkq(BigEndianReader reader, int index, int bitOffset, int bitCount) { return reader.ExtractBits(index, bitOffset, bitCount); }
	}

	internal static class YearReader
	{
		internal static int pme(ref DateTime value) { return value.Year; }
	}

	internal static class MonthReader
	{
		internal static int pmg(ref DateTime value) { return value.Month; }
	}

	internal static class DayReader
	{
		internal static int pmi(ref DateTime value) { return value.Day; }
	}
}

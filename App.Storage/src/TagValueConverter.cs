/*
 * Converts tag values between text, TagTable.TagValue records and boxed scalars or typed arrays,
 * choosing the CLR type from TagDataType. The parse side runs TryParseTagValue per string, and
 * TryParseTagValues gathers the results into a typed array, padding failures with GetDefaultValue
 * when asked. The read side uses GetFieldValue and BuildTagValueArray to pull the matching member
 * out of TagValue records. FormatTagValue turns a scalar or array back into display text.
 * Throughout, the String tag type is handled as bytes, and HexadecimalReadable switches integers
 * to base 16 both when parsing and when formatting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NorneZo.Data;


namespace App.Storage
{
	class TagValueConverter
	{
		/// <summary>
		/// Integer types go through Convert with base 16 or 10, so under hex format "FF" parses as
		/// 255 for Byte, and "FFFF" gives -1 for Int16 because base-16 input is read as two's
		/// complement. Overflow or bad digits throw, and the catch turns that into false with
		/// outval left as a boxed int 0.
		/// </summary>
		public static bool TryParseTagValue(TagDataType dt, string value, TagDataDisplayFormat format, out object outval) {
			outval = 0;
			int fmtbase = (format == TagDataDisplayFormat.HexadecimalReadable) ? 16 : 10;
			try {
				switch (dt) {
		case TagDataType.Byte:
		case TagDataType.String:
			outval = Convert.ToByte(value, fmtbase);
			break;
		case TagDataType.Int16:
			outval = Convert.ToInt16(value, fmtbase);
			break;
		case TagDataType.UInt16:
			outval = Convert.ToUInt16(value, fmtbase);
			break;
		case TagDataType.Int32:
			outval = Convert.ToInt32(value, fmtbase);
			break;
		case TagDataType.UInt32:
			outval = Convert.ToUInt32(value, fmtbase);
			break;
		case TagDataType.Int64:
			outval = Convert.ToInt64(value, fmtbase);
			break;
		case TagDataType.UInt64:
			outval = Convert.ToUInt64(value, fmtbase);
			break;
		// Float and Double ignore the display format and parse with the current culture's rules,
		// failing on hex text.
		case TagDataType.Float:
			float f;
			if (float.TryParse(value, out f))
				outval = f;
			else
				return false;
			break;
		case TagDataType.Double:
			double d;
			if (double.TryParse(value, out d))
				outval = d;
			else
				return false;
			break;
				}
			} catch {
				return false;
			}
			return true;
		}
		/// <summary>
		/// Returns the TagValue member matching the type, boxed. String reads ByteValue, and any
		/// unlisted type yields a boxed int 0.
		/// </summary>
		public static object GetFieldValue(TagDataType dt, TagTable.TagValue value) {
			switch (dt) {
		case TagDataType.Int16:
			return value.ShortValue;
		case TagDataType.UInt16:
			return value.UShortValue;
		case TagDataType.Int32:
			return value.IntValue;
		case TagDataType.UInt32:
			return value.UIntValue;
		case TagDataType.Int64:
			return value.LongValue;
		case TagDataType.UInt64:
			return value.ULongValue;
		case TagDataType.Float:
			return value.FloatValue;
		case TagDataType.Double:
			return value.DoubleValue;
		case TagDataType.Byte:
			return value.ByteValue;
		case TagDataType.String:
			return value.ByteValue;
		}
		return 0;
		}
		/// <summary>
		/// One record returns a bare boxed scalar, while two or more return a typed array of the
		/// same length. For example, three Int32 records give int[3], but one gives a boxed int. An
		/// empty array returns null, and an unlisted type returns boxed 0.
		/// </summary>
		public static object BuildTagValueArray(TagDataType dt, TagTable.TagValue[] values) {
			int n = values.Length;
			if (n <= 0)
			    return null;
			
			switch (dt) {
		case TagDataType.Int16:
			if (n == 1)
				return values[0].ShortValue;
			else {
				short[] outval = new short[n];
				for (int i = 0; i < outval.Length; i++) {
					outval[i] = values[i].ShortValue;
				}
				return outval;
			}
		case TagDataType.UInt16:
			if (n == 1)
				return values[0].UShortValue;
			else {
				ushort[] outval = new ushort[n];
				for (int i = 0; i < outval.Length; i++) {
					outval[i] = values[i].UShortValue;
				}
				return outval;
			}
		case TagDataType.Int32:
			if (n == 1)
				return values[0].IntValue;
			else {
				int[] outval = new int[n];
				for (int i = 0; i < outval.Length; i++) {
					outval[i] = values[i].IntValue;
				}
				return outval;
			}
		case TagDataType.UInt32:
			if (n == 1)
				return values[0].UIntValue;
			else {
				uint[] outval = new uint[n];
				for (int i = 0; i < outval.Length; i++) {
					outval[i] = values[i].UIntValue;
				}
				return outval;
			}
		case TagDataType.Int64:
			if (n == 1)
				return values[0].LongValue;
			else {
				long[] outval = new long[n];
				for (int i = 0; i < outval.Length; i++) {
					outval[i] = values[i].LongValue;
				}
				return outval;
			}
		case TagDataType.UInt64:
			if (n == 1)
				return values[0].ULongValue;
			else {
				ulong[] outval = new ulong[n];
				for (int i = 0; i < outval.Length; i++) {
					outval[i] = values[i].ULongValue;
				}
				return outval;
			}
		case TagDataType.Float:
			if (n == 1)
				return values[0].FloatValue;
			else {
				float[] outval = new float[n];
				for (int i = 0; i < outval.Length; i++) {
					outval[i] = values[i].FloatValue;
				}
				return outval;
			}
		case TagDataType.Double:
			if (n == 1)
				return values[0].DoubleValue;
			else {
				double[] outval = new double[n];
				for (int i = 0; i < outval.Length; i++) {
					outval[i] = values[i].DoubleValue;
				}
				return outval;
			}
		case TagDataType.Byte:
		case TagDataType.String:
			if (n == 1)
				return values[0].ByteValue;
			else {
				byte[] outval = new byte[n];
				for (int i = 0; i < outval.Length; i++) {
					outval[i] = values[i].ByteValue;
				}
				return outval;
			}
				}
			return 0;
		}
		/// <summary>
		/// Null gives an empty string. Byte, Single and Double always print in default decimal form
		/// whatever the format.
		/// </summary>
		public static string FormatTagValue(object v, TagDataDisplayFormat f) {
			string outval = string.Empty;

			if (v == null)
				return string.Empty;
			TypeCode t = Type.GetTypeCode(v.GetType());

			switch (t) {
		    case TypeCode.Byte: outval = ((byte)v).ToString(); break;
		    // Hex output is zero-padded to the type's full width, so short -1 prints "FFFF" and
		    // int 1 prints "00000001".
		    case TypeCode.Int16: outval = ((f == TagDataDisplayFormat.HexadecimalReadable) ? ((short)v).ToString("X4") : ((short)v).ToString()); break;
		    case TypeCode.UInt16: outval = ((f == TagDataDisplayFormat.HexadecimalReadable) ? ((ushort)v).ToString("X4") : ((ushort)v).ToString()); break;
		    case TypeCode.Int32: outval = ((f == TagDataDisplayFormat.HexadecimalReadable) ? ((int)v).ToString("X8") : ((int)v).ToString()); break;
		    case TypeCode.UInt32: outval = ((f == TagDataDisplayFormat.HexadecimalReadable) ? ((uint)v).ToString("X8") : ((uint)v).ToString()); break;
		    case TypeCode.Int64: outval = ((f == TagDataDisplayFormat.HexadecimalReadable) ? ((long)v).ToString("X16") : ((long)v).ToString()); break;
		    case TypeCode.UInt64: outval = ((f == TagDataDisplayFormat.HexadecimalReadable) ? ((ulong)v).ToString("X16") : ((ulong)v).ToString()); break;
		    case TypeCode.Single: outval = ((float)v).ToString(); break;
		    case TypeCode.Double: outval = ((double)v).ToString(); break;
		    case TypeCode.Object:
		      // Arrays are formatted element by element through this same method and joined with
		      // ", ", so int[]{1, 2} in hex becomes "00000001, 00000002". Strings and non-array
		      // objects produce an empty string.
		      if (v is Array) {
			Array rootArray = v as Array;
			List<string> rootArrOfStr = new List<string>();
			foreach (object item in rootArray) {
				rootArrOfStr.Add(FormatTagValue(item, f));
			}
			outval = string.Join(", ", rootArrOfStr);
		      }
		      break;
		    case TypeCode.String: break;
			}
			return outval;
		}
		/// <summary>
		/// An unparsable entry makes the method return false with outval null, unless useDefaults
		/// is set. In that case a typed zero takes its slot, so the result keeps the input's
		/// length. An empty input yields an empty typed array and true.
		/// </summary>
		public static bool TryParseTagValues(TagDataType dt, string[] values, TagDataDisplayFormat f, out object outval, bool useDefaults = false) {
			outval = null;
			ArrayList parsed = new ArrayList();

			for (int i = 0; i < values.Length; i++) {
			    object pv;
			    if (TryParseTagValue(dt, values[i], f, out pv))
			        parsed.Add(pv);
			    else if (useDefaults)
			        parsed.Add(GetDefaultValue(dt));
			    else
			        return false;
			}

			switch (dt) {
		case TagDataType.Byte:
		case TagDataType.String:
			// ArrayList.ToArray(type) requires every element to be exactly that boxed type, which
			// holds because TryParseTagValue and GetDefaultValue both box the matching type. A
			// type not listed here leaves outval null while the method still returns true.
			outval = (byte[])parsed.ToArray(typeof(byte));
			break;
		case TagDataType.Int16:
			outval = (short[])parsed.ToArray(typeof(short));
			break;
		case TagDataType.UInt16:
			outval = (ushort[])parsed.ToArray(typeof(ushort));
			break;
		case TagDataType.Int32:
			outval = (int[])parsed.ToArray(typeof(int));
			break;
		case TagDataType.UInt32:
			outval = (uint[])parsed.ToArray(typeof(uint));
			break;
		case TagDataType.Int64:
			outval = (long[])parsed.ToArray(typeof(long));
			break;
		case TagDataType.UInt64:
			outval = (ulong[])parsed.ToArray(typeof(ulong));
			break;
		case TagDataType.Float:
			outval = (float[])parsed.ToArray(typeof(float));
			break;
		case TagDataType.Double:
			outval = (double[])parsed.ToArray(typeof(double));
			break;
				}
			return true;
		}
		/// <summary>
		/// Each zero is boxed as the exact CLR type for its tag type. A plain int 0 in place of,
		/// say, (short)0 would make the typed ToArray call in TryParseTagValues throw.
		/// </summary>
		private static object GetDefaultValue(TagDataType dt) {
			switch (dt) {
		case TagDataType.Int16:
			return (short)0;
		case TagDataType.Byte:
		case TagDataType.String:
			return (byte)0;
		case TagDataType.UInt16:
			return (ushort)0;
		case TagDataType.Int32:
			return 0;
		case TagDataType.UInt32:
			return 0u;
		case TagDataType.Int64:
			return 0L;
		case TagDataType.UInt64:
			return 0UL;
		case TagDataType.Float:
			return 0f;
		case TagDataType.Double:
			return 0d;
		default:
			return 0;
			}
		}
	}
}

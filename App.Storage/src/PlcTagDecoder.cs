/*
 * Holds two kinds of data: an immutable generic pair with value equality, and a PLC tag record
 * laid out for passing to native code. Pair compares, hashes and formats both of its parts through
 * the default comparers and a looked-up format string. SwPlcTag keeps all its fields as four-byte
 * integers except the device name, and stores its monitor and notify flags as integers taken from
 * the resource table.
 */
using SwPlcComSdk;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using App.Storage;

namespace App.Storage
{
	internal sealed class Pair<T0, T1>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T0 first;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T1 second;

		public T0 First
		{
			get
			{
				return first;
			}
		}

		public T1 Second
		{
			get
			{
				return second;
			}
		}

		[DebuggerHidden]
		public Pair(T0 first, T1 second)
		{
			this.first = first;
			this.second = second;
		}

		[DebuggerHidden]
		public override bool Equals(object value)
		{
			// The "as" cast yields null for any other type, including a Pair with different type
			// arguments, so such values take the null branch and compare unequal.
			Pair<T0, T1> other = value as Pair<T0, T1>;
			if ((object)this == (object)other)
			{
				return ResourceTables.GetIntAt(1) != 0;
			}
			if (other == null)
			{
				return ResourceTables.GetIntAt(0) != 0;
			}
			if (!EqualityComparer<T0>.Default.Equals(first, other.first))
			{
				return ResourceTables.GetIntAt(0) != 0;
			}
			return EqualityComparer<T1>.Default.Equals(second, other.second);
		}

		[DebuggerHidden]
		public override int GetHashCode()
		{
			// Both parts are hashed by their default comparers and folded in with a seed and
			// multiplier from the table, so pairs that Equals accepts hash alike.
			return (ResourceTables.GetIntAt(2) * ResourceTables.GetIntAt(3) + EqualityComparer<T0>.Default.GetHashCode(first)) * ResourceTables.GetIntAt(3) + EqualityComparer<T1>.Default.GetHashCode(second);
		}

		[DebuggerHidden]
		public override string ToString()
		{
			string format = ConstantsHelper.occ(10314);
			object[] args = new object[ResourceTables.GetIntAt(4)];
			T0 firstValue = first;
			// A null part gives a null argument, which string.Format renders as empty text.
			args[ResourceTables.GetIntAt(0)] = (((object)firstValue != null) ? firstValue.ToString() : null);
			T1 secondValue = second;
			args[ResourceTables.GetIntAt(1)] = (((object)secondValue != null) ? secondValue.ToString() : null);
			return string.Format(null, format, args);
		}
	}
}
namespace SwPlcComSdk
{
	public struct SwPlcTag
	{
		[MarshalAs(UnmanagedType.I4)]
		public int TagId;

		/// <summary>
		/// The name is marshalled inline as a fixed 32-character buffer, so longer names are cut to
		/// fit.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string Device;

		[MarshalAs(UnmanagedType.I4)]
		public int Address;

		[MarshalAs(UnmanagedType.I4)]
		public int DataType;

		[MarshalAs(UnmanagedType.I4)]
		public int Count;

		[MarshalAs(UnmanagedType.I4)]
		public int Monitor;

		[MarshalAs(UnmanagedType.I4)]
		public int Notify;

		public SwPlcTag(int tagId, string device, int address, SwPlcDataType dataType, int count, bool monitor, bool notify)
		{
			TagId = tagId;
			DataType = (int)dataType;
			Device = device;
			Count = count;
			Address = address;
			// The boolean flags are stored as integers so they marshal as I4 values like the other
			// fields.
			Monitor = monitor ? ResourceTables.GetIntAt(1) : ResourceTables.GetIntAt(0);
			Notify = notify ? ResourceTables.GetIntAt(1) : ResourceTables.GetIntAt(0);
		}

		public void Initialize()
		{
			TagId = ResourceTables.GetIntAt(0);
			Notify = ResourceTables.GetIntAt(0);
			// Device is reset to an empty string rather than null, so the record still carries a
			// string.
			Device = string.Empty;
			Monitor = ResourceTables.GetIntAt(0);
			Address = ResourceTables.GetIntAt(0);
			Count = ResourceTables.GetIntAt(0);
			DataType = ResourceTables.GetIntAt(0);
		}
	}
}

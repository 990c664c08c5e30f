// Stand-in for the PLC driver behind the SDK (SwPlcComSdk) and the PLC it talks to: an in-process PLC
// that keeps one 16-bit word per device and address, stores what is written and gives it back on
// reads, and publishes its tags' values in the shared table "Bit_SwPLC_<name>" that the program reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.MemoryMappedFiles;
using System.Text;

namespace SwPlcComSdk
{
    public sealed class SwPlcDriver : IDisposable
    {
        // The table's layout: a header of three ints (record count, version, capacity), then one
        // 88-byte record per array element; the offsets are those of the record's fields.
        const int HeaderSize = 12, RecordSize = 88;
        const int IdAt = 0, LengthAt = 4, DataTypeAt = 20, AddressAt = 28, StatusAt = 32, ValueAt = 40, DeviceAt = 52, DeviceSize = 32;

        // The PLC's memory, shared by every driver of the process as one PLC is by its clients.
        static readonly Dictionary<string, Dictionary<int, ushort>> memory = new Dictionary<string, Dictionary<int, ushort>>();

        /// <summary>
        /// Whether the PLC answers; false stands for a lost connection.
        /// </summary>
        public static bool Online = true;

        readonly List<Tag> tags = new List<Tag>();
        MemoryMappedFile table;
        MemoryMappedViewAccessor view;

        class Tag
        {
            public int Id, Address, Count;
            public string Device;
            public SwPlcDataType Type;
            public bool Monitor;
            public SwPlcCode Status;
        }

        public bool IsConnected
        {
            get { return view != null && Online; }
        }

        /// <summary>
        /// A device is named by letters; addresses start at 0. A type the SDK does not name (a bit)
        /// takes one word and reads as an int.
        /// </summary>
        public SwPlcCode AddTag(int tagId, string device, int address, SwPlcDataType type, int count, bool monitor)
        {
            if (string.IsNullOrEmpty(device) || !IsLetters(device) || address < 0 || count < 1 || Find(tagId) != null)
                return SwPlcCode.ERR_SET_INVALID_VALUE;
            tags.Add(new Tag { Id = tagId, Device = device.ToUpperInvariant(), Address = address, Type = type, Count = count, Monitor = monitor });
            return SwPlcCode.OK;
        }

        /// <summary>
        /// Publishes the table of the tags added so far under "Bit_SwPLC_" + name.
        /// </summary>
        public SwPlcCode Open(string name)
        {
            if (!Online)
                return SwPlcCode.ERR_DRIVER_COMM_TEST_NOT_YET;
            int records = 0;
            foreach (Tag tag in tags)
                records += tag.Count;
            table = MemoryMappedFile.CreateNew("Bit_SwPLC_" + name, HeaderSize + Math.Max(records, 1) * RecordSize);
            view = table.CreateViewAccessor();
            view.Write(0, records);
            view.Write(4, 1);
            view.Write(8, records);
            long at = HeaderSize;
            foreach (Tag tag in tags)
            {
                byte[] device = new byte[DeviceSize];
                Encoding.ASCII.GetBytes(tag.Device, 0, Math.Min(tag.Device.Length, DeviceSize - 1), device, 0);
                for (int i = 0; i < tag.Count; i++, at += RecordSize)
                {
                    view.Write(at + IdAt, tag.Id);
                    view.Write(at + LengthAt, tag.Count);
                    view.Write(at + DataTypeAt, (int)tag.Type);
                    view.Write(at + AddressAt, tag.Address + i * Words(tag.Type));
                    view.WriteArray(at + DeviceAt, device, 0, DeviceSize);
                }
            }
            return Refresh();
        }

        /// <summary>
        /// Copies the monitored tags' values and every tag's status from the memory into the table.
        /// </summary>
        public SwPlcCode Refresh()
        {
            if (!IsConnected)
                return SwPlcCode.ERR_DRIVER_COMM_TEST_NOT_YET;
            long at = HeaderSize;
            foreach (Tag tag in tags)
            {
                for (int i = 0; i < tag.Count; i++, at += RecordSize)
                {
                    view.Write(at + StatusAt, (int)tag.Status);
                    if (tag.Monitor)
                        view.WriteArray(at + ValueAt, ReadBytes(tag, i), 0, 8);
                }
            }
            return SwPlcCode.OK;
        }

        /// <summary>
        /// Stores a value, or an array's elements from element 0 on, converted to the tag's type.
        /// </summary>
        public SwPlcCode Write(int tagId, object value)
        {
            if (!IsConnected)
                return SwPlcCode.ERR_DRIVER_COMM_TEST_NOT_YET;
            Tag tag = Find(tagId);
            if (tag == null || value == null)
                return SwPlcCode.ERR_SET_INVALID_VALUE;
            Array values = value as Array ?? new[] { value };
            if (values.Length > tag.Count)
                return tag.Status = SwPlcCode.ERR_SET_INVALID_VALUE;
            var elements = new List<byte[]>();
            try
            {
                foreach (object element in values)
                    elements.Add(ToBytes(tag.Type, element));
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is InvalidCastException)
            {
                return tag.Status = SwPlcCode.ERR_SET_INVALID_VALUE;
            }
            lock (memory)
            {
                for (int i = 0; i < elements.Count; i++)
                    for (int w = 0; w < Words(tag.Type); w++)
                        DeviceWords(tag.Device)[tag.Address + i * Words(tag.Type) + w] = BitConverter.ToUInt16(elements[i], w * 2);
            }
            tag.Status = SwPlcCode.OK;
            return Refresh();
        }

        /// <summary>
        /// Gives a tag's value from the memory: one element, or an array when the tag has several.
        /// </summary>
        public SwPlcCode Read(int tagId, out object value)
        {
            value = null;
            if (!IsConnected)
                return SwPlcCode.ERR_DRIVER_COMM_TEST_NOT_YET;
            Tag tag = Find(tagId);
            if (tag == null)
                return SwPlcCode.ERR_SET_INVALID_VALUE;
            Array values = Array.CreateInstance(FromBytes(tag.Type, new byte[8]).GetType(), tag.Count);
            for (int i = 0; i < tag.Count; i++)
                values.SetValue(FromBytes(tag.Type, ReadBytes(tag, i)), i);
            value = tag.Count == 1 ? values.GetValue(0) : values;
            return SwPlcCode.OK;
        }

        public void Dispose()
        {
            if (view != null) { view.Dispose(); view = null; }
            if (table != null) { table.Dispose(); table = null; }
        }

        Tag Find(int tagId)
        {
            return tags.Find(t => t.Id == tagId);
        }

        byte[] ReadBytes(Tag tag, int index)
        {
            byte[] bytes = new byte[8];
            lock (memory)
            {
                Dictionary<int, ushort> words = DeviceWords(tag.Device);
                for (int w = 0; w < Words(tag.Type); w++)
                {
                    ushort word;
                    words.TryGetValue(tag.Address + index * Words(tag.Type) + w, out word);
                    BitConverter.GetBytes(word).CopyTo(bytes, w * 2);
                }
            }
            return bytes;
        }

        static Dictionary<int, ushort> DeviceWords(string device)
        {
            Dictionary<int, ushort> words;
            if (!memory.TryGetValue(device, out words))
                memory[device] = words = new Dictionary<int, ushort>();
            return words;
        }

        static int Words(SwPlcDataType type)
        {
            switch (type)
            {
                case SwPlcDataType.INT32: case SwPlcDataType.UINT32: case SwPlcDataType.FLOAT: return 2;
                case SwPlcDataType.INT64: case SwPlcDataType.UINT64: case SwPlcDataType.DOUBLE: return 4;
                default: return 1;
            }
        }

        static bool IsLetters(string text)
        {
            foreach (char c in text)
                if (!char.IsLetter(c))
                    return false;
            return true;
        }

        static byte[] ToBytes(SwPlcDataType type, object value)
        {
            IFormatProvider c = CultureInfo.InvariantCulture;
            byte[] bytes;
            switch (type)
            {
                case SwPlcDataType.SINT8: bytes = new[] { (byte)Convert.ToSByte(value, c) }; break;
                case SwPlcDataType.UINT8: bytes = new[] { Convert.ToByte(value, c) }; break;
                case SwPlcDataType.SINT16: bytes = BitConverter.GetBytes(Convert.ToInt16(value, c)); break;
                case SwPlcDataType.UINT16: bytes = BitConverter.GetBytes(Convert.ToUInt16(value, c)); break;
                case SwPlcDataType.INT32: bytes = BitConverter.GetBytes(Convert.ToInt32(value, c)); break;
                case SwPlcDataType.UINT32: bytes = BitConverter.GetBytes(Convert.ToUInt32(value, c)); break;
                case SwPlcDataType.INT64: bytes = BitConverter.GetBytes(Convert.ToInt64(value, c)); break;
                case SwPlcDataType.UINT64: bytes = BitConverter.GetBytes(Convert.ToUInt64(value, c)); break;
                case SwPlcDataType.FLOAT: bytes = BitConverter.GetBytes(Convert.ToSingle(value, c)); break;
                case SwPlcDataType.DOUBLE: bytes = BitConverter.GetBytes(Convert.ToDouble(value, c)); break;
                default: bytes = BitConverter.GetBytes(Convert.ToInt32(value, c)); break;
            }
            Array.Resize(ref bytes, 8);
            return bytes;
        }

        static object FromBytes(SwPlcDataType type, byte[] bytes)
        {
            switch (type)
            {
                case SwPlcDataType.SINT8: return (sbyte)bytes[0];
                case SwPlcDataType.UINT8: return bytes[0];
                case SwPlcDataType.SINT16: return BitConverter.ToInt16(bytes, 0);
                case SwPlcDataType.UINT16: return BitConverter.ToUInt16(bytes, 0);
                case SwPlcDataType.INT32: return BitConverter.ToInt32(bytes, 0);
                case SwPlcDataType.UINT32: return BitConverter.ToUInt32(bytes, 0);
                case SwPlcDataType.INT64: return BitConverter.ToInt64(bytes, 0);
                case SwPlcDataType.UINT64: return BitConverter.ToUInt64(bytes, 0);
                case SwPlcDataType.FLOAT: return BitConverter.ToSingle(bytes, 0);
                case SwPlcDataType.DOUBLE: return BitConverter.ToDouble(bytes, 0);
                default: return BitConverter.ToInt32(bytes, 0);
            }
        }
    }
}

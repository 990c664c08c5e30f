/*
 * Parses and rebuilds a fixed little-endian key record: two leading uint fields, a length field,
 * fixed marker bytes and constants, a bit length, a four-byte tail and a body of bit length
 * divided by eight bytes. The byte-array constructor parses the record into private fields.
 * Assemble passes those fields back through BuildKeyBlob, so a parsed record can be written out
 * again only when its first field equals 0x2400.
 */
using System;
using System.Linq;
using System.IO;

namespace App.Storage
{
    internal sealed class KeyBlob
    {
        #region Fields

        private uint _dataType;
        private byte[] _pkcsData;
        private uint _internalFlags;
        private byte[] _internalBinary;
        #endregion

        #region Properties

        public byte[] KeyBody
        {
            get { return _pkcsData; }
        }

        public byte[] KeyTail
        {
            get { return _internalBinary; }
        }

        #endregion

        #region Ctor

        public KeyBlob()
        { }

        public KeyBlob(byte[] data)
        {
            MemoryStream stream = new MemoryStream(data);
            BinaryReader reader = new BinaryReader(stream);
            this.InternalCreate(reader);
        }

        #endregion

        #region Methods

        private void InternalCreate(BinaryReader reader)
        {
            try
            {
                this._dataType = reader.ReadUInt32();
                this._internalFlags = reader.ReadUInt32();
                // This uint is skipped on read. BuildKeyBlob writes it as 20 plus the body length,
                // which is the byte count of everything after it when the tail is four bytes.
                reader.ReadUInt32();
                byte b1 = reader.ReadByte();
                if (b1 != 6)
                    throw new ArgumentException("CMS data type not supported.");
                byte b2 = reader.ReadByte();
                if (b2 != 2)
                    throw new ArgumentException("Unsupported CMS container field.");
                reader.ReadUInt16();
                if (reader.ReadUInt32() != 0x2400U)
                    throw new ArgumentException("Unsupported CMS algorithm.");
                if (reader.ReadUInt32() != 0x31415352U)
                    throw new ArgumentException("Expected CMS message content type.");
                uint bitLength = reader.ReadUInt32();
                this._internalBinary = reader.ReadBytes(4);
                // A bit length of 1024 reads 128 body bytes. ReadBytes returns fewer bytes without
                // throwing if the stream ends first.
                this._pkcsData = reader.ReadBytes((int)(bitLength / 8U));
            }
            catch (IOException ex)
            {
                // If the fixed header is cut short, the reads throw EndOfStreamException, which is
                // an IOException and is rethrown here as ArgumentException.
                throw new ArgumentException("Invalid CMS binary data.", ex);
            }
        }

        public byte[] Assemble()
        {
            return KeyBlob.BuildKeyBlob(this._dataType, this._internalFlags, this._pkcsData, this._internalBinary);
        }

        internal static byte[] BuildKeyBlob(uint dataType, uint internalFlags, byte[] pkcsData, byte[] binaryData)
        {
            // The parameterless constructor leaves dataType at zero, so Assemble on such an
            // instance throws here.
            if (dataType != 0x2400U)
                throw new ArgumentException("Datatype not supported!");
            MemoryStream memoryStream = new MemoryStream();
            BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
            binaryWriter.Write(dataType);
            binaryWriter.Write(internalFlags);
            binaryWriter.Write(20 + pkcsData.Length);
            binaryWriter.Write((byte)6);
            binaryWriter.Write((byte)2);
            binaryWriter.Write((ushort)0);
            binaryWriter.Write(dataType);
            binaryWriter.Write(0x31415352U);
            // A 128-byte body gives 148 in the length field and 1024 here, which InternalCreate
            // divides back to 128.
            binaryWriter.Write(pkcsData.Length * 8);
            binaryWriter.Write(binaryData);
            binaryWriter.Write(pkcsData);
            return memoryStream.ToArray();
        }

        public override string ToString()
        {
            // Renders the assembled bytes as hyphen-separated hex pairs.
            return BitConverter.ToString(this.Assemble(), 0);
        }

        #endregion
    }
}

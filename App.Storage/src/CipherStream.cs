/*
 * Buffers input one cipher block at a time and hands each full block to the IBlockCipher in
 * Context, keeping any remainder in BlockBuffer at BlockPosition between calls. TransformBlock and
 * ProcessByte emit only whole blocks, while FlushBlock and FlushBlockInto push out the leftover
 * partial block, if Context allows it, and then reset. Finish has to run before use, because it
 * clears the buffer and initialises Context with the key parameters.
 */
using System;

namespace App.Storage {
    internal class CipherStream : CipherStreamBase {
        /// <summary>
        /// Holds input that has not yet formed a full block; BlockPosition counts the bytes held
        /// and is reset to 0 whenever it reaches BlockBuffer.Length.
        /// </summary>
        internal byte[] BlockBuffer;
        internal int BlockPosition;
        /// <summary>
        /// Records the direction last passed to Finish.
        /// </summary>
        internal bool IsFinal;
        internal IBlockCipher Context;

        protected CipherStream() {
        }

        public override string Description {
            get {
                return Context.AlgorithmName;
            }
        }

        /// <summary>
        /// Unwraps a Cipher to its Parameters, then clears the buffer and resets Context before
        /// initialising it, so bytes buffered under earlier parameters are dropped.
        /// </summary>
        public override void Finish(bool forEncryption, ICipherParameters param) {
            IsFinal = forEncryption;
            if (param is Cipher) {
                param = (ICipherParameters)((Cipher)param).Parameters;
            }
            Clear();
            Context.Init(forEncryption, param);
        }

        public override int GetBlockSize() {
            return Context.GetBlockSize();
        }

        /// <summary>
        /// Counts the output bytes that whole blocks fill once len more bytes join the buffered
        /// ones: with a 16-byte buffer, BlockPosition 5 and len 20, the 25 bytes round down to 16.
        /// </summary>
        public override int RoundDownToBlock(int len) {
            int num = len + BlockPosition;
            int num2 = num % BlockBuffer.Length;
            return num - num2;
        }

        /// <summary>
        /// Output bound that counts a final partial block: buffered plus new bytes, not rounded.
        /// </summary>
        public override int OffsetFrom(int len) {
            return len + BlockPosition;
        }

        /// <summary>
        /// Output is written only when this byte completes the block, so outArray is read only
        /// then; the result is what Context.ProcessBlock reports, otherwise 0.
        /// </summary>
        public override int ProcessByte(byte input, byte[] outArray, int outOff) {
            BlockBuffer[BlockPosition++] = input;
            if (BlockPosition == BlockBuffer.Length) {
                if (outOff + BlockBuffer.Length > outArray.Length) {
                    throw new ArgumentException(StringResolver.tuz(ConstantsHelper.occ(59607), ResourceTables.GetIntAt(1393)));
                }
                BlockPosition = 0;
                return Context.ProcessBlock(BlockBuffer, 0, outArray, outOff);
            }
            return 0;
        }

        public override byte[] ProcessByte(byte input) {
            int outLength = RoundDownToBlock(1);
            // Null when this byte cannot complete a block, because the overload above reads the
            // array only when a block completes.
            byte[] array = outLength > 0 ? new byte[outLength] : null;
            int pos = ProcessByte(input, array, 0);
            // Trims the array to the byte count that ProcessBlock reported.
            if (outLength > 0 && pos < outLength) {
                byte[] shorter = new byte[pos];
                Array.Copy(array, 0, shorter, 0, pos);
                array = shorter;
            }
            return array;
        }

        public override byte[] TransformFinalBlock(byte[] input, int inOff, int length) {
            if (input == null) {
                throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(36669), ResourceTables.GetIntAt(1262)));
            }
            // Zero-length input yields null here, whereas FlushBlock returns
            // CipherStreamBase.EmptyResult.
            if (length < 1) {
                return null;
            }
            int outLength = RoundDownToBlock(length);
            byte[] array = outLength > 0 ? new byte[outLength] : null;
            int pos = TransformBlock(input, inOff, length, array, 0);
            if (outLength > 0 && pos < outLength) {
                byte[] shorter = new byte[pos];
                Array.Copy(array, 0, shorter, 0, pos);
                array = shorter;
            }
            return array;
        }

        public override int TransformBlock(byte[] input, int inOff, int length, byte[] output, int outOff) {
            if (length < 1) {
                if (length < 0) {
                    throw new InvalidOperationException(StringResolver.tuz(ConstantsHelper.occ(59693), ResourceTables.GetIntAt(1394)));
                }
                return 0;
            }
            int blockSize = GetBlockSize();
            int outLength = RoundDownToBlock(length);
            // Space is checked only when at least one block will be emitted.
            if (outLength > 0 && outOff + outLength > output.Length) {
                throw new ArgumentException(StringResolver.tuz(ConstantsHelper.occ(59607), ResourceTables.GetIntAt(1393)));
            }
            int resultLen = 0;
            // Free space left in the partial block.
            int gapLen = BlockBuffer.Length - BlockPosition;
            // Input that overfills the buffer tops it up and emits it first, then full blocks are
            // processed straight from input until a block or less remains, and that tail goes
            // through the buffer below. With 16-byte blocks, 5 buffered and 40 in: 11 fill the
            // buffer, 16 go direct, 13 stay buffered, and 32 bytes are returned.
            if (length > gapLen) {
                Array.Copy(input, inOff, BlockBuffer, BlockPosition, gapLen);
                resultLen += Context.ProcessBlock(BlockBuffer, 0, output, outOff);
                BlockPosition = 0;
                length -= gapLen;
                inOff += gapLen;
                while (length > BlockBuffer.Length) {
                    resultLen += Context.ProcessBlock(input, inOff, output, outOff + resultLen);
                    length -= blockSize;
                    inOff += blockSize;
                }
            }
            Array.Copy(input, inOff, BlockBuffer, BlockPosition, length);
            BlockPosition += length;
            // An exactly filled buffer is emitted now rather than held.
            if (BlockPosition == BlockBuffer.Length) {
                resultLen += Context.ProcessBlock(BlockBuffer, 0, output, outOff + resultLen);
                BlockPosition = 0;
            }
            return resultLen;
        }

        public override byte[] FlushBlock() {
            // With nothing to return, the shared CipherStreamBase.EmptyResult array is returned instead of
            // a new one.
            byte[] array = CipherStreamBase.EmptyResult;
            int length = OffsetFrom(0);
            if (length > 0) {
                array = new byte[length];
                int pos = FlushBlockInto(array, 0);
                if (pos < array.Length) {
                    byte[] shorter = new byte[pos];
                    Array.Copy(array, 0, shorter, 0, pos);
                    array = shorter;
                }
            } else {
                Clear();
            }
            return array;
        }

        public override byte[] FlushBlock(byte[] input, int inOff, int length) {
            if (input == null) {
                throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(36669), ResourceTables.GetIntAt(1262)));
            }
            int outLength = OffsetFrom(length);
            byte[] array = CipherStreamBase.EmptyResult;
            if (outLength > 0) {
                array = new byte[outLength];
                // Whole blocks go through TransformBlock first, and the leftover is flushed
                // directly after them at pos.
                int pos = length > 0 ? TransformBlock(input, inOff, length, array, 0) : 0;
                pos += FlushBlockInto(array, pos);
                if (pos < array.Length) {
                    byte[] shorter = new byte[pos];
                    Array.Copy(array, 0, shorter, 0, pos);
                    array = shorter;
                }
            } else {
                // With nothing to output, state is still reset.
                Clear();
            }
            return array;
        }

        public override int FlushBlockInto(byte[] o, int outOff) {
            try {
                if (BlockPosition != 0) {
                    // A partial block is accepted only when IsPartialBlockOkay allows it for
                    // Context; otherwise this throws.
                    if (!Context.IsPartialBlockOkay) {
                        throw new ArgumentException(StringResolver.tuz(ConstantsHelper.occ(59783), ResourceTables.GetIntAt(1395)));
                    }
                    if (outOff + BlockPosition > o.Length) {
                        throw new ArgumentException(StringResolver.tuz(ConstantsHelper.occ(59857), ResourceTables.GetIntAt(1396)));
                    }
                    // The buffer is processed in place across its full length, including any stale
                    // bytes past BlockPosition, and only the first BlockPosition bytes are copied
                    // out.
                    Context.ProcessBlock(BlockBuffer, 0, BlockBuffer, 0);
                    Array.Copy(BlockBuffer, 0, o, outOff, BlockPosition);
                }
                return BlockPosition;
            } finally {
                // Runs even when a throw occurs, so a failed flush still leaves an empty buffer
                // and a reset Context.
                Clear();
            }
        }

        /// <summary>
        /// Zeroes the buffer so no earlier input lingers, and returns Context to its initial state,
        /// which Finish relies on before calling Init.
        /// </summary>
        public override void Clear() {
            Array.Clear(BlockBuffer, 0, BlockBuffer.Length);
            BlockPosition = 0;
            Context.Reset();
        }
    }
}

namespace App.Storage {
    internal class CipherStream : CipherStreamBase {
        internal byte[] BlockBuffer;
        internal int BlockPosition;
        internal bool IsFinal;
        internal IBlockCipher Context;

        protected CipherStream() {
        }

        public override string Description {
            get {
                return ggw.aaqo(Context);
            }
        }

        public override void Finish(bool forEncryption, ICipherParameters param) {
            IsFinal = forEncryption;
            if (param is Cipher) {
                param = ggx.aaqq((Cipher)param);
            }
            // Runs on this stream before Context is set up with the new direction and parameters.
            ggy.aaqs(this);
            ggz.aaqu(Context, forEncryption, param);
        }

        public override int __nc1f947181590251bdde34357() {
            return gha.aaqw(Context);
        }

        /// <summary>
        /// Rounds buffered plus new bytes down to whole blocks: block 16, position 5, len 30 gives
        /// 35 - 3 = 32.
        /// </summary>
        public override int RoundDownToBlock(int len) {
            int num = len + BlockPosition;
            int num2 = num % BlockBuffer.Length;
            return num - num2;
        }

        /// <summary>
        /// Example: position 5, len 30 gives 35.
        /// </summary>
        public override int OffsetFrom(int len) {
            return len + BlockPosition;
        }

        /// <summary>
        /// Output is produced only when a byte completes a block; otherwise this returns 0.
        /// </summary>
        public override int ProcessByte(byte input, byte[] outArray, int outOff) {
            BlockBuffer[BlockPosition++] = input;
            if (BlockPosition == BlockBuffer.Length) {
                if (outOff + BlockBuffer.Length > outArray.Length) {
                    throw ghb.aaqy(StringResolver.tuz(ConstantsHelper.occ(59607), ResourceTables.GetIntAt(1393)));
                }
                BlockPosition = 0;
                return SingletonHolder0012.aara(Context, BlockBuffer, 0, outArray, outOff);
            }
            return 0;
        }

        public override byte[] ProcessByte(byte input) {
            int outLength = SingletonHolder0022.aarc(this, 1);
            // The result is null when no block completes, and is trimmed when fewer bytes were
            // written than estimated.
            byte[] array = outLength > 0 ? new byte[outLength] : null;
            int pos = SingletonHolder0032.aare(this, input, array, 0);
            if (outLength > 0 && pos < outLength) {
                byte[] shorter = new byte[pos];
                ArrayCopier.pte(array, 0, shorter, 0, pos);
                array = shorter;
            }
            return array;
        }

        public override byte[] TransformFinalBlock(byte[] input, int inOff, int length) {
            if (input == null) {
                throw ExceptionFactory.tvb(StringResolver.tuz(ConstantsHelper.occ(36669), ResourceTables.GetIntAt(1262)));
            }
            // Returns null, not an empty array, for zero or negative length.
            if (length < 1) {
                return null;
            }
            int outLength = SingletonHolder0022.aarc(this, length);
            byte[] array = outLength > 0 ? new byte[outLength] : null;
            int pos = SingletonHolder0042.aarg(this, input, inOff, length, array, 0);
            if (outLength > 0 && pos < outLength) {
                byte[] shorter = new byte[pos];
                ArrayCopier.pte(array, 0, shorter, 0, pos);
                array = shorter;
            }
            return array;
        }

        public override int TransformBlock(byte[] input, int inOff, int length, byte[] output, int outOff) {
            // Zero length is a no-op returning 0; negative length throws.
            if (length < 1) {
                if (length < 0) {
                    throw InstanceHolder036.uof(StringResolver.tuz(ConstantsHelper.occ(59693), ResourceTables.GetIntAt(1394)));
                }
                return 0;
            }
            int blockSize = SingletonHolder0052.aari(this);
            int outLength = SingletonHolder0022.aarc(this, length);
            // The whole output range is checked before any byte is buffered or transformed, so a
            // throw here leaves the buffer untouched.
            if (outLength > 0 && outOff + outLength > output.Length) {
                throw ghb.aaqy(StringResolver.tuz(ConstantsHelper.occ(59607), ResourceTables.GetIntAt(1393)));
            }
            int resultLen = 0;
            // Example: block 16, position 10, length 40. Six bytes complete the buffer, two blocks
            // go straight from input, two bytes stay buffered; 48 bytes are written.
            int gapLen = BlockBuffer.Length - BlockPosition;
            if (length > gapLen) {
                ArrayCopier.pte(input, inOff, BlockBuffer, BlockPosition, gapLen);
                resultLen += SingletonHolder0012.aara(Context, BlockBuffer, 0, output, outOff);
                BlockPosition = 0;
                length -= gapLen;
                inOff += gapLen;
                // Strict > leaves a last exact full block to the buffer path below, which
                // transforms it once BlockPosition reaches the block length.
                while (length > BlockBuffer.Length) {
                    resultLen += SingletonHolder0012.aara(Context, input, inOff, output, outOff + resultLen);
                    length -= blockSize;
                    inOff += blockSize;
                }
            }
            ArrayCopier.pte(input, inOff, BlockBuffer, BlockPosition, length);
            BlockPosition += length;
            if (BlockPosition == BlockBuffer.Length) {
                resultLen += SingletonHolder0012.aara(Context, BlockBuffer, 0, output, outOff + resultLen);
                BlockPosition = 0;
            }
            return resultLen;
        }

        public override byte[] FlushBlock() {
            // With nothing to return, the shared CipherStreamBase.EmptyResult array is returned instead of
            // a new one.
            byte[] array = CipherStreamBase.EmptyResult;
            int length = SingletonHolder0062.aark(this, 0);
            if (length > 0) {
                array = new byte[length];
                int pos = SingletonHolder0072.aarm(this, array, 0);
                if (pos < array.Length) {
                    byte[] shorter = new byte[pos];
                    ArrayCopier.pte(array, 0, shorter, 0, pos);
                    array = shorter;
                }
            } else {
                ggy.aaqs(this);
            }
            return array;
        }

        public override byte[] FlushBlock(byte[] input, int inOff, int length) {
            if (input == null) {
                throw ExceptionFactory.tvb(StringResolver.tuz(ConstantsHelper.occ(36669), ResourceTables.GetIntAt(1262)));
            }
            int outLength = SingletonHolder0062.aark(this, length);
            byte[] array = CipherStreamBase.EmptyResult;
            if (outLength > 0) {
                array = new byte[outLength];
                int pos = length > 0 ? SingletonHolder0042.aarg(this, input, inOff, length, array, 0) : 0;
                pos += SingletonHolder0072.aarm(this, array, pos);
                if (pos < array.Length) {
                    byte[] shorter = new byte[pos];
                    ArrayCopier.pte(array, 0, shorter, 0, pos);
                    array = shorter;
                }
            } else {
                ggy.aaqs(this);
            }
            return array;
        }

        public override int FlushBlockInto(byte[] o, int outOff) {
            try {
                if (BlockPosition != 0) {
                    // A partial block is accepted only when SingletonHolder0082.aaro allows it for
                    // Context; otherwise this throws.
                    if (!SingletonHolder0082.aaro(Context)) {
                        throw ghb.aaqy(StringResolver.tuz(ConstantsHelper.occ(59783), ResourceTables.GetIntAt(1395)));
                    }
                    if (outOff + BlockPosition > o.Length) {
                        throw ghb.aaqy(StringResolver.tuz(ConstantsHelper.occ(59857), ResourceTables.GetIntAt(1396)));
                    }
                    // The partial block is transformed in place, and only BlockPosition bytes are
                    // copied out.
                    SingletonHolder0012.aara(Context, BlockBuffer, 0, BlockBuffer, 0);
                    ArrayCopier.pte(BlockBuffer, 0, o, outOff, BlockPosition);
                }
                return BlockPosition;
            } finally {
                ggy.aaqs(this);
            }
        }

        public override void Clear() {
            fvf.zti(BlockBuffer, 0, BlockBuffer.Length);
            // The next byte starts a fresh block.
            BlockPosition = 0;
            SingletonHolder0092.aarq(Context);
        }
    }
}

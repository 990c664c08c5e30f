namespace App.Storage
{
    /// <summary>
    /// A cipher that takes input in pieces and gives output per completed block (CipherStream).
    /// </summary>
    internal abstract class CipherStreamBase
    {
        /// <summary>The empty result returned when there is nothing to give back.</summary>
        protected internal static readonly byte[] EmptyResult = new byte[0];

        public abstract string Description { get; }

        public abstract void Finish(bool forEncryption, ICipherParameters param);

        public abstract int GetBlockSize();

        public abstract int RoundDownToBlock(int len);

        public abstract int OffsetFrom(int len);

        public abstract int ProcessByte(byte input, byte[] outArray, int outOff);

        public abstract byte[] ProcessByte(byte input);

        public abstract byte[] TransformFinalBlock(byte[] input, int inOff, int length);

        public abstract int TransformBlock(byte[] input, int inOff, int length, byte[] output, int outOff);

        public abstract byte[] FlushBlock();

        public abstract byte[] FlushBlock(byte[] input, int inOff, int length);

        public abstract int FlushBlockInto(byte[] o, int outOff);

        public abstract void Clear();
    }
}

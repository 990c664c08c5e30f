namespace App.Storage
{
    /// <summary>
    /// A block cipher that CipherStream feeds one block at a time.
    /// </summary>
    internal interface IBlockCipher
    {
        string AlgorithmName { get; }

        void Init(bool forEncryption, ICipherParameters parameters);

        int GetBlockSize();

        int ProcessBlock(byte[] input, int inOff, byte[] output, int outOff);

        bool IsPartialBlockOkay { get; }

        void Reset();
    }
}

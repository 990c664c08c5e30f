using System.IO;
using System.Threading;

namespace App.Storage
{
    /// <summary>
    /// One message queued on a connection: the bytes to send, whether the sender waits for a reply,
    /// and its state. The signal is set once the message is completed or failed.
    /// </summary>
    internal class ChannelBuffer
    {
        private MemoryStream data = new MemoryStream();

        public ChannelBuffer(bool isBlocking)
        {
            IsBlocking = isBlocking;
            Signal = new ManualResetEvent(false);
        }

        public bool IsBlocking { get; private set; }

        public ChannelBuffer.ChannelState State { get; set; }

        public ManualResetEvent Signal { get; private set; }

        public void Write(byte[] bytes)
        {
            data.Write(bytes, 0, bytes.Length);
        }

        public byte[] ToArray()
        {
            return data.ToArray();
        }

        public enum ChannelState : int
        {
            Pending = 0,
            Completed = 1,
            Failed = 2,
        }
    }
}

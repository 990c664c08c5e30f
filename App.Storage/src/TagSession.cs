using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using NorneZo.SwCom;

namespace App.Storage
{
    internal partial class TagSession : SocketConnection
    {
        public const byte PacketTypeRequest = 2;
        public const byte PacketTypeResponse = 3;
        public const int StateIdle = 1;
        public const int StateActive = 2;
        public const int MaxRetryCount = 6;
        public const int DefaultRetryCount = 6;
        public const int StateClosing = 2;
        public const int BufferSizeLimit = 8;

        private TagRepository repository;
        private TagSession2 session;
        private NotifyContext context;

        public TagSession(TagRepository repository, TagSession2 session, NotifyContext context)
            : base((ConnectionBase.RetryMode)ResourceTables.GetIntAt(1))
        {
            waitTimeout = ResourceTables.GetIntAt(1);
            this.repository = repository;
            this.session = session;
            this.context = context;
            Options.LogEnabled = ResourceTables.GetIntAt(0) != 0;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            HostName = repository.Context.Settings.Address;
            Port = repository.Context.Settings.Port.ParseIntOrDefault(ResourceTables.GetIntAt(0));
            Options.LogEnabled = ResourceTables.GetIntAt(0) != 0;
            Options.ErrorLogEnabled = ResourceTables.GetIntAt(0) != 0;
            Options.MaxRetries = ResourceTables.GetIntAt(1);
            Options.RetryDelay = ResourceTables.GetIntAt(41);
            startSignal.Set();
        }

        protected override void OnCleanup()
        {
            base.OnCleanup();
        }

        public void Notify(SwComNotifyCode code, object sender = null, object argument = null)
        {
            SynchronizationContext syncContext = context.Context;
            if (syncContext == null)
                return;

            NotifyMessage message = new NotifyMessage();
            message.Tag = this;
            message.Code = code;
            message.Sender = sender;
            message.Argument = argument;
            context.Context.Post(context.Callback, message);
        }

        public override bool HasPendingWork()
        {
            byte[] buffer = Context.Buffer;
            int count = Context.BufferStart;

            if (count < ResourceTables.GetIntAt(6))
                return ResourceTables.GetIntAt(0) != 0;

            int start = -1;
            for (int i = ResourceTables.GetIntAt(0); i < count; i += ResourceTables.GetIntAt(1))
            {
                if (buffer[i] == ResourceTables.GetIntAt(4))
                {
                    start = i;
                    break;
                }
            }

            if (start > ResourceTables.GetIntAt(0))
            {
                ConsumeBytes(start);
                count = Context.BufferStart;
                buffer = Context.Buffer;
            }
            else if (start >= count - ResourceTables.GetIntAt(1))
            {
                throw new ConnectionException((ConnectionBase.ErrorCode)ResourceTables.GetIntAt(4));
            }

            uint length = (uint)(buffer[ResourceTables.GetIntAt(4)] & ResourceTables.GetIntAt(28))
                | (uint)buffer[ResourceTables.GetIntAt(14)] << ResourceTables.GetIntAt(6) & (uint)ResourceTables.GetIntAt(29)
                | (uint)buffer[ResourceTables.GetIntAt(5)] << ResourceTables.GetIntAt(21) & (uint)ResourceTables.GetIntAt(30)
                | (uint)buffer[ResourceTables.GetIntAt(13)] << ResourceTables.GetIntAt(27) & (uint)ResourceTables.GetIntAt(31);

            uint frameLength = (uint)ResourceTables.GetIntAt(6) + length;
            if (count < frameLength)
                return ResourceTables.GetIntAt(0) != 0;

            byte[] frame = new byte[frameLength];
            Array.Copy(buffer, frame, frameLength);

            uint endIndex = (uint)ResourceTables.GetIntAt(42) + length;
            if (frame[endIndex] != ResourceTables.GetIntAt(14))
                throw new ConnectionException((ConnectionBase.ErrorCode)ResourceTables.GetIntAt(14));

            byte checksum = ComputeChecksum(frame);
            if (checksum != frame[(int)frameLength - ResourceTables.GetIntAt(1)])
            {
                throw new ConnectionException((ConnectionBase.ErrorCode)ResourceTables.GetIntAt(5), string.Format(ConstantsHelper.GetString(11729), (object)checksum, (object)frame[(int)frameLength - ResourceTables.GetIntAt(1)]));
            }

            HandleFrame(frame);
            Notify(SwComNotifyCode.Info, "A message was received.");
            return ResourceTables.GetIntAt(1) != 0;
        }

        private byte[] BuildFrame(FrameDigit digit, byte[] payload)
        {
            byte[] frame = new byte[ResourceTables.GetIntAt(6) + payload.Length];

            frame[ResourceTables.GetIntAt(0)] = (byte)ResourceTables.GetIntAt(4);
            frame[ResourceTables.GetIntAt(1)] = (byte)digit;
            frame[ResourceTables.GetIntAt(4)] = (byte)(payload.Length & ResourceTables.GetIntAt(28));
            frame[ResourceTables.GetIntAt(14)] = (byte)(payload.Length >> ResourceTables.GetIntAt(6) & ResourceTables.GetIntAt(28));
            frame[ResourceTables.GetIntAt(5)] = (byte)(payload.Length >> ResourceTables.GetIntAt(21) & ResourceTables.GetIntAt(28));
            frame[ResourceTables.GetIntAt(13)] = (byte)(payload.Length >> ResourceTables.GetIntAt(27) & ResourceTables.GetIntAt(28));

            payload.CopyTo(frame, ResourceTables.GetIntAt(42));

            int endIndex = ResourceTables.GetIntAt(42) + payload.Length;
            frame[endIndex] = (byte)ResourceTables.GetIntAt(14);
            frame[endIndex + ResourceTables.GetIntAt(1)] = ComputeChecksum(frame);
            return frame;
        }

        private byte ComputeChecksum(byte[] frame)
        {
            int seed = ResourceTables.GetIntAt(0);
            byte checksum = (byte)seed;
            for (int i = ResourceTables.GetIntAt(1); i < frame.Length - ResourceTables.GetIntAt(1); i += ResourceTables.GetIntAt(1))
                checksum = (byte)(checksum ^ frame[i]);
            return checksum;
        }

        /// <summary>
        /// Takes a checked frame off the receive buffer, so the next frame starts at its head. The
        /// bytes were logged as they arrived.
        /// </summary>
        private void HandleFrame(byte[] frame)
        {
            ConsumeBytes(frame.Length);
        }

        private void SendPayload(byte[] data)
        {
            List<byte> payload = new List<byte>();
            payload.AddRange(data);

            int index = ResourceTables.GetIntAt(0);
            int value = payload.Count - ResourceTables.GetIntAt(4);
            for (; index < ResourceTables.GetIntAt(4); index += ResourceTables.GetIntAt(1))
                payload.Add((byte)value);

            value = ResourceTables.GetIntAt(0);
            for (int i = ResourceTables.GetIntAt(0); i < ResourceTables.GetIntAt(42); i += ResourceTables.GetIntAt(1))
                payload.Add((byte)value);

            ChannelBuffer buffer = new ChannelBuffer(ResourceTables.GetIntAt(0) != 0);
            buffer.Write(BuildFrame((FrameDigit)ResourceTables.GetIntAt(44), payload.ToArray()));
            EnqueueMessage(buffer);
        }

        private void SendFrameType(FrameType frameType)
        {
            List<byte> payload = new List<byte>();
            ChannelBuffer buffer = new ChannelBuffer(ResourceTables.GetIntAt(0) != 0);
            payload.AddRange(BitConverter.GetBytes((int)frameType));
            buffer.Write(BuildFrame((FrameDigit)ResourceTables.GetIntAt(22), payload.ToArray()));
            EnqueueMessage(buffer);
        }

        protected override void OnConnected(Socket socket)
        {
            base.OnConnected(socket);
            string address = ((IPEndPoint)socket.RemoteEndPoint).Address.ToString();
            WriteLog(string.Format("Connected to {0}.", address));
        }

        protected override void OnDisconnected()
        {
            base.OnDisconnected();
            WriteLog("Disconnected.");
        }

        private void NotifyInfo(string message)
        {
            Notify((SwComNotifyCode)ResourceTables.GetIntAt(0), message, null);
        }

        private void Log(string format, params object[] args)
        {
            WriteLog(string.Format(format, args));
        }

        private void NotifyError(string message)
        {
            Notify((SwComNotifyCode)ResourceTables.GetIntAt(1), message, null);
        }

        private void LogError(string format, params object[] args)
        {
            base.LogError(string.Format(format, args));
        }

        public enum FrameType : int
        {
            Header = 1,
            Body = 2,
            Trailer = 3,
        }

        public enum FrameDigit : int
        {
            Zero = 48,
            One = 49,
            Two = 50,
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        private struct FrameRecord
        {
            public int TagId;
            public int Length;
            public int Checksum;
            public TagTable.TagValue Payload;

            public enum RecordState : int
            {
                Inactive = 0,
                Active = 1,
            }
        }
    }
}

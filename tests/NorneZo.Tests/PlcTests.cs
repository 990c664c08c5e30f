using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using App.Storage;
using NorneZo.Data;
using PlcComm;
using SwPlcComSdk;
using Xunit;

namespace NorneZo.Tests
{
    public class PlcTests
    {
        private static TagRepository Repository()
        {
            var tags = new List<TagData>
            {
                new TagData { TagId = 1, Device = "D", Address = "100", DataType = TagDataType.Int16, NumberOfArray = 1, IsMonitor = true },
                new TagData { TagId = 2, Device = "D", Address = "200", DataType = TagDataType.Int32, NumberOfArray = 3, IsMonitor = true },
            };
            return new TagRepository(tags);
        }

        private static TagSession2 StartSession(TagRepository repository, string name, NotifyContext context)
        {
            var session = new TagSession2(new TagDefinition { Name = name }, repository, context);
            session.Start(ThreadPriority.Normal);
            session.WaitUntilReady();
            Assert.False(session.HasError);
            return session;
        }

        private static MessageDispatcher Send(TagSession2 session, MessageDispatcher message)
        {
            session.Send(message);
            Assert.True(message.Completed.WaitOne(5000));
            return message;
        }

        [Fact]
        public void ValuesWrittenThroughTheSessionAreReadBackAndShownInTheTable()
        {
            TagRepository repository = Repository();
            string name = Guid.NewGuid().ToString("N");
            TagSession2 session = StartSession(repository, name, new NotifyContext(null, null));
            try
            {
                var write = new MessageDispatcher();
                write.Add(1, (short)-1234);
                write.Add(2, new[] { 7, 70000, -5 });
                Assert.Equal(TagRecord.AccessMode.Write, write.Results[0].ValueKind);
                Assert.Equal(MessageDispatcher.MessageState.Done, Send(session, write).State);

                var read = new MessageDispatcher();
                read.Add(1);
                read.Add(2);
                Assert.Equal(TagRecord.AccessMode.Read, read.Results[0].ValueKind);
                Send(session, read);
                Assert.Equal(MessageDispatcher.MessageState.Done, read.State);
                Assert.Equal((short)-1234, read.Results[0].Value);
                Assert.Equal(new[] { 7, 70000, -5 }, read.Results[1].Value);

                // The grid reads the values the way the editor does: from the shared table.
                repository.Subscribe(name);
                Assert.Equal((short)-1234, repository.Watch.ReadObject(1, 0));
                Assert.Equal(new[] { 7, 70000, -5 }, repository.Watch.ReadArray(2));
                Assert.Equal((int)SwPlcCode.OK, repository.Watch.ReadOffset(2));
            }
            finally
            {
                repository.Unsubscribe();
                session.Stop();
            }
        }

        [Fact]
        public void UnknownTagAndLostConnectionFailTheMessageAndNotifyTheOwner()
        {
            var notices = new List<NotifyMessage2>();
            var noticed = new AutoResetEvent(false);
            var context = new NotifyContext(new SynchronizationContext(), state => { lock (notices) notices.Add((NotifyMessage2)state); noticed.Set(); });
            TagSession2 session = StartSession(Repository(), Guid.NewGuid().ToString("N"), context);
            try
            {
                var unknown = new MessageDispatcher();
                unknown.Add(99, 1);
                Assert.Equal(MessageDispatcher.MessageState.Faulted, Send(session, unknown).State);
                Assert.True(noticed.WaitOne(5000));
                Assert.Equal(PlcCommNotifyCode.Error, notices[0].NotifyCode);
                Assert.False(string.IsNullOrEmpty((string)notices[0].Arg1));

                SwPlcDriver.Online = false;
                Assert.True(noticed.WaitOne(5000));
                Assert.Equal(PlcCommNotifyCode.Disconnected, notices[1].NotifyCode);
                Assert.False(session.IsConnected);
                var lost = new MessageDispatcher();
                lost.Add(1);
                Assert.Equal(MessageDispatcher.MessageState.Faulted, Send(session, lost).State);
            }
            finally
            {
                SwPlcDriver.Online = true;
                session.Stop();
            }
        }

        [Fact]
        public void BadTagListStopsTheStartWithThePlcsError()
        {
            var repository = new TagRepository(new List<TagData> { new TagData { TagId = 1, Device = "1", Address = "0", DataType = TagDataType.Int16 } });
            var session = new TagSession2(new TagDefinition { Name = Guid.NewGuid().ToString("N") }, repository, new NotifyContext(null, null));
            session.Start(ThreadPriority.Normal);
            session.WaitUntilReady();
            Assert.True(session.HasError);
            Assert.IsType<PlcException>(session.Error);
            session.Stop();
        }

        private static Socket Accept(TcpListener server)
        {
            var accepted = server.AcceptSocketAsync();
            Assert.True(accepted.Wait(10000));
            accepted.Result.ReceiveTimeout = 5000;
            return accepted.Result;
        }

        private static void AssertSentTo(Socket client, TagSession link, byte[] bytes)
        {
            var message = new ChannelBuffer(false);
            message.Write(bytes);
            link.EnqueueMessage(message);
            Assert.True(message.Signal.WaitOne(5000));
            Assert.Equal(ChannelBuffer.ChannelState.Completed, message.State);
            var received = new byte[bytes.Length];
            for (int count = 0; count < received.Length;)
                count += client.Receive(received, count, received.Length - count, SocketFlags.None);
            Assert.Equal(bytes, received);
        }

        [Fact]
        public void TagSessionSendsQueuedMessagesToItsServerAndConnectsAgainWhenTheLinkIsLost()
        {
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            TagRepository repository = Repository();
            repository.Context.Settings.Address = "127.0.0.1";
            repository.Context.Settings.Port = ((IPEndPoint)server.LocalEndpoint).Port.ToString();
            var link = new TagSession(repository, null, new NotifyContext(null, null));
            link.IsSuspended = true;
            link.Start(ThreadPriority.Normal);
            try
            {
                using (Socket first = Accept(server))
                {
                    AssertSentTo(first, link, new byte[] { 1, 2, 3, 4 });
                }
                // The server dropped the link; the session connects again by itself.
                using (Socket second = Accept(server))
                {
                    AssertSentTo(second, link, new byte[] { 5, 6 });
                }
            }
            finally
            {
                link.Stop();
                server.Stop();
            }
        }

        // A server the session cannot connect to (here a port out of range) fails every attempt at
        // once; each attempt's socket is closed, so retrying does not use up the process's handles.
        [Fact]
        public void FailedConnectAttemptsCloseTheirSockets()
        {
            TagRepository repository = Repository();
            repository.Context.Settings.Address = "127.0.0.1";
            repository.Context.Settings.Port = "70000";
            var link = new TagSession(repository, null, new NotifyContext(null, null));
            link.IsSuspended = true;
            link.Start(ThreadPriority.Normal);
            try
            {
                Thread.Sleep(500);
                int before = System.IO.Directory.GetFiles("/proc/self/fd").Length;
                Thread.Sleep(1000);
                Assert.InRange(System.IO.Directory.GetFiles("/proc/self/fd").Length - before, -20, 20);
            }
            finally
            {
                link.Stop();
            }
        }
    }
}

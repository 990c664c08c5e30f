/*
 * Runs a queued request/reply link over a transport that subclasses provide. Callers add
 * ChannelBuffer messages with EnqueueMessage, and each OnProcess call advances a ReconnectWorker
 * step machine by one step while holding LockObject. The worker takes the head message and passes
 * its bytes to the subclass's Send. For blocking messages it then waits until CurrentState turns
 * Closed or Failed, or until the retry timer expires, resending up to MaxRetries times.
 * ChangeState finishes messages: Closed completes the current one, and Failed fails it and every
 * queued one, setting each Signal so waiting callers wake.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

namespace App.Storage
{
    /// <summary>
    /// Base class of a connection that sends queued messages one at a time,
    /// waits for the reply and retries on timeout.
    /// </summary>
    internal abstract class ConnectionBase : ThreadWorker
    {
        /// <summary>
        /// Guards Context and the suspend flag; ChangeState and the worker steps all take it, and
        /// because Monitor locks are re-entrant, a step that calls ChangeState while OnProcess
        /// holds the lock does not deadlock.
        /// </summary>
        protected object LockObject;
        private bool isSuspended;
        protected ConnectionBase.ConnectionOptions Options;
        protected ConnectionBase.ConnectionContext Context;
        /// <summary>
        /// Created in OnInitialize, so OnProcess must not run before initialisation or Start is
        /// called on null.
        /// </summary>
        private ConnectionBase.WorkerBase worker;

        protected ConnectionBase(RetryMode mode)
        {
            LockObject = new object();
            Options = new ConnectionOptions();
            Options.RetryMode = mode;
            Context = new ConnectionContext();
            // A background thread does not keep the process alive; both signals start unset.
            workerThread = new Thread(Run);
            workerThread.IsBackground = true;
            startSignal = new ManualResetEvent(false);
            stopSignal = new ManualResetEvent(false);
        }

        public abstract bool IsConnected { get; }

        public abstract void Connect();

        public abstract void Disconnect();

        public abstract void Send(byte[] data);

        public abstract bool HasPendingWork();

        public bool IsActive
        {
            get { return Context.IsOpen; }
        }

        public ConnectionState State
        {
            get { return Context.CurrentState; }
        }

        /// <summary>
        /// Connect runs only on a false-to-true change and Disconnect only on true-to-false, so
        /// setting the same value twice does not repeat them.
        /// </summary>
        public bool IsSuspended
        {
            get { return isSuspended; }
            set
            {
                lock (LockObject)
                {
                    if (value)
                    {
                        if (!isSuspended)
                        {
                            Connect();
                        }
                        // In Disabled (or its alias Listen) mode, suspending arms the Socket timer
                        // with ShutdownDelay, and resuming stops it. When the timer expires,
                        // CheckQueue calls Connect and stops the timer.
                        if (Options.RetryMode == RetryMode.Disabled)
                        {
                            Context.Socket.SetTimeout(Options.ShutdownDelay);
                        }
                    }
                    else
                    {
                        if (isSuspended)
                        {
                            Disconnect();
                        }
                        if (Options.RetryMode == RetryMode.Disabled)
                        {
                            Context.Socket.Stop();
                        }
                    }
                    isSuspended = value;
                }
            }
        }

        public bool HasQueuedMessages
        {
            get
            {
                lock (LockObject)
                {
                    ConnectionState state = State;
                    // In the idle states the answer depends only on the queue. In Connecting,
                    // Connected or Closing a message is treated as in flight, so the result is
                    // true even with an empty queue.
                    if (state == ConnectionState.Disconnected
                        || state == ConnectionState.Closed
                        || state == ConnectionState.Failed)
                    {
                        return Context.PendingMessages.Count > 0;
                    }
                    return true;
                }
            }
        }

        /// <summary>
        /// The worker must exist before startSignal is set, so anything released by the signal
        /// finds it ready.
        /// </summary>
        protected override void OnInitialize()
        {
            worker = new ReconnectWorker(this, null);
            startSignal.Set();
        }

        protected override void OnCleanup()
        {
            Disconnect();
        }

        /// <summary>
        /// Runs exactly one step of the worker per call, under the lock, so enqueueing and state
        /// changes from other threads never interleave with a step.
        /// </summary>
        protected override void OnProcess()
        {
            lock (LockObject)
            {
                worker.Start();
            }
        }

        /// <summary>
        /// The log line is written before the lock is taken, so it can show a state that another
        /// thread overrides before this one is stored.
        /// </summary>
        protected void ChangeState(ConnectionState state)
        {
            WriteLog(string.Format(ConstantsHelper.occ(11788), state));
            lock (LockObject)
            {
                // Closed means the current message succeeded: it is marked Completed and its
                // waiter is woken.
                if (state == ConnectionState.Closed)
                {
                    if (Context.CurrentMessage != null)
                    {
                        Context.CurrentMessage.State = ChannelBuffer.ChannelState.Completed;
                        Context.CurrentMessage.Signal.Set();
                    }
                }
                else if (state == ConnectionState.Failed)
                {
                    // A failure discards buffered input by setting BufferStart to 0, fails every
                    // queued message and then fails the current one. After this, nothing is left
                    // waiting.
                    ResetBuffer();
                    ReleaseQueuedMessages();
                    if (Context.CurrentMessage != null)
                    {
                        Context.CurrentMessage.State = ChannelBuffer.ChannelState.Failed;
                        Context.CurrentMessage.Signal.Set();
                    }
                }
                Context.CurrentState = state;
            }
        }

        /// <summary>
        /// Marks each waiting message Failed and sets its Signal before emptying the list, so no
        /// caller keeps blocking on a message that will never be sent.
        /// </summary>
        public void ReleaseQueuedMessages()
        {
            lock (LockObject)
            {
                Context.PendingMessages.ForEach(message =>
                {
                    message.State = ChannelBuffer.ChannelState.Failed;
                    message.Signal.Set();
                });
                Context.PendingMessages.Clear();
            }
        }

        public void EnqueueMessage(ChannelBuffer message)
        {
            lock (LockObject)
            {
                // At most MaxMessages (100) may wait. The 101st call throws ConnectionException
                // with ErrorCode.Invalid and leaves the queue unchanged.
                if (Context.PendingMessages.Count >= ConnectionContext.MaxMessages)
                {
                    throw new ConnectionException(ErrorCode.Invalid);
                }
                message.State = ChannelBuffer.ChannelState.Pending;
                // Resetting the signal makes a caller that reuses a buffer block again until
                // ChangeState or ReleaseQueuedMessages marks this use as finished.
                message.Signal.Reset();
                Context.PendingMessages.Add(message);
            }
        }

        /// <summary>
        /// BufferStart counts the bytes already held, so this is the free space at the end. For
        /// example, 1,000,000 minus 250 gives 999,750.
        /// </summary>
        protected int GetAvailableBytes()
        {
            return Context.Buffer.Length - Context.BufferStart;
        }

        protected void ResetBuffer()
        {
            WriteLog(ConstantsHelper.occ(11776));
            Context.BufferStart = 0;
        }

        /// <summary>
        /// Drops the first count bytes by shifting the rest to the front. For example, with
        /// BufferStart 10 and count 4, bytes 4 onward move to 0 and BufferStart becomes 6. The
        /// count must not exceed BufferStart.
        /// </summary>
        protected void ConsumeBytes(int count)
        {
            WriteLog(string.Format(ConstantsHelper.occ(11794), count));
            Array.Copy(Context.Buffer, count, Context.Buffer, 0, Context.Buffer.Length - count);
            Context.BufferStart -= count;
        }

        /// <summary>
        /// When the subclass reports pending work, the link is moved to Closed, which completes the
        /// current message. In Disabled mode the suspend timer is also stopped, and the link is
        /// marked not open. Any exception turns into Failed instead; for a ConnectionException its
        /// formatted text is logged first.
        /// </summary>
        protected void TryOpen()
        {
            try
            {
                if (HasPendingWork())
                {
                    ChangeState(ConnectionState.Closed);
                    if (Options.RetryMode == RetryMode.Disabled)
                    {
                        Context.Socket.Stop();
                    }
                    Context.IsOpen = false;
                }
            }
            catch (ConnectionException ex)
            {
                WriteLog(ex.FormattedMessage);
                ChangeState(ConnectionState.Failed);
            }
            catch
            {
                ChangeState(ConnectionState.Failed);
            }
        }

        protected void Fail()
        {
            ChangeState(ConnectionState.Failed);
        }

        /// <summary>
        /// Writes one frame as a hex column and a character column in the same rotated log file
        /// that WriteLog uses. Any I/O or formatting error is swallowed, so logging can never break
        /// sending.
        /// </summary>
        protected void LogFrame(bool outgoing, ArraySegment<byte> frame)
        {
            if (!Options.LogEnabled)
            {
                return;
            }
            try
            {
                RotateLogFiles();
                string logPath = Path.Combine(Options.LogDirectory, Options.LogFileName + ConstantsHelper.occ(11835));
                DateTime now = DateTime.Now;
                StringBuilder hexText = new StringBuilder();
                StringBuilder charText = new StringBuilder();
                for (int index = frame.Offset; index < frame.Offset + frame.Count; index++)
                {
                    byte value = frame.Array[index];
                    hexText.AppendFormat(ConstantsHelper.occ(11827), value);
                    // Only printable ASCII 32 to 126 is kept in the character column; every other
                    // byte shows as character 46, so control bytes cannot break the log line.
                    charText.Append((char)(value >= 32 && value <= 126 ? value : 46));
                }
                StringBuilder text = new StringBuilder();
                text.AppendFormat((outgoing ? ConstantsHelper.occ(11846) : ConstantsHelper.occ(11851)) + ConstantsHelper.occ(11869), frame.Count);
                text.AppendFormat(ConstantsHelper.occ(11891), hexText.ToString());
                text.AppendFormat(ConstantsHelper.occ(11909), charText.ToString());
                string line = string.Format(ConstantsHelper.occ(11862), now.ToString(ConstantsHelper.occ(11883), CultureInfo.CurrentCulture), text.ToString());
                File.AppendAllText(logPath, line, Encoding.UTF8);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rotation starts only once the active file reaches MinLogBytes. Numbered copies are
        /// shifted from the highest index down: for MaxLogFiles 3, index 3 is removed, then 2 moves
        /// to 3, 1 to 2 and 0 to 1. Going downward keeps each copy from overwriting one not yet
        /// moved.
        /// </summary>
        protected void RotateLogFiles()
        {
            string logPath = Path.Combine(Options.LogDirectory, Options.LogFileName + ConstantsHelper.occ(11835));
            if (!File.Exists(logPath))
            {
                return;
            }
            if (new FileInfo(logPath).Length < Options.MinLogBytes)
            {
                return;
            }
            string oldest = Path.Combine(Options.LogDirectory, string.Format(ConstantsHelper.occ(11934), Options.LogFileName, Options.MaxLogFiles));
            if (File.Exists(oldest))
            {
                File.Delete(oldest);
            }
            for (int index = Options.MaxLogFiles; index >= 1; index--)
            {
                string previous = Path.Combine(Options.LogDirectory, string.Format(ConstantsHelper.occ(11934), Options.LogFileName, index - 1));
                string current = Path.Combine(Options.LogDirectory, string.Format(ConstantsHelper.occ(11934), Options.LogFileName, index));
                if (File.Exists(current))
                {
                    File.Delete(current);
                }
                if (File.Exists(previous))
                {
                    File.Copy(previous, current, true);
                    File.Delete(previous);
                }
            }
        }

        /// <summary>
        /// Each line triggers the rotation check first, then appends with a timestamp in the
        /// current culture. A null LogDirectory makes Path.Combine throw, and the catch turns that
        /// into silently writing nothing.
        /// </summary>
        protected void WriteLog(string message)
        {
            if (!Options.LogEnabled)
            {
                return;
            }
            try
            {
                RotateLogFiles();
                string logPath = Path.Combine(Options.LogDirectory, Options.LogFileName + ConstantsHelper.occ(11835));
                DateTime now = DateTime.Now;
                string line = string.Format(ConstantsHelper.occ(11862), now.ToString(ConstantsHelper.occ(11883), CultureInfo.CurrentCulture), message);
                File.AppendAllText(logPath, line, Encoding.UTF8);
            }
            catch
            {
            }
        }

        /// <summary>
        /// ErrorLogEnabled is false by default, so retry messages are dropped unless it is switched
        /// on, and they still require LogEnabled.
        /// </summary>
        protected void LogError(string message)
        {
            if (!Options.ErrorLogEnabled)
            {
                return;
            }
            WriteLog(message);
        }

        public class ConnectionContext
        {
            /// <summary>
            /// Fixes the receive buffer size and the cap that EnqueueMessage enforces.
            /// </summary>
            public const int MaxBufferBytes = 1000000;
            public const int MaxMessages = 100;

            public ConnectionState CurrentState;
            public bool IsOpen;
            public int BufferStart;
            public byte[] Buffer;
            public List<ChannelBuffer> PendingMessages;
            public ChannelBuffer CurrentMessage;
            public TimeoutWatch Socket;
            public ChannelBuffer LastMessage;
            public List<ChannelBuffer> SentMessages;

            public ConnectionContext()
            {
                // Starts open, with an empty queue and an empty ChannelBuffer as the current
                // message, so the step machine and ChangeState can access CurrentMessage before
                // anything is dequeued.
                IsOpen = true;
                Buffer = new byte[MaxBufferBytes];
                PendingMessages = new List<ChannelBuffer>(MaxMessages);
                CurrentMessage = new ChannelBuffer(false);
                Socket = new TimeoutWatch();
                SentMessages = new List<ChannelBuffer>();
            }
        }

        internal class ConnectionException : Exception
        {
            public static readonly SortedDictionary<ErrorCode, string> ErrorMessages;
            public readonly ErrorCode Code;
            private string details;
            private object[] arguments;

            /// <summary>
            /// The two shorter constructors pass a null argument array, so their message text is
            /// used as it is and braces in it are never treated as format items.
            /// </summary>
            public ConnectionException(ErrorCode code)
                : this(code, string.Empty, (object[])null)
            {
            }

            public ConnectionException(ErrorCode code, string message)
                : this(code, message, (object[])null)
            {
            }

            public ConnectionException(ErrorCode code, string message, params object[] args)
            {
                Code = code;
                details = message;
                arguments = args;
            }

            public string FormattedMessage
            {
                get { return BuildMessage(); }
            }

            public static string GetErrorMessage(ErrorCode code)
            {
                if (ErrorMessages.ContainsKey(code))
                {
                    return ErrorMessages[code];
                }
                return string.Empty;
            }

            /// <summary>
            /// Starts from the table text for Code. When details are non-empty, a separator and the
            /// details are appended, formatted with the arguments if there are any. For example,
            /// Timeout with details "after {0}" and argument 5 gives the Timeout text, the
            /// separator, then "after 5".
            /// </summary>
            public string BuildMessage()
            {
                string result = GetErrorMessage(Code);
                if (details.Length > 0)
                {
                    if (arguments != null)
                    {
                        result = string.Concat(result, ConstantsHelper.occ(10323), string.Format(details, arguments));
                    }
                    else
                    {
                        result = string.Concat(result, ConstantsHelper.occ(10323), details);
                    }
                }
                return result;
            }

            /// <summary>
            /// Every ErrorCode member has an entry, so GetErrorMessage returns the empty fallback
            /// only for integers cast to ErrorCode that no member names.
            /// </summary>
            static ConnectionException()
            {
                SortedDictionary<ErrorCode, string> messages = new SortedDictionary<ErrorCode, string>();
                messages.Add(ErrorCode.None, string.Empty);
                messages.Add(ErrorCode.Cancelled, ConstantsHelper.occ(11951));
                messages.Add(ErrorCode.Timeout, ConstantsHelper.occ(11960));
                messages.Add(ErrorCode.Protocol, ConstantsHelper.occ(11979));
                messages.Add(ErrorCode.ClosedByPeer, ConstantsHelper.occ(11994));
                messages.Add(ErrorCode.Refused, ConstantsHelper.occ(12012));
                messages.Add(ErrorCode.Invalid, ConstantsHelper.occ(12002));
                messages.Add(ErrorCode.Unspecified, ConstantsHelper.occ(10376));
                ErrorMessages = messages;
            }
        }

        public class ConnectionOptions
        {
            public RetryMode RetryMode;
            public int ShutdownDelay;
            public int RetryDelay;
            public int MaxRetries;
            public string LogDirectory;
            public string LogFileName;
            public int MinLogBytes;
            public int MaxLogFiles;
            public bool LogEnabled;
            public bool ErrorLogEnabled;

            /// <summary>
            /// LogDirectory stays null and ErrorLogEnabled false until a caller sets them; retries
            /// default to 3, rotation to 3 files at 1,000,000 bytes.
            /// </summary>
            public ConnectionOptions()
            {
                ShutdownDelay = ResourceTables.GetIntAt(49);
                RetryDelay = ResourceTables.GetIntAt(41);
                MaxRetries = 3;
                LogFileName = ConstantsHelper.occ(11761);
                MinLogBytes = 1000000;
                MaxLogFiles = 3;
                LogEnabled = true;
            }
        }

        /// <summary>
        /// Step machine that takes the next queued message, sends it and waits for the reply.
        /// </summary>
        internal class ReconnectWorker : ConnectionBase.WorkerBase
        {
            private Action step;
            private int retryCount;
            /// <summary>
            /// Measures the wait for a reply to the current blocking message; it is restarted on
            /// every send, including resends.
            /// </summary>
            private TimeoutWatch retryWatch = new TimeoutWatch();

            public ReconnectWorker(ConnectionBase connection, object argument)
                : base(connection, argument)
            {
                Connection = connection;
                step = new Action(CheckQueue);
            }

            public override ConnectionBase.WorkerBase Start()
            {
                step();
                return this;
            }

            /// <summary>
            /// First handles an expired suspend timer, then takes the head of the queue. An empty
            /// queue leaves step unchanged, so the next OnProcess call checks again.
            /// </summary>
            private void CheckQueue()
            {
                if (Connection.Context.Socket.IsRunning() && Connection.Context.Socket.IsExpired())
                {
                    Connection.Connect();
                    Connection.Context.Socket.Stop();
                }
                if (Connection.Context.PendingMessages.Count <= 0)
                {
                    return;
                }
                // The current message is set before it is removed from the queue, so within the
                // lock it is always held somewhere that ChangeState reaches.
                Connection.Context.CurrentMessage = Connection.Context.PendingMessages[0];
                Connection.Context.CurrentMessage.State = ChannelBuffer.ChannelState.Pending;
                Connection.ChangeState(ConnectionState.Connected);
                Connection.Context.PendingMessages.RemoveAt(0);
                retryCount = 0;
                step = new Action(SendCurrent);
            }

            private void SendCurrent()
            {
                retryWatch.Stop();
                try
                {
                    Connection.Send(Connection.Context.CurrentMessage.ToArray());
                    // A non-blocking message is complete once Send returns, so it is closed at
                    // once. A blocking message waits for a reply or for the retry timer.
                    if (Connection.Context.CurrentMessage.IsBlocking)
                    {
                        retryWatch.SetTimeout(Connection.Options.RetryDelay);
                        step = new Action(WaitForReply);
                    }
                    else
                    {
                        Connection.ChangeState(ConnectionState.Closed);
                        step = new Action(CheckQueue);
                    }
                }
                catch
                {
                    // A throwing Send fails the current message and everything queued, and the
                    // machine goes back to polling the queue.
                    Connection.Context.IsOpen = true;
                    Connection.ChangeState(ConnectionState.Failed);
                    step = new Action(CheckQueue);
                }
            }

            /// <summary>
            /// The wait ends when CurrentState reads Closed or Failed; otherwise the retry timer
            /// decides whether to resend.
            /// </summary>
            private void WaitForReply()
            {
                ConnectionState state = Connection.Context.CurrentState;
                if (state == ConnectionState.Closed)
                {
                    step = new Action(CheckQueue);
                    return;
                }
                if (state == ConnectionState.Failed)
                {
                    step = new Action(CheckQueue);
                    return;
                }
                CheckRetry();
            }

            /// <summary>
            /// With MaxRetries 3, the message is sent once, then resent when retryCount reaches 1,
            /// 2 and 3. The next expiry finds 3 &lt;= 3 and fails it, so there are 4 sends in
            /// total.
            /// </summary>
            private void CheckRetry()
            {
                if (!retryWatch.IsExpired())
                {
                    return;
                }
                if (Connection.Options.MaxRetries <= retryCount)
                {
                    Connection.LogError(string.Format(ConstantsHelper.occ(12032), retryCount));
                    retryCount = 0;
                    Connection.Context.IsOpen = true;
                    Connection.ChangeState(ConnectionState.Failed);
                    step = new Action(CheckQueue);
                }
                else
                {
                    retryCount += 1;
                    Connection.LogError(string.Format(ConstantsHelper.occ(12047), retryCount));
                    step = new Action(SendCurrent);
                }
            }
        }

        internal abstract class WorkerBase
        {
            protected ConnectionBase Connection;
            protected object Argument;

            public abstract ConnectionBase.WorkerBase Start();

            public WorkerBase(ConnectionBase connection, object argument)
            {
                Connection = connection;
                Argument = argument;
            }
        }

        public enum Phase : int
        {
            Initial = 0,
            Active = 1,
            Finished = 2,
        }

        public enum ConnectionState : int
        {
            Disconnected = 0,
            Connecting = 1,
            Connected = 2,
            Closing = 3,
            Closed = 4,
            Failed = 5,
        }

        public enum ErrorCode : int
        {
            None = 0,
            Cancelled = 1,
            Timeout = 2,
            Protocol = 3,
            ClosedByPeer = 4,
            Refused = 5,
            Invalid = 6,
            Unspecified = 9999,
        }

        /// <summary>
        /// Listen shares the value of Disabled and Connect that of Enabled, so every check against
        /// Disabled also matches Listen.
        /// </summary>
        public enum RetryMode : int
        {
            Disabled = 0,
            Enabled = 1,
            Listen = Disabled,
            Connect = Enabled,
        }
    }
}

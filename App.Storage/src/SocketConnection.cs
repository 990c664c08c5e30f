/*
 * Runs a TCP link as a small state machine: each OnProcess call runs, under LockObject, the step
 * held in _action, and each step chooses the next one. In Connect mode CheckState leads to a
 * non-blocking connect, then a writability poll with a timeout. In Listen mode it binds a
 * listener, waits out a timer after a bind failure, and accepts one peer at a time. While a socket
 * is established, each CheckState pass reads available bytes into Context.Buffer after BufferStart
 * and calls TryOpen. Connect and Disconnect only set the permission flag and reset state; the
 * socket work happens later, inside OnProcess.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace App.Storage
{
    internal class SocketConnection : ConnectionBase
    {
        /// <summary>
        /// Interval of _retryTimer, used both as the wait for a pending connect and as the pause
        /// before a failed listen is retried.
        /// </summary>
        const int AcceptRetry = 5000;
        /// <summary>
        /// Set as the receive watch timeout in OnInitialize; when it expires between reads,
        /// partially received bytes are dropped.
        /// </summary>
        const int ConnRetry = 5000;
        
        /// <summary>
        /// Current step of the state machine; each step hands control back by assigning CheckState
        /// here, and OnProcess calls it once per pass.
        /// </summary>
        Action _action;
        NativeResource _retryTimer;
        Socket _socket;
        Socket _listener;
        /// <summary>
        /// Set by Connect and cleared by Disconnect, and returned by IsConnected, so it means the
        /// link is wanted, not that a socket is open.
        /// </summary>
        bool _isPermitted;
        /// <summary>
        /// True only after a connect completes or a peer is accepted; Close clears it.
        /// </summary>
        bool _isEstablished;
        TimeoutWatch _receiveWatch;
        public SocketConnection(RetryMode mode) : base(mode)
        {
            waitTimeout = 1;
            _action = CheckState;
            _retryTimer = new NativeResource();
            _retryTimer.SetInterval(AcceptRetry);
            _receiveWatch = new TimeoutWatch();
            HostName = string.Empty;
            Port = 0;
        }
        public override bool IsConnected
        {
            get
            {
                return _isPermitted;
            }
        }
        /// <summary>
        /// Actual link state: a socket exists and has finished its connect or accept. It is read
        /// under LockObject so it agrees with the step running in OnProcess.
        /// </summary>
        public bool IsConnected2
        {
            get
            {
                lock(LockObject)
                    return _socket != null && _isEstablished;
            }
        }
        public string HostName{ get; set; }
        public int Port{ get; set; }
        
        protected override void OnInitialize()
        {
            _receiveWatch.SetTimeout(ConnRetry);
            base.OnInitialize();
        }
        protected override void OnCleanup()
        {
            Close();
            base.OnCleanup();
        }
        protected override void OnProcess()
        {
            if(_action != null)
            {
                lock(LockObject)
                    _action();
            }
            base.OnProcess();
        }
        void CheckState()
        {
            // In Listen mode a permitted link with no listener switches to StartListening;
            // otherwise pending peers are polled, though AcceptPending does nothing without a
            // listener.
            var mode = Options.RetryMode;
            if(mode == RetryMode.Listen)
            {
                if(IsConnected && _listener == null)
                    _action = StartListening;
                else
                    AcceptPending();
            }
            else if(mode == RetryMode.Connect && IsConnected && IsActive && !IsConnected2)
                _action = BeginConnect;
            if(IsConnected2)
                FlushSendBuffer();
        }
        void BeginConnect()
        {
            // An empty HostName keeps the machine in CheckState, which tries again on the next
            // pass.
            if(HostName.Length == 0)
            {
                _action = CheckState;
                return;
            }
            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            _socket.Blocking = false;
            bool started = true;
            try
            {
                WriteLog(string.Format(ConstantsHelper.GetString(12049), HostName, Port));
                _socket.Connect(HostName, Port);
            }
            catch(SocketException ex)
            {
                // On a non-blocking socket a connect still in progress surfaces as WouldBlock, so
                // only other errors count as failure.
                if(ex.SocketErrorCode != SocketError.WouldBlock)
                {
                    WriteLog(string.Format(ConstantsHelper.GetString(12081), ex.Message, ex.SocketErrorCode.ToString()));
                    started = false;
                }
            }
            catch(Exception ex)
            {
                WriteLog(string.Format(ConstantsHelper.GetString(12121), ex.Message));
                started = false;
            }
            if(!started)
            {
                Close();
                _action = CheckState;
                return;
            }
            // The timer bounds how long CompleteConnect waits for the connect to finish.
            _retryTimer.Start(-1);
            _action = CompleteConnect;
        }
        void CompleteConnect()
        {
            // A completed non-blocking connect shows the socket as writable; until then each pass
            // checks the timer instead.
            if(_socket.Poll(0, SelectMode.SelectWrite))
            {
                WriteLog(ConstantsHelper.GetString(12138));
                _isEstablished = true;
                _action = CheckState;
                return;
            }
            if(_retryTimer.IsElapsed())
            {
                WriteLog(ConstantsHelper.GetString(12156));
                _isEstablished = false;
                _retryTimer.Stop();
                // Close discards the half-open socket, so the next CheckState pass dials again
                // from scratch.
                Close();
                _action = CheckState;
            }
        }
        void StartListening()
        {
            if(HostName.Length == 0)
            {
                _action = CheckState;
                return;
            }
            try
            {
                _listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                try
                {
                    _listener.Blocking = false;
                    // HostName must be a literal IP address here; otherwise IPAddress.Parse
                    // throws, the outer catch handles it, and the retry wait follows.
                    var endPoint = new IPEndPoint(IPAddress.Parse(HostName), Port);
                    _listener.Bind(endPoint);
                    // With a backlog of one, only one waiting peer is queued.
                    _listener.Listen(1);
                    WriteLog(string.Format(ConstantsHelper.GetString(12146), HostName, Port));
                }
                catch(SocketException ex)
                {
                    WriteLog(string.Format(ConstantsHelper.GetString(12162), HostName, Port, ex.Message, ex.SocketErrorCode.ToString()));
                    _listener.Close();
                    _listener = null;
                }
            }
            catch(Exception ex)
            {
                WriteLog(string.Format(ConstantsHelper.GetString(12195), HostName, Port, ex.Message));
                if(_listener != null)
                    _listener.Close();
                _listener = null;
            }
            // A live listener goes back to CheckState, which polls it through AcceptPending on
            // each pass; a failed one waits out the timer first.
            if(_listener != null)
            {
                _action = CheckState;
                return;
            }
            _retryTimer.Start(-1);
            _action = WaitRetry;
        }
        void WaitRetry()
        {
            if(!_retryTimer.IsElapsed())
                return;
            _retryTimer.Stop();
            _action = CheckState;
        }
        void AcceptPending()
        {
            if(_listener == null)
                return;
            try
            {
                // A listening socket reads as readable when a peer is waiting, so Accept does not
                // block here.
                if(_listener.Poll(0, SelectMode.SelectRead))
                {
                    var client = _listener.Accept();
                    var address = ((IPEndPoint)client.RemoteEndPoint).Address.ToString();
                    // Close also closes the listener and resets BufferStart, so replacing a peer
                    // makes the next permitted CheckState pass bind the listener again through
                    // StartListening.
                    if(_socket != null)
                        Close();
                    _socket = client;
                    _isEstablished = true;
                    // Subclasses hear of the new peer only after it is stored as the current
                    // socket.
                    OnConnected(client);
                    WriteLog(string.Format(ConstantsHelper.GetString(12229), address));
                }
            }
            catch(SocketException ex)
            {
                WriteLog(string.Format(ConstantsHelper.GetString(12249), ex.Message, ex.SocketErrorCode.ToString()));
            }
            catch(Exception ex)
            {
                WriteLog(string.Format(ConstantsHelper.GetString(12262), ex.Message));
            }
        }
        protected virtual void OnConnected(Socket socket)
        {
        }
        /// <summary>
        /// Close runs before the flag is set, so any old socket is dropped and the next OnProcess
        /// pass starts a fresh connect or listen.
        /// </summary>
        public override void Connect()
        {
            lock(LockObject)
            {
                Close();
                _isPermitted = true;
            }
        }
        public override void Disconnect()
        {
            lock(LockObject)
            {
                _isEstablished = false;
                // State is cleared before Close, so the link reads as down even if closing throws;
                // such a failure is logged and rethrown as InvalidOperationException.
                Context.BufferStart = 0;
                _isPermitted = false;
                _action = CheckState;
                try
                {
                    Close();
                }
                catch
                {
                    WriteLog(ConstantsHelper.GetString(12272));
                    throw new InvalidOperationException(ConstantsHelper.GetString(8221));
                }
            }
        }
        /// <summary>
        /// Releases both the data socket and the listener and forgets buffered input;
        /// OnDisconnected and the log entry happen only when a data socket existed.
        /// </summary>
        public void Close()
        {
            if(_socket != null)
            {
                _socket.Close();
                _socket = null;
                OnDisconnected();
                WriteLog(ConstantsHelper.GetString(8233));
            }
            if(_listener != null)
            {
                _listener.Close();
                _listener = null;
            }
            _isEstablished = false;
            Context.BufferStart = 0;
        }
        protected virtual void OnDisconnected()
        {
        }
        /// <summary>
        /// Throws InvalidOperationException when no socket is open. On a send error the link is
        /// closed and the original exception is rethrown to the caller.
        /// </summary>
        public override void Send(byte[] data)
        {
            if(_socket == null)
                throw new InvalidOperationException(ConstantsHelper.GetString(8252));
            try
            {
                // Sends only if the socket is writable at this instant; otherwise the call returns
                // without sending. Send may take only part of the data, so the rest follows until
                // all of it is sent; a socket that cannot take more throws, which drops it below.
                if(_socket.Poll(0, SelectMode.SelectWrite))
                {
                    LogFrame(true, new ArraySegment<byte>(data));
                    for(int sent = 0; sent < data.Length; )
                        sent += _socket.Send(data, sent, data.Length - sent, SocketFlags.None);
                }
            }
            catch(SocketException ex)
            {
                WriteLog(string.Format(ConstantsHelper.GetString(8243), ex.Message, ex.SocketErrorCode));
                Close();
                throw;
            }
            catch(Exception ex)
            {
                WriteLog(string.Concat(ConstantsHelper.GetString(8286), ex.Message));
                Close();
                throw;
            }
        }
        protected void FlushSendBuffer()
        {
            if(!IsConnected2)
                return;
            // Free space after the bytes already held. With a 1024-byte buffer and BufferStart 1000, up
            // to 24 bytes are read. At BufferStart 1024 the held data is discarded and count becomes
            // 1024.
            int count = Context.Buffer.Length - Context.BufferStart;
            // A full buffer cannot take more bytes, so held data is dropped and reading restarts
            // at the front.
            if(count <= 0)
            {
                WriteLog(ConstantsHelper.GetString(8274));
                ResetBuffer();
                count = Context.Buffer.Length;
            }
            try
            {
                // A zero-wait poll keeps the pass from blocking when no data is waiting.
                if(!_socket.Poll(0, SelectMode.SelectRead))
                    return;
                // Bytes held longer than the receive watch allows are discarded before new ones
                // arrive, so a stale fragment does not run into the next message.
                if(_receiveWatch.IsExpired())
                {
                    ResetBuffer();
                    _receiveWatch.Reset();
                }
                // Reading after BufferStart lets a message split across reads build up in the buffer.
                int received = _socket.Receive(Context.Buffer, Context.BufferStart, count, SocketFlags.None);
                // A zero-byte read after a readable poll means the peer closed the connection, so
                // the link is closed.
                if(received > 0)
                {
                    // BufferStart is saved before it advances so the trace shows only the new bytes.
                    int offset = Context.BufferStart;
                    Context.BufferStart += received;
                    LogFrame(false, new ArraySegment<byte>(Context.Buffer, offset, received));
                    // TryOpen runs after every read that adds bytes, with BufferStart already
                    // advanced past them.
                    TryOpen();
                    _receiveWatch.Reset();
                }
                else if(received == 0)
                    Close();
            }
            catch(SocketException ex)
            {
                // WouldBlock means there is nothing to read yet. Any other error ends the link, so
                // the socket is closed as when the peer closes it.
                if(ex.SocketErrorCode != SocketError.WouldBlock)
                {
                    WriteLog(string.Format(ConstantsHelper.GetString(8290), ex.Message, ex.SocketErrorCode.ToString()));
                    Fail();
                    Close();
                }
            }
            catch(Exception ex)
            {
                WriteLog(string.Format(ConstantsHelper.GetString(8331), ex.Message));
                Fail();
                Close();
            }
        }
        /// <summary>
        /// Always throws NotSupportedException for this connection type.
        /// </summary>
        public override bool HasPendingWork()
        {
            throw new NotSupportedException();
        }
    }
}

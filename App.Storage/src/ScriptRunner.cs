using System.Threading;
using System.Collections.Generic;
using System;
using System.IO;

namespace App.Storage
{
    /// <summary>
    /// Drives a RemoteScriptHost from a background thread. Callers queue work items through
    /// Dispatch, and each OnProcess call handles at most one item, in FIFO order.
    /// </summary>
    internal class ScriptRunner : ThreadWorker
    {
        #region Constants

        /// <summary>
        /// Maximum number of queued work items.
        /// </summary>
        private const int MaxQueuedItems = 100;

        #endregion

        #region Protected fields

        /// <summary>
        /// Event is set when the start work item has been handled.
        /// </summary>
        protected ManualResetEvent startedEvent;

        protected ManualResetEvent finishedEvent;

        #endregion

        #region Private fields

        /// <summary>
        /// Object for synhronization purposes.
        /// </summary>
        private readonly object _queueLock = new object();

        /// <summary>
        /// Contains work items describing what should be done by a thread.
        /// </summary>
        private List<WorkItem> _messages;

        private ManualResetEvent _sendProcessingSignal;


        private RemoteScriptHost _body;

        /// <summary>
        /// Stores exception which was thrown during execution a background procedure.
        /// </summary>
        private Exception _executionException;

        #endregion

        #region Constructors

        /// <summary>
        /// The host compiles the text of the script file parent.ScriptName names, in a domain named
        /// after it.
        /// </summary>
        public ScriptRunner(IGridContainer parent)
        {
            workerThread = new Thread(Run);
            workerThread.IsBackground = true;
            startSignal = new ManualResetEvent(false);
            stopSignal = new ManualResetEvent(false);
            startedEvent = new ManualResetEvent(false);
            finishedEvent = new ManualResetEvent(false);
            waitTimeout = 1;
            _messages = new List<WorkItem>();
            _body = new RemoteScriptHost(parent);
            _body.ScriptName = File.ReadAllText(parent.ScriptName);
        }

        #endregion

        #region Properties

        public bool IsRunning
        {
            get { return _body.HasScript; }
        }

        /// <summary>
        /// Stores exception which was thrown during execution a background procedure.
        /// </summary>
        public Exception Error
        {
            get { return _executionException; }
            private set { _executionException = value; }
        }

        public bool IsHandled
        {
            get { return (Error != null); }
        }

        #endregion

        #region Lifetime

        /// <summary>
        /// Initialize is queued before startSignal is set, so it is already waiting in the queue
        /// when the signal is raised.
        /// </summary>
        protected override void OnInitialize()
        {
            var message = new WorkItem();
            message.Action = WorkItem.WorkAction.Initialize;
            Dispatch(message);
            startSignal.Set();
        }

        protected override void OnCleanup()
        {
        }

        public override void Stop()
        {
            // The thread ends first, so no work item runs while the script domain is unloaded.
            base.Stop();
            // Copied to a local so the null check and the calls act on the same reference.
            RemoteScriptHost host = _body;
            if (host != null)
            {
                host.OnStopped();
                host.Disconnect();
            }
            GC.SuppressFinalize(this);
        }
        #endregion

        #region General methods

        public void RequestStart()
        {
            var message = new WorkItem();
            message.Action = WorkItem.WorkAction.Start;
            Dispatch(message);
        }

        public void WaitStarted()
        {
            // Blocks with no timeout. It returns even if Initialize failed, because startedEvent
            // is set in a finally block.
            startedEvent.WaitOne(-1);
        }

        public void WaitFinished()
        {
            finishedEvent.WaitOne(-1);
        }

        #endregion

        #region Worker methods

        protected override void OnProcess()
        {
            try
            {
                WorkItem message = null;

                // A pass takes one item, so resources are polled only while the queue is empty;
                // queuing one item per elapsed resource on every pass would fill the queue and make
                // Dispatch throw. A timer stays signaled until it is polled, so none is skipped.
                bool idle = _messages.Count == 0;
                foreach (int id in _body.Resources.Keys)
                {
                    if (idle && _body.Resources[id].IsElapsed())
                    {
                        var item = new WorkItem();
                        item.Action = WorkItem.WorkAction.Process;
                        item.Results.Add(id);
                        Dispatch(item);
                    }
                }

                // Only the head item is removed, so queued Process items wait behind earlier
                // requests.
                lock (_queueLock)
                {
                    if (_messages.Count > 0)
                    {
                        message = _messages[0];
                        _messages.RemoveAt(0);
                    }
                }

                if (message == null)
                    return;

                switch (message.Action)
                {
                    case WorkItem.WorkAction.Initialize:
                        try
                        {
                            _body.Connect();
                        }
                        finally
                        {
                            startedEvent.Set();
                        }

                        if (_body.HasScript)
                            _body.OnStarted();
                        break;

                    case WorkItem.WorkAction.Start:
                        // Each resource is released before Clear drops it, and before the host is
                        // reset and started again.
                        foreach (int id in _body.Resources.Keys)
                            _body.Resources[id].Stop();

                        _body.Resources.Clear();
                        _body.OnStopped();
                        _body.OnStarted();
                        break;

                    case WorkItem.WorkAction.Process:
                    {
                        if (message.Results.Count < 1)
                            ReportError("Missing work item argument.");

                        int id = (int)message.Results[0];
                        _body.OnTagChanged(id);
                        break;
                    }

                    case WorkItem.WorkAction.Notify:
                    {
                        if (message.Results.Count < 2)
                            ReportError("Missing notify arguments.");

                        int code = (int)message.Results[0];
                        object data = message.Results[1];
                        _body.OnTagValueChanged(code, data);
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // Only the first exception is kept and reported. Later ones are swallowed.
                if (Error == null)
                {
                    Error = e;
                    ReportError(e.Message);
                }
            }
        }

        #endregion

        #region Queue methods

        private void ReportError(string message)
        {
            _body.NotifyWarning(message);
        }

        public void Dispatch(WorkItem item)
        {
            lock (_queueLock)
            {
                // Priority is always overwritten, so the queue is plain FIFO whatever the caller
                // set.
                item.Priority = WorkItem.WorkPriority.Normal;

                // With 100 items queued, the next Dispatch throws instead of waiting.
                if (_messages.Count >= MaxQueuedItems)
                    throw new InvalidOperationException("The work queue is full.");

                // Reset so the item reads as pending again, even if it was queued before.
                item.Done.Reset();
                _messages.Add(item);
            }
        }

        #endregion
    }
}

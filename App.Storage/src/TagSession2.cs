using System;
using System.Collections.Generic;
using System.Threading;
using PlcComm;
using SwPlcComSdk;

namespace App.Storage
{
    /// <summary>
    /// The session with the PLC driver. On its own thread it registers the tag list, publishes the
    /// shared table under the definition's name, carries out the queued messages and refreshes the
    /// table every monitor interval. Its notices are posted to the owner as NotifyMessage2.
    /// </summary>
    internal class TagSession2 : ThreadWorker
    {
        private TagDefinition definition;
        private TagRepository repository;
        private NotifyContext context;
        private SwPlcDriver driver;
        private Queue<MessageDispatcher> messages;
        private bool isOnline;

        public TagSession2(TagDefinition definition, TagRepository repository, NotifyContext context)
        {
            this.definition = definition;
            this.repository = repository;
            this.context = context;
            this.driver = new SwPlcDriver();
            this.messages = new Queue<MessageDispatcher>();
            this.workerThread = new Thread(Run);
            this.workerThread.IsBackground = true;
            this.startSignal = new ManualResetEvent(false);
            this.stopSignal = new ManualResetEvent(false);
            this.waitTimeout = Math.Max(repository.Context.Settings.MonitorInterval, 1);
        }

        /// <summary>
        /// Why the session could not start; null while it runs.
        /// </summary>
        public Exception Error { get; private set; }

        public bool HasError
        {
            get { return this.Error != null; }
        }

        public bool IsConnected
        {
            get { return this.driver.IsConnected; }
        }

        /// <summary>
        /// Queues the message; the session thread carries it out and then sets its Completed.
        /// </summary>
        public void Send(MessageDispatcher message)
        {
            message.State = MessageDispatcher.MessageState.Starting;
            lock (this.messages)
            {
                this.messages.Enqueue(message);
            }
        }

        protected override void OnInitialize()
        {
            try
            {
                foreach (SwPlcTag tag in this.repository.ToPlcTags())
                {
                    PlcErrors.ThrowIfError(this.driver.AddTag(tag.TagId, tag.Device, tag.Address, (SwPlcDataType)tag.DataType, tag.Count, tag.Monitor != 0));
                }
                PlcErrors.ThrowIfError(this.driver.Open(this.definition.Name));
                this.isOnline = true;
            }
            catch (Exception ex)
            {
                // The session ends at once; Wait returns and the owner reads Error.
                this.Error = ex;
                this.stopSignal.Set();
            }
            this.startSignal.Set();
        }

        protected override void OnProcess()
        {
            MessageDispatcher message;
            while ((message = this.Next()) != null)
            {
                this.Carry(message);
            }

            // A PLC that stops answering is reported once, when it is lost.
            SwPlcCode code = this.driver.Refresh();
            if (code != SwPlcCode.OK && this.isOnline)
            {
                this.Notify(PlcCommNotifyCode.Disconnected, new PlcException(code).Message);
            }
            this.isOnline = code == SwPlcCode.OK;
        }

        protected override void OnCleanup()
        {
            // Messages still queued fail, so no sender waits for them.
            MessageDispatcher message;
            while ((message = this.Next()) != null)
            {
                message.State = MessageDispatcher.MessageState.Faulted;
                message.Completed.Set();
            }
            this.driver.Dispose();
        }

        private MessageDispatcher Next()
        {
            lock (this.messages)
            {
                return this.messages.Count > 0 ? this.messages.Dequeue() : null;
            }
        }

        /// <summary>
        /// Add(id, value) queues its item as AccessMode.Write (the value is written to the PLC),
        /// Add(id) as AccessMode.Read (the PLC's value is read into the item).
        /// </summary>
        private void Carry(MessageDispatcher message)
        {
            message.State = MessageDispatcher.MessageState.Running;
            try
            {
                foreach (TagRecord item in message.Results)
                {
                    if (item.ValueKind == TagRecord.AccessMode.Write)
                    {
                        PlcErrors.ThrowIfError(this.driver.Write(item.TagId, item.Value));
                    }
                    else
                    {
                        object value;
                        PlcErrors.ThrowIfError(this.driver.Read(item.TagId, out value));
                        item.Value = value;
                    }
                }
                message.State = MessageDispatcher.MessageState.Done;
            }
            catch (PlcException ex)
            {
                message.State = MessageDispatcher.MessageState.Faulted;
                this.Notify(PlcCommNotifyCode.Error, ex.Message);
            }
            message.Completed.Set();
        }

        private void Notify(PlcCommNotifyCode code, object argument)
        {
            if (this.context.Context == null)
                return;

            NotifyMessage2 message = new NotifyMessage2();
            message.Session = this;
            message.NotifyCode = code;
            message.Arg1 = argument;
            this.context.Context.Post(this.context.Callback, message);
        }
    }
}

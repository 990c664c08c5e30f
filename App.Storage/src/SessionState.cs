using System;
using System.Collections.Generic;

namespace App.Storage
{
    /// <summary>
    /// What EntryCache keeps per loaded key: the licence or the error, and the records of what was
    /// read from its limits, features and modules.
    /// </summary>
    internal sealed class SessionState
    {
        public License3 License { get; set; }

        public Exception Error { get; set; }

        public IDictionary<KeyPair, TimedRecord> Limits { get; } = new Dictionary<KeyPair, TimedRecord>();

        public IDictionary<KeyPair, TimedRecord> Features { get; } = new Dictionary<KeyPair, TimedRecord>();

        public IDictionary<KeyPair, TimedRecord> Modules { get; } = new Dictionary<KeyPair, TimedRecord>();
    }
}

/*
 * Keeps one SessionState per string key and records notifications against it. AddEntry or AddError
 * must register a key first, storing either a license or an error. HandleNotification then routes
 * each notification by its runtime type into the Modules, Features or Limits map of that key's
 * state, where each string pair gets a TimedRecord that is touched on every hit. Every member that
 * reads or writes the states dictionary, including the Record methods and EntryValues, locks on
 * syncRoot.
 */
using NorneZo.Scripting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace App.Storage
{
    internal sealed class EntryCache : LicenseLoader, Entry
    {
        public EntryCache()
        {
            this.syncRoot = new object();
            this.states = new Dictionary<string, SessionState>();
        }

        public IEnumerable<SessionState> EntryValues
        {
            get
            {
                lock (this.syncRoot)
                {
                    // ToArray copies the values while the lock is held, so callers enumerate a
                    // snapshot that later additions cannot change underneath them.
                    return this.states.Values.ToArray<SessionState>();
                }
            }
        }

        public void AddEntry(string key, License3 item)
        {
            if (item == null)
            {
                return;
            }
            lock (this.syncRoot)
            {
                // The first registration for a key wins. A later AddEntry or AddError for the same
                // key is ignored, so an existing license or error is never replaced.
                if (this.states.ContainsKey(key))
                {
                    return;
                }
                SessionState state = new SessionState();
                this.states.Add(key, state);
                state.License = item;
            }
        }

        public void AddError(string key, Exception error)
        {
            if (error == null)
            {
                return;
            }
            lock (this.syncRoot)
            {
                if (this.states.ContainsKey(key))
                {
                    return;
                }
                SessionState state = new SessionState();
                this.states.Add(key, state);
                state.Error = error;
            }
        }

        public void HandleNotification(ChangeArgs notification, params object[] args)
        {
            // Any args array whose length differs from ResourceTables.GetIntAt(14) is dropped
            // silently. The casts below throw InvalidCastException if those slots hold non-string
            // values.
            if (args.Length != ResourceTables.GetIntAt(14))
            {
                return;
            }
            string first = (string)args[0];
            string second = (string)args[1];
            // args[0] and args[1] become the pair. The session key is read from the index given by
            // ResourceTables.GetIntAt(4).
            string key = (string)args[ResourceTables.GetIntAt(4)];
            // The first matching type check wins: Folder goes to Modules, Document to Features,
            // Observable to Limits, and any other type is ignored.
            if ((object)notification is Folder)
            {
                this.RecordFolder(key, first, second);
                return;
            }
            if ((object)notification is Document)
            {
                this.RecordDocument(key, first, second);
                return;
            }
            if ((object)notification is Observable)
            {
                this.RecordObservable(key, first, second);
            }
        }

        private void RecordFolder(string key, string first, string second)
        {
            lock (this.syncRoot)
            {
                // A null key or a key never registered makes this a no-op, so notifications
                // arriving before AddEntry or AddError are lost.
                SessionState state = this.FindState(key);
                if (state == null)
                {
                    return;
                }
                KeyPair pair = new KeyPair(first, second);
                TimedRecord record = default(TimedRecord);
                // A record is created on the first sight of a pair and stored under it. Touch then
                // runs on every notification, including that first one.
                if (!state.Modules.TryGetValue(pair, out record))
                {
                    record = new TimedRecord(pair.First, pair.Second);
                    state.Modules[pair] = record;
                }
                record.Touch();
            }
        }

        private void RecordDocument(string key, string first, string second)
        {
            lock (this.syncRoot)
            {
                SessionState state = this.FindState(key);
                if (state == null)
                {
                    return;
                }
                KeyPair pair = new KeyPair(first, second);
                TimedRecord record = default(TimedRecord);
                if (!state.Features.TryGetValue(pair, out record))
                {
                    record = new TimedRecord(pair.First, pair.Second);
                    state.Features[pair] = record;
                }
                record.Touch();
            }
        }

        private void RecordObservable(string key, string first, string second)
        {
            lock (this.syncRoot)
            {
                SessionState state = this.FindState(key);
                if (state == null)
                {
                    return;
                }
                KeyPair pair = new KeyPair(first, second);
                TimedRecord record = default(TimedRecord);
                if (!state.Limits.TryGetValue(pair, out record))
                {
                    record = new TimedRecord(pair.First, pair.Second);
                    state.Limits[pair] = record;
                }
                record.Touch();
            }
        }

        private SessionState FindState(string key)
        {
            // The guard is needed because Dictionary.TryGetValue throws ArgumentNullException for
            // a null key.
            if (key == null)
            {
                return null;
            }
            SessionState state;
            if (this.states.TryGetValue(key, out state))
            {
                return state;
            }
            return null;
        }

        public string ComputeHash(string text)
        {
            // Null and empty input both return an empty string rather than a hash.
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            Hash128Hasher hasher = new Hash128Hasher(0);
            hasher.ComputeHash(Encoding.UTF8.GetBytes(text), 0, text.Length);
            // BitConverter gives hyphenated uppercase hex, so bytes 0A FF become "0A-FF" and then
            // "0AFF" once the hyphens are removed.
            return BitConverter.ToString(hasher.ToByteArray).Replace("-", string.Empty);
        }

        private object syncRoot;

        private Dictionary<string, SessionState> states;
    }
}

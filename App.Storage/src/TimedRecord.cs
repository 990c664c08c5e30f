using System;

namespace App.Storage
{
    /// <summary>
    /// How often and when a pair of names was read from a licence item. The counts live in a
    /// shared holder, so a copy of the record taken from a dictionary still counts for it.
    /// </summary>
    internal struct TimedRecord
    {
        private sealed class Counts
        {
            internal int Count;
            internal DateTime FirstUsed;
            internal DateTime LastUsed;
        }

        private readonly Counts counts;

        public string First { get; }

        public string Second { get; }

        public int Count { get { return counts.Count; } }

        public DateTime FirstUsed { get { return counts.FirstUsed; } }

        public DateTime LastUsed { get { return counts.LastUsed; } }

        public TimedRecord(string first, string second)
        {
            First = first;
            Second = second;
            counts = new Counts();
        }

        /// <summary>
        /// Counts one more use now; the first use also sets FirstUsed.
        /// </summary>
        public void Touch()
        {
            DateTime now = DateTime.Now;
            if (counts.Count++ == 0)
            {
                counts.FirstUsed = now;
            }
            counts.LastUsed = now;
        }
    }
}

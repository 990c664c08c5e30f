/*
 * Tracks elapsed time and reports when a delay in seconds has passed.
 */
using System.Diagnostics;

namespace App.Storage
{
    class TimeoutWatch
    {
        private long delay;
        Stopwatch sw = Stopwatch.StartNew();
        public void SetTimeout(long delaysecond)
        {
            delay = delaysecond;
            this.sw.Reset();
            this.sw.Start();
        }
        public void Reset() { this.sw.Restart(); }
        public void Start() { this.sw.Start(); }
        public void Stop() { this.sw.Stop(); }
        public bool IsRunning() { return this.sw.IsRunning; }
        /// <summary>
        /// The delay starts at 0, so this is true before any SetTimeout; after SetTimeout(5) it
        /// turns true at 5.0 s.
        /// </summary>
        public bool IsExpired()
        {
            bool expired = false;
            if (this.sw.Elapsed.TotalSeconds >= this.delay) expired = true;
            return expired;
        }
    }
}

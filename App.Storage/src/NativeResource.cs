/*
 * Drives a kernel waitable timer. The constructor creates an unnamed timer, Start arms it with a
 * period, Stop cancels it, and IsElapsed tests the handle without waiting. The isActive flag keeps
 * IsElapsed false and makes Stop do nothing while the timer is not armed.
 */
namespace App.Storage
{
    using NorneZo;
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// Wraps a Win32 waitable timer that repeats every interval. Callers poll it with IsElapsed
    /// rather than blocking on it.
    /// </summary>
    internal class NativeResource
    {
        private bool isActive = false;
        private int interval;
        private IntPtr timerHandle;

        public NativeResource()
        {
            this.timerHandle = IntPtr.Zero;
            // bManualReset false makes this an auto-reset timer, so a successful wait clears the
            // signal and each period reports elapsed once.
            this.timerHandle = CreateWaitableTimer(IntPtr.Zero, false, null);
        }

        /// <summary>
        /// Only stores the period. A running timer keeps its old period until Start or Reset is
        /// called.
        /// </summary>
        public void SetInterval(int length)
        {
            this.interval = length;
        }

        public void Start(int period = -1)
        {
            // -1 means use the stored interval; an explicit period arms the timer without changing
            // that stored value.
            int milliseconds = (period != -1) ? period : this.interval;
            // Cancelling first keeps a running timer from continuing on its old schedule.
            this.Stop();
            // SetWaitableTimer reads the due time in 100-nanosecond units, where negative values
            // count from now, so the milliseconds are scaled by a table value. Casting to long
            // before multiplying keeps the product from overflowing int.
            long dueTime = (long) ResourceTables.GetIntAt(24) * (long) milliseconds;
            SetWaitableTimer(this.timerHandle, ref dueTime, milliseconds, IntPtr.Zero, IntPtr.Zero, false);
            this.isActive = true;
        }

        public void Stop()
        {
            if (this.isActive)
            {
                CancelWaitableTimer(this.timerHandle);
                this.isActive = false;
            }
        }

        public void Reset()
        {
            this.Stop();
            // Start(-1) rearms with the stored interval, so a value set through SetInterval takes
            // effect here.
            this.Start(-1);
        }

        public bool IsElapsed()
        {
            if (!this.isActive)
            {
                return false;
            }
            // A zero timeout returns at once. Only WAIT_OBJECT_0, which is 0, counts as elapsed,
            // so a timeout or a failure reads as false.
            return (WaitForSingleObject(this.timerHandle, 0u) == 0u);
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr CreateWaitableTimer(IntPtr lpTimerAttributes, bool bManualReset, string lpTimerName);

        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool SetWaitableTimer(IntPtr hTimer, ref long pDueTime, int lPeriod, IntPtr pfnCompletionRoutine, IntPtr lpArgToCompletionRoutine, bool fResume);

        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool CancelWaitableTimer(IntPtr hTimer);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern uint WaitForSingleObject(IntPtr hHandle, uint dwMilliseconds);
    }
}

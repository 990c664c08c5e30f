/*
 * Holds one queued request for the script runner: the action to take, a priority, a positional
 * argument list and an event that signals completion.
 */
using System.Collections.Generic;
using System.Threading;

namespace App.Storage
{
    /// <summary>
    /// Work item queued for the script runner.
    /// </summary>
    internal class WorkItem
    {
        #region Properties

        public WorkAction Action { get; set; }

        public WorkPriority Priority { get; set; }

        /// <summary>
        /// The list can be filled but never replaced from outside the class.
        /// </summary>
        public List<object> Results { get; private set; }

        public ManualResetEvent Done { get; private set; }

        #endregion

        #region Constructors

        public WorkItem()
        {
            Results = new List<object>();
            // The event starts unsignaled, so anything waiting on it blocks until it is set.
            Done = new ManualResetEvent(false);
        }

        #endregion

        #region Nested types

        public enum WorkPriority
        {
            Low = 0,

            Normal = 1,

            High = 2,

            Critical = 3
        }

        public enum WorkAction
        {
            Initialize = 0,

            Start = 1,

            Process = 2,

            Notify = 3
        }

        #endregion
    }
}

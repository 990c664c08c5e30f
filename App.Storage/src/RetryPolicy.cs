using System;

namespace App.Storage
{
    /// <summary>
    /// Limit holding the time offset a licence allows (BuilderExtensions.SetTimeOffset).
    /// </summary>
    internal sealed class RetryPolicy : Observable
    {
        public override string Name
        {
            get { return nameof(RetryPolicy); }
        }

        public TimeSpan? Offset { get; set; }
    }
}

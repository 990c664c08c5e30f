using System;

namespace App.Storage
{
    /// <summary>
    /// An error report: the exception with the profile the handler filled in.
    /// </summary>
    internal sealed class ProbeFailure
    {
        public ProbeFailure(Exception error, UserProfile profile)
        {
            Error = error;
            Profile = profile;
        }

        public Exception Error { get; private set; }

        public UserProfile Profile { get; private set; }

        public override string ToString()
        {
            return (Profile.Label ?? string.Empty) + Environment.NewLine + Error;
        }
    }
}

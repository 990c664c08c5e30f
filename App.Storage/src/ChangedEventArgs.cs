using System;

namespace App.Storage
{
    /// <summary>
    /// Asks the handlers of a Changed/Signed/Updated event for the key of the given name; a handler
    /// answers through Result.
    /// </summary>
    internal sealed class ChangedEventArgs : EventArgs
    {
        public ChangedEventArgs(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public AsymmetricKey Result { get; set; }
    }
}

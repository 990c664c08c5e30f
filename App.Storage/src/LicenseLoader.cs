using System;
using System.Collections.Generic;

namespace App.Storage
{
    /// <summary>
    /// Records which licences were loaded (or failed) under which key and what was read from them;
    /// EntryCache is the one kept in ServiceCache.
    /// </summary>
    internal interface LicenseLoader : Entry
    {
        IEnumerable<SessionState> EntryValues { get; }

        void AddEntry(string key, License3 item);

        void AddError(string key, Exception error);

        string ComputeHash(string text);
    }
}

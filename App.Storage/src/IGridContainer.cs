using System.Collections;

namespace App.Storage
{
    /// <summary>
    /// What a script host needs from the control that owns it: the script, the tags it sees, the
    /// PLC session its reads and writes go through, and where its messages are shown. The owner
    /// must be a Control, because the host posts its messages through Invoke.
    /// </summary>
    internal interface IGridContainer
    {
        string ScriptName { get; }

        IEnumerable Tags { get; }

        TagSession2 Session { get; }

        void __NotifyScript(ScriptMessage message);
    }

    internal delegate void NotifyScriptDelegate(ScriptMessage message);
}

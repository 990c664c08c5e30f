namespace NorneZo.Scripting
{
    /// <summary>
    /// Kind of a message a script host sends to its owner.
    /// </summary>
    internal enum ScriptNotifyCode
    {
        Message,

        Warning
    }
}

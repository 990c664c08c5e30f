/*
 * Plain data record that pairs a script host with a notify code and its values.
 */
using NorneZo.Scripting;

namespace App.Storage
{
    internal class ScriptMessage
    {
        public RemoteScriptHost Script;

        public ScriptNotifyCode NotifyCode;

        public object Data;

        public object Argument;
    }
}

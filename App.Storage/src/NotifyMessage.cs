/*
 * Carries a session tag, notify code, sender and argument together as one message.
 */
namespace App.Storage
{
    class NotifyMessage
    {
        public TagSession Tag;
        public NorneZo.SwCom.SwComNotifyCode Code;
        public object Sender;
        public object Argument;
    }
}

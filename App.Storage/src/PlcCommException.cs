/*
 * Defines an exception that carries a PLC communication error code and an optional detail format
 * string with arguments, plus a per-code message table filled once by the static constructor. It
 * also defines two field holders: one for a notification (session, code, two arguments) and one
 * pairing a SynchronizationContext with the callback to post to it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
namespace App.Storage
{
    class PlcCommException : Exception
    {
        public static readonly SortedDictionary<PlcComm.PlcCommErrorCode, string> ErrorMessages;
        public readonly PlcComm.PlcCommErrorCode ErrorCode;
        private string detailFormat;
        private object[] detailArgs;
        public PlcCommException(PlcComm.PlcCommErrorCode errorCode) : this(errorCode, string.Empty, null) { }
        /// <summary>
        /// Passes null arguments, so the detail is later appended as-is and any braces in it are
        /// left unformatted.
        /// </summary>
        public PlcCommException(PlcComm.PlcCommErrorCode errorCode, string detail) : this(errorCode, detail, null) { }
        public PlcCommException(PlcComm.PlcCommErrorCode errorCode, string detail, params object[] args)
        {
            ErrorCode = errorCode;
            detailFormat = detail;
            detailArgs = args;
        }
        public string Description { get { return ToString(); } }
        public static string GetErrorMessage(PlcComm.PlcCommErrorCode errorCode)
        {
            // A code missing from the table yields an empty string rather than throwing.
            return ErrorMessages.ContainsKey(errorCode) ? ErrorMessages[errorCode] : string.Empty;
        }
        public string GetFullMessage()
        {
            // The base text comes from PlcComm's own lookup, not from the ErrorMessages table.
            string text = PlcComm.PlcComm.GetErrorText(ErrorCode);
            // Detail is appended only when non-empty; for example, detail "slot {0}" with args {3}
            // appends "\n(slot 3)".
            text += detailFormat.Length > 0 ? (detailArgs != null ? string.Format("\n({0})", string.Format(detailFormat, detailArgs)) : string.Format("\n({0})", detailFormat)) : string.Empty;
            return text;
        }
        /// <summary>
        /// Runs before the class is first used, so GetErrorMessage always sees the filled table.
        /// </summary>
        static PlcCommException()
        {
            var messages = new SortedDictionary<PlcComm.PlcCommErrorCode, string>();
            messages[PlcComm.PlcCommErrorCode.None] = string.Empty;
            messages[PlcComm.PlcCommErrorCode.Unknown] = "呼び出しに失敗しました";
            messages[PlcComm.PlcCommErrorCode.InvalidParamsOrAddress] = "アドレスか指定値が不正です";
            messages[PlcComm.PlcCommErrorCode.DeviceWriteProtected] = "指定機器でアクセスするには権限が足りません";
            ErrorMessages = messages;
        }
    }
    class NotifyMessage2
    {
        public TagSession2 Session;
        public PlcComm.PlcCommNotifyCode NotifyCode;
        public object Arg1;
        public object Arg2;
    }
    class NotifyContext
    {
        public SynchronizationContext Context;
        public SendOrPostCallback Callback;
        public NotifyContext(SynchronizationContext context, SendOrPostCallback callback)
        {
            Context = context;
            Callback = callback;
        }
    }
}

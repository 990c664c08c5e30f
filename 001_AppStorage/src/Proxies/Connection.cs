using System;
using System.Globalization;
using System.Text;
using System.Threading;
using NorneZo.SwCom;

namespace App.Storage
{
	// Timers of a connection
	internal static class TimerScheduler { internal static void psc(TimeoutWatch watch, int delay) { watch.SetTimeout(delay); } }
	internal static class SocketReleaser { internal static void psg(TimeoutWatch watch) { watch.Stop(); } }
	internal static class SocketCloser { internal static void ptk(TimeoutWatch watch) { watch.Stop(); } }
	internal static class ConnectionChecker { internal static bool pve(TimeoutWatch watch) { return watch.IsRunning(); } }
	internal static class HandleStatusChecker { internal static bool pvg(TimeoutWatch watch) { return watch.IsExpired(); } }

	// Signals and queued messages
	internal static class ResourceCleaner
	{
		internal static void oqh(ManualResetEvent signal) { signal.Set(); }

		internal static void Release(ManualResetEvent signal) { signal.Set(); }
	}
	internal static class HandleDisposer { internal static void orf(ManualResetEvent signal) { signal.Reset(); } }
	internal static class MessageFlagSetter { internal static void psu(ChannelBuffer message, ChannelBuffer.ChannelState state) { message.State = state; } }
	internal static class MessageHandleProvider { internal static ManualResetEvent psw(ChannelBuffer message) { return message.Signal; } }
	internal static class MessageInfoReader { internal static byte[] pvo(ChannelBuffer message) { return message.ToArray(); } }
	internal static class MessageFactory { internal static ChannelBuffer Create(bool isBlocking) { return new ChannelBuffer(isBlocking); } }
	internal static class ConnectionNotifier { internal static void Notify(TagSession session) { session.Notify(SwComNotifyCode.Info, "A message was received."); } }

	// The editor's live value cells
	internal static class atl { internal static void ppw(MessageDispatcher message, int tagId, object value) { message.Add(tagId, value); } }
	internal static class atp { internal static void pqe(TagSession2 session, MessageDispatcher message) { session.Send(message); } }
	internal static class PlcCodeCaster { internal static int tjs(TagTable table, int tagId) { return table.ReadOffset(tagId); } }

	// Log and texts
	internal static class ErrorReporter
	{
		internal static void pto(ConnectionBase connection, string message) { connection.WriteLog(message); }

		internal static void Report(ConnectionBase connection, string message) { connection.WriteLog(message); }
	}
	internal static class ProcessInfo { internal static IFormatProvider pfm() { return CultureInfo.CurrentCulture; } }
	internal static class EncodingProvider { internal static Encoding pkk() { return Encoding.UTF8; } }
	internal static class Composer { internal static string Format(string format, object arg0, object arg1) { return string.Format(format, arg0, arg1); } }
	internal static class ArrayFormatter { internal static string Format(string format, object[] args) { return string.Format(format, args); } }
	internal static class StringTable
	{
		internal static string ConnectedFormat() { return "Connected to {0}."; }

		internal static string DisconnectedMessage() { return "Disconnected."; }
	}

	internal static partial class ExceptionFactory
	{
		internal static ConnectionBase.ConnectionException Create(ConnectionBase.ErrorCode code) { return new ConnectionBase.ConnectionException(code); }

		internal static ConnectionBase.ConnectionException Create(ConnectionBase.ErrorCode code, string message) { return new ConnectionBase.ConnectionException(code, message); }
	}
}

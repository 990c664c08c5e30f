/*
 * Gives a script a set of PLC, timer and log calls that only forward to replaceable delegates, and
 * it can be used across application domains because it derives from MarshalByRefObject. Each
 * delegate field starts as a no-op, and each read or write default returns false, so a script
 * whose delegates were never set simply sees every PLC access fail. InvokeSetFieldValue replaces
 * these fields by their private name, and InvokeMethod runs methods by name. Every public call
 * goes through one shared lock.
 */
using System;
using System.Reflection;
using System.Security.Permissions;

namespace NorneZo.Scripting
{
    /// <summary>
    /// PLCスクリプトの基底クラス
    /// </summary>
    public class PlcScriptBase : MarshalByRefObject
    {
        // 排他ロックオブジェクト
        private object lockobj = new object();

        // SetTimerデリゲート
        private Action<int, int> SetTimerAction = (timerId, interval) => { };

        // KillTimerデリゲート
        private Action<int> KillTimerAction = (timerId) => { };

        // PlcReadデリゲート
        private Func<PlcData, bool> PlcReadFunc = (data) => { return false; };

        // PlcMultiReadデリゲート
        private Func<PlcData[], bool> PlcMultiReadFunc = (data) => { return false; };

        // PlcWriteデリゲート
        private Func<PlcData, bool> PlcWriteFunc = (data) => { return false; };

        // PlcMultiWriteデリゲート
        private Func<PlcData[], bool> PlcMultiWriteFunc = (data) => { return false; };

        // Logデリゲート
        private Action<string> LogAction = (message) => { };

        // FormatLogデリゲート
        private Action<string, object[]> FormatLogAction = (format, args) => { };

        // PLCタグ項目
        public TagItem[] PlcTagItems { get; private set; }

        /// <summary>
        /// フィールド値設定
        /// </summary>
        /// <param name="name">フィールド名</param>
        /// <param name="arg">設定値</param>
        private void InvokeSetFieldValue(string name, object arg)
        {
            // The lookup uses typeof(PlcScriptBase) rather than GetType(), because reflection on a
            // derived script type does not return private fields declared in a base class. An
            // unknown name makes GetField return null and SetValue throw. A delegate of the wrong
            // type, such as an Action<int> given for "PlcReadFunc", makes SetValue throw
            // ArgumentException.
            typeof(PlcScriptBase).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this, arg);
        }

        /// <summary>
        /// メソッド呼び出し
        /// </summary>
        /// <param name="name">メソッド名</param>
        /// <param name="args">引数</param>
        /// <returns>メソッドの実行結果</returns>
        private object InvokeMethod(string name, params object[] args)
        {
            // The lookup uses the runtime type, so members declared by the derived script are
            // found. An overloaded name such as OutputLog makes GetMethod throw
            // AmbiguousMatchException.
            var mi = GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // When no method matches, mi is null and the call returns null without invoking
            // anything.
            return mi?.Invoke(this, args);
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="plcTagItems">PLCタグ項目</param>
        private void InitializePlcScriptBase(TagItem[] plcTagItems)
        {
            // 引数設定
            this.PlcTagItems = plcTagItems;
        }

        /// <summary>
        /// SetTimer
        /// </summary>
        /// <param name="timerId">タイマID</param>
        /// <param name="interval">周期</param>
        public void SetTimer(int timerId, int interval)
        {
            // All public methods lock the same object, so timer, PLC and log delegates never run
            // concurrently on one instance. A delegate that blocks here holds up every other call.
            lock (lockobj)
            {
                SetTimerAction?.Invoke(timerId, interval);
            }
        }

        /// <summary>
        /// KillTimer
        /// </summary>
        /// <param name="timerId">タイマID</param>
        public void KillTimer(int timerId)
        {
            lock (lockobj)
            {
                KillTimerAction?.Invoke(timerId);
            }
        }

        /// <summary>
        /// PlcRead
        /// </summary>
        /// <param name="data">PLCデータ</param>
        /// <returns>true：読み込み成功, false：読み込み失敗</returns>
        public bool PlcRead(PlcData data)
        {
            lock (lockobj)
            {
                // A field set to null through InvokeSetFieldValue is reported as a failed read
                // instead of throwing.
                if(PlcReadFunc == null)
                {
                    return false;
                }

                // The delegate's own result is returned unchanged, still under the lock.
                return PlcReadFunc(data);
            }
        }

        /// <summary>
        /// PlcMultiRead
        /// </summary>
        /// <param name="data">PLCデータ</param>
        /// <returns>true：読み込み成功, false：読み込み失敗</returns>
        public bool PlcMultiRead(PlcData[] data)
        {
            lock (lockobj)
            {
                if (PlcMultiReadFunc == null)
                {
                    return false;
                }

                return PlcMultiReadFunc(data);
            }
        }

        /// <summary>
        /// PlcWrite
        /// </summary>
        /// <param name="data">PLCデータ</param>
        /// <returns>true：書き込み成功, false：書き込み失敗</returns>
        public bool PlcWrite(PlcData data)
        {
            lock (lockobj)
            {
                if (PlcWriteFunc == null)
                {
                    return false;
                }

                return PlcWriteFunc(data);
            }
        }

        /// <summary>
        /// PlcMultiWrite
        /// </summary>
        /// <param name="data">PLCデータ</param>
        /// <returns>true：書き込み成功, false：書き込み失敗</returns>
        public bool PlcMultiWrite(PlcData[] data)
        {
            lock (lockobj)
            {
                if (PlcMultiWriteFunc == null)
                {
                    return false;
                }

                return PlcMultiWriteFunc(data);
            }
        }

        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="message">出力メッセージ</param>
        public void OutputLog(string message)
        {
            lock (lockobj)
            {
                LogAction?.Invoke(message);
            }
        }

        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="format">メッセージ形式</param>
        /// <param name="args">引数</param>
        public void OutputLog(string format, params object[] args)
        {
            lock (lockobj)
            {
                FormatLogAction?.Invoke(format, args);
            }
        }

        /// <summary>
        /// The override requires callers to hold the Infrastructure security permission.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.Infrastructure)]
        public override object InitializeLifetimeService()
        {
            // A null lease means the remoting object never expires, so a remote proxy to a
            // long-running script is not disconnected after the default lifetime.
            return null;
        }
    }
}

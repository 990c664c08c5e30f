using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Permissions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using NorneZo.Scripting;
using NorneZo.Data;

namespace App.Storage
{
    internal class RemoteScriptHost : MarshalByRefObject
    {
        private string _sourceCode;
        private AppDomain _domain;
        string _scriptPath;
        private PlcScriptBase _script;
        private IGridContainer parent;
        private Control _parentControl;

        private Dictionary<int, NativeResource> _resources = new Dictionary<int, NativeResource>();
        public RemoteScriptHost(IGridContainer parent)
        {
            this.parent = parent;
            _scriptPath = parent.ScriptName;
            _parentControl = parent as Control;
        }

        public string ScriptName
        {
            get { return _sourceCode; }
            set { _sourceCode = value; }
        }

        public bool HasScript { get { return _script != null; } }

        public Dictionary<int, NativeResource> Resources { get { return _resources; } }


        public void NotifyScript(ScriptNotifyCode code, object p1 = null, object p2 = null)
        {
            var message = new ScriptMessage() { Script = this, NotifyCode = code, Data = p1, Argument = p2 };
            _parentControl.BeginInvoke(new NotifyScriptDelegate(parent.__NotifyScript), message);
        }

        public void Connect()
        {
            LoadScript();
        }

        public void Disconnect()
        {
            UnloadDomain();
        }

        public void OnStarted()
        {
            InvokeMethod(ConstantsHelper.occ(8341), null);
        }

        public void OnStopped()
        {
            InvokeMethod(ConstantsHelper.occ(8338), null);
        }

        public void OnTagChanged(int index)
        {
            InvokeMethod(ConstantsHelper.occ(8363), index);
        }

        public void OnTagValueChanged(int index, object value)
        {
            InvokeMethod(ConstantsHelper.occ(8355), index, value);
        }

        private void LoadScript()
        {
            if (HasScript)
            {
                NotifyWarning(ConstantsHelper.occ(8374));
                return;
            }

            _domain = AppDomain.CreateDomain(_scriptPath);

            Compiler compiler = null;
            Task.Factory.StartNew(() => compiler = _domain.CreateInstanceAndUnwrap(GetType().Assembly.FullName, ConstantsHelper.occ(8776)) as Compiler).Wait();
            if (compiler == null)
                return;

            List<TagItem> items = new List<TagItem>();

            foreach (var tag in parent.Tags.Cast<TagData>())
            {
                TagItem item = new TagItem();

                item.TagId = tag.TagId;
                item.Name = tag.TagName;
                item.Comment = tag.Comment;
                item.Device = tag.Device;
                item.Address = tag.Address;
                item.DataType = (int)tag.DataType;
                item.Count = tag.NumberOfArray;

                items.Add(item);
            }

            if (!compiler.Compile(_sourceCode, NorneZo.Properties.Settings.Default.ScriptAssemblies.Cast<string>().ToArray()))
            {
                if (compiler.Errors.Count > 0)
                {
                    NotifyWarning(Strings.CompileErrors);
                    foreach (CompilerError error in compiler.Errors)
                    {
                        if (string.IsNullOrEmpty(error.FileName))
                            NotifyWarningFormat(ConstantsHelper.occ(8614), error.ErrorNumber, error.ErrorText);
                        else
                            NotifyWarningFormat(ConstantsHelper.occ(8635), error.ErrorNumber, Path.GetFileName(error.FileName), error.Line, error.Column, error.ErrorText);
                    }
                }
                return;
            }

            _script = compiler.CreateScriptInstance();

            Type type = _script.GetType();
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

            type.GetMethod(ConstantsHelper.occ(8524), flags).Invoke(_script, new object[] { items.ToArray() });
            type.GetMethod(ConstantsHelper.occ(8455), flags).Invoke(_script, new object[] { ConstantsHelper.occ(8567), new Action<int, int>(CopySection) });
            type.GetMethod(ConstantsHelper.occ(8455), flags).Invoke(_script, new object[] { ConstantsHelper.occ(8551), new Action<int>(StatusChanged) });
            type.GetMethod(ConstantsHelper.occ(8455), flags).Invoke(_script, new object[] { ConstantsHelper.occ(8485), new Func<PlcData, bool>(OnValidateTagRead) });
            type.GetMethod(ConstantsHelper.occ(8455), flags).Invoke(_script, new object[] { ConstantsHelper.occ(8532), new Func<PlcData[], bool>(OnValidateTagsRead) });
            type.GetMethod(ConstantsHelper.occ(8455), flags).Invoke(_script, new object[] { ConstantsHelper.occ(8505), new Func<PlcData, bool>(OnValidateTagWrite) });
            type.GetMethod(ConstantsHelper.occ(8455), flags).Invoke(_script, new object[] { ConstantsHelper.occ(8580), new Func<PlcData[], bool>(OnValidateTagsWrite) });
            type.GetMethod(ConstantsHelper.occ(8455), flags).Invoke(_script, new object[] { ConstantsHelper.occ(8467), new Action<string>(NotifyInfo) });
            type.GetMethod(ConstantsHelper.occ(8455), flags).Invoke(_script, new object[] { ConstantsHelper.occ(8598), new Action<string, object[]>(NotifyInfoFormat) });
        }

        public void UnloadScript()
        {
            if (_script != null)
                _script = null;
        }

        private void UnloadDomain()
        {
            UnloadScript();

            if (_domain != null)
            {
                try
                {
                    AppDomain.Unload(_domain);
                }
                catch (ThreadAbortException)
                {
                    NotifyInfo(ConstantsHelper.occ(8642));
                }
                catch (Exception ex)
                {
                    NotifyInfoFormat(ConstantsHelper.occ(8709), ex.ToString());
                }
                finally
                {
                    _domain = null;
                }
            }
        }

        void CopySection(int from, int to)
        {
            if (_resources.ContainsKey(from))
            {
                _resources[from].Stop();
            }
            else
            {
                _resources.Add(from, new NativeResource());
            }

            _resources[from].Start(to);
        }
        void StatusChanged(int index)
        {
            if (_resources.ContainsKey(index))
            {
                _resources[index].Stop();
                _resources.Remove(index);
            }
        }

        bool OnValidateTagRead(PlcData tag)
        {
            return ValidateTagsRead(new PlcData[] { tag });
        }

        bool OnValidateTagsRead(PlcData[] tags)
        {
            return ValidateTagsRead(tags);
        }

        bool OnValidateTagWrite(PlcData tag)
        {
            return ValidateTagsWrite(new PlcData[] { tag });
        }

        bool OnValidateTagsWrite(PlcData[] tags)
        {
            return ValidateTagsWrite(tags);
        }

        public void NotifyInfo(string msg)
        {
            NotifyScript(ScriptNotifyCode.Message, msg, null);
        }

        public void NotifyInfoFormat(string msg, params object[] args)
        {
            NotifyScript(ScriptNotifyCode.Message, string.Format(msg, args), null);
        }

        public void NotifyWarning(string msg)
        {
            NotifyScript(ScriptNotifyCode.Warning, msg, null);
        }

        public void NotifyWarningFormat(string msg, params object[] args)
        {
            NotifyScript(ScriptNotifyCode.Warning, string.Format(msg, args), null);
        }


        public object InvokeMethod(string name, params object[] args)
        {
            if (_script == null)
                return null;

            try
            {
                MethodInfo method = _script.GetType().GetMethod("InvokeMethod", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                return method.Invoke(_script, new object[] { name, args });
            }
            catch (TargetInvocationException tie)
            {
                NotifyWarningFormat(Strings.InvokeMethodException, name);
                var inner = tie.InnerException;
                while (inner != null)
                {
                    if (tie.InnerException != inner || !(inner is TargetInvocationException))
                        NotifyWarningFormat(Strings.CalledStackTrace, inner.ToString());
                    inner = inner.InnerException;
                }
            }
            catch (Exception ex)
            {
                NotifyWarningFormat(Strings.InvokeMethodFailed, name, ex.ToString());
            }

            return null;
        }

        public bool ValidateTagsRead(PlcData[] tags)
        {
            TagSession2 session = parent.Session;
            if (session == null)
                return false;

            MessageDispatcher message = new MessageDispatcher();
            foreach (var tag in tags)
            {
                message.Add(tag.TagId, tag.Value);
            }

            parent.Session.Send(message);

            while (!message.Completed.WaitOne(1))
            {
                if (!parent.Session.IsConnected)
                    return false;
            }

            return message.State == MessageDispatcher.MessageState.Done;
        }

        public bool ValidateTagsWrite(PlcData[] tags)
        {
            TagSession2 session = parent.Session;
            if (session == null)
                return false;

            MessageDispatcher message = new MessageDispatcher();
            foreach (var tag in tags)
            {
                message.Add(tag.TagId);
            }

            parent.Session.Send(message);

            message.Completed.WaitOne();

            if (message.State != MessageDispatcher.MessageState.Done)
                return false;

            if (message.Results.Count <= 0)
                return false;

            for (int i = 0; i < tags.Length; i++)
            {
                tags[i].Value = message.Results[i].Value;
            }

            return true;
        }

        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.Infrastructure)]
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}

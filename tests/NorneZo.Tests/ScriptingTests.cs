using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Windows.Forms;
using App.Storage;
using DevExpress.XtraGrid;
using NorneZo.Data;
using NorneZo.Scripting;
using Xunit;

namespace NorneZo.Tests
{
    public class ScriptingTests
    {
        const string Script = "namespace PlcScript { public class PlcScript : NorneZo.Scripting.PlcScriptBase { public void OnTimer(int id) { OutputLog(\"{0}\", id); } } }";

        // Creates the compiler in a second domain, as RemoteScriptHost.LoadScript does; the domain
        // gets the test domain's setup, as the program's gets the program's folder.
        static void WithCompiler(Action<Compiler> use)
        {
            AppDomain domain = AppDomain.CreateDomain("script", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                use((Compiler)domain.CreateInstanceAndUnwrap(typeof(Compiler).Assembly.FullName, typeof(Compiler).FullName));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        static void Pump(Func<bool> until)
        {
            for (int i = 0; i < 2000 && !until(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        [Fact]
        public void CompilesScriptInSecondDomain()
        {
            WithCompiler(compiler =>
            {
                Assert.True(compiler.Compile(Script, new[] { "System.dll" }));
                PlcScriptBase script = compiler.CreateScriptInstance();
                Assert.True(RemotingServices.IsTransparentProxy(script));
                // Until the host wires its delegates, the script's PLC calls fail.
                Assert.False(script.PlcRead(new PlcData { TagId = 1 }));
            });
        }

        [Fact]
        public void CompileErrorsAndWarningsFailTheCompile()
        {
            WithCompiler(compiler =>
            {
                Assert.False(compiler.Compile(Script.Replace("OutputLog", "NoSuchCall"), new[] { "System.dll" }));
                Assert.Contains(compiler.Errors.Cast<System.CodeDom.Compiler.CompilerError>(), e => !e.IsWarning);
                Assert.False(compiler.Compile(Script.Replace("public void", "int unused; public void"), new[] { "System.dll" }));
                Assert.All(compiler.Errors.Cast<System.CodeDom.Compiler.CompilerError>(), e => Assert.True(e.IsWarning));
            });
        }

        [Fact]
        public void ScriptWithoutPlcScriptTypeCannotBeCreated()
        {
            WithCompiler(compiler =>
            {
                Assert.True(compiler.Compile(Script.Replace("namespace PlcScript", "namespace Other"), new[] { "System.dll" }));
                Assert.ThrowsAny<Exception>(() => compiler.CreateScriptInstance());
            });
        }

        // The editor runs the script its search box names: the runner's thread has the host load it,
        // and what the host reports reaches the editor's log panel.
        [Fact]
        public void EditorRunsScriptAndItsReportReachesTheLog()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            string script = Path.Combine(dir, "script.cs");
            File.WriteAllText(script, Script);
            var config = new ProjectConfig();
            config.Tags.Add(new TagItem2(new TagData { TagId = 1, Device = "D", Address = "100", DataType = TagDataType.Int16 }));
            config.SaveFile(Path.Combine(dir, "list.xml"));

            using (var editor = new TagEditorControl())
            {
                IntPtr handle = editor.Handle;
                editor.LoadTags(Path.Combine(dir, "list.xml"));
                IList<LogData> log = FormDriver.All(editor).OfType<GridControl>()
                    .Select(g => (g.DataSource as BindingSource)?.DataSource as BindingList<LogData>).First(l => l != null);

                int before = log.Count;
                editor.SearchBoxText = script;
                editor.SetSearchText();
                Assert.False(editor.HasPendingChanges);
                // The host stops before its compiler exists (in the program, on its hidden type
                // name occ(8776)), and the runner's report of it reaches the log.
                Pump(() => log.Count > before);
                Assert.True(log.Count > before);
                editor.ReleaseResources();
            }
            Directory.Delete(dir, true);
        }

        // A script's reads and writes reach the PLC through the owner's session.
        sealed class Owner : Control, IGridContainer
        {
            public string ScriptName { get; set; }
            public IEnumerable Tags { get; set; }
            public TagSession2 Session { get; set; }
            public void __NotifyScript(ScriptMessage message) { }
        }

        static Owner StartSession()
        {
            var tags = new List<TagData> { new TagData { TagId = 1, Device = "D", Address = "100", DataType = TagDataType.Int16 } };
            var definition = new TagDefinition { Name = Guid.NewGuid().ToString() };
            var owner = new Owner { Tags = tags, Session = new TagSession2(definition, new TagRepository(tags), new NotifyContext(null, null)) };
            owner.Session.Start();
            owner.Session.WaitUntilReady();
            Assert.False(owner.Session.HasError);
            return owner;
        }

        [Fact]
        public void HostWritesAndReadsTagsThroughThePlcSession()
        {
            Owner owner = StartSession();
            var host = new RemoteScriptHost(owner);
            try
            {
                // The host's Read body sends values (the PLC takes them in), its Write body asks for them.
                Assert.True(host.ValidateTagsRead(new[] { new PlcData { TagId = 1, Value = (short)1234 } }));
                var data = new PlcData { TagId = 1 };
                Assert.True(host.ValidateTagsWrite(new[] { data }));
                Assert.Equal((short)1234, data.Value);
            }
            finally
            {
                owner.Session.Stop();
            }
        }

        // Two timers of the script that elapse on every pass of the runner: the runner keeps taking
        // its work, so a restart queued later still stops and drops them.
        [Fact]
        public void ElapsingTimersDoNotStopTheRunnersWork()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, Script);
            using (var owner = new Owner { ScriptName = file, Tags = new List<TagData>() })
            {
                IntPtr handle = owner.Handle;
                var runner = new ScriptRunner(owner);
                RemoteScriptHost host = FormDriver.Field<RemoteScriptHost>(runner, "_body");
                foreach (int id in new[] { 1, 2 })
                {
                    host.Resources.Add(id, new NativeResource());
                    host.Resources[id].Start(1);
                }
                runner.Start();
                runner.WaitStarted();
                System.Threading.Thread.Sleep(1000);
                runner.RequestStart();
                Pump(() => host.Resources.Count == 0);
                Assert.Empty(host.Resources);
                runner.Stop();
            }
            File.Delete(file);
        }

        [Fact]
        public void ReadOnLostSessionFails()
        {
            Owner owner = StartSession();
            owner.Session.Stop();
            var host = new RemoteScriptHost(owner);
            Assert.False(host.ValidateTagsRead(new[] { new PlcData { TagId = 1, Value = (short)1 } }));
            owner.Session = null;
            Assert.False(host.ValidateTagsRead(new[] { new PlcData { TagId = 1, Value = (short)1 } }));
        }
    }
}

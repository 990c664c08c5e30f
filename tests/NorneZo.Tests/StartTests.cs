using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using App.Storage;
using NorneZo.Data;
using NorneZo.Forms;
using Xunit;

namespace NorneZo.Tests
{
    public class StartTests
    {
        /// <summary>
        /// The start reads the program's folder from the entry assembly, which a test runner does
        /// not have. Executing the program while another thread holds its single-instance mutex
        /// makes it the entry assembly and ends at once (a second start exits); InitializeApp then
        /// runs as Main runs it.
        /// </summary>
        internal static void EnterProgram()
        {
            lock (typeof(StartTests))
            {
                if (Assembly.GetEntryAssembly() == null)
                {
                    Assembly program = typeof(TagListForm).Assembly;
                    string name = ((AssemblyProductAttribute)Attribute.GetCustomAttribute(program, typeof(AssemblyProductAttribute))).Product;
                    var held = new ManualResetEvent(false);
                    var release = new ManualResetEvent(false);
                    var holder = new Thread(() =>
                    {
                        using (var mutex = new Mutex(true, name)) { held.Set(); release.WaitOne(); mutex.ReleaseMutex(); }
                    });
                    holder.Start();
                    held.WaitOne();
                    AppDomain.CurrentDomain.ExecuteAssembly(program.Location);
                    release.Set();
                    holder.Join();
                }
                if (AppBootstrap.UserSettings == null)
                    AppBootstrap.InitializeApp();
            }
        }

        internal static string SettingsFile { get { return Path.Combine(AppBootstrap.LogFolder, AppConstants.RegistryKey); } }

        [Fact]
        public void StartChainOpensTheMainWindowWithTheSettingsFile()
        {
            EnterProgram();
            Assert.True(File.Exists(SettingsFile));
            // Without files on the command line the parser is not valid, and Main passes null.
            var parser = new ArgumentParser(new[] { typeof(TagListForm).Assembly.Location });
            using (var form = new FormMain(parser.IsValid ? parser : null))
            {
                form.Show();
                Application.DoEvents();
                Assert.True(form.Visible);
                Assert.Equal(0, FormDriver.Tabs(form).TabPages.Count);
                Assert.False(FormDriver.Field<ToolStripMenuItem>(form, "saveMenuItem").Enabled);
            }
        }

        [Fact]
        public void ShutdownWritesTheSettingsBack()
        {
            EnterProgram();
            string last = AppSettingsProvider.pao().LastPath;
            AppSettingsProvider.pao().LastPath = Path.GetTempPath();
            AppBootstrap.StartServices();
            var read = new MySettings();
            read.Load(SettingsFile);
            AppSettingsProvider.pao().LastPath = last;
            AppBootstrap.ShowSplash();
            Assert.Equal(Path.GetTempPath(), read.LastPath);
        }

        [Fact]
        public void LicenceDialogRefusesAWrongKey()
        {
            EnterProgram();
            string stored = AppSettingsProvider.pao().LicenseKey;
            int messages = 0;
            bool openAfterOk = false;
            using (var trial = new FormTrial())
            {
                Assert.False(trial.MatchesStoredKey("1234"));
                trial.Shown += delegate
                {
                    FormDriver.Field<MaskedTextBox>(trial, "keyTextBox").Text = "1234";
                    FormDriver.Answer(() => FormDriver.Field<Button>(trial, "okButton").PerformClick(), f => { messages++; FormDriver.Press(f, DialogResult.OK); });
                    Application.DoEvents();
                    openAfterOk = trial.Visible;
                    FormDriver.Field<Button>(trial, "cancelButton").PerformClick();
                };
                Assert.Equal(DialogResult.Cancel, trial.ShowDialog());
            }
            Assert.Equal(1, messages);
            Assert.True(openAfterOk);
            Assert.Equal(stored, AppSettingsProvider.pao().LicenseKey);
        }
    }
}

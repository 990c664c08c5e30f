using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using App.Storage;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTab;
using DevExpress.XtraTab.ViewInfo;
using NorneZo.Data;
using NorneZo.Forms;
using Xunit;

namespace NorneZo.Tests
{
    /// <summary>
    /// One test per job of the main window, run through its menus; dialogs are answered as a user
    /// would answer them.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly FormMain form;

        public MainWindowTests()
        {
            StartTests.EnterProgram();
            Directory.CreateDirectory(dir);
            form = new FormMain(null);
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
            Directory.Delete(dir, true);
        }

        private XtraTabControl Tabs { get { return FormDriver.Tabs(form); } }
        private TagEditorControl Editor { get { return (TagEditorControl)Tabs.SelectedTabPage.Controls[0]; } }

        /// <summary>A tag list file written by the editor's own save.</summary>
        private string SavedList(string name)
        {
            string path = Path.Combine(dir, name);
            using (var editor = new TagEditorControl())
            {
                editor.RefreshTags();
                Assert.True(editor.Save(path));
            }
            return path;
        }

        /// <summary>Runs a menu item; file dialogs get path, every other window is agreed to.</summary>
        private int Run(string item, string path = null, DialogResult answer = DialogResult.Yes)
        {
            return FormDriver.Answer(() => { FormDriver.Click(form, item); Application.DoEvents(); }, f =>
            {
                if (FormDriver.IsFileDialog(f))
                    FormDriver.File(f, path);
                else
                    FormDriver.Press(f, answer);
            });
        }

        private void Drop(string path)
        {
            var data = new DataObject(DataFormats.FileDrop, new[] { path });
            FormDriver.Call(form, "TagListForm_DragDrop", form, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
        }

        [Fact]
        public void NewTagListOpensAnEmptyTab()
        {
            Run("newTagListMenuItem");
            Assert.Equal(1, Tabs.TabPages.Count);
            Assert.Empty(Editor.TagContext.Tags);
            Assert.True(FormDriver.Field<ToolStripMenuItem>(form, "saveMenuItem").Enabled);
        }

        [Fact]
        public void OpenLoadsTheFileOnceAndKeepsItsFolder()
        {
            string path = SavedList("a.xml");
            Assert.Equal(1, Run("openMenuItem", path));
            Assert.Equal(path, Editor.FilePath);
            Assert.Equal(dir, AppSettingsProvider.pao().LastPath);
            // Dropping the same file again only brings its tab forward.
            Drop(path);
            Assert.Equal(1, Tabs.TabPages.Count);
        }

        [Fact]
        public void OpenBackupShowsAViewOnlyTabAndCancelOpensNothing()
        {
            string path = SavedList("b.xml");
            Run("openBackupMenuItem", null);
            Assert.Equal(0, Tabs.TabPages.Count);
            Run("openBackupMenuItem", path);
            Assert.Equal(TagEditorControl.EditMode.View, Editor.Mode);
            Assert.Equal(path, Editor.FilePath);
        }

        [Fact]
        public void SaveAsksForAFileFirstThenClearsTheChangedMarker()
        {
            string path = Path.Combine(dir, "c.xml");
            Run("newTagListMenuItem");
            Assert.Equal(1, Run("saveMenuItem", path));
            Assert.True(File.Exists(path));
            Assert.Equal(path, Editor.FilePath);
            string title = Tabs.SelectedTabPage.Text;
            Editor.SelectTabPage();
            Assert.NotEqual(title, Tabs.SelectedTabPage.Text);
            Assert.Equal(0, Run("saveMenuItem"));
            Assert.Equal(title, Tabs.SelectedTabPage.Text);
        }

        [Fact]
        public void SaveAsRefusesAFileOpenInAnotherTab()
        {
            string path = SavedList("d.xml");
            Drop(path);
            Run("newTagListMenuItem");
            string unsaved = Editor.FilePath;
            // The file dialog, its question whether to replace the file, and the refusal.
            Assert.Equal(3, Run("saveAsMenuItem", path));
            Assert.Equal(unsaved, Editor.FilePath);
        }

        [Fact]
        public void ImportOpensANewTabAndExportWritesTheCurrentOne()
        {
            string source = SavedList("e.xml");
            string target = Path.Combine(dir, "f.xml");
            Run("importMenuItem", source);
            Assert.Equal(1, Tabs.TabPages.Count);
            Run("exportMenuItem", target);
            Assert.True(File.Exists(target));
        }

        [Fact]
        public void ClosingAChangedTabAsksAndCancelKeepsIt()
        {
            Run("newTagListMenuItem");
            Editor.SelectTabPage();
            XtraTabPage page = Tabs.SelectedTabPage;
            Action close = () => FormDriver.Call(form, "TabControl_CloseButtonClick", Tabs, new ClosePageButtonEventArgs(page));
            Assert.Equal(1, FormDriver.Answer(close, f => FormDriver.Press(f, DialogResult.Cancel)));
            Assert.Equal(1, Tabs.TabPages.Count);
            Assert.Equal(1, FormDriver.Answer(close, f => FormDriver.Press(f, DialogResult.No)));
            Assert.Equal(0, Tabs.TabPages.Count);
        }

        [Fact]
        public void ExitAsksForChangedTabs()
        {
            Run("newTagListMenuItem");
            Editor.SelectTabPage();
            Assert.Equal(1, Run("exitMenuItem", answer: DialogResult.Cancel));
            Assert.False(form.IsDisposed);
            Assert.Equal(1, Run("exitMenuItem", answer: DialogResult.No));
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void ExitSavesEachChangedTabToItsOwnFile()
        {
            string a = Path.Combine(dir, "new.xml"), b = SavedList("saved.xml");
            Run("newTagListMenuItem");
            TagEditorControl first = Editor;
            Drop(b);
            TagEditorControl second = Editor;
            foreach (var editor in new[] { first, second })
            {
                editor.TagContext.Tags.Add(new TagData { TagId = 1, TagName = editor == first ? "First" : "Second", Device = "D", Address = "100", DataType = TagDataType.Int16 });
                editor.SelectTabPage();
            }
            // The first tab was never saved: Yes selects it and asks for its file, and the exit stops there.
            Assert.Equal(2, Run("exitMenuItem", a));
            Assert.Equal(a, first.FilePath);
            Assert.Equal(b, second.FilePath);
            string error = null;
            Assert.Equal("First", Assert.Single(TagRepository.ReadTags(a, ref error)).TagName);
            // Only the second tab is asked about now; it is saved to its own file and the program ends.
            Assert.Equal(1, Run("exitMenuItem"));
            Assert.True(form.IsDisposed);
            Assert.Equal("Second", Assert.Single(TagRepository.ReadTags(b, ref error)).TagName);
        }

        /// <summary>Starts the current tab's PLC session from its start button, on a list that names the stand-in PLC.</summary>
        private TagEditorControl StartEditor()
        {
            Run("newTagListMenuItem");
            var settings = Editor.TagContext.Context.Settings;
            settings.LibName = settings.DeviceName = settings.Parameter = "D";
            settings.Address = "127.0.0.1";
            settings.Port = "1";
            Assert.Equal(0, FormDriver.Answer(() => FormDriver.Field<CheckButton>(Editor, "actionButton").Checked = true, f => FormDriver.Press(f, DialogResult.OK)));
            Assert.NotNull(Editor.Presenter);
            Assert.False(Editor.HasPendingChanges);
            return Editor;
        }

        [Fact]
        public void ClosingABusyTabIsRefusedWithAWarning()
        {
            TagEditorControl editor = StartEditor();
            XtraTabPage page = Tabs.SelectedTabPage;
            Action close = () => FormDriver.Call(form, "TabControl_CloseButtonClick", Tabs, new ClosePageButtonEventArgs(page));
            Assert.Equal(1, FormDriver.Answer(close, f => FormDriver.Press(f, DialogResult.OK)));
            Assert.Equal(1, Tabs.TabPages.Count);
            Assert.NotNull(editor.Presenter);
            // Once stopped from the same button, the tab closes without a word.
            FormDriver.Field<CheckButton>(editor, "actionButton").Checked = false;
            Assert.Equal(0, FormDriver.Answer(close, f => FormDriver.Press(f, DialogResult.OK)));
            Assert.Equal(0, Tabs.TabPages.Count);
        }

        [Fact]
        public void ExitAsksOnceForRunningEditorsAndStopsThem()
        {
            TagEditorControl editor = StartEditor();
            Assert.Equal(1, Run("exitMenuItem", answer: DialogResult.No));
            Assert.False(form.IsDisposed);
            Assert.NotNull(editor.Presenter);
            Assert.Equal(1, Run("exitMenuItem", answer: DialogResult.Yes));
            Assert.True(form.IsDisposed);
            Assert.Null(editor.Presenter);
        }

        [Fact]
        public void EditScriptStartsTheEditorOnTheChosenFile()
        {
            string script = Path.Combine(dir, "s.cs");
            string copy = Path.Combine(dir, "copy.cs");
            var settings = AppSettingsProvider.pao();
            string editor = settings.ScriptEditor, args = settings.ScriptEditorArgs;
            File.WriteAllText(script, "x");
            try
            {
                // The editor copies the file it is given, so its start is seen on disk.
                settings.ScriptEditor = "/bin/cp";
                settings.ScriptEditorArgs = AppConstants.CompanyName + " " + copy;
                Run("editScriptMenuItem", script);
                for (int i = 0; i < 50 && !File.Exists(copy); i++)
                    Thread.Sleep(100);
                Assert.True(File.Exists(copy));
            }
            finally
            {
                settings.ScriptEditor = editor;
                settings.ScriptEditorArgs = args;
            }
        }

        [Fact]
        public void ViewLevelChangesTheColumnsOfTheCurrentTab()
        {
            Assert.Equal(1, Run("tagListViewMenuItem", answer: DialogResult.OK));
            Run("newTagListMenuItem");
            Assert.Equal(0, Run("tagListViewMenuItem"));
            Assert.True(FormDriver.Field<GridColumn>(Editor, "ColumnComment").Visible);
            Run("standardViewMenuItem");
            Assert.False(FormDriver.Field<GridColumn>(Editor, "ColumnComment").Visible);
        }

        [Fact]
        public void ScriptSettingsOkStoresAndSavesTheSettings()
        {
            var settings = AppSettingsProvider.pao();
            string editor = settings.ScriptEditor;
            try
            {
                FormDriver.Answer(() => FormDriver.Click(form, "scriptSettingsMenuItem"), f =>
                {
                    FormDriver.Field<TextBox>(f, "editorTextBox").Text = "vi";
                    FormDriver.Field<Button>(f, "okButton").PerformClick();
                });
                var read = new NorneZo.Data.MySettings();
                read.Load(StartTests.SettingsFile);
                Assert.Equal("vi", settings.ScriptEditor);
                Assert.Equal("vi", read.ScriptEditor);
            }
            finally
            {
                settings.ScriptEditor = editor;
                AppBootstrap.ShowSplash();
            }
        }

        [Fact]
        public void ScriptSettingsBrowseOpensTheFileDialogWhenTheEditorBoxIsEmpty()
        {
            using (var settings = new ScriptSettingsForm())
            {
                settings.Show();
                FormDriver.Field<TextBox>(settings, "editorTextBox").Text = "";
                Assert.Equal(1, FormDriver.Answer(() => FormDriver.Field<SimpleButton>(settings, "browseButton").PerformClick(), f => FormDriver.File(f, null)));
                Assert.Equal("", FormDriver.Field<TextBox>(settings, "editorTextBox").Text);
            }
        }

        [Fact]
        public void HelpOpensTheUserGuideWhenPresentAndAboutShowsTheVersions()
        {
            string folder = Path.Combine(ExecutingLocation.paq(), AppConstants.ProductName);
            string guide = Path.Combine(folder, ConstantsHelper.occ(3341));
            string marker = Path.Combine(dir, "opened");
            Directory.CreateDirectory(folder);
            try
            {
                Assert.Equal(0, Run("userGuideMenuItem"));
                // A document that runs records that it was opened.
                File.WriteAllText(guide, "#!/bin/sh\ntouch " + marker + "\n");
                System.Diagnostics.Process.Start("chmod", "+x " + guide).WaitForExit();
                Run("userGuideMenuItem");
                for (int i = 0; i < 50 && !File.Exists(marker); i++)
                    Thread.Sleep(100);
                Assert.True(File.Exists(marker));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
            // About reads the version of the program file under its hidden name; a copy stands there.
            string program = Path.Combine(ExecutingLocation.GetPath(), ConstantsHelper.GetString(2781));
            File.Copy(typeof(TagListForm).Assembly.Location, program, true);
            string versions = null;
            try
            {
                FormDriver.Answer(() => FormDriver.Click(form, "aboutMenuItem"), f =>
                {
                    versions = FormDriver.Field<TextBox>(f, "txtVersion").Text;
                    FormDriver.Press(f, DialogResult.OK);
                });
            }
            finally
            {
                File.Delete(program);
            }
            Assert.False(string.IsNullOrEmpty(versions));
        }

        [Fact]
        public void TextDocumentDialogShowsTheDocumentReadOnly()
        {
            string name = Guid.NewGuid().ToString("N");
            string path = Path.Combine(ExecutingLocation.GetPath(), DirectoryLocator.GetDirectory(), name + ConstantsHelper.GetString(12672));
            File.WriteAllText(path, "terms");
            try
            {
                using (var dialog = new TextDocumentDialog(name))
                {
                    var viewer = FormDriver.Field<DevExpress.XtraRichEdit.RichEditControl>(dialog, "_rtbViewer");
                    Assert.Equal("terms", viewer.Text.Trim());
                    Assert.True(viewer.ReadOnly);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}

/*
 * A tabbed editor window for tag lists in which each tab page holds one TagEditorControl as its
 * first control, and most methods reach that editor by casting Controls[0]. Tabs come from new,
 * open, backup, import and command-line entries, and every route adds a page, docks an editor in
 * it, selects it and then calls UpdateMenuState. Titles carry the state the form shares: a changed
 * marker, a backup prefix and numeric suffixes from GetUniqueTitle. An editor path equal to a
 * placeholder constant marks a list that has never been saved. UpdateMenuState enables menu items
 * from the tab count, and TabControl_Selected, which must run after it, overrides them from the
 * selected editor's Mode. AppBootstrap.UserSettings.LastPath is shared by the open, import and
 * save dialogs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraTab.ViewInfo;

namespace App.Storage
{
    internal class TagListForm : Form
    {
        /// <summary>
        /// Default for CreateTab's name parameter. The new-tab handlers pass
        /// ConstantsHelper.occ(3320) explicitly, so this default applies only to calls that give no
        /// argument.
        /// </summary>
        private const string DefaultTagListName = "NewTagList";
        /// <summary>
        /// May be null when the form is built without command-line input. Only TagListForm_Load
        /// reads it.
        /// </summary>
        private ArgumentParser arguments;
        /// <summary>
        /// Owns timer1 and imageList1, which are created with it in InitializeComponent, and
        /// Dispose releases it.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Every page added by this form holds exactly one TagEditorControl, and the casts of
        /// Controls[0] throughout the form depend on that.
        /// </summary>
        private XtraTabControl tabControl1;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileMenuItem;
        private ToolStripMenuItem openMenuItem;
        private ToolStripMenuItem saveMenuItem;
        private ToolStripMenuItem saveAsMenuItem;
        private ToolStripMenuItem newTagListMenuItem;
        private Timer timer1;
        private ToolStripMenuItem exitMenuItem;
        private SimpleButton saveButton;
        private SimpleButton newTagListButton;
        private SimpleButton openButton;
        private SimpleButton saveAsButton;
        private SimpleButton importButton;
        private SimpleButton exportButton;
        private ImageList imageList1;
        private SimpleButton openBackupButton;
        private ToolStripMenuItem importMenuItem;
        private ToolStripMenuItem exportMenuItem;
        private ToolStripMenuItem openBackupMenuItem;
        private ToolStripMenuItem helpMenuItem;
        private ToolStripMenuItem tagListExamplesMenuItem;
        private ToolStripMenuItem aboutMenuItem;
        private ToolStripMenuItem scriptMenuItem;
        private ToolStripMenuItem viewLevelMenuItem;
        private ToolStripMenuItem customViewMenuItem;
        private ToolStripMenuItem tagListViewMenuItem;
        private ToolStripMenuItem standardViewMenuItem;
        private Label separatorLabel1;
        private Label separatorLabel2;
        private ToolStripMenuItem scriptSettingsMenuItem;
        private ToolStripMenuItem editScriptMenuItem;
        private ToolStripMenuItem scriptExamplesMenuItem;
        private ToolStripMenuItem userGuideMenuItem;

        #region basic
        /// <summary>
        /// Stores the arguments before building the controls, because the Load handler reads them
        /// later. InitializeFormState edits Text and tabControl1, so it has to run after
        /// InitializeComponent.
        /// </summary>
        public TagListForm(ArgumentParser arguments = null)
        {
            this.arguments = arguments;
            InitializeComponent();
            InitializeFormState();
        }

        private void InitializeFormState()
        {
            // The window title is built from the form's own text, a constant and the product name.
            // Further constants are appended when IntPtr.Size is 8 and outside debug
            // mode.
            Text = string.Concat(Text, ConstantsHelper.occ(2743), ProductNameGetter.GetProductName());
            if (IntPtr.Size == 8)
                Text = string.Concat(Text, ConstantsHelper.occ(2737));
            if (!NorneZo.Program.isDebugMode)
                Text = string.Concat(Text, ConstantsHelper.occ(3305));
            // Shows a page's close button only in the header of the active tab.
            tabControl1.ClosePageButtonShowMode = ClosePageButtonShowMode.InActiveTabPageHeader;
            // No tabs exist yet, so Save, Save As and Export start out disabled.
            UpdateMenuState();
        }
        #endregion

        #region events

        /// <summary>
        /// Opens one tab per parsed entry. Backup entries go through OpenBackup and all other kinds
        /// through OpenTagList. Depending on its kind, the entry then turns on one editor button,
        /// and it can finally seed the editor's search box with the entry's value.
        /// </summary>
        private void TagListForm_Load(object sender, EventArgs e)
        {
            // An argument set that is missing or invalid opens nothing, so the form starts empty.
            if (arguments == null || !arguments.IsValid)
                return;
            foreach (var item in arguments.Entries)
            {
                XtraTabPage page;
                if (item.Kind == ArgumentParser.ArgumentItem.ArgumentKind.Backup)
                {
                    // OpenBackup does not call TabControl_Selected itself, so it is called here to
                    // apply the Mode-based menu state. OpenTagList does that step internally.
                    page = OpenBackup(item.Key);
                    if (page != null)
                        TabControl_Selected(tabControl1, new TabPageEventArgs(page, tabControl1.TabPages.Count - 1, TabControlAction.Selected));
                }
                else
                    page = OpenTagList(item.Key);
                // Null comes back when loading fails, when a dialog is cancelled, or when a
                // tag-list path is already open and its existing tab is only selected. In each
                // case the entry's remaining actions are skipped.
                if (page == null)
                    continue;
                var editor = page.Controls[0] as TagEditorControl;
                if (editor == null)
                    continue;
                // Only the Save, Compile and Backup kinds enable a button. Any other kind falls
                // through to the search step with nothing enabled.
                switch (item.Kind)
                {
                    case ArgumentParser.ArgumentItem.ArgumentKind.Save:
                        editor.EnableRevertButton(null);
                        break;
                    case ArgumentParser.ArgumentItem.ArgumentKind.Compile:
                        editor.EnableActionButton(null);
                        break;
                    case ArgumentParser.ArgumentItem.ArgumentKind.Backup:
                        editor.EnableApplyButton();
                        break;
                }
                // Processing of the entry stops here when the editor has pending changes or
                // the entry has no value.
                if (editor.HasPendingChanges)
                    continue;
                if (!item.HasValue)
                    continue;
                // The value is written to the box first, and SetSearchText(null) is called after
                // that.
                editor.SearchBoxText = item.Value;
                editor.SetSearchText(null);
            }
        }

        /// <summary>
        /// GetUniqueTitle returns the placeholder constant unchanged, so several new tabs can carry
        /// the same title.
        /// </summary>
        private void NewTagListButton_Click(object sender, EventArgs e)
        {
            CreateTab(ConstantsHelper.occ(3320));
        }

        private void OpenButton_Click(object sender, EventArgs e)
        {
            OpenTagList(null);
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            SaveTab(null);
        }

        private void SaveAsButton_Click(object sender, EventArgs e)
        {
            SaveTabAs();
        }

        private void ImportButton_Click(object sender, EventArgs e)
        {
            ImportFile();
        }

        private void ExportButton_Click(object sender, EventArgs e)
        {
            ExportTab();
        }

        /// <summary>
        /// Mirrors the backup branch of the Load handler, because OpenBackup leaves the Mode-based
        /// menu refresh to its caller.
        /// </summary>
        private void OpenBackupButton_Click(object sender, EventArgs e)
        {
            var page = OpenBackup(null);
            if (page == null)
                return;
            TabControl_Selected(tabControl1, new TabPageEventArgs(page, tabControl1.TabPages.Count - 1, TabControlAction.Selected));
        }

        private void NewTagListMenuItem_Click(object sender, EventArgs e)
        {
            CreateTab(ConstantsHelper.occ(3320));
        }

        private void OpenMenuItem_Click(object sender, EventArgs e)
        {
            OpenTagList(null);
        }

        private void SaveMenuItem_Click(object sender, EventArgs e)
        {
            SaveTab(null);
        }

        private void SaveAsMenuItem_Click(object sender, EventArgs e)
        {
            SaveTabAs();
        }

        private void ImportMenuItem_Click(object sender, EventArgs e)
        {
            ImportFile();
        }

        private void ExportMenuItem_Click(object sender, EventArgs e)
        {
            ExportTab();
        }

        private void OpenBackupMenuItem_Click(object sender, EventArgs e)
        {
            var page = OpenBackup(null);
            if (page == null)
                return;
            TabControl_Selected(tabControl1, new TabPageEventArgs(page, tabControl1.TabPages.Count - 1, TabControlAction.Selected));
        }

        private void ExitMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Picks a script file through a save dialog, but the file has to exist already. The
        /// handler then launches the configured external editor on that file.
        /// </summary>
        private void EditScriptMenuItem_Click(object sender, EventArgs e)
        {
            var saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = Messages.ScriptFilter;
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
                return;
            // The chosen file must exist before the external editor starts.
            if (!File.Exists(saveFileDialog.FileName))
            {
                MessageBox.Show(Messages.ScriptFileMissing, Messages.Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            var startInfo = new ProcessStartInfo();
            startInfo.FileName = AppBootstrap.UserSettings.ScriptEditor;
            startInfo.Arguments = AppBootstrap.UserSettings.ScriptEditorArgs;
            // Every occurrence of the text in AppConstants.CompanyName within the argument
            // template is replaced by the chosen path. An empty template starts the editor with no
            // arguments.
            if (startInfo.Arguments.Length > 0)
                startInfo.Arguments = startInfo.Arguments.Replace(AppConstants.CompanyName, saveFileDialog.FileName);
            Process.Start(startInfo);
        }

        #region новая вкладка
        private void CustomViewMenuItem_Click(object sender, EventArgs e)
        {
            ChangeViewLevel(TagEditorControl.ViewLevel.custom);
        }

        private void TagListViewMenuItem_Click(object sender, EventArgs e)
        {
            ChangeViewLevel(TagEditorControl.ViewLevel.tagList);
        }

        private void StandardViewMenuItem_Click(object sender, EventArgs e)
        {
            ChangeViewLevel(TagEditorControl.ViewLevel.standard);
        }

        /// <summary>
        /// Switches the view level of the selected tab's editor. If the syntax check fails, the
        /// method returns without showing a message of its own. If SetViewLevel returns false, an
        /// error box is shown.
        /// </summary>
        private void ChangeViewLevel(TagEditorControl.ViewLevel t)
        {
            if (tabControl1.TabPages.Count == 0)
            {
                MessageBox.Show(Messages.NoTagListOpen, Messages.Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Assumes the selected page holds an editor, as every page this form creates does.
            var editor = tabControl1.SelectedTabPage.Controls[0] as TagEditorControl;
            if (!editor.ValidateSyntax()) return;
            if (!editor.SetViewLevel(t))
                MessageBox.Show(Messages.ViewLevelNotChanged, Messages.Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        #endregion

        #region примеры скриптов
        /// <summary>
        /// Each help handler builds a path under the executable's folder and the product-name
        /// subfolder, then opens it through the shell. If the file does not exist, the click does
        /// nothing.
        /// </summary>
        private void UserGuideMenuItem_Click(object sender, EventArgs e)
        {
            var opentagManagerScriptsFilePath = Path.Combine(ExecutingLocation.GetPath(), AppConstants.ProductName, ConstantsHelper.occ(3341));
            if (File.Exists(opentagManagerScriptsFilePath))
                Process.Start(opentagManagerScriptsFilePath);
        }

        private void TagListExamplesMenuItem_Click(object sender, EventArgs e)
        {
            var openTagListExamples = Path.Combine(ExecutingLocation.GetPath(), AppConstants.ProductName, ConstantsHelper.occ(3334));
            if (File.Exists(openTagListExamples))
                Process.Start(openTagListExamples);
        }

        private void ScriptExamplesMenuItem_Click(object sender, EventArgs e)
        {
            var scriptExamples = Path.Combine(ExecutingLocation.GetPath(), AppConstants.ProductName, ConstantsHelper.occ(3350));
            if (File.Exists(scriptExamples))
                Process.Start(scriptExamples);
        }
        #endregion

        /// <summary>
        /// The dialog is modal and owned by this form, and the finally block disposes it however
        /// ShowDialog ends.
        /// </summary>
        private void AboutMenuItem_Click(object sender, EventArgs e)
        {
            var about = new AboutForm();
            try
            {
                about.ShowDialog(this);
            }
            finally
            {
                about?.Dispose();
            }
        }

        private void ScriptSettingsMenuItem_Click(object sender, EventArgs e)
        {
            var settingsForm = new ScriptSettingsForm();
            try
            {
                // Settings are saved only when the dialog returns OK. The dialog is
                // disposed either way.
                if (settingsForm.ShowDialog() == DialogResult.OK)
                {
                    AppBootstrap.ShowSplash();
                }
            }
            finally
            {
                settingsForm?.Dispose();
            }
        }

        #endregion

        #region вкладки
        /// <summary>
        /// The editor's FilePath is set to the name it was given. With the placeholder name, the
        /// first SaveTab call is therefore routed to Save As. Unlike OpenTagList and OpenBackup,
        /// this method leaves ShowCloseButton unset on the new page.
        /// </summary>
        private XtraTabPage CreateTab(string name = DefaultTagListName)
        {
            var page = tabControl1.TabPages.Add(GetUniqueTitle(name, null));
            page.Tooltip = page.Text;
            var editor = new TagEditorControl();
            editor.RefreshTags();
            editor.Dock = DockStyle.Fill;
            editor.FilePath = name;
            // Passes the form's window title, not a search term, and the open, backup and import
            // paths do the same.
            editor.SearchText = Text;
            editor.SelectTabPage();
            page.Controls.Add(editor);
            tabControl1.SelectedTabPage = page;
            // UpdateMenuState runs before TabControl_Selected so that the Mode-based state set on
            // selection is the one that stays.
            UpdateMenuState();
            TabControl_Selected(tabControl1, new TabPageEventArgs(page, tabControl1.TabPages.Count - 1, TabControlAction.Selected));
            return page;
        }

        /// <summary>
        /// The path is null when the user opens interactively. The dialog then starts at LastPath,
        /// or at the executable's folder when LastPath is empty.
        /// </summary>
        private XtraTabPage OpenTagList(string path = null)
        {
            if (path == null)
            {
                var openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = Messages.TagListFilter;
                string initialDirectory;
                if (!string.Equals(AppBootstrap.UserSettings.LastPath, string.Empty))
                    initialDirectory = AppBootstrap.UserSettings.LastPath;
                else
                    initialDirectory = ExecutingLocation.GetPath();
                openFileDialog.InitialDirectory = initialDirectory;
                if (openFileDialog.ShowDialog() != DialogResult.OK) return null;
                path = openFileDialog.FileName;
            }
            // The duplicate check ignores case and skips backup tabs and never-saved tabs. For a
            // path that is already open, the method selects the existing tab and returns null,
            // with no new page and no message.
            var existingTag = FindOpenTab(path);
            if (existingTag != null)
            {
                tabControl1.SelectedTabPage = existingTag;
                return null;
            }
            var editor = new TagEditorControl();
            // The file is loaded before any page exists, so a file that fails to load leaves no
            // empty tab behind. The unused editor is disposed and the exception message is shown.
            try
            {
                editor.LoadFile(path);
            }
            catch (Exception exception)
            {
                editor.Dispose();
                MessageBox.Show(exception.Message, Messages.Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            var page = tabControl1.TabPages.Add(GetUniqueTitle(Path.GetFileNameWithoutExtension(path), null));
            page.ShowCloseButton = DefaultBoolean.True;
            page.Tooltip = page.Text;
            editor.Dock = DockStyle.Fill;
            page.Controls.Add(editor);
            editor.FilePath = path;
            editor.SearchText = Text;
            tabControl1.SelectedTabPage = page;
            UpdateMenuState();
            // Records the file's folder as the next dialog start, then calls
            // AppBootstrap.ShowSplash, as every LastPath update in this form does.
            AppBootstrap.UserSettings.LastPath = Path.GetDirectoryName(path);
            AppBootstrap.ShowSplash();
            // The index Count - 1 relies on TabPages.Add having appended the page last. UpdateMenuState
            // runs before this step, so the per-editor state set on selection wins over the
            // tab-count state.
            TabControl_Selected(tabControl1, new TabPageEventArgs(page, tabControl1.TabPages.Count - 1, TabControlAction.Selected));
            return page;
        }

        /// <summary>
        /// Works like OpenTagList but does not check for duplicates, so the same backup can be open
        /// in several tabs. It builds the editor through TagEditorControl.Create and does not call
        /// TabControl_Selected, so callers have to.
        /// </summary>
        private XtraTabPage OpenBackup(string path = null)
        {
            if (path == null)
            {
                var openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = Messages.TagListFilter;
                openFileDialog.InitialDirectory = !string.Equals(AppBootstrap.UserSettings.LastPath, string.Empty) ? AppBootstrap.UserSettings.LastPath : ExecutingLocation.GetPath();
                if (openFileDialog.ShowDialog() != DialogResult.OK) return null;
                path = openFileDialog.FileName;
            }

            var editor = TagEditorControl.Create();
            try
            {
                editor.LoadFile(path);
            }
            catch (Exception exception)
            {
                editor.Dispose();
                MessageBox.Show(exception.Message, Messages.Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            var page = tabControl1.TabPages.Add(GetUniqueTitle(Path.GetFileNameWithoutExtension(path), null));
            page.ShowCloseButton = DefaultBoolean.True;
            page.Tooltip = page.Text;
            // The prefix is added after the tooltip is copied, so the tooltip shows the bare name.
            // FindOpenTab looks for this same prefix to leave backup tabs out of path matching.
            page.Text = string.Concat(ConstantsHelper.occ(3371), page.Text);
            editor.Dock = DockStyle.Fill;
            page.Controls.Add(editor);
            editor.FilePath = path;
            editor.SearchText = Text;
            tabControl1.SelectedTabPage = page;
            UpdateMenuState();
            AppBootstrap.UserSettings.LastPath = Path.GetDirectoryName(path);
            AppBootstrap.ShowSplash();
            return page;
        }

        /// <summary>
        /// Imports tags from a chosen file into a new tab through LoadTags rather than LoadFile.
        /// The editor's path is set to the placeholder constant, so the imported list counts as
        /// never saved and its first save goes to Save As.
        /// </summary>
        private void ImportFile()
        {
            var openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = Messages.TagListFilter;
            string initialDirectory;
            if (!string.Equals(AppBootstrap.UserSettings.LastPath, string.Empty))
                initialDirectory = AppBootstrap.UserSettings.LastPath;
            else
                initialDirectory = ExecutingLocation.GetPath();
            openFileDialog.InitialDirectory = initialDirectory;
            if (openFileDialog.ShowDialog() != DialogResult.OK) return;
            var fileName = openFileDialog.FileName;
            var page = tabControl1.TabPages.Add(GetUniqueTitle(Path.GetFileNameWithoutExtension(fileName), null));
            page.ShowCloseButton = DefaultBoolean.True;
            var editor = new TagEditorControl();
            editor.LoadTags(fileName);
            editor.Dock = DockStyle.Fill;
            page.Controls.Add(editor);
            tabControl1.SelectedTabPage = page;
            editor.FilePath = ConstantsHelper.occ(3320);
            editor.SearchText = Text;
            editor.SelectTabPage();
            UpdateMenuState();
        }

        /// <summary>
        /// Writes the selected editor to a chosen file without changing its FilePath or its tab
        /// title, so the tab stays bound to its original path. Unlike SaveTabAs, it does not check
        /// whether the target is open in another tab.
        /// </summary>
        private void ExportTab()
        {
            if (tabControl1.TabPages.Count == 0)
            {
                MessageBox.Show(Messages.NoTagListOpen, Messages.Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            var editor = tabControl1.SelectedTabPage.Controls[0] as TagEditorControl;
            if (!editor.ValidateSyntax()) return;
            var saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = Messages.TagListFilter;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
                editor.Save(saveFileDialog.FileName);
        }
        #endregion

        /// <summary>
        /// editorToSave selects the editor to save; null means the selected tab's editor. The method returns
        /// true only when the editor's Save succeeds for the existing path.
        /// </summary>
        private bool SaveTab(TagEditorControl editorToSave = null)
        {
            if (tabControl1.TabPages.Count == 0)
            {
                MessageBox.Show(Messages.NoTagListOpen, Messages.Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // When a tab is being closed, the editor comes from the caller and does not have to be
            // the selected one.
            TagEditorControl editor = editorToSave;
            if (editorToSave == null)
                editor = tabControl1.SelectedTabPage.Controls[0] as TagEditorControl;
            if (!editor.ValidateSyntax())
                return false;
            // Relies on the editor being parented directly by its tab page, which holds for every
            // editor this form adds.
            var page = (XtraTabPage)editor.Parent;
            // An editor whose path equals the placeholder constant (the name given to new and
            // imported tabs) has never been saved, so its tab is selected and this goes to Save As.
            // It returns false whatever Save As does. Callers that check the result (closing a tab
            // or the form) stop there.
            if (string.Equals(editor.FilePath.ToString(), ConstantsHelper.occ(3320)))
            {
                tabControl1.SelectedTabPage = page;
                SaveTabAs();
                return false;
            }
            if (!editor.Save(editor.FilePath))
                return false;
            // The changed marker is stripped from the saved editor's own tab title, and the title
            // is then copied to the tab's tooltip, as every title change in this form does.
            page.Text = page.Text.Replace(ConstantsHelper.occ(3365), string.Empty);
            page.Tooltip = page.Text;
            // Only a successful save reaches this line, so LastPath follows the folder of the file
            // just written.
            AppBootstrap.UserSettings.LastPath = Path.GetDirectoryName(editor.FilePath);
            AppBootstrap.ShowSplash();
            return true;
        }

        //сохранить файл как
        private void SaveTabAs()
        {
            // Targets the selected tab only. A chosen path that is already open, including this
            // tab's own current path, is refused with TagListAlreadyOpen before anything is
            // written.
            if (tabControl1.TabPages.Count == 0)
            {
                MessageBox.Show(Messages.NoTagListOpen, Messages.Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            var editor = tabControl1.SelectedTabPage.Controls[0] as TagEditorControl;
            if (!editor.ValidateSyntax()) return;
            var saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = Messages.TagListFilter;
            if (saveFileDialog.ShowDialog() != DialogResult.OK) return;
            var existingTagList = FindOpenTab(saveFileDialog.FileName);
            if (existingTagList != null)
            {
                MessageBox.Show(Messages.TagListAlreadyOpen, Messages.Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // If the save fails, the editor keeps its old path and the tab keeps its title.
            if (!editor.Save(saveFileDialog.FileName))
                return;
            editor.FilePath = saveFileDialog.FileName;
            // The whole title is rebuilt from the new file name, so the changed marker and any
            // earlier suffix disappear. Passing the selected page lets a single match that is this
            // page keep the plain name. LastPath is not updated here, unlike in SaveTab.
            tabControl1.SelectedTabPage.Text = GetUniqueTitle(Path.GetFileNameWithoutExtension(saveFileDialog.FileName), tabControl1.SelectedTabPage);
            tabControl1.SelectedTabPage.Tooltip = tabControl1.SelectedTabPage.Text;
        }

        /// <summary>
        /// The page argument names a tab being renamed, and null means a new tab. Matching uses
        /// Contains, so a title matches every tab whose text includes it as a substring.
        /// </summary>
        private string GetUniqueTitle(string title, XtraTabPage page = null)
        {
            title = title.Trim();
            if (string.Equals(title, ConstantsHelper.occ(3320)))
                return title;
            var samePages = tabControl1.TabPages.Cast<XtraTabPage>().Where(p => p.Text.Contains(title));
            if (samePages.Count() == 0)
                return title;
            if (samePages.Count() == 1)
            {
                // A single match that is the page being renamed means no other tab clashes, so the
                // title is returned unchanged.
                if (page != null && object.Equals(samePages.ToArray()[0], page))
                    return title;
                return string.Concat(title, ConstantsHelper.occ(3367));
            }
            // With two or more matches, the constants are stripped from each title and the rest is
            // parsed as a number, with 0 as the default. The new suffix is the largest of those
            // numbers plus one. The page being renamed is not excluded here.
            int number = samePages
                .Select(p => p.Text.Replace(ConstantsHelper.occ(3320), string.Empty))
                .Select(s => s.Replace(ConstantsHelper.occ(3363), string.Empty))
                .Select(s => s.Replace(ConstantsHelper.occ(3389), string.Empty))
                .Select(s => s.ParseIntOrDefault(0)).Max() + 1;
            // If the stripped titles parse to 0, 0 and 2, the number is 3, and the result is the
            // title, the occ(3363) constant, "3" and the occ(3389) constant.
            return string.Concat(title, ConstantsHelper.occ(3363), number.ToString(), ConstantsHelper.occ(3389));
        }

        /// <summary>
        /// Takes the path of each page whose only control is an editor, removes the prefix and
        /// parses what is left. With no such pages it returns the prefix plus a fixed constant.
        /// Otherwise it uses the largest number plus one: remainders parsing to 1 and 4 give the
        /// prefix plus "5".
        /// </summary>
        private string GetNextTagListName()
        {
            string prefix = ConstantsHelper.occ(3391);
            List<int> numbers = new List<int>(tabControl1.TabPages.Count);
            foreach (XtraTabPage page in tabControl1.TabPages)
            {
                if (page.Controls.Count == 1 && page.Controls[0] is TagEditorControl)
                {
                    var editor = page.Controls[0] as TagEditorControl;
                    numbers.Add(editor.FilePath.Replace(prefix, string.Empty).ParseIntOrDefault(0));
                }
            }
            if (numbers.Count == 0)
                return string.Concat(prefix, ConstantsHelper.occ(13955));
            int next = numbers.Max() + 1;
            return string.Concat(prefix, next.ToString());
        }

        /// <summary>
        /// Returns the first tab whose editor path equals the given path, ignoring case because
        /// both sides are upper-cased, or null when no tab matches.
        /// </summary>
        private XtraTabPage FindOpenTab(string path)
        {
            foreach (XtraTabPage page in tabControl1.TabPages)
            {
                var editor = page.Controls[0] as TagEditorControl;
                // Backup tabs and never-saved editors are never matched. Both paths go through
                // ToString before they are compared.
                if (editor == null || page.Text.Contains(ConstantsHelper.occ(3371)))
                    continue;
                if (string.Equals(editor.FilePath.ToString(), ConstantsHelper.occ(3320)))
                    continue;
                if (string.Equals(editor.FilePath.ToString().ToUpper(), path.ToUpper()))
                    return page;
            }
            return null;
        }

        /// <summary>
        /// The sender check drops events that do not come from an XtraTabControl.
        /// </summary>
        private void TabControl_CloseButtonClick(object sender, EventArgs e)
        {
            if (!(sender is XtraTabControl))
                return;
            var tabPageView = e as ClosePageButtonEventArgs;
            var tabPage = tabPageView.Page;
            var editor = (TagEditorControl)tabPage.Controls[0];
            // A close is refused with EditorBusy when the editor has no pending changes and its
            // Mode is not 1.
            if (!editor.HasPendingChanges && (int)editor.Mode != 1)
            {
                MessageBox.Show(Messages.EditorBusy, Messages.Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Titles that carry the changed marker prompt before closing, and the prompt text
            // drops the title's first character. Yes closes only if SaveTab returns true, so a
            // never-saved tab stays open after its Save As dialog. No closes and discards the
            // changes, and Cancel keeps the tab.
            if (tabPage.Text.Contains(ConstantsHelper.occ(3365)))
            {
                var dialogResult = MessageBox.Show(string.Format(Messages.SaveChanges, tabPage.Text.Substring(1)), Messages.Caption,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dialogResult == DialogResult.Yes)
                {
                    if (!SaveTab((TagEditorControl)tabPage.Controls[0]))
                        return;
                }
                else if (dialogResult == DialogResult.Cancel)
                    return;
            }
            CloseTab(tabPageView.Page);
        }

        /// <summary>
        /// Releases and disposes the editor before removing the page. Selection then moves to the
        /// previous index: closing index 2 of 4 selects index 1, and closing index 0 selects the
        /// new index 0. Closing the last tab leaves nothing to select.
        /// </summary>
        private void CloseTab(XtraTabPage page)
        {
            if (page == null)
                return;
            ((TagEditorControl)page.Controls[0]).ReleaseResources();
            page.Controls[0].Dispose();
            int compTabIndex = tabControl1.TabPages.IndexOf(page);
            tabControl1.TabPages.Remove(page);
            compTabIndex -= 1;
            if (compTabIndex < 0 && tabControl1.TabPages.Count > 0)
                compTabIndex = 0;
            if (compTabIndex >= 0)
            {
                // When the target index is already selected, the handler is called directly so the
                // Mode-based menu state is still refreshed.
                if (tabControl1.SelectedTabPageIndex != compTabIndex)
                    tabControl1.SelectedTabPageIndex = compTabIndex;
                else
                    TabControl_Selected(tabControl1, new TabPageEventArgs(tabControl1.TabPages[compTabIndex], compTabIndex, TabControlAction.Selected));
            }
            UpdateMenuState();
        }

        #region прочее

        /// <summary>
        /// Covers only the three menu items. The toolbar buttons change only through
        /// TabControl_Selected.
        /// </summary>
        private void UpdateMenuState()
        {
            var tabOnSelf = tabControl1.TabPages.Count > 0;
            saveMenuItem.Enabled = tabOnSelf;
            saveAsMenuItem.Enabled = tabOnSelf;
            exportMenuItem.Enabled = tabOnSelf;
        }

        /// <summary>
        /// Two passes. The first prompts for each marked tab in order, and a failed save or Cancel
        /// aborts the close, leaving later tabs unprompted. The second looks for an editor matching
        /// the close-button busy condition and asks whether to continue.
        /// </summary>
        private void TagListForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            bool unsaved = false;
            int k = 0;
            while (k < tabControl1.TabPages.Count)
            {
                var page = tabControl1.TabPages[k];
                if (page.Text.Contains(ConstantsHelper.occ(3365)))
                {
                    DialogResult result = MessageBox.Show(string.Format(Messages.SaveChanges, page.Text.Substring(1)), Messages.Caption, MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        // A never-saved tab answered with Yes goes through Save As, and SaveTab
                        // returns false for it. The whole close is then cancelled even if the user
                        // saved.
                        if (!SaveTab((TagEditorControl)page.Controls[0]))
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                    else if (result == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }
                }

                k++;
            }

            for (int i = 0; i < tabControl1.TabPages.Count; i++)
            {
                TagEditorControl editor = (TagEditorControl)tabControl1.TabPages[i].Controls[0];
                if (!editor.HasPendingChanges && (int)editor.Mode != 1)
                {
                    unsaved = true;
                    break;
                }
            }
            if (unsaved)
            {
                if (MessageBox.Show(Messages.StopRunningEditors, Messages.Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) ==
                    DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }

                // This runs only after the user answered Yes to the second prompt. Editors with
                // pending changes are left alone.
                for (int i = 0; i < tabControl1.TabPages.Count; i++)
                {
                    TagEditorControl editor = (TagEditorControl)tabControl1.TabPages[i].Controls[0];
                    if (!editor.HasPendingChanges)
                        editor.UpdateButtonStates();
                }
            }
            // Reached on every close that is not cancelled, whether or not any prompt was shown.
            Trace.WriteLine(ConstantsHelper.occ(3382));
        }

        /// <summary>
        /// Pages without an editor at Controls[0] are ignored, which leaves the menu state
        /// unchanged.
        /// </summary>
        private void TabControl_Selected(object sender, TabPageEventArgs e)
        {
            if (e.Page.Controls.Count == 0) return;
            if (!(e.Page.Controls[0] is TagEditorControl)) return;
            var editor = e.Page.Controls[0] as TagEditorControl;
            // Save, Save As and the script menu are enabled only when editor.Mode is 0. This
            // overrides what UpdateMenuState set from the tab count.
            saveAsMenuItem.Enabled = (int)editor.Mode == 0;
            saveAsButton.Enabled = (int)editor.Mode == 0;
            scriptMenuItem.Enabled = (int)editor.Mode == 0;
            saveButton.Enabled = (int)editor.Mode == 0;
            saveMenuItem.Enabled = (int)editor.Mode == 0;
        }

        #region drag and drop

        /// <summary>
        /// The effect starts at None and stays there when any dropped file's upper-cased extension
        /// equals the occ(3423) constant. One such file among several blocks the whole drop, and
        /// only otherwise is Copy offered.
        /// </summary>
        private void TagListForm_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
                return;
            var _Paths = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            for (var i = 0; i < _Paths.Length; i++)
            {
                if (string.Equals(Path.GetExtension(_Paths[i]).ToUpper(), ConstantsHelper.occ(3423)))
                    return;
            }
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Each file goes through OpenTagList, so a path that is already open only selects its tab,
        /// and a file that fails to load shows its own message while the rest still open.
        /// </summary>
        private void TagListForm_DragDrop(object sender, DragEventArgs e)
        {
            var files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            foreach (var path in files)
            {
                OpenTagList(path);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Also disposes the timer and image list through components. Editors of tabs still open
        /// are released by the base disposal, not by CloseTab.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out all controls, with sizes and positions read from ResourceTables and
        /// ConstantsHelper. Text is set here, so this method must run before InitializeFormState
        /// appends to it. The form and tab-control event handlers are wired here too, between the
        /// paired BeginInit/EndInit and SuspendLayout/ResumeLayout calls.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TagListForm));
            tabControl1 = new XtraTabControl();
            menuStrip1 = new MenuStrip();
            fileMenuItem = new ToolStripMenuItem();
            newTagListMenuItem = new ToolStripMenuItem();
            openMenuItem = new ToolStripMenuItem();
            saveMenuItem = new ToolStripMenuItem();
            saveAsMenuItem = new ToolStripMenuItem();
            importMenuItem = new ToolStripMenuItem();
            exportMenuItem = new ToolStripMenuItem();
            openBackupMenuItem = new ToolStripMenuItem();
            exitMenuItem = new ToolStripMenuItem();
            scriptMenuItem = new ToolStripMenuItem();
            editScriptMenuItem = new ToolStripMenuItem();
            viewLevelMenuItem = new ToolStripMenuItem();
            standardViewMenuItem = new ToolStripMenuItem();
            customViewMenuItem = new ToolStripMenuItem();
            tagListViewMenuItem = new ToolStripMenuItem();
            scriptSettingsMenuItem = new ToolStripMenuItem();
            helpMenuItem = new ToolStripMenuItem();
            userGuideMenuItem = new ToolStripMenuItem();
            scriptExamplesMenuItem = new ToolStripMenuItem();
            tagListExamplesMenuItem = new ToolStripMenuItem();
            aboutMenuItem = new ToolStripMenuItem();
            timer1 = new Timer(components);
            saveButton = new SimpleButton();
            newTagListButton = new SimpleButton();
            openButton = new SimpleButton();
            saveAsButton = new SimpleButton();
            importButton = new SimpleButton();
            exportButton = new SimpleButton();
            imageList1 = new ImageList(components);
            openBackupButton = new SimpleButton();
            separatorLabel1 = new Label();
            separatorLabel2 = new Label();
            tabControl1.BeginInit();
            menuStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // tabControl1
            // 
            tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tabControl1.Appearance.BackColor = Color.Transparent;
            tabControl1.Appearance.Options.UseBackColor = true;
            tabControl1.AppearancePage.Header.BackColor = Color.FromArgb(ResourceTables.GetIntAt(142), ResourceTables.GetIntAt(142), ResourceTables.GetIntAt(142));
            tabControl1.AppearancePage.Header.Options.UseBackColor = true;
            tabControl1.BackgroundImageLayout = ImageLayout.Center;
            tabControl1.Location = new Point(ResourceTables.GetIntAt(140), ResourceTables.GetIntAt(139));
            tabControl1.LookAndFeel.Style = LookAndFeelStyle.Flat;
            tabControl1.Name = ConstantsHelper.occ(475);
            tabControl1.Size = new Size(ResourceTables.GetIntAt(208), ResourceTables.GetIntAt(94));
            tabControl1.TabIndex = ResourceTables.GetIntAt(59);
            tabControl1.CloseButtonClick += new EventHandler(TabControl_CloseButtonClick);
            tabControl1.Selected += new TabPageEventHandler(TabControl_Selected);
            // 
            // menuStrip1
            // 
            menuStrip1.Items.AddRange(new ToolStripItem[] { fileMenuItem, scriptMenuItem, helpMenuItem });
            menuStrip1.Location = new Point(0, 0);
            menuStrip1.Name = ConstantsHelper.occ(541);
            menuStrip1.Size = new Size(ResourceTables.GetIntAt(209), 24);
            menuStrip1.TabIndex = ResourceTables.GetIntAt(140);
            menuStrip1.Text = ConstantsHelper.occ(520);
            // 
            // fileMenuItem
            // 
            fileMenuItem.DropDownItems.AddRange(new ToolStripItem[]
            {
                newTagListMenuItem, openMenuItem, saveMenuItem, saveAsMenuItem,
                importMenuItem, exportMenuItem, openBackupMenuItem, exitMenuItem
            });
            fileMenuItem.Name = ConstantsHelper.occ(482);
            fileMenuItem.Size = new Size(ResourceTables.GetIntAt(210), ResourceTables.GetIntAt(65));
            fileMenuItem.Text = ConstantsHelper.occ(3673);
            // 
            // newTagListMenuItem
            // 
            newTagListMenuItem.Name = ConstantsHelper.occ(3688);
            newTagListMenuItem.ShortcutKeys = (Keys)ResourceTables.GetIntAt(211);
            newTagListMenuItem.Size = new Size(ResourceTables.GetIntAt(212), ResourceTables.GetIntAt(104));
            newTagListMenuItem.Text = ConstantsHelper.occ(3703);
            newTagListMenuItem.Click += new EventHandler(NewTagListMenuItem_Click);
            // 
            // openMenuItem
            // 
            openMenuItem.Name = ConstantsHelper.occ(3718);
            openMenuItem.ShortcutKeys = (Keys)ResourceTables.GetIntAt(213);
            openMenuItem.Size = new Size(ResourceTables.GetIntAt(212), ResourceTables.GetIntAt(104));
            openMenuItem.Text = ConstantsHelper.occ(3756);
            openMenuItem.Click += new EventHandler(OpenMenuItem_Click);
            // 
            // saveMenuItem
            // 
            saveMenuItem.Name = ConstantsHelper.occ(3966);
            saveMenuItem.ShortcutKeys = (Keys)ResourceTables.GetIntAt(214);
            saveMenuItem.Size = new Size(ResourceTables.GetIntAt(212), ResourceTables.GetIntAt(104));
            saveMenuItem.Text = ConstantsHelper.occ(3974);
            saveMenuItem.Click += new EventHandler(SaveMenuItem_Click);
            // 
            // saveAsMenuItem
            // 
            saveAsMenuItem.Name = ConstantsHelper.occ(3986);
            saveAsMenuItem.ShortcutKeys = (Keys)ResourceTables.GetIntAt(215);
            saveAsMenuItem.Size = new Size(ResourceTables.GetIntAt(212), ResourceTables.GetIntAt(104));
            saveAsMenuItem.Text = ConstantsHelper.occ(4026);
            saveAsMenuItem.Click += new EventHandler(SaveAsMenuItem_Click);
            // 
            // importMenuItem
            // 
            importMenuItem.Name = ConstantsHelper.occ(167);
            importMenuItem.Size = new Size(ResourceTables.GetIntAt(212), ResourceTables.GetIntAt(104));
            importMenuItem.Text = ConstantsHelper.occ(207);
            importMenuItem.Click += new EventHandler(ImportMenuItem_Click);
            // 
            // exportMenuItem
            // 
            exportMenuItem.Name = ConstantsHelper.occ(212);
            exportMenuItem.Size = new Size(ResourceTables.GetIntAt(212), ResourceTables.GetIntAt(104));
            exportMenuItem.Text = ConstantsHelper.occ(252);
            exportMenuItem.Click += new EventHandler(ExportMenuItem_Click);
            // 
            // openBackupMenuItem
            // 
            openBackupMenuItem.Name = ConstantsHelper.occ(262);
            openBackupMenuItem.Size = new Size(ResourceTables.GetIntAt(212), ResourceTables.GetIntAt(104));
            openBackupMenuItem.Text = ConstantsHelper.occ(745);
            openBackupMenuItem.Click += new EventHandler(OpenBackupMenuItem_Click);
            // 
            // exitMenuItem
            // 
            exitMenuItem.Name = ConstantsHelper.occ(706);
            exitMenuItem.ShortcutKeys = (Keys)ResourceTables.GetIntAt(216);
            exitMenuItem.Size = new Size(ResourceTables.GetIntAt(212), ResourceTables.GetIntAt(104));
            exitMenuItem.Text = ConstantsHelper.occ(709);
            exitMenuItem.Click += new EventHandler(ExitMenuItem_Click);
            // 
            // scriptMenuItem
            // 
            scriptMenuItem.DropDownItems.AddRange(new ToolStripItem[] { editScriptMenuItem, viewLevelMenuItem, scriptSettingsMenuItem });
            scriptMenuItem.Name = ConstantsHelper.occ(674);
            scriptMenuItem.Size = new Size(ResourceTables.GetIntAt(35), ResourceTables.GetIntAt(65));
            scriptMenuItem.Text = ConstantsHelper.occ(3872);
            // 
            // editScriptMenuItem
            // 
            editScriptMenuItem.Name = ConstantsHelper.occ(3836);
            editScriptMenuItem.Size = new Size(ResourceTables.GetIntAt(188), ResourceTables.GetIntAt(104));
            editScriptMenuItem.Text = ConstantsHelper.occ(3780);
            editScriptMenuItem.Click += new EventHandler(EditScriptMenuItem_Click);
            // 
            // viewLevelMenuItem
            // 
            viewLevelMenuItem.DropDownItems.AddRange(new ToolStripItem[] { standardViewMenuItem, customViewMenuItem, tagListViewMenuItem });
            viewLevelMenuItem.Name = ConstantsHelper.occ(3868);
            viewLevelMenuItem.Size = new Size(ResourceTables.GetIntAt(188), ResourceTables.GetIntAt(104));
            viewLevelMenuItem.Text = ConstantsHelper.occ(3745);
            // 
            // standardViewMenuItem
            // 
            standardViewMenuItem.Name = ConstantsHelper.occ(3418);
            standardViewMenuItem.Size = new Size(ResourceTables.GetIntAt(217), ResourceTables.GetIntAt(104));
            standardViewMenuItem.Text = ConstantsHelper.occ(3448);
            standardViewMenuItem.Click += new EventHandler(StandardViewMenuItem_Click);
            // 
            // customViewMenuItem
            // 
            customViewMenuItem.Name = ConstantsHelper.occ(3444);
            customViewMenuItem.Size = new Size(ResourceTables.GetIntAt(217), ResourceTables.GetIntAt(104));
            customViewMenuItem.Text = ConstantsHelper.occ(3482);
            customViewMenuItem.Click += new EventHandler(CustomViewMenuItem_Click);
            // 
            // tagListViewMenuItem
            // 
            tagListViewMenuItem.Name = ConstantsHelper.occ(3479);
            tagListViewMenuItem.Size = new Size(ResourceTables.GetIntAt(217), ResourceTables.GetIntAt(104));
            tagListViewMenuItem.Text = ConstantsHelper.occ(606);
            tagListViewMenuItem.Click += new EventHandler(TagListViewMenuItem_Click);
            // 
            // scriptSettingsMenuItem
            // 
            scriptSettingsMenuItem.Name = ConstantsHelper.occ(657);
            scriptSettingsMenuItem.Size = new Size(ResourceTables.GetIntAt(188), ResourceTables.GetIntAt(104));
            scriptSettingsMenuItem.Text = ConstantsHelper.occ(613);
            scriptSettingsMenuItem.Click += new EventHandler(ScriptSettingsMenuItem_Click);
            // 
            // helpMenuItem
            // 
            helpMenuItem.DropDownItems.AddRange(new ToolStripItem[] { userGuideMenuItem, scriptExamplesMenuItem, tagListExamplesMenuItem, aboutMenuItem });
            helpMenuItem.Name = ConstantsHelper.occ(648);
            helpMenuItem.Size = new Size(ResourceTables.GetIntAt(131), ResourceTables.GetIntAt(65));
            helpMenuItem.Text = ConstantsHelper.occ(599);
            // 
            // userGuideMenuItem
            // 
            userGuideMenuItem.Name = ConstantsHelper.occ(4057);
            userGuideMenuItem.Size = new Size(ResourceTables.GetIntAt(16), ResourceTables.GetIntAt(104));
            userGuideMenuItem.Text = ConstantsHelper.occ(4065);
            userGuideMenuItem.Click += new EventHandler(UserGuideMenuItem_Click);
            // 
            // scriptExamplesMenuItem
            // 
            scriptExamplesMenuItem.Name = ConstantsHelper.occ(4081);
            scriptExamplesMenuItem.Size = new Size(ResourceTables.GetIntAt(16), ResourceTables.GetIntAt(104));
            scriptExamplesMenuItem.Text = ConstantsHelper.occ(16);
            scriptExamplesMenuItem.Click += new EventHandler(ScriptExamplesMenuItem_Click);
            // 
            // tagListExamplesMenuItem
            // 
            tagListExamplesMenuItem.Name = ConstantsHelper.occ(50);
            tagListExamplesMenuItem.Size = new Size(ResourceTables.GetIntAt(16), ResourceTables.GetIntAt(104));
            tagListExamplesMenuItem.Text = ConstantsHelper.occ(367);
            tagListExamplesMenuItem.Click += new EventHandler(TagListExamplesMenuItem_Click);
            // 
            // aboutMenuItem
            // 
            aboutMenuItem.Name = ConstantsHelper.occ(396);
            aboutMenuItem.Size = new Size(ResourceTables.GetIntAt(16), ResourceTables.GetIntAt(104));
            aboutMenuItem.Text = ConstantsHelper.occ(2874);
            aboutMenuItem.Click += new EventHandler(AboutMenuItem_Click);
            // 
            // saveButton
            // 
            saveButton.Image = (Image)resources.GetObject(ConstantsHelper.occ(407));
            saveButton.Location = new Point(ResourceTables.GetIntAt(137), ResourceTables.GetIntAt(60));
            saveButton.Padding = new Padding(1);
            saveButton.Name = ConstantsHelper.occ(444);
            saveButton.Size = new Size(ResourceTables.GetIntAt(58), ResourceTables.GetIntAt(58));
            saveButton.TabIndex = ResourceTables.GetIntAt(39);
            saveButton.ToolTip = ConstantsHelper.occ(535);
            saveButton.Click += new EventHandler(SaveButton_Click);
            // 
            // newTagListButton
            // 
            newTagListButton.Image = (Image)resources.GetObject(ConstantsHelper.occ(544));
            newTagListButton.Location = new Point(15, ResourceTables.GetIntAt(60));
            newTagListButton.Padding = new Padding(1);
            newTagListButton.Name = ConstantsHelper.occ(590);
            newTagListButton.Size = new Size(ResourceTables.GetIntAt(58), ResourceTables.GetIntAt(58));
            newTagListButton.TabIndex = 13;
            newTagListButton.Text = ConstantsHelper.occ(80);
            newTagListButton.ToolTip = ConstantsHelper.occ(82);
            newTagListButton.Click += new EventHandler(NewTagListButton_Click);
            // 
            // openButton
            // 
            openButton.Image = (Image)resources.GetObject(ConstantsHelper.occ(97));
            openButton.Location = new Point(ResourceTables.GetIntAt(218), ResourceTables.GetIntAt(60));
            openButton.Padding = new Padding(1);
            openButton.Name = ConstantsHelper.occ(142);
            openButton.Size = new Size(ResourceTables.GetIntAt(58), ResourceTables.GetIntAt(58));
            openButton.TabIndex = 14;
            openButton.ToolTip = ConstantsHelper.occ(153);
            openButton.Click += new EventHandler(OpenButton_Click);
            // 
            // saveAsButton
            // 
            saveAsButton.Image = (Image)resources.GetObject(ConstantsHelper.occ(3579));
            saveAsButton.Location = new Point(ResourceTables.GetIntAt(9), ResourceTables.GetIntAt(60));
            saveAsButton.Padding = new Padding(1);
            saveAsButton.Name = ConstantsHelper.occ(3586);
            saveAsButton.Size = new Size(ResourceTables.GetIntAt(58), ResourceTables.GetIntAt(58));
            saveAsButton.TabIndex = 15;
            saveAsButton.ToolTip = ConstantsHelper.occ(3631);
            saveAsButton.Click += new EventHandler(SaveAsButton_Click);
            // 
            // importButton
            // 
            importButton.Image = (Image)resources.GetObject(ConstantsHelper.occ(3638));
            importButton.Location = new Point(141, ResourceTables.GetIntAt(60));
            importButton.Padding = new Padding(1);
            importButton.Name = ConstantsHelper.occ(302);
            importButton.Size = new Size(ResourceTables.GetIntAt(58), ResourceTables.GetIntAt(58));
            importButton.TabIndex = ResourceTables.GetIntAt(21);
            importButton.ToolTip = ConstantsHelper.occ(315);
            importButton.Click += new EventHandler(ImportButton_Click);
            // 
            // exportButton
            // 
            exportButton.Image = (Image)resources.GetObject(ConstantsHelper.occ(324));
            exportButton.Location = new Point(ResourceTables.GetIntAt(200), ResourceTables.GetIntAt(60));
            exportButton.Padding = new Padding(1);
            exportButton.Name = ConstantsHelper.occ(3513);
            exportButton.Size = new Size(ResourceTables.GetIntAt(58), ResourceTables.GetIntAt(58));
            exportButton.TabIndex = ResourceTables.GetIntAt(145);
            exportButton.ToolTip = ConstantsHelper.occ(3530);
            exportButton.Click += new EventHandler(ExportButton_Click);
            // 
            // imageList1
            // 
            imageList1.ColorDepth = ColorDepth.Depth8Bit;
            imageList1.ImageSize = new Size(ResourceTables.GetIntAt(21), ResourceTables.GetIntAt(21));
            imageList1.TransparentColor = Color.Transparent;
            // 
            // openBackupButton
            // 
            openBackupButton.Image = (Image)resources.GetObject(ConstantsHelper.occ(3536));
            openBackupButton.Location = new Point(ResourceTables.GetIntAt(220), ResourceTables.GetIntAt(60));
            openBackupButton.Padding = new Padding(1);
            openBackupButton.Name = ConstantsHelper.occ(3894);
            openBackupButton.Size = new Size(ResourceTables.GetIntAt(58), ResourceTables.GetIntAt(58));
            openBackupButton.TabIndex = ResourceTables.GetIntAt(169);
            openBackupButton.ToolTip = ConstantsHelper.occ(3907);
            openBackupButton.Click += new EventHandler(OpenBackupButton_Click);
            // 
            // separatorLabel1
            // 
            separatorLabel1.BorderStyle = BorderStyle.Fixed3D;
            separatorLabel1.Location = new Point(ResourceTables.GetIntAt(181), 28);
            separatorLabel1.Name = ConstantsHelper.occ(12581);
            separatorLabel1.Size = new Size(1, ResourceTables.GetIntAt(159));
            separatorLabel1.TabIndex = ResourceTables.GetIntAt(65);
            // 
            // separatorLabel2
            // 
            separatorLabel2.BorderStyle = BorderStyle.Fixed3D;
            separatorLabel2.Location = new Point(ResourceTables.GetIntAt(221), 28);
            separatorLabel2.Name = ConstantsHelper.occ(13124);
            separatorLabel2.Size = new Size(1, ResourceTables.GetIntAt(159));
            separatorLabel2.TabIndex = ResourceTables.GetIntAt(129);
            // 
            // TagListForm
            // 
            AllowDrop = true;
            AutoScaleDimensions = new SizeF(ResourceTables.GetFloatAt(5), ResourceTables.GetFloatAt(3));
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(ResourceTables.GetIntAt(209), ResourceTables.GetIntAt(222));
            Controls.Add(separatorLabel2);
            Controls.Add(separatorLabel1);
            Controls.Add(openBackupButton);
            Controls.Add(exportButton);
            Controls.Add(importButton);
            Controls.Add(saveAsButton);
            Controls.Add(openButton);
            Controls.Add(newTagListButton);
            Controls.Add(saveButton);
            Controls.Add(menuStrip1);
            Controls.Add(tabControl1);
            Icon = (Icon)resources.GetObject(ConstantsHelper.occ(463));
            Name = ConstantsHelper.occ(448);
            StartPosition = FormStartPosition.CenterScreen;
            Text = ConstantsHelper.occ(2964);
            FormClosing += new FormClosingEventHandler(TagListForm_FormClosing);
            Load += new EventHandler(TagListForm_Load);
            DragDrop += new DragEventHandler(TagListForm_DragDrop);
            DragEnter += new DragEventHandler(TagListForm_DragEnter);
            tabControl1.EndInit();
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

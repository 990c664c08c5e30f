using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraTab.ViewInfo;

namespace App.Storage
{
    /// <summary>
    /// The main window holds one TagEditorControl per XtraTabControl page, as that page's first
    /// control.
    /// </summary>
    internal class TagListForm : Form
    {
        private const string DefaultTagListName = "NewTagList";
        private ArgumentParser arguments;
        private IContainer components;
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
        public TagListForm(ArgumentParser arguments = null)
        {
            this.arguments = arguments;
            InitializeComponent();
            InitializeFormState();
        }

        private void InitializeFormState()
        {
            // The window title is built from the form's own text, a constant and the product name.
            // Further constants are appended when RuntimeInfo.ozk() returns 8 and outside debug
            // mode.
            ControlTextSetter.qja(this, Formatter.onv(LabelTextReader.qji(this), ConstantsHelper.occ(2743), ProductNameGetter.rnh()));
            if (RuntimeInfo.ozk() == 8)
                ControlTextSetter.qja(this, NameFormatter.oxc(LabelTextReader.qji(this), ConstantsHelper.occ(2737)));
            if (!NorneZo.Program.isDebugMode)
                ControlTextSetter.qja(this, NameFormatter.oxc(LabelTextReader.qji(this), ConstantsHelper.occ(3305)));
            // Close buttons appear only in the active tab's header. TabControl_CloseButtonClick
            // handles them.
            bui.rrp(tabControl1, ClosePageButtonShowMode.InActiveTabPageHeader);
            // No tabs exist yet, so this disables Save, Save As and Export.
            UpdateMenuState();
        }
        #endregion

        #region events

        private void TagListForm_Load(object sender, EventArgs e)
        {
            // Command-line entries are processed in order. Each opens its own tab before its
            // action runs.
            if (arguments == null || !amq.pci(arguments))
                return;
            foreach (var item in buk.rrt(arguments))
            {
                XtraTabPage page;
                // Backup entries open through OpenBackup; every other kind opens as a tag list.
                if (bun.rrz(item) == ArgumentParser.ArgumentItem.ArgumentKind.Backup)
                {
                    page = OpenBackup(buo.rsb(item));
                    if (page != null)
                        bus.rsj(this, tabControl1, bur.rsh(page, tabControl1.TabPages.Count - 1, TabControlAction.Selected));
                }
                else
                    page = OpenTagList(buo.rsb(item));
                // An entry whose file failed to load or was already open gets no action.
                if (page == null)
                    continue;
                var editor = page.Controls[0] as TagEditorControl;
                if (editor == null)
                    continue;
                switch (bun.rrz(item))
                {
                    case ArgumentParser.ArgumentItem.ArgumentKind.Save:
                        buv.rsp(editor, null);
                        break;
                    case ArgumentParser.ArgumentItem.ArgumentKind.Compile:
                        buw.rsr(editor, null);
                        break;
                    case ArgumentParser.ArgumentItem.ArgumentKind.Backup:
                        bux.rst(editor);
                        break;
                }
                // Processing of the entry stops here when buy.rsv is true for the editor or
                // buz.rsx is false for the entry.
                if (buy.rsv(editor))
                    continue;
                if (!buz.rsx(item))
                    continue;
                bvb.rtb(editor, bva.rsz(item));
                bvc.rtd(editor, null);
            }
        }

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

        private void OpenBackupButton_Click(object sender, EventArgs e)
        {
            var page = OpenBackup(null);
            if (page == null)
                return;
            bus.rsj(this, tabControl1, bur.rsh(page, tabControl1.TabPages.Count - 1, TabControlAction.Selected));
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
            bus.rsj(this, tabControl1, bur.rsh(page, tabControl1.TabPages.Count - 1, TabControlAction.Selected));
        }

        private void ExitMenuItem_Click(object sender, EventArgs e)
        {
            bwa.ruz(this);
        }

        private void EditScriptMenuItem_Click(object sender, EventArgs e)
        {
            var saveFileDialog = bvy.ruv();
            bro.rmd(saveFileDialog, bwb.rvb());
            if (brs.rml(saveFileDialog) != DialogResult.OK)
                return;
            // The chosen file must pass bwc.rvd before the external editor starts.
            if (!bwc.rvd(brt.rmn(saveFileDialog)))
            {
                MessageBox.Show(bwd.rvf(), amo.pce(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            var startInfo = bwe.rvh();
            bwf.rvj(startInfo, AppSettingsProvider.pao().ScriptEditor);
            bwg.rvl(startInfo, AppSettingsProvider.pao().ScriptEditorArgs);
            // The configured arguments are rewritten with the chosen path only when they are
            // non-empty.
            if (LengthOf.ont(bwh.rvn(startInfo)) > 0)
                bwg.rvl(startInfo, Joiner.qqs(bwh.rvn(startInfo), AppConstants.CompanyName, brt.rmn(saveFileDialog)));
            bwi.rvp(startInfo);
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

        private void ChangeViewLevel(TagEditorControl.ViewLevel t)
        {
            // Changing the view level needs an open tab. A failed change is reported in a message
            // box, not thrown.
            if (tabControl1.TabPages.Count == 0)
            {
                MessageBox.Show(bvv.rup(), amo.pce(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            var richEditor = bvw.rur(tabControl1).Controls[0] as TagEditorControl;
            if (!bvx.rut(richEditor)) return;
            if (!bwk.rvt(richEditor, t))
                MessageBox.Show(bwl.rvv(), amo.pce(), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        #endregion

        #region примеры скриптов
        private void UserGuideMenuItem_Click(object sender, EventArgs e)
        {
            var opentagManagerScriptsFilePath = beu.qmo(ExecutingLocation.paq(), AppConstants.ProductName, ConstantsHelper.occ(3341));
            // A help file that does not exist is skipped without a message.
            if (FileChecker.oyu(opentagManagerScriptsFilePath))
                bqe.rjj(opentagManagerScriptsFilePath);
        }

        private void TagListExamplesMenuItem_Click(object sender, EventArgs e)
        {
            var openTagListExamples = beu.qmo(ExecutingLocation.paq(), AppConstants.ProductName, ConstantsHelper.occ(3334));
            if (FileChecker.oyu(openTagListExamples))
                bqe.rjj(openTagListExamples);
        }

        private void ScriptExamplesMenuItem_Click(object sender, EventArgs e)
        {
            var wiwExamples = beu.qmo(ExecutingLocation.paq(), AppConstants.ProductName, ConstantsHelper.occ(3350));
            if (FileChecker.oyu(wiwExamples))
                bqe.rjj(wiwExamples);
        }
        #endregion

        private void AboutMenuItem_Click(object sender, EventArgs e)
        {
            var about = bwm.rvx();
            try
            {
                bwn.rvz(about, this);
            }
            finally
            {
                about?.Dispose();
            }
        }

        private void ScriptSettingsMenuItem_Click(object sender, EventArgs e)
        {
            var varForm = bwo.rwb();
            try
            {
                // Settings are passed to aly.pay only when the dialog returns OK. The dialog is
                // disposed either way.
                if (amj.pbu(varForm) == DialogResult.OK)
                {
                    aly.pay();
                }
            }
            finally
            {
                varForm?.Dispose();
            }
        }

        #endregion

        #region вкладки
        private XtraTabPage CreateTab(string e = DefaultTagListName)
        {
            var xtraTabPage = bvk.rtt(tabControl1.TabPages, GetUniqueTitle(e, null));
            bwp.rwd(xtraTabPage, LabelTextReader.qji(xtraTabPage));
            var itemize = bvm.rtx();
            bwq.rwf(itemize);
            bvo.rub(itemize, DockStyle.Fill);
            // The editor's path is set to the tab name. Callers pass the placeholder constant,
            // which makes SaveTab ask for a file.
            bvq.ruf(itemize, e);
            bvs.ruj(itemize, bvr.ruh(this));
            bvt.rul(itemize);
            ControlAdder.qlq(xtraTabPage.Controls, itemize);
            bvp.rud(tabControl1, xtraTabPage);
            UpdateMenuState();
            bus.rsj(this, tabControl1, bur.rsh(xtraTabPage, tabControl1.TabPages.Count - 1, TabControlAction.Selected));
            return xtraTabPage;
        }

        private XtraTabPage OpenTagList(string e = null)
        {
            if (e == null)
            {
                var openFileDialog2 = brm.rlz();
                bro.rmd(openFileDialog2, bwr.rwh());
                string initialDirectory;
                if (!BooleanHelper.ozi(AppSettingsProvider.pao().LastPath, string.Empty))
                    initialDirectory = AppSettingsProvider.pao().LastPath;
                else
                    initialDirectory = ExecutingLocation.paq();
                brr.rmj(openFileDialog2, initialDirectory);
                if (brs.rml(openFileDialog2) != DialogResult.OK) return null;
                e = brt.rmn(openFileDialog2);
            }
            // A path that is already open only brings that tab forward and returns null.
            // Command-line entries and dropped files therefore never open a second copy, and Load
            // runs no action for such an entry.
            var existingTag = FindOpenTab(e);
            if (existingTag != null)
            {
                bvp.rud(tabControl1, existingTag);
                return null;
            }
            var tm = bvm.rtx();
            try
            {
                bwt.rwl(tm, e);
            }
            catch (Exception exception)
            {
                // The editor was never added to a page, so it is released here. No tab is created
                // and LastPath stays unchanged.
                bwu.rwn(tm);
                MessageBox.Show(ExceptionMessageBuilder.owi(exception), amo.pce(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            var xtraTabPage = bvk.rtt(tabControl1.TabPages, GetUniqueTitle(NameFormatter2.qby(e), null));
            bvl.rtv(xtraTabPage, DefaultBoolean.True);
            bwp.rwd(xtraTabPage, LabelTextReader.qji(xtraTabPage));
            bvo.rub(tm, DockStyle.Fill);
            ControlAdder.qlq(xtraTabPage.Controls, tm);
            bvq.ruf(tm, e);
            bvs.ruj(tm, bvr.ruh(this));
            bvp.rud(tabControl1, xtraTabPage);
            UpdateMenuState();
            AppSettingsProvider.pao().LastPath = alp.pag(e);
            aly.pay();
            // The index Count - 1 relies on bvk.rtt having appended the page last. UpdateMenuState
            // runs before this step, so the per-editor state set on selection wins over the
            // tab-count state.
            bus.rsj(this, tabControl1, bur.rsh(xtraTabPage, tabControl1.TabPages.Count - 1, TabControlAction.Selected));
            return xtraTabPage;
        }

        /// <summary>
        /// Unlike OpenTagList, this neither checks for an open copy nor raises the selection step;
        /// callers raise it. The title gets the backup constant, which FindOpenTab uses to skip
        /// backup tabs.
        /// </summary>
        private XtraTabPage OpenBackup(string tPath = null)
        {
            if (tPath == null)
            {
                var openFileDialog2 = brm.rlz();
                bro.rmd(openFileDialog2, bwr.rwh());
                brr.rmj(openFileDialog2,
                    !BooleanHelper.ozi(AppSettingsProvider.pao().LastPath, string.Empty) ? AppSettingsProvider.pao().LastPath : ExecutingLocation.paq());
                if (brs.rml(openFileDialog2) != DialogResult.OK) return null;
                tPath = brt.rmn(openFileDialog2);
            }

            var tm = bwv.rwp();
            try
            {
                bwt.rwl(tm, tPath);
            }
            catch (Exception exception)
            {
                bwu.rwn(tm);
                MessageBox.Show(ExceptionMessageBuilder.owi(exception), amo.pce(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            var page = bvk.rtt(tabControl1.TabPages, GetUniqueTitle(NameFormatter2.qby(tPath), null));
            bvl.rtv(page, DefaultBoolean.True);
            bwp.rwd(page, LabelTextReader.qji(page));
            ControlTextSetter.qja(page, NameFormatter.oxc(ConstantsHelper.occ(3371), LabelTextReader.qji(page)));
            bvo.rub(tm, DockStyle.Fill);
            ControlAdder.qlq(page.Controls, tm);
            bvq.ruf(tm, tPath);
            bvs.ruj(tm, bvr.ruh(this));
            bvp.rud(tabControl1, page);
            UpdateMenuState();
            AppSettingsProvider.pao().LastPath = alp.pag(tPath);
            aly.pay();
            return page;
        }

        private void ImportFile()
        {
            var openFileDialog2 = brm.rlz();
            bro.rmd(openFileDialog2, bvi.rtp());
            string initialDirectory;
            if (!BooleanHelper.ozi(AppSettingsProvider.pao().LastPath, string.Empty))
                initialDirectory = AppSettingsProvider.pao().LastPath;
            else
                initialDirectory = ExecutingLocation.paq();
            brr.rmj(openFileDialog2, initialDirectory);
            if (brs.rml(openFileDialog2) != DialogResult.OK) return;
            var fileName = brt.rmn(openFileDialog2);
            var page = bvk.rtt(tabControl1.TabPages, GetUniqueTitle(NameFormatter2.qby(fileName), null));
            bvl.rtv(page, DefaultBoolean.True);
            var editor = bvm.rtx();
            bvn.rtz(editor, fileName);
            bvo.rub(editor, DockStyle.Fill);
            ControlAdder.qlq(page.Controls, editor);
            bvp.rud(tabControl1, page);
            // The imported editor gets the placeholder path, so its first save goes through Save
            // As. Import neither checks for an open copy nor updates LastPath.
            bvq.ruf(editor, ConstantsHelper.occ(3320));
            bvs.ruj(editor, bvr.ruh(this));
            bvt.rul(editor);
            UpdateMenuState();
        }

        private void ExportTab()
        {
            if (tabControl1.TabPages.Count == 0)
            {
                MessageBox.Show(bvv.rup(), amo.pce(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            var reliableRichEditor = bvw.rur(tabControl1).Controls[0] as TagEditorControl;
            if (!bvx.rut(reliableRichEditor)) return;
            var saveFileDialog = bvy.ruv();
            bro.rmd(saveFileDialog, bvi.rtp());
            if (brs.rml(saveFileDialog) == DialogResult.OK)
                bvz.rux(reliableRichEditor, brt.rmn(saveFileDialog));
        }
        #endregion

        /// <summary>
        /// rtb selects the editor to save; null means the selected tab's editor. The method returns
        /// true only when bwx.rwt succeeds for the existing path.
        /// </summary>
        private bool SaveTab(TagEditorControl rtb = null)
        {
            if (tabControl1.TabPages.Count == 0)
            {
                MessageBox.Show(bvv.rup(), amo.pce(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            TagEditorControl reliableRichEditor = rtb;
            if (rtb == null)
                reliableRichEditor = bvw.rur(tabControl1).Controls[0] as TagEditorControl;
            if (!bvx.rut(reliableRichEditor))
                return false;
            var page = (XtraTabPage)reliableRichEditor.Parent;
            // An editor whose path equals the placeholder constant (the name given to new and
            // imported tabs) has never been saved, so its tab is selected and this goes to Save As.
            // It returns false whatever Save As does. Callers that check the result (closing a tab
            // or the form) stop there.
            if (StringEqualityHelper.oza(BuilderResult.pge(bww.rwr(reliableRichEditor)), ConstantsHelper.occ(3320)))
            {
                bvp.rud(tabControl1, page);
                SaveTabAs();
                return false;
            }
            if (!bwx.rwt(reliableRichEditor, (string)bww.rwr(reliableRichEditor)))
                return false;
            // The changed marker is stripped from the saved editor's own tab title, and the title
            // is then copied to bwp.rwd, as every title change in this form does.
            ControlTextSetter.qja(page, Joiner.qqs(LabelTextReader.qji(page), ConstantsHelper.occ(3365), string.Empty));
            bwp.rwd(page, LabelTextReader.qji(page));
            AppSettingsProvider.pao().LastPath = alp.pag((string)bww.rwr(reliableRichEditor));
            aly.pay();
            return true;
        }

        //сохранить файл как
        private void SaveTabAs()
        {
            if (tabControl1.TabPages.Count == 0)
            {
                MessageBox.Show(bvv.rup(), amo.pce(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            var reliableRichEditor = bvw.rur(tabControl1).Controls[0] as TagEditorControl;
            if (!bvx.rut(reliableRichEditor)) return;
            var saveFileDialog = bvy.ruv();
            bro.rmd(saveFileDialog, bwr.rwh());
            if (brs.rml(saveFileDialog) != DialogResult.OK) return;
            var existingTagList = FindOpenTab(brt.rmn(saveFileDialog));
            if (existingTagList != null)
            {
                MessageBox.Show(bwy.rwv(), amo.pce(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!bwx.rwt(reliableRichEditor, brt.rmn(saveFileDialog)))
                return;
            bvq.ruf(reliableRichEditor, brt.rmn(saveFileDialog));
            // The current page is passed so that a lone match with its own old title keeps the
            // plain name. Replacing the title also drops any changed marker.
            ControlTextSetter.qja(bvw.rur(tabControl1), GetUniqueTitle(NameFormatter2.qby(brt.rmn(saveFileDialog)), bvw.rur(tabControl1)));
            bwp.rwd(bvw.rur(tabControl1), LabelTextReader.qji(bvw.rur(tabControl1)));
        }

        private string GetUniqueTitle(string title, XtraTabPage page = null)
        {
            title = bxa.rwz(title);
            // Titles matching the placeholder constant are returned unchanged, so new tabs are
            // never numbered here.
            if (NameMatcher.rnb(title, ConstantsHelper.occ(3320)))
                return title;
            var samePages = tabControl1.TabPages.Cast<XtraTabPage>().Where(p => ala.ozc(LabelTextReader.qji(p), title));
            if (samePages.Count() == 0)
                return title;
            // A single match that is the page being renamed keeps the plain title. Any other
            // single match gets the constant suffix.
            if (samePages.Count() == 1)
            {
                if (page != null && ArrayEquality.rxb(samePages.ToArray()[0], page))
                    return title;
                return NameFormatter.oxc(title, ConstantsHelper.occ(3367));
            }
            // With two or more matches, the constants are stripped from each title and the rest is
            // parsed as a number, with 0 as the default. The new suffix is bxc.rxd of those
            // numbers plus one. The page being renamed is not excluded here.
            int number = bxc.rxd(samePages
                .Select(p => Joiner.qqs(LabelTextReader.qji(p), ConstantsHelper.occ(3320), string.Empty))
                .Select(s => Joiner.qqs(s, ConstantsHelper.occ(3363), string.Empty))
                .Select(s => Joiner.qqs(s, ConstantsHelper.occ(3389), string.Empty))
                .Select(s => aso.poc(s, 0))) + 1;
            return bfv.qoq(title, ConstantsHelper.occ(3363), bnz.rez(ref number), ConstantsHelper.occ(3389));
        }

        private string GetNextTagListName()
        {
            string prefix = ConstantsHelper.occ(3391);
            List<int> numbers = bxd.rxf(tabControl1.TabPages.Count);
            foreach (XtraTabPage page in tabControl1.TabPages)
            {
                if (bxe.rxh(page.Controls) == 1 && page.Controls[0] is TagEditorControl)
                {
                    var editor = page.Controls[0] as TagEditorControl;
                    bxg.rxl(numbers, aso.poc(Joiner.qqs(bxf.rxj(editor), prefix, string.Empty), 0));
                }
            }
            if (bxh.rxn(numbers) == 0)
                return NameFormatter.oxc(prefix, ConstantsHelper.occ(13955));
            int next = bxc.rxd(numbers) + 1;
            return NameFormatter.oxc(prefix, bnz.rez(ref next));
        }

        private XtraTabPage FindOpenTab(string path)
        {
            foreach (XtraTabPage page in tabControl1.TabPages)
            {
                var editor = page.Controls[0] as TagEditorControl;
                // Backup tabs and never-saved editors are never matched. Both paths go through
                // CharSequenceConverter.ozg before they are compared.
                if (editor == null || ala.ozc(LabelTextReader.qji(page), ConstantsHelper.occ(3371)))
                    continue;
                if (StringEqualityHelper.oza(BuilderResult.pge(bww.rwr(editor)), ConstantsHelper.occ(3320)))
                    continue;
                if (StringEqualityHelper.oza(CharSequenceConverter.ozg(BuilderResult.pge(bww.rwr(editor))), CharSequenceConverter.ozg(path)))
                    return page;
            }
            return null;
        }

        private void TabControl_CloseButtonClick(object sender, EventArgs e)
        {
            if (!(sender is XtraTabControl))
                return;
            var tabPageView = e as ClosePageButtonEventArgs;
            var tabPage = (XtraTabPage)bxi.rxp(tabPageView);
            var rtb = (TagEditorControl)tabPage.Controls[0];
            // A tab in this state cannot be closed on its own. Form closing instead asks once
            // whether to go on for all such tabs.
            if (!buy.rsv(rtb) && (int)bxj.rxr(rtb) != 1)
            {
                MessageBox.Show(bxk.rxt(), amo.pce(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Only tabs whose title holds the changed marker get the save prompt. Yes closes the
            // tab only if the save returned true, No closes it without saving, and Cancel keeps
            // it.
            if (ala.ozc(LabelTextReader.qji(tabPage), ConstantsHelper.occ(3365)))
            {
                var dialogResult = MessageBox.Show(Formatter2.oxa(bxl.rxv(), ValueSlicer.pju(LabelTextReader.qji(tabPage), 1)), amo.pce(),
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dialogResult == DialogResult.Yes)
                {
                    if (!SaveTab((TagEditorControl)tabPage.Controls[0]))
                        return;
                }
                else if (dialogResult == DialogResult.Cancel)
                    return;
            }
            CloseTab((XtraTabPage)bxi.rxp(tabPageView));
        }

        private void CloseTab(XtraTabPage e)
        {
            if (e == null)
                return;
            // Both calls take Controls[0], so the page must hold its editor as its first control.
            bxn.rxz((TagEditorControl)e.Controls[0]);
            bwu.rwn(e.Controls[0]);
            // The index must be read before the page is removed. Afterwards the previous tab is
            // selected, or the first one when the closed tab was first. Example: closing index 2
            // of 4 selects index 1. Closing index 0 of 3 selects the old second tab, now at index
            // 0. Closing the last remaining tab gives -1, and nothing is selected.
            int compTabIndex = bxo.ryb(tabControl1.TabPages, e);
            bxp.ryd(tabControl1.TabPages, e);
            compTabIndex -= 1;
            if (compTabIndex < 0 && tabControl1.TabPages.Count > 0)
                compTabIndex = 0;
            if (compTabIndex >= 0)
            {
                // When the selected index already equals the target, the control raises no change.
                // The selection step is therefore raised by hand to refresh the per-editor menu
                // state.
                if (bxq.ryf(tabControl1) != compTabIndex)
                    bxr.ryh(tabControl1, compTabIndex);
                else
                    bus.rsj(this, tabControl1, bur.rsh(tabControl1.TabPages[compTabIndex], compTabIndex, TabControlAction.Selected));
            }
            UpdateMenuState();
        }

        #region прочее

        /// <summary>
        /// Save, Save As and Export are enabled only while at least one tab exists.
        /// </summary>
        private void UpdateMenuState()
        {
            var tabOnSelf = tabControl1.TabPages.Count > 0;
            bxt.ryl(saveMenuItem, tabOnSelf);
            bxt.ryl(saveAsMenuItem, tabOnSelf);
            bxt.ryl(exportMenuItem, tabOnSelf);
        }

        /// <summary>
        /// Closing the form makes two passes over the tabs. The first asks about each tab whose
        /// title holds the changed marker (the constant SaveTab strips). No leaves that file
        /// unsaved and moves on. Cancel, or a save that returns false, cancels the whole close. The
        /// second pass looks for editors in the state that also blocks closing a single tab, and
        /// asks one Yes/No for all of them.
        /// </summary>
        private void TagListForm_FormClosing(object e, FormClosingEventArgs o)
        {
            bool unsaved = false;
            int k = 0;
            while (k < tabControl1.TabPages.Count)
            {
                var page = tabControl1.TabPages[k];
                if (ala.ozc(LabelTextReader.qji(page), ConstantsHelper.occ(3365)))
                {
                    DialogResult result = MessageBox.Show(Formatter2.oxa(bxl.rxv(), ValueSlicer.pju(LabelTextReader.qji(page), 1)), amo.pce(), MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        if (!SaveTab((TagEditorControl)page.Controls[0]))
                        {
                            o.Cancel = true;
                            return;
                        }
                    }
                    else if (result == DialogResult.Cancel)
                    {
                        o.Cancel = true;
                        return;
                    }
                }

                k++;
            }

            for (int i = 0; i < tabControl1.TabPages.Count; i++)
            {
                TagEditorControl rtb = (TagEditorControl)tabControl1.TabPages[i].Controls[0];
                if (!buy.rsv(rtb) && (int)bxj.rxr(rtb) != 1)
                {
                    unsaved = true;
                    break;
                }
            }
            if (unsaved)
            {
                if (MessageBox.Show(bxu.ryn(), amo.pce(), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) ==
                    DialogResult.No)
                {
                    o.Cancel = true;
                    return;
                }

                // This runs only after the user answered Yes to the second prompt. Editors for
                // which buy.rsv is true are left alone.
                for (int i = 0; i < tabControl1.TabPages.Count; i++)
                {
                    TagEditorControl rtb = (TagEditorControl)tabControl1.TabPages[i].Controls[0];
                    if (!buy.rsv(rtb))
                        bxv.ryp(rtb);
                }
            }
            // This is reached only when no prompt cancelled the close, because every cancel path
            // returns first.
            bxw.ryr(ConstantsHelper.occ(3382));
        }

        internal void TabControl_Selected(object e, TabPageEventArgs o)
        {
            // Pages without controls, or without an editor first, leave the menu state unchanged.
            if (bxe.rxh(o.Page.Controls) == 0) return;
            if (!(o.Page.Controls[0] is TagEditorControl)) return;
            var rtb = o.Page.Controls[0] as TagEditorControl;
            // Save, Save As and the script menu are enabled only when bxj.rxr(rtb) is 0. This
            // overrides what UpdateMenuState set from the tab count.
            bxt.ryl(saveAsMenuItem, (int)bxj.rxr(rtb) == 0);
            bnl.rdw(saveAsButton, (int)bxj.rxr(rtb) == 0);
            bxt.ryl(scriptMenuItem, (int)bxj.rxr(rtb) == 0);
            bnl.rdw(saveButton, (int)bxj.rxr(rtb) == 0);
            bxt.ryl(saveMenuItem, (int)bxj.rxr(rtb) == 0);
        }

        #region drag and drop

        /// <summary>
        /// The effect starts as None. A drag without files, or with any file whose converted
        /// extension matches the constant, is refused as a whole.
        /// </summary>
        private void TagListForm_DragEnter(object e, DragEventArgs o)
        {
            o.Effect = DragDropEffects.None;
            if (!o.Data.GetDataPresent(DataFormats.FileDrop))
                return;
            var _Paths = (string[])o.Data.GetData(DataFormats.FileDrop, false);
            for (var i = 0; i < _Paths.Length; i++)
            {
                if (NameMatcher.rnb(CharSequenceConverter.ozg(akx.oyw(_Paths[i])), ConstantsHelper.occ(3423)))
                    return;
            }
            o.Effect = DragDropEffects.Copy;
        }

        private void TagListForm_DragDrop(object e, DragEventArgs o)
        {
            var files = (string[])o.Data.GetData(DataFormats.FileDrop, false);
            // Each file goes through OpenTagList, so files that are already open are only brought
            // forward, and load errors are reported one by one.
            foreach (var tPath in files)
            {
                OpenTagList(tPath);
            }
        }
        #endregion
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// This sets up the layout and wiring. The FormClosing, Load, drag-and-drop, tab close and
        /// tab selection handlers are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            components = bkx.qyu();
            ComponentResourceManager resources = bru.rmp(typeof(TagListForm));
            tabControl1 = byc.rzd();
            menuStrip1 = byd.rzf();
            fileMenuItem = bye.rzh();
            newTagListMenuItem = bye.rzh();
            openMenuItem = bye.rzh();
            saveMenuItem = bye.rzh();
            saveAsMenuItem = bye.rzh();
            importMenuItem = bye.rzh();
            exportMenuItem = bye.rzh();
            openBackupMenuItem = bye.rzh();
            exitMenuItem = bye.rzh();
            scriptMenuItem = bye.rzh();
            editScriptMenuItem = bye.rzh();
            viewLevelMenuItem = bye.rzh();
            standardViewMenuItem = bye.rzh();
            customViewMenuItem = bye.rzh();
            tagListViewMenuItem = bye.rzh();
            scriptSettingsMenuItem = bye.rzh();
            helpMenuItem = bye.rzh();
            userGuideMenuItem = bye.rzh();
            scriptExamplesMenuItem = bye.rzh();
            tagListExamplesMenuItem = bye.rzh();
            aboutMenuItem = bye.rzh();
            timer1 = byf.rzj(components);
            saveButton = brv.rmr();
            newTagListButton = brv.rmr();
            openButton = brv.rmr();
            saveAsButton = brv.rmr();
            importButton = brv.rmr();
            exportButton = brv.rmr();
            imageList1 = byg.rzl(components);
            openBackupButton = brv.rmr();
            separatorLabel1 = LabelFactory.qjy();
            separatorLabel2 = LabelFactory.qjy();
            ImageListSetter.qti(tabControl1);
            bqk.rjv(menuStrip1);
            bdp.qke(this);
            // 
            // tabControl1
            // 
            bdq.qkg(tabControl1, AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            MessageHelper.rzp(byh.rzn(tabControl1), ImageLoader.rot());
            byj.rzr(ScaleProvider.qnc(byh.rzn(tabControl1)), true);
            MessageHelper.rzp(byl.rzv(byk.rzt(tabControl1)), MessageArguments.pek(ResourceTables.GetIntAt(142), ResourceTables.GetIntAt(142), ResourceTables.GetIntAt(142)));
            byj.rzr(ScaleProvider.qnc(byl.rzv(byk.rzt(tabControl1))), true);
            bym.rzx(tabControl1, ImageLayout.Center);
            LocationSetter.qkk(tabControl1, new Point(ResourceTables.GetIntAt(140), ResourceTables.GetIntAt(139)));
            byo.sab(byn.rzz(tabControl1), LookAndFeelStyle.Flat);
            ControlTextSetter2.qko(tabControl1, ConstantsHelper.occ(475));
            SizeSetter.qkq(tabControl1, new Size(ResourceTables.GetIntAt(208), ResourceTables.GetIntAt(94)));
            TabIndexSetter.qks(tabControl1, ResourceTables.GetIntAt(59));
            byp.sad(tabControl1, new EventHandler(TabControl_CloseButtonClick));
            byq.saf(tabControl1, new TabPageEventHandler(TabControl_Selected));
            // 
            // menuStrip1
            // 
            bys.saj(byr.sah(menuStrip1), new ToolStripItem[] { fileMenuItem, scriptMenuItem, helpMenuItem });
            LocationSetter.qkk(menuStrip1, new Point(0, 0));
            ControlTextSetter2.qko(menuStrip1, ConstantsHelper.occ(541));
            SizeSetter.qkq(menuStrip1, new Size(ResourceTables.GetIntAt(209), 24));
            TabIndexSetter.qks(menuStrip1, ResourceTables.GetIntAt(140));
            ControlTextSetter.qja(menuStrip1, ConstantsHelper.occ(520));
            // 
            // fileMenuItem
            // 
            bys.saj(byt.sal(fileMenuItem), new ToolStripItem[]
            {
                newTagListMenuItem, openMenuItem, saveMenuItem, saveAsMenuItem,
                importMenuItem, exportMenuItem, openBackupMenuItem, exitMenuItem
            });
            byu.san(fileMenuItem, ConstantsHelper.occ(482));
            byv.sap(fileMenuItem, new Size(ResourceTables.GetIntAt(210), ResourceTables.GetIntAt(65)));
            byw.sar(fileMenuItem, ConstantsHelper.occ(3673));
            // 
            // newTagListMenuItem
            // 
            byu.san(newTagListMenuItem, ConstantsHelper.occ(3688));
            byx.sat(newTagListMenuItem, (Keys)ResourceTables.GetIntAt(211));
            byv.sap(newTagListMenuItem, new Size(ResourceTables.GetIntAt(212), ResourceTables.GetIntAt(104)));
            byw.sar(newTagListMenuItem, ConstantsHelper.occ(3703));
            byy.sav(newTagListMenuItem, new EventHandler(NewTagListMenuItem_Click));
            // 
            // openMenuItem
            // 
            byu.san(openMenuItem, ConstantsHelper.occ(3718));
            byx.sat(openMenuItem, (Keys)ResourceTables.GetIntAt(213));
            byv.sap(openMenuItem, new Size(ResourceTables.GetIntAt(212), ResourceTables.GetIntAt(104)));
            byw.sar(openMenuItem, ConstantsHelper.occ(3756));
            byy.sav(openMenuItem, new EventHandler(OpenMenuItem_Click));
            // 
            // saveMenuItem
            // 
            byu.san(saveMenuItem, ConstantsHelper.occ(3966));
            byx.sat(saveMenuItem, (Keys)ResourceTables.GetIntAt(214));
            byv.sap(saveMenuItem, new Size(ResourceTables.GetIntAt(212), ResourceTables.GetIntAt(104)));
            byw.sar(saveMenuItem, ConstantsHelper.occ(3974));
            byy.sav(saveMenuItem, new EventHandler(SaveMenuItem_Click));
            // 
            // saveAsMenuItem
            // 
            byu.san(saveAsMenuItem, ConstantsHelper.occ(3986));
            byx.sat(saveAsMenuItem, (Keys)ResourceTables.GetIntAt(215));
            byv.sap(saveAsMenuItem, new Size(ResourceTables.GetIntAt(212), ResourceTables.GetIntAt(104)));
            byw.sar(saveAsMenuItem, ConstantsHelper.occ(4026));
            byy.sav(saveAsMenuItem, new EventHandler(SaveAsMenuItem_Click));
            // 
            // importMenuItem
            // 
            byu.san(importMenuItem, ConstantsHelper.occ(167));
            byv.sap(importMenuItem, new Size(ResourceTables.GetIntAt(212), ResourceTables.GetIntAt(104)));
            byw.sar(importMenuItem, ConstantsHelper.occ(207));
            byy.sav(importMenuItem, new EventHandler(ImportMenuItem_Click));
            // 
            // exportMenuItem
            // 
            byu.san(exportMenuItem, ConstantsHelper.occ(212));
            byv.sap(exportMenuItem, new Size(ResourceTables.GetIntAt(212), ResourceTables.GetIntAt(104)));
            byw.sar(exportMenuItem, ConstantsHelper.occ(252));
            byy.sav(exportMenuItem, new EventHandler(ExportMenuItem_Click));
            // 
            // openBackupMenuItem
            // 
            byu.san(openBackupMenuItem, ConstantsHelper.occ(262));
            byv.sap(openBackupMenuItem, new Size(ResourceTables.GetIntAt(212), ResourceTables.GetIntAt(104)));
            byw.sar(openBackupMenuItem, ConstantsHelper.occ(745));
            byy.sav(openBackupMenuItem, new EventHandler(OpenBackupMenuItem_Click));
            // 
            // exitMenuItem
            // 
            byu.san(exitMenuItem, ConstantsHelper.occ(706));
            byx.sat(exitMenuItem, (Keys)ResourceTables.GetIntAt(216));
            byv.sap(exitMenuItem, new Size(ResourceTables.GetIntAt(212), ResourceTables.GetIntAt(104)));
            byw.sar(exitMenuItem, ConstantsHelper.occ(709));
            byy.sav(exitMenuItem, new EventHandler(ExitMenuItem_Click));
            // 
            // scriptMenuItem
            // 
            bys.saj(byt.sal(scriptMenuItem), new ToolStripItem[] { editScriptMenuItem, viewLevelMenuItem, scriptSettingsMenuItem });
            byu.san(scriptMenuItem, ConstantsHelper.occ(674));
            byv.sap(scriptMenuItem, new Size(ResourceTables.GetIntAt(35), ResourceTables.GetIntAt(65)));
            byw.sar(scriptMenuItem, ConstantsHelper.occ(3872));
            // 
            // editScriptMenuItem
            // 
            byu.san(editScriptMenuItem, ConstantsHelper.occ(3836));
            byv.sap(editScriptMenuItem, new Size(ResourceTables.GetIntAt(188), ResourceTables.GetIntAt(104)));
            byw.sar(editScriptMenuItem, ConstantsHelper.occ(3780));
            byy.sav(editScriptMenuItem, new EventHandler(EditScriptMenuItem_Click));
            // 
            // viewLevelMenuItem
            // 
            bys.saj(byt.sal(viewLevelMenuItem), new ToolStripItem[] { standardViewMenuItem, customViewMenuItem, tagListViewMenuItem });
            byu.san(viewLevelMenuItem, ConstantsHelper.occ(3868));
            byv.sap(viewLevelMenuItem, new Size(ResourceTables.GetIntAt(188), ResourceTables.GetIntAt(104)));
            byw.sar(viewLevelMenuItem, ConstantsHelper.occ(3745));
            // 
            // standardViewMenuItem
            // 
            byu.san(standardViewMenuItem, ConstantsHelper.occ(3418));
            byv.sap(standardViewMenuItem, new Size(ResourceTables.GetIntAt(217), ResourceTables.GetIntAt(104)));
            byw.sar(standardViewMenuItem, ConstantsHelper.occ(3448));
            byy.sav(standardViewMenuItem, new EventHandler(StandardViewMenuItem_Click));
            // 
            // customViewMenuItem
            // 
            byu.san(customViewMenuItem, ConstantsHelper.occ(3444));
            byv.sap(customViewMenuItem, new Size(ResourceTables.GetIntAt(217), ResourceTables.GetIntAt(104)));
            byw.sar(customViewMenuItem, ConstantsHelper.occ(3482));
            byy.sav(customViewMenuItem, new EventHandler(CustomViewMenuItem_Click));
            // 
            // tagListViewMenuItem
            // 
            byu.san(tagListViewMenuItem, ConstantsHelper.occ(3479));
            byv.sap(tagListViewMenuItem, new Size(ResourceTables.GetIntAt(217), ResourceTables.GetIntAt(104)));
            byw.sar(tagListViewMenuItem, ConstantsHelper.occ(606));
            byy.sav(tagListViewMenuItem, new EventHandler(TagListViewMenuItem_Click));
            // 
            // scriptSettingsMenuItem
            // 
            byu.san(scriptSettingsMenuItem, ConstantsHelper.occ(657));
            byv.sap(scriptSettingsMenuItem, new Size(ResourceTables.GetIntAt(188), ResourceTables.GetIntAt(104)));
            byw.sar(scriptSettingsMenuItem, ConstantsHelper.occ(613));
            byy.sav(scriptSettingsMenuItem, new EventHandler(ScriptSettingsMenuItem_Click));
            // 
            // helpMenuItem
            // 
            bys.saj(byt.sal(helpMenuItem), new ToolStripItem[] { userGuideMenuItem, scriptExamplesMenuItem, tagListExamplesMenuItem, aboutMenuItem });
            byu.san(helpMenuItem, ConstantsHelper.occ(648));
            byv.sap(helpMenuItem, new Size(ResourceTables.GetIntAt(131), ResourceTables.GetIntAt(65)));
            byw.sar(helpMenuItem, ConstantsHelper.occ(599));
            // 
            // userGuideMenuItem
            // 
            byu.san(userGuideMenuItem, ConstantsHelper.occ(4057));
            byv.sap(userGuideMenuItem, new Size(ResourceTables.GetIntAt(16), ResourceTables.GetIntAt(104)));
            byw.sar(userGuideMenuItem, ConstantsHelper.occ(4065));
            byy.sav(userGuideMenuItem, new EventHandler(UserGuideMenuItem_Click));
            // 
            // scriptExamplesMenuItem
            // 
            byu.san(scriptExamplesMenuItem, ConstantsHelper.occ(4081));
            byv.sap(scriptExamplesMenuItem, new Size(ResourceTables.GetIntAt(16), ResourceTables.GetIntAt(104)));
            byw.sar(scriptExamplesMenuItem, ConstantsHelper.occ(16));
            byy.sav(scriptExamplesMenuItem, new EventHandler(ScriptExamplesMenuItem_Click));
            // 
            // tagListExamplesMenuItem
            // 
            byu.san(tagListExamplesMenuItem, ConstantsHelper.occ(50));
            byv.sap(tagListExamplesMenuItem, new Size(ResourceTables.GetIntAt(16), ResourceTables.GetIntAt(104)));
            byw.sar(tagListExamplesMenuItem, ConstantsHelper.occ(367));
            byy.sav(tagListExamplesMenuItem, new EventHandler(TagListExamplesMenuItem_Click));
            // 
            // aboutMenuItem
            // 
            byu.san(aboutMenuItem, ConstantsHelper.occ(396));
            byv.sap(aboutMenuItem, new Size(ResourceTables.GetIntAt(16), ResourceTables.GetIntAt(104)));
            byw.sar(aboutMenuItem, ConstantsHelper.occ(2874));
            byy.sav(aboutMenuItem, new EventHandler(AboutMenuItem_Click));
            // 
            // saveButton
            // 
            brx.rmv(saveButton, (Image)brw.rmt(resources, ConstantsHelper.occ(407)));
            LocationSetter.qkk(saveButton, new Point(ResourceTables.GetIntAt(137), ResourceTables.GetIntAt(60)));
            PaddingSetter.qkm(saveButton, new Padding(1));
            ControlTextSetter2.qko(saveButton, ConstantsHelper.occ(444));
            SizeSetter.qkq(saveButton, new Size(ResourceTables.GetIntAt(58), ResourceTables.GetIntAt(58)));
            TabIndexSetter.qks(saveButton, ResourceTables.GetIntAt(39));
            byz.sax(saveButton, ConstantsHelper.occ(535));
            ClickBinder.qkw(saveButton, new EventHandler(SaveButton_Click));
            // 
            // newTagListButton
            // 
            brx.rmv(newTagListButton, (Image)brw.rmt(resources, ConstantsHelper.occ(544)));
            LocationSetter.qkk(newTagListButton, new Point(15, ResourceTables.GetIntAt(60)));
            PaddingSetter.qkm(newTagListButton, new Padding(1));
            ControlTextSetter2.qko(newTagListButton, ConstantsHelper.occ(590));
            SizeSetter.qkq(newTagListButton, new Size(ResourceTables.GetIntAt(58), ResourceTables.GetIntAt(58)));
            TabIndexSetter.qks(newTagListButton, 13);
            ControlTextSetter.qja(newTagListButton, ConstantsHelper.occ(80));
            byz.sax(newTagListButton, ConstantsHelper.occ(82));
            ClickBinder.qkw(newTagListButton, new EventHandler(NewTagListButton_Click));
            // 
            // openButton
            // 
            brx.rmv(openButton, (Image)brw.rmt(resources, ConstantsHelper.occ(97)));
            LocationSetter.qkk(openButton, new Point(ResourceTables.GetIntAt(218), ResourceTables.GetIntAt(60)));
            PaddingSetter.qkm(openButton, new Padding(1));
            ControlTextSetter2.qko(openButton, ConstantsHelper.occ(142));
            SizeSetter.qkq(openButton, new Size(ResourceTables.GetIntAt(58), ResourceTables.GetIntAt(58)));
            TabIndexSetter.qks(openButton, 14);
            byz.sax(openButton, ConstantsHelper.occ(153));
            ClickBinder.qkw(openButton, new EventHandler(OpenButton_Click));
            // 
            // saveAsButton
            // 
            brx.rmv(saveAsButton, (Image)brw.rmt(resources, ConstantsHelper.occ(3579)));
            LocationSetter.qkk(saveAsButton, new Point(ResourceTables.GetIntAt(9), ResourceTables.GetIntAt(60)));
            PaddingSetter.qkm(saveAsButton, new Padding(1));
            ControlTextSetter2.qko(saveAsButton, ConstantsHelper.occ(3586));
            SizeSetter.qkq(saveAsButton, new Size(ResourceTables.GetIntAt(58), ResourceTables.GetIntAt(58)));
            TabIndexSetter.qks(saveAsButton, 15);
            byz.sax(saveAsButton, ConstantsHelper.occ(3631));
            ClickBinder.qkw(saveAsButton, new EventHandler(SaveAsButton_Click));
            // 
            // importButton
            // 
            brx.rmv(importButton, (Image)brw.rmt(resources, ConstantsHelper.occ(3638)));
            LocationSetter.qkk(importButton, new Point(141, ResourceTables.GetIntAt(60)));
            PaddingSetter.qkm(importButton, new Padding(1));
            ControlTextSetter2.qko(importButton, ConstantsHelper.occ(302));
            SizeSetter.qkq(importButton, new Size(ResourceTables.GetIntAt(58), ResourceTables.GetIntAt(58)));
            TabIndexSetter.qks(importButton, ResourceTables.GetIntAt(21));
            byz.sax(importButton, ConstantsHelper.occ(315));
            ClickBinder.qkw(importButton, new EventHandler(ImportButton_Click));
            // 
            // exportButton
            // 
            brx.rmv(exportButton, (Image)brw.rmt(resources, ConstantsHelper.occ(324)));
            LocationSetter.qkk(exportButton, new Point(ResourceTables.GetIntAt(200), ResourceTables.GetIntAt(60)));
            PaddingSetter.qkm(exportButton, new Padding(1));
            ControlTextSetter2.qko(exportButton, ConstantsHelper.occ(3513));
            SizeSetter.qkq(exportButton, new Size(ResourceTables.GetIntAt(58), ResourceTables.GetIntAt(58)));
            TabIndexSetter.qks(exportButton, ResourceTables.GetIntAt(145));
            byz.sax(exportButton, ConstantsHelper.occ(3530));
            ClickBinder.qkw(exportButton, new EventHandler(ExportButton_Click));
            // 
            // imageList1
            // 
            bza.saz(imageList1, ColorDepth.Depth8Bit);
            bzb.sbb(imageList1, new Size(ResourceTables.GetIntAt(21), ResourceTables.GetIntAt(21)));
            bzc.sbd(imageList1, ImageLoader.rot());
            // 
            // openBackupButton
            // 
            brx.rmv(openBackupButton, (Image)brw.rmt(resources, ConstantsHelper.occ(3536)));
            LocationSetter.qkk(openBackupButton, new Point(ResourceTables.GetIntAt(220), ResourceTables.GetIntAt(60)));
            PaddingSetter.qkm(openBackupButton, new Padding(1));
            ControlTextSetter2.qko(openBackupButton, ConstantsHelper.occ(3894));
            SizeSetter.qkq(openBackupButton, new Size(ResourceTables.GetIntAt(58), ResourceTables.GetIntAt(58)));
            TabIndexSetter.qks(openBackupButton, ResourceTables.GetIntAt(169));
            byz.sax(openBackupButton, ConstantsHelper.occ(3907));
            ClickBinder.qkw(openBackupButton, new EventHandler(OpenBackupButton_Click));
            // 
            // separatorLabel1
            // 
            bzd.sbf(separatorLabel1, BorderStyle.Fixed3D);
            LocationSetter.qkk(separatorLabel1, new Point(ResourceTables.GetIntAt(181), 28));
            ControlTextSetter2.qko(separatorLabel1, ConstantsHelper.occ(12581));
            SizeSetter.qkq(separatorLabel1, new Size(1, ResourceTables.GetIntAt(159)));
            TabIndexSetter.qks(separatorLabel1, ResourceTables.GetIntAt(65));
            // 
            // separatorLabel2
            // 
            bzd.sbf(separatorLabel2, BorderStyle.Fixed3D);
            LocationSetter.qkk(separatorLabel2, new Point(ResourceTables.GetIntAt(221), 28));
            ControlTextSetter2.qko(separatorLabel2, ConstantsHelper.occ(13124));
            SizeSetter.qkq(separatorLabel2, new Size(1, ResourceTables.GetIntAt(159)));
            TabIndexSetter.qks(separatorLabel2, ResourceTables.GetIntAt(129));
            // 
            // TagListForm
            // 
            bze.sbh(this, true);
            bec.qle(this, new SizeF(ResourceTables.GetFloatAt(5), ResourceTables.GetFloatAt(3)));
            AutoScaleSetter.qlg(this, AutoScaleMode.Font);
            FormSizeSetter.qlk(this, new Size(ResourceTables.GetIntAt(209), ResourceTables.GetIntAt(222)));
            ControlAdder.qlq(ControlsAccessor.qlo(this), separatorLabel2);
            ControlAdder.qlq(ControlsAccessor.qlo(this), separatorLabel1);
            ControlAdder.qlq(ControlsAccessor.qlo(this), openBackupButton);
            ControlAdder.qlq(ControlsAccessor.qlo(this), exportButton);
            ControlAdder.qlq(ControlsAccessor.qlo(this), importButton);
            ControlAdder.qlq(ControlsAccessor.qlo(this), saveAsButton);
            ControlAdder.qlq(ControlsAccessor.qlo(this), openButton);
            ControlAdder.qlq(ControlsAccessor.qlo(this), newTagListButton);
            ControlAdder.qlq(ControlsAccessor.qlo(this), saveButton);
            ControlAdder.qlq(ControlsAccessor.qlo(this), menuStrip1);
            ControlAdder.qlq(ControlsAccessor.qlo(this), tabControl1);
            bzf.sbj(this, (Icon)brw.rmt(resources, ConstantsHelper.occ(463)));
            NameSetter.qma(this, ConstantsHelper.occ(448));
            StartPositionSetter.qme(this, FormStartPosition.CenterScreen);
            ControlTextSetter.qja(this, ConstantsHelper.occ(2964));
            beq.qmg(this, new FormClosingEventHandler(TagListForm_FormClosing));
            bjy.qww(this, new EventHandler(TagListForm_Load));
            bzg.sbl(this, new DragEventHandler(TagListForm_DragDrop));
            bzh.sbn(this, new DragEventHandler(TagListForm_DragEnter));
            ImageCacheSetter.qwy(tabControl1);
            bre.rlj(menuStrip1, false);
            brf.rll(menuStrip1);
            ber.qmi(this, false);
            FormRunner.qmk(this);
        }
    }
}

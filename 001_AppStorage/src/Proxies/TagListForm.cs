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
	// Designer: construction
	internal static class bkx { internal static IContainer qyu() { return new Container(); } }
	internal static class bru { internal static ComponentResourceManager rmp(Type type) { return new ComponentResourceManager(type); } }
	internal static class byc { internal static XtraTabControl rzd() { return new XtraTabControl(); } }
	internal static class byd { internal static MenuStrip rzf() { return new MenuStrip(); } }
	internal static class bye { internal static ToolStripMenuItem rzh() { return new ToolStripMenuItem(); } }
	internal static class byf { internal static Timer rzj(IContainer container) { return new Timer(container); } }
	internal static class brv { internal static SimpleButton rmr() { return new SimpleButton(); } }
	internal static class byg { internal static ImageList rzl(IContainer container) { return new ImageList(container); } }
	internal static class LabelFactory { internal static Label qjy() { return new Label(); } }
	internal static class brw { internal static object rmt(ComponentResourceManager resources, string name) { return resources.GetObject(name); } }

	// Designer: layout and init pairs
	internal static class ImageListSetter { internal static void qti(ISupportInitialize target) { target.BeginInit(); } }
	internal static class ImageCacheSetter { internal static void qwy(ISupportInitialize target) { target.EndInit(); } }
	internal static class bqk { internal static void rjv(Control control) { control.SuspendLayout(); } }
	internal static class bdp { internal static void qke(Control control) { control.SuspendLayout(); } }
	internal static class bre { internal static void rlj(Control control, bool performLayout) { control.ResumeLayout(performLayout); } }
	internal static class ber { internal static void qmi(Control control, bool performLayout) { control.ResumeLayout(performLayout); } }
	internal static class brf { internal static void rll(Control control) { control.PerformLayout(); } }
	internal static class FormRunner { internal static void qmk(Control control) { control.PerformLayout(); } }

	// Designer: control properties
	internal static class bdq { internal static void qkg(Control control, AnchorStyles value) { control.Anchor = value; } }
	internal static class LocationSetter { internal static void qkk(Control control, Point value) { control.Location = value; } }
	internal static class PaddingSetter { internal static void qkm(Control control, Padding value) { control.Padding = value; } }
	internal static class ControlTextSetter2 { internal static void qko(Control control, string value) { control.Name = value; } }
	internal static class NameSetter { internal static void qma(Control control, string value) { control.Name = value; } }
	internal static class SizeSetter { internal static void qkq(Control control, Size value) { control.Size = value; } }
	internal static class TabIndexSetter { internal static void qks(Control control, int value) { control.TabIndex = value; } }
	internal static class ControlTextSetter { internal static void qja(Control control, string value) { control.Text = value; } }
	internal static class LabelTextReader { internal static string qji(Control control) { return control.Text; } }
	internal static class ClickBinder { internal static void qkw(Control control, EventHandler handler) { control.Click += handler; } }
	internal static class bzd { internal static void sbf(Label label, BorderStyle value) { label.BorderStyle = value; } }
	internal static class brx { internal static void rmv(SimpleButton button, Image value) { button.Image = value; } }
	internal static class byz { internal static void sax(SimpleButton button, string value) { button.ToolTip = value; } }
	internal static class bnl { internal static void rdw(Control control, bool value) { control.Enabled = value; } }
	internal static class bvo { internal static void rub(Control control, DockStyle value) { control.Dock = value; } }
	internal static class ControlsAccessor { internal static Control.ControlCollection qlo(Control control) { return control.Controls; } }
	internal static class ControlAdder { internal static void qlq(Control.ControlCollection controls, Control control) { controls.Add(control); } }
	internal static class bxe { internal static int rxh(Control.ControlCollection controls) { return controls.Count; } }
	internal static class bwu { internal static void rwn(Control control) { control.Dispose(); } }

	// Designer: form properties
	internal static class bze { internal static void sbh(Control control, bool value) { control.AllowDrop = value; } }
	internal static class bec { internal static void qle(ContainerControl control, SizeF value) { control.AutoScaleDimensions = value; } }
	internal static class AutoScaleSetter { internal static void qlg(ContainerControl control, AutoScaleMode value) { control.AutoScaleMode = value; } }
	internal static class FormSizeSetter { internal static void qlk(Form form, Size value) { form.ClientSize = value; } }
	internal static class bzf { internal static void sbj(Form form, Icon value) { form.Icon = value; } }
	internal static class StartPositionSetter { internal static void qme(Form form, FormStartPosition value) { form.StartPosition = value; } }
	internal static class beq { internal static void qmg(Form form, FormClosingEventHandler handler) { form.FormClosing += handler; } }
	internal static class bjy { internal static void qww(Form form, EventHandler handler) { form.Load += handler; } }
	internal static class bzg { internal static void sbl(Control control, DragEventHandler handler) { control.DragDrop += handler; } }
	internal static class bzh { internal static void sbn(Control control, DragEventHandler handler) { control.DragEnter += handler; } }

	// Designer: menus and image list
	internal static class byr { internal static ToolStripItemCollection sah(ToolStrip strip) { return strip.Items; } }
	internal static class byt { internal static ToolStripItemCollection sal(ToolStripDropDownItem item) { return item.DropDownItems; } }
	internal static class bys { internal static void saj(ToolStripItemCollection items, ToolStripItem[] range) { items.AddRange(range); } }
	internal static class byu { internal static void san(ToolStripItem item, string value) { item.Name = value; } }
	internal static class byv { internal static void sap(ToolStripItem item, Size value) { item.Size = value; } }
	internal static class byw { internal static void sar(ToolStripItem item, string value) { item.Text = value; } }
	internal static class byx { internal static void sat(ToolStripMenuItem item, Keys value) { item.ShortcutKeys = value; } }
	internal static class byy { internal static void sav(ToolStripItem item, EventHandler handler) { item.Click += handler; } }
	internal static class bxt { internal static void ryl(ToolStripItem item, bool value) { item.Enabled = value; } }
	internal static class bza { internal static void saz(ImageList list, ColorDepth value) { list.ColorDepth = value; } }
	internal static class bzb { internal static void sbb(ImageList list, Size value) { list.ImageSize = value; } }
	internal static class bzc { internal static void sbd(ImageList list, Color value) { list.TransparentColor = value; } }

	// Designer: tab control appearance
	internal static class bui { internal static void rrp(XtraTabControl tabs, ClosePageButtonShowMode value) { tabs.ClosePageButtonShowMode = value; } }
	internal static class byh { internal static AppearanceObject rzn(XtraTabControl tabs) { return tabs.Appearance; } }
	internal static class byk { internal static PageAppearance rzt(XtraTabControl tabs) { return tabs.AppearancePage; } }
	internal static class byl { internal static AppearanceObject rzv(PageAppearance appearance) { return appearance.Header; } }
	internal static class ScaleProvider { internal static AppearanceOptions qnc(AppearanceObject appearance) { return appearance.Options; } }
	internal static class byj { internal static void rzr(AppearanceOptions options, bool value) { options.UseBackColor = value; } }
	internal static class MessageHelper
	{
		internal static void rzp(AppearanceObject appearance, Color value) { appearance.BackColor = value; }

		internal static void Apply(AppearanceObject appearance, Color value) { appearance.BackColor = value; }
	}
	internal static class MessageArguments
	{
		internal static Color pek(int red, int green, int blue) { return Color.FromArgb(red, green, blue); }

		internal static Color Create(int red, int green, int blue) { return Color.FromArgb(red, green, blue); }
	}
	internal static class bym { internal static void rzx(Control control, ImageLayout value) { control.BackgroundImageLayout = value; } }
	internal static class byn { internal static UserLookAndFeel rzz(XtraTabControl tabs) { return tabs.LookAndFeel; } }
	internal static class byo { internal static void sab(UserLookAndFeel lookAndFeel, LookAndFeelStyle value) { lookAndFeel.Style = value; } }
	internal static class byp { internal static void sad(XtraTabControl tabs, EventHandler handler) { tabs.CloseButtonClick += handler; } }
	internal static class byq { internal static void saf(XtraTabControl tabs, TabPageEventHandler handler) { tabs.Selected += handler; } }

	// Tabs and pages
	internal static class bvk { internal static XtraTabPage rtt(XtraTabPageCollection pages, string text) { return pages.Add(text); } }
	internal static class bvl { internal static void rtv(XtraTabPage page, DefaultBoolean value) { page.ShowCloseButton = value; } }
	internal static class bwp { internal static void rwd(XtraTabPage page, string value) { page.Tooltip = value; } }
	internal static class bvp { internal static void rud(XtraTabControl tabs, XtraTabPage page) { tabs.SelectedTabPage = page; } }
	internal static class bvw { internal static XtraTabPage rur(XtraTabControl tabs) { return tabs.SelectedTabPage; } }
	internal static class bxq { internal static int ryf(XtraTabControl tabs) { return tabs.SelectedTabPageIndex; } }
	internal static class bxr { internal static void ryh(XtraTabControl tabs, int value) { tabs.SelectedTabPageIndex = value; } }
	internal static class bxo { internal static int ryb(XtraTabPageCollection pages, XtraTabPage page) { return pages.IndexOf(page); } }
	internal static class bxp { internal static void ryd(XtraTabPageCollection pages, XtraTabPage page) { pages.Remove(page); } }
	internal static class bxi { internal static XtraTabPage rxp(ClosePageButtonEventArgs e) { return e.Page; } }
	internal static class bur { internal static TabPageEventArgs rsh(XtraTabPage page, int index, TabControlAction action) { return new TabPageEventArgs(page, index, action); } }
	internal static class bus { internal static void rsj(TagListForm form, XtraTabControl tabs, TabPageEventArgs e) { form.TabControl_Selected(tabs, e); } }

	// Command line
	internal static class amq { internal static bool pci(ArgumentParser parser) { return parser.IsValid; } }
	internal static class buk { internal static List<ArgumentParser.ArgumentItem> rrt(ArgumentParser parser) { return parser.Entries; } }
	internal static class bun { internal static ArgumentParser.ArgumentItem.ArgumentKind rrz(ArgumentParser.ArgumentItem item) { return item.Kind; } }
	internal static class buo { internal static string rsb(ArgumentParser.ArgumentItem item) { return item.Key; } }
	internal static class buz { internal static bool rsx(ArgumentParser.ArgumentItem item) { return item.HasValue; } }
	internal static class bva { internal static string rsz(ArgumentParser.ArgumentItem item) { return item.Value; } }

	// The editor in a tab
	internal static class bvm { internal static TagEditorControl rtx() { return new TagEditorControl(); } }
	internal static class bwv { internal static TagEditorControl rwp() { return TagEditorControl.Create(); } }
	internal static class bwq { internal static void rwf(TagEditorControl editor) { editor.RefreshTags(); } }
	internal static class bvt { internal static void rul(TagEditorControl editor) { editor.SelectTabPage(); } }
	internal static class bvq { internal static void ruf(TagEditorControl editor, string path) { editor.FilePath = path; } }
	internal static class bww { internal static string rwr(TagEditorControl editor) { return editor.FilePath; } }
	internal static class bxf { internal static string rxj(TagEditorControl editor) { return editor.FilePath; } }
	internal static class bwt { internal static void rwl(TagEditorControl editor, string path) { editor.LoadFile(path); } }
	internal static class bwx { internal static bool rwt(TagEditorControl editor, string path) { return editor.Save(path); } }
	internal static class bvn { internal static void rtz(TagEditorControl editor, string path) { editor.LoadTags(path); } }
	internal static class bvz { internal static void rux(TagEditorControl editor, string path) { editor.Save(path); } }
	internal static class bvx { internal static bool rut(TagEditorControl editor) { return editor.ValidateSyntax(); } }
	internal static class bwk { internal static bool rvt(TagEditorControl editor, TagEditorControl.ViewLevel level) { return editor.SetViewLevel(level); } }
	internal static class buy { internal static bool rsv(TagEditorControl editor) { return editor.HasPendingChanges; } }
	internal static class bxj { internal static TagEditorControl.EditMode rxr(TagEditorControl editor) { return editor.Mode; } }
	internal static class bxn { internal static void rxz(TagEditorControl editor) { editor.ReleaseResources(); } }
	internal static class bxv { internal static void ryp(TagEditorControl editor) { editor.UpdateButtonStates(); } }
	internal static class buv { internal static void rsp(TagEditorControl editor, string text) { editor.EnableRevertButton(text); } }
	// Compile starts the PLC session: only a busy editor goes on to run the script the entry names.
	internal static class buw { internal static void rsr(TagEditorControl editor, string text) { editor.EnableActionButton(text); } }
	internal static class bux { internal static void rst(TagEditorControl editor) { editor.EnableApplyButton(); } }
	internal static class bvb { internal static void rtb(TagEditorControl editor, string value) { editor.SearchBoxText = value; } }
	internal static class bvc { internal static void rtd(TagEditorControl editor, string text) { editor.SetSearchText(text); } }
	internal static class bvr { internal static string ruh(Form form) { return form.Text; } }
	internal static class bvs { internal static void ruj(TagEditorControl editor, string value) { editor.SearchText = value; } }

	// File dialogs and paths
	internal static class brm { internal static OpenFileDialog rlz() { return new OpenFileDialog(); } }
	internal static class bvy { internal static SaveFileDialog ruv() { return new SaveFileDialog(); } }
	internal static class bro { internal static void rmd(FileDialog dialog, string value) { dialog.Filter = value; } }
	internal static class brr { internal static void rmj(FileDialog dialog, string value) { dialog.InitialDirectory = value; } }
	internal static class brs { internal static DialogResult rml(CommonDialog dialog) { return dialog.ShowDialog(); } }
	internal static class brt { internal static string rmn(FileDialog dialog) { return dialog.FileName; } }
	internal static class bwr { internal static string rwh() { return Messages.TagListFilter; } }
	internal static class bvi { internal static string rtp() { return Messages.TagListFilter; } }
	internal static class bwb { internal static string rvb() { return Messages.ScriptFilter; } }
	internal static class alp { internal static string pag(string path) { return Path.GetDirectoryName(path); } }
	internal static class NameFormatter2 { internal static string qby(string path) { return Path.GetFileNameWithoutExtension(path); } }
	internal static class akx { internal static string oyw(string path) { return Path.GetExtension(path); } }
	internal static class beu { internal static string qmo(string a, string b, string c) { return Path.Combine(a, b, c); } }

	// Messages
	internal static class bvv { internal static string rup() { return Messages.NoTagListOpen; } }
	internal static class bwy { internal static string rwv() { return Messages.TagListAlreadyOpen; } }
	internal static class bxl { internal static string rxv() { return Messages.SaveChanges; } }
	internal static class bxk { internal static string rxt() { return Messages.EditorBusy; } }
	internal static class bxu { internal static string ryn() { return Messages.StopRunningEditors; } }
	internal static class bwl { internal static string rvv() { return Messages.ViewLevelNotChanged; } }
	internal static class bwd { internal static string rvf() { return Messages.ScriptFileMissing; } }

	// Titles
	internal static class bxa { internal static string rwz(string text) { return text.Trim(); } }
	internal static class bxc { internal static int rxd(IEnumerable<int> numbers) { return numbers.Max(); } }
	internal static class bfv { internal static string qoq(string a, string b, string c, string d) { return string.Concat(a, b, c, d); } }
	internal static class bnz { internal static string rez(ref int value) { return value.ToString(); } }
	internal static class bxd { internal static List<int> rxf(int capacity) { return new List<int>(capacity); } }
	internal static class bxg { internal static void rxl(List<int> numbers, int value) { numbers.Add(value); } }
	internal static class bxh { internal static int rxn(List<int> numbers) { return numbers.Count; } }
	internal static class RuntimeInfo { internal static int ozk() { return IntPtr.Size; } }

	// Script menu, help menu, settings
	internal static class bwc { internal static bool rvd(string path) { return File.Exists(path); } }
	internal static class bwe { internal static ProcessStartInfo rvh() { return new ProcessStartInfo(); } }
	internal static class bwf { internal static void rvj(ProcessStartInfo info, string value) { info.FileName = value; } }
	internal static class bwg { internal static void rvl(ProcessStartInfo info, string value) { info.Arguments = value; } }
	internal static class bwh { internal static string rvn(ProcessStartInfo info) { return info.Arguments; } }
	internal static class bwi { internal static Process rvp(ProcessStartInfo info) { return Process.Start(info); } }
	internal static class bqe { internal static Process rjj(string path) { return Process.Start(path); } }
	internal static class bwm { internal static AboutForm rvx() { return new AboutForm(); } }
	internal static class bwn { internal static DialogResult rvz(Form form, IWin32Window owner) { return form.ShowDialog(owner); } }
	internal static class bwo { internal static ScriptSettingsForm rwb() { return new ScriptSettingsForm(); } }
	internal static class amj { internal static DialogResult pbu(Form form) { return form.ShowDialog(); } }
	internal static class bwa { internal static void ruz(Form form) { form.Close(); } }
	internal static class aly { internal static void pay() { AppBootstrap.ShowSplash(); } }
	internal static class bxw { internal static void ryr(string message) { Trace.WriteLine(message); } }
}

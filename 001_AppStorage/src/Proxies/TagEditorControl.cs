using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using NorneZo.Data;
using NorneZo.Properties;

namespace App.Storage
{
	// Grid rows and cells
	internal static class GridRowLookup { internal static int tme(GridView view, int visibleIndex) { return view.GetVisibleRowHandle(visibleIndex); } }
	internal static class GridRowCounter { internal static int tmc(GridView view) { return view.TopRowIndex; } }
	internal static class GridRowColumnSetter { internal static void tmg(GridView view, int rowHandle, GridColumn column) { view.RefreshRowCell(rowHandle, column); } }
	internal static class GridRowFinder { internal static int tna(GridView view, int listIndex) { return view.GetRowHandle(listIndex); } }
	internal static class GridRowSelector { internal static void tnc(GridView view, int rowHandle) { view.SelectRow(rowHandle); } }
	internal static class GridRowFocuser { internal static void tne(GridView view, int rowHandle) { view.FocusedRowHandle = rowHandle; } }
	internal static class cth { internal static int tpo(GridView view) { return view.GetDataSourceRowIndex(view.FocusedRowHandle); } }
	internal static class bhy { internal static object qsw(GridView view) { return view.GetFocusedValue(); } }
	internal static class RowIndexHelper { internal static int GetDataSourceRowIndex(GridView view, int rowHandle) { return view.GetDataSourceRowIndex(rowHandle); } }
	internal static class FocusedRowHelper { internal static int GetFocusedRowHandle(GridView view) { return view.FocusedRowHandle; } }
	internal static class BindingSourceEnabler { internal static void tmw(BindingSource source, bool metadataChanged) { source.ResetBindings(metadataChanged); } }

	// Group panel and popup menus
	internal static class GridHasRowsChecker { internal static bool tnm(GridView view) { return !view.OptionsView.ShowGroupPanel; } }
	internal static class GridGroupPanelShower { internal static void tno(GridView view) { view.OptionsView.ShowGroupPanel = true; } }
	internal static class GridGroupPanelHider { internal static void tnq(GridView view) { view.OptionsView.ShowGroupPanel = false; } }
	internal static class PopupMenuArgsReader { internal static GridHitInfo tng(PopupMenuShowingEventArgs e) { return e.HitInfo; } }
	internal static class GridHitInfoReader { internal static bool tni(GridHitInfo hitInfo) { return hitInfo.InRow; } }
	internal static class PopupMenuArgsWriter { internal static void tnk(PopupMenuShowingEventArgs e, bool value) { e.Allow = value; } }

	// Columns
	internal static class GridColumnHelper { internal static void SetCaption(GridColumn column, string value) { column.Caption = value; } }
	internal static class ComboEditorHelper { internal static void SetEditor(GridColumn column, RepositoryItem value) { column.ColumnEdit = value; } }
	internal static class UnboundColumnHelper { internal static void SetUnboundType(GridColumn column, UnboundColumnType value) { column.UnboundType = value; } }
	internal static class ColumnOptionsHelper { internal static OptionsColumn GetOptions(GridColumn column) { return column.OptionsColumn; } }
	internal static class ColumnOptionsWriter { internal static void SetFlag(OptionsColumn options, bool value) { options.AllowEdit = value; } }
	internal static class ColumnSettingsHelper { internal static void Apply(GridColumn column, int width) { column.Width = width; } }
	internal static class FixedStyleHelper { internal static void SetFixed(GridColumn column, FixedStyle value) { column.Fixed = value; } }
	internal static class ColumnFieldHelper { internal static AppearanceObject GetAppearance(GridColumn column) { return column.AppearanceCell; } }
	internal static class ColumnTagHelper { internal static AppearanceObject Get(GridColumn column) { return column.AppearanceCell; } }
	internal static class ColumnRefreshHelper { internal static void Reset(AppearanceObject appearance) { appearance.Reset(); } }
	internal static class AlignmentSource { internal static TextOptions GetTextOptions(AppearanceObject appearance) { return appearance.TextOptions; } }
	internal static class AlignmentHelper { internal static void SetHorzAlignment(TextOptions options, HorzAlignment value) { options.HAlignment = value; } }
	internal static class DisplayFormatCatalog { internal static string[] GetItems() { return TagData.GetFormatLabels(); } }

	// Edit values
	internal static class ConvertValueHelper { internal static object GetValue(ConvertEditValueEventArgs e) { return e.Value; } }
	internal static class ConvertValueWriter { internal static void SetValue(ConvertEditValueEventArgs e, object value) { e.Value = value; } }
	internal static class ConvertArgsHelper { internal static void SetHandled(ConvertEditValueEventArgs e, bool value) { e.Handled = value; } }
	internal static class ComboValueBuilder
	{
		internal static string qiy(object value, TagDataDisplayFormat format) { return TagValueConverter.FormatTagValue(value, format); }

		internal static string Build(object value, TagDataDisplayFormat format) { return value as string ?? TagValueConverter.FormatTagValue(value, format); }
	}

	// Tags
	internal static class TagDataReader
	{
		internal static TagData smu(BindingList<TagData> tags, int index) { return tags[index]; }

		internal static TagData GetAt(BindingList<TagData> tags, int index) { return tags[index]; }
	}
	internal static class TagIdHelper
	{
		internal static int ppu(TagData tag) { return tag.TagId; }

		internal static int GetId(TagData tag) { return tag.TagId; }
	}
	internal static class ComboItemKeyHelper
	{
		internal static TagDataDisplayFormat sjm(TagData tag) { return tag.DisplayFormat; }

		internal static TagDataDisplayFormat GetKey(TagData tag) { return tag.DisplayFormat; }
	}
	internal static class cax { internal static bool seu(TagDataType type, string text, TagDataDisplayFormat format, ref object value) { return TagValueConverter.TryParseTagValue(type, text, format, out value); } }
	internal static class ColumnIndexHelper { internal static int GetIndex(TagRecord record) { return record.TagId; } }
	internal static class ati { internal static TagDataType ppq(TagData tag) { return tag.DataType; } }
	internal static class atg { internal static int ppm(TagData tag) { return tag.NumberOfArray; } }
	internal static class ctg { internal static int tpm(TagRepository repository, int id) { return repository.GetIndex(id); } }
	internal static class cto { internal static TagRepository tqc(TagEditorControl editor) { return editor.TagContext; } }

	// Live values
	internal static class atm { internal static TagTable ppy(TagRepository repository) { return repository.Watch; } }
	internal static class csm { internal static bool tny(TagTable table) { return table.IsOpen; } }
	internal static class cpe { internal static object thi(TagTable table, int tagId, int index) { return table.ReadObject(tagId, index); } }
	internal static class cpd { internal static object thg(TagTable table, int tagId) { return table.ReadArray(tagId); } }
	internal static class atd { internal static MessageDispatcher ppg() { return new MessageDispatcher(); } }

	// Array value popup
	internal static class cst { internal static void tom(TagSelector selector, object value) { selector.Owner = value; } }
	internal static class csu { internal static void too(TagSelector selector, TagData value) { selector.SelectedTag = value; } }
	internal static class csv { internal static void toq(TagSelector selector) { selector.ResetState(); } }
	internal static class csx { internal static void tou(TagSelector selector) { selector.ApplyTags(); } }
	internal static class csy { internal static bool tow(TagSelector selector) { return selector.IsModified; } }
	internal static class ctd { internal static bool tpg(TagSelector selector) { return selector.IsModified; } }
	internal static class csz { internal static object toy(TagSelector selector) { return selector.ExportedData; } }
	internal static class cta { internal static TagData tpa(TagSelector selector) { return selector.SelectedTag; } }
	internal static class ctc { internal static object tpe(TagSelector selector) { return selector.Owner; } }

	// Messages and texts
	internal static class amp { internal static DialogResult pcg(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(text, caption, buttons, icon); } }
	internal static class csp { internal static string toe() { return Resources.InvalidValue; } }
	internal static class ctl { internal static string tpw() { return Resources.TagIdNegative; } }
	internal static class ctn { internal static string tqa() { return Resources.TagIdDuplicate; } }
	internal static class ctq { internal static string tqg() { return Resources.InvalidComment; } }
	internal static class ctr { internal static string tqi() { return Resources.TextTooLong; } }
	internal static class all { internal static string ozy(string format, object arg0, object arg1, object arg2) { return string.Format(format, arg0, arg1, arg2); } }
	internal static class DefaultTextProvider { internal static string rob() { return Environment.NewLine; } }
	internal static class cos { internal static void tgk(string text) { Clipboard.SetDataObject(text, true); } }
}

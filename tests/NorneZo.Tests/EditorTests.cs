using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App.Storage;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using NorneZo.Data;
using Xunit;

namespace NorneZo.Tests
{
    /// <summary>
    /// The editor panel's jobs, run through its handlers as its controls call them. Modal dialogs are
    /// answered from a timer on the UI thread while they are open.
    /// </summary>
    public class EditorTests : IDisposable
    {
        private readonly Form host = new Form();
        private readonly TagEditorControl editor;

        public EditorTests()
        {
            editor = new TagEditorControl();
            host.Controls.Add(editor);
            editor.RefreshTags();
            host.Show();
        }

        public void Dispose()
        {
            host.Dispose();
        }

        private static void Click(object target, string handler)
        {
            FormDriver.Call(target, handler, null, EventArgs.Empty);
        }

        private BindingList<TagData> Tags { get { return editor.TagContext.Tags; } }

        private GridView View { get { return FormDriver.Field<GridView>(editor, "gridView"); } }

        private void Select(GridColumn column, params int[] rows)
        {
            View.FocusedRowHandle = rows[0];
            View.FocusedColumn = column;
            foreach (int row in rows)
                View.SelectRow(row);
        }

        private GridColumn Column(string name)
        {
            return FormDriver.Field<GridColumn>(editor, name);
        }

        private void AddRange(string firstId, string address, string count, TagDataType type, string handler = "OnAddClick")
        {
            FormDriver.Answer(() => Click(editor, handler), f =>
            {
                FormDriver.Field<TextBox>(f, "_addressTextBox").Text = firstId;
                FormDriver.Field<TextBox>(f, "_sizeTextBox").Text = count;
                FormDriver.Field<TextBox>(f, "_nameTextBox").Text = "D";
                FormDriver.Field<TextBox>(f, "_commentTextBox").Text = address;
                FormDriver.Field<TextBox>(f, "_indexTextBox").Text = "1";
                FormDriver.Field<ComboBox>(f, "_dataType").SelectedItem = type;
                Click(f, "OnOkClick");
            });
        }

        [Fact]
        public void AddRangeAppendsTagsAtSteppedAddresses()
        {
            AddRange("10", "100", "3", TagDataType.Int32);

            Assert.Equal(new[] { 10, 11, 12 }, Tags.Select(t => t.TagId));
            Assert.Equal(new[] { "100", "102", "104" }, Tags.Select(t => t.Address));
            Assert.All(Tags, t => Assert.Equal(TagDataType.Int32, t.DataType));
        }

        [Fact]
        public void InsertPutsTheNewTagsBeforeTheSelectedRow()
        {
            AddRange("10", "100", "2", TagDataType.Int16);
            Select(Column("ColumnComment"), 1);

            AddRange("20", "200", "1", TagDataType.Int16, "InsertTags");

            Assert.Equal(new[] { 10, 20, 11 }, Tags.Select(t => t.TagId));
        }

        [Fact]
        public void DeleteRemovesTheSelectedTagsOnlyAfterYes()
        {
            AddRange("10", "100", "3", TagDataType.Int16);
            Select(Column("ColumnComment"), 0, 2);

            FormDriver.Answer(() => Click(editor, "OnDeleteClick"), f => FormDriver.Press(f, DialogResult.No));
            Assert.Equal(3, Tags.Count);

            FormDriver.Answer(() => Click(editor, "OnDeleteClick"), f => FormDriver.Press(f, DialogResult.Yes));
            Assert.Equal(new[] { 11 }, Tags.Select(t => t.TagId));
        }

        [Fact]
        public void SettingsDialogSavesTheDefinitionIntoTheConfig()
        {
            FormDriver.Answer(() => Click(editor, "OnSettingsClick"), f =>
            {
                // The name must match the dialog's own pattern; the pattern itself is such a name.
                FormDriver.Field<TextBox>(f, "nameTextBox").Text = ConstantsHelper.GetString(13694);
                FormDriver.Field<TextBox>(f, "commentTextBox").Text = "line 2";
                Click(f, "saveButton_Click");
            });

            Assert.Equal("line 2", editor.TagContext.Context.Settings.Comment);
        }

        [Fact]
        public void SetColumnWritesTheValueIntoEverySelectedTag()
        {
            AddRange("10", "100", "3", TagDataType.Int16);
            AddRange("20", "200", "1", TagDataType.String);
            Select(Column("ColumnComment"), 0, 2, 3);

            FormDriver.Answer(() => Click(editor, "EditSelectedRows"), f =>
            {
                FormDriver.Field<ComboBox>(f, "valueComboBox").Text = "pump";
                Click(f, "okButton_Click");
            });

            Assert.Equal("pump", Tags[0].Comment);
            Assert.NotEqual("pump", Tags[1].Comment);
            Assert.Equal("pump", Tags[2].Comment);
            Assert.Equal("pump", Tags[3].Comment);
        }

        [Fact]
        public void CopiedTagsArePastedBeforeTheSelectedRow()
        {
            AddRange("10", "100", "2", TagDataType.Int16);
            Select(Column("ColumnComment"), 0);
            Click(editor, "CopyTagsToClipboard");
            Select(Column("ColumnComment"), 1);

            Click(editor, "PasteTagsFromClipboard");

            Assert.Equal(new[] { 10, 10, 11 }, Tags.Select(t => t.TagId));
        }

        [Fact]
        public void CtrlKeyCopiesTheFocusedValue()
        {
            AddRange("10", "100", "1", TagDataType.Int16);
            Select(Column("ColumnAddress"), 0);
            var e = new KeyEventArgs(Keys.Control | (Keys)ResourceTables.GetIntAt(210));

            FormDriver.Call(editor, "OnGridKeyDown", View, e);

            Assert.True(e.Handled);
            Assert.Equal("100", Clipboard.GetText());
        }

        [Fact]
        public void ClearEmptiesTheListAfterYes()
        {
            AddRange("10", "100", "2", TagDataType.Int16);

            FormDriver.Answer(() => Click(editor, "ConfirmAndClearTags"), f => FormDriver.Press(f, DialogResult.Yes));

            Assert.Empty(Tags);
        }

        [Fact]
        public void LogPanelKeepsTheNewestEntriesCopiesAndClears()
        {
            var entries = FormDriver.Field<BindingList<LogData>>(editor, "logEntries");
            for (int i = 0; i <= AppConstants.DefaultTimeout; i++)
                FormDriver.Call(editor, "AppendLogEntry", "entry " + i);
            Assert.Equal(AppConstants.DefaultTimeout, entries.Count);
            Assert.Equal("entry 1", entries[0].Value);

            Clipboard.Clear();
            var log = FormDriver.Field<GridView>(editor, "logView");
            log.FocusedRowHandle = 0;
            Click(editor, "CopyLogToClipboard");
            Assert.NotEqual(string.Empty, Clipboard.GetText());

            Click(editor, "ClearLog");
            Assert.Empty(entries);

            var scroll = FormDriver.Field<ToolStripMenuItem>(editor, "exportLogMenuItem");
            bool before = scroll.Checked;
            FormDriver.Call(editor, "OnScrollMenuItemClick", scroll, EventArgs.Empty);
            Assert.NotEqual(before, scroll.Checked);
        }

        [Fact]
        public void FormatDialogKeepsTheTextAndFormatAndRefusesBadText()
        {
            using (var dialog = new TagFormatDialog((short)255, TagDataDisplayFormat.HexadecimalReadable))
            {
                var text = FormDriver.Field<TextBox>(dialog, "_tbValue");
                Assert.Equal("00FF", text.Text);
                dialog.DialogResult = DialogResult.OK;
                text.Text = "1F";
                var close = new FormClosingEventArgs(CloseReason.UserClosing, false);
                FormDriver.Call(dialog, "TagFormatDialog_Closing", dialog, close);
                Assert.False(close.Cancel);
                Assert.Equal("1F", dialog.Tag);
                Assert.Equal(TagDataDisplayFormat.HexadecimalReadable, dialog.SelectedFormat);

                text.Text = "zz";
                FormDriver.Answer(() => FormDriver.Call(dialog, "TagFormatDialog_Closing", dialog, close), f => FormDriver.Press(f, DialogResult.OK));
                Assert.True(close.Cancel);
            }
        }

        [Fact]
        public void ArrayPopupListsElementAddressesAndReturnsEditedValues()
        {
            var selector = new TagSelector(new PopupContainerControl());
            var tag = new TagData { Address = "100", DataType = TagDataType.Int32, NumberOfArray = 3 };
            selector.Owner = new[] { 1, 2, 3 };
            selector.SelectedTag = tag;
            selector.ResetState();

            var rows = FormDriver.Field<BindingList<TagSelector.DispData>>(selector, "mAddresses");
            Assert.Equal(new[] { "100", "102", "104" }, rows.Select(r => r.Address));
            rows[1].Value = "7";
            Assert.Equal(new[] { 1, 7, 3 }, (int[])selector.ExportedData);
        }

        [Fact]
        public void GroupPanelToggles()
        {
            bool before = View.OptionsView.ShowGroupPanel;
            Click(editor, "ToggleGroupPanel");
            Assert.NotEqual(before, View.OptionsView.ShowGroupPanel);
            Click(editor, "ToggleGroupPanel");
            Assert.Equal(before, View.OptionsView.ShowGroupPanel);
        }

        [Fact]
        public void PopupHandlersEnableTheirOwnGridsMenu()
        {
            var tagArgs = new PopupMenuShowingEventArgs(new GridHitInfo(false));
            FormDriver.Call(editor, "OnTagGridPopupShowing", View, tagArgs);
            Assert.False(tagArgs.Allow);
            Assert.False(FormDriver.Field<ContextMenuStrip>(editor, "gridMenu").Enabled);
            Assert.True(FormDriver.Field<ContextMenuStrip>(editor, "logMenu").Enabled);

            FormDriver.Call(editor, "OnLogGridPopupShowing", View, new PopupMenuShowingEventArgs(new GridHitInfo(false)));
            Assert.False(FormDriver.Field<ContextMenuStrip>(editor, "logMenu").Enabled);
        }

        [Fact]
        public void IdCellRefusesNegativeAndUsedIds()
        {
            AddRange("10", "100", "1", TagDataType.Int16);
            Select(Column("ColumnTagId"), 0);
            Func<string, bool> valid = text =>
            {
                var e = new BaseContainerValidateEditorEventArgs(text);
                FormDriver.Call(editor, "OnValidateEditor", View, e);
                return e.Valid;
            };

            Assert.False(valid("-1"));
            Assert.False(valid("10"));
            Assert.True(valid("11"));
        }

        [Fact]
        public void AddRangeRefusesIdsAnotherTagUses()
        {
            var tags = new BindingList<TagData> { new TagData { TagId = 11 } };
            using (var form = new TagEditorForm(tags))
            {
                form.Show();
                Application.DoEvents();
                FormDriver.Field<TextBox>(form, "_addressTextBox").Text = "10";
                FormDriver.Field<TextBox>(form, "_sizeTextBox").Text = "3";
                FormDriver.Field<TextBox>(form, "_commentTextBox").Text = "100";
                FormDriver.Field<ComboBox>(form, "_dataType").SelectedItem = TagDataType.Int16;
                bool accepted = true;
                FormDriver.Answer(() => accepted = (bool)typeof(TagEditorForm).GetMethod("ValidateValues", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null),
                    f => FormDriver.Press(f, DialogResult.OK));
                Assert.False(accepted);
            }
        }

        [Fact]
        public void ValidatorRefusesNegativeDuplicateAndUnnamedTags()
        {
            string error;
            var ok = new TagData { TagId = 1, TagName = "a", Address = "100", DataType = TagDataType.Int16 };
            Assert.True(TagValidator.Validate("list", new[] { ok }.ToList(), out error));
            Assert.False(TagValidator.Validate("list", new[] { ok, ok.Clone() }.ToList(), out error));
            Assert.StartsWith("list", error);
            Assert.False(TagValidator.Validate("list", new[] { new TagData { TagId = -1, TagName = "a", Address = "1" } }.ToList(), out error));
            Assert.False(TagValidator.Validate("list", new[] { new TagData { TagId = 2, Address = "1" } }.ToList(), out error));
        }

        [Fact]
        public void AddressCheckRefusesGAddressesAndNonDigitBits()
        {
            Assert.True(TagData.IsValidAddress("D100.12"));
            Assert.False(TagData.IsValidAddress("G.D100"));
            Assert.False(TagData.IsValidAddress("D1.AB"));
        }

        [Fact]
        public void ValuesParseByTypeAndFormat()
        {
            object value;
            Assert.True(TagValueConverter.TryParseTagValue(TagDataType.Int16, "FFFF", TagDataDisplayFormat.HexadecimalReadable, out value));
            Assert.Equal((short)-1, value);
            Assert.False(TagValueConverter.TryParseTagValue(TagDataType.UInt16, "-1", TagDataDisplayFormat.Decimal, out value));
            Assert.False(TagValueConverter.TryParseTagValues(TagDataType.Int32, new[] { "1", "x" }, TagDataDisplayFormat.Decimal, out value));
            Assert.True(TagValueConverter.TryParseTagValues(TagDataType.Int32, new[] { "1", "x" }, TagDataDisplayFormat.Decimal, out value, true));
            Assert.Equal(new[] { 1, 0 }, (int[])value);
        }
    }
}
